/*
 * Holds a set of node settings and status values as plain mutable properties. Each property wraps
 * one private field with a getter and setter, with no validation, conversion or change
 * notification. Every string starts empty, every number starts at zero, every flag starts false,
 * and StateCode starts at ConnectionStatus.NONE. An instance therefore reads as a blank,
 * unconnected node until a caller fills it in. The class is public and sealed, unlike the internal
 * helper classes beside it, so outside code can read and set these values but cannot derive from
 * the type.
 */
#define TRACE
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
	#region NodeProperties_Definitions
	public sealed class NodeProperties
	{
		/// <summary>
		/// Strings start as empty rather than null, so a fresh instance can be read without null
		/// checks. A setter can still store null, because no accessor rejects it.
		/// </summary>
		private string ipAddress = "";
		private string applicationVersion = "";
		private string objectExtensionVersion = "";
		private string connectedAddress = "";
		private string currentJobName = "";
		private string defaultFileName = "";
		private string fpgaFirmwareVersion = "";
		/// <summary>
		/// Storage figures are unsigned 32-bit values, so they range from 0 to 4294967295 and
		/// cannot go negative.
		/// </summary>
		private uint freePermStorage = 0;
		private uint freeTempStorage = 0;
		private uint freeUSBStorage = 0;
		private string friendlyName = "";
		/// <summary>
		/// LastError is unsigned and starts at 0.
		/// </summary>
		private uint lastError = 0;
		private string macAddressString = "";
		private string manufactureSerialNumber = "";
		private string markHeadSerialNumber = "";
		private string netMask = "";
		private string nodeMACAddress = "";
		private string permStoragePath = "";
		private string platformVersion = "";
		private string serverName = "";
		/// <summary>
		/// Stays NONE until a caller assigns another ConnectionStatus.
		/// </summary>
		private ConnectionStatus stateCode = ConnectionStatus.NONE;
		private uint tcpPortNumber = 0;
		/// <summary>
		/// Signed 16-bit value, so it ranges from -32768 to 32767.
		/// </summary>
		private short controllerTemperature = 0;
		/// <summary>
		/// InterlockWord and JobMarker hold 16 bits each, while CurrentDIOWord and
		/// CurrentSPIDIOWord hold 32 bits each.
		/// </summary>
		private ushort interlockWord = 0;
		private uint currentDIOWord = 0;
		private uint currentSPIDIOWord = 0;
		private ushort jobMarker = 0;
		/// <summary>
		/// Each axis has a signed 16-bit actual position and position, from -32768 to 32767, plus
		/// three flags that all start false.
		/// </summary>
		private short xActualPosition = 0;
		private short xPosition = 0;
		private bool xPositionAck = false;
		private bool xPowerStatus = false;
		private bool xTemperatureStatus = false;
		private short yActualPosition = 0;
		private short yPosition = 0;
		private bool yPositionAck = false;
		private bool yPowerStatus = false;
		private bool yTemperatureStatus = false;

		#region Accessors
		/// <summary>
		/// Every accessor below returns or stores its field directly, so a read right after a write
		/// returns exactly the value written, including null for strings.
		/// </summary>
		public string IPAddressString
		{
			get { return ipAddress; }
			set { ipAddress = value; }
		}
		public string ApplicationVersion
		{
			get { return applicationVersion; }
			set { applicationVersion = value; }
		}
		public string ObjectExtensionVersion
		{
			get { return objectExtensionVersion; }
			set { objectExtensionVersion = value; }
		}
		public string ConnectedAddress
		{
			get { return connectedAddress; }
			set { connectedAddress = value; }
		}
		public string CurrentJobName
		{
			get { return currentJobName; }
			set { currentJobName = value; }
		}
		public string DefaultFileName
		{
			get { return defaultFileName; }
			set { defaultFileName = value; }
		}
		public string FPGAFirmwareVersion
		{
			get { return fpgaFirmwareVersion; }
			set { fpgaFirmwareVersion = value; }
		}
		public uint FreePermStorage
		{
			get { return freePermStorage; }
			set { freePermStorage = value; }
		}
		public uint FreeTempStorage
		{
			get { return freeTempStorage; }
			set { freeTempStorage = value; }
		}
		public uint FreeUSBStorage
		{
			get { return freeUSBStorage; }
			set { freeUSBStorage = value; }
		}
		public string FriendlyName
		{
			get { return friendlyName; }
			set { friendlyName = value; }
		}
		public uint LastError
		{
			get { return lastError; }
			set { lastError = value; }
		}
		public string MACAddressString
		{
			get { return macAddressString; }
			set { macAddressString = value; }
		}
		public string ManufactureSerialNumber
		{
			get { return manufactureSerialNumber; }
			set { manufactureSerialNumber = value; }
		}
		public string MarkHeadSerialNumber
		{
			get { return markHeadSerialNumber; }
			set { markHeadSerialNumber = value; }
		}
		public string NetMask
		{
			get { return netMask; }
			set { netMask = value; }
		}
		public string NodeMACAddress
		{
			get { return nodeMACAddress; }
			set { nodeMACAddress = value; }
		}
		public string PermStoragePath
		{
			get { return permStoragePath; }
			set { permStoragePath = value; }
		}
		public string PlatformVersion
		{
			get { return platformVersion; }
			set { platformVersion = value; }
		}
		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}
		/// <summary>
		/// The getter returns ConnectionStatus.NONE until this setter is used.
		/// </summary>
		public ConnectionStatus StateCode
		{
			get { return stateCode; }
			set { stateCode = value; }
		}
		public uint TCPPortNumber
		{
			get { return tcpPortNumber; }
			set { tcpPortNumber = value; }
		}

		public short ControllerTemperature
		{
			get { return controllerTemperature; }
			set { controllerTemperature = value; }
		}

		public ushort InterlockWord
		{
			get { return interlockWord; }
			set { interlockWord = value; }
		}

		public uint CurrentDIOWord
		{
			get { return currentDIOWord; }
			set { currentDIOWord = value; }
		}

		public uint CurrentSPIDIOWord
		{
			get { return currentSPIDIOWord; }
			set { currentSPIDIOWord = value; }
		}

		public ushort JobMarker
		{
			get { return jobMarker; }
			set { jobMarker = value; }
		}

		public short XActualPosition
		{
			get { return xActualPosition; }
			set { xActualPosition = value; }
		}

		public short XPosition
		{
			get { return xPosition; }
			set { xPosition = value; }
		}

		public bool XPositionAck
		{
			get { return xPositionAck; }
			set { xPositionAck = value; }
		}

		public bool XPowerStatus
		{
			get { return xPowerStatus; }
			set { xPowerStatus = value; }
		}

		public bool XTemperatureStatus
		{
			get { return xTemperatureStatus; }
			set { xTemperatureStatus = value; }
		}

		public short YActualPosition
		{
			get { return yActualPosition; }
			set { yActualPosition = value; }
		}

		public short YPosition
		{
			get { return yPosition; }
			set { yPosition = value; }
		}

		public bool YPositionAck
		{
			get { return yPositionAck; }
			set { yPositionAck = value; }
		}

		public bool YPowerStatus
		{
			get { return yPowerStatus; }
			set { yPowerStatus = value; }
		}

		public bool YTemperatureStatus
		{
			get { return yTemperatureStatus; }
			set { yTemperatureStatus = value; }
		}
		#endregion
	}

	#endregion
}
