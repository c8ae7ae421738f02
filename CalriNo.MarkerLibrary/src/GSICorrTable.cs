/*
 * Reads and writes a correction table as a text file with one number per line. After a line
 * reading LT come all Y offsets, then all X offsets, then all Z offsets, and a line reading QT
 * ends the table. FromFile fills the inherited CorrectOffsets from this layout, and ToFile writes
 * it back with each offset rounded to a whole number.
 */
using System;
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
	internal sealed class GSICorrTable : CorrTableData
	{
		public GSICorrTable()
		{
		}

		public override string FileExtension
		{
			get
			{
				return "asc";
			}
		}
		public override void FromFile(string pstrFilename)
		{
			int lnCntGlobal = 0, lnCntAxis = 0;
			string lstrADD = pstrFilename;
			if (Path.GetExtension(pstrFilename).Length == 0)
				lstrADD = pstrFilename + "." + FileExtension;

			TextReader reader = new StreamReader(lstrADD);
			string inputLine;
			bool begin = false;

			// Reading stops at end of file, at QT, or after 4225 × 3 = 12675 values. 4225 is 65 ×
			// 65, one value per grid point for each axis.
			while ((inputLine = reader.ReadLine()) != null && lnCntGlobal != 4225 * 3)
			{
				if (begin)
				{
					if (inputLine.CompareTo("QT") == 0)
						break;
					else
					{
						Point3D point = base.CorrectOffsets[lnCntAxis];
						// lnCntGlobal chooses the axis and the wrapped lnCntAxis chooses the
						// point. For example, value 4300 falls in 4225..8449, so it is an X offset
						// for point 4300 % 4225 = 75.
						if (lnCntGlobal < 4225)
							point.Y = Convert.ToDouble(inputLine);
						else if (lnCntGlobal < 4225 * 2)
							point.X = Convert.ToDouble(inputLine);
						else
							point.Z = Convert.ToDouble(inputLine);

						base.CorrectOffsets[lnCntAxis] = point;

						lnCntGlobal++;
						lnCntAxis = (lnCntAxis + 1) % 4225;
					}
				}
				else if (inputLine.CompareTo("LT") == 0)
				{
					begin = true;
				}
			}

			reader.Close();
		}
		public void ToFile(string pstrFilename)
		{
			TextWriter writer = new StreamWriter(pstrFilename);
			writer.WriteLine("LT");
			for (int lnCntAxis = 0; lnCntAxis < TotalPoints; lnCntAxis++)
			{
				writer.WriteLine(Convert.ToInt32(Math.Round(base.CorrectOffsets[lnCntAxis].Y, 0)));
			}
			for (int lnCntAxis = 0; lnCntAxis < TotalPoints; lnCntAxis++)
			{
				writer.WriteLine(Convert.ToInt32(Math.Round(base.CorrectOffsets[lnCntAxis].X, 0)));
			}
			for (int lnCntAxis = 0; lnCntAxis < TotalPoints; lnCntAxis++)
			{
				writer.WriteLine(Convert.ToInt32(Math.Round(base.CorrectOffsets[lnCntAxis].Z, 0)));
			}
			writer.WriteLine("QT");
			writer.Close();
		}
	}
}
