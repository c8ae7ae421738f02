/*
 * Holds the editable parameters of one single-axis move command for a property grid and packs them
 * into command bytes. The owner device supplies the limits that the linear distance, velocity and
 * ramp setters clamp to, and its motion type, together with the move method, decides in
 * ManageBrowsableProps which properties the grid shows. The linear and rotary move-method
 * properties share one field, and MoveAngular is a second view of the stored linear distance,
 * converted through the part radius. ToBytes packs the stored fields into a MotionCommand, with
 * the target axis choosing the motion sequence.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
//
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Move command parameter object encapsulating a move command.
    /// Acts as property editor input for a type editor. UI properties of commands
    /// are managed
    /// </summary>
    internal class MotionMoveParameters : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Source of the clamping limits and of the motion type; every clamped setter and
        /// ManageBrowsableProps read it, so it must be set before they are used.
        /// </summary>
        internal BaseMotionDevice ownerDevice;
        internal MotorAxes targetAxis = MotorAxes.X;    // X|Y
        internal SingleAxisMoveMethod axisMoveMethod = SingleAxisMoveMethod.SearchMove;   // one of MoveMethod. READY|HOME|PRECISION|SEARCH
        internal double moveLinear;                 // Linear move distance in LECUnits (for arcs, rotary moves)
        
        /// <summary>
        /// Initial field values are assigned directly and so are not checked against the owner
        /// device's limits.
        /// </summary>
        private double partRadius = 25;             // Current radius of the part being moved
        private double iVelocity = 400;             // Initial Velocity of motion
        private double sVelocity = 5016;            // Slew Velocity
        private double accelRamp = 5;               // Accel ramp
        private double decelRamp = 5;               // Decel ramp

        /// <summary>
        /// The descriptor set is captured here so ManageBrowsableProps can later change names and
        /// visibility on it by reference.
        /// </summary>
        internal MotionMoveParameters(BaseMotionDevice ownerDevice, MotorAxes targetAxis)
        {
            this.ownerDevice = ownerDevice;
            this.targetAxis = targetAxis;
            this.instanceProperties = TypeDescriptor.GetProperties(this);
        }

        [GlobalizedCategory ("CAT1,685")]
        [DisplayName("4399")]
        [Description("4399")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(LinearAxisMoveMethodConverter))]
        [DefaultValue(MoveMethod.PrecisionMove)]
        public SingleAxisMoveMethod LinearAxisMoveMethod
        {
            // Shares axisMoveMethod with RotaryAxisMoveMethod; only one of the two is shown in the
            // grid, chosen by the device's motion type, so both edit the same value.
            get
            {
                return axisMoveMethod;
            }
            set
            {
                axisMoveMethod = value;
            }
        }

        [GlobalizedCategory ("CAT1,685")]
        [DisplayName("4399")]
        [Description("4399")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(RotaryAxisMoveMethodConverter))]
        [DefaultValue(MoveMethod.PrecisionMove)]
        public SingleAxisMoveMethod RotaryAxisMoveMethod
        {
            get
            {
                return axisMoveMethod;
            }
            set
            {
                axisMoveMethod = value;
            }
        }

        [GlobalizedCategory ("CAT1,685")]
        [DisplayName("1590")]
        [Description("1590")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DefaultValue(false)]
        public double PartRadius
        {
            get
            {
                return partRadius;
            }
            set
            {
                // Zero or negative radii are ignored; this keeps the circumference used by
                // MoveAngular nonzero.
                if (value <= 0) return;
                partRadius = value;
            }
        }

        [GlobalizedCategory("CAT2,278")]
        [DisplayName("2768")]
        [Description("2768")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double MoveLinear
        {
            get 
            {
                // For search moves the getter forces the stored distance positive, so switching to
                // a search move makes a negative distance read as its magnitude.
                if (this.axisMoveMethod == SingleAxisMoveMethod.SearchMove) 
                    this.moveLinear = Math.Abs(this.moveLinear);

                return this.moveLinear;
            }
            set 
            {
                // Search moves take only the magnitude of the distance and skip the axis position
                // limits.
                if (this.axisMoveMethod == SingleAxisMoveMethod.SearchMove)
                {
                    this.moveLinear = Math.Abs(value);
                    return;
                }

                // Move the validation here (limited choice of selector will trip the exception in parent dialog)
                if (this.targetAxis == MotorAxes.X)
                {

                    // Other moves are clamped into the target axis range: with an X range of 0 to
                    // 100, input 120 stores 100 and -5 stores 0.
                    if (value < this.ownerDevice.MinXPositionPhysical)
                    {
                        this.moveLinear = this.ownerDevice.MinXPositionPhysical;
                    }
                    else if (value > this.ownerDevice.MaxXPositionPhysical)
                        this.moveLinear = this.ownerDevice.MaxXPositionPhysical;
                    else this.moveLinear = value;
                }
                else
                {
                    // Every axis other than X is checked against the Y limits.
                    if (value < this.ownerDevice.MinYPositionPhysical)
                        this.moveLinear = this.ownerDevice.MinYPositionPhysical;
                    else if (value > this.ownerDevice.MaxYPositionPhysical)
                        this.moveLinear = this.ownerDevice.MaxYPositionPhysical;
                    else this.moveLinear = value;
                }
            }
        }

        [GlobalizedCategory("CAT2,278")]
        [DisplayName("2768")]
        [Description("2768")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleAngleConverter))]
        public double MoveAngular
        {
            get
            {
                // Tests the raw field, so a zero distance returns 0 without reading the radius.
                if (moveLinear == 0) return 0;
                double arcLen = this.MoveLinear;
                double totalLen = 2 * Math.PI * this.PartRadius;

                // Arc length over circumference, in degrees: with radius 25 the circumference is
                // about 157.08, so a distance of 39.27 reads as 90.
                return (arcLen / totalLen) * 360.0;
            }
            set
            {
                if (value == 0)
                {
                    moveLinear = 0;
                    return;
                }

                double arcDegrees = value;
                double totalLen = 2 * Math.PI * this.PartRadius;
                // Converts back through the MoveLinear setter, so the resulting distance is
                // clamped or made positive like a typed linear value: 90 degrees at radius 25
                // stores about 39.27.
                this.MoveLinear = (arcDegrees / 360.0) * totalLen;

            }
        }

        [GlobalizedCategory ("CAT2,278")]
        [DisplayName("3081")]
        [Description("3081")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double IVelocity
        {
            get 
            {
                return this.iVelocity;
            }
            set 
            {
                // Clamped into the owner's initial-velocity range instead of being rejected; the
                // ramp and slew setters below follow the same pattern.
                if (value < this.ownerDevice.MinInitialVelocity)
                    this.iVelocity = this.ownerDevice.MinInitialVelocity;
                else if (value > this.ownerDevice.MaxInitialVelocity)
                    this.iVelocity = this.ownerDevice.MaxInitialVelocity;
                else this.iVelocity = value;
            }
        }

        [GlobalizedCategory ("CAT2,278")]
        [DisplayName("3086")]
        [Description("3086")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double SVelocity
        {
            get 
            {
                return this.sVelocity;
            }
            set 
            {
                // Out-of-range slew speeds are pulled to the nearest limit of the owner's slew
                // range.
                if (value < this.ownerDevice.MinSlewVelocity)
                    this.sVelocity = this.ownerDevice.MinSlewVelocity;
                else if (value > this.ownerDevice.MaxSlewVelocity)
                    this.sVelocity = this.ownerDevice.MaxSlewVelocity;
                else this.sVelocity = value;
            }
        }

        [GlobalizedCategory("CAT2,278")]
        [DisplayName("3063")]
        [Description("3063")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double AccelRamp
        {
            get 
            {
                return this.accelRamp;
            }
            set 
            {
                // Accel and decel share one ramp range from the owner device.
                if (value < this.ownerDevice.MinRampSlope)
                    this.accelRamp = this.ownerDevice.MinRampSlope;
                else if (value > this.ownerDevice.MaxRampSlope)
                    this.accelRamp = this.ownerDevice.MaxRampSlope;
                else this.accelRamp = value;
            }
        }

        [GlobalizedCategory("CAT2,278")]
        [DisplayName("3064")]
        [Description("3064")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double DecelRamp
        {
            get 
            {
                return this.decelRamp;
            }
            set 
            {
                if (value < this.ownerDevice.MinRampSlope)
                    this.decelRamp = this.ownerDevice.MinRampSlope;
                else if (value > this.ownerDevice.MaxRampSlope)
                    this.decelRamp = this.ownerDevice.MaxRampSlope;
                else this.decelRamp = value;
            }
        }

        /// <summary>
        /// Appends the current unit strings to the numeric labels and sets visibility from the
        /// device's motion type and the current move method, then Refresh makes the grid re-read
        /// the descriptors; visibility reflects axisMoveMethod as it is at the time of this call.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveLinear",
                LocStr.GetLocStr(278) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveAngular",
                LocStr.GetLocStr(278) + LECLibrary.DisplayDegreesString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PartRadius",
                LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("IVelocity",
                LocStr.GetLocStr(3081) + LECLibrary.DisplaySpeedString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("SVelocity",
                LocStr.GetLocStr(3086) + LECLibrary.DisplaySpeedString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("AccelRamp",
                LocStr.GetLocStr(3063) + LECLibrary.DisplayAccelString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("DecelRamp",
                LocStr.GetLocStr(3064) + LECLibrary.DisplayAccelString,
                ref instanceProperties);


            // The part radius matters only for angle conversion, so it is shown only for rotary
            // devices.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", 
                (this.ownerDevice.MotionType == DeviceMotorType.dmt_RotaryMotion), ref instanceProperties);

            // Distance fields apply only to precision and search moves; home and ready moves are
            // the two cases with no ramp fields.
            bool linearMotion = axisMoveMethod == SingleAxisMoveMethod.PrecisionMove ||
                axisMoveMethod == SingleAxisMoveMethod.SearchMove;
            bool rampedMotion = axisMoveMethod != SingleAxisMoveMethod.HomeMove &&
                axisMoveMethod != SingleAxisMoveMethod.ReadyMove;

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisMoveMethod",
                !(this.ownerDevice.MotionType == DeviceMotorType.dmt_RotaryMotion), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisMoveMethod", 
                (this.ownerDevice.MotionType == DeviceMotorType.dmt_RotaryMotion), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveLinear",
                linearMotion, ref instanceProperties);

            // The angle view needs both a distance-based move and a rotary device.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveAngular", linearMotion
                && this.ownerDevice.MotionType == DeviceMotorType.dmt_RotaryMotion, ref instanceProperties);
            
            // All four velocity and ramp fields are hidden together for home and ready moves.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IVelocity", rampedMotion, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SVelocity", rampedMotion, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AccelRamp", rampedMotion, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DecelRamp", rampedMotion, ref instanceProperties);

            TypeDescriptor.Refresh(this);
        }

        /// <summary>
        /// Packs the stored fields directly, without going through the property getters; a Y target
        /// selects the Y-first sequence and any other axis X-first.
        /// </summary>
        internal byte[] ToBytes()
        {
            MotionSequence ms = MotionSequence.XFirst;
            if (this.targetAxis == MotorAxes.Y) ms = MotionSequence.YFirst;
            MotionCommand mcmd = new MotionCommand(axisMoveMethod, ms, 
                 this.moveLinear, this.iVelocity, this.sVelocity,
                this.accelRamp, this.decelRamp);
            return mcmd.ToBytes();
        }
    }
}
