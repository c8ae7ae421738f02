/*
 * Moves float vectors between memory and a file that holds only raw 4-byte floats, with no header.
 * Each read or write clears LastError first and fills it with a message on failure, alongside the
 * returned response code. A shared instance is available through Instance.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public sealed class WLOFilter
    {
        public WLOFilter() { }

        static readonly WLOFilter instance = new WLOFilter();

        public static WLOFilter Instance 
        {
            get { return instance; }
        }

        private string lastError = "";
        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        //------------------------------------------------------------------------------
        // Function		: GetVersion
        // Purpose      : stub for GetVersion call
        // Parameters   : fileName - name of graphic file
        // Parameters   : fileVersion - enumeration of file type
        // Parameters   : measurementUnits - enum of measurement units used
        // Return       : LEC_SUCCESS if no error.
        //------------------------------------------------------------------------------
        public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion,
                out FileMeasurementUnits measurementUnits)
        {
            // Returns fixed values without opening fileName, so the file need not exist.
            fileVersion = GraphicFileFormat.eFileFormatMaxskew;
            measurementUnits = FileMeasurementUnits.eFileUnits_IN;
            return LECResponse.LEC_SUCCESS;
        }//end GetVersion

        public LECResponse ReadFile(string fileName, ref float[] vectors)
        {
            this.LastError = string.Empty;
            if (!File.Exists(fileName))
            {
                this.LastError = LocStr.GetLocStr(3450);
                return LECResponse.LEC_FH_FILE_NOT_FOUND;
            }

            byte[] bVectors = null;
            try
            {
                bVectors = File.ReadAllBytes(fileName);
            }
            catch (Exception e)
            {
                this.LastError = e.Message;
                return LECResponse.LEC_OPEN_FILE_ERROR;
            }

            // An empty file is rejected, but a file of 1 to 3 bytes passes this check and yields
            // an empty array.
            if (bVectors == null || bVectors.Length == 0)
            {
                this.LastError = LocStr.GetLocStr(812); // invalid grafic files
                return LECResponse.LEC_INVALID_GRAPHIC_FILE;
            }

            // Bytes past the last multiple of four are ignored, so a 10-byte file gives 2 floats.
            // The bytes are copied as they lie, in the machine's byte order.
            int numFloats = bVectors.Length / 4; // 4 bytes per float
            // Replaces the caller's array through the ref parameter.
            vectors = new float[numFloats];

            Buffer.BlockCopy(bVectors, 0, vectors, 0, numFloats * 4);

            return LECResponse.LEC_SUCCESS;
        }//end ReadFile

        public LECResponse WriteFile(string fileName, ref float[] vectors)
        {
            this.LastError = string.Empty;

            // A null vectors array throws here, before any response can be returned; otherwise the
            // file gets exactly four bytes per float.
            int numBytes = vectors.Length * 4;
            byte[] bVectors = new byte[numBytes];
            Buffer.BlockCopy(vectors, 0, bVectors, 0, numBytes);

            try
            {
                // Creates or overwrites the file; a failed write returns LEC_OPEN_FILE_ERROR with
                // the exception message in LastError.
                File.WriteAllBytes(fileName, bVectors);
            }
            catch (Exception e)
            {
                this.LastError = e.Message;
                return LECResponse.LEC_OPEN_FILE_ERROR;
            }

            return LECResponse.LEC_SUCCESS;
        }//end WriteFile
    }
}
