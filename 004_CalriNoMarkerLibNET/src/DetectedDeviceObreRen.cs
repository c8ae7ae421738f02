/*
 * Holds the state of one device as seen through its network adapter: versions, adapter and IP
 * settings, status flags, vector counters, canvas bounds and the motion offsets, gains and
 * rotation, most of them shown read-only in a property grid. Values arrive as named property
 * records, which PropertyFromBytes decodes into fields by name, passing unknown names to the base
 * class. PropertiesToBytes writes the five motion values before the base appends its own records,
 * and NumProperties must count those five. Copy merges a newly detected instance into this one,
 * reports whether any compared field changed, and switches the library's default motion system on
 * certain connection state moves.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Linq;

using CalriNo.Lm1932DeviceControl;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	#region DetectedDeviceImage
	/// <summary>
	/// Sealed subclass of BaseDetectedDevice; fields such as friendlyName, xOffset, xMinCanvas,
	/// stateCode, inConfigMode and manufacturerSerialNumber are used but not declared here, so they
	/// come from the base class, as does objutils.
	/// </summary>
	public sealed class DetectedDeviceObreRen : BaseDetectedDevice
	{
		/// <summary>
		/// Returned by FirstPort and overwritten from the source instance whenever Copy runs.
		/// </summary>
		private int firstPort = 12200;
		/// <summary>
		/// Has no initializer, so it starts at 0; within this class only Copy assigns it.
		/// </summary>
		private int clientPort;
		private string softwareRevision = String.Empty;
		/// <summary>
		/// GetDeviceID returns this field, so the device ID follows the MACAddress record and each
		/// Copy.
		/// </summary>
		private string macAddress = "00:00:00:00:00:00";
		private string configuration = "Configuration";
		private IPAddress deviceIPAddress = IPAddress.Parse("0.0.0.0");
		private IPAddress netMask = IPAddress.Parse("0.0.0.0");
		private bool dhcpEnabled = true;
		private string adapterName = "";
		private string adapterFriendlyName = "";
		private string adapterDescription = "";
		/// <summary>
		/// StreamPipe returns the text of this field, so the pipe follows AdapterFirstIP records
		/// and Copy.
		/// </summary>
		private IPAddress adapterFirstIP = IPAddress.Parse("0.0.0.0");
		private IPAddress adapterFirstNetmask = IPAddress.Parse("0.0.0.0");
		private IPAddress adapterFirstGateway = IPAddress.Parse("0.0.0.0");
		private bool adapterDHCPEnabled = true;
		private string adapterMACAddress = "";
		private bool wireless = true;
		private string dnsSuffix = "";
		private IPAddress clientIPAddress = IPAddress.Parse("0.0.0.0");
		private bool allowDeviceIPAddressChange = false;
		private bool printReady = false;
		private bool scannerReady = false;
		private bool printStart = false;
		/// <summary>
		/// Filled from a four-byte integer record by PropertyFromBytes; the setter of TriggerMode
		/// can also change it.
		/// </summary>
		private int triggerMode = 0;
		private int vectorMemory = 0;
		private int vectorCount = 0;
		private bool enable = true;

		private readonly int genericAPITimeout = 1000; 
		private readonly int connectToAPITimeout = 5000; 
		private readonly int takeHostControlTimeout = 10000; 
		private readonly int releaseHostControlTimeout = 5000; 
		private readonly int setNodeNameTimeout = 5000;
		private readonly int setLocalIPTimeout = 5000;
		private readonly int getLocalIPTimeout = 1000;
		private readonly int setNetMaskTimeout = 5000;
		private readonly int getNetMaskTimeout = 1000;
		private readonly int setGatewayTimeout = 5000;
		private readonly int getGatewayTimeout = 1000;
		private readonly int setDHCPModeTimeout = 5000;
		private readonly int getDHCPModeTimeout = 20000;
		private readonly int getDiskSpaceTimeout = 2000;
		private readonly int getLaserListTimeout = 20000;
		private readonly int getActiveLaserTimeout = 20000;
		private readonly int loadLaserFileTimeout = 20000;
		private readonly int getLensListTimeout = 20000;
		private readonly int getActiveLensTimeout = 20000;
		private readonly int loadLensFileTimeout = 20000;
		private readonly int getActiveMotionTimeout = 20000;
		private readonly int loadMotionFileTimeout = 20000;
		private readonly int getMotionListTimeout = 20000;
		private readonly string motionFileNameOnDevice = "motioncfg.xml";

		public DetectedDeviceObreRen():base() {}
		#region Object Methods

		public override string ToString()
		{
			// Joins FriendlyName and DeviceID with one space between them.
			return FriendlyName + " " + DeviceID;
		}
		
		/// <summary>
		/// Builds four "label: value" lines joined by CRLF, with each label fetched from LocStr by
		/// its number; the last line is LastError passed through Convert.ToString.
		/// </summary>
		public override string GetToolTipText()
		{	
			/* Build the tooltip text for the tree view tooltip */
			String tooltipText = LocStr.GetLocStr(408) + ": " + StateCode.ToString() + "\r\n" + 
				LocStr.GetLocStr(2158) + ": " + DeviceIPAddress.ToString() + "\r\n" +
				LocStr.GetLocStr(3244) + ": " + DeviceID + "\r\n" + 
				LocStr.GetLocStr(2159) + ": " + Convert.ToString(LastError);

			return tooltipText;
		}
		#endregion //Object Methods

		#region Attributes
		[Browsable(false)]
		public override String FriendlyName
		{
			get{return friendlyName;}
		}//FriendlyName

		//Mod 5.7.0.1 Added this method to expose licensing version
		[Browsable(false)]
		public override LECLicenseVersion DeviceLicense
		{
			get{ return deviceLicense; }
		}//DeviceLicense


		[Browsable(false)]
		public override String DeviceLocation
		{
			get{return deviceLocation;}
		}//DeviceLocation
		[Browsable(false)]
		public override ClientType Stream
		{
			// The same Streaming value is returned whatever stateCode holds.
			get{return ClientType.Streaming;}
		}//Stream

		[Browsable(false)]
		public override String StreamID
		{
			// The stream is identified by the text form of the device IP, so it follows every
			// change to deviceIPAddress.
			get{return deviceIPAddress.ToString();}
		}//StreamID
		[Browsable(false)]
		public override String StreamPipe
		{
			// Unlike StreamID, this uses the adapter's first IP, not the device's own.
			get{return adapterFirstIP.ToString();}
		}//StreamPipe

		//Mod 5.5.3.0 Could have used FirstUDP but changes get complicated.
		[Browsable(false)]
		public override int FirstPort
		{
			get{return firstPort;}
		}//FirstPort
		//Mod 5.5.3.0 Could have used ClientUDP but changes get complicated.
		[Browsable(false)]
		public override int ClientPort
		{
			get{return clientPort;}
		}//ClientPort

		//Mod 5.5.3.0
		[Browsable(false)]
		public override String DriverVersion
		{
			get{return driverVersion;}
		}//DriverVersion
		[Browsable(false)]
		public override String FPGAFirmwareVersion
		{
			get{return fpgaFirmwareVersion;}
		}//FPGAFirmwareVersion

		#region Platform
		[ReadOnly(true), 
		Browsable(true)]
		[GlobalizedCategory("CAT2,1725"), DisplayName("4501"), Description("4501")]
		public override String PlatformVersion
		{
			get{return platformVersion;}
		}//PlatformVersion
		#endregion //Platform

		#region Application
		[GlobalizedCategory("CAT2,1725"), DisplayName("4502"), Description("4502")]
		[ReadOnly(true), Browsable(true)]
		public override String ApplicationVersion
		{
			get{return softwareRevision;}
		}//ApplicationVersion

		[GlobalizedCategory("CAT3,3815"), DisplayName("485"), Description("485")]
		[ReadOnly(false),
		MergablePropertyAttribute(false),
		Browsable(true)]
		public FieldSize CanvasSize
		{
			// A new FieldSize is built on each read from the four canvas bounds; doubles pass by
			// value, so changing the returned object leaves this instance's bounds alone.
			get{return new FieldSize(XMinCanvas, XMaxCanvas, YMinCanvas, YMaxCanvas);}			
		}//CanvasSize

		[GlobalizedCategory("CAT3,3815"), DisplayName("1207"), Description("1207")]
		[ReadOnly(false), 
		MergablePropertyAttribute(false),
		Browsable(true)]
		public string Configuration
		{
			get { return configuration; }
		}// Configuration

		#endregion //Application
		#region Network
		[GlobalizedCategory("CAT2,3293"), DisplayName("2158"), Description("2158")]
		[ReadOnly(true), 
		Browsable(true)]
		public IPAddress DeviceIPAddress
		{
			get
			{
				return deviceIPAddress;
			}
			set
			{
				// The only public writer of the device IP; PropertyFromBytes and Copy also assign
				// the field directly.
				deviceIPAddress = value;
			}
		}//DeviceIPAddress

		[GlobalizedCategory("CAT2,3293"), DisplayName("3237"), Description("3237")] 
		[ReadOnly(true), 
		Browsable(true)]
		public IPAddress NetMask
		{
			get{return netMask;}
		}//NetMask

		[GlobalizedCategory("CAT2,3293"), DisplayName("3291"), Description("3291")]
		[ReadOnly(true), 
		Browsable(true), 
		TypeConverter(typeof(BooleanYesNoConverter))]
		public Boolean DHCPEnabled
		{
			get	{return dhcpEnabled;}
		}//DHCPEnabled

		[Browsable(false)]
		public String AdapterName
		{
			get{return adapterName;}
		}//AdapterName
		[Browsable(false)]
		public String AdapterFriendlyName
		{
			get{return adapterFriendlyName;}
		}//AdapterFriendlyName
		[Browsable(false)]
		public String AdapterDescription
		{
			get{return adapterDescription;}
		}//AdapterDescription
		[Browsable(false)]
		public IPAddress AdapterFirstIP
		{
			get{return adapterFirstIP;}
		}//AdapterFirstIP
		[Browsable(false)]
		public IPAddress AdapterFirstNetmask
		{
			get{return adapterFirstNetmask;}
		}//AdapterFirstNetmask
		[Browsable(false)]
		public IPAddress AdapterFirstGateway
		{
			get{return adapterFirstGateway;}
		}//AdapterFirstGateway
		[Browsable(false)]
		public Boolean AdapterDHCPEnabled
		{
			get{return adapterDHCPEnabled;}
		}//AdapterDHCPEnabled
		[Browsable(false)]
		public String AdapterMACAddress
		{
			get{return adapterMACAddress;}
		}//AdapterMACAddress
		[Browsable(false)]
		public Boolean Wireless
		{
			get{return wireless;}
		}//Wireless
		[Browsable(false)]
		public String DNSSuffix
		{
			get{return dnsSuffix;}
		}//DNSSuffix

		[GlobalizedCategory("CAT4,408"), DisplayName("3238"), Description("3238")]
		[ReadOnly(true), 
		Browsable(true)]
		public IPAddress ClientIPAddress
		{
			get{return clientIPAddress;}
		}//ClientIPAddress
		[Browsable(false)]
		public Boolean AllowDeviceIPAddressChange
		{
			get{return allowDeviceIPAddressChange;}
			set{allowDeviceIPAddressChange = value;}
		}//AllowDeviceIPAddressChange
		[Browsable(false)]
		public Boolean CanChangeDeviceIPAddress
		{
			get
			{
				Boolean returnValue = false;

				return returnValue;
			}
		}//CanChange
		#endregion //Network
		#region Memory

		//5.7.3.4 Added memory capacities
		[Browsable(false)]
		public override uint FreeTempStorage
		{
			get{ return 0; }
		}//FreeTempStorage

		[Browsable(false)]
		public override uint FreePermStorage
		{
			get{ return 0; }
		}//FreePermStorage

		[Browsable(false)]
		public override uint FreeUSBStorage
		{
			get{ return 0; }
		}//FreeUSBStorage
		#endregion //Memory
		#region IO

		[Browsable(false)]
		public override uint CurrentDIO
		{
			get{ return 0; }
		}//CurrentDIO
		[Browsable(false)]
		public override uint CurrentSPIDIO
		{
			get{ return 0; }
		}//CurrentSPIDIO
		#endregion //IO
		#region Positioning
		[Browsable(false)]
		public override bool XPositionAck
		{
			get{ return false; }
		}//XPositionAck
		[Browsable(false)]
		public override bool YPositionAck
		{
			get{ return false; }
		}//YPositionAck

		[Browsable(false)]
		public override short XPosition16
		{
			get{ return 0; }
		}//XPosition16

		[Browsable(false)]
		public override short YPosition16
		{
			get{ return 0; }
		}//YPosition16

		[Browsable(false)]
		public override short XActualPosition16
		{
			get{ return 0; }
		}//XActualPosition16

		[Browsable(false)]
		public override short YActualPosition16
		{
			get{ return 0; }
		}//YActualPosition16
		#endregion //Positioning
		#region Motor Controller Temperature and Protection Status
		[Browsable(false)]
		public override bool XTemperatureStatus
		{
			get{ return false; }
		}//XTemperatureStatus

		[Browsable(false)]
		public override bool YTemperatureStatus
		{
			get{ return false; }
		}//YTemperatureStatus

		[Browsable(false)]
		public override short ControllerTemperature
		{
			get{ return 0; }
		}//ControllerTemperature

		[Browsable(false)]
		public override bool XPowerStatus
		{
			get{ return false; }
		}//XPowerStatus

		[Browsable(false)]
		public override bool YPowerStatus
		{
			get{ return false; }
		}//YPowerStatus
		#endregion //Motor Controller Temperature and Protection Status

		#region ObreRen
		[GlobalizedCategory("CAT4,408"), DisplayName("4503"), Description("4503")]
		[ReadOnly(true), 
		Browsable(true)]
		public bool PrintReady
		{
			get{return printReady;}
		}//PrintReady

		[GlobalizedCategory("CAT4,408"), DisplayName("4504"), Description("4504")]
		[ReadOnly(true),
		Browsable(true)]
		public bool ScannerReady
		{
			get{ return scannerReady; }
		}//ScannerReady

		[GlobalizedCategory("CAT4,408"), DisplayName("4505"), Description("4505")]
		[ReadOnly(true),
		Browsable(true)]
		public bool PrintStart
		{
			get{ return printStart; }
		}//PrintStart

		[GlobalizedCategory("CAT4,408"), DisplayName("1471"), Description("1471")]
		[ReadOnly(true),
		Browsable(true)]
		public bool Enable
		{
			get{ return enable; }
		}//Enable

		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(false)]
		public int TriggerMode
		{
			get{ return triggerMode; }
			set{ triggerMode = value; }
		}//TriggerMode

		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public int VectorMemory
		{
			get{ return vectorMemory; }
		}//VectorMemory

		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public int VectorCount
		{
			get{ return vectorCount; }
		}//VectorCount
		#endregion //ObreRen
		#region Motion Offsets, Gain, and Rotation
		/// <summary>
		/// Laser X motion axis offset for all motion objects displayed from the device.
		/// </summary>
		/// <value><like type="double"/></value>
		/// <remarks>
		/// Retrieve the current X offset from the canvas origin to the laser X axis.
		/// </remarks>
		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public override double XOffset 
		{
			// PropertiesToBytes reads this property when it writes the XOffset record, so a value
			// set here goes out in the next serialization.
			get{return xOffset;}
			set{xOffset = value;}
		}//XOffset

		/// <summary>
		/// Laser Y motion axis offset for all motion objects displayed from the device.
		/// </summary>
		/// <value><like type="double"/></value>
		/// <remarks>
		/// Retrieve the current Y offset from the canvas origin to the laser Y axis.
		/// </remarks>
		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public override double YOffset
		{
			get{return yOffset;}
			set{yOffset = value;}
		}//YOffset

		/// <summary>
		/// Rotation between the laser axes and the canvas axes.
		/// </summary>
		/// <value><like type="double"/></value>
		/// <remarks>
		/// Retrieve the rotation from the canvas axes to the laser axes.
		/// </remarks>
		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public override double Rotation
		{
			get{return rotation;}
			set{rotation = value;}
		}//Rotation

		/// <summary>
		/// Gain in the x motion axis.
		/// </summary>
		/// <value><like type="double"/></value>
		/// <remarks>
		/// Retrieve the gain applied to the laser x axis commands.
		/// </remarks>
		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public override double XGain
		{
			get{return xGain;}
			set{xGain = value;}
		}//XGain

		/// <summary>
		/// Gain in the y motion axis.
		/// </summary>
		/// <value><like type="double"/></value>
		/// <remarks>
		/// Retrieve the gain applied to the laser y axis commands.
		/// </remarks>
		[GlobalizedCategory("CAT4,408")]
		[ReadOnly(true),
		Browsable(true)]
		public override double YGain
		{
			get{return yGain;}
			set{yGain = value;}
		}//YGain
		#endregion //Motion Offsets, Gain, and Rotation

		#endregion //Attributes
		#region Services
		/// <summary>
		/// Adds five to the count from the caller and returns it. A count of 10 comes back as 15.
		/// The figure must stay in step with what PropertiesToBytes writes, so the buffer and jump
		/// table it sizes hold every record.
		/// </summary>
		public override int NumProperties(int ACount)
		{
			// The five increments match the five records PropertiesToBytes writes (XOffset,
			// YOffset, XGain, YGain, Rotation); a record added there needs one more increment
			// here.
			++ACount;
			++ACount;
			++ACount;
			++ACount;
			++ACount;

			return ACount;
		}//NumProperties

		protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			// Names are compared by string.Equals, which is ordinal and case-sensitive, so
			// "softwarerevision" falls through to the base; the first matching name returns at
			// once.
			if(propRecord.propertyName.Equals("SoftwareRevision"))
			{
				// UnicodeEncoding decodes UTF-16 little-endian and size counts bytes, so a
				// seven-character value spans 14 bytes starting at dataOffset.
				softwareRevision = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//SoftwareRevision
			if(propRecord.propertyName.Equals("Configuration"))
			{
				configuration = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//Configuration
			if(propRecord.propertyName.Equals("ManufacturerSerialNumber"))
			{
				manufacturerSerialNumber = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//ManufacturerSerialNumber
			if(propRecord.propertyName.Equals("MACAddress"))
			{
				macAddress = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//MACAddress
			if(propRecord.propertyName.Equals("NetMask"))
			{
				// IPAddress.Parse throws FormatException on text that is not an address; the
				// exception leaves netMask as it was and is not caught here.
				netMask = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//NetMask
			if(propRecord.propertyName.Equals("DHCPEnabled"))
			{
				// BitConverter.ToBoolean reads the single byte at dataOffset, and any nonzero byte
				// gives true; size is not consulted.
				dhcpEnabled = BitConverter.ToBoolean(byteArray,
					propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//DHCPEnabled
			if(propRecord.propertyName.Equals("IPAddress"))
			{
				deviceIPAddress = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//IPAddress
			if(propRecord.propertyName.Equals("ClientIPAddress"))
			{
				clientIPAddress = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//ClientIPAddress
			if(propRecord.propertyName.Equals("AdapterName"))
			{
				adapterName = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//AdapterName
			if(propRecord.propertyName.Equals("AdapterFriendlyName"))
			{
				adapterFriendlyName = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//AdapterFriendlyName
			if(propRecord.propertyName.Equals("AdapterDescription"))
			{
				adapterDescription = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//AdapterDescription
			if(propRecord.propertyName.Equals("DNSSuffix"))
			{
				dnsSuffix = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//DNSSuffix
			if(propRecord.propertyName.Equals("AdapterMACAddress"))
			{
				adapterMACAddress = new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size);
				return LECResponse.NO_ERROR;
			}//AdapterMACAddress
			if(propRecord.propertyName.Equals("AdapterDHCPEnabled"))
			{
				adapterDHCPEnabled = BitConverter.ToBoolean(byteArray,
					propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//AdapterDHCPEnabled
			if(propRecord.propertyName.Equals("Wireless"))
			{
				wireless = BitConverter.ToBoolean(byteArray,
					propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//Wireless
			if(propRecord.propertyName.Equals("AdapterFirstIP"))
			{
				adapterFirstIP = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//FirstIP
			if(propRecord.propertyName.Equals("AdapterFirstNetmask"))
			{
				adapterFirstNetmask = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//AdapterFirstNetmask
			if(propRecord.propertyName.Equals("AdapterFirstGateway"))
			{
				adapterFirstGateway = IPAddress.Parse(new UnicodeEncoding().GetString(byteArray,
					propRecord.dataOffset,propRecord.size));
				return LECResponse.NO_ERROR;
			}//AdapterFirstGateway
			if(propRecord.propertyName.Equals("XOffset"))
			{
				xOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//XOffset
			if(propRecord.propertyName.Equals("YOffset"))
			{
				yOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//YOffset
			if(propRecord.propertyName.Equals("Rotation"))
			{
				rotation = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//Rotation
			if(propRecord.propertyName.Equals("XGain"))
			{
				xGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//XGain
			if(propRecord.propertyName.Equals("YGain"))
			{
				yGain = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//YGain
			if(propRecord.propertyName.Equals("PrintReady"))
			{
				printReady = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//PrintReady
			if(propRecord.propertyName.Equals("ScannerReady"))
			{
				scannerReady = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//ScannerReady
			if(propRecord.propertyName.Equals("PrintStart"))
			{
				printStart = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//PrintStart
			if(propRecord.propertyName.Equals("Enable"))
			{
				enable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//Enable
			if(propRecord.propertyName.Equals("TriggerMode"))
			{
				// BitConverter.ToInt32 reads four bytes at dataOffset in host byte order; a value
				// of 1 on a little-endian host arrives as bytes 01 00 00 00.
				triggerMode = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//TriggerMode
			if(propRecord.propertyName.Equals("VectorMemory"))
			{
				vectorMemory = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//VectorMemory
			if(propRecord.propertyName.Equals("VectorCount"))
			{
				vectorCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//VectorCount
			// The four canvas bounds read below are the values CanvasSize is built from and that
			// Copy compares.
			if(propRecord.propertyName.Equals("XMinCanvas"))
			{
				xMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//XMinCanvas
			if(propRecord.propertyName.Equals("XMaxCanvas"))
			{
				xMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//XMaxCanvas
			if(propRecord.propertyName.Equals("YMinCanvas"))
			{
				yMinCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//YMinCanvas
			if(propRecord.propertyName.Equals("YMaxCanvas"))
			{
				yMaxCanvas = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.NO_ERROR;
			}//YMaxCanvas
			
			// Unmatched names go to the base class, so a name handled above is never seen by the
			// base even if it knows the same name.
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}//PropertyFromBytes

		public override int PropertiesToBytes(ref byte[] byteArray, String structName, 
			Int32 arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// Holds the bytes of one value at a time; each BitConverter.GetBytes call on a double
			// gives eight bytes.
			byte []tmpByteArray = null;

			tmpByteArray = BitConverter.GetBytes(XOffset);
			// The jump table start, properties start and record count are passed by reference, so
			// each call continues from where the previous one left them.
			objutils.GetPropertyHeaders(ref byteArray, structName, "XOffset",
				ref tmpByteArray, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
			tmpByteArray = BitConverter.GetBytes(YOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YOffset",
				ref tmpByteArray, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
			tmpByteArray = BitConverter.GetBytes(XGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XGain",
				ref tmpByteArray, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
			tmpByteArray = BitConverter.GetBytes(YGain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YGain",
				ref tmpByteArray, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);
			tmpByteArray = BitConverter.GetBytes(Rotation);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Rotation",
				ref tmpByteArray, arrayRank, ref jumpTableStart,
				ref propertiesStart, ref numProperties);

			// The base records follow the five written here, and its return value is what the
			// caller gets.
			return base.PropertiesToBytes(ref byteArray, structName, arrayRank,
				ref jumpTableStart,	ref propertiesStart, ref numProperties);
		}//PropertiesToBytes
		//---------------------------------------------------------------------------------
		public override void ManageBrowsableProps()
		{
			// Adds nothing to the base behaviour.
			base.ManageBrowsableProps ();
		}//ManageBrowsableProps

		internal override LECResponse SetDeviceConfigMode(bool disconnectStreamConnection)
		{
			// A second call leaves the flag set and still returns NO_ERROR;
			// disconnectStreamConnection has no effect in this method.
			if(inConfigMode == false)
			{
				inConfigMode = true;
			}//if(inConfigMode == false)

			return LECResponse.NO_ERROR;
		}//SetDeviceConfigMode
		internal override LECResponse ReleaseDeviceConfigMode()
		{
			// Clears the flag whether or not it was set, so calls need not be paired.
			inConfigMode = false;

			return LECResponse.NO_ERROR;
		}//ReleaseDeviceConfigMode

		public override LECResponse SoftBoot()
		{
			return LECResponse.NO_ERROR;
		}//SoftBoot

		public override LECResponse SetDeviceName(String name, ref Boolean restartRequired)
		{
			LECResponse returnValue = LECResponse.NO_ERROR;

			return returnValue;
		}//SetDeviceName

		public override LECResponse SetDeviceIP(String ip)
		{
			LECResponse returnValue = LECResponse.NO_ERROR;
			
			return returnValue;
		}//SetDeviceIP

		public override LECResponse GetDeviceIP(ref String ip)
		{
			return LECResponse.NO_ERROR;
		}//GetDeviceIP
		
		public override LECResponse SetDeviceSubnetMask(String mask)
		{
			return LECResponse.NO_ERROR;
		}//SetDeviceSubnetMask

		public override LECResponse GetDeviceSubnetMask(ref String mask)
		{
			return LECResponse.NO_ERROR;
		}//GetDeviceSubnetMask

		public override LECResponse SetDeviceGateway(String gateway)
		{
			return LECResponse.NO_ERROR;
		}//SetDeviceGateway
		
		public override LECResponse GetDeviceGateway(ref String gateway)
		{
			return LECResponse.NO_ERROR;
		}//GetDeviceGateway

		public override LECResponse SetDeviceDHCPMode(DHCPModeType mode)
		{
			return LECResponse.NO_ERROR;
		}//SetDeviceDHCPMode
		
		public override LECResponse GetDeviceDHCPMode(ref DHCPModeType mode)
		{
			return LECResponse.NO_ERROR;
		}//GetDeviceDHCPMode

		private LECResponse GetLocalIPAddress(String appPath, 
			String adapterDescription, String cardIPAddress, String cardNetmask,
			ref String localIPAddress)
		{
			return LECResponse.NO_ERROR;
		}//GetLocalIPAddress

		/// <summary>
		/// C# requires every out parameter to be assigned before return, so each gets a neutral
		/// value.
		/// </summary>
		internal override LECResponse GetDeviceMOTFSettings(out MOTFMode motfMode, out Boolean dualEncoders, out Double encoder1Cal, out Double encoder2Cal, out Int32 motfDirection, out Double xCircleCenter, out Double yCircleCenter)
		{
			// Callers see disabled mode, unit calibrations, direction 0 and a zero circle centre
			// together with MOTF_NOT_SUPPORTED.
			motfMode = MOTFMode.DisabledForAllFiles;
			dualEncoders = false;
			encoder1Cal = 1;
			encoder2Cal = 1;
			motfDirection = 0;
			xCircleCenter = 0;
			yCircleCenter = 0;
			return(LECResponse.MOTF_NOT_SUPPORTED);
		}//GetDeviceMOTFSettings
		#endregion //Services
		protected override string GetDeviceID()
		{
			// The device ID is the MAC text from the last MACAddress record or Copy, not a value
			// computed here.
			return macAddress;
		}//GetDeviceID

		/// <summary>
		/// Overwrites this instance's fields with those of src and returns true when any compared
		/// field differed, so a caller can tell whether a refresh is needed.
		/// </summary>
		protected override Boolean Copy(DetectedDeviceObreRen src)
		{
			Boolean returnValue = false;
			Boolean changedToConfigMode = false;
			Boolean changedToAvailable = false;

			// These three are copied without being compared, so a change in them alone never makes
			// Copy return true.
			firstPort = src.firstPort;
			clientPort = src.clientPort;
			// String.Copy makes a new string instance with the same characters.
			macAddress = String.Copy(src.macAddress);

			// Any state difference counts as a change; the checks inside only decide whether the
			// default motion system must be switched afterwards.
			if(stateCode != src.stateCode) 
			{
				returnValue = true;
				// For example, going from CONFIG_MODE_NO_STREAMING to AVAILABLE sets
				// changedToConfigMode, so the MarkLoop branch below runs.
				if(stateCode == ConnectionStatus.CONFIG_MODE_NO_STREAMING &&
					src.stateCode == ConnectionStatus.AVAILABLE)
				{changedToConfigMode = true;}

				// The else-if is tied only to this second test: UNKNOWN to AVAILABLE sets
				// changedToConfigMode, and AVAILABLE to UNKNOWN sets changedToAvailable; other
				// moves set neither flag.
				if(stateCode == ConnectionStatus.UNKNOWN &&
					src.stateCode == ConnectionStatus.AVAILABLE)
				{changedToConfigMode = true;}
					else if(stateCode == ConnectionStatus.AVAILABLE &&
					src.stateCode == ConnectionStatus.UNKNOWN)
				{changedToAvailable = true;}
			}//if(stateCode != src.stateCode) 
			// Assigned after the comparisons, since they read the old state.
			stateCode = src.stateCode;

			// Each compare comes before its assignment; swapping the two lines would always find
			// the values equal.
			if(!adapterName.Equals(src.adapterName)){returnValue = true;}
			adapterName = string.Copy(src.adapterName);
			if(!adapterFriendlyName.Equals(src.adapterFriendlyName)){returnValue = true;}
			adapterFriendlyName = string.Copy(src.adapterFriendlyName);
			if(!adapterDescription.Equals(src.adapterDescription)){returnValue = true;}
			adapterDescription = string.Copy(src.adapterDescription);
			if(!dnsSuffix.Equals(src.dnsSuffix)){returnValue = true;}
			dnsSuffix = string.Copy(src.dnsSuffix);
			if(!adapterMACAddress.Equals(src.adapterMACAddress)){returnValue = true;}
			adapterMACAddress = string.Copy(src.adapterMACAddress);
			if(adapterDHCPEnabled != src.adapterDHCPEnabled){returnValue = true;}
			adapterDHCPEnabled = src.adapterDHCPEnabled;
			if(wireless != src.wireless){returnValue = true;}
			wireless = src.wireless;
			// Addresses are compared by their text, so two separate IPAddress objects holding the
			// same address count as equal.
			if(!adapterFirstIP.ToString().Equals(src.adapterFirstIP.ToString())){returnValue = true;}
			adapterFirstIP = src.adapterFirstIP;
			if(!adapterFirstNetmask.ToString().Equals(src.adapterFirstNetmask.ToString())){returnValue = true;}
			adapterFirstNetmask = src.adapterFirstNetmask;
			if(!adapterFirstGateway.ToString().Equals(src.adapterFirstGateway.ToString())){returnValue = true;}
			adapterFirstGateway = src.adapterFirstGateway;
			if(!deviceIPAddress.ToString().Equals(src.deviceIPAddress.ToString())){returnValue = true;}
			deviceIPAddress = src.deviceIPAddress;
			if(!netMask.ToString().Equals(src.netMask.ToString())){returnValue = true;}
			netMask = src.netMask;
			if(dhcpEnabled != src.dhcpEnabled){returnValue = true;}
			dhcpEnabled = src.dhcpEnabled;
			if(!clientIPAddress.ToString().Equals(src.clientIPAddress.ToString())){returnValue = true;}
			// Reads src through its ClientIPAddress property, which returns the same field the
			// comparison above used.
			clientIPAddress = src.ClientIPAddress;
			if(!softwareRevision.Equals(src.softwareRevision)){returnValue = true;}
			softwareRevision = src.softwareRevision;
			// Equals is called on this instance's value, so a null manufacturerSerialNumber here
			// would throw NullReferenceException.
			if(!manufacturerSerialNumber.Equals(src.manufacturerSerialNumber)){returnValue = true;}
			manufacturerSerialNumber = src.manufacturerSerialNumber;
			if(!configuration.Equals(src.configuration)){returnValue = true;}
			configuration = src.configuration;

			// Status values are compared one by one, so any single difference, such as vectorCount
			// going from 3 to 4, makes Copy return true.
			if(vectorCount != src.vectorCount){returnValue = true;}
			vectorCount = src.vectorCount;
			if(vectorMemory != src.vectorMemory){returnValue = true;}
			vectorMemory = src.vectorMemory;
			if(triggerMode != src.triggerMode){returnValue = true;}
			triggerMode = src.triggerMode;

			if(enable != src.enable){returnValue = true;}
			enable = src.enable;
			if(printReady != src.printReady){returnValue = true;}
			printReady = src.printReady;
			if(scannerReady != src.scannerReady){returnValue = true;}
			scannerReady = src.scannerReady;
			if(printStart != src.printStart){returnValue = true;}
			printStart = src.printStart;

			// Doubles are compared with exact inequality, so even a tiny rounding difference
			// counts as a change.
			if(xMinCanvas != src.xMinCanvas){returnValue = true;}
			xMinCanvas = src.xMinCanvas;
			if(xMaxCanvas != src.xMaxCanvas){returnValue = true;}
			xMaxCanvas = src.xMaxCanvas;
			if(yMinCanvas != src.yMinCanvas){returnValue = true;}
			yMinCanvas = src.yMinCanvas;
			if(yMaxCanvas != src.yMaxCanvas){returnValue = true;}
			yMaxCanvas = src.yMaxCanvas;

			// Runs after every field has been copied, so CanvasSize is read only once the canvas
			// bounds have been taken from src.
			if(changedToConfigMode)
			{
				// Changes the library-wide default motion object, so the effect reaches every user
				// of DefaultMotion, not just this device.
				MotionConfig motion = LECLibrary.Instance.DefaultMotion;
				motion.SystemType = MotionSystemType.MarkLoop;
				// The virtual canvas takes the device canvas bounds only on this branch; the Galvo
				// branch leaves the virtual canvas as it was.
				motion.VirtualCanvasSize.Copy(CanvasSize);
				// The option change event reports that the default motion system changed, so
				// listeners can reread it.
				LECLibrary.Instance.OptionsChangeEvent(this, 
					new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
			}
			else if(changedToAvailable)
			{
				MotionConfig motion = LECLibrary.Instance.DefaultMotion;
				// Only the system type is switched back here, with the same option change event
				// raised afterwards.
				motion.SystemType = MotionSystemType.Galvo;
				LECLibrary.Instance.OptionsChangeEvent(this,
					new LECOptionEventArgs(LECOptionsType.DefaultMotionSystem));
			}//if(changedToConfigMode)

			return returnValue;
		}//Copy
	}//Class DetectedDeviceObreRen
	#endregion //DetectedDeviceImage
}//namespace CalriNo.MarkerLib.NET
