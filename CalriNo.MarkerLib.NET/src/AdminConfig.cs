/*
 * Holds one set of administration settings: ports for the data, priority, event, alive and
 * broadcast channels, the broadcast address, two retransmit intervals, serial port modes and
 * speeds, passwords and logging limits. Each setting starts from the default in its field
 * initializer. ToXML writes every persisted property as an element of a hand-indented XML file,
 * and FromXML walks such a file node by node, assigning each recognized element's text back
 * through the same properties. FromXML matches on element names alone, so names must agree between
 * the two methods, and any element it does not find leaves its property at the current value. Both
 * methods report their outcome as an LECResponse code.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using Logging = CalriNo.SolbeLia.Logging;

namespace CalriNo.MarkerLib.NET
{
    public class AdminConfig : BaseConfiguration
    {
        /// <summary>
        /// The data, priority, event and alive ports default to 12200 through 12203. ToXML writes
        /// each one as the Port element inside its channel element, and FromXML routes a Port back
        /// by which channel element it saw last.
        /// </summary>
        int dataPortNum = 12200;
        /// <summary>
        /// Written as the ControlFile element of DataChannel; FromXML replaces it only when that
        /// element has text.
        /// </summary>
        string controlFile = "LECControlConfig.xml";
        /// <summary>
        /// False until set; Convert.ToString writes it as True or False, the forms
        /// Convert.ToBoolean reads back.
        /// </summary>
        bool enableStreamToFile;
        string streamFile = "StreamData.txt";
        int priorityPortNum = 12201;
        int eventPortNum = 12202;
        int alivePortNum = 12203;
        string broadcastAddress = "224.168.100.2";
        int broadcastPortNum = 11000;
        /// <summary>
        /// Paired with m_usSysType to form the time and type attributes of the first Retransmit
        /// element. On load, a Retransmit element fills these two fields only when its type
        /// attribute is exactly SysInfoData; any other type fills statTime and m_strStatType
        /// instead.
        /// </summary>
        int sysTime = 2;
        string m_usSysType = "SysInfoData";
        /// <summary>
        /// Paired with m_strStatType to form the second Retransmit element.
        /// </summary>
        int statTime = 2;
        string m_strStatType = "StatInfoData";
        string friendlyName = "LEC-1";
        /// <summary>
        /// Sixteen-character default, stored and reloaded as text with no length or digit check.
        /// </summary>
        string headSerialNumber = "0000000000000000";
        bool localMode = true;
        bool breakOK = true;
        /// <summary>
        /// Both this and factoryProtocol hold HostTypes member names as strings, so they serialize
        /// as plain text; ClientType and FactoryProtocolType convert them to and from the enum.
        /// </summary>
        string client = HostTypes.HostLANStream.ToString();
        string factoryProtocol = HostTypes.HostNone.ToString();
        /// <summary>
        /// Empty by default, so ToXML writes empty elements for these modes. On reading such an
        /// element FromXML finds no text node and keeps the value the object already holds.
        /// </summary>
        string com1Mode = string.Empty;
        string com2Mode = string.Empty;
        string com3Mode = string.Empty;
        string com4Mode = string.Empty;
        /// <summary>
        /// All four serial speeds default to 38400 and round-trip through Convert.ToString and
        /// Convert.ToInt32.
        /// </summary>
        int com1Speed = 38400;
        int com2Speed = 38400;
        int com3Speed = 38400;
        int com4Speed = 38400;
        /// <summary>
        /// Saved under Settings as the User and Admin elements respectively.
        /// </summary>
        string userPassword = "";
        string adminPassword = "";
        string timeZone = "";
        bool useDST;
        /// <summary>
        /// Zero by default; LoggingLevel, MaxLogSize and NewLogAtBoot are the last three elements
        /// written under Settings.
        /// </summary>
        int loggingLevel;
        int maxLogSize = 20000;
        bool newLogAtBoot;

        /// <summary>
        /// Sets the base-class type name and revision that identify this kind of configuration.
        /// </summary>
        public AdminConfig()
        {
            configType = "AdminData";
            configVersion = "1.0";
        }

        /// <summary>
        /// Returns the base class's DisplayName, so anything that calls ToString shows that name
        /// instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
        //
        // Data Channel
        //
        public int DataPortNum
        {
            get { return dataPortNum; }
            set { dataPortNum = value; }
        }
        public string ControlFile
        {
            get { return controlFile; }
            set { controlFile = value; }
        }

        public bool EnableStreamToFile
        {
            get { return enableStreamToFile; }
            set { enableStreamToFile = value; }
        }

        public string StreamFile
        {
            get { return streamFile; }
            set { streamFile = value; }
        }

        //
        // Priority Channel
        //

        public int PriorityPortNum
        {
            get { return priorityPortNum; }
            set { priorityPortNum = value; }
        }

        // 
        // Event Channel
        //

        public int EventPortNum
        {
            get { return eventPortNum; }
            set { eventPortNum = value; }
        }

        // 
        // Alive Channel
        //

        public int AlivePortNum
        {
            get { return alivePortNum; }
            set { alivePortNum = value; }
        }

        public string BroadcastAddress
        {
            get { return broadcastAddress; }
            set { broadcastAddress = value; }
        }

        //
        // Broadcast Channel
        //

        public int BroadcastPortNum
        {
            get { return broadcastPortNum; }
            set { broadcastPortNum = value; }
        }

        public int SysTime
        {
            get { return sysTime; }
            set { sysTime = value; }
        }

        public string SysType
        {
            get { return m_usSysType; }
            set { m_usSysType = value; }
        }

        public int StatTime
        {
            get { return statTime; }
            set { statTime = value; }
        }

        public string StatType
        {
            get { return m_strStatType; }
            set { m_strStatType = value; }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        public string HeadSerialNumber
        {
            get { return headSerialNumber; }
            set { headSerialNumber = value; }
        }
        public bool LocalMode
        {
            get { return localMode; }
            set { localMode = value; }
        }

        public bool BreakOK
        {
            get { return breakOK; }
            set { breakOK = value; }
        }

        public string Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException when Client holds text that
        /// names no HostTypes member; this can happen because the Client setter and FromXML store
        /// text unchecked. The setter stores the member name, so setting HostTypes.HostNone stores
        /// HostNone, which parses back to the same member.
        /// </summary>
        public HostTypes ClientType
        {
            get
            {
                return (HostTypes)Enum.Parse(typeof(HostTypes), client);
            }
            set
            {
                client = value.ToString();
            }
        }

        public string FactoryProtocol
        {
            get { return factoryProtocol; }
            set { factoryProtocol = value; }
        }

        /// <summary>
        /// Same conversion as ClientType, applied to the factoryProtocol text; the default text
        /// parses to HostTypes.HostNone.
        /// </summary>
        public HostTypes FactoryProtocolType
        {
            get
            {
                return (HostTypes)Enum.Parse(typeof(HostTypes), factoryProtocol);
            }
            set
            {
                factoryProtocol = value.ToString();
            }
        }

        public string COM1Mode
        {
            get { return com1Mode; }
            set { com1Mode = value; }
        }

        public string COM2Mode
        {
            get { return com2Mode; }
            set { com2Mode = value; }
        }

        public string COM3Mode
        {
            get { return com3Mode; }
            set { com3Mode = value; }
        }

        public string COM4Mode
        {
            get { return com4Mode; }
            set { com4Mode = value; }
        }

        public int COM1Speed
        {
            get { return com1Speed; }
            set { com1Speed = value; }
        }

        public int COM2Speed
        {
            get { return com2Speed; }
            set { com2Speed = value; }
        }

        public int COM3Speed
        {
            get { return com3Speed; }
            set { com3Speed = value; }
        }

        public int COM4Speed
        {
            get { return com4Speed; }
            set { com4Speed = value; }
        }

        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public string AdminPassword
        {
            get { return adminPassword; }
            set { adminPassword = value; }
        }

        public string TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; }
        }

        public bool UseDST
        {
            get { return useDST; }
            set { useDST = value; }
        }

        public int LoggingLevel
        {
            get { return loggingLevel; }
            set { loggingLevel = value; }
        }

        public int MaxLogSize
        {
            get { return maxLogSize; }
            set { maxLogSize = value; }
        }

        public bool NewLogAtBoot
        {
            get { return newLogAtBoot; }
            set { newLogAtBoot = value; }
        }

        public override void Copy(BaseConfiguration obj)
        {

        }

        /// <summary>
        /// File.CreateText creates or truncates the file before the try block, so a failure to open
        /// it throws to the caller instead of returning FILE_IO_ERROR. The writer has no automatic
        /// formatting: every line break and tab comes from an explicit WriteWhitespace call, each
        /// prefixed with the string from XmlHelper.Indent(0).
        /// </summary>
        public override LECResponse ToXML(string fileName)
        {
            StreamWriter sw = File.CreateText(fileName);
            XmlTextWriter xmlWriter = new XmlTextWriter(sw);
            string sws;

            try
            {
                sws = XmlHelper.Indent(0);

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteWhitespace("\r\n");
                // Root element; its type and rev attributes carry ConfigType and Version.
                xmlWriter.WriteStartElement("Data");
                xmlWriter.WriteAttributeString("type", this.ConfigType);
                xmlWriter.WriteAttributeString("rev", this.Version);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteStartElement("DataChannel");
                // Children of a channel element are preceded by the prefix, a line break and two
                // tabs, from this pair of WriteWhitespace calls; the closing tag of the channel
                // gets only one tab.
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Port", Convert.ToString(this.DataPortNum));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("ControlFile", this.ControlFile);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                // Written empty. FromXML has no case for LogFile, so on load this element only
                // passes through the default case.
                xmlWriter.WriteElementString("LogFile", String.Empty);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("EnableStreamToFile", Convert.ToString(this.EnableStreamToFile));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("StreamFile", this.StreamFile);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                xmlWriter.WriteStartElement("PriorityChannel");
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Port", Convert.ToString(this.PriorityPortNum));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("LogFile", String.Empty);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                xmlWriter.WriteStartElement("EventChannel");
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Port", Convert.ToString(this.EventPortNum));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("LogFile", String.Empty);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                xmlWriter.WriteStartElement("AliveChannel");
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Port", Convert.ToString(this.AlivePortNum));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("LogFile", String.Empty);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                xmlWriter.WriteStartElement("BroadcastChannel");
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Port", Convert.ToString(this.BroadcastPortNum));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Address", this.BroadcastAddress);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                // The two Retransmit elements share a name and differ only in their attributes.
                // FromXML tells them apart by whether type equals SysInfoData, so SysType must
                // keep that value for this element to load back into SysTime and SysType.
                xmlWriter.WriteStartElement("Retransmit");
                xmlWriter.WriteAttributeString("type", SysType);
                xmlWriter.WriteAttributeString("time", SysTime.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteStartElement("Retransmit");
                xmlWriter.WriteAttributeString("type", StatType);
                xmlWriter.WriteAttributeString("time", StatTime.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                // The element names under Settings are the exact strings FromXML switches on; for
                // example, User and Admin carry the two passwords.
                xmlWriter.WriteStartElement("Settings");
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("FriendlyName", this.FriendlyName);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("HeadSerialNumber", this.HeadSerialNumber);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("LocalMode", this.LocalMode.ToString());
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("BreakOK", this.BreakOK.ToString());
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Client", this.Client);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("FactoryProtocol", this.FactoryProtocol);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM1Mode", this.COM1Mode);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM2Mode", this.COM2Mode);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM3Mode", this.COM3Mode);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM4Mode", this.COM4Mode);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM1Speed", Convert.ToString(this.COM1Speed));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM2Speed", Convert.ToString(this.COM2Speed));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM3Speed", Convert.ToString(this.COM3Speed));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("COM4Speed", Convert.ToString(this.COM4Speed));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("User", this.UserPassword);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("Admin", this.AdminPassword);
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("LoggingLevel", Convert.ToString(LoggingLevel));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("MaxLogSize", Convert.ToString(MaxLogSize));
                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteWhitespace("\t");
                xmlWriter.WriteElementString("NewLogAtBoot", Convert.ToString(NewLogAtBoot));

                xmlWriter.WriteWhitespace("\r\n" + sws + "\t");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteWhitespace("\r\n" + sws);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                // Closing the XML writer flushes its buffered output; the file is complete only
                // after this call.
                xmlWriter.Close();
                sw.Close();
            }
            catch
            {
                // Any exception during writing lands here. CreateText has already truncated the
                // file, so it may hold partial XML, and the exception detail is dropped in favour
                // of FILE_IO_ERROR.
                if (xmlWriter != null)
                    xmlWriter.Close();

                if (sw != null)
                    sw.Close();

                return LECResponse.FILE_IO_ERROR;
            }

            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// Reads the file with a forward-only XmlTextReader and has no try block, so a malformed
        /// document or an unparsable value throws out of this method. Returns FILE_MISSING when the
        /// path does not exist. Otherwise it returns SUCCESS once it reaches the end of the
        /// document, even if it found no known element.
        /// </summary>
        public override LECResponse FromXML(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Logging.Instance.Log(LoggingFlag.APP_INFO, "AdminConfig " + fileName + "missing");
                return LECResponse.FILE_MISSING;
            }
            StreamReader sr = new StreamReader(fileName);

            if (sr == null)
            {
                Logging.Instance.Log(LoggingFlag.APP_INFO, "AdminConfig " + fileName + "failed to open");
                return LECResponse.FILE_MISSING;
            }
            XmlTextReader reader = new XmlTextReader(sr);
            // A null resolver stops the reader from fetching external DTDs or entities that the
            // file refers to.
            reader.XmlResolver = null;
            // At most one of these flags is true at a time, and it records which channel element a
            // later Port belongs to. BroadcastChannel and Settings clear all four, so a Port
            // inside them, or before any channel element, fills BroadcastPortNum.
            bool dataChannel = false;
            bool priorityChannel = false;
            bool eventChannel = false;
            bool aliveChannel = false;
            // Each element case moves the reader itself and then uses continue, which skips the
            // Read at the bottom, so the next pass examines the node that case landed on. Any
            // other node falls through to the bottom Read, including the initial state before
            // anything has been read. The loop ends when Read reports end of input.
            while (true)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Matching uses the element name only, regardless of nesting, so for example
                    // an Address element anywhere in the file sets BroadcastAddress.
                    switch (reader.Name)
                    {
                        // The channel cases only switch the flags and step into the element's
                        // content; its children are handled on later passes.
                        case "DataChannel":
                            dataChannel = true;
                            priorityChannel = false;
                            eventChannel = false;
                            aliveChannel = false;
                            reader.Read();
                            continue;
                        case "PriorityChannel":
                            dataChannel = false;
                            priorityChannel = true;
                            eventChannel = false;
                            aliveChannel = false;
                            reader.Read();
                            continue;
                        case "EventChannel":
                            dataChannel = false;
                            priorityChannel = false;
                            eventChannel = true;
                            aliveChannel = false;
                            reader.Read();
                            continue;
                        case "AliveChannel":
                            dataChannel = false;
                            priorityChannel = false;
                            eventChannel = false;
                            aliveChannel = true;
                            reader.Read();
                            continue;
                        case "BroadcastChannel":
                            dataChannel = false;
                            priorityChannel = false;
                            eventChannel = false;
                            aliveChannel = false;
                            reader.Read();
                            continue;
                        case "Settings":
                            dataChannel = false;
                            priorityChannel = false;
                            eventChannel = false;
                            aliveChannel = false;
                            reader.Read();
                            continue;
                        case "Retransmit":
                            // GetAttribute returns null for a missing attribute, and
                            // Convert.ToUInt16 turns null into 0, so type SysInfoData with no time
                            // sets SysTime to 0. Non-numeric time text, or text outside 0 to
                            // 65535, throws. Example: type StatInfoData with time 5 sets StatTime
                            // to 5 and StatType to StatInfoData.
                            if (reader.GetAttribute("type") == "SysInfoData")
                            {
                                SysTime = Convert.ToUInt16(reader.GetAttribute("time"));
                                SysType = reader.GetAttribute("type");
                            }
                            else
                            {
                                StatTime = Convert.ToUInt16(reader.GetAttribute("time"));
                                StatType = reader.GetAttribute("type");
                            }
                            reader.Read();
                            continue;
                        // Read moves to the element's first child; an empty Port gives no text
                        // node, so the port keeps its value. With text, such as 12201 under
                        // PriorityChannel, Convert.ToInt32 parses it into the port chosen by the
                        // flags. The reader is left on the text node, which the next pass skips
                        // through the bottom Read.
                        case "Port":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            if (dataChannel)
                            {
                                DataPortNum = Convert.ToInt32(reader.Value);
                            }
                            else if(priorityChannel)
                            {
                                PriorityPortNum = Convert.ToInt32(reader.Value);
                            }
                            else if (eventChannel)
                            {
                                EventPortNum = Convert.ToInt32(reader.Value);
                            }
                            else if (aliveChannel)
                            {
                                AlivePortNum = Convert.ToInt32(reader.Value);
                            }
                            else
                            {
                                BroadcastPortNum = Convert.ToInt32(reader.Value);
                            }
                            continue;
                        // Every value element follows the same pattern: step to its child, keep
                        // the current value if that child is not text, otherwise assign the text.
                        case "ControlFile":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            ControlFile = reader.Value;
                            continue;
                        case "EnableStreamToFile":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            // Convert.ToBoolean accepts True or False in any letter case, as
                            // Boolean.ToString writes them, and throws FormatException on any
                            // other text.
                            this.EnableStreamToFile = Convert.ToBoolean(reader.Value);
                            continue;
                        case "StreamFile":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.StreamFile = reader.Value;
                            continue;
                        case "Address":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.BroadcastAddress = reader.Value;
                            continue;
                        case "FriendlyName":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.FriendlyName = reader.Value;
                            continue;
                        case "HeadSerialNumber":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.HeadSerialNumber = reader.Value;
                            continue;
                        case "LocalMode":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.LocalMode = Convert.ToBoolean(reader.Value);
                            continue;
                        case "BreakOK":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.BreakOK = Convert.ToBoolean(reader.Value);
                            continue;
                        case "Client":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            // Stored without checking; a name that is not a HostTypes member fails
                            // only when ClientType is read.
                            this.Client = reader.Value;
                            continue;
                        case "FactoryProtocol":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.FactoryProtocol = reader.Value;
                            continue;
                        case "COM1Mode":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM1Mode = reader.Value;
                            continue;
                        case "COM2Mode":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM2Mode = reader.Value;
                            continue;
                        case "COM3Mode":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM3Mode = reader.Value;
                            continue;
                        case "COM4Mode":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM4Mode = reader.Value;
                            continue;
                        case "COM1Speed":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM1Speed = Convert.ToInt32(reader.Value);
                            continue;
                        case "COM2Speed":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM2Speed = Convert.ToInt32(reader.Value);
                            continue;
                        case "COM3Speed":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM3Speed = Convert.ToInt32(reader.Value);
                            continue;
                        case "COM4Speed":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.COM4Speed = Convert.ToInt32(reader.Value);
                            continue;
                        case "User":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.UserPassword = reader.Value;
                            continue;
                        case "Admin":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.AdminPassword = reader.Value;
                            continue;
                        case "LoggingLevel":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.LoggingLevel = Convert.ToInt32(reader.Value);
                            continue;
                        case "MaxLogSize":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.MaxLogSize = Convert.ToInt32(reader.Value);
                            continue;
                        case "NewLogAtBoot":
                            reader.Read();
                            if (reader.NodeType != XmlNodeType.Text)
                                continue;

                            this.NewLogAtBoot = Convert.ToBoolean(reader.Value);
                            continue;
                        // Elements with no case, such as the Data root and LogFile, are advanced
                        // by one node, so their children are still examined on later passes.
                        default:
                            reader.Read();
                            continue;
                    }
                }
                if (!reader.Read())
                    break;
            }

            reader.Close();
            sr.Close();
            return LECResponse.SUCCESS;
        }
    }
}
