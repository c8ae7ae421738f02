using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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
