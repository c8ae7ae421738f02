// Initial content of the stand-in's file store (not part of the product): the controller and
// global configuration a controller keeps and its active laser (config/LaserConfig.xml), written by
// CalriNo.LECCommonLib's own configuration classes with their defaults. config/ is LECFolderLocation.LEC_CFL_CONFIG,
// jobs/ is FTP_USER_CONFIG (FileManagement.GetPath).
using System.IO;

using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace LECDeviceStandIn
{
    public static class Seed
    {
        public static void DefaultFiles(string root)
        {
            string config = Path.Combine(root, "config");
            string jobs = Path.Combine(root, "jobs");
            Directory.CreateDirectory(config);
            Directory.CreateDirectory(jobs);
            string control = new ControlConfigData().ToXML();
            WriteIfMissing(Path.Combine(config, "LECControlConfig.xml"), control);
            WriteIfMissing(Path.Combine(config, "LaserConfig.xml"), new LaserConfigData().ToXML());
            WriteIfMissing(Path.Combine(jobs, "LECControlConfig.xml"), control);
            WriteIfMissing(Path.Combine(jobs, "LECGlobalConfig.xml"), new PerformanceMatrixData().ToXML());
        }

        /// <summary>
        /// The settings a controller always holds and the configurator reads (the names of the
        /// remote API's Get commands): its network, its active laser and lens, its COM ports (mode
        /// and speed of ports 1-3) and factory protocol.
        /// </summary>
        public static void DefaultSettings(ApiStandIn api)
        {
            api["NodeFriendlyName"] = "LECStandIn";
            api["DHCPMode"] = "StaticIP";
            api["LocalIP"] = "127.0.0.1";
            api["SubnetMask"] = "255.0.0.0";
            api["LocalGateway"] = "127.0.0.1";
            api["ActiveLaser"] = "LaserConfig.xml";
            api["ActiveLens"] = "LensConfig.xml";
            api["COMPortMode"] = "0,0,0";
            api["COMPortSpeedEx"] = "9600,9600,9600";
            api["FactoryProtocol"] = "0";
        }

        private static void WriteIfMissing(string path, string text)
        {
            if (!File.Exists(path))
                File.WriteAllText(path, text);
        }
    }
}
