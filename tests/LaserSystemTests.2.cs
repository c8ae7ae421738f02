using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Laser systems, continued: configuring the simulated controller (job 37) over its remote API,
    /// which the device stand-in serves on a free port the engine is pointed at
    /// (MRKLIB_REMOTE_API_PORT); opening a job from and saving a job to the controller (jobs 10 and
    /// 11) and renaming a file on it, over the stand-in's FTP store.
    /// </summary>
    [Collection("LECLibrary")]
    public class LaserSystem2Tests
    {
        private const string SimulatorID = "LEC-SIMULATOR";
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly LECLibraryFixture fixture;

        public LaserSystem2Tests(LECLibraryFixture fixture)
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
    }
}
