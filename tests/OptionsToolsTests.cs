using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Options, configuration libraries, tools, help, activation and remote control.
    /// </summary>
    [Collection("LECLibrary")]
    public class OptionsToolsTests : IDisposable
    {
        /// <summary>
        /// Several test classes share this fixture through the "LECLibrary" collection, so whatever
        /// a test installs or changes in the library must be undone before it ends.
        /// </summary>
        private readonly LECLibraryFixture fixture;
        /// <summary>
        /// Each instance gets its own scratch folder, so two tests never read each other's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "options_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// LocStr reads culture tables from the folder beside its own assembly, so the test tables
        /// have to be written there and not in the scratch folder.
        /// </summary>
        private readonly string tableFolder = Path.GetDirectoryName(typeof(LocStr).Assembly.Location);
        private readonly List<string> cultureFolders = new List<string>();
        /// <summary>
        /// Captured when the instance is built, so Dispose can restore the UI culture a test
        /// changes.
        /// </summary>
        private readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
        private static readonly Assembly WinLase = Assembly.Load("CalriNo.WinLase");

        public OptionsToolsTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Culture and index display are restored before the tables are deleted and LocStr is
            // reinitialised. Otherwise the next test would start with this test's language.
            Thread.CurrentThread.CurrentUICulture = savedCulture;
            LocStr.ShowIndexes = false;
            foreach (string folder in cultureFolders)
                Directory.Delete(folder, true);
            // The culture folders are already gone at this point, so LocStr reloads without the
            // test tables.
            LocStr.InitResourceManager();
            Directory.Delete(dir, true);
        }

        private static object Call(object target, string name, params object[] args)
        {
            // A Type as target means a static call: the search starts at that type and the method
            // is invoked with no instance.
            Type type = target as Type ?? target.GetType();
            // DeclaredOnly on each level of the hierarchy finds private members declared on base
            // classes, which one lookup on the derived type would miss.
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                    return method.Invoke(target is Type ? null : target, args);
            }
            throw new MissingMethodException(name);
        }

        private static T Field<T>(object target, string name)
        {
            // Only non-public instance fields declared on the runtime type are looked up. A name
            // that is not found gives a null FieldInfo, and the call then throws
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>A string table of a culture, beside the library, as LocStr reads them.</summary>
        private string CultureFolder(string culture)
        {
            string folder = Path.Combine(tableFolder, culture);
            Directory.CreateDirectory(folder);
            cultureFolders.Add(folder);
            return folder;
        }

        /// <summary>A window of the program open on the screen (Window › Output).</summary>
        private static Form OpenOutputWindow()
        {
            Type type = WinLase.GetType("CalriNo.WinLase.Forms.OutputForm");
            // The constructor is non-public and takes one argument, which is passed as null.
            Form form = (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            form.Show();
            // Pumps messages so the window is created and has its title before it is read.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void LanguageChosenInOptionsRelabelsTheOpenWindows()
        {
            // The translation manager's table: a header line, then line i holds the text of id i.
            File.WriteAllText(Path.Combine(CultureFolder("da-DK"), "localizedstrings.tlf"), "da-DK" + new string('\n', 3152) + "Uddata\n", Encoding.Unicode);
            LocStr.InitResourceManager();
            Form output = OpenOutputWindow();
            // No culture has been chosen yet, so the title shows as its id.
            Assert.Equal("3152", output.Text);

            // Tools > Options: the language on the UI page, then OK.
            Form dialog = (Form)Activator.CreateInstance(WinLase.GetType("CalriNo.WinLase.Forms.OptionsForm"), true);
            dialog.Show();
            var options = Field<CalriNo.MarkerLib.NET.User_Controls_Public.Options>(dialog, "options");
            Call(options, "RefreshUIPanel");
            ComboBox languages = Field<ComboBox>(options, "comboBoxLanguages");
            // Some entries in the list carry no culture, so they are skipped before the name is
            // compared.
            languages.SelectedItem = languages.Items.Cast<CultureItem>().Single(c => c.cultureInfo != null && c.cultureInfo.Name == "da-DK");
            // Setting SelectedItem does not raise DropDownClosed, so the handler is called as a
            // user closing the list would call it.
            Call(options, "comboBoxLanguages_DropDownClosed", languages, EventArgs.Empty);
            Call(dialog, "buttonOK_Click", dialog, EventArgs.Empty);
            dialog.Close();

            Assert.Equal("Uddata", output.Text);
            output.Dispose();
        }

        [Fact]
        public void ImportedLaserIsListedUnderItsNameAndCanBeTheDefault()
        {
            LaserConfig laser = new LaserConfig();
            laser.DisplayName = "Fibre 20 W";
            string file = Path.Combine(dir, "fibre.xml");
            Assert.Equal(LECResponse.LEC_OK, laser.ToXML(file));

            // Options > Laser library > Import: the licence refuses the feature ...
            string name = null;
            Assert.Equal(LECResponse.LEC_LICENSED_FEATURE, LECLibrary.Instance.InstallLaser(file, ref name));

            // ... behind it, the engine takes the file and the library is read again.
            Type pinvoke = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            // The array carries the ref and out values back. Index 2 receives the record
            // reference, and the builder, with room for 256 characters, receives the display name.
            object[] args = { ConfigurationFileType.CFG_LASER, file, 0UL, new StringBuilder(256) };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(pinvoke, "NewConfigRecord", args));
            Assert.Equal("Fibre 20 W", args[3].ToString());
            // Rereads the installed collection; without this the new record would not appear in
            // the list.
            Call(LECLibrary.Instance, "GetInstalledConfigCollection", ConfigurationFileType.CFG_LASER);

            List<LaserConfig> list = new List<LaserConfig>();
            LECLibrary.Instance.GetInstalledLaserList(ref list, false, false);
            // The record is matched by the reference the engine returned, not by its name.
            LaserConfig installed = list.Single(l => l.RecordRef == (ulong)args[2]);
            Assert.Equal("Fibre 20 W", installed.DisplayName);

            // Set As Default
            Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.SetDefaultLaserOnPC(installed));
            Assert.Equal("Fibre 20 W", LECLibrary.Instance.DefaultLaser.DisplayName);
            // Removed again because the library is shared with the other tests of the collection.
            Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.RemoveLaser(installed));
        }

        [Fact]
        public void GsiLensTableFileIsReadIntoTheCorrectionPoints()
        {
            // A GSI .asc: text before "LT", then the Y, X and Z blocks of 65 x 65 values.
            string file = Path.Combine(dir, "lens.asc");
            // The "LT" line is where the values start. Each block is 65 × 65 = 4225 values.
            StringBuilder text = new StringBuilder("GSI table\r\nLT\r\n");
            for (int block = 0; block < 3; block++)
                for (int i = 0; i < 4225; i++)
                    text.Append(block == 0 ? i : block == 1 ? -i : i % 7).Append("\r\n");
            text.Append("QT\r\n");
            File.WriteAllText(file, text.ToString());

            BaseCorrTable table = BaseCorrTable.GetTableInstance(".asc");
            Assert.IsType<GSICorrTable>(table);
            // The path is given without its extension.
            Assert.Equal(LECResponse.LEC_SUCCESS, table.FromVendorTableFile(Path.Combine(dir, "lens")));
            Assert.Equal(100, table.CorrectionPointTable[100].Y);
            Assert.Equal(-100, table.CorrectionPointTable[100].X);
            // Point 100 holds 100 from the Y block, -100 from the X block and 100 % 7 = 2 from the
            // Z block.
            Assert.Equal(2, table.CorrectionPointTable[100].Z);
        }

        [Fact]
        public void TranslationImportedAndSavedIsTheLanguagesText()
        {
            // The base (English) texts the manager lists, ids 1 to 3.
            File.WriteAllText(Path.Combine(CultureFolder("en"), "localizedstrings.tlf"), "OxCODE,MS Sans Serif,8,1252\r\nFile\r\nEdit\r\nSave\r\n");
            string import = Path.Combine(dir, "dansk.tlf");
            // The empty second line leaves id 2 without a translation.
            File.WriteAllText(import, "OxCODE,MS Sans Serif,8,1252\r\nFil\r\n\r\nGem\r\n");
            string table = Path.Combine(CultureFolder("da-DK"), "localizedstrings.tlf");
            LECLibrary.Instance.UICulture = "da-DK";
            int cultureEvents = 0;
            LECLibrary.CultureChangeNotification counter = sender => cultureEvents++;
            LECLibrary.Instance.OnCultureChangeEvent += counter;
            try
            {
                TranslationManagerForm manager = new TranslationManagerForm();
                manager.Show();
                // While it is open the windows show the string ids.
                Assert.True(LocStr.ShowIndexes);
                DataGridView grid = Field<DataGridView>(manager, "dataGridView");
                // Row i holds id i: column 1 is the base text and column 2 the translation.
                Assert.Equal("Save", grid.Rows[3].Cells[1].Value);

                // Import (after its file dialog), then Save As (after its file dialog).
                Assert.True((bool)Call(manager, "LoadFromFile", import));
                Call(manager, "SetLangaugeComboBoxDisplayString", "dansk.tlf");
                Call(manager, "PopulateLocalizedStrings", "dansk.tlf");
                Assert.Equal("Gem", grid.Rows[3].Cells[2].Value);
                Call(manager, "SaveToFile", table);
                manager.Close();
                Assert.False(LocStr.ShowIndexes);
                // Opening and closing the manager together raise the culture change twice.
                Assert.Equal(2, cultureEvents);
            }
            finally
            {
                LECLibrary.Instance.OnCultureChangeEvent -= counter;
            }

            // Setting the culture again makes LocStr read the table just saved.
            LECLibrary.Instance.UICulture = "da-DK";
            Assert.Equal("Gem", LocStr.GetLocStr(3));
            Assert.Equal("Fil", LocStr.GetLocStr(1));
            // An id with no translated text is shown as its number.
            Assert.Equal("2", LocStr.GetLocStr(2));
        }

        [Fact]
        public void BorlandLanguageFileIsConvertedToIndexedUnicodeLines()
        {
            string file = Path.Combine(dir, "deutsch.tlf");
            // Written in code page 1252; the converter must read it with that encoding.
            File.WriteAllText(file, "OxCODE,MS Sans Serif,8,1252\r\nDatei\r\n\r\nSpeichern\r\n", Encoding.GetEncoding(1252));
            Type helper = WinLase.GetType("CalriNo.WinLase.translationhelper");

            Assert.Equal(0, (int)Call(helper, "ConvertBorlandLanguageFile", file));
            // Each line is prefixed with its index, and the empty line becomes "?".
            Assert.Equal(new[] { "0=OxCODE,MS Sans Serif,8,1252", "1=Datei", "2=?", "3=Speichern" },
                File.ReadAllLines(Path.Combine(dir, "deutsch.txt"), Encoding.Unicode));
            // A file that does not exist gives 1.
            Assert.Equal(1, (int)Call(helper, "ConvertBorlandLanguageFile", Path.Combine(dir, "missing.tlf")));
        }

        [Fact]
        public void MissingUserGuideIsReported()
        {
            string guide = Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.UserGuideFolder), "20.012 (WinLase 6 User Guide).pdf");
            // Precondition: the guide must be absent for the failure code to be returned.
            Assert.False(File.Exists(guide));
            Assert.Equal(LECResponse.REP_LAUNCH_HELP_FAILED, LECLibrary.Instance.LaunchUserGuide(guide));
        }

        [Fact]
        public void AboutBoxShowsTheLicenceDescriptor()
        {
            using (AboutForm about = new AboutForm("6.1.2.3"))
            {
                about.Show();
                Label product = Field<Label>(about, "labelProductName");
                Assert.EndsWith(" " + LECLibrary.Instance.LicenseDescriptor, product.Text);
                Assert.EndsWith("6.1.2.3", Field<Label>(about, "labelProductVersion").Text);
            }
        }

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        // Remote control behind the refused licence: no setting opens the service's port, and the
        // program handles what the service raises after its check (through the library's callback).
        [Fact]
        public void RemoteAPI_PortStaysClosedUnlicensed_AndTheProgramFollowsTheServiceEvents()
        {
            int port;
            // Binding to port 0 takes a free port from the system. The port is released at once so
            // the engine can bind it.
            TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Set before the engine is initialised again, because the port is read at
            // initialisation.
            Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_SERVICE_PORT", port.ToString());
            try
            {
                InitializeEngineAgain();
                // Nothing listens on the port, so the connection is refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port).Close());
            }
            finally
            {
                // Cleared so that no later initialisation picks up this port.
                Environment.SetEnvironmentVariable("MRKLIB_REMOTE_API_SERVICE_PORT", null);
            }

            Type pinvoke = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            Delegate engine = (Delegate)LECLibraryFixture.EngineCallbacks["remoteAPIEventDelegate"];
            // Pumps messages after each event so the main window has applied it before the
            // asserts.
            Action<ulong, RemoteAPIEvent, string> raise = (job, ev, s) => { engine.DynamicInvoke(job, 0UL, ev, s); Application.DoEvents(); };
            string jobFile = Path.Combine(dir, "remote.job"), savedFile = Path.Combine(dir, "saved.job");
            // NewJob writes the job handle into args[1].
            object[] args = { "remote.job", 0UL };
            Assert.Equal(LECResponse.LEC_OK, Call(pinvoke, "NewJob", args));
            Assert.Equal(LECResponse.LEC_OK, Call(pinvoke, "SaveJobToFile", args[1], jobFile, LECFolderLocation.ExecutingFolder));

            dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
            Form main = (Form)Activator.CreateInstance(WinLase.GetType("CalriNo.WinLase.Forms.MainForm"), true);
            try
            {
                // Showing the main window may open modal dialogs; each one is cancelled so Show
                // returns.
                AnsweringCancel(() => main.Show());
                Application.DoEvents();
                Func<LECJob> active = () => (LECJob)Call(main, "GetActiveJob");
                // No job windows gives a null array, which is counted as zero tabs.
                Func<int> tabs = () => ((Array)Call(main, "GetJobFormArray") ?? new object[0]).Length;
                int before = tabs();

                raise(0, RemoteAPIEvent.SERVICE_STARTED, "");
                Assert.NotEqual(string.Empty, Field<ToolStripStatusLabel>(main, "toolStripStatusLabelRemoteAPIStatus").Text);
                raise(0, RemoteAPIEvent.SERVICE_LOCKED, "");
                Assert.False(main.Enabled);
                raise(0, RemoteAPIEvent.SERVICE_UNLOCKED, "");
                Assert.True(main.Enabled);

                // LoadNetworkJob: the engine loads the file, and the program opens a job tab on it.
                args = new object[] { jobFile, 0UL };
                Assert.Equal(LECResponse.LEC_OK, Call(pinvoke, "LoadJobFromFile", args));
                ulong opened = (ulong)args[1];
                raise(opened, RemoteAPIEvent.NEW_FILE_WITH_PATH, jobFile);
                Assert.Equal(before + 1, tabs());
                Assert.Equal(jobFile, active().FilePath);

                // SaveNetworkJob: the engine saves the job, and its tab follows the new file.
                Assert.Equal(LECResponse.LEC_OK, Call(pinvoke, "SaveJobToFile", opened, savedFile, LECFolderLocation.ExecutingFolder));
                raise(opened, RemoteAPIEvent.api_job_save, savedFile);
                Assert.Equal(savedFile, active().FilePath);
                Assert.Equal("saved.job", active().Name);

                // NewJob, then MakeJobActive of the saved job brings its tab to the front.
                args = new object[] { "Remote 2", 0UL };
                Assert.Equal(LECResponse.LEC_OK, Call(pinvoke, "NewJob", args));
                raise((ulong)args[1], RemoteAPIEvent.NEW_FILE_WITH_BUFFER, "Remote 2");
                Assert.Equal(before + 2, tabs());
                Assert.NotEqual(savedFile, active().FilePath);
                raise(opened, RemoteAPIEvent.OPEN_FILE, savedFile);
                Assert.Equal(savedFile, active().FilePath);

                // An unknown job and an unknown command change nothing; RemoveJob closes the job's tab.
                raise(0, RemoteAPIEvent.OPEN_FILE, Path.Combine(dir, "unknown.job"));
                raise(0, RemoteAPIEvent.REMOVE_FILE, Path.Combine(dir, "unknown.job"));
                // A value outside the named events.
                raise(opened, (RemoteAPIEvent)99, savedFile);
                Assert.Equal(before + 2, tabs());
                Assert.Equal(savedFile, active().FilePath);
                raise(opened, RemoteAPIEvent.REMOVE_FILE, savedFile);
                Assert.Equal(before + 1, tabs());
                Assert.NotEqual(savedFile, active().FilePath);
            }
            finally
            {
                main.Dispose();
            }
        }

        /// <summary>
        /// The engine starts its remote API service when it is initialised. The library here was
        /// initialised before this test set the port: the callbacks the first InitializeLibrary
        /// passed (kept alive by the fixture) are handed to the engine once more.
        /// </summary>
        private static void InitializeEngineAgain()
        {
            Type pinvoke = typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            MethodInfo initialize = pinvoke.GetMethod("markerlib_Initialize", BindingFlags.Static | BindingFlags.NonPublic);
            // The order must match the parameter order of markerlib_Initialize, because the array
            // is passed positionally.
            object[] callbacks = new[] { "jobEventDelegate", "stringEventDelegate", "motionEventDelegate", "remoteAPIEventDelegate",
                "actionEventDelegate", "deviceEventDelegate", "deviceDetectDelegate", "networkChangeDelegate", "logEventDelegate" }
                .Select(name => LECLibraryFixture.EngineCallbacks[name])
                .ToArray();
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)initialize.Invoke(null, callbacks));
        }

        /// <summary>Runs an action, answering each modal dialog it shows with Cancel.</summary>
        private static void AnsweringCancel(Action action)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A Forms timer ticks on the UI thread even while a modal loop runs. Setting
                // DialogResult on a modal form closes it.
                timer.Tick += delegate
                {
                    // The list is copied first, because closing forms changes OpenForms during the
                    // loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                        f.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                action();
            }
        }
    }
}
