// The controller's remote API, as the stand-in device serves it (one text line per command, one
// reply line each); not part of the product. A line is "<command number>[,<arguments>]" with the
// numbers of CalriNo.LECCommonLib's APICommands. The stand-in keeps what each Set command is sent and answers its
// Get partner (same name after Set/Get) with what it holds: in the device configuration block
// 500-521 and for the COM port modes and speeds the reply is the value itself (MarkerLib.NET reads
// it unparsed or as the three ports' values), elsewhere "0,<value>". It starts with the settings a
// controller always holds (Seed.DefaultSettings).
// GetAvailableDiskSpace answers the free space of the file store. GetLaserFileList lists the laser
// files of its configuration folder (config/: the files naming a laser, LsrName) as
// "0,file,name,file,name..."; LoadLaserFile makes one of them the active laser (GetActiveLaser's
// answer) and refuses any other name with FileNotFound. Every other line answers "0".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace LECDeviceStandIn
{
    public sealed class ApiStandIn
    {
        private readonly int port;
        private readonly Dictionary<string, string> held = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> received = new List<string>();
        private TcpListener listener;
        private volatile bool running;
        /// <summary>The folder whose drive GetAvailableDiskSpace reports.</summary>
        public string RootFolder;
        /// <summary>When set, each line received is reported on it.</summary>
        public TextWriter Log;

        public ApiStandIn(string rootFolder, int port)
        {
            RootFolder = rootFolder;
            this.port = port;
            Seed.DefaultSettings(this);
        }

        /// <summary>The lines received, in order.</summary>
        public List<string> Received
        {
            get { lock (received) return new List<string>(received); }
        }

        /// <summary>What the device holds for a setting (the command name after Set/Get), or null.</summary>
        public string this[string setting]
        {
            get { lock (held) { string v; return held.TryGetValue(setting, out v) ? v : null; } }
            set { lock (held) held[setting] = value; }
        }

        public void Start()
        {
            running = true;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (running)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    Thread c = new Thread(() =>
                    {
                        try { Serve(client.GetStream()); }
                        catch (Exception) { }
                        finally { client.Close(); }
                    });
                    c.IsBackground = true;
                    c.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
        }

        internal void Serve(Stream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
            writer.AutoFlush = true;
            string line;
            while ((line = reader.ReadLine()) != null)
                writer.WriteLine(Answer(line));
        }

        /// <summary>The reply to one command line.</summary>
        public string Answer(string line)
        {
            lock (received) received.Add(line);
            if (Log != null)
                Log.WriteLine("Received on api: " + line);
            int comma = line.IndexOf(',');
            string head = (comma < 0 ? line : line.Substring(0, comma)).Trim();
            string args = comma < 0 ? null : line.Substring(comma + 1);
            int number;
            APICommands command;
            if (int.TryParse(head, out number))
                command = (APICommands)number;
            else if (!Enum.TryParse(head, true, out command))
                return "0";

            if (command == APICommands.GetAvailableDiskSpace)
                return "0," + new DriveInfo(Path.GetPathRoot(Path.GetFullPath(RootFolder))).AvailableFreeSpace + ",0";

            string config = Path.Combine(RootFolder, "config");
            if (command == APICommands.GetLaserFileList)
            {
                StringBuilder list = new StringBuilder("0");
                string[] files = Directory.Exists(config) ? Directory.GetFiles(config) : new string[0];
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                    if (LaserName(file) != null)
                        list.Append(',').Append(Path.GetFileName(file)).Append(',').Append(LaserName(file));
                return list.ToString();
            }
            if (command == APICommands.LoadLaserFile)
            {
                if (args == null || args != Path.GetFileName(args) || LaserName(Path.Combine(config, args)) == null)
                    return ((int)LECResponse.FileNotFound).ToString();
                this["ActiveLaser"] = args;
                return "0";
            }

            // every name the command has (APICommands gives some commands several)
            List<string> names = new List<string>();
            foreach (string name in Enum.GetNames(typeof(APICommands)))
                if ((APICommands)Enum.Parse(typeof(APICommands), name) == command)
                    names.Add(name);

            foreach (string name in names)
                if (name.StartsWith("Set") && args != null)
                {
                    lock (held)
                        foreach (string n in names)
                            if (n.StartsWith("Set"))
                                held[n.Substring(3)] = args;
                    return "0";
                }
            foreach (string name in names)
                if (name.StartsWith("Get"))
                {
                    string value = this[name.Substring(3)];
                    if (value == null)
                        continue;
                    if ((int)command >= (int)APICommands.SetAdminPIN && (int)command <= (int)APICommands.GetTimeZone
                        || command == APICommands.GetCOMPortMode || command == APICommands.GetCOMPortSpeedEx)
                        return value;
                    return "0," + value;
                }
            return "0";
        }

        /// <summary>The name of the laser a file describes (its LsrName), or null when it describes none.</summary>
        private static string LaserName(string file)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(File.ReadAllText(file));
                XmlNodeList names = doc.GetElementsByTagName("LsrName");
                return names.Count > 0 ? names[0].InnerText : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
