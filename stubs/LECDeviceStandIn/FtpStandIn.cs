// The controller's FTP file store, as the stand-in device serves it (passive mode, binary, one
// folder tree under the device's RootFolder); not part of the product. It answers the commands
// .NET's FtpWebRequest sends (USER, PASS, PWD, CWD, TYPE, PASV, EPSV, SIZE, MDTM, RETR, STOR, LIST,
// NLST, DELE, RNFR, RNTO, MKD, RMD, QUIT). LIST gives the DOS layout CalriNo.LECCommonLib's FtpConnection2 parses:
// "MM-dd-yy  HH:mm  <DIR>|size  name".
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LECDeviceStandIn
{
    public sealed class FtpStandIn
    {
        private readonly string root;
        private readonly int port;
        private TcpListener listener;
        private volatile bool running;
        /// <summary>When set, each file stored or sent is reported on it.</summary>
        public TextWriter Log;

        public FtpStandIn(string root, int port)
        {
            this.root = Path.GetFullPath(root);
            this.port = port;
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
                    Thread c = new Thread(() => Serve(client));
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

        private string Local(string cwd, string path)
        {
            string full = path.StartsWith("/") ? path : cwd.TrimEnd('/') + "/" + path;
            string local = Path.GetFullPath(Path.Combine(root, full.TrimStart('/').Replace('/', Path.DirectorySeparatorChar)));
            if (!local.StartsWith(root))
                throw new IOException("outside the store");
            return local;
        }

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
            writer.NewLine = "\r\n";
            writer.AutoFlush = true;
            string cwd = "/";
            string renameFrom = null;
            TcpListener passive = null;
            try
            {
                writer.WriteLine("220 LEC stand-in FTP");
                string line;
                while (running && (line = reader.ReadLine()) != null)
                {
                    int sp = line.IndexOf(' ');
                    string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                    string arg = sp < 0 ? "" : line.Substring(sp + 1);
                    try
                    {
                        switch (cmd)
                        {
                            case "USER": writer.WriteLine("331 Password required"); break;
                            case "PASS": writer.WriteLine("230 Logged in"); break;
                            case "SYST": writer.WriteLine("215 Windows_NT"); break;
                            case "OPTS": case "NOOP": writer.WriteLine("200 OK"); break;
                            case "TYPE": writer.WriteLine("200 Type set"); break;
                            case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                            case "CWD":
                                string dir = Local(cwd, arg);
                                if (Directory.Exists(dir))
                                {
                                    cwd = "/" + dir.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/').Trim('/');
                                    writer.WriteLine("250 OK");
                                }
                                else
                                    writer.WriteLine("550 No such folder");
                                break;
                            case "PASV":
                            case "EPSV":
                                if (passive != null) passive.Stop();
                                passive = new TcpListener(IPAddress.Loopback, 0);
                                passive.Start();
                                int p = ((IPEndPoint)passive.LocalEndpoint).Port;
                                if (cmd == "PASV")
                                    writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + (p >> 8) + "," + (p & 255) + ")");
                                else
                                    writer.WriteLine("229 Entering Extended Passive Mode (|||" + p + "|)");
                                break;
                            case "SIZE":
                                string sizeFile = Local(cwd, arg);
                                if (File.Exists(sizeFile)) writer.WriteLine("213 " + new FileInfo(sizeFile).Length);
                                else writer.WriteLine("550 No such file");
                                break;
                            case "MDTM":
                                string timeFile = Local(cwd, arg);
                                if (File.Exists(timeFile)) writer.WriteLine("213 " + File.GetLastWriteTimeUtc(timeFile).ToString("yyyyMMddHHmmss"));
                                else writer.WriteLine("550 No such file");
                                break;
                            case "RETR":
                                string retrFile = Local(cwd, arg);
                                if (!File.Exists(retrFile)) { writer.WriteLine("550 No such file"); break; }
                                Transfer(writer, passive, data => { byte[] b = File.ReadAllBytes(retrFile); data.Write(b, 0, b.Length); });
                                if (Log != null) Log.WriteLine("FTP sent " + retrFile.Substring(root.Length));
                                passive = null;
                                break;
                            case "STOR":
                                string storFile = Local(cwd, arg);
                                Directory.CreateDirectory(Path.GetDirectoryName(storFile));
                                Transfer(writer, passive, data => { using (FileStream f = File.Create(storFile)) data.CopyTo(f); });
                                if (Log != null) Log.WriteLine("FTP stored " + storFile.Substring(root.Length) + " (" + new FileInfo(storFile).Length + " bytes)");
                                passive = null;
                                break;
                            case "LIST":
                            case "NLST":
                                string listDir = Local(cwd, arg.StartsWith("-") ? "" : arg);
                                StringBuilder listing = new StringBuilder();
                                if (Directory.Exists(listDir))
                                {
                                    foreach (string d in Directory.GetDirectories(listDir))
                                        listing.Append(cmd == "NLST" ? Path.GetFileName(d) : Entry(Directory.GetLastWriteTime(d), "<DIR>", Path.GetFileName(d))).Append("\r\n");
                                    foreach (string f in Directory.GetFiles(listDir))
                                        listing.Append(cmd == "NLST" ? Path.GetFileName(f) : Entry(File.GetLastWriteTime(f), new FileInfo(f).Length.ToString(CultureInfo.InvariantCulture), Path.GetFileName(f))).Append("\r\n");
                                }
                                byte[] text = Encoding.ASCII.GetBytes(listing.ToString());
                                Transfer(writer, passive, data => data.Write(text, 0, text.Length));
                                passive = null;
                                break;
                            case "DELE":
                                string deleFile = Local(cwd, arg);
                                if (File.Exists(deleFile)) { File.Delete(deleFile); writer.WriteLine("250 Deleted"); }
                                else writer.WriteLine("550 No such file");
                                break;
                            case "RNFR":
                                renameFrom = Local(cwd, arg);
                                writer.WriteLine(File.Exists(renameFrom) ? "350 Ready" : "550 No such file");
                                break;
                            case "RNTO":
                                File.Move(renameFrom, Local(cwd, arg));
                                renameFrom = null;
                                writer.WriteLine("250 Renamed");
                                break;
                            case "MKD": Directory.CreateDirectory(Local(cwd, arg)); writer.WriteLine("257 Created"); break;
                            case "RMD": Directory.Delete(Local(cwd, arg)); writer.WriteLine("250 Removed"); break;
                            case "QUIT": writer.WriteLine("221 Bye"); return;
                            default: writer.WriteLine("502 Not implemented"); break;
                        }
                    }
                    catch (Exception e)
                    {
                        writer.WriteLine("550 " + e.Message.Replace("\r", " ").Replace("\n", " "));
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (passive != null) passive.Stop();
                client.Close();
            }
        }

        private static string Entry(DateTime time, string sizeOrDir, string name)
        {
            return time.ToString("MM-dd-yy", CultureInfo.InvariantCulture) + "  " + time.ToString("HH:mm", CultureInfo.InvariantCulture)
                + "       " + sizeOrDir + " " + name;
        }

        private static void Transfer(StreamWriter writer, TcpListener passive, Action<Stream> work)
        {
            if (passive == null)
            {
                writer.WriteLine("425 Use PASV first");
                return;
            }
            writer.WriteLine("150 Opening data connection");
            using (TcpClient data = passive.AcceptTcpClient())
            {
                work(data.GetStream());
            }
            passive.Stop();
            writer.WriteLine("226 Transfer complete");
        }
    }
}
