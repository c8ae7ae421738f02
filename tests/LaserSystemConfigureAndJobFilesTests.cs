using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Laser systems: configuring the simulated controller over its remote API,
    /// which the device stand-in serves on a free port the engine is pointed at
    /// (MRKLIB_REMOTE_API_PORT); opening a job from and saving a job to the controller and renaming a file on it, over the stand-in's FTP store.
    /// </summary>
    [Collection("LECLibrary")]
    public class LaserSystemConfigureAndJobFilesTests
    {
        private const string SimulatorID = "LEC-SIMULATOR";
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly LECLibraryFixture fixture;

        public LaserSystemConfigureAndJobFilesTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static BaseDetectedDevice Simulator()
        {
            Assert.True(WaitFor(() => LECDetectionManager.Instance.FindDeviceByID(SimulatorID) != null));
            return LECDetectionManager.Instance.FindDeviceByID(SimulatorID);
        }

        /// <summary>A mouse click on a tree node, as the user makes it.</summary>
        private static void ClickNode(TreeView tree, TreeNode node)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(tree, new object[] { e });
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(tree, new object[] { e });
        }

        /// <summary>Answers an open dialog (any thread's) by clicking its button with that text.</summary>
        private static bool Answer(string buttonText)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                Button b = AllControls(f).OfType<Button>().FirstOrDefault(x => x.Text == buttonText);
                if (b != null)
                {
                    f.BeginInvoke(new MethodInvoker(b.PerformClick));
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control k in AllControls(c))
                    yield return k;
            }
        }

        [Fact]
        public void Configure_NewNameApplied_IsHeldByTheControllerAndLogged()
        {
            BaseDetectedDevice device = Simulator();
            string before = Environment.GetEnvironmentVariable("MRKLIB_REMOTE_API_PORT");
            int port = FreePort();
            LECDeviceStandIn.ApiStandIn api = new LECDeviceStandIn.ApiStandIn(fixture.DataDir, port);
            // the controller's own network settings, as it holds them
            api["NodeFriendlyName"] = device.FriendlyName;
            api["LocalIP"] = "127.0.0.1";
            api["SubnetMask"] = "255.0.0.0";
            api["DHCPMode"] = "StaticIP";
            api.Start();
            // one exchange first: the stand-in's serving code is ready before the form's 1 s reads
            using (TcpClient warm = new TcpClient("127.0.0.1", port))
            {
                new StreamWriter(warm.GetStream()) { AutoFlush = true }.WriteLine("GetLocalIP");
                new StreamReader(warm.GetStream()).ReadLine();
            }
            Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_PORT", port.ToString());
            DeviceConfiguratorForm form = new DeviceConfiguratorForm();
            try
            {
                form.Show();
                form.SetDevice(device);
                DeviceConfigurator configurator = Field<DeviceConfigurator>(form, "deviceConfigurator");
                TreeView categories = Field<TreeView>(configurator, "treeViewCategories");
                Assert.True(WaitFor(() => categories.Nodes.Count > 0 && categories.Nodes[0].Tag != null));

                // the user picks the network category: its settings are read from the controller
                ClickNode(categories, categories.Nodes[0]);
                PropertyGrid grid = Field<PropertyGrid>(configurator, "propertyGrid");
                Assert.True(WaitFor(() => grid.SelectedObject != null), Field<Label>(configurator, "labelError").Text);
                object record = grid.SelectedObject;
                PropertyInfo ip = record.GetType().GetProperty("DeviceIPAddress", Private | BindingFlags.Public);
                PropertyInfo name = record.GetType().GetProperty("DeviceName", Private | BindingFlags.Public);
                Assert.Equal("127.0.0.1", ip.GetValue(record, null));

                // renames the controller in the grid and applies
                name.SetValue(record, "Line 2", null);
                configurator.GetType().GetMethod("propertyGrid_PropertyValueChanged", Private).Invoke(configurator, new object[] { grid, null });
                Button apply = Field<Button>(form, "buttonApply");
                Assert.True(apply.Enabled);
                apply.PerformClick();

                // a new name needs a restart of the controller: the user declines it
                Assert.True(WaitFor(() => Answer("No")));
                Assert.True(WaitFor(() => Field<Button>(configurator, "buttonSaveLogToFile").Enabled));
                Assert.True(WaitFor(() => Field<Button>(form, "buttonCancel").Enabled));
                Assert.False(Field<Label>(form, "labelError").Visible);
                Assert.False(apply.Enabled);
                Assert.Equal("Line 2", api["NodeName"]);
                Assert.Contains("508,Line 2", api.Received);
                string log = Field<RichTextBox>(configurator, "richTextBoxLog").Text;
                Assert.Contains(device.FriendlyName, log);

                // Save Log... writes the configuration log where the user chooses
                string file = Path.Combine(fixture.DataDir, "configlog.txt");
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
                answer.Interval = 200;
                answer.Tick += (s, e) =>
                {
                    // the user types the file name into the save dialog and presses Save
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                    if (dialog == null)
                        return;
                    answer.Stop();
                    ComboBox fileName = AllControls(dialog).OfType<ComboBox>().FirstOrDefault(c => c.Text == "configlog.txt");
                    Button save = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                    if (fileName == null || save == null)
                    {
                        dialog.Close();
                        return;
                    }
                    fileName.Text = file;
                    save.PerformClick();
                };
                answer.Start();
                Field<Button>(configurator, "buttonSaveLogToFile").PerformClick();
                answer.Dispose();
                Assert.Equal(log.Replace("\r", ""), File.ReadAllText(file).Replace("\r", "").TrimEnd('\n'));
            }
            finally
            {
                form.Close();
                Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_PORT", before);
                api.Stop();
            }
        }
        // Configure > Outputs: the controller configuration written for the controller is read there
        // (hexadecimal interlock and user output words) as it was set, and read back the same.
        [Fact]
        public void Configure_OutputSettingsFile_IsReadByTheControllerAsWritten()
        {
            string file = Path.Combine(fixture.DataDir, "LECControlConfig.xml");
            ControllerConfig config = new ControllerConfig();
            config.InterlockConfig = 26;
            config.UserOutInit = 0x10003;
            Assert.Equal(LECResponse.LEC_OK, config.ToXML(file));

            ControlConfigReader controller = new ControlConfigReader();
            using (StreamReader reader = new StreamReader(file))
                controller.FromXML(reader);
            Assert.Equal(26, controller.InterlockConfig);
            Assert.Equal(0x10003, controller.UserOutInit);
            ControllerConfig read = new ControllerConfig();
            Assert.Equal(LECResponse.LEC_OK, read.FromXML(file));
            Assert.Equal(new[] { 26, 0x10003 }, new[] { read.InterlockConfig, read.UserOutInit });
        }

        /// <summary>
        /// The device configurator shown for the simulator, against the controller stand-in serving
        /// folder, once its categories are listed; the controller is released afterwards.
        /// </summary>
        private void WithConfigurator(string folder, Action<BaseDetectedDevice, DeviceConfigurator, TreeView, LECDeviceStandIn.ApiStandIn> test)
        {
            BaseDetectedDevice device = Simulator();
            string before = Environment.GetEnvironmentVariable("MRKLIB_REMOTE_API_PORT");
            LECDeviceStandIn.FtpStandIn ftp;
            LECDeviceStandIn.ApiStandIn api = StartController(Path.Combine(fixture.DataDir, folder), out ftp);
            DeviceConfiguratorForm form = new DeviceConfiguratorForm();
            try
            {
                form.Show();
                form.SetDevice(device);
                DeviceConfigurator configurator = Field<DeviceConfigurator>(form, "deviceConfigurator");
                TreeView categories = Field<TreeView>(configurator, "treeViewCategories");
                Assert.True(WaitFor(() => categories.Nodes.Count > 0 && categories.Nodes[0].Tag != null));
                test(device, configurator, categories, api);
            }
            finally
            {
                form.Close();
                Call(device, "ReleaseDeviceConfigMode");
                Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_PORT", before);
                api.Stop();
                ftp.Stop();
            }
        }

        // Configure: every category of the dialog reads what the controller holds (its active laser
        // and lens among them) and opens; none takes the settings thread down.
        [Fact]
        public void Configure_EveryCategoryOpens_WithTheControllersSettings()
        {
            WithConfigurator("lsys2_configure", (device, configurator, categories, api) =>
            {
                foreach (TreeNode category in categories.Nodes)
                {
                    ClickNode(categories, category);
                    PropertyInfo initialized = category.Tag.GetType().GetProperty("Initialized", Private | BindingFlags.Public);
                    Assert.True(WaitFor(() => (bool)initialized.GetValue(category.Tag, null)), category.Text + ": " + Field<Label>(configurator, "labelError").Text);
                }
                Assert.Contains(((int)APICommands.GetActiveLaser).ToString(), api.Received);
                Assert.Contains(((int)APICommands.GetActiveLens).ToString(), api.Received);
            });
        }

        // Configure: Apply with nothing changed says so and leaves the categories and Save Log usable;
        // another device picked from the drop-down takes the controller out of config mode first.
        [Fact]
        public void Configure_ApplyWithNothingChanged_ThenAnotherDevicePicked_ReleasesTheController()
        {
            WithConfigurator("lsys2_switch", (device, configurator, categories, api) =>
            {
                Assert.Equal(LECResponse.NoError, configurator.ApplySettingsToDevice());
                Assert.True(categories.Enabled);
                Assert.True(Field<Button>(configurator, "buttonSaveLogToFile").Enabled);

                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(device, "SetDeviceConfigMode", false));
                ComboBox devices = Field<ComboBox>(configurator, "comboBoxCurrentDevice");
                devices.SelectedIndex = devices.Items.Add(new DetectedDeviceTextFile());
                Call(configurator, "comboBoxCurrentDevice_DropDownClosed", devices, EventArgs.Empty);
                Assert.False(device.InConfigMode);
            });
        }

        // Configure: an upload the controller does not take is logged as an error, and the categories
        // and Save Log are usable again.
        [Fact]
        public void Configure_ApplyFailing_LeavesTheCategoriesUsable()
        {
            WithConfigurator("lsys2_refused", (device, configurator, categories, api) =>
            {
                api.Stop();
                object comPorts = categories.Nodes.Cast<TreeNode>().Single(n => n.Tag.GetType().Name == "COMPortSettings").Tag;
                comPorts.GetType().GetProperty("Invalid").SetValue(comPorts, true, null);
                Assert.Equal(LECResponse.BUSY, configurator.ApplySettingsToDevice());
                Assert.True(WaitFor(() => categories.Enabled && Field<Button>(configurator, "buttonSaveLogToFile").Enabled));
            });
        }

        // Configure > Laser: a laser picked from the PC's list is copied to the controller's
        // configuration folder and made its active laser, which Configure shows when opened again.
        [Fact]
        public void Configure_PCLaserApplied_IsCopiedToTheControllerAndShownActive()
        {
            BaseDetectedDevice device = Simulator();
            // a laser installed on the PC (the engine behind the licence-gated import takes it)
            LaserConfig laser = new LaserConfig();
            laser.DisplayName = "Fibre 50 W";
            string file = Path.Combine(fixture.DataDir, "fibre50.xml");
            Assert.Equal(LECResponse.LEC_OK, laser.ToXML(file));
            object[] install = { ConfigurationFileType.CFG_LASER, file, 0UL, new System.Text.StringBuilder(256) };
            Type pinvoke = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            Assert.Equal(LECResponse.LEC_OK, pinvoke.GetMethod("NewConfigRecord", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, install));
            typeof(LECLibrary).GetMethod("GetInstalledConfigCollection", Private).Invoke(LECLibrary.Instance, new object[] { ConfigurationFileType.CFG_LASER });

            string before = Environment.GetEnvironmentVariable("MRKLIB_REMOTE_API_PORT");
            string store = Path.Combine(fixture.DataDir, "lsys2_laser");
            LECDeviceStandIn.FtpStandIn ftp;
            LECDeviceStandIn.ApiStandIn api = StartController(store, out ftp);
            Func<DeviceConfiguratorForm> openLaserCategory = () =>
            {
                DeviceConfiguratorForm f = new DeviceConfiguratorForm();
                f.Show();
                f.SetDevice(device);
                TreeView categories = Field<TreeView>(Field<DeviceConfigurator>(f, "deviceConfigurator"), "treeViewCategories");
                Assert.True(WaitFor(() => categories.Nodes.Count > 0 && categories.Nodes[0].Tag != null));
                TreeNode category = categories.Nodes.Cast<TreeNode>().Single(n => n.Tag.GetType().Name == "LaserSettings");
                ClickNode(categories, category);
                Assert.True(WaitFor(() => (bool)category.Tag.GetType().GetProperty("Initialized", Private | BindingFlags.Public).GetValue(category.Tag, null)));
                return f;
            };
            DeviceConfiguratorForm form = openLaserCategory();
            try
            {
                DeviceConfigurator configurator = Field<DeviceConfigurator>(form, "deviceConfigurator");
                TreeView lasers = Field<TreeView>(configurator, "treeViewLaserList");
                ClickNode(lasers, lasers.Nodes.Cast<TreeNode>().Single(n => n.Text == "Fibre 50 W"));
                Assert.Equal(CalriNo.LocalizedStrings.LocStr.GetLocStr(3566) + ": Fibre 50 W", Field<Label>(configurator, "labelSelectedLaser").Text);
                Field<Button>(form, "buttonApply").PerformClick();
                Assert.True(WaitFor(() => Field<Button>(form, "buttonCancel").Enabled && "fibre50.xml" == api["ActiveLaser"]));
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(store, "config", "fibre50.xml")));
                form.Close();

                // Configure again: the controller's active laser is the one copied
                form = openLaserCategory();
                Assert.Equal("Fibre 50 W " + CalriNo.LocalizedStrings.LocStr.GetLocStr(3107),
                    Field<Label>(Field<DeviceConfigurator>(form, "deviceConfigurator"), "labelSelectedLaser").Text);
            }
            finally
            {
                form.Close();
                Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_PORT", before);
                api.Stop();
                ftp.Stop();
                List<LaserConfig> installed = new List<LaserConfig>();
                LECLibrary.Instance.GetInstalledLaserList(ref installed, false, false);
                LECLibrary.Instance.RemoveLaser(installed.Single(l => l.RecordRef == (ulong)install[2]));
            }
        }

        /// <summary>A controller holding its default files in store: its file store and remote API,
        /// which the remote API port setting points the program at.</summary>
        private static LECDeviceStandIn.ApiStandIn StartController(string store, out LECDeviceStandIn.FtpStandIn ftp)
        {
            LECDeviceStandIn.Seed.DefaultFiles(store);
            ftp = StartDeviceFtp(store);
            int port = FreePort();
            LECDeviceStandIn.ApiStandIn api = new LECDeviceStandIn.ApiStandIn(store, port);
            api.Start();
            Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_PORT", port.ToString());
            return api;
        }

            /// <summary>The controller's file store: the device stand-in's FTP server on a free port.</summary>
        private static LECDeviceStandIn.FtpStandIn StartDeviceFtp(string root)
        {
            Directory.CreateDirectory(root);
            LECDeviceStandIn.FtpStandIn ftp = new LECDeviceStandIn.FtpStandIn(root, FreePort());
            ftp.Start();
            FileManagement.FtpPort = (int)typeof(LECDeviceStandIn.FtpStandIn).GetField("port", Private).GetValue(ftp);
            return ftp;
        }

        [Fact]
        public void DeviceFiles_RenamedOnTheController_IsListedUnderTheNewName()
        {
            BaseDetectedDevice device = Simulator();
            string pc = Path.Combine(fixture.DataDir, "lsys2_pc");
            Directory.CreateDirectory(pc);
            string job = Path.Combine(pc, "old.wlb");
            File.WriteAllText(job, "job bytes");
            LECDeviceStandIn.FtpStandIn ftp = StartDeviceFtp(Path.Combine(fixture.DataDir, "lsys2_device"));
            try
            {
                Assert.Equal(LECResponse.LEC_OK, device.CopyFileToDevice(job, LECFolderLocation.LECFOLDER_DEVICE_JOBS, true));
                Assert.Equal(LECResponse.LEC_OK, device.RenameFileOnDevice("old.wlb", "new.wlb", LECFolderLocation.LECFOLDER_DEVICE_JOBS));

                List<FileItem> list = new List<FileItem>();
                Assert.Equal(LECResponse.LEC_OK, device.GetDeviceFileList(LECFolderLocation.LECFOLDER_DEVICE_JOBS, string.Empty, ref list));
                Assert.Equal(new[] { "new.wlb" }, list.Select(f => f.FileTitle).ToArray());
            }
            finally
            {
                ftp.Stop();
            }
        }

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        private static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(Private | BindingFlags.Public).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        /// <summary>
        /// Runs what shows dialogs modally, answering them as the user does: the Device/Job Files
        /// dialog gets the user's steps (and is closed if they leave it open); any other dialog is
        /// noted and answered with the button named or labelled answer (else its last button). A step
        /// that fails is thrown once the dialogs are gone.
        /// </summary>
        private static List<string> Answering(Action action, Action<DeviceFileManager> steps, string answer = "OK")
        {
            List<string> messages = new List<string>();
            Exception failure = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Modal || !f.Visible)
                        continue;
                    DeviceFileManager manager = AllControls(f).OfType<DeviceFileManager>().FirstOrDefault();
                    if (manager == null)
                    {
                        messages.Add(f.Text + ": " + string.Join(" | ", AllControls(f).Select(c => c.Text).ToArray()));
                        Button button = AllControls(f).OfType<Button>().LastOrDefault(b => b.Name == answer || b.Text == answer) ?? AllControls(f).OfType<Button>().LastOrDefault();
                        if (button != null)
                            button.PerformClick();
                        else
                            f.Close();
                    }
                    else if (steps != null)
                    {
                        // the steps run from the dialog's message loop, so the ones they raise are answered here
                        Action<DeviceFileManager> user = steps;
                        steps = null;
                        Form dialog = f;
                        f.BeginInvoke(new MethodInvoker(() =>
                        {
                            try
                            {
                                user(manager);
                            }
                            catch (Exception x)
                            {
                                failure = x;
                            }
                            dialog.Close();
                        }));
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
                throw new Exception("Device files dialog: " + failure.Message, failure);
            return messages;
        }

        /// <summary>Opens a device combo box, picks the simulated controller and closes it.</summary>
        private static void PickSimulator(ComboBox combo)
        {
            typeof(ComboBox).GetMethod("OnDropDown", Private).Invoke(combo, new object[] { EventArgs.Empty });
            combo.SelectedItem = combo.Items.OfType<BaseDetectedDevice>().First(d => d.DeviceID == SimulatorID);
            typeof(ComboBox).GetMethod("OnDropDownClosed", Private).Invoke(combo, new object[] { EventArgs.Empty });
        }

        /// <summary>The program's main window, shown (MainForm's constructor calls UserMsgUs.dll).</summary>
        private Form WinLase()
        {
            dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
            Form main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
            Answering(() => main.Show(), null, "buttonCancel"); // the activation wizard the start offers
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// The controller's flash store with its Jobs folder, as DetectedDeviceEthernet's
        /// BuildUserStorageObjects goes on behind its licence check (the refused licence builds none).
        /// </summary>
        private static LECDeviceStorage AddFlashStore(BaseDetectedDevice device)
        {
            Assert.Empty(device.UserStorageArray);
            Type resources = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.Properties.Resources");
            Func<string, System.Drawing.Bitmap> image = name => (System.Drawing.Bitmap)resources.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            LECDeviceStorage flash = new LECDeviceStorage(device, image("flash"), "Flash", "flash", LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT);
            Field<List<LECDeviceFolders>>(flash, "userFolderList").Add(new LECDeviceFolders(device, image("devicefolder"), "Jobs", string.Empty, "folder", LECFolderLocation.LECFOLDER_DEVICE_JOBS));
            Field<List<LECDeviceStorage>>(device, "userStorageList").Add(flash);
            return flash;
        }

        /// <summary>A new job tab holding a line named Rule (added as LECJob.AddObject does behind the licence).</summary>
        private static LECJob NewJobWithALine(Form main)
        {
            Assert.Equal(LECResponse.LEC_OK, Call(main, "CreateNewJob"));
            LECJob job = (LECJob)Call(main, "GetActiveJob");
            object[] args = { job, NativeObjID.eoLine, null, null };
            Assert.Equal(LECResponse.LEC_OK, Call(LECLibrary.Instance, "AddLECObject", args));
            job.ObjectList.Add((LECBase)args[3]);
            ((LECBase)args[3]).ObjectName = "Rule";
            Assert.Equal(LECResponse.LEC_OK, Call(LECLibrary.Instance, "SetLECObjectProps", job, args[3]));
            Assert.Equal(LECResponse.LEC_OK, Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.URS_Addition));
            return job;
        }

        // File > Save Job To Laser System...
        [Fact]
        public void SaveJobToLaserSystem_PutsTheActiveJobInTheControllersJobsFolder()
        {
            string store = Path.Combine(fixture.DataDir, "lsys2_save");
            LECDeviceStandIn.FtpStandIn ftp = StartDeviceFtp(store);
            BaseDetectedDevice device = Simulator();
            LECDeviceStorage flash = AddFlashStore(device);
            Form main = WinLase();
            try
            {
                LECJob job = NewJobWithALine(main);
                List<string> messages = Answering(() => Call(main, "toolStripMenuItemSaveToLaserSystem_Click", null, EventArgs.Empty), manager =>
                {
                    // the user picks the controller; its flash store is offered, the job's name filled in
                    PickSimulator(Field<ComboBox>(manager, "comboBoxDeviceList"));
                    Assert.Same(flash, Field<ComboBox>(manager, "comboBoxStorageLocation").SelectedItem);
                    Assert.Equal(job.Name, Field<TextBox>(manager, "textBoxFileName").Text);
                    Field<Button>(manager, "buttonOK").PerformClick();
                });

                Assert.Empty(messages);
                Assert.True(File.Exists(Path.Combine(store, "jobs", job.Name)), job.Name);
            }
            finally
            {
                main.Dispose();
                Field<List<LECDeviceStorage>>(device, "userStorageList").Remove(flash);
                ftp.Stop();
            }
        }

        // File > Open Job From Laser System...
        [Fact]
        public void OpenJobFromLaserSystem_OpensThePickedControllerJobInATab()
        {
            string store = Path.Combine(fixture.DataDir, "lsys2_open");
            LECDeviceStandIn.FtpStandIn ftp = StartDeviceFtp(store);
            BaseDetectedDevice device = Simulator();
            LECDeviceStorage flash = AddFlashStore(device);
            Form main = WinLase();
            try
            {
                // a job with a line in the controller's Jobs folder
                NewJobWithALine(main);
                JobContainer container = (JobContainer)Call(Call(main, "GetActiveJobForm"), "get_JobContainerControl");
                string saved = Path.Combine(fixture.DataDir, "Part.job");
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(saved));
                Answering(() => Call(main, "closeJob_Click", null, EventArgs.Empty), null);
                Directory.CreateDirectory(Path.Combine(store, "jobs"));
                File.Copy(saved, Path.Combine(store, "jobs", "Part.job"));

                List<string> messages = Answering(() => Call(main, "toolStripMenuItemOpenFromLaserSystem_Click", null, EventArgs.Empty), manager =>
                {
                    // the user picks the controller and, in its Jobs folder, the job
                    PickSimulator(Field<ComboBox>(manager, "comboBoxDeviceList"));
                    ListView files = Field<ListView>(Field<DeviceBrowser>(manager, "deviceBrowser"), "listView");
                    Assert.Equal(new[] { "Part.job" }, files.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                    files.Items[0].Selected = true;
                    Field<Button>(manager, "buttonOK").PerformClick();
                }, "commandlink0");

                // its line reaches the program, where the refused licence asks to remove it (the user
                // does); the job opens in a tab
                Assert.Contains("Rule", Assert.Single(messages));
                Assert.Single((Array)Call(main, "GetJobFormArray"));
                Assert.Equal("Part.job", ((LECJob)Call(main, "GetActiveJob")).Name);
            }
            finally
            {
                main.Dispose();
                Field<List<LECDeviceStorage>>(device, "userStorageList").Remove(flash);
                ftp.Stop();
            }
        }
    }
}
