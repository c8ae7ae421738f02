using System;
using System.Collections;
using System.Collections.Generic;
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
    /// MrkLibDN (CalriNo.MarkerLib.NET): job and device properties, vendor correction tables and the projection model.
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

        private static readonly Assembly Lib = typeof(LECJob).Assembly;

        private static object NewInternal(string typeName, params object[] args)
        {
            return Activator.CreateInstance(Lib.GetType("CalriNo.MarkerLib.NET." + typeName),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        // What ToArray writes, FromArray reads back: every job keeps its slot, device and name.
        [Fact]
        public void JobSelectionsWrittenByToArrayAreReadBackByFromArray()
        {
            object saved = NewInternal("JobSelectionCollection", new object[] { null });
            Type type = saved.GetType();
            Call(type, saved, "FromArray", (object)new[] { "MODE::CACHE", "USB::weld", "", "SHARE3::cut" });
            object loaded = NewInternal("JobSelectionCollection", new object[] { null });
            Call(type, loaded, "FromArray", Call(type, saved, "ToArray"));

            Func<object, string[]> shown = c => ((IEnumerable)c).Cast<object>().Select(js => js.ToString()).ToArray();
            Assert.Contains("weld", shown(loaded)[0]);
            Assert.Equal(shown(saved), shown(loaded));
        }

        // The servo word holds a five-bit code for the step period (fsp_40 is code 13), so every
        // period the grid offers comes back the same from a clone, which re-reads the word.
        [Fact]
        public void EveryStepPeriodSurvivesTheServoWord()
        {
            object record = NewInternal("OutputRecord", HardwareModel.LEC2, 0, 0, 0, 0, true);
            Type type = record.GetType();
            PropertyInfo step = type.GetProperty("ProtocolStepPeriod");
            foreach (object period in Enum.GetValues(step.PropertyType))
            {
                step.SetValue(record, period);
                Assert.Equal(period, step.GetValue(Call(type, record, "Clone")));
            }
            step.SetValue(record, Enum.Parse(step.PropertyType, "fsp_40"));
            Assert.Equal(13 << 11, (int)Call(type, record, "GetServoConfig"));
        }

        // Swapping two items through the indexer keeps the list and its positions in step, and a
        // duplicate Add throws without changing the list.
        [Fact]
        public void ObservableListSwapsThroughTheIndexerAndRefusesADuplicateAdd()
        {
            IList<string> list = (IList<string>)Activator.CreateInstance(
                Lib.GetType("CalriNo.MarkerLib.NET.Collection_Types.ObservableList`1").MakeGenericType(typeof(string)), true);
            list.Add("a");
            list.Add("b");
            list.Add("c");
            string first = list[0];
            list[0] = list[2];
            list[2] = first;
            Assert.Equal(new[] { "c", "b", "a" }, list.ToArray());
            Assert.Equal(new[] { 0, 1, 2 }, new[] { "c", "b", "a" }.Select(list.IndexOf).ToArray());

            Assert.Throws<ArgumentException>(() => list.Add("b"));
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void ObreRenCalibrationWrittenByToBytesIsReadBackByFromBytes()
        {
            DetectedDeviceObreRen device = new DetectedDeviceObreRen { XOffset = 1.5, YOffset = -2.25, XGain = 1.01, YGain = 0.99, Rotation = 0.5 };
            // As BaseDetectedDevice.SetPropertyBytes does: measure, then fill.
            object[] measure = { null, 0 };
            int size = (int)Call(typeof(BaseDetectedDevice), device, "ToBytes", measure);
            object[] fill = { new byte[size], 0 };
            Assert.Equal(size, (int)Call(typeof(BaseDetectedDevice), device, "ToBytes", fill));

            DetectedDeviceObreRen read = new DetectedDeviceObreRen();
            Assert.Equal(LECResponse.LECSuccess, (LECResponse)Call(typeof(BaseDetectedDevice), read, "FromBytes", new object[] { fill[0] }));
            Assert.Equal(new[] { 1.5, -2.25, 1.01, 0.99, 0.5 }, new[] { read.XOffset, read.YOffset, read.XGain, read.YGain, read.Rotation });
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

            // Saved with ToFile, the table reads back the same; the last row and column hold the
            // saturated ideal 65536 and are left out.
            string saved = Path.Combine(dir, "saved");
            ((ScanlabCorrTable)table).ToFile(saved);
            BaseCorrTable reread = new ScanlabCorrTable();
            Assert.Equal(LECResponse.LEC_SUCCESS, reread.FromVendorTableFile(saved));
            Assert.All(Enumerable.Range(0, 65 * 65).Where(k => k % 65 < 64 && k / 65 < 64), k => Assert.Equal(
                new[] { table.CorrectionPointTable[k].X, table.CorrectionPointTable[k].Y, table.CorrectionPointTable[k].Z },
                new[] { reread.CorrectionPointTable[k].X, reread.CorrectionPointTable[k].Y, reread.CorrectionPointTable[k].Z }));
        }

        [Fact]
        public void ProjectionModelWithoutGeometryReportsItInsteadOfThrowingOrReusingTheLastModel()
        {
            ProjectionModel model = (ProjectionModel)Activator.CreateInstance(typeof(ProjectionModel), true);
            model.STLSource = STLType.Analytical;
            Assert.Equal(LECResponse.AL_ERROR_NOT_IMPLEMENTED, (LECResponse)Call(typeof(ProjectionModel), model, "GetCStl", new object[] { null }));
            model.STLSource = STLType.Projection;
            Assert.Equal(LECResponse.Ok, (LECResponse)Call(typeof(ProjectionModel), model, "GetCStl", new object[] { null }));
            model.STLSource = STLType.None;
            Assert.Equal(LECResponse.AL_ERROR_NOT_IMPLEMENTED, (LECResponse)Call(typeof(ProjectionModel), model, "GetCStl", new object[] { null }));
        }
    }
}
