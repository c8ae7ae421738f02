using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The configuration library manager, the job defaults and the Bitmap Builder, run from their handlers with each modal dialog answered as the user would.
    /// </summary>
    [Collection("LECLibrary")]
    public class ConfigLibraryTests : IDisposable
    {
        /// <summary>
        /// Static and non-public members are included so the helpers reach private handlers,
        /// private fields and the static P/Invoke methods alike.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Assembly Library = typeof(LECLibrary).Assembly;
        private readonly LECLibraryFixture fixture;
        /// <summary>
        /// Each test gets its own folder, because xUnit makes a new instance of the class for every
        /// test and disposes it afterwards.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "configlib_" + Guid.NewGuid().ToString("N"));

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public ConfigLibraryTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive delete, so the exported and saved files go with the folder.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The target may be a Type; its static method is then invoked with a null instance. A
        /// method is found by name and parameter count only, so among same-count overloads the
        /// first one declared wins.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            // DeclaredOnly sees only each type's own members, so the base types are walked to
            // reach inherited private handlers.
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                    return method.Invoke(target is Type ? null : target, args);
            }
            throw new MissingMethodException(name);
        }

        private static T Field<T>(object target, string name)
        {
            // GetField looks only at the runtime type, so a private field declared in a base class
            // is not found.
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        /// <summary>
        /// Depth-first, with each parent before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control k in AllControls(c))
                    yield return k;
            }
        }

        /// <summary>Runs the action; each modal dialog it opens is handed to answer, from the dialog's own message loop.</summary>
        private static void Answering(Func<Form, bool> answer, Action action)
        {
            // Each dialog is handed to answer once; without this set, the next tick would answer a
            // dialog that is still closing.
            HashSet<Form> answered = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's own
            // loop, so it fires while action is blocked in ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !answered.Contains(f)).ToArray())
                {
                    answered.Add(f);
                    Form dialog = f;
                    // Posted rather than called, so answer runs after the tick returns, from the
                    // dialog's message loop.
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        // A false answer closes the dialog, so a dialog without the expected
                        // button cannot block action forever.
                        if (!answer(dialog))
                            dialog.Close();
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Dialogs opened after action returns are no longer answered.
                timer.Dispose();
            }
        }

        private static bool Press(Form dialog, string text)
        {
            // Matches either the caption or the control name, taking the first match in
            // depth-first order.
            Button button = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == text || b.Name == text);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        [Fact]
        public void LaserCopiedExportedAndRemovedInTheLibraryManager()
        {
            // A laser in the library (Import, behind its licence check).
            LaserConfig laser = new LaserConfig();
            laser.DisplayName = "Diode 5 W";
            string file = Path.Combine(dir, "diode.xml");
            Assert.Equal(LECResponse.LEC_OK, laser.ToXML(file));
            Type pinvoke = Library.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke");
            // Invoke writes ref and out results back into this array: the record reference lands
            // at index 2 and the record's name in the StringBuilder.
            object[] install = { ConfigurationFileType.CFG_LASER, file, 0UL, new StringBuilder(256) };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(pinvoke, "NewConfigRecord", install));
            // The library is read again so the manager's tree lists the new record.
            Call(LECLibrary.Instance, "GetInstalledConfigCollection", ConfigurationFileType.CFG_LASER);

            // Options > Laser library
            Form form = new Form();
            UserControl manager = (UserControl)Activator.CreateInstance(Library.GetType("CalriNo.MarkerLib.NET.ConfigLibraryManager"), true);
            manager.Dock = DockStyle.Fill;
            form.Controls.Add(manager);
            form.Show();
            try
            {
                manager.GetType().GetProperty("ConfigurationType").SetValue(manager, ConfigurationFileType.LASER, null);
                TreeView tree = Field<TreeView>(manager, "treeView");
                // Single fails if a laser of this name is left from an earlier run; the loop at
                // the end removes every "Diode 5 W" record.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Diode 5 W");
                LaserConfig original = (LaserConfig)tree.SelectedNode.Tag;

                // Copy: CloneLaser refuses the licence; behind it the engine clones the record, the
                // library is read again and the list selects the copy under its new name.
                string name = null;
                // The public call stops at the licence check, so the engine's clone is reached
                // directly below.
                Assert.Equal(LECResponse.LEC_LICENSED_FEATURE, LECLibrary.Instance.CloneLaser(original, ref name));
                object[] clone = { ConfigurationFileType.CFG_LASER, original.RecordRef, 0UL, new StringBuilder(256) };
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(pinvoke, "CloneConfigRecord", clone));
                Call(LECLibrary.Instance, "GetInstalledConfigCollection", ConfigurationFileType.CFG_LASER);
                // clone[3] holds the name the engine gave the copy; the manager selects the node
                // with that name.
                Call(manager, "ManageUI", clone[3].ToString());
                Assert.Equal("Diode 5 W 2", tree.SelectedNode.Text);
                LaserConfig copy = (LaserConfig)tree.SelectedNode.Tag;
                string libraryFile = Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.LaserConfigFolder), copy.CurrentFilePath);
                Assert.True(File.Exists(libraryFile));

                // Export: the folder dialog opens at the last export folder and the user presses OK.
                string exportDir = Path.Combine(dir, "export");
                Directory.CreateDirectory(exportDir);
                // Settings.Default is a static property, reached through the Members flags.
                object settings = Library.GetType("CalriNo.MarkerLib.NET.Properties.Settings").GetProperty("Default", Members).GetValue(null, null);
                settings.GetType().GetProperty("ConfigLibraryManagerExportDir").SetValue(settings, exportDir, null);
                List<string> dialogs = new List<string>();
                // The titles of the dialogs met become the failure message if no file is exported.
                Answering(f => { dialogs.Add(f.GetType().Name + ": " + f.Text); return Press(f, "OK"); }, () => Call(manager, "buttonExport_Click", manager, EventArgs.Empty));
                string exported = Path.Combine(exportDir, Path.GetFileName(copy.CurrentFilePath));
                Assert.True(File.Exists(exported), string.Join("\n", dialogs));

                // Remove the copy, Yes to the confirmation: it leaves the list and the library folder.
                Answering(f => Press(f, "Yes"), () => Call(manager, "buttonRemove_Click", manager, EventArgs.Empty));
                Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => n.Text == "Diode 5 W 2");
                Assert.False(File.Exists(libraryFile));

                // The exported file holds the record: imported again it is the copy.
                object[] back = { ConfigurationFileType.CFG_LASER, exported, 0UL, new StringBuilder(256) };
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(pinvoke, "NewConfigRecord", back));
                Assert.Equal("Diode 5 W 2", back[3].ToString());
                Call(LECLibrary.Instance, "GetInstalledConfigCollection", ConfigurationFileType.CFG_LASER);
                List<LaserConfig> list = new List<LaserConfig>();
                LECLibrary.Instance.GetInstalledLaserList(ref list, false, false);
                // ToArray takes a snapshot before removal. This removes both the imported original
                // and the re-imported copy, so the next run finds the name exactly once.
                foreach (LaserConfig added in list.Where(l => l.DisplayName.StartsWith("Diode 5 W")).ToArray())
                    Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.RemoveLaser(added));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void EditedJobDefaultIsUsedByTheNextNewJob()
        {
            // Options > Job Defaults
            Form form = new Form();
            UserControl manager = (UserControl)Activator.CreateInstance(Library.GetType("CalriNo.MarkerLib.NET.JobDefaultsManager"), true);
            manager.Dock = DockStyle.Fill;
            form.Controls.Add(manager);
            form.Show();
            // Declared before the try so the restore in the second finally can use it.
            uint before = 0;
            try
            {
                Call(manager, "BrowseDefaultJob");
                TreeView tree = Field<TreeView>(manager, "treeViewObjects");
                TreeNode jobNode = Assert.Single(tree.Nodes.Cast<TreeNode>());
                before = ((LECJob)jobNode.Tag).WaitTimeout;

                // The user clicks the job, then Edit..., sets the wait timeout and presses OK.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, jobNode.Bounds.X + 4, jobNode.Bounds.Y + 4, 0);
                Call(manager, "treeViewObjects_MouseDown", tree, click);
                Call(manager, "treeViewObjects_MouseUp", tree, click);
                Answering(f =>
                {
                    PropertyGrid grid = AllControls(f).OfType<PropertyGrid>().First();
                    ((LECJob)grid.SelectedObject).WaitTimeout = before + 1234;
                    // Matched by control name, not caption.
                    return Press(f, "buttonOK");
                }, () => Call(manager, "buttonEdit_Click", manager, EventArgs.Empty));
            }
            finally
            {
                form.Dispose();
            }

            // File > New Job takes the default.
            Form jobForm = new Form();
            JobContainer container = new JobContainer();
            jobForm.Controls.Add(container);
            // Creates the handles without showing the form.
            jobForm.CreateControl();
            try
            {
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("next.job"));
                // The edit reached the stored default, not just the dialog's copy.
                Assert.Equal(before + 1234, container.CurrentJob.WaitTimeout);
                container.CloseJob();
            }
            finally
            {
                // The default goes back as it was for the other tests' new jobs.
                LECJob defaults = new LECJob(0);
                Call(LECLibrary.Instance, "GetJobProps", defaults);
                defaults.WaitTimeout = before;
                Call(LECLibrary.Instance, "SetJobProps", defaults, UndoRedoState.Done);
                jobForm.Dispose();
            }
        }

        [Fact]
        public void BitmapBuilderSavesThePixelArray()
        {
            dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
            // Passing true lets Activator use a non-public constructor.
            Form main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
            string file = Path.Combine(dir, "pixels.bmp");
            object shown = null;
            try
            {
                // Tools > Bitmap Builder (hidden): Build, Save (typing the file name), Close.
                Answering(f =>
                {
                    if (f is BitmapBuilderForm)
                    {
                        shown = AllControls(f).OfType<PropertyGrid>().Single().SelectedObject;
                        // && stops at the first missing button. Save opens the save dialog, which
                        // a later tick answers through the branch below.
                        return Press(f, "Build") && Press(f, "Save") && Press(f, "Close");
                    }
                    // The save dialog is known by its editable file-name combo box; any other
                    // dialog is closed unanswered.
                    ComboBox fileName = AllControls(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (fileName == null)
                        return false;
                    fileName.Text = file;
                    return Press(f, "Save");
                }, () => Call(main, "toolStripMenuItemBitmapBuilder_Click", main, EventArgs.Empty));
            }
            finally
            {
                main.Dispose();
                // Lets messages already posted to the disposed form run before the assertions.
                Application.DoEvents();
            }

            // The builder's grid shows the bitmap's properties to edit.
            Assert.Equal(1370, shown.GetType().GetProperty("TotalWidth").GetValue(shown, null));
            // A Windows bitmap file, not PNG data under a .bmp name.
            Assert.Equal("BM", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 2));
            using (Bitmap saved = new Bitmap(file))
            {
                // 80 white pixels 10 apart between quiet zones of 250; 44 rows 18 apart.
                Assert.Equal(new Size(1370, 818), saved.Size);
                Assert.Equal(Color.White.ToArgb(), saved.GetPixel(250, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), saved.GetPixel(1119, 817).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(251, 0).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(249, 19).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), saved.GetPixel(250, 1).ToArgb());
            }
        }
    }
}
