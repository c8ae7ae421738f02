using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The program's start: MainForm made, shown and loaded as
    /// Program.Main runs it under Xvfb, and a job file named on its command line.
    /// </summary>
    [Collection("LECLibrary")]
    public class WinLaseTests
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private readonly LECLibraryFixture fixture;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public WinLaseTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            // MainForm's constructor calls UserMsgUs.dll; its stand-in is loaded from the build output.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Members).GetValue(target);
        }

        private static object Call(object target, string name)
        {
            return target.GetType().GetMethod(name, Members, null, Type.EmptyTypes, null).Invoke(target, null);
        }

        private static Form[] JobTabs(Form main)
        {
            Array forms = (Array)Call(main, "GetJobFormArray");
            return forms == null ? new Form[0] : forms.Cast<Form>().ToArray();
        }

        /// <summary>
        /// Makes and shows the main window as Program.Main does, then runs test on it while closing
        /// (and noting) any modal dialog it raises: InitializeMainForm shows what it catches in a
        /// message box, and a close or open may ask too. The form is disposed at the end.
        /// </summary>
        private static void WithMainForm(List<string> dialogs, Action<Form> test)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                {
                    dialogs.Add(f.Text + ": " + string.Join(" | ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            Form main = null;
            try
            {
                main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
                main.Show();
                Application.DoEvents();
                // with no product active, the start offers the activation wizard (answered with Cancel)
                Assert.StartsWith(CalriNo.LocalizedStrings.LocStr.GetLocStr(3770) + ": ", dialogs[0]);
                dialogs.RemoveAt(0);
                test(main);
            }
            finally
            {
                if (main != null)
                    main.Dispose();
                timer.Dispose();
            }
        }

        // The start path. The saved layout brings the docked windows (the laser system viewer
        // builds the computer's firewall rows, which this system has none of), the dock panel takes the
        // permissions Mono's DockPanelSuite allows, the title tells the refused licence and the menus
        // it gates are hidden.
        [Fact]
        public void MainForm_Loads_WithItsMenusAndDockedWindows_Unlicensed_AndLicenceGatedItemsHidden()
        {
            List<string> dialogs = new List<string>();
            WithMainForm(dialogs, main =>
            {
                Assert.Empty(dialogs);
                Assert.EndsWith("UNLICENSED", main.Text);

                MenuStrip menu = (MenuStrip)Field(main, "menuStripTop");
                Assert.True(menu.Items.Count >= 5);
                Assert.True(((ToolStripMenuItem)Field(main, "toolStripMenuItemExit")).Available);
                Assert.True(((ToolStripMenuItem)Field(main, "toolStripMenuItemTransformationWindow")).Available);
                foreach (string gated in new[] { "toolStripMenuItemImport", "toolStripMenuItemExport" })
                    Assert.False(((ToolStripMenuItem)Field(main, gated)).Available, gated);

                WeifenLuo.WinFormsUI.Docking.DockPanel dock = (WeifenLuo.WinFormsUI.Docking.DockPanel)Field(main, "dockPanel");
                string[] docked = dock.Contents.Select(c => c.GetType().Name).ToArray();
                Assert.Contains("LaserSystemViewerForm", docked);
                Assert.Contains("PropertiesForm", docked);
                Assert.Contains("OutputForm", docked);
                Assert.True(dock.Height > main.ClientSize.Height / 2, "dock panel " + dock.Bounds + " in " + main.ClientSize);
            });
        }

        // First start: with no product active, MainForm_Load offers the activation wizard. A licence
        // file given to its import is refused as the licence stand-ins refuse (the error is shown and
        // the wizard stays on its page), and Cancel closes it; the program stays UNLICENSED.
        [Fact]
        public void FirstStart_OffersTheActivationWizard_ItsImportIsRefused_AndCancelClosesIt()
        {
            string licenceFile = Path.Combine(fixture.DataDir, "PC.WibuCmRaU");
            File.WriteAllText(licenceFile, "update");
            List<string> errors = new List<string>();
            string pageAfterImport = null;
            bool driving = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form wizardForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FirstRunWizardForm");
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f != wizardForm).ToArray())
                {
                    errors.Add(f.Text);
                    f.AcceptButton.PerformClick(); // the error's OK
                }
                if (wizardForm == null || driving)
                    return;
                driving = true;
                // the user's steps run from the wizard's message loop, so the error they raise is answered here
                wizardForm.BeginInvoke(new MethodInvoker(() =>
                {
                    object wizard = Field(wizardForm, "firstRunWizard");
                    Button next = (Button)Field(wizard, "buttonNext");
                    try
                    {
                        next.PerformClick(); // home: which computer
                        next.PerformClick(); // this computer: how to activate
                        ((RadioButton)Field(wizard, "radioButton8_2")).Checked = true;
                        next.PerformClick(); // import a licence file
                        ((TextBox)Field(wizard, "textBox11_1")).Text = licenceFile;
                        next.PerformClick(); // the import is refused
                        object pages = Field(wizard, "wizardTabControl");
                        pageAfterImport = ((TabPage)pages.GetType().GetProperty("CurrentPage", Members).GetValue(pages, null)).Name;
                    }
                    finally
                    {
                        ((Button)Field(wizard, "buttonCancel")).PerformClick();
                    }
                }));
            };
            timer.Start();
            Form main = null;
            try
            {
                main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
                main.Show();
                Application.DoEvents();
                Assert.True(driving);
                Assert.Equal(new[] { CalriNo.LocalizedStrings.LocStr.GetLocStr(3785) }, errors);
                Assert.Equal("tabPageImportFile", pageAfterImport);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "FirstRunWizardForm");
                Assert.EndsWith("UNLICENSED", main.Text);
            }
            finally
            {
                if (main != null)
                    main.Dispose();
                timer.Dispose();
            }
        }

        // A job file named on the command line. MainForm_Load runs every argument, the program's
        // own path included, through validatePath (.job, .dat or .wlj, as written) and opens those it
        // keeps with OpenJobFromFileArray: here with such a command line, the saved (and closed) job
        // opens in one job tab, a legacy .wlj under the .job name ConvertLegacyJobName gives it.
        [Fact]
        public void JobFileOnTheCommandLine_OpensInAJobTab()
        {
            List<string> dialogs = new List<string>();
            WithMainForm(dialogs, main =>
            {
                string path = Path.Combine(fixture.DataDir, "CommandLine.wlj");
                Assert.Equal(LECResponse.LEC_OK, Call(main, "CreateNewJob"));
                Form jobForm = JobTabs(main).Single();
                JobContainer container = (JobContainer)jobForm.GetType().GetProperty("JobContainerControl", Members).GetValue(jobForm, null);
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(path));
                jobForm.Close();
                Application.DoEvents();
                Assert.Empty(JobTabs(main));

                MethodInfo validatePath = main.GetType().GetMethod("validatePath", BindingFlags.Static | BindingFlags.NonPublic);
                string[] commandLine = { Path.Combine(fixture.Output, "CalriNo.WinLase.exe"), path, Path.ChangeExtension(path, ".JOB"), "notes.txt" };
                string[] kept = commandLine.Where(a => (bool)validatePath.Invoke(null, new object[] { a })).ToArray();
                Assert.Equal(new[] { path }, kept);

                Assert.Equal(LECResponse.LEC_OK, main.GetType().GetMethod("OpenJobFromFileArray", Members).Invoke(main, new object[] { kept }));
                Application.DoEvents();

                jobForm = JobTabs(main).Single();
                Assert.Equal("CommandLine_wlj.job", ((WeifenLuo.WinFormsUI.Docking.DockContent)jobForm).TabText);
                Assert.Empty(dialogs);
            });
        }

        // A click on another job tab (the tab strip sets its pane's ActiveContent) makes that job the
        // active one (JobForm's ActiveDocumentChanged handler, ActivateJob): bold in the Job Explorer,
        // shown in the Properties window, and the job MainForm's commands act on.
        [Fact]
        public void ClickOnAnotherJobTab_ActivatesItsJob()
        {
            List<string> dialogs = new List<string>();
            WithMainForm(dialogs, main =>
            {
                Assert.Equal(LECResponse.LEC_OK, Call(main, "CreateNewJob"));
                Assert.Equal(LECResponse.LEC_OK, Call(main, "CreateNewJob"));
                WeifenLuo.WinFormsUI.Docking.DockContent first = (WeifenLuo.WinFormsUI.Docking.DockContent)JobTabs(main)[0];
                LECJob job = ((JobContainer)first.GetType().GetProperty("JobContainerControl", Members).GetValue(first, null)).CurrentJob;

                first.Pane.ActiveContent = first;
                Application.DoEvents();

                Assert.Same(job, Call(main, "GetActiveJob"));
                Assert.Same(job, LECLibrary.Instance.LastSelectedObjects[0]);
                object explorer = main.GetType().GetProperty("JobExplorerWindow", Members).GetValue(main, null);
                TreeView tree = (TreeView)Field(Field(explorer, "jobExplorer"), "treeView");
                Assert.Same(job, tree.Nodes.Cast<TreeNode>().Single(n => n.NodeFont != null && n.NodeFont.Bold).Tag);
            });
        }

        // The main window with a job open is resized, maximized and restored: the toolbars and the
        // docked windows follow its size, the dock panel filling the client area they leave.
        [Fact]
        public void MainWindow_Resized_AndMaximized_WithAJobOpen_LaysOut()
        {
            List<string> dialogs = new List<string>();
            WithMainForm(dialogs, main =>
            {
                Assert.Equal(LECResponse.LEC_OK, Call(main, "CreateNewJob"));
                ToolStripContainer toolbars = (ToolStripContainer)Field(main, "toolStripContainer");
                WeifenLuo.WinFormsUI.Docking.DockPanel dock = (WeifenLuo.WinFormsUI.Docking.DockPanel)Field(main, "dockPanel");
                foreach (Action resize in new Action[] {
                    () => main.Size = new System.Drawing.Size(1100, 760),
                    () => main.WindowState = FormWindowState.Maximized,
                    () => main.WindowState = FormWindowState.Normal })
                {
                    resize();
                    Application.DoEvents();
                    Assert.True(main.Visible);
                    Assert.Equal(main.ClientSize.Width, toolbars.Width);
                    Assert.Equal(toolbars.ContentPanel.ClientSize, dock.Size);
                    Assert.True(dock.Height > main.ClientSize.Height / 2, "dock panel " + dock.Bounds + " in " + main.ClientSize);
                }
                Assert.Equal(new System.Drawing.Size(1100, 760), main.Size);
                Assert.Empty(dialogs);
            });
        }
    }
}
