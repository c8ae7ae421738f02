/*
 * Reads a Nutfield comma-separated correction file into the CorrectOffsets entries inherited from
 * CorrTableData. Lines are read in file order and written from index 4224 downward, so the first
 * line fills the last index and the 4225th fills index 0. Any later lines are ignored.
 */
using System;
using System.IO;
using System.Globalization;

using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
    internal sealed class NutfieldCorrTable : CorrTableData
	{
		#region ======== Constructor/Destructor ========
		public NutfieldCorrTable()
		{
		}
		#endregion

		#region ======== Public Properties ========
		public override string FileExtension		{ get { return "csv"; }		}
		#endregion

		#region ======== Public Method Declarations ========
		public override void FromFile(string pstrFilename)
		{
			//Check if file extension exists or not if not append it
			string strFileName = pstrFilename;
			// A name without an extension gets ".csv" appended; any other extension is kept as
			// given.
			if(Path.GetExtension(pstrFilename).Length == 0)
				strFileName = pstrFilename + "." + this.FileExtension;

			TextReader objStrmHdl = new StreamReader(strFileName);

			string	strData		= "";
			string	[] arrFields = null;
			int intCnt = 4224;

			while((strData = objStrmHdl.ReadLine()) != null)
			{
				if (intCnt < 0)
					break;

				Point3D	point3D	= CorrectOffsets[intCnt];

				// Columns 0 and 1 are negated and column 2 is kept as read. Parsing uses the
				// invariant culture, so decimals need a point; a missing column throws.
				arrFields = strData.Split(',');

				point3D.X	= Convert.ToDouble(arrFields[0], CultureInfo.InvariantCulture) * -1.0;
				point3D.Y	= Convert.ToDouble(arrFields[1], CultureInfo.InvariantCulture) * -1.0;
				point3D.Z	= Convert.ToDouble(arrFields[2], CultureInfo.InvariantCulture);
				intCnt--;
			}
			objStrmHdl.Close();
		}

		public void ToFile(string pstrFilename)
        {

        }
        #endregion
    }
}
