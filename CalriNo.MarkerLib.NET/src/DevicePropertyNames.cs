namespace CalriNo.MarkerLib.NET
{
	// Names of a detected device's properties, as DetectedDeviceUSB uses them. Each is the name of the BaseDetectedDevice
	// property it stands for, as the other device classes pass them as literals to
	// GlobalizedPropertyDescriptor.SetPropertyIsBrowsable.

	/// <summary>
	/// What every detected device reports about itself.
	/// </summary>
	internal static class GenPropNames
	{
		public const string DEVICE_MODEL = "DeviceModel";
		public const string BROADCAST_CURRENT_LASER = "BroadcastCurrentLaser";
		public const string BROADCAST_CURRENT_LENS = "BroadcastCurrentLens";
		public const string BROADCAST_CURRENT_MOTION = "BroadcastCurrentMotion";
		public const string DEVICE_LICENSE = "DeviceLicense";
		public const string MANUFACTURER_SERIAL_NUMBER = "ManufacturerSerialNumber";
		public const string MARK_HEAD_SERIAL_NUMBER = "MarkHeadSerialNumber";
	}

	/// <summary>
	/// The device's location, software versions, storage and I/O.
	/// </summary>
	internal static class DevicePropertyNames
	{
		public const string LOCATION = "DeviceLocation";
		public const string DRIVER_VERSION = "DriverVersion";
		public const string PLATFORM_VERSION = "PlatformVersion";
		public const string APPLICATION_VERSION = "ApplicationVersion";
		public const string FREE_TEMP_STORAGE = "FreeTempStorage";
		public const string FREE_PERMSTORAGE = "FreePermStorage";
		public const string FREE_USB_STORAGE = "FreeUSBStorage";
		public const string CURRENT_DIO = "CurrentDIO";
		public const string CURRENT_SPIDIO = "CurrentSPIDIO";
	}

	/// <summary>
	/// The values the device updates while it runs.
	/// </summary>
	internal static class RealtimePropNames
	{
		public const string LAST_ERROR = "LastError";
		public const string X_POSITION_ACK = "XPositionAck";
		public const string Y_POSITION_ACK = "YPositionAck";
		public const string X_POSITION_16 = "XPosition16";
		public const string Y_POSITION_16 = "YPosition16";
		public const string X_ACTUALPOSITION_16 = "XActualPosition16";
		public const string Y_ACTUALPOSITION_16 = "YActualPosition16";
		public const string X_TEMPERATURE_STATUS = "XTemperatureStatus";
		public const string Y_TEMPERATURE_STATUS = "YTemperatureStatus";
		public const string X_POWER_STATUS = "XPowerStatus";
		public const string Y_POWER_STATUS = "YPowerStatus";
		public const string FPGA_FIRMWARE_VERSION = "FPGAFirmwareVersion";
		public const string CONTROLLER_TEMPERATURE_STATUS = "ControllerTemperatureStatus";
		public const string X_OFFSET = "XOffset";
		public const string Y_OFFSET = "YOffset";
		public const string X_GAIN = "XGain";
		public const string Y_GAIN = "YGain";
		public const string ROTATION = "Rotation";
	}
}
