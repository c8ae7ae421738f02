/*
 * Reads a binary correction table of Points by Points entries into the existing CorrectOffsets,
 * adding the "gcd" extension when the name has none. Each entry holds three little-endian 16-bit
 * values: an unsigned Z stored with an offset of 32768, then signed X and Y.
 */
using System;
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
    internal sealed class RaylaseCorrTable : CorrTableData
    {
        public RaylaseCorrTable() : base()
        {
        }

        public override string FileExtension
        {
            get
            {
                return "gcd";
            }
        }

        public override void FromFile(string pstrFilename)
        {
            string filename = pstrFilename;
            // A name like "table" becomes "table.gcd", while "table.dat" is opened as given.
            if (Path.GetExtension(pstrFilename).Length == 0)
            {
                filename = pstrFilename + "." + this.FileExtension;
            }
            // The file is opened before the try, so a missing file throws to the caller; read
            // errors later are written to debug output and then passed on to the caller.
            BinaryReader reader = new BinaryReader(File.Open(filename, FileMode.Open));

            try
            {
                short ReadShort;
                ushort ReadUShort;
                bool zData = false;

                for (ushort i = 0; i < this.Points; i++)
                {
                    for (ushort j = 0; j < this.Points; j++)
                    {
                        // Entries are stored row by row and updated in place: with 65 points, i 1
                        // and j 2 land at index 67.
                        Point3D correction = this.CorrectOffsets[i * this.Points + j];

                        ReadUShort = reader.ReadUInt16();
                        if (ReadUShort != 0) zData = true;

                        // Subtracting 32768 recentres Z: raw 33000 gives 232, raw 0 gives -32768.
                        correction.Z = Convert.ToDouble(ReadUShort - 32768);

                        ReadShort = reader.ReadInt16();
                        correction.X = Convert.ToDouble(ReadShort);

                        ReadShort = reader.ReadInt16();
                        correction.Y = Convert.ToDouble(ReadShort);
                    }
                }

                // If every raw Z was zero the file carries no Z data, and the -32768 values are
                // replaced by 0.
                if (!zData)
                {
                    foreach (Point3D correction in this.CorrectOffsets)
                    {
                        correction.Z = 0;
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                throw;
            }
            finally
            {
                reader.Close();
            }
        }

        public void ToFile(string pstrFilename)
        {
        }
    }
}
