/*
 * Holds one device's system information with preset defaults: version strings, serial numbers,
 * storage paths and sizes, network settings, a friendly name and a job name. Text values are kept
 * in byte buffers, ASCII for most and UTF-16 for the two names, and the string properties encode
 * on set and decode on get. Type, Version and DefaultFileName override BaseConfig members and
 * identify the data as "SysInfoData" version 1.0. The StreamReader and string forms of FromXML
 * wrap their input in an XmlTextReader and pass it to the third form, which walks the document and
 * throws FormatException when a Data element's type attribute differs from Type.
 */
namespace CalriNo.LECCommonLib
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using CalriNo;

    public class SysInfoReader : BaseConfig, IBaseXmlReader
    {
        // State code member values
        private LECDefinitions.ConnectionStatus m_uiStateCode;

        // last error
        private uint m_uiLastError;

        // file variable member values
        private uint m_uiFreeUSBStorage;
        private string m_strDefaultFileName = "";

        // Version
        private string m_strType = "SysInfoData";
        /// <summary>
        /// Reported through Version; FromXML compares only the type attribute and never a version.
        /// </summary>
        private string m_strVersion = "1.0";

        // version and memory values
        protected byte[] m_byteStreamVersion = new ASCIIEncoding().GetBytes("StreamVersion=2");
        /// <summary>
        /// Defaults are ASCII byte images of the text shown; each getter decodes the buffer from
        /// its start for the length the ValueLength extension returns over the whole buffer.
        /// </summary>
        protected byte[] m_byteManufactureSerialNumber = new ASCIIEncoding().GetBytes("0000000000000000");
        protected byte[] m_bytePlatformVersion = new ASCIIEncoding().GetBytes("4.2.0");
        protected byte[] m_byteApplicationVersion = new ASCIIEncoding().GetBytes("1.0.0");
        protected byte[] m_byteObjectExtensionVersion = new ASCIIEncoding().GetBytes("1.0.0");
        protected byte[] m_byteFPGAFirmwareVersion = new ASCIIEncoding().GetBytes("20060101");

        // memory values
        protected byte[] m_bytePermStoragePath = new ASCIIEncoding().GetBytes("");
        protected byte[] m_byteUSBStoragePath = new ASCIIEncoding().GetBytes("");
        private uint m_uiFreeTempStorage = 24000;
        private uint m_uiFreePermStorage = 32000;

        // net values
        protected byte[] m_byteMACAddress = new ASCIIEncoding().GetBytes("00:00:00:00:00:00");
        /// <summary>
        /// IPAddress values are kept as objects and handed back unchanged, without the byte-buffer
        /// encoding of the text fields; the setters store whatever they are given, null included.
        /// </summary>
        private System.Net.IPAddress m_ipNetMask = System.Net.IPAddress.Parse("255.255.255.255");
        private uint m_uiNetAssignType = 1;
        private System.Net.IPAddress m_ipAddress = System.Net.IPAddress.Parse("127.0.0.1");
        private System.Net.IPAddress m_ipConnectedAddress = System.Net.IPAddress.Parse("0.0.0.0");

        // node configuration
        protected byte[] m_byteFriendlyName = new UnicodeEncoding().GetBytes("LECDevice");
        /// <summary>
        /// UTF-16 little-endian buffers, two bytes per character, unlike the ASCII fields; the
        /// default "LECDevice" takes 18 bytes.
        /// </summary>
        protected byte[] m_byteConnectedJobName = new UnicodeEncoding().GetBytes("");

        // Port numbers
        private ulong m_ulTCPPortNumber = 8631;

        // serial numbers
        protected byte[] m_byteMarkHeadSerialNumber = new ASCIIEncoding().GetBytes("0000000000000000");

        // Node Display Names
        private static readonly string m_strDisplayName = "System Information";

        /// <summary>
        /// Initializes a new instance of the SysInfoReader class
        /// </summary>
        public SysInfoReader()
        {
        }

        /// <summary>
        /// Gets DefaultFileName
        /// </summary>
        public override string DefaultFileName
        {
            get { return this.m_strDefaultFileName; }
        }

        /// <summary>
        /// Gets Type
        /// </summary>
        public override string Type
        {
            // FromXML compares a Data element's type attribute with this value.
            get { return this.m_strType; }
        }

        /// <summary>
        /// Gets Version
        /// </summary>
        public override string Version
        {
            get { return this.m_strVersion; }
        }

        /// <summary>
        /// Gets DisplayName
        /// </summary>
        public static string DisplayName
        {
            get { return m_strDisplayName; }
        }

        /// <summary>
        /// Gets or Sets StreamVersion
        /// </summary>
        public string StreamVersion
        {
            get
            {
                // The decoded string covers only the bytes up to the ValueLength count, not
                // necessarily the whole buffer.
                return Encoding.ASCII.GetString(this.m_byteStreamVersion, 0, this.m_byteStreamVersion.ValueLength(0, this.m_byteStreamVersion.Length, Encoding.ASCII));
            }

            set
            {
                // ASCIIEncoding turns each non-ASCII character into '?', so only pure ASCII values
                // come back unchanged; a null value makes GetBytes throw ArgumentNullException,
                // and the same applies to every ASCII setter in this class.
                this.m_byteStreamVersion = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets Manufacture Serial Number
        /// </summary>
        public string ManufactureSerialNumber
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteManufactureSerialNumber, 0, this.m_byteManufactureSerialNumber.ValueLength(0, this.m_byteManufactureSerialNumber.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteManufactureSerialNumber = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets Platform version
        /// </summary>
        public string PlatformVersion
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_bytePlatformVersion, 0, this.m_bytePlatformVersion.ValueLength(0, this.m_bytePlatformVersion.Length, Encoding.ASCII));
            }

            set
            {
                this.m_bytePlatformVersion = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets Application version
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteApplicationVersion, 0, this.m_byteApplicationVersion.ValueLength(0, this.m_byteApplicationVersion.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteApplicationVersion = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets Object Extension version
        /// </summary>
        public string ObjectExtensionVersion
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteObjectExtensionVersion, 0, this.m_byteObjectExtensionVersion.ValueLength(0, this.m_byteObjectExtensionVersion.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteObjectExtensionVersion = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets FPGA Firmware version
        /// </summary>
        public string FPGAFirmwareVersion
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteFPGAFirmwareVersion, 0, this.m_byteFPGAFirmwareVersion.ValueLength(0, this.m_byteFPGAFirmwareVersion.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteFPGAFirmwareVersion = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets StateCode
        /// </summary>
        public LECDefinitions.ConnectionStatus StateCode
        {
            // Until set, this holds the ConnectionStatus value whose numeric form is zero, because
            // the field has no initializer.
            get { return this.m_uiStateCode; }
            set { this.m_uiStateCode = value; }
        }

        /// <summary>
        /// Gets or Sets LastError
        /// </summary>
        public uint LastError
        {
            get { return this.m_uiLastError; }
            set { this.m_uiLastError = value; }
        }

        /// <summary>
        /// Gets or Sets PermStoragePath
        /// </summary>
        public string PermStoragePath
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_bytePermStoragePath, 0, this.m_bytePermStoragePath.ValueLength(0, this.m_bytePermStoragePath.Length, Encoding.ASCII));
            }

            set
            {
                this.m_bytePermStoragePath = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets USBStoragePath
        /// </summary>
        public string USBStoragePath
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteUSBStoragePath, 0, this.m_byteUSBStoragePath.ValueLength(0, this.m_byteUSBStoragePath.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteUSBStoragePath = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets FreeTempStorage
        /// </summary>
        public uint FreeTempStorage
        {
            get { return this.m_uiFreeTempStorage; }
            set { this.m_uiFreeTempStorage = value; }
        }

        /// <summary>
        /// Gets or Sets FreePermStorage
        /// </summary>
        public uint FreePermStorage
        {
            get { return this.m_uiFreePermStorage; }
            set { this.m_uiFreePermStorage = value; }
        }

        /// <summary>
        /// Gets or Sets FreeUSBStorage
        /// </summary>
        public uint FreeUSBStorage
        {
            // Starts at zero, unlike the temporary and permanent storage values, which have preset
            // defaults.
            get { return this.m_uiFreeUSBStorage; }
            set { this.m_uiFreeUSBStorage = value; }
        }

        /// <summary>
        /// Gets or Sets NodeMACAddress
        /// </summary>
        public string NodeMACAddress
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteMACAddress, 0, this.m_byteMACAddress.ValueLength(0, this.m_byteMACAddress.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteMACAddress = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets NetMask
        /// </summary>
        public System.Net.IPAddress NetMask
        {
            get { return this.m_ipNetMask; }
            set { this.m_ipNetMask = value; }
        }

        /// <summary>
        /// Gets or Sets NetAssignType
        /// </summary>
        public uint NetAssignType
        {
            get { return this.m_uiNetAssignType; }
            set { this.m_uiNetAssignType = value; }
        }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        public System.Net.IPAddress Address
        {
            get { return this.m_ipAddress; }
            set { this.m_ipAddress = value; }
        }

        /// <summary>
        /// Gets or Sets ConnectedAddress
        /// </summary>
        public System.Net.IPAddress ConnectedAddress
        {
            get { return this.m_ipConnectedAddress; }
            set { this.m_ipConnectedAddress = value; }
        }

        /// <summary>
        /// Gets or Sets FriendlyName
        /// </summary>
        public string FriendlyName
        {
            get
            {
                // The stored UTF-16 bytes are converted to ASCII before decoding, so non-ASCII
                // characters come back as '?'; for example, "LECDevice" goes from 18 stored bytes
                // to 9.
                byte[] byteUni = Encoding.Convert(Encoding.Unicode, System.Text.Encoding.ASCII, this.m_byteFriendlyName);
                string strVal = Encoding.ASCII.GetString(byteUni, 0, byteUni.ValueLength(0, byteUni.Length, Encoding.ASCII));
                // Trailing NUL characters are removed here; the ConnectedJobName getter does not
                // do this.
                return strVal.TrimEnd('\0');
            }

            set
            {
                // Stored as UTF-16, so the buffer is twice as long as the character count.
                this.m_byteFriendlyName = new UnicodeEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets ConnectedJobName
        /// </summary>
        public string ConnectedJobName
        {
            get
            {
                // Same UTF-16 to ASCII conversion as FriendlyName, but trailing NUL characters are
                // not trimmed.
                byte[] byteUni = Encoding.Convert(Encoding.Unicode, System.Text.Encoding.ASCII, this.m_byteConnectedJobName);
                return Encoding.ASCII.GetString(byteUni, 0, byteUni.ValueLength(0, byteUni.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteConnectedJobName = new UnicodeEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// Gets or Sets TCPPortNumber
        /// </summary>
        public ulong TCPPortNumber
        {
            get { return this.m_ulTCPPortNumber; }
            set { this.m_ulTCPPortNumber = value; }
        }

        /// <summary>
        /// Gets or Sets MarkHeadSerialNumber
        /// </summary>
        public string MarkHeadSerialNumber
        {
            get
            {
                return Encoding.ASCII.GetString(this.m_byteMarkHeadSerialNumber, 0, this.m_byteMarkHeadSerialNumber.ValueLength(0, this.m_byteMarkHeadSerialNumber.Length, Encoding.ASCII));
            }

            set
            {
                this.m_byteMarkHeadSerialNumber = new ASCIIEncoding().GetBytes(value);
            }
        }

        /// <summary>
        /// FromXML - From Stream
        /// </summary>
        /// <param name="poData">System information data</param>
        public void FromXML(StreamReader poData)
        {
            XmlTextReader xmlRead = new XmlTextReader(poData);
            // A null resolver keeps the reader from fetching external DTDs or entities that the
            // input refers to.
            xmlRead.XmlResolver = null;
            this.FromXML(xmlRead);
            xmlRead.Close();
        }

        /// <summary>
        /// FromXML - From String
        /// </summary>
        /// <param name="pstrData">System information data</param>
        public void FromXML(string pstrData)
        {
            StringReader the = new StringReader(pstrData);
            XmlTextReader xmlRead = new XmlTextReader(the);
            xmlRead.XmlResolver = null;
            this.FromXML(xmlRead);
            xmlRead.Close();
            the.Close();
        }

        /// <summary>
        /// FromXML - Actually does the processing
        /// </summary>
        /// <param name="pxmlRead">XmlTextReader</param>
        public void FromXML(XmlTextReader pxmlRead)
        {
            // A new reader starts before the first node, with NodeType None, so the first pass
            // takes the else branch and Read moves onto the first node. After that, elements go
            // through the switch and every other node through the else branch; the loop ends only
            // when Read in the else branch returns false at the end of input.
            while (true)
            {
                if (pxmlRead.NodeType == XmlNodeType.Element)
                {
                    string strElement = pxmlRead.Name;
                    // Element names are matched case-sensitively, so only "Data" triggers the type
                    // check.
                    switch (strElement)
                    {
                        // Read into the data element to ID data format
                        case "Data":
                            {
                                // The attribute value must equal Type, "SysInfoData"; any other
                                // value throws a FormatException naming both values.
                                string strType = pxmlRead.GetAttribute("type");
                                if (strType.CompareTo(this.Type) != 0)
                                {
                                    throw new System.FormatException("Parsing " + strType + " when expecting " + this.Type);
                                }

                                // The result of this Read is not checked; at the end of input
                                // NodeType becomes None, and the else branch then ends the loop on
                                // the next pass.
                                pxmlRead.Read();
                                break;
                            }
                        default:
                            {
                                // Any other element is passed over with a single Read, so its
                                // children are visited on later passes and a nested Data element
                                // is checked as well.
                                pxmlRead.Read();
                                break;
                            }
                    }
                }
                else
                {
                    if (!pxmlRead.Read())
                    {
                        break;
                    }
                }
            }
        }
    }
}
