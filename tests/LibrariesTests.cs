using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalriNo.ELDELIACommonLib;
using CalriNo.LECBroadcast;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.Security;
using melmefen.LaserControl;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// melmefen.LaserControl: F-theta correction grid and correction table files.
    /// </summary>
    public class CorrectionCollectionTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "corrtests_" + Guid.NewGuid().ToString("N"));

        public CorrectionCollectionTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        // One file record: Z, X, Y as 16-bit values, column-outer, row-inner.
        private static short[] Record(byte[] file, int row, int col)
        {
            int at = (col * 65 + row) * 6;
            return new short[] { BitConverter.ToInt16(file, at), BitConverter.ToInt16(file, at + 2), BitConverter.ToInt16(file, at + 4) };
        }

        [Fact]
        public void FThetaGridIsSavedAsOffsetsFromTheLinearGrid()
        {
            CorrectionCollection c = new CorrectionCollection();
            double resolution = 0;
            Assert.Equal(0, c.CalculateFThetaCorrection(20, 160, 100, ref resolution));
            Assert.Equal(655.36, resolution, 6);

            string path = Path.Combine(dir, "ftheta.ctb");
            Assert.Equal(0, c.SaveCorrectionTableValues(path, 1));
            byte[] file = File.ReadAllBytes(path);
            Assert.Equal(65 * 65 * 6, file.Length);

            Assert.Equal(new short[] { 0, 0, 0 }, Record(file, 32, 32));
            // On the X axis at x = +50 the mirror angle is x / f radians; 20 degrees is 32768 bits.
            int bits = (int)Math.Round(50.0 / 160.0 * 180.0 / Math.PI / 20.0 * 32768.0);
            Assert.Equal(new short[] { 0, (short)(bits - 32768), 0 }, Record(file, 64, 32));
            // The Y axis mirrors it: y = -50 at column 0.
            Assert.Equal(new short[] { 0, 0, (short)(32768 - bits) }, Record(file, 32, 0));
        }

        [Fact]
        public void MaximumFieldFitsTheTableAndALargerOneOverflows()
        {
            CorrectionCollection c = new CorrectionCollection();
            double field = 0, resolution = 0;
            Assert.Equal(0, c.GetMaximumFThetaField(20, 160, ref field));
            Assert.Equal(0, c.CalculateFThetaCorrection(20, 160, field, ref resolution));
            Assert.Equal(2, c.CalculateFThetaCorrection(20, 160, field * 1.12, ref resolution));
        }

        [Fact]
        public void BadInputsAreRefused()
        {
            CorrectionCollection c = new CorrectionCollection();
            double field = 7, resolution = 0;
            Assert.Equal(1, c.GetMaximumFThetaField(0, 160, ref field));
            Assert.Equal(7, field);
            Assert.Equal(1, c.CalculateFThetaCorrection(20, 160, 0, ref resolution));
            Assert.Equal(1, c.SaveCorrectionTableValues("", 1));
            Assert.Equal(4, c.SaveCorrectionTableValues(Path.Combine(dir, "t.ctb"), 2));
            Assert.Equal(1, c.LoadCorrectionTableValues(Path.Combine(dir, "t.ctb"), 2));
            Assert.Equal(2, c.LoadCorrectionTableValues(Path.Combine(dir, "missing", "t.ctb"), 1));
        }

        [Fact]
        public void LoadedTableIsReadInTheOrderItIsWritten()
        {
            // Each record holds a Z that names it and X, Y that grow by 1000 a grid step.
            byte[] file = new byte[65 * 65 * 6];
            for (int col = 0; col <= 64; col++)
                for (int row = 0; row <= 64; row++)
                {
                    int at = (col * 65 + row) * 6;
                    BitConverter.GetBytes((short)(row * 65 + col)).CopyTo(file, at);
                    BitConverter.GetBytes((short)((row - 32) * 1000)).CopyTo(file, at + 2);
                    BitConverter.GetBytes((short)((col - 32) * 1000)).CopyTo(file, at + 4);
                }
            string input = Path.Combine(dir, "in.ctb"), output = Path.Combine(dir, "out.ctb");
            File.WriteAllBytes(input, file);

            CorrectionCollection c = new CorrectionCollection();
            Assert.Equal(0, c.LoadCorrectionTableValues(input, 1));
            Assert.Equal(0, c.SaveCorrectionTableValues(output, 1));

            // Loading adds back the linear grid of 1024 a step that saving takes off, so each record
            // is saved as it was read.
            byte[] saved = File.ReadAllBytes(output);
            for (int col = 0; col <= 64; col++)
                for (int row = 0; row <= 64; row++)
                    Assert.Equal(new short[] { (short)(row * 65 + col), (short)((row - 32) * 1000), (short)((col - 32) * 1000) }, Record(saved, row, col));
        }
    }

    /// <summary>
    /// CalriNo.LECBroadcast with CalriNo.LECCommonLib's packets: the live device list fed by advertisements.
    /// </summary>
    [Collection("LEC advertisement port")]
    public class LECBroadcastTests
    {
        // The advertisement port the marker library attaches to (CalriNo.MarkerLibrary's APIInterfaceManager).
        private const int AdvertisementPort = 11000;

        [Fact]
        public void AdvertisementIsListedThenExpires()
        {
            List<AdvertiseEventArgs> events = new List<AdvertiseEventArgs>();
            AutoResetEvent raised = new AutoResetEvent(false);
            AdvertiseEventHandler handler = delegate (object sender, AdvertiseEventArgs e)
            {
                lock (events) events.Add(e);
                raised.Set();
            };
            Broadcast.Instance.OnAdvertiseEvent += handler;
            int clientId = 0;
            Assert.Equal(LECResponse.LEC_OK, Broadcast.Instance.AttachBroadcast(IPAddress.Broadcast.ToString(), IPAddress.Any.ToString(), AdvertisementPort, ref clientId));
            try
            {
                // What a controller sends: its SysInfo record in a "LECs" packet. Its address is one
                // no other test's controller uses, since the device list is shared by the process.
                IPAddress address = IPAddress.Parse("127.0.0.4");
                SysInfoData info = new SysInfoData();
                info.FriendlyName = "Marker1";
                info.NodeMACAddress = "00-11-22-33-44-55";
                info.Address = address;
                ServerAdPacket packet = new ServerAdPacket();
                packet.Opcode = (uint)PacketType.SYS_INFO_DATA_PACKET;
                packet.Address = address;
                packet.Data = info.ToBytes();
                packet.DataSize = (uint)packet.Data.Length;
                byte[] bytes = packet.ToBytes();
                using (UdpClient device = new UdpClient())
                    device.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, AdvertisementPort));

                Assert.True(raised.WaitOne(5000), "no add event");
                lock (events)
                {
                    Assert.Equal((uint)AdvertiseCodes.AdvertiseAddSysInfo, events[0].Status);
                    Assert.Equal(address, events[0].Address);
                }
                int count;
                Assert.Equal(LECResponse.LEC_OK, Broadcast.Instance.GetLECServerCount(out count));
                Assert.Equal(1, count);
                string ip;
                Assert.Equal(0, Broadcast.Instance.GetNodeIPByName("Marker1 (00-11-22-33-44-55)", out ip));
                Assert.Equal("127.0.0.4", ip);

                // Silent for the expiration time: the entry stays but is reported unavailable.
                Assert.True(raised.WaitOne(15000), "no expiry event");
                lock (events)
                {
                    Assert.Equal(2, events.Count);
                    Assert.Equal((uint)AdvertiseCodes.AdvertiseUpdateSysInfo, events[1].Status);
                }
                BaseConfig data;
                Assert.Equal(LECResponse.LEC_OK, Broadcast.Instance.GetBroadcastData("127.0.0.4", (int)EnumBroadcastItems.SectionSysInfo, out data));
                Assert.Equal(ConnectionStatus.NOT_AVAILABLE, ((SysInfoData)data).StateCode);
            }
            finally
            {
                Broadcast.Instance.DetachBroadcast(clientId);
                Broadcast.Instance.OnAdvertiseEvent -= handler;
            }
            int left;
            Broadcast.Instance.GetLECServerCount(out left);
            Assert.Equal(0, left);
        }
    }
}

namespace Program.Tests
{
    /// <summary>
    /// CalriNo.Security: the installer custom action, run off Windows through the code's own
    /// path for a system it does not support.
    /// </summary>
    public class SecurityTests
    {
        private readonly string dir = Path.GetTempPath();

        // Runs the custom action as the setup does: a context parsed from the installer's command
        // line, then Install. The warnings it shows are answered, their captions collected.
        private static List<string> Install(params string[] commandLine)
        {
            List<string> shown = new List<string>();
            // Forms other tests left open are not the action's warnings.
            List<System.Windows.Forms.Form> before = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList();
            InstallerCustomActions action = new InstallerCustomActions();
            action.Context = new InstallContext(null, commandLine);
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
            answer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Except(before).ToList())
                {
                    shown.Add(box.Text);
                    box.Close();
                }
            };
            answer.Start();
            try
            {
                action.Install(new Hashtable());
            }
            finally
            {
                answer.Dispose();
            }
            return shown;
        }

        [Fact]
        public void InstallOffWindowsOnlyWarns()
        {
            // Reaching the folder or the firewall would end in a "Windows Security" warning instead.
            Assert.Equal(new[] { "Operating System not supported" }, Install("/aclpath=" + dir, "/firewall=/opt/WinLase/CalriNo.WinLase.exe,WinLase"));
        }
    }
}
