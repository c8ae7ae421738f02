/*
 * Reads and writes WLO vector files as a flat array of 32-bit floats stored byte for byte.
 * Failures are reported as LECResponse codes together with a LastError message. A shared instance
 * is exposed through Instance, although the public constructor also allows separate ones.
 */
using System;


using System.IO;

using System.Windows.Forms;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

using WW;
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Drawing;
using WW.Cad.Drawing.GDI;
using WW.Drawing;
using WW.Drawing.GDI;
using WW.Math;

namespace CalriNo.MarkerLib.NET
{
    public sealed class WLOFilter
    {
        private static readonly WLOFilter instance = new WLOFilter();			// static constructor only instantiates once

        /// <summary>
        /// The empty static constructor keeps the type from being marked beforefieldinit, so the
        /// instance is created when the class is first used.
        /// </summary>
        static WLOFilter()
        {
        }
        public WLOFilter()
        {
        }

        /// <summary>
        /// Each read or write clears this before it starts.
        /// </summary>
        private string lastError = "";
        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        public static WLOFilter Instance
        {
            get
            {
                return instance;
            }
        }

        public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
        {
            // The file is not opened; every name reports WLO in millimeters.
            fileVersion = GraphicFileFormat.WLO;
            measurementUnits = FileMeasurementUnits.Millimeters;
            return LECResponse.OK;
        }

        public LECResponse ReadFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;

            // A missing file returns before any read is attempted, and vectors is left as passed.
            if (!File.Exists(fileName))
            {
                LastError = LocStr.GetLocStr(3450); // The specified file name does not exist.\nPlease select another file."
                return LECResponse.FileFormatNotSupported;
            }

            byte[] vectorBytes = null;
            try
            {
                vectorBytes = File.ReadAllBytes(fileName);
            }
            catch (Exception err)
            {
                LastError = err.Message;
                return LECResponse.FileReadError;
            }

            // An empty file is rejected here, so a successful read always yields at least one byte
            // of input.
            if (vectorBytes == null || vectorBytes.Length == 0)
            {
                LastError = LocStr.GetLocStr(812); // Incompatible file format.
                return LECResponse.FileParseError;
            }

            // Trailing bytes that do not fill a whole float are dropped from the count and the copy.
            int numVectors = vectorBytes.Length / 4;
            vectors = new float[numVectors];
            // The bytes are reinterpreted in the machine's byte order; an 8-byte file yields 2
            // floats.
            Buffer.BlockCopy(vectorBytes, 0, vectors, 0, numVectors * 4);
            return LECResponse.OK;
        }

        public LECResponse WriteFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;

            // Four bytes are written per float; vectors must be non-null, because this runs
            // outside the try.
            int numBytes = vectors.Length * 4;
            byte[] vectorBytes = new byte[numBytes];
            Buffer.BlockCopy(vectors, 0, vectorBytes, 0, numBytes);
            try
            {
                // Writing replaces any existing file of that name.
                File.WriteAllBytes(fileName, vectorBytes);
            }
            catch (Exception err)
            {
                // Any exception from writing stores its message and returns FileReadError.
                LastError = err.Message;
                return LECResponse.FileReadError;
            }
            return LECResponse.OK;
        }
    }
}
