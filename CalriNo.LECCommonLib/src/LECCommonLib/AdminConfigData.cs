/*
 * Holds the administration settings (channel ports and log files, broadcast values, identity,
 * access and serial speeds) and carries them to and from XML. The string and stream overloads of
 * FromXML each wrap their input in an XmlTextReader with external resolution turned off, then hand
 * it to the XmlTextReader overload. That overload walks the document node by node and assigns
 * matching properties. ToXML(XmlTextWriter, uint) writes the same settings as six sections, and
 * the header and footer writers delegate to XmlHelper with this class's Type and Version. Reading
 * overwrites only the properties whose elements appear, so each field's initialiser acts as its
 * default.
 */
using System;
using System.IO;
using System.Xml;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for AdminConfigData.
	/// </summary>
	public class AdminConfigData : BaseConfig, IBaseXmlReader, IBaseXmlWriter
	{
		#region defines
		#endregion

		#region variables
		private static readonly string m_strDisplayName = "Admin Config Information";
		private string m_strDefaultFileName = "AdminConfig.xml";
		private string m_strVersion = "1.0";
		private string m_strType = "AdminData";

		public const uint Opcode = 10;

		/// <summary>
		/// The data, priority, event and alive channel ports default to 12200 through 12203;
		/// FromXML picks which one a Port element sets from the channel element read last.
		/// </summary>
		private ushort m_usDPort = 12200;
		private string m_strDLogFile = "";

		/// <summary>
		/// File names are stored as given; this class neither resolves nor checks any path.
		/// </summary>
		private string m_strControlFile = "LECControlConfig.xml";

		private string m_strStreamFile = "StreamData.txt";
		private bool m_bEnableStreamToFile = false;

		private ushort m_usPPort = 12201;
		private string m_strPLogFile = "";

		private ushort m_usEPort = 12202;
		private string m_strELogFile = "";

		private ushort m_usAPort = 12203;
		private string m_strALogFile = "";

		/// <summary>
		/// BPort receives any Port element read outside the four channel sections, as well as one
		/// that comes before any channel element.
		/// </summary>
		private ushort m_usBPort = 11000;
		private string m_strAddress = "224.168.100.2";
		/// <summary>
		/// SysTime/SysType and StatTime/StatType each pair a time with a type name. Each pair is
		/// written as one Retransmit element with type and time attributes.
		/// </summary>
		private ushort m_usSysTime = 5;
		private string m_usSysType = "SysInfoData";
		private ushort m_usStatTime = 5;
		private string m_strStatType = "StatInfoData";

		private string m_strFriendlyName = "LEC-1";
		private string m_strHeadSerialNumber = "TBD";
		private bool m_bLocalMode = false;
		private bool m_bBreakOK = false;

		private string m_strClient = "LANStream";
		private string m_strPendant = "QTERMJ10";
		private string m_strUser = "000000";
		private string m_strAdmin = "000000";
        /// <summary>
        /// Written as the decimal text of the ushort and read back with Convert.ToUInt16, so text
        /// above 65535 throws OverflowException while reading.
        /// </summary>
        private ushort m_usLoggingLevel = 0;
        private string m_strLogFile = "";

        /// <summary>
        /// Speeds are written with int.ToString and read back with Convert.ToInt32, so non-numeric
        /// text throws FormatException during FromXML.
        /// </summary>
        private int m_PendantPortSpeed = 19200;
        private int m_APIPortSpeed = 38400;
        private int m_MotionPortSpeed = 38400;
		#endregion

		#region constructor
		public AdminConfigData()
		{
		}
		#endregion

		#region properties
		public override string DefaultFileName
		{
			get { return m_strDefaultFileName; }
		}

		public override string Version
		{
			get { return m_strVersion; }
		}

		public static string DisplayName
		{
			get { return m_strDisplayName; }
		}

		public override string  Type
		{
			get
			{
				return m_strType;
			}
		}

		/// <summary>
		/// Setters store the value with no range or format check, and FromXML assigns through these
		/// same setters.
		/// </summary>
		public ushort DPort
		{
			get { return m_usDPort; }
			set { m_usDPort = value; }
		}

		public string DLogFile
		{
			get { return m_strDLogFile; }
			set { m_strDLogFile = value; }
		}

		public string ControlFile
		{
			get { return m_strControlFile; }
			set { m_strControlFile = value; }
		}

		public string StreamFile
		{
			get { return m_strStreamFile; }
			set { m_strStreamFile = value; }
		}
		public bool EnableStreamToFile
		{
			get { return m_bEnableStreamToFile; }
			set { m_bEnableStreamToFile = value; }
		}

		public ushort PPort
		{
			get { return m_usPPort; }
			set { m_usPPort = value; }
		}

		public string PLogFile
		{
			get { return m_strPLogFile; }
			set { m_strPLogFile = value; }
		}

		public ushort EPort
		{
			get { return m_usEPort; }
			set { m_usEPort = value; }
		}

		public string ELogFile
		{
			get { return m_strELogFile; }
			set { m_strELogFile = value; }
		}

		public ushort APort
		{
			get { return m_usAPort; }
			set { m_usAPort = value; }
		}

		public string ALogFile
		{
			get { return m_strALogFile; }
			set { m_strALogFile = value; }
		}

		public ushort BPort
		{
			get { return m_usBPort; }
			set { m_usBPort = value; }
		}

		public string Address
		{
			get { return m_strAddress; }
			set { m_strAddress = value; }
		}

		public ushort SysTime
		{
			get { return m_usSysTime; }
			set { m_usSysTime = value; }
		}

		public string SysType
		{
			get { return m_usSysType; }
			set { m_usSysType = value; }
		}

		public ushort StatTime
		{
			get { return m_usStatTime; }
			set { m_usStatTime = value; }
		}

		public string StatType
		{
			get { return m_strStatType; }
			set { m_strStatType = value; }
		}

		public string FriendlyName
		{
			get { return m_strFriendlyName;}
			set { m_strFriendlyName = value; }
		}

		public string HeadSerialNumber
		{
			get { return m_strHeadSerialNumber;}
			set { m_strHeadSerialNumber = value; }
		}

		public bool LocalMode
		{
			get { return m_bLocalMode;}
			set { m_bLocalMode = value; }
		}

		public bool BreakOK
		{
			get { return m_bBreakOK;}
			set { m_bBreakOK = value; }
		}

		public string Client
		{
			get { return m_strClient; }
			set { m_strClient = value; }
		}

		public string Pendant
		{
			get { return m_strPendant; }
			set { m_strPendant = value; }
		}

		public string User
		{
			get { return m_strUser; }
			set { m_strUser = value; }
		}

		public string Admin
		{
			get { return m_strAdmin; }
			set { m_strAdmin = value; }
		}

		public ushort LoggingLevel
		{
			get { return m_usLoggingLevel; }
			set { m_usLoggingLevel = value; }
		}

        public string LogFile
        {
            get { return m_strLogFile; }
            set { m_strLogFile = value; }
        }
        
        public int PendantPortSpeed
        {
            get { return m_PendantPortSpeed; }
            set { m_PendantPortSpeed = value; }
        }

        public int APIPortSpeed
        {
            get { return m_APIPortSpeed; }
            set { m_APIPortSpeed = value; }
        }

        public int MotionPortSpeed
        {
            get { return m_MotionPortSpeed; }
            set { m_MotionPortSpeed = value; }
        }
		#endregion

		#region methods

		#region IBaseXmlReader Functions

		/// <summary>
		/// An empty string returns at once and leaves every property as it was. Otherwise the text
		/// is parsed through the XmlTextReader overload, and both readers are closed afterwards.
		/// </summary>
		public void FromXML(string pstrData)
		{
			if(pstrData.Length == 0)
			{
				return;
			}
			StringReader oString= new StringReader(pstrData);
			XmlTextReader oRead = new XmlTextReader(oString);
			// A null resolver stops the reader from fetching external resources, such as a DTD
			// referenced by the input.
			oRead.XmlResolver = null;

			FromXML(oRead);

			oRead.Close();
			oString.Close();
		}

		public void FromXML(StreamReader poData)
		{
			XmlTextReader oRead = new XmlTextReader(poData);
			oRead.XmlResolver = null;
			FromXML(oRead);
			oRead.Close();
		}

		/// <summary>
		/// Walks the whole reader until Read returns false. The four flags remember which channel
		/// section was opened last, and at most one is true, so a Port or LogFile element is
		/// assigned to that channel's property. Element handlers advance the reader themselves;
		/// only non-element nodes reach the Read in the else branch, and its false result ends the
		/// loop. A reader that has not been read yet starts at NodeType None, so it takes that
		/// branch first.
		/// </summary>
		public void FromXML(XmlTextReader pxmlRead)
		{
			bool bData  = false;
			bool bPri   = false;
			bool bEvent = false;
			bool bAlive = false;

			while(true)
			{
				if(pxmlRead.NodeType == XmlNodeType.Element)
				{
					switch(pxmlRead.Name)
					{
						// Opening a channel element sets its own flag and clears the other three.
						// The Read then steps inside, so the channel's children are seen on later
						// passes.
						case "DataChannel":
							bData  = true;
							bPri   = false;
							bEvent = false;
							bAlive = false;

							pxmlRead.Read();
							break;
						case "PriorityChannel":
							bData  = false;
							bPri   = true;
							bEvent = false;
							bAlive = false;

							pxmlRead.Read();
							break;
						case "EventChannel":
							bData  = false;
							bPri   = false;
							bEvent = true;
							bAlive = false;

							pxmlRead.Read();
							break;
						case "AliveChannel":
							bData  = false;
							bPri   = false;
							bEvent = false;
							bAlive = true;

							pxmlRead.Read();
							break;
						// These clear all four flags, so a Port read after them goes to BPort and
						// a LogFile read after them is dropped.
						case "BroadcastChannel":
						case "Settings":
							bData  = false;
							bPri   = false;
							bEvent = false;
							bAlive = false;

							pxmlRead.Read();
							break;
						// Example: type="SysInfoData" time="5" sets SysTime to 5 and SysType to
						// "SysInfoData"; type="StatInfoData" time="10", or any other type, sets
						// StatTime to 10 and StatType to that type. A missing time attribute gives
						// null, which Convert.ToUInt16 turns into 0.
						case "Retransmit":
							if(pxmlRead.GetAttribute("type") == "SysInfoData")
							{
								SysTime = Convert.ToUInt16(pxmlRead.GetAttribute("time"));
								SysType = pxmlRead.GetAttribute("type");
							}
							else
							{
								StatTime = Convert.ToUInt16(pxmlRead.GetAttribute("time"));
								StatType = pxmlRead.GetAttribute("type");
							}

							pxmlRead.Read();
							break;
						case "Port":
							// Read moves onto the element's text. For an empty element the next
							// node is something else, and the continue below handles it.
							pxmlRead.Read();

							// The continue restarts the while loop, not the switch, so a non-text
							// node is processed on the next pass without being assigned. An
							// element reached this way is handled, not skipped.
							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}

							// Example: inside PriorityChannel, <Port>12201</Port> sets PPort to
							// 12201; the same element after BroadcastChannel sets BPort.
							// Non-numeric text throws and stops the read, leaving properties
							// assigned earlier already changed.
							if(bData == true)
							{
								DPort = Convert.ToUInt16(pxmlRead.Value);
							}
							else if(bPri == true)
							{
								PPort = Convert.ToUInt16(pxmlRead.Value);
							}
							else if(bEvent == true)
							{
								EPort = Convert.ToUInt16(pxmlRead.Value);
							}
							else if(bAlive == true)
							{
								APort = Convert.ToUInt16(pxmlRead.Value);
							}
							else
							{
								BPort = Convert.ToUInt16(pxmlRead.Value);
							}
							// The reader still sits on the text node, so the next pass steps past
							// it in the else branch.
							break;
						case "LogFile":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}

							// With no channel flag set there is no target, so the text is read and
							// discarded.
							if(bData == true)
							{
								DLogFile = pxmlRead.Value;
							}
							else if(bPri == true)
							{
								PLogFile = pxmlRead.Value;
							}
							else if(bEvent == true)
							{
								ELogFile = pxmlRead.Value;
							}
							else if(bAlive == true)
							{
								ALogFile = pxmlRead.Value;
							}
							break;
						case "ControlFile":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							ControlFile = pxmlRead.Value;
							break;
						case "StreamFile":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							StreamFile = pxmlRead.Value;
							break;
						case "Address":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							Address = pxmlRead.Value;
							break;
						case "FriendlyName":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							FriendlyName = pxmlRead.Value;
							break;
						case "HeadSerialNumber":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							HeadSerialNumber = pxmlRead.Value;
							break;
						case "Client":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							Client = pxmlRead.Value;
							break;
						case "Pendant":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							Pendant = pxmlRead.Value;
							break;
						case "User":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							User = pxmlRead.Value;
							break;
						case "Admin":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							Admin = pxmlRead.Value;
							break;
						case "EnableStreamToFile":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							// Convert.ToBoolean accepts "True" or "False" in any letter case,
							// which matches what bool.ToString writes; other text throws
							// FormatException.
							EnableStreamToFile = Convert.ToBoolean(pxmlRead.Value);
							break;
						case "LocalMode":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							LocalMode = Convert.ToBoolean(pxmlRead.Value);
							break;
						case "BreakOK":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							BreakOK = Convert.ToBoolean(pxmlRead.Value);
							break;
						case "LoggingLevel":
							pxmlRead.Read();

							if(pxmlRead.NodeType != XmlNodeType.Text)
							{
								continue;
							}
							LoggingLevel = Convert.ToUInt16(pxmlRead.Value);
							break;
                        case "PendantPortSpeed":
                            pxmlRead.Read();

                            if (pxmlRead.NodeType != XmlNodeType.Text)
                            {
                                continue;
                            }
                            PendantPortSpeed = Convert.ToInt32(pxmlRead.Value);
                            break;
                        case "APIPortSpeed":
                            pxmlRead.Read();

                            if (pxmlRead.NodeType != XmlNodeType.Text)
                            {
                                continue;
                            }
                            APIPortSpeed = Convert.ToInt32(pxmlRead.Value);
                            break;
                        case "MotionPortSpeed":
                            pxmlRead.Read();

                            if (pxmlRead.NodeType != XmlNodeType.Text)
                            {
                                continue;
                            }
                            MotionPortSpeed = Convert.ToInt32(pxmlRead.Value);
                            break;
						// Any other element is stepped into with one Read, so its children are
						// still examined. Element names match case-sensitively.
						default:
							pxmlRead.Read();
							break;
					}
				}
				else
				{
					if(!pxmlRead.Read())
					{
						break;
					}
				}
			}
		}
		#endregion

		#region IBaseXmlWriter Functions

		/// <summary>
		/// The string forms hand this object to XmlHelper; the parameterless form passes an indent
		/// of 0.
		/// </summary>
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
		/// Writes six sibling sections in a fixed order, with values as element text. Ports and log
		/// files must stay inside their channel elements, because FromXML assigns them by the
		/// channel element read last. Whitespace is written by hand: each child is preceded by a
		/// line break, the indent that XmlHelper.Indent gives for puiTabIndent, and two tabs.
		/// </summary>
		public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
		{
			string strIndent = XmlHelper.Indent(puiTabIndent);

			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteStartElement(null, "DataChannel", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Port", DPort.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("ControlFile", ControlFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LogFile", DLogFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("EnableStreamToFile", EnableStreamToFile.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("StreamFile", StreamFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();

			poWrite.WriteWhitespace("\r\n" + strIndent);
			poWrite.WriteStartElement(null, "PriorityChannel", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Port", PPort.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LogFile", PLogFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();

			poWrite.WriteWhitespace("\r\n" + strIndent);
			poWrite.WriteStartElement(null, "EventChannel", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Port", EPort.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LogFile", ELogFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();

			poWrite.WriteWhitespace("\r\n" + strIndent);
			poWrite.WriteStartElement(null, "AliveChannel", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Port", APort.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LogFile", ALogFile);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();

			poWrite.WriteWhitespace("\r\n" + strIndent);
			poWrite.WriteStartElement(null, "BroadcastChannel", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Port", BPort.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Address", Address);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				// Retransmit carries its values as attributes. FromXML sends this first element to
				// the Sys pair only while SysType is "SysInfoData"; otherwise both elements land
				// in StatTime and StatType, and the second one wins.
				poWrite.WriteStartElement("Retransmit");
				poWrite.WriteAttributeString("type", SysType);
				poWrite.WriteAttributeString("time", SysTime.ToString());
				poWrite.WriteEndElement();
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteStartElement("Retransmit");
				poWrite.WriteAttributeString("type", StatType);
				poWrite.WriteAttributeString("time", StatTime.ToString());
				poWrite.WriteEndElement();
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();

			poWrite.WriteWhitespace("\r\n" + strIndent);
			// Settings holds identity, access, serial speed and logging values, each as plain
			// element text.
			poWrite.WriteStartElement(null, "Settings", null);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("FriendlyName", FriendlyName);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("HeadSerialNumber", HeadSerialNumber);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LocalMode", LocalMode.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("BreakOK", BreakOK.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Client", Client);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Pendant", Pendant);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
                poWrite.WriteWhitespace("\t");
                poWrite.WriteElementString("PendantPortSpeed", PendantPortSpeed.ToString());
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
                poWrite.WriteWhitespace("\t");
                poWrite.WriteElementString("APIPortSpeed", APIPortSpeed.ToString());
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
                poWrite.WriteWhitespace("\t");
                poWrite.WriteElementString("MotionPortSpeed", MotionPortSpeed.ToString());
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("User", User);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("Admin", Admin);
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
				poWrite.WriteWhitespace("\t");
				poWrite.WriteElementString("LoggingLevel", LoggingLevel.ToString());
				poWrite.WriteWhitespace("\r\n" + strIndent + "\t");//2
			poWrite.WriteEndElement();
			poWrite.WriteWhitespace("\r\n" + strIndent);
		}

		/// <summary>
		/// The header gets Type "AdminData" and Version "1.0" from this class; both header and
		/// footer are written by XmlHelper.
		/// </summary>
		public void ToXMLHeader(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLHeader(poWrite, Type, Version);
		}

		public void ToXMLFooter(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLFooter(poWrite);
		}
		#endregion

		#endregion
	}
}
