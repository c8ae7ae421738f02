/*
 * Holds the mode and baud rate of three serial ports for one device as an object edited in a
 * property grid, and tracks which values differ from those given at construction. The constructor
 * copies each value into both the live field and its original field; each COMnMode or COMnBaud
 * setter then recomputes that value's Invalid flag against the original. MotionPort,
 * MotionPortLimited and MotionBaud read and write whichever port is in LaserMotors mode.
 * ManageBrowsableProps chooses, from license and model, which of these properties the grid shows,
 * and must be called again after changes that should alter what is shown.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET {
	internal sealed class COMPortRecord : GlobalizedObject {
		/// <summary>
		/// Read in the constructor; ManageBrowsableProps changes the Browsable state of entries in
		/// it by property name, so those names must match the properties declared here.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;

		#region Enums
		/// <summary>
		/// Values equal the port number; Disabled (0) means no port is in LaserMotors mode.
		/// </summary>
		internal enum FullCOMPorts {
			Disabled = 0,
			COM1 = 1,
			COM2 = 2,
			COM3 = 3
		}
		/// <summary>
		/// Subset used on hardware where only COM1 can carry the motion port.
		/// </summary>
		internal enum LimitedCOMPorts {
			Disabled = 0,
			COM1 = 1
		}
		/// <summary>
		/// Each value equals the bit rate it names, so casting gives the rate directly, e.g.
		/// (int)BaudRate.Baud9600 is 9600.
		/// </summary>
		internal enum BaudRate {
			Baud110 = 110,
			Baud300 = 300,
			Baud600 = 600,
			Baud1200 = 1200,
			Baud2400 = 2400,
			Baud4800 = 4800,
			Baud9600 = 9600,
			Baud14400 = 14400,
			Baud19200 = 19200,
			Baud38400 = 38400,
			Baud56000 = 56000,
			Baud57600 = 57600,
			Baud115200 = 115200,
			Baud128000 = 128000,
			Baud256000 = 256000
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Fields are assigned directly rather than through the setters, so no duplicate modes are
		/// cleared here and all Invalid flags stay false; the original fields snapshot these values
		/// for later comparison.
		/// </summary>
		internal unsafe COMPortRecord(HardwareModel model, LECLicenseVersion license,
			LECCOMPortMode com1Mode, BaudRate com1Baud,
			LECCOMPortMode com2Mode, BaudRate com2Baud,
			LECCOMPortMode com3Mode, BaudRate com3Baud) {
			instanceProperties = TypeDescriptor.GetProperties(this);
			this.model = model;
			this.license = license;
			this.com1Mode = com1Mode;
			this.com2Mode = com2Mode;
			this.com3Mode = com3Mode;
			this.com1Baud = com1Baud;
			this.com2Baud = com2Baud;
			this.com3Baud = com3Baud;
			originalCOM1Mode = this.com1Mode;
			originalCOM1Baud = this.com1Baud;
			originalCOM2Mode = this.com2Mode;
			originalCOM2Baud = this.com2Baud;
			originalCOM3Mode = this.com3Mode;
			originalCOM3Baud = this.com3Baud;
		}
		#endregion

		#region General Properties

		//this field allows us to associate an instance with a parent class
		private object owner;
		[Browsable(false)]
		public object Owner {
			get { return this.owner; }
			set { this.owner = value; }
		}

		private HardwareModel model;
		[Browsable(false)]
		public HardwareModel Model {
			get { return this.model; }
			set { this.model = value; }
		}
		private LECLicenseVersion license = LECLicenseVersion.Flexdetector;
		[Browsable(false)]
		public LECLicenseVersion License {
			get { return this.license; }
			set { this.license = value; }
		}
		#endregion

		#region FD Properties
		private LECCOMPortMode com1Mode = LECCOMPortMode.Disabled;
		private BaudRate com1Baud = BaudRate.Baud9600;
		private LECCOMPortMode com2Mode = LECCOMPortMode.Disabled;
		private BaudRate com2Baud = BaudRate.Baud9600;
		private LECCOMPortMode com3Mode = LECCOMPortMode.Disabled;
		private BaudRate com3Baud = BaudRate.Baud9600;

		[GlobalizedCategory("CAT1,3649")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4045"),
		Description("4045")]
		public FullCOMPorts MotionPort {
			// Ports are checked in order 1, 2, 3 and the first LaserMotors port wins; if COM2 and
			// COM3 were both passed in as LaserMotors, this returns COM2.
			get {
				if (this.com1Mode == LECCOMPortMode.LaserMotors) {
					return FullCOMPorts.COM1;
				}
				else if (this.com2Mode == LECCOMPortMode.LaserMotors) {
					return FullCOMPorts.COM2;
				}
				else if (this.com3Mode == LECCOMPortMode.LaserMotors) {
					return FullCOMPorts.COM3;
				}
				else {
					return FullCOMPorts.Disabled;
				}
			}
			// Goes through the COMnMode setters so Invalid flags are updated and any other
			// LaserMotors port is disabled; Disabled clears only the first LaserMotors port found.
			set {
				switch (value) {
					case FullCOMPorts.Disabled:
						if (this.com1Mode == LECCOMPortMode.LaserMotors) {
							this.COM1Mode = LECCOMPortMode.Disabled;
						}
						else if (this.com2Mode == LECCOMPortMode.LaserMotors) {
							this.COM2Mode = LECCOMPortMode.Disabled;
						}
						else if (this.com3Mode == LECCOMPortMode.LaserMotors) {
							this.COM3Mode = LECCOMPortMode.Disabled;
						}
						break;
					case FullCOMPorts.COM1:
						this.COM1Mode = LECCOMPortMode.LaserMotors;
						break;
					case FullCOMPorts.COM2:
						this.COM2Mode = LECCOMPortMode.LaserMotors;
						break;
					case FullCOMPorts.COM3:
						this.COM3Mode = LECCOMPortMode.LaserMotors;
						break;
				}
			}
		}
		[GlobalizedCategory("CAT1,3649")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4045"),
		Description("4045")]
		public LimitedCOMPorts MotionPortLimited {
			// Only COM1 is checked, so a LaserMotors port on COM2 or COM3 reads as Disabled here.
			get {
				if (this.com1Mode == LECCOMPortMode.LaserMotors) {
					return LimitedCOMPorts.COM1;
				}
				else {
					return LimitedCOMPorts.Disabled;
				}
			}
			set {
				switch (value) {
					// Still searches all three ports, so this can clear a COM2 or COM3 LaserMotors
					// port that the getter does not report.
					case LimitedCOMPorts.Disabled:
						if (this.com1Mode == LECCOMPortMode.LaserMotors) {
							this.COM1Mode = LECCOMPortMode.Disabled;
						}
						else if (this.com2Mode == LECCOMPortMode.LaserMotors) {
							this.COM2Mode = LECCOMPortMode.Disabled;
						}
						else if (this.com3Mode == LECCOMPortMode.LaserMotors) {
							this.COM3Mode = LECCOMPortMode.Disabled;
						}
						break;
					case LimitedCOMPorts.COM1:
						this.COM1Mode = LECCOMPortMode.LaserMotors;
						break;
				}
			}
		}
		[GlobalizedCategory("CAT1,3649")]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("502"),
		Description("502"),
		TypeConverter(typeof(BaudRateConverter))]
		public BaudRate MotionBaud {
			// Baud of the first LaserMotors port; with no such port it returns Baud9600, which is
			// not stored in any field.
			get {
				if (this.com1Mode == LECCOMPortMode.LaserMotors) {
					return this.com1Baud;
				}
				else if (this.com2Mode == LECCOMPortMode.LaserMotors) {
					return this.com2Baud;
				}
				else if (this.com3Mode == LECCOMPortMode.LaserMotors) {
					return this.com3Baud;
				}
				else {
					return BaudRate.Baud9600;
				}
			}
			// When no port is in LaserMotors mode the value is not stored.
			set {
				if (this.com1Mode == LECCOMPortMode.LaserMotors) {
					this.COM1Baud = value;
				}
				else if (this.com2Mode == LECCOMPortMode.LaserMotors) {
					this.COM2Baud = value;
				}
				else if (this.com3Mode == LECCOMPortMode.LaserMotors) {
					this.COM3Baud = value;
				}
			}
		}

		[GlobalizedCategory("CAT2,4041")]
		[TypeConverter(typeof(LECCOMPortModeConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4044"),
		Description("4044")]
		public LECCOMPortMode COM1Mode {
			get { return this.com1Mode; }
			// Any other port already holding the new mode is set to Disabled through its field,
			// not its setter, so it does not cascade further. Example: COM1 Disabled, COM2
			// LaserMotors with LaserMotors as its original; setting COM1 to LaserMotors disables
			// COM2 and sets com2ModeInvalid true. Setting Disabled leaves other Disabled ports as
			// they are.
			set {
				this.com1Mode = value;
				// Compares against the constructor snapshot, so changing a value back to its
				// original clears the flag.
				com1ModeInvalid = this.com1Mode != this.originalCOM1Mode;
				if (com2Mode == com1Mode) {
					this.com2Mode = LECCOMPortMode.Disabled;
					com2ModeInvalid = this.com2Mode != this.originalCOM2Mode;
				}
				if (com3Mode == com1Mode) {
					this.com3Mode = LECCOMPortMode.Disabled;
					com3ModeInvalid = this.com3Mode != this.originalCOM3Mode;
				}
			}
		}
		[GlobalizedCategory("CAT2,4041")]
		[TypeConverter(typeof(BaudRateConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("502"),
		Description("502")]
		public BaudRate COM1Baud {
			get { return this.com1Baud; }
			// Baud rates are not checked against other ports; several ports may share a rate.
			set {
				this.com1Baud = value;
				com1BaudInvalid = this.com1Baud != this.originalCOM1Baud;
			}
		}

		[GlobalizedCategory("CAT3,4042")]
		[TypeConverter(typeof(LECCOMPortModeConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4044"),
		Description("4044")]
		public LECCOMPortMode COM2Mode {
			get { return this.com2Mode; }
			set {
				// Same clearing rule as COM1Mode, applied from COM2's side.
				this.com2Mode = value;
				com2ModeInvalid = this.com2Mode != this.originalCOM2Mode;
				if (com1Mode == com2Mode) {
					this.com1Mode = LECCOMPortMode.Disabled;
					com1ModeInvalid = this.com1Mode != this.originalCOM1Mode;
				}
				if (com3Mode == com2Mode) {
					this.com3Mode = LECCOMPortMode.Disabled;
					com3ModeInvalid = this.com3Mode != this.originalCOM3Mode;
				}
			}
		}
		[GlobalizedCategory("CAT3,4042")]
		[TypeConverter(typeof(BaudRateConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("502"),
		Description("502")]
		public BaudRate COM2Baud {
			get { return this.com2Baud; }
			set {
				this.com2Baud = value;
				com2BaudInvalid = this.com2Baud != this.originalCOM2Baud;
			}
		}

		[GlobalizedCategory("CAT4,4043")]
		[TypeConverter(typeof(LECCOMPortModeConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("4044"),
		Description("4044")]
		public LECCOMPortMode COM3Mode {
			get { return this.com3Mode; }
			set {
				// Same clearing rule as COM1Mode, applied from COM3's side.
				this.com3Mode = value;
				com3ModeInvalid = this.com3Mode != this.originalCOM3Mode;
				if (com1Mode == com3Mode) {
					this.com1Mode = LECCOMPortMode.Disabled;
					com1ModeInvalid = this.com1Mode != this.originalCOM1Mode;
				}
				if (com2Mode == com3Mode) {
					this.com2Mode = LECCOMPortMode.Disabled;
					com2ModeInvalid = this.com2Mode != this.originalCOM2Mode;
				}
			}
		}
		[GlobalizedCategory("CAT4,4043")]
		[TypeConverter(typeof(BaudRateConverter))]
		[Browsable(true),
		ReadOnly(false),
		DisplayName("502"),
		Description("502")]
		public BaudRate COM3Baud {
			get { return this.com3Baud; }
			set {
				this.com3Baud = value;
				com3BaudInvalid = this.com3Baud != this.originalCOM3Baud;
			}
		}
		#endregion

		#region Generic Methods
		/// <summary>
		/// Current values go through the constructor, so the clone's originals are this record's
		/// current values and every Invalid flag on the clone starts false.
		/// </summary>
		public COMPortRecord Clone() {
			COMPortRecord tmpClone = new COMPortRecord(this.model, this.license,
				COM1Mode, COM1Baud, COM2Mode, COM2Baud, COM3Mode, COM3Baud);
			tmpClone.Owner = this.Owner;
			return tmpClone;
		}

		/// <summary>
		/// Owner is compared by reference because both sides are typed object; license, originals
		/// and Invalid flags are not compared.
		/// </summary>
		public bool Equals(COMPortRecord src) {
			// if not the same owners, return false
			if (src.Owner != this.Owner) return false;
			// if there are conflicting types, return false
			if (src.model != this.model) return false;

			if (src.com1Mode != this.com1Mode) return false;
			if (src.com1Baud != this.com1Baud) return false;
			if (src.com2Mode != this.com2Mode) return false;
			if (src.com2Baud != this.com2Baud) return false;
			if (src.com3Mode != this.com3Mode) return false;
			if (src.com3Baud != this.com3Baud) return false;

			return true;
		}

		// reset the original values
		internal LECCOMPortMode originalCOM1Mode;
		internal BaudRate originalCOM1Baud;
		internal LECCOMPortMode originalCOM2Mode;
		internal BaudRate originalCOM2Baud;
		internal LECCOMPortMode originalCOM3Mode;
		internal BaudRate originalCOM3Baud;

		/// <summary>
		/// True when the current value differs from its original; only the property setters change
		/// them.
		/// </summary>
		public bool com1ModeInvalid;
		public bool com2ModeInvalid;
		public bool com3ModeInvalid;
		public bool com1BaudInvalid;
		public bool com2BaudInvalid;
		public bool com3BaudInvalid;

		/// <summary>
		/// For the four listed licenses the per-port properties are shown, with COM2 and COM3 only
		/// on FD_4, FD_16 and FD_BDC. For other licenses the per-port properties are hidden and a
		/// single motion view is shown: MotionPort on those models, MotionPortLimited on the rest.
		/// </summary>
		public void ManageBrowsableProps() {
			if (License != LECLicenseVersion.FlexdetectorXL &&
				License != LECLicenseVersion.FlexDetectorMServer &&
				License != LECLicenseVersion.FlexdetectorCorroTranspo &&
				License != LECLicenseVersion.Flexdetector) {
				// where limitations exist, restrict the motion port
				if (model == HardwareModel.FD_4 || model == HardwareModel.FD_16 || model == HardwareModel.FD_BDC) {
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited", false, ref instanceProperties);
					// MotionBaud is visible only while a port is selected, e.g. MotionPort COM2
					// shows it; the choice is made at call time.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", (MotionPort == FullCOMPorts.Disabled) ? false : true, ref instanceProperties);
				}
				else {
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", (MotionPortLimited == LimitedCOMPorts.Disabled) ? false : true, ref instanceProperties);
				}
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Mode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Baud", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Mode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Baud", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Mode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Baud", false, ref instanceProperties);
			}
			else {
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Mode", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Baud", true, ref instanceProperties);
				if (model == HardwareModel.FD_4 || model == HardwareModel.FD_16 || model == HardwareModel.FD_BDC) {
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Mode", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Baud", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Mode", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Baud", true, ref instanceProperties);
				}
				else {
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Mode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Baud", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Mode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Baud", false, ref instanceProperties);
				}
			}
			// Clears cached descriptors for this instance so a property grid reads the changed
			// Browsable states.
			TypeDescriptor.Refresh(this);
		}
		#endregion
	}
}
