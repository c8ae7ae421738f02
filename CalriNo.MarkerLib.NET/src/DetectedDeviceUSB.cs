using System;
using System.Collections.Generic;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System.Text;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Defines the DetectedDeviceUSB class. This class contains properties and methods used to view 
    /// or change the properties of an USB device. The properties in this class appear in the 
    /// hierarchical tree below the DetectedDevices node.
    /// </summary>
    public sealed class DetectedDeviceUSB : BaseDetectedDevice
    {
        #region Public Operators
        /// <summary>
        /// Converts a DetectedDeviceUSB object to its string equivalent
        /// </summary>
        /// <returns> String equivalent of a DetectedDeviceUSB object </returns>
        public override String ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// Gets the tooltip text to be shown over the node for this object
        /// </summary>
        /// <returns>Tooltip text for node</returns>
        public override string GetToolTipText()
        {
            return ToString();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the Laser System communication stream associated with an LMS device
        /// </summary>
        /// <returns>Laser system COM stream type</returns>
        [Browsable( false )]
        public override ClientType Stream
        {
            get
            {
                return ClientType.USB;
            }
        }

        /// <summary>
        /// Gets the license version of this laser system
        /// </summary>
        /// <returns>Laser system license version</returns>
        [Browsable( false )]
        public override LECLicenseVersion DeviceLicense
        {
            get
            {
                return LECLicenseVersion.Sx2;
            }
        }
        #endregion

        #region Native Support Methods
        protected override LECResponse PropertyFromBytes( ref byte[] byteArray, ref LECPropertyHeader propRecord )
        {
            if ( propRecord.propertyName.Equals( "Location" ) )
            {
                // Strings are read as UTF-16 using the byte size stored in the header. An odd size
                // drops the last byte.
                deviceLocation = ( new UnicodeEncoding() ).GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "DriverVersion" ) )
            {
                driverVersion = ( new UnicodeEncoding() ).GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "PlatformVersion" ) )
            {
                platformVersion = ( new UnicodeEncoding() ).GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "ApplicationVersion" ) )
            {
                applicationVersion = ( new UnicodeEncoding() ).GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "FreeTempStorage" ) )
            {
                // The storage values are read as 4-byte unsigned integers at the data offset. The
                // header size is not checked.
                freeTempStorage = BitConverter.ToUInt32( byteArray, propRecord.dataOffset );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "PermStoragePath" ) )
            {
                permStoragePath = ( new UnicodeEncoding() ).GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "FreePermStorage" ) )
            {
                freePermStorage = BitConverter.ToUInt32( byteArray, propRecord.dataOffset );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "FreeUSBStorage" ) )
            {
                freeUSBStorage = BitConverter.ToUInt32( byteArray, propRecord.dataOffset );
                return ( LECResponse.OK );
            }
            // Any property name not matched here is handled by the base class.
            return ( base.PropertyFromBytes( ref byteArray, ref propRecord ) );
        }
        #endregion

        #region BaseDevice Virtual Methods
        public override void ManageBrowsableProps()
        {
            // These settings choose what the property grid shows for a USB device. The broadcast
            // entries, the mark head serial number, storage figures and most realtime status
            // values are hidden. The base call runs last, after all of these have been set.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.DEVICE_MODEL, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.BROADCAST_CURRENT_LASER, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.BROADCAST_CURRENT_LENS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.BROADCAST_CURRENT_MOTION, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.DEVICE_LICENSE, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.MANUFACTURER_SERIAL_NUMBER, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( GenPropNames.MARK_HEAD_SERIAL_NUMBER, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.LOCATION, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.DRIVER_VERSION, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.PLATFORM_VERSION, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.APPLICATION_VERSION, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.FREE_TEMP_STORAGE, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.FREE_PERMSTORAGE, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.FREE_USB_STORAGE, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.CURRENT_DIO, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( DevicePropertyNames.CURRENT_SPIDIO, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.LAST_ERROR, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_POSITION_ACK, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_POSITION_ACK, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_POSITION_16, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_POSITION_16, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_ACTUALPOSITION_16, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_ACTUALPOSITION_16, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_TEMPERATURE_STATUS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_TEMPERATURE_STATUS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_POWER_STATUS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_POWER_STATUS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.FPGA_FIRMWARE_VERSION, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.CONTROLLER_TEMPERATURE_STATUS, false, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_OFFSET, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_OFFSET, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.X_GAIN, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.Y_GAIN, true, ref this.instanceProperties );
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable( RealtimePropNames.ROTATION, true, ref this.instanceProperties );
            base.ManageBrowsableProps();
        }
        #endregion

        #region Application Support Methods
        protected override bool Copy( DetectedDeviceUSB src )
        {
            // This always returns false and copies nothing from the source.
            return ( false );
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets the USB Device into configuration mode
        /// </summary>
        /// <returns> Response code </returns>
        internal override LECResponse SetDeviceConfigMode( bool disconnectStreamConnection )
        {
            // Do nothing for USB device type
            return ( LECResponse.OK );
        }

        /// <summary>
        /// Releases the USB Device from configuration mode
        /// </summary>
        /// <returns> Response code </returns>
        internal override LECResponse ReleaseDeviceConfigMode()
        {
            // Do nothing for USB device type
            return ( LECResponse.OK );
        }

        /// <summary>
        /// Gets the list of lasers installed on the LMS Driver
        /// </summary>
        /// <param name="list">List of laser configurations</param>
        /// <returns>Response Code</returns>
        internal override LECResponse GetInstalledLaserList( ref List<BaseConfigRecord> list )
        {
            // Do nothing for USB device type. USB only uses Active Config.
            return ( LECResponse.OK );
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the laser currently configured on LMS device
        /// </summary>
        /// <param name="laser">Laser config object</param>
        /// <returns>Response code</returns>
        public override LECResponse GetActiveLaser( ref LaserConfig laser )
        {
            // If no laser has been set yet, the reference passed in is left as it was and OK is
            // still returned.
            if ( activeLaser is LaserConfig )
            {
                laser = (LaserConfig)activeLaser;
            }
            return ( LECResponse.OK );
        }

        /// <summary>
        /// Sets the active laser configuration to be used
        /// </summary>
        /// <param name="laser">Laser config record to use</param>
        /// <returns>Response code</returns>
        public override LECResponse SetActiveLaser( LaserConfig laser )
        {
            LECResponse res = LECLibrary.Instance.SetActiveLaserOnDevice( this, laser );
            if ( res != LECResponse.OK )
            {
                return ( res );
            }
            // A clone is stored only after the device accepts the laser. Later changes to the
            // caller's object do not affect the stored laser.
            activeLaser = laser.Clone();

            return ( LECResponse.OK );
        }

        /// <summary>
        /// Gets the lens currently configured on LMS device
        /// </summary>
        /// <param name="lens">Lens config object</param>
        /// <returns>Response code</returns>
        public override LECResponse GetActiveLens( ref LensConfig lens )
        {
            if ( activeLens is LensConfig )
            {
                lens = (LensConfig)activeLens;
            }
            return ( LECResponse.OK );
        }

        /// <summary>
        /// Sets the active lens configuration to be used
        /// </summary>
        /// <param name="lens">Lens config record to use</param>
        /// <returns>Response code</returns>
        public override LECResponse SetActiveLens( LensConfig lens )
        {
            // The lens correction table path is resolved against the library's correction tables
            // folder.
            String pathAndFile = Path.Combine( LECLibrary.Instance.GetPath( LECFolderLocation.GREENLASER_CORRECTIONTABLES_FOLDER ), lens.CorrTablePath );

            // The table parser is chosen from the file extension. An extension that is not
            // recognised gives a parse error.
            BaseCorrTable correctionTable = BaseCorrTable.GetTableInstance( Path.GetExtension( pathAndFile ) );
            if ( correctionTable == null )
            {
                return ( LECResponse.ErrorParsingFile );
            }
            LECResponse response = correctionTable.FromVendorTableFile( pathAndFile );
            // ToBytes runs before the response is checked, so it also runs on a table that failed
            // to load.
            correctionTable.ToBytes();
            if ( response != LECResponse.OK )
            {
                return ( response );
            }

            return SetActiveLens( lens, correctionTable );
        }

        /// <summary>
        /// Sets the active lens configuration to be used
        /// </summary>
        /// <param name="lens">Lens config record to use</param>
        /// <param name="table">The table to use for the lens</param>
        /// <returns>Response code</returns>
        public override LECResponse SetActiveLens( LensConfig lens, BaseCorrTable table )
        {
            // This writes the table bytes into the caller's lens object even if one of the later
            // steps fails.
            lens.CorrTableBytes = table.TableBytes;
            LECResponse response = LECLibrary.Instance.SetDeflectionSystemProps( lens );
            if ( response != LECResponse.OK )
            {
                return ( response );
            }

            // The lens is sent in order: deflection settings first, then the device. A clone is
            // stored as the active lens only if both steps succeed.
            response = LECLibrary.Instance.SetActiveLensOnDevice( this, lens );
            if ( response != LECResponse.OK )
            {
                return ( response );
            }
            activeLens = lens.Clone();
            return ( LECResponse.OK );
        }

        /// <summary>
        /// Gets the list of lenses installed on the LMS Driver
        /// </summary>
        /// <param name="list">List of lens configurations</param>
        /// <returns>Response Code</returns>
        internal override LECResponse GetInstalledLensList( ref List<LensConfigRecord> list )
        {
            // Do nothing for USB device type. USB only uses Active Config.
            return ( LECResponse.OK );
        }
        #endregion

        internal override void BuildUserStorageObjects()
        {
            // Not used for PC based devices
        }
    }
}
