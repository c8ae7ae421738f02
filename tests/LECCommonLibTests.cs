using System;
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
            string local = "";

            LECResponse r = ConnectivityManager.GetBestLocalIPAddress(Path.GetTempPath(), lo.Description,
                "127.0.0.5", "255.0.0.0", false, ref local);

            Assert.Equal(LECResponse.Success, r);
            Assert.Equal("127.0.0.1", local);
        }

        [Fact]
        public void LineSentOverTcpLinkGetsTheDevicesReply()
        {
            // Port 0 lets the system pick a free port.
            TcpListener device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            int port = ((IPEndPoint)device.LocalEndpoint).Port;
            Thread t = new Thread(() =>
            {
                using (TcpClient c = device.AcceptTcpClient())
                {
                    StreamReader rd = new StreamReader(c.GetStream());
                    StreamWriter wr = new StreamWriter(c.GetStream()) { AutoFlush = true };
                    // The banner line is sent before any request is read; the asserted reply is
                    // the ACK line, not this banner.
                    wr.WriteLine("*PARADIGM*");
                    wr.WriteLine("ACK " + rd.ReadLine());
                    // Reads "Bye" and closes without answering, which gives No_Response.
                    rd.ReadLine();
                }
            });
            // A background thread, so an accept that never completes does not keep the process
            // alive.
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
                device.Stop();
            }
        }

        [Fact]
        public void TransmitPacketWithoutTheLECtMagicIsIgnored()
        {
            TransmitPacket p = new TransmitPacket();
            p.Opcode = 7;
            p.Data = new byte[] { 9 };
            p.DataSize = 1;
            byte[] bytes = p.ToBytes();
            // Overwrites a byte inside the magic: the packet is then parsed as empty, with opcode
            // 0 and no data.
            bytes[3] = (byte)'x';

            TransmitPacket q = new TransmitPacket(bytes);

            Assert.Equal(0u, q.Opcode);
            Assert.Null(q.Data);
        }
    }
}
