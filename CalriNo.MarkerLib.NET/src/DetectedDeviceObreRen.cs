/*
 * Models one detected marking device whose Stream is ClientType.Loopback, holding its network,
 * adapter, status, canvas and calibration values in private fields. Values arrive through
 * PropertyFromBytes, which matches each record header's name and decodes the bytes at its offset.
 * PropertiesToBytes writes the five calibration doubles back out, and NumProperties adds the same
 * number to the record count. Copy merges a newer snapshot of the same device into this one,
 * reports whether any compared value differed, and on some state changes switches the library's
 * default motion system. The network and device commands report success without touching the
 * device, and config mode is only a flag.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.IO;
using System.Security.Permissions;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Sealed, so these overrides are the final behaviour for this device kind. Most properties
    /// only read back fields that PropertyFromBytes or Copy filled.
    /// </summary>
    public sealed class DetectedDeviceObreRen : BaseDetectedDevice
    {
        #region Constructors        

        public DetectedDeviceObreRen()
        {          
        }

        #endregion Constructors

        #region Properties
        #region Public Properties

        /// <summary>
        /// Joins the two values with a single space. For example, a FriendlyName of "Marker" and a
        /// DeviceID of "AB" give "Marker AB".
        /// </summary>
        public override string ToString()
        {
            return (FriendlyName + " " + DeviceID);
        }

        /// <summary>
        /// Builds four label/value lines from localized labels, joined with CRLF and with no break
        /// after the last line. DeviceIPAddress must not be null here, because its ToString is
        /// called directly, and its public setter can store null.
        /// </summary>
        public override string GetToolTipText()
        {
            string tip;
            tip = LocStr.GetLocStr(408/*Status*/) + ": " + (StateCode).ToString() + "\r\n";
            tip = tip + LocStr.GetLocStr(2158/*Device IP Address*/) + ": " + DeviceIPAddress.ToString() + "\r\n";
            tip = tip + LocStr.GetLocStr(3244/*Device ID*/) + ": " + DeviceID + "\r\n";
            tip = tip + LocStr.GetLocStr(2159/*Last Error*/) + ": " + Convert.ToString(LastError);

            return tip;
        }

        /// <summary>
        /// Browsable(false) keeps a property out of a PropertyGrid. The visible properties below
        /// also carry ReadOnly, a numeric DisplayName and Description string, and a
        /// GlobalizedCategory string.
        /// </summary>
        [Browsable(false)]
        public override string FriendlyName
        {
            get { return friendlyName; }
        }
        
        [Browsable(false)]
        public override LECLicenseVersion DeviceLicense
        {
            get { return deviceLicense; }
        }

        [Browsable(false)]
        public override string DeviceLocation
        {
            get { return deviceLocation; }
        }

        /// <summary>
        /// Always Loopback, whatever was decoded. StreamID and StreamPipe below give the device
        /// address and the adapter's first address as text.
        /// </summary>
        [Browsable(false)]
        public override ClientType Stream
        {
            get { return ClientType.Loopback; }
        }

        [Browsable(false)]
        public override string StreamID
        {
            get { return deviceIPAddress.ToString(); }
        }
        
        [Browsable(false)]
        public override string StreamPipe
        {
            // Uses adapterFirstIP, not the device address, so the two stream values can differ.
            get { return adapterFirstIP.ToString(); }
        }

        [Browsable(false)]
        public override int FirstPort
        {
            // Starts at the 12200 initializer and is overwritten by Copy from the source snapshot.
            // Copy never counts that as a change.
            get { return firstPort; }
        }

        [Browsable(false)]
        public override int ClientPort
        {
            get { return clientPort; }
        }

        [Browsable(false)]
        public override string DriverVersion
        {
            get { return driverVersion; }
        }

        [Browsable(false)]
        public override string FPGAFirmwareVersion
        {
            get { return fpgaFirmwareVersion; }
        }

        [DisplayName("4501")]
        [Description("4501")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT2,1725")]
        public override string PlatformVersion
        {
            get { return platformVersion; }
        }

        [DisplayName("4502")]
        [Description("4502")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT2,1725")]
        public override string ApplicationVersion
        {
            // Reads softwareRevision, which is filled from the SoftwareRevision record or by Copy.
            // It stays empty until then.
            get { return softwareRevision; }
        }   

        [DisplayName("485")]
        [Description("485")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        [GlobalizedCategory("CAT3,3815")]
        public FieldSize CanvasSize
        {
            // Builds a new FieldSize on each read from the four canvas bounds, so editing the
            // returned object doesn't change this device. Copy reads it after updating the bounds
            // to size the default motion canvas.
            get { return new FieldSize(XMinCanvas, XMaxCanvas, YMinCanvas, YMaxCanvas); }
        }


        [DisplayName("1207")]
        [Description("1207")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        [GlobalizedCategory("CAT3,3815")]
        public string Configuration
        {
            // Holds the literal "Configuration" until a Configuration record or a Copy replaces
            // it.
            get { return configuration; }
        }

        [DisplayName("2158")]
        [Description("2158")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT2,3293")]
        public System.Net.IPAddress DeviceIPAddress
        {
            get { return deviceIPAddress; }
            // The only network value with a public setter. PropertyFromBytes and Copy also write
            // the field directly, so a value set here is lost on the next decode or merge.
            set { deviceIPAddress = value; }
        }
        
        [DisplayName("3237")]
        [Description("3237")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT2,3293")]
        public System.Net.IPAddress NetMask
        {
            get { return netMask; }
        }        
        
        [DisplayName("3291")]
        [Description("3291")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT2,3293")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool DHCPEnabled
        {
            get { return dhcpEnabled; }
        }                

        [Browsable(false)]
        public string AdapterName
        {
            get { return adapterName; }                
        }
        
        [Browsable(false)]
        public string AdapterFriendlyName
        {
            get { return adapterFriendlyName; }           
        }

        [Browsable(false)]
        public string AdapterDescription
        {
            get { return adapterDescription; }            
        }

        [Browsable(false)]
        public System.Net.IPAddress AdapterFirstIP
        {
            get { return adapterFirstIP; }            
        }

        [Browsable(false)]
        public System.Net.IPAddress AdapterFirstNetmask
        {
            get { return adapterFirstNetmask; }            
        }

        [Browsable(false)]
        public System.Net.IPAddress AdapterFirstGateway
        {
            get { return adapterFirstGateway; }            
        }

        [Browsable(false)]
        public bool AdapterDHCPEnabled
        {
            get { return adapterDHCPEnabled; }            
        }

        [Browsable(false)]
        public string AdapterMACAddress
        {
            get { return adapterMACAddress; }            
        }

        [Browsable(false)]
        public bool Wireless
        {
            get { return wireless; }            
        }

        [Browsable(false)]
        public string DNSSuffix
        {
            get { return dnsSuffix; }            
        }               

        [DisplayName("3238")]
        [Description("3238")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public System.Net.IPAddress ClientIPAddress
        {
            // The address decoded from the ClientIPAddress record. It is compared as text in Copy.
            get { return clientIPAddress; }
        }

        [Browsable(false)]
        public bool AllowDeviceIPAddressChange
        {
            get { return allowDeviceIPAddressChange; }
            // A stored flag only. CanChangeDeviceIPAddress below returns false whatever this
            // holds.
            set { allowDeviceIPAddressChange = value; }
        }

        [Browsable(false)]
        public bool CanChangeDeviceIPAddress
        {
            // Always false.
            get { return false; }            
        }

        /// <summary>
        /// From here through YPowerStatus, each override returns a constant 0 or false. None of
        /// them reads state decoded for this device.
        /// </summary>
        [Browsable(false)]
        public override uint FreeTempStorage
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override uint FreePermStorage
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override uint FreeUSBStorage
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override uint CurrentDIO
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override uint CurrentSPIDIO
        {
            get { return 0; }
        }
       
        [Browsable(false)]
        public override bool XPositionAck
        {
            get { return false; }
        }
        
        [Browsable(false)]
        public override bool YPositionAck
        {
            get { return false; }
        }
       
        [Browsable(false)]
        public override short XPosition16
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override short YPosition16
        {
            get { return 0; }
        }
       
        [Browsable(false)]
        public override short XActualPosition16
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override short YActualPosition16
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override bool XTemperatureStatus
        {
            get { return false; }
        }
        
        [Browsable(false)]
        public override bool YTemperatureStatus
        {
            get { return false; }
        }
        
        [Browsable(false)]
        public override short ControllerTemperature
        {
            get { return 0; }
        }

        [Browsable(false)]
        public override bool XPowerStatus
        {
            get { return false; }
        }
        
        [Browsable(false)]
        public override bool YPowerStatus
        {
            get { return false; }
        }

        [DisplayName("4503")]
        [Description("4503")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public bool PrintReady
        {
            // PrintReady, ScannerReady, PrintStart and Enable are one-byte booleans decoded from
            // records of the same names. Enable starts true and the other three start false.
            get { return printReady; }            
        }        

        [DisplayName("4504")]
        [Description("4504")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public bool ScannerReady
        {
            get { return scannerReady; }
        }

        [DisplayName("4505")]
        [Description("4505")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public bool PrintStart
        {
            get { return printStart; }            
        }                  

        [DisplayName("1471")]
        [Description("1471")]
        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public bool Enable
        {
            get { return enable; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public int TriggerMode
        {
            get { return triggerMode; }
            set { triggerMode = value; }
        }        

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public int VectorMemory
        {
            get { return vectorMemory; }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public int VectorCount
        {
            get { return vectorCount; }
        }        

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public override double XOffset
        {
            get { return xOffset; }
            set
            { xOffset = value; }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public override double YOffset
        {
            get { return yOffset; }
            set
            { yOffset = value; }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public override double Rotation
        {
            get { return rotation; }
            set
            { rotation = value; }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public override double XGain
        {
            get { return xGain; }
            set
            { xGain = value; }
        }                

        [Browsable(true)]
        [ReadOnly(true)]
        [GlobalizedCategory("CAT4,408")]
        public override double YGain
        {
            get { return yGain; }
            set
            { yGain = value; }
        }
        #endregion Public Properties
        #endregion Properties

        #region Methods
        #region Public Methods
                
        /// <summary>
        /// Adds this class's properties to the running count passed in. The five increments
        /// match the calibration values written by PropertiesToBytes, so keep them in step if
        /// properties are added or removed.
        /// </summary>
        public override int NumProperties(int ACount)
        {
            ACount++;        //XOffset
            ACount++;        //YOffset
            ACount++;        //XGain
            ACount++;        //YGain
            ACount++;        //Rotation

            // For example, a running count of 10 comes back as 15. The order of the increments
            // doesn't matter, only their total.
            return ACount;
        }

        #endregion Public Methods
        #region Protected Methods

        /// <summary>
        /// Compares propertyName against each known name in turn, case-sensitively, then decodes at
        /// dataOffset in byteArray. Text is UTF-16 over size bytes, booleans are one byte, integers
        /// four bytes and doubles eight. Each match returns No_Error at once. Names this class
        /// doesn't know fall through to the base class.
        /// </summary>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("SoftwareRevision"))
            {
                // UnicodeEncoding reads little-endian UTF-16, so size counts bytes, not
                // characters. For example, size 16 yields 8 characters.
                softwareRevision = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("Configuration"))
            {
                configuration = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("ManufacturerSerialNumber"))
            {
                manufacturerSerialNumber = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("MACAddress"))
            {
                macAddress = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("NetMask"))
            {
                netMask = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("DHCPEnabled"))
            {
                // BitConverter.ToBoolean reads only the byte at dataOffset and ignores size. Any
                // nonzero byte gives true.
                dhcpEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            // Each earlier branch returns, so this plain if continues the same chain of name
            // tests.
            if (propRecord.propertyName.Equals("IPAddress"))
            {
                deviceIPAddress = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("ClientIPAddress"))
            {
                clientIPAddress = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterName"))
            {
                adapterName = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterFriendlyName"))
            {
                adapterFriendlyName = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterDescription"))
            {
                adapterDescription = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("DNSSuffix"))
            {
                dnsSuffix = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterMACAddress"))
            {
                adapterMACAddress = (new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterDHCPEnabled"))
            {
                adapterDHCPEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("Wireless"))
            {
                wireless = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterFirstIP"))
            {
                adapterFirstIP = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterFirstNetmask"))
            {
                adapterFirstNetmask = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("AdapterFirstGateway"))
            {
                adapterFirstGateway = IPAddress.Parse((new System.Text.UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size));
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("XOffset"))
            {
                xOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("YOffset"))
            {
                yOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("Rotation"))
            {
                rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("XGain"))
            {
                xGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("YGain"))
            {
                yGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }            
            else if (propRecord.propertyName.Equals("PrintReady"))
            {
                printReady = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("ScannerReady"))
            {
                scannerReady = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("PrintStart"))
            {
                printStart = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }            
            else if (propRecord.propertyName.Equals("Enable"))
            {
                enable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("TriggerMode"))
            {
                // ToInt32 reads 4 bytes from dataOffset in machine byte order. As with the
                // doubles, size is not consulted.
                triggerMode = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("VectorMemory"))
            {
                vectorMemory = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("VectorCount"))
            {
                vectorCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("XMinCanvas"))
            {
                // The four canvas bounds feed CanvasSize. Copy also compares them when merging
                // snapshots.
                xMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("XMaxCanvas"))
            {
                xMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("YMinCanvas"))
            {
                yMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else if (propRecord.propertyName.Equals("YMaxCanvas"))
            {
                yMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.No_Error;
            }
            else
            {                
                // Any record not matched above goes to the base class, and its result is returned
                // unchanged.
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
            }
        }

        /// <summary>
        /// Writes XOffset, YOffset, XGain, YGain and Rotation as named 8-byte records, then lets
        /// the base class append its own. The same ref positions and count go to every call and
        /// then to the base call, so whatever one call advances carries into the next. The result
        /// is whatever the base call returns.
        /// </summary>
        public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propArray = null;
            //need to convert relevant properties to byte array, insert propRecord, then insert into big array using this structure. 
            //fill propArray
            propArray = BitConverter.GetBytes(XOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XOffset", ref propArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propArray = BitConverter.GetBytes(YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YOffset", ref propArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propArray = BitConverter.GetBytes(XGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XGain", ref propArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propArray = BitConverter.GetBytes(YGain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YGain", ref propArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propArray = BitConverter.GetBytes(Rotation);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Rotation", ref propArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        public override void ManageBrowsableProps()
        {
            // Adds nothing to the base behaviour.
            base.ManageBrowsableProps();
        }

        #endregion Protected Methods
        #region Internal Methods

        /// <summary>
        /// Only sets the inherited inConfigMode flag. Both branches return No_Error, so repeated
        /// calls are harmless, and disconnectStreamConnection is not read.
        /// </summary>
        internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            if (inConfigMode == false)
            {
                inConfigMode = true;
                return LECResponse.No_Error;
            }
            else
                return LECResponse.No_Error;
        }

        internal override LECResponse ReleaseDeviceConfigMode()
        {
            // Clears the flag whether or not it was set, and always reports No_Error.
            inConfigMode = false;
            return LECResponse.No_Error;
        }

        /// <summary>
        /// SoftBoot and the name, IP, mask, gateway and DHCP methods below return No_Error without
        /// doing anything else. The Get methods leave their ref arguments exactly as the caller
        /// passed them.
        /// </summary>
        public override LECResponse SoftBoot()
        {
            return LECResponse.No_Error;
        }

        public override LECResponse SetDeviceName(string name, ref bool restartRequired)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse SetDeviceIP(string ip)
        {
            return LECResponse.No_Error;
        }
        
        public override LECResponse GetDeviceIP(ref string ip)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse SetDeviceSubnetMask(string mask)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse GetDeviceSubnetMask(ref string mask)
        {
            return LECResponse.No_Error;
        }        

        public override LECResponse SetDeviceGateway(string gateway)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse GetDeviceGateway(ref string gateway)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse SetDeviceDHCPMode(DHCPModeType mode)
        {
            return LECResponse.No_Error;
        }

        public override LECResponse GetDeviceDHCPMode(ref DHCPModeType mode)
        {
            return LECResponse.No_Error;
        }

        /// <summary>
        /// Private and returns No_Error; localIPAddress is left unchanged.
        /// </summary>
        private LECResponse GetLocalIPAddress(string appPath, string adapterDescription, string cardIPAddress, string cardNetmask, ref string localIPAddress)
        {
            return LECResponse.No_Error;
        }

        /// <summary>
        /// C# requires every out parameter to be assigned, so neutral defaults are filled in:
        /// quadrature mode, one encoder, a calibration of 1.0 and zero direction and centre. The
        /// result is MOTFSettings_Command_Not_Supported, so callers must check it before using
        /// these values.
        /// </summary>
        internal override LECResponse GetDeviceMOTFSettings(out MOTFMode motfMode, out bool dualEncoders, out double encoder1Cal, out double encoder2Cal, out int motfDirection, out double xCircleCenter, out double yCircleCenter)
        {
            motfMode = MOTFMode.MOTF_MODE_MECH_QUAD;
            dualEncoders = false;
            encoder1Cal = 1.0;
            encoder2Cal = 1.0;
            motfDirection = 0;
            xCircleCenter = 0;
            yCircleCenter = 0;
            return LECResponse.MOTFSettings_Command_Not_Supported;
        }

        /// <summary>
        /// The device ID is the MAC text, "00:00:00:00:00:00" until a MACAddress record or a Copy
        /// supplies one.
        /// </summary>
        protected override string GetDeviceID()
        {
            return macAddress;
        }
        #endregion Internal Methods
        #region Private Methods
        /// <summary>
        /// Merges a newer snapshot src into this instance. Each compared field sets changed when it
        /// differs, and the source value is then stored. firstPort, clientPort and macAddress are
        /// copied without comparison, so they never make the result true. Every string and address
        /// on both objects must be non-null, because Equals, ToString and String.Copy are called on
        /// them directly.
        /// </summary>
        protected override bool Copy(DetectedDeviceObreRen src)
        {
            bool changed = false;
            bool disConnect = false;
            bool softbootedApp = false;

            firstPort = src.firstPort;
            clientPort = src.clientPort;
            macAddress = String.Copy(src.macAddress);
            
            // The transitions are checked against the old stateCode before it is replaced.
            // PlatformIsRunning→RunningApplication and NONE→RunningApplication set softbootedApp.
            // RunningApplication→NONE sets disConnect. No path sets both flags, and any other
            // change only marks changed.
            if (stateCode != src.stateCode)
            {
                changed = true;
                if (stateCode == ConnectionStatus.PlatformIsRunning && src.stateCode == ConnectionStatus.RunningApplication)
                {
                    softbootedApp = true;
                }
                // Example: NONE→RunningApplication fails the first test, matches here and sets
                // softbootedApp. RunningApplication→NONE fails both ifs and reaches the else-if,
                // which sets disConnect.
                if (stateCode == ConnectionStatus.NONE && src.stateCode == ConnectionStatus.RunningApplication)
                {
                    softbootedApp = true;
                }
                else if (stateCode == ConnectionStatus.RunningApplication && src.stateCode == ConnectionStatus.NONE)
                {
                    disConnect = true;
                }
            }
            // Must come after the transition tests, which need the old value.
            stateCode = src.stateCode;
            if (!adapterName.Equals(src.adapterName))
            {
                changed = true;
            }
            adapterName = String.Copy(src.adapterName);
            if (!adapterFriendlyName.Equals(src.adapterFriendlyName))
            {
                changed = true;
            }
            adapterFriendlyName = String.Copy(src.adapterFriendlyName);
            if (!adapterDescription.Equals(src.adapterDescription))
            {
                changed = true;
            }
            adapterDescription = String.Copy(src.adapterDescription);
            if (!dnsSuffix.Equals(src.dnsSuffix))
            {
                changed = true;
            }
            dnsSuffix = String.Copy(src.dnsSuffix);
            if (!adapterMACAddress.Equals(src.adapterMACAddress))
            {
                changed = true;
            }
            adapterMACAddress = String.Copy(src.adapterMACAddress);
            if (adapterDHCPEnabled != src.adapterDHCPEnabled)
            {
                changed = true;
            }
            adapterDHCPEnabled = src.adapterDHCPEnabled;
            if (wireless != src.wireless)
            {
                changed = true;
            }
            wireless = src.wireless;
            // Addresses are compared by their text, so two distinct IPAddress objects holding the
            // same address count as equal. A reference comparison would report them as changed.
            if (!adapterFirstIP.ToString().Equals(src.adapterFirstIP.ToString()))
            {
                changed = true;
            }
            // Assigns the same IPAddress object src holds rather than a new one. Later address
            // fields are treated the same way.
            adapterFirstIP = src.adapterFirstIP;
            if (!adapterFirstNetmask.ToString().Equals(src.adapterFirstNetmask.ToString()))
            {
                changed = true;
            }
            adapterFirstNetmask = src.adapterFirstNetmask;
            if (!adapterFirstGateway.ToString().Equals(src.adapterFirstGateway.ToString()))
            {
                changed = true;
            }
            adapterFirstGateway = src.adapterFirstGateway;
            
            if (!deviceIPAddress.ToString().Equals(src.deviceIPAddress.ToString()))
            {
                changed = true;
            }
            deviceIPAddress = src.deviceIPAddress;
            if (!netMask.ToString().Equals(src.netMask.ToString()))
            {
                changed = true;
            }
            netMask = src.netMask;
            if (dhcpEnabled != src.dhcpEnabled)
            {
                changed = true;
            }
            dhcpEnabled = src.dhcpEnabled;
            if (!clientIPAddress.ToString().Equals(src.clientIPAddress.ToString()))
            {
                changed = true;
            }
            clientIPAddress = src.ClientIPAddress;
            if (!softwareRevision.Equals(src.softwareRevision))
            {
                changed = true;
            }
            // Assigned directly rather than through String.Copy as the adapter strings are.
            // Strings can't be changed in place, so the stored value reads the same either way.
            softwareRevision = src.softwareRevision;
            if (!manufacturerSerialNumber.Equals(src.manufacturerSerialNumber))
            {
                changed = true;
            }
            manufacturerSerialNumber = src.manufacturerSerialNumber;
            if (!configuration.Equals(src.configuration))
            {
                changed = true;
            }
            configuration = src.configuration;
            if (vectorCount != src.vectorCount)
            {
                changed = true;
            }
            vectorCount = src.vectorCount;
            if (vectorMemory != src.vectorMemory)
            {
                changed = true;
            }
            vectorMemory = src.vectorMemory;
            if (triggerMode != src.triggerMode)
            {
                changed = true;
            }
            triggerMode = src.triggerMode;
            if (enable != src.enable)
            {
                changed = true;
            }
            enable = src.enable;
            if (printReady != src.printReady)
            {
                changed = true;
            }
            printReady = src.printReady;
            if (scannerReady != src.scannerReady)
            {
                changed = true;
            }
            scannerReady = src.scannerReady;
            if (printStart != src.printStart)
            {
                changed = true;
            }
            printStart = src.printStart;
            // Doubles are compared with !=, so a NaN bound counts as changed on every merge, since
            // NaN never equals itself.
            if (xMinCanvas != src.xMinCanvas)
            {
                changed = true;
            }
            xMinCanvas = src.xMinCanvas;
            if (xMaxCanvas != src.xMaxCanvas)
            {
                changed = true;
            }
            xMaxCanvas = src.xMaxCanvas;
            if (yMinCanvas != src.yMinCanvas)
            {
                changed = true;
            }
            yMinCanvas = src.yMinCanvas;
            if (yMaxCanvas != src.yMaxCanvas)
            {
                changed = true;
            }
            yMaxCanvas = src.yMaxCanvas;

            // The canvas bounds were updated above, so CanvasSize here already reflects src. The
            // default motion system is switched to the default and given that canvas, then an
            // options-change event tells listeners that DefaultMotionSystem changed.
            if (softbootedApp)
            {
                //use default motion system for everything
                MotionConfig motion = LECLibrary.Instance.DefaultMotion;
                motion.SystemType = MotionSystemType.USE_DEFAULT_SYSTEM;
                motion.VirtualCanvasSize.Copy(this.CanvasSize);
                LECLibrary.Instance.OptionsChangeEvent(this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }
            else if (disConnect)
            {
                //use no motion if not connected.
                MotionConfig motion = LECLibrary.Instance.DefaultMotion;
                // On disconnect only the system type changes; the virtual canvas is left as it
                // was. The same event is then raised.
                motion.SystemType = MotionSystemType.NO_MOTION_SYSTEM;
                LECLibrary.Instance.OptionsChangeEvent(this, new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
            }

            // Reflects only the field comparisons. The motion update above has already happened
            // whatever the caller does with this value.
            return changed;
        }

        /// <summary>
        /// Builds task-dialog command links for the given option and shows them. IP_ADDRESS_RESET
        /// offers three links, mapped to Yes, No and Cancel. IP_ADDRESS_CHANGE_SURE offers two,
        /// mapped to OK and Cancel. Any other option returns DialogResult.None without showing a
        /// dialog.
        /// </summary>
        public DialogResult PromptUserForIPAddressChange(IPAddressOptions options)
        {
            DialogResult result = DialogResult.None;
            CommandLinkRecord command;
            List<CommandLinkRecord> links = new List<CommandLinkRecord>();
            switch (options)
            {
                case IPAddressOptions.IP_ADDRESS_RESET:
                    // Each link label is a localized title and a localized explanation joined by
                    // "\n". The third argument is the DialogResult the link returns when chosen.
                    command = new CommandLinkRecord(LocStr.GetLocStr(3526/*Continue*/) + "\n" + LocStr.GetLocStr(4188/*Continue with the transfer.*/), true, DialogResult.Yes, LocStr.GetLocStr(1/*Ok*/));
                    links.Add(command);                    
                    command = new CommandLinkRecord(LocStr.GetLocStr(4189/*Restart*/) + "\n" + LocStr.GetLocStr(4190/*Restart Belvevo Software to refind this laser.*/), false, DialogResult.No, LocStr.GetLocStr(1));
                    links.Add(command);
                    command = new CommandLinkRecord(LocStr.GetLocStr(2/*Cancel*/) + "\n" + LocStr.GetLocStr(4193/*Cancel the Transfer*/), false, DialogResult.Cancel, LocStr.GetLocStr(2));
                    links.Add(command);
                    break;                
                case IPAddressOptions.IP_ADDRESS_CHANGE_SURE:
                    command = new CommandLinkRecord(LocStr.GetLocStr(3526/*Continue*/) + "\n" + LocStr.GetLocStr(4188/*Continue with the transfer.*/), true, DialogResult.OK, LocStr.GetLocStr(1/*Ok*/));
                    links.Add(command);                    
                    command = new CommandLinkRecord(LocStr.GetLocStr(2/*Cancel*/) + "\n" + LocStr.GetLocStr(4193/*Cancel the Transfer*/), false, DialogResult.Cancel, LocStr.GetLocStr(2));
                    links.Add(command);
                    break;
                default:
                    // Returns before any dialog is built, so the result stays DialogResult.None.
                    return result;
            }

            // The main text is the localized explanation, a blank line, then the localized prompt.
            // The return value is whatever the dialog reports.
            result = taskdialog.Show(IntPtr.Zero, LocStr.GetLocStr(4191/*Change Device IP Address*/), LocStr.GetLocStr(4187/*Change Address...*/), LocStr.GetLocStr(4192/*The transfer includes a request to change the IP address of the device you are transferring to.*/)
            + "\r\n\r\n" + LocStr.GetLocStr(3525/*Select from the following options:*/), LocStr.GetLocStr(3524/*Choose Your Option*/), LocStr.GetLocStr(3343/*<A>Change the IP Address</A>*/), LocStr.GetLocStr(3342/*<A>Do not change the IP Address</A>*/) , false, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, links);
                        
            return result;
        }

        internal override LECResponse GetInstalledLaserList(ref List<BaseConfigRecord> list)
        {
            // Returns No_Error and leaves the caller's list untouched.
            return LECResponse.No_Error;
        }

        public override LECResponse GetActiveLaser(ref LaserConfig laser)
        {
            // Overwrites laser only when the inherited activeLaser is a LaserConfig. The is test
            // is false for null, so the caller's value is kept then, and No_Error is returned
            // either way.
            if (activeLaser is LaserConfig)
                laser = (LaserConfig)activeLaser;
            return LECResponse.No_Error;
        }

        public override LECResponse SetActiveLaser(LaserConfig laser)
        {
            // The library applies the laser first. On any failure its code is returned and
            // activeLaser is left unchanged.
            LECResponse result = LECLibrary.Instance.SetActiveLaserOnDevice(this, laser);
            if (result != LECResponse.No_Error)
            {
                return result;
            }
            // Stores the result of Clone() rather than the caller's object, only after the library
            // call succeeded.
            activeLaser = laser.Clone();
            return LECResponse.No_Error;
        }

        public override LECResponse LaserNeedsUpdate(LaserConfig pcLaser, out string deviceLaserName, out bool needsUpdate)
        {
            // Always reports that no update is needed, with an empty device laser name.
            needsUpdate = false;
            deviceLaserName = string.Empty;
            return LECResponse.No_Error;
        }

        public override LECResponse GetActiveLens(ref LensConfig lens)
        {
            // Same pattern as GetActiveLaser: null or a non-LensConfig value leaves lens as passed
            // in.
            if (activeLens is LensConfig)
                lens = (LensConfig)activeLens;
            
            return LECResponse.No_Error;
        }
        
        public override LECResponse LensNeedsUpdate(LensConfig pcLens, out string deviceLensName, out bool needsUpdate)
        {
            // Always reports that no update is needed, with an empty device lens name.
            deviceLensName = string.Empty;
            needsUpdate = false;
                        
            return LECResponse.No_Error;
        }

        internal override LECResponse GetInstalledLensList(ref List<LensConfigRecord> list)
        {
            // Returns No_Error and leaves the caller's list untouched.
            return LECResponse.No_Error;
        }

        #endregion Private Methods
        #endregion Methods

        #region Fields
        #region Private Fields
        /// <summary>
        /// Overwritten by Copy from the source snapshot and exposed through FirstPort.
        /// </summary>
        private int firstPort= 12200;
        private int clientPort;
        private string softwareRevision = string.Empty;        
        /// <summary>
        /// Doubles as the device ID through GetDeviceID, so this all-zero text is the ID until a
        /// MACAddress record arrives.
        /// </summary>
        private string macAddress = "00:00:00:00:00:00";
        private string configuration = "Configuration";
        private System.Net.IPAddress deviceIPAddress = System.Net.IPAddress.Parse("0.0.0.0"); 
        private System.Net.IPAddress netMask = System.Net.IPAddress.Parse("0.0.0.0");
        /// <summary>
        /// dhcpEnabled, adapterDHCPEnabled and wireless start true until a boolean record or a Copy
        /// sets them.
        /// </summary>
        private bool dhcpEnabled=true;
        private string adapterName = "";
        private string adapterFriendlyName = "";
        private string adapterDescription = "";
        private System.Net.IPAddress adapterFirstIP = System.Net.IPAddress.Parse("0.0.0.0");
        private System.Net.IPAddress adapterFirstNetmask = System.Net.IPAddress.Parse("0.0.0.0");
        private System.Net.IPAddress adapterFirstGateway = System.Net.IPAddress.Parse("0.0.0.0");
        private bool adapterDHCPEnabled = true;
        private string adapterMACAddress = "";
        private bool wireless = true;
        private string dnsSuffix = "";
        private System.Net.IPAddress clientIPAddress = System.Net.IPAddress.Parse("0.0.0.0");
        /// <summary>
        /// Starts false and is changed only through AllowDeviceIPAddressChange.
        /// </summary>
        private bool allowDeviceIPAddressChange;
        private bool printReady;
        private bool scannerReady;
        private bool printStart;
        private bool enable=true;
        private int triggerMode;
        private int vectorMemory;
        private int vectorCount;
        private readonly int genericAPITimeout = 1000;//1 seconds
        private readonly int connectToAPITimeout = 5000;//5 seconds
        private readonly int takeHostControlTimeout = 10000;//10 seconds
        private readonly int releaseHostControlTimeout = 5000;//5 seconds
        private readonly int setNodeNameTimeout = 5000;//5 seconds
        private readonly int setLocalIPTimeout = 5000;//5 seconds
        private readonly int getLocalIPTimeout = 1000;//1 seconds
        private readonly int setNetMaskTimeout = 5000;//5 seconds
        private readonly int getNetMaskTimeout = 1000;//1 seconds
        private readonly int setGatewayTimeout = 5000;//5 seconds
        private readonly int getGatewayTimeout = 1000;//1 seconds
        private readonly int setDHCPModeTimeout = 5000;//5 seconds
        private readonly int getDHCPModeTimeout = 20000;//20 seconds
        private readonly int getDiskSpaceTimeout = 2000;//2 seconds
        private readonly int getLaserListTimeout = 20000;//20 seconds
        private readonly int getActiveLaserTimeout = 20000;//20 seconds
        private readonly int loadLaserFileTimeout = 20000;//20 seconds
        private readonly int getLensListTimeout = 20000;//20 seconds
        private readonly int getActiveLensTimeout = 20000;//20 seconds
        private readonly int loadLensFileTimeout = 20000;//20 seconds
        private readonly int getActiveMotionTimeout = 20000;//20 seconds
        private readonly int loadMotionFileTimeout = 20000;//20 seconds
        private readonly int getMotionListTimeout = 20000;//20 seconds
        private readonly string motionFileNameOnDevice = "motioncfg.xml";
        #endregion Private Fields
        #endregion Fields        
    }    
}
