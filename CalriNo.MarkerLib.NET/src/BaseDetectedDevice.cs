/*
 * Holds a snapshot of one detected marking device and keeps it up to date. It decodes binary
 * property blocks into the fields. Each block holds an object header, a jump table of offsets and
 * one property header per entry. The same path serves an explicit read (GetPropertyBytes) and a
 * broadcast (ProcessBroadcastEvent). The values are shown read-only in a property grid through the
 * globalized descriptors cached in instanceProperties. ShallowCopy merges a newer snapshot into
 * this one and reports whether anything the grid shows has changed. Encoding goes through ToBytes,
 * where NumProperties and PropertiesToBytes must agree on the property count; SetPropertyBytes
 * calls it once with a null buffer to measure and again to write. Most device operations here are
 * virtual and return LECNotSupported until a device-specific subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using System.Xml.Serialization;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// All non-abstract devices should derive from this binary Read/Write parent
	/// </summary>
	[DefaultProperty("FriendlyName")]
	public class BaseDetectedDevice : GlobalizedObject
	{
		/// <summary>
		/// Filled once in the constructor. ManageBrowsableProps, GetPropertyDisplayName and
		/// GetPropertyDescription pass it by ref to the globalized descriptor helpers, so a
		/// display-name change made there shows up in later lookups on this instance.
		/// </summary>
		protected PropertyDescriptorCollection instanceProperties = null;
		#region Properties

		#region Device Properties
		protected BaseConfiguration activeLaser = new LaserConfig();
		protected BaseConfiguration activeLens = new LensConfig();
		protected String friendlyName = "";
		protected String deviceID = "";
		protected HardwareModel deviceModel = HardwareModel.Unknown;
		protected String broadcastedCurrentLaser = "";
		protected String broadcastedCurrentLens = "";
		protected String broadcastedCurrentMotion = "";
		protected LECLicenseVersion deviceLicense = LECLicenseVersion.Hatch1_00EB;
		protected String manufacturerSerialNumber = "0000000000000000";
		protected String markHeadSerialNumber = "0000000000000000";
		protected String deviceLocation = "";
		/// <summary>
		/// ShallowCopy clears this list and refills it from the source. UserStorageArray returns a
		/// new array built from it on each call, so callers cannot add to or remove from the list
		/// through that property.
		/// </summary>
		protected List<LECDeviceStorage> userStorageList = new List<LECDeviceStorage>();
		protected uint freeTempStorage;
		protected uint freePermStorage;
		protected uint freeUSBStorage;
		protected string driverVersion = "";
		protected string platformVersion = "";
		protected string applicationVersion = "";
		protected string fpgaFirmwareVersion = "";
		protected ConnectionStatus stateCode = ConnectionStatus.Idle;
		protected uint currentDIO;
		protected uint currentSPIDIO;
		protected int lastError;
		protected String permStoragePath = "";
		#endregion

		#region Rotary
		protected double rotaryRadius = 10000;
		protected double rotaryWidth = 10000;
		protected double rotaryHeight = 100000;
		#endregion

		#region Head Properties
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
		protected Double xGain;
		protected Double yGain;
		protected Double rotation;
		protected double xMinCanvas;
		protected double xMaxCanvas;
		protected double yMinCanvas;
		protected double yMaxCanvas;
		#endregion



		#region Automation
		protected Boolean rotaryAxisFlag;
		protected UInt16 jobMarker;
		#endregion

		#region Timestamp and Version
		/// <summary>
		/// Assigned only in ShallowCopy, from Environment.TickCount. It records, in milliseconds
		/// since system start, when this snapshot was last merged; that counter is an int and wraps
		/// around.
		/// </summary>
		protected int timeStamp;
		protected String streamVersion = "StreamVersion=2";
		#endregion

		#region Config Mode
		protected bool inConfigMode;
		#endregion

		#region Properties
		/// <summary>
		/// The Friendly name for the device
		/// </summary>
		[Description("219")]
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[DisplayName("219")]
		public virtual String FriendlyName { get { return friendlyName; } }

		/// <summary>
		/// The hardware model of the device
		/// </summary>
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[ReadOnly(true)]
		[DisplayName("2720")]
		[Description("2720")]
		[Browsable(true)]
		public HardwareModel DeviceModel { get { return deviceModel; } }

		/// <summary>
		/// The Device ID, which varies between the different types of Client connections
		/// </summary>
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[DisplayName("3244")]
		[Description("3244")]
		public String DeviceID { get { return GetDeviceID(); } }

		[Browsable(false)]
		public String BroadcastCurrentLaser { get { return broadcastedCurrentLaser; } }

		[Browsable(false)]
		public String BroadcastCurrentLens { get { return broadcastedCurrentLens; } }

		[Browsable(false)]
		public String BroadcastCurrentMotion { get { return broadcastedCurrentMotion; } }

		/// <summary>
		/// The license level of the device
		/// </summary>
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[DisplayName("3227")]
		[ReadOnly(true)]
		[TypeConverter(typeof(LECLicenseConverter))]
		[Description("3227")]
		public virtual LECLicenseVersion DeviceLicense { get { return deviceLicense; } }

		/// <summary>
		/// The issued serial number of the device
		/// </summary>
		[Browsable(true)]
		[ReadOnly(true)]
		[Description("1024")]
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[DisplayName("1024")]
		public String ManufacturerSerialNumber { get { return manufacturerSerialNumber; } }

		[Browsable(false)]
		public String MarkHeadSerialNumber { get { return markHeadSerialNumber; } }

		[Browsable(true)]
		[Description("491")]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT1,1055")]
		[DisplayName("491")]
		public virtual String DeviceLocation { get { return deviceLocation; } }

		[Browsable(false)]
		public virtual ClientType Stream { get { return ClientType.None; } }

		[Browsable(false)]
		public virtual String StreamID { get { return deviceID; } }

		[Browsable(false)]
		public virtual String StreamPipe { get { return String.Empty; } }

		[Browsable(false)]
		public virtual int FirstPort { get { return 0; } }

		[Browsable(false)]
		public virtual int ClientPort { get { return 0; } }

		/// <summary>
		/// ToArray copies the entries into a new array each time, so repeated reads allocate.
		/// </summary>
		[Browsable(false)]
		public LECDeviceStorage[] UserStorageArray { get { return userStorageList.ToArray(); } }


		/// <summary>
		/// Driver version
		/// </summary>
		[GlobalizedCategoryAttribute("CAT2,1725")]
		[DisplayName("3614")]
		[Description("3614")]
		[Browsable(true)]
		[ReadOnly(true)]
		public virtual String DriverVersion { get { return driverVersion; } }

		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT2,1725")]
		[DisplayName("2951")]
		[Description("2951")]
		[Browsable(true)]
		public virtual String PlatformVersion { get { return platformVersion; } }

		[Description("1891")]
		[DisplayName("1891")]
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT2,1725")]
		public virtual String ApplicationVersion { get { return applicationVersion; } }

		[ReadOnly(true)]
		[Description("2950")]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT2,1725")]
		[DisplayName("2950")]
		public virtual String FPGAFirmwareVersion { get { return fpgaFirmwareVersion; } }

		/// <summary>
		/// Free Temp Storage
		/// </summary>
		[Browsable(true)]
		[DisplayName("3241")]
		[Description("3241")]
		[GlobalizedCategoryAttribute("CAT3,3240")]
		[ReadOnly(true)]
		public virtual uint FreeTempStorage { get { return freeTempStorage; } }

		/// <summary>
		/// Free Perm Storage
		/// </summary>
		[GlobalizedCategoryAttribute("CAT3,3240")]
		[DisplayName("3242")]
		[Description("3242")]
		[Browsable(true)]
		[ReadOnly(true)]
		public virtual uint FreePermStorage { get { return freePermStorage; } }

		/// <summary>
		/// Free USB Storage
		/// </summary>
		[Description("3239")]
		[GlobalizedCategoryAttribute("CAT3,3240")]
		[ReadOnly(true)]
		[DisplayName("3239")]
		[Browsable(true)]
		public virtual uint FreeUSBStorage { get { return freeUSBStorage; } }

		[Browsable(false)]
		public String PermStoragePath { get { return permStoragePath; } }

		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("3243")]
		[Description("3243")]
		public ConnectionStatus StateCode {
			// StateCode is the only grid-visible property with a public setter. Every other
			// visible value changes only through decoding or ShallowCopy.
			get { return stateCode; }
			set { stateCode = value; }
		}

		[DisplayName("3613")]
		[ReadOnly(true)]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[Description("3613")]
		public virtual uint CurrentDIO { get { return currentDIO; } }

		[DisplayName("3615")]
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[Description("3615")]
		public virtual uint CurrentSPIDIO { get { return currentSPIDIO; } }

		[TypeConverter(typeof(LECErrorCodeConverter))]
		[DisplayName("2159")]
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[Description("2159")]
		public int LastError { get { return lastError; } }

		[ReadOnly(true)]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("1028")]
		[Description("1028")]
		public virtual bool XPositionAck { get { return xPositionAck; } }

		[DisplayName("1029")]
		[ReadOnly(true)]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[Description("1029")]
		public virtual bool YPositionAck { get { return yPositionAck; } }

		[DisplayName("1030")]
		[Description("1030")]
		[Browsable(true)]
		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		public virtual Int16 XPosition16 { get { return xPosition16; } }

		[Browsable(true)]
		[DisplayName("1031")]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[Description("1031")]
		[ReadOnly(true)]
		public virtual Int16 YPosition16 { get { return yPosition16; } }

		[GlobalizedCategoryAttribute("CAT4,408")]
		[ReadOnly(true)]
		[DisplayName("3388")]
		[Description("3388")]
		[Browsable(true)]
		public virtual Int16 XActualPosition16 { get { return xActualPosition16; } }

		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("3389")]
		[Description("3389")]
		[Browsable(true)]
		public virtual Int16 YActualPosition16 { get { return yActualPosition16; } }

		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("3390")]
		[Description("3390")]
		[Browsable(true)]
		public virtual bool XTemperatureStatus { get { return xTemperatureStatus; } }

		[ReadOnly(true)]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("3391")]
		[Description("3391")]
		[Browsable(true)]
		public virtual bool YTemperatureStatus { get { return yTemperatureStatus; } }

		[DisplayName("542")]
		[GlobalizedCategoryAttribute("CAT4,408")]
		[ReadOnly(true)]
		[Description("542")]
		[Browsable(true)]
		public virtual Int16 ControllerTemperature { get { return controllerTemperature; } }

		[GlobalizedCategoryAttribute("CAT4,408")]
		[ReadOnly(true)]
		[DisplayName("3392")]
		[Description("3392")]
		[Browsable(true)]
		public virtual bool XPowerStatus { get { return xPowerStatus; } }

		[GlobalizedCategoryAttribute("CAT4,408")]
		[DisplayName("3393")]
		[Browsable(true)]
		[Description("3393")]
		[ReadOnly(true)]
		public virtual bool YPowerStatus { get { return yPowerStatus; } }

		/// <summary>
		/// Backed by interlockWord, which the decoder fills from the property named "InterlockWord"
		/// and ShallowCopy copies without marking a refresh.
		/// </summary>
		[Browsable(false)]
		public UInt16 Interlock { get { return interlockWord; } }

		/// <summary>
		/// Offsets, gains and rotation are plain settable fields in the base and are never decoded
		/// here. ManageBrowsableProps renames the XOffset and YOffset descriptors so their labels
		/// carry the current display units.
		/// </summary>
		[Browsable(false)]
		public virtual double XOffset
		{
			get { return xOffset; }
			set { xOffset = value; }
		}

		[Browsable(false)]
		public virtual double YOffset
		{
			get { return yOffset; }
			set { yOffset = value; }
		}

		[Browsable(false)]
		public virtual double XGain
		{
			get { return xGain; }
			set { xGain = value; }
		}

		[Browsable(false)]
		public virtual double YGain
		{
			get { return yGain; }
			set { yGain = value; }
		}

		[Browsable(false)]
		public virtual double Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		[Browsable(false)]
		public double XMinCanvas { get { return xMinCanvas; } }

		[Browsable(false)]
		public double XMaxCanvas { get { return xMaxCanvas; } }

		[Browsable(false)]
		public double YMinCanvas { get { return yMinCanvas; } }

		[Browsable(false)]
		public double YMaxCanvas { get { return yMaxCanvas; } }

		[Browsable(false)]
		public virtual bool RotaryAxisFlag
		{
			get { return rotaryAxisFlag; }
			set { rotaryAxisFlag = value; }
		}

		[Browsable(false)]
		public virtual double RotaryRadius
		{
			get { return rotaryRadius; }
			set { rotaryRadius = value; }
		}

		[Browsable(false)]
		public virtual double RotaryWidth
		{
			get { return rotaryWidth; }
			set { rotaryWidth = value; }
		}

		[Browsable(false)]
		public virtual double RotaryHeight
		{
			get { return rotaryHeight; }
			set { rotaryHeight = value; }
		}

		[Browsable(false)]
		public UInt16 JobMarker { get { return jobMarker; } }

		[Browsable(false)]
		public int TimeStamp { get { return timeStamp; } }

		[Browsable(false)]
		public String StreamVersion { get { return streamVersion; } }

		/// <summary>
		/// Parses the digits before the first dot of applicationVersion and falls back to 0 on any
		/// problem.
		/// </summary>
		[Browsable(false)]
		public Int32 MajorAppVersion
		{
			get
			{
				try
				{
					// An empty version string gives 0 without parsing.
					if (this.applicationVersion == String.Empty)
						return 0;

					// For "4.2.1" the dot is at index 1, so "4" is converted and 4 is returned.
					// With no dot, IndexOf gives -1 and Substring throws, so the catch returns 0.
					// A non-numeric prefix such as "v4.2" makes Convert throw, which also returns
					// 0. A leading dot returns 0 at the next check.
					int dotIndex = this.applicationVersion.IndexOf(".");
					if (dotIndex == 0)
						return 0;

					return Convert.ToInt32(this.applicationVersion.Substring(0, dotIndex));
				}
				catch
				{
					return 0;
				}
			}
		}

		[Browsable(false)]
		public bool InConfigMode { get { return inConfigMode; } }

		/// <summary>
		/// The base reports no scripting support; a subclass overrides this to enable it.
		/// </summary>
		[Browsable(false)]
		public virtual bool SupportsScripting
		{
			get { return false; }
		}

		#endregion
		#endregion Properties

		#region Construction
		/// <summary>
		/// GetProperties receives the instance, so the collection describes the runtime subclass
		/// with all its attributes, not only this base type.
		/// </summary>
		public BaseDetectedDevice()
		{
			instanceProperties = TypeDescriptor.GetProperties(this);
		}
		#endregion Construction

		#region Marshalling Code
		/// <summary>
		/// This must be overriden by any class derived from this class which adds additional properties.
		/// </summary>
		public virtual int NumProperties(int ACount)
		{
			return ACount;
		}
		/// <summary>
		/// Broadcast packets use the same layout as an explicit property read, so they go through
		/// the same decoder and update this instance in place.
		/// </summary>
		internal LECResponse ProcessBroadcastEvent(ref byte[] byteArray)
		{
			return this.FromBytes(ref byteArray);
		}

		/// <summary>
		/// Walks the block. The object header at offset 0 gives the property count and the jump
		/// table's start. Each jump-table entry gives the offset of a property header, and that
		/// header gives the name, size and data offset that PropertyFromBytes decodes.
		/// </summary>
		private LECResponse FromBytes(ref byte[] byteArray)
		{
			try
			{
				LECObjectHeader objRecord = new LECObjectHeader(ref byteArray, 0);
				int propOffset = 0;
				for (int prop = 0; prop < objRecord.numProperties; prop++)
				{
					// Entries are packed back to back. If tableOffset were 40 and
					// JumpTable.SizeOf() 8, property 2's entry would start at 40 + 2 * 8 = 56.
					propOffset = objRecord.tableOffset + prop * (JumpTable.SizeOf());
					JumpTable jmpTable = new JumpTable(ref byteArray, propOffset);
					LECPropertyHeader propRecord = new LECPropertyHeader(ref byteArray, jmpTable.listOffset);
					// A property with size 0 carries no data and is skipped, so its field keeps
					// its previous value.
					if (propRecord.size != 0)
					{
						LECResponse response = this.PropertyFromBytes(ref byteArray, ref propRecord);
						// The first failing property stops the walk. Fields decoded before it keep
						// their new values, and BuildUserStorageObjects is not reached.
						if (response != LECResponse.LECSuccess)
							return LECResponse.LECObjectDataMismatch;
					}
				}

				// Runs only after every property decoded, so a subclass override sees the complete
				// new state.
				BuildUserStorageObjects();
				return LECResponse.LECSuccess;
			}
			catch (Exception ex)
			{
				// Any exception, such as an offset running past the buffer's end, is logged and
				// shown in an error dialog with its message and inner exception. It is then
				// reported as LECObjectDataMismatch instead of being rethrown.
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "BaseDetectedDevice.FromBytes - EXCEPTION - " + this.ToString() + " " + ex.Message);
				taskdialog.Show(IntPtr.Zero, this.GetType().Name, LocStr.GetLocStr(4363), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return LECResponse.LECObjectDataMismatch;
			}
		}

		/// <summary>
		/// Writes the object header at bufferOffset, then one jump-table entry per property, then
		/// the property data. It returns the number of bytes used from bufferOffset onward. When
		/// byteArray is null, nothing is written and only the length is computed, which
		/// SetPropertyBytes uses to size its buffer.
		/// </summary>
		internal int ToBytes(ref byte[] byteArray, int bufferOffset)
		{
			int retVal = bufferOffset;
			int startJumpTablePropList = bufferOffset;	//Start JumpTable List Pointer
			//move offset past object header
			startJumpTablePropList += LECObjectHeader.SizeOf();
			int startJumpTable = startJumpTablePropList;	//Begin JumpTable Pointer
			//move offset past JumpTable 
			int numPropsFromDerived = this.NumProperties(0);
			// The data area begins after the header and the reserved table. With NumProperties(0)
			// returning 3, it starts at bufferOffset + LECObjectHeader.SizeOf() + 3 *
			// JumpTable.SizeOf().
			startJumpTablePropList += numPropsFromDerived * JumpTable.SizeOf();
			int numProperties = 0;
			// Receives the possibly null buffer and returns the offset just past the last data
			// written. The base override returns propertiesStart unchanged and leaves
			// numProperties at 0, which matches the base NumProperties(0) of 0.
			int offset = this.PropertiesToBytes(ref byteArray, "", 0, ref startJumpTable, ref startJumpTablePropList, ref numProperties);
			// A count mismatch would leave table slots empty or overrun into the data area, so
			// encoding stops with an exception.
			if (numPropsFromDerived != numProperties)
			{
				LECLibrary.Instance.LogAlways("BaseDetectedDevice.ToBytes - Property Count mismatch!");
				throw new Exception("Runtime error: Property Count mismatch!");
			}
			// The header goes in last because it needs the final property count. It is skipped on
			// the sizing pass with a null buffer.
			if (byteArray != null)
			{
				LECObjectHeader jumpTableRecord = new LECObjectHeader(this.GetType().FullName, (UInt16)numProperties, startJumpTable);
				Buffer.BlockCopy(jumpTableRecord.ToBytes(), 0, byteArray, bufferOffset, LECObjectHeader.SizeOf());
			}

			return offset - retVal;
		}


		/// <summary>
		/// Matches the property name exactly and case-sensitively, and returns after the first
		/// match. Strings are read as UTF-16 with UnicodeEncoding over size bytes, so a size of 10
		/// gives 5 characters. Numbers are read with BitConverter at dataOffset in the host's byte
		/// order, and size is not checked for them.
		/// </summary>
		protected virtual LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("DeviceID"))
			{
				// DeviceID is decoded into the field, but the DeviceID property reports whatever
				// GetDeviceID returns.
				this.deviceID = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("DeviceModel"))
			{
				// Enum-typed values arrive as 4-byte integers, and the cast keeps whatever integer
				// arrives, whether or not it names a member.
				this.deviceModel = (HardwareModel)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("DeviceLicense"))
			{
				this.deviceLicense = (LECLicenseVersion)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("StateCode"))
			{
				stateCode = (ConnectionStatus)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("FriendlyName"))
			{
				this.friendlyName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("ManufacturerSerialNumber"))
			{
				this.manufacturerSerialNumber = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("MarkHeadSerialNumber"))
			{
				this.markHeadSerialNumber = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("FPGAFirmwareVersion"))
			{
				this.fpgaFirmwareVersion = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("XPositionAck"))
			{
				// ToBoolean reads a single byte, and any nonzero byte gives true.
				xPositionAck = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("YPositionAck"))
			{
				yPositionAck = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			// Positions and the controller temperature are 2-byte signed values.
			if (propRecord.propertyName.Equals("XPosition16"))
			{
				xPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("YPosition16"))
			{
				yPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("XActualPosition16"))
			{
				xActualPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("YActualPosition16"))
			{
				yActualPosition16 = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("XTemperatureStatus"))
			{
				xTemperatureStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("YTemperatureStatus"))
			{
				yTemperatureStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("ControllerTemperature"))
			{
				controllerTemperature = BitConverter.ToInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("XPowerStatus"))
			{
				xPowerStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("YPowerStatus"))
			{
				yPowerStatus = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("InterlockWord"))
			{
				// InterlockWord and JobMarker are 2-byte unsigned values; CurrentDIO and
				// CurrentSPIDIO that follow are 4-byte unsigned.
				interlockWord = BitConverter.ToUInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("CurrentDIO"))
			{
				currentDIO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("JobMarker"))
			{
				jobMarker = BitConverter.ToUInt16(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("CurrentSPIDIO"))
			{
				currentSPIDIO = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			if (propRecord.propertyName.Equals("LastError"))
			{
				lastError = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LECSuccess;
			}

			// Unrecognized names still count as success, so unknown properties do not fail
			// FromBytes. The base never sets versions, location, free storage or rotary values
			// from here; they stay as they were.
			return LECResponse.LECSuccess;
		}

		/// <summary>
		/// This property is exposed in sub-classes to allow them to send ReadWrite properties to the device.
		/// </summary>
		public virtual int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// The base writes no properties. ToBytes passes byteArray as null on the sizing pass,
			// so an override must skip writing in that case and still return the same end offset.
			return propertiesStart;
		}
		#endregion Marshalling Code

		#region Internal Methods
		/// <summary>
		/// update property grid display based on metric/english
		/// </summary>
		public virtual void ManageBrowsableProps()
		{
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("XOffset", LocStr.GetLocStr((int)LocalizedResourceID.XOffset) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("YOffset", LocStr.GetLocStr((int)LocalizedResourceID.YOffset) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			//Refresh property grid
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// Looks the name up in the cached collection, so it reflects any rename done by
		/// ManageBrowsableProps.
		/// </summary>
		public String GetPropertyDisplayName(String propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref instanceProperties);
		}

		public String GetPropertyDescription(String propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref instanceProperties);
		}

		/// <summary>
		/// Entering and leaving config mode are device-specific; the base refuses both and never
		/// changes inConfigMode.
		/// </summary>
		internal virtual LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse ReleaseDeviceConfigMode()
		{
			return LECResponse.LECNotSupported;
		}
		#endregion Internal Methods

		#region COMMAND API

		/// <summary>
		/// Command and reboot operations need a live device connection, which the base does not
		/// have, so both return LECNotSupported.
		/// </summary>
		public virtual LECResponse SendAPICommandString(string command, int timeout, ref string response)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SoftBoot()
		{
			return LECResponse.LECNotSupported;
		}

		#endregion COMMAND API


		#region Device Setting Methods

		/// <summary>
		/// Naming and network settings are stubs here. The ref getters leave their argument
		/// unchanged when they return LECNotSupported.
		/// </summary>
		public virtual LECResponse SetDeviceName(String name, ref bool restartRequired)
		{
			return LECResponse.LECNotSupported;
		}

		#region Device Communication Methods
		public virtual LECResponse SetDeviceIP(String ip)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceIP(ref string ip)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetDeviceSubnetMask(String mask)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceSubnetMask(ref string mask)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetDeviceGateway(String gateway)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceGateway(ref string gateway)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetDeviceDHCPMode(DHCPModeType mode)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceDHCPMode(ref DHCPModeType mode)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetDeviceFactoryProtocol(HostTypes factoryProtocol)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceFactoryProtocol(ref HostTypes factoryProtocol)
		{
			return LECResponse.LECNotSupported;
		}
		#endregion Device Communication Methods

		#region Device Setup Methods
		/// <summary>
		/// Installed-list queries and active-laser selection are left to subclasses.
		/// </summary>
		internal virtual LECResponse GetInstalledLaserList(ref List<BaseConfigRecord> list)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetActiveLaser(ref LaserConfig laser)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveLaser(LaserConfig laser)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveLaser(String laserFileOnDevice)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// Compares the laser file active on the device with the PC's laser config by file name.
		/// When they differ, it also looks up the device laser's display name for the caller.
		/// </summary>
		public virtual LECResponse LaserNeedsUpdate(LaserConfig pcLaser, out string deviceLaserName, out Boolean needsUpdate)
		{
			// The out values are set first, so every early return reports no update and an empty
			// name.
			needsUpdate = false;
			deviceLaserName = String.Empty;

			// File-backed device types count as always up to date and skip the device query.
			if (this is DetectedDeviceBinaryFile)
				return LECResponse.LECSuccess;

			if (this is DetectedDeviceTextFile)
				return LECResponse.LECSuccess;

			LaserConfig deviceActiveLaser = null;
			// On the base class GetActiveLaser returns LECNotSupported, so this check returns that
			// result before anything is compared.
			LECResponse retVal = this.GetActiveLaser(ref deviceActiveLaser);
			if (retVal != LECResponse.LECSuccess)
				return retVal;

			// Directory and extension are stripped before an exact, case-sensitive comparison.
			// "C:\cfg\FiberA.lsr" against "FiberA.xml" on the device matches, but "fibera" against
			// "FiberA" does not.
			string pcLaserPath = System.IO.Path.GetFileNameWithoutExtension(pcLaser.CurrentFilePath);
			string devLaserPath = System.IO.Path.GetFileNameWithoutExtension(deviceActiveLaser.CurrentFilePath);
			if (!devLaserPath.Equals(pcLaserPath))
			{
				// needsUpdate is set before the name lookup. If the lookup fails, the method
				// returns its error with needsUpdate still true and the name empty.
				needsUpdate = true;
				retVal = GetDeviceLaserDisplayName(deviceActiveLaser.CurrentFilePath, out deviceLaserName);
				if (retVal != LECResponse.LECSuccess)
					return retVal;
			}

			return LECResponse.LECSuccess;
		}

		/// <summary>
		/// The file-name-to-display-name lookups for laser, lens and motion all return
		/// LECNotSupported with an empty name in the base. A NeedsUpdate call that finds a mismatch
		/// therefore returns LECNotSupported unless the subclass overrides the matching lookup.
		/// </summary>
		internal virtual LECResponse GetDeviceLaserDisplayName(string laserFileName, out string laserDisplayName)
		{
			laserDisplayName = String.Empty;

			return LECResponse.LECNotSupported;
		}


		internal virtual LECResponse GetInstalledLensList(ref List<LensConfigRecord> list)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetActiveLens(ref LensConfig lens)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveLens(LensConfig lens)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveLens(LensConfig lens, BaseCorrTable table)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveLens(String lensNameOnDevice)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse LensNeedsUpdate(LensConfig pcLens, out string deviceLensName, out Boolean needsUpdate)
		{
			needsUpdate = false;
			deviceLensName = String.Empty;

			if (this is DetectedDeviceBinaryFile)
				return LECResponse.LECSuccess;

			if (this is DetectedDeviceTextFile)
				return LECResponse.LECSuccess;

			LensConfig deviceActiveLens = null;
			LECResponse retVal = this.GetActiveLens(ref deviceActiveLens);
			if (retVal != LECResponse.LECSuccess)
				return retVal;

			// A contour lens is compared by its contour table. The device side is always read from
			// CorrTablePath.
			string pcLensPath = System.IO.Path.GetFileNameWithoutExtension(pcLens.CorrTablePath);
			if (pcLens.IsContour)
				pcLensPath = System.IO.Path.GetFileNameWithoutExtension(pcLens.ContourCorrTablePath);

			string devLensPath = System.IO.Path.GetFileNameWithoutExtension(deviceActiveLens.CorrTablePath);

			// A device with no correction table always needs an update, and no display name is
			// looked up, so deviceLensName stays empty.
			if (devLensPath.Equals(string.Empty))
			{
				needsUpdate = true;
				return LECResponse.LECSuccess;
			}
			else if (!devLensPath.Equals(pcLensPath))
			{
				needsUpdate = true;
				retVal = GetDeviceLensDisplayName(deviceActiveLens.CorrTablePath, out deviceLensName);
				if (retVal != LECResponse.LECSuccess)
					return retVal;
			}
			return LECResponse.LECSuccess;
		}

		internal virtual LECResponse GetDeviceLensDisplayName(string lensFileName, out string lensDisplayName)
		{
			lensDisplayName = String.Empty;

			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse GetInstalledMotionList(ref List<BaseConfigRecord> list)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetActiveMotion(ref MotionConfig motion)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveMotion(MotionConfig motion)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse SetActiveMotion(String motionFileOnDevice)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// Works like LaserNeedsUpdate, comparing CurrentFilePath names of the motion configs
		/// without directory or extension.
		/// </summary>
		public virtual LECResponse MotionNeedsUpdate(MotionConfig pcMotion, out string deviceMotionName, out Boolean needsUpdate)
		{
			needsUpdate = false;
			deviceMotionName = String.Empty;

			if (this is DetectedDeviceBinaryFile)
				return LECResponse.LECSuccess;

			if (this is DetectedDeviceTextFile)
				return LECResponse.LECSuccess;

			MotionConfig deviceActiveMotion = null;
			LECResponse retVal = this.GetActiveMotion(ref deviceActiveMotion);
			if (retVal != LECResponse.LECSuccess)
				return retVal;

			string pcMotionPath = System.IO.Path.GetFileNameWithoutExtension(pcMotion.CurrentFilePath);
			string devMotionPath = System.IO.Path.GetFileNameWithoutExtension(deviceActiveMotion.CurrentFilePath);
			if (!devMotionPath.Equals(pcMotionPath))
			{
				needsUpdate = true;
				retVal = GetDeviceMotionDisplayName(deviceActiveMotion.CurrentFilePath, out deviceMotionName);
				if (retVal != LECResponse.LECSuccess)
					return retVal;
			}

			return LECResponse.LECSuccess;
		}

		internal virtual LECResponse GetDeviceMotionDisplayName(string motionFileName, out string motionDisplayName)
		{
			motionDisplayName = String.Empty;

			return LECResponse.LECNotSupported;
		}
		#endregion Device Setup Methods

		#region Network Methods
		/// <summary>
		/// The out values get inert defaults (no remote name, not connected, no auto-connect) so
		/// callers have defined values even on LECNotSupported.
		/// </summary>
		internal virtual LECResponse GetDeviceNetworkShareProperties(String shareName, out String remoteName, out Boolean connected, out Boolean autoConnect)
		{
			remoteName = String.Empty;
			autoConnect = false;
			connected = false;

			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse GetDeviceNetworkShares(ref NetworkShareCollection shareList)
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse SetDeviceNetworkShares(NetworkShareCollection shareList)
		{
			return LECResponse.LECNotSupported;
		}

		#endregion Network Methods

		#region Manage Methods
		internal virtual LECResponse SetDeviceAutomationSettings(HostTypes startupClient, String[] ioJobSelectArray, String[] scriptFileArray)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// startupClient defaults to HostTypes.Client. The ref arrays are passed back unchanged.
		/// </summary>
		internal virtual LECResponse GetDeviceAutomationSettings(out HostTypes startupClient, ref String[] ioJobSelectArray, ref String[] scriptFileArray)
		{
			startupClient = HostTypes.Client;
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse SetDeviceOutputSettings(ref ControllerConfig configObject)
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse GetDeviceOutputSettings(ref ControllerConfig configObject)
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse SetDeviceInterlockSettings(int interlockWord)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// interlockWord defaults to 0 here; the cached interlock field is not consulted.
		/// </summary>
		internal virtual LECResponse GetDeviceInterlockSettings(out int interlockWord)
		{
			interlockWord = 0;
			return LECResponse.LECNotSupported;
		}
		#endregion

		#region Support Methods
		internal virtual LECResponse SetDeviceCOMPortSettings(LECCOMPortMode com1Mode, COMPortRecord.BaudRate com1Baud, LECCOMPortMode com2Mode, COMPortRecord.BaudRate com2Baud, LECCOMPortMode com3Mode, COMPortRecord.BaudRate com3Baud)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// Each port defaults to Host mode at Baud9600 so the out values are defined on
		/// LECNotSupported.
		/// </summary>
		internal virtual LECResponse GetDeviceCOMPortSettings(out LECCOMPortMode com1Mode, out COMPortRecord.BaudRate com1Baud, out LECCOMPortMode com2Mode, out COMPortRecord.BaudRate com2Baud, out LECCOMPortMode com3Mode, out COMPortRecord.BaudRate com3Baud)
		{
			com1Mode = LECCOMPortMode.Host;
			com1Baud = COMPortRecord.BaudRate.Baud9600;
			com2Mode = LECCOMPortMode.Host;
			com2Baud = COMPortRecord.BaudRate.Baud9600;
			com3Mode = LECCOMPortMode.Host;
			com3Baud = COMPortRecord.BaudRate.Baud9600;
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse SetDeviceLogSettings(int logDestinationFlags, Boolean newLogAtBoot, int maxLogSize, int logFlags)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// All log settings default to 0 or false.
		/// </summary>
		internal virtual LECResponse GetDeviceLogSettings(out int logDestinationFlags, out Boolean newLogAtBoot, out int maxLogSize, out int logFlags)
		{
			logDestinationFlags = 0;
			newLogAtBoot = false;
			maxLogSize = 0;
			logFlags = 0;
			return LECResponse.LECNotSupported;
		}
		#endregion

		#region Vector Settings methods

		internal virtual LECResponse SetDeviceGlobalSettings(double laserPowerPercent, double laserPeriodPercent, double laserPulseWidthPercent, double markSpeedPercent,
															double xOffset, double yOffset, double zOffset)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// Percent values default to 1.0 and offsets to 0.0, values callers can use unchanged when
		/// the query returns LECNotSupported.
		/// </summary>
		internal virtual LECResponse GetDeviceGlobalSettings(out double laserPowerPercent, out double laserPeriodPercent, out double laserPulseWidthPercent, out double markSpeedPercent,
															out double xOffset, out double yOffset, out double zOffset)
		{
			laserPowerPercent = 1.0;
			laserPeriodPercent = 1.0;
			laserPulseWidthPercent = 1.0;
			markSpeedPercent = 1.0;
			xOffset = 0.0;
			yOffset = 0.0;
			zOffset = 0.0;
			return LECResponse.LECNotSupported;
		}
		#endregion Vector Setting methods

		#region Advanced Settings Methods
		internal virtual LECResponse SetDeviceDateTimeSettings(int currentTimeZoneIndex)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// The zone index defaults to 0, and availableTimeZones is passed back unchanged.
		/// </summary>
		internal virtual LECResponse GetDeviceDateTimeSettings(out int currentTimeZoneIndex, ref String[] availableTimeZones)
		{
			currentTimeZoneIndex = 0;
			return LECResponse.LECNotSupported;
		}
		#endregion

		#region MOTF Advanced Settings Methods

		internal virtual LECResponse SetDeviceMOTFSettings(MOTFMode motfMode, bool dualEncoders, double encoder1Cal, double encoder2Cal, int motfDirection, double xCircleCenter, double yCircleCenter)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// The defaults are MOTFMode.None, a single encoder, 1.0 calibration factors, direction 0
		/// and a circle center at the origin.
		/// </summary>
		internal virtual LECResponse GetDeviceMOTFSettings(out MOTFMode motfMode, out bool dualEncoders, out double encoder1Cal, out double encoder2Cal, out int motfDirection, out double xCircleCenter, out double yCircleCenter)
		{
			motfMode = MOTFMode.None;
			dualEncoders = false;
			encoder1Cal = 1.0;
			encoder2Cal = 1.0;
			motfDirection = 0;
			xCircleCenter = 0.0;
			yCircleCenter = 0.0;

			return LECResponse.LECNotSupported;
		}

		#endregion MOTF Advanced Settings Methods

		#region Device Calibration Methods
		/// <summary>
		/// Calibration and motion settings for this device family take no arguments here and are
		/// refused in the base.
		/// </summary>
		internal virtual LECResponse SetEVRARIACalibrationSettings()
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse GetEVRARIACalibrationSettings()
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse SetEVRARIAMotionSettings()
		{
			return LECResponse.LECNotSupported;
		}

		internal virtual LECResponse GetEVRARIAMotionSettings()
		{
			return LECResponse.LECNotSupported;
		}
		#endregion Device Calibration Methods
		#endregion Internal

		#region Device Storage

		/// <summary>
		/// Called by FromBytes after a complete decode. The base does nothing, so userStorageList
		/// keeps whatever entries it already had.
		/// </summary>
		internal virtual void BuildUserStorageObjects()
		{

		}
		#endregion Device Storage


		#region Device I/O Methods
		/// <summary>
		/// Encodes in two passes. Each pass must produce the same layout, since the second writes
		/// into a buffer sized by the first.
		/// </summary>
		protected LECResponse SetPropertyBytes()
		{
			int length = 0;
			byte[] buffer = null;
			// First pass with a null buffer: ToBytes computes the total length and writes nothing.
			length = this.ToBytes(ref buffer, 0);
			buffer = new byte[length];
			// Second pass writes the header, jump table and data into the buffer just allocated.
			length = this.ToBytes(ref buffer, 0);
			return MarkerLibPInvoke.SetDeviceProps(this.DeviceID, buffer);
		}

		protected LECResponse GetPropertyBytes()
		{

			byte[] buffer = null;
			// On failure the error is returned before decoding, so the fields keep their previous
			// values.
			LECResponse retVal = MarkerLibPInvoke.GetDeviceProps(this.DeviceID, ref buffer);
			if (retVal != LECResponse.LECSuccess)
				return retVal;
			return this.FromBytes(ref buffer);
		}
		#endregion Device I/O Methods

		#region ToXML Stuff

		/// <summary>
		/// The base tooltip is the object's ToString text.
		/// </summary>
		public virtual string GetToolTipText()
		{
			return this.ToString();
		}

		/// <summary>
		/// Merges src into this instance and returns true when a value the display depends on has
		/// changed. The type-specific Copy runs first and may set the flag itself; the base fields
		/// follow.
		/// </summary>
		public Boolean ShallowCopy(BaseDetectedDevice src)
		{
			Boolean refresh = false;

			// The type tests run in order and only the first match is used. Each cast selects an
			// overload at compile time, and a subclass overrides that overload to copy its own
			// fields.
			if (src is DetectedDeviceEthernet)
				refresh = this.Copy(src as DetectedDeviceEthernet);
			else if (src is DetectedDeviceUSB)
				refresh = this.Copy(src as DetectedDeviceUSB);
			else if (src is DetectedDeviceEVRARIA_SC1)
				refresh = this.Copy(src as DetectedDeviceEVRARIA_SC1);
			else if (src is DetectedDevicePCIe)
				refresh = this.Copy(src as DetectedDevicePCIe);
			else if (src is DetectedDeviceBinaryFile)
				refresh = this.Copy(src as DetectedDeviceBinaryFile);
			else if (src is DetectedDeviceTextFile)
				refresh = this.Copy(src as DetectedDeviceTextFile);
			else if (src is DetectedDeviceObreRen)
				refresh = this.Copy(src as DetectedDeviceObreRen);

			// Identity and location fields are copied without marking a refresh, so a change in
			// these alone returns false.
			this.deviceID = String.Copy(src.deviceID);
			deviceModel = src.deviceModel;
			this.manufacturerSerialNumber = String.Copy(src.manufacturerSerialNumber);
			this.platformVersion = String.Copy(src.platformVersion);
			this.driverVersion = String.Copy(src.driverVersion);
			this.deviceLocation = String.Copy(src.deviceLocation);
			this.permStoragePath = String.Copy(src.permStoragePath);
			this.markHeadSerialNumber = String.Copy(src.markHeadSerialNumber);
			this.interlockWord = src.interlockWord;
			this.jobMarker = src.jobMarker;

			// Each remaining field is compared before being overwritten, and any difference sets
			// refresh. String comparisons are exact and case-sensitive.
			if (!this.friendlyName.Equals(src.friendlyName))
				refresh = true;
			this.friendlyName = String.Copy(src.friendlyName);

			if (!this.applicationVersion.Equals(src.applicationVersion))
				refresh = true;
			this.applicationVersion = String.Copy(src.applicationVersion);

			if (!this.broadcastedCurrentLaser.Equals(src.broadcastedCurrentLaser))
				refresh = true;
			this.broadcastedCurrentLaser = String.Copy(src.broadcastedCurrentLaser);

			if (!this.broadcastedCurrentLens.Equals(src.broadcastedCurrentLens))
				refresh = true;
			this.broadcastedCurrentLens = String.Copy(src.broadcastedCurrentLens);

			if (!this.broadcastedCurrentMotion.Equals(src.broadcastedCurrentMotion))
				refresh = true;
			this.broadcastedCurrentMotion = String.Copy(src.broadcastedCurrentMotion);

			if (!this.deviceLicense.Equals(src.deviceLicense))
				refresh = true;
			this.deviceLicense = src.deviceLicense;

			if (!this.fpgaFirmwareVersion.Equals(src.fpgaFirmwareVersion))
				refresh = true;
			this.fpgaFirmwareVersion = String.Copy(src.fpgaFirmwareVersion);

			if (this.stateCode != src.stateCode)
				refresh = true;
			this.stateCode = src.stateCode;

			if (this.lastError != src.lastError)
				refresh = true;
			this.lastError = src.lastError;

			if (this.freeTempStorage != src.freeTempStorage)
				refresh = true;
			this.freeTempStorage = src.freeTempStorage;

			if (this.freePermStorage != src.freePermStorage)
				refresh = true;
			this.freePermStorage = src.freePermStorage;

			if (this.freeUSBStorage != src.freeUSBStorage)
				refresh = true;
			this.freeUSBStorage = src.freeUSBStorage;

			if (this.controllerTemperature != src.controllerTemperature)
				refresh = true;
			this.controllerTemperature = src.controllerTemperature;

			if (this.xPositionAck != src.xPositionAck)
				refresh = true;
			this.xPositionAck = src.xPositionAck;

			if (this.yPositionAck != src.yPositionAck)
				refresh = true;
			this.yPositionAck = src.yPositionAck;

			if (this.xPosition16 != src.xPosition16)
				refresh = true;
			this.xPosition16 = src.xPosition16;

			if (this.yPosition16 != src.yPosition16)
				refresh = true;
			this.yPosition16 = src.yPosition16;

			if (this.xActualPosition16 != src.xActualPosition16)
				refresh = true;
			this.xActualPosition16 = src.xActualPosition16;

			if (this.yActualPosition16 != src.yActualPosition16)
				refresh = true;
			this.yActualPosition16 = src.yActualPosition16;

			if (this.xTemperatureStatus != src.xTemperatureStatus)
				refresh = true;
			this.xTemperatureStatus = src.xTemperatureStatus;

			if (this.yTemperatureStatus != src.yTemperatureStatus)
				refresh = true;
			this.yTemperatureStatus = src.yTemperatureStatus;

			if (this.xPowerStatus != src.xPowerStatus)
				refresh = true;
			this.xPowerStatus = src.xPowerStatus;

			if (this.yPowerStatus != src.yPowerStatus)
				refresh = true;
			this.yPowerStatus = src.yPowerStatus;

			if (this.currentDIO != src.currentDIO)
				refresh = true;
			this.currentDIO = src.currentDIO;

			if (this.currentSPIDIO != src.currentSPIDIO)
				refresh = true;
			this.currentSPIDIO = src.currentSPIDIO;

			// The storage list is replaced with the source's entries rather than merged, and a
			// change here never sets refresh.
			this.userStorageList.Clear();
			this.userStorageList.AddRange(src.userStorageList);

			// Stamped whether or not anything changed, so it marks the last merge and not the last
			// change.
			this.timeStamp = System.Environment.TickCount;

			return refresh;
		}

		/// <summary>
		/// Each base overload copies nothing and reports no change. A subclass overrides the one
		/// matching its own type.
		/// </summary>
		protected virtual Boolean Copy(DetectedDeviceEthernet src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDeviceUSB src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDeviceEVRARIA_SC1 src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDevicePCIe src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDeviceBinaryFile src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDeviceObreRen src)
		{
			return false;
		}

		protected virtual Boolean Copy(DetectedDeviceTextFile src)
		{
			return false;
		}

		/// <summary>
		/// The default ID is the field decoded from the "DeviceID" property.
		/// </summary>
		protected virtual String GetDeviceID()
		{
			return this.deviceID;
		}
		#endregion

		#region Local Storage Management
		/// <summary>
		/// Storage queries and file listings are refused in the base, and the ref arguments are
		/// passed back unchanged.
		/// </summary>
		public virtual LECResponse GetAvailableStorageSpace(LECFileLocation location, ref Int64 availableMemory)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse GetDeviceFileList(LECFolderLocation targetLocation, String subPath, ref List<FileItem> fileItemArray)
		{
			return LECResponse.LECNotSupported;
		}

		/// <summary>
		/// Copy a file from the device to the PC
		/// </summary>
		public virtual LECResponse CopyFileFromDevice(String fileToCopy, String newFileName, LECFolderLocation sourceLocation, String sharePath, String destinationFolder, Boolean overwriteExisting)
		{
			// Unlike most stubs here, the base copy operations report LECSuccess although no file
			// is transferred, so a success result from a base instance does not mean a file moved.
			return LECResponse.LECSuccess;
		}

		public virtual LECResponse CopyFileToDevice(String fileToCopy, LECFolderLocation targetLocation, Boolean overwriteExisting)
		{
			return LECResponse.LECSuccess;
		}

		/// <summary>
		/// Deleting and renaming files are refused in the base.
		/// </summary>
		public virtual LECResponse DeleteFileOnDevice(String fileToDelete, LECFolderLocation targetLocation)
		{
			return LECResponse.LECNotSupported;
		}

		public virtual LECResponse RenameFileOnDevice(String fileToRename, String newFileName, LECFolderLocation targetLocation)
		{
			return LECResponse.LECNotSupported;
		}
		#endregion
	}
}
