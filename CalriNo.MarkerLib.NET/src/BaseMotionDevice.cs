using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms.Design;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// class is a base class for any motion device that is available, and can
    /// be stored in the database
    /// </summary>
    [TypeConverter(typeof(BaseMotionDeviceConverter))]
    public class BaseMotionDevice : GlobalizedObject
    {
        #region Member Declarations

        /// <summary>
        /// Descriptors of this instance, edited in place by ManageBrowsableProps.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;

        #region Private Properties
        /// <summary>
        /// user defined name
        /// </summary>
        private String name = String.Empty;
        /// <summary>
        /// type of motion controller
        /// </summary>
        private MotionControllerType controllerType;
        /// <summary>
        /// type of motor on motion system
        /// </summary>
        private MotorType motionType = MotorType.None;
        /// <summary>
        /// address name of the x axis in resource manager that can be used to connect
        /// </summary>
        private string xAxisAddressName = string.Empty;
        /// <summary>
        /// address name of the y axis in resource manager that can be used to connect
        /// </summary>
        private string yAxisAddressName = string.Empty;
        /// <summary>
        /// ip address of a device that is being communicated with remotely
        /// </summary>
        private String remoteIP = String.Empty;
        /// <summary>
        /// resolution to set for the x axis(how much resolution to add to motor steps)
        /// </summary>
        private int xMicrostepResolution;
        /// <summary>
        /// resolution to set for the y axis(how much resolution to add to motor steps)
        /// </summary>
        private int yMicrostepResolution;
        /// <summary>
        /// calibration factor added for k factor on the x axis
        /// </summary>
        private double xCalibrationFactor = 1.0;
        /// <summary>
        /// calibration factor added for k factor on the y axis
        /// </summary>
        private double yCalibrationFactor = 1.0;
        /// <summary>
        /// current setting on the x axis when the motor is not moving
        /// </summary>
        private int xHoldCurrent;
        /// <summary>
        /// current setting on the x axis when the motor is moving
        /// </summary>
        private int xRunCurrent;
        /// <summary>
        /// current setting on the y axis when the motor is not moving
        /// </summary>
        private int yHoldCurrent;
        /// <summary>
        /// current setting on the y axis when the motor is moving
        /// </summary>
        private int yRunCurrent;
        /// <summary>
        /// how to detect limits on the motion system
        /// </summary>
        private LimitDetect limitDetection = LimitDetect.Both;
        /// <summary>
        /// if true the limts can be soft aborted
        /// </summary>
        private bool enableSoftAbort;
        /// <summary>
        /// if true the preambles are run on connect
        /// </summary>
        private bool preambleOnConnect;
        /// <summary>
        /// if true the encoder loop is used
        /// </summary>
        private bool encoderEnable;
        /// <summary>
        /// encoder deadband of the x axis
        /// </summary>
        private int xDeadband;
        /// <summary>
        /// encoder deadband of the y axis
        /// </summary>
        private int yDeadband;
        /// <summary>
        /// stall factor of the x axis
        /// </summary>
        private int xStallFactor;
        /// <summary>
        /// stall factor of the y axis
        /// </summary>
        private int yStallFactor;
        /// <summary>
        /// if true the x axis maintains its position
        /// </summary>
        private bool xPositionMaintain;
        /// <summary>
        /// if true the y axis maintains its position
        /// </summary>
        private bool yPositionMaintain;
        /// <summary>
        /// if true the x axis stops when a stall is detected
        /// </summary>
        private bool xStopOnStall;
        /// <summary>
        /// if true the y axis stops when a stall is detected
        /// </summary>
        private bool yStopOnStall;
        /// <summary>
        /// how hard does the position have to change for reinitialization of position
        /// </summary>
        private int homeHysteresis = 1;
        /// <summary>
        /// defines how the hardware home switch is active
        /// </summary>
        private HomeDetect homeDetection;
        /// <summary>
        /// defines how the harware input is defined: normal closed, normal open, differential
        /// </summary>
        private InputMode homeInputMode;
        /// <summary>
        /// defines how the harware limit input is defined: normal closed, normal open, differential
        /// </summary>
        private InputMode limitInputMode;
        /// <summary>
        /// amount of time to set in for the change of state of the limit's output
        /// to be valid
        /// </summary>
        private int limitDebounce;
        /// <summary>
        /// amount of time to set in for the change of state of the home's output
        /// to be valid
        /// </summary>
        private int homeDebounce;
        /// <summary>
        /// the method of homing used when the motor is initialized.
        /// </summary>
        private HomeMethod homingMethod = HomeMethod.None;
        /// <summary>
        /// lower soft limit position over the x axis
        /// </summary>
        private int minXPositionPhysical;
        /// <summary>
        /// upper soft limit position over the x axis
        /// </summary>
        private int maxXPositionPhysical;
        /// <summary>
        /// lower soft limit position over the y axis
        /// </summary>
        private int minYPositionPhysical;
        /// <summary>
        /// upper soft limit position over the y axis
        /// </summary>
        private int maxYPositionPhysical;
        /// <summary>
        /// enable whether physical soft limits are enabled
        /// </summary>
        private bool enableSoftLimits;
        /// <summary>
        /// home position over the x axis
        /// </summary>
        private int homeXPosition;
        /// <summary>
        /// home position over the y axis
        /// </summary>
        private int homeYPosition;
        /// <summary>
        /// ini velocity to enter into when the initialize command is called throughout all modes of movement.pps
        /// </summary>
        private int homeInitialVelocity = 1;
        /// <summary>
        /// maximum velocity to reach when the initialization occurs.(steps per sec for example)
        /// </summary>
        private int homeSlewVelocity = 1;
        /// <summary>
        /// number of steps to accelerate over
        /// </summary>
        private int homeAccelerationSteps = 1;
        /// <summary>
        /// number of steps to decelerate over
        /// </summary>
        private int homeDecelerationSteps = 1;
        /// <summary>
        /// communication port used to communicate with this device
        /// </summary>
        private CommPort commPort;
        /// <summary>
        /// maximum value of the x axis on the motion controller
        /// </summary>
        private int maxXPositionController;
        /// <summary>
        /// maximum value of the y axis on the motion controller
        /// </summary>
        private int maxYPositionController;
        /// <summary>
        /// minimum value of the x axis on the motion controller
        /// </summary>
        private int minXPositionController;
        /// <summary>
        /// minimum value of the y axis on the motion controller
        /// </summary>
        private int minYPositionController;
        /// <summary>
        /// the number of steps required to obtain a complete revolution on the motor used
        /// </summary>
        private int stepsPerRev;
        /// <summary>
        /// maximum initial velocity that this motion system can be set to
        /// </summary>
        private int maxInitialVelocity = 5000000;
        /// <summary>
        /// minimum initial velocity that this motion system can be set to
        /// </summary>
        private int minInitialVelocity = 1;
        /// <summary>
        /// maximum slew velocity that this motion system can be set to
        /// </summary>
        private int maxSlewVelocity = 5000000;
        /// <summary>
        /// minimum slew velocity that this motion system can be set to
        /// </summary>
        private int minSlewVelocity = 1;
        /// <summary>
        /// maximum acceleration or deceleration that this motion system can be set to
        /// </summary>
        private int maxRampSlope = 1525878997;
        /// <summary>
        /// minumum acceleration or deceleration that this motion system can be set to
        /// </summary>
        private int minRampSlope = 91;
        /// <summary>
        /// maximum debounce time
        /// </summary>
        private int maxDebounceTime = 255;
        /// <summary>
        /// maximum timeout for the device
        /// </summary>
        private int maxTimeout = 1000;
        /// <summary>
        /// maximum microstep resolution that this motion system can be set to
        /// </summary>
        private int maxMicrostepResolution = 256;
        /// <summary>
        /// minimum microstep resolution that can be set to this motion system
        /// </summary>
        private int minMicrostepResolution = 1;
        /// <summary>
        /// maximum time delay that can be set to this motion system
        /// </summary>
        private int maxMoveDelay = 64500;
        /// <summary>
        /// minimum time delay that can be set to this motion system
        /// </summary>
        private int minMoveDelay = 0;
        /// <summary>
        /// maximum deadband that can be set to this motion system
        /// </summary>
        private int maxDeadband = 65000;
        /// <summary>
        /// minimum deadband that can be set to this motion system
        /// </summary>
        private int minDeadband;
        /// <summary>
        /// maximum stallfactor that can be set to this motion system
        /// </summary>
        private int maxStallFactor = 65000;
        /// <summary>
        /// minimum stallfactor that can be set to this motion system
        /// </summary>
        private int minStallFactor;
        /// <summary>
        /// max number of linear axes that this object can hold
        /// </summary>
        private int maxLinearAxes;
        /// <summary>
        /// max number of rotary axes that this object can hold
        /// </summary>
        private int maxRotaryAxes;
        /// <summary>
        /// max number of XYTable axes that this object can hold
        /// </summary>
        private int maxXYTableAxes;
        /// <summary>
        /// max number of total amount of any sort of axes that this object can hold
        /// </summary>
        private int maxTotalAxes;
        /// <summary>
        /// a boolean for whether the system has an encoder loop associated with it
        /// </summary>
        private bool encoderCapable;
        #endregion Private Properties

        #endregion Member Declarations

        #region Constructor

        /// <summary>
        /// Default Constructor.  Caches the property descriptors of this instance.
        /// </summary>
        public BaseMotionDevice()
        {
            // Cached once so ManageBrowsableProps can change display names and visibility on this
            // instance's descriptors. A new TypeDescriptor lookup would not carry those changes.
            instanceProperties = TypeDescriptor.GetProperties(this);    
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// returns the device name, if you just print the object
        /// </summary>
        /// <returns>string</returns>
        public override String ToString()
        {
            // Lets a list or grid show the device by its name; an empty name shows as an empty
            // entry.
            return Name;
        }

        #endregion Public Methods

        #region Public Properties

        #region Controller Properties and HelpProperties

        #region Read/Write Properties

        /// <summary>
        /// Gets or sets the type of controller
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(MotionControllerTypeConverter))]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT1,3315")]
        [DisplayName("4375")]
        [Description("4375")]
        [Browsable(true)]
        public MotionControllerType ControllerType
        {
            // No validation: any MotionControllerType value, including one cast from stored data,
            // is kept.
            get { return controllerType; }

            set { controllerType = value; }
        }

        #endregion Read/Write Properties
        #endregion Controller Properties and HelpProperties

        #region Device Properties and HelpProperties
        /// <summary>
        /// Gets or sets the device name in String form
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,3315")]
        [DisplayName("219")]
        [Description("219")]
        [Browsable(true)]
        [ReadOnly(false)]
        public String Name
        {
            get
            {
                // Hides fields by motion type and comm port. An unused field of those is hidden,
                // not cleared, and is still saved.
                return name;
            }

            set 
            {
                // Keeps the first 255 chars; Remove(255) drops everything from index 255 on.
                // Stored as UTF-16, that is at most 510 bytes.
                if (value.Length > 255)
                {
                    value = value.Remove(255);
                }
                name = value;
            }
        }

        /// <summary>
        /// Gets/sets the motion type
        /// </summary>
        [ReadOnly(false)]
        [TypeConverter(typeof(DeviceMotorTypeConverter))]
        [GlobalizedCategoryAttribute("CAT1,3315")]
        [DisplayName("4074")]
        [Description("4074")]
        [Browsable(true)]
        public DeviceMotorType MotionType
        {
            get 
            {
                // Both None and XAxis show as Linear, so the grid offers no separate choice for
                // None.
                switch (motionType)
                {
                    case MotorType.None:
                        return DeviceMotorType.dmt_LinearMotion;
                    case MotorType.XYTable:
                        return DeviceMotorType.dmt_XYTable;
                    case MotorType.RotaryMotion:
                        return DeviceMotorType.dmt_RotaryMotion;
                    case MotorType.XAxis:
                        return DeviceMotorType.dmt_LinearMotion;
                    default:
                        return DeviceMotorType.dmt_LinearMotion;
                }
            }
            set 
            {
                // Linear is stored as XAxis, so setting the value never produces None. An unknown
                // value also ends up as XAxis.
                switch (value)
                {
                    case DeviceMotorType.dmt_XYTable:
                        motionType = MotorType.XYTable;
                        break;
                    case DeviceMotorType.dmt_RotaryMotion:
                        motionType = MotorType.RotaryMotion;
                        break;
                    case DeviceMotorType.dmt_LinearMotion:
                        motionType = MotorType.XAxis;
                        break;
                    default:
                        motionType = MotorType.XAxis;
                        break;
                }
            }
            
        }

        #endregion Device Properties

        #region Hardware Communications Properties and Help properties

        #region Read/Write Properties

        /// <summary>
        /// Gets/sets the name of the x axis to use in the resource manager in order to connect to 
        /// an axes system
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("4376")]
        [Description("4376")]
        [ReadOnly(true)]
        public String XAxisAddressName
        {
            get { return xAxisAddressName; }

            set
            {
                if (value.Length > 255)
                {
                    value = value.Remove(255);
                }
                xAxisAddressName = value;
            }
        }

        /// <summary>
        /// Gets/sets the name of the y axis to use in the resource manager in order to connect to 
        /// an axes system
        /// </summary>
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("4377")]
        [Description("4377")]
        [Browsable(true)]
        [ReadOnly(true)]
        public String YAxisAddressName
        {
            get { return yAxisAddressName; }

            set
            {
                if (value.Length > 255)
                {
                    value = value.Remove(255);
                }
                yAxisAddressName = value;
            }
        }

        /// <summary>
        /// Gets/sets the remote ip address if it is being used
        /// </summary>
        [Description("2158")]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [Browsable(true)]
        [DisplayName("2158")]
        public String RemoteIP
        {
            get { return remoteIP; }

            set { remoteIP = value; }
        }
        #endregion Read/Write Properties
        #endregion Comms Properties and Help Properties

        #region Motor Control/Calibration Properties and help properties(CurrentSettings)

        #region Read/Write Properties

        /// <summary>
        /// Gets/sets the target motion resolution for the X axis.  Read in steps/revolution,
        /// set in kSteps/rev
        /// </summary>
        [Description("2759")]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("2759")]
        public int XMicrostepResolution
        {
            get 
            {
                // The getter clamps as well as the setter because the limits can change after the
                // value is set, and because the field default of 0 is below
                // MinMicrostepResolution. For example, an untouched field reads as 1 and is stored
                // as 1 from then on.
                if (xMicrostepResolution > MaxMicrostepResolution)
                {
                    xMicrostepResolution = MaxMicrostepResolution;
                }
                else if (xMicrostepResolution < MinMicrostepResolution)
                {
                    xMicrostepResolution = MinMicrostepResolution;
                }
                return xMicrostepResolution;
            }

            set 
            {
                // Values out of range are clamped, not rejected: 512 with a max of 256 stores 256,
                // and 0 stores 1.
                if (value > MaxMicrostepResolution)
                {
                    xMicrostepResolution = MaxMicrostepResolution;
                }
                else if (value < MinMicrostepResolution)
                {
                    xMicrostepResolution = MinMicrostepResolution;
                }
                else
                {
                    xMicrostepResolution = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the target the motion resolution for the Y axis.  Read in
        /// steps/revolution, set in kSteps/rev
        /// </summary>
        [Description("3052")]
        [ReadOnly(false)]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("3052")]
        public int YMicrostepResolution
        {
            get 
            {
                if (yMicrostepResolution > MaxMicrostepResolution)
                {
                    yMicrostepResolution = MaxMicrostepResolution;
                }
                else if (yMicrostepResolution < MinMicrostepResolution)
                {
                    yMicrostepResolution = MinMicrostepResolution;
                }
                return yMicrostepResolution;
            }

            set 
            {
                if (value > MaxMicrostepResolution)
                {
                    yMicrostepResolution = MaxMicrostepResolution;
                }
                else if (value < MinMicrostepResolution)
                {
                    yMicrostepResolution = MinMicrostepResolution;
                }
                else
                {
                    yMicrostepResolution = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the target value for gkx field calibration factor
        /// x axis calibration constant added to the motor gain.  This constant can be used, as an example, to scale
        /// measured galvo gain for a known target gain(multiply gkx by the ratio which is target 
        /// gain/measured gain, then call SaveProperties.
        /// </summary>
        [Description("4406")]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("4406")]
        public double XCalibrationFactor
        {
            get { return xCalibrationFactor; }
            set 
            {
                // Zero is refused so the factor can never become 0. Any other value, negative
                // included, is accepted.
                if (value != 0)
                {
                    xCalibrationFactor = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the target value for gky field calibration factor
        /// y axis calibration constant added to the motor gain.  This constant can be used, as an example, to scale
        /// measured galvo gain for a known target gain(multiply gky by the ratio which is target gain/measured gain(gets Set gains on g field), then call SaveProperties.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("4407")]
        [Description("4407")]
        public double YCalibrationFactor
        {
            get { return yCalibrationFactor; }
            set 
            {
                if (value != 0)
                {
                    yCalibrationFactor = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets x axis hold current
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("2796")]
        [Description("2796")]
        public int XHoldCurrent
        {
            get { return xHoldCurrent; }
            set 
            {
                // Values outside 1..100 are dropped, not clamped. This differs from the clamping
                // setters nearby, and the field keeps its old value, 0 until first set.
                if (value >= 1 && value <= 100)
                {
                    xHoldCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the x-axis amount of current to be used while running
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("2797")]
        [Description("2797")]
        public int XRunCurrent
        {
            get { return xRunCurrent; }

            set
            {
                if (value >= 1 && value <= 100)
                {
                    xRunCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the amount of the current to use with the y-axis while holding
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [Description("3054")]
        [DisplayName("3054")]
        public int YHoldCurrent
        {
            get { return yHoldCurrent; }

            set
            {
                if (value >= 1 && value <= 100)
                {
                    yHoldCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the amount of the current to use with the y-axis while running
        /// </summary>
        [Description("3055")]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3055")]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        public int YRunCurrent
        {
            get { return yRunCurrent; }
            set 
            {
                if (value >= 1 && value <= 100)
                {
                    yRunCurrent = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets if abort is enabled
        /// If enabled, the Marker_Abort will soft abort the motor, if disabled(default)
        /// Marker_Abort will cause the motor to drift after reaching it's target(only 
        /// applies to 20% and 50% holding current)
        /// </summary>
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("4381")]
        [Description("4381")]
        [Browsable(true)]
        public bool EnableSoftAbort
        {
            get { return enableSoftAbort; }

            set { enableSoftAbort = value; }
        }

        /// <summary>
        /// Gets/sets whether to run preambles on connect
        /// </summary>
        [ReadOnly(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategoryAttribute("CAT2,4382")]
        [DisplayName("4379")]
        [Description("4379")]
        [Browsable(true)]
        public bool PreambleOnConnect
        {
            get { return preambleOnConnect; }
            set { preambleOnConnect = value; }
        }
        #endregion Read/Write Properties
        #endregion Motor Control/Calibration Properties and help properties

        #region Encoder/Limiting Properties and Help Properties

        #region Read/Write Properties
        /// <summary>
        /// Gets/Sets encoder loop option
        /// </summary>
        [Description("3073")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [DisplayName("3073")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool EncoderEnable
        {
            get { return encoderEnable; }

            set { encoderEnable = value; }
        }

        /// <summary>
        /// Gets/sets the x-axis encoder deadband
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [DisplayName("2815")]
        [Description("2815")]
        [ReadOnly(false)]
        public int XDeadband
        {
            get 
            {
                // Clamped to MinDeadband..MaxDeadband on every read, and the clamped value is
                // written back to the field.
                if (xDeadband > MaxDeadband)
                {
                    xDeadband = MaxDeadband;
                }
                else if (xDeadband < MinDeadband)
                {
                    xDeadband = MinDeadband;
                }
                return xDeadband;
            }
            set 
            {
                if (value > MaxDeadband)
                {
                    xDeadband = MaxDeadband;
                }
                else if (value < MinDeadband)
                {
                    xDeadband = MinDeadband;
                }
                else
                {
                    xDeadband = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the y-axis encoder deadband
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3057")]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [Description("3057")]
        public int YDeadband
        {
            get 
            {
                if (yDeadband > MaxDeadband)
                {
                    yDeadband = MaxDeadband;
                }
                else if (yDeadband < MinDeadband)
                {
                    yDeadband = MinDeadband;
                }
                return yDeadband;
            }
            set 
            {
                if (value > MaxDeadband)
                {
                    yDeadband = MaxDeadband;
                }
                else if (value < MinDeadband)
                {
                    yDeadband = MinDeadband;
                }
                else
                {
                    yDeadband = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets x-axis stall factor
        /// </summary>
        [ReadOnly(false)]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [DisplayName("2816")]
        [Description("2816")]
        [Browsable(true)]
        public int XStallFactor
        {
            get 
            {
                // Clamped to MinStallFactor..MaxStallFactor on read and stored back.
                if (xStallFactor > MaxStallFactor)
                {
                    xStallFactor = MaxStallFactor;
                }
                else if (xStallFactor < MinStallFactor)
                {
                    xStallFactor = MinStallFactor;
                }
                return xStallFactor;
            }
            set 
            {
                if (value > MaxStallFactor)
                {
                    xStallFactor = MaxStallFactor;
                }
                else if (value < MinStallFactor)
                {
                    xStallFactor = MinStallFactor;
                }
                else
                {
                    xStallFactor = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the galvanometer y axis stall factor
        /// </summary>
        [Browsable(true)]
        [DisplayName("3058")]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [Description("3058")]
        [ReadOnly(false)]
        public int YStallFactor
        {
            get 
            {
                if (yStallFactor > MaxStallFactor)
                {
                    yStallFactor = MaxStallFactor;
                }
                else if (yStallFactor < MinStallFactor)
                {
                    yStallFactor = MinStallFactor;
                }
                return yStallFactor;
            }
            set 
            {
                if (value > MaxStallFactor)
                {
                    yStallFactor = MaxStallFactor;
                }
                else if (value < MinStallFactor)
                {
                    yStallFactor = MinStallFactor;
                }
                else
                {
                    yStallFactor = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets x axis position maintain
        /// </summary>
        [Description("2822")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [ReadOnly(false)]
        [DisplayName("2822")]
        [Browsable(true)]
        public bool XPositionMaintain
        {
            get { return xPositionMaintain; }
            set { xPositionMaintain = value; }
        }

        /// <summary>
        /// Gets/sets galvanometer y axis position maintain
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [ReadOnly(false)]
        [DisplayName("3074")]
        [Description("3074")]
        public bool YPositionMaintain
        {
            get { return yPositionMaintain; }
            set { yPositionMaintain = value; }
        }

        /// <summary>
        /// Gets/sets x axis stop on stall
        /// </summary>
        [Description("2823")]
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("2823")]
        [Browsable(true)]
        [ReadOnly(false)]
        public bool XStopOnStall
        {
            get { return xStopOnStall; }

            set { xStopOnStall = value; }
        }

        /// <summary>
        /// Gets/sets the y axis stop on stall
        /// </summary>
        [GlobalizedCategoryAttribute("CAT3,4383")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("3075")]
        [Browsable(true)]
        [Description("3075")]
        [ReadOnly(false)]
        public bool YStopOnStall
        {
            get { return yStopOnStall; }

            set { yStopOnStall = value; }
        }

        /// <summary>
        /// Gets/sets limit detection
        /// </summary>
        [TypeConverter(typeof(LimitDetectConverter))]
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [DisplayName("3068")]
        [Description("3068")]
        [Browsable(true)]
        [ReadOnly(false)]
        public LimitDetect LimitDetection
        {
            get { return limitDetection; }

            set { limitDetection = value; }
        }

        /// <summary>
        /// Gets/sets the method of input for the LIMIT inputs
        /// (NC, NO, or Differential)
        /// </summary>
        [TypeConverter(typeof(InputModeConverter))]
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [DisplayName("3067")]
        [Description("3067")]
        [Browsable(true)]
        [ReadOnly(false)]
        public InputMode LimitInputMode
        {
            get { return limitInputMode; }

            set { limitInputMode = value; }
        }

        /// <summary>
        /// Gets/sets the amount of time in 256 microsecond chunks that the limit input
        /// needs to be in a certain state to be valid.  This value needs to be converted to 16 bits
        /// and placed into a byte array that has MSBF format.
        /// </summary>
        [DisplayName("3065")]
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [ReadOnly(false)]
        [Description("3065")]
        [Browsable(true)]
        public int LimitDebounce
        {
            get 
            {
                // Range is 0..MaxDebounceTime, 255 by default. A negative stored value reads as 0.
                if (limitDebounce > MaxDebounceTime)
                {
                    limitDebounce = MaxDebounceTime;
                }
                else if (limitDebounce < 0)
                {
                    limitDebounce = 0;
                }
                return limitDebounce;
            }

            set 
            {
                if (value > MaxDebounceTime)
                {
                    limitDebounce = MaxDebounceTime;
                }
                else if (value < 0)
                {
                    limitDebounce = 0;
                }
                else
                {
                    limitDebounce = value;
                }
            }
        }

        /// <summary>
        /// Sets the minimum physical position over the x axis
        /// </summary>
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [DisplayName("2762")]
        [Description("2762")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int MinXPositionPhysical
        {
            get
            {
                // Clamped to the controller range on every read, so lowering
                // MaxXPositionController also lowers this value the next time it is read.
                if (minXPositionPhysical > MaxXPositionController)
                {
                    minXPositionPhysical = MaxXPositionController;
                }
                else if (minXPositionPhysical < MinXPositionController)
                {
                    minXPositionPhysical = MinXPositionController;
                }
                return minXPositionPhysical;
            }
            set
            {
                if (value > MaxXPositionController)
                {
                    minXPositionPhysical = MaxXPositionController;
                }
                else if (value < MinXPositionController)
                {
                    minXPositionPhysical = MinXPositionController;
                }
                else
                {
                    minXPositionPhysical = value;
                }
            }
        }

        /// <summary>
        /// Sets the maximum physical position over the x axis
        /// </summary>
        [Description("2765")]
        [DisplayName("2765")]
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int MaxXPositionPhysical
        {
            get
            {
                if (maxXPositionPhysical > MaxXPositionController)
                {
                    maxXPositionPhysical = MaxXPositionController;
                }
                else if (maxXPositionPhysical < MinXPositionController)
                {
                    maxXPositionPhysical = MinXPositionController;
                }
                return maxXPositionPhysical;
            }
            set
            {
                if (value > MaxXPositionController)
                {
                    maxXPositionPhysical = MaxXPositionController;
                }
                else if (value < MinXPositionController)
                {
                    maxXPositionPhysical = MinXPositionController;
                }
                else
                {
                    maxXPositionPhysical = value;
                }
            }
        }

        /// <summary>
        /// Sets the minimum physical position over the y axis
        /// </summary>
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [DisplayName("3069")]
        [Browsable(true)]
        [Description("3069")]
        [ReadOnly(false)]
        public int MinYPositionPhysical
        {
            get
            {
                if (minYPositionPhysical > MaxYPositionController)
                {
                    minYPositionPhysical = MaxYPositionController;
                }
                else if (minYPositionPhysical < MinYPositionController)
                {
                    minYPositionPhysical = MinYPositionController;
                }
                return minYPositionPhysical;
            }
            set
            {
                if (value > MaxYPositionController)
                {
                    minYPositionPhysical = MaxYPositionController;
                }
                else if (value < MinYPositionController)
                {
                    minYPositionPhysical = MinYPositionController;
                }
                else
                {
                    minYPositionPhysical = value;
                }
            }
        }

        /// <summary>
        /// Sets the maximum physical position over the y axis
        /// </summary>
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [DisplayName("2764")]
        [Description("2764")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int MaxYPositionPhysical
        {
            get
            {
                if (maxYPositionPhysical > MaxYPositionController)
                {
                    maxYPositionPhysical = MaxYPositionController;
                }
                else if (maxYPositionPhysical < MinYPositionController)
                {
                    maxYPositionPhysical = MinYPositionController;
                }
                return maxYPositionPhysical;
            }
            set
            {
                if (value > MaxYPositionController)
                {
                    maxYPositionPhysical = MaxYPositionController;
                }
                else if (value < MinYPositionController)
                {
                    maxYPositionPhysical = MinYPositionController;
                }
                else
                {
                    maxYPositionPhysical = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets enable physical soft limits
        /// </summary>
        [GlobalizedCategoryAttribute("CAT4,4384")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [ReadOnly(false)]
        [Description("4380")]
        [DisplayName("4380")]
        [Browsable(true)]
        public bool EnableSoftLimits
        {
            get { return enableSoftLimits; }

            set { enableSoftLimits = value; }
        }
        
        #endregion Read/Write Properties
        #endregion Encoder/Limiting Properties and Help Properties
        
        #region Home Properties and Help Properties

        #region Read/Write Properties
        /// <summary>
        /// Gets/Sets the homing Detection type that this motion device has
        /// </summary>
        [ReadOnly(false)]
        [TypeConverter(typeof(HomeDetectConverter))]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [DisplayName("3060")]
        [Description("3060")]
        [Browsable(true)]
        public HomeDetect HomeDetection
        {
            get { return homeDetection; }

            set { homeDetection = value; }
        }

        /// <summary>
        /// Gets/sets the method of input for the HOME inputs
        /// (NC, NO, or Differential)
        /// </summary>
        [Description("3067")]
        [TypeConverter(typeof(InputModeConverter))]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [DisplayName("3067")]
        [Browsable(true)]
        [ReadOnly(false)]
        public InputMode HomeInputMode
        {
            get { return homeInputMode; }

            set { homeInputMode = value; }
        }

        /// <summary>
        /// Gets/sets the amount of time in 256 microsecond chunks that the home input
        /// needs to be in a certain state to be valid.  This value needs to be converted to 16 bits
        /// and placed into a byte array that has MSBF format.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [Description("3065")]
        [Browsable(true)]
        [DisplayName("3065")]
        [ReadOnly(false)]
        public int HomeDebounce
        {
            get 
            {
                if (homeDebounce > MaxDebounceTime)
                {
                    homeDebounce = MaxDebounceTime;
                }
                else if (homeDebounce < 0)
                {
                    homeDebounce = 0;
                }
                return homeDebounce;
            }

            set 
            {
                if (value > MaxDebounceTime)
                {
                    homeDebounce = MaxDebounceTime;
                }
                else if (value < 0)
                {
                    homeDebounce = 0;
                }
                else
                {
                    homeDebounce = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the value of the position hysteresis
        /// </summary>
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [DisplayName("4378")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("4378")]
        public int HomeHysteresis
        {
            get { return homeHysteresis; }

            set 
            {
                // Only positive values are taken, so hysteresis never drops below 1 through this
                // setter.
                if (value > 0)
                {
                    homeHysteresis = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the homing method for a motion type
        /// </summary>
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [Browsable(true)]
        [DisplayName("3059")]
        [Description("3059")]
        [ReadOnly(false)]
        [TypeConverter(typeof(HomeMethodConverter))]
        public HomeMethod HomingMethod
        {
            get { return homingMethod; }

            set { homingMethod = value; }
        }

        /// <summary>
        /// Gets/sets the x axis home position
        /// </summary>
        [DisplayName("2703")]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [Description("2703")]
        [Browsable(true)]
        [ReadOnly(false)]
        public int HomeXPosition
        {
            get 
            {
                // The home position must lie inside the physical soft limits, and those lie inside
                // the controller range. Changing either limit moves the home position on its next
                // read.
                if (homeXPosition > MaxXPositionPhysical)
                {
                    homeXPosition = MaxXPositionPhysical;
                }
                else if (homeXPosition < MinXPositionPhysical)
                {
                    homeXPosition = MinXPositionPhysical;
                }
                return homeXPosition;
            }

            set 
            {
                if (value > MaxXPositionPhysical)
                {
                    homeXPosition = MaxXPositionPhysical;
                }
                else if (value < MinXPositionPhysical)
                {
                    homeXPosition = MinXPositionPhysical;
                }
                else
                {
                    homeXPosition = value;
                }
            }
        }

        /// <summary>
        /// Gets/sets the y axis home position
        /// </summary>
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [ReadOnly(false)]
        [Browsable(true)]
        [Description("3066")]
        [DisplayName("3066")]
        public int HomeYPosition
        {
            get 
            {
                if (homeYPosition > MaxYPositionPhysical)
                {
                    homeYPosition = MaxYPositionPhysical;
                }
                else if (homeYPosition < MinYPositionPhysical)
                {
                    homeYPosition = MinYPositionPhysical;
                }
                return homeYPosition;
            }

            set 
            {
                if (value > MaxYPositionPhysical)
                {
                    homeYPosition = MaxYPositionPhysical;
                }
                else if (value < MinYPositionPhysical)
                {
                    homeYPosition = MinYPositionPhysical;
                }
                else
                {
                    homeYPosition = value;
                }
            }
        }

        /// <summary>
        /// Sets the initial velocity for the initialization routine in pps(pulses per
        /// second)
        /// </summary>
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [DisplayName("3061")]
        [ReadOnly(false)]
        [Description("3061")]
        public int HomeInitialVelocity
        {
            get 
            {
                // Clamped on read because MaxInitialVelocity and MinInitialVelocity are public and
                // can change after this value was set.
                if (homeInitialVelocity > MaxInitialVelocity)
                {
                    homeInitialVelocity = MaxInitialVelocity;
                }
                else if (homeInitialVelocity < MinInitialVelocity)
                {
                    homeInitialVelocity = MinInitialVelocity;
                }
                return homeInitialVelocity;
            }

            set 
            {
                if (value > MaxInitialVelocity)
                {
                    homeInitialVelocity = MaxInitialVelocity;
                }
                else if (value < MinInitialVelocity)
                {
                    homeInitialVelocity = MinInitialVelocity;
                }
                else
                {
                    homeInitialVelocity = value;
                }
            }
        }

        /// <summary>
        /// Sets the slew velocity for the initialization routine in pps
        /// </summary>
        [ReadOnly(false)]
        [Description("3062")]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [DisplayName("3062")]
        public int HomeSlewVelocity
        {
            get 
            {
                if (homeSlewVelocity > MaxSlewVelocity)
                {
                    homeSlewVelocity = MaxSlewVelocity;
                }
                else if (homeSlewVelocity < MinSlewVelocity)
                {
                    homeSlewVelocity = MinSlewVelocity;
                }
                return homeSlewVelocity;
            }

            set 
            {
                if (value > MaxSlewVelocity)
                {
                    homeSlewVelocity = MaxSlewVelocity;
                }
                else if (value < MinSlewVelocity)
                {
                    homeSlewVelocity = MinSlewVelocity;
                }
                else
                {
                    homeSlewVelocity = value;
                }
            }
        }

        /// <summary>
        /// Sets the acceleration ramp for the initialization routine
        /// </summary>
        [DisplayName("3063")]
        [Browsable(true)]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        [Description("3063")]
        [ReadOnly(false)]
        public int HomeAccelerationSteps
        {
            get 
            {
                // Acceleration and deceleration share the MinRampSlope..MaxRampSlope range. The
                // field default of 1 is below the default minimum, so it reads as the minimum.
                if (homeAccelerationSteps > MaxRampSlope)
                {
                    homeAccelerationSteps = MaxRampSlope;
                }
                else if (homeAccelerationSteps < MinRampSlope)
                {
                    homeAccelerationSteps = MinRampSlope;
                }
                return homeAccelerationSteps;
            }

            set 
            {
                if (value > MaxRampSlope)
                {
                    homeAccelerationSteps = MaxRampSlope;
                }
                else if (value < MinRampSlope)
                {
                    homeAccelerationSteps = MinRampSlope;
                }
                else
                {
                    homeAccelerationSteps = value;
                }
            }
        }

        /// <summary>
        /// Sets the deceleration ramp for the initialization routine
        /// </summary>
        [DisplayName("3064")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("3064")]
        [GlobalizedCategoryAttribute("CAT5,4385")]
        public int HomeDecelerationSteps
        {
            get 
            {
                if (homeDecelerationSteps > MaxRampSlope)
                {
                    homeDecelerationSteps = MaxRampSlope;
                }
                else if (homeDecelerationSteps < MinRampSlope)
                {
                    homeDecelerationSteps = MinRampSlope;
                }
                return homeDecelerationSteps;
            }

            set 
            {
                if (value > MaxRampSlope)
                {
                    homeDecelerationSteps = MaxRampSlope;
                }
                else if (value < MinRampSlope)
                {
                    homeDecelerationSteps = MinRampSlope;
                }
                else
                {
                    homeDecelerationSteps = value;
                }
            }
        }
        #endregion Read/Write Properties
        #endregion Home Properties and Help Properties

        #region Non Blank Default supported read/write Properties

        /// <summary>
        /// Gets/sets the communications port to use to communicate with this
        /// device
        /// </summary>
        [Browsable(false)]
        public CommPort CommPort
        {
            // Hidden from the grid, yet ManageBrowsableProps reads it to decide which connection
            // fields to show.
            get { return commPort; }
            set { commPort = value; }
        }

        /// <summary>
        /// Gets/sets the max hardware initial velocity
        /// </summary>
        [Browsable(false)]
        public int MaxInitialVelocity
        {
            // Hardware limits are hidden from the grid. Setting them does not re-clamp dependent
            // values straight away; those are adjusted on their next get.
            get { return maxInitialVelocity; }
            set { maxInitialVelocity = value; }
        }

        /// <summary>
        /// Gets/sets the min hardware initial velocity
        /// </summary>
        [Browsable(false)]
        public int MinInitialVelocity
        {
            get { return minInitialVelocity; }
            set { minInitialVelocity = value; }
        }

        /// <summary>
        /// Gets/sets the max hardware slew velocity
        /// </summary>
        [Browsable(false)]
        public int MaxSlewVelocity
        {
            get { return maxSlewVelocity; }
            set { maxSlewVelocity = value; }
        }

        /// <summary>
        /// Gets/sets the min hardware slew velocity
        /// </summary>
        [Browsable(false)]
        public int MinSlewVelocity
        {
            get { return minSlewVelocity; }
            set { minSlewVelocity = value; }
        }

        /// <summary>
        /// Gets/sets the max hardware ramp slope
        /// </summary>
        [Browsable(false)]
        public int MaxRampSlope
        {
            get { return maxRampSlope; }
            set { maxRampSlope = value; }
        }

        /// <summary>
        /// Gets/sets the min hardware ramp slope
        /// </summary>
        [Browsable(false)]
        public int MinRampSlope
        {
            get { return minRampSlope; }
            set { minRampSlope = value; }
        }

        /// <summary>
        /// Gets/sets the max hardware debounce time allowed
        /// </summary>
        [Browsable(false)]
        public int MaxDebounceTime
        {
            get { return maxDebounceTime; }
            set { maxDebounceTime = value; }
        }

        /// <summary>
        /// Gets/sets the max hardware timeout allowed
        /// </summary>
        [Browsable(false)]
        public int MaxTimeout
        {
            get { return maxTimeout; }
            set { maxTimeout = value; }
        }

        /// <summary>
        /// Gets/sets the max x position
        /// </summary>
        [Browsable(false)]
        public int MaxXPositionController
        {
            // Outer bound for the physical X limits, and through them for HomeXPosition.
            get { return maxXPositionController; }

            set { maxXPositionController = value; }
        }

        /// <summary>
        /// Gets/sets the max y position
        /// </summary>
        [Browsable(false)]
        public int MaxYPositionController
        {
            get { return maxYPositionController; }

            set { maxYPositionController = value; }
        }

        /// <summary>
        /// Gets/sets the min x position
        /// </summary>
        [Browsable(false)]
        public int MinXPositionController
        {
            get { return minXPositionController; }
            set { minXPositionController = value; }
        }

        /// <summary>
        /// Gets/sets the min y position
        /// </summary>
        [Browsable(false)]
        public int MinYPositionController
        {
            get { return minYPositionController; }
            set { minYPositionController = value; }
        }

        /// <summary>
        /// Gets/sets the number of steps per revolution
        /// </summary>
        [Browsable(false)]
        public int StepsPerRev
        {
            get { return stepsPerRev; }
            set { stepsPerRev = value; }
        }

        /// <summary>
        /// Gets/sets the max resolution for increasing motor steps
        /// </summary>
        [Browsable(false)]
        public int MaxMicrostepResolution
        {
            get { return maxMicrostepResolution; }
            set { maxMicrostepResolution = value; }
        }

        /// <summary>
        /// Gets/sets the min microstep resolution
        /// </summary>
        [Browsable(false)]
        public int MinMicrostepResolution
        {
            get { return minMicrostepResolution; }
            set { minMicrostepResolution = value; }
        }

        /// <summary>
        /// Gets/sets the move delay
        /// </summary>
        [Browsable(false)]
        public int MaxMoveDelay
        {
            get { return maxMoveDelay; }
            set { maxMoveDelay = value; }
        }

        /// <summary>
        /// Gets/sets the min move delay
        /// </summary>
        [Browsable(false)]
        public int MinMoveDelay
        {
            get { return minMoveDelay; }
            set { minMoveDelay = value; }
        }

        /// <summary>
        /// Gets/sets the max deadband
        /// </summary>
        [Browsable(false)]
        public int MaxDeadband
        {
            get { return maxDeadband; }
            set { maxDeadband = value; }
        }

        /// <summary>
        /// Gets/sets the min deadband
        /// </summary>
        [Browsable(false)]
        public int MinDeadband
        {
            get { return minDeadband; }
            set { minDeadband = value; }
        }

        /// <summary>
        /// Gets/sets the max amount that the stall factor can be set at
        /// </summary>
        [Browsable(false)]
        public int MaxStallFactor
        {
            get { return maxStallFactor; }
            set { maxStallFactor = value; }
        }

        /// <summary>
        /// Gets/sets the min amount that the stall factor can be set at
        /// </summary>
        [Browsable(false)]
        public int MinStallFactor
        {
            get { return minStallFactor; }
            set { minStallFactor = value; }
        }

        /// <summary>
        /// Gets/sets max linear axes on this device
        /// </summary>
        [Browsable(false)]
        public int MaxLinearAxes
        {
            get { return maxLinearAxes; }
            set { maxLinearAxes = value; }
        }

        /// <summary>
        /// Gets/sets max rotary axes on this device
        /// </summary>
        [Browsable(false)]
        public int MaxRotaryAxes
        {
            get { return maxRotaryAxes; }
            set { maxRotaryAxes = value; }
        }


        /// <summary>
        /// Gets/sets max xy table axes on this device
        /// </summary>
        [Browsable(false)]
        public int MaxXYTableAxes
        {
            get { return maxXYTableAxes; }
            set { maxXYTableAxes = value; }
        }

        /// <summary>
        /// Gets/sets max total amount of any type fo axes
        /// </summary>
        [Browsable(false)]
        public int MaxTotalAxes
        {
            get { return maxTotalAxes; }
            set { maxTotalAxes = value; }
        }
        /// <summary>
        /// Gets/Sets if Encoder capable
        /// </summary>
        [Browsable(false)]
        public bool EncoderCapable
        {
            // Read by ManageBrowsableProps to decide whether EncoderEnable is shown.
            get { return encoderCapable; }
            set { encoderCapable = value; }
        }

        #endregion Non Blank Default supported read/write Properties

        /// <summary>
        /// gets the total number of properties that are in this object
        /// </summary>
        /// <param name="count">baselevel count</param>
        /// <returns></returns>
        public virtual int NumProperties(int count)
        {
            // One increment per record written by PropertiesToBytes, 44 in all: a count of 10
            // passed in returns 54. Adding or removing a record there needs the same change here.
            // The limit and capability properties read by PropertyFromBytes are not counted,
            // matching the fact that they are not written.
            count++;//ControllerType
            count++;//Name
            count++;//XAccessName
            count++;//YAccesName
            count++;//RemoteIP
            count++;//XCalibrationFactor
            count++;//YCalibrationFactor
            count++;//MotionType
            count++;//HomingMethod
            count++;//HomeDetection
            count++;//LimitDetection
            count++;//LimitInputMode
            count++;//HomeInputMode
            count++;//HomeInitialVelocity
            count++;//HomeSlewVelocity
            count++;//HomeAccelerationSteps
            count++;//HomeDecelerationSteps
            count++;//HomeHysteresis
            count++;//HomeXPosition
            count++;//HomeYPosition
            count++;//HomeDebounce
            count++;//LimitDebounce
            count++;//MaxXPositionPhysical
            count++;//MaxYPositionPhysical
            count++;//MinXPositionPhysical
            count++;//MinYPositionPhysical
            count++;//XHoldCurrent
            count++;//XRunCurrent
            count++;//YHoldCurrent
            count++;//YRunCurrent
            count++;//XMicrostepResolution
            count++;//YMicrostepResolution
            count++;//XDeadband
            count++;//YDeadband
            count++;//XStallFactor
            count++;//YStallFactor
            count++;//PreambleOnConnect
            count++;//XPositionMaintain
            count++;//YPositionMaintain
            count++;//XStopOnStall
            count++;//YStopOnStall
            count++;//EncoderEnable
            count++;//EnableSoftLimits
            count++;//EnableSoftAbort
            return count;
        }


        #region Byte Array conversion

        /// <summary>
        /// static function for converting a byte array in to the regarding device and understanding 
        /// how to read it from the corresponding property record.
        /// </summary>
        /// <param name="device">reference to the device the byte array is going into</param>
        /// <param name="byteArray">the byte array to create from</param>
        /// <param name="propRecord">the propert record to read from</param>
        /// <returns></returns>
        internal static LECResponse PropertyFromBytes(ref BaseMotionDevice device, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Each branch matches the record name exactly and case-sensitively, then decodes the
            // bytes at dataOffset through the public setter, so every clamp or reject rule of that
            // setter applies to stored data too. BitConverter reads in the machine's byte order,
            // the same order BitConverter.GetBytes used in PropertiesToBytes.
            if (propRecord.propertyName.Equals("ControllerType"))
            {
                device.ControllerType = (MotionControllerType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("Name"))
            {
                UnicodeEncoding enc = new UnicodeEncoding();
                // propRecord.size is a byte count. UTF-16 uses two bytes per char, so 510 bytes
                // give 255 chars. An odd size leaves the last byte to the decoder's handling of an
                // incomplete char.
                device.Name = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XAxisAddressName"))
            {
                UnicodeEncoding enc = new UnicodeEncoding();
                device.XAxisAddressName = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YAxisAddressName"))
            {
                UnicodeEncoding enc = new UnicodeEncoding();
                device.YAxisAddressName = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("RemoteIP"))
            {
                UnicodeEncoding enc = new UnicodeEncoding();
                device.RemoteIP = enc.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XCalibrationFactor"))
            {
                // A stored 0.0 is ignored by the setter, so the factor keeps its previous value,
                // 1.0 by default.
                device.XCalibrationFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YCalibrationFactor"))
            {
                device.YCalibrationFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MotionType"))
            {
                // Writes the field directly instead of going through MotionType, so the stored
                // MotorType value is kept as it is. The MotionType setter would turn every Linear
                // back into XAxis and could never store None.
                device.motionType = (MotorType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomingMethod"))
            {
                device.HomingMethod = (HomeMethod)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeDetection"))
            {
                device.HomeDetection = (HomeDetect)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("LimitDetection"))
            {
                device.LimitDetection = (LimitDetect)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("LimitInputMode"))
            {
                device.LimitInputMode = (InputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeInputMode"))
            {
                device.HomeInputMode = (InputMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeInitialVelocity"))
            {
                // Clamped to MinInitialVelocity..MaxInitialVelocity as they stand now. If
                // MaxInitialVelocity arrives later with a smaller value, the stored velocity is
                // pulled down the next time the getter runs.
                device.HomeInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeSlewVelocity"))
            {
                device.HomeSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeAccelerationSteps"))
            {
                // Clamped to MinRampSlope..MaxRampSlope at the moment of reading. A value below
                // the current MinRampSlope is raised to it, not rejected.
                device.HomeAccelerationSteps = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeDecelerationSteps"))
            {
                device.HomeDecelerationSteps = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeHysteresis"))
            {
                // Values of 0 or below are ignored by the setter, so hysteresis stays at its
                // previous value.
                device.HomeHysteresis = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeXPosition"))
            {
                // Writes the field directly, so the stored home position is kept even when this
                // record is read before the physical and controller limits. The getter clamps it
                // against those limits once they are in place.
                device.homeXPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeYPosition"))
            {
                device.homeYPosition = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("HomeDebounce"))
            {
                device.HomeDebounce = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("LimitDebounce"))
            {
                device.LimitDebounce = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxXPositionPhysical"))
            {
                // Clamped against MinXPositionController and MaxXPositionController as they stand
                // when this record is read. Both default to 0, so a physical limit read before the
                // controller limits collapses to 0.
                device.MaxXPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxYPositionPhysical"))
            {
                device.MaxYPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinXPositionPhysical"))
            {
                device.MinXPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinYPositionPhysical"))
            {
                device.MinYPositionPhysical = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XHoldCurrent"))
            {
                // The current setters ignore anything outside 1..100, so a stored 0 or 150 leaves
                // the device's previous value, default 0, in place.
                device.XHoldCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XRunCurrent"))
            {
                device.XRunCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YHoldCurrent"))
            {
                device.YHoldCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YRunCurrent"))
            {
                device.YRunCurrent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XMicrostepResolution"))
            {
                device.XMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YMicrostepResolution"))
            {
                device.YMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XDeadband"))
            {
                device.XDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YDeadband"))
            {
                device.YDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XStallFactor"))
            {
                device.XStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YStallFactor"))
            {
                device.YStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("PreambleOnConnect"))
            {
                // BitConverter.ToBoolean reads one byte; any nonzero byte gives true.
                device.PreambleOnConnect = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XPositionMaintain"))
            {
                device.XPositionMaintain = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YPositionMaintain"))
            {
                device.YPositionMaintain = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("XStopOnStall"))
            {
                device.XStopOnStall = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("YStopOnStall"))
            {
                device.YStopOnStall = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("EncoderEnable"))
            {
                device.EncoderEnable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("EnableSoftLimits"))
            {
                device.EnableSoftLimits = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("EnableSoftAbort"))
            {
                device.EnableSoftAbort = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("CommPort"))
            {
                // The int is cast without range checking, so a value with no matching CommPort
                // member is kept as it is.
                device.CommPort = (CommPort)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxInitialVelocity"))
            {
                device.MaxInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinInitialVelocity"))
            {
                device.MinInitialVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxSlewVelocity"))
            {
                device.MaxSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinSlewVelocity"))
            {
                device.MinSlewVelocity = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxRampSlope"))
            {
                device.MaxRampSlope = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinRampSlope"))
            {
                device.MinRampSlope = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxDebounceTime"))
            {
                device.MaxDebounceTime = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxTimeout"))
            {
                device.MaxTimeout = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxXPositionController"))
            {
                device.MaxXPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxYPositionController"))
            {
                device.MaxYPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinXPositionController"))
            {
                device.MinXPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinYPositionController"))
            {
                device.MinYPositionController = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("StepsPerRev"))
            {
                device.StepsPerRev = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxMicrostepResolution"))
            {
                device.MaxMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinMicrostepResolution"))
            {
                device.MinMicrostepResolution = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxMoveDelay"))
            {
                device.MaxMoveDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinMoveDelay"))
            {
                device.MinMoveDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxDeadband"))
            {
                device.MaxDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinDeadband"))
            {
                device.MinDeadband = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxStallFactor"))
            {
                device.MaxStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MinStallFactor"))
            {
                device.MinStallFactor = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxLinearAxes"))
            {
                device.MaxLinearAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxRotaryAxes"))
            {
                device.MaxRotaryAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxXYTableAxes"))
            {
                device.MaxXYTableAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("MaxTotalAxes"))
            {
                device.MaxTotalAxes = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            else if (propRecord.propertyName.Equals("EncoderCapable"))
            {
                device.EncoderCapable = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_RESP_SUCCESS;
            }
            // A record whose name matches no branch leaves the device unchanged and still reports
            // success.
            return LECResponse.LEC_RESP_SUCCESS;
        }

        /// <summary>
        /// static function for taking a device class, and converting it's properties into a byte array
        /// </summary>
        /// <param name="device">the device to grab properties from</param>
        /// <param name="byteArray">the byte array to read into</param>
        /// <param name="structName">the struct name that surrounds the device in the binary array read from</param>
        /// <param name="arrayRank">the array rank of the device</param>
        /// <param name="jumpTableStart">the starting of the jump table we need to save to read from when decoding properties</param>
        /// <param name="propertiesStart">the starting of the property table we need to save to read from when decoding properties
        /// </param>
        /// <param name="numProperties">total number of properties it should expect to read from the property table</param>
        /// <returns></returns>
        internal static int PropertiesToBytes(ref BaseMotionDevice device, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            // Writes one record per property through objutils.GetPropertyHeaders, which advances
            // jumpTableStart, propertiesStart and numProperties through the ref parameters. The
            // records written here must stay in step with NumProperties (44 entries) so a caller
            // that sizes the tables from that count matches what is written.
            byte[] tmpByteArray = null;

            // Enums are stored as their int value, 4 bytes, which PropertyFromBytes reads back
            // with ToInt32.
            tmpByteArray = BitConverter.GetBytes((int)device.ControllerType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ControllerType", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Strings are stored as UTF-16 bytes with no terminator; the length comes only from
            // the record's size.
            tmpByteArray = new UnicodeEncoding().GetBytes(device.Name);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = new UnicodeEncoding().GetBytes(device.XAxisAddressName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XAxisAddressName", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = new UnicodeEncoding().GetBytes(device.YAxisAddressName);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YAxisAddressName", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = new UnicodeEncoding().GetBytes(device.RemoteIP);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RemoteIP", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Doubles are stored as 8 bytes in machine byte order.
            tmpByteArray = BitConverter.GetBytes(device.XCalibrationFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XCalibrationFactor", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YCalibrationFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YCalibrationFactor", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes((int)device.MotionType);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MotionType", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes((int)device.HomingMethod);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomingMethod", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
            
            tmpByteArray = BitConverter.GetBytes((int)device.HomeDetection);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDetection", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes((int)device.LimitDetection);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LimitDetection", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes((int)device.LimitInputMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LimitInputMode", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes((int)device.HomeInputMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeInputMode", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Values are read through the getters, so the stored number is the clamped one.
            // Reading also writes the clamp back into the field.
            tmpByteArray = BitConverter.GetBytes(device.HomeInitialVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeInitialVelocity", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeSlewVelocity);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeSlewVelocity", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeAccelerationSteps);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeAccelerationSteps", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeDecelerationSteps);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDecelerationSteps", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeHysteresis);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeHysteresis", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeXPosition);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeXPosition", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeYPosition);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeYPosition", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.HomeDebounce);
            objutils.GetPropertyHeaders(ref byteArray, structName, "HomeDebounce", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.LimitDebounce);
            objutils.GetPropertyHeaders(ref byteArray, structName, "LimitDebounce", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.MaxXPositionPhysical);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxXPositionPhysical", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.MaxYPositionPhysical);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MaxYPositionPhysical", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.MinXPositionPhysical);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinXPositionPhysical", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.MinYPositionPhysical);
            objutils.GetPropertyHeaders(ref byteArray, structName, "MinYPositionPhysical", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XHoldCurrent);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XHoldCurrent", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XRunCurrent);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XRunCurrent", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YHoldCurrent);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YHoldCurrent", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YRunCurrent);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YRunCurrent", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XMicrostepResolution);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XMicrostepResolution", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YMicrostepResolution);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YMicrostepResolution", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XDeadband);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XDeadband", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YDeadband);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YDeadband", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XStallFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XStallFactor", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YStallFactor);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YStallFactor", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Booleans take one byte each from BitConverter.GetBytes(bool).
            tmpByteArray = BitConverter.GetBytes(device.PreambleOnConnect);
            objutils.GetPropertyHeaders(ref byteArray, structName, "PreambleOnConnect", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XPositionMaintain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XPositionMaintain", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YPositionMaintain);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YPositionMaintain", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.XStopOnStall);
            objutils.GetPropertyHeaders(ref byteArray, structName, "XStopOnStall", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.YStopOnStall);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YStopOnStall", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.EncoderEnable);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EncoderEnable", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.EnableSoftLimits);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EnableSoftLimits", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tmpByteArray = BitConverter.GetBytes(device.EnableSoftAbort);
            objutils.GetPropertyHeaders(ref byteArray, structName, "EnableSoftAbort", ref tmpByteArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The advanced properties offset is returned so a derived class can append its own
            // records after these.
            return propertiesStart;
        }

        #endregion Byte Array Conversion

        #region private functions
        /// <summary>
        /// manages the display of the properties dependeding upon what motion type and comm port this device
        /// is able to communicate over
        /// </summary>
        internal void ManageBrowsableProps()
        {       
            // Display names get unit suffixes, and an XY table gets per-axis wording. Only the
            // X-axis names are replaced for any other motion type, since the Y fields are hidden
            // there.
            if (this.MotionType == DeviceMotorType.dmt_XYTable)//XY table
            {
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XAxisAddressName",
                    LocStr.GetLocStr(4376), ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YAxisAddressName",
                    LocStr.GetLocStr(4377) + LECLibrary.DisplayUnitsString
                    , ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMicrostepResolution",
                    LocStr.GetLocStr(2759) + LECLibrary.DisplayMotorStepResolutionString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YMicrostepResolution",
                    LocStr.GetLocStr(3052) + LECLibrary.DisplayMotorStepResolutionString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XCalibrationFactor",
                    LocStr.GetLocStr(4406) + LECLibrary.DisplayMotorKFactorString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YCalibrationFactor",
                    LocStr.GetLocStr(4407) + LECLibrary.DisplayMotorKFactorString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XHoldCurrent",
                    LocStr.GetLocStr(2796) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XRunCurrent",
                    LocStr.GetLocStr(2797) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YHoldCurrent",
                    LocStr.GetLocStr(3054) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YRunCurrent",
                    LocStr.GetLocStr(3055) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XDeadband",
                    LocStr.GetLocStr(2815) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YDeadband",
                    LocStr.GetLocStr(3057) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStallFactor",
                    LocStr.GetLocStr(2816) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStallFactor",
                    LocStr.GetLocStr(3058) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XPositionMaintain",
                    LocStr.GetLocStr(2822),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YPositionMaintain",
                    LocStr.GetLocStr(3074),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStopOnStall",
                    LocStr.GetLocStr(2823),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("YStopOnStall",
                    LocStr.GetLocStr(3075),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinXPositionPhysical",
                    LocStr.GetLocStr(2762) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxXPositionPhysical",
                    LocStr.GetLocStr(2765) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinYPositionPhysical",
                    LocStr.GetLocStr(3069) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxYPositionPhysical",
                    LocStr.GetLocStr(2764) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeXPosition",
                    LocStr.GetLocStr(2703) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeYPosition",
                    LocStr.GetLocStr(3066) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);
            }
            else//x axis
            {
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XAxisAddressName",
                    LocStr.GetLocStr(4386), ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XMicrostepResolution",
                    LocStr.GetLocStr(2758) + LECLibrary.DisplayMotorStepResolutionString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XCalibrationFactor",
                    LocStr.GetLocStr(1691) + LECLibrary.DisplayMotorKFactorString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XHoldCurrent",
                    LocStr.GetLocStr(2794) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XRunCurrent",
                    LocStr.GetLocStr(2795) + LECLibrary.DisplayPercentString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XDeadband",
                    LocStr.GetLocStr(2813) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStallFactor",
                    LocStr.GetLocStr(2814) + LECLibrary.DisplayCountsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XPositionMaintain",
                    LocStr.GetLocStr(2820),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("XStopOnStall",
                    LocStr.GetLocStr(2821),
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MinXPositionPhysical",
                    LocStr.GetLocStr(2761) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxXPositionPhysical",
                    LocStr.GetLocStr(2763) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeXPosition",
                    LocStr.GetLocStr(2702) + LECLibrary.DisplayStepsString,
                    ref instanceProperties);
            }
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LimitDebounce",
                LocStr.GetLocStr(3065) + LECLibrary.DisplayMillisecondsString,
                ref instanceProperties);
            
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeInitialVelocity",
                LocStr.GetLocStr(3061) + LECLibrary.DisplayStepSpeedString/*pps*/,
                ref instanceProperties);
            
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeSlewVelocity",
                LocStr.GetLocStr(3062) + LECLibrary.DisplayStepSpeedString/*pps*/,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeAccelerationSteps",
                LocStr.GetLocStr(3063) + LECLibrary.DisplayStepAccelString/*pss/s*/,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeDecelerationSteps",
                LocStr.GetLocStr(3064) + LECLibrary.DisplayStepAccelString/*pss/s*/,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeHysteresis",
                LocStr.GetLocStr(4378) + LECLibrary.DisplayStepsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HomeDebounce",
                LocStr.GetLocStr(3065) + LECLibrary.DisplayMillisecondsString,
                ref instanceProperties);

            // The remote address shows only for a Remote port, and the axis address names only for
            // USBDMC or Local ports.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RemoteIP",
                (CommPort == CommPort.Remote), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XAxisAddressName",
                (CommPort == CommPort.USBDMC) || (CommPort == CommPort.Local), ref instanceProperties);

            // The Y address needs both a local-style port and an XY table.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YAxisAddressName",
                ((CommPort == CommPort.USBDMC) || (CommPort == CommPort.Local)) && (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YMicrostepResolution",
                (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YCalibrationFactor",
                (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YHoldCurrent",
                (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YRunCurrent",
                (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            // Uses the capability flag, not EncoderEnable, so the option is hidden on hardware
            // without an encoder loop.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EncoderEnable",
                (encoderCapable), ref instanceProperties);

            // Encoder tuning fields show only while the encoder loop is enabled; the Y variants
            // also need an XY table.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XDeadband",
                (EncoderEnable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YDeadband",
                (EncoderEnable && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStallFactor",
                (EncoderEnable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStallFactor",
                (EncoderEnable && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XPositionMaintain",
                (EncoderEnable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YPositionMaintain",
                (EncoderEnable && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("XStopOnStall",
                (EncoderEnable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("YStopOnStall",
                (EncoderEnable && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            // Physical X limits are hidden when limit detection is None or the device is rotary.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinXPositionPhysical",
                (LimitDetection != LimitDetect.None && !(MotionType == DeviceMotorType.dmt_RotaryMotion)), ref instanceProperties);//to hide if rotary type

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxXPositionPhysical",
                (LimitDetection != LimitDetect.None && !(MotionType == DeviceMotorType.dmt_RotaryMotion)), ref instanceProperties);//to hide if rotary type

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MinYPositionPhysical",
                (LimitDetection != LimitDetect.None && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MaxYPositionPhysical",
                (LimitDetection != LimitDetect.None && MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);

            // Limit input settings only matter when some limit detection is active.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LimitInputMode",
                (LimitDetection != LimitDetect.None), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LimitDebounce",
                (LimitDetection != LimitDetect.None), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableSoftLimits",
                (LimitDetection != LimitDetect.None), ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HomeYPosition",
                (MotionType == DeviceMotorType.dmt_XYTable), ref instanceProperties);
       
            
            // Makes property grids query the descriptors again so the new names and visibility
            // take effect. Without it a grid that is already open keeps the old layout.
            TypeDescriptor.Refresh(this);
        }
        #endregion private functions

        #region internal functions

        /// <summary>
        /// returns the model name of this device
        /// default is default motion
        /// </summary>
        internal virtual string GetModelName()
        {
            // Derived device types override this to give their own model name.
            return "DefaultMotion";
        }

        /// <summary>
        /// copy over values from one device type to an existing device type
        /// </summary>
        /// <param name="obj">object to copy values from</param>
        internal virtual void Copy(BaseMotionDevice obj)
        {
            // Copies the fields directly, skipping setters, so values are taken over without
            // clamping or rejection, including limits that would otherwise reorder the clamps. The
            // cached instanceProperties are not copied, so ManageBrowsableProps must run again on
            // this object to match the new motion type and port.
            controllerType = obj.controllerType;
            commPort = obj.commPort;
            name = obj.name;
            motionType = obj.motionType;
            remoteIP = obj.remoteIP;
            xAxisAddressName = obj.xAxisAddressName;
            yAxisAddressName = obj.yAxisAddressName;
            xMicrostepResolution = obj.xMicrostepResolution;
            yMicrostepResolution = obj.yMicrostepResolution;
            xCalibrationFactor = obj.xCalibrationFactor;
            yCalibrationFactor = obj.yCalibrationFactor;
            xHoldCurrent = obj.xHoldCurrent;
            xRunCurrent = obj.xRunCurrent;
            yHoldCurrent = obj.yHoldCurrent;
            yRunCurrent = obj.yRunCurrent;
            enableSoftAbort = obj.enableSoftAbort;
            preambleOnConnect = obj.preambleOnConnect;
            encoderEnable = obj.encoderEnable;
            xDeadband = obj.xDeadband;
            yDeadband = obj.yDeadband;
            xStallFactor = obj.xStallFactor;
            yStallFactor = obj.yStallFactor;
            xPositionMaintain = obj.xPositionMaintain;
            yPositionMaintain = obj.yPositionMaintain;
            xStopOnStall = obj.xStopOnStall;
            yStopOnStall = obj.yStopOnStall;
            minXPositionPhysical = obj.minXPositionPhysical;
            maxXPositionPhysical = obj.maxXPositionPhysical;
            minYPositionPhysical = obj.minYPositionPhysical;
            maxYPositionPhysical = obj.maxYPositionPhysical;
            limitDetection = obj.limitDetection;
            limitInputMode = obj.limitInputMode;
            limitDebounce = obj.limitDebounce;
            enableSoftLimits = obj.enableSoftLimits;
            homeXPosition = obj.homeXPosition;
            homeYPosition = obj.homeYPosition;
            homingMethod = obj.homingMethod;
            homeDetection = obj.homeDetection;
            homeInputMode = obj.homeInputMode;
            homeInitialVelocity = obj.homeInitialVelocity;
            homeSlewVelocity = obj.homeSlewVelocity;
            homeAccelerationSteps = obj.homeAccelerationSteps;
            homeDecelerationSteps = obj.homeDecelerationSteps;
            homeHysteresis = obj.homeHysteresis;
            homeDebounce = obj.homeDebounce;
            maxInitialVelocity = obj.maxInitialVelocity;
            minInitialVelocity = obj.minInitialVelocity;
            maxSlewVelocity = obj.maxSlewVelocity;
            minSlewVelocity = obj.minSlewVelocity;
            maxRampSlope = obj.maxRampSlope;
            minRampSlope = obj.minRampSlope;
            maxDebounceTime = obj.maxDebounceTime;
            maxTimeout = obj.maxTimeout;
            maxXPositionController = obj.maxXPositionController;
            maxYPositionController = obj.maxYPositionController;
            minXPositionController = obj.minXPositionController;
            minYPositionController = obj.minYPositionController;
            stepsPerRev = obj.stepsPerRev;
            maxMicrostepResolution = obj.maxMicrostepResolution;
            minMicrostepResolution = obj.minMicrostepResolution;
            maxMoveDelay = obj.maxMoveDelay;
            minMoveDelay = obj.minMoveDelay;
            maxDeadband = obj.maxDeadband;
            minDeadband = obj.minDeadband;
            maxStallFactor = obj.maxStallFactor;
            minStallFactor = obj.minStallFactor;
            maxLinearAxes = obj.maxLinearAxes;
            maxRotaryAxes = obj.maxRotaryAxes;
            maxXYTableAxes = obj.maxXYTableAxes;
            maxTotalAxes = obj.maxTotalAxes;
            encoderCapable = obj.encoderCapable;
        }

        /// <summary>
        /// clones this object and returns it
        /// </summary>
        /// <returns></returns>
        internal virtual BaseMotionDevice Clone()
        {
            return null;
        }

        #endregion internal functions

        #endregion Public Properties


    }       
    
}
