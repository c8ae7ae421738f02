/*
 * Exposes one motion step as a set of editable properties, all of which read and write a single
 * MotorProfile created in the constructor. Move-method, reset-method and move-sequence choices for
 * linear, rotary and XY-table axes are translated to and from the profile's shared MoveMethod and
 * MotionSequence values. Numeric position, velocity, ramp and delay settings are clamped to the
 * limits of the profile's motion device, and writes are dropped while there is no device.
 * Degree-based X properties convert angles to arc length on a part of radius PartRadius.
 * Serialization and copying first pass the profile's data through MotorProfile's static helpers
 * and then defer to LECBase, so profile records are counted, written and read alongside the base
 * class's.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{

    /// <summary>
    /// Apart from what LECBase keeps, all state lives in motorSettingsProfile. The linear, rotary
    /// and XY-table variants of the move and reset properties edit the same two profile fields, so
    /// changing one variant changes what the others report.
    /// </summary>
    public class LECSmartMotion : LECBase
    {
        #region private variables

        /// <summary>
        /// Backs every property below. The constructor fills it, CopyAsDefault copies into it, and
        /// PropertyFromBytes passes it by reference so the reader can assign a new instance.
        /// </summary>
        private MotorProfile motorSettingsProfile;

        #endregion private variables

        /// <summary>
        /// The owner goes to LECBase, and the profile is built with this object as its constructor
        /// argument before any property can be read.
        /// </summary>
        protected LECSmartMotion(LECJob owner)
            : base(owner)
        {
            // Created eagerly because every getter below dereferences this field without a null
            // check.
            this.motorSettingsProfile = new MotorProfile(this);
        }

        #region public properties

        /// <summary>
        /// Hidden from the property grid because the key is derived from the axis type, not edited.
        /// </summary>
        [Browsable(false)]
        public override String ImageKey
        {
            get
            {
                // Any axis type not listed falls through to the empty-string default, so an
                // unrecognised axis gets an empty key rather than an exception.
                switch (motorSettingsProfile.AxisType)
                {
                    case MotorType.LinearMotor:
                        return "linearmotionimage";

                    case MotorType.RotaryTable:
                        return "rotarymotionimage";

                    case MotorType.XYTable:
                        return "xymotionimage";

                    default:
                        return string.Empty; //unknown type
                }
            }
        }

        /// <summary>
        /// None of the properties cache values, so replacing the profile changes what every
        /// property reports at once.
        /// </summary>
        [Browsable(false)]
        public MotorProfile MotorSettingsProfile
        {
            get { return motorSettingsProfile; }
            set { this.motorSettingsProfile = value; }
        }

        /// <summary>
        /// Internal read-only mirror of the profile's axis type, the same value ImageKey switches
        /// on.
        /// </summary>
        [Browsable(false)]
        internal MotorType AxisType
        {
            get { return motorSettingsProfile.AxisType; }
        }

        //"Motion Device Name"
        [DisplayName("4437")]
        [Description("4437")]
        [Browsable(true)]
        [Editor(typeof(AssignedMotionDeviceNameEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(BaseMotionDeviceNameConverter))]
        [ReadOnly(false)]
        public virtual String MotionDeviceName
        {
            get { return motorSettingsProfile.MotionDeviceName; }
            // Only the name is stored here. The clamping setters read their limits from the
            // profile's MotionDevice, so whether a new name changes those limits depends on
            // MotorProfile.
            set { this.motorSettingsProfile.MotionDeviceName = value; }
        }

        /// <summary>
        /// Supplies every min and max limit used by the clamping setters. When it is null, those
        /// setters return before touching the profile, so the previous value stays in place.
        /// </summary>
        private BaseMotionDevice MotionDevice
        {
            get
            {
                return motorSettingsProfile.MotionDevice;
            }
        }

        //"Part Radius" - Giving the option of displaying the part radius in Cylindrical coords
        [DisplayName("1590")]
        [Description("1590")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DefaultValue(false)]
        [ReadOnly(false)]
        public virtual double PartRadius
        {
            get { return motorSettingsProfile.PartRadius; }
            set
            {
                // The degree conversions divide by a circumference built from this radius, so only
                // positive values are accepted. Assigning 0 or -5 returns silently and leaves the
                // stored radius as it was.
                if (value <= 0)
                    return;

                motorSettingsProfile.PartRadius = value;
            }
        }

        //"Axis Move Method" Linear versions
        [DisplayName("4399")]
        [Description("4399")]
        [GlobalizedCategory("CAT2,278")]
        [DefaultValue(MoveMethod.Point)]
        [Browsable(true)]
        [TypeConverter(typeof(LinearAxisMoveMethodConverter))]
        [ReadOnly(false)]
        public LECDefinitions.SingleAxisMoveMethod LinearAxisMoveMethod
        {
            set
            {
                // Translates the single-axis choice into the profile's shared MoveMethod: Line
                // becomes Vector, AbsoluteLine becomes AbsoluteVector, Inch becomes Inching, and
                // Line_Hold becomes VectorHold. Anything not listed stores Point.
                switch (value)
                {
                    case SingleAxisMoveMethod.Point:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                    case SingleAxisMoveMethod.Line:
                        motorSettingsProfile.MovingMethod = MoveMethod.Vector;
                        break;
                    case SingleAxisMoveMethod.AbsolutePoint:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsolutePoint;
                        break;
                    case SingleAxisMoveMethod.AbsoluteLine:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsoluteVector;
                        break;
                    case SingleAxisMoveMethod.Inch:
                        motorSettingsProfile.MovingMethod = MoveMethod.Inching;
                        break;
                    case SingleAxisMoveMethod.Line_Hold:
                        motorSettingsProfile.MovingMethod = MoveMethod.VectorHold;
                        break;
                    default:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                }
            }
            get
            {
                // Inverse of the setter, so each of the six named choices round-trips. Profile
                // values with no single-axis counterpart, such as Set or Remove stored through
                // XYTableMoveMethod, read back as Point.
                switch (motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Point:
                        return SingleAxisMoveMethod.Point;
                    case MoveMethod.Vector:
                        return SingleAxisMoveMethod.Line;
                    case MoveMethod.AbsolutePoint:
                        return SingleAxisMoveMethod.AbsolutePoint;
                    case MoveMethod.AbsoluteVector:
                        return SingleAxisMoveMethod.AbsoluteLine;
                    case MoveMethod.Inching:
                        return SingleAxisMoveMethod.Inch;
                    case MoveMethod.VectorHold:
                        return SingleAxisMoveMethod.Line_Hold;
                    default:
                        return SingleAxisMoveMethod.Point;
                }
            }
        }

        //"Axis Move Method" rotary versions
        [DisplayName("4399")]
        [Description("4399")]
        [GlobalizedCategory("CAT2,278")]
        [DefaultValue(MoveMethod.Point)]
        [Browsable(true)]
        [TypeConverter(typeof(RotaryAxisMoveMethodConverter))]
        [ReadOnly(false)]
        public LECDefinitions.SingleAxisMoveMethod RotaryAxisMoveMethod
        {
            set
            {
                // Uses the same mapping as LinearAxisMoveMethod and writes the same profile field,
                // so the two properties always report the same value; only the type converter
                // attribute differs.
                switch (value)
                {
                    case SingleAxisMoveMethod.Point:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                    case SingleAxisMoveMethod.Line:
                        motorSettingsProfile.MovingMethod = MoveMethod.Vector;
                        break;
                    case SingleAxisMoveMethod.AbsolutePoint:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsolutePoint;
                        break;
                    case SingleAxisMoveMethod.AbsoluteLine:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsoluteVector;
                        break;
                    case SingleAxisMoveMethod.Inch:
                        motorSettingsProfile.MovingMethod = MoveMethod.Inching;
                        break;
                    case SingleAxisMoveMethod.Line_Hold:
                        motorSettingsProfile.MovingMethod = MoveMethod.VectorHold;
                        break;
                    default:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                }
            }
            get
            {
                // Falls back to Point for any MoveMethod outside the six mapped here.
                switch (motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Point:
                        return SingleAxisMoveMethod.Point;
                    case MoveMethod.Vector:
                        return SingleAxisMoveMethod.Line;
                    case MoveMethod.AbsolutePoint:
                        return SingleAxisMoveMethod.AbsolutePoint;
                    case MoveMethod.AbsoluteVector:
                        return SingleAxisMoveMethod.AbsoluteLine;
                    case MoveMethod.Inching:
                        return SingleAxisMoveMethod.Inch;
                    case MoveMethod.VectorHold:
                        return SingleAxisMoveMethod.Line_Hold;
                    default:
                        return SingleAxisMoveMethod.Point;
                }
            }
        }

        //"Axis Move Method" xy stage versions
        [DisplayName("4399")]
        [Description("4399")]
        [GlobalizedCategory("CAT2,278")]
        [DefaultValue(MoveMethod.Point)]
        [Browsable(true)]
        [TypeConverter(typeof(XYTableMoveMethodConverter))]
        [ReadOnly(false)]
        public LECDefinitions.TwoAxisMoveMethod XYTableMoveMethod
        {
            set
            {
                // XY-table names map onto the same MoveMethod values as the single-axis names:
                // ChevronLine stores Point and StraightLine stores Vector. Point_Install and
                // Point_Remove additionally store Set and Remove, which no other move-method
                // setter here produces.
                switch (value)
                {
                    case TwoAxisMoveMethod.ChevronLine:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                    case TwoAxisMoveMethod.StraightLine:
                        motorSettingsProfile.MovingMethod = MoveMethod.Vector;
                        break;
                    case TwoAxisMoveMethod.AbsoluteChevron:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsolutePoint;
                        break;
                    case TwoAxisMoveMethod.AbsoluteLine:
                        motorSettingsProfile.MovingMethod = MoveMethod.AbsoluteVector;
                        break;
                    case TwoAxisMoveMethod.Inch:
                        motorSettingsProfile.MovingMethod = MoveMethod.Inching;
                        break;
                    case TwoAxisMoveMethod.Line_Hold:
                        motorSettingsProfile.MovingMethod = MoveMethod.VectorHold;
                        break;
                    case TwoAxisMoveMethod.Point_Install:
                        motorSettingsProfile.MovingMethod = MoveMethod.Set;
                        break;
                    case TwoAxisMoveMethod.Point_Remove:
                        motorSettingsProfile.MovingMethod = MoveMethod.Remove;
                        break;
                    default:
                        motorSettingsProfile.MovingMethod = MoveMethod.Point;
                        break;
                }
            }
            get
            {
                // The single-axis and XY names share one profile field, so the stored MoveMethod
                // stays the same when the axis type changes. For example, a linear Line (Vector)
                // reads here as StraightLine.
                switch (motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Point:
                        return TwoAxisMoveMethod.ChevronLine;
                    case MoveMethod.Vector:
                        return TwoAxisMoveMethod.StraightLine;
                    case MoveMethod.AbsolutePoint:
                        return TwoAxisMoveMethod.AbsoluteChevron;
                    case MoveMethod.AbsoluteVector:
                        return TwoAxisMoveMethod.AbsoluteLine;
                    case MoveMethod.Inching:
                        return TwoAxisMoveMethod.Inch;
                    case MoveMethod.VectorHold:
                        return TwoAxisMoveMethod.Line_Hold;
                    case MoveMethod.Set:
                        return TwoAxisMoveMethod.Point_Install;
                    case MoveMethod.Remove:
                        return TwoAxisMoveMethod.Point_Remove;
                    default:
                        return TwoAxisMoveMethod.ChevronLine;
                }
            }
        }

        //"Move Sequence"
        [DisplayName("3080")]
        [Description("3080")]
        [GlobalizedCategory("CAT2,278")]
        [DefaultValue(MotionSequence.Simultaneous)]
        [Browsable(true)]
        [TypeConverter(typeof(XYTableMotionSequenceConverter))]
        [ReadOnly(false)]
        public LECDefinitions.XYTableMotionSequence MoveSequence
        {
            set
            {
                // XYAxes stores XAxisFirst and YXAxes stores YAxisFirst. Any value not listed
                // stores Simultaneous.
                switch (value)
                {
                    case XYTableMotionSequence.Simultaneous:
                        motorSettingsProfile.MoveSequence = MotionSequence.Simultaneous;
                        break;
                    case XYTableMotionSequence.XYAxes:
                        motorSettingsProfile.MoveSequence = MotionSequence.XAxisFirst;
                        break;
                    case XYTableMotionSequence.YXAxes:
                        motorSettingsProfile.MoveSequence = MotionSequence.YAxisFirst;
                        break;
                    default:
                        motorSettingsProfile.MoveSequence = MotionSequence.Simultaneous;
                        break;
                }
            }
            get
            {
                // Mirror of the setter; any other stored sequence is reported as Simultaneous.
                switch (motorSettingsProfile.MoveSequence)
                {
                    case MotionSequence.Simultaneous:
                        return XYTableMotionSequence.Simultaneous;
                    case MotionSequence.XAxisFirst:
                        return XYTableMotionSequence.XYAxes;
                    case MotionSequence.YAxisFirst:
                        return XYTableMotionSequence.YXAxes;
                    default:
                        return XYTableMotionSequence.Simultaneous;
                }
            }
        }

        //"X (Cyl Rad)"
        [DisplayName("2768")]
        [Description("2768")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double MoveX
        {
            set
            {
                // With no motion device there are no limits to check against, so the assignment is
                // discarded rather than stored unchecked.
                if (MotionDevice == null)
                    return;

                // Out-of-range input is clamped, not rejected. With a physical X range of 0 to
                // 100, assigning 150 stores 100 and assigning -3 stores 0.
                if (value < MotionDevice.MinXPositionPhysical)
                    motorSettingsProfile.MoveX = MotionDevice.MinXPositionPhysical;
                else if (value > MotionDevice.MaxXPositionPhysical)
                    motorSettingsProfile.MoveX = MotionDevice.MaxXPositionPhysical;
                else
                    motorSettingsProfile.MoveX = value;
            }
            get { return motorSettingsProfile.MoveX; }
        }

        //"Move X (Deg)"
        [DisplayName("2768")]
        [Description("2768")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [ReadOnly(false)]
        public double MoveXDegrees
        {
            set
            {
                // Converts an angle to arc length on the part's circumference and stores it in the
                // same MoveX field used by the linear X property. It writes straight to the
                // profile, so the device lookup and range check in MoveX do not apply here.
                if (value == 0)
                {
                    motorSettingsProfile.MoveX = 0;
                }
                else
                {
                    // Worked example: a PartRadius of 10 gives a circumference of about 62.83, so
                    // 90 degrees stores 90 / 360 * 62.83 ≈ 15.71.
                    double circum = 2 * Math.PI * PartRadius;
                    double move = value / 360 * circum;

                    motorSettingsProfile.MoveX = move;
                }
            }
            get
            {
                // A stored zero returns 0 without dividing, so with a zero radius this reports 0
                // rather than the NaN that 0 / 0 would give.
                if (motorSettingsProfile.MoveX == 0)
                    return 0;

                double mov = motorSettingsProfile.MoveX;
                double circum = 2 * Math.PI * PartRadius;
                // Inverse of the setter: 15.71 on a radius of 10 reads back as about 90 degrees.
                // There is no wrapping, so arc lengths longer than one circumference give angles
                // above 360.
                return mov / circum * 360;
            }
        }

        //"Move Y"
        [DisplayName("3085")]
        [Description("3085")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double MoveY
        {
            set
            {
                // Same no-device guard as MoveX.
                if (MotionDevice == null)
                    return;

                // Clamped against the Y limits, which are separate from the X limits used by
                // MoveX.
                if (value < MotionDevice.MinYPositionPhysical)
                    motorSettingsProfile.MoveY = MotionDevice.MinYPositionPhysical;
                else if (value > MotionDevice.MaxYPositionPhysical)
                    motorSettingsProfile.MoveY = MotionDevice.MaxYPositionPhysical;
                else
                    motorSettingsProfile.MoveY = value;
            }
            get { return motorSettingsProfile.MoveY; }
        }

        //"Move Delay"
        [DisplayName("3084")]
        [Description("3084")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int MoveDelay
        {
            set
            {
                // Dropped while no device is present, like the other clamping setters.
                if (MotionDevice == null)
                    return;

                // This integer delay is clamped to the device's MinMoveDelay and MaxMoveDelay.
                // With a range of 0 to 500, assigning 800 stores 500 and assigning -10 stores 0.
                if (value < MotionDevice.MinMoveDelay)
                    motorSettingsProfile.MoveDelay = MotionDevice.MinMoveDelay;
                else if (value > MotionDevice.MaxMoveDelay)
                    motorSettingsProfile.MoveDelay = MotionDevice.MaxMoveDelay;
                else
                    motorSettingsProfile.MoveDelay = value;
            }
            get { return motorSettingsProfile.MoveDelay; }
        }

        //"Initial Velocity"
        [DisplayName("3081")]
        [Description("3081")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double IVelocity
        {
            set
            {
                // Ignored while no device is set.
                if (MotionDevice == null)
                    return;

                // Clamped to the device's initial-velocity range. The slew velocity below uses its
                // own pair of limits.
                if (value < MotionDevice.MinInitialVelocity)
                    motorSettingsProfile.IVelocity = MotionDevice.MinInitialVelocity;
                else if (value > MotionDevice.MaxInitialVelocity)
                    motorSettingsProfile.IVelocity = MotionDevice.MaxInitialVelocity;
                else
                    motorSettingsProfile.IVelocity = value;
            }
            get { return motorSettingsProfile.IVelocity; }
        }

        //"Slew Velocity"
        [DisplayName("3086")]
        [Description("3086")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double SVelocity
        {
            set
            {
                if (MotionDevice == null)
                    return;

                // Clamped to the device's slew-velocity range. For example, with limits of 5 to
                // 200, assigning 250 stores 200.
                if (value < MotionDevice.MinSlewVelocity)
                    motorSettingsProfile.SVelocity = MotionDevice.MinSlewVelocity;
                else if (value > MotionDevice.MaxSlewVelocity)
                    motorSettingsProfile.SVelocity = MotionDevice.MaxSlewVelocity;
                else
                    motorSettingsProfile.SVelocity = value;
            }
            get { return motorSettingsProfile.SVelocity; }
        }

        //"Accel Ramp"
        [DisplayName("3063")]
        [Description("3063")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double AccelRamp
        {
            set
            {
                if (MotionDevice == null)
                    return;

                // Acceleration and deceleration share the device's single MinRampSlope and
                // MaxRampSlope pair, so both setters clamp to the same bounds.
                if (value < MotionDevice.MinRampSlope)
                    motorSettingsProfile.AccelRamp = MotionDevice.MinRampSlope;
                else if (value > MotionDevice.MaxRampSlope)
                    motorSettingsProfile.AccelRamp = MotionDevice.MaxRampSlope;
                else
                    motorSettingsProfile.AccelRamp = value;
            }
            get { return motorSettingsProfile.AccelRamp; }
        }

        //"Decel Ramp"
        [DisplayName("3064")]
        [Description("3064")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double DecelRamp
        {
            set
            {
                if (MotionDevice == null)
                    return;

                // Same bounds as AccelRamp, but the two ramps are stored in separate profile
                // fields and can differ.
                if (value < MotionDevice.MinRampSlope)
                    motorSettingsProfile.DecelRamp = MotionDevice.MinRampSlope;
                else if (value > MotionDevice.MaxRampSlope)
                    motorSettingsProfile.DecelRamp = MotionDevice.MaxRampSlope;
                else
                    motorSettingsProfile.DecelRamp = value;
            }
            get { return motorSettingsProfile.DecelRamp; }
        }

        //"Invert Direction"
        [DisplayName("2791")]
        [Description("2791")]
        [GlobalizedCategory("CAT2,278")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool InvertDirection
        {
            // Stored as given, with no device check, so this flag can be set even while
            // MotionDevice is null.
            set { motorSettingsProfile.InvertDirection = value; }
            get { return motorSettingsProfile.InvertDirection; }
        }

        //"Axis Reset Method" linear versions
        [DisplayName("3079")]
        [Description("3079")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(LinearAxisResetMethodConverter))]
        public SingleAxisResetMoveMethod LinearAxisResetMethod
        {
            get
            {
                // Reads the profile's reset method, which is separate from MovingMethod, so the
                // move and reset choices can differ. MoveMethod.None has its own mapping here,
                // unlike in the move-method getters.
                switch (motorSettingsProfile.MotionResetMethod)
                {
                    case MoveMethod.None:
                        return SingleAxisResetMoveMethod.None;
                    case MoveMethod.Point:
                        return SingleAxisResetMoveMethod.Point;
                    case MoveMethod.Vector:
                        return SingleAxisResetMoveMethod.Line;
                    case MoveMethod.AbsolutePoint:
                        return SingleAxisResetMoveMethod.AbsolutePoint;
                    case MoveMethod.AbsoluteVector:
                        return SingleAxisResetMoveMethod.AbsoluteLine;
                    case MoveMethod.Inching:
                        return SingleAxisResetMoveMethod.Inch;
                    case MoveMethod.VectorHold:
                        return SingleAxisResetMoveMethod.Line_Hold;
                    default:
                        return SingleAxisResetMoveMethod.Point; // This is index [1]
                }
            }
            set
            {
                // Maps onto the same MoveMethod values as LinearAxisMoveMethod but writes
                // MotionResetMethod instead. Values not listed store Point.
                switch (value)
                {
                    case SingleAxisResetMoveMethod.None:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                    case SingleAxisResetMoveMethod.Point:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                    case SingleAxisResetMoveMethod.Line:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Vector;
                        break;
                    case SingleAxisResetMoveMethod.AbsolutePoint:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.AbsolutePoint;
                        break;
                    case SingleAxisResetMoveMethod.AbsoluteLine:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.AbsoluteVector;
                        break;
                    case SingleAxisResetMoveMethod.Inch:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Inching;
                        break;
                    case SingleAxisResetMoveMethod.Line_Hold:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.VectorHold;
                        break;
                    default:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                }
            }
        }

        //"Axis Reset Method" rotary versions
        [DisplayName("3079")]
        [Description("3079")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(RotaryAxisResetMethodConverter))]
        public SingleAxisResetMoveMethod RotaryAxisResetMethod
        {
            get
            {
                // Uses the same mapping as LinearAxisResetMethod over the same field, so both
                // properties report the same value whatever the axis type.
                switch (motorSettingsProfile.MotionResetMethod)
                {
                    case MoveMethod.None:
                        return SingleAxisResetMoveMethod.None;
                    case MoveMethod.Point:
                        return SingleAxisResetMoveMethod.Point;
                    case MoveMethod.Vector:
                        return SingleAxisResetMoveMethod.Line;
                    case MoveMethod.AbsolutePoint:
                        return SingleAxisResetMoveMethod.AbsolutePoint;
                    case MoveMethod.AbsoluteVector:
                        return SingleAxisResetMoveMethod.AbsoluteLine;
                    case MoveMethod.Inching:
                        return SingleAxisResetMoveMethod.Inch;
                    case MoveMethod.VectorHold:
                        return SingleAxisResetMoveMethod.Line_Hold;
                    default:
                        return SingleAxisResetMoveMethod.Point; // This is index [1]
                }
            }
            set
            {
                // Same translation as the LinearAxisResetMethod setter, writing the same field.
                switch (value)
                {
                    case SingleAxisResetMoveMethod.None:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                    case SingleAxisResetMoveMethod.Point:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                    case SingleAxisResetMoveMethod.Line:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Vector;
                        break;
                    case SingleAxisResetMoveMethod.AbsolutePoint:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.AbsolutePoint;
                        break;
                    case SingleAxisResetMoveMethod.AbsoluteLine:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.AbsoluteVector;
                        break;
                    case SingleAxisResetMoveMethod.Inch:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Inching;
                        break;
                    case SingleAxisResetMoveMethod.Line_Hold:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.VectorHold;
                        break;
                    default:
                        motorSettingsProfile.MotionResetMethod = MoveMethod.Point;
                        break;
                }
            }
        }

        //"Axis Reset Method" xy stage versions
        [DisplayName("3079")]
        [Description("3079")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(XYTableResetMethodConverter))]
        public MoveMethod XYTableResetMethod
        {
            // The XY-table reset property has no translation layer and edits the raw MoveMethod.
            // Any assigned value is stored as is, including Set or Remove, which the single-axis
            // reset getters then report as Point.
            get { return motorSettingsProfile.MotionResetMethod; }
            set { motorSettingsProfile.MotionResetMethod = value; }
        }

        //"Cycle Reset" every cycle (1) or a given amount of cycles
        [DisplayName("4400")]
        [Description("4400")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int CycleReset
        {
            // No range is enforced here; the profile holds whatever count is assigned.
            get { return motorSettingsProfile.CycleReset; }
            set { motorSettingsProfile.CycleReset = value; }
        }

        //"Reset X (Cyl Rad)"
        [DisplayName("2770")]
        [Description("2770")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double ResetX
        {
            set
            {
                // Reset positions are dropped while no device is present, just like move
                // positions.
                if (MotionDevice == null)
                    return;

                // Clamped against the same physical X limits as MoveX. With a range of -50 to 50,
                // assigning -80 stores -50.
                if (value < MotionDevice.MinXPositionPhysical)
                    motorSettingsProfile.ResetX = MotionDevice.MinXPositionPhysical;
                else if (value > MotionDevice.MaxXPositionPhysical)
                    motorSettingsProfile.ResetX = MotionDevice.MaxXPositionPhysical;
                else
                    motorSettingsProfile.ResetX = value;
            }
            get { return motorSettingsProfile.ResetX; }
        }

        //"Reset X (Deg)"
        [DisplayName("2768")]
        [Description("2768")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [ReadOnly(false)]
        public double ResetXDegrees
        {
            set
            {
                // Uses the same arc-length conversion as MoveXDegrees against PartRadius but
                // targets ResetX, again writing straight to the profile without the device range
                // check.
                if (value == 0)
                {
                    motorSettingsProfile.ResetX = 0;
                }
                else
                {
                    // The stored arc length is not rescaled when PartRadius changes later, so the
                    // reported angle changes instead. For example, doubling the radius halves the
                    // degrees this getter returns.
                    double circum = 2 * Math.PI * PartRadius;
                    double move = value / 360 * circum;

                    motorSettingsProfile.ResetX = move;
                }
            }
            get
            {
                // Zero short-circuits for the same reason as in MoveXDegrees.
                if (motorSettingsProfile.ResetX == 0)
                    return 0;

                double mov = motorSettingsProfile.ResetX;
                double circum = 2 * Math.PI * PartRadius;
                return mov / circum * 360;
            }
        }

        //"Reset Y"
        [DisplayName("3083")]
        [Description("3083")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double ResetY
        {
            set
            {
                // Dropped while no device exists.
                if (MotionDevice == null)
                    return;

                // Clamped to the same Y limits as MoveY.
                if (value < MotionDevice.MinYPositionPhysical)
                    motorSettingsProfile.ResetY = MotionDevice.MinYPositionPhysical;
                else if (value > MotionDevice.MaxYPositionPhysical)
                    motorSettingsProfile.ResetY = MotionDevice.MaxYPositionPhysical;
                else
                    motorSettingsProfile.ResetY = value;
            }
            get { return motorSettingsProfile.ResetY; }
        }

        //"Reset Initial Velocity"
        [DisplayName("3081")]
        [Description("3081")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetIVelocity
        {
            set
            {
                // Ignored while no device is present.
                if (MotionDevice == null)
                    return;

                // Uses the same initial-velocity limits as IVelocity but a separate profile field,
                // so the move and reset starting speeds are independent.
                if (value < MotionDevice.MinInitialVelocity)
                    motorSettingsProfile.ResetIVelocity = MotionDevice.MinInitialVelocity;
                else if (value > MotionDevice.MaxInitialVelocity)
                    motorSettingsProfile.ResetIVelocity = MotionDevice.MaxInitialVelocity;
                else
                    motorSettingsProfile.ResetIVelocity = value;
            }
            get { return motorSettingsProfile.ResetIVelocity; }
        }

        //"Reset Slew Velocity"
        [DisplayName("3086")]
        [Description("3086")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [ReadOnly(false)]
        public double ResetSVelocity
        {
            set
            {
                // Ignored while no device is present.
                if (MotionDevice == null)
                    return;

                // Same slew-velocity limits as SVelocity, stored in the reset-specific field.
                if (value < MotionDevice.MinSlewVelocity)
                    motorSettingsProfile.ResetSVelocity = MotionDevice.MinSlewVelocity;
                else if (value > MotionDevice.MaxSlewVelocity)
                    motorSettingsProfile.ResetSVelocity = MotionDevice.MaxSlewVelocity;
                else
                    motorSettingsProfile.ResetSVelocity = value;
            }
            get { return motorSettingsProfile.ResetSVelocity; }
        }

        //"Reset Accel Ramp"
        [DisplayName("3063")]
        [Description("3063")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetAccelRamp
        {
            set
            {
                // Ignored while no device is present.
                if (MotionDevice == null)
                    return;

                // Clamped to the shared ramp-slope bounds that the move ramps also use.
                if (value < MotionDevice.MinRampSlope)
                    motorSettingsProfile.ResetAccelRamp = MotionDevice.MinRampSlope;
                else if (value > MotionDevice.MaxRampSlope)
                    motorSettingsProfile.ResetAccelRamp = MotionDevice.MaxRampSlope;
                else
                    motorSettingsProfile.ResetAccelRamp = value;
            }
            get { return motorSettingsProfile.ResetAccelRamp; }
        }

        //"Reset Decel Ramp"
        [DisplayName("3064")]
        [Description("3064")]
        [GlobalizedCategory("CAT3,4392")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetDecelRamp
        {
            set
            {
                // Ignored while no device is present.
                if (MotionDevice == null)
                    return;

                // Same shared ramp-slope bounds as ResetAccelRamp, stored separately.
                if (value < MotionDevice.MinRampSlope)
                    motorSettingsProfile.ResetDecelRamp = MotionDevice.MinRampSlope;
                else if (value > MotionDevice.MaxRampSlope)
                    motorSettingsProfile.ResetDecelRamp = MotionDevice.MaxRampSlope;
                else
                    motorSettingsProfile.ResetDecelRamp = value;
            }
            get { return motorSettingsProfile.ResetDecelRamp; }
        }

        #endregion public properties

        #region protected methods

        /// <summary>
        /// Adds the profile's count to the running total before the base adds its own, mirroring
        /// the order of PropertiesToBytes. If ACount arrives as 0 and the profile reports 20, the
        /// base receives 20 and adds its own count to that.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount += MotorProfile.NumProperties();
            return base.NumProperties(ACount);
        }

        protected override LECDefinitions.LECResponse PropertyFromBytes(ref byte[] byteArray, ref CalriNo.LECCommonLib.LECPropertyHeader propRecord)
        {
            // The record's structName picks the reader. Only records tagged exactly
            // "MotorSettingsProfile", the tag PropertiesToBytes writes, go to MotorProfile; all
            // others go to LECBase. String.Equals is case-sensitive here, so the two tags must
            // stay identical. The field is passed by reference so the reader can replace the
            // instance.
            if (propRecord.structName.Equals("MotorSettingsProfile"))
                return (MotorProfile.PropertyFromBytes(ref motorSettingsProfile, ref byteArray, ref propRecord));
            else
                return (base.PropertyFromBytes(ref byteArray, ref propRecord));
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            // The profile's records are written first under the tag that PropertyFromBytes
            // matches. The jump-table offset, property offset and count are passed by reference so
            // the base call continues from where the profile stopped.
            MotorProfile.PropertiesToBytes(ref motorSettingsProfile, ref byteArray, "MotorSettingsProfile", ref jumpTableStart,
                ref propertiesStart, ref numProperties);
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        #endregion protected methods

        #region internal methods

        public override void CopyAsDefault(LECBase obj)
        {
            // Accepts only another LECSmartMotion. For any other LECBase the method returns before
            // base.CopyAsDefault, so nothing is copied, not even base-class settings.
            LECSmartMotion npobj = obj as LECSmartMotion;

            if (npobj == null)
                return;

            // Copies into this object's existing profile rather than taking the source's
            // reference, so each object keeps its own MotorProfile instance.
            this.motorSettingsProfile.Copy(npobj.motorSettingsProfile);

            base.CopyAsDefault(obj);
        }

        /// <summary>
        /// Always returns false for this type; a derived class can still override it again.
        /// </summary>
        internal override Boolean ShouldShowExecuteTimes()
        {
            return false;
        }

        #endregion internal methods
    }
}
