/*
 * Reads and writes a binary correction table of three 65 × 65 blocks of 16-bit words, in Y, X, Z
 * order. Each block is stored column by column: the column index runs in the outer loop and the
 * grid index is row × 65 + column. FromFile turns X and Y words into offsets from each point's
 * nominal grid position and keeps Z words as read, while ToFile adds a nominal position back.
 */
using System;
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
	internal sealed class ScanlabCorrTable : CorrTableData
	{
		public ScanlabCorrTable()
		{
		}

		public override string FileExtension
		{
			get
			{
				return "ctb";
			}
		}
		public override void FromFile(string pstrFilename)
		{
			string lstrADD = pstrFilename;
			if (Path.GetExtension(pstrFilename).Length == 0)
				lstrADD = pstrFilename + "." + FileExtension;

			BinaryReader reader = new BinaryReader(File.Open(lstrADD, FileMode.Open));
			if (reader == null)
				return;
			try
			{
				ushort data;
				int lnIndexPointX, lnIndexPointY;
				lnIndexPointY = lnIndexPointX = 0;

				for (lnIndexPointX = 0; lnIndexPointX < 65; lnIndexPointX++)
				{
					for (lnIndexPointY = 0; lnIndexPointY < 65; lnIndexPointY++)
					{
						data = reader.ReadUInt16();
						Point3D point = base.CorrectOffsets[lnIndexPointY * 65 + lnIndexPointX];
						// Removes the nominal row position. For example, row 0 with word 0 gives 0
						// − 32768 + 32768 = 0, and row 32 with word 32768 also gives 0.
						point.Y = data - 32768 - (lnIndexPointY - 32) * 1024;
					}

				}

				for (lnIndexPointX = 0; lnIndexPointX < 65; lnIndexPointX++)
				{
					for (lnIndexPointY = 0; lnIndexPointY < 65; lnIndexPointY++)
					{
						data = reader.ReadUInt16();
						Point3D point = base.CorrectOffsets[lnIndexPointY * 65 + lnIndexPointX];
						// Works like the Y block, but the nominal position comes from the column
						// index.
						point.X = data - 32768 - (lnIndexPointX - 32) * 1024;
					}
				}

				for (lnIndexPointX = 0; lnIndexPointX < 65; lnIndexPointX++)
				{
					for (lnIndexPointY = 0; lnIndexPointY < 65; lnIndexPointY++)
					{
						data = reader.ReadUInt16();
						Point3D point = base.CorrectOffsets[lnIndexPointY * 65 + lnIndexPointX];
						point.Z = data;
					}
				}
			}
			catch (Exception)
			{
				// Closes the file and rethrows, so the caller sees the error. For example, a file
				// with fewer than 3 × 4225 words gives an EndOfStreamException.
				reader.Close();
				throw;
			}

			reader.Close();
		}

		public void ToFile(string pstrFilename)
		{
			string lstrADD = pstrFilename;
			if (Path.GetExtension(pstrFilename).Length == 0)
				lstrADD = pstrFilename + "." + FileExtension;

			BinaryWriter writer = new BinaryWriter(File.Open(lstrADD, FileMode.Create));
			try
			{
				ushort value = 0;
				for (ushort lnIndexPointX = 0; lnIndexPointX < Points; lnIndexPointX++)
				{
					for (ushort lnIndexPointY = 0; lnIndexPointY < Points; lnIndexPointY++)
					{
						// The nominal position is row × 1024. Row 64 would give 65536, one past
						// the ushort range, so it is capped at 65535.
						value = (ushort)((lnIndexPointY == 64) ? 65535 : lnIndexPointY * 1024);
						Point3D point = base.CorrectOffsets[lnIndexPointY * Points + lnIndexPointX];
						writer.Write((ushort)((ushort)point.Y + value));
					}
				}

				// The loop names are swapped here, but the index lnIndexPointX × Points +
				// lnIndexPointY still walks column outer, row inner, and value comes from the
				// column, matching how FromFile reads X.
				for (ushort lnIndexPointY = 0; lnIndexPointY < Points; lnIndexPointY++)
				{
					value = (ushort)((lnIndexPointY == 64) ? 65535 : lnIndexPointY * 1024);
					for (ushort lnIndexPointX = 0; lnIndexPointX < Points; lnIndexPointX++)
					{
						Point3D point = base.CorrectOffsets[lnIndexPointX * Points + lnIndexPointY];
						writer.Write((ushort)((ushort)point.X + value));
					}

				}

				for (ushort lnIndexPointX = 0; lnIndexPointX < Points; lnIndexPointX++)
				{
					for (ushort lnIndexPointY = 0; lnIndexPointY < Points; lnIndexPointY++)
					{
						Point3D point = base.CorrectOffsets[lnIndexPointY * Points + lnIndexPointX];
						writer.Write((ushort)point.Z);
					}
				}
			}
			catch (Exception)
			{
			}

			writer.Close();
		}
	}
}
