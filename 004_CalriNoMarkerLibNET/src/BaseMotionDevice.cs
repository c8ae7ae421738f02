/*
 * Holds the configuration of a stepper-motion controller device so it can be edited in a property
 * grid and saved to or loaded from a named-record byte format. Each setting has a private backing
 * field behind a public property. Numeric setters clamp or reject input against limit fields, and
 * many getters clamp again and write the result back, so a limit changed later takes effect on the
 * next read. PropertiesToBytes encodes a fixed list of properties by name, PropertyFromBytes
 * decodes one named record at a time back into a device, and NumProperties reports how many
 * records the writer emits. ManageBrowsableProps relabels grid items and shows or hides them from
 * the current motor type, comm port, encoder and limit settings, and Copy transfers stored values
 * from another device.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Values reach callers only through the properties below, whose accessors hold the range
	/// rules. Grid categories, names and descriptions are given as numeric string IDs, and the
	/// globalized attributes resolve them through the GlobalizedObject base.
	/// </summary>
	[TypeConverter(typeof(BaseMotionDeviceConverter))]
	public class BaseMotionDevice : GlobalizedObject
	{
		/// <summary>
		/// Filled once in the constructor and later edited by reference in ManageBrowsableProps, so
		/// each instance carries its own grid labels and visibility flags.
		/// </summary>
		private PropertyDescriptorCollection	instanceProperties;

		// Controller - general configuration
		MotionControllerType	controllerType;
		/// <summary>
		/// Starts at 0, below the default MinMicrostepResolution of 1, so the first read through
		/// XMicrostepResolution raises it to 1 and stores that.
		/// </summary>
		int						xMicrostepResolution = 0;
		/// <summary>
		/// Same start as the X axis: the first read through YMicrostepResolution lifts 0 to the
		/// current minimum.
		/// </summary>
		int						yMicrostepResolution = 0;
		/// <summary>
		/// Starts at 0, outside the 1..100 range the setter accepts; it stays 0 until a value in
		/// range is assigned, because this getter does no clamping.
		/// </summary>
		int						xHoldCurrent = 0;
		/// <summary>
		/// Same 1..100 acceptance rule as the hold current; 0 until a valid value is set.
		/// </summary>
		int						xRunCurrent = 0;
		/// <summary>
		/// Y-axis counterpart of xHoldCurrent, with the same 1..100 acceptance rule.
		/// </summary>
		int						yHoldCurrent = 0;
		/// <summary>
		/// Y-axis counterpart of xRunCurrent, with the same 1..100 acceptance rule.
		/// </summary>
		int						yRunCurrent = 0;
		bool					enableSoftAbort = false;
		bool					preambleOnConnect = false;

		// Controller - Laser-specific configuration
		bool					encoderEnable = false;
		/// <summary>
		/// 0 lies inside the default deadband range, because minDeadband is also 0, so the first
		/// read leaves it unchanged.
		/// </summary>
		int						xDeadband = 0;
		/// <summary>
		/// Shares the deadband bounds with the X axis.
		/// </summary>
		int						yDeadband = 0;
		/// <summary>
		/// Shares the stall-factor bounds with the Y axis; 0 equals the default minimum, so nothing
		/// is adjusted on first read.
		/// </summary>
		int						xStallFactor = 0;
		/// <summary>
		/// Same bounds as xStallFactor.
		/// </summary>
		int						yStallFactor = 0;
		/// <summary>
		/// Plain flag; only its grid visibility depends on other settings.
		/// </summary>
		bool					xPositionMaintain = false;
		bool					yPositionMaintain = false;
		/// <summary>
		/// Plain flag; shown only when EncoderEnable is true.
		/// </summary>
		bool					xStopOnStall = false;
		bool					yStopOnStall = false;
		
		// Limit switch system
		InputMode				limitInputMode;
		/// <summary>
		/// LimitDebounce keeps this between a fixed 0 and MaxDebounceTime, so with the default
		/// ceiling the largest stored value is 255.
		/// </summary>
		int						limitDebounce = 0;	//milliseconds
		/// <summary>
		/// Clamped to the controller X range by its property. Nothing keeps it below
		/// maxXPositionPhysical; each physical limit is bounded independently.
		/// </summary>
		int						minXPositionPhysical = 0;
		/// <summary>
		/// Upper physical X limit; also the ceiling that HomeXPosition clamps against.
		/// </summary>
		int						maxXPositionPhysical = 0;
		/// <summary>
		/// Lower physical Y limit; the floor for HomeYPosition.
		/// </summary>
		int						minYPositionPhysical = 0;
		/// <summary>
		/// Upper physical Y limit; the ceiling for HomeYPosition.
		/// </summary>
		int						maxYPositionPhysical = 0;
		/// <summary>
		/// Plain flag; shown only while LimitDetection is not None.
		/// </summary>
		bool					enableSoftLimits = false;

		// Homing configuration
		HomeDetect				homeDetection;
		/// <summary>
		/// Plain setting for the home input; no visibility rule hides it.
		/// </summary>
		InputMode				homeInputMode;
		/// <summary>
		/// Shares LimitDebounce's rule: fixed floor 0, ceiling MaxDebounceTime.
		/// </summary>
		int						homeDebounce = 0;	//milliseconds
		/// <summary>
		/// Bounded by the physical X limits rather than the controller limits; PropertyFromBytes
		/// writes it without clamping, so the first read may adjust it.
		/// </summary>
		int						homeXPosition = 0;		// steps
		/// <summary>
		/// Y counterpart of homeXPosition, bounded by the physical Y limits.
		/// </summary>
		int						homeYPosition = 0;		// steps

		//	Name
		string	name = string.Empty;

		// Motor type
		MotorType motionType = MotorType.None;

		// Comms
		string	xAxisAddressName = string.Empty;
		/// <summary>
		/// Truncated to 255 characters by its setter; shown only for USB or Manual ports on a
		/// positioning table.
		/// </summary>
		string	yAxisAddressName = string.Empty;
		/// <summary>
		/// Decides whether RemoteIP or the axis address names appear in the grid.
		/// </summary>
		CommPort commPort;
		/// <summary>
		/// Stored exactly as assigned; no length or format check is made.
		/// </summary>
		string	remoteIP = string.Empty;			// Ethernet IP address

		// Calibration factors
		double	xCalibrationFactor = 1.0;
		/// <summary>
		/// Starts at 1.0, and the property ignores an assignment of zero, so a zero factor can only
		/// arrive through Copy.
		/// </summary>
		double	yCalibrationFactor = 1.0;

		/// <summary>
		/// Ceiling for HomeInitialVelocity. The non-browsable setter stores any value, with no
		/// check that it stays above minInitialVelocity.
		/// </summary>
		int		maxInitialVelocity = 5000000;
		/// <summary>
		/// Floor for HomeInitialVelocity, so with this default that property never reads back as 0
		/// or negative.
		/// </summary>
		int		minInitialVelocity = 1;
		/// <summary>
		/// Ceiling for HomeSlewVelocity.
		/// </summary>
		int		maxSlewVelocity = 5000000;
		/// <summary>
		/// Floor for HomeSlewVelocity; homeSlewVelocity starts exactly at it.
		/// </summary>
		int		minSlewVelocity = 1;
		/// <summary>
		/// Ceiling for both HomeAccelerationSteps and HomeDecelerationSteps.
		/// </summary>
		int		maxRampSlope = 1525878997;
		/// <summary>
		/// Floor for both ramp properties; the home ramp fields start at 1, below this, so their
		/// first reads return 91.
		/// </summary>
		int		minRampSlope = 91;
		/// <summary>
		/// Ceiling for LimitDebounce and HomeDebounce; their floor is a fixed 0 in code, not a
		/// field.
		/// </summary>
		int		maxDebounceTime = 255;
		int		maxTimeout = 1000;
		/// <summary>
		/// Not initialised, so 0 until assigned through MaxXPositionController, PropertyFromBytes
		/// or Copy. Until then every X physical limit, and through them the home X position, clamps
		/// to 0.
		/// </summary>
		int		maxXPositionController;	//number of physical steps located on full travel
		/// <summary>
		/// Not initialised; while 0, the Y physical limits and home Y position clamp to 0.
		/// </summary>
		int		maxYPositionController;
		/// <summary>
		/// Floor for both X physical limits; checked after the ceiling in each clamp.
		/// </summary>
		int		minXPositionController;	//minimum position (usually 0,0)
		/// <summary>
		/// Floor for both Y physical limits.
		/// </summary>
		int		minYPositionController;
		int		stepsPerRev;

		/// <summary>
		/// Any value other than LimitDetect.None makes ManageBrowsableProps show the limit input
		/// mode, debounce, soft-limit flag and physical limits.
		/// </summary>
		LimitDetect	limitDetection = LimitDetect.LimitDetect;

		/// <summary>
		/// Starts at 1, and HomeHysteresis rejects zero and negatives, so through the property it
		/// never drops below 1.
		/// </summary>
		int homeHysteresis = 1;
		/// <summary>
		/// Default homing method; the property stores any enum value without checks.
		/// </summary>
		HomeMethod homingMethod = HomeMethod.NegativeLimit;
		/// <summary>
		/// Starts at the default minimum of 1, so the first read leaves it unchanged unless the
		/// bounds have moved.
		/// </summary>
		int		homeInitialVelocity = 1;
		int		homeSlewVelocity = 1;
		/// <summary>
		/// Starts at 1, below the default minRampSlope of 91, so the first read returns 91 and
		/// stores it.
		/// </summary>
		int		homeAccelerationSteps = 1;
		/// <summary>
		/// Same start and first-read behaviour as homeAccelerationSteps.
		/// </summary>
		int		homeDecelerationSteps = 1;

		/// <summary>
		/// Ceiling for both microstep resolutions; 256 by default.
		/// </summary>
		int		maxMicrostepResolution = 256;
		/// <summary>
		/// Floor for both microstep resolutions; 1 by default.
		/// </summary>
		int		minMicrostepResolution = 1;
		int		maxMoveDelay = 64500;
		/// <summary>
		/// Not initialised, so 0 until assigned.
		/// </summary>
		int		minMoveDelay;
		/// <summary>
		/// Ceiling for XDeadband and YDeadband.
		/// </summary>
		int		maxDeadband = 65000;			//encoder steps
		/// <summary>
		/// Floor for both deadbands; 0 unless assigned.
		/// </summary>
		int		minDeadband;
		/// <summary>
		/// Ceiling for XStallFactor and YStallFactor.
		/// </summary>
		int		maxStallFactor = 65000;
		/// <summary>
		/// Floor for both stall factors; 0 unless assigned.
		/// </summary>
		int		minStallFactor;

		int		maxLinearAxes;
		int		maxRotaryAxes;
		int		maxXYTableAxes;
		int		maxTotalAxes;

		/// <summary>
		/// Affects only whether EncoderEnable is shown; it never changes the value of
		/// EncoderEnable.
		/// </summary>
		bool	encoderCapable;

		/// <summary>
		/// Field initialisers have run by this point, so the captured descriptors belong to a fully
		/// initialised object; ManageBrowsableProps later edits this same collection.
		/// </summary>
		public BaseMotionDevice()
		{
			instanceProperties = TypeDescriptor.GetProperties(this);
		}

		/// <summary>
		/// Returns the device name, so anything that shows the object by its string form displays
		/// Name.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Stored without validation; MotionControllerTypeConverter governs how it is edited in the
		/// grid.
		/// </summary>
		[Browsable(true)]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,3315")]
		[DisplayName("4375")]
		[Description("4375")]
		[TypeConverter(typeof(MotionControllerTypeConverter))]
		public MotionControllerType ControllerType
		{	get {return controllerType;}
			set {controllerType = value;}}

		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,3315")]
		[DisplayName("219")]
		[Description("219")]
		[Browsable(true)]
		public string Name
		{	get {return name;}
			// A value longer than 255 characters keeps only its first 255, since Remove(255) drops
			// everything from index 255 on; a 300-character name is stored as 255. A null value is
			// not accepted, because value.Length is read first.
			set {if (value.Length > 255)
					{value = value.Remove(255);}
				name = value;}}

		[GlobalizedCategory("CAT1,3315")]
		[DisplayName("4074")]
		[Description("4074")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DeviceMotorTypeConverter))]
		public DeviceMotorType MotionType
		{
			// Maps the stored MotorType to a DeviceMotorType, with three possible results.
			get
			{
				// Only Rotary and PositioningTable map across by name. Any other stored value,
				// including the initial MotorType.None, reads as Linear.
				switch (motionType)
				{
					case MotorType.Rotary:
						return DeviceMotorType.Rotary;
					
					case MotorType.PositioningTable:
						return DeviceMotorType.PositioningTable;
				}

				return DeviceMotorType.Linear;
			}
			set
			{
				// Any DeviceMotorType other than Rotary or PositioningTable stores
				// MotorType.Linear, so MotorType.None cannot be set through this property.
				switch (value)
				{
					case DeviceMotorType.Rotary:
						motionType = MotorType.Rotary;
						break;
					
					case DeviceMotorType.PositioningTable:
						motionType = MotorType.PositioningTable;
						break;

					default:
						motionType = MotorType.Linear;
						break;
				}
			}
		}
	
		/// <summary>
		/// Marked read-only for the grid, so it changes only from code or loading; shown only for
		/// USB or Manual ports.
		/// </summary>
		[ReadOnly(true)]
		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4376")]
		[Description("4376")]
		[Browsable(true)]
		public string XAxisAddressName
		{	get {return xAxisAddressName;}
			// Same 255-character truncation as Name.
			set {if (value.Length > 255)
					{value = value.Remove(255);}
				xAxisAddressName = value;}}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4377")]
		[Description("4377")]
		[ReadOnly(true)]
		[Browsable(true)]
		public string YAxisAddressName
		{	get {return yAxisAddressName;}
			// Same truncation; visible only on a positioning table with a USB or Manual port.
			set {if (value.Length > 255)
					{value = value.Remove(255);}
				yAxisAddressName = value;}}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("2158")]
		[Description("2158")]
		[Browsable(true)]
		[ReadOnly(false)]
		public string RemoteIP
		{	get {return remoteIP;}
			// Shown only when CommPort is Ethernet.
			set {remoteIP = value;}}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("2759")]
		[Description("2759")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int XMicrostepResolution
		{
			// Reads enforce the range too and write any correction back. Example: stored 256, then
			// MaxMicrostepResolution set to 128 gives a read of 128, and the field becomes 128.
			get
			{
				// Checks the ceiling first; if the minimum were above the maximum, an oversized
				// value would settle on the maximum.
				if (xMicrostepResolution > this.MaxMicrostepResolution)
				{this.xMicrostepResolution = this.MaxMicrostepResolution;}
				else if (xMicrostepResolution < this.MinMicrostepResolution)
				{this.xMicrostepResolution = this.MinMicrostepResolution;}
			
				return this.xMicrostepResolution;
			}
			// Out-of-range input is clamped, not rejected: with the default bounds, 0 becomes 1
			// and 1000 becomes 256.
			set
			{
				if (value > this.MaxMicrostepResolution)
				{this.xMicrostepResolution = this.MaxMicrostepResolution;}
				else if (value < this.MinMicrostepResolution)
				{this.xMicrostepResolution = this.MinMicrostepResolution;}
				else
				{this.xMicrostepResolution = value;}
			}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("3052")]
		[Description("3052")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int YMicrostepResolution
		{
			// Same clamp-and-store on read as the X axis, against the same shared bounds.
			get
			{
				if (yMicrostepResolution > this.MaxMicrostepResolution)
				{this.yMicrostepResolution = this.MaxMicrostepResolution;}
				else if (yMicrostepResolution < this.MinMicrostepResolution)
				{this.yMicrostepResolution = this.MinMicrostepResolution;}
				
				return this.yMicrostepResolution;
			}
			set
			{
				// Same clamping on write as XMicrostepResolution.
				if (value > this.MaxMicrostepResolution)
				{this.yMicrostepResolution = this.MaxMicrostepResolution;}
				else if (value < this.MinMicrostepResolution)
				{this.yMicrostepResolution = this.MinMicrostepResolution;}
				else
				{this.yMicrostepResolution = value;}
			}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4406")]
		[Description("4406")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double XCalibrationFactor
		{	get {return xCalibrationFactor;}
			// An assignment of zero is ignored and the previous factor is kept; negative and other
			// non-zero values are stored as given.
			set {if (value != 0) xCalibrationFactor = value;}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4407")]
		[Description("4407")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double YCalibrationFactor
		{	get {return yCalibrationFactor;}
			// Same zero-rejection rule as XCalibrationFactor.
			set {if (value != 0) yCalibrationFactor = value;}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("2796")]
		[Description("2796")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int XHoldCurrent
		{	get {return this.xHoldCurrent;}
			// Values outside 1..100 are dropped rather than clamped: assigning 150 or 0 leaves the
			// current value unchanged. The getter returns the field as is.
			set {if ((value >= 1)&&(value <= 100)) {this.xHoldCurrent = value;}}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("2797")]
		[Description("2797")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int XRunCurrent
		{	get {return this.xRunCurrent;}
			// Same 1..100 acceptance rule as XHoldCurrent.
			set {if ((value >= 1)&&(value <= 100)) {this.xRunCurrent = value;}}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("3054")]
		[Description("3054")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int YHoldCurrent
		{	get {return this.yHoldCurrent;}
			// Same 1..100 acceptance rule; visible only on a positioning table.
			set {if ((value >= 1)&&(value <= 100)) {this.yHoldCurrent = value;}}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("3055")]
		[Description("3055")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int YRunCurrent
		{	get {return this.yRunCurrent;}
			// Same 1..100 acceptance rule; visible only on a positioning table.
			set {if ((value >= 1)&&(value <= 100)) {this.yRunCurrent = value;}}
		}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4381")]
		[Description("4381")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableSoftAbort
		{	get {return this.enableSoftAbort;}
			set {this.enableSoftAbort = value;}}

		[GlobalizedCategory("CAT2,4382")]
		[DisplayName("4379")]
		[Description("4379")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool PreambleOnConnect
		{	get {return this.preambleOnConnect;}
			set {this.preambleOnConnect = value;}}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("3073")]
		[Description("3073")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EncoderEnable
		{	get {return encoderEnable;}
			// ManageBrowsableProps uses this flag to show or hide the deadband, stall factor,
			// position-maintain and stop-on-stall items.
			set {this.encoderEnable = value;}}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("2815")]
		[Description("2815")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int XDeadband
		{
			get
			{
				// Clamps against MaxDeadband and MinDeadband on read and keeps the result.
				if (this.xDeadband > this.MaxDeadband)
				{this.xDeadband = this.MaxDeadband;}
				else if (this.xDeadband < this.MinDeadband)
				{this.xDeadband = this.MinDeadband;}
				
				return this.xDeadband;
			}
			set
			{
				// Example with default bounds 0..65000: 70000 stores 65000, -5 stores 0, and 300
				// is stored as given.
				if (value > this.MaxDeadband)
				{this.xDeadband = this.MaxDeadband;}
				else if (value < this.MinDeadband)
				{this.xDeadband = this.MinDeadband;}
				else
				{this.xDeadband = value;}
			}
		}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("3057")]
		[Description("3057")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int YDeadband
		{
			get
			{
				// Same clamp on read as XDeadband.
				if (this.yDeadband > this.MaxDeadband)
				{this.yDeadband = this.MaxDeadband;}
				else if (this.yDeadband < this.MinDeadband)
				{this.yDeadband = this.MinDeadband;}
				
				return this.yDeadband;
			}
			set
			{
				// Same clamp on write as XDeadband.
				if (value > this.MaxDeadband)
				{this.yDeadband = this.MaxDeadband;}
				else if (value < this.MinDeadband)
				{this.yDeadband = this.MinDeadband;}
				else
				{this.yDeadband = value;}
			}
		}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("2816")]
		[Description("2816")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int XStallFactor
		{
			get
			{
				// Clamps against the stall bounds on read and stores the result.
				if (this.xStallFactor > this.MaxStallFactor)
				{this.xStallFactor = this.MaxStallFactor;}
				else if (this.xStallFactor < this.MinStallFactor)
				{this.xStallFactor = this.MinStallFactor;}
				
				return this.xStallFactor;
			}
			set
			{
				// Example with default bounds 0..65000: 80000 stores 65000 and -1 stores 0.
				if (value > this.MaxStallFactor)
				{this.xStallFactor = this.MaxStallFactor;}
				else if (value < this.MinStallFactor)
				{this.xStallFactor = this.MinStallFactor;}
				else
				{this.xStallFactor = value;}
			}
		}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("3058")]
		[Description("3058")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int YStallFactor
		{
			get
			{
				// Same clamp on read as XStallFactor.
				if (this.yStallFactor > this.MaxStallFactor)
				{this.yStallFactor = this.MaxStallFactor;}
				else if (this.yStallFactor < this.MinStallFactor)
				{this.yStallFactor = this.MinStallFactor;}
				
				return this.yStallFactor;
			}
			set
			{
				// Same clamp on write as XStallFactor.
				if (value > this.MaxStallFactor)
				{this.yStallFactor = this.MaxStallFactor;}
				else if (value < this.MinStallFactor)
				{this.yStallFactor = this.MinStallFactor;}
				else
				{this.yStallFactor = value;}
			}
		}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("2822")]
		[Description("2822")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool XPositionMaintain
		{	get {return xPositionMaintain;}
			set {this.xPositionMaintain = value;}}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("3074")]
		[Description("3074")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool YPositionMaintain
		{	get {return yPositionMaintain;}
			set {this.yPositionMaintain = value;}}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("2823")]
		[Description("2823")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool XStopOnStall
		{	get {return xStopOnStall;}
			set {this.xStopOnStall = value;}}

		[GlobalizedCategory("CAT3,4383")]
		[DisplayName("3075")]
		[Description("3075")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool YStopOnStall
		{	get {return yStopOnStall;}
			set {this.yStopOnStall = value;}}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("3068")]
		[Description("3068")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(LimitDetectConverter))]
		public LimitDetect LimitDetection
		{	get {return this.limitDetection;}
			// Stored without checks; choosing LimitDetect.None hides the limit items the next time
			// ManageBrowsableProps runs.
			set {this.limitDetection = value;}}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("3067")]
		[Description("3067")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(InputModeConverter))]
		public InputMode LimitInputMode
		{	get {return this.limitInputMode;}
			set {this.limitInputMode = value;}}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("3065")]
		[Description("3065")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int LimitDebounce
		{
			get
			{
				// The floor is a literal 0, not a field; only the ceiling follows MaxDebounceTime.
				if (this.limitDebounce > this.MaxDebounceTime)
				{this.limitDebounce = this.MaxDebounceTime;}
				else if (this.limitDebounce < 0)
				{this.limitDebounce = 0;}
			
				return this.limitDebounce;
			}
			set
			{
				// Example with the default ceiling of 255: -10 stores 0, 300 stores 255, and 20 is
				// stored as given.
				if (value > this.MaxDebounceTime)
				{this.limitDebounce = this.MaxDebounceTime;}
				else if (value < 0)
				{this.limitDebounce = 0;}
				else
				{this.limitDebounce = value;}
			}
		}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("2762")]
		[Description("2762")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int MinXPositionPhysical
		{
			get
			{
				// Bounded by the controller X range only. Each read may lower or raise the stored
				// value if that range has changed.
				if (this.minXPositionPhysical > this.MaxXPositionController)
				{this.minXPositionPhysical = this.MaxXPositionController;}
				else if (this.minXPositionPhysical < this.MinXPositionController)
				{this.minXPositionPhysical = this.MinXPositionController;}
			
				return this.minXPositionPhysical;
			}
			set
			{
				// Example with controller range 0..10000: -50 stores 0, 20000 stores 10000, and
				// 150 is kept.
				if (value > this.MaxXPositionController)
				{this.minXPositionPhysical = this.MaxXPositionController;}
				else if (value < this.MinXPositionController)
				{this.minXPositionPhysical = this.MinXPositionController;}
				else
				{this.minXPositionPhysical = value;}
			}
		}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("2764")]
		[Description("2764")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int MaxYPositionPhysical
		{
			get
			{
				// Bounded by the controller Y range; the same clamp applies on read and write.
				if (this.maxYPositionPhysical > this.MaxYPositionController)
				{this.maxYPositionPhysical = this.MaxYPositionController;}
				else if (this.maxYPositionPhysical < this.MinYPositionController)
				{this.maxYPositionPhysical = this.MinYPositionController;}
			
				return this.maxYPositionPhysical;
			}
			set
			{
				// Example with controller Y range 0..8000: 9000 stores 8000.
				if (value > this.MaxYPositionController)
				{this.maxYPositionPhysical = this.MaxYPositionController;}
				else if (value < this.MinYPositionController)
				{this.maxYPositionPhysical = this.MinYPositionController;}
				else
				{this.maxYPositionPhysical = value;}
			}
		}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("2765")]
		[Description("2765")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int MaxXPositionPhysical
		{
			get
			{
				// Bounded by the controller X range. HomeXPosition reads this getter, so a read
				// there can also correct this field.
				if (this.maxXPositionPhysical > this.MaxXPositionController)
				{this.maxXPositionPhysical = this.MaxXPositionController;}
				else if (this.maxXPositionPhysical < this.MinXPositionController)
				{this.maxXPositionPhysical = this.MinXPositionController;}
			
				return this.maxXPositionPhysical;
			}
			set
			{
				// Same controller-range clamp as MinXPositionPhysical.
				if (value > this.MaxXPositionController)
				{this.maxXPositionPhysical = this.MaxXPositionController;}
				else if (value < this.MinXPositionController)
				{this.maxXPositionPhysical = this.MinXPositionController;}
				else
				{this.maxXPositionPhysical = value;}
			}
		}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("3069")]
		[Description("3069")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int MinYPositionPhysical
		{
			get
			{
				// Bounded by the controller Y range. HomeYPosition reads this getter, so a read
				// there can correct this field too.
				if (this.minYPositionPhysical > this.MaxYPositionController)
				{this.minYPositionPhysical = this.MaxYPositionController;}
				else if (this.minYPositionPhysical < this.MinYPositionController)
				{this.minYPositionPhysical = this.MinYPositionController;}
			
				return this.minYPositionPhysical;
			}
			set
			{
				// Same controller-range clamp as the other physical limits.
				if (value > this.MaxYPositionController)
				{this.minYPositionPhysical = this.MaxYPositionController;}
				else if (value < this.MinYPositionController)
				{this.minYPositionPhysical = this.MinYPositionController;}
				else
				{this.minYPositionPhysical = value;}
			}
		}

		[GlobalizedCategory("CAT4,4384")]
		[DisplayName("4380")]
		[Description("4380")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool EnableSoftLimits
		{	get {return enableSoftLimits;}
			set {this.enableSoftLimits = value;}}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3060")]
		[Description("3060")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(HomeDetectConverter))]
		public HomeDetect HomeDetection
		{	get {return this.homeDetection;}
			set {this.homeDetection = value;}}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3067")]
		[Description("3067")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(InputModeConverter))]
		public InputMode HomeInputMode
		{	get {return this.homeInputMode;}
			set {this.homeInputMode = value;}}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3065")]
		[Description("3065")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeDebounce
		{
			get
			{
				// Same fixed-0 floor and MaxDebounceTime ceiling as LimitDebounce.
				if (this.homeDebounce > this.MaxDebounceTime)
				{this.homeDebounce = this.MaxDebounceTime;}
				else if (this.homeDebounce < 0)
				{this.homeDebounce = 0;}
			
				return this.homeDebounce;
			}
			set
			{
				// Example: 256 stores 255 with the default ceiling.
				if (value > this.MaxDebounceTime)
				{this.homeDebounce = this.MaxDebounceTime;}
				else if (value < 0)
				{this.homeDebounce = 0;}
				else
				{this.homeDebounce = value;}
			}
		}
		
		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("4378")]
		[Description("4378")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeHysteresis
		{
			get { return this.homeHysteresis; }
			// Zero or negative assignments are ignored and the previous value is kept (1
			// initially); there is no upper bound.
			set { if (value > 0) { this.homeHysteresis = value; } }
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3059")]
		[Description("3059")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(HomeMethodConverter))]
		public HomeMethod HomingMethod 
		{
			get { return homingMethod; }
			// Stored without checks.
			set { this.homingMethod = value; }
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("2703")]
		[Description("2703")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeXPosition
		{
			get
			{
				// Compares against the physical X limits through their getters, which first clamp
				// themselves to the controller range. Example: controller 0..10000, physical
				// 100..9000 and stored home 9500 return 9000.
				if (this.homeXPosition > this.MaxXPositionPhysical)
				{this.homeXPosition = this.MaxXPositionPhysical;}
				else if (this.homeXPosition < this.MinXPositionPhysical)
				{this.homeXPosition = this.MinXPositionPhysical;}
				
				return this.homeXPosition;
			}
			set
			{
				// Clamps to the current physical X limits on write. If those are still 0 because
				// controller limits are unset, every value stores 0.
				if (value > this.MaxXPositionPhysical)
				{this.homeXPosition = this.MaxXPositionPhysical;}
				else if (value < this.MinXPositionPhysical)
				{this.homeXPosition = this.MinXPositionPhysical;}
				else
				{this.homeXPosition = value;}
			}
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3066")]
		[Description("3066")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeYPosition
		{
			get
			{
				// Same two-level clamp as HomeXPosition, through the physical Y limits.
				if (this.homeYPosition > this.MaxYPositionPhysical)
				{this.homeYPosition = this.MaxYPositionPhysical;}
				else if (this.homeYPosition < this.MinYPositionPhysical)
				{this.homeYPosition = this.MinYPositionPhysical;}
				
				return this.homeYPosition;
			}
			set
			{
				// Same clamp on write as HomeXPosition, using the Y limits.
				if (value > this.MaxYPositionPhysical)
				{this.homeYPosition = this.MaxYPositionPhysical;}
				else if (value < this.MinYPositionPhysical)
				{this.homeYPosition = this.MinYPositionPhysical;}
				else
				{this.homeYPosition = value;}
			}
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3061")]
		[Description("3061")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeInitialVelocity
		{
			get
			{
				// Clamps to MinInitialVelocity..MaxInitialVelocity on read, 1..5000000 by default,
				// and stores the result.
				if (this.homeInitialVelocity > this.MaxInitialVelocity)
				{this.homeInitialVelocity = this.MaxInitialVelocity;}
				else if (this.homeInitialVelocity <this.MinInitialVelocity)
				{this.homeInitialVelocity = this.MinInitialVelocity;}
			
				return this.homeInitialVelocity;
			}
			set
			{
				// Example with the defaults: 0 stores 1 and 6000000 stores 5000000.
				if (value > this.MaxInitialVelocity)
				{this.homeInitialVelocity = this.MaxInitialVelocity;}
				else if (value < this.MinInitialVelocity)
				{this.homeInitialVelocity = this.MinInitialVelocity;}
				else
				{this.homeInitialVelocity = value;}
			}
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3062")]
		[Description("3062")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeSlewVelocity
		{
			get
			{
				// Clamps to the slew velocity bounds on read and stores the result.
				if (this.homeSlewVelocity > this.MaxSlewVelocity)
				{this.homeSlewVelocity = this.MaxSlewVelocity;}
				else if (this.homeSlewVelocity < this.MinSlewVelocity)
				{this.homeSlewVelocity = this.MinSlewVelocity;}
			
				return this.homeSlewVelocity;
			}
			set
			{
				// Same clamping on write, 1..5000000 by default.
				if (value > this.MaxSlewVelocity)
				{this.homeSlewVelocity = this.MaxSlewVelocity;}
				else if (value < this.MinSlewVelocity)
				{this.homeSlewVelocity = this.MinSlewVelocity;}
				else
				{this.homeSlewVelocity = value;}
			}
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3063")]
		[Description("3063")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeAccelerationSteps
		{
			get
			{
				// Bounded by the shared ramp slope range, 91..1525878997 by default, so the
				// initial field value of 1 reads as 91.
				if (this.homeAccelerationSteps > this.MaxRampSlope)
				{this.homeAccelerationSteps = this.MaxRampSlope;}
				else if (this.homeAccelerationSteps < this.MinRampSlope)
				{this.homeAccelerationSteps = this.MinRampSlope;}
			
				return this.homeAccelerationSteps;
			}
			set
			{
				// Example: 50 stores 91; 2000 is kept.
				if (value > this.MaxRampSlope)
				{this.homeAccelerationSteps = this.MaxRampSlope;}
				else if (value < this.MinRampSlope)
				{this.homeAccelerationSteps = this.MinRampSlope;}
				else
				{this.homeAccelerationSteps = value;}
			}
		}

		[GlobalizedCategory("CAT5,4385")]
		[DisplayName("3064")]
		[Description("3064")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int HomeDecelerationSteps
		{
			get
			{
				// Same ramp-slope clamp on read as HomeAccelerationSteps.
				if (this.homeDecelerationSteps > this.MaxRampSlope)
				{this.homeDecelerationSteps = this.MaxRampSlope;}
				else if (this.homeDecelerationSteps < this.MinRampSlope)
				{this.homeDecelerationSteps = this.MinRampSlope;}
			
				return this.homeDecelerationSteps;
			}
			set
			{
				// Same ramp-slope clamp on write as HomeAccelerationSteps.
				if (value > this.MaxRampSlope)
				{this.homeDecelerationSteps = this.MaxRampSlope;}
				else if (value < this.MinRampSlope)
				{this.homeDecelerationSteps = this.MinRampSlope;}
				else
				{this.homeDecelerationSteps = value;}
			}
		}

		// Non browsable properties

		[Browsable(false)]
		public CommPort CommPort
		{	get {return commPort;}
			// Hidden from the grid; ManageBrowsableProps uses it to choose between RemoteIP
			// (Ethernet) and the axis address names (USB or Manual).
			set {this.commPort = value;}}
		

		[Browsable(false)]
		public int MaxInitialVelocity
		{	get {return this.maxInitialVelocity;}
			// Bound setters store values as given. The clamped properties pick up a new bound only
			// on their next read or write, and nothing checks that a minimum stays below its
			// maximum.
			set {this.maxInitialVelocity = value;}}

		[Browsable(false)]
		public int MinInitialVelocity
		{	get {return this.minInitialVelocity;}
			set {this.minInitialVelocity = value;}}

		[Browsable(false)]
		public int MaxSlewVelocity
		{	get {return this.maxSlewVelocity;}
			set {this.maxSlewVelocity = value;}}

		[Browsable(false)]
		public int MinSlewVelocity
		{	get {return this.minSlewVelocity;}
			set {this.minSlewVelocity = value;}}

		[Browsable(false)]
		public int MaxRampSlope
		{	get {return this.maxRampSlope;}
			// Changing this alters both home ramp properties the next time they are read.
			set {this.maxRampSlope = value;}}

		[Browsable(false)]
		public int MinRampSlope
		{	get {return this.minRampSlope;}
			set {this.minRampSlope = value;}}

		[Browsable(false)]
		public int MaxDebounceTime
		{	get {return this.maxDebounceTime;}
			// Applies to both debounce properties.
			set {this.maxDebounceTime = value;}}

		[Browsable(false)]
		public int MaxTimeout
		{	get {return this.maxTimeout;}
			set {this.maxTimeout = value;}}

		[Browsable(false)]
		public int MaxXPositionController
		{	get {return this.maxXPositionController;}
			// Changing this does not immediately touch stored values; MinXPositionPhysical,
			// MaxXPositionPhysical and, through them, HomeXPosition are corrected on their next
			// read.
			set {this.maxXPositionController = value;}}

		[Browsable(false)]
		public int MaxYPositionController
		{	get {return this.maxYPositionController;}
			// Changing this adjusts the Y physical limits and HomeYPosition on their next read.
			set {this.maxYPositionController = value;}}

		[Browsable(false)]
		public int MinXPositionController
		{	get {return this.minXPositionController;}
			set {this.minXPositionController = value;}}

		[Browsable(false)]
		public int MinYPositionController
		{	get {return this.minYPositionController;}
			set {this.minYPositionController = value;}}

		[Browsable(false)]
		public int StepsPerRev
		{	get {return this.stepsPerRev;}
			set {this.stepsPerRev = value;}}

		[Browsable(false)]
		public int MaxMicrostepResolution
		{	get {return this.maxMicrostepResolution;}
			// Applies to both microstep resolutions on their next access.
			set {this.maxMicrostepResolution = value;}}

		[Browsable(false)]
		public int MinMicrostepResolution
		{	get {return this.minMicrostepResolution;}
			set {this.minMicrostepResolution = value;}}

		[Browsable(false)]
		public int MaxMoveDelay
		{	get {return this.maxMoveDelay;}
			set {this.maxMoveDelay = value;}}

		[Browsable(false)]
		public int MinMoveDelay
		{	get {return this.minMoveDelay;}
			set {this.minMoveDelay = value;}}

		[Browsable(false)]
		public int MaxDeadband
		{	get {return this.maxDeadband;}
			// Applies to both deadbands on their next access.
			set {this.maxDeadband = value;}}

		[Browsable(false)]
		public int MinDeadband
		{	get {return this.minDeadband;}
			set {this.minDeadband = value;}}

		[Browsable(false)]
		public int MaxStallFactor
		{	get {return this.maxStallFactor;}
			// Applies to both stall factors on their next access.
			set {this.maxStallFactor = value;}}

		[Browsable(false)]
		public int MinStallFactor
		{	get {return this.minStallFactor;}
			set {this.minStallFactor = value;}}

		[Browsable(false)]
		public int MaxLinearAxes
		{	get {return this.maxLinearAxes;}
			set {this.maxLinearAxes = value;}}

		[Browsable(false)]
		public int MaxRotaryAxes
		{	get {return this.maxRotaryAxes;}
			set {this.maxRotaryAxes = value;}}

		[Browsable(false)]
		public int MaxXYTableAxes
		{	get {return this.maxXYTableAxes;}
			set {this.maxXYTableAxes = value;}}

		[Browsable(false)]
		public int MaxTotalAxes
		{	get {return this.maxTotalAxes;}
			set {this.maxTotalAxes = value;}}

		[Browsable(false)]
		public bool EncoderCapable
		{	get {return this.encoderCapable;}
			// Only decides whether EncoderEnable is shown; see ManageBrowsableProps.
			set {this.encoderCapable = value;}}
		
		
		/// <summary>
		/// Adds one per record that PropertiesToBytes emits, 44 in all, to the count passed in, so
		/// counts can be accumulated across objects: NumProperties(0) returns 44 and
		/// NumProperties(10) returns 54. This list must stay in step with PropertiesToBytes. Being
		/// virtual, an override can add further records on top.
		/// </summary>
		public virtual int NumProperties(int count)
		{
			++count;	// ControllerType				int
			++count;	// Name							string
			++count;	// XAxisAddressName				string
			++count;	// YAxisAddressName				string
			++count;	// RemoteIP						string
			++count;	// XCalibrationFactor			double
			++count;	// YCalibrationFactor			double
			++count;	// MotionType					int
			++count;	// HomingMethod					int
			++count;	// HomeDetection				int
			++count;	// LimitDetection				int
			++count;	// LimitInputMode				int
			++count;	// HomeInputMode				int
			++count;	// HomeInitialVelocity			int
			++count;	// HomeSlewVelocity				int
			++count;	// HomeAccelerationSteps		int
			++count;	// HomeDecelerationSteps		int
			++count;	// HomeHysteresis				int
			++count;	// HomeXPosition				int
			++count;	// HomeYPosition				int
			++count;	// HomeDebounce					int
			++count;	// LimitDebounce				int
			++count;	// MaxXPositionPhysical			int
			++count;	// MinXPositionPhysical			int
			++count;	// MaxYPositionPhysical			int
			++count;	// MinYPositionPhysical			int
			++count;	// XHoldCurrent					int
			++count;	// XRunCurrent					int
			++count;	// YHoldCurrent					int
			++count;	// YRunCurrent					int
			++count;	// XMicrostepResolution			int
			++count;	// YMicrostepResolution			int
			++count;	// XDeadband					int
			++count;	// YDeadband					int
			++count;	// XStallFactor					int
			++count;	// YStallFactor					int
			++count;	// PreambleOnConnect			bool
			++count;	// XPositionMaintain			bool
			++count;	// YPositionMaintain			bool
			++count;	// XStopOnStall					bool
			++count;	// YStopOnStall					bool
			++count;	// EncoderEnable				bool
			++count;	// EnableSoftLimits				bool
			++count;	// EnableSoftAbort				bool
			
			return count;
		}

		/// <summary>
		/// Decodes one named record into device. The record's dataOffset locates the value in
		/// byteArray, and for strings its size gives the byte count of the UTF-16 text. Names are
		/// compared with case-sensitive ordinal Equals. A name that matches no branch leaves the
		/// device unchanged. This method also accepts names that PropertiesToBytes does not emit,
		/// such as CommPort and the controller bounds.
		/// </summary>
		internal static LECResponse PropertyFromBytes(ref BaseMotionDevice device, ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Never reassigned, so every path returns OK, including an unrecognised name.
			LECResponse response = LECResponse.OK;

			// Enums are cast from the stored int without a range check. Most branches assign
			// through the setters, so clamping, truncation and rejection apply as each record
			// arrives. A bound loaded later does not restore a value already clamped: a
			// MaxXPositionPhysical record read while MaxXPositionController is still 0 stores 0.
			// MotionType, HomeXPosition and HomeYPosition go straight to fields, so they are kept
			// unadjusted, and MotionType's int is taken as a MotorType. ToBoolean treats any
			// non-zero byte as true.
			if (propRecord.propertyName.Equals("ControllerType"))
			{device.ControllerType = (MotionControllerType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("Name"))
			{device.Name = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);}
			else if (propRecord.propertyName.Equals("XAxisAddressName"))
			{device.XAxisAddressName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);}
			else if (propRecord.propertyName.Equals("YAxisAddressName"))
			{device.YAxisAddressName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);}
			else if (propRecord.propertyName.Equals("RemoteIP"))
			{device.RemoteIP = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);}
			else if (propRecord.propertyName.Equals("XCalibrationFactor"))
			{device.XCalibrationFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YCalibrationFactor"))
			{device.YCalibrationFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("MotionType"))
				{device.motionType = (MotorType)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("HomingMethod"))
			{device.HomingMethod = (HomeMethod)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("HomeDetection"))
			{device.HomeDetection = (HomeDetect)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("LimitDetection"))
			{device.LimitDetection = (LimitDetect)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("LimitInputMode"))
			{device.LimitInputMode = (InputMode)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("HomeInputMode"))
			{device.HomeInputMode = (InputMode)(BitConverter.ToInt32(byteArray, propRecord.dataOffset));}
			else if (propRecord.propertyName.Equals("HomeInitialVelocity"))
				{device.HomeInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeSlewVelocity"))
				{device.HomeSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeAccelerationSteps"))
				{device.HomeAccelerationSteps = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeDecelerationSteps"))
				{device.HomeDecelerationSteps = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeHysteresis"))
				{ device.HomeHysteresis = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("HomeXPosition"))
				{device.homeXPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeYPosition"))
				{device.homeYPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("HomeDebounce"))
				{device.HomeDebounce = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("LimitDebounce"))
				{device.LimitDebounce = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("MaxXPositionPhysical"))
				{ device.MaxXPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxYPositionPhysical"))
				{ device.MaxYPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinXPositionPhysical"))
				{ device.MinXPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinYPositionPhysical"))
				{ device.MinYPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("XHoldCurrent"))
				{device.XHoldCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XRunCurrent"))
				{device.XRunCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YHoldCurrent"))
				{device.YHoldCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YRunCurrent"))
				{device.YRunCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XMicrostepResolution"))
				{device.XMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YMicrostepResolution"))
				{device.YMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XDeadband"))
				{device.XDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YDeadband"))
				{device.YDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XStallFactor"))
				{device.XStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YStallFactor"))
				{device.YStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("PreambleOnConnect"))
				{device.PreambleOnConnect = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XPositionMaintain"))
				{device.XPositionMaintain = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YPositionMaintain"))
				{device.YPositionMaintain = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("XStopOnStall"))
				{device.XStopOnStall = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("YStopOnStall"))
				{device.YStopOnStall = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("EncoderEnable"))
				{device.EncoderEnable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("EnableSoftLimits"))
				{device.EnableSoftLimits = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("EnableSoftAbort"))
				{device.EnableSoftAbort = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);}
			else if (propRecord.propertyName.Equals("CommPort"))
				{ device.CommPort = (CommPort)(BitConverter.ToInt32(byteArray, propRecord.dataOffset)); }
			else if (propRecord.propertyName.Equals("MaxInitialVelocity"))
				{ device.MaxInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinInitialVelocity"))
				{ device.MinInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxSlewVelocity"))
				{ device.MaxSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinSlewVelocity"))
				{ device.MinSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxRampSlope"))
				{ device.MaxRampSlope = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinRampSlope"))
				{ device.MinRampSlope = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxDebounceTime"))
				{ device.MaxDebounceTime = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxTimeout"))
				{ device.MaxTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxXPositionController"))
				{ device.MaxXPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxYPositionController"))
				{ device.MaxYPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinXPositionController"))
				{ device.MinXPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinYPositionController"))
				{ device.MinYPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("StepsPerRev"))
				{ device.StepsPerRev = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxMicrostepResolution"))
				{ device.MaxMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinMicrostepResolution"))
				{ device.MinMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxMoveDelay"))
				{ device.MaxMoveDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinMoveDelay"))
				{ device.MinMoveDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxDeadband"))
				{ device.MaxDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinDeadband"))
				{ device.MinDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxStallFactor"))
				{ device.MaxStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MinStallFactor"))
				{ device.MinStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxLinearAxes"))
				{ device.MaxLinearAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxRotaryAxes"))
				{ device.MaxRotaryAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxXYTableAxes"))
				{ device.MaxXYTableAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("MaxTotalAxes"))
				{ device.MaxTotalAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset); }
			else if (propRecord.propertyName.Equals("EncoderCapable"))
				{ device.EncoderCapable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset); }

			return response;
		}
		
		
		/// <summary>
		/// Encodes 44 properties in a fixed order: ints and enums as 4-byte ints, doubles as 8
		/// bytes and bools as 1 byte via BitConverter, and strings as UTF-16 bytes alone. Values
		/// come through the getters, so clamped values are written and the reads may correct
		/// fields. The offsets and counter go to objutils.GetPropertyHeaders by reference, so any
		/// advance it makes carries into the next call. The final propertiesStart is returned.
		/// </summary>
		internal static int PropertiesToBytes(ref BaseMotionDevice device, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] tempBytes = null;

			// The order here matches the order counted in NumProperties.
			tempBytes = BitConverter.GetBytes((int)device.ControllerType);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ControllerType", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// UnicodeEncoding.GetBytes throws ArgumentNullException for a null string, so Name,
			// both address names and RemoteIP must be non-null when this runs.
			tempBytes = new UnicodeEncoding().GetBytes(device.Name);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			tempBytes = new UnicodeEncoding().GetBytes(device.XAxisAddressName);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XAxisAddressName", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = new UnicodeEncoding().GetBytes(device.YAxisAddressName);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YAxisAddressName", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = new UnicodeEncoding().GetBytes(device.RemoteIP);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RemoteIP", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XCalibrationFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XCalibrationFactor", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YCalibrationFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YCalibrationFactor", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// Writes the mapped DeviceMotorType number, so a stored MotorType.None is written as
			// the Linear member's value.
			tempBytes = BitConverter.GetBytes((int)device.MotionType);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MotionType", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes((int)device.HomingMethod);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomingMethod", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes((int)device.HomeDetection);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDetection", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes((int)device.LimitDetection);
			objutils.GetPropertyHeaders(ref byteArray, structName, "LimitDetection", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes((int)device.LimitInputMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "LimitInputMode", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes((int)device.HomeInputMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeInputMode", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// The velocity and ramp values written are the results after clamping to their current
			// bounds.
			tempBytes = BitConverter.GetBytes(device.HomeInitialVelocity);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeInitialVelocity", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.HomeSlewVelocity);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeSlewVelocity", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.HomeAccelerationSteps);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeAccelerationSteps", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.HomeDecelerationSteps);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDecelerationSteps", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			tempBytes = BitConverter.GetBytes(device.HomeHysteresis);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeHysteresis", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The written home position is the value after clamping to the physical limits, which
			// are themselves clamped to the controller range.
			tempBytes = BitConverter.GetBytes(device.HomeXPosition);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeXPosition", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.HomeYPosition);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeYPosition", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.HomeDebounce);
			objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDebounce", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.LimitDebounce);
			objutils.GetPropertyHeaders(ref byteArray, structName, "LimitDebounce", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// Each physical limit is written after clamping to the current controller range.
			tempBytes = BitConverter.GetBytes(device.MaxXPositionPhysical);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MaxXPositionPhysical", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.MaxYPositionPhysical);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MaxYPositionPhysical", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.MinXPositionPhysical);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MinXPositionPhysical", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.MinYPositionPhysical);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MinYPositionPhysical", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// Currents are not clamped on read, so a device never given a valid current writes 0
			// here.
			tempBytes = BitConverter.GetBytes(device.XHoldCurrent);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XHoldCurrent", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XRunCurrent);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XRunCurrent", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YHoldCurrent);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YHoldCurrent", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YRunCurrent);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YRunCurrent", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XMicrostepResolution);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XMicrostepResolution", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YMicrostepResolution);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YMicrostepResolution", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XDeadband);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XDeadband", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YDeadband);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YDeadband", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XStallFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XStallFactor", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YStallFactor);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YStallFactor", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			// Each bool takes one byte, and PropertyFromBytes reads it back with ToBoolean.
			tempBytes = BitConverter.GetBytes(device.PreambleOnConnect);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PreambleOnConnect", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XPositionMaintain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XPositionMaintain", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YPositionMaintain);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YPositionMaintain", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.XStopOnStall);
			objutils.GetPropertyHeaders(ref byteArray, structName, "XStopOnStall", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.YStopOnStall);
			objutils.GetPropertyHeaders(ref byteArray, structName, "YStopOnStall", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.EncoderEnable);
			objutils.GetPropertyHeaders(ref byteArray, structName, "EncoderEnable", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.EnableSoftLimits);
			objutils.GetPropertyHeaders(ref byteArray, structName, "EnableSoftLimits", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			tempBytes = BitConverter.GetBytes(device.EnableSoftAbort);
			objutils.GetPropertyHeaders(ref byteArray, structName, "EnableSoftAbort", ref tempBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			return propertiesStart;
		}

		/// <summary>
		/// Rewrites grid labels and visibility in instanceProperties from the current state.
		/// Nothing calls it when a property changes, so it must run again after MotionType,
		/// CommPort, EncoderEnable, EncoderCapable or LimitDetection change. Each label is a LocStr
		/// lookup with a unit suffix from LECLibrary appended.
		/// </summary>
		internal void ManageBrowsableProps()
		{
			// Manage length units
			if (this.MotionType == DeviceMotorType.PositioningTable)
			{
				// Positioning table: both axes get labels, each using its own axis-specific string
				// ID.
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XAxisAddressName", LocStr.GetLocStr(4376), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YAxisAddressName", LocStr.GetLocStr(4377) + LECLibrary.DisplayUnitsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMicrostepResolution", LocStr.GetLocStr(2759) + LECLibrary.DisplayMotorStepResolutionString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMicrostepResolution", LocStr.GetLocStr(3052) + LECLibrary.DisplayMotorStepResolutionString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XCalibrationFactor", LocStr.GetLocStr(4406) + LECLibrary.DisplayMotorKFactorString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YCalibrationFactor", LocStr.GetLocStr(4407) + LECLibrary.DisplayMotorKFactorString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XHoldCurrent", LocStr.GetLocStr(2796) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XRunCurrent", LocStr.GetLocStr(2797) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YHoldCurrent", LocStr.GetLocStr(3054) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YRunCurrent", LocStr.GetLocStr(3055) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XDeadband", LocStr.GetLocStr(2815) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YDeadband", LocStr.GetLocStr(3057) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStallFactor", LocStr.GetLocStr(2816) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStallFactor", LocStr.GetLocStr(3058) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XPositionMaintain", LocStr.GetLocStr(2822), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YPositionMaintain", LocStr.GetLocStr(3074), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStopOnStall", LocStr.GetLocStr(2823), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStopOnStall", LocStr.GetLocStr(3075), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinXPositionPhysical", LocStr.GetLocStr(2762) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxXPositionPhysical", LocStr.GetLocStr(2765) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinYPositionPhysical", LocStr.GetLocStr(3069) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxYPositionPhysical", LocStr.GetLocStr(2764) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeXPosition", LocStr.GetLocStr(2703) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeYPosition", LocStr.GetLocStr(3066) + LECLibrary.DisplayStepsString, ref instanceProperties);
			}
			else
			{
				// Other motor types relabel only the X items with a different set of string IDs; Y
				// labels keep whatever they last held. YCalibrationFactor stays visible for Linear
				// with that earlier label.
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XAxisAddressName", LocStr.GetLocStr(4386), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMicrostepResolution", LocStr.GetLocStr(2758) + LECLibrary.DisplayMotorStepResolutionString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XCalibrationFactor", LocStr.GetLocStr(1691) + LECLibrary.DisplayMotorKFactorString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XHoldCurrent", LocStr.GetLocStr(2794) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XRunCurrent", LocStr.GetLocStr(2795) + LECLibrary.DisplayPercentString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XDeadband", LocStr.GetLocStr(2813) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStallFactor", LocStr.GetLocStr(2814) + LECLibrary.DisplayCountsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XPositionMaintain", LocStr.GetLocStr(2820), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStopOnStall", LocStr.GetLocStr(2821), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinXPositionPhysical", LocStr.GetLocStr(2761) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxXPositionPhysical", LocStr.GetLocStr(2763) + LECLibrary.DisplayStepsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeXPosition", LocStr.GetLocStr(2702) + LECLibrary.DisplayStepsString, ref instanceProperties);
			}
		
			// Manage time units
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("LimitDebounce", LocStr.GetLocStr(3065) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
			// These labels are set whatever the motor type.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeInitialVelocity", LocStr.GetLocStr(3061) + LECLibrary.DisplayStepSpeedString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeSlewVelocity", LocStr.GetLocStr(3062) + LECLibrary.DisplayStepSpeedString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeAccelerationSteps", LocStr.GetLocStr(3063) + LECLibrary.DisplayStepAccelString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeDecelerationSteps", LocStr.GetLocStr(3064) + LECLibrary.DisplayStepAccelString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeHysteresis", LocStr.GetLocStr(4378) + LECLibrary.DisplayStepsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeDebounce", LocStr.GetLocStr(3065) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
			
			// Manage browsability
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RemoteIP", this.CommPort == CalriNo.LECDefinitions.CommPort.Ethernet, ref instanceProperties);
			// RemoteIP appears only for Ethernet and the X address only for USB or Manual, so for
			// any other port none of the three is shown.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XAxisAddressName", ((this.CommPort == CommPort.USB)||(this.CommPort == CommPort.Manual)), ref instanceProperties);
			// The Y address additionally needs a positioning table.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YAxisAddressName", (((this.CommPort == CommPort.USB)||(this.CommPort == CommPort.Manual))) && (this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			// Y drive settings appear only for a positioning table. YCalibrationFactor is the
			// exception: it is hidden only for Rotary.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMicrostepResolution", this.MotionType == CalriNo.LECDefinitions.DeviceMotorType.PositioningTable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YCalibrationFactor", (this.MotionType == DeviceMotorType.Linear)||(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YHoldCurrent", this.MotionType == CalriNo.LECDefinitions.DeviceMotorType.PositioningTable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YRunCurrent", this.MotionType == CalriNo.LECDefinitions.DeviceMotorType.PositioningTable, ref instanceProperties);
			// EncoderEnable's own visibility follows encoderCapable, but the items below follow
			// EncoderEnable itself. They stay visible whenever EncoderEnable is true, even if
			// capability is false.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EncoderEnable", encoderCapable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XDeadband", EncoderEnable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YDeadband", (EncoderEnable)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStallFactor", EncoderEnable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStallFactor", (EncoderEnable)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionMaintain", EncoderEnable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionMaintain", (EncoderEnable)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStopOnStall", EncoderEnable, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStopOnStall", (EncoderEnable)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			// X physical limits need limit detection and a non-rotary motor, while Y limits need
			// limit detection and a positioning table. Example: Linear with
			// LimitDetect.LimitDetect shows only the X pair.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinXPositionPhysical", (this.LimitDetection != LimitDetect.None)&&(this.MotionType != DeviceMotorType.Rotary), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxXPositionPhysical", (this.LimitDetection != LimitDetect.None)&&(this.MotionType != DeviceMotorType.Rotary), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinYPositionPhysical", (this.LimitDetection != LimitDetect.None)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxYPositionPhysical", (this.LimitDetection != LimitDetect.None)&&(this.MotionType == DeviceMotorType.PositioningTable), ref instanceProperties);
			// These three depend only on LimitDetection, not on the motor type.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LimitInputMode", this.LimitDetection != LimitDetect.None, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LimitDebounce", this.LimitDetection != LimitDetect.None, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableSoftLimits", this.LimitDetection != LimitDetect.None, ref instanceProperties);
			// Only HomeYPosition is gated here; HomeXPosition stays visible for every motor type.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HomeYPosition", this.MotionType == DeviceMotorType.PositioningTable, ref instanceProperties);

			// Tells TypeDescriptor to discard cached descriptors for this object, so a grid
			// showing it reads the new names and visibility.
			TypeDescriptor.Refresh(this);
		}


		/// <summary>
		/// Overridable; this base version returns the fixed name shown.
		/// </summary>
		internal virtual string GetModelName()
		{
			return ("DefaultMotion");
		}

		// Assign values to this instance from another instance
		internal virtual void Copy(BaseMotionDevice obj)
		{
			// Fields are copied directly, so no clamping or filtering runs. Values outside the new
			// limits are corrected on the next getter read. instanceProperties is not among the
			// fields copied, so call ManageBrowsableProps afterwards if the grid should reflect
			// the copy.
			this.controllerType = obj.controllerType;
			// Fields are written directly, so the order of these assignments does not matter: no
			// bound is consulted while copying.
			this.commPort = obj.commPort;
			// Strings are immutable, so sharing the references means a later assignment on either
			// device does not affect the other.
			this.name = obj.name;
			// Copies the raw MotorType, including None, which the MotionType setter cannot
			// produce.
			this.motionType = obj.motionType;
			this.remoteIP = obj.remoteIP;
			this.xAxisAddressName = obj.xAxisAddressName;
			this.yAxisAddressName = obj.yAxisAddressName;
			this.xMicrostepResolution = obj.xMicrostepResolution;
			this.yMicrostepResolution = obj.yMicrostepResolution;
			// A zero factor from the source is copied as is, since the property's zero check is
			// bypassed.
			this.xCalibrationFactor = obj.xCalibrationFactor;
			this.yCalibrationFactor = obj.yCalibrationFactor;
			// An out-of-range current in the source is copied unchanged; these getters never
			// clamp, so it is read back as is.
			this.xHoldCurrent = obj.xHoldCurrent;
			this.xRunCurrent = obj.xRunCurrent;
			this.yHoldCurrent = obj.yHoldCurrent;
			this.yRunCurrent = obj.yRunCurrent;
			this.enableSoftAbort = obj.enableSoftAbort;
			this.preambleOnConnect = obj.preambleOnConnect;
			this.encoderEnable = obj.encoderEnable;
			this.xDeadband = obj.xDeadband;
			this.yDeadband = obj.yDeadband;
			this.xStallFactor = obj.xStallFactor;
			this.yStallFactor = obj.yStallFactor;
			this.xPositionMaintain = obj.xPositionMaintain;
			this.yPositionMaintain = obj.yPositionMaintain;
			this.xStopOnStall = obj.xStopOnStall;
			this.yStopOnStall = obj.yStopOnStall;
			this.minXPositionPhysical = obj.minXPositionPhysical;
			this.maxXPositionPhysical = obj.maxXPositionPhysical;
			this.minYPositionPhysical = obj.minYPositionPhysical;
			this.maxYPositionPhysical = obj.maxYPositionPhysical;
			this.limitDetection = obj.limitDetection;
			this.limitInputMode = obj.limitInputMode;
			this.limitDebounce = obj.limitDebounce;
			this.enableSoftLimits = obj.enableSoftLimits;
			this.homeXPosition = obj.homeXPosition;
			this.homeYPosition = obj.homeYPosition;
			this.homingMethod = obj.homingMethod;
			this.homeDetection = obj.homeDetection;
			this.homeInputMode = obj.homeInputMode;
			this.homeInitialVelocity = obj.homeInitialVelocity;
			this.homeSlewVelocity = obj.homeSlewVelocity;
			this.homeAccelerationSteps = obj.homeAccelerationSteps;
			this.homeDecelerationSteps = obj.homeDecelerationSteps;
			this.homeHysteresis = obj.homeHysteresis;
			this.homeDebounce = obj.homeDebounce;
			// Bounds arrive together with the values; the values are checked against them only
			// when their properties are next read or written.
			this.maxInitialVelocity = obj.maxInitialVelocity;
			this.minInitialVelocity = obj.minInitialVelocity;
			this.maxSlewVelocity = obj.maxSlewVelocity;
			this.minSlewVelocity = obj.minSlewVelocity;
			this.maxRampSlope = obj.maxRampSlope;
			this.minRampSlope = obj.minRampSlope;
			this.maxDebounceTime = obj.maxDebounceTime;
			this.maxTimeout = obj.maxTimeout;
			this.maxXPositionController = obj.maxXPositionController;
			this.maxYPositionController = obj.maxYPositionController;
			this.minXPositionController = obj.minXPositionController;
			this.minYPositionController = obj.minYPositionController;
			this.stepsPerRev = obj.stepsPerRev;
			this.maxMicrostepResolution = obj.maxMicrostepResolution;
			this.minMicrostepResolution = obj.minMicrostepResolution;
			this.maxMoveDelay = obj.maxMoveDelay;
			this.minMoveDelay = obj.minMoveDelay;
			this.maxDeadband = obj.maxDeadband;
			this.minDeadband = obj.minDeadband;
			this.maxStallFactor = obj.maxStallFactor;
			this.minStallFactor = obj.minStallFactor;
			this.maxLinearAxes = obj.maxLinearAxes;
			this.maxRotaryAxes = obj.maxRotaryAxes;
			this.maxXYTableAxes = obj.maxXYTableAxes;
			this.maxTotalAxes = obj.maxTotalAxes;
			// Copying encoderCapable and encoderEnable does not update the grid until
			// ManageBrowsableProps runs.
			this.encoderCapable = obj.encoderCapable;
		}

		internal virtual BaseMotionDevice Clone()
		{
			return null;
		}
	}
}
