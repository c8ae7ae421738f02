using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This is derived from BaseDetectedDevice, which extends from GlobalizedObject.  The Globalized Object
    /// provides the ability for an object to be a managed instance of a class.  Localizable properties can
    /// be declared, their ability to be read or write can be set individually, and whether or not they
    /// can be seen in the Properties window (i.e. browsable) can also be manged.     
    /// </summary>
    public sealed class DetectedDeviceTextFile : BaseDetectedDevice
    {
        public DetectedDeviceTextFile():base()
        {
            //Don't add much to construction as this class is made in the globals object in the parent
            //Stream during deserialization.
        }

        public override string ToString()
        {
            // FriendlyName and DeviceID are joined with a single space, so a device named "Marker"
            // with ID "7" displays as "Marker 7".
            return this.FriendlyName + " " + this.DeviceID;
        }

        public override string GetToolTipText()
        {
            // The tooltip shows only the identifier, since the friendly name is already visible in
            // the node text.
            return this.DeviceID;
        }

        #region Overrides for GlobalizedObject
#pragma warning disable 1591
        [Browsable(false)]
        public override ClientType Stream
        {
            // Reports a fixed client type so code that branches on Stream treats this object as a
            // text-file device rather than hardware.
            get { return ClientType.DeviceTextFile; }
        }

        public override void ManageBrowsableProps()
        {
            ///////////////////////////////////////////////////////////////////////////
            // DON'T Make any of these properites editable (i.e. Readonly) as they are
            // not handled in SetProperties in BaseDetectedDevice.SetProperties 
            ///////////////////////////////////////////////////////////////////////////

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceModel", false, ref instanceProperties);
            // Each hardware-only property is hidden because a text file has no laser, lens,
            // motion, serial numbers, firmware or storage to report; the property names must match
            // exactly or the call has no effect on that property.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentLaser", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentLens", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentMotion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLicense", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ManufacturerSerialNumber", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkHeadSerialNumber", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLocation", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DriverVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlatformVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationVersion", false, ref instanceProperties);

            // Free storage is hidden as well, so storage sizes for this device type are never
            // shown in the grid.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeTempStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreePermStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeUSBStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentDIO", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentSPIDIO", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LastError", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionAck", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionAck", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XActualPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YActualPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPowerStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPowerStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FPGAFirmwareVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ControllerTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XOffset", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YOffset", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XGain", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YGain", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Rotation", false, ref instanceProperties);

            // The base call comes after the local settings so the base class can apply its own
            // browsable rules on top of these.
            base.ManageBrowsableProps();
        }

        /// <summary>
        /// For an Ethernet device, this will disconnect the stream and send a (vendor/model specific command)
        /// to put the device into "computer connection" mode. Device Config Mode allows external computers
        /// to program the device instead of a local machine.  
        /// </summary>
        /// <param name="disconnectStreamConnection">Allows a stream connection to remain connected if this is false.</param>
        /// <returns>LECResponse from the Engine</returns>
        internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            // A text file has no connection mode to change, so the request reports success and the
            // disconnect flag is ignored; callers can treat every device type the same way.
            return LECResponse.Success;
        }

        /// <summary>
        /// Gets the device out of "Device Config Mode" based (don't want to talk about vendor/model here).
        /// This is required for a local machine to regain control of the device.
        /// </summary>
        /// <returns>LECResponse from the Engine</returns>
        internal override LECResponse ReleaseDeviceConfigMode()
        {
            // Releasing is also a no-op that always succeeds, keeping it paired with
            // SetDeviceConfigMode for callers that always call both.
            return LECResponse.Success;
        }
#pragma warning restore 1591

        #endregion
    }
}
