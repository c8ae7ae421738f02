using System;
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for EX2Filter.
	/// </summary>
	public sealed class EX2Filter
	{
		#region Data
		/// <summary>
		/// Shared instance; the public constructor still allows separate instances, each with its
		/// own LastError.
		/// </summary>
		private static readonly EX2Filter instance = new EX2Filter();
		internal bool matchPenColors;
		#endregion

		#region implementation

		/// <summary>
		/// An empty static constructor keeps the type from being marked beforefieldinit, so the
		/// instance is created on first use of the type.
		/// </summary>
		static EX2Filter()
		{
		}

		#region Instance
		/// <summary>
		/// Instance
		/// </summary>
		public static EX2Filter Instance
		{
			get
			{
				return instance;
			}
		}
		#endregion
		#endregion

		#region Construction
		private string lastError = "";
		public EX2Filter()
		{
		}
		#endregion

		#region public properties
		public string LastError  
		{  
			get {return lastError;}
			set {lastError = value;}
		}
		#endregion 

		#region public functions
		/// <summary>  
		/// Given a filename, read the file header and populate the passed file version.  
		/// </summary>  
		/// <param name="fileName">name of file to read</param>  
		/// <param name="fileVersion">Populated with actual file version number</param>  
		/// <returns></returns>  
		/// 
		public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
		{
			measurementUnits = 0;
			fileVersion = 0;

			// Only the extension is checked, not the case and not the content, so "a.ex2" passes;
			// any other extension is rejected with the file format left at 0.
			if(Path.GetExtension(fileName.ToUpper()).CompareTo(".EX2") == 0)   
				fileVersion = GraphicFileFormat.meFileFormatEx2;  //1008  
			else  //extension doesn't match any we support.  
				return LECResponse.leUnketchedGraphicFormat; // 118  
			return LECResponse.leSuccess;  
		}  
    
		/// <summary>  
		/// Reads the file, populating the passed in float array  
		/// </summary>  
		/// <param name="fileName"></param>  
		/// <param name="newVectors"></param>  
		/// <returns></returns>  
		public LECResponse ReadFile(string fileName, ref float[] newVectors)  
		{  
			// The error is cleared first, so a failure reported by this call never shows a message
			// left over from an earlier call.
			LastError = String.Empty;  
			newVectors = null;
        
			if(!File.Exists(fileName))  
			{  
				LastError = LocStr.GetLocStr(3450); // File not found.....  
				return LECResponse.leIntegrityCheckFailed; // 121  
			}  
        
			byte[] vectors = null;
			bool isText = false;  
			LECResponse r = atml3pInvoke.ImportGraphic(fileName, unchecked((ObjectID)ImportGraphicOptions.mgoIGOEx2), ref isText, ref vectors);
    
			if(r != LECResponse.leSuccess)
			{  
				LastError = r.ToString();
				return r;  
			}
			// An empty import result is reported as out of memory, with LastError left empty.
			if (vectors == null || vectors.Length == 0)
				return LECResponse.leOutOfMemory;

			// Convert byte array into float array, 4 bytes per float
			int numVectors = vectors.Length / 4;
			newVectors = new float[numVectors];

			// The whole byte length is copied, so the byte count must be a multiple of 4 for it to
			// fit; for example 12 bytes give 3 floats.
			Buffer.BlockCopy(vectors, 0, newVectors, 0, vectors.Length); // convert from bytes to floats

			return LECResponse.leSuccess;  
		} 

		#endregion public functions  
	}
}
