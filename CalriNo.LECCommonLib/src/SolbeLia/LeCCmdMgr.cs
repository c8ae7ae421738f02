/*
 * Holds three groups of code: a 65 by 65 grid of 3D correction offsets, a restart message, and
 * byte-array helpers. The grid is filled from XML in which each axis is one comma-separated list
 * of values. It can be written back to XML in the same layout, or packed into a caller's byte
 * buffer over repeated calls that resume where the previous call stopped. Every FromXML overload
 * of the table funnels into the XmlTextReader overload, which writes into the same point array
 * that ToXML and ProcessCorrectData read. The restart message checks an XML envelope and emits its
 * id as four bytes, and ArrayEx offers bounded comparison, terminator search, allocation with
 * fallback and resizing of byte arrays.
 */
using CalriNo.LECCommonLib;
namespace CalriNo.SolbeLia
{
    using System;
    using System.Text;
    using System.Xml;
    using System.IO;
    using System.Security;
    using System.Security.Cryptography;

    /// <summary>
    /// This Opcode will take an XML file for a correction table.
    /// </summary>
    public class CorrTableReader : BaseConfig, IBaseXmlReader
    {
        #region Opcode
        public const UInt32 Opcode = 0x0D;	// Correction Table
        #endregion

        /// <summary>
        /// Side length of the square grid, fixed in the constructor.
        /// </summary>
        public readonly int Points;
        /// <summary>
        /// Number of grid points, Points squared; with 65 this is 4225, and it bounds the loops in
        /// ProcessCorrectData, Equals and GetHashCode.
        /// </summary>
        public readonly int TotalPoints;
        
        #region Member variables
        private string m_strDefaultFileName = "CorrectionTable.xml";
        private string m_strType = "CorrTableData";
        private string m_strVersion = "1.0";
        /// <summary>
        /// One Point3D per grid point; the same objects are read and replaced through
        /// CorrectOffsets and the indexer.
        /// </summary>
        private Point3D[] m_lstCorrectOffsets;

        private static readonly string m_strDisplayName = "Correction Table";
        #endregion

        /// <summary>
        /// Public constructor.
        /// </summary>
        public CorrTableReader()
        {
			Points = 65;
            TotalPoints = Points * Points;
            // Every slot gets its own zeroed Point3D so that FromXML can assign X, Y or Z on an
            // existing object; points a parsed list does not reach stay at zero.
            m_lstCorrectOffsets = new Point3D[TotalPoints];
            for(int n=0;n<TotalPoints;n++)
            {
                m_lstCorrectOffsets[n] = new Point3D(0, 0, 0);
            }
        }
        #region Properties
        public override string DefaultFileName
        {
            get
            {
                return m_strDefaultFileName;
            }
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
            get
            {
                return m_strVersion;
            }
        }

        public static string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
        }

        /// <summary>
        /// The setter swaps the array reference; the indexer's bounds then follow the new array's
        /// Length, while TotalPoints keeps its constructor value.
        /// </summary>
        protected Point3D[] CorrectOffsets
        {
            get
            {
                return m_lstCorrectOffsets;
            }
            set
            {
                m_lstCorrectOffsets = value;
            }
        }


        /// <summary>
        /// Out-of-range reads return null instead of throwing, and out-of-range writes are dropped;
        /// because the setter uses an as cast, assigning anything that is not a Point3D stores
        /// null.
        /// </summary>
        public object this[int index]
        {
            get
            {
                if( index >= m_lstCorrectOffsets.Length || index < 0 )
                    return null;
                else
                    return m_lstCorrectOffsets[index];
            }
            set
            {
                if( index >= 0 && index < m_lstCorrectOffsets.Length )
                    m_lstCorrectOffsets[index] = value as Point3D;
            }
        }
        #endregion // Properties

        #region IBaseXmlReader Members

        public void FromXML(StreamReader poData)
        {
            XmlTextReader oRead = new XmlTextReader(poData as TextReader);

            FromXML(oRead);

            oRead.Close();
        }

        /// <summary>
        /// An empty string returns at once and leaves the table untouched; a null string throws
        /// when Length is read.
        /// </summary>
        public void FromXML(string pstrData)
        {
            if( pstrData.Length == 0 )
                return;

            StringReader poData = new StringReader(pstrData);

            XmlTextReader oRead = new XmlTextReader(poData as TextReader);

            FromXML(oRead);

            oRead.Close();
            poData.Close();
        }

        /// <summary>
        /// Steps through every node until Read returns false; the first pass sees the reader's
        /// current node, which may be the initial None node before anything is read.
        /// </summary>
        public void FromXML(XmlTextReader pxmlRead)
        {
            // Axis chosen by the most recent x-axis, y-axis or z-axis element (1, 2 or 3); 0 means
            // text nodes are ignored.
            int iAxis = 0;
            while( true )
            {
                if( pxmlRead.NodeType == XmlNodeType.Element )
                {
                    switch( pxmlRead.Name )
                    {
                        case "Data":
                            string type;    // See if data type matches opcode

                            // The type attribute must equal Type, otherwise a FormatException
                            // stops parsing; a Data element without the attribute gives null and
                            // throws on CompareTo.
                            type = pxmlRead.GetAttribute("type");
                            if( type.CompareTo(Type) != 0 )
                            {
                                throw( new FormatException("Parsing " + type + " when expecting " + Type) );
                            }
                            // Reading and continuing makes the node that follows the element,
                            // normally its text, the one examined next, without a second Read at
                            // the loop's end.
                            pxmlRead.Read();
                            continue;
                        case "x-axis":
                            iAxis = 1;
                            pxmlRead.Read();
                            continue;
                        case "y-axis":
                            iAxis = 2;
                            pxmlRead.Read();
                            continue;
                        case "z-axis":
                            iAxis = 3;
                            pxmlRead.Read();
                            continue;
                    }
                }

                if( pxmlRead.NodeType == XmlNodeType.Text && iAxis > 0 )
                {
                    // List position n writes point n, so "1.5, -2" under x-axis sets X of point 0
                    // to 1.5 and X of point 1 to -2. More values than the array holds throw
                    // IndexOutOfRangeException, and parsing follows the current culture.
                    string[] axes = pxmlRead.Value.Split(new char[]{','});
                    int index = 0;
                    foreach( string valueStr in axes )
                    {
                        double dAxisValue = Convert.ToDouble(valueStr.Trim());
                        switch( iAxis )
                        {
                            case 1:
                                m_lstCorrectOffsets[index].X = dAxisValue;
                                break;
                            case 2:
                                m_lstCorrectOffsets[index].Y = dAxisValue;
                                break;
                            case 3:
                                m_lstCorrectOffsets[index].Z = dAxisValue;
                                break;
                        }
                        ++index;
                    }
                    // Cleared so later text nodes do not overwrite the same axis until another
                    // axis element appears.
                    iAxis = 0;
                }

                // Iterate to the next node or end
                if( pxmlRead.Read() == false ) break;
            }
        }

        /// <summary>
        /// Packs the table given in poCorrect as numbered items: id 0 is a header slot and ids 1 to
        /// 3×TotalPoints are point records, 12676 items in all for a 65-point grid. Items with an
        /// id below piIndexOpcode are skipped as already sent. On return, piIndexOpcode is the next
        /// id to send, which equals piTotalOpcodes once everything has been sent.
        /// </summary>
        public void ProcessCorrectData(CorrTableReader poCorrect, int piTableId, ref byte[] pbyteBuf, out int piBufSize, 
            ref int piIndexOpcode, out int piTotalOpcodes)
        {
            piTotalOpcodes = 1 + poCorrect.TotalPoints * 3;
            int iOpcodeId = 0;
            piBufSize = 0;
            try
            {
                byte [] bytes = null;
                //===================================================
                // header

                if (iOpcodeId >= piIndexOpcode)
                {
                    // The header slot only checks that four bytes are free; nothing is written for
                    // it and piBufSize does not advance.
                    if (piBufSize + 4 > pbyteBuf.Length)
                    {
                        // When the next item does not fit, the resume index stored is the id
                        // that did not fit, and piBufSize holds only the bytes already
                        // written.
                        piIndexOpcode = iOpcodeId;
                        return;
                    }
                }

                iOpcodeId++;

                // Writes all X values, then all Y values, then all Z values; l selects the axis.
                for (int l=0;l<3;l++)
                {
                    for (int i=0;i<poCorrect.TotalPoints;i++)
                    {
                        if (iOpcodeId >= piIndexOpcode)
                        {
                            // Each record takes eight bytes. With a 100-byte buffer and a resume
                            // index of 0, records 1 to 12 fill 96 bytes and record 13 does not
                            // fit, so the call returns with piIndexOpcode 13 and piBufSize 96; the
                            // next call starts at record 13.
                            if (piBufSize + 8 > pbyteBuf.Length)
                            {
                                piIndexOpcode = iOpcodeId;
                                return;
                            }

                            // Record layout, in the machine's byte order from BitConverter: a
                            // UInt16 marker, then a UInt16 slot number, then an Int32 value.
                            bytes = BitConverter.GetBytes((UInt16)0x5111);
                            Array.Copy(bytes, 0, pbyteBuf, piBufSize, bytes.Length);
                            piBufSize += bytes.Length;

                            // Slot number counts across axes: Y of point 10 becomes 10 + 4225 =
                            // 4235, and the largest slot, 12674, fits in a UInt16.
                            bytes = BitConverter.GetBytes((UInt16)((i + poCorrect.TotalPoints * l)));
                            Array.Copy(bytes, 0, pbyteBuf, piBufSize, bytes.Length);
                            piBufSize += bytes.Length;

                            int value = 0;
                            switch (l)
                            {
                                case 0:
                                    // The double is clamped to the Int32 range and then rounded to
                                    // nearest, with ties going to the even value, so 2.5 becomes 2
                                    // and 3.5 becomes 4. A NaN passes the clamp, and
                                    // Convert.ToInt32 throws OverflowException for it.
                                    value = Convert.ToInt32(Math.Max(Math.Min(((Point3D)poCorrect[i]).X, Int32.MaxValue), Int32.MinValue));
                                    break;
                                case 1:
                                    value = Convert.ToInt32(Math.Max(Math.Min(((Point3D)poCorrect[i]).Y, Int32.MaxValue), Int32.MinValue));
                                    break;
                                case 2:
                                    value = Convert.ToInt32(Math.Max(Math.Min(((Point3D)poCorrect[i]).Z, Int32.MaxValue), Int32.MinValue));
                                    break;
                            }

                            bytes = BitConverter.GetBytes(value);
                            Array.Copy(bytes, 0, pbyteBuf, piBufSize, bytes.Length);
                            piBufSize += bytes.Length;
                        }
                
                        // The id advances for skipped items as well, which keeps ids the same
                        // across resumed calls.
                        iOpcodeId++;
                    }
                    
                }
                piIndexOpcode = iOpcodeId;
            }
            catch( Exception ex )   // Catch the exception and log it
            {
                // A failure is only logged; piBufSize keeps the bytes already written and
                // piIndexOpcode keeps its value from the start of the call.
                Logging oLog = Logging.Instance;
                oLog.Log(LoggingFlag.lf_Always, string.Format( "CorrTableReader.ProcessCorrectData - Exception = " + 
                    ex.Message + " " + ex.InnerException ) );
            }
        }

        #endregion // IBaseXmlReader Members
    }

    /// <summary>
    /// This Opcode will write an XML file for a correction table.
    /// </summary>
    public class CorrTableData : CorrTableReader, IBaseXmlWriter
    {

        #region Constructors
        public CorrTableData() : base()
        {
        }

        #endregion // Constructors

        #region IBaseXmlWriter Members
        public string ToXML()
        {
            return XmlHelper.ToXML(this, 0, false);
        }

        public string ToXML(uint puiTabIndent)
        {
            return XmlHelper.ToXML(this, puiTabIndent, false);
        }
        public string ToXMLHeader()
        {
            return XmlHelper.ToXMLHeader(this);
        }
        public string ToXMLFooter()
        {
            return XmlHelper.ToXMLFooter(this);
        }

        /// <summary>
        /// Writes x-axis, y-axis and z-axis elements, each a comma-separated list of one coordinate
        /// for every point in array order, which is the layout FromXML parses back. The whitespace
        /// calls indent the elements one tab deeper than puiTabIndent.
        /// </summary>
        public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
        {			
			string tabIndent = XmlHelper.Indent(puiTabIndent);

			poWrite.WriteWhitespace("\r\n" + tabIndent + "\t");
			StringBuilder csvList = new StringBuilder();
			foreach(Point3D p in CorrectOffsets)
			{
                // An empty builder marks the first value, so no leading comma is written.
                if( csvList.Length == 0 )
					csvList.Append(p.X.ToString());
				else
					csvList.Append("," + p.X.ToString());
			}
			poWrite.WriteElementString("x-axis", csvList.ToString());
			poWrite.WriteWhitespace("\r\n" + tabIndent + "\t");
			
			csvList = new StringBuilder();
			foreach(Point3D p in CorrectOffsets)
			{
                if( csvList.Length == 0 )
					csvList.Append(p.Y.ToString());
				else
					csvList.Append("," + p.Y.ToString());
			}
			poWrite.WriteElementString("y-axis", csvList.ToString());
			poWrite.WriteWhitespace("\r\n" + tabIndent + "\t");

            csvList = new StringBuilder();
            foreach(Point3D p in CorrectOffsets)
            {
                if( csvList.Length == 0 )
                    csvList.Append(p.Z.ToString());
                else
                    csvList.Append("," + p.Z.ToString());
            }
			poWrite.WriteElementString("z-axis", csvList.ToString());
			poWrite.WriteWhitespace("\r\n" + tabIndent);
        }

        public void ToXMLHeader(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLHeader(poWrite, Type, Version);
        }

        public void ToXMLFooter(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLFooter(poWrite);
        }
        #endregion // IBaseXmlWriter Members

        /// <summary>
        /// Compares all the correction offsets of the Correction Table
        /// and returns if they are equal or not
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a
            // CorrTableData and the reverse.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // 1) object is of the same class
            CorrTableData ct = obj as CorrTableData; 

            if (ct == null)
                return false;
            
            // Coordinates are compared exactly with !=; the loop runs to this table's TotalPoints
            // and reads the other table through its indexer.
            for (int i=0;i<TotalPoints;i++)
            {
                Point3D thisPoint = this[i] as Point3D;
                Point3D otherPoint = ct[i] as Point3D;

                if (thisPoint.X != otherPoint.X ||
                    thisPoint.Y != otherPoint.Y ||
                    thisPoint.Z != otherPoint.Z)
                {
                    return false;
                }
            }
            return true;
        }


        public override int GetHashCode()
        {
            // Hashes X, Y and Z of every point in order with the 17/37 multiply-add scheme, so
            // tables that Equals treats as equal get the same hash. Overflow wraps unless the
            // build checks arithmetic.
            int hashValue = 17;
            for (int i=0;i<TotalPoints;i++)
            {
                Point3D thisPoint = this[i] as Point3D;

                hashValue = 37 * hashValue + thisPoint.X.GetHashCode();
                hashValue = 37 * hashValue + thisPoint.Y.GetHashCode();
                hashValue = 37 * hashValue + thisPoint.Z.GetHashCode();
            }
            return hashValue;
        }
        
        public virtual string FileExtension
        {
            get
            {
                // No extension is given here; the property is virtual so a subclass can supply
                // one.
                return null;
            }
        }
    
        #region IBaseXmlReader Members

        /// <summary>
        /// Empty, so calling it leaves the table as it was.
        /// </summary>
        public virtual void FromFile(string pstrFileName)
        {
        }

        #endregion
    }

    /// <summary>
    /// This Opcode will take an XML file for at restart.
    /// </summary>
    public class AtRestartReader
    {
        #region Opcode
        public static readonly int ID = 0x462;
        #endregion
        #region Constructors
        public AtRestartReader()
        {
        }
        /// <summary>
        /// The byte data is ignored; this does the same as the parameterless constructor.
        /// </summary>
        public AtRestartReader(byte[] pbyteData)
        {
        }
        #endregion // Constructors
    }

    /// <summary>
    /// This Opcode will write an XML file for at restart.
    /// </summary>
    public class AtRestart : AtRestartReader
    {
        #region Contructors
        public AtRestart() : base()
        {
        }
        #endregion // Constructors

        /// <summary>
        /// Produces exactly the four bytes of ID in the machine's byte order; sizeof(UInt32)
        /// matches the size of the int that BitConverter returns.
        /// </summary>
        public byte[] ToBytes()
        {
            int iTotalBytes = 4;
            byte [] pbytes = new byte[iTotalBytes];
            int iCurrentIndex = 0;
            Array.Copy(BitConverter.GetBytes(ID), 0, pbytes, iCurrentIndex, sizeof (UInt32));
            iCurrentIndex += sizeof (UInt32);
            return pbytes;

        }

        /// <summary>
        /// Returns false if a Data element's type is not "ServiceData" or a Msg element's id is not
        /// "Restart". It stops at the first Msg whose id is "Restart" and returns true, and it also
        /// returns true when the input ends without any Msg element. A missing type or id attribute
        /// gives null and throws on CompareTo.
        /// </summary>
        public bool FromXML(string pstrData)
        {
            
            StringReader poData = new StringReader(pstrData);

            XmlTextReader oRead = new XmlTextReader(poData as TextReader);

            bool foundOpcode = false;

            bool isParsed = false;
            isParsed = oRead.Read();
            while (isParsed)
            {
                if (oRead.NodeType == XmlNodeType.Element)
                {
                    if (oRead.Name.CompareTo("Data") == 0 )
                    {
                        if (oRead.GetAttribute("type").CompareTo("ServiceData") != 0)
                        {
                            oRead.Close();
                            poData.Close();
                            return false;
                        }
                        else
                        {
                            isParsed = oRead.Read();
                            continue;        
                        }                    
                    }
                    else if (oRead.Name.CompareTo("Msg") == 0)
                    {
                        string id = oRead.GetAttribute("id");
                        if (id.CompareTo("Restart") == 0)
                            foundOpcode = true;
                        else
                        {
                            oRead.Close();
                            poData.Close();
                            return false;

                        }
                    }
                    if (foundOpcode)
                        break;
                }

                isParsed = oRead.Read();
            }
            oRead.Close();
            poData.Close();
            return true;
        }
        
    }

     public class ArrayEx
    {
        /// <summary>
        /// Arrays of different lengths are unequal without reading any bytes. Two empty arrays also
        /// compare unequal, because start 0 is not inside an empty array.
        /// </summary>
        public static bool CompareTo( byte [] pbCmp1, byte [] pbCmp2 )
        {
            if (pbCmp1.Length != pbCmp2.Length)
                return false;

            return CompareTo(pbCmp1, 0, pbCmp2, 0, pbCmp1.Length);
        }

        public static bool CompareTo( byte [] pbCmp1, byte [] pbCmp2, int piMaxLength )
        {
            return CompareTo(pbCmp1, 0, pbCmp2, 0, piMaxLength);
        }

        /// <summary>
        /// A piMaxLength of zero or less means the longer array's length, and negative starts
        /// become 0. For example, {1,2,3} against {1,2,3,4} with 0 gives a length of 4: the first
        /// tail of 3 is short and the second is not, so the result is false; with piMaxLength 2
        /// only the first two bytes are compared, giving true.
        /// </summary>
        public static bool CompareTo( byte [] pbCmp1, int piCmp1Start, byte [] pbCmp2, int piCmp2Start, int piMaxLength )
        {
            if (piMaxLength <= 0)
            {
                piMaxLength = pbCmp2.Length > pbCmp1.Length ? pbCmp2.Length : pbCmp1.Length;
            }

            if (piCmp1Start < 0) piCmp1Start = 0;
            if (piCmp2Start < 0) piCmp2Start = 0;

            if (piCmp1Start >= pbCmp1.Length) return false;
            if (piCmp2Start >= pbCmp2.Length) return false;

            int iCmp1Length = pbCmp1.Length - piCmp1Start;
            int iCmp2Length = pbCmp2.Length - piCmp2Start;

            int iMinLen = piMaxLength;

            // Handle if either array has smaller than piMaxLength length
            if (iCmp1Length < piMaxLength)
            {
                // When both tails are shorter than the requested length, they must match in length
                // and are compared whole.
                if (iCmp2Length < piMaxLength)
                {
                    // they should be equal
                    if (iCmp1Length != iCmp2Length) 
                        return false;

                    iMinLen = iCmp1Length;
                }
                else
                    return false;
            }
            else if (iCmp2Length < piMaxLength)
                return false;

            for (int i=0; i<iMinLen; i++)
            {
                if (pbCmp1[piCmp1Start + i] != pbCmp2[piCmp2Start + i]) return false;
            }

            return true;
        }

        public static int ValueLength( byte [] pbCmp, int piCmpStart, int piLength )
        {
            return ValueLength( pbCmp, piCmpStart, piLength, System.Text.Encoding.Unicode );
        }

        /// <summary>
        /// Finds where a zero-terminated string ends by stepping one character width at a time
        /// until a unit is all zero bytes, and returns that byte offset. If no terminator is found
        /// within piLength, it returns piLength. For Unicode bytes 41 00 42 00 00 00 with length 6,
        /// the zero unit is at offset 4, so the result is 4.
        /// </summary>
        public static int ValueLength( byte [] pbCmp, int piCmpStart, int piLength, Encoding poType )
        {
            int i;
            int iMaxCharLen = 2;
            // Width comes from the encoding's maximum bytes per character, except that ASCII is
            // forced to 1 and Unicode to 2.
            iMaxCharLen = poType.GetMaxByteCount(1);
            if (poType == System.Text.Encoding.ASCII)
                iMaxCharLen = 1;
            if (poType == Encoding.Unicode)
                iMaxCharLen = 2;

            for( i = piCmpStart; i < piCmpStart + piLength; i += iMaxCharLen )
            {
                bool bFoundEnd = true;
                for (int x=i; x<i+iMaxCharLen; x++ )
                {
                    if (pbCmp[x] != 0)
                    {
                        bFoundEnd = false;
                        break;
                    }
                }

                if (bFoundEnd)
                    break;
            }

            if (i>=piCmpStart + piLength) return piLength;
            return (i-piCmpStart);

        }

        /// <summary>
        /// A size of 0 returns null. After each OutOfMemoryException the size is halved and the
        /// allocation retried, so a failed 1000-byte request is tried again at 500; the returned
        /// array can be shorter than asked for, and callers must check its Length.
        /// </summary>
        public static byte[] Create( int piMaximumSize )
        {
            if (piMaximumSize == 0)
                return null;

            byte [] pbyte = null;

            bool bRetry = true;
            do
            {
                try
                {
                    bRetry = true;
                    pbyte = new byte[piMaximumSize];
                }
                catch(OutOfMemoryException)
                {
                    bRetry = false;
                    piMaximumSize = piMaximumSize / 2;
                }
            } while (!bRetry);

            return pbyte;
        }

        /// <summary>
        /// Returns a new array and leaves pbyteSrc unchanged. The new size is raised to at least
        /// piPreserveSize, the first piPreserveSize bytes are copied across and the rest are zero.
        /// For a 10-byte source with new size 4 and preserve 6, the result is 6 bytes holding the
        /// source's first 6.
        /// </summary>
        public static byte[] Resize( byte[] pbyteSrc, int piNewSize, int piPreserveSize )
        {
            if ( piPreserveSize > piNewSize)
                piNewSize = piPreserveSize;

            byte [] pbyteTemp = null;
            // Copy what is needed before resize
            if (piPreserveSize > 0)
            {
                // Keeping a preserve size larger than the source makes Array.Copy throw.
                pbyteTemp = new byte[piPreserveSize];
                System.Array.Copy(pbyteSrc, 0, pbyteTemp, 0, piPreserveSize);
            }

            byte[] pbyteDest = new byte[piNewSize];

            // Copy back the saved data
            if (pbyteTemp != null)
            {
                System.Array.Copy(pbyteTemp, 0, pbyteDest, 0, piPreserveSize);
            }

            return pbyteDest;
        }

    }


}
