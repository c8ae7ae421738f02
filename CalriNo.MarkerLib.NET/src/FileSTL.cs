using System.IO;

using CalriNo.LECDefinitions;
using Lec_err = CalriNo.LECDefinitions.LECResponse;

using STL;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The FileSTL class is an extension of the BaseSTL class.  This extension
	/// is used when creating an STL from a file.  
	/// </summary>
	public sealed class FileSTL : BaseSTL
	{
		private byte[] stlBytes;
		private string fileName = string.Empty;

		/// <summary>
		/// Default STL constructor used when rendering existing STL files.
		/// </summary>
		/// <param name="fileName">
		/// File name of the STL file that you want to render.
		/// </param>
		public FileSTL(string fileName, byte[] stlBytes, ProjectionModel parentModel):base(parentModel)
		{
			this.fileName = fileName;
			this.stlBytes = stlBytes;
		}
		

        #region Functions Overridden from Baseclass ======================================
        /// <summary>
        /// Returns the name of the STL created by this FileSTL object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns only the bare name, so "C:\parts\gear.stl" shows as "gear".
            return Path.GetFileNameWithoutExtension(fileName);
        }
        #endregion =======================================================================


		#region Properties ===============================================================
		/// <summary>
		/// The raw bytes of the STL file.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		internal byte[] STLBytes
		{
			get { return stlBytes; }
			// Replacing the array changes what the next GetCStl call parses; earlier CStl objects
			// are unaffected.
			set { stlBytes = value; }
		}
		#endregion =======================================================================


		#region Get STL Functions ========================================================
		/// <summary>
		/// Returns the STL object to the engine, this will be the parent engines responsibility to dispose of this STL object.
		/// </summary>
		/// <param name="stl">Will be the newly create STL object.</param>
		/// <returns>Returns LEC_NOERR if all goes well.</returns>
		public override LECResponse GetCStl(ref CStl stl)
		{
			// stlBytes must be set; a null array makes the MemoryStream constructor throw. Any
			// parse failure escapes as an exception, since this method always returns LEC_NOERR.
			Stream s = new MemoryStream(stlBytes);
			stl = new CStl(s);
			s.Close();
			// The model is recalculated and reindexed before it is handed back, so the caller gets
			// it ready to use.
			stl.recalculate();
			stl.reindex();
			return Lec_err.LEC_NOERR;	// don't know what to return.  Just return no error.
		}
		#endregion =======================================================================
	}
}
