using System.Drawing;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This class provides the logic to read and parse bitmap files.
    /// Singleton.
    /// </summary>
    public sealed class BitmapFilter
    {
        private static readonly BitmapFilter instance = new BitmapFilter();
        private string lastError = "";

        public static BitmapFilter Instance
        {
            get { return instance; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        /// <summary>
        /// Always reports the Version2000 format in Standard units and success; the file is never
        /// opened, so a missing path still succeeds here.
        /// </summary>
        public LECDefinitions.LECResponse GetVersion(string fileName, out LECDefinitions.GraphicFileFormat fileVersion, out LECDefinitions.FileMeasurementUnits measurementUnits)
        {
            fileVersion = LECDefinitions.GraphicFileFormat.Version2000;
            measurementUnits = LECDefinitions.FileMeasurementUnits.Standard;

            //nothing special about bmp, just return success
            return LECDefinitions.LECResponse.Successful;
        }

        /// <summary>
        /// On a missing file, b is left as passed in and LastError is set; on success b holds a new
        /// Bitmap the caller must dispose.
        /// </summary>
        public LECDefinitions.LECResponse ReadFile(string fileName, ref Bitmap b)
        {
            if (!File.Exists(fileName))
            {
                LastError = LocalizedStrings.LocStr.GetLocStr(3450);
                return LECDefinitions.LECResponse.FailedReadingFile;
            }

            // The constructor throws on an unreadable or non-image file rather than returning
            // null; that is reported as a file data type that is not supported.
            try
            {
                b = new Bitmap(fileName);
            }
            catch (System.ArgumentException)
            {
                return LECDefinitions.LECResponse.FileDataTypeNotSupported;
            }
            if (b == null)
            {
                return LECDefinitions.LECResponse.FailedAllocatingMemory;
            }

            return LECDefinitions.LECResponse.Successful;
        }
    }
}
