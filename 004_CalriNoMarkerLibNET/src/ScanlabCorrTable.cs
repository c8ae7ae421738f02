/*
 * Loads and saves a Scanlab-style correction grid of 65 by 65 points as a binary file of 16-bit
 * values, in three blocks in the order Y, X, Z. Reading removes a 32768 bias and each point's
 * ideal grid position from the raw X and Y values, so the table keeps only deviations. If reading
 * fails after both X and Y are loaded, the load still succeeds without Z. Both methods use the
 * shared CorrectionPointTable from the base class, indexed as row * width + column.
 */
using System;
using System.IO;

using CalriNo.LECDefinitions;
using System.Windows.Forms;
using WW.Cad.Base;
using WW.Cad.Drawing;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    public sealed class ScanlabCorrTable : BaseCorrTable
    {
        public ScanlabCorrTable()
            : base()
        {

        }

        public override string FileExtension {
            get { return "ctb"; }
        }

        public override LECResponse FromVendorTableFile(string pstrFilename)
        {

            string strFilename = pstrFilename;
            // A name without an extension gets this class's extension, so "board" opens
            // "board.ctb"; a name with any extension is used as given.
            if (Path.GetExtension(pstrFilename).Length == 0)
                strFilename = pstrFilename + "." + FileExtension;

            
            // File.Open is outside the try, so an open failure reaches the caller as an exception.
            BinaryReader objBinary = new BinaryReader(File.Open(strFilename, FileMode.Open, FileAccess.Read));

            if (objBinary == null)
                return LECResponse.INVALID_FILENAME;

            // Becomes true once the X and Y blocks are complete, so a later read failure only
            // costs the Z data.
            bool bXYRead = false;
            try
            {
                int nValue = 0;

                // Each Y block entry is read with nX in the outer loop and nY in the inner loop,
                // and stored at nY*65+nX.
                for (int nX = 0; nX < 65; nX++)
                {
                    for (int nY = 0; nY < 65; nY++)
                    {
                        nValue = objBinary.ReadUInt16();
                        // Example: at nY=33 a raw 33792 gives 33792-32768-1024 = 0, meaning no
                        // deviation from the ideal grid line.
                        CorrectionPointTable[nY * 65 + nX].Y = nValue - 32768 - ((nY - 32) * 1024);
                    }
                }

                for (int nX = 0; nX < arraySize; nX++)
                {
                    for (int nY = 0; nY < 65; nY++)
                    {
                        nValue = objBinary.ReadUInt16();
                        // X uses the same rule with nX, so at nX=32 a raw 32768 gives 0.
                        CorrectionPointTable[nY * 65 + nX].X = nValue - 32768 - ((nX - 32) * 1024);
                    }
                }

                bXYRead = true;

                for (int nX = 0; nX < arraySize; nX++)
                {
                    for (int nY = 0; nY < 65; nY++)
                    {
                        nValue = objBinary.ReadUInt16();
                        // Z is stored raw, with no bias removed.
                        CorrectionPointTable[nY * 65 + nX].Z = nValue;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure before X and Y are both read rejects the whole file.
                if (!bXYRead)
                {
                    LECLibrary.Instance.Log(LoggingFlag.APP_INFO, "ScanlabCorrTable.FromVendorTableFile - EXCEPTION -" + e.Message);
                    objBinary.Close();
                    return LECResponse.INVALID_FILENAME;
                }
                // A missing or short Z block is only logged, and the load still returns SUCCESS.
                LECLibrary.Instance.Log(LoggingFlag.APP_INFO, "ScanlabCorrTable.FromVendorTableFile - Z Data not found" + e.Message);
            }

            objBinary.Close();

            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// Creates or overwrites the file and writes the Y, X and Z blocks in that order; any
        /// exception is logged, not thrown.
        /// </summary>
        public void ToFile(string pstrFilename)
        {

            string strFilename = pstrFilename;

            if (Path.GetExtension(pstrFilename).Length == 0)
                strFilename = pstrFilename + "." + FileExtension;

            BinaryWriter objBinary = new BinaryWriter(File.Open(strFilename, FileMode.Create));
            try
            {
                ushort nOffset = 0;
                for (ushort nX = 0; nX < arraySize; nX++)
                {
                    for (ushort nY = 0; nY < arraySize; nY++)
                    {
                        // Example: nY=2 gives an offset of 2048, so Y=5 is written as 2053; row 64
                        // uses 0xFFFF instead.
                        nOffset = (ushort)((nY == 64) ? 0xFFFF : (nY * 1024));
                        // The sum is cast to ushort, so it wraps modulo 65536.
                        objBinary.Write((ushort)((ushort)(CorrectionPointTable[nY * arraySize + nX].Y) + nOffset));
                    }
                }

                // The X block uses nY in the outer loop and reads the table at nX*arraySize+nY.
                for (ushort nY = 0; nY < arraySize; nY++)
                {
                    nOffset = (ushort)((nY == 64) ? 0xFFFF : (nY * 1024));
                    for (ushort nX = 0; nX < arraySize; nX++)
                    {
                        objBinary.Write((ushort)((ushort)(CorrectionPointTable[nX * arraySize + nY].X) + nOffset));
                    }
                }

                for (ushort nX = 0; nX < arraySize; nX++)
                {
                    for (ushort nY = 0; nY < arraySize; nY++)
                    {
                        // Z is cast to ushort, so only its low 16 bits are written.
                        objBinary.Write((ushort)CorrectionPointTable[nY * arraySize + nX].Z);
                    }
                }
            }
            catch (Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.APP_INFO, "ScanlabCorrTable.ToFile - EXCEPTION -" + e.Message);
            }

            // Runs after both success and a logged failure, so the file is closed either way.
            objBinary.Close();
        }
    }
}
