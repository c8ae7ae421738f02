using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;
using static Program.Tests.JobEditingTests;

namespace Program.Tests
{
    /// <summary>
    /// The job-editing windows, toolbars and canvas tools, and the profile, font and barcode rules,
    /// from the program's own MainForm as JobEditingTests makes it: each test invokes the
    /// menu, toolbar or window handler (or, behind the refused licence, the call it makes) and
    /// checks what the user would see.
    /// </summary>
    [Collection("LECLibrary")]
    public class JobToolsAndLibrariesTests
    {
        private readonly LECLibraryFixture fixture;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        public JobToolsAndLibrariesTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                dlopen(Path.Combine(fixture.Output, "libUserMsgUs.so"), 2 | 0x100);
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

        /// <summary>The MainForm the program runs, shown; modal dialogs answered by a timer.</summary>
        private sealed class WinLase : IDisposable
        {
            public readonly Form Main;
            public readonly List<string> Dialogs = new List<string>();

            public WinLase()
            {
                Main = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.MainForm, CalriNo.WinLase", true), true);
                Answering("Cancel", () => Main.Show()); // the activation wizard the start offers
                Application.DoEvents();
                Dialogs.Clear();
            }

            public object Call(string name, params object[] args)
            {
                return JobEditingTests.Call(Main, name, args);
            }

            public void Click(string handler, string item)
            {
                Answering("OK", () => Call(handler, item == null ? null : Get(Main, item), EventArgs.Empty));
                Application.DoEvents();
            }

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
                        Dialogs.Add(f.Text + ": " + string.Join(" | ", All(f).Where(c => !(c is Button) && !string.IsNullOrEmpty(c.Text)).Select(c => c.Text)));
                        Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Name == button || x.Text.Replace("&", "") == button);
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

            /// <summary>A new job tab (behind the licence's OpenJobEnabled gate).</summary>
            public Form NewJob()
            {
                Assert.Equal(LECResponse.LEC_OK, Call("CreateNewJob"));
                return (Form)Call("GetActiveJobForm");
            }

            public JobContainer Container
            {
                get { return (JobContainer)Get(Call("GetActiveJobForm"), "JobContainerControl"); }
            }

            public LECJob Job
            {
                get { return Container.CurrentJob; }
            }

            public void Dispose()
            {
                Main.Dispose();
                Application.DoEvents();
            }
        }

        private static void Select(LECJob job, params LECBase[] objects)
        {
            Call(job, "SelectObjects", new object[] { objects.Cast<object>().ToArray() });
        }

        // View > Job Explorer lists the open jobs with their objects; its context menu's
        // Transforms opens the transformation window.
        [Fact]
        public void JobExplorer_ListsJobsAndObjects_AndItsMenuOpensTransforms()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                app.NewJob();
                LECJob job = app.Job;
                LECBase rectangle = AddBehindLicence(job, NativeObjID.eoRectangle);

                // The explorer the saved layout restores at start is closed first: only the
                // one View > Job Explorer opens is given the open jobs.
                Form restored = (Form)Get(app.Main, "JobExplorerWindow");
                if (restored != null)
                    restored.Close();
                Application.DoEvents();
                app.Click("jobExplorerToolStripMenuItem_Click", "toolStripMenuItemJobExplorer");
                Form explorer = (Form)Get(app.Main, "JobExplorerWindow");
                Assert.True(explorer.Visible);
                TreeView tree = All(explorer).OfType<TreeView>().Single();
                Assert.Equal(2, tree.Nodes.Count);
                TreeNode jobNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == job);
                Assert.Equal(job.ToString(), jobNode.Text);
                TreeNode objectNode = jobNode.Nodes.Cast<TreeNode>().Single();
                Assert.Same(rectangle, objectNode.Tag);
                Assert.Equal(rectangle.ToString(), objectNode.Text);

                ToolStripMenuItem transforms = (ToolStripMenuItem)Get(Get(explorer, "jobExplorer"), "transformsToolStripMenuItem");
                transforms.PerformClick();
                Application.DoEvents();
                Assert.True(((Form)Get(app.Main, "TransformationsWindow")).Visible);
            }
        }

        // View > Mark Parameters shows the passes of the selected object.
        [Fact]
        public void MarkParametersWindow_ShowsTheSelectedObjectsPasses()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECMark rectangle = (LECMark)AddBehindLicence(app.Job, NativeObjID.eoRectangle);
                app.Click("toolStripMenuItemQuickProperties_Click", "toolStripMenuItemQuickProperties");
                Form window = (Form)Get(app.Main, "MarkPassWindow");
                Assert.True(window.Visible);
                Application.DoEvents();
                PropertyGrid grid = (PropertyGrid)Get(Get(window, "markPassInspector"), "propertyGrid");
                Assert.Same(rectangle.OutlinePassColl[0].MarkingParameters, Assert.Single(grid.SelectedObjects));
            }
        }

        // The transformation window shows the selection's transforms; Apply gives the
        // rectangle its new size and location, "Apply To Duplicate" adds a moved copy of that size.
        [Fact]
        public void TransformationWindow_ResizesMovesAndDuplicates()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECJob job = app.Job;
                LECBase rectangle = AddBehindLicence(job, NativeObjID.eoRectangle);

                app.Click("transforms_Click", null);
                Form window = (Form)Get(app.Main, "TransformationsWindow");
                Assert.True(window.Visible);
                Application.DoEvents();
                object tool = Get(window, "transformTool");
                Button apply = (Button)Get(tool, "buttonApply");
                Button duplicate = (Button)Get(tool, "buttonApplyToDuplicate");
                Assert.True(apply.Enabled);

                // The window shows the selection's transforms afresh for each mode and after each apply.
                Func<Transforms> transforms = () => (Transforms)Get(tool, "currentTransforms");
                Assert.Same(rectangle, Assert.Single((System.Collections.IList)Get(transforms(), "ParentObjectList")));
                ((ToolStripButton)Get(tool, "toolStripButtonSize")).PerformClick();
                transforms().ObjectSize = new ObjSize(transforms().ObjectSize) { Width = 40000, Height = 20000 };
                apply.PerformClick();
                ((ToolStripButton)Get(tool, "toolStripButtonLocation")).PerformClick();
                transforms().ObjectLocation = new ObjLocation(5000, -7500);
                apply.PerformClick();
                transforms().ObjectLocation = new ObjLocation(-20000, 15000);
                duplicate.PerformClick();
                Application.DoEvents();

                Assert.Equal(2, job.ObjectList.Count);
                LECRect copy = Assert.IsType<LECRect>(job.ObjectList[1]);
                foreach (LECMark mark in new[] { (LECMark)rectangle, copy })
                {
                    Assert.Equal(40000, mark.ObjectSize.Width, 1);
                    Assert.Equal(20000, mark.ObjectSize.Height, 1);
                }
                Assert.Equal(new ObjLocation(5000, -7500), ((LECMark)rectangle).ObjectLocation);
                Assert.Equal(new ObjLocation(-20000, 15000), copy.ObjectLocation);
            }
        }

        // On the canvas, the middle-right grab handle shows the sizing cursor and a drag of it
        // 40 px to the right widens the rectangle only, its lines drawn where the handles are
        // while the drag goes on; a drag of the top-right corner handle grows both sides. The
        // engine holds each size, and Undo takes the corner drag back.
        [Fact]
        public void GrabHandleDrags_ResizeTheRectangle_AndUndoTakesTheLastBack()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECMark rectangle = (LECMark)AddBehindLicence(app.Job, NativeObjID.eoRectangle);
                Point right = Handle(app.Job, HitTestResult.eHTrightCenter);
                Mouse(app, "Move", MouseButtons.None, right);
                Assert.Equal(Cursors.SizeWE, app.Job.CanvasCursor);

                // Mid-drag the outline the canvas draws (its lines after the extents and frame)
                // reaches the dragged side.
                Func<float> linesRight = () => rectangle.OutlineList.Skip(24).Where((f, i) => i % 3 == 1).Max();
                Assert.Equal(5000, linesRight());
                Drag(app, right, 40, 0, () =>
                {
                    Assert.InRange(linesRight(), 20000, 26000);
                    Assert.Equal(rectangle.BoundingRectangle.Right, linesRight(), 0);
                });
                Assert.InRange(rectangle.ObjectSize.Width, 29000, 30500);
                Assert.Equal(10000, rectangle.ObjectSize.Height, 1);
                ObjSize sideDragged = rectangle.ObjectSize;
                Assert.Equal(sideDragged, EngineSize(app.Job));

                Drag(app, Handle(app.Job, HitTestResult.eHTtopRight), 10, -10);
                Assert.True(rectangle.ObjectSize.Width > sideDragged.Width && rectangle.ObjectSize.Height > sideDragged.Height);
                Assert.Equal(rectangle.ObjectSize, EngineSize(app.Job));

                app.Answering("commandlink1", () => app.Click("itemUndo_Click", "toolStripButtonUndo"));
                Assert.Equal(sideDragged, EngineSize(app.Job));
                // A line turned by 45 degrees keeps its centre handle a move handle.
                ((LECMark)AddBehindLicence(app.Job, NativeObjID.eoLine)).ObjectRotation = 45;
                Point centre = Handle(app.Job, HitTestResult.eHTcenter);
                Mouse(app, "Down", MouseButtons.Left, centre);
                Assert.Equal(Cursors.SizeAll, app.Job.CanvasCursor);
                Mouse(app, "Up", MouseButtons.Left, centre);
            }
        }

        // Node Edit on an open polyline n0..n3: the canvas hands the polyline to DrawSegments, which
        // draws only behind the licence (so neither it nor the grab handles are painted). A
        // right-click on the line n2-n3 offers Add Vector Node, which splits the line; a right-click
        // on n2 shows Delete, which removes n2 only; with n1 alone selected Break Apart makes two
        // vectors. The engine reads back each result. A drag on a line slides its node along it,
        // and a node dragged moves in the engine.
        [Fact]
        public void NodeEdit_NodeAndLineMenusAddDeleteAndBreakApart_AndDragsStart()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECJob job = app.Job;
                LECMark polyline = (LECMark)AddBehindLicence(job, NativeObjID.ot_Polyline, new float[] {
                    (float)WinLaseOpcodes.Jump_Abs, -60000, -20000, (float)WinLaseOpcodes.Pola_Abs, -20000, 20000,
                    (float)WinLaseOpcodes.Polb_Abs, 20000, -20000, (float)WinLaseOpcodes.Polc_Abs, 60000, 20000 });
                Assert.NotEqual(0, Painted(app));
                NodeEditBehindLicence(job);
                Assert.Equal(0, Painted(app));

                LECSegment[] n = Nodes(job, polyline)[0];
                RightClickOnNodeMenu(app, Between(At(n[2]), At(n[3])));
                Assert.True(((ToolStripItem)Get(app.Container, "addToolStripMenuItem")).Enabled);
                ((ToolStripItem)Get(app.Container, "addToolStripMenuItem")).PerformClick();
                PointF[] added = Assert.Single(EngineNodes(job));
                Assert.Equal(5, added.Length);
                Assert.Equal(new PointF(20000, -20000), added[2]);
                Assert.Equal(new PointF(60000, 20000), added[4]);

                RightClickOnNodeMenu(app, At(Nodes(job, polyline)[0][2]));
                Assert.True(((ToolStripItem)Get(app.Container, "deleteToolStripMenuItem")).Visible);
                ((ToolStripItem)Get(app.Container, "deleteToolStripMenuItem")).PerformClick();
                Assert.Same(polyline, Assert.Single(job.ObjectList));
                Assert.Equal(1, EngineObjectCount(job));
                Assert.Equal(added.Where((p, i) => i != 2), Assert.Single(EngineNodes(job)));

                RightClickOnNodeMenu(app, At(Nodes(job, polyline)[0][1]));
                Assert.True(((ToolStripItem)Get(app.Container, "breakApartNodesToolStripMenuItem")).Enabled);
                ((ToolStripItem)Get(app.Container, "breakApartNodesToolStripMenuItem")).PerformClick();
                Assert.Equal(new[] { 2, 3 }, EngineNodes(job).Select(v => v.Length));

                n = Nodes(job, polyline)[1];
                Point line = Between(At(n[1]), At(n[2]));
                Mouse(app, "Down", MouseButtons.Left, line);
                Mouse(app, "Move", MouseButtons.Left, new Point(line.X - 4, line.Y + 4));
                Assert.Equal(TransformMode.DragSegmentAndSplit, Get(job, "dragResult"));
                Mouse(app, "Up", MouseButtons.Left, new Point(line.X - 4, line.Y + 4));
                PointF slid = EngineNodes(job)[1][2];
                Assert.InRange(slid.X, 41000, 59000);
                Assert.InRange(slid.X - slid.Y, 39990, 40010);

                Drag(app, At(Nodes(job, polyline)[0][0]), 0, 10);
                Assert.True(EngineNodes(job)[0][0].Y < -20000);
            }
        }

        // Arrange > Center Selection moves each selected object, wherever it is, to the
        // centre of the field.
        [Fact]
        public void ArrangeMenu_CentersTheSelection_GroupAndConvertAreRefusedByTheLicence()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECJob job = app.Job;
                LECMark line = (LECMark)AddBehindLicence(job, NativeObjID.eoLine);
                LECMark rectangle = (LECMark)AddBehindLicence(job, NativeObjID.eoRectangle);
                rectangle.LocationOrigin = LocationOrigin2D.Center;
                line.LocationOrigin = LocationOrigin2D.Center;
                rectangle.ObjectLocation = new ObjLocation(30000, 40000);
                line.ObjectLocation = new ObjLocation(-20000, 10000);
                Assert.Equal(new ObjLocation(30000, 40000), rectangle.ObjectLocation);

                Select(job, line, rectangle);
                app.Click("centerSelection_Click", null);
                Assert.Equal(new ObjLocation(0, 0), rectangle.ObjectLocation);
                Assert.Equal(new ObjLocation(0, 0), line.ObjectLocation);

                // Group and Convert To Polyline are refused while the licence refuses grouping
                // and node editing: the objects stay as they were.
                Select(job, line, rectangle);
                app.Click("groupToolStripMenuItem_Click", "groupToolStripMenuItem");
                Assert.Equal(0, line.GroupMembership);
                Assert.Equal(0, rectangle.GroupMembership);
                app.Click("convertToPolylinesToolStripMenuItem_Click", "convertToPolylinesToolStripMenuItem");
                Assert.IsType<LECRect>(job.ObjectList[1]);
                Assert.Equal(2, job.ObjectList.Count);
            }
        }

        // Layout > Node Edit is refused while the licence refuses node editing (the job
        // stays in pointer mode).
        [Fact]
        public void NodeEditButton_IsRefusedByTheLicence()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                AddBehindLicence(app.Job, NativeObjID.eoLine);

                app.Click("toolStripButtonPointerState_Click", "toolStripButtonNodeEdit");
                Assert.Equal(MouseMode.Arrow, app.Job.MousePointerMode);
                Assert.False(((ToolStripButton)Get(app.Main, "toolStripButtonNodeEdit")).Checked);
            }
        }

        // The Formatting toolbar's Bold, Italic and justify buttons change the selected text.
        [Fact]
        public void FormattingToolbar_SetsBoldItalicAndJustifyOfTheText()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECFont text = (LECFont)AddBehindLicence(app.Job, NativeObjID.eoText);
                LECFontStyle styles = text.FontStyles;

                app.Click("toolStripButtonStyle_Click", "toolStripButtonBold");
                Assert.Equal(styles ^ LECFontStyle.Bold, text.FontStyles);
                app.Click("toolStripButtonStyle_Click", "toolStripButtonItalics");
                Assert.Equal(styles ^ LECFontStyle.Bold ^ LECFontStyle.Italics, text.FontStyles);

                app.Click("toolStripButtonJustify_Click", "toolStripButtonRightJustify");
                Assert.Equal(SimpleJustification.s_JustifyRight, text.ParagraphStyle);
            }
        }

        // View > units and rulers, and zoom from the Layout toolbar.
        [Fact]
        public void ViewMenu_ChangesUnitsAndRulers()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                app.Click("toolStripMenuItemUnitsChange_Click", "toolStripMenuItemInches");
                Assert.Equal(DisplayUnits.Inches, LECLibrary.Instance.CurrentUnits);
                Assert.True(((ToolStripMenuItem)Get(app.Main, "toolStripMenuItemInches")).Checked);
                Assert.False(((ToolStripMenuItem)Get(app.Main, "toolStripMenuItemMM")).Checked);
                app.Click("toolStripMenuItemUnitsChange_Click", "toolStripMenuItemMM");
                Assert.Equal(DisplayUnits.Millimeters, LECLibrary.Instance.CurrentUnits);

                ToolStripMenuItem rulers = (ToolStripMenuItem)Get(app.Main, "toolStripMenuItemRulers");
                bool shown = rulers.Checked;
                app.Click("toolStripMenuItemRulers_Click", "toolStripMenuItemRulers");
                Assert.Equal(!shown, rulers.Checked);
                app.Click("toolStripMenuItemRulers_Click", "toolStripMenuItemRulers");
                Assert.Equal(shown, rulers.Checked);
            }
        }

        // The Layout toolbar's Pan and Zoom In set the job view's mouse mode; Zoom Out
        // shrinks the view's zoom.
        [Fact]
        public void LayoutToolbar_PanAndZoomChangeTheJobView()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonPan");
                Assert.Equal(MouseMode.Pan, app.Job.MousePointerMode);
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonZoomIn");
                Assert.Equal(MouseMode.ZoomMouse, app.Job.MousePointerMode);
                double zoom = app.Job.ZoomScaleFactor;
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonZoomOut");
                Assert.True(app.Job.ZoomScaleFactor < zoom);
                // Zoom Objects fits every object, not just the selected one.
                LECMark near = (LECMark)AddBehindLicence(app.Job, NativeObjID.eoRectangle);
                ((LECMark)AddBehindLicence(app.Job, NativeObjID.eoRectangle)).ObjectLocation = new ObjLocation(30000, 30000);
                Select(app.Job, near);
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonZoomSelection");
                zoom = app.Job.ZoomScaleFactor;
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonZoomObjects");
                Assert.True(app.Job.ZoomScaleFactor < zoom);
            }
        }

        // Edit > Cut and Paste move the object; Select All then selects every object and
        // Delete leaves none in the job or the engine.
        [Fact]
        public void CutPasteSelectAllAndDelete_LeaveNoObject()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECJob job = app.Job;
                LECBase rectangle = AddBehindLicence(job, NativeObjID.eoRectangle);
                AddBehindLicence(job, NativeObjID.eoText);
                Select(job, rectangle);

                app.Click("cutMenuItem_Click", "cutToolStripMenuItem");
                app.Click("pasteObjectMenuItem_Click", "pasteObjectToolStripMenuItem");
                Assert.Equal(2, job.ObjectList.Count);
                Assert.DoesNotContain(rectangle, job.ObjectList);

                app.Click("selectAllMenuItem_Click", "selectAllToolStripMenuItem");
                Assert.Equal(2, job.SelectedObjectList.Count);
                app.Click("deleteMenuItem_Click", "deleteToolStripMenuItem");
                Assert.Empty(job.ObjectList);
                Assert.Equal(0, EngineObjectCount(job));
            }
        }

        // A right-click on the selected rectangle opens its menu with Cut, Copy and Delete
        // enabled; Delete from it removes the rectangle from the job and the engine.
        [Fact]
        public void RightClickOnTheSelectedObject_OpensItsMenu_AndItsDeleteRemovesIt()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECJob job = app.Job;
                AddBehindLicence(job, NativeObjID.eoRectangle);
                Point inside = Handle(job, HitTestResult.eHTrightCenter);
                inside.X -= 5;
                Mouse(app, "Down", MouseButtons.Right, inside);
                Mouse(app, "Up", MouseButtons.Right, inside);

                ContextMenuStrip menu = (ContextMenuStrip)Get(app.Container, "contextMenuStripObject");
                Assert.True(menu.Visible);
                foreach (string item in new[] { "cutToolStripMenuItem", "copyObjectToolStripMenuItem", "deleteObjectToolStripMenuItem" })
                    Assert.True(((ToolStripItem)Get(app.Container, item)).Enabled, item);
                ((ToolStripItem)Get(app.Container, "deleteObjectToolStripMenuItem")).PerformClick();
                Application.DoEvents();
                Assert.Empty(job.ObjectList);
                Assert.Equal(0, EngineObjectCount(job));
            }
        }

        // After Pan and Zoom In the Layout toolbar checks the mode's button, and Pointer
        // returns the job to selection.
        [Fact]
        public void LayoutToolbar_PanThenPointer_ReturnsToSelection()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                ToolStripButton arrow = (ToolStripButton)Get(app.Main, "toolStripButtonArrow");
                ToolStripButton pan = (ToolStripButton)Get(app.Main, "toolStripButtonPan");
                ToolStripButton zoomIn = (ToolStripButton)Get(app.Main, "toolStripButtonZoomIn");

                app.Click("toolStripButtonPointerState_Click", "toolStripButtonPan");
                Assert.True(pan.Checked);
                Assert.False(arrow.Checked);
                app.Click("toolStripButtonPointerState_Click", "toolStripButtonZoomIn");
                Assert.True(zoomIn.Checked);
                Assert.False(pan.Checked);

                app.Click("toolStripButtonPointerState_Click", "toolStripButtonArrow");
                Assert.Equal(MouseMode.Arrow, app.Job.MousePointerMode);
                Assert.True(arrow.Checked);
                Assert.False(zoomIn.Checked);
            }
        }

        // A profile imported into the library folder is listed in the profile library.
        [Fact]
        public void ProfileLibrary_ImportedProfileIsListed()
        {
            using (WinLase app = new WinLase())
            {
                app.Click("profileManagertoolStripMenuItem_Click", null);
                Form window = (Form)Get(app.Main, "ProfileLibraryWindow");
                object library = Get(window, "profileLibrary");
                DirectoryInfo folder = new DirectoryInfo(LECLibrary.Instance.GetPath(LECFolderLocation.ProfileLibrary));
                MarkingProfile profile = new MarkingProfile();
                profile.CurrentFilePath = Path.Combine(fixture.DataDir, "Imported.prb");
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(profile, "ToFile"));

                // The import's file dialog (its file name shown as "*.prb") is given the file's path
                // and opened.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    All(dialog).OfType<ComboBox>().First(c => c.Text == "*.prb").Text = profile.CurrentFilePath;
                    All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                timer.Start();
                Call(library, "folderExplorer_ImportFileClick", library, new object[] { folder }, EventArgs.Empty);
                timer.Dispose();
                Application.DoEvents();

                string imported = Path.Combine(folder.FullName, "Imported.prb");
                Assert.True(File.Exists(imported));
                TreeView tree = All(window).OfType<TreeView>().Single();
                Assert.Contains(Nodes(tree.Nodes), n => n.Tag is FileInfo && ((FileInfo)n.Tag).FullName == imported);
            }
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        // Barcode check: a string with a character the code type does not allow is refused
        // with a message naming it, and the barcode keeps its text and its type.
        [Fact]
        public void BarcodeString_WithACharacterTheCodeRefuses_IsNotTaken()
        {
            using (WinLase app = new WinLase())
            {
                app.NewJob();
                LECBarcode barcode = (LECBarcode)AddBehindLicence(app.Job, NativeObjID.eoBarcode);
                barcode.CodeType = BarcodeType.Code39;
                app.Answering("OK", () => barcode.StringValue = "AB-12");
                Assert.Empty(app.Dialogs);
                app.Answering("OK", () => barcode.StringValue = "AB#12");
                Assert.Equal("AB-12", barcode.StringValue);
                Assert.StartsWith("String error", Assert.Single(app.Dialogs));
                app.Answering("OK", () => barcode.CodeType = BarcodeType.CODE9OF5);
                Assert.Equal(BarcodeType.Code39, barcode.CodeType);

                // The text that message box shows names the character.
                object[] args = { BarcodeType.Code39, barcode.QRCodeEncodeModeType, barcode.Code39Encoding, barcode.Code128SubsetType, "AB#12", null };
                Assert.Equal(LECResponse.LEC_BAD_CHARSET, Call(LECLibrary.Instance, "ValidateBarcodeString", args));
                Assert.Contains(": #\r\n", (string)args[5]);
            }
        }
    
        // The profile library's New, Rename and Delete make, rename and remove the .prb
        // file in the profile library folder.
        [Fact]
        public void ProfileLibrary_NewRenameAndDeleteAProfileFile()
        {
            using (WinLase app = new WinLase())
            {
                app.Click("profileManagertoolStripMenuItem_Click", null);
                Form window = (Form)Get(app.Main, "ProfileLibraryWindow");
                Assert.True(window.Visible);
                object library = Get(window, "profileLibrary");
                DirectoryInfo folder = new DirectoryInfo(LECLibrary.Instance.GetPath(LECFolderLocation.ProfileLibrary));
                string[] before = Directory.GetFiles(folder.FullName);

                app.Answering("OK", () => Call(library, "folderExplorer_NewFileClick", library, new object[] { folder }, EventArgs.Empty));
                string made = Assert.Single(Directory.GetFiles(folder.FullName).Except(before));
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(new MarkingProfile(), "FromFile", made));

                app.Answering("OK", () => Call(library, "folderExplorer_RenameClick", library, new FileInfo(made), "Renamed", EventArgs.Empty));
                Assert.False(File.Exists(made));
                string renamed = Assert.Single(Directory.GetFiles(folder.FullName).Except(before));
                Assert.StartsWith("Renamed", Path.GetFileName(renamed));

                app.Answering("Yes", () => Call(library, "folderExplorer_DeleteClick", library, new object[] { new FileInfo(renamed) }, EventArgs.Empty));
                Assert.False(File.Exists(renamed));
            }
        }

        // A laser font installed into the library (what Add does with the chosen .fnt) is
        // listed in the font library; Delete removes it again.
        [Fact]
        public void FontLibrary_InstalledFontIsListed_AndDeleteRemovesIt()
        {
            using (WinLase app = new WinLase())
            {
                app.Click("toolStripMenuItemFontLibrary_Click", null);
                Form window = (Form)Get(app.Main, "FontLibraryWindow");
                Assert.True(window.Visible);
                object library = Get(window, "fontLibrary");

                string source = Path.Combine(fixture.DataDir, "TestLaser.fnt");
                byte[] header = new byte[100];
                BitConverter.GetBytes((ushort)0xC0DE).CopyTo(header, 0);
                File.WriteAllBytes(source, header);
                Assert.Equal(LECResponse.LEC_OK, LECLibrary.Instance.InstallFont(source));
                Call(LECLibrary.Instance, "RefreshFontLibrary");
                Call(library, "RefreshList");
                Assert.Contains(LECLibrary.Instance.FontCollection.Cast<InstalledFont>(), f => f.Name == "TestLaser");

                string installed = Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.PCFont), "TestLaser.fnt");
                app.Answering("Yes", () => Call(library, "folderExplorer_DeleteClick", library, new object[] { new FileInfo(installed) }, EventArgs.Empty));
                Assert.DoesNotContain(LECLibrary.Instance.FontCollection.Cast<InstalledFont>(), f => f.Name == "TestLaser");
            }
        }

        /// <summary>The centre of the job's grab handle that hit-tests as handle.</summary>
        private static Point Handle(LECJob job, HitTestResult handle)
        {
            object shown = ((Array)Get(Get(job, "grabHandles"), "handleArray")).Cast<object>().First(h => (HitTestResult)Get(h, "hittresult") == handle);
            RectangleF r = (RectangleF)Get(shown, "rectf");
            return new Point((int)(r.X + r.Width / 2), (int)(r.Y + r.Height / 2));
        }

        /// <summary>The job canvas's own mouse event (Control.OnMouseDown, OnMouseMove or OnMouseUp).</summary>
        private static void Mouse(WinLase app, string mouseEvent, MouseButtons button, Point at)
        {
            MethodInfo raise = typeof(Control).GetMethod("OnMouse" + mouseEvent, BindingFlags.Instance | BindingFlags.NonPublic);
            raise.Invoke(Get(app.Container, "scrollableControl"), new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// A left-button drag from a point by dx, dy pixels, in four moves; beforeUp runs after the
        /// moves, while the button is still down.
        /// </summary>
        private static void Drag(WinLase app, Point from, int dx, int dy, Action beforeUp = null)
        {
            Mouse(app, "Down", MouseButtons.Left, from);
            for (int i = 1; i <= 4; i++)
                Mouse(app, "Move", MouseButtons.Left, new Point(from.X + dx * i / 4, from.Y + dy * i / 4));
            if (beforeUp != null)
                beforeUp();
            Mouse(app, "Up", MouseButtons.Left, new Point(from.X + dx, from.Y + dy));
        }

        /// <summary>
        /// What SetMousePointerMode's NodeEditMode case does once its licence test lets node editing
        /// in (the licence refuses it): the selected mark's vectors read for editing, and the job in
        /// Node Edit.
        /// </summary>
        private static void NodeEditBehindLicence(LECJob job)
        {
            LECMark target = (LECMark)Call(job, "GetNodeEditTarget");
            Call(target, "RenderPolySegmentList");
            Call(target, "BuildPenParametersCollection");
            typeof(LECJob).GetField("mousePointerMode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(job, MouseMode.NodeEditMode);
            Call(LECLibrary.Instance, "PropertyInspectorBrowseObjects", job, null);
            Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.CommitState);
        }

        /// <summary>The pixels other than the background that the canvas's own paint draws.</summary>
        private static int Painted(WinLase app)
        {
            Control canvas = (Control)Get(app.Container, "scrollableControl");
            using (Bitmap screen = new Bitmap(canvas.Width, canvas.Height))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canvas, new object[] { new PaintEventArgs(g, canvas.ClientRectangle) });
                Color background = screen.GetPixel(0, 0);
                return Enumerable.Range(0, screen.Width * screen.Height).Count(i => screen.GetPixel(i % screen.Width, i / screen.Width) != background);
            }
        }

        /// <summary>
        /// Each vector's nodes of the mark in Node Edit, with each node's handle placed at the node's
        /// screen point as LECMark.DrawSegments places it (which it does only behind the licence).
        /// </summary>
        private static List<LECSegment[]> Nodes(LECJob job, LECMark mark)
        {
            List<LECSegment[]> vectors = Vectors(mark);
            foreach (LECSegment node in vectors.SelectMany(v => v))
            {
                PointF[] at = { new PointF((float)node.EndXLocation, (float)node.EndYLocation) };
                ((System.Drawing.Drawing2D.Matrix)Get(job, "convertWorldToScreenMatrix")).TransformPoints(at);
                typeof(LECSegment).GetProperty("NodeHandleRect", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(node, new RectangleF(at[0], SizeF.Empty), null);
            }
            return vectors;
        }

        /// <summary>A mark's vectors as RenderPolySegmentList reads its outline (the frame corners form the first).</summary>
        private static List<LECSegment[]> Vectors(object mark)
        {
            return ((System.Collections.IEnumerable)Get(mark, "PolySegmentList")).Cast<object>().Skip(1)
                .Select(v => ((System.Collections.IEnumerable)Get(v, "SegmentList")).Cast<LECSegment>().ToArray()).ToList();
        }

        /// <summary>The nodes of each vector of the job's first object as the engine holds it, read as the program reads an outline.</summary>
        private static List<PointF[]> EngineNodes(LECJob job)
        {
            object[] args = { job, 0, null };
            Call(LECLibrary.Instance, "GetLECObjectProps", args);
            Call(args[2], "RenderPolySegmentList");
            return Vectors(args[2]).Select(v => v.Select(node => new PointF((float)node.EndXLocation, (float)node.EndYLocation)).ToArray()).ToList();
        }

        private static Point At(LECSegment node)
        {
            return Point.Round(((RectangleF)Get(node, "NodeHandleRect")).Location);
        }

        private static Point Between(Point a, Point b)
        {
            return new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        /// <summary>A right-click on the canvas that opens the vector node menu.</summary>
        private static void RightClickOnNodeMenu(WinLase app, Point at)
        {
            ContextMenuStrip menu = (ContextMenuStrip)Get(app.Container, "contextMenuStripVectorNodes");
            menu.Close();
            Mouse(app, "Down", MouseButtons.Right, at);
            Mouse(app, "Up", MouseButtons.Right, at);
            Assert.True(menu.Visible);
        }

        private static ObjSize EngineSize(LECJob job)
        {
            object[] args = { job, 0, null };
            Call(LECLibrary.Instance, "GetLECObjectProps", args);
            return ((LECMark)args[2]).ObjectSize;
        }

        private static int EngineObjectCount(LECJob job)
        {
            object[] args = { job, 0 };
            Call(LECLibrary.Instance, "GetObjectCount", args);
            return (int)args[1];
        }
    }
}
