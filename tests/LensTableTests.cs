using System;
using System.IO;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Lens correction tables of the vendor formats, loaded as JobContainer does for the table the lens
    /// table wizard chose: GetTableInstance(extension), then FromVendorTableFile(path). GSI and Scanlab are in
    /// OptionsToolsTests and MarkerLibTests.
    /// </summary>
    public class LensTableTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "lenstable_" + Guid.NewGuid().ToString("N"));

        public LensTableTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// The factory picks the table class from the file extension alone, so each test's file
        /// name decides the type. A read that is not ok fails here rather than at a later index.
        /// </summary>
        private static BaseCorrTable Load(string path)
        {
            BaseCorrTable table = BaseCorrTable.GetTableInstance(Path.GetExtension(path));
            Assert.Equal(LECResponse.lec_response_ok, table.FromVendorTableFile(path));
            return table;
        }

        [Fact]
        public void CtiXmlTableFillsTheAxesInOrder()
        {
            string path = Path.Combine(dir, "lens.xml");
            File.WriteAllText(path, "<?xml version=\"1.0\"?>\r\n<Data type=\"CorrTableData\" rev=\"1.0\">\r\n"
                + "\t<x-axis>1,2,3</x-axis>\r\n\t<y-axis>-4, 5,-6</y-axis>\r\n\t<z-axis>7,8,9</z-axis>\r\n</Data>\r\n");

            BaseCorrTable table = Load(path);
            Assert.IsType<CTICorrTable>(table);
            Assert.Equal(new double[] { 1, -4, 7 }, new[] { table.CorrectionPointTable[0].X, table.CorrectionPointTable[0].Y, table.CorrectionPointTable[0].Z });
            Assert.Equal(new double[] { 3, -6, 9 }, new[] { table.CorrectionPointTable[2].X, table.CorrectionPointTable[2].Y, table.CorrectionPointTable[2].Z });
            // Only three values per axis are given, so the points from index 3 on stay zero.
            Assert.Equal(0, table.CorrectionPointTable[3].X);
        }

        [Fact]
        public void RaylaseGcdTableIsReadRowByRowWithZOffset()
        {
            // 65 x 65 records row by row: UInt16 Z (offset 32768), Int16 X, Int16 Y.
            string path = Path.Combine(dir, "lens.gcd");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                for (int row = 0; row < 65; row++)
                    for (int col = 0; col < 65; col++)
                    {
                        // row - col spans -64 to 64, so the biased word stays between 32704 and
                        // 32832.
                        w.Write((ushort)(32768 + row - col));
                        w.Write((short)(col - 32));
                        w.Write((short)(-3 * row));
                    }

            BaseCorrTable table = Load(path);
            Assert.IsType<RaylaseCorrTable>(table);
            // This is row 10, column 40. X = 40 - 32 = 8 and Y = -3 * 10 = -30. Z = 32768 + 10 -
            // 40, less the 32768 bias, = -30.
            var point = table.CorrectionPointTable[10 * 65 + 40];
            Assert.Equal(8, point.X);
            Assert.Equal(-30, point.Y);
            Assert.Equal(-30, point.Z);
        }

        [Fact]
        public void ScapsCsvLinesFillTheTableFromTheEndWithXAndYNegated()
        {
            string path = Path.Combine(dir, "lens.csv");
            File.WriteAllText(path, "1,2,3\r\n-4,5,6\r\n");

            BaseCorrTable table = Load(path);
            Assert.IsType<NutfieldCorrTable>(table);
            // The .csv extension gives NutfieldCorrTable. 4224 is the last of the 65 x 65 points,
            // so the first line lands there and the second just before it.
            var first = table.CorrectionPointTable[4224];
            var second = table.CorrectionPointTable[4223];
            Assert.Equal(new double[] { -1, -2, 3 }, new[] { first.X, first.Y, first.Z });
            Assert.Equal(new double[] { 4, -5, 6 }, new[] { second.X, second.Y, second.Z });
            // Only two lines were written, so the point before them keeps Z = 0.
            Assert.Equal(0, table.CorrectionPointTable[4222].Z);
        }
    }
}
