/*
 * Maps a graphic file name to an EMF or WMF format code by its extension, and reads such a file
 * into a flat float array through atml3pInvoke.ImportGraphic. One shared instance is built by the
 * static constructor and reached through Instance. ReadFile clears LastError when it starts and
 * sets it on some failures, so callers can read LastError after a failed ReadFile.
 */
using System;
using System.IO;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Class implements a singleton
    /// </summary>
    public sealed class EMFFilter
    {
        /// <summary>
        /// Runs once before the type is first used, so Instance never returns null.
        /// </summary>
        static EMFFilter()
        {
            instance = new EMFFilter( );
        }

        internal bool matchPenColors = false;
        string lastError = "";
        static readonly EMFFilter instance;

        public EMFFilter( )
            : base( )
        {
        }

        public static EMFFilter Instance
        {
            get
            {
                return instance;
            }
        }

        public string LastError 
        {
            get { return lastError;  }
            set { lastError = value; }
        }

        public LECResponse GetVersion( string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits )
        {
            measurementUnits = FileMeasurementUnits.MEASURE_NONE;
            fileVersion = GraphicFileFormat.GF_NOFILE;
            // The name is upper-cased before the comparison, so "a.emf" and "a.Emf" both match.
            // Any other extension leaves fileVersion at GF_NOFILE and returns WrongFormat.
            if ( Path.GetExtension( fileName.ToUpper( ) ).CompareTo( ".EMF" ) == 0 )
            {
                fileVersion = GraphicFileFormat.GF_INTERNALEMFFILE;
            }
            else if ( Path.GetExtension( fileName.ToUpper( ) ).CompareTo( ".WMF" ) == 0 )
            {
                fileVersion = GraphicFileFormat.GF_INTERNALWMFFILE;
            }
            else
            {
                return LECResponse.WrongFormat;
            }
            return LECResponse.OK;
        }

        public LECResponse ReadFile( string fileName, ref float[] newVectors )
        {
            LastError = string.Empty;
            newVectors = null;
     
            if ( !File.Exists( fileName ) )
            {
                LastError = LocStr.GetLocStr( 3450 );
                return LECResponse.BadFile;
            }

            byte[] vectorBytes = null;
            bool usingLMEMF = false;
            LECResponse res = atml3pInvoke.ImportGraphic( fileName, ObjectID.VECTOR_FILE_OBJ, ref usingLMEMF, ref vectorBytes );

            if ( res != LECResponse.OK )
            {
                // The name of the response value becomes the error text.
                LastError = res.ToString();
                return res;
            }

            if ( vectorBytes == null || vectorBytes.Length == 0)
            {
                return LECResponse.NullPointer;
            }

            // BlockCopy copies raw bytes, so each group of 4 bytes becomes one float in the
            // machine's byte order; for example, 24 bytes give 6 floats.
            newVectors = new float[vectorBytes.Length / 4];
            Buffer.BlockCopy( vectorBytes, 0, newVectors, 0, vectorBytes.Length );
            return LECResponse.OK;
        
        }

    }

}
