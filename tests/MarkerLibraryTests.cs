using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using CalriNo.ELDELIACommonLib;
using CalriNo.LECBroadcast;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLibrary;
using LECDeviceStandIn;
using melmefen.LaserControl;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The LEC controller stand-in (stubs/LECDeviceStandIn) serving 127.0.0.1, with its file store in
    /// a temporary folder, and CalriNo.MarkerLibrary listening for advertisements on 127.0.0.1.
    /// </summary>
    public class LECDeviceFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lecstandin_" + Guid.NewGuid().ToString("N"));
        public readonly LECDevice Device;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public LECDeviceFixture()
        {
            // The runner shadow-copies the test assemblies away from the native stand-in beside
            // them; loading it from the build output lets CalriNo.MarkerLibrary's mapped name resolve.
            string output = Path.GetDirectoryName(new Uri(typeof(LECDeviceFixture).Assembly.CodeBase).LocalPath);
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                dlopen(Path.Combine(output, "libleccbp.so"), 2 | 0x100);
            // Seeding and Start come before FtpPort is read and before the listener attaches, so
            // the first advertisement finds a running device with its files.
            Device = new LECDevice(Root);
            Seed.DefaultFiles(Root);
            Device.Start();
            FileManagement.FtpPort = Device.FtpPort;
            APIInterfaceManager.Instance.AttachToBroadcastModule("127.0.0.1");
        }

        public void Dispose()
        {
            // Teardown runs in reverse order: stop listening, stop the device, then remove its
            // files.
            APIInterfaceManager.Instance.DetachBroadcast();
            Device.Dispose();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// CalriNo.MarkerLibrary against the controller stand-in.
    /// </summary>
    [Collection("LEC advertisement port")]
    public class MarkerLibraryTests : IClassFixture<LECDeviceFixture>
    {
        private readonly LECDeviceFixture fixture;

        public MarkerLibraryTests(LECDeviceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Polls every 100 ms by wall clock and tests once more after the deadline, so a condition
        /// met during the last sleep still counts.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// Returns null when nothing has been advertised under that name.
        /// </summary>
        private static SysInfoData Advertised(string name)
        {
            BaseConfig data;
            return Broadcast.Instance.GetBroadcastData(name, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out data) == LECResponse.LEC_OK
                ? (SysInfoData)data : null;
        }

        [Fact]
        public void NodeIsDiscoveredAndThenExpires()
        {
            LECDevice node = new LECDevice(fixture.Root) { Name = "LECExpiring", MacAddress = "00:11:22:33:44:66", Address = IPAddress.Parse("127.0.0.2") };
            node.StartAdvertising();
            try
            {
                Assert.True(WaitFor(() => APIInterfaceManager.Instance.GetNodeIndexByIP("127.0.0.2") >= 0, 5000));
                int index = APIInterfaceManager.Instance.GetNodeIndexByIP("127.0.0.2");
                Assert.StartsWith("LECExpiring", APIInterfaceManager.Instance.GetNodeNameByIndex(index));
                Assert.Equal(ConnectionStatus.AVAILABLE, Advertised("127.0.0.2").StateCode);

                node.StopAdvertising();
                // Expiry gets 15 s, three times the discovery wait.
                Assert.True(WaitFor(() => Advertised("127.0.0.2").StateCode == ConnectionStatus.NOT_AVAILABLE, 15000));
            }
            finally
            {
                node.Dispose();
            }
        }

        // A node that advertises no MAC is listed as "name (address)", the name its index is looked up by.
        [Fact]
        public void NodeWithoutMacIsFoundByItsListedName()
        {
            LECDevice node = new LECDevice(fixture.Root) { Name = "LECNoMac", MacAddress = "", Address = IPAddress.Parse("127.0.0.6") };
            node.StartAdvertising();
            try
            {
                Assert.True(WaitFor(() => APIInterfaceManager.Instance.GetNodeIndexByIP("127.0.0.6") >= 0, 5000));
                int index = APIInterfaceManager.Instance.GetNodeIndexByIP("127.0.0.6");
                Assert.Equal("LECNoMac (127.0.0.6)", APIInterfaceManager.Instance.GetNodeNameByIndex(index));
                Assert.Equal(index, APIInterfaceManager.Instance.GetNodeIndexByName("LECNoMac (127.0.0.6)"));
            }
            finally
            {
                node.Dispose();
            }
        }

        [Fact]
        public void LoginIsRefusedWhenTheNodeIsNotAvailable()
        {
            LECDevice node = new LECDevice(fixture.Root) { Name = "LECHalted", MacAddress = "00:11:22:33:44:77", Address = IPAddress.Parse("127.0.0.3"), State = ConnectionStatus.HALTED };
            node.StartAdvertising();
            try
            {
                Assert.True(WaitFor(() => Advertised("127.0.0.3") != null, 5000));
                Session session = new Session();
                // The advertised HALTED state alone makes the login fail with NOT_AVAILABLE, and
                // no session is left active.
                Assert.Equal(LECResponse.NOT_AVAILABLE, session.LoginSession("127.0.0.1", "127.0.0.3", 15056, 30));
                Assert.False(session.SessionActive);
            }
            finally
            {
                node.Dispose();
            }
        }

        [Fact]
        public void JobPacketsReachTheNodeInOrder()
        {
            APIInterfaceManager api = APIInterfaceManager.Instance;
            // Waits for the fixture's own device, which may not have advertised yet when the first
            // test starts.
            Assert.True(WaitFor(() => api.LECNodeCount > 0 && api.GetNodeIndexByIP("127.0.0.1") >= 0, 5000));
            int index = api.GetNodeIndexByIP("127.0.0.1");
            Assert.Equal(LECResponse.LEC_OK, api.BelvevoLogin(index, "127.0.0.1"));
            try
            {
                LECNode node = (LECNode)api.LECNodeList[index];
                // Packets from earlier tests on the shared device are counted so that only this
                // job's packets are examined.
                int before = fixture.Device.Received.Count(p => p.Channel == "data");
                string error;
                // Begin, objects, end: this gives three data packets, with all the commands in the
                // middle one.
                node.AddBeginJobToCache(false, false);
                Assert.True(api.CurrentJob(index).FromXML(
                    "<Data type=\"JobData\" rev=\"1.0\"><Cmd id=\"JumpAbs\">100,200,0</Cmd><Cmd id=\"MarkAbs\">300,400,0</Cmd><Cmd id=\"SetPMMarkSpeedPercent\">0,50,0</Cmd></Data>", out error), error);
                Assert.Equal(LECResponse.WL_NO_ERROR, node.AddObjToJobCache(false, true, false, 0));
                Assert.Equal(LECResponse.WL_NO_ERROR, node.AddEndJobToCache());

                Assert.True(WaitFor(() => fixture.Device.Received.Count(p => p.Channel == "data") >= before + 3, 5000));
                List<ReceivedPacket> job = fixture.Device.Received.Where(p => p.Channel == "data").Skip(before).ToList();
                Assert.All(job, p => Assert.Equal((uint)AtType.JOB_DATA, p.Opcode));
                Assert.Equal((ushort)LECOpcodes.BeginJobEvent, BitConverter.ToUInt16(job[0].Data, 0));
                Assert.Equal((ushort)LECOpcodes.JumpAbs, BitConverter.ToUInt16(job[1].Data, 0));
                // The first argument of JumpAbs follows its two-byte opcode.
                Assert.Equal(100, BitConverter.ToInt16(job[1].Data, 2));
                // MarkAbs starts where the JumpAbs package ends.
                Assert.Equal((ushort)LECOpcodes.MarkAbs, BitConverter.ToUInt16(job[1].Data, fpgacontrol.PackageSize(LECOpcodes.JumpAbs)));
                // The speed command is expected as the 8 bytes at offset 32.
                Assert.Equal(fpgacontrol.Set_PM_Mark_Speed_Percent(50), job[1].Data.Skip(32).Take(8).ToArray());
                Assert.Equal((ushort)LECOpcodes.EndJobEvent, BitConverter.ToUInt16(job[2].Data, 0));
            }
            finally
            {
                // Logout sits in finally so that a failed assert leaves no open session for the
                // next test on the same node.
                api.BelvevoLogout(index);
            }
        }

        // A logged-in node advertises its session with this computer's address: the live list takes
        // the new state of the entry it holds and the node reads as connected until the logout.
        [Fact]
        public void NodeReadsConnectedWhileTheSessionIsOpen()
        {
            APIInterfaceManager api = APIInterfaceManager.Instance;
            Assert.True(WaitFor(() => api.LECNodeCount > 0 && api.GetNodeIndexByIP("127.0.0.1") >= 0, 5000));
            int index = api.GetNodeIndexByIP("127.0.0.1");
            // The node is not connected before the login.
            Assert.False(api.IsNodeConnected(index));
            Assert.Equal(LECResponse.LEC_OK, api.BelvevoLogin(index, "127.0.0.1"));
            try
            {
                Assert.True(api.IsNodeConnected(index));
                // The sleep spans later advertisements carrying the session, and these must not
                // reset the state.
                Thread.Sleep(2500); // the node's next advertisements tell the same
                Assert.True(api.IsNodeConnected(index));
            }
            finally
            {
                api.BelvevoLogout(index);
            }
            // After logout, the same index reads as not connected.
            Assert.False(api.IsNodeConnected(index));
        }

        // Motion axes: the axis list SaveConfigFile writes loads back.
        [Fact]
        public void MotionAxisListSavedLoadsBack()
        {
            string file = Path.Combine(fixture.Root, "motion.xml");
            MotionManager manager = new MotionManager(null, "127.0.0.1", "127.0.0.1", "motion.xml", "");
            // The file does not exist yet, so loading reports it missing.
            Assert.Equal(LECResponse.MOTIONDATA_FILE_MISSING, manager.LoadConfigFile(file));
            manager.DisplayName = "Rotary";
            LECBaseMotionAxis axis = manager.GetNewMotionObject(manager.Driver_IMSMDrivePlus);
            axis.Name = "R";
            axis.XCalibrationFactor = 2.5;
            manager.AddNewMotionObject(axis);
            Assert.Equal(LECResponse.RESPONSE_SUCCESS, manager.SaveConfigFile(file));

            MotionManager loaded = new MotionManager(null, "127.0.0.1", "127.0.0.1", "motion.xml", "");
            Assert.Equal(LECResponse.RESPONSE_SUCCESS, loaded.LoadConfigFile(file));
            Assert.Equal("Rotary", loaded.DisplayName);
            Assert.Equal(1, loaded.AxisCount);
            Assert.Equal(0, loaded.IndexOf("R"));
            Assert.Equal(2.5, loaded.GetMotionObject(0).XCalibrationFactor);
        }

        // Controller settings: what SaveConfigFile writes loads back, and setting one axis's DAC
        // range keeps the other's as loaded.
        [Fact]
        public void ControllerSettingsSavedLoadBack()
        {
            string file = Path.Combine(fixture.Root, "controller.xml");
            Controller saved = new Controller(null, "127.0.0.1", "127.0.0.1", "controller.xml", "");
            saved.LensFile = "lens7";
            saved.MotfEncoderCal = 2.5;
            saved.MotfSimMode = true;
            saved.MotfXCircleCenter = 3;
            saved.MotfYCircleCenter = -4;
            saved.ZAxisDACRange = DACRange.FullRange;
            Assert.Equal(LECResponse.SUCCESS, saved.SaveConfigFile(file));

            Controller loaded = new Controller(null, "127.0.0.1", "127.0.0.1", "controller.xml", "");
            Assert.Equal(LECResponse.SUCCESS, loaded.LoadConfigFile(file));
            Assert.Equal("lens7", loaded.LensFile);
            Assert.Equal(2.5, loaded.MotfEncoderCal);
            Assert.True(loaded.MotfSimMode);
            // The circle centres read back as float.
            Assert.Equal(3f, loaded.MotfXCircleCenter);
            Assert.Equal(-4f, loaded.MotfYCircleCenter);
            loaded.XYAxisDACRange = DACRange.FullRange;
            Assert.Equal(DACRange.FullRange, loaded.ZAxisDACRange);
        }

        [Fact]
        public void CorrectionTableIsBuiltAndReadBack()
        {
            string path = Path.Combine(fixture.Root, "ftheta.ctb");
            double resolution = 0;
            Assert.Equal(0, APIInterfaceManager.Instance.CreateCorrectionTable(path, 0, 20, 160, 100, ref resolution));
            // Compared to six decimal places.
            Assert.Equal(655.36, resolution, 6);

            // 65 x 65 records of Z, X, Y; the centre of an F-theta field needs no correction.
            byte[] file = File.ReadAllBytes(path);
            // Each record is 6 bytes, three Int16 words, with no header: 65 * 65 * 6 = 25350.
            Assert.Equal(65 * 65 * 6, file.Length);
            // The centre record is 32 * 65 + 32 = 2112, at byte offset 12672. X and Y follow Z at
            // +2 and +4.
            int centre = (32 * 65 + 32) * 6;
            Assert.Equal(0, BitConverter.ToInt16(file, centre + 2));
            Assert.Equal(0, BitConverter.ToInt16(file, centre + 4));
            // The loader returns 0 for the file just built.
            Assert.Equal(0, new CorrectionCollection().LoadCorrectionTableValues(path, 1));
        }
    }
}
