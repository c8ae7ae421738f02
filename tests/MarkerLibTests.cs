using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// MrkLibDN (CalriNo.MarkerLib.NET): job properties (jobs 16, 45), vendor correction tables (job 44), dimension
    /// text in the display units (jobs 16, 24), DXF import (job 27) and software activation (job 50).
    /// </summary>
    // Runs with the other users of LECLibrary.Instance (display units, licence answers), not beside them.
    [Collection("LECLibrary")]
    public class MarkerLibNETTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mrklibdn_" + Guid.NewGuid().ToString("N"));

        public MarkerLibNETTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        // Internal members of the library, reached by the program through LECLibrary, the import dialog and the
        // licence wizard; ref and out arguments come back in args.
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

        [Fact]
        public void DimensionTextRoundTripsInTheLibraryUnits()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            DisplayUnits units = LECLibrary.Instance.CurrentUnits;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                LECLibrary.Instance.CurrentUnits = DisplayUnits.Inches;
                NumberDisplayAttributes.Instance.INSignificantDigits = 3;
                NumberDisplayAttributes.Instance.DimensionFixedPoint = true;
                Assert.Equal(DisplayUnits.Inches, LECLibrary.Instance.CurrentUnits);

                // MOTFJobSpacing is stored in microns and shown in the display units.
                TypeConverter converter = TypeDescriptor.GetProperties(typeof(LECJob))["MOTFJobSpacing"].Converter;
                Assert.Equal("0.100", converter.ConvertToString(2540f));
                Assert.Equal(6350f, (float)converter.ConvertFromString("0.25"));
            }
            finally
            {
                LECLibrary.Instance.CurrentUnits = units;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void Pairs(StringBuilder dxf, params object[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                dxf.Append(pairs[i]).Append('\n').Append(Convert.ToString(pairs[i + 1], CultureInfo.InvariantCulture)).Append('\n');
        }

        [Fact]
        public void DxfLinePolylineAndArcAreImportedAsVectors()
        {
            StringBuilder dxf = new StringBuilder();
            Pairs(dxf, 0, "SECTION", 2, "HEADER", 9, "$ACADVER", 1, "AC1015", 9, "$INSUNITS", 70, 1, 0, "ENDSEC");
            Pairs(dxf, 0, "SECTION", 2, "ENTITIES");
            Pairs(dxf, 0, "LINE", 8, "0", 10, 0, 20, 0, 30, 0, 11, 2, 21, 1, 31, 0);
            Pairs(dxf, 0, "LWPOLYLINE", 8, "0", 90, 4, 70, 1, 10, 0, 20, 0, 10, 1, 20, 0, 10, 1, 20, 1, 10, 0, 20, 1);
            Pairs(dxf, 0, "ARC", 8, "0", 10, 5, 20, 5, 30, 0, 40, 1, 50, 0, 51, 90);
            Pairs(dxf, 0, "ENDSEC", 0, "EOF");
            string path = Path.Combine(dir, "part.dxf");
            File.WriteAllText(path, dxf.ToString());

            Type filters = typeof(LECJob).Assembly.GetType("CalriNo.MarkerLib.NET.filtermanager");
            object[] args = { path, 1.0, FileMeasurementUnits.UnitsInFile, 8, false, false, false, null, null };
            Assert.Equal(LECResponse.Success, (LECResponse)Call(filters, null, "ImportFile", args));
            Assert.False((bool)args[5]);
            Assert.True((bool)args[6]);
            float[] v = (float[])args[7];

            // Drawn in inches, imported in millimetres. The line: a jump to its start, a mark to its end.
            float[] line = { 0, 0, 0, 3, 50.8f, 25.4f };
            // The closed square: a start record (type, colour, width, flags, point), its corners and
            // the mark back to the first corner that ends it.
            float colour = v[7];
            float[] square = { 7, colour, 0, 0, 0, 0, 4, 25.4f, 0, 5, 25.4f, 25.4f, 5, 0, 25.4f, 6, 0, 0 };
            float[] expected = line.Concat(square).ToArray();
            Assert.InRange(colour, 1, 8);
            Assert.Equal(expected, v.Take(expected.Length), new FloatComparer());

            // The arc, flattened: a start record at 0 degrees, then a mark to each further point, the
            // last (type 6) at 90 degrees; every point on the circle.
            float[] arc = v.Skip(expected.Length).ToArray();
            Assert.Equal(new float[] { 7, colour, 0, 0, 152.4f, 127f }, arc.Take(6), new FloatComparer());
            Assert.Equal(0, (arc.Length - 6) % 3);
            Assert.True(arc.Length >= 12);
            for (int i = 6; i < arc.Length; i += 3)
            {
                Assert.Equal(i == 6 ? 4f : i == arc.Length - 3 ? 6f : 5f, arc[i]);
                Assert.Equal(25.4, Math.Sqrt(Math.Pow(arc[i + 1] - 127, 2) + Math.Pow(arc[i + 2] - 127, 2)), 3);
            }
            Assert.Equal(new float[] { 127f, 152.4f }, arc.Skip(arc.Length - 2), new FloatComparer());
        }

        private class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-3; }
            public int GetHashCode(float f) { return 0; }
        }

        [Fact]
        public void SoftwareActivationIsRefusedWithoutALicenceContainer()
        {
            Type manager = typeof(LECJob).Assembly.GetType("CalriNo.MarkerLib.NET.licensemanager");
            Assert.Equal(LECResponse.CONTAINER_NOT_FOUND, (LECResponse)Call(manager, null, "ActivateLicense", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"));

            // Offline: no request file can be made, and a license file is not taken in.
            string request = Path.Combine(dir, "PC.WibuCmRaC");
            Assert.Equal(LECResponse.CONTAINER_NOT_FOUND, (LECResponse)Call(manager, null, "GenerateLicenseRequestFile", request));
            Assert.False(File.Exists(request));
            string update = Path.Combine(dir, "PC.WibuCmRaU");
            File.WriteAllText(update, "update");
            Assert.Equal(LECResponse.ACTIVATION_FAILED_TEMPLATE, (LECResponse)Call(manager, null, "ImportLicenseFile", update));
        }
    }
}
