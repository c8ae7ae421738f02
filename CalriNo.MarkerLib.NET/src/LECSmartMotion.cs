/*
 * Holds one motor settings profile for a job element and presents its fields as editable
 * property-grid properties, for a linear axis, a rotary axis or an X/Y table. Every public
 * property reads and writes through the single motorSettingsProfile field. Along the way it
 * translates between the profile's MoveMethod and MotionSequence values and the per-axis enums the
 * grid shows, and clamps numeric values to the limits of the motion device the profile reports.
 * The profile is serialized as a named struct next to the base class's properties, and
 * ManageBrowsableProps relabels and shows or hides properties based on the axis type, the device
 * and the chosen move and reset methods.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// All three axis kinds share one profile, so changing the axis type leaves the stored move and
    /// reset values in place. Each per-axis property then reinterprets the same MovingMethod or
    /// MotionResetMethod, and any stored value that axis has no counterpart for reads back as its
    /// absolute choice.
    /// </summary>
    public class LECSmartMotion : LECBase
    {
        /// <summary>
        /// Variable for holding motion profile settings.
        /// </summary>
        private MotorProfile motorSettingsProfile;

        /// <summary>
        /// Constructs a new instance of LECSmartMotion.
        /// </summary>
        /// <param name="owner">The job owning this instance.</param>
        protected LECSmartMotion(LECJob owner)
            : base(owner)
        {
            // The profile is created here with a reference back to this instance, so every
            // property below dereferences motorSettingsProfile without a null check; only the
            // protected setter can later replace it.
            this.motorSettingsProfile = new MotorProfile(this);
        }

        /// <summary>
        /// Gets the key in the ImageList that corresponds to the image that represents this type.
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get
            {
                // The image is chosen from the profile's current axis type, so the key follows
                // AxisType as soon as it changes. An axis type other than the three listed ones
                // yields an empty key rather than throwing.
                switch(this.motorSettingsProfile.AxisType)
                {
                    case MotorType.LinearMotion:
                        return "linearmotionimage";
                    case MotorType.RotaryMotion:
                        return "rotarymotionimage";
                    case MotorType.XYTable:
                        return "xymotionimage";
                    default:
                        return string.Empty;
                }
            }
        }

        #region MotorSettingsProfile Properties
        /// <summary>
        /// Gets or sets the motor settings profile.
        /// </summary>
        [Browsable(false)]
        protected MotorProfile MotorSettingsProfile
        {
            get
            {
                // Returns the live profile instance held in the field, so changes a derived class
                // makes through it are seen by every public property here.
                return this.motorSettingsProfile;
            }
            set
            {
                // Replaces the profile object wholesale; no value is copied across and nothing is
                // clamped against the device, so every setting of the new profile is taken as it
                // stands.
                this.motorSettingsProfile = value;
            }
        }

        #region Read-Only Properties
        /// <summary>
        /// Gets the motor's axis type
        /// </summary>
        [Browsable(false)]
        internal MotorType AxisType
        {
            get
            {
                // There is no setter; the axis type changes only through the profile itself.
                // ImageKey and ManageBrowsableProps both branch on this value.
                return this.motorSettingsProfile.AxisType;
            }
        }
        #endregion

		#region MotionDeviceName
		/// <summary>
		/// Gets or sets the Motor Device to be used by this smart motion.
		/// </summary>
		[DisplayName("4437")]
		[Description("4437")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(BaseMotionDeviceNameConverter))]
		[Editor(typeof(AssignedMotionDeviceNameEditor), typeof(UITypeEditor))]
		
		public virtual string MotionDeviceName
		{
			get
			{
				// The name lives in the profile rather than in this class, so CopyAsDefault and
				// serialization carry it with the rest of the motion settings.
				return this.motorSettingsProfile.MotionDeviceName;
			}
			set
			{
				// Assigning a name does not re-clamp the position, delay, velocity or ramp values
				// already stored to the new device's limits; each is clamped only when its own
				// setter next runs.
				this.motorSettingsProfile.MotionDeviceName = value;
			}
		}
		
		/// <summary>
		/// Gets selected Motion Device.
		/// </summary>
		private BaseMotionDevice MotionDevice
		{
			get
			{
				// Returns whatever device the profile currently reports. Null means no device, in
				// which case the clamped setters below ignore assignments and ManageBrowsableProps
				// hides the motion properties.
				return this.motorSettingsProfile.MotionDevice;
			}
		}
		
		#endregion
		
		#region Misc
        /// <summary>
        /// Gets or sets the part's radius.
        /// </summary>
        [DisplayName("1590")]
        [Description("1590")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(false)]
		[TypeConverter(typeof(DoubleDimensionConverter))]        
        public virtual double PartRadius
        {
            get
            {
                return this.motorSettingsProfile.PartRadius;
            }
            set
            {
                // Zero and negative radii are silently dropped, leaving the previous radius in
                // place, and no exception reaches the grid. This keeps a value of zero or below
                // from being stored through this property, which matters because MoveXDegrees and
                // ResetXDegrees divide by the circumference 2π times this radius. Unlike the
                // position setters, no motion device is needed here.
                if (value <= 0.0)
                {
                    return;
                }


                this.motorSettingsProfile.PartRadius = value;
            }
        }
        #endregion

		#region Axis Move Methods
        /// <summary>
        /// Gets or sets the linear motor's move method.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("4399")]
        [Description("4399")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(MoveMethod.Absolute)]
        [TypeConverter(typeof(LinearAxisMoveMethodConverter))]
        public SingleAxisMoveMethod LinearAxisMoveMethod
        {
            get
            {
                // The linear and rotary getters map the shared MovingMethod in exactly the same
                // way; only their type converters differ. Stored values with no single-axis
                // counterpart, such as Align, OverscanAbsolute or OverscanRelativeUp set through
                // XYTableMoveMethod, fall to the default and read as sa_Absolute. The stored value
                // stays as it was until a setter writes.
                switch(this.motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Absolute:
                        return SingleAxisMoveMethod.sa_Absolute;
                    case MoveMethod.AbsoluteAlign:
                        return SingleAxisMoveMethod.AbsoluteAlign;
                    case MoveMethod.RelativePositive:
                        return SingleAxisMoveMethod.RelativePositive;
                    case MoveMethod.RelativeNegative:
                        return SingleAxisMoveMethod.RelativeNegative;
                    case MoveMethod.Cycle:
                        return SingleAxisMoveMethod.Cycle;
                    case MoveMethod.CycleAlign:
                        return SingleAxisMoveMethod.CycleAlign;
                    default:
                        return SingleAxisMoveMethod.sa_Absolute;
                }
            }
            set
            {
                // Writes the same MovingMethod that RotaryAxisMoveMethod and XYTableMoveMethod
                // use, so setting any one of the three changes what the other two read. An enum
                // value outside the listed cases is stored as Absolute.
                switch(value)
                {
                    case SingleAxisMoveMethod.sa_Absolute:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                    case SingleAxisMoveMethod.AbsoluteAlign:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.AbsoluteAlign;
                        break;
                    case SingleAxisMoveMethod.RelativePositive:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativePositive;
                        break;
                    case SingleAxisMoveMethod.RelativeNegative:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativeNegative;
                        break;
                    case SingleAxisMoveMethod.Cycle:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Cycle;
                        break;
                    case SingleAxisMoveMethod.CycleAlign:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.CycleAlign;
                        break;
                    default:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotary motor's move method.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("4399")]
        [Description("4399")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(MoveMethod.Absolute)]
        [TypeConverter(typeof(RotaryAxisMoveMethodConverter))]
        public SingleAxisMoveMethod RotaryAxisMoveMethod
        {
            get
            {
                // Same mapping as LinearAxisMoveMethod over the same stored field; a stored
                // CycleAlign, for example, reads as CycleAlign here and in the linear property
                // alike.
                switch(this.motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Absolute:
                        return SingleAxisMoveMethod.sa_Absolute;
                    case MoveMethod.AbsoluteAlign:
                        return SingleAxisMoveMethod.AbsoluteAlign;
                    case MoveMethod.RelativePositive:
                        return SingleAxisMoveMethod.RelativePositive;
                    case MoveMethod.RelativeNegative:
                        return SingleAxisMoveMethod.RelativeNegative;
                    case MoveMethod.Cycle:
                        return SingleAxisMoveMethod.Cycle;
                    case MoveMethod.CycleAlign:
                        return SingleAxisMoveMethod.CycleAlign;
                    default:
                        return SingleAxisMoveMethod.sa_Absolute;
                }
            }
            set
            {
                // Any unlisted SingleAxisMoveMethod value, including one cast from an integer, is
                // stored as Absolute. Storing through this property also changes what
                // XYTableMoveMethod reads.
                switch (value)
                {
                    case SingleAxisMoveMethod.sa_Absolute:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                    case SingleAxisMoveMethod.AbsoluteAlign:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.AbsoluteAlign;
                        break;
                    case SingleAxisMoveMethod.RelativePositive:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativePositive;
                        break;
                    case SingleAxisMoveMethod.RelativeNegative:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativeNegative;
                        break;
                    case SingleAxisMoveMethod.Cycle:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Cycle;
                        break;
                    case SingleAxisMoveMethod.CycleAlign:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.CycleAlign;
                        break;
                    default:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the X/Y table's move method.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("4399")]
        [Description("4399")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(MoveMethod.Absolute)]
        [TypeConverter(typeof(XYTableMoveMethodConverter))]
        public TwoAxisMoveMethod XYTableMoveMethod
        {
            get
            {
                // The two-axis mapping differs from the single-axis ones: it knows Align,
                // OverscanAbsolute and OverscanRelativeUp but not AbsoluteAlign. A stored
                // AbsoluteAlign, set through a single-axis property, therefore reads here as
                // ta_Absolute.
                switch (this.motorSettingsProfile.MovingMethod)
                {
                    case MoveMethod.Absolute:
                        return TwoAxisMoveMethod.ta_Absolute;
                    case MoveMethod.Align:
                        return TwoAxisMoveMethod.Align;
                    case MoveMethod.RelativePositive:
                        return TwoAxisMoveMethod.RelativePositive;
                    case MoveMethod.RelativeNegative:
                        return TwoAxisMoveMethod.RelativeNegative;
                    case MoveMethod.Cycle:
                        return TwoAxisMoveMethod.Cycle;
                    case MoveMethod.CycleAlign:
                        return TwoAxisMoveMethod.CycleAlign;
                    case MoveMethod.OverscanAbsolute:
                        return TwoAxisMoveMethod.OverscanAbsolute;
                    case MoveMethod.OverscanRelativeUp:
                        return TwoAxisMoveMethod.OverscanRelativeUp;
                    default:
                        return TwoAxisMoveMethod.ta_Absolute;
                }
            }
            set
            {
                // Writing Align stores MoveMethod.Align, which the single-axis getters then report
                // as sa_Absolute. ManageBrowsableProps treats Align as hiding both the position
                // and the velocity and ramp properties.
                switch (value)
                {
                    case TwoAxisMoveMethod.ta_Absolute:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                    case TwoAxisMoveMethod.Align:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Align;
                        break;
                    case TwoAxisMoveMethod.RelativePositive:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativePositive;
                        break;                    
                    case TwoAxisMoveMethod.RelativeNegative:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.RelativeNegative;
                        break;
                    case TwoAxisMoveMethod.Cycle:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Cycle;
                        break;
                    case TwoAxisMoveMethod.CycleAlign:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.CycleAlign;
                        break;
                    case TwoAxisMoveMethod.OverscanAbsolute:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.OverscanAbsolute;
                        break;
                    case TwoAxisMoveMethod.OverscanRelativeUp:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.OverscanRelativeUp;
                        break;
                    default:
                        this.motorSettingsProfile.MovingMethod = MoveMethod.Absolute;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the X/Y table's move sequence.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3080")]
        [Description("3080")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DefaultValue(MotionSequence.XFirst)]
        [TypeConverter(typeof(XYTableMotionSequenceConverter))]
        public XYTableMotionSequence MoveSequence
        {
            get
            {
                // Any sequence without a mapping reads and writes as XFirst.
                switch (this.motorSettingsProfile.MoveSequence)
                {                    
                    case MotionSequence.XFirst:
                        return XYTableMotionSequence.xyt_XFirst;
                    case MotionSequence.YFirst:
                        return XYTableMotionSequence.xyt_YFirst;
                    case MotionSequence.Simultaneous:
                        return XYTableMotionSequence.xyt_Simultaneous;
                    default:
                        return XYTableMotionSequence.xyt_XFirst;
                }
            }
            set
            {
                // The sequence is kept in its own profile field, separate from MovingMethod, so
                // changing the move method leaves the chosen sequence as it was.
                switch (value)
                {
                    case XYTableMotionSequence.xyt_XFirst:
                        this.motorSettingsProfile.MoveSequence = MotionSequence.XFirst;
                        break;
                    case XYTableMotionSequence.xyt_YFirst:
                        this.motorSettingsProfile.MoveSequence = MotionSequence.YFirst;
                        break;
                    case XYTableMotionSequence.xyt_Simultaneous:
                        this.motorSettingsProfile.MoveSequence = MotionSequence.Simultaneous;
                        break;
                    default:
                        this.motorSettingsProfile.MoveSequence = MotionSequence.XFirst;
                        break;
                }
            }
        }
		#endregion

		#region Move Method Positions
        /// <summary>
        /// Gets or sets the linear motor's and X/Y table's X axis.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("2768")]
        [Description("2768")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double MoveX
        {
            get
            {
                return this.motorSettingsProfile.MoveX;
            }
            set
            {
                // Without a device there are no limits to clamp against, so the assignment is
                // dropped entirely and the stored position keeps its old value, with no error. The
                // device is looked up again on each access through MotionDevice.
                if (this.MotionDevice == null)
                {
                    return;
                }

                // Out-of-range values are clamped rather than rejected. With device limits of 0
                // and 300, assigning 350 stores 300 and assigning -5 stores 0, and the early
                // returns skip the plain store below. A value equal to a limit passes both tests
                // and is stored as given.
                if (value < this.MotionDevice.MinXPositionPhysical)
                {
                    this.motorSettingsProfile.MoveX = (double)this.MotionDevice.MinXPositionPhysical;

                    return;
                }
                else if (value > this.MotionDevice.MaxXPositionPhysical)
                {
                    this.motorSettingsProfile.MoveX = (double)this.MotionDevice.MaxXPositionPhysical;

                    return;
                }

                // Reached only when a device is present and the value lies within its X limits,
                // limits included.
                this.motorSettingsProfile.MoveX = value;
            }
        }

        /// <summary>
        /// Gets or sets the part's move x in degrees.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("2768")]
        [Description("2768")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        public double MoveXDegrees
        {
            get
            {
                // A zero position short-circuits to zero degrees without touching PartRadius, so
                // the division below runs only for a nonzero MoveX.
                if (this.motorSettingsProfile.MoveX == 0.0)
                {
                    return 0.0;
                }

                double neg = this.motorSettingsProfile.MoveX;
                // Converts the linear distance along the part's circumference into an angle:
                // degrees = MoveX / (2π × PartRadius) × 360. With a radius of 10 the circumference
                // is about 62.83, so a MoveX of 15.708 reads as 90 degrees. Negative positions
                // give negative angles.
                double circ = (2 * Math.PI) * this.PartRadius;

                return (neg / circ) * 360;
            }
            set
            {
                // Zero degrees is stored directly as a zero position, mirroring the getter's
                // short-circuit.
                if (value == 0.0)
                {
                    this.motorSettingsProfile.MoveX = 0.0;
                }
                else
                {
                    // Inverse of the getter: MoveX = degrees / 360 × 2π × PartRadius, so 90
                    // degrees on a radius of 10 stores about 15.708. The result goes straight into
                    // the profile, bypassing the MoveX setter, so it is neither checked for a null
                    // device nor clamped to the device's X limits.
                    double deg = value;
                    double circ = (2 * Math.PI) * this.PartRadius;
                    this.motorSettingsProfile.MoveX = (deg / 360) * circ;
                }
            }
        }

        /// <summary>
        /// Gets or sets the X/Y table's Y axis.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3085")]
        [Description("3085")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        
        public double MoveY
        {
            get
            {
                return this.motorSettingsProfile.MoveY;
            }
            set
            {
                // Same guard and clamping as MoveX but against the device's Y limits. It runs for
                // any axis type, although ManageBrowsableProps shows MoveY only for an X/Y table.
                if (this.MotionDevice == null)
                {
                    return;
                }

                // With Y limits of -50 and 50, assigning 60 stores 50 and assigning -70 stores
                // -50; a value inside the range reaches the final store unchanged.
                if (value < this.MotionDevice.MinYPositionPhysical)
                {
                    this.motorSettingsProfile.MoveY = (double)this.MotionDevice.MinYPositionPhysical;
                    return;
                }

                if (value > this.MotionDevice.MaxYPositionPhysical)
                {
                    this.motorSettingsProfile.MoveY = (double)this.MotionDevice.MaxYPositionPhysical;
                    return;
                }

                this.motorSettingsProfile.MoveY = value;
            }
        }

        /// <summary>
        /// Gets or sets the Motion delay.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3084")]
        [Description("3084")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int MoveDelay
        {
            get
            {
                return this.motorSettingsProfile.MoveDelay;
            }
            set
            {
                // Integer counterpart of the position setters: dropped without a device, otherwise
                // clamped to the device's MinMoveDelay and MaxMoveDelay. With limits of 0 and
                // 5000, a value of 8000 stores 5000. No cast is needed because the limits are
                // assigned directly to the integer field.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinMoveDelay)
                {
                    this.motorSettingsProfile.MoveDelay = this.MotionDevice.MinMoveDelay;
                    return;
                }

                if (value > this.MotionDevice.MaxMoveDelay)
                {
                    this.motorSettingsProfile.MoveDelay = this.MotionDevice.MaxMoveDelay;
                    return;
                }

                this.motorSettingsProfile.MoveDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets the Initial Velocity.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3081")]
        [Description("3081")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double IVelocity
        {
            get
            {
                return this.motorSettingsProfile.IVelocity;
            }
            set
            {
                // Clamped to the device's initial-velocity limits. ResetIVelocity uses the same
                // pair, so through these properties move and reset initial velocities share one
                // allowed range.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinInitialVelocity)
                {
                    this.motorSettingsProfile.IVelocity = (double)this.MotionDevice.MinInitialVelocity;
                    return;
                }

                if (value > this.MotionDevice.MaxInitialVelocity)
                {
                    this.motorSettingsProfile.IVelocity = (double)this.MotionDevice.MaxInitialVelocity;
                    return;
                }

                this.motorSettingsProfile.IVelocity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Slew Velocity.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3086")]
        [Description("3086")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double SVelocity
        {
            get
            {
                return this.motorSettingsProfile.SVelocity;
            }
            set
            {
                // Clamped to the device's slew-velocity limits. The setter does not compare
                // against IVelocity, so a slew velocity below the initial velocity is stored as
                // given.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinSlewVelocity)
                {
                    this.motorSettingsProfile.SVelocity = (double)this.MotionDevice.MinSlewVelocity;
                    return;
                }

                if (value > this.MotionDevice.MaxSlewVelocity)
                {
                    this.motorSettingsProfile.SVelocity = (double)this.MotionDevice.MaxSlewVelocity;
                    return;
                }

                this.motorSettingsProfile.SVelocity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Acceleration Ramp.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3063")]
        [Description("3063")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double AccelRamp
        {
            get
            {
                return this.motorSettingsProfile.AccelRamp;
            }
            set
            {
                // The device's ramp-slope limits bound acceleration and deceleration, here and in
                // the reset ramps, so four properties share one range.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinRampSlope)
                {
                    this.motorSettingsProfile.AccelRamp = (double)this.MotionDevice.MinRampSlope;
                    return;
                }

                if (value > this.MotionDevice.MaxRampSlope)
                {
                    this.motorSettingsProfile.AccelRamp = (double)this.MotionDevice.MaxRampSlope;
                    return;
                }

                this.motorSettingsProfile.AccelRamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the Deceleration Ramp.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("3064")]
        [Description("3064")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double DecelRamp
        {
            get
            {
                return this.motorSettingsProfile.DecelRamp;
            }
            set
            {
                // Clamped on its own, independently of AccelRamp; the two ramps are not required
                // to match.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinRampSlope)
                {
                    this.motorSettingsProfile.DecelRamp = (double)this.MotionDevice.MinRampSlope;
                    return;
                }

                if (value > this.MotionDevice.MaxRampSlope)
                {
                    this.motorSettingsProfile.DecelRamp = (double)this.MotionDevice.MaxRampSlope;
                    return;
                }

                this.motorSettingsProfile.DecelRamp = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not to invert axis direction.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,278")]
        [DisplayName("2791")]
        [Description("2791")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool InvertDirection
        {
            get
            {
                return this.motorSettingsProfile.InvertDirection;
            }
            // Stored without any device check, so unlike the numeric settings it can change even
            // when no motion device is present.
            set
            {
                this.motorSettingsProfile.InvertDirection = value;
            }
        }
        #endregion

		#region Axis Reset Methods
        /// <summary>
        /// Gets or sets the linear motor's reset method.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3079")]
        [Description("3079")]
        [Browsable(true)]
        [ReadOnly(false)]        
        [TypeConverter(typeof(LinearAxisResetMethodConverter))]
        public SingleAxisResetMoveMethod LinearAxisResetMethod
        {
            get
            {
                // The reset mapping adds NoReset to the single-axis move choices. Align and the
                // overscan values, which only XYTableResetMethod can store, read here as
                // sar_Absolute.
                switch (this.motorSettingsProfile.MotionResetMethod)
                {
                    case MoveMethod.NoReset:
                        return SingleAxisResetMoveMethod.NoReset;
                    case MoveMethod.Absolute:
                        return SingleAxisResetMoveMethod.sar_Absolute;
                    case MoveMethod.AbsoluteAlign:
                        return SingleAxisResetMoveMethod.AbsoluteAlign;
                    case MoveMethod.RelativePositive:
                        return SingleAxisResetMoveMethod.RelativePositive;
                    case MoveMethod.RelativeNegative:
                        return SingleAxisResetMoveMethod.RelativeNegative;
                    case MoveMethod.Cycle:
                        return SingleAxisResetMoveMethod.Cycle;
                    case MoveMethod.CycleAlign:
                        return SingleAxisResetMoveMethod.CycleAlign;
                    default:
                        return SingleAxisResetMoveMethod.sar_Absolute;
                }
            }
            set
            {
                // An unlisted value falls back to Absolute, not to NoReset. The value is written
                // to the MotionResetMethod field shared with the rotary and X/Y reset properties.
                switch (value)
                {
                    case SingleAxisResetMoveMethod.NoReset:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.NoReset;
                        break;
                    case SingleAxisResetMoveMethod.sar_Absolute:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Absolute;
                        break;
                    case SingleAxisResetMoveMethod.AbsoluteAlign:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.AbsoluteAlign;
                        break;
                    case SingleAxisResetMoveMethod.RelativePositive:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.RelativePositive;
                        break;
                    case SingleAxisResetMoveMethod.RelativeNegative:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.RelativeNegative;
                        break;
                    case SingleAxisResetMoveMethod.Cycle:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Cycle;
                        break;
                    case SingleAxisResetMoveMethod.CycleAlign:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.CycleAlign;
                        break;
                    default:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Absolute;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotary motor's reset method.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3079")]
        [Description("3079")]
        [Browsable(true)]
        [ReadOnly(false)]        
        [TypeConverter(typeof(RotaryAxisResetMethodConverter))]
        public SingleAxisResetMoveMethod RotaryAxisResetMethod
        {
            get
            {
                // Identical to LinearAxisResetMethod over the same MotionResetMethod field; the
                // two differ only in their type converters.
                switch (this.motorSettingsProfile.MotionResetMethod)
                {
                    case MoveMethod.NoReset:
                        return SingleAxisResetMoveMethod.NoReset;
                    case MoveMethod.Absolute:
                        return SingleAxisResetMoveMethod.sar_Absolute;
                    case MoveMethod.AbsoluteAlign:
                        return SingleAxisResetMoveMethod.AbsoluteAlign;
                    case MoveMethod.RelativePositive:
                        return SingleAxisResetMoveMethod.RelativePositive;
                    case MoveMethod.RelativeNegative:
                        return SingleAxisResetMoveMethod.RelativeNegative;
                    case MoveMethod.Cycle:
                        return SingleAxisResetMoveMethod.Cycle;
                    case MoveMethod.CycleAlign:
                        return SingleAxisResetMoveMethod.CycleAlign;
                    default:
                        return SingleAxisResetMoveMethod.sar_Absolute;
                }
            }
            set
            {
                switch (value)
                {
                    case SingleAxisResetMoveMethod.NoReset:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.NoReset;
                        break;
                    case SingleAxisResetMoveMethod.sar_Absolute:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Absolute;
                        break;
                    case SingleAxisResetMoveMethod.AbsoluteAlign:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.AbsoluteAlign;
                        break;
                    case SingleAxisResetMoveMethod.RelativePositive:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.RelativePositive;
                        break;
                    case SingleAxisResetMoveMethod.RelativeNegative:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.RelativeNegative;
                        break;
                    case SingleAxisResetMoveMethod.Cycle:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Cycle;
                        break;
                    case SingleAxisResetMoveMethod.CycleAlign:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.CycleAlign;
                        break;
                    default:
                        this.motorSettingsProfile.MotionResetMethod = MoveMethod.Absolute;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the X/Y table's reset method.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3079")]
        [Description("3079")]
        [Browsable(true)]
        [ReadOnly(false)]        
        [TypeConverter(typeof(XYTableResetMethodConverter))]
        public MoveMethod XYTableResetMethod
        {
            get
            {
                // No translation is done: the stored MoveMethod is returned and assigned as it is.
                // Any MoveMethod value is accepted here, including ones the single-axis reset
                // getters can only show through their fallbacks.
                return this.motorSettingsProfile.MotionResetMethod;
            }
            set
            {
                this.motorSettingsProfile.MotionResetMethod = value;
            }
        }
		#endregion

		#region Axis Reset Positions
        /// <summary>
        /// Gets or sets the reset cycle.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("4400")]
        [Description("4400")]
        [Browsable(true)]
        [ReadOnly(false)]        
        public int CycleReset
        {
            get
            {
                return this.motorSettingsProfile.CycleReset;
            }
            set
            {
                // Stored without a device check or range clamp, so zero or negative counts pass
                // through unchanged.
                this.motorSettingsProfile.CycleReset = value;
            }
        }

        /// <summary>
        /// Gets or sets the linear motor's and X/Y table's X axis.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("2770")]
        [Description("2770")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetX
        {
            get
            {
                return this.motorSettingsProfile.ResetX;
            }
            set
            {
                // Same guard and clamping as MoveX, against the same device X limits, so move and
                // reset X positions share one range.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinXPositionPhysical)
                {
                    this.motorSettingsProfile.ResetX = (double)this.MotionDevice.MinXPositionPhysical;

                    return;
                }
                else if (value > this.MotionDevice.MaxXPositionPhysical)
                {
                    this.motorSettingsProfile.ResetX = (double)this.MotionDevice.MaxXPositionPhysical;

                    return;
                }

                this.motorSettingsProfile.ResetX = value;
            }
        }

        /// <summary>
        /// Gets or sets the part's reset x in degrees.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("2768")]
        [Description("2768")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        public double ResetXDegrees
        {
            get
            {
                // Mirrors MoveXDegrees on ResetX and uses the same PartRadius. With a radius of 5
                // the circumference is about 31.42, so a ResetX of 7.854 reads as 90 degrees.
                if (this.motorSettingsProfile.ResetX == 0.0)
                {
                    return 0.0;
                }

                double neg = this.motorSettingsProfile.ResetX;
                double circ = (2 * Math.PI) * this.PartRadius;

                return (neg / circ) * 360;
            }
            set
            {
                if (value == 0.0)
                {
                    this.motorSettingsProfile.ResetX = 0.0;
                }
                else
                {
                    double deg = value;
                    double circ = (2 * Math.PI) * this.PartRadius;
                    // Written straight to the profile, so the ResetX device guard and clamping do
                    // not apply to angles entered here.
                    this.motorSettingsProfile.ResetX = (deg / 360) * circ;
                }
            }
        }

        /// <summary>
        /// Gets or sets the X/Y table's Y axis.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3083")]
        [Description("3083")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double ResetY
        {
            get
            {
                return this.motorSettingsProfile.ResetY;
            }
            set
            {
                // Clamped to the same Y limits as MoveY. ManageBrowsableProps shows it only for an
                // X/Y table with an absolute reset.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinYPositionPhysical)
                {
                    this.motorSettingsProfile.ResetY = (double)this.MotionDevice.MinYPositionPhysical;
                    return;
                }

                if (value > this.MotionDevice.MaxYPositionPhysical)
                {
                    this.motorSettingsProfile.ResetY = (double)this.MotionDevice.MaxYPositionPhysical;
                    return;
                }

                this.motorSettingsProfile.ResetY = value;
            }
        }
        /// <summary>
        /// Gets or sets the Initial Velocity.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3081")]
        [Description("3081")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double ResetIVelocity
        {
            get
            {
                return this.motorSettingsProfile.ResetIVelocity;
            }
            set
            {
                // Bounded by the same MinInitialVelocity and MaxInitialVelocity as IVelocity; only
                // the stored field differs.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinInitialVelocity)
                {
                    this.motorSettingsProfile.ResetIVelocity = (double)this.MotionDevice.MinInitialVelocity;
                    return;
                }

                if (value > this.MotionDevice.MaxInitialVelocity)
                {
                    this.motorSettingsProfile.ResetIVelocity = (double)this.MotionDevice.MaxInitialVelocity;
                    return;
                }

                this.motorSettingsProfile.ResetIVelocity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Slew Velocity.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3086")]
        [Description("3086")]
        [Browsable(true)]
        [ReadOnly(false)]        
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetSVelocity
        {
            get
            {
                return this.motorSettingsProfile.ResetSVelocity;
            }
            set
            {
                // Bounded by the same slew limits as SVelocity and, like it, not compared with the
                // reset initial velocity.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinSlewVelocity)
                {
                    this.motorSettingsProfile.ResetSVelocity = (double)this.MotionDevice.MinSlewVelocity;
                    return;
                }

                if (value > this.MotionDevice.MaxSlewVelocity)
                {
                    this.motorSettingsProfile.ResetSVelocity = (double)this.MotionDevice.MaxSlewVelocity;
                    return;
                }

                this.motorSettingsProfile.ResetSVelocity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Acceleration Ramp.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3063")]
        [Description("3063")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double ResetAccelRamp
        {
            get
            {
                return this.motorSettingsProfile.ResetAccelRamp;
            }
            set
            {
                // Uses the shared ramp-slope limits, so a reset acceleration cannot exceed what
                // the move acceleration may be set to.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinRampSlope)
                {
                    this.motorSettingsProfile.ResetAccelRamp = (double)this.MotionDevice.MinRampSlope;
                    return;
                }

                if (value > this.MotionDevice.MaxRampSlope)
                {
                    this.motorSettingsProfile.ResetAccelRamp = (double)this.MotionDevice.MaxRampSlope;
                    return;
                }

                this.motorSettingsProfile.ResetAccelRamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the Deceleration Ramp.
        /// </summary>
		[GlobalizedCategoryAttribute("CAT3,4392")]
        [DisplayName("3064")]
        [Description("3064")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]        
        public double ResetDecelRamp
        {
            get
            {
                return this.motorSettingsProfile.ResetDecelRamp;
            }
            set
            {
                // Also bounded by the shared ramp-slope limits, independently of ResetAccelRamp.
                if (this.MotionDevice == null)
                {
                    return;
                }

                if (value < this.MotionDevice.MinRampSlope)
                {
                    this.motorSettingsProfile.ResetDecelRamp = (double)this.MotionDevice.MinRampSlope;
                    return;
                }

                if (value > this.MotionDevice.MaxRampSlope)
                {
                    this.motorSettingsProfile.ResetDecelRamp = (double)this.MotionDevice.MaxRampSlope;
                    return;
                }

                this.motorSettingsProfile.ResetDecelRamp = value;
            }
        }
        #endregion
        #endregion
        #region clsLECCadSerializer Functions and Subs
        /// <summary>
        /// Adds the profile's property count to the running total passed down the class chain, then
        /// lets the base add its own. If ACount arrives as 4 and the profile contributes 12, the
        /// base receives 16. MotorProfile.NumProperties is called without an instance, so this
        /// count does not depend on the current settings.
        /// </summary>
        override protected Int32 NumProperties(Int32 ACount)
        {
            ACount += MotorProfile.NumProperties();

            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
            ref LECPropertyHeader propRecord)
        {
            // Records are routed by structName. Only the exact name "MotorSettingsProfile", the
            // same literal PropertiesToBytes writes, reaches the profile, so renaming one literal
            // without the other would route profile records to the base class instead.
            if (true == propRecord.structName.Equals("MotorSettingsProfile"))
            {
                // The field is passed by ref, so MotorProfile.PropertyFromBytes may fill it in
                // place or replace the instance. The response it gives is returned unchanged.
                return MotorProfile.PropertyFromBytes(ref motorSettingsProfile, ref byteArray,
                    ref propRecord);
            }

            // Every record not named for the profile is left to the base implementation.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override Int32 PropertiesToBytes(ref byte[] byteArray, ref Int32 jumpTableStart,
                                                   ref Int32 propertiesStart, ref Int32 numProperties)
        {
            // The profile is written first under the name PropertyFromBytes looks for. The same
            // ref cursors are then handed to the base, so whatever the profile call leaves in them
            // is where the base continues.
            MotorProfile.PropertiesToBytes(ref motorSettingsProfile, ref byteArray, "MotorSettingsProfile", 
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Only the base's return value is returned; the result of the profile call above is
            // not used.
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart,
                ref numProperties);
        }
        #endregion
        /// <summary>
        /// Refreshes the property grid in two passes over this.instanceProperties: first it sets
        /// display names with unit suffixes, then it sets browsability from the device, the axis
        /// type and the move and reset methods. It defers to the base last.
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            //Changing units label
            if (this.AxisType == MotorType.XYTable)
            {
                // For an X/Y table, MoveX and ResetX both take the GetLocStr(2768) text and MoveY
                // and ResetY the GetLocStr(3085) text, each followed by the current units string.
                // Other axis types label MoveX and ResetX with GetLocStr(278) and leave the Y
                // labels as they were.
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveX",
                    LocStr.GetLocStr(2768) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveY",
                    LocStr.GetLocStr(3085) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);                  
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetX",
                    LocStr.GetLocStr(2768) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetY",
                    LocStr.GetLocStr(3085) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);                                    
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveX", 
                    LocStr.GetLocStr(278) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetX", 
                    LocStr.GetLocStr(278) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);    
                                
            }
            // The degree properties get the degrees suffix whatever the axis type; whether they
            // are shown is settled further down.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveXDegrees",
                LocStr.GetLocStr(278) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetXDegrees",
                LocStr.GetLocStr(278) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);

            // Labels are set even for properties about to be hidden, so the names are already
            // current if a later call makes them visible.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveDelay",
                LocStr.GetLocStr(3084) + LECLibrary.DisplayMillisecondsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PartRadius",
                LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);

            // Move and reset velocities and ramps use the same string ids and suffixes in pairs,
            // so each reset property carries the same label as its move counterpart.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("IVelocity",
                LocStr.GetLocStr(3081) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("SVelocity",
                LocStr.GetLocStr(3086) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("AccelRamp",
                LocStr.GetLocStr(3063) + LECLibrary.DisplayAccelString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("DecelRamp",
                LocStr.GetLocStr(3064) + LECLibrary.DisplayAccelString, ref this.instanceProperties);


            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetIVelocity",
                LocStr.GetLocStr(3081) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetSVelocity", 
                LocStr.GetLocStr(3086) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetAccelRamp", 
                LocStr.GetLocStr(3063) + LECLibrary.DisplayAccelString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ResetDecelRamp", 
                LocStr.GetLocStr(3064) + LECLibrary.DisplayAccelString, ref this.instanceProperties);

            // With no device every motion property is hidden, since their clamped setters would
            // ignore input anyway. MotionDeviceName is not touched here, so it stays available for
            // picking a device.
            if (this.MotionDevice == null)
            {
                //Setting browsable
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", false,
                    ref this.instanceProperties);

                //Move method
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisMoveMethod", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisMoveMethod", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYTableMoveMethod", false,
                    ref this.instanceProperties);

                //Move position
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveX", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveXDegrees", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveY", false,
                    ref this.instanceProperties);

                //Move properties
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveSequence", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveDelay", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IVelocity", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SVelocity", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AccelRamp", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DecelRamp", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InvertDirection", false,
                    ref this.instanceProperties);

                //Reset method
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisResetMethod", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisResetMethod", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYTableResetMethod", false,
                    ref this.instanceProperties);

                //Reset Position
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CycleReset", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetX", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetXDegrees", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetY", false,
                    ref this.instanceProperties);

                //Reset Properties
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetIVelocity", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetSVelocity", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetAccelRamp", false,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetDecelRamp", false,
                    ref this.instanceProperties);
            }
            else
            {
                // With a device, PartRadius is shown only for a rotary axis, the case in which the
                // degree properties are shown and use it.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", this.AxisType == MotorType.RotaryMotion, ref this.instanceProperties);

                // _positionOrReset is true only for Absolute and AbsoluteAlign and gates the
                // target position, delay and direction properties. RelativePositive or Cycle, for
                // example, hides MoveX, MoveDelay and InvertDirection.
                bool _positionOrReset = this.MotorSettingsProfile.MovingMethod == MoveMethod.Absolute || 
                                        this.MotorSettingsProfile.MovingMethod == MoveMethod.AbsoluteAlign;

                // This flag is false only for Align and CycleAlign and gates the velocity and ramp
                // properties. So Cycle shows the velocities but hides MoveX, while CycleAlign
                // hides both groups.
                bool getPositionOrResetProperties = this.MotorSettingsProfile.MovingMethod != MoveMethod.Align &&
                                                    this.MotorSettingsProfile.MovingMethod != MoveMethod.CycleAlign;

                // Only the move-method editor matching the axis type is shown; an axis type other
                // than the three listed shows none.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisMoveMethod", this.AxisType == MotorType.LinearMotion, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisMoveMethod", this.AxisType == MotorType.RotaryMotion, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYTableMoveMethod", this.AxisType == MotorType.XYTable, ref this.instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveX", _positionOrReset, ref this.instanceProperties);
                // MoveXDegrees also needs a rotary axis, and MoveY and MoveSequence need an X/Y
                // table. A rotary axis in Absolute therefore shows both MoveX and MoveXDegrees
                // over the same stored value.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveXDegrees", _positionOrReset && this.AxisType == MotorType.RotaryMotion, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveY", (_positionOrReset && this.AxisType == MotorType.XYTable), ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveSequence", (_positionOrReset && this.AxisType == MotorType.XYTable), ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveDelay", _positionOrReset, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IVelocity", getPositionOrResetProperties, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SVelocity", getPositionOrResetProperties, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AccelRamp", getPositionOrResetProperties, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DecelRamp", getPositionOrResetProperties, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("InvertDirection", _positionOrReset, ref this.instanceProperties);


                //Reset method Settings
                bool _resetPositionOrReset = this.MotorSettingsProfile.MotionResetMethod == MoveMethod.Absolute ||
                                             this.MotorSettingsProfile.MotionResetMethod == MoveMethod.AbsoluteAlign;

                // _resetPositionOrReset, set just above, is true only for Absolute and
                // AbsoluteAlign, and this flag is false only for Align and CycleAlign. NoReset
                // makes the first flag false, so ResetXDegrees, which does not test NoReset
                // itself, is hidden for it as well.
                bool resetPositionOrResetProperties = this.MotorSettingsProfile.MotionResetMethod != MoveMethod.Align && 
                                                      this.MotorSettingsProfile.MotionResetMethod != MoveMethod.CycleAlign;

                // As on the move side, only the reset-method editor for the current axis type is
                // shown.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisResetMethod", this.AxisType == MotorType.LinearMotion, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisResetMethod", this.AxisType == MotorType.RotaryMotion, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XYTableResetMethod", this.AxisType == MotorType.XYTable, ref this.instanceProperties);

                // CycleReset is shown for every reset method except NoReset, even for relative and
                // cycle resets that hide the reset positions.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CycleReset", this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
                // ResetX and ResetY also test NoReset, although _resetPositionOrReset is already
                // false for it; ResetY also requires an X/Y table.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetX", _resetPositionOrReset && this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetXDegrees", _resetPositionOrReset && (this.AxisType == MotorType.RotaryMotion), ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetY", _resetPositionOrReset && (this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset) && (this.AxisType == MotorType.XYTable), ref this.instanceProperties);

                // The reset velocities and ramps need a reset method that is not an aligning one
                // and is not NoReset. With NoReset, every reset property except CycleReset's
                // method selector is hidden.
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetIVelocity", resetPositionOrResetProperties && this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetSVelocity", resetPositionOrResetProperties && this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetAccelRamp", resetPositionOrResetProperties && this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ResetDecelRamp", resetPositionOrResetProperties && this.MotorSettingsProfile.MotionResetMethod != MoveMethod.NoReset, ref this.instanceProperties);
            }

            

            // The base runs last, after this class has set its own flags on instanceProperties.
            base.ManageBrowsableProps(e);
        }

		/// <summary>
		/// Copies the motion settings from another LECSmartMotion into this one, then lets the base
		/// copy its own settings.
		/// </summary>
		public override void CopyAsDefault(LECBase obj)
		{
			LECSmartMotion l = obj as LECSmartMotion;

			// An argument of any other type, or null, returns before base.CopyAsDefault, so
			// nothing is copied at all, not even base-level settings.
			if (null == l)
			{
				return;
			}
				
			// Copy is called on this instance's existing profile with the source profile, and the
			// field itself is not reassigned here.
			this.motorSettingsProfile.Copy(l.motorSettingsProfile);

			base.CopyAsDefault(obj);
		}
		
		/// <summary>
		/// Fixed at false for this type, whatever the axis type, device or profile settings.
		/// </summary>
		internal override bool ShouldShowExecuteTimes()
		{
			return false;
		}
    }
}
