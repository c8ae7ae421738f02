/*
 * Holds the editable settings for one single-axis move on a motion device and turns them into a
 * command byte array. Each setter clamps or rejects its value using limits read from the owning
 * device, and the target axis chooses which position limits apply and which motion sequence
 * ToBytes sends. The two move-method properties share one backing field, and MoveAngular keeps no
 * state of its own: it converts to and from moveLinear through PartRadius. ManageBrowsableProps
 * rebuilds display names and visibility from the device's motion type and the current move method,
 * so it has to run again after either changes.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    #region MotionMoveParameters: Defines the parameters of a single axis move on a motion device

    internal class MotionMoveParameters : GlobalizedObject
    {
        #region Private members
        /// <summary>
        /// Captured once in the constructor; ManageBrowsableProps edits this collection by ref to
        /// rename, show or hide properties.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        internal BaseMotionDevice ownerDevice = null;	// The BaseMotionDevice that 'owns' this parameter group
        internal MotorAxes targetAxis = MotorAxes.Axis1;	// Specifies which axis this parameter group works on
        /// <summary>
        /// With the default SpecialMove, MoveLinear is kept as a non-negative distance until the
        /// method changes.
        /// </summary>
        internal SingleAxisMoveMethod axisMoveMethod = SingleAxisMoveMethod.SpecialMove;
        /// <summary>
        /// Assigning this field directly skips the clamping in the MoveLinear setter, as the
        /// MoveAngular setter does when given zero.
        /// </summary>
        internal double moveLinear = 0d;
        /// <summary>
        /// Radius used to turn angles into arc lengths; the PartRadius setter rejects values of
        /// zero or less, so the circumference used by MoveAngular is never zero.
        /// </summary>
        private double partRadius = 25;
        /// <summary>
        /// These defaults are not checked against the device limits; a clamp only happens when the
        /// matching setter runs.
        /// </summary>
        private double iVelocity = 400d;
        private double sVelocity = 5016d;
        private double accelRamp = 5d;
        private double decelRamp = 5d;
        #endregion

        #region Constructor
        /// <summary>
        /// ownerDevice must not be null, because every clamping setter and ManageBrowsableProps
        /// read limits and the motion type from it.
        /// </summary>
        internal MotionMoveParameters(BaseMotionDevice ownerDevice, MotorAxes targetAxis)
        {
            this.ownerDevice = ownerDevice;
            this.targetAxis = targetAxis;

            instanceProperties = TypeDescriptor.GetProperties(this);	// Store off this instance's properties for later editing
        }
        #endregion

        #region Internal axis move parameters
        /// <summary>
        /// Shares axisMoveMethod with RotaryAxisMoveMethod and differs only in its type converter;
        /// ManageBrowsableProps shows just one of the pair, chosen by the device's motion type.
        /// </summary>
        [TypeConverter(typeof(LinearAxisMoveMethodConverter))]
        [DefaultValue(MoveMethod.OneShot)]
        [GlobalizedCategory("CAT1,685"), DisplayName("4399"), Description("4399")]
        [Browsable(true), ReadOnly(false)]
        public SingleAxisMoveMethod LinearAxisMoveMethod
        {
            get
            {
                return this.axisMoveMethod;
            }

            set
            {
                this.axisMoveMethod = value;
            }
        }

        [TypeConverter(typeof(RotaryAxisMoveMethodConverter))]
        [DefaultValue(MoveMethod.OneShot)]
        [GlobalizedCategory("CAT1,685"), DisplayName("4399"), Description("4399")]
        [Browsable(true), ReadOnly(false)]
        public SingleAxisMoveMethod RotaryAxisMoveMethod
        {
            get
            {
                return this.axisMoveMethod;
            }

            set
            {
                this.axisMoveMethod = value;
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT1,685"), DisplayName("1590"), Description("1590")]
        [Browsable(true), ReadOnly(false)]
        [DefaultValue(false)]
        public double PartRadius
        {
            get
            {
                return this.partRadius;
            }

            set
            {
                // Zero or negative input is silently ignored, so setting 0 leaves the previous
                // radius, for example the default 25.
                if (value <= 0)
                {
                    return;
                }
                else
                {
                    this.partRadius = value;
                }
            }
        }
        #endregion

        #region Internal move properties
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("2768"), Description("2768")]
        [Browsable(true), ReadOnly(false)]
        public double MoveLinear
        {
            get
            {
                // The stored value can be negative if it was set while another method was active
                // and the method was later switched to SpecialMove, so the getter normalizes it on
                // read.
                if (this.axisMoveMethod == SingleAxisMoveMethod.SpecialMove)
                {
                    this.moveLinear = Math.Abs(this.moveLinear);
                }

                return this.moveLinear;
            }

            set
            {
                // In SpecialMove the value is a distance: only its magnitude is kept and no
                // position limits are applied. In any other method it is an absolute position,
                // clamped to the device's physical range.
                if (this.axisMoveMethod == SingleAxisMoveMethod.SpecialMove)
                {
                    this.moveLinear = Math.Abs(value);
                }
                else if (this.targetAxis == MotorAxes.Axis1)
                {
                    if (value < this.ownerDevice.MinXPositionPhysical)
                    {
                        this.moveLinear = this.ownerDevice.MinXPositionPhysical;
                        return;
                    }
                    else if (value > this.ownerDevice.MaxXPositionPhysical)
                    {
                        this.moveLinear = this.ownerDevice.MaxXPositionPhysical;
                        return;
                    }
                    else
                    {
                        this.moveLinear = value;
                    }
                }
                else
                {
                    if (value < this.ownerDevice.MinYPositionPhysical)
                    {
                        this.moveLinear = this.ownerDevice.MinYPositionPhysical;
                        return;
                    }
                    else if (value > this.ownerDevice.MaxYPositionPhysical)
                    {
                        this.moveLinear = this.ownerDevice.MaxYPositionPhysical;
                        return;
                    }
                    else
                    {
                        this.moveLinear = value;
                    }
                }
            }
        }

        [TypeConverter(typeof(DoubleAngleConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("2768"), Description("2768")]
        [Browsable(true), ReadOnly(false)]
        public double MoveAngular
        {
            get
            {
                if (this.moveLinear == 0)
                {
                    return 0;
                }

                // Reading through the MoveLinear getter keeps the SpecialMove value non-negative.
                // With radius 25 the circumference is about 157.08, so a distance of 39.27 gives
                // 39.27 / 157.08 * 360 = 90 degrees.
                double arcLength = this.MoveLinear;
                double circumference = 2 * Math.PI * this.PartRadius;
                return arcLength / circumference * 360.0;
            }

            set
            {
                if (value == 0)
                {
                    // Zero writes the field directly, so a zero position is stored even if it lies
                    // outside the device's physical range.
                    this.moveLinear = 0;
                }
                else
                {
                    double arcLength = value;
                    double circumference = 2 * Math.PI * this.PartRadius;
                    // Going through the MoveLinear setter applies the absolute value or the
                    // clamping. For example, 90 degrees at radius 25 stores about 39.27, and in
                    // SpecialMove -90 degrees also stores 39.27.
                    this.MoveLinear = ((arcLength / 360.0) * circumference);
                }
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("3081"), Description("3081")]
        [Browsable(true), ReadOnly(false)]
        public double IVelocity
        {
            get
            {
                return this.iVelocity;
            }

            set
            {
                // A value below MinInitialVelocity stores the minimum and a value above
                // MaxInitialVelocity stores the maximum, rather than rejecting the input.
                if (value < this.ownerDevice.MinInitialVelocity)
                {
                    this.iVelocity = this.ownerDevice.MinInitialVelocity;
                    return;
                }
                else if (value > this.ownerDevice.MaxInitialVelocity)
                {
                    this.iVelocity = this.ownerDevice.MaxInitialVelocity;
                    return;
                }
                else
                {
                    this.iVelocity = value;
                }
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("3086"), Description("3086")]
        [Browsable(true), ReadOnly(false)]
        public double SVelocity
        {
            get
            {
                return this.sVelocity;
            }

            set
            {
                // Clamped on its own device range only; nothing here checks it against IVelocity.
                if (value < this.ownerDevice.MinSlewVelocity)
                {
                    this.sVelocity = this.ownerDevice.MinSlewVelocity;
                    return;
                }
                else if (value > this.ownerDevice.MaxSlewVelocity)
                {
                    this.sVelocity = this.ownerDevice.MaxSlewVelocity;
                    return;
                }
                else
                {
                    this.sVelocity = value;
                }
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("3063"), Description("3063")]
        [Browsable(true), ReadOnly(false)]
        public double AccelRamp
        {
            get
            {
                return this.accelRamp;
            }

            set
            {
                // Acceleration and deceleration share the same MinRampSlope and MaxRampSlope
                // limits.
                if (value < this.ownerDevice.MinRampSlope)
                {
                    this.accelRamp = this.ownerDevice.MinRampSlope;
                    return;
                }
                else if (value > this.ownerDevice.MaxRampSlope)
                {
                    this.accelRamp = this.ownerDevice.MaxRampSlope;
                    return;
                }
                else
                {
                    this.accelRamp = value;
                }
            }
        }

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT2,278"), DisplayName("3064"), Description("3064")]
        [Browsable(true), ReadOnly(false)]
        public double DecelRamp
        {
            get
            {
                return this.decelRamp;
            }

            set
            {
                if (value < this.ownerDevice.MinRampSlope)
                {
                    this.decelRamp = this.ownerDevice.MinRampSlope;
                    return;
                }
                else if (value > this.ownerDevice.MaxRampSlope)
                {
                    this.decelRamp = this.ownerDevice.MaxRampSlope;
                    return;
                }
                else
                {
                    this.decelRamp = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Relabels and shows or hides properties for the property grid, then refreshes the type
        /// description so the grid re-reads it. Call this after the move method or the device's
        /// motion type changes.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            // Each label is the localized text plus a units suffix from LECLibrary, so the names
            // only follow a change of display units when this method runs again.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveLinear", LocStr.GetLocStr(278) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("MoveAngular", LocStr.GetLocStr(278) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("PartRadius", LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("IVelocity", LocStr.GetLocStr(3081) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("SVelocity", LocStr.GetLocStr(3086) + LECLibrary.DisplaySpeedString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("AccelRamp", LocStr.GetLocStr(3063) + LECLibrary.DisplayAccelString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("DecelRamp", LocStr.GetLocStr(3064) + LECLibrary.DisplayAccelString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PartRadius", this.ownerDevice.MotionType == DeviceMotorType.Rotary, ref this.instanceProperties);    // partradius is only used when testing rotary axis

            // Distance and angle are shown only for SpecialMove and OneShot; velocity and ramp
            // settings are hidden only for StopOnly and SpeedCheck.
            bool showLinearRotaryProps = (this.axisMoveMethod == SingleAxisMoveMethod.SpecialMove) || (this.axisMoveMethod == SingleAxisMoveMethod.OneShot);
            bool showVelocityProps = (this.axisMoveMethod != SingleAxisMoveMethod.StopOnly) && (this.axisMoveMethod != SingleAxisMoveMethod.SpeedCheck);

            // First, choose which type of move method we want to show
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearAxisMoveMethod", this.ownerDevice.MotionType != DeviceMotorType.Rotary, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotaryAxisMoveMethod", this.ownerDevice.MotionType == DeviceMotorType.Rotary, ref this.instanceProperties);

            // Then, show the movement properties, if needed
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveLinear", showLinearRotaryProps, ref this.instanceProperties);
            // The angle view is offered only on rotary devices, where PartRadius is also shown.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MoveAngular", showLinearRotaryProps && this.ownerDevice.MotionType == DeviceMotorType.Rotary, ref this.instanceProperties);

            // Then, show the velocity properties, if needed
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IVelocity", showVelocityProps, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SVelocity", showVelocityProps, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AccelRamp", showVelocityProps, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DecelRamp", showVelocityProps, ref this.instanceProperties);

            // Without this refresh, a property grid could keep showing the old names and
            // visibility.
            TypeDescriptor.Refresh(this);
        }

        /// <summary>
        /// Axis2 is sent as a MultiMove sequence and any other axis as a plain Move.
        /// </summary>
        internal byte[] ToBytes()
        {
            MotionSequence motionSequence = MotionSequence.Move;
            if (this.targetAxis == MotorAxes.Axis2)
            {
                motionSequence = MotionSequence.MultiMove;
            }

            // Passes the backing fields directly, so moveLinear is sent as stored without the
            // getter's absolute-value step, and any angle entered has already been converted to a
            // distance.
            MotionCommand moveCommand = new MotionCommand(this.axisMoveMethod, motionSequence, this.moveLinear, this.iVelocity, this.sVelocity, this.accelRamp, this.decelRamp);
            return moveCommand.ToBytes();
        }
    }
    #endregion
}
