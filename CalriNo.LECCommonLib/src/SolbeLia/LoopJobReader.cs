using System;
using CalriNo.LECCommonLib;

namespace CalriNo.SolbeLia {	
	/// <summary>
	/// Summary description for LoopJobReader.
	/// Loop Job Reader object is used to de-stream a LoopJob object back to 
	/// its components.
	/// </summary>
	public class LoopJobReader : BaseConfig, IBaseXmlReader {
		/// <summary>
		/// Opcode for the type of packets of this class being passed around.
		/// </summary>
		public const uint Opcode							= 0x0011;

		/// <summary>
		/// Contains the raw packet stream.
		/// </summary>
		public byte[] JobContent;

        #region - Static Variables -

        /// <summary>
        /// DisplayName
        /// 
        /// This static readonly variable contains the name that will be used to
        /// display this object's results to the display panel.  It is not to
        /// be used by the object's Type usage - it simply provides a centralized
        /// location to update the name.
        /// </summary>
        static readonly string m_strDisplayName = "LoopJob";
        public static string DisplayName {
            get { return m_strDisplayName; }
        }

		#endregion - Static Variables

		#region - Class Variables -

        public string LoopCnt {
            get { return m_strLoopCnt; }
        }
		/// <summary>
		/// Defines default name for the result.  This is user overridable.
		/// </summary>
		string m_strDefaultFileName			= "";

		/// <summary>
		/// A convenient way to pass the type of the Job to other modules
		/// that are reading the Job.
		/// 
		/// NOTE: This only is set upon a Job that has been read or built.
		/// use the Type getter to get the name of the Job 
		/// that is currently set.
		/// </summary>
		string m_strType					= "LoopJobData";

		/// <summary>
		/// Version number of this format of LoopJob data defination.
		/// </summary>
		string m_strVersion					= "1.0";

        /// <summary>
        /// Loop counter for the job.
        /// </summary>
        string m_strLoopCnt = "1";
		
		#endregion - Class Variables


		/// <summary>
		/// LoopJobReader()
		/// 
		/// Constructor
		/// </summary>
		public LoopJobReader() {}

		/// <summary>
		/// DefaultFileName
		/// 
		/// Retrieves the default filename.  This is the filename that the Saving
		/// object will use if the user does not override the filename.
		/// </summary>
		public override string DefaultFileName {
			get {return m_strDefaultFileName;}
		}

		/// <summary>
		/// Type
		/// 
		/// Retrieves the type of the Result that this object represents.  This
		/// is used by other objects to determine what type of Result is being
		/// used.
		/// </summary>
		public override string Type {
			get {return m_strType;}
		}

		/// <summary>
		/// Version
		/// 
		/// Retrieves the version number the LoopJob data defination.
		/// </summary>
		public override string Version {
			get {return m_strVersion;}
		}


        #region - XML Reading -

		public void FromXML(System.IO.StreamReader poData) {
		}

		/// <summary>
		/// FromXML()
		/// 
		/// From an XML stream change the object to the given settings.
		/// </summary>
		/// <param name="pstrData">The XML input stream</param>
		public void FromXML(string pstrData) {
		}

		#endregion - XML Reading -
	}
}
