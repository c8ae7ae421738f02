/*
 * Holds one object's marking settings, exposes them to a property grid, and converts them to and
 * from named byte records. Most setters check or clamp the value, store it, and OR
 * ObjInvalidFlags.Parameters into ParentObject.InvalidFlags, so ParentObject has to be set first.
 * PropertiesToBytes writes 28 records in a fixed order and NumProperties counts the same 28.
 * PropertyFromBytes sends each record back through its public setter, so loaded values obey the
 * same ranges. ManageBrowsableProps rewrites display names and visibility on the stored descriptor
 * collection, using the job's laser and lens, the view mode and the product code, and then
 * refreshes TypeDescriptor. Copy and Clone replay the settings through the setters, except
 * ViewMode and ParentObject.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;

using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Settings for marker behavior
	/// </summary>
	public sealed class MarkParameters : GlobalizedObject
	{
		/// <summary>
		/// Descriptor collection read once in the constructor. ManageBrowsableProps passes it by
		/// ref to every display-name and browsable update, so all of those edits land on this one
		/// collection.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;
		/// <summary>
		/// Chooses between the advanced and standard branches of ManageBrowsableProps when the view
		/// mode is neither bitmap nor drill.
		/// </summary>
		private bool advancedPropertyView = false;
		/// <summary>
		/// Kept only for display and for ToString; it is serialized as HTML colour text rather than
		/// as a number.
		/// </summary>
		private Color screenColor = Color.Black;
		/// <summary>
		/// Shared by LaserPower and LaserEnergy, which read and write this same field.
		/// </summary>
		private float laserPower = 50.0F;
		private int brightness = 0;
		/// <summary>
		/// The initial 100 lies inside the 50..200 window that the Contrast setter accepts.
		/// </summary>
		private int contrast = 100;
		private double t1Frequency = 5.0;
		private double t2PulseWidth = 200.0;
		/// <summary>
		/// Starts at 0, a value the PulseCount setter can never store, because that setter lifts
		/// anything below 1 to 1.
		/// </summary>
		private int pulseCount = 0;
		/// <summary>
		/// Bits 0x40 and 0x80 of this word are also read and written by EnableCWMode and
		/// EnablePWMMode, so the three properties share one value.
		/// </summary>
		private int eightBitWord = 0;
		private bool powerReset = false;
		/// <summary>
		/// The default 150000 matches none of the three speeds that Optimization recognises, so
		/// Optimization reports Max for a fresh object.
		/// </summary>
		private double markSpeed = 150000.0;
		private double jumpSpeed = 500000.0;
		private int jumpDelay = 100;
		private int variJumpDelay = 100;
		private int variJumpLength = 0x00;
		private int polyDelay = 10;
		private bool useVariablePolydelay = false;
		private int variablePolydelay = 0x00;
		private int markDelay = 50;
		private int laserOn = 120;
		private int laserOff = 400;
		private WobblePattern wobblePattern = WobblePattern.None;
		private CircularMode wobbleDirection = CircularMode.CW;
		private int wobbleAmplitude = 1000;
		private int wobbleAmplitude2 = 1000;
		private double wobbleFrequency = 100.0;
		/// <summary>
		/// No initialiser, so it starts at 0, as does threeDAxisPosition below.
		/// </summary>
		private int tAxisPosition;
		private int threeDAxisPosition;
		/// <summary>
		/// Decides which visibility branch ManageBrowsableProps takes. It is neither serialized nor
		/// copied, so a new or cloned object starts in Standard.
		/// </summary>
		private ParametersViewMode viewMode = ParametersViewMode.Standard;
		/// <summary>
		/// Target of every InvalidFlags update in the setters and the source of ParentJob for
		/// ManageBrowsableProps. A null value here makes those paths throw NullReferenceException.
		/// </summary>
		private LECBase parentObject;

		/// <summary>
		/// Reads the property descriptors of this instance and
		/// stores the parent object.
		/// </summary>
		internal MarkParameters(LECBase parentObject)
		{
			// Runs before parentObject is stored. No setter is called in this constructor, so the
			// null ParentObject at this point is never dereferenced.
			this.instanceProperties = TypeDescriptor.GetProperties(this);

			// Clone passes its own ParentObject here, so a duplicate flags the same owner as the
			// original.
			this.parentObject = parentObject;
		}

		internal MarkParameters(string profile)
		{
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Method[@name="ToString[MP]"]/*' />
		public override string ToString()
		{
			// Color.Name returns "Black" for the default colour; for a colour built from ARGB
			// values it returns the hex ARGB text instead.
			return this.ScreenColor.Name;
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="AdvancedPropertyView"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT1,1678"), DisplayName("3366"), Description("3366")]
		[TypeConverter(typeof(LocalizedStrings.BooleanHideShowConverter))]
		[MergableProperty(false)]
		public bool AdvancedPropertyView
		{
			// Changing this raises no InvalidFlags bit. The value is read in ManageBrowsableProps
			// and carried through the byte round trip.
			get { return this.advancedPropertyView; }
			set { this.advancedPropertyView = value; }
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="ScreenColor"]/*' />
		[Browsable(false)]
		public Color ScreenColor
		{
			// Stored without a check and without flagging the parent. The Browsable(false)
			// attribute keeps it out of the grid.
			get { return this.screenColor; }
			set { this.screenColor = value; }
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="LaserPower"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("356"), Description("356")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.FloatLaserPowerConverter))]
		public float LaserPower
		{
			get { return this.laserPower; }

			set 
			{ 
				// No range check is applied, so any float, negative or above 100, is stored as
				// given.
				this.laserPower = value;
			
				// OR keeps any bits already set in the parent's InvalidFlags and adds Parameters;
				// repeated sets leave the same result.
				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="Contrast"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("449"), Description("449")]
		public int Contrast
		{
			// A rejected value leaves the field at its last accepted value, 100 on a fresh object.
			get { return this.contrast; }

			set 
			{ 
				// range checking is done in LSML
				if (value < 50 || value > 200)
					return;

				// Reached only for 50..200 inclusive. For example, 30 returns above with nothing
				// stored and no flag raised, while 150 is stored and flags the parent.
				this.contrast = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="Brightness"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("450"), Description("450")]
		public int Brightness
		{
			get { return this.brightness; }

			set 
			{ 
				// Accepts -255..255 inclusive and rejects rather than clamps: 300 or -256 return
				// with the field unchanged and no flag raised.
				if (value < -255 || value > 255)
					return;

				this.brightness = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="Optimization"]/*' />
		[Browsable(false), ReadOnly(false), GlobalizedCategory("CAT2,3202"), DisplayName("3338"), Description("3338")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.EVRARIAMarkOptimizeConverter))]
		public EVRARIAMarkOptimize Optimization
		{
			get
			{
				// Maps MarkSpeed back to a level by exact double comparison: 250 gives Max, 500
				// gives Mid and 1000 gives Min. Any other speed, including the 150000 default,
				// also reports Max, so writing back the value read from a default object sets
				// MarkSpeed to 250.
				double speed = this.MarkSpeed;

				if (speed == 250.0)
					return EVRARIAMarkOptimize.Max;
				if (speed == 500.0)
					return EVRARIAMarkOptimize.Mid;
				if (speed == 1000.0)
					return EVRARIAMarkOptimize.Min;
				return EVRARIAMarkOptimize.Max;
			}

			set
			{
				// Inverse of the getter, so a set followed by a get returns the same level: Min
				// gives 1000, Mid gives 500, and Max or any other enum value gives 250. The
				// MarkSpeed setter already raises Parameters, so the OR after the switch leaves
				// the flags as they were.
				switch (value)
				{
					case EVRARIAMarkOptimize.Min:
						this.MarkSpeed = 1000.0;
						break;

					case EVRARIAMarkOptimize.Mid:
						this.MarkSpeed = 500.0;
						break;

					case EVRARIAMarkOptimize.Max:
						this.MarkSpeed = 250.0;
						break;

					default:
						this.MarkSpeed = 250.0;
						break;
				}

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="LaserEnergy"]/*' />
		[Browsable(false), ReadOnly(false), GlobalizedCategory("CAT2,3202"), DisplayName("3761"), Description("3761")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.EVRARIAEnergyConverter))]
		public float LaserEnergy
		{
			// A second name for LaserPower with no field of its own. Only its display name and
			// visibility differ, and it is not written by PropertiesToBytes; the value persists
			// under LaserPower.
			get { return this.LaserPower; }

			set 
			{ 
				// Goes through LaserPower, so the same missing range check and the same flag
				// apply.
				this.LaserPower = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="Pitch"]/*' />
		[Browsable(false), ReadOnly(false), GlobalizedCategory("CAT2,3202"), DisplayName("613"), Description("613")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.EVRARIAPitchConverter))]
		public double Pitch
		{
			// A second name for JumpSpeed. It is shown only for three product codes in Standard
			// view and is not serialized separately.
			get { return this.JumpSpeed; }

			set 
			{ 
				// JumpSpeed's setter raises Parameters itself, so the following OR changes nothing
				// further.
				this.JumpSpeed = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="T1Frequency"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("357"), Description("357")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.DoubleFrequencyConverter))]
		public double T1Frequency
		{
			// Not range-checked here. In the drill view, visibility depends on PulseCount, and in
			// the bitmap view the label depends on the pixel mode.
			get { return this.t1Frequency; }

			set 
			{ 
				this.t1Frequency = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
				// For an LECDrill parent, the Outline bit is raised as well as Parameters.
				// T2PulseWidth and PulseCount raise the same pair, so any of the three marks both.
				if (ParentObject is LECDrill)
					ParentObject.InvalidFlags |= CalriNo.LECCommonLib.ObjInvalidFlags.Outline;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="T2PulseWidth"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("362"), Description("362")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.DoublePulseWidthConverter))]
		public double T2PulseWidth
		{
			get { return this.t2PulseWidth; }

			set 
			{ 
				// Stored without a range check, unlike the delay setters below.
				this.t2PulseWidth = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
				if (ParentObject is LECDrill)
					ParentObject.InvalidFlags |= CalriNo.LECCommonLib.ObjInvalidFlags.Outline;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="PulseCount"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("1721"), Description("1721")]
		public int PulseCount
		{
			get { return this.pulseCount; }

			set 
			{ 
				// Math.Max lifts zero and negatives to 1 (-5 becomes 1, 0 becomes 1, 7 stays 7). A
				// stored 0 passed through Copy or PropertyFromBytes therefore arrives as 1.
				this.pulseCount = Math.Max(1, value);

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
				if (ParentObject is LECDrill)
					ParentObject.InvalidFlags |= CalriNo.LECCommonLib.ObjInvalidFlags.Outline;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="EightBitWord"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("2500"), Description("2500")]
		public int EightBitWord
		{
			get { return this.eightBitWord; }

			set 
			{ 
				// Only 0..255 is accepted; 256 or -1 return with nothing stored and no flag.
				// Writing the whole word also switches the CW and PWM bits at 0x40 and 0x80.
				if (value < 0 || value > 0xFF)
					return;

				this.eightBitWord = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="EnableCWMode"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("2533"), Description("2533")]
		[TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool EnableCWMode
		{
			// True when bit 6 is set: word 0xC5 gives true, 0x85 gives false.
			get { return (this.eightBitWord & 0x40) > 0; }

			set 
			{ 
				// Changes only bit 6 and writes the field directly, without EightBitWord's range
				// check: 0x85 | 0x40 = 0xC5, and 0xC5 & 0xBF = 0x85. Starting from a word in
				// 0..255, the result stays in that range.
				if (value)
					this.eightBitWord = this.eightBitWord | 0x40;
				else
					this.eightBitWord = this.eightBitWord & 0xBF;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="EnablePWMMode"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("3517"), Description("3517")]
		[TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool EnablePWMMode
		{
			// True when the top bit of the byte is set: 0xC5 gives true, 0x45 gives false.
			get { return (this.eightBitWord & 0x80) > 0; }

			set 
			{ 
				// Changes only bit 7, leaving CW and the low bits alone: 0x45 | 0x80 = 0xC5, and
				// 0xC5 & 0x7F = 0x45.
				if (value)
					this.eightBitWord = this.eightBitWord | 0x80;
				else
					this.eightBitWord = this.eightBitWord & 0x7F;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="PowerReset"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT2,1104"), DisplayName("2002"), Description("2002")]
		[TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool PowerReset
		{
			get
			{ 
				return this.powerReset;
			}

			set
			{
				// Unlike most setters in this class, this one raises no InvalidFlags bit. The
				// value is still serialized and copied.
				this.powerReset = value;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="MarkSpeed"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3914"), DisplayName("361"), Description("361")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.DoubleDimensionConverter))]
		public double MarkSpeed
		{
			get { return this.markSpeed; }

			set 
			{ 
				// No range check. Optimization writes exactly 250, 500 or 1000 through here and
				// matches those exact values when read.
				this.markSpeed = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="JumpSpeed"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT3,3914"), DisplayName("363"), Description("363")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.DoubleDimensionConverter))]
		public double JumpSpeed
		{
			get { return this.jumpSpeed; }

			set 
			{ 
				// No range check. Pitch reads and writes this same value under another name.
				this.jumpSpeed = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="JumpDelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("364"), Description("364")]
		public int JumpDelay
		{
			get { return this.jumpDelay; }

			set 
			{ 
				// Accepts 0..65500; 65501 or a negative value is dropped without flagging the
				// parent.
				if (value < 0 || value > 65500)
					return;

				this.jumpDelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="VariJumpDelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("1544"), Description("1544")]
		public int VariJumpDelay
		{
			get { return this.variJumpDelay; }

			set 
			{ 
				// Narrower window than JumpDelay: 0..30000, so 30001 is dropped.
				if (value < 0 || value > 30000)
					return;

				this.variJumpDelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="VariJumpLength"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("1543"), Description("1543")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.IntDimensionConverter))]
		public int VariJumpLength
		{
			get { return this.variJumpLength; }

			set 
			{ 
				// Accepts 0..65535, the full unsigned 16-bit range, wider than the 65500 limit of
				// the other delays.
				if (value < 0 || value > 65535)
					return;

				this.variJumpLength = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="PolyDelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("365"), Description("365")]
		public int PolyDelay
		{
			get { return this.polyDelay; }

			set 
			{ 
				// Same 0..65500 window as JumpDelay and MarkDelay; rejected values keep the
				// previous delay.
				if (value < 0 || value > 65500)
					return;

				this.polyDelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="UseVariablePolydelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("1541"), Description("1541")]
		[TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
		public bool UseVariablePolydelay
		{
			get { return this.useVariablePolydelay; }

			set 
			{ 
				// In the advanced view, VariablePolydelay is shown only while this is true. The
				// stored VariablePolydelay is kept either way.
				this.useVariablePolydelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="VariablePolydelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("3208"), Description("3208")]
		public int VariablePolydelay
		{
			get { return this.variablePolydelay; }

			set 
			{ 
				// Accepts 0..65500 whether or not UseVariablePolydelay is on.
				if (value < 0 || value > 65500)
					return;

				this.variablePolydelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="MarkDelay"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("360"), Description("360")]
		public int MarkDelay
		{
			get { return this.markDelay; }

			set 
			{ 
				// Accepts 0..65500; outside values return before storing or flagging.
				if (value < 0 || value > 65500)
					return;

				this.markDelay = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="LaserOn"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("358"), Description("358")]
		public int LaserOn
		{
			get { return this.laserOn; }

			set 
			{ 
				// The only delay that accepts negatives: -32000..32000 inclusive, so -500 is
				// stored while -32001 is dropped.
				if (value < -32000 || value > 32000)
					return;

				this.laserOn = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="LaserOff"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,2182"), DisplayName("359"), Description("359")]
		public int LaserOff
		{
			get { return this.laserOff; }

			set 
			{ 
				// Accepts 0..65000, a narrower upper limit than the 65500 used by the other
				// delays.
				if (value < 0 || value > 65000)
					return;

				this.laserOff = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="WobblePattern"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT6,2243"), DisplayName("4449"), Description("4449")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.WobblePatternConverter))]
		public WobblePattern WobblePattern
		{
			get { return this.wobblePattern; }
			set
			{
				// Any enum value is stored without a check, including an undefined one cast from
				// an int by PropertyFromBytes. In the advanced view, None hides direction, both
				// amplitudes and frequency.
				this.wobblePattern = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="WobbleDirection"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT6,2243"), DisplayName("4455"), Description("4455")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.CircularModeConverter))]
		public CircularMode WobbleDirection
		{
			get { return this.wobbleDirection; }
			set
			{
				// Stored without a check; shown in the advanced view only while WobblePattern is
				// not None.
				this.wobbleDirection = value;
				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="WobbleAmplitude"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT6,2243"), DisplayName("4447"), Description("4447")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.IntDimensionConverter))]
		public int WobbleAmplitude
		{
			get { return this.wobbleAmplitude; }
			// Clamps into 1..10000 instead of rejecting: 0 or -3 becomes 1, 25000 becomes 10000,
			// and 500 stays 500. The parent is flagged on every call, even when the stored value
			// is unchanged.
			set
			{
				// these limits specified by LSML Spec, Version 2.40, Dated 2 Feb 99
				if (value < 1)
					this.wobbleAmplitude = 1;
				else if (value > 10000)
					this.wobbleAmplitude = 10000;
				else
					this.wobbleAmplitude = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		///	<include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="WobbleAmplitude2"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT6,2243"), DisplayName("4448"), Description("4448")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.IntDimensionConverter))]
		public int WobbleAmplitude2
		{
			get { return this.wobbleAmplitude2; }
			// Same 1..10000 clamp as WobbleAmplitude: 12000 is stored as 10000. It stays visible
			// for CircleCircularVector, where the first amplitude is hidden.
			set
			{
				// these limits specified by LSML Spec, Version 2.40, Dated 2 Feb 99
				if (value < 1)
					this.wobbleAmplitude2 = 1;
				else if (value > 10000)
					this.wobbleAmplitude2 = 10000;
				else
					this.wobbleAmplitude2 = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="WobbleFrequency"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT6,2243"), DisplayName("1545"), Description("1545")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.DoubleFrequencyConverter))]
		public double WobbleFrequency
		{
			get { return this.wobbleFrequency; }
			// Clamps into 1.0..4095.0: 0.5 becomes 1.0 and 5000 becomes 4095.0. A NaN fails both
			// comparisons and is stored as is.
			set
			{
				// these limits specified by LSML Spec, Version 2.40, Dated 2 Feb 99
				if (value < 1.0)
					this.wobbleFrequency = 1.0;
				else if (value > 4095.0)
					this.wobbleFrequency = 4095.0;
				else
					this.wobbleFrequency = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="TAxisPosition"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT7,3154"), DisplayName("1925"), Description("1925")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.IntDimensionConverter))]
		public int TAxisPosition
		{
			get { return this.tAxisPosition; }

			set 
			{ 
				// Stored without a check. Visibility follows the lens focus type, or for three
				// product codes the Z-axis flag from LECLibrary.
				this.tAxisPosition = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="ThreeDAxisPosition"]/*' />
		[Browsable(true), ReadOnly(false), GlobalizedCategory("CAT7,3154"), DisplayName("3211"), Description("3211")]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.IntDimensionConverter))]
		public int ThreeDAxisPosition
		{
			get { return this.threeDAxisPosition; }

			set 
			{ 
				// Stored without a check. Once ManageBrowsableProps gets past its null test it
				// hides this in every branch, so the value changes only through code, Copy or
				// PropertyFromBytes.
				this.threeDAxisPosition = value;

				ParentObject.InvalidFlags |= ObjInvalidFlags.Parameters;
			}
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="ViewMode"]/*' />
		[Browsable(false)]
		public CalriNo.LECDefinitions.ParametersViewMode ViewMode
		{
			// Read by ManageBrowsableProps to choose a branch, and for three product codes to
			// decide Pitch visibility.
			get { return this.viewMode; }

			// Raises no InvalidFlags bit because it affects only which properties the grid shows.
			set { this.viewMode = value; }
		}

        /// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Property[@name="ParentObject"]/*' />
		[Browsable(false)]
		internal LECBase ParentObject
		{
			// Also gives access to ParentJob, whose CurrentLaser and CurrentLens drive
			// ManageBrowsableProps.
			get { return this.parentObject; }

			set { this.parentObject = value; }
		}

		/// <include file='help.xml' path='/FullDoc/Class[@name="MarkParameters"]/Method[@name="NumProperties"]/*' />
		public static int NumProperties()
		{
			// Counts one per record that PropertiesToBytes writes, in the same order, for 28 in
			// total. To keep the three in step, a new serialized property needs a line here, a
			// record there and a branch in PropertyFromBytes.
			int numProperties = 0;
			numProperties++;		// AdvancedPropertyView
			numProperties++;		// ScreenColor
			numProperties++;		// MarkSpeed
			numProperties++;		// JumpSpeed
			numProperties++;		// JumpDelay
			numProperties++;		// MarkDelay
			numProperties++;		// PolyDelay
			numProperties++;		// LaserPower
			numProperties++;		// Contrast
			numProperties++;		// Brightness
			numProperties++;		// LaserOff
			numProperties++;		// LaserOn
			numProperties++;		// TAxisPosition
			numProperties++;		// ThreeDAxisPosition
			numProperties++;		// T1Frequency
			numProperties++;		// T2PulseWidth
			numProperties++;		// PulseCount
			numProperties++;		// EightBitWord
			numProperties++;		// VariJumpDelay
			numProperties++;		// VariJumpLength
			numProperties++;		// WobblePattern
			numProperties++;		// WobbleDirection
			numProperties++;		// WobbleAmplitude
			numProperties++;		// WobbleAmplitude2
			numProperties++;		// WobbleFrequency
			numProperties++;		// PowerReset
			numProperties++;		// VariablePolydelay
			numProperties++;		// UseVariablePolydelay
			return numProperties;
		}
		/// <summary>
		/// translate from a byteArray to a structure member 
		/// by looking at the propRecord info and searching the
		/// MarkParameters structure for the property 
		/// </summary>
		/// <seealso cref="PropertyFromBytes"> PropertyToBytes </seealso>
		internal static LECResponse PropertyFromBytes(ref MarkParameters profile,
			ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			// Matches the record name with ordinal, case-sensitive Equals. It reads the value at
			// dataOffset with the BitConverter type that PropertiesToBytes wrote (bool 1 byte, int
			// and float 4, double 8) and assigns it through the public setter, so loaded values
			// follow the same rules. A JumpDelay of 70000 is dropped and the field keeps its
			// value. An unrecognised name reads nothing and still returns OK.
			if (propRecord.propertyName.Equals("AdvancedPropertyView"))
			{
				// Only the AdvancedPropertyView, ScreenColor and PowerReset setters leave
				// ParentObject alone. Every other branch flags it, so profile.ParentObject has to
				// be non-null for those.
				profile.AdvancedPropertyView = BitConverter.ToBoolean (byteArray, propRecord.dataOffset);				
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("ScreenColor"))
			{
				try
				{
					// Decodes size bytes as UTF-16 little-endian, the encoding PropertiesToBytes
					// used. The text is then parsed as an HTML colour, either a name or #RRGGBB.
					UnicodeEncoding ue = new UnicodeEncoding();
					string colorString = ue.GetString (byteArray, propRecord.dataOffset, propRecord.size);	
					profile.ScreenColor = ColorTranslator.FromHtml(colorString);				
					return LECResponse.OK;
				}
				catch
				{
					// Text that FromHtml cannot parse leaves ScreenColor unchanged and still
					// reports OK. Only this branch is guarded; elsewhere, an offset too near the
					// end of the array makes BitConverter throw ArgumentException out of this
					// method.
					return LECResponse.OK;
				}
			}
			else if (propRecord.propertyName.Equals("MarkSpeed"))
			{
				// Read as 8 bytes and stored unchecked, since the MarkSpeed setter has no range
				// test.
				profile.MarkSpeed = BitConverter.ToDouble (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("JumpSpeed"))
			{
				profile.JumpSpeed = BitConverter.ToDouble (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("JumpDelay"))
			{
				// Goes through the 0..65500 check, so an out-of-range stored delay leaves the
				// current JumpDelay in place.
				profile.JumpDelay = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkDelay"))
			{
				profile.MarkDelay = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("PolyDelay"))
			{
				profile.PolyDelay = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("LaserPower"))
			{
				profile.LaserPower = BitConverter.ToSingle (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("Contrast"))
			{
				profile.Contrast = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("Brightness"))
			{
				profile.Brightness = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("LaserOff"))
			{
				profile.LaserOff = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("LaserOn"))
			{
				profile.LaserOn = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("TAxisPosition"))
			{
				profile.TAxisPosition= BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("ThreeDAxisPosition"))
			{
				profile.ThreeDAxisPosition= BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("T1Frequency"))
			{
				profile.T1Frequency = BitConverter.ToDouble (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("T2PulseWidth"))
			{
				profile.T2PulseWidth = BitConverter.ToDouble (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("PulseCount"))
			{
				// A stored 0 or negative count is lifted to 1 by the setter.
				profile.PulseCount = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("EightBitWord"))
			{
				// Restores the whole word, including the CW and PWM bits, so those two modes need
				// no records of their own.
				profile.EightBitWord = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("VariJumpDelay"))
			{
				profile.VariJumpDelay = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("VariJumpLength"))
			{
				profile.VariJumpLength = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("WobblePattern"))
			{
				// The int is cast straight to the enum with no test that it names a defined
				// member.
				profile.WobblePattern = (WobblePattern) BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("WobbleDirection"))
			{
				profile.WobbleDirection = (CircularMode) BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("WobbleAmplitude"))
			{
				// The setter clamps, so a stored 0 loads as 1 and 20000 as 10000.
				profile.WobbleAmplitude = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("WobbleAmplitude2"))
			{
				profile.WobbleAmplitude2 = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("WobbleFrequency"))
			{
				// Clamped by the setter into 1.0..4095.0.
				profile.WobbleFrequency = BitConverter.ToDouble (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("PowerReset"))
			{
				profile.PowerReset = BitConverter.ToBoolean (byteArray, propRecord.dataOffset);				
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("VariablePolydelay"))
			{
				profile.VariablePolydelay = BitConverter.ToInt32 (byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("UseVariablePolydelay"))
			{
				profile.UseVariablePolydelay = BitConverter.ToBoolean (byteArray, propRecord.dataOffset);				
				return LECResponse.OK;
			}
			else
				return LECResponse.OK;
		}

		/// <summary>
		/// translates structure contents into a group of LECPropertyHeaders
		/// and a block of data
		/// </summary>
		/// <seealso cref="LECPropertyHeader"> PropertyFromBytes </seealso>
		internal static int PropertiesToBytes(ref MarkParameters profile,
			ref byte[] byteArray, 
			string structName,
			int arrayRank,
			ref int jumpTableStart, 
			ref int propertiesStart,
			ref int numProperties)
		{
			byte [] propBytes = null;
			// A bool converts to one byte, which PropertyFromBytes reads back with ToBoolean at
			// the record's offset.
			propBytes = BitConverter.GetBytes (profile.AdvancedPropertyView);
			// The three counters are passed by ref to every call, so each call sees the values the
			// previous one left, and reordering these lines changes how they advance.
			objutils.GetPropertyHeaders (ref byteArray, structName, "AdvancedPropertyView", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			UnicodeEncoding ue = new UnicodeEncoding();
			// Written as UTF-16 little-endian text from ColorTranslator.ToHtml: named colours come
			// out as their name, others as #RRGGBB. That text carries no alpha channel.
			propBytes = ue.GetBytes(ColorTranslator.ToHtml (profile.ScreenColor));
			objutils.GetPropertyHeaders (ref byteArray, structName, "ScreenColor", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.MarkSpeed);
			objutils.GetPropertyHeaders (ref byteArray, structName, "MarkSpeed", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.JumpSpeed);
			objutils.GetPropertyHeaders (ref byteArray, structName, "JumpSpeed", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.JumpDelay);
			objutils.GetPropertyHeaders (ref byteArray, structName, "JumpDelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.MarkDelay);
			objutils.GetPropertyHeaders (ref byteArray, structName, "MarkDelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.PolyDelay);
			objutils.GetPropertyHeaders (ref byteArray, structName, "PolyDelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.LaserPower);
			objutils.GetPropertyHeaders (ref byteArray, structName, "LaserPower", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.Contrast);
			objutils.GetPropertyHeaders (ref byteArray, structName, "Contrast", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.Brightness);
			objutils.GetPropertyHeaders (ref byteArray, structName, "Brightness", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.LaserOff);
			objutils.GetPropertyHeaders (ref byteArray, structName, "LaserOff", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.LaserOn);
			objutils.GetPropertyHeaders (ref byteArray, structName, "LaserOn", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.TAxisPosition);
			objutils.GetPropertyHeaders (ref byteArray, structName, "TAxisPosition", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.ThreeDAxisPosition);
			objutils.GetPropertyHeaders (ref byteArray, structName, "ThreeDAxisPosition", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.T1Frequency);
			objutils.GetPropertyHeaders (ref byteArray, structName, "T1Frequency", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.T2PulseWidth);
			objutils.GetPropertyHeaders (ref byteArray, structName, "T2PulseWidth", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.PulseCount);
			objutils.GetPropertyHeaders (ref byteArray, structName, "PulseCount", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.EightBitWord);
			objutils.GetPropertyHeaders (ref byteArray, structName, "EightBitWord", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.VariJumpDelay);
			objutils.GetPropertyHeaders (ref byteArray, structName, "VariJumpDelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.VariJumpLength);
			objutils.GetPropertyHeaders (ref byteArray, structName, "VariJumpLength", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			// Enums are cast to int so they take 4 bytes and PropertyFromBytes can read them back
			// with ToInt32 and cast them again.
			propBytes = BitConverter.GetBytes ((int) profile.WobblePattern);
			objutils.GetPropertyHeaders (ref byteArray, structName, "WobblePattern", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes ((int) profile.WobbleDirection);
			objutils.GetPropertyHeaders (ref byteArray, structName, "WobbleDirection", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.WobbleAmplitude);
			objutils.GetPropertyHeaders (ref byteArray, structName, "WobbleAmplitude", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.WobbleAmplitude2);
			objutils.GetPropertyHeaders (ref byteArray, structName, "WobbleAmplitude2", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.WobbleFrequency);
			objutils.GetPropertyHeaders (ref byteArray, structName, "WobbleFrequency", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.PowerReset);
			objutils.GetPropertyHeaders (ref byteArray, structName, "PowerReset", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.VariablePolydelay);
			objutils.GetPropertyHeaders (ref byteArray, structName, "VariablePolydelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				
			propBytes = BitConverter.GetBytes (profile.UseVariablePolydelay);
			// UseVariablePolydelay is the last of the 28 records, matching the last line of
			// NumProperties.
			objutils.GetPropertyHeaders (ref byteArray, structName, "UseVariablePolydelay", ref propBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);				

			// Returns propertiesStart as the final GetPropertyHeaders call left it.
			return propertiesStart;
		}
		private string ToString(string fileName)
		{
			return string.Empty;
		}

		/// <summary>
		/// Manage MarkParameters Properties.
		/// </summary>
		/// Set the display names and browsable attributes 
		/// of the properties.
		/// used before a properties html dialog or the properties dialog  
		internal void ManageBrowsableProps (LECPropertyEventArgs e)
		{
			// With no selection, or a null first entry, it returns with nothing changed. Otherwise
			// that first selected object is refreshed at the end, together with this instance.
			if (e.selectedObjects == null || e.selectedObjects[0] == null)
				return;

			// Set the display names units and browsable
			// attributes of the properties
			bool manualFocusRequired = (this.ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.Galvoless_Z_BK4
				|| this.ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.Integrated
				|| this.ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.Integrated_BK4
				|| this.ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.Integrated_BK7);

			// Together with manualFocusRequired above (true for four lens focus types), this
			// decides TAxisPosition visibility. The view-mode branches use the lens result, and
			// the three-product case in the switch below uses this Z-axis flag.
			bool evrariaZAxisEnabled = (LECLibrary.Instance.IPGZAxisEnabled);

			// Display names are rebuilt on every call from a localized label plus a suffix from
			// LECLibrary. Some of these names are overwritten again by the bitmap and drill
			// branches below.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPower", LocStr.GetLocStr(356) + LECLibrary.DisplayPercentString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserEnergy", LocStr.GetLocStr(3761) + LECLibrary.DisplayMilliJouleString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Pitch", LocStr.GetLocStr(613) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency", LocStr.GetLocStr(357) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("T2PulseWidth", LocStr.GetLocStr(362) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkSpeed", LocStr.GetLocStr(361) + LECLibrary.DisplaySpeedString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed", LocStr.GetLocStr(363) + LECLibrary.DisplaySpeedString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay", LocStr.GetLocStr(364) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(1544) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpLength", LocStr.GetLocStr(1543) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolyDelay", LocStr.GetLocStr(365) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariablePolydelay", LocStr.GetLocStr(3208) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkDelay", LocStr.GetLocStr(360) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOn", LocStr.GetLocStr(358) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOff", LocStr.GetLocStr(359) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleAmplitude", LocStr.GetLocStr(4447) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleAmplitude2", LocStr.GetLocStr(4448) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			// Uses a second localized string in parentheses as its unit text instead of a
			// LECLibrary suffix.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleFrequency", LocStr.GetLocStr(1545) + " ( " + LocStr.GetLocStr(2587) + " )", ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("TAxisPosition", LocStr.GetLocStr (1925) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ThreeDAxisPosition", LocStr.GetLocStr (3211) + LECLibrary.DisplayUnitsString, ref instanceProperties);


			// if current laser power type is not constant, do not allow to edit/view Laser power
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower", (!this.ParentObject.ParentJob.CurrentLaser.FixedPower), ref instanceProperties);

			// set the alias name for the 8 bit word depending on the laser power type (-1 map)
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord", this.ParentObject.ParentJob.CurrentLaser.LaserPowerMap > 1, ref instanceProperties);
			// The label comes from the current laser's EightBitName. The word is shown only when
			// LaserPowerMap is above 1.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("EightBitWord", this.ParentObject.ParentJob.CurrentLaser.EightBitName, ref instanceProperties);

			// if current laser power map is not analog, show these properties
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode", this.ParentObject.ParentJob.CurrentLaser.LaserPowerMap == 2, ref instanceProperties);
			// With LaserPowerMap equal to 2, both mode switches and the word are shown; with 3 or
			// more, only the word; with 1 or less, none of them. This holds until the product
			// switch below, which may hide them again.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode", this.ParentObject.ParentJob.CurrentLaser.LaserPowerMap == 2, ref instanceProperties);

            // disable frequency dialog item if laser cannot change frequency
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency", !this.ParentObject.ParentJob.CurrentLaser.FixedFreq, ref instanceProperties);

            // disable pulse width dialog item if laser cannot change pulse width
   			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth", !this.ParentObject.ParentJob.CurrentLaser.FixedPW, ref instanceProperties);

			// This branch needs both the BitmapMarking view mode and an LECBitmap parent;
			// BitmapMarking on any other parent falls through to the advanced or standard branch.
			// The branches run after the laser rules above, so they override them for LaserPower,
			// T1Frequency and T2PulseWidth.
			if (this.viewMode == LECDefinitions.ParametersViewMode.BitmapMarking && this.ParentObject is LECBitmap)
			{
				// The is test above has passed, so this cast yields the bitmap parent rather than
				// null.
				LECBitmap objBitmap = this.ParentObject as LECBitmap;

				// if current laser power type is not constant, do not allow to edit/view Laser power
				bool enableLaserPowerProperty = (this.ParentObject.ParentJob.CurrentLaser.LaserPowerType 
					== LaserType.Analog && !this.ParentObject.ParentJob.CurrentLaser.FixedPower);

				// set browsable attributes for display
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", false, ref instanceProperties);
				// LaserPower is decided again here: shown only for an analog laser without fixed
				// power, replacing the FixedPower-only rule applied earlier.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower", enableLaserPowerProperty, ref instanceProperties);
				// Forced visible even when the laser reports a fixed frequency.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency", true, ref instanceProperties);	// Pulse Period

				// The label depends on the pixel mode. F1200ns keeps the frequency wording and
				// suffix; any other mode uses a different label with a localized unit in
				// parentheses.
				if (objBitmap.PixelMode == BitmapPixelMode.F1200ns)
				{
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency", LocStr.GetLocStr(357) 
						+ LECLibrary.DisplayFrequencyString, ref instanceProperties);
				}
				else
				{
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency", LocStr.GetLocStr(3857) + " ( " 
						+ LocStr.GetLocStr(4014) + " )", ref instanceProperties);
				}
				// Pulse width and count are hidden whatever FixedPW said above.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth", false, ref instanceProperties);	// Pulse Width
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", false, ref instanceProperties);

				// LaserOn and LaserOff get bitmap-specific labels here, but the F1200ns path below
				// hides them again.
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOn", LocStr.GetLocStr(3933) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOff", LocStr.GetLocStr(3934) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);

				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", true, ref instanceProperties);

				// For F1200ns, the VariJumpDelay label depends on the raster mode, and Spiral
				// switches the suffix to milliseconds. Any other raster mode keeps the name set
				// near the top of this method.
				if (objBitmap.PixelMode == BitmapPixelMode.F1200ns)
				{
					if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.CrossHatch)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3864) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					}
					else if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.Scan)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3862) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					}
					else if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.Spiral)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3867) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
					}
					
					// JumpSpeed and JumpDelay labels differ between the two pixel modes; compare
					// the 600ns branch below.
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed", LocStr.GetLocStr(3865) + LECLibrary.DisplaySpeedString, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay", LocStr.GetLocStr(3863) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					// F1200ns hides MarkDelay and both laser timing delays; the other pixel mode
					// shows them with their own labels.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", false, ref instanceProperties);
				}
				else 	// 600ns
				{
					// The raster-mode labels repeat the F1200ns ones, so only the JumpSpeed,
					// JumpDelay and MarkDelay names and visibility differ between the two paths.
					if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.CrossHatch)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3864) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					}
					else if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.Scan)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3862) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					}
					else if (objBitmap.RasterScanMode == LECDefinitions.RasterMode.Spiral)
					{
						GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3867) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
					}

					GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed", LocStr.GetLocStr(3866) + LECLibrary.DisplaySpeedString, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay", LocStr.GetLocStr(3868) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", true, ref instanceProperties);
					// MarkDelay is relabelled only in this pixel mode; elsewhere it keeps the
					// generic name set earlier.
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkDelay", LocStr.GetLocStr(3873) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", true, ref instanceProperties);
				}

				// The remaining timing, wobble, contrast and brightness properties are hidden in
				// bitmap view; TAxisPosition follows the lens focus type.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", manualFocusRequired, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);

			}
			else if (this.viewMode == LECDefinitions.ParametersViewMode.DrillParameters)
			{
				// if current laser power type is not constant, do not allow to edit/view Laser power
				bool enableLaserPowerProperty = (this.ParentObject.ParentJob.CurrentLaser.LaserPowerType 
					== LaserType.Analog && !this.ParentObject.ParentJob.CurrentLaser.FixedPower);

				// set browsable attributes for display
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", false, ref instanceProperties);
				// Same analog-and-not-fixed rule as the bitmap branch, overriding the
				// FixedPower-only result from above.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower", enableLaserPowerProperty, ref instanceProperties);
				// In drill view, frequency is shown only when more than one pulse is set:
				// PulseCount 1 hides it and 3 shows it. The value is read when this runs, so a
				// changed count shows up on the next call.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency", (this.PulseCount > 1), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency", LocStr.GetLocStr(3527) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
				// Pulse width and count are forced visible even if the laser has a fixed pulse
				// width.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed", true, ref instanceProperties);

				// Everything except power, frequency, pulse settings, jump speed and delay, and
				// the lens-driven T axis is hidden in drill view.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", manualFocusRequired, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);
			}
			else if (AdvancedPropertyView)
			{
				// set browsable attributes for display
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", true, ref instanceProperties);
				// The advanced view leaves LaserPower, T1Frequency, T2PulseWidth and the 8-bit
				// properties as the laser rules above set them, and opens the timing and wobble
				// settings.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", true, ref instanceProperties);
				// Tied to the current UseVariablePolydelay value, so toggling that switch takes
				// effect only the next time this method runs.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", UseVariablePolydelay, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", true, ref instanceProperties);
				// The None pattern hides direction, second amplitude and frequency.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", this.WobblePattern != WobblePattern.None, ref instanceProperties);
				// WobbleAmplitude is also hidden for CircleCircularVector, where only the second
				// amplitude stays visible.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", this.WobblePattern != WobblePattern.None && this.WobblePattern != WobblePattern.CircleCircularVector, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", this.WobblePattern != WobblePattern.None, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", this.WobblePattern != WobblePattern.None, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", manualFocusRequired, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);
			}
			else
			{
				// The standard view shows the advanced toggle and MarkSpeed and hides the detailed
				// timing and wobble settings. Laser-driven properties keep the values chosen
				// above.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", manualFocusRequired, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);
			}

			// if this is an EVRARIA system, then add/remove properties appropriately
			switch (LECLibrary.ProductCode)
			{
				// The product switch runs last, so its settings replace any view-mode result for
				// the same properties. For these three codes, LaserEnergy and Optimization stand
				// in for LaserPower and MarkSpeed.
				case LECCommonLib.WinLaseProductCode.WinLaseMercury:
				case LECCommonLib.WinLaseProductCode.WinLaseFiber:
				case LECCommonLib.WinLaseProductCode.WinLaseSapphire:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency", false, ref instanceProperties);
					// The conditional is just ViewMode == Standard, so DrillParameters or
					// BitmapMarking hides Pitch.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch", ViewMode == ParametersViewMode.Standard ? true : false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", false, ref instanceProperties);
					// Uses the Z-axis flag from LECLibrary instead of the lens focus type.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", evrariaZAxisEnabled, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);
					break;

				// Among the properties listed here, only LaserPower stays visible, and it is
				// forced on regardless of FixedPower.
				case LECCommonLib.WinLaseProductCode.WinLaseDiode:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness", false, ref instanceProperties);
					break;

				// These products keep the view-mode result and only hide the EVRARIA-only aliases.
				case LECCommonLib.WinLaseProductCode.WinLaseCore:
				case LECCommonLib.WinLaseProductCode.C150Laser:
				case LECCommonLib.WinLaseProductCode.C250Laser:
				case LECCommonLib.WinLaseProductCode.C350Laser:
				case LECCommonLib.WinLaseProductCode.WinLaseEvo:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization", false, ref instanceProperties);
					break;

				// Other product codes keep the view-mode result and never touch LaserEnergy, Pitch
				// or Optimization, so those keep whatever browsable state they already had.
				default:
					break;
			}

			// propagate the changes
			TypeDescriptor.Refresh(e.selectedObjects [0]);				
			// TypeDescriptor.Refresh clears cached descriptor data and raises Refreshed for each
			// object, so a grid showing either one reloads with the new names and visibility.
			TypeDescriptor.Refresh (this);						
		}

		///	<summary>
		/// copy the contents of the propertygrid's MarkParameters structure
		/// to another MarkParameters structure.
		/// 
		/// used prior to pressing the Apply button.
		/// </summary>
		/// <param name="mp"> the source of the copy</param>
		internal void Copy (MarkParameters mp)
		{
			// Assignment goes through the setters, so range rules run again, and this object's
			// parent gets the Parameters bit (and Outline for an LECDrill). ParentObject and
			// ViewMode are not copied; this instance keeps its own.
			this.AdvancedPropertyView = mp.advancedPropertyView;
			this.ScreenColor = mp.ScreenColor;
			// LaserEnergy, Pitch and Optimization share fields with LaserPower, JumpSpeed and
			// MarkSpeed, so copying those three fields covers them.
			this.LaserPower = mp.laserPower;
			this.T1Frequency = mp.t1Frequency;
			this.T2PulseWidth = mp.t2PulseWidth;
			// A source pulseCount still at its initial 0 arrives here as 1 because of the setter's
			// lower bound.
			this.PulseCount = mp.pulseCount;
			// Copies the CW and PWM bits along with the rest of the word, so no separate mode copy
			// is needed.
			this.EightBitWord = mp.eightBitWord;
			this.PowerReset = mp.powerReset;
			this.MarkSpeed = mp.markSpeed;
			this.JumpSpeed = mp.jumpSpeed;
			this.JumpDelay = mp.jumpDelay;
			this.VariJumpDelay = mp.variJumpDelay;
			this.VariJumpLength = mp.variJumpLength;
			this.PolyDelay = mp.polyDelay;
			this.UseVariablePolydelay = mp.useVariablePolydelay;
			this.VariablePolydelay = mp.variablePolydelay;
			this.MarkDelay = mp.markDelay;
			this.LaserOn = mp.laserOn;
			this.LaserOff = mp.laserOff;
			this.WobblePattern = mp.wobblePattern;
			this.WobbleDirection = mp.wobbleDirection;
			this.WobbleAmplitude = mp.wobbleAmplitude;
			this.WobbleAmplitude2 = mp.wobbleAmplitude2;
			this.WobbleFrequency = mp.wobbleFrequency;
			this.TAxisPosition = mp.tAxisPosition;
			this.ThreeDAxisPosition = mp.threeDAxisPosition;
			// Contrast and Brightness are read through their getters, which return the fields
			// unchanged, and are copied last.
			this.Contrast = mp.Contrast;
			this.Brightness = mp.Brightness;
		}

		/// <summary>
		/// Create a clone of the MarkParameters.
		/// </summary>
		/// <seealso cref="Copy">
		/// Copy
		/// </seealso> 
		internal MarkParameters Clone ()
		{
			// The duplicate shares the original's parent, so Copy's setters flag that parent. The
			// duplicate's ViewMode stays Standard, and the constructor reads a descriptor
			// collection for it.
			MarkParameters dup = new MarkParameters(this.ParentObject);
			dup.Copy(this);
			return dup;
		}

		/// <summary>
		/// enforce power, freq, pw ranges, based on the laser 
		/// </summary>
		/// <param name="parameter">property that was changed</param>
		/// <param name="value">new value</param>
		private void ManageHardwareRelatedProperties(MarkParameters.MarkParameter parameter, double value)
		{
			if (this.ParentObject.ParentJob.CurrentLaser.LaserPowerType == LaserType.Pulsed)
			{
				switch (parameter)
				{				
					case MarkParameter.Power:
						if (value < 0.0)
							this.laserPower = 0.0F;
						else if (value > 100.0)
							this.laserPower = 100.0F;
						else
							this.laserPower = (float) value;

						this.t2PulseWidth = 1000.0 / this.t1Frequency 
							* (this.laserPower / 100.0F);
						break;
					case MarkParameter.Frequency:
						if (value < this.ParentObject.ParentJob.CurrentLaser.MinFrequency)
							this.t1Frequency = this.ParentObject.ParentJob.CurrentLaser.MinFrequency;
						else if (value > this.ParentObject.ParentJob.CurrentLaser.MaxFrequency)
							this.t1Frequency = this.ParentObject.ParentJob.CurrentLaser.MaxFrequency;
						else
							this.t1Frequency = value;

						this.t2PulseWidth = 1000.0 / this.t1Frequency 
							* (this.laserPower / 100.0F);
						break;
					case MarkParameter.PulseWidth:
						if (value < this.ParentObject.ParentJob.CurrentLaser.MinPulseWidth)
							this.t2PulseWidth = this.ParentObject.ParentJob.CurrentLaser.MinPulseWidth;
						else if (value > this.ParentObject.ParentJob.CurrentLaser.MaxPulseWidth)
							this.t2PulseWidth = this.ParentObject.ParentJob.CurrentLaser.MaxPulseWidth;
						else
							this.t2PulseWidth = value;

						this.t1Frequency = 1000.0 / this.t2PulseWidth * (this.laserPower / 100.0F);
						break;
					default:
						break;
				} // switch
			} // if pulsed
			else // Analog and other
			{
				switch (parameter)
				{				
					case MarkParameter.Power:
						switch (LECLibrary.ProductCode)
						{
							case LECCommonLib.WinLaseProductCode.WinLaseMercury:
							case LECCommonLib.WinLaseProductCode.WinLaseFiber:
							case LECCommonLib.WinLaseProductCode.WinLaseSapphire:
								if (value < 1)
									this.laserPower = 500.0F;
								else if (value > 1000)
									this.laserPower = 500.0F;
								else
									this.laserPower = (float) value;
								break;

							default:	// Diode, Core, C250
								if (value < 0.0)
									this.laserPower = 0.0F;
								else if (value > 100.0)
									this.laserPower = 100.0F;
								else
									this.laserPower = (float) value;
								break;
						}
						break;
					case MarkParameter.Frequency:
						if (value < this.ParentObject.ParentJob.CurrentLaser.MinFrequency)
							this.t1Frequency = this.ParentObject.ParentJob.CurrentLaser.MinFrequency;
						else if (value > this.ParentObject.ParentJob.CurrentLaser.MaxFrequency)
							this.t1Frequency = this.ParentObject.ParentJob.CurrentLaser.MaxFrequency;
						else
							this.t1Frequency = value;
						break;
					case MarkParameter.PulseWidth:
						if (value < this.ParentObject.ParentJob.CurrentLaser.MinPulseWidth)
							this.t2PulseWidth = this.ParentObject.ParentJob.CurrentLaser.MinPulseWidth;
						else if (value > this.ParentObject.ParentJob.CurrentLaser.MaxPulseWidth)
							this.t2PulseWidth = this.ParentObject.ParentJob.CurrentLaser.MaxPulseWidth;
						else
							this.t2PulseWidth = value;
						break;
					default:
						break;
				} // switch
			} // if analog

			switch (parameter)
			{
				case MarkParameter.MarkSpeed:
					switch (LECLibrary.ProductCode)
					{
						case LECCommonLib.WinLaseProductCode.WinLaseMercury:
						case LECCommonLib.WinLaseProductCode.WinLaseFiber:
						case LECCommonLib.WinLaseProductCode.WinLaseSapphire:
							if (value < 250.0)
								this.markSpeed = 500.0;
							else if (value > 1000.0)
								this.markSpeed = 500.0;
							else
								this.markSpeed = value;
							break;

						default:
							if (value < 0.01)
								this.markSpeed = 0.01;
							else if (value > 100000000.0)
								this.markSpeed = 100000000.0;
							else
								this.markSpeed = value;
							break;
					}
					break;
				case MarkParameter.JumpSpeed:
					switch (LECLibrary.ProductCode)
					{
						case LECCommonLib.WinLaseProductCode.WinLaseMercury:
						case LECCommonLib.WinLaseProductCode.WinLaseFiber:
						case LECCommonLib.WinLaseProductCode.WinLaseSapphire:
							if (value < 100.0)
								this.jumpSpeed = 25000.0;
							else if (value > 1000000.0)
								this.jumpSpeed = 25000.0;
							else
								this.jumpSpeed = value;
							break;

						default:
							if (value < 0.01)
								this.jumpSpeed = 0.01;
							else if (value > 100000000.0)
								this.jumpSpeed = 100000000.0;
							else
								this.jumpSpeed = value;
							break;
					}
					break;
				default:
					break;
			} // switch (parameter)
		} // Validation

		/// <summary>
		/// Enumeration used to simplify property validation
		/// </summary>
		private enum MarkParameter
		{
			All,
			Power,
			Frequency,
			PulseWidth,
			MarkSpeed,
			JumpSpeed
		}											
	}
}
