/*
 * Holds one device's network and host settings (name, DHCP, IP address, net mask, gateway, factory
 * protocol, network shares) for editing, next to the values it started with. Each setter writes
 * the new value and sets a matching public flag to whether it differs from the original. The
 * address setters first parse the text as an IP address; if that fails, they log at debug level
 * and keep the old value. The constructor turns the incoming HostTypes into a FactoryProtocolMode
 * through SetFactoryProtocol, and GetFactoryProtocol turns it back, which is what Clone passes in.
 * ManageBrowsableProps shows or hides properties by device model, license and the current DHCP
 * setting, then refreshes the type descriptor.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
    internal sealed class ConnectivityRecord : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;

        /// <summary>
        /// The device this record describes. ManageBrowsableProps reads its model and license, and
        /// Equals requires both records to hold this same instance.
        /// </summary>
        private BaseDetectedDevice device;

        internal string originalDeviceName;

        internal bool originalDeviceDHCPEnabled;

        internal string originalDeviceIPAddress;

        internal string originalDeviceNetMask;

        internal string originalDeviceGateway;

        /// <summary>
        /// Assigned in the constructor only after the FactoryProtocol setter has run; until then it
        /// holds the enum default, Disabled.
        /// </summary>
        private FactoryProtocolMode originalFactoryProtocol;

        /// <summary>
        /// This initial collection is replaced in the constructor by a Clone() of the incoming
        /// collection.
        /// </summary>
        private NetworkShareCollection originalNetworkShareCollection = new NetworkShareCollection();

        /// <summary>
        /// Value type of FactoryProtocol. SetFactoryProtocol and GetFactoryProtocol map it to and
        /// from HostTypes: one member each for EtherNet/IP and PROFINET, and Disabled for every
        /// other host type.
        /// </summary>
        internal enum FactoryProtocolMode
        {
            Disabled = 0,
            HostEtherNetIP = 16,
            HostProfinet = 17
        };

        /// <summary>
        /// Change flags, each true while its property differs from the original. Only the setters
        /// write them, apart from the constructor clearing factoryProtocolInvalid.
        /// </summary>
        public bool deviceNameInvalid;

        public bool deviceDHCPEnabledInvalid;

        public bool deviceIPAddressInvalid;

        public bool deviceNetMaskInvalid;

        public bool deviceGatewayInvalid;

        public bool factoryProtocolInvalid;

        public bool networkShareCollectionInvalid;

        private object owner;

        /// <summary>
        /// These initial values are all overwritten by the constructor arguments.
        /// </summary>
        private string deviceName = "";

        private bool deviceDHCPEnabled = true;

        private string deviceIPAddress = "0.0.0.0";

        private string deviceNetMask = "0.0.0.0";

        private string deviceGateway = "0.0.0.0";

        private FactoryProtocolMode factoryProtocol;

        private NetworkShareCollection networkShareCollection;

        public ConnectivityRecord(BaseDetectedDevice device,
                                    string deviceName,
                                    bool deviceDHCPEnabled,
                                    string deviceIPAddress,
                                    string deviceNetMask,
                                    string deviceGateway,
                                    HostTypes factoryProtocol,
                                    NetworkShareCollection shareCollection)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.device = device;
            this.deviceName = deviceName;
            this.originalDeviceName = deviceName;
            this.deviceDHCPEnabled = deviceDHCPEnabled;
            this.originalDeviceDHCPEnabled = deviceDHCPEnabled;
            this.deviceIPAddress = deviceIPAddress;
            this.originalDeviceIPAddress = deviceIPAddress;
            this.deviceNetMask = deviceNetMask;
            this.originalDeviceNetMask = deviceNetMask;
            this.deviceGateway = deviceGateway;
            this.originalDeviceGateway = deviceGateway;
            // This goes through the FactoryProtocol setter, which compares against
            // originalFactoryProtocol while that is still Disabled. The original is therefore
            // assigned on the next line, and factoryProtocolInvalid is then cleared.
            SetFactoryProtocol(factoryProtocol);
            this.originalFactoryProtocol = this.factoryProtocol;
            this.factoryProtocolInvalid = false;

            // Both fields get a Clone() of the argument rather than the caller's reference.
            // NetworkShareColl's setter later compares against originalNetworkShareCollection.
            this.networkShareCollection = shareCollection.Clone();
            this.originalNetworkShareCollection = shareCollection.Clone();
        }

        public override string ToString()
        {
            // Uses the current, possibly edited name, not originalDeviceName, so a list shows the
            // name as it is being edited.
            return DeviceName;
        }

        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }
                
        [GlobalizedCategory("CAT1,2613"),
        DisplayName("219"),
        Description("219"),
        Browsable(true),
        ReadOnly(false)]
        public string DeviceName
        {
            get
            {
                return deviceName;
            }
            set
            {
                //Device name max length is 20 chars.  It should be impossible to pass in a longer string,
                //but we will enforce it here.
                if (value.Length > 20)
                {
                    value = value.Substring(0, 20);
                }

                deviceName = value;
                // String.Equals is ordinal and case-sensitive, and the comparison runs after
                // truncation: changing "Marker" to "marker" counts as a change.
                deviceNameInvalid = !deviceName.Equals(originalDeviceName);
            }
        }

        [TypeConverter(typeof(BooleanYesNoConverter)),
        GlobalizedCategory("CAT1,2613"),
        DisplayName("3291"),
        Description("3291"),
        Browsable(true),
        ReadOnly(false)]
        public bool DeviceDHCPEnabled
        {
            get
            {
                return deviceDHCPEnabled;
            }
            set
            {
                deviceDHCPEnabled = value;

                deviceDHCPEnabledInvalid = !deviceDHCPEnabled.Equals(originalDeviceDHCPEnabled);
            }
        }

        [GlobalizedCategory("CAT1,2613"),
        DisplayName("3473"),
        Description("3473"),
        Browsable(true),
        ReadOnly(false)]
        public string DeviceIPAddress
        {
            get
            {
                return deviceIPAddress;
            }
            set
            {
                try
                {
                    // Parse throws for text that is not an address. The catch below then leaves
                    // deviceIPAddress and its flag as they were, so an invalid entry just keeps
                    // the previous value.
                    System.Net.IPAddress ip = System.Net.IPAddress.Parse(value);
                    
                    // The parsed address's own text is stored, so different spellings of the same
                    // address end up alike; for example, "0:0:0:0:0:0:0:1" is stored as "::1".
                    deviceIPAddress = ip.ToString();

                    deviceIPAddressInvalid = !deviceIPAddress.Equals(originalDeviceIPAddress);
                }
                catch (Exception ex)
                {
                    LECLibrary.Instance.Log(LoggingFlag.Debug, "SettingsRecords.DeviceIPAdress.set - EXCEPTION -" + ex.Message);
                }
            }
        }

        [GlobalizedCategory("CAT1,2613"),
        DisplayName("3237"),
        Description("3237"),
        Browsable(true),
        ReadOnly(false)]        
        public string DeviceNetMask
        {
            get
            {
                return deviceNetMask;
            }
            set
            {
                try
                {
                    // Same parse, store-parsed-text and keep-on-failure path as DeviceIPAddress.
                    // Any text that parses as an address is accepted for the mask.
                    System.Net.IPAddress ip = System.Net.IPAddress.Parse(value);

                    deviceNetMask = ip.ToString();

                    deviceNetMaskInvalid = !deviceNetMask.Equals(originalDeviceNetMask);
                }
                catch (Exception ex)
                {
                    LECLibrary.Instance.Log(LoggingFlag.Debug, "SettingsRecords.DeviceNetMask.set - EXCEPTION -" + ex.Message);
                }
            }
        }

        [GlobalizedCategory("CAT1,2613"),
        DisplayName("4424"),
        Description("4424"),
        Browsable(true),
        ReadOnly(false)]
        public string DeviceGateway
        {
            get
            {
                return deviceGateway;
            }
            set
            {
                try
                {
                    // Same parse, store-parsed-text and keep-on-failure path as DeviceIPAddress.
                    System.Net.IPAddress ip = System.Net.IPAddress.Parse(value);

                    deviceGateway = ip.ToString();

                    deviceGatewayInvalid = !deviceGateway.Equals(originalDeviceGateway);
                }
                catch (Exception ex)
                {
                    LECLibrary.Instance.Log(LoggingFlag.Debug, "SettingsRecords.DeviceGateway.set - EXCEPTION -" + ex.Message);
                }
            }
        }

        [TypeConverter(typeof(FactoryProtocolModeConverter)),
        GlobalizedCategory("CAT2,4246"),
        DisplayName("4194"),
        Description("4194"),
        Browsable(true),
        ReadOnly(false)]
        public FactoryProtocolMode FactoryProtocol
        {
            get { return factoryProtocol; }
            set
            {
                factoryProtocol = value;

                factoryProtocolInvalid = !factoryProtocol.Equals(originalFactoryProtocol);
            }
        }

        [GlobalizedCategory("CAT3,4288"),
        DisplayName("2645"),
        Description("2645"),
        Browsable(true),
        ReadOnly(false)]
        public NetworkShareCollection NetworkShareColl
        {
            get { return networkShareCollection; }
            set
            {
                networkShareCollection = value;
                // The flag is the negation of NetworkShareCollection.Equals against the original
                // clone, so what counts as a change is decided by that type's Equals.
                networkShareCollectionInvalid = !networkShareCollection.Equals(originalNetworkShareCollection);
            }
        }

        /// <summary>
        /// Built from current values, so the copy's originals are this record's current values and
        /// its flags start false. The factory protocol goes out through GetFactoryProtocol and back
        /// in through SetFactoryProtocol, and the share collection is cloned again inside the
        /// constructor.
        /// </summary>
        public ConnectivityRecord Clone()
        {
            ConnectivityRecord cr =
                new ConnectivityRecord(
                                        device,
                                        deviceName,
                                        deviceDHCPEnabled,
                                        deviceIPAddress,
                                        deviceNetMask,
                                        deviceGateway,
                                        GetFactoryProtocol(),
                                        networkShareCollection);

            cr.Owner = this.Owner;

            return cr;
        }

        /// <summary>
        /// Compares Owner and device by reference, then the current name, DHCP flag, three address
        /// strings, factory protocol and shares. The originals and the flags take no part.
        /// </summary>
        public bool Equals(ConnectivityRecord src)
        {
            if (src.Owner != Owner)
            {
                return false;
            }

            if (!ReferenceEquals(src.device, device))
            {
                return false;
            }

            if (src.DeviceName != this.deviceName)
            {
                return false;
            }

            if (src.DeviceDHCPEnabled != this.deviceDHCPEnabled)
            {
                return false;
            }

            if (src.DeviceIPAddress != this.deviceIPAddress)
            {
                return false;
            }

            if (src.DeviceNetMask != this.deviceNetMask)
            {
                return false;
            }

            if (src.DeviceGateway != this.deviceGateway)
            {
                return false;
            }

            if (src.factoryProtocol != this.factoryProtocol)
            {
                return false;
            }

            // The direction is reversed from the other checks: this record's collection's Equals
            // is called with src's collection, so the result rests on
            // NetworkShareCollection.Equals.
            if (!this.networkShareCollection.Equals(src.NetworkShareColl))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Goes through the FactoryProtocol property, so factoryProtocolInvalid is updated too.
        /// HOST_DISABLED, and any host type other than the two listed, becomes Disabled.
        /// </summary>
        private void SetFactoryProtocol(HostTypes factoryProtocolHost)
        {
            switch (factoryProtocolHost)
            {
                case HostTypes.HOST_ETHERNET_IP:
                    FactoryProtocol = FactoryProtocolMode.HostEtherNetIP;
                    break;
                case HostTypes.HOST_PROFINET:
                    FactoryProtocol = FactoryProtocolMode.HostProfinet;
                    break;
                default:
                    FactoryProtocol = FactoryProtocolMode.Disabled;
                    break;
            }
        }

        /// <summary>
        /// Inverse of SetFactoryProtocol. For example, HOST_PROFINET maps to HostProfinet and back
        /// to HOST_PROFINET, while any unlisted host type comes back as HOST_DISABLED.
        /// </summary>
        public HostTypes GetFactoryProtocol()
        {
            switch (FactoryProtocol)
            {
                case FactoryProtocolMode.HostEtherNetIP:
                    return HostTypes.HOST_ETHERNET_IP;
                case FactoryProtocolMode.HostProfinet:
                    return HostTypes.HOST_PROFINET;
                case FactoryProtocolMode.Disabled:
                default:
                    return HostTypes.HOST_DISABLED;
            }
        }

        public void ManageBrowsableProps()
        {
            // DPC10 hides all six network properties, whatever the DHCP setting or license.
            if (device.DeviceModel == HardwareModel.DPC10)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", false, ref instanceProperties);
            }
            else if (device.DeviceModel == HardwareModel.LSC1)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", true, ref instanceProperties);
                // The address fields are shown only while DHCP is off. Visibility is read from
                // DeviceDHCPEnabled at call time, so this method must run again after that
                // property changes for the grid to follow.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", !DeviceDHCPEnabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", !DeviceDHCPEnabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", !DeviceDHCPEnabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", false, ref instanceProperties);
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", !DeviceDHCPEnabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", !DeviceDHCPEnabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", !DeviceDHCPEnabled, ref instanceProperties);
                // Other models: the factory protocol is shown only with license version 2, and
                // network shares with version 1 or 2.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", device.DeviceLicense == LECLicenseVersion.LEC_LICENSE_VERSION_2, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", (device.DeviceLicense == LECLicenseVersion.LEC_LICENSE_VERSION_1 || device.DeviceLicense == LECLicenseVersion.LEC_LICENSE_VERSION_2), ref instanceProperties);
            }

            // Makes the component model drop cached property information, so a bound grid applies
            // the new visibility.
            TypeDescriptor.Refresh(this);
        }
    }
}
