using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Globalization;
using CalriNo.LECDefinitions;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
	/// <summary>Defaults, Get() and Set() for server lens configuration data.
	/// </summary>
	public class LensConfigReader : BaseConfig, IBaseXmlReader
	{
		private static readonly string m_strDisplayName = "Lens Configuration";

		private bool	m_bCalibrateFlag;		//  Calibrate flag.
		private LensSystemType	m_sZMode;		//  2 or 3 dimensional mode.
		/// <summary>
		/// Offsets are held as Int16, so values read from XML must fit -32768..32767.
		/// </summary>
		private short	m_sTable1XOffset;		//  table 1: X axis offset in digital bits.
		private short	m_sTable1YOffset;		//  table 1: Y axis offset in digital bits.
		private short	m_sTable2XOffset;		//  table 2: X axis offset in digital bits.
		private short	m_sTable2YOffset;		//  table 2: Y axis offset in digital bits.
		private short	m_sTable3XOffset;		//  table 3: X axis offset in digital bits.
		private short	m_sTable3YOffset;		//  table 3: Y axis offset in digital bits.
		private short	m_sTable4XOffset;		//  table 4: X axis offset in digital bits.
		private short	m_sTable4YOffset;		//  table 4: Y axis offset in digital bits.

		/// <summary>
		/// Rotations are floats and are compared exactly in Equals and EqualsTable1..4, so any
		/// difference in the stored value makes the tables unequal.
		/// </summary>
		private float	m_fTable1Rotation;		//  Table 1 rotation
		private float	m_fTable2Rotation;		//  Table 2 rotation
		private float	m_fTable3Rotation;		//  Table 3 rotation
		private float	m_fTable4Rotation;		//  Table 4 rotation

		/// <summary>
		/// useUserOverride false keeps customised regional settings on the machine from changing
		/// the separators used when parsing.
		/// </summary>
		private System.Globalization.CultureInfo usCulture=new CultureInfo("en-US",false);

		// Default File Name
		private string m_strDefaultFileName = "LensConfig.xml";

		// Unique Identifier For Message
		public const uint Opcode = 2u; //  Opcode to validate received message.

		// Unique Identifier For XML
		private string m_strType = "LensConfigData";
		private string m_strVersion = "1.0";
		

		/// <summary>
		/// Two bytes per character, UTF-16 little-endian, as produced by UnicodeEncoding; the
		/// LensName getter relies on this layout when converting.
		/// </summary>
		protected byte[]	m_byteLensName=new UnicodeEncoding().GetBytes("Default");
		private double	m_iKFactor=500.0;	//  K factor in Dimensions per radian

		private double	m_iZKFactor=500.0;		//  K factor in Z for focus system (3D)
		private double	m_iFocusShiftAFactor=8.0;	//  Focus shift A
		private double	m_iFocusShiftBFactor=8.0;	//  Focus shift B
		private double	m_iFocusShiftCFactor=8.0;	//  Focus shift C
		private double	m_iZMax=1.0;		//  Max Focus scale factor
		private double	m_iZMin=1.0;		//  Min Focus scale factor
		private double	m_iXStretchFactor=8.0;	//  X Stretch
		private double	m_iYStretchFactor=8.0;	//  Y Stretch
		private double	m_iFocusShiftXScalePlus=1.0;	//  X compensation scale when Z-Error is poistive.
		private double	m_iFocusShiftYScalePlus=1.0;	//  Y compensation scale when Z-Error is poistive.
		private double	m_iFocusShiftXScaleMinus=1.0;	//  X compensation scale when Z-Error is negative.
		private double	m_iFocusShiftYScaleMinus=1.0;	//  Y compensation scale when Z-Error is negative.

		private double	m_YToTarget=500.0;		//  Nominal Distance to target Used in Calibration Dialog
		private double	m_iFocalLength=163.0;	//  Focal length of current lens.
		private int	m_iAperture=15;			//  Aperture value for current lens.


		//  Gain
		private float	m_fTable1XGain=0x1;
		/// <summary>
		/// Gains start at 1, while offsets and rotations start at 0 from field defaults; a new
		/// instance loaded from a file without table tags keeps these.
		/// </summary>
		private float	m_fTable1YGain=1;
		private float	m_fTable2XGain=1;
		private float	m_fTable2YGain=1;
		private float	m_fTable3XGain=1;
		private float	m_fTable3YGain=1;
		private float	m_fTable4XGain=1;
		private float	m_fTable4YGain=1;

		/// <summary>Constructor for LensConfigReader.
		/// </summary>
		public LensConfigReader()
		{
		}

	#region "IBaseXmlReader Interface"

		// Default File Name
		/// <summary> This property is the default filename of the xml. </summary>
		public override string DefaultFileName
		{
			// Name used when no file name is given; the value is fixed per instance.
			get { return m_strDefaultFileName; }
		}

		// XML Identifiers
		/// <summary> This property is used as the XML object identifier. </summary>
		public override string Type
		{
			// Must match the type attribute of the Data element, otherwise FromXML throws
			// FormatException.
			get { return m_strType; }
		}
		/// <summary> This property is the version of the configuration. </summary>
		public override string Version
		{
			get { return m_strVersion; }
		}
		/// <seealso cref="LensConfigReader.DisplayName"/>
		public static string DisplayName
		{
			get { return LensConfigReader.m_strDisplayName; }
		}

	#endregion

		//  Lens name

		/// <summary>Get and set the byte array of LensName,The byte array will be convert to readable string.</summary>
		/// <seealso cref="LensName_"/>
		public string	LensName
		{
			 get {
					// The name is held as UTF-16 bytes and returned as ASCII; characters outside
					// ASCII come back as '?'. For example "Default" is held as 14 bytes and
					// returned as 7 characters.
					byte[] bytesASCII = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, 
						System.Text.Encoding.ASCII, m_byteLensName);
					return System.Text.Encoding.ASCII.GetString(bytesASCII, 0, 
						ArrayEx.ValueLength(bytesASCII,0,bytesASCII.Length, System.Text.Encoding.ASCII)
						);
				 }
			set{
				// A null value throws ArgumentNullException from GetBytes, leaving the previous
				// name in place.
				m_byteLensName=new UnicodeEncoding().GetBytes(value);
				}
		}
		//  Lens name

		/// <summary>Get and Set the CalibrateFlag <see cref="CalibrateFlag_"/>.</summary>
		public bool CalibrateFlag
		{
			get{return this.m_bCalibrateFlag;}
			set{this.m_bCalibrateFlag=value;}
		}
		/// <summary>Get and Set k factor value:Dimensions per radian. <see cref="KFactor_"/> </summary>
		public double KFactor
		{
			get{return this.m_iKFactor;}
			set{this.m_iKFactor=value;}
		}
		/// <summary>Get and Set ZK factor value:K factor in Z for focus system (3D). <see cref="KFactor_"/></summary>
		public double ZKFactor
		{
			get{return this.m_iZKFactor;}
			set{this.m_iZKFactor=value;}
		}
		/// <summary>Get and Set Focus shift A <see cref="ZKFactor_"/></summary>
		public double FocusShiftAFactor
		{
			get{return this.m_iFocusShiftAFactor;}
			set{this.m_iFocusShiftAFactor=value;}
		}
		/// <summary>Get and Set Focus shift B <see cref="FocusShiftAFactor_"/></summary>
		public double FocusShiftBFactor
		{
			get{return this.m_iFocusShiftBFactor;}
			set{this.m_iFocusShiftBFactor=value;}
		}
		/// <summary>Get and Set Focus shift C <see cref="FocusShiftBFactor_"/></summary>
		public double FocusShiftCFactor
		{
			get{return this.m_iFocusShiftCFactor;}
			set{this.m_iFocusShiftCFactor=value;}
		}
		/// <summary>X Stretch <see cref="FocusShiftCFactor_"/></summary>
		public double XStretchFactor
		{
			get{return this.m_iXStretchFactor;}
			set{this.m_iXStretchFactor=value;}
		}
		/// <summary>Y Stretch <see cref="XStretchFactor_"/></summary>
		public double YStretchFactor
		{
			get{return this.m_iYStretchFactor;}
			set{this.m_iYStretchFactor=value;}
		}
		/// <summary>Get and Set X compensation scale when Z-Error is poistive <see cref="XStretchFactor_"/></summary>
		public double FocusShiftXScalePlus
		{
			get{return this.m_iFocusShiftXScalePlus;}
			set{this.m_iFocusShiftXScalePlus=value;}
		}
		/// <summary>Get and Set Y compensation scale when Z-Error is poistive <see cref="FocusShiftXScalePlus_"/></summary>
		public double FocusShiftYScalePlus
		{
			get{return this.m_iFocusShiftYScalePlus;}
			set{this.m_iFocusShiftYScalePlus=value;}
		}
		/// <summary>Get and Set X compensation scale when Z-Error is negative <see cref="FocusShiftYScalePlus_"/></summary>
		public double FocusShiftXScaleMinus
		{
			get{return this.m_iFocusShiftXScaleMinus;}
			set{this.m_iFocusShiftXScaleMinus=value;}
		}
		/// <summary>Get and Set Y compensation scale when Z-Error is negative <see cref="FocusShiftXScaleMinus_"/></summary>
		public double FocusShiftYScaleMinus
		{
			get{return this.m_iFocusShiftYScaleMinus;}
			set{this.m_iFocusShiftYScaleMinus=value;}
		}
		/// <summary>Get and Set the Max Focus scale factor <see cref="FocusShiftYScaleMinus_"/></summary>
		public double ZMax
		{
			get{return this.m_iZMax;}
			set{this.m_iZMax=value;}
		}
		/// <summary>Get and Set the Min Focus scale factor <see cref="ZMax_"/></summary>
		public double ZMin
		{
			get{return this.m_iZMin;}
			set{this.m_iZMin=value;}
		}
		/// <summary>Get and Set the Nominal Distance to target Used in Calibration  <see cref="ZMin_"/></summary>
		public double YToTarget
		{
			get{return this.m_YToTarget;}
			set{this.m_YToTarget=value;}
		}

		/// <summary>Get and Set the Focal length of current lens <see cref="YToTarget_"/></summary>
		public double FocalLength
		{
			get{return m_iFocalLength;}
			set{m_iFocalLength=value;}
		}

		/// <summary>Get the Scan radius of current lens <see cref="FocalLength_"/></summary>
		public double ScanRadius
		{
			// Fixed value: not read from XML, not settable, and not part of Equals or the hash.
			get{return 290.0;}
		}
		/// <summary>Get and Set the Aperture value of current lens <see cref="ScanRadius_"/></summary>
		public int Aperture
		{
			get{return m_iAperture;}
			set{m_iAperture=value;}
		}

		/// <summary>Get and Set 2 or 3 dimensional mode <see cref="Aperture_"/></summary>
		public CalriNo.LECDefinitions.LensSystemType ZMode
		{
			get{return this.m_sZMode;}
			set{this.m_sZMode=value;}
		}
		// ****************  Table 1  ******************
		/// <summary>Get and Set X axis offset in digital bits of Table1 <see cref="ZMode_"/></summary>
		public short Table1XOffset
		{
			get{return this.m_sTable1XOffset;}
			set{this.m_sTable1XOffset=value;}
		}
		/// <summary>Get and Set Y axis offset in digital bits of Table1<see cref="Table1XOffset_"/></summary>
		public short Table1YOffset
		{
			get{return this.m_sTable1YOffset;}
			set{this.m_sTable1YOffset=value;}
		}
		// ****************  Table 2 ******************
		/// <summary>Get and Set X axis offset in digital bits of Table2 <see cref="Table1YOffset_"/></summary>
		public short Table2XOffset
		{
			get{return this.m_sTable2XOffset;}
			set{this.m_sTable2XOffset=value;}
		}
		/// <summary>Get and Set Y axis offset in digital bits of Table2 <see cref="Table2XOffset_"/></summary>
		public short Table2YOffset
		{
			get{return this.m_sTable2YOffset;}
			set{this.m_sTable2YOffset=value;}
		}
		// ****************  Table 3 ******************
		/// <summary>Get and Set X axis offset in digital bits of Table3 <see cref="Table2YOffset_"/></summary>
		public short Table3XOffset
		{
			get{return this.m_sTable3XOffset;}
			set{this.m_sTable3XOffset=value;}
		}
		/// <summary>Get and Set Y axis offset in digital bits of Table3 <see cref="Table3XOffset_"/></summary>
		public short Table3YOffset
		{
			get{return this.m_sTable3YOffset;}
			set{this.m_sTable3YOffset=value;}
		}
		// ****************  Table 4 ******************
		/// <summary>Get and Set X axis offset in digital bits of Table4 <see cref="Table3YOffset_"/></summary>
		public short Table4XOffset
		{
			get{return this.m_sTable4XOffset;}
			set{this.m_sTable4XOffset=value;}
		}
		/// <summary>Get and Set Y axis offset in digital bits of Table4 <see cref="Table4XOffset_"/></summary>
		public short Table4YOffset
		{
			get{return this.m_sTable4YOffset;}
			set{this.m_sTable4YOffset=value;}
		}

	    // ****************  Table 1  ******************
		/// <summary>Get and Set T1 X axis <see cref="Table4YOffset_"/></summary>
		public float Table1XGain
		{
			get{return this.m_fTable1XGain;}
			set{this.m_fTable1XGain=value;}
		}
		/// <summary>Get and Set T1 Y axis <see cref="Table1XGain_"/></summary>
		public float Table1YGain
		{
			get{return this.m_fTable1YGain;}
			set{this.m_fTable1YGain=value;}
		}
		// ****************  Table 2 ******************
		/// <summary>Get and Set T2 X axis <see cref="Table1YGain_"/></summary>
		public float Table2XGain
		{
			get{return this.m_fTable2XGain;}
			set{this.m_fTable2XGain=value;}
		}
		/// <summary>Get and Set T2 Y axis <see cref="Table2XGain_"/></summary>
		public float Table2YGain
		{
			get{return this.m_fTable2YGain;}
			set{this.m_fTable2YGain=value;}
		}
		// ****************  Table 3 ******************
		/// <summary>Get and Set T3 X axis <see cref="Table2YGain_"/></summary>
		public float Table3XGain
		{
			get{return this.m_fTable3XGain;}
			set{this.m_fTable3XGain=value;}
		}
		/// <summary>Get and Set T3 Y axis <see cref="Table3XGain_"/></summary>
		public float Table3YGain
		{
			get{return this.m_fTable3YGain;}
			set{this.m_fTable3YGain=value;}
		}
		// ****************  Table 4 ******************
		/// <summary>Get and Set T4 X axis <see cref="Table3YGain_"/></summary>
		public float Table4XGain
		{
			get{return this.m_fTable4XGain;}
			set{this.m_fTable4XGain=value;}
		}
		/// <summary>Get and Set T4 Y axis <see cref="Table4XGain_"/></summary>
		public float Table4YGain
		{
			get{return this.m_fTable4YGain;}
			set{this.m_fTable4YGain=value;}
		}


		/// <summary>Get and Set Table1 rotation <see cref="Table4YGain_"/></summary>
		public float Table1Rotation
		{
			get{return this.m_fTable1Rotation;}
			set{this.m_fTable1Rotation=value;}
		}
		/// <summary>Get and Set Table2 rotation <see cref="Table1Rotation_"/></summary>
		public float Table2Rotation
		{
			get{return this.m_fTable2Rotation;}
			set{this.m_fTable2Rotation=value;}
		}
		/// <summary>Get and Set Table3 rotation <see cref="Table1Rotation_"/></summary>
		public float Table3Rotation
		{
			get{return this.m_fTable3Rotation;}
			set{this.m_fTable3Rotation=value;}
		}
		/// <summary>Get and Set Table4 rotation <see cref="Table3Rotation_"/></summary>
		public float Table4Rotation
		{
			get{return this.m_fTable4Rotation;}
			set{this.m_fTable4Rotation=value;}
		}
		
		/// <summary> Unpack a class object instance from a data stream.</summary>
		/// <param name="poData">data stream</param>
		///<seealso cref="FromXML(System.Xml.XmlTextReader)"/>
		public void FromXML(StreamReader poData)
		{
			XmlTextReader pxmlRead = new XmlTextReader(poData);
			// With no resolver the reader does not fetch external DTDs or entities referenced by
			// the document.
			pxmlRead.XmlResolver = null;
			FromXML(pxmlRead);
			pxmlRead.Close();
			return;
		}
	 
		/// <summary> Unpack a class object instance from a String data stream.</summary>
		/// <param name="pstrData">data stream</param>
		///<seealso cref="FromXML(System.Xml.XmlTextReader)"/>
		public void FromXML(string pstrData)
		{
			// An empty string returns at once and leaves every field unchanged.
			if(pstrData.Length==0)
				return;
			StringReader pstrReader = new StringReader(pstrData);
			XmlTextReader pxmlRead = new XmlTextReader(pstrReader);
			// Same resolver rule as the stream overload.
			pxmlRead.XmlResolver = null;

			FromXML(pxmlRead);
			pxmlRead.Close();
			pstrReader.Close();
			return;
		}



		/// <summary>Parsing the XML stream for data in the XmlTextReader instance.</summary>
		/// <param name="pxmlRead">the current text read stream</param>
		/// <seealso cref="Type"/>
		public void FromXML(XmlTextReader pxmlRead)
		{
			// Each pass handles the element under the cursor or reads one node on, so all elements
			// are visited in document order whatever their parent. Nothing is reset first: tags
			// absent from the XML leave their fields at whatever value they held before, so
			// repeated calls merge rather than replace.
			while (true)
			{
				if (pxmlRead.NodeType != XmlNodeType.Element)
				{
					if (!pxmlRead.Read())
						break;
					else
						continue;
				}

				// Note: Read the next start element or end of file
				switch (pxmlRead.Name)
				{
					case "Data":		// This is our outer control?
					 {
						 string strType = pxmlRead.GetAttribute("type");
						 // A mismatched type stops the parse with a FormatException; fields
						 // assigned earlier in this call keep their new values.
						 if(strType.CompareTo(Type)!=0)
                             throw new FormatException("Parsing " + strType + " when expecting " + Type);
					 }
						// Unlike the other cases this breaks out of the switch, reaching the Read
						// below, which moves past the Data start tag to its first child.
						break;
					 case "LensName":
						 pxmlRead.Read();
						// For an empty element such as <LensName/> the Read above lands on the
						// next node, which may already be an element; continue examines it in
						// place instead of reading past it.
						if(pxmlRead.NodeType != XmlNodeType.Text)
							continue;
						LensName=pxmlRead.Value;
						// The cursor now sits on the text node, which is not an element, so the
						// next pass reads past it to the closing tag and onward.
						continue;
					 case "CalFlag":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // Convert.ToBoolean accepts only "True" or "False", in any letter case
						 // and with surrounding white space; "1" or "yes" throw FormatException.
						 CalibrateFlag=Convert.ToBoolean(pxmlRead.Value);
						 continue;
					 case "KFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // Parsed with en-US so "." is the decimal separator on any machine. Text
						 // that does not parse throws, leaving this object partly updated: tags
						 // read so far are applied, the rest keep their old values.
						 KFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "ZKFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 ZKFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftAFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftAFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftBFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftBFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftCFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftCFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "XStretchFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 XStretchFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					case "YStretchFactor":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 YStretchFactor=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftXScalePlus":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftXScalePlus=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftYScalePlus":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftYScalePlus=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftXScaleMinus":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftXScaleMinus=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocusShiftYScaleMinus":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocusShiftYScaleMinus=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "ZMax":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 ZMax=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "ZMin":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 ZMin=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "YToTarget":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 YToTarget=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "FocalLen":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 FocalLength=Convert.ToDouble(pxmlRead.Value,usCulture);
						 continue;
					 case "Aperture":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // Parsed as Int32 with the current culture; text that is not an integer
						 // throws.
						 Aperture=Convert.ToInt32(pxmlRead.Value);
						 continue;
					 case "ZMode":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // The cast accepts any Int16, including numbers that match no
						 // LensSystemType member.
						 ZMode=(LensSystemType)Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl1XOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // Text outside -32768..32767 throws OverflowException. Integers are
						 // parsed with the current culture, not usCulture.
						 Table1XOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl1YOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table1YOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl2XOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table2XOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl2YOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table2YOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl3XOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table3XOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl3YOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table3YOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl4XOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table4XOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl4YOff":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table4YOffset=Convert.ToInt16(pxmlRead.Value);
						 continue;
					 case "Tbl1XGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 // Parsed as float with en-US, so "." is the decimal separator; a value
						 // outside float range throws OverflowException.
						 Table1XGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl1YGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table1YGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl2XGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table2XGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl2YGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table2YGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl3XGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table3XGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl3YGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table3YGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl4XGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table4XGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl4YGain":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table4YGain=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl1Rotation":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table1Rotation=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl2Rotation":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table2Rotation=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl3Rotation":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table3Rotation=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 case "Tbl4Rotation":
						 pxmlRead.Read();
						 if(pxmlRead.NodeType != XmlNodeType.Text)
							 continue;
						 Table4Rotation=Convert.ToSingle(pxmlRead.Value,usCulture);
						 continue;
					 // Only the start tag is consumed here; children of an unknown element are
					 // still visited, so a known tag nested inside one is applied as well.
					 default:		// Ignore unknown tag
						 pxmlRead.Read();
						 continue;
				}
				// Get next element
				pxmlRead.Read();
			}
		}


		/// <summary>Overriding of equality test and payload the data in this class.</summary>
		/// 
		/// <seealso cref="LensConfigReader.Table1XGain_"/>
		/// <seealso cref="LensConfigReader.Table4YOffset_"/>
		/// <seealso cref="LensConfigReader.ToString"/>
		public override bool Equals(object obj)
		{
			// Exact type match: a subclass instance never equals a LensConfigReader even with
			// identical values, and the check makes the cast below valid.
			if(obj == null || GetType() != obj.GetType())
				return false;

			LensConfigReader o = (LensConfigReader)obj;

			if(this.Table1Rotation != o.Table1Rotation)
				return false;
			if(this.Table2Rotation != o.Table2Rotation)
				return false;
			if(this.Table3Rotation != o.Table3Rotation)
				return false;
			if(this.Table4Rotation != o.Table4Rotation)
				return false;
			if(this.Aperture != o.Aperture)
				return false;
			if(this.ZMode != o.ZMode)
				return false;
			if(this.CalibrateFlag != o.CalibrateFlag)
				return false;
			if(this.Table1XGain != o.Table1XGain)
				return false;
			if(this.Table1XOffset!= o.Table1XOffset)
				return false;
			if(this.Table1YGain != o.Table1YGain)
				return false;
			if(this.Table1YOffset!= o.Table1YOffset)
				return false;
			if(this.Table2XGain != o.Table2XGain)
				return false;
			if(this.Table2XOffset!= o.Table2XOffset)
				return false;
			if(this.Table2YGain != o.Table2YGain)
				return false;
			if(this.Table2YOffset!= o.Table2YOffset)
				return false;
			if(this.Table3XGain != o.Table3XGain)
				return false;
			if(this.Table3XOffset!= o.Table3XOffset)
				return false;
			if(this.Table3YGain != o.Table3YGain)
				return false;
			if(this.Table3YOffset!= o.Table3YOffset)
				return false;
			if(this.Table4XGain != o.Table4XGain)
				return false;
			if(this.Table4XOffset!= o.Table4XOffset)
				return false;
			if(this.Table4YGain != o.Table4YGain)
				return false;
			if(this.Table4YOffset!= o.Table4YOffset)
				return false;
			if(this.FocalLength!= o.FocalLength)
				return false;
			if(this.KFactor != o.KFactor)
				return false;
			if(this.YToTarget != o.YToTarget)
				return false;
			// Names are compared in their ASCII form from LensName, so two names that differ only
			// in non-ASCII characters compare equal.
			if(this.LensName.CompareTo(o.LensName)!=0)
				return false;
            // ServerName comes from BaseConfig, so configurations with identical lens values on
            // different servers are unequal.
            if (this.ServerName.CompareTo(o.ServerName) != 0)
				return false;
			if(this.ZKFactor!= o.ZKFactor)
				return false;
			if(this.FocusShiftAFactor != o.FocusShiftAFactor)
				return false;
			if(this.FocusShiftBFactor != o.FocusShiftBFactor)
				return false;
			if(this.FocusShiftCFactor != o.FocusShiftCFactor)
				return false;
			if(this.XStretchFactor != o.XStretchFactor)
				return false;
			if(this.YStretchFactor != o.YStretchFactor)
				return false;
			if(this.FocusShiftXScalePlus != o.FocusShiftXScalePlus)
				return false;
			if(this.FocusShiftYScalePlus != o.FocusShiftYScalePlus)
				return false;
			if(this.FocusShiftXScaleMinus != o.FocusShiftXScaleMinus)
				return false;
			if(this.FocusShiftYScaleMinus != o.FocusShiftYScaleMinus)
				return false;
			if(this.ZMax != o.ZMax)
				return false;
			if(this.ZMin != o.ZMin)
				return false;
			else
			return true;
		}

		/// <summary>Generating hascode for an instance of LensConfigReader obj.</summary>
		/// <seealso cref="Equals"/>
		/// <seealso cref="LensConfigReader.Table1XGain_"/>
		/// <seealso cref="LensConfigReader.Table4YOffset_"/>
		/// <seealso cref="LensConfigReader.ToString"/>
		public override int GetHashCode() 
		{
			 unchecked {
				// Must combine exactly the fields Equals compares; a field hashed here but left
				// out of Equals would give equal objects different hashes. unchecked lets the
				// multiplications wrap instead of throwing in a checked build. The first step
				// gives 37 * 17 = 629 plus the hash of Table1Rotation.
				int	hash = 17;
				hash = 37 * hash + Table1Rotation.GetHashCode();
				hash = 37 * hash + Table2Rotation.GetHashCode();
				hash = 37 * hash + Table3Rotation.GetHashCode();
				hash = 37 * hash + Table4Rotation.GetHashCode();
				hash = 37 * hash + Aperture.GetHashCode();
				hash = 37 * hash + ZMode.GetHashCode();
				hash = 37 * hash + CalibrateFlag.GetHashCode();
				hash = 37 * hash + Table1XGain.GetHashCode();
				hash = 37 * hash + Table1XOffset.GetHashCode();
				hash = 37 * hash + Table1YGain.GetHashCode();
				hash = 37 * hash + Table1YOffset.GetHashCode();
				hash = 37 * hash + Table2XGain.GetHashCode();
				hash = 37 * hash + Table2XOffset.GetHashCode();
				hash = 37 * hash + Table2YGain.GetHashCode();
				hash = 37 * hash + Table2YOffset.GetHashCode();
				hash = 37 * hash + Table3XGain.GetHashCode();
				hash = 37 * hash + Table3XOffset.GetHashCode();
				hash = 37 * hash + Table3YGain.GetHashCode();
				hash = 37 * hash + Table3YOffset.GetHashCode();
				hash = 37 * hash + Table4XGain.GetHashCode();
				hash = 37 * hash + Table4XOffset.GetHashCode();
				hash = 37 * hash + Table4YGain.GetHashCode();
				hash = 37 * hash + Table4YOffset.GetHashCode();
				hash = 37 * hash + FocalLength.GetHashCode();
				hash = 37 * hash + KFactor.GetHashCode();
				hash = 37 * hash + YToTarget.GetHashCode();
				hash = 37 * hash + LensName.GetHashCode();
				hash = 37 * hash + ServerName.GetHashCode();
				hash = 37 * hash + ZKFactor.GetHashCode();
				hash = 37 * hash + FocusShiftAFactor.GetHashCode();
				hash = 37 * hash + FocusShiftBFactor.GetHashCode();
				hash = 37 * hash + FocusShiftCFactor.GetHashCode();
				hash = 37 * hash + XStretchFactor.GetHashCode();
				hash = 37 * hash + YStretchFactor.GetHashCode();
				hash = 37 * hash + FocusShiftXScalePlus.GetHashCode();
				hash = 37 * hash + FocusShiftYScalePlus.GetHashCode();
				hash = 37 * hash + FocusShiftXScaleMinus.GetHashCode();
				hash = 37 * hash + FocusShiftYScaleMinus.GetHashCode();
				hash = 37 * hash + ZMax.GetHashCode();
				hash = 37 * hash + ZMin.GetHashCode();
				return hash;
			 }
		}

		///========================================================================
		// Added to compare Table value.
		///========================================================================
		/// <summary>Check Table1's data.</summary> 
		/// <seealso cref="KFactor_"/>
		/// <seealso cref="Table1YOffset_"/>
		public bool EqualsTable1(object obj)
		{
            // Compares only the five table-1 values: rotation, X and Y gain, X and Y offset.
            // Lens-wide settings, name and server are ignored, so two otherwise different
            // configurations can match here.
            if (obj == null || GetType() != obj.GetType())
				return false;

			LensConfigReader o = (LensConfigReader)obj;

			if(this.Table1Rotation != o.Table1Rotation)
				return false;
			if(this.Table1XGain != o.Table1XGain)
				return false;
			if(this.Table1XOffset!= o.Table1XOffset)
				return false;
			if(this.Table1YGain != o.Table1YGain)
				return false;
			if(this.Table1YOffset!= o.Table1YOffset)
				return false;

			return true;
		}

		/// <summary>Check Table2's data.</summary> 
		/// <seealso cref="KFactor_"/>
		/// <seealso cref="Table1YOffset_"/>
		public bool EqualsTable2(object obj)
		{
            // Same five-value comparison as EqualsTable1, for table 2 only.
            if (obj == null || GetType() != obj.GetType())
				return false;

			LensConfigReader o = (LensConfigReader)obj;

			if(this.Table2Rotation != o.Table2Rotation)
				return false;
			if(this.Table2XGain != o.Table2XGain)
				return false;
			if(this.Table2XOffset!= o.Table2XOffset)
				return false;
			if(this.Table2YGain != o.Table2YGain)
				return false;
			if(this.Table2YOffset!= o.Table2YOffset)
				return false;

			return true;
		}

		/// <summary>Check Table3's data.</summary> 
		/// <seealso cref="KFactor_"/>
		/// <seealso cref="Table1YOffset_"/>
		public bool EqualsTable3(object obj)
		{
            // Same five-value comparison as EqualsTable1, for table 3 only.
            if (obj == null || GetType() != obj.GetType())
				return false;

			LensConfigReader o = (LensConfigReader)obj;

			if(this.Table3Rotation != o.Table3Rotation)
				return false;
			if(this.Table3XGain != o.Table3XGain)
				return false;
			if(this.Table3XOffset!= o.Table3XOffset)
				return false;
			if(this.Table3YGain != o.Table3YGain)
				return false;
			if(this.Table3YOffset!= o.Table3YOffset)
				return false;

			return true;
		}

		/// <summary>Check Table4's data.</summary> 
		/// <seealso cref="KFactor_"/>
		/// <seealso cref="Table1YOffset_"/>
		public bool EqualsTable4(object obj)
		{
            // Same five-value comparison as EqualsTable1, for table 4 only.
            if (obj == null || GetType() != obj.GetType())
				return false;

			LensConfigReader o = (LensConfigReader)obj;

			if(this.Table4Rotation != o.Table4Rotation)
				return false;
			if(this.Table4XGain != o.Table4XGain)
				return false;
			if(this.Table4XOffset!= o.Table4XOffset)
				return false;
			if(this.Table4YGain != o.Table4YGain)
				return false;
			if(this.Table4YOffset!= o.Table4YOffset)
				return false;

			return true;
		}
	}// Class: LensConfigReader
}// Namespace: LECCommonLib
