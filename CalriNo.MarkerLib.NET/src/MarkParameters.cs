/*
 * Holds one job object's laser marking settings (power, pulse timing, speeds, delays, wobble, axis
 * positions, bitmap contrast and brightness) and exposes them to a property grid through
 * TypeDescriptor. Setters ignore or clamp bad input, and most OR ObjInvalidFlags.SignalStructure
 * into the owning LECBase. Power, frequency, pulse width and both speeds pass through
 * ManageHardwareRelatedProperties, which clamps by laser and product code and, for digital lasers,
 * recomputes the paired timing value. PropertiesToBytes and PropertyFromBytes exchange named byte
 * records, ManageBrowsableProps relabels and shows or hides the cached descriptors, and Copy and
 * Clone duplicate settings through the setters. A parent must be assigned before any value is set.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.InteropServices.ComTypes;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(MarkParametersConverter)), System.ComponentModel.Editor(typeof(MarkParametersEditor), typeof(UITypeEditor))]
    public sealed class MarkParameters : GlobalizedObject
    {
        /// <summary>
        /// Descriptor collection taken once in the constructor. ManageBrowsableProps passes it by
        /// ref to every SetPropertyDisplayName and SetPropertyIsBrowsable call, so relabeling and
        /// hiding act on this cached set rather than on a fresh lookup.
        /// </summary>
        PropertyDescriptorCollection instanceProperties; 
        /// <summary>
        /// Chooses between the advanced and basic branches of ManageBrowsableProps when the view
        /// mode matches neither the Bitmap nor the Drill branch.
        /// </summary>
        bool advancedPropertyView;
        /// <summary>
        /// Display color only. ToString returns its name, and it is serialized as HTML color text
        /// rather than as numeric bytes.
        /// </summary>
        Color screenColor = Color.Black;
        /// <summary>
        /// A percent on most product codes, but with an analog laser on the 510/X200/X100 codes the
        /// setter accepts 1 to 1000. The default of 50 lies inside both ranges.
        /// </summary>
        float laserPower = 50.0f;
        /// <summary>
        /// The setter accepts -255 to 255 and drops anything else; the default is 0.
        /// </summary>
        int brightness;
        /// <summary>
        /// The setter accepts 50 to 200 and drops anything else; the default of 100 is inside that
        /// band.
        /// </summary>
        int contrast = 100;
        /// <summary>
        /// Clamped to the current laser's MinFrequency..MaxFrequency on set. With a digital laser
        /// it is also recomputed whenever the pulse width is set.
        /// </summary>
        double t1Frequency = 5.0;
        /// <summary>
        /// Clamped to the current laser's MinPulseWidth..MaxPulseWidth on set. With a digital laser
        /// it is also recomputed whenever power or frequency is set.
        /// </summary>
        double t2PulseWidth = 200.0;
        /// <summary>
        /// Starts at 0. The setter stores at least 1, so 0 is seen only on an instance whose count
        /// was never assigned.
        /// </summary>
        int pulseCount;
        /// <summary>
        /// On the 510/X200/X100 codes the getter replaces any stored value outside 250..1000 with
        /// 500, so this default of 150000 reads back as 500 there. Other product codes return it as
        /// stored.
        /// </summary>
        double markSpeed = 150000.0;
        /// <summary>
        /// On the 510/X200/X100 codes the getter keeps values in 100..1000000, so this default of
        /// 500000 survives. A value outside that window is replaced by 25000.
        /// </summary>
        double jumpSpeed = 500000.0;
        /// <summary>
        /// The setter accepts 0 to 65500 and ignores anything else, leaving this value in place.
        /// </summary>
        int jumpDelay = 100;
        /// <summary>
        /// Has a narrower bound than the other delays: the setter accepts only 0 to 30000.
        /// </summary>
        int variJumpDelay = 100;
        /// <summary>
        /// The setter accepts 0 to 65500. It is hidden in the Bitmap, Drill and basic views and
        /// shown only in the advanced view.
        /// </summary>
        int polyDelay = 10;
        /// <summary>
        /// The setter accepts 0 to 65500. In the Bitmap view with a non-T1 pixel mode it is shown
        /// under a different label.
        /// </summary>
        int markDelay = 50;
        /// <summary>
        /// The only delay that may be negative: the setter accepts -32000 to 32000.
        /// </summary>
        int laserOn = 120;
        /// <summary>
        /// The setter accepts 0 to 65000, a lower ceiling than the 65500 of the other delays.
        /// </summary>
        int laserOff = 400;
        /// <summary>
        /// One byte, 0 to 255. Bit 64 is exposed as EnableCWMode and bit 128 as EnablePWMMode, so
        /// EightBitWord and those two flags all read and write this single field.
        /// </summary>
        int eightBitWord;
        /// <summary>
        /// Plain flag. Its setter does not touch the parent's InvalidFlags.
        /// </summary>
        bool powerReset;
        /// <summary>
        /// The setter accepts 0 to 65535 and ignores anything else.
        /// </summary>
        int variJumpLength;
        /// <summary>
        /// In the advanced view, decides whether VariablePolydelay is shown.
        /// </summary>
        bool useVariablePolydelay;
        /// <summary>
        /// The setter accepts 0 to 65500. The value is kept even while UseVariablePolydelay is
        /// false.
        /// </summary>
        int variablePolydelay;
        /// <summary>
        /// Starts at the enum's default value. In the advanced view, wp_Disabled hides the other
        /// wobble settings and TripleSineWidth hides WobbleAmplitude.
        /// </summary>
        WobblePattern wobblePattern;
        /// <summary>
        /// Clamped to 1..10000 by the setter, not ignored when out of range.
        /// </summary>
        int wobbleAmplitude = 1000;
        /// <summary>
        /// Same 1..10000 clamp as WobbleAmplitude. It stays visible under TripleSineWidth, where
        /// WobbleAmplitude is hidden.
        /// </summary>
        int wobbleAmplitude2 = 1000;
        /// <summary>
        /// Clamped to 1..4095; fractional values inside that band are kept.
        /// </summary>
        double wobbleFrequency = 100.0;
        /// <summary>
        /// Stored without any check; it is shown in the advanced view unless the pattern is
        /// wp_Disabled.
        /// </summary>
        CircularMode wobbleDirection;
        /// <summary>
        /// Checked on set against the current lens's ZMin and ZMax: negative values against ZMin,
        /// positive values against ZMax.
        /// </summary>
        int tAxisPosition = 0;
        /// <summary>
        /// Has no range check in its setter, and every view branch of ManageBrowsableProps hides
        /// it.
        /// </summary>
        int threeDAxisPosition = 0;
        /// <summary>
        /// Selects the Bitmap or Drill branch of ManageBrowsableProps. On the 510/X200/X100 codes
        /// the value T also makes Pitch visible.
        /// </summary>
        ParametersViewMode viewMode;
        /// <summary>
        /// Owner whose InvalidFlags most setters update. Its ParentJob supplies the laser and lens
        /// limits used for clamping, so nearly every setter depends on it.
        /// </summary>
        LECBase parentObject;

        /// <summary>
        /// Builds the descriptor cache and binds the owner. Clone calls this constructor with the
        /// source's parent, so a copy and its source share one owner.
        /// </summary>
        internal MarkParameters(LECBase parentObject)
        {
            instanceProperties = TypeDescriptor.GetProperties(this); 
            this.parentObject = parentObject;
        }

        /// <summary>
        /// The profile argument is not read. Fields keep their initializers, and parentObject and
        /// instanceProperties stay null until assigned.
        /// </summary>
        internal MarkParameters(string profile)
        {

        }

        /// <summary>
        /// The grid shows this text for the collapsed object. For a color built from ARGB values,
        /// Color.Name is a hexadecimal ARGB string rather than a word.
        /// </summary>
        public override string ToString()
        {
            return ScreenColor.Name;
        }
        /// <summary>
        /// MergableProperty(false) keeps the toggle out of multi-object selections. The setter
        /// stores the flag without raising any invalid flag, because the value affects only which
        /// properties ManageBrowsableProps shows.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,1678"),
		DisplayName("3366"),
		Description("3366"),
		Browsable(true), ReadOnly(false), MergableProperty(false),
        TypeConverter(typeof(BooleanHideShowConverter))]
        public bool AdvancedPropertyView
        {
            get
            {
                return advancedPropertyView;
            }
            set
            {               
                advancedPropertyView = value;
            }
            
        }
       
        /// <summary>
        /// Hidden from the grid. The setter applies no check and raises no flag, so changing the
        /// color does not invalidate the owner.
        /// </summary>
        [Browsable(false)]
        public Color ScreenColor
        {
            get
            {
                return screenColor;
            }
            set
            {
                screenColor = value;
            }
        }        
        /// <summary>
        /// The getter returns the stored, clamped value, which can differ from what was assigned.
        /// On most products, setting 130 stores 100; with an analog laser on 510/X200/X100, setting
        /// 1500 stores 500.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("356"),
		Description("356"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(FloatLaserPowerConverter))]
        public float LaserPower
        {
            get
            {
                return laserPower;
            }
            set
            {
                // The float is widened to double to fit the helper's signature. With a digital
                // laser the helper also rewrites t2PulseWidth from the new power.
                ManageHardwareRelatedProperties(MarkParameter.Power, (double)value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Contrast values outside 50..200 are dropped silently: the field keeps its old value and
        /// the parent is not flagged. For example, assigning 40 leaves 100 in place.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
        DisplayName("449"),
        Description("449"),
        Browsable(true), ReadOnly(false)]
        public int Contrast
        {
            get
            {
                return contrast;
            }
            set
            {
                if (value < 50 || value > 200)
                    return;
                contrast = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Brightness values outside -255..255 are dropped without a flag. For example, 300 leaves
        /// the previous brightness unchanged.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
        DisplayName("450"),
        Description("450"),
        Browsable(true), ReadOnly(false)]
        public int Brightness
        {
            get
            {
                return brightness;
            }
            set
            {
                if (value < -255 || value > 255)
                    return;
                brightness = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Hidden by its attribute. ManageBrowsableProps shows it only on the 510/X200/X100 codes,
        /// where it replaces MarkSpeed. It has no field of its own: it maps a MarkSpeed of 250, 500
        /// or 1000 to an enum value and back.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,3202"),
        DisplayName("3338"),
        Description("3338"),
        Browsable(false), ReadOnly(false), TypeConverter(typeof(EVRARIAMarkOptimizeConverter))]
        public EVRARIAMarkOptimize Optimization
        {
            get
            {
                // Reads through MarkSpeed, so the product normalization runs first. The
                // comparisons are exact, so any other speed, such as 750, reports Optimize250.
                double currentSpeed = MarkSpeed;
                if (currentSpeed == 250.0)
                    return EVRARIAMarkOptimize.Optimize250;
                if (currentSpeed == 500.0)
                    return EVRARIAMarkOptimize.Optimize500;
                if (currentSpeed == 1000.0)
                    return EVRARIAMarkOptimize.Optimize1000;
                return EVRARIAMarkOptimize.Optimize250;
            }
            set
            {
                // Writes through MarkSpeed, so its clamping also runs. All three speeds lie inside
                // the 250..1000 band the 510/X200/X100 codes accept, so they are stored unchanged
                // there. An undefined enum value takes the default branch and sets 250.
                EVRARIAMarkOptimize currentOptimization = value;

                switch (currentOptimization)
                {
                    case EVRARIAMarkOptimize.Optimize1000:
                        MarkSpeed = 1000.0;
                        break;

                    case EVRARIAMarkOptimize.Optimize500:
                        MarkSpeed = 500.0;
                        break;

                    case EVRARIAMarkOptimize.Optimize250:
                        MarkSpeed = 250.0;
                        break;

                    default:
                        MarkSpeed = 250.0;
                        break;
                }
                // MarkSpeed's setter has already raised this flag; ORing it a second time changes
                // nothing.
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Alias of LaserPower with no storage of its own. On 510/X200/X100, ManageBrowsableProps
        /// shows it instead of LaserPower with a millijoule suffix, and assigned values go through
        /// the same power clamping.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,3202"),
        DisplayName("3761"),
        Description("3761"),
        Browsable(false), ReadOnly(false), TypeConverter(typeof(EVRARIAEnergyConverter))]
        public float LaserEnergy
        {
            get
            {
                return LaserPower;
            }
            set
            {
                LaserPower = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Alias of JumpSpeed with no storage of its own. On 510/X200/X100 it is shown only when
        /// ViewMode is T. Assignments pass through JumpSpeed's clamping, so on those codes a pitch
        /// below 100 is stored as 25000.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,3202"),
        DisplayName("613"),
        Description("613"),
        Browsable(false), ReadOnly(false), TypeConverter(typeof(EVRARIAPitchConverter))]
        public double Pitch
        {
            get
            {
                return JumpSpeed;
            }
            set
            {
                JumpSpeed = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Clamped to the laser's MinFrequency..MaxFrequency. With a digital laser, t2PulseWidth is
        /// then recomputed as 1000 / frequency × power / 100.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("357"),
		Description("357"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleFrequencyConverter))]
        public double T1Frequency
        {
            get
            {
                return t1Frequency;
            }
            set
            {
                ManageHardwareRelatedProperties(MarkParameter.Frequency, value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
                // An LECDrill owner also gets the Geometry flag. Any other owner gets only
                // SignalStructure. PulseWidth and PulseCount follow the same pattern.
                if (parentObject is LECDrill)
                    parentObject.InvalidFlags |= ObjInvalidFlags.Geometry;
            }
        }
        /// <summary>
        /// With a digital laser, this setter recomputes t1Frequency from the new width and the
        /// current power. As a result, whichever of T1Frequency and T2PulseWidth is set last
        /// decides both.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("362"),
		Description("362"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(DoublePulseWidthConverter))]
        public double T2PulseWidth
        {
            get
            {
                return t2PulseWidth;
            }
            set
            {
                ManageHardwareRelatedProperties(MarkParameter.PulseWidth, value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;               
                if (parentObject is LECDrill)
                    parentObject.InvalidFlags |= ObjInvalidFlags.Geometry;
            }
        }
        /// <summary>
        /// Zero or negative counts become 1 rather than being refused, and the parent is flagged
        /// every time. In the Drill view, ManageBrowsableProps shows T1Frequency only when this
        /// count exceeds 1.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("1721"),
		Description("1721"),
		Browsable(true), ReadOnly(false)]
        public int PulseCount
        {
            get
            {
                return pulseCount;
            }
            set
            {
                pulseCount = Math.Max(1, value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
              if (parentObject is LECDrill)
                  parentObject.InvalidFlags |= ObjInvalidFlags.Geometry;
            }
        }
        /// <summary>
        /// Accepts 0..255 and ignores anything else. Because it writes the whole byte, it also sets
        /// or clears the CW and PWM bits: assigning 192 turns both EnableCWMode and EnablePWMMode
        /// on.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("2500"),
		Description("2500"),
		Browsable(true), ReadOnly(false)]
        public int EightBitWord
        {
            get
            {
                return eightBitWord;
            }
            set
            {
                if (value < 0 || value > 0xFF)
                    return;
                eightBitWord = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Reads and writes bit 64 of eightBitWord and leaves the other bits alone. With 5 stored,
        /// setting true gives 69, and setting false afterwards returns it to 5.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("2533"),
        Description("2533"),
        TypeConverter(typeof(BooleanYesNoConverter)),
        Browsable(true), ReadOnly(false)]
        public bool EnableCWMode
        {
            get
            {
                return (eightBitWord & 64) > 0;
            }
            set
            {
                // Writes the field directly and skips EightBitWord's range check. OR and AND-NOT
                // with 64 keep a value that was in 0..255 inside that range.
                if (value)
                    eightBitWord = eightBitWord | 64;
                else
                    eightBitWord = eightBitWord & ~64;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Works on bit 128 the same way. With 197 (128+64+5) stored, setting false gives 69 and
        /// keeps the CW bit set.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("3517"),
		TypeConverter(typeof(BooleanYesNoConverter)),
        Description("3517"),
        Browsable(true), ReadOnly(false)]
        public bool EnablePWMMode
        {
            get
            {
                return (eightBitWord & 128) > 0;
            }
            set
            {
                if (value)
                    eightBitWord = eightBitWord | 128;
                else
                    eightBitWord = eightBitWord & ~128;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Stores the flag without raising any invalid flag. Among the view branches, only the
        /// advanced view shows it.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,1104"),
		DisplayName("2002"),
		Description("2002"),
		TypeConverter(typeof(BooleanYesNoConverter)),
        Browsable(true), ReadOnly(false)]
        public bool PowerReset
        {
            get
            {
                return powerReset;
            }
            set
            {
                powerReset = value; 
            }
        }
        [GlobalizedCategoryAttribute("CAT3,3914"),
		DisplayName("361"),
		Description("361"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
        public double MarkSpeed
        {
            get
            {
                // On the 510/X200/X100 codes, a stored speed outside 250..1000 is replaced by 500
                // and written back to the field, so a read can change state. PropertiesToBytes and
                // Optimization both read through here. Other product codes return the field
                // unchanged.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.WinLase510:
                    case WinLaseProductCode.WinLaseX200:
                    case WinLaseProductCode.WinLaseX100:
                        if (markSpeed < 250.0)
                            markSpeed = 500.0;
                        else if (markSpeed > 1000.0)
                            markSpeed = 500.0;
                        break;
                   
                }
                return markSpeed;
            }
            set
            {
                // The helper clamps the value. On 510/X200/X100 an out-of-range speed becomes 500;
                // elsewhere it is clamped to 0.01..1e8.
                ManageHardwareRelatedProperties(MarkParameter.MarkSpeed, value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
             }
        }
        [GlobalizedCategoryAttribute("CAT3,3914"),
		DisplayName("363"),
		Description("363"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleDimensionConverter))]
        public double JumpSpeed
        {
            get
            {
                // Same read-time normalization as MarkSpeed, with a 100..1000000 window and 25000
                // as the replacement. Pitch reads its value through here.
                switch (LECLibrary.ProductCode)
                {
                    case WinLaseProductCode.WinLase510:
                    case WinLaseProductCode.WinLaseX200:
                    case WinLaseProductCode.WinLaseX100:
                        if (jumpSpeed < 100.0)
                            jumpSpeed = 25000.0;
                        else if (jumpSpeed > 1000000.0)
                            jumpSpeed = 25000.0;
                        break;
                  
                }
                return jumpSpeed;
            }
            set
            {
                // Pitch also arrives here. On 510/X200/X100 an out-of-range jump speed becomes
                // 25000; elsewhere it is clamped to 0.01..1e8.
                ManageHardwareRelatedProperties(MarkParameter.JumpSpeed, value);
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("364"),
		Description("364"),
		Browsable(true), ReadOnly(false)]
        public int JumpDelay
        {
            get
            {
                return jumpDelay;
            }
            set
            {
                // Values outside 0..65500 are ignored rather than clamped: assigning 70000 leaves
                // the old delay and raises no flag.
                if (value < 0 || value > 65500)
                    return;
                jumpDelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("1544"),
		Description("1544"),
		Browsable(true), ReadOnly(false)]
        public int VariJumpDelay
        {
            get
            {
                return variJumpDelay;
            }
            set
            {
                // The bound stays 0..30000 even when the Bitmap view labels this value in
                // milliseconds for unidirectional raster scanning.
                if (value < 0 || value > 30000)
                    return;
                variJumpDelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("1543"),
		Description("1543"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int VariJumpLength
        {
            get
            {
                return variJumpLength;
            }
            set
            {
                // The upper bound is the full unsigned 16-bit range. Out-of-range input is ignored
                // without a flag.
                if (value < 0 || value > 65535)
                    return;
                variJumpLength = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("365"),
		Description("365"),
		Browsable(true), ReadOnly(false)]
        public int PolyDelay
        {
            get
            {
                return polyDelay;
            }
            set
            {
                // Values outside 0..65500 are ignored and raise no flag.
                if (value < 0 || value > 65500)
                    return;
                polyDelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// The setter flags the parent. In the advanced view, VariablePolydelay's visibility
        /// follows this value the next time ManageBrowsableProps runs.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("1541"),
		Description("1541"),
        TypeConverter(typeof(BooleanYesNoConverter)),
		Browsable(true), ReadOnly(false)]
        public bool UseVariablePolydelay
        {
            get
            {
                return useVariablePolydelay;
            }
            set
            {
                useVariablePolydelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("3208"),
        Description("3208"),
        Browsable(true), ReadOnly(false)]
        public int VariablePolydelay
        {
            get
            {
                return variablePolydelay;
            }
            set
            {
                // Values outside 0..65500 are ignored. The stored value is independent of whether
                // UseVariablePolydelay is on.
                if (value < 0 || value > 65500)
                    return;
                variablePolydelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("360"),
		Description("360"),
		Browsable(true), ReadOnly(false)]
        public int MarkDelay
        {
            get
            {
                return markDelay;
            }
            set
            {
                // Values outside 0..65500 are ignored and leave the parent unflagged.
                if (value < 0 || value > 65500)
                    return;
                markDelay = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("358"),
		Description("358"),
		Browsable(true), ReadOnly(false)]
        public int LaserOn
        {
            get
            {
                return laserOn;
            }
            set
            {
                // Negative values down to -32000 are stored as given. Anything beyond ±32000 is
                // ignored.
                if (value < -32000 || value > 32000)
                    return;
                laserOn = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT4,2182"),
		DisplayName("359"),
		Description("359"),
		Browsable(true), ReadOnly(false)]
        public int LaserOff
        {
            get
            {
                return laserOff;
            }
            set
            {
                // Values outside 0..65000 are ignored and raise no flag.
                if (value < 0 || value > 65000)
                    return;
                laserOff = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Any enum value is accepted. In the advanced view, ManageBrowsableProps hides direction,
        /// both amplitudes and frequency for wp_Disabled, and hides only WobbleAmplitude for
        /// TripleSineWidth.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT6,2243"),
		DisplayName("4449"),
		Description("4449"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(WobblePatternConverter))]
        public WobblePattern WobblePattern
        {
            get
            {
                return wobblePattern;
            }
            set
            {
                wobblePattern = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// Stored without checks; it is shown in the advanced view whenever the pattern is not
        /// wp_Disabled.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT6,2243"),
		DisplayName("4455"),
		Description("4455"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(CircularModeConverter))]
        public CircularMode WobbleDirection
        {
            get
            {
                return wobbleDirection;
            }
            set
            {
                wobbleDirection = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT6,2243"),
		DisplayName("4447"),
		Description("4447"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int WobbleAmplitude
        {
            get
            {
                return wobbleAmplitude;
            }
            set
            {
                // Out-of-range input is clamped, not dropped: 0 becomes 1 and 12000 becomes 10000.
                // The parent is flagged even when the value was clamped.
                if (value < 1)
                    wobbleAmplitude = 1;
                else if (value > 10000)
                    wobbleAmplitude = 10000;
                else
                    wobbleAmplitude = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT6,2243"),
		DisplayName("4448"),
		Description("4448"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int WobbleAmplitude2
        {
            get
            {
                return wobbleAmplitude2;
            }
            set
            {
                // Same clamp as WobbleAmplitude: -5 stores 1 and 20000 stores 10000.
                if (value < 1)
                    wobbleAmplitude2 = 1;
                else if (value > 10000)
                    wobbleAmplitude2 = 10000;
                else
                    wobbleAmplitude2 = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT6,2243"),
		DisplayName("1545"),
		Description("1545"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(DoubleFrequencyConverter))]
        public double WobbleFrequency
        {
            get
            {
                return wobbleFrequency;
            }
            set
            {
                // Clamped as a double: 0.5 becomes 1, 5000 becomes 4095, and 250.5 is kept.
                if (value < 1)
                    wobbleFrequency = 1;
                else if (value > 4095)
                    wobbleFrequency = 4095;
                else
                    wobbleFrequency = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT7,3154"),
		DisplayName("1925"),
		Description("1925"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int TAxisPosition
        {
            get
            {
                return tAxisPosition;
            }
            set
            {
                // Negative values are checked only against ZMin and positive values only against
                // ZMax; zero is accepted without reading the lens. With ZMin -5000 and ZMax 5000,
                // -6000 is ignored while 4000 and 0 are stored. A rejected value leaves both the
                // field and the flags alone.
                if (value < 0)
                {
                    // Reaches the lens through ParentObject.ParentJob.CurrentLens, so the owner's
                    // job must have a current lens when a nonzero value is set.
                    if (value < this.ParentObject.ParentJob.CurrentLens.ZMin)
                        return;
                }
                else if (value > 0 && value > this.ParentObject.ParentJob.CurrentLens.ZMax)
                    return;
                tAxisPosition = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        [GlobalizedCategoryAttribute("CAT7,3154"),
		DisplayName("3211"),
		Description("3211"),
		Browsable(true), ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int ThreeDAxisPosition
        {
            get
            {
                return threeDAxisPosition;
            }
            set
            {
                // No range check is applied; the value is stored and the parent flagged as given.
                threeDAxisPosition = value;
                parentObject.InvalidFlags |= ObjInvalidFlags.SignalStructure;
            }
        }
        /// <summary>
        /// The setter changes no descriptors and raises no flag. The grid reflects a new mode only
        /// when ManageBrowsableProps next runs.
        /// </summary>
        [Browsable(false)]
        public ParametersViewMode ViewMode
        {
            get
            {
                return viewMode;
            }
            set
            {
                viewMode = value;
            }
        }
        /// <summary>
        /// Wraps the same field as parentObject. Reassigning it redirects later flag writes and the
        /// laser and lens lookups that the setters perform.
        /// </summary>
        [Browsable(false)]
        internal LECBase ParentObject
        {
            get
            {
                return parentObject;
            }
            set
            {
                parentObject = value;
            }
        }
        /// <summary>
        /// Returns 28, one per record that PropertiesToBytes writes. Aliases such as Optimization,
        /// LaserEnergy, Pitch and the CW/PWM flags have no storage, so they are not counted. Adding
        /// a serialized property means adding an increment here and a record in both byte methods.
        /// </summary>
        public static int NumProperties()
        {
            int nProps = 0;
            nProps++;   //AdvancedProperties
            nProps++;   //LaserPower
            nProps++;   //T1Frequency
            nProps++;   //T2PulseWidth
            nProps++;   //PulseCount
            nProps++;   //MarkSpeed
            nProps++;   //JumpSpeed
            nProps++;   //JumpDelay
            nProps++;   //VariJumpDelay
            nProps++;   //VariJumpLength
            nProps++;   //PolyDelay
            nProps++;   //MarkDelay
            nProps++;   //LaserOn
            nProps++;   //LaserOff
            nProps++;   //EightBitWord
            nProps++;   //WobbleDirectionType
            nProps++;   //WobblePattern
            nProps++;   //WobbleFrequency
            nProps++;   //WobbleAmplitude
            nProps++;   //WobbleAmplitude2
            nProps++;   //ScreenColor
            nProps++;   //PowerReset
            nProps++;   //VariablePolydelay
            nProps++;   //UseVariablePolydelay
            nProps++;   //Contrast
            nProps++;   //Brightness
            nProps++;   //TAxisPosition
            nProps++;   //ThreeDAxisPosition
            return nProps;
        }
        
        /// <summary>
        /// Applies one named record to profile. Each branch decodes the bytes at dataOffset with
        /// BitConverter and assigns through the public setter, so loaded values get the same
        /// validation, clamping and parent flagging as edits. Stored values that a setter ignores
        /// leave the current value in place, and every path returns Success.
        /// </summary>
        internal static LECResponse PropertyFromBytes(ref MarkParameters profile, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // String.Equals(string) compares ordinally and is case-sensitive. A record named
            // "markspeed" matches nothing and falls through to the final Success.
            if (propRecord.propertyName.Equals("AdvancedPropertyView"))
            {
                // ToBoolean reads the single byte at dataOffset; any nonzero byte gives true.
                profile.AdvancedPropertyView = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }

            if (propRecord.propertyName.Equals("ScreenColor"))
            {
                // The text is UTF-16 little-endian, which is UnicodeEncoding's default, and spans
                // propRecord.size bytes; "#FF0080", for example, takes 14 bytes. If decoding or
                // FromHtml throws, the catch keeps the current color and still reports Success.
                try
                {
                    String htmlColor;
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    htmlColor = encoding.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    profile.ScreenColor = ColorTranslator.FromHtml(htmlColor);
                    return LECResponse.Success;
                }
                catch
                {
                    return LECResponse.Success;
                }
            }
            if (propRecord.propertyName.Equals("MarkSpeed"))
            {
                // Goes through the setter, so product clamping applies. On 510/X200/X100 a stored
                // 150000 loads as 500.
                profile.MarkSpeed = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("JumpSpeed"))
            {
                profile.JumpSpeed = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("JumpDelay"))
            {
                // A stored delay that fails the setter's range check is dropped, leaving the
                // profile's existing delay.
                profile.JumpDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("MarkDelay"))
            {
                profile.MarkDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("PolyDelay"))
            {
                profile.PolyDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("LaserPower"))
            {
                // ToSingle reads 4 bytes, matching the float that PropertiesToBytes writes with
                // GetBytes.
                profile.LaserPower = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("Contrast"))
            {
                profile.Contrast = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("Brightness"))
            {
                profile.Brightness = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("LaserOff"))
            {
                profile.LaserOff = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("LaserOn"))
            {
                profile.LaserOn = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("TAxisPosition"))
            {
                // The range check uses the lens current at load time, so a position saved under a
                // different lens may be refused and leave the old position in place.
                profile.TAxisPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("ThreeDAxisPosition"))
            {
                profile.ThreeDAxisPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("T1Frequency"))
            {
                // With a digital laser, the T1Frequency and T2PulseWidth records each recompute
                // the other's value. Whichever record is applied later decides both.
                profile.T1Frequency = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("T2PulseWidth"))
            {
                profile.T2PulseWidth = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("PulseCount"))
            {
                // A stored count of 0 or less loads as 1.
                profile.PulseCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("EightBitWord"))
            {
                // This one record also restores the CW and PWM flags, because they have no records
                // of their own.
                profile.EightBitWord = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("VariJumpDelay"))
            {
                profile.VariJumpDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("VariJumpLength"))
            {
                profile.VariJumpLength = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("WobblePattern"))
            {
                // Enums are stored as Int32 and cast back; the value is assigned as read.
                profile.WobblePattern =(WobblePattern)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("WobbleDirection"))
            {
                profile.WobbleDirection = (CircularMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("WobbleAmplitude"))
            {
                profile.WobbleAmplitude = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("WobbleAmplitude2"))
            {
                profile.WobbleAmplitude2 = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("WobbleFrequency"))
            {
                profile.WobbleFrequency = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("PowerReset"))
            {
                profile.PowerReset = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("VariablePolydelay"))
            {
                profile.VariablePolydelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            if (propRecord.propertyName.Equals("UseVariablePolydelay"))
            {
                profile.UseVariablePolydelay = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            // Unrecognized names also return Success, so records this class does not know are
            // skipped without error.
            return LECResponse.Success;
        }

        /// <summary>
        /// Writes the 28 stored properties as named records. The values are read through the public
        /// getters, so MarkSpeed and JumpSpeed may first be normalized on 510/X200/X100. Bools take
        /// 1 byte, ints and floats 4 and doubles 8. Each name passed here must match a string that
        /// PropertyFromBytes tests.
        /// </summary>
        internal static int PropertiesToBytes(ref MarkParameters profile, ref byte[] byteArray,
                                                string structName, int arrayRank, ref int jumpTableStart,
                                                ref int propertiesStart, ref int numProperties)
        {
            // The same ref counters are threaded through every GetPropertyHeaders call, so each
            // call sees whatever the previous one left in them.
            byte[] propBytes = null;
            propBytes = BitConverter.GetBytes(profile.AdvancedPropertyView);
            objutils.GetPropertyHeaders(ref byteArray, structName, "AdvancedPropertyView", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // ToHtml writes known colors by name (Color.Black gives "Black") and others as
            // #RRGGBB. Alpha is not part of the text, so the color read back by FromHtml is
            // opaque.
            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            propBytes = encoding.GetBytes(ColorTranslator.ToHtml(profile.ScreenColor));
            objutils.GetPropertyHeaders(ref byteArray, structName, "ScreenColor", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // The getter's normalization can rewrite markSpeed before its bytes are taken.
            propBytes = BitConverter.GetBytes(profile.MarkSpeed);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MarkSpeed", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.JumpSpeed);
            objutils.GetPropertyHeaders(ref byteArray, structName, "JumpSpeed", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.JumpDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "JumpDelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.MarkDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MarkDelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.PolyDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PolyDelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // GetBytes(float) yields 4 bytes, which PropertyFromBytes reads back with ToSingle.
            propBytes = BitConverter.GetBytes(profile.LaserPower);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPower", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.Contrast);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Contrast", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.Brightness);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Brightness", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.LaserOff);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOff", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.LaserOn);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LaserOn", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.TAxisPosition);
            objutils.GetPropertyHeaders(ref byteArray, structName, "TAxisPosition", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.ThreeDAxisPosition);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ThreeDAxisPosition", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.T1Frequency);
            objutils.GetPropertyHeaders(ref byteArray, structName, "T1Frequency", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.T2PulseWidth);
            objutils.GetPropertyHeaders(ref byteArray, structName, "T2PulseWidth", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.PulseCount);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PulseCount", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.EightBitWord);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitWord", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.VariJumpDelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "VariJumpDelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.VariJumpLength);
            objutils.GetPropertyHeaders(ref byteArray, structName, "VariJumpLength", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // The enum is cast to Int32 so the record is four bytes and matches ToInt32 on load.
            propBytes = BitConverter.GetBytes((Int32)profile.WobblePattern);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WobblePattern", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes((Int32)profile.WobbleDirection);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WobbleDirection", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.WobbleAmplitude);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WobbleAmplitude", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.WobbleAmplitude2);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WobbleAmplitude2", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.WobbleFrequency);
            objutils.GetPropertyHeaders(ref byteArray, structName, "WobbleFrequency", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.PowerReset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PowerReset", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.VariablePolydelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "VariablePolydelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propBytes = BitConverter.GetBytes(profile.UseVariablePolydelay);
            objutils.GetPropertyHeaders(ref byteArray, structName, "UseVariablePolydelay", ref propBytes,
                                        arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // Returns propertiesStart as it stands after the last GetPropertyHeaders call.
            return propertiesStart;
        }
        /// <summary>
        /// Ignores fileName and returns String.Empty. It is private and does not override
        /// object.ToString.
        /// </summary>
        string ToString(string fileName)
        {
            return String.Empty;
        }
                
        /// <summary>
        /// Rewrites labels and visibility on the cached descriptors. It first adds unit suffixes
        /// and applies the laser-based rules, then runs one branch chosen by ViewMode and
        /// AdvancedPropertyView, then applies product-code overrides. Later calls replace earlier
        /// ones for the same property: LaserPower is set from FixedPower, replaced in the Bitmap
        /// view, and forced hidden on 510/X200/X100.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {          
            // Returns before touching any descriptor when the selection array or its first element
            // is null, because the final refresh targets that element.
            if (e.selectedObjects == null || e.selectedObjects[0] == null)
                return;

            // TAxisPosition is offered only for these four lens focus types, except on
            // 510/X200/X100, where the EVRARIA Z-axis setting decides instead.
            bool focalLens = ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.Focal ||  
                             ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.FieldLensdeflectionHead ||
                             ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.OpticalConfiguration ||
                             ParentObject.ParentJob.CurrentLens.LensFocusType == LensSystemType.lst_PostObjective; 

            // Read once up front; only the 510/X200/X100 case uses it.
            bool evrariaZAxisEnabled = LECLibrary.Instance.IPGZAxisEnabled;
            // Each label is the same localized number as the DisplayName attribute, plus a unit
            // string from LECLibrary. The Bitmap branch relabels some of these again.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserPower",
                                                                LocStr.GetLocStr(356) + LECLibrary.DisplayPercentString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserEnergy",
                                                                LocStr.GetLocStr(3761) + LECLibrary.DisplayMilliJouleString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Pitch",
                                                                LocStr.GetLocStr(613) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency",
                                                                LocStr.GetLocStr(357) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("T2PulseWidth",
                                                                LocStr.GetLocStr(362) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkSpeed",
                                                                LocStr.GetLocStr(361) + LECLibrary.DisplaySpeedString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed",
                                                                LocStr.GetLocStr(363) + LECLibrary.DisplaySpeedString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay",
                                                                LocStr.GetLocStr(364) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay",
                                                                LocStr.GetLocStr(1544) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpLength",
                                                                LocStr.GetLocStr(1543) + LECLibrary.DisplayUnitsString, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PolyDelay",
                                                                LocStr.GetLocStr(365) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariablePolydelay",
                                                                LocStr.GetLocStr(3208) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkDelay",
                                                                LocStr.GetLocStr(360) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOn",
                                                                LocStr.GetLocStr(358) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOff",
                                                                LocStr.GetLocStr(359) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleAmplitude",
                                                                LocStr.GetLocStr(4447) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleAmplitude2",
                                                                LocStr.GetLocStr(4448) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            // The suffix here is built from a second localized string wrapped in " ( " and " )",
            // not from a LECLibrary unit string.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WobbleFrequency",
                                                                LocStr.GetLocStr(1545) + " ( " + LocStr.GetLocStr(2587) + " )", ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("TAxisPosition",
                                                                LocStr.GetLocStr(1925) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ThreeDAxisPosition",
                                                                LocStr.GetLocStr(3211) + LECLibrary.DisplayUnitsString, ref instanceProperties);

            // Laser-based visibility that later branches may override. With LaserPowerMap 3,
            // EightBitWord is shown and the CW/PWM flags are hidden; with 2, all three are shown.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower",
                                                                !ParentObject.ParentJob.CurrentLaser.FixedPower, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord",
                                                                ParentObject.ParentJob.CurrentLaser.LaserPowerMap > 1, ref instanceProperties);
            // The label comes straight from the laser's EightBitName, not from the localized
            // string table.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("EightBitWord",
                                                                ParentObject.ParentJob.CurrentLaser.EightBitName, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode",
                                                                ParentObject.ParentJob.CurrentLaser.LaserPowerMap == 2, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode",
                                                                ParentObject.ParentJob.CurrentLaser.LaserPowerMap == 2, ref instanceProperties);
            // T1Frequency is hidden for FixedFreq lasers and T2PulseWidth for FixedPW lasers. The
            // Bitmap and Drill branches later set their own visibility for both.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency",
                                                                !ParentObject.ParentJob.CurrentLaser.FixedFreq, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth",
                                                                !ParentObject.ParentJob.CurrentLaser.FixedPW, ref instanceProperties);

            // Assigned only inside the Bitmap branch, which is the only code that reads it.
            LECBitmap currentBitmap;
            // Both tests must hold. A Bitmap view mode with a parent that is not an LECBitmap
            // skips this branch and is handled by the AdvancedPropertyView checks below.
            if (ViewMode == ParametersViewMode.Bitmap && parentObject is LECBitmap)
            {
                currentBitmap = parentObject as LECBitmap;
                // Power is editable only with an analog laser that lacks fixed power. A digital
                // laser therefore hides LaserPower here even if the earlier FixedPower check
                // showed it.
                bool powerIsEditable = ParentObject.ParentJob.CurrentLaser.LaserPowerType == LaserType.Analog &&
                                       !ParentObject.ParentJob.CurrentLaser.FixedPower;

                // The advanced toggle is hidden so the advanced/basic choice plays no part in this
                // view.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView",
                                                                    false, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower",
                                                                powerIsEditable, ref instanceProperties);

                // Forced visible even for a FixedFreq laser. Outside T1 pixel mode it gets a
                // different label with a parenthetical suffix.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency",
                                                                    true, ref instanceProperties);
                if (currentBitmap.PixelMode == BitmapPixelMode.T1)
                {
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency",
                                                                LocStr.GetLocStr(357) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
                }
                else
                {
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency",
                                                                LocStr.GetLocStr(3857) + " ( " + LocStr.GetLocStr(4014) + " )", ref instanceProperties);
                }
                // Pulse width, pulse count, power reset and mark speed are hidden in this view.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOn",
                                                                LocStr.GetLocStr(3933) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("LaserOff",
                                                                LocStr.GetLocStr(3934) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    false, ref instanceProperties);
                // Jump speed, jump delay and VariJumpDelay stay visible here; their labels depend
                // on the pixel mode below.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    true, ref instanceProperties);

                // In T1 pixel mode, VariJumpDelay's label follows the raster scan mode, with a
                // millisecond suffix for Unidirectional. Any other RasterMode keeps the general
                // label set earlier. Mark delay and laser on/off are hidden here.
                if (currentBitmap.PixelMode == BitmapPixelMode.T1)
                {
                    if (currentBitmap.RasterScanMode == RasterMode.Single)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay",
                                                                            LocStr.GetLocStr(3864) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                    }
                    else if (currentBitmap.RasterScanMode == RasterMode.Bidirectional)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3862) + LECLibrary.DisplayMicrosecondsString,
                                                                            ref instanceProperties);
                    }
                    else if (currentBitmap.RasterScanMode == RasterMode.Unidirectional)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3867) + LECLibrary.DisplayMillisecondsString,
                                                                            ref instanceProperties);
                    }

                    // JumpSpeed and JumpDelay get labels specific to T1 pixel mode.
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed",
                                                                        LocStr.GetLocStr(3865) + LECLibrary.DisplaySpeedString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay",
                                                                        LocStr.GetLocStr(3863) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                        false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                        false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                        false, ref instanceProperties);
                }
                else
                {
                    // Uses the same VariJumpDelay labels as T1 mode but different JumpSpeed and
                    // JumpDelay labels, and shows MarkDelay, LaserOn and LaserOff.
                    if (currentBitmap.RasterScanMode == RasterMode.Single)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay",
                                                                            LocStr.GetLocStr(3864) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                    }
                    else if (currentBitmap.RasterScanMode == RasterMode.Bidirectional)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3862) + LECLibrary.DisplayMicrosecondsString,
                                                                            ref instanceProperties);
                    }
                    else if (currentBitmap.RasterScanMode == RasterMode.Unidirectional)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("VariJumpDelay", LocStr.GetLocStr(3867) + LECLibrary.DisplayMillisecondsString,
                                                                            ref instanceProperties);
                    }

                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpSpeed",
                                                                        LocStr.GetLocStr(3866) + LECLibrary.DisplaySpeedString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("JumpDelay",
                                                                        LocStr.GetLocStr(3868) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                    // MarkDelay is shown and relabeled in this pixel mode, whereas T1 mode hides
                    // it.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                        true, ref instanceProperties);

                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("MarkDelay",
                                                                        LocStr.GetLocStr(3873) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                        true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                        true, ref instanceProperties);
                }
                // Settings for variable jumps, polygon delays and wobble are hidden in the bitmap
                // view.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    false, ref instanceProperties);

                // TAxisPosition follows focalLens in every view branch; only the 510/X200/X100 and
                // WinLase500 overrides replace it.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    focalLens, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
            }
            else if (ViewMode == ParametersViewMode.Drill)
            {
                // Same power rule as the Bitmap branch: visible only for an analog laser without
                // fixed power.
                bool powerIsEditable = ParentObject.ParentJob.CurrentLaser.LaserPowerType == LaserType.Analog &&
                                       !ParentObject.ParentJob.CurrentLaser.FixedPower;
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", 
                                                                    false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower",
                                                                    powerIsEditable, ref instanceProperties);
                // Shown only for multi-pulse drilling and given a drill-specific label. A
                // PulseCount of 1 hides it and 3 shows it.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency",
                                                                    PulseCount > 1, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("T1Frequency",
                                                                    LocStr.GetLocStr(3527) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
                // Pulse width and count are shown, jump speed and jump delay stay visible, and
                // marking delays and wobble settings are hidden.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    focalLens, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
            }
            else if (AdvancedPropertyView)
            {
                // Advanced view: the toggle, power reset, all delays and the wobble pattern are
                // shown.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView", 
                                                                    true, ref instanceProperties);

                // PulseCount is hidden in both vector views and shown only in the Drill view.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    true, ref instanceProperties);
                // VariablePolydelay is shown only while UseVariablePolydelay is on.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    UseVariablePolydelay, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    true, ref instanceProperties);

                // Wobble details depend on the pattern. With TripleSineWidth, direction,
                // WobbleAmplitude2 and frequency are shown and WobbleAmplitude is hidden; with
                // wp_Disabled all four are hidden.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    WobblePattern != WobblePattern.wp_Disabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    WobblePattern != WobblePattern.wp_Disabled && WobblePattern != WobblePattern.TripleSineWidth, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    WobblePattern != WobblePattern.wp_Disabled, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    WobblePattern != WobblePattern.wp_Disabled, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    focalLens, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
            }
            else
            {
                // Basic view: apart from the toggle, MarkSpeed is the only speed or delay shown.
                // Power reset, delays and wobble are hidden.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    focalLens, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties); 
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
            }
           
            // Runs after the view branches, so these settings win. Product codes not listed skip
            // the switch and keep the branch results, and the aliases keep whatever state the
            // collection already held.
            switch (LECLibrary.ProductCode)
            {
                case (WinLaseProductCode.WinLase510):
                case (WinLaseProductCode.WinLaseX200):
                case (WinLaseProductCode.WinLaseX100):

                    // The 510/X200/X100 codes swap LaserPower for LaserEnergy and MarkSpeed for
                    // Optimization, and hide nearly all other settings.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy",
                                                                    true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency",
                                                                    false, ref instanceProperties);
                    // Pitch appears only in the T view mode.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch",
                                                                    ViewMode == ParametersViewMode.T , ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    false, ref instanceProperties);
                    // Optimization stands in for MarkSpeed here, offering only the speeds 250, 500
                    // and 1000.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization",
                                                                    true, ref instanceProperties);

                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    false, ref instanceProperties);
                    // The T axis follows the EVRARIA Z-axis setting here, not the lens type.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    evrariaZAxisEnabled, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
                    break;

                // WinLase500 shows LaserPower regardless of the fixed-power and analog checks made
                // earlier, and hides every other setting named here, TAxisPosition included.
                case (WinLaseProductCode.WinLase500):
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AdvancedPropertyView",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserPower",
                                                                    true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EightBitWord",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableCWMode",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnablePWMMode",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T1Frequency",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("T2PulseWidth",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PulseCount",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PowerReset",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkSpeed",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpSpeed",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JumpDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariJumpLength",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PolyDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UseVariablePolydelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("VariablePolydelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkDelay",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOn",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserOff",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobblePattern",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleDirection",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleAmplitude2",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WobbleFrequency",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TAxisPosition",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ThreeDAxisPosition",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Contrast",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Brightness",
                                                                    false, ref instanceProperties);
                    break;

                // These codes only hide the three alias properties; everything else keeps the
                // outcome of the view branch.
                case (WinLaseProductCode.EBL2):                   
                case (WinLaseProductCode.EC500):                    
                case (WinLaseProductCode.DPSS):                    
                case (WinLaseProductCode.YODark): 
                case (WinLaseProductCode.Marker500):
                  
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LaserEnergy",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Pitch",
                                                                    false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Optimization",
                                                                    false, ref instanceProperties);
                    break;               
            }
            // Refreshing both the selected object and this instance makes the grid re-query
            // descriptors and pick up the new labels and visibility.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }

        /// <summary>
        /// Assigns each stored setting from mp through this instance's setters, so every value is
        /// re-validated against this owner's laser, lens and product code, and the parent is
        /// flagged. ViewMode and ParentObject are not copied.
        /// </summary>
        internal void Copy(MarkParameters mp)
        {
            // Source values are read from fields, which bypasses the read-time normalization in
            // the MarkSpeed and JumpSpeed getters.
            this.AdvancedPropertyView = mp.advancedPropertyView;
            this.ScreenColor = mp.ScreenColor;
            // The order of power, frequency and width matters for a digital laser: the width set
            // last wins and frequency is recomputed from it. With power 50 and a source width of
            // 100, frequency ends up as 1000/100 × 0.5 = 5.
            this.LaserPower = mp.laserPower;
            this.T1Frequency = mp.t1Frequency;
            this.T2PulseWidth = mp.t2PulseWidth;
            // A source count of 0 arrives as 1.
            this.PulseCount = mp.pulseCount;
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
            // Checked against this owner's lens; a position outside it is ignored and the previous
            // value stays.
            this.TAxisPosition = mp.tAxisPosition;
            this.ThreeDAxisPosition = mp.threeDAxisPosition;
            // Read through plain getters; the result is the same as reading the fields.
            this.Contrast = mp.Contrast;
            this.Brightness = mp.Brightness;
        }

        internal MarkParameters Clone()
        {
            // The copy shares the source's owner, so every setter run by Copy flags that same
            // parent.
            MarkParameters cloned = new MarkParameters(ParentObject);
            cloned.Copy(this);
            return cloned;
        }       
        /// <summary>
        /// Selects the clamping branch in ManageHardwareRelatedProperties.
        /// </summary>
        private enum MarkParameter
        {
           /// <summary>
           /// No switch case handles All, so passing it changes nothing.
           /// </summary>
           All,
           Power,
           Frequency,
           PulseWidth,
           MarkSpeed,
           JumpSpeed,
        }

        /// <summary>
        /// Clamps and stores one hardware setting. Power, frequency and pulse width use laser-type
        /// branches and, for a digital laser, derive the paired timing value. The speeds use a
        /// product-code switch that runs for either laser type. Every call reads
        /// ParentObject.ParentJob.CurrentLaser first.
        /// </summary>
        private void ManageHardwareRelatedProperties(MarkParameter parameter , double value)
        {
            // Digital lasers tie pulse width to frequency and power: width = 1000 / frequency ×
            // power / 100.
            if (ParentObject.ParentJob.CurrentLaser.LaserPowerType == LaserType.Digital)
            {
                switch (parameter)
                {
                    case MarkParameter.Power:
                        if (value < 0)
                            this.laserPower = 0.0f;
                        else if (value > 100)
                            this.laserPower = 100.0f;
                        else
                            this.laserPower = (float)value;
                        // Example: frequency 5 and power 50 give a width of 1000 / 5 × 0.5 = 100.
                        // Power 0 gives a width of 0.
                        this.t2PulseWidth = 1000.0 / this.t1Frequency * (this.laserPower/100.0f);
                        break;

                    // Frequency is clamped to the laser limits, then the width is recomputed with
                    // the same formula.
                    case MarkParameter.Frequency:
                        if (value < ParentObject.ParentJob.CurrentLaser.MinFrequency)
                            this.t1Frequency = ParentObject.ParentJob.CurrentLaser.MinFrequency;
                        else if (value > ParentObject.ParentJob.CurrentLaser.MaxFrequency)
                            this.t1Frequency = ParentObject.ParentJob.CurrentLaser.MaxFrequency;
                        else
                            this.t1Frequency = value;
                        // Uses the frequency just stored, so a clamped frequency feeds the width
                        // directly.
                        this.t2PulseWidth = 1000.0 / this.t1Frequency * (this.laserPower / 100.0f);
                        break;

                    // Width is clamped to the laser limits, then the frequency is derived from it
                    // with the inverse formula.
                    case MarkParameter.PulseWidth:
                        if (value < ParentObject.ParentJob.CurrentLaser.MinPulseWidth)
                            this.t2PulseWidth = ParentObject.ParentJob.CurrentLaser.MinPulseWidth;
                        else if (value > ParentObject.ParentJob.CurrentLaser.MaxPulseWidth)
                            this.t2PulseWidth = ParentObject.ParentJob.CurrentLaser.MaxPulseWidth;
                        else
                            this.t2PulseWidth = value;
                        // Example: a width of 200 at power 50 gives a frequency of 1000 / 200 ×
                        // 0.5 = 2.5, provided 200 lies within the laser's width limits.
                        this.t1Frequency = 1000.0 / this.t2PulseWidth * (this.laserPower / 100.0f);
                        break;
                }
            }
            else
            {
                // Analog lasers store power, frequency and width independently, with no
                // cross-updates.
                switch (parameter)
                {
                    case MarkParameter.Power:
                        switch (LECLibrary.ProductCode)
                        {
                            case WinLaseProductCode.WinLase510:
                            case WinLaseProductCode.WinLaseX200:
                            case WinLaseProductCode.WinLaseX100:
                                // On these codes out-of-range power is reset to 500 rather than
                                // clamped: 0.5 and 1500 both store 500, while 750 is kept.
                                if (value < 1)
                                    this.laserPower = 500.0f;
                                else if (value > 1000)
                                    this.laserPower = 500.0f;
                                else
                                    this.laserPower = (float)value;
                                break;
                            
                            default:
                                // Other product codes clamp power to 0..100, so -3 stores 0 and
                                // 120 stores 100.
                                if (value < 0.0)
                                    this.laserPower = 0.0f;
                                else if (value > 100)
                                    this.laserPower = 100.0f;
                                else
                                    this.laserPower = (float)value;
                                break;
                        }
                        break;

                    // Frequency and width are clamped to the laser limits here without recomputing
                    // each other.
                    case MarkParameter.Frequency:
                        if (value < ParentObject.ParentJob.CurrentLaser.MinFrequency)
                            this.t1Frequency = ParentObject.ParentJob.CurrentLaser.MinFrequency;
                        else if (value > ParentObject.ParentJob.CurrentLaser.MaxFrequency)
                            this.t1Frequency = ParentObject.ParentJob.CurrentLaser.MaxFrequency;
                        else
                            this.t1Frequency = value;
                        break;

                    case MarkParameter.PulseWidth:
                        if (value < ParentObject.ParentJob.CurrentLaser.MinPulseWidth)
                            this.t2PulseWidth = ParentObject.ParentJob.CurrentLaser.MinPulseWidth;
                        else if (value > ParentObject.ParentJob.CurrentLaser.MaxPulseWidth)
                            this.t2PulseWidth = ParentObject.ParentJob.CurrentLaser.MaxPulseWidth;
                        else
                            this.t2PulseWidth = value;
                        break;
                }
            }

            // Runs for both laser types. Power, Frequency and PulseWidth have no case here, so
            // only the two speeds are handled.
            switch (parameter)
            {
                case MarkParameter.MarkSpeed:
                    switch (LECLibrary.ProductCode)
                    {
                        case WinLaseProductCode.WinLase510:
                        case WinLaseProductCode.WinLaseX200:
                        case WinLaseProductCode.WinLaseX100:
                            // Out-of-range mark speed resets to 500 instead of clamping: 200 and
                            // 2000 both store 500.
                            if (value < 250.0)
                                this.markSpeed = 500.0;
                            else if (value > 1000.0)
                                this.markSpeed = 500.0;
                            else
                                this.markSpeed = value;
                            break;
                        
                        default:
                            // 1 * 10e7 is 1e8, so speeds are clamped to 0.01..100000000; 0 stores
                            // 0.01.
                            if (value < 0.01)
                                this.markSpeed = 0.01;
                            else if (value > 1 * 10e7)
                                this.markSpeed = 1 * 10e7;
                            else
                                this.markSpeed = value;
                            break;
                    }
                    break;

                case MarkParameter.JumpSpeed:
                    switch (LECLibrary.ProductCode)
                    {
                        case WinLaseProductCode.WinLase510:
                        case WinLaseProductCode.WinLaseX200:
                        case WinLaseProductCode.WinLaseX100:
                            // Out-of-range jump speed resets to 25000: 50 and 2000000 both store
                            // 25000.
                            if (value < 100.0)
                                this.jumpSpeed = 25000.0;
                            else if (value > 1000000.0)
                                this.jumpSpeed = 25000.0;
                            else
                                this.jumpSpeed = value;
                            break;
                      
                        default:
                            // Same 0.01..1e8 clamp as mark speed on other product codes.
                            if (value < 0.01)
                                this.jumpSpeed = 0.01;
                            else if (value > 1 * 10e7)
                                this.jumpSpeed = 1 * 10e7;
                            else
                                this.jumpSpeed = value;
                            break;
                    }
                    break;
            }
        }
    }
}
