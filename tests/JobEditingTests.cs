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
    /// Job files and editing from the program's own MainForm: each
    /// test makes the MainForm the program runs, invokes the menu or toolbar handler (or, where the
    /// refused licence stops the handler, the JobContainer/LECJob call it makes) and checks what the
    /// user would see: the job tab, the objects in the job, the file on disk.
    /// </summary>
    [Collection("LECLibrary")]
    public class JobEditingTests
    {
        private readonly LECLibraryFixture fixture;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public JobEditingTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            // MainForm's constructor calls UserMsgUs.dll; as the fixture does for MrkLibDN's
            // libraries, its stand-in is loaded from the build output first.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
        }

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(Members)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static object Get(object target, string name)
        {
            Type type = target.GetType();
            while (type != null)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property.GetValue(target, null);
                type = type.BaseType;
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>
        /// The program's main window, made and shown as Program.Main runs it (constructor, then
        /// MainForm_Load on Show). Disposed, not closed: closing releases the library the other
        /// tests of the collection share.
        /// </summary>
        internal sealed class WinLase : IDisposable
        {
            public readonly Form Main;
            public readonly List<string> Dialogs = new List<string>();

            public WinLase()
            {
                Main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
                // a start with no product active offers the activation wizard: the user cancels it
                Answering("Cancel", () => Main.Show());
                Application.DoEvents();
                Assert.StartsWith(CalriNo.LocalizedStrings.LocStr.GetLocStr(3770) + ": ", Assert.Single(Dialogs));
                Dialogs.Clear();
            }

            public object Call(string name, params object[] args)
            {
                return JobEditingTests.Call(Main, name, args);
            }

            /// <summary>
            /// A menu or toolbar handler, with the item the designer wires to it as the sender.
            /// </summary>
            public void Click(string handler, string item)
            {
                Call(handler, item == null ? null : Get(Main, item), EventArgs.Empty);
                Application.DoEvents();
            }

            /// <summary>
            /// Runs an action that shows modal dialogs and answers each of them with the button
            /// named or labelled (OK, Yes, a task dialog's commandlink0..., or any of "Yes|OK"),
            /// noting each dialog's caption and texts.
            /// </summary>
            public void Answering(string button, Action action)
            {
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (!f.Modal || !f.Visible)
                            continue;
                        Dialogs.Add(f.Text + ": " + string.Join(" | ", Texts(f)));
                        Button b = Buttons(f).FirstOrDefault(x => button.Split('|').Any(n => x.Name == n || x.Text.Replace("&", "") == n));
                        if (b != null)
                            b.PerformClick();
                        else
                            f.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), button);
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    timer.Stop();
                    timer.Dispose();
                }
            }

            private static IEnumerable<Control> All(Control c)
            {
                foreach (Control child in c.Controls)
                {
                    yield return child;
                    foreach (Control grandChild in All(child))
                        yield return grandChild;
                }
            }

            private static IEnumerable<Button> Buttons(Form f)
            {
                return All(f).OfType<Button>();
            }

            private static IEnumerable<string> Texts(Form f)
            {
                return All(f).Where(c => !(c is Button) && !string.IsNullOrEmpty(c.Text)).Select(c => c.Text);
            }

            /// <summary>The job tabs, in the order the dock panel holds them.</summary>
            public DockContentView[] JobTabs
            {
                get
                {
                    object forms = Call("GetJobFormArray");
                    if (forms == null)
                        return new DockContentView[0];
                    return ((Array)forms).Cast<Form>().Select(f => new DockContentView(f)).ToArray();
                }
            }

            public DockContentView ActiveTab
            {
                get
                {
                    object form = Call("GetActiveJobForm");
                    return form == null ? null : new DockContentView((Form)form);
                }
            }

            public void Dispose()
            {
                Main.Dispose();
                Application.DoEvents();
            }
        }

        /// <summary>A job tab (JobForm) as the user sees it.</summary>
        internal sealed class DockContentView
        {
            public readonly Form Form;

            public DockContentView(Form form)
            {
                Form = form;
            }

            public string TabText
            {
                get { return (string)Get(Form, "TabText"); }
            }

            public JobContainer Container
            {
                get { return (JobContainer)Get(Form, "JobContainerControl"); }
            }

            public LECJob Job
            {
                get { return Container.CurrentJob; }
            }
        }

        /// <summary>
        /// What LECJob.AddObject does once the licence allows the type (LECLibrary.AddLECObject, the
        /// job's list, selection, a name, its size reported as changed (which times its marking), the
        /// job dirty, its transforms reaching the job, the properties browsing it), then the job update
        /// JobContainer.Add makes. A vector object is added with its vectors.
        /// </summary>
        internal static LECBase AddBehindLicence(LECJob job, NativeObjID id, float[] vectors = null)
        {
            object[] args = { job, id, vectors, null };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "AddLECObject", args));
            LECBase added = (LECBase)args[3];
            job.ObjectList.Add(added);
            Call(job, "SelectObjects", new object[] { new object[] { added } });
            if (added is LECMark)
            {
                EventInfo transform = typeof(LECBase).GetEvent("OnApplyTransform", Members);
                transform.GetAddMethod(true).Invoke(added, new object[] { Delegate.CreateDelegate(transform.EventHandlerType, job, "OnObjectApplyTransform") });
            }
            added.ObjectName = (string)Call(job, "GetNextAvailableObjectName", added.GetTypeName());
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetLECObjectProps", job, added));
            job.OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { added }, null, "ObjectSize"));
            job.Dirty = true;
            Call(LECLibrary.Instance, "PropertyInspectorBrowseObjects", job, new object[] { added });
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.URS_Addition));
            return added;
        }

        /// <summary>
        /// A new, empty job saved to name (behind the licence's SaveJobEnabled gate) and closed.
        /// </summary>
        private string NewJobFile(WinLase app, string name)
        {
            Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
            string path = Path.Combine(fixture.DataDir, name);
            Assert.Equal(LECResponse.LEC_OK, app.ActiveTab.Container.SaveJobToFile(path));
            app.Click("closeJob_Click", null);
            return path;
        }

        // File > New Job (CreateNewJob, behind the licence's OpenJobEnabled gate).
        [Fact]
        public void NewJob_OpensAnEmptyUntitledJobTab()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));

                DockContentView[] tabs = app.JobTabs;
                Assert.Equal(2, tabs.Length);
                Assert.EndsWith("1.job", tabs[0].TabText);
                Assert.EndsWith("2.job", tabs[1].TabText);
                Assert.Equal(tabs[1].Job.Name, tabs[1].TabText);
                Assert.Empty(tabs[1].Job.ObjectList);
                Assert.False(tabs[1].Job.Dirty);
            }
        }

        // A job file dropped on the main window (DragEnter, DragDrop, OpenJobFromFileArray).
        [Fact]
        public void DroppedJobFile_OpensInATab_AndGoesOnTheRecentList()
        {
            using (WinLase app = new WinLase())
            {
                string path = NewJobFile(app, "Dropped.job");
                Assert.Empty(app.JobTabs);

                DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
                DragEventArgs drag = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                app.Call("MainForm_DragEnter", app.Main, drag);
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                app.Call("MainForm_DragDrop", app.Main, drag);

                Assert.Single(app.JobTabs);
                Assert.Equal("Dropped.job", app.ActiveTab.TabText);
                Assert.Empty(app.ActiveTab.Job.ObjectList);
                ToolStripMenuItem recent = (ToolStripMenuItem)Get(app.Main, "toolStripMenuItemRecentJobFiles");
                Assert.Equal(path, recent.DropDownItems[0].Tag);
            }
        }

        // File > Save refuses while the licence does; behind that gate SaveJob saves through
        // the tab's JobContainer and the tab loses its "*".
        [Fact]
        public void Save_IsRefusedByTheLicence_AndBehindItTheJobIsWrittenAndTheTabMarkedClean()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                DockContentView tab = app.ActiveTab;
                AddBehindLicence(tab.Job, NativeObjID.eoLine);
                string path = Path.Combine(fixture.DataDir, "Saved.job");

                app.Answering("OK", () => Assert.Equal(LECResponse.NotAllowed, app.Call("SaveJob", tab.Job, path)));
                Assert.Single(app.Dialogs);
                Assert.False(File.Exists(path));

                Assert.Equal(LECResponse.LEC_OK, tab.Container.SaveJobToFile(path));
                Assert.True(File.Exists(path));
                Assert.Equal("Saved.job", tab.TabText);
                Assert.False(tab.Job.Dirty);
            }
        }

        // File > Close All But This Job, Close Job and Close All Jobs.
        [Fact]
        public void CloseHandlers_CloseTheOtherTabsThisTabAndAllTabs()
        {
            using (WinLase app = new WinLase())
            {
                for (int i = 0; i < 3; i++)
                    Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECJob kept = app.ActiveTab.Job;

                app.Click("closeAllButThisJob_Click", null);
                Assert.Single(app.JobTabs);
                Assert.Same(kept, app.JobTabs[0].Job);

                app.Click("closeJob_Click", null);
                Assert.Empty(app.JobTabs);

                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                app.Click("closeAllJobs_Click", null);
                Assert.Empty(app.JobTabs);

                // A changed job closed with Yes to save keeps its tab and its changes when the
                // save fails (here refused by the licence).
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                app.ActiveTab.Job.Dirty = true;
                app.Answering("Yes|OK", () => app.Click("closeJob_Click", null));
                Assert.Equal(2, app.Dialogs.Count);
                Assert.True(Assert.Single(app.JobTabs).Job.Dirty);
            }
        }

        // Job tab > Revert To Saved drops the unsaved change and reopens the file.
        [Fact]
        public void RevertToSaved_ReopensTheFileWithoutTheUnsavedObject()
        {
            using (WinLase app = new WinLase())
            {
                string path = NewJobFile(app, "Revert.job");
                Assert.Equal(LECResponse.LEC_OK, app.Call("OpenJob", path));
                DockContentView tab = app.ActiveTab;
                AddBehindLicence(tab.Job, NativeObjID.eoLine);
                tab.Job.Dirty = true;
                Assert.Single(tab.Job.ObjectList);

                app.Answering("Yes", () => Call(tab.Form, "revertToSave_Click", null, EventArgs.Empty));
                Application.DoEvents();

                Assert.Single(app.JobTabs);
                Assert.Equal("Revert.job", app.ActiveTab.TabText);
                Assert.Empty(app.ActiveTab.Job.ObjectList);
                Assert.False(app.ActiveTab.Job.Dirty);
            }
        }

        // Job > Add and the Toolbox. Each add button's object type is refused by the licence, so
        // the job stays empty; behind that check each type comes back as its own object.
        [Fact]
        public void AddObjectButtons_AreRefusedByTheLicence_AndBehindItEachTypeIsItsOwnObject()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECJob job = app.ActiveTab.Job;
                app.Click("toolStripButtonAddObject_Click", "toolStripButtonNewRectangle");
                app.Click("toolStripButtonAddObject_Click", "lineToolStripMenuItem");
                Assert.Empty(job.ObjectList);

                var added = new[]
                {
                    Tuple.Create(NativeObjID.eoLine, typeof(LECLine)), Tuple.Create(NativeObjID.eoRectangle, typeof(LECRect)),
                    Tuple.Create(NativeObjID.eoRoundRect, typeof(LECRoundedRect)), Tuple.Create(NativeObjID.eoPolygon, typeof(LECPolygon)),
                    Tuple.Create(NativeObjID.eoSpiral, typeof(LECSpiral)), Tuple.Create(NativeObjID.eoText, typeof(LECFont)),
                    Tuple.Create(NativeObjID.eoPoint, typeof(LECDrill)), Tuple.Create(NativeObjID.eoBarcode, typeof(LECBarcode)),
                };
                foreach (var t in added)
                    Assert.IsType(t.Item2, AddBehindLicence(job, t.Item1));
                Assert.Equal(added.Length, job.ObjectList.Select(o => o.ObjectName).Distinct().Count());
            }
        }

        // The automation and motion steps of Job > Add, behind the licence.
        [Fact]
        public void AutomationAndMotionSteps_BehindTheLicence_AreTheirOwnObjects()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECJob job = app.ActiveTab.Job;
                var added = new[]
                {
                    Tuple.Create(NativeObjID.eoLoopControl, typeof(LECLoopControl)), Tuple.Create(NativeObjID.eoPLOWaitForInput, typeof(LECWaitPort)),
                    Tuple.Create(NativeObjID.eoPLOSetOutput, typeof(LECSetPort)), Tuple.Create(NativeObjID.eoPLOTimeDelay, typeof(LECTimeDelay)),
                    Tuple.Create(NativeObjID.eoPLOSerialComm, typeof(LECRS232)), Tuple.Create(NativeObjID.eoPLOLaserControl, typeof(LECLaserControl)),
                    Tuple.Create(NativeObjID.eoPLOAlignmentTool, typeof(LECAlignment)),
                    Tuple.Create(NativeObjID.eoPLOSetRotaryMotion, typeof(LECRotaryMotion)), Tuple.Create(NativeObjID.eoPLOSetLinearMotion, typeof(LECLinearMotion)),
                    Tuple.Create(NativeObjID.eoPLOSetGantryMotion, typeof(LECXYMotion)),
                };
                foreach (var t in added)
                    Assert.IsType(t.Item2, AddBehindLicence(job, t.Item1));
            }
        }

        // Edit > Undo takes the added object away, Edit > Redo brings it back to the engine's
        // job (where the refused licence then asks to remove it: cancelled here), Undo again takes it away.
        [Fact]
        public void UndoAndRedo_TakeTheAddedObjectAwayAndBack()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                DockContentView tab = app.ActiveTab;
                LECBase rectangle = AddBehindLicence(tab.Job, NativeObjID.eoRectangle);
                Application.DoEvents();
                Assert.True((bool)Get(app.Main, "undoEnable"));

                app.Click("itemUndo_Click", "toolStripButtonUndo");
                Assert.Empty(tab.Job.ObjectList);
                Assert.True((bool)Get(app.Main, "redoEnable"));

                app.Answering("commandlink1", () => app.Click("itemRedo_Click", "toolStripButtonRedo"));
                Assert.Contains(app.Dialogs, d => d.Contains(rectangle.ObjectName));
                int count = 0;
                object[] countArgs = { tab.Job, count };
                Call(LECLibrary.Instance, "GetObjectCount", countArgs);
                count = (int)countArgs[1];
                Assert.Equal(1, count);

                // Undo after the Redo takes the redone object away again.
                app.Click("itemUndo_Click", "toolStripButtonUndo");
                Call(LECLibrary.Instance, "GetObjectCount", countArgs);
                Assert.Equal(0, (int)countArgs[1]);
                Assert.Empty(tab.Job.ObjectList);
            }
        }

        // Edit > Copy and Paste double the selection, Delete removes it, Select All selects all.
        [Fact]
        public void CopyPasteDeleteAndSelectAll_ChangeTheJobsObjects()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECJob job = app.ActiveTab.Job;
                LECBase rectangle = AddBehindLicence(job, NativeObjID.eoRectangle);

                app.Click("copyMenuItem_Click", "copyToolStripMenuItem");
                app.Click("pasteObjectMenuItem_Click", "pasteObjectToolStripMenuItem");
                Assert.Equal(2, job.ObjectList.Count);
                Assert.IsType<LECRect>(job.ObjectList[1]);
                Assert.NotEqual(rectangle.ObjectName, job.ObjectList[1].ObjectName);

                app.Click("selectAllMenuItem_Click", "selectAllToolStripMenuItem");
                Assert.Equal(2, job.SelectedObjectList.Count);
                app.Click("deleteMenuItem_Click", "deleteToolStripMenuItem");
                Assert.Empty(job.ObjectList);

                // A polygon's start angle comes with its copy.
                LECPolygon polygon = (LECPolygon)AddBehindLicence(job, NativeObjID.eoPolygon);
                polygon.EndAngle = 300;
                polygon.StartAngle = 30;
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetLECObjectProps", job, polygon));
                app.Click("copyMenuItem_Click", "copyToolStripMenuItem");
                app.Click("pasteObjectMenuItem_Click", "pasteObjectToolStripMenuItem");
                Assert.Equal(30, ((LECPolygon)job.ObjectList[1]).StartAngle);
            }
        }

        // View > Properties Window (and Properties in the job's context menu) shows the
        // properties of the object just added.
        [Fact]
        public void PropertiesWindow_ShowsTheSelectedObject()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECBase rectangle = AddBehindLicence(app.ActiveTab.Job, NativeObjID.eoRectangle);

                app.Click("properties_Click", null);
                Form window = (Form)Get(app.Main, "PropertiesWindow");
                Assert.NotNull(window);
                Assert.True(window.Visible);
                PropertyGrid grid = (PropertyGrid)Get(Get(window, "propertyInspector"), "propertyGrid");
                Assert.Same(rectangle, grid.SelectedObject);
                Assert.NotNull(grid.SelectedGridItem);
            }
        }

        // The Properties window shows a mark's total mark time, from its outline's length and
        // its pass's mark speed: a rectangle made twice as wide there takes longer.
        [Fact]
        public void PropertiesWindow_ShowsTheMarkTime_ALongerOutlineTakesLonger()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECMark rectangle = (LECMark)AddBehindLicence(app.ActiveTab.Job, NativeObjID.eoRectangle);
                app.Click("properties_Click", null);
                PropertyGrid grid = (PropertyGrid)Get(Get(Get(app.Main, "PropertiesWindow"), "propertyInspector"), "propertyGrid");
                Func<string, GridItem> item = name =>
                {
                    GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                        .Single(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
                };
                double time = (double)item("TotalMarkTime").Value;
                Assert.True(time > 0, time + " ms");

                // Its width doubled there: the grid sets the size and reports the change.
                GridItem sizeItem = item("ObjectSize");
                ObjSize size = rectangle.ObjectSize;
                sizeItem.PropertyDescriptor.SetValue(rectangle, new ObjSize(size) { Width = 2 * size.Width });
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Members)
                    .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(sizeItem, size) });
                Assert.Equal(2 * size.Width, rectangle.ObjectSize.Width, 1);
                Assert.True((double)item("TotalMarkTime").Value > time);
            }
        }
    }
}
