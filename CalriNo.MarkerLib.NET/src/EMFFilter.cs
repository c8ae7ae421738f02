/*
 * Classifies a graphic file as EMF or WMF by its extension and loads its geometry as a flat float
 * array through atml3pInvoke.ImportGraphic. A shared Instance exists, though the public
 * constructor also allows separate objects. ReadFile clears LastError on entry and sets it on a
 * missing file or a failed import, so callers should read it right after a non-OK response.
 */
using System;
using System.IO;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    public sealed class EMFFilter
    {
        public EMFFilter() { }

        private static readonly EMFFilter instance = new EMFFilter();

        public static EMFFilter Instance { get { return instance; } }

        internal bool matchPenColors;

        private string lastError = "";
        public string LastError { get { return lastError; } set { lastError = value; } }

        public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
        {
            measurementUnits = FileMeasurementUnits.MU_NONE;

            fileVersion = GraphicFileFormat.GFF_NONE;

            // The name is upper-cased before the extension is taken, so "a.emf" and "A.Emf" both
            // match; measurementUnits stays MU_NONE on every path.
            if (Path.GetExtension(fileName.ToUpper()).CompareTo(".EMF") == 0)
            {
                fileVersion = GraphicFileFormat.GFF_EMF;
            }
            else if (Path.GetExtension(fileName.ToUpper()).CompareTo(".WMF") == 0)
            {
                fileVersion = GraphicFileFormat.GFF_WMF;
            }
            else
            {
                return LECResponse.AL_ERROR_DRIVER_INIT;
            }
            return LECResponse.AL_OK;
        }

        public LECResponse ReadFile(string fileName, ref float[] newVectors)
        {
            LastError = String.Empty;

            newVectors = null;

            if (!File.Exists(fileName))
            {
                LastError = LocStr.GetLocStr(3450);
                return LECResponse.AL_ERROR_FILE_DOESNOTEXIST;
            }

            byte[] geometry = null;

            bool overflow = false;

            LECResponse lecResponse = atml3pInvoke.ImportGraphic(fileName, ObjectID.GRAPHIC, ref overflow, ref geometry);
            if (lecResponse != LECResponse.AL_OK)
            {
                LastError = lecResponse.ToString();

                return lecResponse;
            }

            // An empty result returns AL_ERROR_FILE_EMPTY with LastError still empty and
            // newVectors still null.
            if (geometry == null || geometry.Length == 0)
            {
                return LECResponse.AL_ERROR_FILE_EMPTY;
            }

            // The bytes are copied raw into floats, four bytes each: 32 bytes give 8 floats.
            newVectors = new float[geometry.Length / 4];
            Buffer.BlockCopy(geometry, 0, newVectors, 0, geometry.Length);
            return LECResponse.AL_OK;
        }
    }
}
