/*
 * Builds MainForm through reflection, cancels the modal dialogs its start-up shows, then checks
 * that the explorer tree starts empty and gains one bold node tagged with the new job after
 * CreateNewJob runs. Private members are reached through Get, which searches the base-type chain.
 */
using System;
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
    /// The Job Explorer the factory dock layout restores at start-up, following the jobs the
    /// program opens.
    /// </summary>
    [Collection("LECLibrary")]
    public class JobExplorerTests
    {
        /// <summary>
        /// Loads a library so later native calls resolve; mode 2 | 0x100 means RTLD_NOW |
        /// RTLD_GLOBAL on glibc.
        /// </summary>
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public JobExplorerTests(LECLibraryFixture fixture)
        {
            // MainForm's constructor calls UserMsgUs.dll; its stand-in is loaded from the build output first.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
        }

        /// <summary>
        /// Climbs base types until one declares the name, then prefers a property over a field of
        /// that name.
        /// </summary>
        private static object Get(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetProperty(name, Members) == null && type.GetField(name, Members) == null)
                type = type.BaseType;
            PropertyInfo property = type.GetProperty(name, Members);
            return property != null ? property.GetValue(target, null) : type.GetField(name, Members).GetValue(target);
        }

        // The restored explorer lists a job made with File > New Job (CreateNewJob, behind the licence's OpenJobEnabled gate).
        [Fact]
        public void RestoredExplorer_ShowsNewJob()
        {
            // The second argument allows a non-public constructor; Type.GetType throws if the type
            // cannot be found.
            Form main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
            // A Forms timer ticks only while a message loop pumps, so it fires inside the modal
            // loop the start-up opens.
            System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 100 };
            cancel.Tick += delegate
            {
                // the activation wizard the start offers: the user cancels it
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    f.DialogResult = DialogResult.Cancel;
            };
            try
            {
                cancel.Start();
                main.Show();
                // Disposing the timer after Show returns stops it from cancelling dialogs later in
                // the test.
                cancel.Dispose();
                Application.DoEvents();
                object explorerForm = Get(main, "JobExplorerWindow");
                Assert.NotNull(explorerForm);
                TreeView tree = (TreeView)Get(Get(explorerForm, "jobExplorer"), "treeView");
                Assert.Empty(tree.Nodes);

                // Type.EmptyTypes selects the parameterless overload.
                MethodInfo create = main.GetType().GetMethod("CreateNewJob", Members, null, Type.EmptyTypes, null);
                Assert.Equal(LECResponse.LEC_OK, create.Invoke(main, null));
                Application.DoEvents();

                TreeNode node = Assert.Single(tree.Nodes.Cast<TreeNode>());
                LECJob job = Assert.IsAssignableFrom<LECJob>(node.Tag);
                Assert.Equal(job.ToString(), node.Text);
                Assert.True(node.NodeFont.Bold);
            }
            finally
            {
                // DoEvents after Dispose lets the queued close messages run before the next test.
                main.Dispose();
                Application.DoEvents();
            }
        }
    }
}
