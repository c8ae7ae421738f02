/*
 * Supplies the identity that ActionData reports: the type name "ActionData", version "1.0" and an
 * empty default file name. It also declares the public ActionContent array that ActionData turns
 * into bytes.
 */
using System;
using System.IO;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for ActionReader.
	/// </summary>
	public class ActionReader : BaseConfig, IBaseXmlReader
	{
		#region defines
		#endregion

		#region variables
		private string m_strDefaultFileName = "";
		private string m_strType = "ActionData";
		private string m_strVersion = "1.0";

		public const uint Opcode = 3;

		/// <summary>
		/// Public and settable by any caller; ActionData.ToBytes treats null and an empty array
		/// alike as no payload.
		/// </summary>
		public byte [] ActionContent = null;
		#endregion 

		#region constructor
		public ActionReader()
		{
		}

		public ActionReader(byte [] pbPacketStream)
		{
		}
		#endregion

		#region Properties
		public override string DefaultFileName
		{
			get { return m_strDefaultFileName; }
		}

		public override string Type
		{
			get
			{
				return m_strType;
			}
		}

		public override string Version
		{
			get { return m_strVersion; }
		}
		#endregion

		#region Methods
		public void FromXML(StreamReader poData)
		{
		}

		public void FromXML(string pstrData)
		{
		}
		#endregion
	}
}
