// Runs the LEC controller stand-in (see LECDevice.cs) until it is stopped (Ctrl+C, kill); it reads
// nothing from its standard input, so it runs on in the background or from a script; not part of the
// product. Arguments: [root folder of its file store] [FTP port]; the file store is seeded with
// the controller configuration CalriNo.MarkerLibrary reads at login when it is missing. What it receives is
// reported on the console.
using System;
using System.IO;

namespace LECDeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "LECDeviceStandIn");
            LECDevice device = new LECDevice(root);
            if (args.Length > 1)
                device.FtpPort = Convert.ToInt32(args[1]);
            Seed.DefaultFiles(root);
            device.Log = TextWriter.Synchronized(Console.Out);
            device.Start();
            Console.WriteLine("LEC stand-in \"" + device.Name + "\" on 127.0.0.1: session " + device.SessionPort + "-" + (device.SessionPort + 3)
                + ", remote API " + device.RemoteApiPort + ", FTP " + device.FtpPort + ", store " + root + ". Ctrl+C or kill stops it.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
