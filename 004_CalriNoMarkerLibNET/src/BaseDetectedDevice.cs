using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>A class representing a type of object that is use during the FromBytes processing functions. </summary>
	[DefaultProperty("FriendlyName")]
	public class BaseDetectedDevice : GlobalizedObject
	{
		/// <summary>
		/// Set in the constructor. Descriptor lookups and renames go through this collection.
		/// </summary>
		protected PropertyDescriptorCollection instanceProperties;
		protected HardwareModel	deviceModel;			//< This is an enum that identifies the device. 
		/// <summary>
		/// Both start non-null in every instance.
		/// </summary>
		protected BaseConfiguration activeLaser = new LaserConfig();
		protected BaseConfiguration activeLens = new LensConfig();
		protected UInt32 freeTempStorage;
		protected UInt32 freePermStorage;
		protected UInt32 freeUSBStorage;
		protected UInt32 currentDIO;
		protected UInt32 currentSPIDIO;
		protected Int32 lastError;
		protected bool xPositionAck;
		protected bool yPositionAck;
		protected Int16 xPosition16;
		protected Int16 yPosition16;
		protected Int16 xActualPosition16;
		protected Int16 yActualPosition16;
		protected bool xTemperatureStatus;
		protected bool yTemperatureStatus;
		protected Int16 controllerTemperature;
		protected bool xPowerStatus;
		protected bool yPowerStatus;
		protected UInt16 interlockWord;
		protected double xOffset;
		protected double yOffset;
		protected double xGain;
		protected double yGain;
		protected double rotation;
		protected double xMinCanvas;
		protected double xMaxCanvas;
		protected double yMinCanvas;
		protected double yMaxCanvas;
		protected bool rotaryAxisFlag;
		/// <summary>
		/// String fields start empty, not null. ShallowCopy calls Equals and String.Copy on them
		/// without a null check.
		/// </summary>
		protected string friendlyName = "";
		protected string deviceID = "";
		protected string broadcastedCurrentLaser = "";
		protected string broadcastedCurrentLens = "";
		protected string broadcastedCurrentMotion = "";
		protected LECLicenseVersion deviceLicense = LECLicenseVersion.LECLicenseOEM;
		/// <summary>
		/// Sixteen zero characters until a serial number is parsed or copied in.
		/// </summary>
		protected string manufacturerSerialNumber = "0000000000000000";
		protected string markHeadSerialNumber = "0000000000000000";
		protected string deviceLocation = "";							//< A string of MAC address or IP address or... 
		protected List<LECDeviceStorage> userStorageList = new List<LECDeviceStorage>();
		protected string driverVersion = "";
		protected string platformVersion = "";
		protected string applicationVersion = "";
		protected string fpgaFirmwareVersion = "";
		protected string permStoragePath = "";
		protected ConnectionStatus stateCode = ConnectionStatus.NotConnected;
		protected ushort jobMarker;
		protected int timeStamp;
		/// <summary>
		/// Rotary geometry keeps these defaults until it is set through the properties below.
		/// </summary>
		protected double rotaryRadius = 10000.0;
		protected double rotaryWidth = 10000.0;
		protected double rotaryHeight = 100000.0;
		/// <summary>
		/// Nothing in this class parses or copies the stream version, so this default stays unless
		/// a subclass changes it.
		/// </summary>
		protected string streamVersion = "StreamVersion=2";

		/// <summary>
		/// Nothing in this class sets this flag, so it stays false unless a subclass changes it.
		/// </summary>
		protected bool inConfigMode;		//< Set True if the device is in Config Mode to enable GUI changes to the device properties.

		/// <summary>Initialize the class.</summary>
		public BaseDetectedDevice()
		{
			// The descriptor collection is taken once per instance. ManageBrowsableProps and the
			// display-name and description lookups all work on this collection.
			instanceProperties = TypeDescriptor.GetProperties(this);
		}

		/// <summary>Identifies the device friendly name.</summary>
		[GlobalizedCategoryAttribute("CAT1,1055"), DisplayName("219"), Description("219")]	
		[ReadOnly(true), Browsable(true)]
		public virtual string FriendlyName
		{
			get {return friendlyName;}
		}

		/// <summary>Identifies the device model.</summary>
		[DisplayName("2720")]	/// <summary>Device Model</summary>
		[GlobalizedCategoryAttribute("CAT1,1055")]		/// <summary>Device Properties</summary>
		[Description("2720"), Browsable(true), ReadOnly(true)]	/// <summary>Identifies the device model.</summary>
		public HardwareModel DeviceModel
		{
			get {return deviceModel;}
		}

		/// <summary>Identifies the device.</summary>
		[DisplayName("3244")]	/// <summary>Device ID</summary>
		[GlobalizedCategoryAttribute("CAT1,1055"), Browsable(true)]	/// <summary>Device Properties</summary>
		[Description("3244")]	/// <summary>Serial number of the device.</summary>
		[ReadOnly(true)]
		public string DeviceID
		{
			// Goes through the virtual GetDeviceID, so a subclass may supply an id other than the
			// deviceID field.
			get {return this.GetDeviceID();}
		}

		/// <summary>Identifies the device driver broadcasted as the current laser file that it is using.</summary>
		[Browsable(false)]
		public string BroadcastCurrentLaser
		{
			get {return broadcastedCurrentLaser;}
		}

		/// <summary>Identifies the device driver broadcasted as the current lens file that it is using.</summary>
		[Browsable(false)]
		public string BroadcastCurrentLens
		{
			get {return broadcastedCurrentLens;}
		}

		/// <summary>Identifies the device driver broadcasted as the current motion file that it is using.</summary>
		[Browsable(false)]
		public string BroadcastCurrentMotion
		{
			get {return broadcastedCurrentMotion;}
		}

		/// <summary>Identifies the device firmware license that permits advanced features.</summary>
		[TypeConverter(typeof(LECLicenseConverter))]
		[GlobalizedCategoryAttribute("CAT1,1055"), DisplayName("3227"), Description("3227")]	/// <summary>License Version</summary>
		[ReadOnly(true), Browsable(true)]
		public virtual LECLicenseVersion DeviceLicense
		{
			get {return deviceLicense;}
		}

		/// <summary>Identifies the device manufacturer's serial number.</summary>
		[GlobalizedCategoryAttribute("CAT1,1055"), DisplayName("1024"), Description("1024")]	/// <summary>Serial Number</summary>
		[ReadOnly(true), Browsable(true)]
		public string ManufacturerSerialNumber
		{
			get {return manufacturerSerialNumber;}
		}

		/// <summary>Identifies the device mark head serial number.</summary>
		[Browsable(false)]
		public string MarkHeadSerialNumber
		{
			get {return markHeadSerialNumber;}
		}

		/// <summary>Identifies the device name.</summary>
		[GlobalizedCategoryAttribute("CAT1,1055")]	/// <summary>Device Properties</summary>
		[DisplayName("491"), Description("491"), Browsable(true)]	/// <summary>Identifies the device device name.</summary>
		[ReadOnly(true)]
		public virtual string DeviceLocation
		{
			get {return deviceLocation;}
		}

		/// <summary>Identifies the device stream type CommunicationStatusDataStream or MarkAndDisplayDataStream. </summary>
		[Browsable(false)]
		public virtual ClientType Stream
		{
			// The base reports the status stream. Subclasses choose their own stream type by
			// overriding.
			get {return ClientType.CommunicationStatusDataStream;}
		}

		/// <summary>Identifies the device for creation of the device streams when this device is connected (added to the device tree).</summary>
		[Browsable(false)]
		public virtual string StreamID
		{
			// Reads the deviceID field directly, not GetDeviceID. It can therefore differ from
			// DeviceID in a subclass that overrides that method.
			get {return deviceID;}
		}

		/// <summary>Identifies the device specific stream pipe.</summary>
		[Browsable(false)]
		public virtual string StreamPipe
		{
			// The base has no device-specific pipe.
			get {return String.Empty;}
		}

		/// <summary>Identifies the first integer in a range of integers reserved for this device connection.</summary>
		[Browsable(false)]
		public virtual int FirstPort
		{
			// The base reserves no port range, so both ports are 0.
			get {return 0;}
		}

		/// <summary>Identifies the second integer in a range of integers reserved for this device connection.</summary>
		[Browsable(false)]
		public virtual int ClientPort
		{
			get {return 0;}
		}

		/// <summary>Identifies the device storage count.</summary>
		[Browsable(false)]
		public LECDeviceStorage[] UserStorageArray
		{
			// A new array is built on each call. Resizing it or replacing its entries does not
			// affect userStorageList.
			get {return userStorageList.ToArray();}
		}
	
		/// <summary>Identifies the device driver version.</summary>
		[DisplayName("3614")]		/// <summary>Driver Version</summary>
		[Description("3614")]		/// <summary>Identifies the device driver version.</summary>
		[GlobalizedCategoryAttribute("CAT2,1725"), Browsable(true), ReadOnly(true)]		/// <summary>Diagnostics</summary>
		public virtual string DriverVersion
		{
			get {return driverVersion;}
		}

		/// <summary>Identifies the device platform version.</summary>
		[DisplayName("2951")]	/// <summary>Platform Version</summary>
		[GlobalizedCategoryAttribute("CAT2,1725"), Browsable(true), ReadOnly(true)]	/// <summary>"Diagnostics</summary>
		[Description("2951")]	/// <summary>Identifies the device platform version.</summary>
		public virtual string PlatformVersion
		{
			get {return platformVersion;}
		}

		/// <summary>Identifies the device application version.</summary>
		[DisplayName("1891")]		/// <summary>Application Version</summary>
		[GlobalizedCategoryAttribute("CAT2,1725")]		/// <summary>Diagnostics</summary>
		[Description("1891"), Browsable(true), ReadOnly(true)]		/// <summary>Identifies the device application version.</summary>
		public virtual string ApplicationVersion
		{
			get {return applicationVersion;}
		}

		/// <summary>Identifies the FPGA firmware version that is associated only with the EVRARIA SmartModules.</summary>
		[DisplayName("2950")]				/// <summary>FPGA Version</summary>
		[GlobalizedCategoryAttribute("CAT2,1725")]				/// <summary>Diagnostics</summary>
		[Description("2950"), Browsable(true), ReadOnly(true)]	///<summary>Identifies the device FPGA firmware version.</summary>
		public virtual string FPGAFirmwareVersion
		{
			get {return fpgaFirmwareVersion;}
		}

		/// <summary>Identifies the device available temporary memory.</summary>
		[DisplayName("3241"), ReadOnly(true)]		/// <summary>Temporary Memory</summary>
		[GlobalizedCategoryAttribute("CAT3,3240"), Browsable(true)]		/// <summary>Memory</summary>
		[Description("3241")]		///<summary>Identifies the device's available temporary memory.</summary>
		public virtual uint FreeTempStorage
		{
			get {return freeTempStorage;}
		}

		/// <summary>Identifies the device free permanent memory.</summary>
		[DisplayName("3242")]		/// <summary>Permanent Memory</summary>
		[GlobalizedCategoryAttribute("CAT3,3240"), Browsable(true), ReadOnly(true)]		/// <summary>Memory</summary>
		[Description("3242")]		///<summary>Identifies the device's available permanent memory.</summary>
		public virtual uint FreePermStorage
		{
			get {return freePermStorage;}
		}

		/// <summary>Identifies the device free USB memory.</summary>
		[DisplayName("3239")]		/// <summary>USB Memory</summary>
		[GlobalizedCategoryAttribute("CAT3,3240"), Browsable(true), ReadOnly(true)]		/// <summary>Memory</summary>
		[Description("3239")]		///<summary>Identifies the device's available USB memory.</summary>
		public virtual uint FreeUSBStorage
		{
			get {return freeUSBStorage;}
		}

		//Files are created and read using this path, but the part of the path containing the CalriNo folder is thrown away.
		//The device will create that using the permissions set in the device AEG.
		/// <summary>Identifies the literal path to the device's perm device storage folder.</summary>
		[Browsable(false)]
		public string PermStoragePath
		{
			get {return permStoragePath;}
		}

		/// <summary>Identifies the DeviceStateCode.</summary>
		[DisplayName("3243"), ReadOnly(true)]		/// <summary>State</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3243")]		/// <summary>Identifies the DeviceStateCode.</summary>
		public ConnectionStatus StateCode
		{
			get {return stateCode;}
			// The only public setter among the displayed state fields. Otherwise the value is
			// replaced by parsed streams and by ShallowCopy.
			set {stateCode = value;}
		}

		/// <summary>Identifies the current bit flags for the DIO port.</summary>
		[DisplayName("3613"), ReadOnly(true)]		/// <summary>DIO Status</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3613")]		/// <summary>Identifies the current bit flags for the DIO port.</summary>
		public virtual UInt32 CurrentDIO
		{
			get {return currentDIO;}
		}

		/// <summary>Identifies the current bit flags for the SPI-DIO port.  Valid only for Hard Disk, MO and EtherCAT devices.</summary>
		[DisplayName("3615"), ReadOnly(true)]		/// <summary>SPI-DIO Status</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3615")]		/// <summary>Identifies the current bit flags for the SPI-DIO port.  Valid only for Hard Disk, MO and EtherCAT devices.</summary>
		public virtual UInt32 CurrentSPIDIO
		{
			get {return currentSPIDIO;}
		}

		/// <summary>Identifies the last reported error from the device.</summary>
		[DisplayName("2159"), ReadOnly(true)]		/// <summary>Last Error</summary>
		[TypeConverter(typeof(LECErrorCodeConverter))]
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("2159")]		/// <summary>Last error code returned from the device.</summary>
		public int LastError
		{
			get {return lastError;}
		}
		
		/// <summary>Identifies the state of the X position flag.</summary>
		[DisplayName("1028"), ReadOnly(true)]		/// <summary>XPositionAck</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("1028")]		/// <summary>Identifies the state of the X position flag.</summary>
		public virtual bool XPositionAck
		{
			get {return xPositionAck;}
		}

		/// <summary>Identifies the state of the Y position flag.</summary>
		[DisplayName("1029"), ReadOnly(true)]		/// <summary>YPositionAck</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("1029")]		/// <summary>Identifies the state of the Y position flag.</summary>
		public virtual bool YPositionAck
		{
			get {return yPositionAck;}
		}

		/// <summary>Identifies the last reported X scan head position.</summary>
		[DisplayName("1030"), ReadOnly(true)]		/// <summary>XPosition16</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("1030")]		/// <summary>Identifies the last reported X scan head position.</summary>
		public virtual Int16 XPosition16
		{
			get {return xPosition16;}
		}

		/// <summary>Identifies the last reported Y scan head position.</summary>
		[DisplayName("1031"), ReadOnly(true)]		/// <summary>YPosition16</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("1031")]		/// <summary>Identifies the last reported Y scan head position.</summary>
		public virtual Int16 YPosition16
		{
			get {return yPosition16;}
		}

		/// <summary>Identifies the last reported X scan head position.</summary>
		[DisplayName("3388"), ReadOnly(true)]		/// <summary>XActualPosition16</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3388")]		/// <summary>Identifies the last reported X scan head position.</summary>
		public virtual Int16 XActualPosition16
		{
			get {return xActualPosition16;}
		}

		/// <summary>Identifies the last reported Y scan head position.</summary>
		[DisplayName("3389"), ReadOnly(true)]		/// <summary>YActualPosition16</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3389")]		/// <summary>"Identifies the last reported Y scan head position.</summary>
		public virtual Int16 YActualPosition16
		{
			get {return yActualPosition16;}
		}

		/// <summary>Identifies the X temperature status.</summary>
		[DisplayName("3390"), ReadOnly(true)]		/// <summary>XTemperatureStatus</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3390")]		/// <summary>Identifies the X temperature status.</summary>
		public virtual bool XTemperatureStatus
		{
			get {return xTemperatureStatus;}
		}

		/// <summary>Identifies the Y temperature status.</summary>
		[DisplayName("3391"), ReadOnly(true)]		/// <summary>YTemperatureStatus</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3391")]		/// <summary>Identifies the Y temperature status.</summary>
		public virtual bool YTemperatureStatus
		{
			get {return yTemperatureStatus;}
		}

		/// <summary>Identifies the last reported Controller temperature.</summary>
		[DisplayName("542"), ReadOnly(true)]		/// <summary>ControllerTemperature</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("542")]		/// <summary>Identifies the last reported Controller temperature.</summary>
		public virtual Int16 ControllerTemperature
		{
			get {return controllerTemperature;}
		}

		/// <summary>Identifies the X power status.</summary>
		[DisplayName("3392"), ReadOnly(true)]		/// <summary>XPowerStatus</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3392")]		/// <summary>Identifies the X power status.</summary>
		public virtual bool XPowerStatus
		{
			get {return xPowerStatus;}
		}

		/// <summary>Identifies the Y power status.</summary>
		[DisplayName("3393"), ReadOnly(true)]		/// <summary>YPowerStatus</summary>
		[GlobalizedCategoryAttribute("CAT4,408"), Browsable(true)]		/// <summary>API</summary>
		[Description("3393")]		/// <summary>Identifies the Y power status.</summary>
		public virtual bool YPowerStatus
		{
			get {return yPowerStatus;}
		}

		/// <summary>Identifies the analog interlock word. The aggregated response bits from all the LEC devices.</summary>
		[Browsable(false)]
		public UInt16 Interlock
		{
			// Filled from the stream property named "InterlockWord".
			get {return interlockWord;}
		}

		/// <summary>Gets or sets the offset in the x-axis of the parent nodes marking area.</summary>
		[Browsable(false)]
		public virtual double XOffset
		{
			get {return xOffset;}
			set {xOffset = value;}
		}

		/// <summary>Gets or sets the offset in the y-axis of the parent nodes marking area.</summary>
		[Browsable(false)]
		public virtual double YOffset
		{
			get {return yOffset;}
			set {yOffset = value;}
		}

		/// <summary>Gets or sets the gain in the x-axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public virtual double XGain
		{
			get {return xGain;}
			set {xGain = value;}
		}

		/// <summary>Gets or sets the gain in the Y axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public virtual double YGain
		{
			get {return yGain;}
			set {yGain = value;}
		}
		
		/// <summary>Gets or sets the rotation in the X and Y axes	of the parent nodes marking area</summary>
		[Browsable(false)]
		public virtual double Rotation
		{
			get {return rotation;}
			set {rotation = value;}
		}

		/// <summary>Gets the canvas in the X axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public double XMinCanvas
		{
			get {return xMinCanvas;}
		}

		/// <summary>Gets the canvas in the X axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public double XMaxCanvas
		{
			get {return xMaxCanvas;}
		}

		/// <summary>Gets the canvas in the Y axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public double YMinCanvas
		{
			get {return yMinCanvas;}
		}

		/// <summary>Gets the canvas in the Y axis of the parent nodes marking area</summary>
		[Browsable(false)]
		public double YMaxCanvas
		{
			get {return yMaxCanvas;}
		}

		/// <summary>
		/// Identifies the state of the RotaryAxisFlag.  It is maintained in this class member.
		/// </summary>
		[Browsable(false)]
		public virtual bool RotaryAxisFlag
		{
			get {return rotaryAxisFlag;}
			set {rotaryAxisFlag = value;}
		}

		/// <summary>Gets or sets a value identifying the Rotary Radius</summary>
		[Browsable(false)]
		public virtual double RotaryRadius
		{
			get {return rotaryRadius;}
			set {rotaryRadius = value;}
		}

		/// <summary>Gets or sets a value identifying the Rotary Width</summary>
		[Browsable(false)]
		public virtual double RotaryWidth
		{
			get {return rotaryWidth;}
			set {rotaryWidth = value;}
		}

		/// <summary>Gets or sets a value identifying the Rotary Height</summary>
		[Browsable(false)]
		public virtual double RotaryHeight
		{
			get {return rotaryHeight;}
			set {rotaryHeight = value;}
		}

		/// <summary>Identifies the last MarkController.JobMarker counter used used to mark anything. It provides proof of marking activity.</summary>
		[Browsable(false)]
		public UInt16 JobMarker
		{
			get {return jobMarker;}
		}

		/// <summary>Identifies the time in milliseconds since the BaseDetectedDevice class object properties were updated.</summary>
		[Browsable(false)]
		public Int32 TimeStamp
		{
			// Holds Environment.TickCount from the last ShallowCopy, not an elapsed time. The
			// elapsed milliseconds are TickCount minus this value.
			get {return timeStamp;}
		}

		/// <summary>
		///	Identifies the broadcast stream version sent in the xml broadcast event.
		///	If the xml data does not contain this information than the version is "StreamVersion=1".
		///	If it does contain this info than it is set to that value.  
		/// </summary>
		[Browsable(false)]
		public string StreamVersion
		{
			get {return streamVersion;}
		}

		/// <summary>
		///	Returns the first integer value of the ApplicationVersion string type using all chars up to the first '.'.
		/// Returns zero if no '.' in the ApplicationVersion string.
		/// Returns zero if it finds the '.' at position zero.
		/// Returns zero if any exception is thrown.
		/// Returns the Major firmware number.
		/// </summary>
		[Browsable(false)]
		public Int32 MajorAppVersion
		{
			get
			{
				try
				{
					// Example: "3.12.0" gives 3. An empty string returns 0 here without reaching
					// the conversion.
					if (applicationVersion == String.Empty)
						{return 0;}

					Int32 index = applicationVersion.IndexOf(".");
					// A leading '.', as in ".5", would leave nothing to convert, so it returns 0
					// directly.
					if (index == 0)
						{return 0;}

					// With no '.' at all, IndexOf returns -1 and Substring throws, so "12" returns
					// 0 through the catch, not 12. Text before the dot that is not an integer,
					// such as "v3", or that is too large for Int32, also ends in the catch.
					return Convert.ToInt32(applicationVersion.Substring(0, index));
				}
				catch
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Identifies the device is in configuration mode.
		/// A device in configuration mode can be altered using "set property changes".
		/// </summary>
		[Browsable(false)]
		public bool InConfigMode
		{
			get {return inConfigMode;}
		}

		/// <summary>
		/// Identifies if the device supports the scripting methods to create and delete
		/// script macros.
		/// </summary>
		[Browsable(false)]
		public virtual bool SupportsScripting
		{
			// The base reports no scripting support.
			get {return false;}
		}

		/// <summary>
		/// Gets the number of properties to report.
		/// </summary>
		/// <param name="ACount">Identifies the number of fields to report.</param>
		/// <returns>Returns the number of fields to report.</returns>
		public virtual int NumProperties(int ACount)
		{
			// The base adds nothing to ACount, so a plain BaseDetectedDevice reserves no
			// jump-table entries. The resulting count must match what PropertiesToBytes reports,
			// or ToBytes throws.
			return ACount;
		}

		/// <summary>
		/// Broadcast payloads go through the same FromBytes as polled property blocks, so the array
		/// must start with the object header.
		/// </summary>
		internal LECResponse ProcessBroadcastEvent(ref byte[] byteArray)
		{
			return FromBytes(ref byteArray);
		}
	
		/// <summary>
		/// Converts a byte array to the properties of this device object.
		/// </summary>
		/// <param name="byteArray">Identifies the source byte array.</param>
		///	<returns>Returns a LECresponse value describing the results.</returns>
		private LECResponse FromBytes(ref byte[] byteArray)
		{
			// Expected layout: the object header at offset 0, whose tableOffset points at
			// numProperties jump-table entries. Each entry's listOffset points at a property
			// header, whose dataOffset and size locate the value.
			try
			{
				int byteLocProperty, i;
				LECObjectHeader objHead = new LECObjectHeader(ref byteArray, 0);
			
				for (i = 0; i < objHead.numProperties; i++)
				{
					// Entry i sits at tableOffset + i * JumpTable.SizeOf(). If SizeOf() were 8,
					// entry 2 would be at tableOffset + 16.
					byteLocProperty = objHead.tableOffset + (i * JumpTable.SizeOf());
					JumpTable jptable = new JumpTable(ref byteArray, byteLocProperty);

					LECPropertyHeader propRecord = new LECPropertyHeader(ref byteArray, jptable.listOffset);
			
					// Records with size 0 are skipped, so the field keeps its previous value
					// instead of being cleared. The first property that fails ends the loop.
					// Properties read before it stay applied, and BuildUserStorageObjects is not
					// called.
					if ((propRecord.size != 0) && (PropertyFromBytes(ref byteArray, ref propRecord) != LECResponse.LEC_RS_OK))
						{return LECResponse.LEC_RS_STREAM_PROCESS_ERROR;}
				}
				// Runs only after every property was read, so an override sees the complete new
				// state.
				BuildUserStorageObjects();
				return LECResponse.LEC_RS_OK;
			}
			catch(Exception e)
			{
				// Any exception from an out-of-range offset or a failed conversion lands here. It
				// is logged, shown to the user in an error dialog, and turned into the stream
				// error instead of being rethrown.
				LECLibrary.Instance.Log(LoggingFlag.Log_Only_LECCom, "BaseDetectedDevice.FromBytes - EXCEPTION - " + ToString() + " " + e.Message);
				// When InnerException is set, its full text follows the message. When it is null,
				// the concatenation adds nothing.
				taskdialog.Show(IntPtr.Zero, "BaseDetectedDevice", LocStr.GetLocStr(4363), e.Message + "\r\n\r\n" + e.InnerException, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return LECResponse.LEC_RS_STREAM_PROCESS_ERROR;
			}
		}		
		
		/// <summary>
		/// Converts a fully specialized BaseDetectedDevice type to an array of bytes passed in having a byteArray of null.
		/// </summary>
		/// <param name="byteArray">Identifies the destination byte array.</param>
		/// <param name="bufferOffset">Identifies the destination offset in the byteArray.</param>
		///	<returns>Returns the number of bytes used.</returns>
		internal Int32 ToBytes(ref byte[] byteArray, Int32 bufferOffset)
		{
			// Layout written from bufferOffset: the object header, then one jump-table entry per
			// property, then the property data. Example with bufferOffset 0, header size h, entry
			// size j and 3 properties: the jump table starts at h and the data at h + 3j.
			Int32 orgBO = bufferOffset;

			// The header is written last, at this saved offset, because its property count and
			// table start are known only after PropertiesToBytes returns.
			Int32 objectOffset = bufferOffset; //Byte priority offset.
			bufferOffset += LECObjectHeader.SizeOf();
		
			Int32 jumpTableStart = bufferOffset;
			// This result sizes the jump table before any property is written. It must equal the
			// count PropertiesToBytes reports, or the check below throws.
			Int32 numProp = NumProperties(0);
			bufferOffset += JumpTable.SizeOf() * numProp;	//Make room for the jump table

			Int32 nCountProperties = 0;
			// PropertiesToBytes returns the next free offset, so newBO - orgBO below is the total
			// byte count. jumpTableStart is passed by ref, so the header written below records
			// whatever value PropertiesToBytes leaves in it, not necessarily the offset computed
			// above.
			Int32 newBO = PropertiesToBytes(ref byteArray, "", 0, ref jumpTableStart, ref bufferOffset, ref nCountProperties);

			//Assert
			if (numProp != nCountProperties)
			{
				// The jump table was sized from NumProperties, so a different written count would
				// not fit the reserved entries. The mismatch is logged and thrown in either pass,
				// so the sizing pass fails before any buffer is allocated.
				LECLibrary.Instance.LogAlways("BaseDetectedDevice.ToBytes - Property Count mismatch!");
				throw new Exception("Runtime error: Property Count mismatch!");
			}

			// A null array marks the sizing pass. The header is skipped but still counted, since
			// bufferOffset already moved past it.
			if (byteArray != null)
			{
				//Add the type's object byte offset here.
				LECObjectHeader propRecord = new LECObjectHeader(this.GetType().FullName, (UInt16)nCountProperties, jumpTableStart);
				// The count is cast to UInt16, so at most 65535 properties fit in the header. The
				// header carries the runtime type's full name, not that of BaseDetectedDevice.
				Buffer.BlockCopy(propRecord.ToBytes(), 0, byteArray, objectOffset, LECObjectHeader.SizeOf());
			}

			// Bytes used from the starting offset. For a plain BaseDetectedDevice with no
			// properties this is LECObjectHeader.SizeOf().
			return (newBO - orgBO);
		}
		
		/// <summary>
		/// Sets the value of the specified property from the byte array. 
		/// </summary>
		/// <param name="byteArray">Identifies the source byte array.</param>
		/// <param name="propRecord">Identifies the property LECPropertyHeader.</param>
		///	<returns>Returns a LECresponse value describing the results.</returns>
		protected virtual LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Names are matched exactly and case-sensitively. Names not matched here fall through
			// to the final else and return OK, so an unknown property in a stream never fails the
			// parse.
			if (propRecord.propertyName.Equals("DeviceID"))
			{
				// Strings are UTF-16 little-endian and size is a byte count, so a 5-character name
				// has size 10. A terminating zero counted in size stays in the string as '\0'.
				deviceID = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("DeviceModel"))
			{
				// Numeric values ignore size and are read from dataOffset in the machine's byte
				// order. The cast does not check the value, so a number not defined in
				// HardwareModel is stored as is.
				deviceModel = (HardwareModel) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("DeviceLicense"))
			{
				deviceLicense = (LECLicenseVersion) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("StateCode"))
			{
				stateCode = (ConnectionStatus) BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("FriendlyName"))
			{
				friendlyName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("ManufacturerSerialNumber"))
			{
				manufacturerSerialNumber = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("MarkHeadSerialNumber"))
			{
				markHeadSerialNumber = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("FPGAFirmwareVersion"))
			{
				fpgaFirmwareVersion = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("XPositionAck"))
			{
					// A boolean is a single byte, and any nonzero byte reads as true.
					xPositionAck = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("YPositionAck"))
			{
				yPositionAck = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("XPosition16"))
			{
				xPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("YPosition16"))
			{
				yPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("XActualPosition16"))
			{
				xActualPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("YActualPosition16"))
			{
				yActualPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("XTemperatureStatus"))
			{
				xTemperatureStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("YTemperatureStatus"))
			{
				yTemperatureStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("ControllerTemperature"))
			{
				controllerTemperature = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("XPowerStatus"))
			{
				xPowerStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("YPowerStatus"))
			{
				yPowerStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("InterlockWord"))
			{
				// The stream name is "InterlockWord", not the property name Interlock.
				interlockWord = BitConverter.ToUInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("CurrentDIO"))
			{
				currentDIO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("JobMarker"))
			{
				jobMarker = BitConverter.ToUInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("CurrentSPIDIO"))
			{
				currentSPIDIO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else if (propRecord.propertyName.Equals("LastError"))
			{
				// The raw signed code is kept. The TypeConverter on LastError handles how it is
				// shown.
				lastError = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_RS_OK;
			}
			else
				{return LECResponse.LEC_RS_OK;}
		}

		/// <summary>
		/// Put all byte arrays into a byte array.  This method is to be redefined in derived classes.
		/// </summary>
		/// <param name="byteArray">Identifies the destination byte array.</param>
		/// <param name="structName">Identifies the .cs varible name.</param>
		/// <param name="arrayRank">Identifies the rank of the '.cs' array type.</param>
		/// <param name="propertiesStart">Identifies the destination offset in the byteArray in bytes.</param>
		/// <param name="jumpTableStart">Identifies the destination offset in the byteArray in bytes.</param>
		///	<returns>Returns an Int32 value representing the next byteArray destination offset.</returns>
		public virtual int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// Returns the start offset unchanged and leaves numProperties as given, so the base
			// writes no property bytes.
			return propertiesStart;
		}

		/// <summary>This method is implemented in each derived class.</summary>
		public virtual void ManageBrowsableProps()
		{
			// The display names of XOffset and YOffset get LECLibrary.DisplayUnitsString appended
			// at call time. This has to run again after the units change for the names to follow.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("XOffset", LocStr.GetLocStr(1209) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YOffset", LocStr.GetLocStr(1210) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			// Discards the cached descriptors for this object, so property grids pick up the
			// renamed entries.
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// Provides a method to get a Localized property DisplayName values.
		/// </summary>
		/// <param name="propertyName">Identifies the name of the property.</param>
		/// <returns>The DisplayName attribute for the property identified by name, or propertyName if the
		/// property name is not found. </returns>
		public string GetPropertyDisplayName(string propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref this.instanceProperties);
		}

		/// <summary>
		/// Provides a method to get a Localized property Description values.
		/// </summary>
		/// <param name="propertyName">Identifies the name of the property.</param>
		/// <returns>The Description attribute for the property identified by name, or propertyName if the
		/// property name is not found. </returns>
		public string GetPropertyDescription(string propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref this.instanceProperties);
		}

		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
		{
			// The base answers LEC_RS_NOT_IMPLIMENTED, and so do most stubs below. Callers have to
			// treat that code as "not available for this device type".
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse ReleaseDeviceConfigMode()
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SendAPICommandString(string command, int timeout, ref string response)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class, and it MUST NOT be called without first
		/// ensuring no system critical operations/processes are active on the device, as the system immediately 
		/// reboots after the return.</remarks>
		public virtual LECResponse SoftBoot()
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceName(string name, ref bool restartRequired)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceIP(string ip)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetDeviceIP(ref string ip)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceSubnetMask(string mask)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetDeviceSubnetMask(ref string mask)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceGateway(string gateway)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetDeviceGateway(ref string gateway)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceDHCPMode(DHCPModeType mode)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetDeviceDHCPMode(ref DHCPModeType mode)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetDeviceFactoryProtocol(HostTypes factoryProtocol)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Provides a method to call a derived classes method by calling this method through the base class interface.
		/// </summary>
		/// <returns>A return status indicating success or reason for failure.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetDeviceFactoryProtocol(ref HostTypes factoryProtocol)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Gets the installed laser list.
		/// </summary>
		/// <param name="list">Identifies the installed laser list.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetInstalledLaserList(ref List<BaseConfigRecord> list)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		/// Gets the active laser.
		/// </summary>
		/// <param name="laser">Identifies the active laser.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetActiveLaser(ref LaserConfig laser)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active laser object in all classes that derive from this base class
		/// </summary>
		/// <param name="laser">Identifies the active laser.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveLaser(LaserConfig laser)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active laser object in all classes that derive from this base class
		/// </summary>
		/// <param name="laserFileOnDevice">Identifies the active laserFileOnDevice.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveLaser(string laserFileOnDevice)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Compares the active laser to the passed in laser.</summary>
		/// <param name="pcLaser">Identifies the laser to test against the active laser.</param>
		/// <param name="deviceLaserName">Identifies the display name of the active laser file on the device.</param>
		/// <param name="needsUpdate">Identifies whether or not the local laser is different from the active laser on the device.</param>
		/// <returns>Returns a LECResponse value indentifying the results of the operation.</returns>
		public virtual LECResponse LaserNeedsUpdate(LaserConfig pcLaser, out string deviceLaserName, out bool needsUpdate)
		{
			needsUpdate = false;
			deviceLaserName = String.Empty;

			// File-based device types report no update and an empty name without querying the
			// device.
			if (this is DetectedDeviceBinaryFile)
			{
				return LECResponse.LEC_RS_OK;
			}
			else if (this is DetectedDeviceTextFile)
			{
				return LECResponse.LEC_RS_OK;
			}


			// This local hides the activeLaser field, so the field is neither read nor changed
			// here.
			LaserConfig activeLaser = null;

			// In the base class GetActiveLaser returns LEC_RS_NOT_IMPLIMENTED. Unless a subclass
			// overrides it, this method returns that code with needsUpdate false.
			LECResponse response = GetActiveLaser(ref activeLaser);
			if (response != LECResponse.LEC_RS_OK)
				{return response;}

			// Only the file name without folder or extension is compared, ordinal and
			// case-sensitive. "C:\Lasers\Laser1.lsr" and "D:\Other\Laser1.bak" match, but
			// "laser1.lsr" does not.
			string pcLaserFilename = Path.GetFileNameWithoutExtension(pcLaser.CurrentFilePath);
			string activeLaserFilename = Path.GetFileNameWithoutExtension(activeLaser.CurrentFilePath);

			if (!activeLaserFilename.Equals(pcLaserFilename))
			{
				needsUpdate = true;
				// needsUpdate is already true if the display-name lookup fails, so a caller can
				// see true together with an error code. The name looked up belongs to the device's
				// file, not the local one.
				response = GetDeviceLaserDisplayName(activeLaser.CurrentFilePath, out deviceLaserName);
				if (response != LECResponse.LEC_RS_OK)
					{return response;}
			}
			
			return LECResponse.LEC_RS_OK;
		}

		/// <summary>
		/// Gets the corresponding display namee for a laser.
		/// The calling thread only.  Do not start Windows event loop first. Do not call in an event loop.
		/// </summary>
		/// <param name="laserFileName">Identifies the laser to get the display name.</param>
		/// <param name="laserDisplayName">Identifies the display name for the laser</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceLaserDisplayName(string laserFileName, out string laserDisplayName)
		{
			// The out name is always empty when the base answers.
			laserDisplayName = String.Empty;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the installed lens list.
		/// </summary>
		/// <param name="list">Identifies the installed lens list.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetInstalledLensList(ref List<LensConfigRecord> list)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		/// Gets the active lens.
		/// </summary>
		/// <param name="lens">Identifies the active lens.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetActiveLens(ref LensConfig lens)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active lens object in all classes that derive from this base class
		/// </summary>
		/// <param name="lens">Identifies the active lens.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveLens(LensConfig lens)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active lens object in all classes that derive from this base class
		/// </summary>
		/// <param name="lens">Identifies the active lens.</param>
		/// <param name="table">Identifies the correction table to send.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveLens(LensConfig lens, BaseCorrTable table)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active lens object in all classes that derive from this base class
		/// </summary>
		/// <param name="lensNameOnDevice">Identifies the active lens.</param>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveLens(string lensNameOnDevice)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Compares the active lens to the passed in lens.</summary>
		/// <param name="pcLens">Identifies the lens to test against the active lens.</param>
		/// <param name="deviceLensName">Identifies the name of the active lens.</param>
		/// <param name="needsUpdate">Identifies whether or not the local lens is different from the active lens on the device.</param>
		/// <returns>Returns a LECResponse value indentifying the results of the operation.</returns>
		public virtual LECResponse LensNeedsUpdate(LensConfig pcLens, out string deviceLensName, out bool needsUpdate)
		{
			needsUpdate = false;
			deviceLensName = String.Empty;

			if (this is DetectedDeviceBinaryFile)
			{
				return LECResponse.LEC_RS_OK;
			}
			else if (this is DetectedDeviceTextFile)
			{
				return LECResponse.LEC_RS_OK;
			}

			// This local hides the activeLens field, so the field is neither read nor changed
			// here.
			LensConfig activeLens = null;
			LECResponse response = GetActiveLens(ref activeLens);
			if (response != LECResponse.LEC_RS_OK)
				{return response;}

			string pcLensFilename = Path.GetFileNameWithoutExtension(pcLens.CorrTablePath);
				// For a contour lens, the local name comes from ContourCorrTablePath, while the
				// device side is always taken from CorrTablePath.
				if (pcLens.IsContour)
					{pcLensFilename = Path.GetFileNameWithoutExtension(pcLens.ContourCorrTablePath);}
			string activeLensFilename = Path.GetFileNameWithoutExtension(activeLens.CorrTablePath);

			// A device with no correction table always needs an update. deviceLensName stays empty
			// here because no display name is looked up.
			if (activeLensFilename.Equals(String.Empty))
			{
				needsUpdate = true;
				return LECResponse.LEC_RS_OK;
			}

			if (!activeLensFilename.Equals(pcLensFilename))
			{
				needsUpdate = true;
				// As with lasers, needsUpdate stays true when this lookup fails.
				response = GetDeviceLensDisplayName(activeLens.CorrTablePath, out deviceLensName);
				if (response != LECResponse.LEC_RS_OK)
					{return response;}
			}
			
			return LECResponse.LEC_RS_OK;
		}

		/// <summary>
		/// Gets the corresponding display name for a lens.
		/// The calling thread only.  Do not start Windows event loop first. Do not call in an event loop.
		/// </summary>
		/// <param name="lensFileName">Identifies the lens to get the display name.</param>
		/// <param name="lensDisplayName">Identifies the display name for the lens</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceLensDisplayName(string lensFileName, out string lensDisplayName)
		{
			lensDisplayName = String.Empty;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the installed motion list.
		/// </summary>
		/// <param name="list">Identifies the installed motion list.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetInstalledMotionList(ref List<BaseConfigRecord> list)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		/// Gets the active motion.
		/// </summary>
		/// <param name="motion">Identifies the active motion.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse GetActiveMotion(ref MotionConfig motion)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active motion object in all classes that derive from this base class
		/// </summary>
		/// <param name="motion">Identifies the active motion.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveMotion(MotionConfig motion)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets or sets the active motion object in all classes that derive from this base class
		/// </summary>
		/// <param name="motionFileOnDevice">Identifies the active motion.</param>
		/// <remarks>This method is implemented in each derived class.</remarks>
		public virtual LECResponse SetActiveMotion(string motionFileOnDevice)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Compares the active motion to the passed in motion.</summary>
		/// <param name="pcMotion">Identifies the motion to test against the active motion.</param>
		/// <param name="deviceMotionName">Identifies the name of the active motion file on the device.</param>
		/// <param name="needsUpdate">Identifies whether or not the local motion is different from the active motion on the device.</param>
		/// <returns>Returns a LECResponse value indentifying the results of the operation.</returns>
		public virtual LECResponse MotionNeedsUpdate(MotionConfig pcMotion, out string deviceMotionName, out bool needsUpdate)
		{
			needsUpdate = false;
			deviceMotionName = String.Empty;

			if (this is DetectedDeviceBinaryFile)
			{
				return LECResponse.LEC_RS_OK;
			}
			else if (this is DetectedDeviceTextFile)
			{
				return LECResponse.LEC_RS_OK;
			}

			MotionConfig activeMotion = null;
			// In the base class GetActiveMotion returns LEC_RS_NOT_IMPLIMENTED, and that code is
			// passed straight back.
			LECResponse response = GetActiveMotion(ref activeMotion);
			if (response != LECResponse.LEC_RS_OK)
				{return response;}

			// Compared by file name only, ordinal and case-sensitive, as for lasers.
			string pcMotionFilename = Path.GetFileNameWithoutExtension(pcMotion.CurrentFilePath);
			string activeMotionFilename = Path.GetFileNameWithoutExtension(activeMotion.CurrentFilePath);

			if (!activeMotionFilename.Equals(pcMotionFilename))
			{
				needsUpdate = true;
				response = GetDeviceMotionDisplayName(activeMotion.CurrentFilePath, out deviceMotionName);
				if (response != LECResponse.LEC_RS_OK)
					{return response;}
			}
			
			return LECResponse.LEC_RS_OK;
		}

		/// <summary>
		/// Gets the corresponding display name for a Motion.
		/// The calling thread only.  Do not start Windows event loop first. Do not call in an event loop.
		/// </summary>
		/// <param name="motionFileName">Identifies the Motion to get the display name.</param>
		/// <param name="motionDisplayName">Identifies the display name for the Motion</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceMotionDisplayName(string motionFileName, out string motionDisplayName)
		{
			motionDisplayName = String.Empty;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the properties of a network share on the device.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceNetworkShareProperties(string shareName, out string remoteName, out bool connected, out bool autoConnect)
		{
			remoteName = String.Empty;
			autoConnect = false;
			connected = false;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Gets the list of network shares on the device.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceNetworkShares(ref NetworkShareCollection shareList)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Sets the list of network shares on the device.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceNetworkShares(NetworkShareCollection shareList)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Sets the device automation settings.
		/// </summary>
		/// <param name="startupClient">Identifies the startup client.</param>
		/// <param name="ioJobSelectArray">Identifies the IOJob select array.</param>
		/// <param name="scriptFileArray">Identifies the script file array.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceAutomationSettings(HostTypes startupClient, string[] ioJobSelectArray, string[] scriptFileArray)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the device automation settings.
		/// </summary>
		/// <param name="startupClient">Identifies the startup client.</param>
		/// <param name="ioJobSelectArray">Identifies the IOJob select array.</param>
		/// <param name="scriptFileArray">Identifies the script file array.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceAutomationSettings(out HostTypes startupClient, ref string[] ioJobSelectArray, ref string[] scriptFileArray)
		{
			startupClient = HostTypes.My_PC;
			// Out values are set even though nothing is implemented, so a caller that ignores the
			// response gets HostTypes.My_PC.
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Sets the device output settings.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceOutputSettings(ref ControllerConfig configObject)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the device output settings.
		/// </summary>
		/// <param name="configObject">Identifies the controller config.</param>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceOutputSettings(ref ControllerConfig configObject)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Sets the device interlock settings.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceInterlockSettings(int interlockWord)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Gets the device interlock settings.
		/// </summary>
		/// <returns>A LECResponse value indentifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceInterlockSettings(out int interlockWord)
		{
			interlockWord = 0;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Sets the com ports settings.
		/// </summary>
		/// <param name="com1Baud">CommPort1BaudRate</param>
		/// <param name="com2Baud">CommPort2BaudRate</param>
		/// <param name="com3Baud">CommPort3BaudRate</param>
		/// <returns>LECResponse Value</returns>
		internal virtual LECResponse SetDeviceCOMPortSettings(LECCOMPortMode com1Mode, COMPortRecord.BaudRate com1Baud, 
																								LECCOMPortMode com2Mode,  COMPortRecord.BaudRate com2Baud,  
																								LECCOMPortMode com3Mode,  COMPortRecord.BaudRate com3Baud)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the com ports settings.
		/// </summary>
		/// <param name="com1Mode">Identifies the COM port mode.</param>
		/// <param name="com1Baud">Identifies the baud rate.</param>
		/// <param name="com2Mode">Identifies the COM port mode.</param>
		/// <param name="com2Baud">Identifies the baud rate.</param>
		/// <param name="com3Mode">Identifies the COM port mode.</param>
		/// <param name="com3Baud">Identifies the baud rate.</param>
		///	<returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetDeviceCOMPortSettings(out LECCOMPortMode com1Mode, out COMPortRecord.BaudRate com1Baud, 
																									out LECCOMPortMode com2Mode, out COMPortRecord.BaudRate com2Baud, 
																									out LECCOMPortMode com3Mode, out COMPortRecord.BaudRate com3Baud)
		{
			// A caller that ignores the response sees every port with mode None at 9600 baud.
			com1Mode = LECCOMPortMode.None;
			com1Baud = COMPortRecord.BaudRate.Baud9600;
			com2Mode = LECCOMPortMode.None;
			com2Baud = COMPortRecord.BaudRate.Baud9600;
			com3Mode = LECCOMPortMode.None;
			com3Baud = COMPortRecord.BaudRate.Baud9600;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Sets the device logging settings.
		/// </summary>
		/// <param name="logDestinationFlags">Identifies the destinations to which messages will be logged.</param>
		/// <param name="newLogAtBoot">Identifies if the logs will be saved over between boots, or whether the
		/// existing log will be archived and a new log started at boot time.</param>
		/// <param name="maxLogSize">Identifies the maximum allowed size in KBytes for the log before it is archived.</param>
		/// <param name="logFlags">Identifies the logging flag mask.</param>
		/// <returns>A LECResponse value identifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse SetDeviceLogSettings(int logDestinationFlags, bool newLogAtBoot, int maxLogSize, int logFlags)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the logging settings for the device.
		/// </summary>
		/// <param name="logDestinationFlags">Identifies the destinations to which messages will be logged.</param>
		/// <param name="newLogAtBoot">Identifies if the logs will be saved over between boots, or whether the
		/// existing log will be archived and a new log started at boot time.</param>
		/// <param name="maxLogSize">Identifies the maximum allowed size in KBytes for the log before it is archived.</param>
		/// <param name="logFlags">Identifies the logging flag mask.</param>
		/// <returns>A LECResponse value identifying the results of the operation.</returns>
		/// <remarks>This method is implemented in each derived class.</remarks>
		internal virtual LECResponse GetDeviceLogSettings(out int logDestinationFlags, out bool newLogAtBoot, out int maxLogSize, out int logFlags)
		{
			// All log settings read as zero or false when the base answers.
			logDestinationFlags = 0;
			newLogAtBoot = false;
			maxLogSize = 0;
			logFlags = 0;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Sets the device global settings.
		/// </summary>
		/// <param name="laserPowerPercent">Identifies the Laser Power Percent.</param>
		/// <param name="laserPeriodPercent">Identifies the Laser Period Percent.</param>
		/// <param name="laserPulseWidthPercent">Identifies the Laser Pulse Width Percent.</param>
		/// <param name="markSpeedPercent">Identifies the Mark Speed Percent.</param>
		/// <param name="xOffset">X Offset.</param>
		/// <param name="yOffset">Y Offset.</param>
		/// <param name="zOffset">Z Offset.</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse SetDeviceGlobalSettings(Double laserPowerPercent, Double laserPeriodPercent, Double laserPulseWidthPercent,  
																								Double markSpeedPercent, Double xOffset, Double yOffset, Double zOffset)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		///	Gets the device Global settings.
		/// </summary>
		/// <param name="laserPowerPercent">Identifies the Laser Power Percent.</param>
		/// <param name="laserPeriodPercent">Identifies the Laser Period Percent.</param>
		/// <param name="laserPulseWidthPercent">Identifies the Laser Pulse Width Percent.</param>
		/// <param name="markSpeedPercent">Identifies the Mark Speed Percent.</param>
		/// <param name="xOffset">X Offset.</param>
		/// <param name="yOffset">Y Offset.</param>
		/// <param name="zOffset">Z Offset.</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetDeviceGlobalSettings(out Double laserPowerPercent, out Double laserPeriodPercent, out Double laserPulseWidthPercent,  
																								out Double markSpeedPercent, out Double xOffset, out Double yOffset, out Double zOffset)
		{
			// A caller that reads the outs regardless of the response gets 1.0 for every
			// percentage and 0.0 for every offset.
			laserPowerPercent = 1.0;
			laserPeriodPercent = 1.0;
			laserPulseWidthPercent = 1.0;
			markSpeedPercent = 1.0;
			xOffset = 0.0;
			yOffset = 0.0;
			zOffset = 0.0;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Sets the device Date Time settings.
		/// </summary>
		/// <param name="currentTimeZoneIndex">Identifies the Current Time Zone index.</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse SetDeviceDateTimeSettings(Int32 currentTimeZoneIndex)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
		
		/// <summary>
		///	Gets the device Date Time settings.
		/// </summary>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetDeviceDateTimeSettings(out Int32 currentTimeZoneIndex, ref String[] availableTimeZones)
		{
			// The zone index reads 0, and the zone array is left as passed in.
			currentTimeZoneIndex = 0;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		///	Sets the device MOTF settings.
		/// </summary>
		/// <param name="motfMode">Identifies the MOTF Mode.</param>
		/// <param name="dualEncoders">Identifies the dual encoders.</param>
		/// <param name="encoder1Cal">Identifies the encoder 1Cal.</param>
		/// <param name="encoder2Cal">Identifies the encoder 2Cal.</param>
		/// <param name="motfDirection">Identifies the MOTF Direction.</param>
		/// <param name="xCircleCenter">Identifies the x circle center, relative to encoder zero.</param>
		/// <param name="yCircleCenter">Identifies the y circle center, relative to encoder zero.</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse SetDeviceMOTFSettings(LECCommonLib.MOTFMode motfMode, Boolean dualEncoders, Double encoder1Cal, Double encoder2Cal, Int32 motfDirection, 
										Double xCircleCenter, Double yCircleCenter)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		///	Gets the device MOTF settings.
		/// </summary>
		/// <param name="motfMode">Identifies the MOTF Mode.</param>
		/// <param name="dualEncoders">Identifies the dual encoders.</param>
		/// <param name="encoder1Cal">Identifies the encoder 1Cal.</param>
		/// <param name="encoder2Cal">Identifies the encoder 2Cal.</param>
		/// <param name="motfDirection">Identifies the MOTF Direction.</param>
		/// <param name="xCircleCenter">Identifies the x circle center, relative to encoder zero.</param>
		/// <param name="yCircleCenter">Identifies the y circle center, relative to encoder zero.</param>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetDeviceMOTFSettings(out LECCommonLib.MOTFMode motfMode, out Boolean dualEncoders, out Double encoder1Cal, out Double encoder2Cal, out Int32 motfDirection, 
										out Double xCircleCenter, out Double yCircleCenter)
		{
			// Default outs: Mode1, a single encoder, both calibrations 1, direction 0 and a centre
			// at 0,0.
			motfMode = MOTFMode.Mode1;
			dualEncoders = false;
			encoder1Cal = 1;
			encoder2Cal = 1;
			motfDirection = 0;
			xCircleCenter = 0.0;
			yCircleCenter = 0.0;
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Sets the device Calibration settings for the BasicEVRARIAController.
		/// </summary>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse SetEVRARIACalibrationSettings() 
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the device Calibration settings for the BasicEVRARIAController.
		/// </summary>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetEVRARIACalibrationSettings()
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	
		/// <summary>
		/// Sets the device Motion settings for the BasicEVRARIAController.
		/// </summary>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse SetEVRARIAMotionSettings() 
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Gets the device Motion settings for the BasicEVRARIAController.
		/// </summary>
		/// <returns>Returns a LECResponse value identifying the results of the operation.</returns>
		internal virtual LECResponse GetEVRARIAMotionSettings()
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>
		/// Creates a A group of items designed to contain standard device storage.
		///		0 user storage object for temporary storage.
		///		1 user storage object for perminant storage.
		/// </summary>
		internal virtual void BuildUserStorageObjects()
		{
		}
		
		/// <summary>
		/// Sets the device properties from the derived BaseDetectedDevice class object.
		/// </summary>
		///	<returns>Returns a LECResponse value identifying the results of the operation.</returns>
		protected LECResponse SetPropertyBytes()
		{
			byte[] props = null;
			Int32 nBufferSize = 0;
		
			// The first pass runs with a null array, so ToBytes writes nothing and only measures.
			// The second pass fills a buffer of exactly that size. Both passes must lay out the
			// same bytes, or the second pass runs out of room.
			nBufferSize = this.ToBytes(ref props, 0);
			props = new byte[nBufferSize]; //Take 2
			nBufferSize = this.ToBytes(ref props, 0);
			
			// DeviceID goes through the virtual GetDeviceID, so a subclass's override decides
			// which device receives the bytes.
			return MarkerLibPInvoke.SetDeviceProps(this.DeviceID, props);
		}

		/// <summary>
		/// Gets the device properties and sets all the friendly name, serial number and status
		/// object properties from the byte array.
		/// </summary>
		///	<returns>Returns a LECResponse value identifying the results of the operation.</returns>
		/// <remarks>
		/// NOTE: must return LEC_RS_COMM_EXCEPTION and check for valid devices so that the
		/// FindDevices loop doesn't attempt to GetProps on a freed device handle or NULL
		/// address and cause a crash.
		/// </remarks>
		protected LECResponse GetPropertyBytes()
		{
			byte[] props  = null;
			LECResponse	rs;
			
			rs = MarkerLibPInvoke.GetDeviceProps(this.DeviceID, ref props);
			// On failure the response is returned before FromBytes, so no parse runs on an array
			// that was not filled.
			if (rs != LECResponse.LEC_RS_OK)
				{return rs;}

			// This is the same parse as ProcessBroadcastEvent, so polled and broadcast properties
			// share one byte format.
			return FromBytes(ref props);
		}

		/// <summary>
		/// Gets a short string that describes the object.
		/// </summary>
		/// <returns>A string value.</returns>
		public virtual string GetToolTipText()
		{
			return this.ToString();
		}

		/// <summary>
		///	Sets values of the new subclass type. Recursion method used in UpdateProperty which updates one and only one device.
		///
		/// ShallowCopy as called by the "enumerator" or "FindDevices" from the dll. State changes only mean these devices of the base class is equal.
		/// For each one of the baseclass level all elements must be compared. A device moves from not connected to connected a the base class level, it is tagged with
		///		a change that indicates this. It is identified in the leaf item by this change. It is always a the base for each base class type.
		/// </summary>
		/// <param name="src">Identifies the BaseDetectedDevice src to shallow copy.</param>
		/// <returns>Returns true if any compared property changed and false if none did.</returns>
		public bool ShallowCopy(BaseDetectedDevice src)
		{
			// A type-specific Copy may already set result to true. The comparisons below only ever
			// raise it, never clear it.
			bool result = false;
			// An is-test also matches subclasses, so the first branch that fits wins. A src of
			// none of these types skips the type-specific copy, and only the fields below are
			// copied. Copy is virtual and overloaded, so the override that runs is chosen by this
			// object's type and the overload by src's type.
			if (src is DetectedDeviceEthernet)
			{
				result = this.Copy(src as DetectedDeviceEthernet);
			}
			else if (src is DetectedDeviceUSB)
			{
				result = this.Copy(src as DetectedDeviceUSB);
			}
			else if (src is DetectedDeviceEVRARIA_SC1)
			{
				result = this.Copy(src as DetectedDeviceEVRARIA_SC1);
			}
			else if (src is DetectedDevicePCIe)
			{
				result = this.Copy(src as DetectedDevicePCIe);
			}
			else if (src is DetectedDeviceBinaryFile)
			{
				result = this.Copy(src as DetectedDeviceBinaryFile);
			}
			else if (src is DetectedDeviceTextFile)
			{
				result = this.Copy(src as DetectedDeviceTextFile);
			}
			else if (src is DetectedDeviceObreRen)
			{
				result = this.Copy(src as DetectedDeviceObreRen);
			}
			
			//Device ID should never change.
			deviceID = String.Copy(src.deviceID);
			// The fields copied from here to jobMarker never affect result. A change in model,
			// serial numbers, platform or driver version, location, storage path, interlock word
			// or job marker alone returns false.
			deviceModel = src.deviceModel;
			manufacturerSerialNumber = String.Copy(src.manufacturerSerialNumber);
			platformVersion = String.Copy(src.platformVersion);
			driverVersion = String.Copy(src.driverVersion);
			deviceLocation = String.Copy(src.deviceLocation); 
			permStoragePath = String.Copy(src.permStoragePath);
			markHeadSerialNumber = String.Copy(src.markHeadSerialNumber);
			interlockWord = src.interlockWord;
			jobMarker = src.jobMarker;

			// From here on, each field is compared before it is overwritten, and any difference
			// sets result. The string comparisons are ordinal and case-sensitive.
			if (!this.friendlyName.Equals(src.friendlyName))
				{result = true;}
			this.friendlyName = String.Copy(src.friendlyName);

			if (!this.applicationVersion.Equals(src.applicationVersion))
				{result = true;}
			this.applicationVersion = String.Copy(src.applicationVersion);

			if (!this.broadcastedCurrentLaser.Equals(src.broadcastedCurrentLaser))
				{result = true;}
			this.broadcastedCurrentLaser = String.Copy(src.broadcastedCurrentLaser);

			if (!this.broadcastedCurrentLens.Equals(src.broadcastedCurrentLens))
				{result = true;}
			this.broadcastedCurrentLens = String.Copy(src.broadcastedCurrentLens);

			if (!this.broadcastedCurrentMotion.Equals(src.broadcastedCurrentMotion))
				{result = true;}
			this.broadcastedCurrentMotion = String.Copy(src.broadcastedCurrentMotion);

			if (!this.deviceLicense.Equals(src.deviceLicense))
				{result = true;}
			this.deviceLicense = src.deviceLicense;

			if (!this.fpgaFirmwareVersion.Equals(src.fpgaFirmwareVersion))
				{result = true;}
			this.fpgaFirmwareVersion = String.Copy(src.fpgaFirmwareVersion);

			if (this.stateCode != src.stateCode)
				{result = true;}
			this.stateCode = src.stateCode;

			if (this.lastError != src.lastError)
				{result = true;}
			this.lastError = src.lastError;

			if (this.freeTempStorage != src.freeTempStorage)
				{result = true;}
			this.freeTempStorage = src.freeTempStorage;

			if (this.freePermStorage != src.freePermStorage)
				{result = true;}
			this.freePermStorage = src.freePermStorage;

			if (this.freeUSBStorage != src.freeUSBStorage)
				{result = true;}
			this.freeUSBStorage = src.freeUSBStorage;

			if (this.controllerTemperature != src.controllerTemperature)
				{result = true;}
			this.controllerTemperature = src.controllerTemperature;

			if (this.xPositionAck != src.xPositionAck)
				{result = true;}
			this.xPositionAck = src.xPositionAck;

			if (this.yPositionAck != src.yPositionAck)
				{result = true;}
			this.yPositionAck = src.yPositionAck;

			if (this.xPosition16 != src.xPosition16)
				{result = true;}
			this.xPosition16 = src.xPosition16;

			if (this.yPosition16 != src.yPosition16)
				{result = true;}
			this.yPosition16 = src.yPosition16;

			if (this.xActualPosition16 != src.xActualPosition16)
				{result = true;}
			this.xActualPosition16 = src.xActualPosition16;

			if (this.yActualPosition16 != src.yActualPosition16)
				{result = true;}
			this.yActualPosition16 = src.yActualPosition16;

			if (this.xTemperatureStatus != src.xTemperatureStatus)
				{result = true;}
			this.xTemperatureStatus = src.xTemperatureStatus;

			if (this.yTemperatureStatus != src.yTemperatureStatus)
				{result = true;}
			this.yTemperatureStatus = src.yTemperatureStatus;

			if (this.xPowerStatus != src.xPowerStatus)
				{result = true;}
			this.xPowerStatus = src.xPowerStatus;

			if (this.yPowerStatus != src.yPowerStatus)
				{result = true;}
			this.yPowerStatus = src.yPowerStatus;

			if (this.currentDIO != src.currentDIO)
				{result = true;}
			this.currentDIO = src.currentDIO;

			if (this.currentSPIDIO != src.currentSPIDIO)
				{result = true;}
			this.currentSPIDIO = src.currentSPIDIO;

			// The storage list is replaced, not merged, and it is not compared, so a storage
			// change alone does not set result. The elements are added as they are.
			this.userStorageList.Clear();
			this.userStorageList.AddRange(src.userStorageList);

			// TickCount wraps to a negative value after about 24.9 days of system uptime, so
			// compare stamps by subtracting them, not by ordering.
			this.timeStamp = Environment.TickCount; //Update timestamp every time the properties have been sent. Set even when nothing changed.
			// Offsets, gains, rotation, canvas limits, rotary settings, stream version and config
			// mode are not copied here.
			return result;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceEthernet src)
		{
			// The base contributes no change. Only an override returning true can make ShallowCopy
			// report a change from type-specific data.
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceUSB src)
		{
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceEVRARIA_SC1 src)
		{
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDevicePCIe src)
		{
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceBinaryFile src)
		{
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceObreRen src)
		{
			return false;
		}

		/// <summary>Copies the data for the type to the equivalent type of this class.</summary>
		/// <param name="src">Identifies the object to copy.</param>
		/// <returns>Returns true if only object properties were altered or false if a more extensive copy was made.</param>.
		protected virtual bool Copy(DetectedDeviceTextFile src)
		{
			return false;
		}

		/// <summary>
		///	Gets the device ID of all types of devices. For base class use only.
		/// This method must be overrided in this base class since it is how a class gets to all inherited types to decide which implementation to use.
		/// </summary>
		///	<returns>Returns the device ID</returns>
		protected virtual string GetDeviceID()
		{
			return deviceID;
		}

		/// <summary>
		/// The base leaves availableMemory unchanged and reports LEC_RS_NOT_IMPLIMENTED.
		/// </summary>
		public virtual LECResponse GetAvailableStorageSpace(LECFileLocation location, ref long availableMemory)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Gets a list of file items on a device at a specified location and file path. Note: 
		/// this method fills an array of CalriNo.LECCommonLib.FileItem.</summary>
		/// <param name="targetLocation">Identifies the target location.</param>
		/// <param name="subPath">Identifies the sub path to the file.</param>
		/// <param name="fileItemArray">Identifies the destination [i.e. FileItem] array.</param>
		/// <returns>Returns an ErrorCode value describing the results.</returns>
		public virtual LECResponse GetDeviceFileList(LECFolderLocation targetLocation, string subPath, ref List<FileItem> fileItemArray)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Copies a file from a device to the user side.</summary>
		/// <param name="fileToCopy">Identifies the part of the path that is not included in the value of the source location. If no change to the file system is desired, fileToCopy and newFileName should be the same string.</param>
		/// <param name="newFileName">Identifies the name of the file once it is copied.</param>
		/// <param name="sourceLocation">Identifies the source location (i.e. The system doing the listing.).</param>
		/// <param name="sharePath">Identifies the absolute path/share name to the devcie's file. Path name must not exceed MAX_SHARE_NAME_LEN (63 length string).</param>
		/// <param name="destinationFolder">Identifies the absolute path to the file.</param>
		/// <param name="overwriteExisting">Identifies the overwrite mode? true=overwrite : false=error on existing file.</param>
		/// <returns>Returns an ErrorCode value describing the results.</returns>
		public virtual LECResponse CopyFileFromDevice(string fileToCopy, string newFileName, LECFolderLocation sourceLocation,
									string sharePath, string destinationFolder, bool overwriteExisting)
		{
			// Unlike most stubs, this returns LEC_RS_OK without copying anything. A success from a
			// device type that does not override it means no file was transferred.
			return LECResponse.LEC_RS_OK;
		}

		/// <summary>Copies a file from the user side to a device.</summary>
		/// <param name="fileToCopy">Identifies the destination path of the file copied. This value must be the absolute path from the users perspective. Example: Device: D:\CalriNo\MarkControllerNext\Lasers\Sharpie.lsr Host: C:\CalriNo\Lasers\Sharpie.lsr</param>
		/// <param name="targetLocation">identifies the target device ID.</param>
		/// <param name="overwriteExisting">Identifies the overwrite mode? true=overwrite : false=error on existing file.</param>
		/// <returns>Returns an ErrorCode value describing the results.</returns>
		public virtual LECResponse CopyFileToDevice(string fileToCopy, LECFolderLocation targetLocation, bool overwriteExisting)
		{
			// Returns LEC_RS_OK without copying anything, as CopyFileFromDevice does.
			return LECResponse.LEC_RS_OK;
		}

		/// <summary>Deletes a file on a device.</summary>
		/// <param name="fileToDelete">Identifies the file to delete. This is a file name without a path.</param>
		/// <returns>Returns an ErrorCode value describing the results.</returns>
		public virtual LECResponse DeleteFileOnDevice(string fileToDelete, LECFolderLocation targetLocation)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}

		/// <summary>Renames a file on a device.</summary>
		/// <param name="fileToRename">Identifies the file to rename. This is a file name without a path.</param>
		/// <param name="targetLocation">Identifies the target folder location on the device.</param>
		/// <returns>Returns an ErrorCode value describing the results.</returns>
		public virtual LECResponse RenameFileOnDevice(string fileToRename, string newFileName, LECFolderLocation targetLocation)
		{
			return LECResponse.LEC_RS_NOT_IMPLIMENTED;
		}
	}
}
