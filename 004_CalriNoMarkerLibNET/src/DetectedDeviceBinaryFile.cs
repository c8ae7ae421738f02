/*
 * Represents a detected device that is a binary file rather than live hardware, and builds on the
 * shared device plumbing of BaseDetectedDevice. It reports the base client stream type, hides
 * hardware-only status and calibration properties from the property grid, and turns entering and
 * releasing configuration mode into calls that do nothing and return success. Display text is
 * built from FriendlyName and DeviceID.
 */
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
#pragma warning disable 618

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Overrides only display text, the stream type, property visibility and the config-mode calls;
    /// everything else comes from BaseDetectedDevice.
    /// </summary>
    public sealed class DetectedDeviceBinaryFile : BaseDetectedDevice
    {
        public DetectedDeviceBinaryFile() { }


        public override string ToString()
        {
            // Joins the two values with one space, so FriendlyName "Job" and DeviceID "A1" give
            // "Job A1".
            return FriendlyName + " " + DeviceID;
        }

        public override string GetToolTipText()
        {
            // The tooltip leaves out FriendlyName and shows the DeviceID alone.
            return DeviceID;

        }

        #region Commons
        /// <summary>
        /// Clients protocol supported by the device
        /// </summary>
        [Browsable(false)]
        public override ClientType Stream
        {
            // The getter has no backing field, so every read returns the same value, and
            // Browsable(false) keeps the property off the grid.
            get { return ClientType.CTBaseDevice; }

        }
        #endregion


        /// <summary>
        /// Each call clears the browsable flag of one property, named by a string, in
        /// instanceProperties, which is passed by ref so the helper can replace the collection. The
        /// names are plain strings, so renaming a property elsewhere does not update this list.
        /// </summary>
        public override void ManageBrowsableProps()
        {
            //device file doesn't support those props
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceModel", false, ref instanceProperties);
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
            // The base handling runs after all these flags are set, so whatever it does to the
            // same properties comes last.
            base.ManageBrowsableProps();
        }

        /// <summary>
        /// A device file has no configuration mode; this always succeeds.
        /// </summary>
        /// <returns>CalriNo.LECDefinitions.LECResponse: 0 Success </returns>
        /// <param name="disconnectStreamConnection">disconnect Stream </param>
        internal override LECDefinitions.LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            // The parameter is ignored because there is no stream connection to drop, and the
            // fixed success code lets callers carry on as they would with real hardware.
            return LECDefinitions.LECResponse.mrk_s_Success;
        }

        internal override LECDefinitions.LECResponse ReleaseDeviceConfigMode()
        {
            // This pairs with SetDeviceConfigMode and is also a no-op, so a release after a set
            // always succeeds.
            return LECDefinitions.LECResponse.mrk_s_Success;
        }

    }
}
