/*
 * Holds a read-only snapshot of one network adapter's settings for display in a property grid.
 * CopyNetworkInfo fills the fields from a detected device, choosing what to copy by the device's
 * runtime type. The property getters, GetToolTipText and ToString then only read those fields.
 * Until a copy happens, or when the device type is not handled, the fields keep their initial
 * values. No property has a setter, so CopyNetworkInfo is the only code shown that changes a value
 * after construction.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Net;
    using CalriNo.MarkerLib.NET.Properties;
    using CalriNo.MarkerLib.NET.Printing_Types;
    using CalriNo.MarkerLib.NET.Classes;
    using CalriNo.MarkerLib.LibraryComponents;
    using CalriNo.LocalizedStrings;
    /// <summary>
    /// Obtains network information about a network adapter that is available on this machine.
    /// </summary>
    public sealed class NetworkInfo : CalriNo.LocalizedStrings.GlobalizedObject
    {
        #region Class Implementation...

        /// <summary>
        /// The string fields start empty, not null, so ToString and the tooltip have text to use
        /// before any copy.
        /// </summary>
        private string adapterFriendlyName = "";
        private string adapterDescription = "";
        private IPAddress adapterFirstIP = System.Net.IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstNetmask = System.Net.IPAddress.Parse("0.0.0.0");
        private IPAddress adapterFirstGateway = System.Net.IPAddress.Parse("0.0.0.0");
        /// <summary>
        /// Both flags start true, so a snapshot that was never filled reports DHCP and wireless as
        /// enabled.
        /// </summary>
        private bool adapterDHCPEnabled = true;
        private string adapterMACAddress = "";
        private bool wireless = true;
        private string dnsSuffix = "";

        internal void CopyNetworkInfo(BaseDetectedDevice baseDevice)
        {
            // Only the first matching type is copied. A device of another type, or null, fails
            // every check and leaves all fields unchanged.
            if (baseDevice is DetectedDeviceEthernet)
            {
                // Copies all nine adapter values; the third branch copies the same set from its
                // own device type.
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
                // This device type supplies only a friendly name, so the other fields keep what
                // they held before, either their initial values or those from an earlier copy.
                DetectedDeviceEVRARIA_SC1 device = baseDevice as DetectedDeviceEVRARIA_SC1;
                this.adapterFriendlyName = device.AdapterFriendlyName;
            }
            else if (baseDevice is DetectedDeviceObreRen)
            {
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
            string toolTipText;
            // Joins three labelled lines with Environment.NewLine and no trailing break. The
            // gateway, DHCP, MAC, wireless and DNS values are not included.
            toolTipText = LocStr.GetLocStr(1055) + ": " + this.AdapterDescription + Environment.NewLine + //Description
                          LocStr.GetLocStr(2158) + ": " + this.AdapterFirstIP.ToString() + Environment.NewLine + // First IP
                          LocStr.GetLocStr(3237) + ": " + this.AdapterFirstNetmask; // First Netmask
            return toolTipText;
        }

        /// <summary>
        /// Simply returns the AdapterFriendlyName
        /// </summary>
        /// <returns>The adapter friendly name</returns>
        public override string ToString()
        {
            // Uses the friendly name as display text; it stays the initial empty string until a
            // copy sets it.
            return AdapterFriendlyName;
        }
        #endregion

        #region Component Designer Supported Properties...
        /// <summary>
        /// A friendly name identifying the network adapter
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("3049")]
        [Description("3049")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string AdapterFriendlyName
        {
            get { return adapterFriendlyName; }
        }

        /// <summary>
        /// A descriptive name about the network adapter
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("1055")]
        [Description("1055")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string AdapterDescription
        {
            get { return adapterDescription; }
        }

        /// <summary>
        /// The primary IP address associated with the network adapter
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("2158")]
        [Description("2158")]
        [ReadOnly(true)]
        [Browsable(true)]
        public IPAddress AdapterFirstIP
        {
            // GetToolTipText calls ToString on this value directly.
            get { return adapterFirstIP; }
        }

        /// <summary>
        /// First IP address's subnet mask
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("3237")]
        [Description("3237")]
        [ReadOnly(true)]
        [Browsable(true)]
        public IPAddress AdapterFirstNetmask
        {
            get { return adapterFirstNetmask; }
        }

        /// <summary>
        /// First IP address's gateway address
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("4424")]
        [Description("4424")]
        [ReadOnly(true)]
        [Browsable(true)]
        public IPAddress AdapterFirstGateway
        {
            // Filled by CopyNetworkInfo for two of the device types, but left out of the tooltip
            // text.
            get { return adapterFirstGateway; }
        }

        /// <summary>
        /// Returns true if the adapter is setup to use a dynamically assigned IP address
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("3291")]
        [Description("3291")]
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        [ReadOnly(true)]
        [Browsable(true)]
        public bool AdapterDHCPEnabled
        {
            // Shown through BooleanYesNoConverter, as Wireless is.
            get { return adapterDHCPEnabled; }
        }

        /// <summary>
        /// Adapter Medium Access Control Address (Physical Address)
        /// </summary>
        [Browsable(false)]
        public string AdapterMACAddress
        {
            // Hidden from the property grid, unlike the other values, yet still readable in code
            // and filled by the same copy branches.
            get { return adapterMACAddress; }
        }
        
        /// <summary>
        /// Returns true if adapter is wireless, or false if it's not wireless.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("3522")]
        [Description("3522")]
        [ReadOnly(true)]
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        [Browsable(true)]
        public bool Wireless
        {
            get { return wireless; }
        }

        /// <summary>
        /// Returns the adapter domain name suffix.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,4085")]
        [DisplayName("3521")]
        [Description("3521")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string DNSSuffix
        {
            // Like every other value here, this changes only through CopyNetworkInfo.
            get { return dnsSuffix; }
        }
        #endregion
    }
}
