using System;
using System.Linq;
using System.Resources;

namespace CalriNo.LECDefinitions
{
    /// <summary>
    /// Hit-test codes are explicit 0 to 22, so stored or compared integers keep their meaning.
    /// NoHit is 0, which makes it the default of an unset field.
    /// </summary>
    public enum HitTestResult
    {
        NoHit = 0, UnselectedObject = 1, ScreenGroup = 2, ObjectGroup = 3,
        VectorNode = 4, BeginInflectionNode = 5, InflectionNode = 6, EndInflectionNode = 7, VectorSegment = 8,
        HandleLeftBottom = 9, HandleLeftMiddle = 10, HandleLeftTop = 11,
        HandleMiddleTop = 12, HandleRightTop = 13, HandleRightMiddle = 14,
        HandleRightBottom = 15, HandleMiddleBottom = 16, HandleLeft = 17,
        HandleCenter = 18, HandleRight = 19, HandleTop = 20, HandleBottom = 21,
        HandleRotate = 22
    }

    /// <summary>
    /// HomeDetect values are fixed at 0 to 2. default(HomeDetect) is HomeHighActive.
    /// </summary>
    public enum HomeDetect
    {
        HomeHighActive = 0,
        HomeLowActive = 1,
        HomeToIndex = 2
    }

    /// <summary>
    /// HomeMethod members are numbered implicitly from 0 in declaration order. Inserting or
    /// reordering a member renumbers every later one.
    /// </summary>
    public enum HomeMethod
    {
        SlewMinusCreepPlus,
        SlewMinusCreepMinus,
        SlewPlusCreepMinus,
        SlewPlusCreepPlus,
        RunToPlusLimit,
        RunToMinusLimit
    }

    public enum EVRARIAMarkOptimize
    {
        imo_Speed, imo_Default, imo_Quality
    }

    public enum EVRARIAOperatingMode
    {
        om_PULSED, om_CW, om_QCW, om_PULSEGATE
    };

    public enum EVRARIAPathElement
    {
        evraria_Vectors, evraria_Points, evraria_Circles, evraria_Spirals
    };

    /// <summary>
    /// ls_OK is 1 and ls_TemperatureAlarm is 0, so an unset or zeroed laser state reads as a
    /// temperature alarm, not as OK.
    /// </summary>
    public enum EVRARIA_YLP_LaserState
    {
        ls_TemperatureAlarm = 0, ls_OK = 1, ls_BackReflection = 2, ls_SystemAlarm = 3, ls_PowerSupplyAlarm = 4, ls_LaserNotReady = 5
    };


    public enum ImageMirror
    {
        im_None, im_X, im_Y
    }

    public enum ImageSource
    {
        CurrentImage, SourceFile
    }

    public enum ImageType
    {
        itVector, itDot, itCircle, itSpiceText, itPoint,
        itDotCircle, itBmp, itBmpCircle, itSpiral, itPolyline
    }

    public enum InputMode
    {
        InputDefault, Sourcing, Sinking
    }

    public enum InvokeState
    {
        Completed, Timeout, InvokeFailed
    }

    /// <summary>
    /// Members are distinct powers of two (1 to 256), but the enum has no [Flags]. ToString on a
    /// combined value therefore prints the number, not the member names. JustifyNone is 0.
    /// </summary>
    public enum Justification
    {
        JustifyNone = 0, TopLeft = 1, TopCenter = 2, TopRight = 4,
        CenterLeft = 8, Center = 16, CenterRight = 32, BottomLeft = 64,
        BottomCenter = 128, BottomRight = 256
    }

    /// <summary>
    /// LECFileLocation is numbered implicitly: Flash 0, USB 1, Network 2.
    /// </summary>
    public enum LECFileLocation
    {
        Flash, USB, Network
    }

    public enum LECFileType
    {
        Firmware, Bootloader, Job, Font, Profile, Laser, Lens, Log
    }

    /// <summary>
    /// Implicit numbering from 0. Every member after an insertion point shifts by one, so stored
    /// integer values depend on this order.
    /// </summary>
    public enum LECFolderLocation
    {
        ExecutingFolder, UserAppDataFolder, FlashApp, FlashDriver, FlashCERoot, USBRoot,
        InMemory, PCJob, PCDefaultJob, FlashDefaultJob, FlashJob, FlashJobInteractive,
        USBJob, NetworkJob,
        PCProfile, FlashProfile, USBProfile, NetworkProfile,
        PCFont, FlashFont, PCConfigRoot, PCLaser, PCLens, PCMotion, PCLog,
        PCGraphics, PCPCIeDatabase, PCHelp, FlashConfig, WebSiteOEM, WebSiteCustom, WebSiteOS,
        RAMCERoot, RAMTemp
    }

    /// <summary>
    /// Regular is 0, so HasFlag(Regular) is true for every value. Test for regular style with
    /// equality to Regular instead. Bold | Italics is 3.
    /// </summary>
    [Flags]
    public enum LECFontStyle
    {
        Regular = 0, Bold = 1, Italics = 2
    }

    /// <summary>
    /// Job event codes are implicit, from je_RuntimeError = 0 up to je_HomeMotionError = 35. Adding
    /// a member in the middle renumbers the rest.
    /// </summary>
    public enum LECJobEvents
    {
        je_RuntimeError,
        je_DeviceConnecting, je_BeginLaserUpload, je_BeginLensUpload,
        je_BeginSurfaceContourBuilding, je_BeginSurfaceContourUpload,
        je_WaitForIOSent, je_BeginJobSent, je_EndJobSent,
        je_BeginObjectSent, je_EndObjectSent, je_BeginObjectCell,
        je_ObjectBuilding, je_ObjectInvalid,
        je_BeginObjectFill, je_ObjectFillProgress, je_ObjectFillCompleted, je_ObjectFillError,
        je_PreviewBuilding, je_PreviewExecuting,
        je_RequestString, je_RequestUIMessage, je_RequestUIMessageCustom, je_RequestTextMergeStart,
        je_BeginOpenWLJFile, je_EndOpenWLJFile,
        je_MissingFileNotification, je_MissingFontNotification, je_ProgressUpdate,
        je_InitMotionConnectionsBegin, je_InitMotionConnectionsError,
        je_InitMotionControllersBegin, je_InitMotionControllersError,
        je_HomeMotionRequest, je_HomeMotionComplete, je_HomeMotionError
    }

    public enum LECMotionEvents
    {
        me_InitializeConnections,
        me_InitializeControllers,
        me_Start,
        me_StatusUpdate,
        me_Complete,
        me_RuntimeError
    }

    /// <summary>
    /// Versions are numbered in ascending release order, so ordering comparisons (&lt;, &gt;)
    /// between members follow release order. vPlatformLast is the highest value and sits past every
    /// real version.
    /// </summary>
    public enum LECPlatformVersion
    {
        /// <summary>
        /// vDefault is 0, the value of an unset field, and sorts below every listed version.
        /// </summary>
        vDefault,
        v1_5_2, v1_5_3, v1_5_4, v1_5_5, v1_5_6, v1_5_7,
        v6_0_3, v6_0_4, v6_0_5, v6_0_6, v6_0_7, v6_0_8,
        v7_0_1, v7_0_2, v7_0_3, v7_0_4, v7_0_5, v7_0_6, v7_0_7, v7_0_8, v7_0_9,
        v7_1_1, v7_1_2, v7_1_3,
        v7_2_1,
        v8_0_1,
        /// <summary>
        /// vPlatformLast stays last so that it bounds the range. New versions go above it.
        /// </summary>
        vPlatformLast
    }

    /// <summary>
    /// Response codes are grouped in numeric bands: general 0-92, job 100-133, object and later
    /// groups 200-251, config file format 300-315, EVRARIA and motion libraries 400-411. Success is 0.
    /// Values are explicit, so members can be added within a band without renumbering.
    /// </summary>
    public enum LECResponse
    {
            Success = 0, JobIdle = 1, Busy = 2, NoJob = 3, InControl = 4, NotInControl = 5,
            OK = Success, LEC_OK = Success, No_Error = Success, LEC_SUCCESS = Success, REP_SUCCESS = Success, None = Success,
            LicenseUnavailable = 6, LicenseAccessDenied = 7, BadCommand = 8, BadArg = 9, ArgOutOfRange = 10,
            UnknownTimeZone = 11, TimeZoneError = 12, BadConversion = 13, RegistryError = 14,
            TimeZoneFileError = 15, ResetInterlock = 16, ListNotOpen = 17, ListAlreadyOpen = 18, BadData = 19,
            LEC_LIST_ID_ERROR = BadArg, LEC_LIST_EMPTY = NoData,
            APIException = 20, JobAborting = 21, FPGALoadFail = 22, JobManagerInitFail = 23, LaserLoadFail = 24,
            LensLoadFail = 25, PMLoadFail = 26, MotionLoadFail = 27, HostManagerInitFail = 28, InvalidIPAddress = 29,
            DataUnknown = 30, BadChecksum = 31, NetworkShareNotConnected = 32,
            WNetAddConnectionFail = 33, UnknownNetworkError = 34, APICommandTimeout = 35,
            ExternalProcessFail = 36, DLLLoadFail = 37, NoAdapter = 38,
            PROG_MEM_ERROR = ExternalProcessFail, REP_LAUNCH_HELP_FAILED = ExternalProcessFail,
            NO_VALID_ADAPTER = NoAdapter, NO_NET_ADAPTER = NoAdapter,
            AddIPAddressFailure = 39, BadAPIResponse = 40, CannotCreateSocket = 41, CannotConnectSocket = 42,
            Not_Connected = CannotConnectSocket,
            CannotGetFPGABufInfo = 43, CannotGetFPGABuf = 44, CannotWriteFPGABuf = 45, FPGAException = 46,
            FTPConnectionError = 47, FileAlreadyExists = 48, UnknownOS = 49, SocketException = 50,
            Communication_Failed = SocketException,
            LEC_COMMS_ERROR = SocketException,
            ProcessTimeout = 51, DeviceNotFound = 52, LoginInProgress = 53, APIClientInControl = 54,
            LEC_ERROR_NO_PRINTDEST = DeviceNotFound,
            LEC_BAD_BELVEVO_NAME = DeviceNotFound,
            StreamClientInControl = 55, CannotConnectToAPI = 56, ReadFail = 57, StreamBufferFull = 58,
            ERROR_RECEIVING = ReadFail,
            NoConfigRecord = 59, OperationCanceled = 60, NoData = 61, InitializationError = 62,
            FailToCreateServiceThread = 63, CannotOpenDevice = 64, SegmentFull = 65, 
            MarkerLibraryNotInitialized = 66, RingBufferNotInitialized = 67, AccessDenied = 68,
            RequiresUACElevation = 69, NotAllowed = 70, NoLaserConfig = 71, NoLensConfig = 72,
            OutOfMemory = 73, LensTableNotFound = 74, HostInControlInitError = 75, NoBytesRead = 76,
            No_Response = NoBytesRead,
            WritePending = 77, NoLicenseContainer = 78, WIBUServerError = 79, ServerNotFound = 80,
            TemporarilyUnreachable = 81, ServerFormatError = 82, ClientError = 83, NoPen = 84, RegistryKeyNotFound = 85,
            NoPixels = 86, BufferOverrun = 87, LicenseKeyAlreadyUsed = 88, PastEndOfFile = 89, FileIsReadOnly = 90,
            /// <summary>
            /// 93 to 99 are unassigned. The job band starts at 100.
            /// </summary>
            NetworkShareNotAssigned = 91, COMPortNotAssigned = 92,

            //Job
            NoFilesFound = 100, NoDrive = 101, JobAlreadyLoaded = 102, TooManyObjects = 103, NoObject = 104,
            JobException = 105, NotInHostControl = 106, WrongHostType = 107, ErrorJobBusy = 108, NoActiveJob = 109,
            ErrorSoftware = 110, LoadFail = 111, NoObjects = 112, WriteFail = 113, JobFileFormat = 114,
            LEC_ERROR_PRINT = WriteFail,
            FileException = 115, UnknownObject = 116, UnknownType = 117, NotSupported = 118, NotAvailable = 119,
            FPGADataFail = 120, FileNotFound = 121, FileCreationError = 122, WriteFileFail = 123, PathNotFound = 124,
            FILE_NOT_FOUND = FileNotFound,
            NotInCacheMode = 125, NotWaitingForStartMark = 126, MotionNotHomed = 127, No3DModel = 128,
            /// <summary>
            /// 134 to 199 are unassigned.
            /// </summary>
            ProjectionError = 129, LoadCancel = 130, MissingGraphic = 131, NoPreviewObject = 132, NotReady = 133,

            //Object
            NoProperties = 200, ObjectException = 201, JobAbort = 202, NoFontResource = 203, NoOverride = 204, ExternalEnableDenied = 205,

            //Port
            CannotCreatePort = 206, CannotOpenPort = 207, PortNotOpen = 208, PortTimeout = 209, WrongPortNumber = 210,
            INVALID_CONNECTION = PortNotOpen,

            //Vector
            WrongObjectType = 211, AxisNotConfigured = 212, TextBufferOverrun = 213,

            //Barcode
            InvBarcodeStringValue = 214, InvBarcodeStringLength = 215, InvBarcodeNarrowWidth = 216, InvBarcodeWidthReduce = 217,
            InvBarcodeECC = 218, BarcodeOutOfMemory = 219, BarcodeUnknownError = 220, BarCodeException = 221, NoVectors = 222,

            //Configuration Errors
            BadMotionResponse = 223, MotionDriverNotFound = 224, MotionDeviceNotFound = 225, EncoderNotFound = 226,
            InvStringValue = 227, MotionControllerNotFound = 228, MotorNotProvisioned = 229, RuntimeMotionError = 230,

            //AddObject Errors
            ObjectOutOfBounds = 231, InvVersion = 232, NoOutline = 233, NoBitmapData = 234, CellIndexOutOfRange = 235,
            NoFrameVectors = 236, FillNotPossible = 237, SkipObject = 238, MergeFileIndexOutOfRange = 239,
            GraphicFileFormat = 240, EmbeddedElementsNotSupported = 241, DaVinciLibraryException = 242, StringExceedsFrame = 243,
            StreamNotOpen = 244, StreamSizeMismatch = 245, NoBarcodeResource = 246, MarkOutlineDisabled = 247,
            MarkFillDisabled = 248, InvalidPosition = 249, ModelOutOfRange = 250, InvBarcodeSupplementalLength = 251,

            //Config file format
            ConfigBadFormat = 300,
            LensConfigBadFormat = 301, LensTableBadFormat = 302, LaserConfigBadFormat = 303, MotionConfigBadFormat = 304,
            AdminConfigBadFormat = 305, ControllerConfigBadFormat = 306, GlobalConfigBadFormat = 307, RequiresNewIPAddress = 308,
            RequiresDeviceIPAddressChange = 309, IncompatibleDriverVersion = 310, WNetConnectionLost = 311,
            WNetCancelConnectionFail = 312, WrongConfigType = 313, MultipleConnectionsNotAllowed = 314,
            /// <summary>
            /// 316 to 399 are unassigned.
            /// </summary>
            WrongDeviceType = 315,
            
            //EVRARIA Laser Errors
            EVRARIARegistryKeyNotFound = 400, EVRARIALaserLibNotFound = 401, EVRARIAScanPackNotFound = 402,
            EVRARIALaserLibLoadFail = 403, EVRARIAScanPackLoadFail = 404, IPGXMLFormatError = 405,
            IPGXMLMotionConfigError = 406, EVRARIAIncompatibleScanPack = 407, EVRARIAIncompatibleLaserLib = 408,
            MotionLibNotFound = 409, MotionLibLoadFail = 410, IncompatibleMotionLib = 411
    }

    public enum LPCProjectionModes
    {
        lpc_ZProjection,
        lpc_PolarWrapping,
        lpc_CylindricalProjection
    }

    /// <summary>
    /// The values are plain integers (1, 5, 50, 500) with no unit shown here. 0 is not a member, so
    /// default(LaserTiming) matches no named timing.
    /// </summary>
    public enum LaserTiming
    {
        //Discrete Laser Timing
        lt_UltraHigh = 1, lt_High = 5, lt_Medium = 50, lt_Low = 500
    }

    public enum LaserType { PWM, Discrete }

    /// <summary>
    /// Value 3 is kept as lst_Unused, so the focus-shifter codes from 4 up keep their numbers.
    /// </summary>
    public enum LensSystemType
    {
        lst_fTheta = 0,
        lst_PostObjective = 1,
        lst_Raylase_FocusShifter = 2,
        lst_Unused = 3,
        lst_Scanlab_FocusShifter = 4,
        lst_Optotune_FocusShifter = 5,
        lst_FARO_FocusShifter = 6
    }

    public enum LimitDetect { LimitsIgnore, LimitsHighActive, LimitsLowActive }

    public enum LocationOrigin1D
    {
        lolcr_Left,
        lolcr_Center,
        lolcr_Right
    }

    public enum LocationOrigin2D
    {
        lo_Center, lo_BottomLeft, lo_CenterLeft, lo_TopLeft, lo_TopCenter,
        lo_TopRight, lo_CenterRight, lo_BottomRight, lo_BottomCenter
    }

    public enum LogicMode { LogicAND, LogicOR }

    public enum LoginLevel
    {
        ll_Default, ll_User, ll_Technician, ll_Administrator
    }

    public enum MOTFJobSpacingMode
    {
        WaitStartMark, WaitStartMarkWaitDistance, WaitEncoderDistance
    }

    /// <summary>
    /// Members equal the Micro QR symbol number: M1 = 1 up to M4 = 4. 0 requests automatic
    /// selection.
    /// </summary>
    public enum MicroQRVersion
    {
        mqr_Version_Automatic = 0,
        mqr_M1 = 1,
        mqr_M2 = 2,
        mqr_M3 = 3,
        mqr_M4 = 4
    }

    public enum MissingCharOption { mco_UseDefaultChar, mco_UseSpaceChar, mco_NoChar }

    public enum MotionControllerType
    {
        mct_IMSMDrivePlus,
        mct_LECDrive,
        mct_MAXnet,
        mct_CustomMotion
    }

    /// <summary>
    /// XFirst is pinned to 1 and the following members count on, giving YFirst 2, Simultaneous 3,
    /// StepAndRepeat 4 and Rotation 5.
    /// </summary>
    public enum MotionSequence
    {
        MotionDisabled = 0,
        XFirst = 1, YFirst, Simultaneous, StepAndRepeat, Rotation
    }
    
    public enum MotionSystemType { mt_Discrete, mt_VirtualCanvas }

    /// <summary>
    /// MotorAxes works as bits, with Axes_Both = Axes_X | Axes_Y = 3, but has no [Flags], so Both
    /// prints by its own name.
    /// </summary>
    public enum MotorAxes
    {
        Axes_None = 0,
        Axes_X = 1,
        Axes_Y = 2,
        Axes_Both = 3
    }

    public enum MotorControllerType
    {
        MotorControllerType_None, MotorControllerType_PCI, MotorControllerType_Lec, MotorControllerType_USB
    }

    public enum MotorStatus { MotorIdle, Moving, ConstantVelocity }

    /// <summary>
    /// DefaultMotion is -1 while LinearMotion is 0, so default(MotorType) is LinearMotion, not
    /// DefaultMotion.
    /// </summary>
    public enum MotorType
    {
        DefaultMotion = -1,
        LinearMotion = 0,
        RotaryMotion = 1,
        XYTable = 2
    }
    
    public enum MouseMode
    {
        Arrow, ZoomMouse, Pan, PanEdit, NodeEdit, InflectionEdit, Previous
    }

    /// <summary>
    /// Absolute through Stop are 1 to 4 and the continuous moves 5 to 8. These match the numbers of
    /// TwoAxisMoveMethod; MoveDisabled 0 exists only here.
    /// </summary>
    public enum MoveMethod
    {
        MoveDisabled = 0,
        Absolute = 1, Relative, Home, Stop,
        ContinuousXPlusYPlus = 5, ContinuousXMinusYMinus, ContinuousXPlusYMinus, ContinuousXMinusYPlus
    }

    /// <summary>
    /// Vector objects run from 0 to 10 and control objects start at 11. The remaining IDs are
    /// sparse: 12-99, 101, 102 and 106 are unassigned, and ot_FPGAGeneric = 100 is declared last
    /// but sorts before the UI objects.
    /// </summary>
    public enum NativeObjID
    {
        /* Vector Objects */
        ot_Polyline = 0, ot_Barcode, ot_Font, ot_Bitmap, ot_Vector,
        ot_Drill, ot_Line, ot_Polygon, ot_Rect, ot_RoundedRect, ot_Spiral,

        /* Control Objects */
        ot_LoopControl = 11,

        /* UI Objects*/
        ot_UI = 103, ot_WinCEShell = 104, ot_SmartCamera = 105,
        ot_LaserControl = 107, ot_SetPort = 108, ot_TimeDelay = 109,
        ot_WaitPort = 110, ot_Alignment = 111, 
        
        ot_RS232Port = 112, ot_CANPort = 113, ot_LANPort = 114,

        /* Motion Objects */
        ot_RotaryMotion = 115, ot_LinearMotion = 116, ot_XYMotion = 117,

        /* FPGA Objects */
        ot_FPGAGeneric = 100
    }

    public enum PDF417Compaction
    {
        pdf417_Automatic_EBN = 0,
        pdf417_Automatic_EB = 1,
        pdf417_EXC = 2,
        pdf417_Binary = 3,
        pdf417_Numeric = 4
    }

    /// <summary>
    /// Each member equals its PDF417 security level, 0 to 9, so casting to int gives the level.
    /// </summary>
    public enum PDF417Security
    {
        pdf417_Security0 = 0, pdf417_Security1 = 1, pdf417_Security2 = 2, pdf417_Security3 = 3,
        pdf417_Security4 = 4, pdf417_Security5 = 5, pdf417_Security6 = 6, pdf417_Security7 = 7,
        pdf417_Security8 = 8, pdf417_Security9 = 9
    }

    public enum ParametersViewMode
    {
        pvm_Vectors, pvm_Dots, pvm_Bitmap
    }

    public enum PassMode
    {
        MarkOnce, MarkMultiple, TwoPass, ThreePass, FourPass,
        FivePass, SixPass, SevenPass, EightPass
    }

    public enum PathElement { ft_Vectors, ft_Points, ft_Circles, ft_Spirals, ft_CustomPath }

    public enum PolylineFillMode { pfm_Objects, pfm_Polygons }

    public enum PortAction { SetLow = 0, SetHigh = 1, Pulse = 2, SetWord = 3 }

    public enum PortDataAssignment { da_LaserPower, da_Supplemental }

    /// <summary>
    /// Each value is the grid point count per side: 65 = 2^6+1, 129 = 2^7+1, 257 = 2^8+1.
    /// </summary>
    public enum ProjectionGridDimension
    {
        pgd_65 = 65,
        pgd_129 = 129,
        pgd_257 = 257
    }

    /// <summary>
    /// L=0, M=1, Q=2, H=3, in ascending order of error-correction level.
    /// </summary>
    public enum QRCodeECC
    {
        qr_ECC_L = 0,
        qr_ECC_M = 1,
        qr_ECC_Q = 2,
        qr_ECC_H = 3
    }

    public enum QRCodeEncodeMode
    {
        qr_Numeric = 0,
        qr_Alphanumeric = 1,
        qr_Binary = 2,
        qr_Kanji = 3
    }

    /// <summary>
    /// There is no member 0 (Model2 is 1), so default(QRCodeModel) is undefined.
    /// </summary>
    public enum QRCodeModel
    {
        qr_Model2 = 1,
        qr_MicroQR = 2
    }

    /// <summary>
    /// qr_Version1 is 1 and the rest count on implicitly, so the integer value equals the QR
    /// version (1-40). 0 means automatic.
    /// </summary>
    public enum QRCodeVersion
    {
        qr_Version_Automatic = 0,
        qr_Version1 = 1, qr_Version2, qr_Version3, qr_Version4, qr_Version5,
        qr_Version6, qr_Version7, qr_Version8, qr_Version9, qr_Version10, 
        qr_Version11, qr_Version12, qr_Version13, qr_Version14, qr_Version15, 
        qr_Version16, qr_Version17, qr_Version18, qr_Version19, qr_Version20, 
        qr_Version21, qr_Version22, qr_Version23, qr_Version24, qr_Version25, 
        qr_Version26, qr_Version27, qr_Version28, qr_Version29, qr_Version30, 
        qr_Version31, qr_Version32, qr_Version33, qr_Version34, qr_Version35, 
        qr_Version36, qr_Version37, qr_Version38, qr_Version39, qr_Version40
    }

    public enum RasterMode { erm_SingleDirectionRaster, erm_BidirectionalRaster, erm_SyncMotionAxis }
    
    /// <summary>
    /// rae_None is 0 implicitly. From rae_TakeHostControl onward the values continue from 2, so
    /// TakeHostControl is 3.
    /// </summary>
    public enum RemoteAPIEvent
    {
        rae_None,
        rae_SocketConnect = 1,
        rae_SocketDisconnect = 2,
        rae_TakeHostControl,
        rae_ReleaseHostControl,
        rae_NewJob,
        rae_LoadNetworkJob,
        rae_MakeJobActive,
        rae_SaveNetworkJob,
        rae_RemoveJob,
        rae_ClearJobList,
        rae_NewObject,
        rae_RemoveObject,
        rae_ObjectInvalid,
        rae_AllObjectsInvalid,
        rae_ObjectPreview
    }

    /// <summary>
    /// Values are the rotation in degrees, so a cast to int gives the angle directly.
    /// </summary>
    public enum RestrictedRotation { RR_Zero = 0, RR_Ninety = 90, RR_OneEighty = 180, RR_TwoSeventy = 270 }

    public enum RuntimeUpdateMode { um_UpdateFirstThenMark, um_MarkFirstThenUpdate}

    public enum SC1PortAction { sc1_SetLow, sc1_SetHigh }

    public enum SC1TriggerMode { SC1_StartMarkDisabled, SC1_Edge }

    /// <summary>
    /// sc1PortStartMark is 0 and the user inputs are 1 to 4.
    /// </summary>
    public enum SC1UserInputPort
    { sc1PortStartMark = 0, sc1PortUserIn1, sc1PortUserIn2, sc1PortUserIn3, sc1PortUserIn4 }

    /// <summary>
    /// Output ports start at 1, so 0 is not a member and default(SC1UserOutputPort) names no port.
    /// </summary>
    public enum SC1UserOutputPort
    {
        sc1PortUserOut1 = 1, sc1PortUserOut2, sc1PortUserOut3, sc1PortUserOut4
    }

    public enum SRLayerMode { srlm_IOSelect, srlm_Disabled, srlm_SequentialSelect }

    public enum STLType
    {
        st_Flat, st_Plane, st_Cylinder, st_Sphere, st_Import, st_Bytes
    }

    /// <summary>
    /// sc_UNKNOWN is -1, so default(ScanCardTypes) is sc_RTC2 (0), not unknown.
    /// </summary>
    public enum ScanCardTypes
    {
        sc_UNKNOWN = -1,
        /// <summary>XY2-100 support</summary>
        sc_RTC2= 0,
        /// <summary>XY2-100 support</summary>
        sc_RTC3 = 1,
        /// <summary>XY2-100 support</summary>
        sc_RTC4 = 2,
        /// <summary>
        /// You must manually config the NUM_AXES macro in GlobalPrms.h 
        /// to 3 (for SAXBasic.cfg) or 4 (for BelvevoBasics.cfg) and 
        /// re-build the right scanner.elf and barcode_hif.elf files.
        /// </summary>
        sc_SCANALONE = 3,
        /// <summary>LMC-4AXIS support</summary>
        sc_SPC1 = 4,
        /// <summary>Requires MAXnet motion controller</summary>
        sc_SPICE = 5,
        /// <summary>LMC-2AXIS support</summary>
        sc_HC3 = 6,
        sc_SMARTLASE = 7,
        /// <summary>EVRARIA LAANDER Software Development Kit</summary>
        sc_BELVEVO = 8,
        sc_RLCUSB = 9,
        sc_GB501 = 10
    }

    public enum SerializeResetMode { SerializeResetNone, Threshold, IOPort, Time }

    /// <summary>
    /// The value 14 is unassigned between Cycle_Progress and Fix_Data_Processed.
    /// </summary>
    public enum ServerEvents
    {
        Begin_Job = 0,
        End_Job = 1,
        Begin_Object = 2,
        End_Object = 3,
        Begin_Task = 4,
        End_Task = 5,
        Mark_Progress = 6,
        Update_Sys_Info = 7,
        Update_Stat_Info = 8,
        Job_Abort = 9,
        Connection_Lost = 10,
        Error_Server = 11,
        Driver_Error = 12,
        Cycle_Progress = 13,
        Fix_Data_Processed = 15,
        Get_Registers = 16,
        Get_Register = 17,

        /// <summary>
        /// Config transfers come in six-code blocks: Start_DL 18-23, End_DL 24-29, Start_UL 30-35,
        /// End_UL 36-41. The same config sits at the same offset in each block; for example, the
        /// lens config is the second code, 19/25/31/37.
        /// </summary>
        Start_DL_ControlConfig = 18,
        Start_DL_LensConfig = 19,
        Start_DL_CorrFile = 20,
        Start_DL_LaserConfig = 21,
        Start_DL_MotionConfig = 22,
        Start_DL_GlobalConfig = 23,

        End_DL_ControlConfig = 24,
        End_DL_LensConfig = 25,
        End_DL_CorrFile = 26,
        End_DL_LaserConfig = 27,
        End_DL_MotionConfig = 28,
        End_DL_GlobalConfig = 29,

        Start_UL_ControlConfig = 30,
        Start_UL_LensConfig = 31,
        Start_UL_CorrFile = 32,
        Start_UL_LaserConfig = 33,
        Start_UL_MotionConfig = 34,
        Start_UL_GlobalConfig = 35,

        End_UL_ControlConfig = 36,
        End_UL_LensConfig = 37,
        End_UL_CorrFile = 38,
        End_UL_LaserConfig = 39,
        End_UL_MotionConfig = 40,
        End_UL_GlobalConfig = 41,
        
        GB501_Alarm = 42,

        //Events from Motion Control
        Default = 8000,
        QueueFull = 8001,
        Start = 8002,
        SoftwareException = 8003,
        /// <summary>
        /// HardwareAbortAsserted (8998) and HardwareAbortAssert (8999) are separate codes despite
        /// the near-identical names.
        /// </summary>
        HardwareAbortAsserted = 8998,
        HardwareAbortAssert = 8999,
        HardwareAbortDeassert = 9000,
        ProcessAbort = 9001,
        FifoEmptyTimeout = 9002,
        EventTimeout = 9003,
        BadOpcode = 9004,
        FirmwareBug = 9005,
        BadArgument = 9006,
        SetLaserPowerBad = 9007,
        SetCorrectionTableBad = 9008,
        SetLaserPulseBad = 9009,
        WaitForIOBad = 9010,
        WaitForIOTimeout = 9011,
        SetLaserStandbyBad = 9012,
        WatchdogTimeout = 9013,
        LaserActiveTimeout = 9014,
        SetMotfOrientationBad = 9015,
        EnableMotfBad = 9016,
        /// <summary>
        /// 9017-9019, 9023-9024 and 9027-9100 are unassigned.
        /// </summary>
        ServoFault = 9020,
        InterlockAssert = 9021,
        InterlockDeassert = 9022,
        FIFOOverFlow = 9025,
        PixelUnderFlow = 9026,
        SetMblazeRegBad = 9101,
        GetMblazeRegBad = 9102,
        SetDACValueBad = 9103,
        GetCorrectionTableBad = 9104,
        End = 9105,
        
        //Application Message Codes
        ApplicationEventOpCode = 0x5040, //c_applicationEventOpCode
        ServerError = 0xa678, //c_serverError
        StreamError = 0xa683, //c_streamError

        ExternalStart = 0xffff
    }

    /// <summary>
    /// Values 1, 2, 4 match the left/center/right bit positions. 0 is not a member.
    /// </summary>
    public enum SimpleJustification { s_JustifyLeft = 1, s_JustifyCenter = 2, s_JustifyRight = 4 }

    /// <summary>
    /// Starts at 1, matching the non-disabled members of MoveMethod.
    /// </summary>
    public enum SingleAxisMoveMethod
    {
        sa_Absolute = 1,
        sa_Relative,
        sa_Home,
        sa_Stop,
        sa_ContinuousXPlus,
        sa_ContinuousXMinus
    }

    /// <summary>
    /// Implicit from 0, so each member is one less than its SingleAxisMoveMethod counterpart:
    /// sar_Absolute is 0 while sa_Absolute is 1.
    /// </summary>
    public enum SingleAxisResetMoveMethod
    {
        sar_MoveDisabled,
        sar_Absolute,
        sar_Relative,
        sar_Home,
        sar_Stop,
        sar_ContinuousXPlus,
        sar_ContinuousXMinus
    }

    public enum StorageType { Permanent, Temporary }

    public enum StringSource
    {
        CurrentString, TextMerge, AutoDate, ProvideAtStart,
        ProvideEveryMark, Serialize, SerializeCustom, Buffer,
        Custom, Link
    }
    
    public enum SublinePath { sp_SingleDirection, sp_Alternate }

    /// <summary>
    /// Bits 1 to 16 and then 512 and 1024; 32 to 256 are unused. ConfigNone is 0, so
    /// HasFlag(ConfigNone) is always true.
    /// </summary>
    [Flags]
    public enum TextConfig { ConfigNone = 0, Horizontal = 1, Vertical = 2, Circumferential = 4,
        CW = 8, CCW = 16, RadialFixed = 512, MOTFCharacterReset = 1024 }

    public enum TextFillMode { tfm_Objects, tfm_Characters }

    public enum TextMergeSource { tms_TXTFile, tms_CSVFile, tms_XLSFile, tms_DataBase }

    public enum TextPosition { TextPosBottom, TextPosTop, TextPosLeft, TextPosRight }

    public enum TransformMode
    {
        NoTransform, RubberBanding, NodeRubberBanding, ZoomTransform, 
        Offset, NodeOffset, NodeSlide, PanTransform, CancelTransform, 
        StretchLeft, StretchUp, StretchRight, StretchDown, ScaleLeftBottom, 
        ScaleLeftTop, ScaleRightTop, ScaleRightBottom, ScaleCenter, 
        ScaleRadius, ShrinkToField, SetLocation, SetSize, SetLength, 
        SetRotate, SetGeometricCenter, ApplySkew,
        ApplyMatrix, SetNodePosition, SetNodeColor, LeadSlide
    }
    
    public enum TriggerMode 
    {
        PlusFive,
        Ground,
        TrailingEdge,
        LeadingEdge
    }

    /// <summary>
    /// Values 1 to 8 match the same-named members of MoveMethod.
    /// </summary>
    public enum TwoAxisMoveMethod
    {
        ta_Absolute = 1,
        ta_Relative,
        ta_Home,
        ta_Stop,
        ta_ContinuousXPlusYPlus,
        ta_ContinuousXMinusYMinus,
        ta_ContinuousXPlusYMinus,
        ta_ContinuousXMinusYPlus
    }
}
