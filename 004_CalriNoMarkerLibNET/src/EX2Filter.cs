using CalriNo.LocalizedStrings;
using System;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// A module to import and export ex2 files into/from our native structure.
	/// </summary>
	public sealed class EX2Filter 
	{
		/// <summary>
		/// EX2 singleton instance
		/// </summary>
		static readonly EX2Filter instance = new EX2Filter();
		/// <summary>
		/// Internal flag that this class never reads.
		/// </summary>
		internal bool matchPenColors;

		/// <summary>
		/// Default constructor
		/// </summary>
		public EX2Filter()
		{

		}

		/// <summary>
		/// EX2 singleton class accessor
		/// </summary>
		/// 
		public static EX2Filter Instance
		{
			get
			{
				// The static instance is created once, but the public constructor still allows
				// separate instances, each with its own LastError.
				return instance;
			}
		}


        string lastError = "";

		/// <summary>
		///  Error text of the last function call as status message.
		/// </summary>
		public string LastError
		{
			get
			{
				return lastError;
			}

			set
			{
				lastError = value;
			}
		}
	
		
		/// <summary>
		/// Gets the graphic format of the EX2 file from its file extension
		/// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileVersion">file graphic format, unless otherwise noted</param>
        /// <param name="measurementUnits">measurement units</param>
        /// <returns></returns>
		public CalriNo.LECDefinitions.LECResponse GetVersion(string fileName, out CalriNo.LECDefinitions.GraphicFileFormat fileVersion, out CalriNo.LECDefinitions.FileMeasurementUnits measurementUnits)
		{
			// Both out values must be set on every path; zero is what a non-EX2 file gets.
			measurementUnits = 0;
			fileVersion = 0;
			// Only the extension is checked, case-insensitively through ToUpper; the file contents
			// and its existence are not examined here, and a null fileName throws.
			if (Path.GetExtension(fileName.ToUpper()).CompareTo(".EX2") == 0)
			{
                fileVersion = LECDefinitions.GraphicFileFormat.ex2;
            }
			else
            {   //not an EX2 file
				// Rejected files keep the zero format and units set above.
				return CalriNo.LECDefinitions.LECResponse.mrk_e_BadFile;//not an EX2 file
            }

			return CalriNo.LECDefinitions.LECResponse.mrk_s_Success;
		}


		/// <summary>
		///  Reads vectors from a EX2 file with the given file name
		///
		/// <para>Converts the file to vectors.</para> 
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <param name="newVectors">new vector data</param>
		/// <returns>mrk_s_Success if no error occurred.</returns>
		public CalriNo.LECDefinitions.LECResponse ReadFile(string fileName, ref float[] newVectors)
		{
			// Clear any stored error text
			LastError = string.Empty;
			// Cleared first so every failure path leaves the caller holding null rather than a
			// previous result.
			newVectors = null;

			// Checked before calling the importer so a missing file gets the localized not-found
			// text and its own response code.
			if (!File.Exists(fileName))
			{
				LastError = CalriNo.LocalizedStrings.LocStr.GetLocStr(CalriNo.LocalizedStrings.LocStr.Str.FileNotFoundText);
				return CalriNo.LECDefinitions.LECResponse.mrk_e_FileIsMissing;
			}
            byte[] rawEx2 = null;
			bool useSpecifiedPalette = false;
			// Import the EX2 file as raw vector data
			CalriNo.LECDefinitions.LECResponse lecResponse = atml3pInvoke.ImportGraphic(fileName, CalriNo.LECCommonLib.ObjectID.NoID, ref useSpecifiedPalette, ref rawEx2);
            // The response name itself becomes the error text, so callers see the enum member name
            // rather than localized text.
            if (lecResponse != LECDefinitions.LECResponse.mrk_s_Success) {
				LastError = lecResponse.ToString();
				return lecResponse;
            }
            // A successful import with no data is still reported as an API failure, and newVectors
            // stays null.
            if (rawEx2 == null || rawEx2.Length == 0)
                return LECDefinitions.LECResponse.unk_e_FailedInAPI;

            // The buffer is read as packed floats; integer division drops any trailing bytes short
            // of a whole float, so 10 bytes give 2 floats and BlockCopy copies all 10 bytes, which
            // needs the destination to hold at least that many bytes.
            newVectors = new float[rawEx2.Length / sizeof(float)];
            Buffer.BlockCopy(rawEx2, 0, newVectors, 0, rawEx2.Length);
            return CalriNo.LECDefinitions.LECResponse.mrk_s_Success;
		}
    }
}
