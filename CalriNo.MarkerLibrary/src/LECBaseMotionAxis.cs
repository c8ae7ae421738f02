/*
 * Holds the settings for a one- or two-axis motion controller (X and Y), opens and closes its
 * link, and declares the hardware operations that controller-specific subclasses override.
 * InitializeConnections must run after MotionManagerOwner is set: it reads the owner's
 * ConnectionSession, connects either directly over TCP/IP or through a hub's remote COM port,
 * stores the result in thisConnection and marks both axes' configuration as invalid. Many property
 * setters also raise the X and/or Y init-invalid flags when they change drive settings, and
 * subclasses read those flags through the protected XInitInvalid and YInitInvalid properties.
 * Every virtual hardware method in this base returns cLECERR_SUCCESS without I/O, leaving any ref
 * arguments unchanged. Disconnect reverses the setup: ReleaseHardware runs first, then the COM
 * port is closed if that path was used, and the connection is handed back to ConnectivityManager.
 */
using System;
using System.Threading;
using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Base for controller-specific axes: subclasses override the virtual hardware methods and the
    /// virtual limit properties, while connection handling and settings storage live here.
    /// </summary>
    public class LECBaseMotionAxis
    {
        /// <summary>
        /// Must be set through MotionManagerOwner before InitializeConnections, because both
        /// connection paths read its ConnectionSession; on the TCP path a null owner throws
        /// NullReferenceException out of InitializeConnections, while on the COM path the exception
        /// is caught and reported as cLECERR_INVALID_RESPONSE.
        /// </summary>
        private MotionManager          motionManager;
        /// <summary>
        /// Stays null until a connection succeeds; Disconnect treats null as nothing to close and
        /// returns at once.
        /// </summary>
        private LECBaseConnectivity    thisConnection = null;
        //
        private bool                   xInitInvalid = true;
        /// <summary>
        /// Unlike the X flag, this one starts false (the C# default), so before
        /// InitializeConnections runs only X reads as invalid; both flags are set true once a
        /// connection succeeds.
        /// </summary>
        private bool                   yInitInvalid;
        //
        private string                 ipAddress = "0.0.0.0";
        /// <summary>
        /// Used only on the TCP/IP path; the COM path connects to the session's NodeIPAddress on
        /// the tcpCOMPortSpecial port and ignores ipAddress and ipPort.
        /// </summary>
        private int                    ipPort = 13000;
        //
        private int                    maxPhysicalXPosition;
        private int                    maxPhysicalYPosition;
        private int                    minPhysicalXPosition;
        private int                    minPhysicalYPosition;
        //
        private string                 xAxisAddressName     = "A";
        private string                 yAxisAddressName     = "";        
        //
        private CommPort               commPortType          = CommPort.RemoteCOMPortCommPort;
        /// <summary>
        /// Passed only to the TCP/IP Connect call; the COM port path does not use it.
        /// </summary>
        private bool                   preambleOnConnect     = false;
        private int                    maxControllerXPosition;
        private int                    minControllerXPosition;
        private int                    maxControllerYPosition;
        private int                    minControllerYPosition;
        /// <summary>
        /// Ranges for velocities, ramp slope, debounce, timeout, microstepping, move delay,
        /// deadband and stall factor; no method in this class reads them, and the matching setters
        /// below do not check values against them.
        /// </summary>
        private int                    maxInitialVelocity     = 5000000;
        private int                    minInitialVelocity     = 1;
        private int                    maxSlewVelocity        = 5000000;
        private int                    minSlewVelocity        = 1;
        private int                    maxRampSlope           = 1525878997;
        private int                    minRampSlope           = 91;
        private int                    maxDebounceTime        =  255;
        private int                    maxTimeout              = 1000;
        /// <summary>
        /// Defaults to 0 and is virtual, so a subclass can report a fixed value for its drive.
        /// </summary>
        private int                    stepsPerRev; 
        private int                    maxMicrostepResolution  = 256;
        private int                    minMicrostepResolution  = 1;
        private int                    maxMoveDelay            = 64500;
        private int                    minMoveDelay;
        private int                    maxDeadband             = 65000;
        private int                    minDeadband             = 0;
        private int                    maxStallFactor          = 65000;
        private int                    minStallFactor          = 0;
        //
        private int                    maxLinearAxes;
        private int                    maxRotaryAxes;
        private int                    maxXYTableAxes;
        private int                    maxTotalAxes;
        private bool                   encoderCapable          = false;
        //
        // Used to make sure that only one command to the controller at a time
        protected AutoResetEvent       openGate = new AutoResetEvent(true);
        //
        // Used as human readable identification
        private string                 axisName = "Default";
        private string                 controllerType = "";
        //
        // X axis calibration factor
        private double                 xKFactor = 10000;
        //
        // Y axis calibration factor
        private double                 yKFactor = 10000;
        // Invert x/y direction
        protected bool                 xInvert  = false;  // automatically set in CalibrationFactor Method
        /// <summary>
        /// Follows the sign of yKFactor only through the YCalibrationFactor setter; being
        /// protected, a subclass can also assign it directly without changing the factor.
        /// </summary>
        protected bool                 yInvert  = false;
        //
        private MotorType              motionType;
        //
        // Home method
        private HomeMethod             homingMethod       = HomeMethod.HomeHard1LimitStop;
        /// <summary>
        /// Changing home or limit detection, or either debounce, through its property invalidates
        /// both axes; changing the input modes does not.
        /// </summary>
        private HomeDetect             homeDetection      = HomeDetect.HomeSwitch;
        private LimitDetect            limitDetection     = LimitDetect.LimitOnlyOnAtPowerUp;
        private InputMode              homeInputMode      = InputMode.ActiveLow;
        private InputMode              limitInputMode     = InputMode.ActiveLow;
        /// <summary>
        /// Homing speeds, ramp step counts, hysteresis and home positions can be changed through
        /// their properties without raising any init-invalid flag.
        /// </summary>
        private int                    homeInitialVelocity = 100;
        private int                    homeSlewVelocity    = 500;
        private int                    homeAccelerationSteps = 100000;
        private int                    homeDecelerationSteps = 100000;
        private int                    homeDebounce;
        private int                    limitDebounce;
        private int                    homeHysteresis        = 100;
        private int                    homeXPosition         = 0;
        private int                    homeYPosition         = 0;
        //
        private bool                   enableSoftLimits      = false;
        private bool                   enableSoftAbort       = false;
        //
        private int                    xHoldCurrent        = 5;
        private int                    xRunCurrent         = 25;
        private int                    yHoldCurrent        = 5;
        private int                    yRunCurrent         = 25;
        /// <summary>
        /// Defaults to 256, the same as maxMicrostepResolution.
        /// </summary>
        private int                    xMicrostepResolution = 256;
        private int                    yMicrostepResolution = 256;
        //
        public int                     xDeadband         = 1;
        public int                     yDeadband         = 1;
        public int                     xStallFactor      = 15;
        public int                     yStallFactor      = 15;
        public bool                    xPositionMaintain = false;
        public bool                    yPositionMaintain = false;
        public bool                    xStopOnStall      = false;
        public bool                    yStopOnStall      = false;
        //
        private bool                   encoderEnable = false;

        /**
        *  Constructor.
        *  Create default MarkerAxis
        **/
        public LECBaseMotionAxis()
        {
        }

        /// <summary>
        /// Must be assigned before InitializeConnections; see motionManager.
        /// </summary>
        public MotionManager MotionManagerOwner
        {
            get { return motionManager; }
            set { motionManager = value; }
        }

        /// <summary>
        /// Read-only; null before any connection, and still null if the first Connect step of
        /// either path failed.
        /// </summary>
        public LECBaseConnectivity ThisConnection
        {
            get { return thisConnection; }
        }

        /// <summary>
        /// Protected so subclasses can read the flag to decide whether drive settings must be
        /// resent, and clear it afterwards.
        /// </summary>
        protected bool XInitInvalid
        {
            get { return xInitInvalid; }
            set { xInitInvalid = value;}
        }

        protected bool YInitInvalid
        {
            get { return yInitInvalid; }
            set { yInitInvalid = value; }
        }

        public int MaxPhysicalXPosition
        {
            get { return maxPhysicalXPosition; }
            set { maxPhysicalXPosition = value; }
        }

        public int MaxPhysicalYPosition
        {
            get { return maxPhysicalYPosition; }
            set { maxPhysicalYPosition = value; }
        }

        public int MinPhysicalXPosition
        {
            get { return minPhysicalXPosition; }
            set { minPhysicalXPosition = value; }
        }

        public int MinPhysicalYPosition
        {
            get { return minPhysicalYPosition; }
            set { minPhysicalYPosition = value; }
        }

        /// <summary>
        /// Disconnect switches on the current value rather than the one used when connecting, so
        /// changing this while connected changes which teardown steps run.
        /// </summary>
        public CommPort CommPortType
        {
            get { return commPortType; }
            set { commPortType = value; }
        }

        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value;}
        }

        public int IPPort
        {
            get { return ipPort; }
            set { ipPort = value; }
        }

        public bool PreambleOnConnect
        {
            get { return preambleOnConnect; }
            set { preambleOnConnect = value; }
        }

        public string XAxisAddressName
        {
            get { return xAxisAddressName; }
            set { xAxisAddressName = value; }
        }

        public string YAxisAddressName
        {
            get { return yAxisAddressName; }
            set { yAxisAddressName = value; }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the stored bound with one derived from its own
        /// controller.
        /// </summary>
        public virtual int MaxControllerXPosition
        {
            get { return maxControllerXPosition;  }
            set { maxControllerXPosition = value;}
        }

        public virtual int MinControllerXPosition
        {
            get { return minControllerXPosition;  }
            set { minControllerXPosition = value;}
        }

        public virtual int MaxControllerYPosition
        {
            get { return maxControllerYPosition; }
            set { maxControllerYPosition = value; }
        }

        public virtual int MinControllerYPosition
        {
            get { return minControllerYPosition;}
            set { minControllerYPosition = value;}
        }

        public virtual int MaxInitialVelocity
        {
            get { return maxInitialVelocity; }
            set { maxInitialVelocity = value;}
        }

        public int MinInitialVelocity
        {
            get { return minInitialVelocity; }
            set { minInitialVelocity = value; }
        }

        public virtual int MaxSlewVelocity
        {
            get { return maxSlewVelocity; }
            set { maxSlewVelocity = value; }
        }

        public int MinSlewVelocity
        {
            get { return minSlewVelocity; }
            set { minSlewVelocity = value; }
        }

        public virtual int MaxRampSlope
        {
            get { return maxRampSlope; }
            set { maxRampSlope = value; }
        }

        public virtual int MinRampSlope
        {
            get { return minRampSlope; }
            set { minRampSlope = value; }
        }

        public int MaxDebounceTime
        {
            get { return maxDebounceTime; }
            set { maxDebounceTime = value; }
        }

        public int MaxTimeout
        {
            get { return maxTimeout; }
            set { maxTimeout = value; }
        }

        public virtual int StepsPerRev
        {
            get { return stepsPerRev; }
            set { stepsPerRev = value; }
        }

        public int MaxMicrostepResolution
        {
            get { return maxMicrostepResolution; }
            set { maxMicrostepResolution = value; }
        }

        public int MinMicrostepResolution
        {
            get { return minMicrostepResolution; }
            set { minMicrostepResolution = value; }
        }

        public int MaxMoveDelay
        {
            get { return maxMoveDelay; }
            set { maxMoveDelay = value; }
        }

        public virtual int MinMoveDelay
        {
            get { return minMoveDelay; }
            set { minMoveDelay = value; }
        }

        public int MaxDeadband
        {
            get { return maxDeadband; }
            set { maxDeadband = value; }
        }

        public int MinDeadband
        {
            get { return minDeadband; }
            set { minDeadband = value; }
        }

        public int MaxStallFactor
        {
            get { return maxStallFactor; }
            set { maxStallFactor = value; }
        }

        public int MinStallFactor
        {
            get { return minStallFactor; }
            set { minStallFactor = value; }
        }

        public int MaxLinearAxes
        {
            get { return maxLinearAxes; }
            set { maxLinearAxes = value; }
        }

        public int MaxRotaryAxes
        {
            get { return maxRotaryAxes; }
            set { maxRotaryAxes = value; }
        }

        public int MaxXYTableAxes
        {
            get { return maxXYTableAxes; }
            set { maxXYTableAxes = value; }
        }

        public int MaxTotalAxes
        {
            get { return maxTotalAxes; }
            set { maxTotalAxes = value; }
        }

        public bool EncoderCapable
        {
            get { return encoderCapable; }
            set { encoderCapable = value; }
        }

        public string Name
        {
            get { return axisName; }
            set { axisName = value;}
        }

        public string ControllerType
        {
            get { return controllerType; }
            set { controllerType = value; }
        }

        /// <summary>
        /// Setting a negative factor also sets xInvert, e.g. -5000 gives xInvert = true and 0 gives
        /// false; this setter does not touch the init flags.
        /// </summary>
        public double XCalibrationFactor
        {
            get { return xKFactor; }
            set { xKFactor = value; xInvert = (xKFactor < 0); }
        }

        public double YCalibrationFactor
        {
            get { return yKFactor; }
            set { yKFactor = value; yInvert = (yKFactor < 0); }
        }


        public MotorType MotionType
        {
            get { return motionType; }
            set { motionType = value; }
        }

        public HomeMethod HomingMethod
        {
            get{ return homingMethod; }
            set{ homingMethod = value; }
        }

        /// <summary>
        /// Raises both axes' init flags, since detection applies to X and Y alike.
        /// </summary>
        public HomeDetect HomeDetection
        {
            get { return homeDetection; }
            set { homeDetection = value; XInitInvalid = true; YInitInvalid = true; }
        }

        public LimitDetect LimitDetection
        {
            get { return limitDetection; }
            set { limitDetection = value; XInitInvalid = true; YInitInvalid = true; }
        }

        /// <summary>
        /// Unlike HomeDetection, this setter leaves the init flags as they are.
        /// </summary>
        public InputMode HomeInputMode
        {
            get { return homeInputMode;  }
            set { homeInputMode = value;}
        }

        public InputMode LimitInputMode
        {
            get { return limitInputMode; }
            set { limitInputMode = value; }
        }

        public int HomeInitialVelocity
        {
            get { return homeInitialVelocity;  }
            set { homeInitialVelocity = value;}
        }

        public int HomeSlewVelocity
        {
            get { return homeSlewVelocity; }
            set { homeSlewVelocity = value; }
        }

        public int HomeAccelerationSteps
        {
            get { return homeAccelerationSteps;  }
            set { homeAccelerationSteps = value;}
        }

        public int HomeDecelerationSteps
        {
            get { return homeDecelerationSteps;  }
            set { homeDecelerationSteps = value;}
        }

        public int HomeHysteresis
        {
            get { return homeHysteresis;  }
            set { homeHysteresis = value;}
        }


        public int HomeXPosition
        {
            get { return homeXPosition;  }
            set { homeXPosition = value;}
        }

        public int HomeYPosition
        {
            get { return homeYPosition; }
            set { homeYPosition = value; }
        }

        public bool EnableSoftLimits
        {
            get { return enableSoftLimits; }
            set { enableSoftLimits = value; }
        }

        public bool EnableSoftAbort
        {
            get { return enableSoftAbort;  }
            set { enableSoftAbort = value;}
        }

        /// <summary>
        /// No range check against MaxDebounceTime; any int is stored and both axes are invalidated.
        /// </summary>
        public int HomeDebounce
        {
            get { return homeDebounce; }
            set { homeDebounce = value; XInitInvalid = true; YInitInvalid = true; }
        }

        public int LimitDebounce
        {
            get { return limitDebounce; }
            set { limitDebounce = value; XInitInvalid = true; YInitInvalid = true; }
        }

        /// <summary>
        /// Invalidates only the X axis; YHoldCurrent and YRunCurrent mirror this for Y.
        /// </summary>
        public int XHoldCurrent
        {
            get { return xHoldCurrent;  }
            set { xHoldCurrent = value; XInitInvalid = true;}
        }

        public int XRunCurrent
        {
            get { return xRunCurrent; }
            set { xRunCurrent = value; XInitInvalid = true; }
        }

        public int YHoldCurrent
        {
            get { return yHoldCurrent; }
            set { yHoldCurrent = value; YInitInvalid = true; }
        }

        public int YRunCurrent
        {
            get { return yRunCurrent; }
            set { yRunCurrent = value; YInitInvalid = true; }
        }

        public int XMicrostepResolution
        {
            get { return xMicrostepResolution;  }
            set { xMicrostepResolution = value; XInitInvalid = true;}
        }

        public int YMicrostepResolution
        {
            get { return yMicrostepResolution; }
            set { yMicrostepResolution = value; YInitInvalid = true; }
        }

        /// <summary>
        /// Stored without checking MinDeadband or MaxDeadband.
        /// </summary>
        public int XDeadband
        {
            get { return xDeadband;  }
            set { xDeadband = value; XInitInvalid = true;}
        }

        public int YDeadband
        {
            get { return yDeadband; }
            set { yDeadband = value; YInitInvalid = true; }
        }

        public int XStallFactor
        {
            get { return xStallFactor;  }
            set { xStallFactor = value; XInitInvalid = true;}
        }

        public int YStallFactor
        {
            get { return yStallFactor; }
            set { yStallFactor = value; YInitInvalid = true; }
        }

        public bool XPositionMaintain
        {
            get { return xPositionMaintain;  }
            set { xPositionMaintain = value; XInitInvalid = true;}
        }

        public bool YPositionMaintain
        {
            get { return yPositionMaintain; }
            set { yPositionMaintain = value; YInitInvalid = true; }
        }

        public bool XStopOnStall
        {
            get { return xStopOnStall;  }
            set { xStopOnStall = value; XInitInvalid = true;}
        }

        public bool YStopOnStall
        {
            get { return yStopOnStall; }
            set { yStopOnStall = value; YInitInvalid = true; }
        }

        /// <summary>
        /// Invalidates both axes; the value is not checked against EncoderCapable.
        /// </summary>
        public bool EncoderEnable
        {
            get { return encoderEnable;  }
            set { encoderEnable = value; XInitInvalid = true; YInitInvalid = true; }
        }

        /************************************************************************
        *  
        *  Method: initConnections(bool disconnectExisting)
        *  Purpose: 
        *  Input: NA
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public LECResponse InitializeConnections(bool disconnectExisting)
        {
            // Assigned only on the COM port path, where it carries that path's error code back
            // out.
            LECResponse response;

            // A CommPort value other than these two skips connecting entirely and still returns
            // success, leaving thisConnection as it was.
            switch (commPortType)
            {
                case (CommPort.RemoteTCPIPAddressCommPort):
                     // The existing connection is replaced only if disconnectExisting is passed on
                     // and honoured by ConnectivityManager; the last argument is the connect
                     // timeout passed through as 30000.
                     thisConnection = ConnectivityManager.Instance.Connect(disconnectExisting, this.motionManager.ConnectionSession.LocalIPAddress, ipAddress, ipPort, preambleOnConnect, 30000);
                     // Returns before the init flags are touched, so a failed connect leaves them
                     // as they were.
                     if (thisConnection == null)
                     {                        
                         return LECResponse.cLECERR_INVALID_IP_ADDRESS;
                     }
                     break;
                case (CommPort.RemoteCOMPortCommPort):
                    // Errors from the COM port sequence are returned unchanged, so the caller sees
                    // the specific step's code.
                    response = ConnectRemoteCOMPort(disconnectExisting);
                    if (response != LECResponse.cLECERR_SUCCESS)
                    {                        
                        return response;
                    }
                    break;
            }

            //Mark the Axis CfgPortion invalid to start
            this.XInitInvalid = true;
            // Reached only after a successful connect; every early error return above skips it.
            this.YInitInvalid = true;

            return LECResponse.cLECERR_SUCCESS;
        }
        

        /************************************************************************
        *  
        *  Method: ResetHardware()
        *  Purpose: Reset Distance Traveled and Error Counter
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse ResetHardware()
        {
            // Base version does nothing; subclasses that talk to a drive override it.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: InitializeHardware()
        *  Purpose: Perform Motor Initialization.
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse InitializeHardware()
        {
            // Base version performs no I/O and does not clear the init flags.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: ProvisionHardware()
        *  Purpose: Perform Hardware Initialization
        *  Input:           restoreDefaults -- Restore Drives to Factory Defaults
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse ProvisionHardware(MotorAxes motorAxis, bool restoreDefaults)
        {
            // Ignores motorAxis and restoreDefaults and reports success.
            return LECResponse.cLECERR_SUCCESS;
        }      

        
          

        /************************************************************************
        *  
        *  Method: Disconnect()
        *  Purpose: Shut down the connection 
        *  Input: None
        *  Output: None
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public void Disconnect()
        {
            // Guards against a call before any connection exists.
            if (thisConnection == null)
            {
                return;
            }

            // Runs first, while the connection is still open, so a subclass's cleanup can still
            // send commands.
            this.ReleaseHardware();
            switch (commPortType)
            {
                // A direct TCP/IP link needs no extra close command; only the ConnectivityManager
                // release below applies.
                case (CommPort.RemoteTCPIPAddressCommPort):
                    break;
                case (CommPort.RemoteCOMPortCommPort):
                    // Sends COM_CLOSE over the link before it is released; the reply is ignored.
                    this.DisconnectRemoteCOMPort();
                    break;
            }
            // thisConnection keeps its reference after this call, so ThisConnection does not
            // become null.
            ConnectivityManager.Instance.Disconnect(thisConnection);
        }

        /************************************************************************
        *  
        *  Method: releaseHardware()
        *  Purpose: perform any needed hardware cleanup before shutting everything down
        *  Input: None
        *  Output: None
        *  
        *  Comments: This method intentionally left blank in the base class 
        * 
        ***********************************************************************/
        protected virtual void ReleaseHardware()
        {
        }


        /************************************************************************
        *  
        *  Method: SendCommand()
        *  Purpose: To send the specified motion command to the PLC
        *  Input:       motorMotion -- target motor to be moved
        *  Input:       numXSteps -- number of steps to move in the X axis direction
        *  Input:       numYSteps -- number of steps to move in the Y axis direction
        *  Input:       initialVelocity -- initial velocity of request
        *  Input:       slewVelocity -- slew velocity of request
        *  Input:       accelSteps -- steps to accelerate 
        *  Input:       decelSteps -- steps to decelerate
        *  Input:       motorSettlingDelay -- amount of time in milliseconds to wait after move completes
        *  Output:      Integer -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse SendCommand(MoveMethod moveMethod,
                                       MotionSequence motorMotion,
                                       int numXSteps, int numYSteps,
                                       int initialVelocity, int slewVelocity,
                                       int accelSteps, int decelSteps,
                                       int motorSettlingDelay, bool waitForCompletion)
        {
            // Accepts every move parameter and sends nothing; subclasses build and send the actual
            // command and decide how waitForCompletion and motorSettlingDelay apply.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: Abort()
        *  Purpose: To Disable the controller. 
        *  Input: NA
        *  Output: NA
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual void Abort()
        {
        }



        /************************************************************************
        *  
        *  Method: resetCounters()
        *  Purpose: To Reset both motors' distance traveled counter and error counter
        *  Input: motorAxis -- which axis
        *  Output: Integer -- Error, if any
        *  
        *  Comments: 
        * 
        ***********************************************************************/
        public virtual LECResponse ResetCounters(MotorAxes motorAxis)
        {
            // Base version resets nothing and reports success for any axis.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: getMovingFlags()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetMovingFlags(ref bool xMovingFlag, ref bool yMovingFlag)
        {
            // The ref flags are left as the caller passed them, so callers see their own initial
            // values when this base version runs.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: getErrorCodes()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetErrorCodes(MoveMethod moveMethod, ref Int32 xError, ref Int32 yError,
                                         ref string xExtendedInfo, ref string yExtendedInfo)
        {
            // Leaves both error codes and both extended-info strings untouched.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: getHomedOnceFlags()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetHomedOnceFlags(ref bool xFlag, ref bool yFlag)
        {
            // Returns success without changing either flag.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: getInitFlags()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/       
        public virtual LECResponse GetInitFlags(ref bool xFlag, ref bool yFlag, ref string errorInfo)
        {
            // Leaves xFlag, yFlag and errorInfo untouched.
            return LECResponse.cLECERR_SUCCESS;
        }


        /************************************************************************
        *  
        *  Method: getStatus()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetStatus(ref int xPosition, ref int yPosition, ref int xStatus, ref int yStatus, ref int xIOState, ref int yIOState)
        {
            // None of the six ref values is written here; callers keep whatever they passed in.
            return LECResponse.cLECERR_SUCCESS;
        }
  
        /************************************************************************
        *  
        *  Method: GetProductID()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetProductID(ref string productID)
        {
            // productID is left as passed in.
            return LECResponse.cLECERR_SUCCESS;
        }

       

        /************************************************************************
        *  
        *  Method: GetDriveDetails()
        *  Purpose: 
        *  Input: None
        *  Output:      LECResponse -- response returned from each read or write operation
        *  
        *  Comments:
        * 
        ***********************************************************************/
        public virtual LECResponse GetDriveDetails(MotorAxes targetAxis, ref string modelName, ref string xInternalName, ref string yInternalName, ref string xPartNum, ref string yPartNum, ref string xSerialNum, ref string ySerialNum,
                                           ref string xFirmwareVersion, ref string yFirmwareVersion)
        {
            // None of the drive detail strings is filled in by this base version.
            return LECResponse.cLECERR_SUCCESS;
        }
             

        /************************************************************************
        *  
        *  Method: ConnectRemoteCOMPort()
        *  Purpose: 
        *  Input: NA
        *  Output: Integer -- Error, if any
        *  
        *  Comments:
        * 
        ***********************************************************************/
        private LECResponse ConnectRemoteCOMPort(bool disconnectExisting)
        {
            // Overwritten by each SendLine call with that request's reply.
            string inputLine;
            LECResponse response;

            // Cleared first so that a Connect that throws or returns null leaves no earlier
            // connection in place.
            thisConnection = null;
            try
            {
                // Connects to the session's node address on the fixed special port; the TCP path's
                // preamble flag and timeout are not passed here.
                thisConnection = ConnectivityManager.Instance.Connect(disconnectExisting, this.motionManager.ConnectionSession.LocalIPAddress, this.motionManager.ConnectionSession.NodeIPAddress, (int)TCPPortIndex.tcpCOMPortSpecial);
                if (thisConnection == null)
                {
                    return LECResponse.cLECERR_INVALID_IP_ADDRESS;
                }

                // Get COM3 Slot ID
                string outCommand = Convert.ToString((int)(BroadcastCommands.GET_SLOTS
                                                         | ObjectsBroadcast.OBJECT_PACKAGE
                                                         | ObjectsBroadcast.OBJECT_HUB));


                // Each request is an integer built by OR-ing a command code with object flags and
                // sent as decimal text; this first request gets a 20000 timeout, the next one only
                // 2000.
                response = thisConnection.SendLine(outCommand, out inputLine, true, 20000);
                // Each failed step releases the half-built connection before returning, so no open
                // link is left behind.
                if (response != LECResponse.cLECERR_SUCCESS)
                {
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return response;
                }

                // The slot ID is the third comma-separated field, so a reply with fewer than three
                // fields is rejected here.
                string[] inputLineArray = inputLine.Split(',');
                if (inputLineArray.Length < 3)
                {
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return LECResponse.cLECERR_INVALID_RESPONSE;
                }
                   
                string p1 = inputLineArray[2];
                // An empty slot field is reported as cLECERR_INVALID_IP_ADDRESS rather than as an
                // invalid response.
                if (p1.Length == 0)
                {
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return LECResponse.cLECERR_INVALID_IP_ADDRESS;
                }

                // Get current client I.D.
                outCommand = Convert.ToString((int)(BroadcastCommands.GET_CLIENT_ID
                                                         | ObjectsBroadcast.OBJECT_PACKAGE
                                                         | ObjectsBroadcast.OBJECT_HUB));

                response = thisConnection.SendLine(outCommand, out inputLine, true, 2000);
                if (response != LECResponse.cLECERR_SUCCESS)
                {
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return response;
                }

                string[] inputLineArray2 = inputLine.Split(',');
                // No field-count check here, so a reply with fewer than three fields throws
                // IndexOutOfRangeException, which the catch below turns into
                // cLECERR_INVALID_RESPONSE.
                string p2 = inputLineArray2[2];
                if (p2.Length == 0)
                {
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return LECResponse.cLECERR_INVALID_IP_ADDRESS;
                }

                // Open COM port with current clientID on slot COM3
                outCommand = Convert.ToString((int)((BroadcastCommands.COM_OPEN | ObjectsBroadcast.OBJECT_SLOT)) + "," + p1 + "," + p2); 
                // The open request is the COM_OPEN | OBJECT_SLOT code followed by the slot ID and
                // client ID, e.g. code,slot,client; only the response code is checked, not the
                // reply text.
                response = thisConnection.SendLine(outCommand, out inputLine, true, 3000);
                if (response != LECResponse.cLECERR_SUCCESS)
                {
                    // Any failure from this step is reported as cLECERR_COM_OPEN_FAILED, replacing
                    // the code SendLine returned.
                    ConnectivityManager.Instance.Disconnect(thisConnection);
                    return LECResponse.cLECERR_COM_OPEN_FAILED;
                }
            }
            catch (Exception)
            {                
                // Covers any exception in the sequence, including from Connect itself, in which
                // case thisConnection is still null when passed here.
                ConnectivityManager.Instance.Disconnect(thisConnection);
                return LECResponse.cLECERR_INVALID_RESPONSE;
            }

            // The connection remains open in thisConnection for later commands and for Disconnect.
            return LECResponse.cLECERR_SUCCESS;
        }

        /************************************************************************
        *  
        *  Method: DisconnectRemoteCOMPort()
        *  Purpose: 
        *  Input: NA
        *  Output: Integer -- Error, if any
        *  
        *  Comments:
        * 
        ***********************************************************************/
        private void DisconnectRemoteCOMPort()
        {
            // COM_CLOSE is sent as the bare command code, with no object flags, slot or client ID.
            string outCommand = Convert.ToString((int)BroadcastCommands.COM_CLOSE);
            string inputLine;
            // The response code and reply are ignored, so Disconnect goes on to release the
            // connection even if the close fails.
            thisConnection.SendLine(outCommand, out inputLine, true, 3000);
        }
    }
}
