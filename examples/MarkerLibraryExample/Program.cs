// Example caller of CalriNo.MarkerLibrary: discovers a controller, logs in, pushes a laser
// and lens file, sends a job, reads the node's settings and files (copying a job file there),
// builds a correction table with melmefen.LaserControl and logs out. Run it against stubs/LECDeviceStandIn (README.md).
using System;
using System.Configuration;
using System.IO;
using System.Threading;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLibrary;
using CalriNo.SolbeLia;

public static class Program
{
    public static int Main()
    {
        string local = ConfigurationManager.AppSettings["LocalIPAddress"];
        APIInterfaceManager api = APIInterfaceManager.Instance;

        Console.WriteLine("Listening for controllers: " + api.AttachToBroadcastModule(local));
        int index = -1;
        for (int i = 0; i < 50 && index < 0; i++)
        {
            Thread.Sleep(100);
            if (api.LECNodeCount > 0)
                index = 0;
        }
        if (index < 0)
        {
            Console.WriteLine("No controller found.");
            return 1;
        }
        string name = api.GetNodeNameByIndex(index);
        Console.WriteLine("Found " + name + " at " + api.GetNodeIPByIndex(index));

        // Login fetches the node's configuration and pushes the laser, lens and correction files it lacks.
        LECResponse result = api.BelvevoLogin(index, local);
        Console.WriteLine("Login: " + result);
        if (result != LECResponse.LEC_OK)
            return 1;

        LECNode node = (LECNode)api.LECNodeList[index];
        string job = "<Data type=\"JobData\" rev=\"1.0\"><Cmd id=\"JumpAbs\">0,0,0</Cmd>"
            + "<Cmd id=\"MarkAbs\">1000,0,0</Cmd><Cmd id=\"MarkAbs\">1000,1000,0</Cmd></Data>";
        node.AddBeginJobToCache(false, false);
        string error;
        api.CurrentJob(index).FromXML(job, out error);
        node.AddObjToJobCache(false, true, false, 0);
        Console.WriteLine("Job sent: " + node.AddEndJobToCache() + " (begin, 3 commands, end)");

        // The node's settings, as login fetched them.
        ControlConfigData control = api.CurrentControl(index);
        Console.WriteLine("Node settings: laser file " + control.LaserFile + ", lens file " + control.LensFile
            + ", correction table " + control.CorrFile1);
        Console.WriteLine("Laser " + api.CurrentLaser(index).LaserName + ", lens " + api.CurrentLens(index).LensName);

        // A job file copied to the node's user folder, then that folder's listing.
        string jobFile = Path.Combine(Path.GetTempPath(), "example.wlb");
        File.WriteAllText(jobFile, job);
        Console.WriteLine("Copy " + Path.GetFileName(jobFile) + " to the node: "
            + api.CopyFileToNode(name, local, jobFile, LECFolderLocation.LEC_USER_CONFIG, true));
        string files;
        int count;
        api.GetNodeFileList(index, (int)LECFolderLocation.LEC_USER_CONFIG, local, api.GetNodeIPByIndex(index), out count, out files);
        Console.WriteLine(count + " job files in the node's user folder: " + files);

        string table = Path.Combine(Path.GetTempPath(), "example_ftheta.ctb");
        double resolution = 0;
        Console.WriteLine("Correction table " + table + ": " + api.CreateCorrectionTable(table, 0, 20, 160, 100, ref resolution)
            + ", resolution " + resolution + " bits/mm");

        Console.WriteLine("Logout: " + api.BelvevoLogout(index));
        api.DetachBroadcast();
        return 0;
    }
}
