namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Net.NetworkInformation;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;

    using System.Collections.Generic;

    using CalriNo.LocalizedStrings;
    using CalriNo.LECDefinitions;
    using CalriNo.LECCommonLib;
    using APIEthernetCommands = CalriNo.LECCommonLib.APICommands;

    /// <summary>
    /// Manages LEC device detected over TCP/IP
    /// </summary>
    public sealed class DetectedDeviceEthernet : BaseDetectedDevice
    {
        #region Member Variables

        private int clientPort;
        private LECNetworkShareList networkShareList;
        private bool allowDeviceIPAddressChange;

        // MAC Address
        private string macAddress = "00:00:00:00:00:00";

        private readonly int genericAPITimeout = 1 * 1000; // 1 second
        private readonly int connectToAPITimeout = 5 * 1000; // 5 seconds
        private readonly int takeHostControlTimeout = 10 * 1000; // 10 seconds
        private readonly int releaseHostControlTimeout = 5 * 1000; // 5 seconds
        private readonly int setNodeNameTimeout = 5 * 1000; // 5 seconds
        private readonly int setLocalIPTimeout = 5 * 1000; // 5 seconds
        private readonly int getLocalIPTimeout = 1 * 1000; // 1 seconds
        private readonly int setNetMaskTimeout = 5 * 1000; // 5 seconds
        private readonly int getNetMaskTimeout = 1 * 1000; // 1 second
        private readonly int setGatewayTimeout = 5 * 1000; // 5 seconds
        private readonly int getGatewayTimeout = 1 * 1000; // 1 second
        private readonly int setDHCPModeTimeout = 5 * 1000; // 5 seconds
        private readonly int getDHCPModeTimeout = 20 * 1000; // 20 seconds
        private readonly int getDiskSpaceTimeout = 2 * 1000; // 2 seconds
        private readonly int getLaserListTimeout = 20 * 1000; // 20 seconds
        private readonly int getActiveLaserTimeout = 20 * 1000; // 20 seconds
        private readonly int loadLaserFileTimeout = 20 * 1000; // 20 seconds
        private readonly int getLensListTimeout = 20 * 1000; // 20 seconds
        private readonly int getActiveLensTimeout = 20 * 1000; // 20 seconds
        private readonly int loadLensFileTimeout = 20 * 1000; // 20 seconds
        private readonly int getActiveMotionTimeout = 20 * 1000; // 20 seconds
        private readonly int loadMotionFileTimeout = 20 * 1000; // 20 seconds
        private readonly int getMotionListTimeout = 20 * 1000; // 20 seconds

        private readonly string motionFileNameOnDevice = "motioncfg.xml";

        private int firstPort = 12200;
        private IPAddress deviceIPAddress = IPAddress.Parse("0.0.0.0");
        private IPAddress netMask = IPAddress.Parse("0.0.0.0");
        private bool dhcpEnabled = true;
        private string adapterName = "";
        private string adapterFriendlyName = "";
        private string adapterDescription = "";
        private IPAddress adapterFirstIP = IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstNetmask = IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstGateway = IPAddress.Parse("0.0.0.0");
        private bool adapterDHCPEnabled = true;
        private string adapterMACAddress = "";
        private bool wireless = true;
        private string dnsSuffix = "";
        private IPAddress clientIPAddress = IPAddress.Parse("0.0.0.0");
        private int adapterIndex = -1;

        #endregion // Member Variables

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DetectedDeviceEthernet"/> class.
        /// </summary>
        public DetectedDeviceEthernet()
            : base()
        {
        }

        #endregion // Constructor & Destructor

        #region Overrides

        /// <summary>
        /// String representation for the instance.
        /// </summary>
        public override string ToString()
        {
            // DeviceID comes from GetDeviceID, which returns the MAC address, so two entries with
            // the same friendly name are told apart by MAC.
            return FriendlyName + " " + DeviceID;
        }

        /// <summary>
        /// This is used to populate the device tool tip in the tree.
        /// </summary>
        public override string GetToolTipText()
        {
            // Each tooltip line is a localized label followed by the current value, and lines are
            // joined with CR LF so the tree control wraps them.
            string ttt = LocStr.GetLocStr(408) + ": " + StateCode.ToString();
            ttt += "\r\n" + LocStr.GetLocStr(2158) + ": " + DeviceIPAddress.ToString();
            ttt += "\r\n" + LocStr.GetLocStr(3244) + ": " + DeviceID;
            ttt += "\r\n" + LocStr.GetLocStr(2159) + ": " + Convert.ToString(LastError);

            return ttt;
        }

        #endregion // Overrides

        #region Properties

        /// <summary>
        /// Returns the type of stream the detected device uses.
        /// </summary>
        /// <remarks>
        /// This exposes a value we can use to determine what kind
        /// of stream object we need to use to connect to the device.
        /// </remarks>
        [Browsable(false)]
        public override ClientType Stream
        {
            // This tells the caller which stream client type to build for the device.
            get { return ClientType.MarkerTCPIPClient; }
        }

        /// <summary>
        /// Returns the unique stream identification.
        /// </summary>
        /// <remarks>
        /// This is the device IP address.
        /// </remarks>
        [Browsable(false)]
        public override string StreamID
        {
            // The stream is keyed by the device IP address, so it changes whenever the IP property
            // or the "IPAddress" record is updated.
            get { return this.deviceIPAddress.ToString(); }
        }

        /// <summary>
        /// Gets the stream pipe supported by the detected device specified in this object instance.
        /// </summary>
        [Browsable(false)]
        public override string StreamPipe
        {
            // The pipe is the local adapter's first IP, not the device's IP.
            get { return this.adapterFirstIP.ToString(); }
        }

        /// <summary>
        /// Gets the first Port being used for logging, sockets, etc.
        /// </summary>
        [Browsable(false)]
        public override int FirstPort
        {
            get { return this.firstPort; }
        }

        /// <summary>
        /// Gets the Client Port being used for logging, sockets, etc.
        /// </summary>
        [Browsable(false)]
        public override int ClientPort
        {
            get { return this.clientPort; }
        }


        /// <summary>
        /// Returns the Library Driver full path & file name.
        /// </summary>
        [Browsable(false)]
        public override string DriverVersion
        {
            get { return this.driverVersion; }
        }

        /// <summary>
        /// Returns if the device is Remote or Local.
        /// </summary>
        [Browsable(false)]
        public override string DeviceLocation
        {
            get { return this.deviceLocation; }
        }

        /// <summary>
        /// Gets the IP address for the detected device.
        /// </summary>
        [GlobalizedCategory("CAT2,3293")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("2158")]
        [Description("2158")]
        public IPAddress DeviceIPAddress
        {
            get { return this.deviceIPAddress; }
            set
            {
                this.deviceIPAddress = value;
            }
        }

        /// <summary>
        /// Gets the Subnet Mask for the detected device.
        /// </summary>
        [GlobalizedCategory("CAT2,3293")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("3237")]
        [Description("3237")]
        public IPAddress NetMask
        {
            get { return this.netMask; }
        }

        /// <summary>
        /// Gets if DHCP is enabled.
        /// </summary>
        [GlobalizedCategory("CAT2,3293")]
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("3291")]
        [Description("3291")]
        public bool DHCPEnabled
        {
            get { return this.dhcpEnabled; }
        }

        /// <summary>
        /// Gets the adapter name
        /// </summary>
        [Browsable(false)]
        public string AdapterName
        {
            get { return this.adapterName; }
        }

        /// <summary>
        /// Gets the adapter friendly name
        /// </summary>
        [Browsable(false)]
        public string AdapterFriendlyName
        {
            get { return this.adapterFriendlyName; }
        }

        /// <summary>
        /// Gets the adapter description
        /// </summary>
        [Browsable(false)]
        public string AdapterDescription
        {
            get { return this.adapterDescription; }
        }

        /// <summary>
        /// Gets the adapter first(and likely only) IP address
        /// </summary>
        [Browsable(false)]
        public IPAddress AdapterFirstIP
        {
            get { return this.adapterFirstIP; }
        }

        /// <summary>
        /// Gets the adapter first(and likely only) netmask
        /// </summary>
        [Browsable(false)]
        public IPAddress AdapterFirstNetmask
        {
            get { return this.adapterFirstNetmask; }
        }

        /// <summary>
        /// Gets the adapter first(and likely only) gateway
        /// </summary>
        [Browsable(false)]
        public IPAddress AdapterFirstGateway
        {
            get { return this.adapterFirstGateway; }
        }

        /// <summary>
        /// Gets the adapter DHCP enabled
        /// </summary>
        [Browsable(false)]
        public bool AdapterDHCPEnabled
        {
            get { return this.adapterDHCPEnabled; }
        }

        /// <summary>
        /// Gets the adapter MAC address
        /// </summary>
        [Browsable(false)]
        public string AdapterMACAddress
        {
            get { return this.adapterMACAddress; }
        }

        /// <summary>
        /// Gets the adapter is a wireless connection
        /// </summary>
        [Browsable(false)]
        public bool Wireless
        {
            get { return this.wireless; }
        }

        /// <summary>
        /// Gets the DNS suffix
        /// </summary>
        [Browsable(false)]
        public string DNSSuffix
        {
            get { return this.dnsSuffix; }
        }

        /// <summary>
        /// Gets the NetworkShare list.
        /// </summary>
        [Browsable(false)]
        public LECNetworkShareList NetworkShareList
        {
            get { return this.networkShareList; }
        }

        /// <summary>
        /// Gets the IP address for the client.
        /// </summary>
        [GlobalizedCategory("CAT4,408")]
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("3238")]
        [Description("3238")]
        public IPAddress ClientIPAddress
        {
            get { return this.clientIPAddress; }
        }

        /// <summary>
        /// Gets the adapter index.
        /// </summary>
        [Browsable(false)]
        public int AdapterIndex
        {
            get { return adapterIndex; }
        }

        /// <summary>
        /// Gets the time this device needs between a MarkSoftBoot and an access attempt in milliseconds.
        /// </summary>
        [Browsable(false)]
        public int SoftBootTimeout
        {
            get
            {
                // This is the wait, in milliseconds, that SoftBoot hands to SendLine. The listed
                // models get 40000 ms (40 s) and every other model gets 20000 ms (20 s).
                switch (this.DeviceModel)
                {
                    case HardwareModel.MODEL_SCRIBOSS:
                    case HardwareModel.MODEL_SCRIBE:
                    case HardwareModel.MODEL_USMLE:
                    case HardwareModel.MODEL_D4S:
                        return 40000;
                    case HardwareModel.MODEL_MARKER:
                    default:
                        return 20000;
                }
            }
        }

        /// <summary>
        /// Gets whether or not the device supports scripting.
        /// </summary>
        [Browsable(false)]
        public override bool SupportsScripting
        {
            get
            {
                // Only the listed models report scripting support. Any model not named here,
                // including ones added to the enum later, reports false.
                switch (this.DeviceModel)
                {
                    case HardwareModel.MODEL_SCRIBOSS:
                    case HardwareModel.MODEL_SCRIBE:
                    case HardwareModel.MODEL_USMLE:
                    case HardwareModel.MODEL_D4S:
                        return true;
                    case HardwareModel.MODEL_MARKER:
                    default:
                        // invalid choices 
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the allow device IP address change flag.
        /// </summary>
        [Browsable(false)]
        public bool AllowDeviceIPAddressChange
        {
            get { return this.allowDeviceIPAddressChange; }
            set { this.allowDeviceIPAddressChange = value; }
        }

        /// <summary>
        /// Gets whether the device IP address can be changed.
        /// </summary>
        [Browsable(false)]
        public bool CanChangeDeviceIPAddress
        {
            // This is always false. It is passed to ConnectivityManager.GetIPAddressOptions each
            // time a local IP is resolved.
            get { return false; }
        }

        #endregion // Properties

        /// <summary>
        /// Converts a property information chunk to an object (value).
        /// </summary>
        /// <param name="byteArray">Bytes to parse.</param>
        /// <param name="propRecord">Parsed information from bytes.</param>
        /// <returns></returns>
        protected override LECResponse PropertyFromBytes(
            ref byte[] byteArray,
            ref LECPropertyHeader propRecord)
        {
            // Each record is matched by exact, case-sensitive name. Any name not handled here
            // falls through to the base class at the end.
            if (propRecord.propertyName.Equals("PlatformVersion"))
            {
                // String records are UTF-16 (Encoding.Unicode), and propRecord.size is a byte
                // count. For example, "1.2" takes 6 bytes.
                this.platformVersion = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("ApplicationVersion"))
            {
                this.applicationVersion = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("FreeTempStorage"))
            {
                // ToUInt32 reads 4 bytes from dataOffset in the machine's byte order, whatever
                // propRecord.size says.
                this.freeTempStorage = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("PermStoragePath"))
            {
                this.permStoragePath = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("FreePermStorage"))
            {
                this.freePermStorage = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("FreeUSBStorage"))
            {
                this.freeUSBStorage = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("MACAddress"))
            {
                this.macAddress = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("NetMask"))
            {
                // IPAddress.Parse throws FormatException on text it cannot read. Nothing here
                // catches it, so the exception reaches the caller.
                this.netMask = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("DHCPEnabled"))
            {
                // ToBoolean reads a single byte, and any nonzero byte is true.
                this.dhcpEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("IPAddress"))
            {
                this.deviceIPAddress = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("ClientIPAddress"))
            {
                this.clientIPAddress = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("NetworkShareList"))
            {
                // The share list parses its own block from the same buffer, so it gets the offset
                // and byte size.
                this.networkShareList = new LECCommonLib.LECNetworkShareList(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("FirstPort"))
            {
                // The 4-byte value replaces the default of 12200.
                this.firstPort = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("ClientPort"))
            {
                this.clientPort = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterName"))
            {
                this.adapterName = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterFriendlyName"))
            {
                this.adapterFriendlyName = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterDescription"))
            {
                this.adapterDescription = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("DNSSuffix"))
            {
                this.dnsSuffix = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterMACAddress"))
            {
                this.adapterMACAddress = Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterDHCPEnabled"))
            {
                this.adapterDHCPEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("Wireless"))
            {
                this.wireless = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterFirstIP"))
            {
                this.adapterFirstIP = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterFirstNetmask"))
            {
                this.adapterFirstNetmask = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            if (propRecord.propertyName.Equals("AdapterFirstGateway"))
            {
                this.adapterFirstGateway = IPAddress.Parse(Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.LECERROR_SUCCESS;
            }

            // Records this class does not know are left to the base class.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Hide certain properties for LEC access like public and defaults.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            // Nothing is hidden beyond what the base class hides.
            base.ManageBrowsableProps();
        }

        #region Public Functions

        /// <summary>
        /// Sets the device in Config Mode or takes it out of it depending on the "set to" value.
        /// </summary>
        /// <param name="disconnectStreamConnection">Whether to disconnect any existing stream connection.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceConfigMode(
            bool disconnectStreamConnection)
        {
            // disconnect from the stream connection
            Disconnect();
            // The flag is cleared before anything else, so any early return below leaves the
            // device out of config mode.
            this.inConfigMode = false;

            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            // The controller session is dropped only when it is connected and the caller asked for
            // it. Otherwise an open session stays alive alongside the API connection.
            if (this.StateCode == ConnectionStatus.eConnected)
            {
                if (disconnectStreamConnection == true)
                {
                    // disconnect the session
                    ec = LECLibrary.Instance.DisconnectLECDevice(this);
                    if (ec != LECResponse.LECERROR_SUCCESS)
                    {
                        LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceConfigMode - Disconnect Stream Connection - Error: " + Convert.ToString(ec));
                        return ec;
                    }
                }
            }

            // get the wellknown local path
            string localip = "0.0.0.0";
            // Config mode needs a local address on the device's subnet to bind the remote API
            // connection. If that lookup fails, config mode is not entered.
            ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref localip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceConfigMode - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }
            

            // The port, preamble and timeout arguments are accepted by ConnectToRemoteAPI but not
            // forwarded. Only the local IP, remote IP and the two flags reach the native call.
            ec = ConnectToRemoteAPI(false, localip, deviceIPAddress.ToString(), 12500, false, this.connectToAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                this.inConfigMode = false;
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceConfigMode.inConfigMode2 error: " + Convert.ToString(ec));
                return ec;
            }

            // Every method below that checks InConfigMode depends on this flag being set only
            // after a successful connect.
            this.inConfigMode = true;
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Releases the config mode connection.
        /// </summary>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse ReleaseDeviceConfigMode()
        {
            // The flag is cleared whatever the native close returns.
            Disconnect();
            this.inConfigMode = false;
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sends an API command string to the device.
        /// </summary>
        /// <param name="command">The command to send.</param>
        /// <param name="timeout">The timeout in milliseconds.</param>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        public override LECResponse SendAPICommandString(string command, int timeout, ref string response)
        {
            // The response is cleared first so callers never see a stale value when the mode check
            // fails.
            response = string.Empty;

            // Raw commands are refused with LECERROR_APIMISSING unless SetDeviceConfigMode has
            // succeeded.
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SendAPICommandString - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // The command is sent without taking host control, so the caller must send any take or
            // release commands itself.
            return SendLine(command, out response, true, timeout);
        }

        /// <summary>
        /// Sends a soft boot command string to the device.
        /// </summary>
        public override LECResponse SoftBoot()
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SoftBoot - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // A soft boot needs host control. Control is never released here, because after the
            // boot the connection is closed.
            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SoftBoot.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            string sendcommand = Convert.ToString(Convert.ToInt32(APIEthernetCommands.MarkSoftBoot));
            string response = "";
            ec = SendLine(sendcommand, out response, true, this.SoftBootTimeout);
            // A rebooting device drops the link before answering, so LECERROR_BADDEVRESP is the
            // expected result. Any other code, including success, is returned as is, and the
            // connection is left open.
            if (ec != LECResponse.LECERROR_BADDEVRESP)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SoftBoot.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The API connection is closed after the reboot. The caller has to re-enter config
            // mode after waiting SoftBootTimeout.
            Disconnect();
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the Device Name.
        /// </summary>
        /// <param name="name">The Device Name.</param>
        /// <param name="restartRequired">Does the device require a restart?.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceName(string name,
            ref bool restartRequired)
        {
            // The flag is set before any checks, so callers see true even when this method fails.
            restartRequired = true;
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceName - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceName.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The command is the numeric command id, a comma, then the name. Any comma inside the
            // name is sent unchanged.
            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetNodeName) + "," + name;
            string response = "";
            ec = SendLine(sendcommand, out response, true, setNodeNameTimeout);
            // Control is released whether or not the send worked. The release result is not
            // checked.
            ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceName.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The device replies with a numeric LEC code. Non-numeric text makes Convert.ToInt32
            // throw FormatException to the caller.
            return (LECResponse)Convert.ToInt32(response);
        }

        /// <summary>
        /// Sets the Device IP.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceIP(string ip)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceIP - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceIP.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The IP string is sent unvalidated as "id,ip".
            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetLocalIP) + "," + ip;
            string response = "";
            ec = SendLine(sendcommand, out response, true, setLocalIPTimeout);
            ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceIP.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // A success code from the device does not update deviceIPAddress. The cached address
            // changes only through the "IPAddress" property record or the setter.
            return (LECResponse)Convert.ToInt32(response);
        }

        /// <summary>
        /// Gets the Device IP.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceIP(ref string ip)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceIP - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // Reads need no host control, so only setters wrap their command in take and release.
            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLocalIP);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getLocalIPTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceIP.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The raw reply is returned as the address text, unparsed.
            ip = response;

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the Device Subnet Mask.
        /// </summary>
        /// <param name="mask">The Subnet Mask.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceSubnetMask(string mask)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceSubnetMask - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceSubnetMask.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetNetMask) + "," + mask;
            string response = "";
            ec = SendLine(sendcommand, out response, true, setNetMaskTimeout);
            this.ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceSubnetMask.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            return (LECResponse)Convert.ToInt32(response);
        }

        /// <summary>
        /// Gets the Device Subnet Mask.
        /// </summary>
        /// <param name="mask">The Subnet Mask.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceSubnetMask(ref string mask)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceSubnetMask - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetNetMask);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getNetMaskTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceSubnetMask.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply text is passed back unparsed.
            mask = response;

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the Device Gateway.
        /// </summary>
        /// <param name="gateway">The Gateway.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceGateway(string gateway)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceGateway - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceGateway.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetGateway) + "," + gateway;
            string response = "";
            ec = SendLine(sendcommand, out response, true, setGatewayTimeout);
            ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceGateway.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            return (LECResponse)Convert.ToInt32(response);
        }

        /// <summary>
        /// Gets the Device Gateway.
        /// </summary>
        /// <param name="gateway">The Gateway.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceGateway(ref string gateway)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceGateway - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetGateway);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getGatewayTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceGateway.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply text is passed back unparsed.
            gateway = response;

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the Device DHCP Mode.
        /// </summary>
        /// <param name="mode">The Device DHCP Mode.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceDHCPMode(DHCPModeType mode)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceDHCPMode - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceDHCPMode.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The device understands the words "Autodetect" and "StaticIP". Every mode other than
            // eEnabled is sent as "StaticIP".
            string sendmode = "StaticIP";
            if (mode == DHCPModeType.Automatic)
                sendmode = "Autodetect";

            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetDHCPMode) + "," + sendmode;
            string response = "";
            ec = SendLine(sendcommand, out response, true, setDHCPModeTimeout);
            ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceDHCPMode.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            return (LECResponse)Convert.ToInt32(response);
        }

        /// <summary>
        /// Gets the Device DHCP Mode.
        /// </summary>
        /// <param name="mode">The Device DHCP Mode.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceDHCPMode(ref DHCPModeType mode)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceDHCPMode - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetDHCPMode);
            string response = "";
            // This read has a 20 second timeout, much longer than the other network reads, which
            // use 1 second.
            ec = SendLine(sendcommand, out response, true, getDHCPModeTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceDHCPMode.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The mode comes back as a word. Any other reply is treated as a numeric LEC code, and
            // if it is not numeric, FormatException is thrown.
            if (response.Equals("Autodetect"))
                mode = DHCPModeType.Automatic;
            else if (response.Equals("StaticIP"))
                mode = DHCPModeType.Static;
            else
                return (LECResponse)Convert.ToInt32(response);

            // The mode argument is written only when the reply is one of the two words.
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the Device Local IP Address.
        /// </summary>
        ///<param name="appPath">This is the <see cref="CalriNo.LECDefinitions.LECFolderLocation.LECFOLDER_APP_SETTINGS"/> folder.</param>
        /// <param name="adapterDescription">The Network Adapter for this device.</param>
        /// <param name="cardIPAddress">The Network Card IP.</param>
        /// <param name="cardNetmask">The Network Card NetMask.</param>
        /// <param name="localIPAddress">The Local IP.</param>
        /// <returns>Returns LEC error code.</returns>
        private LECResponse GetLocalIPAddress(string appPath,
                        string adapterDescription,
                        string cardIPAddress,
                        string cardNetmask,
                        ref string localIPAddress)
        {
            // This starts at eAuto, and GetIPAddressOptions overwrites it from the adapter and
            // device address.
            IPAddressOptions ao = IPAddressOptions.eAuto;
            LECResponse ec = ConnectivityManager.GetIPAddressOptions(
                adapterDescription,
                cardIPAddress,
                CanChangeDeviceIPAddress,
                out ao);

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceConfigMode - GetIPAddressOptions - Error: " + Convert.ToString(ec));
                return ec;
            }

            if (ao == IPAddressOptions.eAuto)
            {
                // Always false here, so the lookup treats the device as not local.
                bool deviceLocal = false;
                ec = ConnectivityManager.GetBestLocalIPAddress(
                    LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                    adapterDescription,
                    cardIPAddress,
                    cardNetmask,
                    deviceLocal,
                    ref localIPAddress);

                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceConfigMode - GetBestLocalIPAddress - Error: " + Convert.ToString(ec));
                    return ec;
                }
            }
            else
            {
                if (ao == IPAddressOptions.eProvided)
                {
                    if (!AllowDeviceIPAddressChange)
                    {
                        ao = IPAddressOptions.eSubnet;
                    }
                }
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the Device Factory Protocol.
        /// </summary>
        /// <param name="factoryProtocol">The Host protocol</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetDeviceFactoryProtocol(HostTypes factoryProtocol)
        {
            // monitor does not have factory protocol
            if (this.DeviceModel == HardwareModel.MODEL_MONITOR || this.DeviceModel == HardwareModel.MODEL_XL)
                return LECResponse.LECERROR_SUCCESS;

            // only the IO hardware can change this
            if (this.DeviceLicense != LECLicenseVersion.eIO)
                return LECResponse.LECERROR_SUCCESS;

            // The model check and the license check above return success without sending anything.
            // Callers cannot tell a skipped write from a real one.
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceFactoryProtocol - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceFactoryProtocol.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The protocol is sent by its enum member name, not its number, because
            // Convert.ToString on an enum gives the name.
            string sendcommand = Convert.ToString((int)APIEthernetCommands.SetFactoryProtocol) + "," + Convert.ToString(factoryProtocol);
            string response = "";
            // This uses the 5 second netmask timeout value.
            ec = SendLine(sendcommand, out response, true, setNetMaskTimeout);
            ReleaseHostControl();

            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceFactoryProtocol.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            ec = (LECResponse)Convert.ToInt32(response);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceFactoryProtocol - Error: " + Convert.ToString(ec));
                return ec;
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the Device Factory Protocol.
        /// </summary>
        /// <param name="factoryProtocol">The Host protocol</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceFactoryProtocol(ref HostTypes factoryProtocol)
        {
            // monitor does not have factory protocol
            if (this.DeviceModel == HardwareModel.MODEL_MONITOR || this.DeviceModel == HardwareModel.MODEL_XL)
                return LECResponse.LECERROR_SUCCESS;

            // only the IO hardware can change this
            if (this.DeviceLicense != LECLicenseVersion.eIO)
                return LECResponse.LECERROR_SUCCESS;

            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceFactoryProtocol - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetFactoryProtocol);
            string response = "";
            ec = SendLine(sendcommand, out response, true, genericAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetFactoryProtocol.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "code,protocol". Field 0 must be exactly "0" for success.
            string[] resa = response.Split(',');

            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetFactoryProtocol - BadResponse: " + resa[0]);
                // A nonzero code is returned as the result. Non-numeric text throws
                // FormatException.
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // The catch also covers a reply with no field 1, because IndexOutOfRangeException is
            // thrown inside the try. Any parse failure becomes eHostFactoryIO.
            try
            {
                factoryProtocol = (HostTypes)Enum.Parse(typeof(HostTypes), resa[1]);
            }
            catch (Exception)
            {
                factoryProtocol = HostTypes.eHostFactoryIO;
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        #endregion // Public Functions

        /// <summary>
        /// Gets the collection of LaserConfig objects installed on the device.
        /// </summary>
        /// <param name="list">The collection of LaserConfig objects installed on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetInstalledLaserList(ref List<BaseConfigRecord> list)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLaserList - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLaserList);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getLaserListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLaserList.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "0,file1,name1,file2,name2,…". Field 0 is the code, then file name and
            // display name come in pairs.
            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLaserList - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // An odd number of trailing fields makes resa[i + 1] throw IndexOutOfRangeException.
            // An empty list ("0") adds nothing.
            for (int i = 1; i < resa.Length; i += 2)
            {
                // The display name is passed for two constructor arguments.
                BaseConfigRecord rec = new BaseConfigRecord(null,
                                                                            LECFolderLocation.LECFOLDER_DEVICE,
                                                                            resa[i],
                                                                            resa[i + 1],
                                                                            resa[i + 1]);
                // Records are appended. The list must already exist and is not cleared, so calling
                // twice gives duplicates.
                list.Add(rec);
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the current active LaserConfig object on the device.
        /// </summary>
        /// <param name="laser">The current LaserConfig object.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetActiveLaser(ref LaserConfig laser)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLaser - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetActiveLaser);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getActiveLaserTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLaser.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "code,path".
            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLaser - BadResponse: " + response);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // Only CurrentFilePath is filled. The rest of the LaserConfig keeps its defaults.
            laser = new LaserConfig();
            laser.CurrentFilePath = resa[1];

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the current active LaserConfig object on the device.
        /// </summary>
        /// <param name="laser">The LaserConfig object to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveLaser(LaserConfig laser)
        {
            try
            {
                // The temp copy is named by file name only, so the device receives the file under
                // that name. The same name is then passed to LoadLaserFile.
                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(laser.CurrentFilePath));
                string localFile = LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_LASERCFGS);
                // CurrentFilePath is taken as relative to the app laser-config folder. If it is
                // rooted, Path.Combine uses it as is.
                localFile = Path.Combine(localFile, laser.CurrentFilePath);
                // Overwrite is true, so any leftover temp file of the same name is replaced.
                File.Copy(localFile, tempFile, true);

                // copy the laser config file to the device
                LECResponse ec = this.CopyFileToDevice(
                tempFile,
                LECFolderLocation.LECFOLDER_DEVICE,
                    true);
                // The temp file is deleted before the copy result is checked, so it does not stay
                // behind on failure.
                File.Delete(tempFile);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser.CopyXMLFileToDevice - Error: " + Convert.ToString(ec));
                    return ec;
                }
                
                // set the active laser on the device
                return this.SetActiveLaser(Path.GetFileName(laser.CurrentFilePath));
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser(LaserConfig) - EXCEPTION -" + ex.Message);

                // A failure here is shown to the user in a modal dialog as well as logged, so this
                // must run on a thread that can show UI.
                CalriNo.LECDefinitions.taskdialog.Show(IntPtr.Zero,
                    "SetActiveLaser",
                    LocStr.GetLocStr(4363),
                    ex.Message + "\r\n\r\n" + ex.InnerException,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                // Any exception, including a missing local file, is reported as
                // LECERROR_INVALIDFILE.
                return LECResponse.LECERROR_INVALIDFILE;
            }
        }

        /// <summary>
        /// Sets the current active LaserConfig object on the device.
        /// </summary>
        /// <param name="laserFileOnDevice">The LaserConfig object to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveLaser(string laserFileOnDevice)
        {
            try
            {
                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveLaser (" + laserFileOnDevice + ") - Start");

                LECResponse ec = LECResponse.LECERROR_SUCCESS;
                if (!this.InConfigMode)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser - Error: NotAvailable");
                    return LECResponse.LECERROR_APIMISSING;
                }

                ec = TakeHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser.TakeHostControl - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // set the laser settings
                string sendcommand = Convert.ToString((int)APIEthernetCommands.LoadLaserFile) + "," + laserFileOnDevice;
                string response = "";
                ec = SendLine(sendcommand, out response, true, loadLaserFileTimeout);
                // Control is released before the send result is checked, so the device is never
                // left under host control here.
                ReleaseHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveLaser (" + laserFileOnDevice + ") - Complete");

                // The device's numeric code is the result. Non-numeric text throws, is caught
                // below, and becomes LECERROR_INVALIDFILE with a message box.
                return (LECResponse)Convert.ToInt32(response);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLaser(string) - EXCEPTION -" + ex.Message);
                MessageBox.Show("File processing error + \r\n\r\n" + ex.Message + "\r\n\r\n" + ex.InnerException, "SetActiveLaser", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }

        }


        /// <summary>
        /// Gets the LaserConfig display name from the device.
        /// </summary>
        /// <param name="laserFileName">The laser file name.</param>
        /// <param name="laserDisplayName">The device LaserConfig display name.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceLaserDisplayName(string laserFileName, out string laserDisplayName)
        {
            laserDisplayName = string.Empty;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLaserDisplayName - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLaserList);
            string response = "";
            LECResponse ec = this.SendLine(sendcommand, out response, true, getLaserListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLaserDisplayName.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }
            
            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLaserDisplayName - BadResponse: " + response);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // A linear search compares file names exactly. If no name matches, the display name
            // stays empty and the method still returns success.
            for (int i = 1; i < resa.Length; i += 2)
            {
                if (resa[i].Equals(laserFileName))
                {
                    laserDisplayName = resa[i + 1];
                    break;
                }
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        
        /// <summary>
        /// Gets the collection of LensConfig objects installed on the device.
        /// </summary>
        /// <param name="list">The collection of LensConfig objects installed on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetInstalledLensList(ref List<LensConfigRecord> list)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLensList - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }
            
            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLensList);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getLensListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLensList.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "0,file,name,…" pairs, the same layout as the laser list.
            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledLensList - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            for (int i = 1; i < resa.Length; i += 2)
            {
                // Lens records take a single display name, unlike the laser and motion records.
                LensConfigRecord rec = new LensConfigRecord(null,
                                                                            LECFolderLocation.LECFOLDER_DEVICE,
                                                                            resa[i],
                                                                            resa[i + 1]);
                list.Add(rec);
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the current active LensConfig object on the device.
        /// </summary>
        /// <param name="lens">The current LensConfig object.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetActiveLens(ref LensConfig lens)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLens - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetActiveLens);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getActiveLensTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLens.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetActiveLens - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            lens = new LensConfig();
            // The reply path goes into CorrTablePath, not CurrentFilePath.
            lens.CorrTablePath = resa[1];

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the current active LensConfig object on the device.
        /// </summary>
        /// <param name="lens">The LensConfig object to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveLens(LensConfig lens)
        {
            try
            {
                LECResponse ec = LECResponse.LECERROR_SUCCESS;

                // load the correction FROM file
                string fullpath = Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_VENDORTABLES),lens.CorrTablePath);
                // The correction table type is picked by file extension, so renaming a vendor
                // table changes which parser reads it.
                string extCapsString = Path.GetExtension(fullpath);

                // get the correct correction object
                BaseCorrTable CorrTable = BaseCorrTable.GetTableInstance(extCapsString);
                // An unknown extension returns LECERROR_INVALID_TYPE before any file is read.
                if (CorrTable == null)
                    return LECResponse.LECERROR_INVALID_TYPE;

                ec = CorrTable.FromVendorTableFile(fullpath);
                // ToBytes runs before the load result is checked, so it also runs on a table that
                // failed to load.
                CorrTable.ToBytes();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    return ec;
                }

                return SetActiveLens(lens, CorrTable);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens(LensConfig) - EXCEPTION -" + ex.Message);
                MessageBox.Show("File processing error + \r\n\r\n" + ex.Message + "\r\n\r\n" + ex.InnerException, "SetActiveLens", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }
        }

        /// <summary>
        /// Sets the current active LensConfig object on the device.
        /// </summary>
        /// <param name="lens">The LensConfig object to load on the device.</param>
        /// <param name="table">The baseCorrTable object formatted for the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveLens(LensConfig lens, BaseCorrTable table)
        {
            try
            {
                LECResponse ec = LECResponse.LECERROR_SUCCESS;

                // convert the lens object to file formatted for the device
                string corrfilename = Path.GetFileNameWithoutExtension(lens.CorrTablePath);

                if (lens.IsContour)
                    corrfilename = Path.GetFileNameWithoutExtension(lens.ContourCorrTablePath);

                // Applications with major version above 4 take the binary table, and older ones
                // the XML table. For example, version 5 gets "name.bin" and version 4 gets
                // "name.xml".
                if (MajorAppVersion > 4)
                    corrfilename += ".bin";
                else
                    corrfilename += ".xml";

                string CorrTempPath = Path.Combine(Path.GetTempPath(), corrfilename);
                
                // The output format must match the extension chosen above, because the device
                // loads the file by that name.
                if(MajorAppVersion > 4)
                    ec = table.ToBinFile(CorrTempPath);
                else
                    ec = table.ToXmlFile(CorrTempPath);

                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.CorrTableToFile - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // convert the lens object to file formatted for the device
                string xmlfilename = Path.GetFileName(lens.CurrentFilePath);

                if (lens.IsContour)
                    xmlfilename = Path.GetFileName(lens.ContourCurrentFilePath);

                string XMLTempPath = Path.Combine(Path.GetTempPath(), xmlfilename);

                // The lens XML is written before either upload, so a write failure leaves the
                // device untouched. The correction temp file is not deleted on this path.
                ec = lens.ToXML(XMLTempPath);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.XMLToFile - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // copy the lens into the devices 'Lens' folder
                ec = CopyFileToDevice(XMLTempPath,
                LECFolderLocation.LECFOLDER_DEVICE,
                    true);
                // The lens XML goes up before the correction table, and each temp file is deleted
                // right after its own upload.
                File.Delete(XMLTempPath);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.CopyXMLFileToDevice - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // copy the lens table into the devices 'Lens' folder
                ec = CopyFileToDevice(CorrTempPath,
                LECFolderLocation.LECFOLDER_DEVICE,
                    true);
                File.Delete(CorrTempPath);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.CopyCorrTableToDevice - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // activate the lens on the device passing the file name
                ec = SetActiveLens(Path.GetFileName(CorrTempPath));
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.SetActiveLens - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // The cached lens changes only after every upload and the activation have
                // succeeded. It is a clone, so later edits by the caller do not touch it.
                this.activeLens = lens.Clone();
                return LECResponse.LECERROR_SUCCESS;
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens(LensConfig) - EXCEPTION -" + ex.Message);
                MessageBox.Show("File processing error + \r\n\r\n" + ex.Message + "\r\n\r\n" + ex.InnerException, "SetActiveLens", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }
        }
        
        /// <summary>
        /// Sets the current active LensConfig object on the device.
        /// </summary>
        /// <param name="lensNameOnDevice">The LensConfig object to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveLens(string lensNameOnDevice)
        {
            try
            {
                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveLens (" + lensNameOnDevice + ") - Start");

                LECResponse ec = LECResponse.LECERROR_SUCCESS;
                if (!this.InConfigMode)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens - Error: NotAvailable");
                    return LECResponse.LECERROR_APIMISSING;
                }

                ec = TakeHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.TakeHostControl - Error: " + Convert.ToString(ec));
                    return ec;
                }

                string sendcommand = Convert.ToString((int)APIEthernetCommands.LoadLensFile) + "," + lensNameOnDevice;
                string response = "";
                ec = SendLine(sendcommand, out response, true, loadLensFileTimeout);
                ReleaseHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // This is parsed separately from ec so a device-reported failure can be logged
                // before it is returned.
                LECResponse fc = (LECResponse)Convert.ToInt32(response);
                if (fc != LECResponse.LECERROR_SUCCESS)
                {
                    // The log line prints ec, which is success at this point, rather than fc.
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens - BadResponse: " + Convert.ToString(ec));
                    return fc;
                }

                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveLens (" + lensNameOnDevice + ") - Complete");
                return LECResponse.LECERROR_SUCCESS;
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveLens(string) - EXCEPTION -" + ex.Message);
                MessageBox.Show("File processing error + \r\n\r\n" + ex.Message + "\r\n\r\n" + ex.InnerException, "SetActiveLens", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }
        }

        /// <summary>
        /// Gets the LensConfig display name from the device.
        /// </summary>
        /// <param name="lensFileName">The lens file name.</param>
        /// <param name="lensDisplayName">The device LensConfig display name.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceLensDisplayName(string lensFileName, out string lensDisplayName)
        {
            lensDisplayName = string.Empty;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLensDisplayName - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLensList);
            string response = "";
            LECResponse ec = this.SendLine(sendcommand, out response, true, getLensListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLensDisplayName.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceLensDisplayName - BadResponse: " + response);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // A linear search compares file names exactly. If none matches, the name stays empty
            // and success is returned.
            for (int i = 1; i < resa.Length; i += 2)
            {
                if (resa[i].Equals(lensFileName))
                {
                    lensDisplayName = resa[i + 1];
                    break;
                }
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the collection of MotionConfig objects installed on the device.
        /// </summary>
        /// <param name="list">The collection of MotionConfig objects installed on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetInstalledMotionList(ref List<BaseConfigRecord> list)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledMotionList - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetMotionList);
            string response = "";
            ec = SendLine(sendcommand, out response, true, getMotionListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledMotionList.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "0,file,name,…" pairs. A trailing unpaired field makes resa[i + 1]
            // throw.
            string[] resa = response.Split(',');

            // check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetInstalledMotionList - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            for (int i = 1; i < resa.Length; i += 2)
            {
                BaseConfigRecord rec = new BaseConfigRecord(null,
                                                                            LECFolderLocation.LECFOLDER_DEVICE,
                                                                            resa[i],
                                                                            resa[i + 1],
                                                                            resa[i + 1]);
                list.Add(rec);
            }
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the current active MotionConfig object on the device.
        /// </summary>
        /// <param name="motion">The current MotionConfig object.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetActiveMotion(ref MotionConfig motion)
        {
            // The device is not asked. The active motion is always reported as the fixed device
            // file name.
            motion = new MotionConfig();
            motion.CurrentFilePath = this.motionFileNameOnDevice;

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the current active MotionConfig object on the device.
        /// </summary>
        /// <param name="motion">The MotionConfig object to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveMotion(MotionConfig motion)
        {
            try
            {
                // The temp file takes the fixed device name, so whatever the local name, the
                // device always receives motioncfg.xml and loads that.
                string tempFile = Path.Combine(Path.GetTempPath(), this.motionFileNameOnDevice);
                string localFile = LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_MOTIONCFGS);
                localFile = Path.Combine(localFile, motion.CurrentFilePath);
                File.Copy(localFile, tempFile, true);

                // copy the motion config file to the device
                LECResponse ec = this.CopyFileToDevice(
                tempFile,
                LECFolderLocation.LECFOLDER_DEVICE,
                    true);
                // The temp file is deleted before the result is checked.
                File.Delete(tempFile);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion.CopyXMLFileToDevice - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // set the active motion on the device
                return this.SetActiveMotion(this.motionFileNameOnDevice);


            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion(MotionConfig) - EXCEPTION -" + ex.Message);

                CalriNo.LECDefinitions.taskdialog.Show(IntPtr.Zero,
                    "SetActiveMotion",
                    LocStr.GetLocStr(4363),
                    ex.Message + "\r\n\r\n" + ex.InnerException,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }
        }

        
        /// <summary>
        /// Sets the current active MotionConfig object on the device.
        /// </summary>
        /// <param name="motionFileOnDevice">The MotionConfig object file to load on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse SetActiveMotion(string motionFileOnDevice)
        {
            try
            {
                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveMotion (" + motionFileOnDevice + ") - Start");

                LECResponse ec = LECResponse.LECERROR_SUCCESS;
                if (!this.InConfigMode)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion - Error: NotAvailable");
                    return LECResponse.LECERROR_APIMISSING;
                }

                ec = TakeHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion.TakeHostControl - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // set the motion settings
                string sendcommand = Convert.ToString((int)APIEthernetCommands.LoadMotionFile) + "," + motionFileOnDevice;
                string response = "";
                ec = SendLine(sendcommand, out response, true, loadMotionFileTimeout);
                ReleaseHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                LECLibrary.Instance.Log(LoggingFlag.eVerbose, "DetectedDeviceEthernet.SetActiveMotion (" + motionFileOnDevice + ") - Complete");

                // The device's numeric code is the result. Non-numeric text lands in the catch
                // below.
                return (LECResponse)Convert.ToInt32(response);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetActiveMotion(string) - EXCEPTION -" + ex.Message);
                MessageBox.Show("File processing error + \r\n\r\n" + ex.Message + "\r\n\r\n" + ex.InnerException, "SetActiveMotion", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return LECResponse.LECERROR_INVALIDFILE;
            }
        }

        /// <summary>
        /// Gets the MotionConfig display name from the device.
        /// </summary>
        /// <param name="motionFileName">The motion file name.</param>
        /// <param name="motionDisplayName">The device MotionConfig display name.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceMotionDisplayName(string motionFileName, out string motionDisplayName)
        {
            motionDisplayName = string.Empty;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceMotionDisplayName - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetMotionList);
            string response = "";
            LECResponse ec = this.SendLine(sendcommand, out response, true, getMotionListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceMotionDisplayName.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceMotionDisplayName - BadResponse: " + response);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            for (int i = 1; i < resa.Length; i += 2)
            {
                if (resa[i].Equals(motionFileName))
                {
                    motionDisplayName = resa[i + 1];
                    break;
                }
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets a network share from the device.
        /// </summary>
        /// <param name="shareName">The name of the network share.</param>
        /// <param name="remoteName">The remote name of the network share.</param>
        /// <param name="connected">The connection status.</param>
        /// <param name="autoConnect">The auto-connect status.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceNetworkShareProperties(string shareName, out string remoteName, out bool connected, out bool autoConnect)
        {
            remoteName = string.Empty;
            autoConnect = false;
            connected = false;
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceNetworkShareProperties - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // Every 's' is removed, so "s3" becomes "3", which is the bare index the device
            // expects.
            string thisShareName = shareName.Replace("s", "");

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetShareProperties) + "," + thisShareName;
            string response = "";
            // This reuses the 20 second laser-list timeout value.
            ec = SendLine(sendcommand, out response, true, getLaserListTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceNetworkShareProperties.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            string[] resa = response.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceNetworkShareProperties - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            // we didn't get what we were expecting
            if (resa.Length != 5)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceNetworkShareProperties - Data format error");
                return LECResponse.LECERROR_INVALIDRESPONSE;
            }

            // Only "1" counts as true. Any other text is false.
            connected = resa[2].Equals("1");
            autoConnect = resa[3].Equals("1");
            remoteName = resa[4];

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the network shares from the device.
        /// </summary>
        /// <param name="shareList">The NetworkShareCollection object instance being populated.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceNetworkShares(ref NetworkShareCollection shareList)
        {
            // monitor does not have network shares
            if (this.DeviceModel == HardwareModel.MODEL_MONITOR || this.DeviceModel == HardwareModel.MODEL_XL)
                return LECResponse.LECERROR_SUCCESS;

            // must have Essential or IO hardware license
            if (this.DeviceLicense != LECLicenseVersion.eIO && this.DeviceLicense != LECLicenseVersion.eEssential)
                return LECResponse.LECERROR_SUCCESS;

            // init empty share list
            shareList = new NetworkShareCollection();

            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            // The device is queried for shares s0 to s11, one command each. The first failure
            // returns its code and leaves a partly filled list in shareList.
            for (int i = 0; i < 12; ++i)
            {
                string sharename_suffix = Convert.ToString(i);
                
                string dname;
                bool connected;
                bool autoconnect;
                ec = GetDeviceNetworkShareProperties("s" + sharename_suffix, out dname, out connected, out autoconnect);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    return ec;
                }

                // The device reports an empty slot as "Unassigned". It is stored as an empty
                // remote name.
                if (dname.Equals("Unassigned"))
                    dname = string.Empty;

                // The display name is "Share" plus the index, and the share id is "s" plus the
                // index.
                LECNetworkShare share = new LECNetworkShare("Share" + sharename_suffix, "s" + sharename_suffix, dname, connected, autoconnect);
                shareList.Add(share);
            }


            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the network shares on to the device.
        /// </summary>
        /// <param name="shareList">The NetworkShareCollection object to set to the device.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceNetworkShares(NetworkShareCollection shareList)
        {
            // Writing shares is not supported over this transport. The caller always gets
            // LECERROR_APIMISSING.
            return LECResponse.LECERROR_APIMISSING;
        }


        /// <summary>
        /// Sets the Power-Up Client setting on the device.
        /// </summary>
        /// <param name="startupClient">The startup client.</param>
        /// <param name="ioJobSelectArray">An array of job select filenames for the IO application.</param>
        /// <param name="scriptFileArray">The script file array to save to the device for the ScriboSS application.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceAutomationSettings(
            HostTypes startupClient,
            string[] ioJobSelectArray,
            string[] scriptFileArray)
        {
            // The load list goes up before the model branch, so monitor and non-monitor devices
            // both receive it.
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceAutomationSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // Save the IO JobSelect array, if any
            string path = Path.GetTempPath();

            // Null or empty arrays skip the upload, leaving any existing loadlist.txt on the
            // device in place.
            if (ioJobSelectArray != null && ioJobSelectArray.Length > 0)
            {
                string filename = Path.Combine(path, "loadlist.txt");
                // Each array entry becomes one line of the fixed-name temp file that the device
                // reads.
                File.WriteAllLines(filename, ioJobSelectArray);

                // WriteAllLines throws rather than silently failing, so this is a last guard
                // before the upload.
                if (!File.Exists(filename))
                {
                    return LECResponse.LECERROR_FILENOTFOUND;
                }

                ec = CopyFileToDevice(filename, LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT, true);
                // The temp file is deleted before the copy result is checked.
                File.Delete(filename);

                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    return ec;
                }
            }

            // for a monitor license, we just enable the local I/O function and save the settings
            if (DeviceModel == HardwareModel.MODEL_MONITOR)
            {
                // Monitors only switch local I/O on or off, and no startup client is sent to them.
                ec = TakeHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceAutomationSettings.TakeHostControl - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // if the startup client is ScriboSS then enable local I/O
                string sendcommand = string.Empty;
                // Only eHostScriboss turns local I/O on. Every other client turns it off.
                if (startupClient == HostTypes.eHostScriboss)
                {
                    sendcommand = Convert.ToString((int)APIEthernetCommands.EnableLocalIOHost);
                }
                else  // disable local I/O
                {
                    sendcommand = Convert.ToString((int)APIEthernetCommands.DisableLocalIOHost);
                }

                string response = string.Empty;
                ec = SendLine(sendcommand, out response, true, genericAPITimeout);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    // Each early failure after control is taken releases it first, so the device
                    // is not left held.
                    this.ReleaseHostControl();
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.Enable:DisableLocalIOHost.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                ec = (LECResponse)Convert.ToInt32(response);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    this.ReleaseHostControl();
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.Enable:DisableLocalIOHost - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // monitor license cannot support any other automation startup client, so we're done
            }
            else // not monitor license
            {
                // Save the script array, if any
                if (scriptFileArray != null && scriptFileArray.Length > 0)
                {
                    // The script is written to a fixed-name temp file and uploaded to the storage
                    // root as script.txt.
                    string filename = Path.Combine(path, "script.txt");
                    File.WriteAllLines(filename, scriptFileArray);

                    if (!File.Exists(filename))
                    {
						return LECResponse.LECERROR_FILENOTFOUND;
                    }

                    ec = CopyFileToDevice(filename, LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT, true);
                    File.Delete(filename);

                    if (ec != LECResponse.LECERROR_SUCCESS)
                    {
                        return ec;
                    }
                }

                ec = TakeHostControl();
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceAutomationSettings.TakeHostControl - Error: " + Convert.ToString(ec));
                    return ec;
                }

                // The startup client is sent by enum member name.
                string sendcommand = Convert.ToString((int)APIEthernetCommands.SetAutomationStartup) + "," + Convert.ToString(startupClient);
                string response = "";
                // This uses the 5 second netmask timeout value.
                ec = SendLine(sendcommand, out response, true, setNetMaskTimeout);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    this.ReleaseHostControl();
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetStartupHost.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                ec = (LECResponse)Convert.ToInt32(response);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    this.ReleaseHostControl();
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetStartupHost - Error: " + Convert.ToString(ec));
                    return ec;
                }
            }

            // Both branches reach this point still holding control. The release result becomes the
            // method's result.
            return this.ReleaseHostControl();
        }

        /// <summary>
        /// Gets the Device Power-Up Client setting.
        /// </summary>
        /// <param name="startupClient">The startup client.</param>
        /// <param name="ioJobSelectArray">An array of job select filenames for the IO application.</param>
        /// <param name="scriptFileArray">The script file array.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceAutomationSettings(
            out HostTypes startupClient,
            ref string[] ioJobSelectArray,
            ref string[] scriptFileArray)
        {
            // This default is what callers get on any early return.
            startupClient = HostTypes.eHostFactoryEssential;
            if (!InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceAutomationSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // temporary folder for the retrieved files
            string path = Path.GetTempPath();

            string loadListFilePath = string.Empty;
            string scriptFilePath = string.Empty;

            // Retrieve the Jobselect load list file, if any
            loadListFilePath = Path.Combine(path, "loadlist.txt");
            // A missing load list shows up as LECERROR_NETWORK_SHARE_MISSING and is treated as "no
            // list", leaving ioJobSelectArray as passed. Any other copy error aborts the method.
            LECResponse ec =
                CopyFileFromDevice("loadlist.txt", "loadlist.txt", LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT, string.Empty, path, true);
            if (ec == LECResponse.LECERROR_SUCCESS)
            {
                // parse this into memory
                ioJobSelectArray = File.ReadAllLines(loadListFilePath);
            }
            else if (ec != LECResponse.LECERROR_NETWORK_SHARE_MISSING)
            {
                return ec;
            }

            if (DeviceModel == HardwareModel.MODEL_MONITOR)
            {
                // in this model we only can check the Local I/O settings and return those
                string sendcommand = Convert.ToString((int)APIEthernetCommands.GetLocalIOEnabled);
                string response = "";
                ec = SendLine(sendcommand, out response, true, genericAPITimeout);
                if (ec != LECResponse.LECERROR_SUCCESS)
                {
                    LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetHostInControl.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                    return ec;
                }

                try
                {
                    // The whole reply, not a split field, is parsed as a HostTypes name or number.
                    // Anything unparsable becomes eHostFactoryEssential.
                    startupClient = (HostTypes)Enum.Parse(typeof(HostTypes), response);
                }
                catch (Exception)
                {
                    startupClient = HostTypes.eHostFactoryEssential;
                }

                return LECResponse.LECERROR_SUCCESS;
            }

            scriptFilePath = Path.Combine(path, "script.txt");
            // A missing script.txt is treated the same way as a missing load list.
            ec = CopyFileFromDevice("script.txt", "script.txt", LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT, string.Empty, path, true);
            if (ec == LECResponse.LECERROR_SUCCESS)
            {
                // parse this into memory
                scriptFileArray = File.ReadAllLines(scriptFilePath);
            }
            else if (ec != LECResponse.LECERROR_NETWORK_SHARE_MISSING)
            {
                return ec;
            }

            // look for the remaining settings on the device
            string sendcommand2 = Convert.ToString((int)APIEthernetCommands.GetAutomationStartup);
            string response2 = "";
            ec = SendLine(sendcommand2, out response2, true, genericAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetStartupHost.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "code,client". A missing field 1 is caught by the try below.
            string[] resa = response2.Split(',');

            //check the return code
            if (!resa[0].Equals("0"))
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetStartupHost - BadResponse: " + resa[0]);
                return (LECResponse)Convert.ToInt32(resa[0]);
            }

            try
            {
                startupClient = (HostTypes)Enum.Parse(typeof(HostTypes), resa[1]);
            }
            catch (Exception)
            {
                startupClient = HostTypes.eHostFactoryEssential;
            }

            // Temp copies are removed only on this success path. Earlier returns leave them in the
            // temp folder.
            if(File.Exists(loadListFilePath)) File.Delete(loadListFilePath);
            if(File.Exists(scriptFilePath)) File.Delete(scriptFilePath);

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the ControllerConfig object state to the device.
        /// </summary>
        /// <param name="configObject">The ControllerConfig object.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceOutputSettings(ref ControllerConfig configObject)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceOutputSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string path = Path.GetTempPath();
            // The fixed temp name is also the device file name, because CopyFileToDevice uploads
            // under the local file name.
            string atempfile = Path.Combine(path, "LECControlConfig.xml");

            ec = configObject.ToXML(atempfile);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                return ec;
            }

            ec = CopyFileToDevice(atempfile, LECFolderLocation.LECFOLDER_DEVICE, true );
            // The temp file is deleted before the result is checked.
            File.Delete(atempfile);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                return ec;
            }
            
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the ControllerConfig object state from the device.
        /// </summary>
        /// <param name="configObject">The ControllerConfig object.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceOutputSettings(ref ControllerConfig configObject)
        {
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceOutputSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string path = Path.GetTempPath();
            string atempfile = Path.Combine(path, "LECControlConfig.xml");

            // The file is downloaded under the same fixed name, so the temp path built above
            // points to it.
            LECResponse ec = CopyFileFromDevice("LECControlConfig.xml", "LECControlConfig.xml",
                                                        LECFolderLocation.LECFOLDER_DEVICE,
                                                        string.Empty, path, true);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                return ec;
            }

            // A new object replaces the caller's instance, even if FromXML then fails.
            configObject = new ControllerConfig();
            ec = configObject.FromXML(atempfile);
            // The temp file is deleted after parsing, whatever FromXML returned.
            if (File.Exists(atempfile)) File.Delete(atempfile);
            return ec;
        }

        /// <summary>
        /// Sets the Interlock settings state to the device.
        /// </summary>
        /// <param name="interlockWord">The interlock word value.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceInterlockSettings(int interlockWord)
        {
            // Interlock settings are not supported here. Both accessors return
            // LECERROR_APIMISSING.
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Gets the Interlock settings state from the device.
        /// </summary>
        /// <param name="interlockWord">The interlock word value.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceInterlockSettings(out int interlockWord)
        {
            interlockWord = 0;
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Sets the COM Port settings state to the device.
        /// </summary>
        /// <param name="com1Mode">The com1 mode.</param>
        /// <param name="com1Baud">The com1 baud rate.</param>
        /// <param name="com2Mode">The com2 mode.</param>
        /// <param name="com2Baud">The com2 baud rate.</param>
        /// <param name="com3Mode">The com3 mode.</param>
        /// <param name="com3Baud">The com3 baud rate.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceCOMPortSettings(
            LECCOMPortMode com1Mode, COMPortRecord.BaudRate com1Baud,
            LECCOMPortMode com2Mode, COMPortRecord.BaudRate com2Baud,
            LECCOMPortMode com3Mode, COMPortRecord.BaudRate com3Baud)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            ec = TakeHostControl();
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings.TakeHostControl - Error: " + Convert.ToString(ec));
                return ec;
            }

            // set COM port settings
            string msg = Convert.ToString((int)APIEthernetCommands.SetCOMPortSettings) + "," + 
                                       Convert.ToString((int)com1Mode) + "," +
                                       Convert.ToString((int)com2Mode) + "," +
                                       Convert.ToString((int)com3Mode);
            string response = string.Empty;
            ec = SendLine(msg, out response, true, genericAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                this.ReleaseHostControl();
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            ec = (LECResponse)Convert.ToInt32(response);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                this.ReleaseHostControl();
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings - Error: " + Convert.ToString(ec));
                return ec;
            }

            // Set COM port Baud Rates
            msg = Convert.ToString((int)APIEthernetCommands.SetBaudRates) + "," +
                   Convert.ToString((int)com1Baud) + "," +
                   Convert.ToString((int)com2Baud) + "," +
                   Convert.ToString((int)com3Baud);
            response = string.Empty;
            ec = SendLine(msg, out response, true, genericAPITimeout);
            // Control is released right after the second send, before either of its results is
            // checked.
            this.ReleaseHostControl(); 	
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings.thisConnection.SendLine - Error2: " + Convert.ToString(ec));
                return ec;
            }

            ec = (LECResponse)Convert.ToInt32(response);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.SetDeviceCOMPortSettings - Error2: " + Convert.ToString(ec));
                return ec;
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the COM Port settings state from the device.
        /// </summary>
        /// <param name="com1Mode">The com1 mode.</param>
        /// <param name="com1Baud">The com1 baud rate.</param>
        /// <param name="com2Mode">The com2 mode.</param>
        /// <param name="com2Baud">The com2 baud rate.</param>
        /// <param name="com3Mode">The com3 mode.</param>
        /// <param name="com3Baud">The com3 baud rate.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceCOMPortSettings(
            out LECCOMPortMode com1Mode, out COMPortRecord.BaudRate com1Baud,
            out LECCOMPortMode com2Mode, out COMPortRecord.BaudRate com2Baud,
            out LECCOMPortMode com3Mode, out COMPortRecord.BaudRate com3Baud)
        {
            // Outputs are defaulted first so every return path leaves them assigned: no mode and
            // 9600 baud.
            com1Mode = LECCOMPortMode.cpm_Unassigned;
            com1Baud = COMPortRecord.BaudRate.Baud9600;
            com2Mode = LECCOMPortMode.cpm_Unassigned;
            com2Baud = COMPortRecord.BaudRate.Baud9600;
            com3Mode = LECCOMPortMode.cpm_Unassigned;
            com3Baud = COMPortRecord.BaudRate.Baud9600;

            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceCOMPortSettings - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            // get COM port settings
            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetCOMPortSettings);
            string response = string.Empty;
            ec = SendLine(sendcommand, out response, true, genericAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceCOMPortSettings.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            string[] sset = response.Split(',');
            // Exactly three comma-separated values are expected, one per port. Any other count is
            // reported as LECERROR_APIMISSING.
            if (sset.Length != 3)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceCOMPortSettings - BadResponse: Data count wrong");
                return LECResponse.LECERROR_APIMISSING;
            }

            try
            {
                // Enum.Parse accepts a member name or a number. A failure on any port resets all
                // three to eNone, not just the bad one.
                com1Mode = (LECCOMPortMode)Enum.Parse(typeof(LECCOMPortMode), sset[0]);
                com2Mode = (LECCOMPortMode)Enum.Parse(typeof(LECCOMPortMode), sset[1]);
                com3Mode = (LECCOMPortMode)Enum.Parse(typeof(LECCOMPortMode), sset[2]);
            }
            catch (Exception)
            {
                com1Mode = LECCOMPortMode.cpm_Unassigned;
                com2Mode = LECCOMPortMode.cpm_Unassigned;
                com3Mode = LECCOMPortMode.cpm_Unassigned;
            }

            // Get COM port Baud Rates
            sendcommand = Convert.ToString((int)APIEthernetCommands.GetBaudRates);
            response = string.Empty;
            ec = SendLine(sendcommand, out response, true, genericAPITimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceCOMPortSettings.thisConnection.SendLine - Error2: " + Convert.ToString(ec));
                return ec;
            }

            sset = response.Split(',');
            if (sset.Length != 3)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceCOMPortSettings - BadResponse2: Data count wrong");
                return LECResponse.LECERROR_APIMISSING;
            }

            try
            {
                // A failure on any port resets all three baud rates to 9600.
                com1Baud = (COMPortRecord.BaudRate)Enum.Parse(typeof(COMPortRecord.BaudRate), sset[0]);
                com2Baud = (COMPortRecord.BaudRate)Enum.Parse(typeof(COMPortRecord.BaudRate), sset[1]);
                com3Baud = (COMPortRecord.BaudRate)Enum.Parse(typeof(COMPortRecord.BaudRate), sset[2]);
            }
            catch (Exception)
            {
                com1Baud = COMPortRecord.BaudRate.Baud9600;
                com2Baud = COMPortRecord.BaudRate.Baud9600;
                com3Baud = COMPortRecord.BaudRate.Baud9600;
            }

            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Sets the settings state to the device.
        /// </summary>
        /// <param name="logDestinationFlags">The log destination flags.</param>
        /// <param name="newLogAtBoot">Start a new log at boot flag.</param>
        /// <param name="maxLogSize">The maximum log size.</param>
        /// <param name="logFlags">The logging flags.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceLogSettings(
            int logDestinationFlags, bool newLogAtBoot, int maxLogSize, int logFlags)
        {
            // Log settings are not supported here.
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Gets the Log settings state from the device.
        /// </summary>
        /// <param name="logDestinationFlags">The log destination flags.</param>
        /// <param name="newLogAtBoot">Start a new log at boot flag.</param>
        /// <param name="maxLogSize">The maximum log size.</param>
        /// <param name="logFlags">The logging flags.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceLogSettings(
            out int logDestinationFlags, out bool newLogAtBoot, out int maxLogSize, out int logFlags)
        {
            // Outputs are assigned only to satisfy the out contract. The call always reports
            // LECERROR_APIMISSING.
            logDestinationFlags = 0;
            newLogAtBoot = false;
            maxLogSize = 0;
            logFlags = 0;

            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Sets the Global Settings state to the device.
        /// </summary>
        /// <param name="laserPowerPercent">The laser power percentage multiplier.</param>
        /// <param name="laserPeriodPercent">The laser period percentage multiplier.</param>
        /// <param name="laserPulseWidthPercent">The laser pulse width percentage multiplier.</param>
        /// <param name="markSpeedPercent">The mark speed percentage multiplier.</param>
        /// <param name="xOffset">The X-Axis offset to add in mils.</param>
        /// <param name="yOffset">The Y-Axis offset to add in mils.</param>
        /// <param name="zOffset">The Z-Axis offset to add in mils.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceGlobalSettings(
            double laserPowerPercent, double laserPeriodPercent, double laserPulseWidthPercent,
            double markSpeedPercent, double xOffset, double yOffset, double zOffset)
        {
            // Global settings are not supported here.
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Gets the Global Settings state from the device.
        /// </summary>
        /// <param name="laserPowerPercent">The laser power percentage multiplier.</param>
        /// <param name="laserPeriodPercent">The laser period percentage multiplier.</param>
        /// <param name="laserPulseWidthPercent">The laser pulse width percentage multiplier.</param>
        /// <param name="markSpeedPercent">The mark speed percentage multiplier.</param>
        /// <param name="xOffset">The X-Axis offset to add in mils.</param>
        /// <param name="yOffset">The Y-Axis offset to add in mils.</param>
        /// <param name="zOffset">The Z-Axis offset to add in mils.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceGlobalSettings(
            out double laserPowerPercent, out double laserPeriodPercent, out double laserPulseWidthPercent,
            out double markSpeedPercent, out double xOffset, out double yOffset, out double zOffset)
        {
            // These neutral values (factors 1.0, offsets 0.0) come back along with
            // LECERROR_APIMISSING.
            laserPowerPercent = 1.0;
            laserPeriodPercent = 1.0;
            laserPulseWidthPercent = 1.0;
            markSpeedPercent = 1.0;
            xOffset = 0.0;
            yOffset = 0.0;
            zOffset = 0.0;

            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Sets the Time Zone settings state to the device.
        /// </summary>
        /// <param name="currentTimeZoneIndex">The time zone index.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceDateTimeSettings(
            int currentTimeZoneIndex)
        {
            // Time zone settings are not supported here. The available list is left as passed.
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Gets the Time Zone settings state from the device.
        /// </summary>
        /// <param name="currentTimeZoneIndex">The time zone index.</param>
        /// <param name="availableTimeZones">A list of available time zone values.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceDateTimeSettings(
            out int currentTimeZoneIndex,
            ref string[] availableTimeZones)
        {

            currentTimeZoneIndex = 0;
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Sets the MOTF settings state to the device.
        /// </summary>
        /// <param name="motfMode">The MOTF Mode.</param>
        /// <param name="dualEncoders">Whether this device has DualEncoders.</param>
        /// <param name="encoder1Cal">The Encoder 1 calibration constant.</param>
        /// <param name="encoder2Cal">The Encoder 2 calibration constant.</param>
        /// <param name="motfDirection">The MOTF direction.</param>
        /// <param name="xCircleCenter">The X-Coordinate for non-standard MOTF center.</param>
        /// <param name="yCircleCenter">The Y-Coordinate for non-standard MOTF center.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse SetDeviceMOTFSettings(
            MOTFMode motfMode,
            bool dualEncoders,
            double encoder1Cal, double encoder2Cal,
            int motfDirection, double xCircleCenter, double yCircleCenter)
        {
            // MOTF settings are not supported here.
            return LECResponse.LECERROR_APIMISSING;
        }

        /// <summary>
        /// Gets the MOTF settings state from the device.
        /// </summary>
        /// <param name="motfMode">The MOTF Mode.</param>
        /// <param name="dualEncoders">Whether this device has DualEncoders.</param>
        /// <param name="encoder1Cal">The Encoder 1 calibration constant.</param>
        /// <param name="encoder2Cal">The Encoder 2 calibration constant.</param>
        /// <param name="motfDirection">The MOTF direction.</param>
        /// <param name="xCircleCenter">The X-Coordinate for non-standard MOTF center.</param>
        /// <param name="yCircleCenter">The Y-Coordinate for non-standard MOTF center.</param>
        /// <returns>Returns LEC error code.</returns>
        internal override LECResponse GetDeviceMOTFSettings(
            out MOTFMode motfMode,
            out bool dualEncoders,
            out double encoder1Cal, out double encoder2Cal,
            out int motfDirection, out double xCircleCenter, out double yCircleCenter)
        {
            // These defaults come back along with LECERROR_APIMISSING.
            motfMode = MOTFMode.eSynchronize;
            dualEncoders = false;
            encoder1Cal = 1.0;
            encoder2Cal = 1.0;
            motfDirection = 0;
            xCircleCenter = 0.0;
            yCircleCenter = 0.0;

            return LECResponse.LECERROR_APIMISSING;
        }

        #region User Storage Functions

        /// <summary>
        /// Build the user storage object list
        /// </summary>
        internal override void BuildUserStorageObjects()
        {
            // Without this license bit no storage nodes are built, so the device shows no file
            // tree.
            if ((LECLibrary.License & 4UL) == 0UL)
            {
                return;
            }

            // build a storage device for this hardware
            LECDeviceStorage lecflash = new LECDeviceStorage(this,
                                Properties.Resources.flash,
                                LocStr.GetLocStr(2334),
                                "flash",
                                LECFolderLocation.LECFOLDER_DEVICE_STORAGE_ROOT);
            userStorageList.Add(lecflash);

            // create some user folders for this storage device
            LECDeviceFolders fontsfollder = new LECDeviceFolders(this,
                                Properties.Resources.devicefolder,
                                "Fonts",
                                string.Empty,
                                "folder",
                                LECFolderLocation.LECFOLDER_DEVICE_FONTS);
            lecflash.userFolderList.Add(fontsfollder);

            LECDeviceFolders jobsfolder = new LECDeviceFolders(this,
                                Properties.Resources.devicefolder,
                                "Jobs",
                                string.Empty,
                                "folder",
                                LECFolderLocation.LECFOLDER_DEVICE_JOBS);
            lecflash.userFolderList.Add(jobsfolder);

            LECDeviceFolders profilesfolder = new LECDeviceFolders(this,
                                Properties.Resources.devicefolder,
                                "Profiles",
                                string.Empty,
                                "folder",
                                LECFolderLocation.LECFOLDER_DEVICE_PROFILES);
            lecflash.userFolderList.Add(profilesfolder);

            // A USB node appears only when the last reported free USB space is above zero. The
            // value comes from the "FreeUSBStorage" record.
            if (freeUSBStorage > 0)
            {
                // build a storage device for this hardware
                LECDeviceStorage lecusb = new LECDeviceStorage(this,
                                    Properties.Resources.usb,
                                    LocStr.GetLocStr(2335),
                                    "usb",
                                    LECFolderLocation.LECFOLDER_DEVICE_USB_STORAGE_ROOT);
                userStorageList.Add(lecusb);

                // create some user folders for this storage device
                LECDeviceFolders jobsfolder2 = new LECDeviceFolders(this,
                                    Properties.Resources.devicefolder,
                                    "Jobs",
                                    string.Empty,
                                    "folder",
                                    LECFolderLocation.LECFOLDER_DEVICE_USB_JOBS);
                lecusb.userFolderList.Add(jobsfolder2);

                LECDeviceFolders profilesfolder2 = new LECDeviceFolders(this,
                                    Properties.Resources.devicefolder,
                                    "Profiles",
                                    string.Empty,
                                    "folder",
                                    LECFolderLocation.LECFOLDER_DEVICE_USB_PROFILES);
                lecusb.userFolderList.Add(profilesfolder2);
            }


            // If we have network shares, lets create file-system object
            // for the whole list.
            if (networkShareList != null && networkShareList.HasShares())
            {
                LECDeviceStorage lecshareroot = new LECDeviceStorage(this,
                                    Properties.Resources.share,
                                    LocStr.GetLocStr(3364),
                                    "shareroot",
                                    LECFolderLocation.LECFOLDER_DEVICE_SHARE_ROOT);
                userStorageList.Add(lecshareroot);

                // Icon-holders
                Bitmap img = null; string base64 = string.Empty;

                // build the list folders for the network shares
                for (int i = 0; i < networkShareList.MaxShares(); ++i)
                {
                    // Unassigned slots get no folder. Assigned ones get a different icon depending
                    // on whether they are connected.
                    if (networkShareList.shares[i].assigned == true)
                    {
                        if (networkShareList.shares[i].connected == true)
                        {
                            img = Properties.Resources.sharefolder;
                            base64 = "sharefolder";
                        }
                        else
                        {
                            img = Properties.Resources.sharefoldernotavailable;
                            base64 = "sharefoldernotavailable";
                        }

                        // Every share folder points at the share root location, and the share's
                        // own name tells them apart.
                        LECDeviceFolders newshareFolder = new LECDeviceFolders(this,
                                            img,
                                            networkShareList.shares[i].FriendlyName(),
                                            networkShareList.shares[i].name,
                                            base64,
                                            LECFolderLocation.LECFOLDER_DEVICE_SHARE_ROOT);
                        lecshareroot.userFolderList.Add(newshareFolder);
                    }
                }

            }
        }

        #endregion // User Storage Functions

        #region Base Object Abstract Functions

        /// <summary>
        /// Device ID of DetectedDevice.
        /// </summary>
        protected override string GetDeviceID()
        {
            // The MAC string from the "MACAddress" record is the device ID. Until that record
            // arrives it is the all-zero default.
            return this.macAddress;
        }

        /// <summary>
        /// Copies specified source object to this.
        /// </summary>
        protected override bool Copy(DetectedDeviceEthernet src)
        {
            // This returns true when a shown adapter or network value differs. Ports and MAC are
            // copied without affecting the result.
            bool property_changed = false;

            // copy member variables
            firstPort = src.firstPort;
            this.clientPort = src.clientPort;
            macAddress = string.Copy(src.macAddress);

            if (this.adapterName.Equals(src.adapterName) == false)
                property_changed = true;
            this.adapterName = string.Copy(src.adapterName);

            if (this.adapterFriendlyName.Equals(src.adapterFriendlyName) == false)
                property_changed = true;
            this.adapterFriendlyName = string.Copy(src.adapterFriendlyName);

            if (this.adapterDescription.Equals(src.adapterDescription) == false)
                property_changed = true;
            this.adapterDescription = string.Copy(src.adapterDescription);

            if (this.dnsSuffix.Equals(src.dnsSuffix) == false)
                property_changed = true;
            this.dnsSuffix = string.Copy(src.dnsSuffix);

            if (this.adapterMACAddress.Equals(src.adapterMACAddress) == false)
                property_changed = true;
            this.adapterMACAddress = string.Copy(src.adapterMACAddress);

            if (this.adapterDHCPEnabled != src.adapterDHCPEnabled)
                property_changed = true;
            this.adapterDHCPEnabled = src.adapterDHCPEnabled;

            if (this.wireless != src.wireless)
                property_changed = true;
            this.wireless = src.wireless;

            // Addresses are compared by text, because IPAddress instances are assigned by
            // reference below.
            if (this.adapterFirstIP.ToString().Equals(src.adapterFirstIP.ToString()) == false)
                property_changed = true;
            this.adapterFirstIP = src.adapterFirstIP;

            if (this.adapterFirstNetmask.ToString().Equals(src.adapterFirstNetmask.ToString()) == false)
                property_changed = true;
            this.adapterFirstNetmask = src.adapterFirstNetmask;

            if (this.adapterFirstGateway.ToString().Equals(src.adapterFirstGateway.ToString()) == false)
                property_changed = true;
            this.adapterFirstGateway = src.adapterFirstGateway;

            if (this.deviceIPAddress.ToString().Equals(src.deviceIPAddress.ToString()) == false)
                property_changed = true;
            this.deviceIPAddress = src.deviceIPAddress;

            if (this.netMask.ToString().Equals(src.netMask.ToString()) == false)
                property_changed = true;
            this.netMask = src.netMask;

            if (this.dhcpEnabled != src.dhcpEnabled)
                property_changed = true;
            this.dhcpEnabled = src.dhcpEnabled;

            if (this.clientIPAddress.ToString().Equals(src.clientIPAddress.ToString()) == false)
                property_changed = true;
            this.clientIPAddress = src.ClientIPAddress;

            // The share list is copied in place when this instance already has one; otherwise the
            // source list is taken.
            if (this.networkShareList == null)
            {
                if (src.networkShareList != null)
                    property_changed = true;
                this.networkShareList = src.networkShareList;
            }
            else
            {
                if (this.networkShareList.Equals(src.networkShareList) == false)
                    property_changed = true;
                this.networkShareList.Copy(src.networkShareList);
            }

            return property_changed;
        }

        #endregion // Base Object Abstract Functions

        #region Extended Response

        /// <summary>
        /// Fills with the device info sent back by the device.
        /// </summary>
        /// <param name="packetStream">The extended info data.</param>
        /// <remarks>
        /// This function will parse and retain data returned by the device
        /// via the DeviceInfoDataExt structure.
        /// </remarks>
        internal void AddSysInfoData(byte[] packetStream)
        {
        }

        /// <summary>
        /// Fills with the extended device info sent back by the device.
        /// </summary>
        /// <param name="packetStream">The extended info data.</param>
        /// <remarks>
        /// This function will parse and retain data returned by the device
        /// via the DeviceInfoDataExt structure.
        /// </remarks>
        internal void AddExtendedInfoData(byte[] packetStream)
        {
        }

        /// <summary>
        /// This fills in all the basic device information.
        /// </summary>
        /// <param name="packetStream">The PMEmbedStat structure.</param>
        internal void AddStatInfoData(byte[] packetStream)
        {
        }

        #endregion // Extended Response

        #region Remote API Connection

        /// <summary>
        /// Only the local IP, remote IP and the two flags reach the native call. The port, preamble
        /// flag and timeout parameters are not used.
        /// </summary>
        private LECResponse ConnectToRemoteAPI(bool disconnectExisting, string localIPAddress, string remoteIPAddress, int ipPortNum, bool readPreamble, int defaultReadTimeout)
        {
            return MarkerLibPInvoke.OpenRemoteAPIConnection(localIPAddress, remoteIPAddress, disconnectExisting, readPreamble);
        }

        private LECResponse Disconnect()
        {
            // Connections in the native layer are keyed by device IP text. Changing
            // deviceIPAddress while connected points later calls at a different key.
            return MarkerLibPInvoke.CloseRemoteAPIConnection(deviceIPAddress.ToString());
        }

        private bool ConnectedToRemoteAPI()
        {
            return MarkerLibPInvoke.RemoteAPIConnected(deviceIPAddress.ToString());
        }

        private LECResponse SendLine(string sendString, out string responseString, bool waitForResponse, int readTimeout)
        {
            responseString = string.Empty;
            // This is the reply buffer the native send writes into, with a capacity of 3000
            // characters.
            StringBuilder resp = new StringBuilder(3000);
            LECResponse ec = MarkerLibPInvoke.RemoteAPISendLine(deviceIPAddress.ToString(), sendString, resp, waitForResponse, readTimeout);
            responseString = resp.ToString();

            return ec;
        }

        private LECResponse TakeHostControl()
        {
            // Host control needs the remote API link from SetDeviceConfigMode.
            if (!this.ConnectedToRemoteAPI())
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.TakeHostControl - Remote API not connected");
                return LECResponse.LECERROR_APIMISSING;
            }

            // disconnect from the controller stream connection
            LECResponse ec = LECLibrary.Instance.DisconnectLECDevice(this);
            if (ec != LECResponse.LECERROR_SUCCESS &&
                ec != LECResponse.LECERROR_NOTCONNECTED)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.TakeHostControl - Errorcode1: " + Convert.ToString(ec));
                return ec;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.TakeHostControl);

            string response = "";
            ec = SendLine(sendcommand, out response, true, takeHostControlTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.TakeHostControl - Errorcode2: " + Convert.ToString(ec));
                return ec;
            }

            // The device's numeric reply is the result. Non-numeric text throws FormatException.
            return (LECResponse)Convert.ToInt32(response);
        }

        private LECResponse ReleaseHostControl()
        {
            // Release also needs the API link. After SoftBoot or Disconnect it returns
            // LECERROR_APIMISSING.
            if (!this.ConnectedToRemoteAPI())
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.ReleaseHostControl - Remote API not connected");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.ReleaseHostControl);
            string response = "";
            LECResponse ec = SendLine(sendcommand, out response, true, releaseHostControlTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.ReleaseHostControl - Errorcode: " + Convert.ToString(ec));
                return ec;
            }

            return (LECResponse)Convert.ToInt32(response);
        }
        #endregion

        /// <summary>
        /// Gets the device available storage space in bytes from a given storage location.
        /// </summary>
        /// <param name="location">The storage location to access. (Flash or USB)</param>
        /// <param name="availableMemory">The available space on the identified location.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetAvailableStorageSpace(LECFileLocation location, ref long availableMemory)
        {
            LECResponse ec = LECResponse.LECERROR_SUCCESS;
            if (!this.InConfigMode)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetAvailableStorageSpace - Error: NotAvailable");
                return LECResponse.LECERROR_APIMISSING;
            }

            string sendcommand = Convert.ToString((int)APIEthernetCommands.GetFileSpace);
            string response;
            ec = this.SendLine(sendcommand, out response, true, getDiskSpaceTimeout);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetAvailableStorageSpace.thisConnection.SendLine - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The reply is "code,flash,usb" in bytes.
            string[] resa = response.Split(',');

            // Check the return code.  If OK, continue
            if (resa[0].CompareTo("0") == 0)
            {
                // Fixed USB reads field 2, and every other location reads field 1. For example,
                // "0,1048576,0" gives 1048576 for flash and 0 for USB.
                if (location == LECFileLocation.LECFILE_FIXED_USB)
                    availableMemory = Convert.ToInt64(resa[2]);
                else
                    availableMemory = Convert.ToInt64(resa[1]);
            }
            
            return LECResponse.LECERROR_SUCCESS;
        }

        /// <summary>
        /// Gets the file list from the specified location.
        /// </summary>
        /// <param name="targetLocation">The storage location to access.</param>
        /// <param name="subPath">The sub-path to search in the directory.</param>
        /// <param name="fileItemArray">A collection of FileItem objects.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse GetDeviceFileList(LECFolderLocation targetLocation, string subPath, ref List<FileItem> fileItemArray)
        {
            // File operations use FTP rather than the API link, so they need neither config mode
            // nor host control. Each one resolves the local address again first.
            string hostip = "0.0.0.0";
            LECResponse ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref hostip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.GetDeviceFileList - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The platform version string picks the device OS variant the FTP helper uses.
            return FileManagement.GetDeviceFileListByFTP(FileManagement.GetOSFromString(this.PlatformVersion),
                                                        hostip,
                                                        deviceIPAddress.ToString(),
                                                        targetLocation,
                                                        subPath,
                                                        ref fileItemArray);
        }

        /// <summary>
        /// Copies a file from the device storage to the destination folder.
        /// </summary>
        /// <param name="fileToCopy">The file to copy from the device.</param>
        /// <param name="newFileName">The new file name to give the file after it is copied.</param>
        /// <param name="sourceLocation">The path to the file to copy, relative to the devices storage offset.</param>
        /// <param name="subPath">The sub-path to search in the sourceLocation.</param>
        /// <param name="destinationFolder">The full directory address to place the file.</param>
        /// <param name="overwriteExisting"> A value indicating whether the destination is overwritten.</param>
        /// <returns>returns Lec error code</returns>
        public override LECResponse CopyFileFromDevice(string fileToCopy, 
                                                                            string newFileName,
                                                                            LECFolderLocation sourceLocation,
                                                                            string subPath,
                                                                            string destinationFolder, 
                                                                            bool overwriteExisting)
        {
            string hostip = "0.0.0.0";
            LECResponse ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref hostip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.CopyFileFromDevice - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }

            return FileManagement.CopyFileFromDeviceByFTP(FileManagement.GetOSFromString(this.PlatformVersion),
                                                                            hostip,
                                                                            deviceIPAddress.ToString(),
                                                                            fileToCopy,
                                                                            newFileName,
                                                                            sourceLocation,
                                                                            subPath,
                                                                            destinationFolder,
                                                                            overwriteExisting);
        }

        /// <summary>
        /// Copies a file to the device storage.
        /// </summary>
        /// <param name="fileToCopy">The path of the file to copy.</param>
        /// <param name="targetLocation">The target storage location on the device.</param>
        /// <param name="overwriteExisting">A value indicating whether the destination is overwritten.</param>
        /// <returns>returns Lec error code</returns>
        public override LECResponse CopyFileToDevice(string fileToCopy,
                                                                        LECFolderLocation targetLocation, 
                                                                        bool overwriteExisting)
        {
            string hostip = "0.0.0.0";
            LECResponse ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref hostip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.CopyFileToDevice - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }

            // The device file name is the local file name, which the callers above rely on when
            // they pick temp names.
            return FileManagement.CopyFileToDeviceByFTP(FileManagement.GetOSFromString(this.PlatformVersion),
                                                                            hostip,
                                                                            deviceIPAddress.ToString(),
                                                                            fileToCopy,
                                                                            targetLocation,
                                                                            overwriteExisting);
        }

        /// <summary>
        /// Deletes a file on the devices storage.
        /// </summary>
        /// <param name="fileToDelete">The file to delete.</param>
        /// <param name="targetLocation">The target storage location on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse DeleteFileOnDevice(string fileToDelete,  LECFolderLocation targetLocation)
        {
            string hostip = "0.0.0.0";
            LECResponse ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref hostip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.DeleteFileOnDevice - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }

            return FileManagement.DeleteDeviceFileByFTP(FileManagement.GetOSFromString(this.PlatformVersion),
                                                                            hostip,
                                                                            deviceIPAddress.ToString(),
                                                                            fileToDelete,
                                                                            targetLocation);
        }

        /// <summary>
        /// Renames a file on the devices storage.
        /// </summary>
        /// <param name="fileToRename">The path to the file you wish to rename.</param>
        /// <param name="newFileName">The new file name to assign.</param>
        /// <param name="targetLocation">The target storage location on the device.</param>
        /// <returns>Returns LEC error code.</returns>
        public override LECResponse RenameFileOnDevice(string fileToRename, string newFileName, LECFolderLocation targetLocation)
        {
            string hostip = "0.0.0.0";
            LECResponse ec = GetLocalIPAddress(LECLibrary.Instance.GetPath(LECFolderLocation.LECFOLDER_APP_SETTINGS),
                                                    this.AdapterDescription,
                                                    this.deviceIPAddress.ToString(),
                                                    this.NetMask.ToString(),
                                                    ref hostip);
            if (ec != LECResponse.LECERROR_SUCCESS)
            {
                LECLibrary.Instance.Log(LoggingFlag.eMain, "DetectedDeviceEthernet.RenameFileOnDevice - GetLocalIPAddress - Error: " + Convert.ToString(ec));
                return ec;
            }

            return FileManagement.RenameDeviceFileByFTP(FileManagement.GetOSFromString(this.PlatformVersion),
                                                                            hostip,
                                                                            deviceIPAddress.ToString(),
                                                                            fileToRename, newFileName,
                                                                            targetLocation);
        }
    }
}
