using System.Net;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Holds network information of a DetectedDevice
    /// </summary>
    public sealed class NetworkInfo : LocalizedStrings.GlobalizedObject
    {
        #region Attributes
        // Network info
        private string adapterFriendlyName = "";
        private string adapterDescription = "";
        /// <summary>
        /// Parsed default address, so the IP properties and the tooltip have a value even before
        /// any copy.
        /// </summary>
        private IPAddress adapterFirstIP = IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstNetmask = IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstGateway = IPAddress.Parse("0.0.0.0");
        /// <summary>
        /// Defaults to true, so a device that supplies only a friendly name still reports both DHCP
        /// and wireless as true.
        /// </summary>
        private bool adapterDHCPEnabled = true;
        private string adapterMACAddress = "";
        private bool wireless = true;
        /// <summary>
        /// Stays empty unless an Ethernet or ObreRen device supplies a suffix.
        /// </summary>
        private string dnsSuffix = "";
        #endregion
        #region Properties
        /// <summary>
        /// Friendly network interface name
        /// </summary>
        [LocalizedStrings.GlobalizedCategory("CAT1,4085"),
        Description("3049"), Browsable(true), ReadOnly(true),
        DisplayName("3049")]
        public string AdapterFriendlyName
        {
            get { return this.adapterFriendlyName; }
        }
        /// <summary>
        /// Network interface description
        /// </summary>
        [ReadOnly(true), Browsable(true), LocalizedStrings.GlobalizedCategory("CAT1,4085"),
        DisplayName("1055"), Description("1055")]
        public string AdapterDescription
        {
            get { return this.adapterDescription; }
        }
        /// <summary>
        /// First IP address of the network interface
        /// </summary>
        [ReadOnly(true), DisplayName("2158"), Browsable(true), LocalizedStrings.GlobalizedCategory("CAT1,4085"),
        Description("2158")]
        public IPAddress AdapterFirstIP
        {
            get { return this.adapterFirstIP; }
        }
        /// <summary>
        /// IP Address Mask of the first IP address
        /// </summary>
        [DisplayName("3237"), Description("3237"), Browsable(true), ReadOnly(true)]
        [LocalizedStrings.GlobalizedCategory("CAT1,4085")]
        public IPAddress AdapterFirstNetmask
        {
            get { return this.adapterFirstNetmask; }
        }
        /// <summary>
        /// Gateway IP address
        /// </summary>
        [Browsable(true), Description("4424"), ReadOnly(true), DisplayName("4424")]
        [LocalizedStrings.GlobalizedCategory("CAT1,4085")]
        public IPAddress AdapterFirstGateway
        {
            get { return this.adapterFirstGateway; }
        }
        /// <summary>
        /// Is DHCP enabled for the network interface?
        /// </summary>
        [ReadOnly(true), TypeConverter(typeof(LocalizedStrings.BooleanYesNoConverter))]
        [LocalizedStrings.GlobalizedCategory("CAT1,4085"),
        DisplayName("3291"), Description("3291"), Browsable(true)]
        public bool AdapterDHCPEnabled
        {
            get { return this.adapterDHCPEnabled; }
        }
        /// <summary>
        /// MAC Address of the network interface
        /// </summary>
        [Browsable(false)]
        public string AdapterMACAddress
        {
            get { return this.adapterMACAddress; }
        }
        /// <summary>
        /// Is this network interface a wireless network adapter?
        /// </summary>
        [Browsable(true), ReadOnly(true), LocalizedStrings.GlobalizedCategory("CAT1,4085")]
        [TypeConverter(typeof(LocalizedStrings.BooleanYesNoConverter)), DisplayName("3522"), Description("3522")]
        public bool Wireless
        {
            get { return this.wireless; }
        }
        /// <summary>
        /// Internet domain name the computer is running on
        /// </summary>
        [ReadOnly(true), Browsable(true), LocalizedStrings.GlobalizedCategory("CAT1,4085"),
        Description("3521"), DisplayName("3521")]
        public string DNSSuffix
        {
            get { return this.dnsSuffix; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Shows the adapter's friendly name wherever the object is turned into text, which is an
        /// empty string before any copy.
        /// </summary>
        public override string ToString()
        {
            return this.AdapterFriendlyName;
        }
        /// <summary>
        /// Copies from the device according to its concrete type, tested in this order; a device of
        /// none of these types leaves every field unchanged, and a repeat call overwrites only the
        /// fields that the matching branch sets.
        /// </summary>
        internal void CopyNetworkInfo(BaseDetectedDevice baseDevice)
        {
            // Ethernet and ObreRen devices supply the full set of adapter fields.
            if (baseDevice is DetectedDeviceEthernet)
            {
                DetectedDeviceEthernet device = baseDevice as DetectedDeviceEthernet;
                this.adapterFriendlyName = device.AdapterFriendlyName;
                this.adapterDescription = device.AdapterDescription;
                this.adapterFirstIP = device.AdapterFirstIP;
                this.adapterFirstNetmask = device.AdapterFirstNetmask;
                this.adapterFirstGateway = device.AdapterFirstGateway;
                this.adapterDHCPEnabled = device.AdapterDHCPEnabled;
                this.adapterMACAddress = device.AdapterMACAddress;
                this.wireless = device.Wireless;
                this.dnsSuffix = device.DNSSuffix;
            }
            else if (baseDevice is DetectedDeviceEVRARIA_SC1)
            {
                // This device type supplies only the friendly name; the other fields keep their
                // defaults or whatever an earlier call stored.
                DetectedDeviceEVRARIA_SC1 device = baseDevice as DetectedDeviceEVRARIA_SC1;
                this.adapterFriendlyName = device.AdapterFriendlyName;
                return;
            }
            else if (baseDevice is DetectedDeviceObreRen)
            {
                // Copies the same nine values as the Ethernet branch.
                DetectedDeviceObreRen device = baseDevice as DetectedDeviceObreRen;
                this.adapterFriendlyName = device.AdapterFriendlyName;
                this.adapterDescription = device.AdapterDescription;
                this.adapterFirstIP = device.AdapterFirstIP;
                this.adapterFirstNetmask = device.AdapterFirstNetmask;
                this.adapterFirstGateway = device.AdapterFirstGateway;
                this.adapterDHCPEnabled = device.AdapterDHCPEnabled;
                this.adapterMACAddress = device.AdapterMACAddress;
                this.wireless = device.Wireless;
                this.dnsSuffix = device.DNSSuffix;
            }
        }
        internal string GetToolTipText()
        {
            // Builds three labelled lines (description, first IP and netmask) joined with CRLF and
            // with no trailing newline; for example, a fresh object gives the description label
            // followed by an empty value, then two lines ending in 0.0.0.0.
            return LocalizedStrings.LocStr.GetLocStr(1055) + ": " + this.AdapterDescription + "\r\n"
                + LocalizedStrings.LocStr.GetLocStr(2158) + ": " + this.AdapterFirstIP.ToString() + "\r\n"
                + LocalizedStrings.LocStr.GetLocStr(3237) + ": " + this.AdapterFirstNetmask;
        }
        #endregion
    }
}
