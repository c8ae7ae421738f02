/*
 * Reads and writes a correction table of X, Y and Z values as three blocks of unsigned 16-bit
 * words, each block stored column by column. Reading turns each raw X or Y word into an offset
 * from that grid point's nominal position. Writing adds a per-index offset back before cutting the
 * value to 16 bits. The grid size and CorrectionPointTable come from BaseCorrTable.
 */
using System;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
    public sealed class ScanlabCorrTable : BaseCorrTable
    {
        public ScanlabCorrTable() : base() { }

        public override string FileExtension
        {
            get
            {
                return "ctb";
            }
        }

        public override LECResponse FromVendorTableFile(string pstrFilename)
        {
            string pstrFile = pstrFilename;
            // A name without an extension gets this table's own, so "corr" becomes "corr.ctb"; an
            // existing extension is kept.
            if (Path.GetExtension(pstrFilename).Length == 0) pstrFile = pstrFilename + "." + this.FileExtension;

            
            // File.Open is outside the try, so a missing or locked file throws to the caller
            // instead of returning a response.
            BinaryReader sr = new BinaryReader(File.Open(pstrFile, FileMode.Open, FileAccess.Read));
            if (sr == null)
            {
                return LECResponse.LEC_INVALID_GRAPHIC_FILE;
            }

            int iVal=0;
            // Set once the X and Y blocks are both read; the catch uses it to tell a failed table
            // from one that only lacks Z data.
            bool xyRead = false;

            try
            {
                //correction table
                for (int i = 0; i < arraySize; i++) //columns
                {
                    for (int j = 0; j < arraySize; j++) //rows
                    {
                        iVal = sr.ReadUInt16();
                        // Removes the 32768 center and a nominal step of 1024 per row away from
                        // the middle row. At the middle row a raw 32768 gives 0, and one row past
                        // it a raw 33792 gives 33792 - 32768 - 1024 = 0.
                        CorrectionPointTable[(j * arraySize) + i].Y = iVal - 32768 - ((j - (arraySize >> 1)) << 10);
                    }
                }

                for (int i = 0; i < arraySize; i++) //columns
                {
                    for (int j = 0; j < arraySize; j++) //rows
                    {
                        iVal = sr.ReadUInt16();
                        // Same conversion as Y, but the nominal step follows the column index i.
                        CorrectionPointTable[(j * arraySize) + i].X = iVal - 32768 - ((i - (arraySize >> 1)) << 10);
                    }
                }
                xyRead = true;

                for (int i = 0; i < arraySize; i++) //columns
                {
                    for (int j = 0; j < arraySize; j++) //rows
                    {
                        iVal = sr.ReadUInt16();
                        CorrectionPointTable[(j * arraySize) + i].Z = iVal;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure before X and Y are complete rejects the file. A failure in the Z
                // block, such as reaching the end of the stream, is only logged, and the method
                // returns LEC_SUCCESS with Z partly filled.
                if (!xyRead)
                {
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ScanlabCorrTable.FromVendorTableFile - EXCEPTION -" + e.Message);
                    sr.Close();
                    return LECResponse.LEC_INVALID_GRAPHIC_FILE;
                }
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ScanlabCorrTable.FromVendorTableFile - Z Data not found" + e.Message);
            }
            sr.Close(); //should propagate exception up to LASER SYSTEM		
            return LECResponse.LEC_SUCCESS;
        }

        public void ToFile(string pstrFilename)
        {
            string pstrFile = pstrFilename;
            if (Path.GetExtension(pstrFilename).Length == 0) pstrFile = pstrFilename + "." + this.FileExtension;

            // Exceptions while writing are logged and not rethrown, so the writer is still closed
            // and the caller sees no failure; only File.Open errors reach the caller.
            BinaryWriter outf = new BinaryWriter(File.Open(pstrFile, FileMode.Create));
            try
            {
                //correction table
                UInt16 zeroOffset = 0;
                // Writes the Y, X and Z blocks column by column, as FromVendorTableFile reads them.
                for (ushort i = 0; i < arraySize; i++)  //columns
                {
                    for (ushort j = 0; j < arraySize; j++)  //rows
                    {
                        // Offset added before the 16-bit cast is j times 1024, such as 2048 for j
                        // = 2, except that index 0x0040 uses 0xFFFF. The sum is cut to 16 bits, so
                        // it wraps modulo 65536.
                        zeroOffset = (ushort)((j == 0x0040) ? 0xFFFF : (j * 1024));
                        outf.Write((ushort)((UInt16)this.CorrectionPointTable[(j * arraySize) + i].Y + zeroOffset));
                    }
                }

                for (ushort j = 0; j < arraySize; j++)  //columns
                {
                    zeroOffset = (ushort)((j == 0x0040) ? 0xFFFF : (j * 1024));

                    for (ushort i = 0; i < arraySize; i++)  //rows
                    {
                        outf.Write((ushort)((UInt16)this.CorrectionPointTable[(i * arraySize) + j].X + zeroOffset));
                    }//end for
                }//end for

                for (ushort i = 0; i < arraySize; i++)  //columns
                {
                    for (ushort j = 0; j < arraySize; j++)  //rows
                    {
                        // Z is written as its value cast to 16 bits, with no offset.
                        outf.Write((ushort)this.CorrectionPointTable[(j * arraySize) + i].Z);
                    }
                }
            }
            catch (Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ScanlabCorrTable.ToFile - EXCEPTION -" + e.Message);
            }

            outf.Close(); //should propagate exception up to LASER SYSTEM		
        }
    }
}
