using CalriNo.MarkerLib.NET.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This class represents a PCIeDevice that has been detected by the PC. It is the object bound
    /// to the property grid.
    /// </summary>
    public sealed class DetectedDevicePCIe : BaseDetectedDevice
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DetectedDevicePCIe()
            : base()
        {
        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns the detected device's friendly name.
        /// </summary>
        /// <returns>Returns the detected device's friendly name if able. Returns an empty string if not.</returns>
        public override string ToString()
        {
            return FriendlyName;
        }
        #endregion

        #region GetToolTipText
        /// <summary>
        /// Returns the tool tip string for the detected device.
        /// </summary>
        /// <returns>A three line tool tip with "Status : Connect", then "Address : USB/MarkerName,0", then the last error.</returns>
        public override string GetToolTipText()
        {
            // The tooltip has three lines separated by CRLF, and the last line has no trailing
            // line break.
            string toolTip = LocStr.GetLocStr(408) + ": " + StateCode.ToString() + "\r\n";
            toolTip += LocStr.GetLocStr(2158) + ": " + StreamPipe.ToString() + "\r\n";
            toolTip += LocStr.GetLocStr(2159) + ": " + Convert.ToString(LastError);
            return toolTip;
        }
        #endregion


        #region Properties
        #region Public Properties
        /// <summary>
        /// Gets the type of connection that has been established with the marker.
        /// </summary>
        /// <remarks>Always returns as PCIe.</remarks>
        [Browsable(false)]
        public override ClientType Stream { get { return ClientType.clientPCIe; } }

        /// <summary>
        /// Gets the version of the platform software (OS, drivers) in the marker.
        /// </summary>
        [Browsable(false)]
        public override string PlatformVersion { get { return platformVersion; } }

        /// <summary>
        /// Gets the version of the application software in the marker.
        /// </summary>
        [Browsable(false)]
        public override string ApplicationVersion { get { return applicationVersion; } }

        /// <summary>
        ///  Gets the amount of free storage space in the marker's temporary directory, in Bytes.
        /// </summary>
        [Browsable(false)]
        public override uint FreeTempStorage { get { return freeTempStorage; } }

        /// <summary>
        /// Gets the amount of free storage space in the marker's permanent directory, in Bytes.
        /// </summary>
        [Browsable(false)]
        public override uint FreePermStorage { get { return freePermStorage; } }

        /// <summary>
        /// Gets the amount of free storage space on the USB device attached to the marker, in Bytes.
        /// </summary>
        [Browsable(false)]
        public override uint FreeUSBStorage { get { return freeUSBStorage; } }

        /// <summary>
        /// Gets the marker controller's temperature, in degrees C.
        /// </summary>
        [Browsable(false)]
        public override Int16 ControllerTemperature { get { return controllerTemperature; } }
        #endregion
        #endregion

		#region NumProperties
        /// <summary>
        /// Gets the number of properties represented by this class. Adds three properties.
        /// </summary>
        /// <param name="ACount">The number of properties in the class to be added to.</param>
        public override int NumProperties(int ACount)
        {
            // Keep this count in step with the three headers PropertiesToBytes writes
            // (FriendlyName, ActiveLaser, ActiveLens) so totals sized from it match what is
            // written.
            ACount++; // friendly name
			ACount++; // active laser name
			ACount++; // active lens name
            return ACount;
        }
		#endregion

        #region PropertyFromBytes
        /// <summary>
        /// Sets the property of this instance.
        /// </summary>
        /// <param name="byteArray">The byte array from which the property will be extracted.</param>
        /// <param name="propRecord">The header that describes the property to extract.</param>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Names are matched with an ordinal, case-sensitive Equals, and any unmatched name
            // falls through to the base class. Strings are decoded as UTF-16 and size counts
            // bytes, so a size of 10 yields 5 characters.
            if (propRecord.propertyName.Equals("Location"))
            {
                deviceLocation = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.retSuccess;
            }
            else if (propRecord.propertyName.Equals("DriverVersion"))
            {
                driverVersion = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.retSuccess;
            }
            else if (propRecord.propertyName.Equals("ActiveLaser"))
            {
                activeLaser.CurrentFilePath = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.retSuccess;
            }
            else if (propRecord.propertyName.Equals("ActiveLens"))
            {
                activeLens.CurrentFilePath = (new UnicodeEncoding()).GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.retSuccess;
            }
            else return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }
        #endregion

        #region PropertiesToBytes
        /// <summary>
        /// Converts all properties of this instance to bytes.
        /// </summary>
        /// <param name="byteArray">The byte array into which the property will be converted.</param>
        /// <param name="arrayRank">The rank of the structure (number of dimensions), if this property is being converted to bytes as an array.</param>
        /// <param name="jumpTableStart">The index of the start of the jump table.</param>
        /// <param name="propertiesStart">The index of the start of the properties.</param>
        /// <param name="numProperties">Returns the total number of properties returned.</param>
        /// <returns>The index immediately following this object; the start of the next object.</returns>
        public override int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propBytes = null;

            // GetBytes emits UTF-16 without a byte order mark, so "Fred" becomes 8 bytes, matching
            // how PropertyFromBytes decodes.
            propBytes = (new UnicodeEncoding()).GetBytes(FriendlyName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "FriendlyName", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propBytes = (new UnicodeEncoding()).GetBytes(activeLaser.CurrentFilePath);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ActiveLaser", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propBytes = (new UnicodeEncoding()).GetBytes(activeLens.CurrentFilePath);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ActiveLens", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The three properties of this class are written first, and the base then continues
            // from the indices they advanced.
            return base.PropertiesToBytes(ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }
        #endregion

        #region ManageBrowsableProps
        /// <summary>
        /// Manages which properties are visible in the property grid only when this class instance is
        /// bound to the property grid.
        /// </summary>
		public override void ManageBrowsableProps()
        {
            // Visibility is set on this instance's descriptors only. The base runs afterwards, so
            // any setting it makes for the same name takes effect last.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceModel", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentLaser", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentLens", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("BroadcastCurrentMotion", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLicense", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ManufacturerSerialNumber", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkHeadSerialNumber", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DeviceLocation", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DriverVersion", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PlatformVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplicationVersion", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeTempStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreePermStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FreeUSBStorage", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentDIO", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurrentSPIDIO", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LastError", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionAck", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionAck", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPosition16", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XActualPosition16", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YActualPosition16", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPowerStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPowerStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FPGAFirmwareVersion", true, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ControllerTemperatureStatus", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XOffset", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YOffset", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XGain", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YGain", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Rotation", false, ref instanceProperties);

            base.ManageBrowsableProps();
        }
        #endregion

        #region SetDeviceConfigMode
        /// <summary>
        /// This function is deprecated.
        /// </summary>
        internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
        {
            // This always reports success without doing anything, so callers that still invoke it
            // carry on normally.
            return LECResponse.retSuccess;
        }
        #endregion

        #region ReleaseDeviceConfigMode
        /// <summary>
        /// This function is deprecated.
        /// </summary>
        internal override LECResponse ReleaseDeviceConfigMode()
        {
            return LECResponse.retSuccess;
        }
        #endregion

        #region SetDeviceName
        /// <summary>
        ///  Sets the user device name of the detected device. This setting will not take effect until the
        ///  device is rebooted.
        /// </summary>
        /// <param name="name">The new user device name of the detected device.</param>
        /// <param name="restartRequired">Returns True or False, indicating if a restart of the device is required to enact the setting.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse SetDeviceName(string name, ref bool restartRequired)
        {
            // A PCIe device never asks for a restart here. The name is stored locally and then
            // written out, and the result of that write is returned.
            restartRequired = false;
            friendlyName = name;
            return SetPropertyBytes();
        }
        #endregion

        #region GetDeviceLaserDisplayName
        /// <summary>
        /// Gets the installed laser display name based on the laser file name.
        /// </summary>
        /// <param name="laserFileName">The laser file name of the installed laser to return the display name for.</param>
        /// <param name="laserDisplayName">Returns the display name associated with the laser file name. If the laser file name is not installed or the display name can not be determined returns an empty string.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        internal override LECResponse GetDeviceLaserDisplayName(string laserFileName, out string laserDisplayName)
        {
            // The localized string 3467 is the fallback name. The method still returns success
            // when no installed laser matches.
            laserDisplayName = LocStr.GetLocStr(3467);

            List<LaserConfig> installedLaserConfig = new List<LaserConfig>();   // LDO source
            LECLibrary.Instance.GetInstalledLaserList(ref installedLaserConfig, false, true); // ignore shown as bug 1425
            foreach (LaserConfig pd in installedLaserConfig)    // match with required
            {
                // This is an exact, case-sensitive path comparison, and the first matching laser
                // wins.
                if (pd.CurrentFilePath.Equals(laserFileName))
                {
                    laserDisplayName = pd.DisplayName;
                    return LECResponse.retSuccess;
                }
            }
            return LECResponse.retSuccess;
        }
        #endregion

        #region GetActiveLaser
        /// <summary>
        /// Gets the laser profile that is currently active on this device.
        /// </summary>
        /// <param name="laser">Returns the active LaserConfig instance.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse GetActiveLaser(ref LaserConfig laser)
        {
            // The properties are refreshed from the device first. On failure, laser is left
            // untouched and the error is returned.
            LECResponse r = GetPropertyBytes();
            if (r != LECResponse.retSuccess) return r;
            laser = new LaserConfig();
            laser.CurrentFilePath = this.activeLaser.CurrentFilePath;
            return LECResponse.retSuccess;
        }
        #endregion

        #region SetActiveLaser
        /// <summary>
        /// Sets the laser profile to be active on this device.
        /// </summary>
        /// <param name="laser">The LaserConfig instance to set as active.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse SetActiveLaser(LaserConfig laser)
        {
            // set active laser on the device
            LECResponse r = LECLibrary.Instance.SetActiveLaserOnDevice(this, laser);
            // The device is updated before the local copy, so a rejected change leaves the stored
            // laser path as it was.
            if (r != LECResponse.retSuccess) return r;

            // set current property so can write back
            activeLaser.CurrentFilePath = laser.CurrentFilePath;

            // update device props which includes the new setting
            return SetPropertyBytes();
        }
        #endregion

        #region GetDeviceLensDisplayName
        /// <summary>
        /// Gets the installed lens display name based on the lens file name.
        /// </summary>
        /// <param name="lensCorrFileName">The lens correction file name of the installed lens to return the display name for.</param>
        /// <param name="lensDisplayName">Returns the display name associated with the lens correction file name. If the lens correction file name is not installed or the display name can not be determined returns an empty string.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        internal override LECResponse GetDeviceLensDisplayName(string lensCorrFileName, out string lensDisplayName)
        {
            lensDisplayName = LocStr.GetLocStr(3467);

            List<LensConfig> installedDSConfig = new List<LensConfig>();   // LDO source
            LECLibrary.Instance.GetInstalledDeflectionSystemList(ref installedDSConfig, false, true); // ignore shown as bug 1425
            foreach (LensConfig pd in installedDSConfig)    // match with required
            {
                // The lookup matches on the correction table path, not on a display name.
                if (pd.CorrTablePath.Equals(lensCorrFileName))
                {
                    lensDisplayName = pd.DisplayName;
                    return LECResponse.retSuccess;
                }
            }
            return LECResponse.retSuccess;
        }
        #endregion

        #region GetActiveLens
        /// <summary>
        /// Gets the lens profile that is currently active on this device.
        /// </summary>
        /// <param name="lens">Returns the active LensConfig instance.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse GetActiveLens(ref LensConfig lens)
        {
            LECResponse r = GetPropertyBytes();
            if (r != LECResponse.retSuccess) return r;
            lens = new LensConfig();
            // Only the correction table path is filled in, and it comes from the stored active
            // lens path.
            lens.CorrTablePath = this.activeLens.CurrentFilePath;
            return LECResponse.retSuccess;
        }
        #endregion

        #region SetActiveLens
        /// <summary>
        /// Sets the lens profile to be active on this device.
        /// </summary>
        /// <param name="lens">The LensConfig instance to set as active.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse SetActiveLens(LensConfig lens)
        {
            // load the lens vendor table to get table fro ToBytes method
            string filepath = Path.Combine(LECLibrary.Instance.GetPath(LECFolderLocation.vendcorr), lens.CorrTablePath);
            // The table class is chosen by file extension, including the dot. An extension no
            // table class handles gives null and an invalid file type result.
            BaseCorrTable table = BaseCorrTable.GetTableInstance(Path.GetExtension(filepath));
            if (table == null) return LECResponse.retErrorInvalidFileType;
            LECResponse r = table.FromVendorTableFile(filepath);
            table.ToBytes(); // this call caches result in TableBytes, to be used by SetActiveLens(LensConfig lens, BaseTable table), below
            if (r != LECResponse.retSuccess) return r;

            // simplify code by calling the overload that takes the table as arg
            return SetActiveLens(lens, table);
        }

        /// <summary>
        /// Sets the lens profile to be active on this device.
        /// </summary>
        /// <param name="lens">The LensConfig instance to set as active.</param>
        /// <param name="table">The correction table to download with the active lens setting.</param>
        /// <returns>A value from LECResponse enumeration.</returns>
        public override LECResponse SetActiveLens(LensConfig lens, BaseCorrTable table)
        {
            // set CorrTableBytes in order to update ActiveDSConfigIni, so that it reflects 
            lens.CorrTableBytes = table.TableBytes;

            // update the lens .ini file w/ TableBytes
            LECResponse r = LECLibrary.Instance.SetDeflectionSystemProps(lens);
            // The lens .ini file is updated before the device. If the device step then fails, the
            // .ini file already holds the new table bytes.
            if (r != LECResponse.retSuccess) return r;

            // set active lens on the device
            r = LECLibrary.Instance.SetActiveLensOnDevice(this, lens);
            // The stored active lens path changes only after the device accepts the lens.
            if (r != LECResponse.retSuccess) return r;

            // set current property so can write back
            activeLens.CurrentFilePath = lens.CorrTablePath;

            // update device props which includes the new setting
            return SetPropertyBytes();
        }
        #endregion

        #region SetDeviceMOTFSettings
        /// <summary>
        /// Sets Marker On The Fly (MOTF) settings.
        /// </summary>
        /// <param name="motfMode"></param>
        /// <param name="dualEncoders"></param>
        /// <param name="encoder1Cal"></param>
        /// <param name="encoder2Cal"></param>
        /// <param name="motfDirection"></param>
		/// <param name="xCircleCenter"></param>
		/// <param name="yCircleCenter"></param>
		/// <returns>A value from the LECResponse enumeration.</returns>
        internal override LECResponse SetDeviceMOTFSettings(MOTFMode motfMode, bool dualEncoders, double encoder1Cal, double encoder2Cal, int motfDirection, double xCircleCenter, double yCircleCenter)
        {
            // MOTF is not supported on this device, and callers receive retSuccessNotImplemented.
            return LECResponse.retSuccessNotImplemented;
        }
        #endregion

        #region GetDeviceMOTFSettings
        /// <summary>
        /// Gets Marker On The Fly (MOTF) settings.
        /// </summary>
        /// <param name="motfMode"></param>
        /// <param name="dualEncoders"></param>
        /// <param name="encoder1Cal"></param>
        /// <param name="encoder2Cal"></param>
        /// <param name="motfDirection"></param>
		/// <param name="xCircleCenter"></param>
		/// <param name="yCircleCenter"></param>
        internal override LECResponse GetDeviceMOTFSettings(out MOTFMode motfMode, out bool dualEncoders, out double encoder1Cal, out double encoder2Cal, out int motfDirection, out double xCircleCenter, out double yCircleCenter)
        {
            // Every out parameter must be assigned, so neutral defaults are returned alongside
            // retSuccessNotImplemented.
            motfMode = MOTFMode.MOTF_OFF;
            dualEncoders = false;
            encoder1Cal = 1; // just units in
            encoder2Cal = 1; // just units in
            motfDirection = 0; // 0 to 3
			xCircleCenter = 0;
			yCircleCenter = 0;
            return LECResponse.retSuccessNotImplemented;
        }
        #endregion

        #region Copy Method
        /// <summary>
        /// Copies properties from one instance to another
        /// </summary>
        /// <param name="src">The instance to copy from.</param>
        protected override bool Copy(DetectedDevicePCIe src)
        {
            return false;
        }
        #endregion
    }
}
