/*
 * Exercises the connectivity and file-management library against local endpoints. The address test
 * picks the loopback adapter by subnet, and the link test runs a thread that plays the device's
 * side of a line exchange. The FTP tests share the server started by WithDeviceFtp, which points
 * the static FileManagement.FtpPort at it and restores it afterwards. They reach FtpConnection2 by
 * reflection. The last two tests check packet sizing and the rejection of a packet whose magic is
 * spoiled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// CalriNo.LECCommonLib: local adapter choice, the line link to a device, packet framing.
    /// </summary>
    public class LECCommonLibTests
    {
        [Fact]
        public void BestLocalAddressIsTheAdapterAddressOnTheNodesSubnet()
        {
            // The loopback adapter stands in for the PC's adapter; a node at 127.0.0.5 shares its subnet.
            NetworkInterface lo = NetworkInterface.GetAllNetworkInterfaces().First(n =>
                n.GetIPProperties().UnicastAddresses.Any(a => a.Address.Equals(IPAddress.Loopback)));
            // Filled through the ref parameter with the chosen adapter address.
            string local = "";

            LECResponse r = ConnectivityManager.GetBestLocalIPAddress(Path.GetTempPath(), lo.Description,
                "127.0.0.5", "255.0.0.0", false, ref local);

            Assert.Equal(LECResponse.Success, r);
            Assert.Equal("127.0.0.1", local);
        }

        [Fact]
        public void LineSentOverTcpLinkGetsTheDevicesReply()
        {
            // Port 0 lets the system pick a free port, which is read back from the bound endpoint.
            TcpListener device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            int port = ((IPEndPoint)device.LocalEndpoint).Port;
            // The device thread sends a banner line first, then answers the first request with
            // "ACK " plus that request. The test expects the ACK line as the reply, so the banner
            // must not come back from SendLine.
            Thread t = new Thread(() =>
            {
                using (TcpClient c = device.AcceptTcpClient())
                {
                    StreamReader rd = new StreamReader(c.GetStream());
                    StreamWriter wr = new StreamWriter(c.GetStream()) { AutoFlush = true };
                    wr.WriteLine("*PARADIGM*");
                    wr.WriteLine("ACK " + rd.ReadLine());
                    rd.ReadLine();
                }
            });
            // A background thread still blocked in AcceptTcpClient or ReadLine will not keep the
            // test process alive.
            t.IsBackground = true;
            t.Start();
            try
            {
                LECBaseConnectivity link = ConnectivityManager.Instance.Connect(true, "127.0.0.1", "127.0.0.1", port, true, 5000);
                Assert.NotNull(link);
                string reply;
                LECResponse r = link.SendLine("GetNodeName", out reply, true, 5000);
                Assert.Equal(LECResponse.Success, r);
                Assert.Equal("ACK GetNodeName", reply);
                // The device reads the next line and closes without a reply.
                Assert.Equal(LECResponse.No_Response, link.SendLine("Bye", out reply, true, 5000));
                Assert.True(ConnectivityManager.Instance.Disconnect(link));
            }
            finally
            {
                // Runs even when an assertion fails, so the listening port is freed.
                device.Stop();
            }
        }

        /// <summary>
        /// The device's FTP store: the stand-in serving root on a free port of 127.0.0.1, which the
        /// FTP port setting points FileManagement at until the stand-in is stopped.
        /// </summary>
        private static void WithDeviceFtp(Action<string, int> test)
        {
            // A fresh folder name per call keeps runs from seeing each other's files. part.wlb
            // holds 9 characters, which the size check later relies on.
            string root = Path.Combine(Path.GetTempPath(), "lecftp_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "jobs"));
            File.WriteAllText(Path.Combine(root, "jobs", "part.wlb"), "job bytes");
            // Binding port 0 and then stopping the listener yields a free port number for the FTP
            // server to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            LECDeviceStandIn.FtpStandIn ftp = new LECDeviceStandIn.FtpStandIn(root, port);
            ftp.Start();
            // FtpPort is static and shared by every caller, so its value is saved here and
            // restored in the finally block.
            int settingPort = FileManagement.FtpPort;
            FileManagement.FtpPort = port;
            try
            {
                test(root, port);
            }
            finally
            {
                FileManagement.FtpPort = settingPort;
                ftp.Stop();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void DeviceFileList_WithNoLocalAddressChosen_ListsTheFiles()
        {
            WithDeviceFtp((root, port) =>
            {
                List<FileItem> list = new List<FileItem>();
                // An empty local-address argument must still give OK and exactly the one file
                // under jobs.
                Assert.Equal(LECResponse.OK, FileManagement.GetDeviceFileListByFTP(DeviceOS.Linux, "", "127.0.0.1", LECFolderLocation.FlashJob, "", ref list));
                Assert.Equal(new[] { "part.wlb" }, list.Select(f => f.FileTitle).ToArray());
            });
        }

        [Fact]
        public void FtpConnectionMadeWithAHost_ReachesThatHost_BeforeAndAfterConnect()
        {
            WithDeviceFtp((root, port) =>
            {
                string local = Path.Combine(root, "part.wlb");
                Type type = typeof(FileManagement).Assembly.GetType("CalriNo.BelnoNixLib.FtpConnection2");
                // The port travels inside the host string as "host:port".
                object ftp = Activator.CreateInstance(type, "127.0.0.1:" + port, "operator", "secret");
                Assert.True((bool)type.GetMethod("DownloadFile").Invoke(ftp, new object[] { "jobs/part.wlb", local }));
                Assert.Equal("job bytes", File.ReadAllText(local));
                // Deleting the copy means the second read can only pass if the download after
                // Connect wrote the file again.
                File.Delete(local);
                type.GetMethod("Connect").Invoke(ftp, null);
                Assert.True((bool)type.GetMethod("DownloadFile").Invoke(ftp, new object[] { "jobs/part.wlb", local }));
                Assert.Equal("job bytes", File.ReadAllText(local));
            });
        }

        // The connection's file and folder calls on the device's store: a file's size and time come
        // in the reply; a folder is deleted from the store's top; a folder copy keeps to its recurse
        // flag, and an upload failed below it fails the copy.
        [Fact]
        public void FtpFileAndFolderCalls_GiveWhatTheStoreHolds()
        {
            WithDeviceFtp((root, port) =>
            {
                Type type = typeof(FileManagement).Assembly.GetType("CalriNo.BelnoNixLib.FtpConnection2");
                object ftp = Activator.CreateInstance(type, "127.0.0.1:" + port, "operator", "secret");
                Func<string, object[], object> call = (name, args) => type.GetMethod(name).Invoke(ftp, args);
                // "job bytes" is 9 characters, and the size comes back as the string "9".
                Assert.Equal("9", call("GetFileSize", new object[] { "jobs/part.wlb" }));
                // The expected time is the file's last-write UTC time formatted with ToString, so
                // both sides use the same culture format.
                Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(root, "jobs", "part.wlb")).ToString(), call("GetFileCreatedDateTime", new object[] { "jobs/part.wlb" }));

                Directory.CreateDirectory(Path.Combine(root, "old", "sub"));
                File.WriteAllText(Path.Combine(root, "old", "sub", "a.txt"), "a");
                File.WriteAllText(Path.Combine(root, "old", "b.txt"), "b");
                // The folder holds a file and a non-empty subfolder, so the delete has to remove
                // its contents too.
                Assert.True((bool)call("DeleteDirectory", new object[] { "old" }));
                Assert.False(Directory.Exists(Path.Combine(root, "old")));
                // After the delete, WorkDir is the empty string, the store's top.
                Assert.Equal("", type.GetProperty("WorkDir").GetValue(ftp, null));

                Directory.CreateDirectory(Path.Combine(root, "jobs", "deep"));
                File.WriteAllText(Path.Combine(root, "jobs", "deep", "z.txt"), "z");
                string local = Path.Combine(root, "pc");
                // With WorkDir set to jobs and recurse false, only part.wlb is copied and
                // deep/z.txt is left behind.
                type.GetProperty("WorkDir").SetValue(ftp, "jobs", null);
                Assert.True((bool)call("DownloadDirectory", new object[] { local + "/", false }));
                Assert.Equal(new[] { "part.wlb" }, Directory.GetFiles(local, "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray());

                Directory.CreateDirectory(Path.Combine(local, "up", "sub"));
                File.WriteAllText(Path.Combine(local, "up", "top.txt"), "top");
                File.WriteAllText(Path.Combine(local, "up", "sub", "a.txt"), "a");
                Directory.CreateDirectory(Path.Combine(root, "up"));
                // A plain file named sub sits where the upload would create the folder sub, so the
                // nested upload fails and UploadDirectory returns false.
                File.WriteAllText(Path.Combine(root, "up", "sub"), "a file where the folder goes");
                Assert.False((bool)call("UploadDirectory", new object[] { Path.Combine(local, "up"), true, "*" }));
            });
        }

        [Fact]
        public void PackageSizeOfTheWobbleTable_IsThePacketItsBuilderMakes()
        {
            // The size PackageSize reports for SetWobble must equal the length of the packet
            // Set_Wobble builds.
            Assert.Equal(fpgacontrol.Set_Wobble(new short[257]).Length, fpgacontrol.PackageSize(LECOpcodes.SetWobble));
        }

        [Fact]
        public void TransmitPacketWithoutTheLECtMagicIsIgnored()
        {
            TransmitPacket p = new TransmitPacket();
            p.Opcode = 7;
            p.Data = new byte[] { 9 };
            p.DataSize = 1;
            byte[] bytes = p.ToBytes();
            // Overwriting byte 3 spoils the magic while the rest of the packet stays valid.
            bytes[3] = (byte)'x';

            TransmitPacket q = new TransmitPacket(bytes);

            // A packet with a bad magic is not parsed, so the fields keep their defaults: opcode 0
            // and no data.
            Assert.Equal(0u, q.Opcode);
            Assert.Null(q.Data);
        }
    }
}
