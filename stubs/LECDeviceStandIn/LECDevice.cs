// Stand-in for the LEC controller that CalriNo.MarkerLibrary talks to over the network; not
// part of the product. Everything listens on and sends to 127.0.0.1 only:
//  - it advertises itself as CalriNo.LECBroadcast's ListenThread expects: a "LECs" ServerAdPacket holding its
//    SysInfoData, sent once a second to 127.0.0.1:AdvertisePort (11000); while a session's data
//    channel is open its state is SESSION_CLIENT_CONNECTED and its connected address the client's;
//  - the session channels CalriNo.MarkerLibrary's Session opens: data on SessionPort, priority on +1, events on +2,
//    keep-alive on +3. Packets are CalriNo.LECCommonLib TransmitPackets; each one received on the data and priority
//    channels is recorded in order (Received). Every keep-alive gets a 4-byte reply;
//  - the remote API lines (RemoteApiPort, 12500): one reply line per command line (ApiStandIn);
//  - the file store, by FTP (FtpPort), over the folder RootFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using CalriNo.ELDELIACommonLib;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;

namespace LECDeviceStandIn
{
    public sealed class ReceivedPacket
    {
        public string Channel;
        public uint Opcode;
        public byte[] Data;
    }

    public sealed class LECDevice : IDisposable
    {
        public string Name = "LECStandIn";
        public string MacAddress = "00:11:22:33:44:55";
        public IPAddress Address = IPAddress.Loopback;
        public string PlatformVersion = "Linux 1.0";
        public ConnectionStatus State = ConnectionStatus.AVAILABLE;
        public int AdvertisePort = 11000;
        public int SessionPort = 15056;
        public int RemoteApiPort = 12500;
        public int FtpPort = 2121;
        public string RootFolder;
        /// <summary>When set, each packet received and each file stored or sent is reported on it.</summary>
        public TextWriter Log;

        private readonly List<ReceivedPacket> received = new List<ReceivedPacket>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private volatile bool running;
        private volatile bool advertising;
        private Thread advertiseThread;
        private FtpStandIn ftp;
        /// <summary>The address of the client whose session (data channel) is open, else null.</summary>
        private volatile IPAddress sessionClient;
        /// <summary>The remote API: what the controller holds of the settings it is sent.</summary>
        public ApiStandIn Api;

        public LECDevice(string rootFolder)
        {
            RootFolder = rootFolder;
        }

        public List<ReceivedPacket> Received
        {
            get { lock (received) return new List<ReceivedPacket>(received); }
        }

        public void Start()
        {
            running = true;
            Directory.CreateDirectory(RootFolder);
            Listen(SessionPort, "data");
            Listen(SessionPort + 1, "priority");
            Listen(SessionPort + 2, "event");
            Listen(SessionPort + 3, "alive");
            Api = new ApiStandIn(RootFolder, RemoteApiPort);
            Api.Log = Log;
            Api["NodeFriendlyName"] = Name;
            Api["LocalIP"] = Address.ToString();
            Api["SubnetMask"] = "255.0.0.0";
            Api["DHCPMode"] = "StaticIP";
            Listen(RemoteApiPort, "api");
            ftp = new FtpStandIn(RootFolder, FtpPort);
            ftp.Log = Log;
            ftp.Start();
            StartAdvertising();
        }

        public void StartAdvertising()
        {
            advertising = true;
            if (advertiseThread == null || !advertiseThread.IsAlive)
            {
                advertiseThread = new Thread(AdvertiseLoop);
                advertiseThread.IsBackground = true;
                advertiseThread.Start();
            }
        }

        public void StopAdvertising()
        {
            advertising = false;
        }

        public byte[] AdvertisementBytes()
        {
            SysInfoData info = new SysInfoData(Name);
            info.FriendlyName = Name;
            info.Address = Address;
            info.NodeMACAddress = MacAddress;
            info.PlatformVersion = PlatformVersion;
            IPAddress client = sessionClient;
            info.StateCode = client != null ? ConnectionStatus.SESSION_CLIENT_CONNECTED : State;
            info.ConnectedAddress = client;
            info.TCPPortNumber = (ulong)SessionPort;
            info.NetMask = IPAddress.Parse("255.0.0.0");

            ServerAdPacket packet = new ServerAdPacket();
            packet.Address = Address;
            packet.RequestAddress = IPAddress.Loopback;
            packet.PacketCount = 1;
            packet.PacketNumber = 1;
            packet.Opcode = (uint)StreamDataID.di_SysInfoData;
            packet.Data = info.ToBytes();
            packet.DataSize = (uint)packet.Data.Length;
            return packet.ToBytes();
        }

        private void AdvertiseLoop()
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                while (advertising)
                {
                    byte[] bytes = AdvertisementBytes();
                    udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, AdvertisePort));
                    Thread.Sleep(1000);
                }
            }
        }

        private void Listen(int port, string channel)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            lock (listeners) listeners.Add(listener);
            Thread t = new Thread(() =>
            {
                while (running)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    lock (clients) clients.Add(client);
                    Thread c = new Thread(() => Serve(client, channel));
                    c.IsBackground = true;
                    c.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        private void Serve(TcpClient client, string channel)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                if (channel == "data") // a client on this computer is known by the address CalriNo.MarkerLibrary finds for it (IPAddressEx)
                    sessionClient = IPAddress.IsLoopback(((IPEndPoint)client.Client.RemoteEndPoint).Address) ? IPAddressEx.CurrentAddress : ((IPEndPoint)client.Client.RemoteEndPoint).Address;
                if (channel == "api")
                {
                    ServeApi(stream);
                    return;
                }
                if (channel == "event")
                {
                    // Events would be pushed here; the stand-in raises none, it only holds the channel.
                    while (running && client.Connected && stream.Read(new byte[64], 0, 64) > 0) { }
                    return;
                }
                while (running)
                {
                    byte[] header = ReadExactly(stream, TransmitPacket.FixedPacketSize);
                    if (header == null)
                        return;
                    TransmitPacket packet = new TransmitPacket(header);
                    byte[] data = packet.DataSize > 0 ? ReadExactly(stream, (int)packet.DataSize) : new byte[0];
                    if (data == null)
                        return;
                    if (channel == "alive")
                    {
                        stream.Write(BitConverter.GetBytes(packet.Opcode), 0, 4);
                        continue;
                    }
                    lock (received)
                        received.Add(new ReceivedPacket { Channel = channel, Opcode = packet.Opcode, Data = data });
                    if (Log != null)
                        Log.WriteLine("Received on " + channel + ": data type " + packet.Opcode + ", " + data.Length + " bytes"
                            + (packet.Opcode == JobReader.Opcode && data.Length >= 2 ? ", job command " + (LECOpcodes)BitConverter.ToUInt16(data, 0) : ""));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (channel == "data")
                    sessionClient = null;
                client.Close();
            }
        }

        private void ServeApi(NetworkStream stream)
        {
            // each line is also recorded among the packets received
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
            writer.AutoFlush = true;
            string line;
            while (running && (line = reader.ReadLine()) != null)
            {
                lock (received)
                    received.Add(new ReceivedPacket { Channel = "api", Opcode = 0, Data = Encoding.ASCII.GetBytes(line) });
                writer.WriteLine(Api.Answer(line));
            }
        }

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            running = false;
            advertising = false;
            lock (listeners) foreach (TcpListener l in listeners) l.Stop();
            lock (clients) foreach (TcpClient c in clients) c.Close();
            if (ftp != null)
                ftp.Stop();
        }
    }
}
