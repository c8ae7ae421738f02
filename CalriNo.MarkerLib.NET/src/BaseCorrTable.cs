/*
 * Holds a 65 by 65 grid of correction points and moves it between memory and files.
 * GetTableInstance picks a vendor subclass from a file extension. ToBytes packs the points into
 * one buffer that ToBinFile writes out, and ToXmlFile writes each axis as a comma-separated list.
 * Equals and GetHashCode work on the point values. RaylaseCorrTable fills the grid in place from
 * 6-byte binary records.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


//-----------------------------------------------------------------------------

namespace CalriNo.MarkerLib.NET {
    public class BaseCorrTable {

        /// <summary>
        /// Fixed at 65 by the only constructor and readonly, so every subclass reads the same grid
        /// width; points are stored row-major at row*arraySize+col.
        /// </summary>
        protected readonly int arraySize;						// size of correction table x and y dimension
        protected readonly int totalPoints;						// total correction points	
        private Point3D[] correctionPointTable;
        private byte[] tableBytes;

        /// <summary>
        /// Builds 65*65 = 4225 entries, each a distinct Point3D at the origin, so readers such as
        /// RaylaseCorrTable can change the existing entries in place instead of allocating them.
        /// </summary>
        public BaseCorrTable() {
            this.arraySize = 65;
            this.totalPoints = (arraySize*arraySize);
            this.correctionPointTable = new Point3D[this.totalPoints];
            for (int ii=0;ii<this.totalPoints;ii++)
            {
                this.correctionPointTable[ii] = new Point3D(0,0,0);
            }
        }

        /// <summary>
        /// Equals, GetHashCode and ToXmlFile index up to 4225 entries, so an array assigned here is
        /// expected to hold at least that many.
        /// </summary>
        public Point3D[] CorrectionPointTable {
			get {return this.correctionPointTable;}
			set {this.correctionPointTable = value;}
		}

        /// <summary>
        /// Buffer filled by ToBytes and written, then cleared, by ToBinFile.
        /// </summary>
        internal byte[] TableBytes
        {
            get { return tableBytes; }
            set { tableBytes = value; }
        }

        /// <summary>
        /// Keys include the leading dot and are compared after lowercasing, so ".GCD" and ".gcd"
        /// both give a RaylaseCorrTable; an unknown extension returns null, and a null extension
        /// throws at ToLower.
        /// </summary>
        public static BaseCorrTable GetTableInstance(string extension)
        {
            string ext=extension.ToLower();
            switch (ext)
            {
                case ".bin": return new BelvevoCorrTable();
                case ".xml": return new CTICorrTable();
                case ".gcd": return new RaylaseCorrTable();
                case ".csv": return new NutfieldCorrTable();
                case ".asc": return new GSICorrTable();
                case ".ctb": return new ScanlabCorrTable();
            }
            return null;
        }

        /// <summary>
        /// The base returns an empty string; overrides return the extension without a dot, unlike
        /// the keys in GetTableInstance.
        /// </summary>
        public virtual string FileExtension
        {
            get { return string.Empty; }
        }

        public virtual LECResponse FromVendorTableFile(string pstrFileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        public virtual LECResponse ToVendorTableFile(string pstrFileName)
        {
            return LECResponse.lecrNotImplemented;
        }

        /// <summary>
        /// Layout is every X, then every Y, then every Z, each cast to int and stored in 4 bytes in
        /// the platform's byte order by BitConverter. For 4225 points that is 16900 bytes per axis
        /// and 50700 in total. The cast truncates toward zero, so 12.7 becomes 12 and -3.9 becomes
        /// -3.
        /// </summary>
        public LECResponse ToBytes()
        {
            int len= CorrectionPointTable.Length;
            int bytesPerShort = sizeof(Int32);
            int bytesPerAxis = len * bytesPerShort;
            int fileSize = bytesPerAxis * 3;	
            this.tableBytes = new Byte[fileSize];
            int pnt=0; int offset = 0;
            for (int axisIndex=0;axisIndex<3;axisIndex++)
            {
                for (int pntIndex=0;pntIndex<(len);pntIndex++)
                {
                    switch (axisIndex)
                    {
                        case 0: pnt = (int)CorrectionPointTable[pntIndex].X; break;
                        case 1: pnt = (int)CorrectionPointTable[pntIndex].Y; break;
                        case 2: pnt = (int)CorrectionPointTable[pntIndex].Z; break;
                    }
                    Buffer.BlockCopy(BitConverter.GetBytes(pnt),0,this.tableBytes,offset,bytesPerShort);
                    offset += bytesPerShort;
                }
            }
            return LECResponse.lecrOK;
        }

		/// <summary>
		/// A buffer left by an earlier ToBytes call is written as it stands, even if points changed
		/// since. Clearing it afterwards makes the next call rebuild from the current points.
		/// </summary>
		public LECResponse ToBinFile(string pstrFileName) {
		    if (this.tableBytes==null)
			{
				ToBytes();
			}
			File.WriteAllBytes(pstrFileName,this.tableBytes);
            this.tableBytes = null;
			return LECResponse.lecrOK;
		}

        /// <summary>
        /// The row and column loops only count to 65*65; pnt is the real row-major index into the
        /// table. Any exception, whether from opening or from writing, returns
        /// lecrERROR_OPENING_FILE.
        /// </summary>
        public LECResponse ToXmlFile(string pstrFileName)
        {
            int ii, jj, pnt;
            int count = 65;
            try {
                StreamWriter w = new StreamWriter(pstrFileName);
                w.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                w.WriteLine("<Data type=\"CorrTableData\" rev=\"1.0\">");
                w.Write("\t<x-axis>");
                pnt = 0;
                for (ii = 0; ii < count; ++ii)
                {
                    for (jj = 0; jj < count; ++jj)
                    {
                        // ToString uses the invariant culture, so the decimal separator is
                        // always a point and the fractional values never run into the list
                        // separators.
                        w.Write(CorrectionPointTable[pnt].X.ToString(CultureInfo.InvariantCulture));
                        if ((ii < (count - 1)) || (jj < (count - 1)))
                        {
                            // prevent a trailing comma
                            w.Write(",");
                        }
                        pnt++;
                    }
                }
                w.WriteLine("</x-axis>");
                w.Write("\t<y-axis>");
                pnt = 0;
                for (ii = 0; ii < count; ++ii)
                {
                    for (jj = 0; jj < count; ++jj)
                    {
                        w.Write(CorrectionPointTable[pnt].Y.ToString(CultureInfo.InvariantCulture));
                        if ((ii < (count - 1)) || (jj < (count - 1)))
                        {
                            // prevent a trailing comma
                            w.Write(",");
                        }
                        pnt++;
                    }										
                }
                w.WriteLine("</y-axis>");
                w.Write("\t<z-axis>");
                pnt = 0;
                for (ii = 0; ii < count; ++ii)
                {
                    for (jj = 0; jj < count; ++jj)
                    {
                        w.Write(CorrectionPointTable[pnt].Z.ToString(CultureInfo.InvariantCulture));
                        if ((ii < (count - 1)) || (jj < (count - 1)))
                        {
                            // prevent a trailing comma
                            w.Write(",");
                        }
                        pnt++;
                    }
                }
                w.WriteLine("</z-axis>");
                w.WriteLine("</Data>");
                w.Close();
                return LECResponse.lecrOK;
            }
            catch
            {
                return LECResponse.lecrERROR_OPENING_FILE;
            }
        }

		/// <summary>
		/// Any BaseCorrTable, including a different vendor subclass, is equal when all 4225 points
		/// match exactly in X, Y and Z.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj==null || !(obj is BaseCorrTable))
            {
                return false;
            }
            BaseCorrTable item = (obj as BaseCorrTable);
            for (int ii = 0; ii < totalPoints; ii++)
            {
                Point3D pt = CorrectionPointTable[ii];
                Point3D itemPt = item.CorrectionPointTable[ii];
                if (pt.X != itemPt.X || pt.Y != itemPt.Y || pt.Z != itemPt.Z)
                {
                    return false;
                }
            }
            return true;
		}

		/// <summary>
		/// Folds X, Y and Z of each point in order, multiplying by 37 from a seed of 17; int
		/// arithmetic wraps on overflow in the default unchecked context. Equal tables give equal
		/// hashes because both methods use the exact coordinate values.
		/// </summary>
		public override int GetHashCode() {
            int hash = 17;
            for (int ii = 0; ii < totalPoints; ii++)
            {
                Point3D pt = CorrectionPointTable[ii];
                hash = (37 * hash) + pt.X.GetHashCode();
                hash = (37 * hash) + pt.Y.GetHashCode();
                hash = (37 * hash) + pt.Z.GetHashCode();
            }
			return hash;
		}
    }

    /// <summary>
    /// The RaylaseCorrTable class provides a set of methods for working with 
    /// Raylase style corrction tables, note that arraySize is 65 in this case
    /// </summary>
    public sealed class RaylaseCorrTable : BaseCorrTable
    {

        public RaylaseCorrTable()
            : base() { }

        /// <summary>
        /// Returned without a dot; FromVendorTableFile adds the dot when it appends it to a bare
        /// file name.
        /// </summary>
        public override string FileExtension
        {
            get { return "gcd"; }
        }

        /// <summary>
        /// Each point is one 6-byte record in row-major order: unsigned 16-bit Z, then signed
        /// 16-bit X and Y, read little-endian by BinaryReader. That makes 4225 * 6 = 25350 bytes. A
        /// shorter file ends in an exception and lecrERROR_OPENING_FILE, with the points already
        /// read left changed.
        /// </summary>
        public override LECResponse FromVendorTableFile(string pstrFilename)
        {
            try
            {
                string ext = Path.GetExtension(pstrFilename);
                // Path.GetExtension returns an empty string when the name has no extension, so
                // "table" is opened as "table.gcd".
                if (ext.Length == 0)
                {
                    pstrFilename = (pstrFilename + ("." + FileExtension));
                }
                BinaryReader rd = new BinaryReader(File.Open(pstrFilename, FileMode.Open, FileAccess.Read));
                Int16 x = 0;
                UInt16 wTemp = 0;
                bool fNotZeroZ = false;
                for (UInt16 row = 0;row < arraySize; ++row) 
                {
                    for (UInt16 col = 0; col < arraySize; ++col) 
                    {			
						// Writes through this reference land in the table itself, because Point3D
						// is a reference type, as the Z reset in the foreach below also requires.
						Point3D corrPoint = this.CorrectionPointTable[row*arraySize+col];		
						wTemp=rd.ReadUInt16();
						if (wTemp != 0)
						{
							fNotZeroZ = true;
						}
						// Subtracting 32768 centres the raw word: 32768 reads as 0, 0 as -32768
						// and 65535 as 32767.
						corrPoint.Z = (Convert.ToDouble(wTemp-32768));
						x=rd.ReadInt16();
						corrPoint.X=Convert.ToDouble(x);
						x=rd.ReadInt16();
						corrPoint.Y=Convert.ToDouble(x);
                    }
                }
                // When every raw Z word was 0, all of them decoded to -32768, so Z is set to 0 for
                // every point instead.
                if (!fNotZeroZ)
                {
                    foreach(Point3D pnt in CorrectionPointTable)
                    {
                        pnt.Z=0;
                    }
                }
                rd.Close();
                return LECResponse.lecrOK;
            }
            catch (System.Exception)
            {
                return LECResponse.lecrERROR_OPENING_FILE;
            }
        }

        public void ToFile(string pstrFilename)
        {
        }

    }

//-----------------------------------------------------------------------------

} // end of namespace CalriNo.MarkerLib.NET

//-----------------------------------------------------------------------------

///////////////////////////////////////////////////////////////////////////////
// END OF FILE
///////////////////////////////////////////////////////////////////////////////
