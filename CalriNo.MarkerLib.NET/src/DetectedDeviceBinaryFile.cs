/*
 * Represents a detected device whose stream type is the fixed binary-file client type. Its display
 * and tooltip text come from the base FriendlyName and DeviceID. ManageBrowsableProps hides a
 * fixed list of device, status and calibration properties from property browsing, then hands on to
 * the base version. Entering and releasing config mode do no work and report success.
 */
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for DetectedDeviceBinaryFile.
	/// </summary>
	public sealed class DetectedDeviceBinaryFile:BaseDetectedDevice 
	{
		/// <summary>
		/// Sets nothing of its own; all initial state comes from the base constructor.
		/// </summary>
		public DetectedDeviceBinaryFile():base()
		{
		}

		/// <summary>
		/// Joins FriendlyName and DeviceID with one space: "Marker" and "42" give "Marker 42". A
		/// null part becomes empty text, so a null name gives " 42".
		/// </summary>
		public override string ToString()
		{
			return FriendlyName  + " " + DeviceID;
		}
		/// <summary>
		/// The tooltip shows only DeviceID, without the friendly name that ToString adds.
		/// </summary>
		public override string GetToolTipText()
		{
			return DeviceID;
		}
		/// <summary>
		/// Browsable(false) keeps this value out of property-grid display; the getter returns the
		/// same enum value for every instance.
		/// </summary>
		[Browsable(false)]
		override public  ClientType Stream
		{
			get {return ClientType.eclientTypeBinaryFile;}
		}

		/// <summary>
		/// Passes false for each listed name, updating instanceProperties by reference. These calls
		/// come first and base.ManageBrowsableProps runs last, so any setting it makes for the same
		/// names is applied after these.
		/// </summary>
		public override void ManageBrowsableProps()
		{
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

			// A second group, covering axis position, status, firmware and calibration values, is
			// hidden the same way.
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

			base.ManageBrowsableProps();
		}

		/// <summary>
		/// The flag is not read; entering config mode does no work and reports leSuccess.
		/// </summary>
		internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
		{
			return LECResponse.leSuccess;
		}

		/// <summary>
		/// Release likewise does nothing and reports leSuccess, so pairing it with
		/// SetDeviceConfigMode cannot fail here.
		/// </summary>
		internal override LECResponse ReleaseDeviceConfigMode()
		{
			return LECResponse.leSuccess;
		}
	}
}
