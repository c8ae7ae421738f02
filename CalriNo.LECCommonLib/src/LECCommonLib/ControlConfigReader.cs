using System;
using System.Xml;
using System.Text;
using System.Globalization;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Reads XML file for hardware configuration.
	/// </summary>
	public class ControlConfigReader : BaseConfig, IBaseXmlReader
	{
		#region Constants
		/// <summary>Hardware conformation type opcode.</summary>
		public const uint Opcode = 5u;
		#endregion

		#region Private Vars
		/// <summary>Default name for the data file.</summary>
		private string m_strDefaultFileName = "ControlConfig.xml";
		/// <summary>Type of this class' data.</summary>
		private string m_strType = "ControlConfigData";
		/// <summary>Version of this class' data.</summary>
		private string m_strVersion = "1.0";
		/// <summary>Display name for this hardware.
		/// This display name needs to be unique from control card config reader.</summary>
		private static readonly string m_strDisplayName = "Controller Configuration";

		private int m_iCardType = 8;

		/// <summary>
		/// Stores the number of user-available output ports
		/// </summary>
		private int numUserOutPorts = 20;
		/// <summary>
		/// Stores the output port at which new port descriptions start
		/// </summary>
		private int newOutputPortOffset = 12;

		/// <summary>File names stored as ASCII bytes</summary>
		protected byte[] m_byteCorrFile1 = new ASCIIEncoding().GetBytes("NoCorrection");
		/// <summary>
		/// These names stay in effect for any file element that is missing or has no text.
		/// </summary>
		protected byte[] m_byteCorrFile2 = new ASCIIEncoding().GetBytes("NoCorrection");
		protected byte[] m_byteCorrFile3 = new ASCIIEncoding().GetBytes("NoCorrection");
		protected byte[] m_byteCorrFile4 = new ASCIIEncoding().GetBytes("NoCorrection");
		protected byte[] m_byteLaserFile = new ASCIIEncoding().GetBytes("LECLaser");
		protected byte[] m_byteLensFile = new ASCIIEncoding().GetBytes("NoCorrection_config");
		protected byte[] m_byteUserFile = new ASCIIEncoding().GetBytes("LECUser");
		protected byte[] m_bytePerformanceFile = new ASCIIEncoding().GetBytes("LECGLobalConfig");
		protected byte[] m_byteMotionFile = new ASCIIEncoding().GetBytes("motion001");
		
		// Motion on the fly
		private bool m_bMotfCapable = true;
		private float m_fMotfEncoderCal = 1.00f;
		private ushort m_usMotfMode = 0x0000;
		private short m_sMotfDirection = 0x0000;
		private float m_fMotfXCircleCenter = 0;
		private float m_fMotfYCircleCenter = 0;
		
		/// <summary>
		/// These fields keep their initial values when the matching element is absent.
		/// </summary>
		private uint m_uiAxisDACRange = 1u;
		private int m_iJumpPeriodOffset;
		private int m_iMarkPeriodOffset;
		private uint m_iServoConfig;
		private ushort m_iInterlockConfig;
		private uint m_uiPipelineDelay;
		private int userOutInit;
		private CultureInfo usCulture = new CultureInfo("en-US", false);

		#endregion

		#region BaseConfig Overrides
		/// <value>Default filename for data.</value>
		public override string DefaultFileName
		{
			get { return m_strDefaultFileName; }
		}
		/// <value>Type of this class' data.</value>
		public override string Type
		{
			get { return m_strType; }
		}
		/// <value>Version of this class' data.</value>
		public override string Version 
		{
			get { return m_strVersion; }
		}
		#endregion
		#region Static Vars
		public static string DisplayName
		{
			get { return m_strDisplayName; }
		}
		#endregion

		#region Control Card reated properties
		/// <value>Returns cardtype, as defined in LEC1EMControl</value>
		public int CardType
		{
			get { return m_iCardType; }
		}

		/// <value>Returns the number of discrete outputs available to the user, exluding port for test and end of marking</value>
		public int NumUserOutPorts
		{
			get { return numUserOutPorts; }
		}

		/// <value>Returns the port that will indicate the start of the new output port descriptions</value>
		public int NewOutputPortOffset
		{
			get { return newOutputPortOffset; }
		}

		/// <value>First scan head correction filename</value>
		public string CorrFile1
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteCorrFile1, 0, ArrayEx.ValueLength(m_byteCorrFile1, 0, m_byteCorrFile1.Length, System.Text.Encoding.ASCII)); 
			}
			// The name is stored as ASCII bytes, so a non-ASCII character becomes '?'. A null
			// value throws from GetBytes.
			set { m_byteCorrFile1 = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Second scan head correction filename</value>
		public string CorrFile2
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteCorrFile2, 0, ArrayEx.ValueLength(m_byteCorrFile2, 0, m_byteCorrFile2.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteCorrFile2 = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Third scan head correction filename</value>
		public string CorrFile3
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteCorrFile3, 0, ArrayEx.ValueLength(m_byteCorrFile3, 0, m_byteCorrFile3.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteCorrFile3 = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Fourth scan head correction filename</value>
		public string CorrFile4
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteCorrFile4, 0, ArrayEx.ValueLength(m_byteCorrFile4, 0, m_byteCorrFile4.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteCorrFile4 = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Laser defintion filename</value>
		public string LaserFile
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteLaserFile, 0, ArrayEx.ValueLength(m_byteLaserFile, 0, m_byteLaserFile.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteLaserFile = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Lens agnostic errors filename</value>
		public string LensFile
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteLensFile, 0, ArrayEx.ValueLength(m_byteLensFile, 0, m_byteLensFile.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteLensFile = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>User preferences filename</value>
		public string UserFile
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteUserFile, 0, ArrayEx.ValueLength(m_byteUserFile, 0, m_byteUserFile.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteUserFile = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Performance Envelope filename</value>
		public string PerformanceFile
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_bytePerformanceFile, 0, ArrayEx.ValueLength(m_bytePerformanceFile, 0, m_bytePerformanceFile.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_bytePerformanceFile = new ASCIIEncoding().GetBytes(value); }
		}
		/// <value>Motion filename</value>
		public string MotionFile
		{
			get 
			{ 
				return System.Text.Encoding.ASCII.GetString(m_byteMotionFile, 0, ArrayEx.ValueLength(m_byteMotionFile, 0, m_byteMotionFile.Length, System.Text.Encoding.ASCII)); 
			}
			set { m_byteMotionFile = new ASCIIEncoding().GetBytes(value); }
		}

		/// <value>True if MOTF is supported</value>
		public bool MotfCapable
		{
			get { return m_bMotfCapable; }
			set { m_bMotfCapable = value; }
		}
		/// <value>Used to Calibrate Motion on the fly</value>
		public float MotfEncoderCal
		{
			get { return m_fMotfEncoderCal; }
			set { m_fMotfEncoderCal = value; }
		}
		/// <value>Indicates scanner forwards/backwards shape movement</value>
		public ushort MotfMode
		{
			get { return m_usMotfMode; }
			set { m_usMotfMode = value; }
		}
		/// <value>Gantry movement direction compared to movement without motion on the fly</value>
		public short MotfDirection
		{
			get { return m_sMotfDirection; }
			set { m_sMotfDirection = value; }
		}

		public float MotfXCircleCenter
		{
			get { return m_fMotfXCircleCenter; }
			set { m_fMotfXCircleCenter = value; }
		}		
		public float MotfYCircleCenter
		{
			get { return m_fMotfYCircleCenter; }
			set { m_fMotfYCircleCenter = value; }
		}
		/// <value>Current DAC range (i.e. gain factor).</value>
		public uint AxisDACRange
		{
			get { return m_uiAxisDACRange; }
			set { m_uiAxisDACRange = value; }
		}
		/// <value>Jump period offset.</value>
		public int JumpPeriodOffset
		{
			get { return m_iJumpPeriodOffset; }
			set { m_iJumpPeriodOffset = value; }
		}
		/// <value>Mark period offset.</value>
		public int MarkPeriodOffset
		{
			get { return m_iMarkPeriodOffset; }
			set { m_iMarkPeriodOffset = value; }
		}
		/// <value>Servo control configuration byte.</value>
		public uint ServoConfig
		{
			get { return m_iServoConfig; }
			set { m_iServoConfig = value; }
		}
		/// <value>Interlock control configuration byte.</value>
		public ushort InterlockConfig
		{
			get { return m_iInterlockConfig; }
			set { m_iInterlockConfig = value; }
		}
		/// <value>Control card pipeline delay.</value>
		public uint PipelineDelay
		{
			get { return m_uiPipelineDelay; }
			set { m_uiPipelineDelay = value; }
		}

		/// <value>Initial value of User Outputs byte.</value>
		public int UserOutInit
		{
			get { return userOutInit; }
			set { userOutInit = value; }
		}

		#endregion
		#region IXMLFileReader Implementation
		/// <summary>
		/// Creates a component using an XML data file.
		/// </summary>
		/// <param name="poData">
		/// A <see cref="StreamReader"/> object containing the XML formatted data. 
		/// The data must be of the type the subclass is expecting, although
		/// forward compatibility is planned.
		/// </param>
		public void FromXML(System.IO.StreamReader poData)
		{
			// The load starts at the reader's current node. A new reader sits before the first
			// node, so the loop's else branch performs the first Read.
			XmlTextReader xmlRead = new XmlTextReader(poData);
			FromXML(xmlRead);
				xmlRead.Close();
		}

		/// <summary>
		/// Creates a component using an XML formatted string.
		/// </summary>
		/// <param name="pstrData">
		/// A <see cref="System.String"/> object containing the XML formatted data. 
		/// The data must be of the type the subclass is expecting, although
		/// forward compatibility is planned.
		/// </param>
		public void FromXML(string pstrData)
		{
			System.IO.StringReader stringReader = new System.IO.StringReader (pstrData);
			XmlTextReader xmlRead = new XmlTextReader(stringReader);
			FromXML(xmlRead);
				xmlRead.Close();
				stringReader.Close();
		}

		/// <summary>
		/// Creates a component using an XML data file.
		/// </summary>
		/// <param name="pxmlRead">
		/// A <see cref="XmlTextReader"/> object containing the XML formatted data. 
		/// The data must be of the type the subclass is expecting, although
		/// forward compatibility is planned.
		/// </param>
		public void FromXML(XmlTextReader pxmlRead)
		{
			// The reader moves strictly forward, and each case below must consume at least one
			// node with Read, or the same element is seen again and the loop never ends. Elements
			// are matched by name at any depth, so nesting in the file does not matter.
			while (true) 
			{
				if ( pxmlRead.NodeType == XmlNodeType.Element )
				{
					switch (pxmlRead.Name) 
					{
						case "Data":
						{
							// The Data element must carry a type attribute equal to Type
							// ("ControlConfigData"). Any other value stops the load with a
							// FormatException.
							string strVersion = pxmlRead.GetAttribute("type");
							// A parse error thrown here or in any case below leaves the fields
							// already read in this pass changed. The rest keep their earlier
							// values.
							if ( strVersion.CompareTo(Type) != 0 )
							{
								throw (new System.FormatException("Parsing " + strVersion + " when expecting " + Type));
							}
							pxmlRead.Read();
						}
						break;
						case "CorrFile1":
						{
							pxmlRead.Read();
							// A value is taken only when the element's first child is a Text node.
							// An empty element such as <CorrFile1/>, or a comment or CDATA before
							// the text, leaves the current or default value in place.
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								CorrFile1 = pxmlRead.Value;
							}
						}
						break;
						case "CorrFile2":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								CorrFile2 = pxmlRead.Value;
							}
						}
						break;
						case "CorrFile3":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								CorrFile3 = pxmlRead.Value;
							}
						}
						break;
						case "CorrFile4":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								CorrFile4 = pxmlRead.Value;
							}
						}
						break;
						case "LaserFile":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								LaserFile = pxmlRead.Value;
							}
						}
						break;
						case "LensFile":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								LensFile = pxmlRead.Value;
							}
						}
						break;
						case "UserFile":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								UserFile = pxmlRead.Value;
							}
						}
						break;
						case "PerformanceFile":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								PerformanceFile = pxmlRead.Value;
							}
						}
						break;
						case "MotionFile":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								MotionFile = pxmlRead.Value;
							}
						}
						break;
						
						case "MotfCapable":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// Only "True" or "False" in any letter case are accepted, with
								// surrounding white space allowed. "1", "yes" and similar text
								// throw a FormatException.
								MotfCapable = Convert.ToBoolean(pxmlRead.Value);
							}
						}
						break;
						case "MotfEncoderCal":	
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// Parsing uses the en-US culture so "1.25" reads the same on
								// machines whose locale uses a comma as the decimal separator. The
								// double is then narrowed to float.
								MotfEncoderCal = (float)Convert.ToDouble( pxmlRead.Value, usCulture );
							}
						}
						break;
						case "MotfMode":	
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								MotfMode = Convert.ToUInt16(pxmlRead.Value);
							}
						}
						break;
						case "MotfDirection":	
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// The value is signed decimal, so "-1" is valid. Values outside
								// -32768 to 32767 throw an OverflowException.
								MotfDirection = Convert.ToInt16(pxmlRead.Value);
							}
						}
						break;

						case "MotfXCircleCenter":	
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								MotfXCircleCenter = (float)Convert.ToDouble( pxmlRead.Value, usCulture );
							}
						}
						break;
						
						case "MotfYCircleCenter":	
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								MotfYCircleCenter = (float)Convert.ToDouble( pxmlRead.Value, usCulture );
							}
						}
						break;

						case "AxisDACRange":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// This value is hexadecimal: "1F" gives 31, and a "0x" prefix is
								// accepted.
								AxisDACRange = Convert.ToUInt32(pxmlRead.Value, 16);   
							}
						}
						break;
						case "JumpPeriodOffset":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// This value is a decimal integer, and a sign is allowed, for
								// example "-3".
								JumpPeriodOffset = Convert.ToInt32(pxmlRead.Value);   
							}
						}
						break;
						case "MarkPeriodOffset":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								MarkPeriodOffset = Convert.ToInt32(pxmlRead.Value);   
							}
						}
						break;
						case "ServoConfig":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// This value is hexadecimal, so "10" gives 16, not 10.
								ServoConfig = Convert.ToUInt32(pxmlRead.Value, 16);   
							}
						}
						break;
						// The XML element is named IntlockConfig, not InterlockConfig. This value
						// is hexadecimal, so "8000" gives 32768, and anything above FFFF throws an
						// OverflowException.
						case "IntlockConfig":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								InterlockConfig = Convert.ToUInt16(pxmlRead.Value, 16);   
							}
						}
						break;
						// The XML element is named LaserPipelineDelay. Its value is decimal, and a
						// negative number throws an OverflowException.
						case "LaserPipelineDelay":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								PipelineDelay = Convert.ToUInt32(pxmlRead.Value);   
							}
						}
						break;
						
						case "UserOutInit":
						{
							pxmlRead.Read();
							if ( pxmlRead.NodeType == XmlNodeType.Text )
							{
								// This value is hexadecimal. "FF" gives 255, and "FFFFFFFF" gives
								// -1 because base-16 parsing into int wraps to two's complement.
								UserOutInit = Convert.ToInt32(pxmlRead.Value, 16);
							}
						}
						break;
						default:
						{
							// An unknown element is skipped by one node. Its text then falls to
							// the else branch, and its children are matched like any other
							// element.
							pxmlRead.Read();
						}
						break;
					}
				}
				else if ( !pxmlRead.Read() )
				{
					break;
				}
			}
		}
		#endregion

	}
}
