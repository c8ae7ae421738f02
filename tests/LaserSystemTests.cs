using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Laser systems on the simulated controller of the engine stand-in, through MarkerLib.NET's
    /// controls the program's tool windows host: the laser system explorer, connect and
    /// release, files on the controller by FTP, the watch windows, the motion manager
    /// and the output window.
    /// </summary>
    [Collection("LECLibrary")]
    public class LaserSystemTests
    {
        private const string SimulatorName = "LEC Simulator";
        private const string SimulatorID = "LEC-SIMULATOR";
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly LECLibraryFixture fixture;

        public LaserSystemTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A control on a shown form, as the program's dockable window hosts it.</summary>
        private static Form Host(Control control)
        {
            Form form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        /// <summary>Pumps messages until the condition holds or 5 s pass.</summary>
        private static bool WaitFor(Func<bool> condition)
        {
            // A 5 s deadline; DoEvents lets UI callbacks run on the test thread between 20 ms
            // sleeps.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T t in Find<T>(c))
                    yield return t;
            }
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode k in AllNodes(n.Nodes))
                    yield return k;
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        /// <summary>A mouse click on a tree node, as the user makes it.</summary>
        private static void ClickNode(TreeView tree, TreeNode node, MouseButtons button)
        {
            // The point is 2 pixels inside the node. Control's protected handlers raise the tree's
            // mouse events as a real click does.
            MouseEventArgs e = new MouseEventArgs(button, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(tree, new object[] { e });
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(tree, new object[] { e });
        }

        /// <summary>Opens a device combo box, picks the simulated controller and closes it.</summary>
        private static void PickSimulator(ComboBox combo)
        {
            // Dropping down first fills the items; First throws if the simulated controller is not
            // listed.
            typeof(ComboBox).GetMethod("OnDropDown", Private).Invoke(combo, new object[] { EventArgs.Empty });
            combo.SelectedItem = combo.Items.OfType<BaseDetectedDevice>().First(d => d.DeviceID == SimulatorID);
            typeof(ComboBox).GetMethod("OnDropDownClosed", Private).Invoke(combo, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A device record as the engine reports a device it hears (CalriNo.LECCommonLib's object header, jump table
        /// and property headers), handed to the library's detection callback.
        /// </summary>
        private static void ReportDevice(params KeyValuePair<string, byte[]>[] props)
        {
            // The layout is: object header, one jump-table entry per property, then for each
            // property its header followed by its data. With two properties, the first property
            // header is at H + 2J, its data at H + 2J + P, and the next header right after the
            // data.
            int at = LECObjectHeader.SizeOf() + props.Length * JumpTable.SizeOf();
            int size = at + props.Sum(p => LECPropertyHeader.SizeOf() + p.Value.Length);
            byte[] bytes = new byte[size];
            Buffer.BlockCopy(new LECObjectHeader(typeof(DetectedDeviceEthernet).FullName, (ushort)props.Length, LECObjectHeader.SizeOf()).ToBytes(), 0, bytes, 0, LECObjectHeader.SizeOf());
            for (int i = 0; i < props.Length; i++)
            {
                // Each entry points at the header of its property.
                Buffer.BlockCopy(new JumpTable(at, 0).ToBytes(), 0, bytes, LECObjectHeader.SizeOf() + i * JumpTable.SizeOf(), JumpTable.SizeOf());
                LECPropertyHeader header = new LECPropertyHeader();
                header.structName = string.Empty;
                header.propertyName = props[i].Key;
                header.size = props[i].Value.Length;
                header.dataOffset = at + LECPropertyHeader.SizeOf();
                Buffer.BlockCopy(header.ToBytes(), 0, bytes, at, LECPropertyHeader.SizeOf());
                Buffer.BlockCopy(props[i].Value, 0, bytes, header.dataOffset, props[i].Value.Length);
                at = header.dataOffset + props[i].Value.Length;
            }
            // The detection callback takes a native pointer; the copy is freed once the call
            // returns.
            IntPtr native = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, native, size);
                // Calls the private detection callback directly, as the engine would.
                typeof(LECLibrary).GetMethod("OnNativeDetectEvent", Private).Invoke(LECLibrary.Instance, new object[] { HardwareModel.LEC1, native, size });
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        private static KeyValuePair<string, byte[]> Prop(string name, byte[] value)
        {
            return new KeyValuePair<string, byte[]>(name, value);
        }

        [Fact]
        public void LaserSystemExplorer_ShowsThisPC_AndTheSimulatedControllerUnderItsAdapter()
        {
            SystemExplorer explorer = new SystemExplorer();
            using (Form form = Host(explorer))
            {
                TreeView tree = Find<TreeView>(explorer).First();
                Assert.True(WaitFor(() => AllNodes(tree.Nodes).Any(n => n.Tag is BaseDetectedDevice)));

                Assert.IsType<ComputerInfo>(tree.Nodes[0].Tag);
                TreeNode deviceNode = AllNodes(tree.Nodes).Single(n => n.Tag is BaseDetectedDevice);
                Assert.Equal(SimulatorName, deviceNode.Text);
                Assert.Equal(SimulatorID, ((BaseDetectedDevice)deviceNode.Tag).DeviceID);
                NetworkInfo adapter = Assert.IsType<NetworkInfo>(deviceNode.Parent.Tag);
                Assert.Equal(adapter.AdapterFriendlyName, deviceNode.Parent.Text);
                Assert.Equal("127.0.0.1", adapter.AdapterFirstIP.ToString());
            }
        }

        [Fact]
        public void DeviceContextMenu_ConnectsAndReleasesTheController()
        {
            SystemExplorer explorer = new SystemExplorer();
            using (Form form = Host(explorer))
            {
                TreeView tree = Find<TreeView>(explorer).First();
                Assert.True(WaitFor(() => AllNodes(tree.Nodes).Any(n => n.Tag is BaseDetectedDevice)));
                TreeNode deviceNode = AllNodes(tree.Nodes).Single(n => n.Tag is BaseDetectedDevice);
                BaseDetectedDevice device = (BaseDetectedDevice)deviceNode.Tag;
                ContextMenuStrip menu = Field<ContextMenuStrip>(explorer, "contextMenuStripDevice");
                ToolStripMenuItem connect = Field<ToolStripMenuItem>(explorer, "connectToolStripMenuItem");
                ToolStripMenuItem release = Field<ToolStripMenuItem>(explorer, "releaseToolStripMenuItem");

                ClickNode(tree, deviceNode, MouseButtons.Right);
                Assert.True(connect.Enabled);
                Assert.False(release.Enabled);
                menu.Close();
                explorer.GetType().GetMethod("connectToolStripMenuItem_Click", Private).Invoke(explorer, new object[] { connect, EventArgs.Empty });
                Assert.True(WaitFor(() => device.StateCode == ConnectionStatus.Connected));

                ClickNode(tree, deviceNode, MouseButtons.Right);
                Assert.False(connect.Enabled);
                Assert.True(release.Enabled);
                menu.Close();
                explorer.GetType().GetMethod("releaseToolStripMenuItem_Click", Private).Invoke(explorer, new object[] { release, EventArgs.Empty });
                Assert.True(WaitFor(() => device.StateCode == ConnectionStatus.Status_Available));
            }
        }

        [Fact]
        public void UserInWatch_LightsTheInputsTheControllerReports()
        {
            UserInWatch watch = new UserInWatch();
            using (Form form = Host(watch))
            {
                Assert.True(WaitFor(() => LECDetectionManager.Instance.FindDeviceByID(SimulatorID) != null));
                PickSimulator(Find<ComboBox>(watch).First());

                // The MAC address, as UTF-16, names the simulated controller. CurrentDIO 5 is
                // binary 0101, so inputs 1 and 3 light and inputs 2 and 4 stay dark.
                ReportDevice(Prop("MACAddress", Encoding.Unicode.GetBytes(SimulatorID)), Prop("CurrentDIO", BitConverter.GetBytes(5u)));

                Label[] leds = { Field<Label>(watch, "labelLEDUserIn1"), Field<Label>(watch, "labelLEDUserIn2"), Field<Label>(watch, "labelLEDUserIn3"), Field<Label>(watch, "labelLEDUserIn4") };
                Assert.True(WaitFor(() => leds[0].Text == "●"));
                Assert.Equal(new[] { "●", "○", "●", "○" }, leds.Select(l => l.Text).ToArray());

                ReportDevice(Prop("MACAddress", Encoding.Unicode.GetBytes(SimulatorID)), Prop("CurrentDIO", BitConverter.GetBytes(0u)));
                // A report of 0 turns all four off.
                Assert.True(WaitFor(() => leds.All(l => l.Text == "○")));
            }
        }

        /// <summary>
        /// Makes a motion configuration with one motion device the PC's default, as the motion
        /// library leaves it (installing one is licence-gated, so the engine is asked directly).
        /// </summary>
        private MotionConfig InstallDefaultMotion(BaseMotionDevice device)
        {
            // The order matters: write the XML, create the engine record (its reference comes back
            // in args[2]), set the reference and file name, store the properties, make it the
            // default, then read the library again so the manager sees it.
            MotionConfig config = new MotionConfig();
            config.DisplayName = "Laser system test motion";
            config.MotionDeviceColl.Add(device);
            string file = Path.Combine(fixture.DataDir, "lsys_motion.xml");
            Assert.Equal(LECResponse.LEC_OK, config.ToXML(file));
            object[] args = { ConfigurationFileType.CFG_MOTION, file, 0UL, new StringBuilder(256) };
            Type pinvoke = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            Assert.Equal(LECResponse.LEC_OK, pinvoke.GetMethod("NewConfigRecord", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args));
            config.RecordRef = (ulong)args[2];
            config.CurrentFilePath = "lsys_motion.cfg";
            Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.SetMotionProps(config));
            Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.SetDefaultMotionOnPC(config));
            typeof(LECLibrary).GetMethod("GetInstalledConfigCollection", Private).Invoke(LECLibrary.Instance, new object[] { ConfigurationFileType.CFG_MOTION });
            return config;
        }

        [Fact]
        public void MotionManager_GoMovesTheSelectedAxis_AndItsNodeShowsThePosition()
        {
            IMSMDrive drive = new IMSMDrive();
            drive.Name = "Table";
            drive.XAxisAddressName = "x1";
            InstallDefaultMotion(drive);
            MotionManager manager = new MotionManager();
            using (Form form = Host(manager))
            {
                Assert.True(WaitFor(() => LECDetectionManager.Instance.FindDeviceByID(SimulatorID) != null));
                PickSimulator(Find<ComboBox>(manager).First());
                TreeView tree = Find<TreeView>(manager).First();
                Assert.True(WaitFor(() => AllNodes(tree.Nodes).Any(n => n.Tag != null && n.Tag.GetType().Name == "MotionMoveParameters")));
                Assert.Equal("Laser system test motion", tree.Nodes[0].Text);
                TreeNode axisX = AllNodes(tree.Nodes).First(n => n.Tag != null && n.Tag.GetType().Name == "MotionMoveParameters");
                Assert.Equal("Table", axisX.Parent.Text);
                Assert.Equal("X (x1)", axisX.Text);

                ClickNode(tree, axisX, MouseButtons.Left);
                // the table's travel as its controller reports it (the configuration record keeps
                // only the physical limits within it)
                BaseMotionDevice table = (BaseMotionDevice)axisX.Parent.Tag;
                // Both limits are set to 100000 so an absolute move to 2000 lies within the
                // travel.
                table.MaxXPositionController = 100000;
                table.MaxXPositionPhysical = 100000;

                // the user sets an absolute move to 2000 (2 in display units) in the axis' property grid
                object move = axisX.Tag;
                // The move method is a private field with no setter, so it is set directly.
                move.GetType().GetField("axisMoveMethod", Private).SetValue(move, SingleAxisMoveMethod.sa_Absolute);
                move.GetType().GetProperty("MoveLinear", Private | BindingFlags.Public).SetValue(move, 2000.0, null);
                // Go is enabled only once the buttons are updated for an absolute move.
                manager.GetType().GetMethod("ManageGoButtons", Private).Invoke(manager, new object[] { SingleAxisMoveMethod.sa_Absolute });
                ToolStripButton go = Field<ToolStripButton>(manager, "toolStripButtonGo");
                Assert.True(WaitFor(() => go.Enabled));
                go.PerformClick();

                // the axis node shows where the controller reports the axis
                Assert.True(WaitFor(() => axisX.Text.StartsWith("X (x1): 2")), axisX.Text);
                // Go comes back once the move ends, so the move leaves nothing running for the
                // next test.
                Assert.True(WaitFor(() => go.Enabled));
            }
        }

        /// <summary>
        /// The simulated controller's file store: the device stand-in's FTP server on a free port of
        /// 127.0.0.1, which the FTP port setting points the library at.
        /// </summary>
        private static LECDeviceStandIn.FtpStandIn StartDeviceFtp(string root)
        {
            // Binding port 0 and releasing it picks a free port for the FTP server.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Directory.CreateDirectory(root);
            LECDeviceStandIn.FtpStandIn ftp = new LECDeviceStandIn.FtpStandIn(root, port);
            ftp.Start();
            // A static setting, so it also applies to the tests that follow; the silent-controller
            // test relies on this.
            FileManagement.FtpPort = port;
            return ftp;
        }

        [Fact]
        public void DeviceFiles_CopiedToTheController_AreListedCopiedBackAndDeleted()
        {
            Assert.True(WaitFor(() => LECDetectionManager.Instance.FindDeviceByID(SimulatorID) != null));
            BaseDetectedDevice device = LECDetectionManager.Instance.FindDeviceByID(SimulatorID);
            string store = Path.Combine(fixture.DataDir, "lsys_device");
            string pc = Path.Combine(fixture.DataDir, "lsys_pc");
            Directory.CreateDirectory(pc);
            string job = Path.Combine(pc, "part.wlb");
            File.WriteAllText(job, "job bytes");
            LECDeviceStandIn.FtpStandIn ftp = StartDeviceFtp(store);
            try
            {
                Assert.Equal(LECResponse.LEC_OK, device.CopyFileToDevice(job, LECFolderLocation.LECFOLDER_DEVICE_JOBS, false));
                List<FileItem> list = new List<FileItem>();
                Assert.Equal(LECResponse.LEC_OK, device.GetDeviceFileList(LECFolderLocation.LECFOLDER_DEVICE_JOBS, string.Empty, ref list));
                Assert.Equal(new[] { "part.wlb" }, list.Select(f => f.FileTitle).ToArray());
                // a file already on the controller is kept unless overwriting is asked for
                Assert.Equal(LECResponse.FileAlreadyExists, device.CopyFileToDevice(job, LECFolderLocation.LECFOLDER_DEVICE_JOBS, false));

                string back = Path.Combine(fixture.DataDir, "lsys_back");
                Directory.CreateDirectory(back);
                Assert.Equal(LECResponse.LEC_OK, device.CopyFileFromDevice("part.wlb", "part.wlb", LECFolderLocation.LECFOLDER_DEVICE_JOBS, string.Empty, back, false));
                Assert.Equal("job bytes", File.ReadAllText(Path.Combine(back, "part.wlb")));

                Assert.Equal(LECResponse.LEC_OK, device.DeleteFileOnDevice("part.wlb", LECFolderLocation.LECFOLDER_DEVICE_JOBS));
                list.Clear();
                Assert.Equal(LECResponse.LEC_OK, device.GetDeviceFileList(LECFolderLocation.LECFOLDER_DEVICE_JOBS, string.Empty, ref list));
                Assert.Empty(list);
            }
            finally
            {
                ftp.Stop();
            }
        }

        [Fact]
        public void DeviceFiles_ControllerThatDoesNotAnswer_IsAConnectionError()
        {
            Assert.True(WaitFor(() => LECDetectionManager.Instance.FindDeviceByID(SimulatorID) != null));
            BaseDetectedDevice device = LECDetectionManager.Instance.FindDeviceByID(SimulatorID);
            string job = Path.Combine(fixture.DataDir, "silent.wlb");
            File.WriteAllText(job, "job bytes");
            // nothing listens on the port the setting names
            StartDeviceFtp(Path.Combine(fixture.DataDir, "lsys_silent")).Stop();

            Assert.Equal(LECResponse.FTPConnectionError, device.CopyFileToDevice(job, LECFolderLocation.LECFOLDER_DEVICE_JOBS, true));
        }

        [Fact]
        public void OutputWindow_ShowsLogLines_AndClearEmptiesIt()
        {
            OutputLog output = new OutputLog();
            using (Form form = Host(output))
            {
                RichTextBox text = Find<RichTextBox>(output).First();
                LECLibrary.Instance.LogAlways("laser system explorer opened");
                // Waited for rather than asserted at once, since the line reaches the window
                // through the message loop.
                Assert.True(WaitFor(() => text.Text.Contains("laser system explorer opened")));

                Field<ToolStripButton>(output, "toolStripButtonClearAll").PerformClick();
                // Clearing is asserted without waiting.
                Assert.Equal(string.Empty, text.Text);
            }
        }
    }
}
