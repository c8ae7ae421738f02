// Example caller of CalriNo.MarkerLibrary (001): discovers a controller, logs in, pushes a laser
// and lens file, sends a job, reads the node's settings and files, builds a correction table with
// melmefen.LaserControl (003) and logs out. Run it against stubs/LECDeviceStandIn (README.md).
using System;
using System.Configuration;
using System.IO;
using System.Threading;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLibrary;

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
        node.AddBeginJobToCache(false, false);
        string error;
        api.CurrentJob(index).FromXML("<Data type=\"JobData\" rev=\"1.0\"><Cmd id=\"JumpAbs\">0,0,0</Cmd>"
            + "<Cmd id=\"MarkAbs\">1000,0,0</Cmd><Cmd id=\"MarkAbs\">1000,1000,0</Cmd></Data>", out error);
        node.AddObjToJobCache(false, true, false, 0);
        Console.WriteLine("Job sent: " + node.AddEndJobToCache());

        Console.WriteLine("Laser file on the node: " + node.Configuration.LaserFile + ", lens file: " + node.Configuration.LensFile);
        string files;
        int count;
        node.MarkSession.requestFileNameList((int)LECFolderLocation.LEC_USER_CONFIG, local, api.GetNodeIPByIndex(index), out count, out files, 30);
        Console.WriteLine(count + " files in the node's user folder: " + files);

        string table = Path.Combine(Path.GetTempPath(), "example_ftheta.ctb");
        double resolution = 0;
        Console.WriteLine("Correction table " + table + ": " + api.CreateCorrectionTable(table, 0, 20, 160, 100, ref resolution)
            + ", resolution " + resolution + " bits/mm");

        Console.WriteLine("Logout: " + api.BelvevoLogout(index));
        api.DetachBroadcast();
        return 0;
    }
}
