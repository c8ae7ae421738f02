/*
 * Represents a detected device whose stream is a text file. It reports ClientType.TextFile and
 * hides the hardware-only properties from property browsing. It answers both config-mode calls
 * with er_OK without doing anything. ToString joins the friendly name and the device ID, and the
 * tooltip shows only the ID.
 */
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Detected device that writes its output to a text file.
	/// </summary>
	public sealed class DetectedDeviceTextFile : BaseDetectedDevice
	{
		// Properties that have no meaning for a text file device.
		private static readonly string[] hiddenProperties = new string[]
		{
			"DeviceModel",
			"BroadcastCurrentLaser",
			"BroadcastCurrentLens",
			"BroadcastCurrentMotion",
			"DeviceLicense",
			"ManufacturerSerialNumber",
			"MarkHeadSerialNumber",
			"DeviceLocation",
			"DriverVersion",
			"PlatformVersion",
			"ApplicationVersion",
			"FreeTempStorage",
			"FreePermStorage",
			"FreeUSBStorage",
			"CurrentDIO",
			"CurrentSPIDIO",
			"LastError",
			"XPositionAck",
			"YPositionAck",
			"XPosition16",
			"YPosition16",
			"XActualPosition16",
			"YActualPosition16",
			"XTemperatureStatus",
			"YTemperatureStatus",
			"XPowerStatus",
			"YPowerStatus",
			"FPGAFirmwareVersion",
			"ControllerTemperatureStatus",
			"XOffset",
			"YOffset",
			"XGain",
			"YGain",
			"Rotation"
		};

		public DetectedDeviceTextFile()
		{
		}

		public override string ToString()
		{
			return FriendlyName + " " + DeviceID;
		}

		public override string GetToolTipText()
		{
			return DeviceID;
		}

		[Browsable(false)]
		public override ClientType Stream
		{
			get { return ClientType.TextFile; }
		}

		public override void ManageBrowsableProps()
		{
			// Each listed name is marked non-browsable on this instance's property collection, and
			// only then does the base class apply its own browsable handling.
			foreach (string propertyName in hiddenProperties)
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(propertyName, false, ref instanceProperties);

			base.ManageBrowsableProps();
		}

		internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
		{
			// A text file has no configuration mode to enter, so the call succeeds at once
			// whatever disconnectStreamConnection is.
			return LECResponse.er_OK;
		}

		internal override LECResponse ReleaseDeviceConfigMode()
		{
			return LECResponse.er_OK;
		}
	}
}
