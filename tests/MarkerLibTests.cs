using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// MrkLibDN (CalriNo.MarkerLib.NET): job properties and vendor correction tables.
    /// </summary>
    // Runs with the other users of LECLibrary.Instance, not beside them.
    [Collection("LECLibrary")]
    public class MarkerLibNETTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mrklibdn_" + Guid.NewGuid().ToString("N"));

        public MarkerLibNETTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        // Internal members of the library, reached by the program through LECLibrary; ref and out arguments
        // come back in args.
        private static object Call(Type type, object target, string name, params object[] args)
        {
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        private static LECJob NewJob()
        {
            LECJob job = new LECJob(1);
            job.CurrentMotion = new MotionConfig();
            job.CurrentLaser = new LaserConfig();
            job.CurrentLens = new LensConfig();
            return job;
        }

        /// <summary>The property grid around an editor: its context (the selected objects) and the
        /// service that shows the editor's dialog, which answer handles as the user would.</summary>
        private sealed class GridEditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly Func<Form, DialogResult> answer;
            public GridEditorHost(object instance, Func<Form, DialogResult> answer) { Instance = instance; this.answer = answer; }
            public object Instance { get; private set; }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog) { return answer(dialog); }
        }

        [Fact]
        public void ArrayCellEditor_BuildsFromEachStartCornerTowardTheOthers_AndCancelLeavesTheValue()
        {
            LECLine line = new LECLine(NewJob());
            // Build a 2 x 2 array of 10 mm pitch, left to right, from each start corner; world Y grows
            // upward, so the cells lie right of a left corner and below a top corner.
            foreach (object[] start in new[] {
                new object[] { ArrayMarkingStartPosition.amsp_TopLeft, 10, -10 },
                new object[] { ArrayMarkingStartPosition.amsp_TopRight, -10, -10 },
                new object[] { ArrayMarkingStartPosition.amsp_BottomRight, -10, 10 },
                new object[] { ArrayMarkingStartPosition.amsp_BottomLeft, 10, 10 } })
            {
                GridEditorHost host = new GridEditorHost(line, dialog =>
                {
                    object build = dialog.GetType().GetField("arrayProps", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    foreach (object[] p in new[] { new object[] { "ColumnCount", 2 }, new object[] { "RowCount", 2 }, new object[] { "ColumnPitch", 10.0 },
                        new object[] { "RowPitch", 10.0 }, new object[] { "StartLocation", start[0] }, new object[] { "ArrayOrder", ArrayMarkingOrder.LeftRightTopBottom },
                        new object[] { "ArrayPath", ArrayMarkingPath.amp_SingleDirection } })
                        build.GetType().GetProperty((string)p[0]).SetValue(build, p[1], null);
                    Call(dialog.GetType(), dialog, "buttonBuildArray_Click", dialog, EventArgs.Empty);
                    return DialogResult.OK;
                });
                ArrayCellCollection cells = (ArrayCellCollection)new ArrayCellCollectionEditor().EditValue(host, host, line.ArrayCellColl);
                int x = (int)start[1], y = (int)start[2];
                Assert.Equal(new[] { x + "," + 0, 0 + "," + y, x + "," + y },
                    cells.Cast<ArrayCell>().Select(c => (int)c.CellXOffset + "," + (int)c.CellYOffset).ToArray());
            }

            // Two marks selected (the grid passes no common value) and the dialog cancelled: the grid
            // gets back the value it passed, not the first mark's cells to set on both.
            LECLine other = new LECLine(line.ParentJob);
            GridEditorHost cancelled = new GridEditorHost(new object[] { line, other }, dialog => DialogResult.Cancel);
            Assert.Null(new ArrayCellCollectionEditor().EditValue(cancelled, cancelled, null));
        }

        [Fact]
        public void LocationOriginRight_ShowsTheTextOfRight()
        {
            // A mark's 2D location origin Right reads as the justification converters' Right does.
            TypeConverter origin = TypeDescriptor.GetProperties(new LECLine(NewJob()))["LocationOrigin"].Converter;
            TypeConverter justify = (TypeConverter)Activator.CreateInstance(typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.ParagraphJustifyConverter"), true);
            Assert.Equal(justify.ConvertToString(SimpleJustification.s_JustifyRight), origin.ConvertToString(LocationOrigin2D.Right));
        }

        [Fact]
        public void JobPropertiesWrittenByToBytesAreReadBackByFromBytes()
        {
            LECJob job = NewJob();
            job.Notes = "Serial plate, left side";
            job.GUIMessage = "Load the part";
            job.DebounceTime = 25;
            job.WaitTimeout = 5000;
            job.StartTriggerMode = TriggerMode.Immediate;
            job.MOTFJobSpacing = 12.5f;
            job.BackgroundColor = Color.FromArgb(0x12, 0x34, 0x56);
            job.LayerColl.Add(new Layer());

            // As LECLibrary.SetJobProps does: measure, then fill.
            object[] measure = { null, 0 };
            int size = (int)Call(typeof(LECJob), job, "ToBytes", measure);
            object[] fill = { new byte[size], 0 };
            Assert.Equal(size, (int)Call(typeof(LECJob), job, "ToBytes", fill));

            LECJob read = NewJob();
            object[] load = { fill[0], 0 };
            Assert.Equal(LECResponse.Ok, (LECResponse)Call(typeof(LECJob), read, "FromBytes", load));
            Assert.Equal("Serial plate, left side", read.Notes);
            Assert.Equal("Load the part", read.GUIMessage);
            Assert.Equal(25, read.DebounceTime);
            Assert.Equal(5000u, read.WaitTimeout);
            Assert.Equal(TriggerMode.Immediate, read.StartTriggerMode);
            Assert.Equal(12.5f, read.MOTFJobSpacing);
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56).ToArgb(), read.BackgroundColor.ToArgb());
            Assert.Equal(2, read.LayerColl.Count);
        }

        [Fact]
        public void ScanlabTableFileIsReadIntoTheCorrectionPoints()
        {
            // A Scanlab .ctb: Y, X and Z blocks of 65 x 65 words, column by column; X and Y carry a
            // 32768 bias and the ideal ramp of 1024 bits per grid step.
            Func<int, int, int> dx = (col, row) => col - row;
            Func<int, int, int> dy = (col, row) => 2 * col + 3;
            Func<int, int, int> dz = (col, row) => col * row;
            string path = Path.Combine(dir, "lens.ctb");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                for (int block = 0; block < 3; block++)
                    for (int col = 0; col < 65; col++)
                        for (int row = 0; row < 65; row++)
                        {
                            int v = block == 0 ? dy(col, row) + 32768 + (row - 32) * 1024
                                  : block == 1 ? dx(col, row) + 32768 + (col - 32) * 1024
                                  : dz(col, row);
                            w.Write((ushort)Math.Min(65535, v));
                        }
            }

            BaseCorrTable table = BaseCorrTable.GetTableInstance(Path.GetExtension(path).ToUpper());
            Assert.IsType<ScanlabCorrTable>(table);
            Assert.Equal(LECResponse.LEC_SUCCESS, table.FromVendorTableFile(Path.Combine(dir, "lens")));

            foreach (int[] cell in new[] { new[] { 32, 32 }, new[] { 10, 20 }, new[] { 50, 3 } })
            {
                int col = cell[0], row = cell[1];
                var point = table.CorrectionPointTable[row * 65 + col];
                Assert.Equal(dx(col, row), point.X);
                Assert.Equal(dy(col, row), point.Y);
                Assert.Equal(dz(col, row), point.Z);
            }
        }
    }
}
