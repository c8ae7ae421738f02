/*
 * Maps correction-table files to a known format and loads or generates them. The constructor fills
 * a list with one CorrTable entry per supported format. Identify resolves a file name to one of
 * those entries, first by its extension and then by probing the disk for the same base name with
 * each known extension. Import builds the matching CorrTableData subclass and lets it read the
 * file. MaxField and Create instead delegate to a CorrectionCollection from the laser-control
 * library; they return its nonzero status codes unchanged and 0 on success.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using melmefen.LaserControl;

namespace CalriNo.MarkerLibrary
{
	public sealed class CorrTableMgr
	{
		#region ======== Data Member Declarations ========
		/// <summary>
		/// The constructor fills this list in a fixed order, and Identify walks it front to back.
		/// When several known extensions exist on disk for one base name, the earliest entry wins.
		/// </summary>
		private ArrayList	m_lstCorrTableFormat = new ArrayList();
		#endregion

		#region  ======== Constructor/Destructor ========
		public CorrTableMgr()
		{
			// DO NOT CHANGE ORDER of entry in list.  Must be same as LECDefinitions.CorrTableType
			m_lstCorrTableFormat.Add( new CorrTable(CorrTableType.CORRTABLE_GSI, "asc") );
			m_lstCorrTableFormat.Add( new CorrTable(CorrTableType.CORRTABLE_SCANLAB, "ctb") );
			m_lstCorrTableFormat.Add( new CorrTable(CorrTableType.CORRTABLE_RAYLASE, "gcd") );
			m_lstCorrTableFormat.Add( new CorrTable(CorrTableType.CORRTABLE_LEC_XML, "xml") );
			m_lstCorrTableFormat.Add( new CorrTable(CorrTableType.CORRTABLE_NUTFIELD, "csv") );					
		}
		#endregion

		#region ======== Public Method Declarations ========
		/// <summary>
		/// Returns null when the name carries no known extension and no file with any known
		/// extension sits beside it. Example: "C:\t\lens.ctb" matches the SCANLAB entry directly,
		/// while "C:\t\lens" with "C:\t\lens.gcd" on disk returns the RAYLASE entry.
		/// </summary>
		public CorrTable Identify(string pstrFile)
		{
			// Get the extension for the requested filename
			string strExtension = Path.GetExtension(pstrFile);

			// First see if the table name contains a "extension"
			if ( strExtension.Length > 0 )
			{
				foreach (CorrTable corrTable in m_lstCorrTableFormat)
				{
					// Path.GetExtension keeps the leading dot (".ctb") while the stored extensions
					// have none, so the dot is added before comparing; CompareTo is case sensitive.
					if (("." + corrTable.FileExtension).CompareTo(strExtension) == 0)
						return corrTable;
				}
			}

			// This point is reached both when there is no extension and when the extension matched
			// no entry, so "lens.bak" is probed as "lens.asc", "lens.ctb" and so on. For a bare
			// file name GetDirectoryName gives an empty string, and the probe is then relative to
			// the current directory.
			string strFilenameWithOutExtension = Path.Combine(Path.GetDirectoryName(pstrFile),
															  Path.GetFileNameWithoutExtension(pstrFile));
			// Correction table file did not contain an extension so 
			// check to find if file was specified without extension but contains one
			foreach(CorrTable corrTable in m_lstCorrTableFormat)
			{
				string strTemp = strFilenameWithOutExtension + "." + corrTable.FileExtension;

				if (File.Exists(strTemp))
					return corrTable;
			}
			return null;
		}

		/// <summary>
		/// Chooses the reader class by format and lets its FromFile load the data; exceptions from
		/// FromFile reach the caller. It pairs with Identify, whose result's FileIdentify selects
		/// the reader. CORRTABLE_UNKNOWN or any other unlisted value yields null.
		/// </summary>
		public CorrTableData Import(CorrTableType penumFormat, string pstrFilename)
		{
			if(penumFormat == CorrTableType.CORRTABLE_GSI)
			{
				CorrTableData objCorrTable = new GSICorrTable();
				objCorrTable.FromFile(pstrFilename);

				return objCorrTable;
			}
			else if(penumFormat == CorrTableType.CORRTABLE_SCANLAB)
			{
				CorrTableData objCorrTable = new ScanlabCorrTable();
				objCorrTable.FromFile(pstrFilename);

				return objCorrTable;
			}
			else if(penumFormat == CorrTableType.CORRTABLE_RAYLASE)	
			{
				CorrTableData objCorrTable = new RaylaseCorrTable();
				objCorrTable.FromFile(pstrFilename);

				return objCorrTable;
			}
			else if(penumFormat == CorrTableType.CORRTABLE_LEC_XML)	
			{
				CorrTableData objCorrTable = new LECCorrTable();
				objCorrTable.FromFile(pstrFilename);

				return objCorrTable;
			}
			else if(penumFormat == CorrTableType.CORRTABLE_NUTFIELD)	
			{
				CorrTableData objCorrTable = new NutfieldCorrTable();
				objCorrTable.FromFile(pstrFilename);

				return objCorrTable;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Asks the laser-control library for the largest f-theta field for the given scan angle
		/// and f-number, written back through maxField. A nonzero library status is passed back
		/// unchanged.
		/// </summary>
		public int MaxField(double maxAngle, double fNumber, ref double maxField)
		{
			melmefen.LaserControl.CorrectionCollection correction = new melmefen.LaserControl.CorrectionCollection();
			int nRt = correction.GetMaximumFThetaField(maxAngle, fNumber, ref maxField);
			if (nRt != 0)
			{
				return nRt;
			}
			return 0;
		}

		/// <summary>
		/// Computes an f-theta correction into one CorrectionCollection, then saves that same
		/// instance to filePath, so both calls must stay on one object and in this order. The first
		/// nonzero status stops the sequence and is returned. fieldResolution is filled in by the
		/// calculation step.
		/// </summary>
		public int Create(
			string filePath, 
			int fileType, 
			double maxAngle, 
			double fNumber, 
			double maxField, 
			ref double fieldResolution
			)
		{
			melmefen.LaserControl.CorrectionCollection correction = new melmefen.LaserControl.CorrectionCollection();
			int nRt = correction.CalculateFThetaCorrection(maxAngle, fNumber, maxField, ref fieldResolution);
			if (nRt != 0)
			{
				return nRt;

			}

			nRt = correction.SaveCorrectionTableValues(filePath, 1);

			if (nRt != 0)
			{
				return nRt;
			}
			return 0;
        }
        #endregion
    }
}
