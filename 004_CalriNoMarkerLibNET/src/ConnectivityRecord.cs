/*
 * Holds the network and host settings of one detected device for editing in a property grid: name,
 * DHCP flag, IP address, subnet mask, gateway, factory protocol and network shares. It flags each
 * setting that differs from the value it was built with. The constructor records every value as
 * both current and original; each setter normalizes or validates its input, stores it and
 * recomputes the matching public flag. The factory protocol arrives as a HostTypes value and is
 * kept as the nested FactoryProtocolMode, with SetFactoryProtocol and GetFactoryProtocol
 * translating between the two. ManageBrowsableProps decides which properties the grid shows from
 * the device model, the license and the DHCP flag.
 */
using System;
using System.ComponentModel;
using System.Net;
using CalriNo.LocalizedStrings;
using WW.Math;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
namespace CalriNo.MarkerLib.NET
{
/// <summary>
/// Summary description for ConnectivityRecord.
/// </summary>
internal sealed class ConnectivityRecord : GlobalizedObject
{
    #region Private and internal member variables

    private PropertyDescriptorCollection instanceProperties = null;
    /// <summary>
    /// The detected device these settings belong to; ManageBrowsableProps reads its model and
    /// license, so it must be set before that method runs, and Equals compares it by reference.
    /// </summary>
    private BaseDetectedDevice         device = null;
    /// <summary>
    /// This initial collection is replaced in the constructor by a clone of the passed collection.
    /// </summary>
    private NetworkShareCollection     originalNetworkShareCollection = new NetworkShareCollection();

    internal string originalDeviceName = null;
    internal bool   originalDeviceDHCPEnabled = true;
    internal string originalDeviceIPAddress = null;
    internal string originalDeviceNetMask = null;
    internal string originalDeviceGateway = null;
    /// <summary>
    /// Mode recorded at construction; the FactoryProtocol setter compares against it.
    /// </summary>
    FactoryProtocolMode originalFactoryProtocol;
    public bool deviceNameInvalid = false;
    public bool deviceDHCPEnabledInvalid = false;
    public bool deviceIPAddressInvalid = false;
    public bool deviceNetMaskInvalid = false;
    public bool deviceGatewayInvalid = false;
    public bool factoryProtocolInvalid =false;
    public bool networkShareCollectionInvalid = false;
    private object owner;
    /// <summary>
    /// These defaults are all overwritten by the constructor.
    /// </summary>
    private string deviceName = String.Empty;
    private bool deviceDHCPEnabled = true;
    private string deviceIPAddress = "0.0.0.0";
    private string deviceNetMask = "0.0.0.0";
    private string deviceGateway = "0.0.0.0";
    private FactoryProtocolMode factoryProtocol;
    private NetworkShareCollection networkShareCollection = null;

    #endregion

    #region Public interface

    public ConnectivityRecord(BaseDetectedDevice device,
                              string deviceName,
                              bool   deviceDHCPEnabled,
                              string deviceIPAddress,
                              string deviceNetMask,
                              string deviceGateway,
                              HostTypes factoryProtocol,
                              NetworkShareCollection shareCollection)
    {
      // Captured before any property is set; ManageBrowsableProps later edits this collection by
      // ref.
      this.instanceProperties = TypeDescriptor.GetProperties(this);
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
      // Goes through the FactoryProtocol setter, which compares against originalFactoryProtocol
      // before that is assigned on the next line; the flag it leaves is reset afterwards.
      this.SetFactoryProtocol(factoryProtocol);
      this.originalFactoryProtocol = this.factoryProtocol;
      this.factoryProtocolInvalid = false;
      // The current and original shares each hold the result of a separate Clone() call rather
      // than the caller's collection; the NetworkShareColl setter compares against the original
      // copy.
      this.networkShareCollection = shareCollection.Clone();
      this.originalNetworkShareCollection = shareCollection.Clone();
    }
    public override string ToString()
    {
      return DeviceName;
    }


    #region Browsable properties

    /// <summary>
    /// Get or sets the owner of these settings.
    /// </summary>
    [Browsable(false)]
    public object Owner
    {
      get{return this.owner;}

      set{this.owner = value;}
    }

    [GlobalizedCategory("CAT1,2613"), DisplayName("219"), Description("219"), Browsable(true), ReadOnly(false)]
    public string DeviceName
    {
      get{return this.deviceName;}

      set
      {
        // Names longer than 20 characters are cut, so a 25-character name keeps its first 20, and
        // the flag is then computed on the cut name.
        if (value.Length>20)
          value = value.Substring(0, 20);
        this.deviceName = value;
        deviceNameInvalid = !deviceName.Equals(originalDeviceName);
      }
    }
    [GlobalizedCategory("CAT1,2613"), DisplayName("3291"), Description("3291"), Browsable(true), ReadOnly(false), TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
    public bool DeviceDHCPEnabled
    {
      get{return this.deviceDHCPEnabled;}

      set
      {
        this.deviceDHCPEnabled = value;
        deviceDHCPEnabledInvalid = !(this.deviceDHCPEnabled == originalDeviceDHCPEnabled);
      }
    }
    [GlobalizedCategory("CAT1,2613"), DisplayName("3473"), Description("3473"), Browsable(true), ReadOnly(false)]
    public string DeviceIPAddress
    {
      get{return this.deviceIPAddress;}

      set
      {
        // The parsed address's ToString form is stored rather than the raw text. Input that
        // IPAddress.Parse rejects throws, is logged, and leaves both the stored address and its
        // flag unchanged.
        try
        {
          IPAddress newDeviceIPAddress = IPAddress.Parse(value);
          this.deviceIPAddress = newDeviceIPAddress.ToString();
          deviceIPAddressInvalid = !deviceIPAddress.Equals(originalDeviceIPAddress);
        }
        catch (System.Exception ex)
        {
          LECLibrary.Instance.Log(LoggingFlag.None, "SettingsRecords.DeviceIPAdress.set - EXCEPTION -" +ex.Message);
        }
      }
    }

    /// <summary>
    /// The subnet mask of this device.
    /// </summary>
    [GlobalizedCategory("CAT1,2613"), DisplayName("3237"), Description("3237"), Browsable(true), ReadOnly(false)]
    public string DeviceNetMask
    {
      get{return this.deviceNetMask;}

      set
      {
        try
        {
          // Same parse, store and log pattern as DeviceIPAddress; rejected text leaves the mask
          // and its flag as they were.
          IPAddress newDeviceNetMask = IPAddress.Parse(value);
          this.deviceNetMask = newDeviceNetMask.ToString();
          deviceNetMaskInvalid = !deviceNetMask.Equals(originalDeviceNetMask);
        }
        catch (System.Exception ex)
        {
          LECLibrary.Instance.Log(LoggingFlag.None, "SettingsRecords.DeviceNetMask.set - EXCEPTION -" +ex.Message);
        }
      }
    }

    /// <summary>
    /// The gateway to be used by this device.
    /// </summary>
    [GlobalizedCategory("CAT1,2613"), DisplayName("4424"), Description("4424"), Browsable(true), ReadOnly(false)]
    public string DeviceGateway
    {
      get{return this.deviceGateway;}

      set
      {
        try
        {
          // Same parse, store and log pattern as DeviceIPAddress, applied to the gateway.
          IPAddress newDeviceGateway = IPAddress.Parse(value);
          this.deviceGateway = newDeviceGateway.ToString();
          deviceGatewayInvalid = !deviceGateway.Equals(originalDeviceGateway);
        }
        catch (System.Exception ex)
        {
          LECLibrary.Instance.Log(LoggingFlag.None, "SettingsRecords.DeviceGateway.set - EXCEPTION -" +ex.Message);
        }
      }
    }

    [GlobalizedCategory("CAT2,4246"), Description("4194"), DisplayName("4194"), Browsable(true), ReadOnly(false), TypeConverter(typeof(FactoryProtocolModeConverter))]
    public FactoryProtocolMode FactoryProtocol
    {
      get{return this.factoryProtocol;}
      set{ 
        // Setting the mode back to its original clears the flag; SetFactoryProtocol also goes
        // through this setter.
        this.factoryProtocol = value;
        this.factoryProtocolInvalid = !(this.factoryProtocol==this.originalFactoryProtocol);
      }
    }

    [GlobalizedCategory("CAT3,4288"), Description("2645"), DisplayName("2645"), Browsable(true), ReadOnly(false)]
    public NetworkShareCollection NetworkShareColl
    {
      get{return this.networkShareCollection;}
      set{
        this.networkShareCollection = value;
        // Uses NetworkShareCollection's own Equals against the construction-time copy, so the flag
        // follows whatever equality that type defines.
        this.networkShareCollectionInvalid = !(this.networkShareCollection.Equals(this.originalNetworkShareCollection));
      }
    }

    #endregion

    /// <summary>
    /// Turns this object into a deep-copied duplicate.
    /// </summary>
    public ConnectivityRecord Clone()
    {
      // GetFactoryProtocol turns the current mode back into a HostTypes value, which the
      // constructor maps to the same mode again. The constructor also clones the share collection,
      // and all flags on the copy start false.
      ConnectivityRecord clone = new ConnectivityRecord(
                                      this.device,
                                      this.deviceName,
                                      this.deviceDHCPEnabled,
                                      this.deviceIPAddress,
                                      this.deviceNetMask,
                                      this.deviceGateway,
                                      this.GetFactoryProtocol(),
                                      this.networkShareCollection);
      clone.Owner = this.Owner;
      return clone;
    }

    /// <summary>
    /// Compares this instance to src.
    /// </summary>
    /// <returns>True if all settings are the same.</returns>
    public bool Equals(ConnectivityRecord src)
    {
      // Owner and device are compared by reference; the network share collection is compared by
      // its contents.
      if (src.Owner!=this.Owner)
        return false;
      if (src.device!=this.device)
        return false;
      if (src.DeviceName!=this.deviceName)
        return false;
      if (src.DeviceDHCPEnabled!=this.deviceDHCPEnabled)
        return false;
      if (src.DeviceIPAddress!=this.deviceIPAddress)
        return false;
      if (src.DeviceNetMask!=this.deviceNetMask)
        return false;
      if (src.DeviceGateway!=this.deviceGateway)
        return false;
      if (src.factoryProtocol!=this.factoryProtocol)
        return false;
      if (!this.networkShareCollection.Equals(src.networkShareCollection))
        return false;
      return true;
    }
    #endregion

    private void SetFactoryProtocol(HostTypes factoryProtocolHost)
    {
      // EtherNetIP and Profinet map to their own modes; every other HostTypes value, including
      // DirectInput, becomes Disabled.
      switch (factoryProtocolHost)
      {
      case HostTypes.EtherNetIP:
        this.FactoryProtocol = FactoryProtocolMode.HostEtherNetIP;
        break;
      case HostTypes.Profinet:
        this.FactoryProtocol = FactoryProtocolMode.HostProfinet;
        break;
      default:
        this.FactoryProtocol = FactoryProtocolMode.Disabled;
        break;
      }
    }

    public HostTypes GetFactoryProtocol()
    {
      // Reverse of SetFactoryProtocol: Disabled and any unlisted mode return DirectInput. A record
      // built from a host type other than EtherNetIP or Profinet therefore reports DirectInput
      // afterwards.
      switch (this.FactoryProtocol)
      {
      case FactoryProtocolMode.Disabled:
        return HostTypes.DirectInput;
      case FactoryProtocolMode.HostEtherNetIP:
        return HostTypes.EtherNetIP;
      case FactoryProtocolMode.HostProfinet:
        return HostTypes.Profinet;
      default:
        return HostTypes.DirectInput;
      }
    }


    /// <summary>
    /// Numeric values equal the HostTypes members they stand for, with Disabled as zero.
    /// </summary>
    internal enum FactoryProtocolMode
    {
      Disabled = 0,
      HostEtherNetIP = (int)HostTypes.EtherNetIP,
      HostProfinet = (int)HostTypes.Profinet
    }


    public void ManageBrowsableProps()
    {
      // Speedy33 shows none of the six network properties.
      if (this.device.DeviceModel == HardwareModel.Speedy33)
      {
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", false, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", false, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", false, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", false, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", false, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", false, ref this.instanceProperties);
      }
      else if (this.device.DeviceModel == HardwareModel.SpeedyVGA)
      {
        // SpeedyVGA shows the DHCP flag and shows address, mask and gateway only while DHCP is
        // off; factory protocol and shares stay hidden.
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", true, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", !this.DeviceDHCPEnabled, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", !this.DeviceDHCPEnabled, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", !this.DeviceDHCPEnabled, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", false, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", false, ref this.instanceProperties);
      }
      else
      {
        // All other models treat the address fields as SpeedyVGA does. Factory protocol needs the
        // Advanced license, and shares need Enhanced or Advanced. Visibility reads
        // DeviceDHCPEnabled at call time, so a change to it shows in the grid only after this
        // method runs again.
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceDHCPEnabled", true, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceNetMask", !this.DeviceDHCPEnabled, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceGateway", !this.DeviceDHCPEnabled, ref this.instanceProperties);        
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceIPAddress", !this.DeviceDHCPEnabled, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FactoryProtocol", device.DeviceLicense == LECLicenseVersion.Advanced, ref this.instanceProperties);
        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkShareColl", device.DeviceLicense == LECLicenseVersion.Enhanced || device.DeviceLicense == LECLicenseVersion.Advanced, ref this.instanceProperties);
      }
      // Makes a bound property grid re-read the changed visibility.
      TypeDescriptor.Refresh(this);
    }

  }
}
