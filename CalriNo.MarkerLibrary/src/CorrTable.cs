/*
 * Pairs a correction-table format with its file extension, stored without a leading dot. The
 * parameterless constructor leaves the extension empty and the format CORRTABLE_UNKNOWN. Both
 * properties can be reassigned later.
 */
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
	public class CorrTable
	{
		public CorrTable()
		{
		}

		public CorrTable(CorrTableType penumFormat, string pstrExtension)
		{
			m_enumFileIdentify    = penumFormat;
			m_strFileExtension= pstrExtension;
		}

		#region ======== Public Properties ========

		public string FileExtension			{ get { return m_strFileExtension; }		set { m_strFileExtension= value; }		}
		public CorrTableType FileIdentify	{ get { return m_enumFileIdentify; }		set { m_enumFileIdentify = value; }	}
		#endregion

		#region ======== Data Member Declarations ========
		private string m_strFileExtension = "";
		private CorrTableType m_enumFileIdentify = CorrTableType.CORRTABLE_UNKNOWN;
		#endregion
	}
}
