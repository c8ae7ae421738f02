/*
 * Declares the integer enumerations the program shares for hit tests, homing and motion, laser and
 * lens setup, barcode symbols, file and folder locations, response codes, and device, job and
 * remote events. Most enums give one value several names, because a member set equal to another
 * member is only an alias. Enum.ToString or Enum.GetName on such a value may return any of its
 * names, and Enum.GetValues lists the value once for each name. A member without an initializer
 * takes the previous member's value plus one, and after an alias that means the alias's value plus
 * one. Stored or transmitted integers keep their meaning only while explicit values stay fixed and
 * implicit runs keep their order.
 */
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
        /// <summary>
        /// The four primary codes 0 to 3. Every name on the next lines up to HandleRotate equals
        /// one of these or one of the explicit codes 4 to 22.
        /// </summary>
        NoHit = 0, UnselectedObject = 1, ScreenGroup = 2, ObjectGroup = 3,
        /// <summary>
        /// Five more names for 0. A comparison against any of them is the same test as a comparison
        /// against NoHit.
        /// </summary>
        None = NoHit, HitNone = NoHit, LEC_HITTEST_NONE = NoHit, htNothing = NoHit, eHTnowhere = NoHit,
        /// <summary>
        /// HitObject and NativeObject are 1. HitSelectedObject and LineerNode are both 2, so a hit
        /// on a selected object and that node name cannot be told apart by value.
        /// </summary>
        HitObject = UnselectedObject, NativeObject = UnselectedObject, HitSelectedObject = ScreenGroup, LineerNode = ScreenGroup,
        HitGroupMember = ObjectGroup, GroupObject = ObjectGroup,
        /// <summary>
        /// HitFullObject, FrameSE and FrameE reuse 1, 2 and 3 in turn, so a switch may not list
        /// them beside UnselectedObject, ScreenGroup or ObjectGroup.
        /// </summary>
        HitFullObject = UnselectedObject, FrameSE = ScreenGroup, FrameE = ObjectGroup,
        /// <summary>
        /// Node and segment codes run 4 to 8 in order: VectorNode 4, the three inflection nodes 5,
        /// 6 and 7, VectorSegment 8.
        /// </summary>
        VectorNode = 4, BeginInflectionNode = 5, InflectionNode = 6, EndInflectionNode = 7, VectorSegment = 8,
        /// <summary>
        /// VertexNode, PreNode and htOnNode are all 4, BeginNode is 5 and EndNode is 7.
        /// InflectionNode (6) has no alias.
        /// </summary>
        VertexNode = VectorNode, PreNode = VectorNode, htOnNode = VectorNode, BeginNode = BeginInflectionNode, EndNode = EndInflectionNode,
        Segment = VectorSegment, htOnSegment = VectorSegment,
        /// <summary>
        /// The first three handle codes, 9 to 11. Their aliases follow on the next two lines.
        /// </summary>
        HandleLeftBottom = 9, HandleLeftMiddle = 10, HandleLeftTop = 11,
        /// <summary>
        /// The eHT names repeat 9, 10 and 11.
        /// </summary>
        eHTbottomLeft = HandleLeftBottom, eHTleftCenter = HandleLeftMiddle, eHTtopLeft = HandleLeftTop,
        /// <summary>
        /// These corner names are a third set of aliases. By value TopRight is 9, the same as
        /// HandleLeftBottom, and BottomRight is 11, the same as HandleLeftTop.
        /// </summary>
        TopRight = eHTbottomLeft, TopRight_B = eHTleftCenter, BottomRight = eHTtopLeft,
        /// <summary>
        /// Handle codes 12 to 14, each aliased on the two lines below.
        /// </summary>
        HandleMiddleTop = 12, HandleRightTop = 13, HandleRightMiddle = 14,
        eHTtopCenter = HandleMiddleTop, eHTtopRight = HandleRightTop, eHTrightCenter = HandleRightMiddle,
        /// <summary>
        /// BottomRight_B is 12, TopLeft 13 and Left 14. Left here is 14, while Left_B further down
        /// is 17.
        /// </summary>
        BottomRight_B = eHTtopCenter, TopLeft = eHTtopRight, Left = eHTrightCenter,
        /// <summary>
        /// Handle codes 15 to 17.
        /// </summary>
        HandleRightBottom = 15, HandleMiddleBottom = 16, HandleLeft = 17,
        eHTbottomRight = HandleRightBottom, eHTbottomCenter = HandleMiddleBottom, eHTleft = HandleLeft,
        /// <summary>
        /// BottomLeft is 15, Top 16 and Left_B 17.
        /// </summary>
        BottomLeft = eHTbottomRight, Top = eHTbottomCenter, Left_B = eHTleft,
        /// <summary>
        /// Handle codes 18 to 21, each with its aliases on the two lines below.
        /// </summary>
        HandleCenter = 18, HandleRight = 19, HandleTop = 20, HandleBottom = 21,
        eHTcenter = HandleCenter, Middle = HandleCenter, eHTright = HandleRight, eHTtop = HandleTop, eHTbottom = HandleBottom,
        /// <summary>
        /// Right_B is 19, Bottom 20 and Bottom_B 21. Bottom equals eHTtop and HandleTop by value.
        /// </summary>
        Right_B = eHTright, Bottom = eHTtop, Bottom_B = eHTbottom,
        /// <summary>
        /// 22 closes the gap-free run from 0. The next explicit values start at 36, so 23 to 35
        /// match no member.
        /// </summary>
        HandleRotate = 22,
        // A plain node (the node menu opens on it, as VectorListEditor's on htOnNode) and a point on a line
        // (the hint Add takes; the line drag starts on it, as VectorListEditor's Add on htOnSegment).
        HitRegular = VectorNode, HitIntersectionHint = VectorSegment, HitLine = VectorSegment,
        /// <summary>
        /// 36, 37 and 41: 38 to 40 are unassigned.
        /// </summary>
        HitLeadIn = 36, HitLeadOut = 37, HitPowerRamp = 41,
        /// <summary>
        /// 45, then 52 and 56 on the next line. Each of these is explicit, so values between them
        /// cast back to the enum match no name.
        /// </summary>
        LeadInOutJunctionNode = 45,
        PowerStateJunctionNode = 52, SegmentLabel = 56,
    }

    /// <summary>
    /// HomeDetect values are fixed at 0 to 2. default(HomeDetect) is HomeHighActive.
    /// </summary>
    public enum HomeDetect
    {
        /// <summary>
        /// 0 is the default value; the summary above covers 0 to 2, and the explicit values go on
        /// up to 6.
        /// </summary>
        HomeHighActive = 0,
        HomeLowActive = 1,
        HomeToIndex = 2,
        /// <summary>
        /// 3 to 6 continue the explicit run without gaps, so 0 to 6 are all named.
        /// </summary>
        BothSwitches = 3, NegativeSwitch = 4, PositiveSwitch = 5,
 HomeSwitch = 6,
    }

    /// <summary>
    /// HomeMethod members are numbered implicitly from 0 in declaration order. Inserting or
    /// reordering a member renumbers every later one.
    /// </summary>
    public enum HomeMethod
    {
        /// <summary>
        /// SlewMinusCreepPlus is 0 and RunToMinusLimit is 5, by position.
        /// </summary>
        SlewMinusCreepPlus,
        SlewMinusCreepMinus,
        SlewPlusCreepMinus,
        SlewPlusCreepPlus,
        RunToPlusLimit,
        RunToMinusLimit,
        /// <summary>
        /// ApplyMotorCalibration is pinned at 6, right after RunToMinusLimit (5). If a member were
        /// added among the first six, RunToMinusLimit would become 6 and share its value with
        /// ApplyMotorCalibration.
        /// </summary>
        ApplyMotorCalibration = 6, ApplyMotorCalibration1 = 7, FieldCalib = 8, LabelCalib = 9, Limit_Step = 10,
        /// <summary>
        /// None is 11, not 0, so default(HomeMethod) is SlewMinusCreepPlus rather than None.
        /// </summary>
        None = 11,
        // CalriNo.MarkerLibrary names:
        HardStopCW = 12, HardStopCCW = 13, HomeHard1LimitStop = 14, InwardCW = 15, InwardCCW = 16, OutwardCW = 17, OutwardCCW = 18,
    }

    public enum EVRARIAMarkOptimize
    {
        /// <summary>
        /// imo_Speed is 0, imo_Default 1 and imo_Quality 2, so default(EVRARIAMarkOptimize) is
        /// imo_Speed, not imo_Default.
        /// </summary>
        imo_Speed, imo_Default, imo_Quality,
        /// <summary>
        /// The values 3, 4, 5 follow declaration order, not the numbers in the names. Optimize1000
        /// (3) is less than Optimize250 (4), so ordering comparisons do not follow those numbers.
        /// </summary>
        Optimize1000 = 3, Optimize250 = 4, Optimize500 = 5,
    }

    public enum EVRARIAOperatingMode
    {
        /// <summary>
        /// Implicit 0 to 3, so om_PULSED is the default. The explicit members on the next line
        /// continue from 4.
        /// </summary>
        om_PULSED, om_CW, om_QCW, om_PULSEGATE,
        OperateStandBy = 4, Simmer = 5, Single = 6, VaryStandBy = 7,
    };

    public enum EVRARIAPathElement
    {
        /// <summary>
        /// 0 to 3 implicit, then 4 to 8 explicit. Arc is 4 here but 5 in PathElement, so casting
        /// one enum to the other through int changes the name from Arc onward.
        /// </summary>
        evraria_Vectors, evraria_Points, evraria_Circles, evraria_Spirals,
        Arc = 4, Linear = 5, Mesh = 6, Outline = 7, Spot = 8,
    };

    /// <summary>
    /// ls_OK is 1 and ls_TemperatureAlarm is 0, so an unset or zeroed laser state reads as a
    /// temperature alarm, not as OK.
    /// </summary>
    public enum EVRARIA_YLP_LaserState
    {
        ls_TemperatureAlarm = 0, ls_OK = 1, ls_BackReflection = 2, ls_SystemAlarm = 3, ls_PowerSupplyAlarm = 4, ls_LaserNotReady = 5,
        /// <summary>
        /// These extend the state codes without gaps from 6 to 10. 11 and 12 follow on the next
        /// line.
        /// </summary>
        EmbeddedMenu = 6, Emission = 7, Error = 8, Init = 9, NA = 10,
        StandBy = 11, _Ready_to_turn_on = 12,
    };


    public enum ImageMirror
    {
        /// <summary>
        /// im_None is 0, so an unset mirror setting means no mirroring.
        /// </summary>
        im_None, im_X, im_Y,
    }

    public enum ImageSource
    {
        /// <summary>
        /// CurrentImage is 0 and SourceFile 1, and EXTERNAL pins 2, so default(ImageSource) is
        /// CurrentImage.
        /// </summary>
        CurrentImage, SourceFile,
        EXTERNAL = 2,
    }

    public enum ImageType
    {
        /// <summary>
        /// Implicit 0 to 9 over both lines: itVector 0, itPoint 4, itDotCircle 5, itPolyline 9.
        /// Inserting a member renumbers all later ones.
        /// </summary>
        itVector, itDot, itCircle, itSpiceText, itPoint,
        itDotCircle, itBmp, itBmpCircle, itSpiral, itPolyline
    }

    public enum InputMode
    {
        /// <summary>
        /// InputDefault is 0, Sourcing 1 and Sinking 2. The explicit members continue from 3 to 7
        /// without gaps.
        /// </summary>
        InputDefault, Sourcing, Sinking,
        BitMask = 3, Disabled = 4, SaveCode = 5,
        ActiveLow = 6, Logic = 7,
    }

    public enum InvokeState
    {
        /// <summary>
        /// Completed is 0, so an InvokeState that was never set reads as Completed, not as a
        /// failure.
        /// </summary>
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
        BottomCenter = 128, BottomRight = 256,
        /// <summary>
        /// 268 is the OR of BottomRight (256), CenterLeft (8) and TopRight (4). A bit test for any
        /// of those three therefore also matches JUSTIFY_WHITE.
        /// </summary>
        JUSTIFY_WHITE = 268,
        /// <summary>
        /// 273 is the OR of BottomRight (256), Center (16) and TopLeft (1). A cast from that
        /// combined value yields this name.
        /// </summary>
        TOP = 273,
    }

    /// <summary>
    /// LECFileLocation is numbered implicitly: Flash 0, USB 1, Network 2.
    /// </summary>
    public enum LECFileLocation
    {
        /// <summary>
        /// Flash 0, USB 1, Network 2, and then LECFILE_FIXED_USB pinned at 3.
        /// </summary>
        Flash, USB, Network,
        LECFILE_FIXED_USB = 3,
    }

    public enum LECFileType
    {
        /// <summary>
        /// Implicit 0 to 7: Firmware 0, Job 2, Profile 4, Log 7.
        /// </summary>
        Firmware, Bootloader, Job, Font, Profile, Laser, Lens, Log
    }

    /// <summary>
    /// Implicit numbering from 0. Every member after an insertion point shifts by one, so stored
    /// integer values depend on this order.
    /// </summary>
    public enum LECFolderLocation
    {
        /// <summary>
        /// ExecutingFolder 0 through USBRoot 5. The run continues implicitly over the next lines up
        /// to RAMTemp at 33.
        /// </summary>
        ExecutingFolder, UserAppDataFolder, FlashApp, FlashDriver, FlashCERoot, USBRoot,
        /// <summary>
        /// InMemory 6 through FlashJobInteractive 11; PCJob is 7 and FlashJob 10.
        /// </summary>
        InMemory, PCJob, PCDefaultJob, FlashDefaultJob, FlashJob, FlashJobInteractive,
        USBJob, NetworkJob,
        /// <summary>
        /// PCProfile 14 through NetworkProfile 17.
        /// </summary>
        PCProfile, FlashProfile, USBProfile, NetworkProfile,
        /// <summary>
        /// PCFont 18 through PCLog 24; PCLaser is 21, PCLens 22 and PCMotion 23.
        /// </summary>
        PCFont, FlashFont, PCConfigRoot, PCLaser, PCLens, PCMotion, PCLog,
        /// <summary>
        /// PCGraphics 25 through WebSiteOS 31, then RAMCERoot 32 and RAMTemp 33 on the next line.
        /// </summary>
        PCGraphics, PCPCIeDatabase, PCHelp, FlashConfig, WebSiteOEM, WebSiteCustom, WebSiteOS,
        RAMCERoot, RAMTemp,
        /// <summary>
        /// Aliases only. Jobs and JobsFolder are PCJob (7), the profile names are PCProfile (14),
        /// and Font is PCFont (18).
        /// </summary>
        Jobs = PCJob, JobsFolder = PCJob, ProfileLibrary = PCProfile, FolderMarkingProfiles = PCProfile, Font = PCFont,
        FolderLaserConfig = PCLaser, LaserConfigFolder = PCLaser, FolderLensConfig = PCLens, DeflectionSystemFolder = PCLens,
        /// <summary>
        /// These alias PCMotion (23), PCGraphics (25) and PCHelp (27).
        /// </summary>
        FolderMotionConfig = PCMotion, MotionConfigFolder = PCMotion, ImportExportFilesFolder = PCGraphics, UserGuideFolder = PCHelp,
        // the PC's laser, lens and motion folders under the names the configurator's categories and the devices' uploads use:
        LASERDIRECTORY = PCLaser, LCL_LASER_CONFIGURATION_FILE = PCLaser, LECFOLDER_APP_LASERCFGS = PCLaser,
        /// <summary>
        /// Six names for PCLens (22), so any of them passed as a folder picks the PC's lens folder.
        /// </summary>
        WINDOWS = PCLens, Sierra = PCLens, LECFOLDER_APP_VENDORTABLES = PCLens, GREENLASER_CORRECTIONTABLES_FOLDER = PCLens, vendcorr = PCLens, TableDir = PCLens,
        /// <summary>
        /// The last alias line ends on PCMotion (23). An implicit member placed right after it
        /// would become 24 and collide with PCLog.
        /// </summary>
        BelvevoDefaults = PCMotion, Coloring3D = PCMotion, LECFOLDER_APP_MOTIONCFGS = PCMotion,
        /// <summary>
        /// Explicit from here on. 34 and 36 are unassigned, and Default is 38, not 0, so
        /// default(LECFolderLocation) is ExecutingFolder.
        /// </summary>
        BinDirectory = 35, DOCUMENTSGLOBAL = 37, Default = 38,
        DisketteDrive_C = 40, ExternalStorage = 41,
        /// <summary>
        /// Job (49) and JobFile (51) are values of their own, not aliases of PCJob (7).
        /// </summary>
        Job = 49, JobFile = 51,
        /// <summary>
        /// LECFOLDER_DEVICE_FONTS is an alias of FlashFont (19), not a new number.
        /// </summary>
        LCL_NOT_EXIST = 57, LECFOLDER_APP_SETTINGS = 60, LECFOLDER_DEVICE = 62, LECFOLDER_DEVICE_FONTS = FlashFont,
        /// <summary>
        /// LECFOLDER_DEVICE_JOBS is FlashJob (10) and LECFOLDER_DEVICE_USB_JOBS is USBJob (12). The
        /// share root (66) and storage root (67) are explicit.
        /// </summary>
        LECFOLDER_DEVICE_JOBS = FlashJob, LECFOLDER_DEVICE_PROFILES = FlashProfile, LECFOLDER_DEVICE_SHARE_ROOT = 66, LECFOLDER_DEVICE_STORAGE_ROOT = 67, LECFOLDER_DEVICE_USB_JOBS = USBJob,
        /// <summary>
        /// USB profiles alias USBProfile (16). The USB storage root is 70 and the controller
        /// folders are 71 to 73.
        /// </summary>
        LECFOLDER_DEVICE_USB_PROFILES = USBProfile, LECFOLDER_DEVICE_USB_STORAGE_ROOT = 70, LEC_CONTROLLER_PERM_FOLDER = 71, LEC_CONTROLLER_RAW_FOLDER = 72, LEC_CONTROLLER_USB_RAW_FOLDER = 73,
        LEC_FOLDER_DEVICE = 74, LEC_FOLDER_LASERS = 75, LEC_FOLDER_LENSES = 76, LEC_MARKER_FILES = 77, LEC_PERM_RAW_FOLDER = 78,
        /// <summary>
        /// Laser is 81, a value of its own and not an alias of PCLaser (21). LOC_NONE (80) and None
        /// (86) are two different values for "none".
        /// </summary>
        LEC_USB_RAW_FOLDER = 79, LOC_NONE = 80, Laser = 81, LifeFileFolder = 83,
        LifeFolder = 84, None = 86,
        /// <summary>
        /// 89, 95 and 96: the values between 89 and 95 are unassigned.
        /// </summary>
        RAMDIRECTORY = 89, eflFileList = 95, eflScriptFileList = 96,
        // MarkerLib.NET (DeviceFileManager, LECDeviceStorage) names of the device's stores and jobs folder:
        PermanentStoreUser = LECFOLDER_DEVICE_STORAGE_ROOT, USBPermStoreUser = LECFOLDER_DEVICE_USB_STORAGE_ROOT,
        /// <summary>
        /// JobFolder is 67, the same as PermanentStoreUser, and JobDownloadFolder is FlashJob (10).
        /// </summary>
        JobFolder = LECFOLDER_DEVICE_STORAGE_ROOT, JobDownloadFolder = LECFOLDER_DEVICE_JOBS,
        // CalriNo.MarkerLibrary names:
        LEC_CFL_CONFIG = FlashConfig, LEC_USER_CONFIG = FlashJob, FTP_USER_CONFIG = FlashJob, USB_USER_CONFIG = USBJob, LEC_FONT_CONFIG = FlashFont,
        /// <summary>
        /// LEC_USER_PROFILE is 15, USB_USER_PROFILE 16, LEC_TARGET 67 and USB_TARGET 70.
        /// </summary>
        LEC_USER_PROFILE = FlashProfile, USB_USER_PROFILE = USBProfile, LEC_TARGET = LECFOLDER_DEVICE_STORAGE_ROOT, USB_TARGET = LECFOLDER_DEVICE_USB_STORAGE_ROOT,
        /// <summary>
        /// NET_TARGET is 66, TEMP_MoAPPS_LOCATION is RAMTemp (33) and USER_FTP_ROOT_LOCATION is
        /// USBRoot (5). PERM_STORAGE_LOCATION (87) is explicit.
        /// </summary>
        NET_TARGET = LECFOLDER_DEVICE_SHARE_ROOT, TEMP_MoAPPS_LOCATION = RAMTemp, USER_FTP_ROOT_LOCATION = USBRoot, PERM_STORAGE_LOCATION = 87,
        /// <summary>
        /// CAL_STORAGE_LOCATION is 76, STORE_SCAN_LOCATION 75 and STORE_CONTROL_LOCATION 71.
        /// REF_STORAGE_LOCATION (91) is explicit.
        /// </summary>
        CAL_STORAGE_LOCATION = LEC_FOLDER_LENSES, REF_STORAGE_LOCATION = 91, STORE_SCAN_LOCATION = LEC_FOLDER_LASERS, STORE_CONTROL_LOCATION = LEC_CONTROLLER_PERM_FOLDER,
    }

    /// <summary>
    /// Regular is 0, so HasFlag(Regular) is true for every value. Test for regular style with
    /// equality to Regular instead. Bold | Italics is 3.
    /// </summary>
    [Flags]
    public enum LECFontStyle
    {
        /// <summary>
        /// Because of [Flags], ToString on 3 prints "Bold, Italics", and ToString on 0 prints
        /// "Regular".
        /// </summary>
        Regular = 0, Bold = 1, Italics = 2,
    }

    /// <summary>
    /// Job event codes are implicit, from je_RuntimeError = 0 up to je_HomeMotionError = 35. Adding
    /// a member in the middle renumbers the rest.
    /// </summary>
    public enum LECJobEvents
    {
        /// <summary>
        /// 0 is je_RuntimeError, so an event code left at its default reads as a runtime error.
        /// </summary>
        je_RuntimeError,
        /// <summary>
        /// Codes 1 to 3. The aliases on the next line take the same values and do not advance the
        /// count.
        /// </summary>
        je_DeviceConnecting, je_BeginLaserUpload, je_BeginLensUpload,
        DeviceConnecting = je_DeviceConnecting, UploadLaser = je_BeginLaserUpload, UploadLens = je_BeginLensUpload,
        /// <summary>
        /// After the alias UploadLens (3), the implicit count goes on from 3: 4 and 5.
        /// </summary>
        je_BeginSurfaceContourBuilding, je_BeginSurfaceContourUpload,
        BuildingSurfaceContour = je_BeginSurfaceContourBuilding, UploadSurfaceContour = je_BeginSurfaceContourUpload,
        /// <summary>
        /// Codes 6, 7 and 8.
        /// </summary>
        je_WaitForIOSent, je_BeginJobSent, je_EndJobSent,
        /// <summary>
        /// Codes 9, 10 and 11.
        /// </summary>
        je_BeginObjectSent, je_EndObjectSent, je_BeginObjectCell,
        /// <summary>
        /// je_ObjectBuilding is 12 and je_ObjectInvalid 13.
        /// </summary>
        je_ObjectBuilding, je_ObjectInvalid,
        /// <summary>
        /// The fill events are 14 to 17 and the preview events 18 and 19.
        /// </summary>
        je_BeginObjectFill, je_ObjectFillProgress, je_ObjectFillCompleted, je_ObjectFillError,
        je_PreviewBuilding, je_PreviewExecuting,
        PreviewProgramBuilding = je_PreviewBuilding, PreviewProgramExecuting = je_PreviewExecuting,
        /// <summary>
        /// The request events are 20 to 23; the two alias lines below reuse those numbers.
        /// </summary>
        je_RequestString, je_RequestUIMessage, je_RequestUIMessageCustom, je_RequestTextMergeStart,
        UIMessageRequestString = je_RequestString, JOB_PROMPTTEXT = je_RequestString, UIMessageSystemPrompt = je_RequestUIMessage,
        UIMessageCustomPrompt = je_RequestUIMessageCustom, UIMessageTextMerge = je_RequestTextMergeStart,
        /// <summary>
        /// After UIMessageTextMerge (23), these become 24 and 25, which the _24 and _25 aliases
        /// below repeat in their names.
        /// </summary>
        je_BeginOpenWLJFile, je_EndOpenWLJFile,
        JobLoadWarningPresent_24 = je_BeginOpenWLJFile, JobLoadOk_25 = je_EndOpenWLJFile,
        /// <summary>
        /// Codes 26 to 28. The motion events on the next three lines run 29 to 35.
        /// </summary>
        je_MissingFileNotification, je_MissingFontNotification, je_ProgressUpdate,
        je_InitMotionConnectionsBegin, je_InitMotionConnectionsError,
        je_InitMotionControllersBegin, je_InitMotionControllersError,
        je_HomeMotionRequest, je_HomeMotionComplete, je_HomeMotionError,
        /// <summary>
        /// BuildingObject is 12, and JobLoadMissingResource_26 and JOB_PROMPTFILE are 26.
        /// </summary>
        BuildingObject = je_ObjectBuilding, JobLoadMissingResource_26 = je_MissingFileNotification, JOB_PROMPTFILE = je_MissingFileNotification,
        JobLoadMissingFont_27 = je_MissingFontNotification, InitializingMotionConnections = je_InitMotionConnectionsBegin,
        /// <summary>
        /// The last alias is 29, so an implicit member here would be 30, the same as
        /// je_InitMotionConnectionsError. The explicit 38 and 39 avoid that; 36 and 37 are
        /// unassigned.
        /// </summary>
        ConversionComplete = 38, ConversionNotAllowed = 39,
        /// <summary>
        /// 40 and 42. 41 and 43 to 44 are unassigned.
        /// </summary>
        DevicePreCheck = 40, JOB_ERRORMESSAGE = 42,
        /// <summary>
        /// 45 to 48, then 53 to 58 and 61 to 65 on the following lines.
        /// </summary>
        JOB_STATUSMESSAGE = 45, JOB_TEXTCHANGED = 46, JOB_WARNINGMESSAGE = 47, JobComplete = 48,
        JumpTablePreCheck = 53, Mark3dDataPreCheck = 54,
        MarkingDataConversion = 55, MarkingDataSend = 56, ParameterConversion = 57, PreviewCheck = 58,
        RampStart = 61, RampStop = 62, SmartMarkuCheck = 63, TrackStart = 64,
        TrackStop = 65,
    }

    /// <summary>
    /// Each me_ member is followed by an alias of itself, and the next implicit member counts on
    /// from that alias. The result is me_InitializeConnections 0, me_InitializeControllers 1,
    /// me_Start 2, me_StatusUpdate 3, me_Complete 4 and me_RuntimeError 5.
    /// </summary>
    public enum LECMotionEvents
    {
        me_InitializeConnections,
        MotionConnection = me_InitializeConnections,
        me_InitializeControllers,
        MotionInitialize = me_InitializeControllers,
        me_Start,
        MotionMoveStart = me_Start,
        me_StatusUpdate,
        MotionMoveUpdate = me_StatusUpdate,
        me_Complete,
        MotionMoveComplete = me_Complete,
        me_RuntimeError,
        MotionMoveError = me_RuntimeError,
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
        /// <summary>
        /// v1_5_2 is 1 through v1_5_7 6.
        /// </summary>
        v1_5_2, v1_5_3, v1_5_4, v1_5_5, v1_5_6, v1_5_7,
        /// <summary>
        /// v6_0_3 is 7 through v6_0_8 12.
        /// </summary>
        v6_0_3, v6_0_4, v6_0_5, v6_0_6, v6_0_7, v6_0_8,
        /// <summary>
        /// v7_0_1 is 13 through v7_0_9 21.
        /// </summary>
        v7_0_1, v7_0_2, v7_0_3, v7_0_4, v7_0_5, v7_0_6, v7_0_7, v7_0_8, v7_0_9,
        /// <summary>
        /// v7_1_1 is 22 through v7_1_3 24. Then v7_2_1 is 25, v8_0_1 is 26 and vPlatformLast is 27.
        /// </summary>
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
            /// <summary>
            /// The first six general codes, 0 to 5. Only Success and its aliases are 0, so a test
            /// against 0 is the success test.
            /// </summary>
            Success = 0, JobIdle = 1, Busy = 2, NoJob = 3, InControl = 4, NotInControl = 5,
            AL_OK = Success, Accepted = Success, LCOM_ERR_SUCCESS = Success, LDS_NORMAL = Success, LECERROR_SUCCESS = Success, LECSUCCESS = Success,
            LECSuccess = Success, LEC_NOERR = Success, LEC_NO_ERROR = Success, LEC_NoError = Success, LEC_RESPONSE_OK = Success, LEC_RESP_OK = Success,
            LEC_RESP_SUCCESS = Success, LEC_R_OK = Success, LMP_SUCCESS = Success, LS_OK = Success, LecSuccess = Success, LinkNoError = Success,
            NONE = Success, NO_ERROR = Success, NoError = Success, OBJ_PROP_PASSED = Success, OKAY = Success, Ok = Success,
            Okay = Success, RESPONSE_ALLOK = Success, RESPONSE_OK = Success, RESP_SUCCESS = Success, RES_OK = Success, ResultNoErr = Success,
            SUCCESS = Success, _noerror = Success, er_OK = Success, kResponse_Ok = Success, leSuccess = Success, lec_Ok = Success,
            lec_response_ok = Success, lecrOK = Success, lsSUCCESS = Success, retSuccess = Success, taOK = Success,
            /// <summary>
            /// BUSY and Busy differ only in case. C# names are case-sensitive, so both are members
            /// and both are 2.
            /// </summary>
            BUSY = Busy,
            /// <summary>
            /// None here is also 0, so None means success in this enum, not a missing response.
            /// </summary>
            OK = Success, LEC_OK = Success, No_Error = Success, LEC_SUCCESS = Success, REP_SUCCESS = Success, None = Success,
            /// <summary>
            /// Codes 6 to 10. BadArg (9) gets five aliases on the next line.
            /// </summary>
            LicenseUnavailable = 6, LicenseAccessDenied = 7, BadCommand = 8, BadArg = 9, ArgOutOfRange = 10,
            INVALIDARG = BadArg, INVALID_PARAMETER = BadArg, INVALID_PARAM_1 = BadArg, LEC_BAD_PARAMETER = BadArg, WRONG_INPUT_PARAMETERS = BadArg,
            /// <summary>
            /// Both names are 7, not 6, so they read as access denied and not as unavailable.
            /// </summary>
            LEC_LICENSED_FEATURE = LicenseAccessDenied, NOT_LICENSED = LicenseAccessDenied,
            /// <summary>
            /// Codes 11 to 14, then 15 to 19 on the next line.
            /// </summary>
            UnknownTimeZone = 11, TimeZoneError = 12, BadConversion = 13, RegistryError = 14,
            TimeZoneFileError = 15, ResetInterlock = 16, ListNotOpen = 17, ListAlreadyOpen = 18, BadData = 19,
            /// <summary>
            /// LEC_LIST_EMPTY refers to NoData, which is declared later. C# allows the forward
            /// reference, and its value is 61.
            /// </summary>
            LEC_LIST_ID_ERROR = BadArg, LEC_LIST_EMPTY = NoData,
            /// <summary>
            /// Codes 20 to 29 over two lines, then 30 to 32.
            /// </summary>
            APIException = 20, JobAborting = 21, FPGALoadFail = 22, JobManagerInitFail = 23, LaserLoadFail = 24,
            LensLoadFail = 25, PMLoadFail = 26, MotionLoadFail = 27, HostManagerInitFail = 28, InvalidIPAddress = 29,
            DataUnknown = 30, BadChecksum = 31, NetworkShareNotConnected = 32,
            /// <summary>
            /// Codes 33 to 35. APICommandTimeout (35) is not the same code as ProcessTimeout (51)
            /// or PortTimeout (209).
            /// </summary>
            WNetAddConnectionFail = 33, UnknownNetworkError = 34, APICommandTimeout = 35,
            /// <summary>
            /// Codes 36 to 38, each aliased on the next two lines.
            /// </summary>
            ExternalProcessFail = 36, DLLLoadFail = 37, NoAdapter = 38,
            PROG_MEM_ERROR = ExternalProcessFail, REP_LAUNCH_HELP_FAILED = ExternalProcessFail,
            NO_VALID_ADAPTER = NoAdapter, NO_NET_ADAPTER = NoAdapter,
            /// <summary>
            /// Codes 39 to 42.
            /// </summary>
            AddIPAddressFailure = 39, BadAPIResponse = 40, CannotCreateSocket = 41, CannotConnectSocket = 42,
            Not_Connected = CannotConnectSocket,
            /// <summary>
            /// An alias of the alias Not_Connected, and so of CannotConnectSocket (42).
            /// </summary>
            LECERROR_NOTCONNECTED = Not_Connected,
            /// <summary>
            /// Codes 43 to 50 over two lines. The two lines after them alias SocketException (50).
            /// </summary>
            CannotGetFPGABufInfo = 43, CannotGetFPGABuf = 44, CannotWriteFPGABuf = 45, FPGAException = 46,
            FTPConnectionError = 47, FileAlreadyExists = 48, UnknownOS = 49, SocketException = 50,
            Communication_Failed = SocketException,
            LEC_COMMS_ERROR = SocketException,
            /// <summary>
            /// Codes 51 to 54. DeviceNotFound (52) gets three aliases on the next lines.
            /// </summary>
            ProcessTimeout = 51, DeviceNotFound = 52, LoginInProgress = 53, APIClientInControl = 54,
            LedNoDevice = DeviceNotFound,
            LEC_ERROR_NO_PRINTDEST = DeviceNotFound,
            LEC_BAD_BELVEVO_NAME = DeviceNotFound,
            /// <summary>
            /// Codes 55 to 58; ReadFail (57) gets five aliases.
            /// </summary>
            StreamClientInControl = 55, CannotConnectToAPI = 56, ReadFail = 57, StreamBufferFull = 58,
            DATA_FILE_READ_ERROR = ReadFail, ERROR_FILE_READ = ReadFail, GraphicFileReadError = ReadFail, LEC_CANT_READ = ReadFail,
            ERROR_RECEIVING = ReadFail,
            /// <summary>
            /// Codes 59 to 62; OperationCanceled (60) gets five aliases on the next line.
            /// </summary>
            NoConfigRecord = 59, OperationCanceled = 60, NoData = 61, InitializationError = 62,
            LEC_ACTION_CANCELLED = OperationCanceled, LEC_PROMPT_CANCELLED = OperationCanceled, MARKINGDATA_CANCELLED = OperationCanceled, USER_ABORT_PROCESS = OperationCanceled, lec_response_evil_cancel_operation = OperationCanceled,
            /// <summary>
            /// Codes 63 to 65.
            /// </summary>
            FailToCreateServiceThread = 63, CannotOpenDevice = 64, SegmentFull = 65, 
            CANNOT_ACCESS_DEVICE = CannotOpenDevice,
            /// <summary>
            /// Codes 66 to 68, then 69 to 72 on the following lines.
            /// </summary>
            MarkerLibraryNotInitialized = 66, RingBufferNotInitialized = 67, AccessDenied = 68,
            mrklib_NOT_INITIALIZED = MarkerLibraryNotInitialized,
            RequiresUACElevation = 69, NotAllowed = 70, NoLaserConfig = 71, NoLensConfig = 72,
            BLOCK_LASERCONFIG_MISSING = NoLaserConfig,
            BLOCK_LENSCONFIG_MISSING = NoLensConfig,
            /// <summary>
            /// Codes 73 to 76. No_Response is NoBytesRead (76), not a separate timeout code.
            /// </summary>
            OutOfMemory = 73, LensTableNotFound = 74, HostInControlInitError = 75, NoBytesRead = 76,
            leOutOfMemory = OutOfMemory, mrklib_INSUFFICIENT_MEMORY = OutOfMemory,
            No_Response = NoBytesRead,
            /// <summary>
            /// Codes 77 to 80, then 81 to 85 and 86 to 90.
            /// </summary>
            WritePending = 77, NoLicenseContainer = 78, WIBUServerError = 79, ServerNotFound = 80,
            CONTAINER_NOT_FOUND = NoLicenseContainer, LEC_CmContainerNotFound = NoLicenseContainer,
            TemporarilyUnreachable = 81, ServerFormatError = 82, ClientError = 83, NoPen = 84, RegistryKeyNotFound = 85,
            NoPixels = 86, BufferOverrun = 87, LicenseKeyAlreadyUsed = 88, PastEndOfFile = 89, FileIsReadOnly = 90,
            LEC_ActKeyAlreadyUsed = LicenseKeyAlreadyUsed,
            /// <summary>
            /// 93 to 99 are unassigned. The job band starts at 100.
            /// </summary>
            NetworkShareNotAssigned = 91, COMPortNotAssigned = 92,

            //Job
            NoFilesFound = 100, NoDrive = 101, JobAlreadyLoaded = 102, TooManyObjects = 103, NoObject = 104,
            /// <summary>
            /// NoObject is 104, while NoObjects is 112. NOTHING_SELECTED (104) and
            /// NOTHING_TO_BE_MARKED (112) therefore differ.
            /// </summary>
            NOTHING_SELECTED = NoObject, OBJECT_NOT_PRESENT = NoObject,
            /// <summary>
            /// Codes 105 to 109; NoActiveJob (109) is aliased on the next line.
            /// </summary>
            JobException = 105, NotInHostControl = 106, WrongHostType = 107, ErrorJobBusy = 108, NoActiveJob = 109,
            lec_response_cannot_save_without_job = NoActiveJob,
            /// <summary>
            /// Codes 110 to 114.
            /// </summary>
            ErrorSoftware = 110, LoadFail = 111, NoObjects = 112, WriteFail = 113, JobFileFormat = 114,
            NOTHING_TO_BE_MARKED = NoObjects, NoMarkableObj = NoObjects,
            BadJobFileFormat = JobFileFormat, LEC_BAD_FILEFORMAT = JobFileFormat,
            /// <summary>
            /// LEC_ERROR_PRINT is WriteFail (113), not WriteFileFail (123).
            /// </summary>
            LEC_ERROR_PRINT = WriteFail,
            /// <summary>
            /// Codes 115 to 119; NotSupported (118) gets five aliases.
            /// </summary>
            FileException = 115, UnknownObject = 116, UnknownType = 117, NotSupported = 118, NotAvailable = 119,
            AL_ERROR_NOT_IMPLEMENTED = NotSupported, CommandNotSupported = NotSupported, LECNotSupported = NotSupported, MOTFSettings_Command_Not_Supported = NotSupported, lecrNotImplemented = NotSupported,
            /// <summary>
            /// Codes 120 to 124.
            /// </summary>
            FPGADataFail = 120, FileNotFound = 121, FileCreationError = 122, WriteFileFail = 123, PathNotFound = 124,
            /// <summary>
            /// CannotOpenFile and the other open-error names are FileCreationError (122), not a
            /// code of their own.
            /// </summary>
            CannotOpenFile = FileCreationError, ERROR_FILE_OPEN = FileCreationError, LEC_OPEN_FILE_ERROR = FileCreationError, LEC_RESPONSE_FILE_OPEN_FAIL = FileCreationError, lecrERROR_OPENING_FILE = FileCreationError,
            /// <summary>
            /// Every name on this line and the next is FileNotFound (121).
            /// </summary>
            AL_ERROR_FILE_DOESNOTEXIST = FileNotFound, DATA_FILE_NOT_FOUND = FileNotFound, FILE_DOESNT_EXIST = FileNotFound, FILE_MISSING = FileNotFound, FileDoesNotExist = FileNotFound, LECERROR_FILENOTFOUND = FileNotFound,
            LECFILENOTFOUND = FileNotFound, LEC_FH_FILE_NOT_FOUND = FileNotFound,
            ERROR_FILE_WRITE = WriteFileFail, ERR_FILEWRITE = WriteFileFail, FILE_WRITE_ERROR = WriteFileFail,
            FILE_NOT_FOUND = FileNotFound,
            /// <summary>
            /// Codes 125 to 128. The job band then closes at NotReady (133).
            /// </summary>
            NotInCacheMode = 125, NotWaitingForStartMark = 126, MotionNotHomed = 127, No3DModel = 128,
            /// <summary>
            /// 134 to 199 are unassigned.
            /// </summary>
            ProjectionError = 129, LoadCancel = 130, MissingGraphic = 131, NoPreviewObject = 132, NotReady = 133,

            //Object
            NoProperties = 200, ObjectException = 201, JobAbort = 202, NoFontResource = 203, NoOverride = 204, ExternalEnableDenied = 205,
            /// <summary>
            /// An alias of NoProperties (200), the first code of the object band.
            /// </summary>
            PROPERTY_DOES_NOT_EXIST = NoProperties,

            //Port
            CannotCreatePort = 206, CannotOpenPort = 207, PortNotOpen = 208, PortTimeout = 209, WrongPortNumber = 210,
            /// <summary>
            /// INVALID_CONNECTION is PortNotOpen (208).
            /// </summary>
            INVALID_CONNECTION = PortNotOpen,

            //Vector
            WrongObjectType = 211, AxisNotConfigured = 212, TextBufferOverrun = 213,

            //Barcode
            InvBarcodeStringValue = 214, InvBarcodeStringLength = 215, InvBarcodeNarrowWidth = 216, InvBarcodeWidthReduce = 217,
            /// <summary>
            /// Codes 218 to 222.
            /// </summary>
            InvBarcodeECC = 218, BarcodeOutOfMemory = 219, BarcodeUnknownError = 220, BarCodeException = 221, NoVectors = 222,

            //Configuration Errors
            BadMotionResponse = 223, MotionDriverNotFound = 224, MotionDeviceNotFound = 225, EncoderNotFound = 226,
            /// <summary>
            /// Codes 227 to 230.
            /// </summary>
            InvStringValue = 227, MotionControllerNotFound = 228, MotorNotProvisioned = 229, RuntimeMotionError = 230,

            //AddObject Errors
            ObjectOutOfBounds = 231, InvVersion = 232, NoOutline = 233, NoBitmapData = 234, CellIndexOutOfRange = 235,
            /// <summary>
            /// Codes 236 to 239.
            /// </summary>
            NoFrameVectors = 236, FillNotPossible = 237, SkipObject = 238, MergeFileIndexOutOfRange = 239,
            /// <summary>
            /// Codes 240 to 243. GraphicFileFormat (240) gets six aliases on the next line.
            /// </summary>
            GraphicFileFormat = 240, EmbeddedElementsNotSupported = 241, DaVinciLibraryException = 242, StringExceedsFrame = 243,
            FileDataTypeNotSupported = GraphicFileFormat, GraphicFileInvalid = GraphicFileFormat, GraphicFileTypeNotSupported = GraphicFileFormat, LEC_INVALID_GRAPHIC_FILE = GraphicFileFormat, UNSUPPORTED_FILE_FORMAT = GraphicFileFormat, leUnketchedGraphicFormat = GraphicFileFormat,
            /// <summary>
            /// Codes 244 to 251 over two lines, which close the object band.
            /// </summary>
            StreamNotOpen = 244, StreamSizeMismatch = 245, NoBarcodeResource = 246, MarkOutlineDisabled = 247,
            MarkFillDisabled = 248, InvalidPosition = 249, ModelOutOfRange = 250, InvBarcodeSupplementalLength = 251,

            //Config file format
            ConfigBadFormat = 300,
            /// <summary>
            /// Config-format codes 301 to 314 over four lines, after ConfigBadFormat (300).
            /// </summary>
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
            /// <summary>
            /// Codes 403 to 411 over three lines, which close the band named in the summary.
            /// </summary>
            EVRARIALaserLibLoadFail = 403, EVRARIAScanPackLoadFail = 404, IPGXMLFormatError = 405,
            IPGXMLMotionConfigError = 406, EVRARIAIncompatibleScanPack = 407, EVRARIAIncompatibleLaserLib = 408,
            MotionLibNotFound = 409, MotionLibLoadFail = 410, IncompatibleMotionLib = 411,
            /// <summary>
            /// Explicit codes go on past that band, from 412 up to 513.
            /// </summary>
            ACTIVATION_FAILED = 412, ACTIVATION_FAILED_TEMPLATE = 413, AL_ERROR_DRIVER_INIT = 414, AL_ERROR_FILE_EMPTY = 415, CommunicationError = 416,
            DEFLECTION_ANGLE_OUT_OF_RANGE = 417, DEVICE_DIRECTORY_RETURN_FILE_ERROR = 418, DEVICE_IN_MENU_MODE = 419, DeviceNotConnected = 420, ERROR_ACTIVATION_JSON_CLIENTEERROR = 421,
            ERROR_ACTIVATION_JSON_FORMATERROR = 422, ERROR_ACTIVATION_JSON_NOTFOUNDERROR = 423, ERROR_ACTIVATION_JSON_SERVERERROR = 424, ERROR_ACTIVATION_JSON_TEMPERRROR = 425, ERROR_INVALID_FILE = 426,
            EmptyJobFileForSave = 427, ErrLostCommBoard = 428, Error = 429, ErrorParsingFile = 430, FILE_IO_ERROR = 431,
            FILE_NOT_FOUND_403 = 432, Failure = 433, FileError = 434, FileIO = 435, FilterFileMissing = 436,
            FilterNotFound = 437, GraphicFileEmpty = 438, INVALID_FILE_CONTENT_415 = 439, InvalidFile = 440, InvalidJob = 441,
            LASERCONTROL_ERROR = 442, LDS_NO_SHARED_PATHS_EXIST = 443, LDS_STARTUP_MODE = 444, LDS_VALUE_INVALID = 445, LECERROR_APIMISSING = 446,
            LECERROR_BADDEVRESP = 447, LECERROR_INVALIDFILE = 448, LECERROR_INVALIDRESPONSE = 449, LECERROR_INVALID_TYPE = 450, LECERROR_NETWORK_SHARE_MISSING = 451,
            LECEXCLUDE = 452, LECNOTLEC = 453, LECObjectDataMismatch = 454, LEC_ActKeyIncludesMaxActivations = 455, LEC_ActivationFailed = 456,
            LEC_BAD_CHARSET = 457, LEC_BAD_INDUSTRY2OF5LENGTH = 458, LEC_BAD_MIN = 459, LEC_BAD_PIXARRAY = 460, LEC_CANT_ADD_VECTOR = 461,
            /// <summary>
            /// LEC_CONTROL_IS_UPDATING is Busy (2), so 462 has no member. The next code is 463.
            /// </summary>
            LEC_CONTROL_IS_UPDATING = Busy, LEC_DEVICE_DOES_NOT_HAVE_THIS_CAPABILITY = 463, LEC_ERROR = 464, LEC_ERRUNKNOWN = 465, LEC_EXECUTE_ERROR = 466,
            LEC_EXECUTE_NOTFOUND = 467, LEC_GENERAL_ERROR = 468, LEC_INIT_LICENSEFAILURE = 469, LEC_INI_FILE_PARSE_ERROR = 470, LEC_LicenseExpired = 471,
            LEC_LicenseFileContentError = 472, LEC_LicenseFileNotFound = 473, LEC_NoIntegrityCodeFound = 474, LEC_NoMatchingCmContainerFound = 475, LEC_NoReferenceCodeFound = 476,
            LEC_PROCESS_FAILED = 477, LEC_PROPERTY_ERROR = 478, LEC_RESPONSE_FILE_TYPE_UNKNOWN = 479, LEC_RESP_BAD_FILENAME = 480, LEC_RESP_FILE_ERROR = 481,
            LICENSE_FILE_NOT_FOUND = 482, LS_ERROR = 483, LecInsufficientData = 484, MotorCommunicationFailure = 485, NONEXECUTABLE = 486,
            NO_DEVICE_SET_NO_FUNCTION_ALLOWED = 487, NotDefined = 488, PROPERTY_READ_ONLY = 489, SET_UPDATE_BUFFER_FAILED = 490, TICKET_CLAIMED = 491,
            UNKNOWN_ERROR = 492, USER_OMITTED_DATA = 493, WORKPIECE_IS_INVALID = 494, __ErrMotionAxisNotLicensed = 495, __ErrMotionHardLimitExceeded = 496,
            __ErrMotionTaskOverlap = 497, er_NoJobGeometry = 498, leIntegrityCheckFailed = 499, lec_maxPolyListLimitReached = 500, lec_response_basicbcl_1013 = 501,
            lec_response_cannot_allocate_mark_list = 502, lec_response_corr_table_has_wrong_number_of_points = 503, lec_response_invalid_object_ref = 504, lec_response_job_failed_to_load_missing_file = 505, lec_response_only_one_job = 506,
            lec_response_projected_marks_source_empty = 507, lec_response_too_few_licenses = 508, lecrSTRUCTALIGN_ERR = 509, mrklib_UNSPECIFIED_ERROR = 510, retErrorInvalidFileType = 511,
            /// <summary>
            /// retSuccessNotImplemented is 512, not 0. An equality test with Success therefore
            /// treats it as a failure.
            /// </summary>
            retSuccessNotImplemented = 512, ticket_list_empty = 513,
            // CalriNo.MarkerLibrary names:
            CFG_CANT_CREATE_FILE = FileCreationError, ERROR_CREATING_FILE = FileCreationError, ERROR_OPENING_FILE = FileCreationError, FILE_OPEN = FileCreationError,
            /// <summary>
            /// These alias WrongConfigType (313) and NoConfigRecord (59).
            /// </summary>
            CFG_FILE_OF_WRONG_TYPE = WrongConfigType, OBJECT_CONFIG_WRONG_TYPE = WrongConfigType, OBJECT_CONFIG_FOR_MARKER_MISSING = NoConfigRecord,
            /// <summary>
            /// The I/O and broadcast errors are SocketException (50). The connection errors are
            /// CannotConnectSocket (42).
            /// </summary>
            COMMAND_IO_ERROR = SocketException, LEC_BROADCAST_ERROR = SocketException, CONNECTION_FAILED = CannotConnectSocket, LEC_CONNECTION_ERROR = CannotConnectSocket,
            /// <summary>
            /// LEC_CONNECTION_LOST is ErrLostCommBoard (428), while LECERROR_NOTCONNECTED is 42.
            /// CONTROLLER_BUSY is Busy (2).
            /// </summary>
            LEC_CONNECTION_LOST = ErrLostCommBoard, CONTROLLER_BUSY = Busy, LEC_LOGIN_BUSY = LoginInProgress, LEC_NOT_HANDLED_NOW = NotReady, STREAM_BUFFER_FULL = StreamBufferFull,
            /// <summary>
            /// Timeout is ProcessTimeout (51), while GateTimeout is PortTimeout (209).
            /// </summary>
            ComLibNotLoaded = DLLLoadFail, EncoderFailedToInit = InitializationError, GateTimeout = PortTimeout, Timeout = ProcessTimeout, MOTIONCMD_CANCEL = OperationCanceled,
            /// <summary>
            /// INVALID_PARAMETERS and INVALID_PARAMETER are both BadArg (9). INVALID_SELECTION is
            /// ArgOutOfRange (10).
            /// </summary>
            INTERNAL_ERROR = APIException, WL_SERVER_INTERNAL_ERROR = APIException, INVALID_PARAMETERS = BadArg, INVALID_SELECTION = ArgOutOfRange, XML_TO_DATA = BadConversion,
            /// <summary>
            /// These reuse 440, 19, 121, 121 and 73.
            /// </summary>
            INV_FILE = InvalidFile, LEC_BROADCAST_BAD_DATA = BadData, LEC_ERR_FILE_NOT_FOUND = FileNotFound, MOTIONDATA_FILE_MISSING = FileNotFound, LEC_ERR_MEM_ALLOC = OutOfMemory,
            /// <summary>
            /// LEC_SESSION_ERROR is NotInControl (5), and LEC_FILENAME_INVALID is
            /// LEC_RESP_BAD_FILENAME (480).
            /// </summary>
            LEC_ERR_SESSION_NOT_FOUND = DeviceNotConnected, LEC_SESSION_ERROR = NotInControl, LEC_ERR_UNDEFINED = NotDefined, LEC_FILENAME_INVALID = LEC_RESP_BAD_FILENAME,
            /// <summary>
            /// These reuse FileError (434), DeviceNotFound (52), AL_ERROR_FILE_EMPTY (415) and
            /// ErrorParsingFile (430).
            /// </summary>
            LEC_FILE_SIZE_ERROR = FileError, LEC_LANCARD_NAME_NOT_FOUND = DeviceNotFound, LEC_LENS_EMPTY_FILE = AL_ERROR_FILE_EMPTY, ParsingFailure = ErrorParsingFile,
            /// <summary>
            /// REMOTE_CONNECTED is APIClientInControl (54), REMOTE_OFFLINE is
            /// TemporarilyUnreachable (81) and ResponseError is Error (429).
            /// </summary>
            NOT_AVAILABLE = NotAvailable, REMOTE_NA = NotAvailable, REMOTE_CONNECTED = APIClientInControl, REMOTE_OFFLINE = TemporarilyUnreachable, ResponseError = Error,
            /// <summary>
            /// The first three names here are more aliases of 0.
            /// </summary>
            RESPONSE_SUCCESS = Success, WL_NO_ERROR = Success, cLECERR_SUCCESS = Success, cLECERR_COM_OPEN_FAILED = CannotOpenPort, cLECERR_INVALID_IP_ADDRESS = InvalidIPAddress,
            /// <summary>
            /// BadAPIResponse (40).
            /// </summary>
            cLECERR_INVALID_RESPONSE = BadAPIResponse,
    }

    public enum LPCProjectionModes
    {
        /// <summary>
        /// lpc_ZProjection is 0 and the default, lpc_PolarWrapping 1, lpc_CylindricalProjection 2.
        /// </summary>
        lpc_ZProjection,
        lpc_PolarWrapping,
        lpc_CylindricalProjection,
        // The job's names (ProjectionModel) and the model viewer's (projectPattern, polarWrapping, cylinderWrapping).
        XY = lpc_ZProjection, SEMISPHERE = lpc_ZProjection, YZ = lpc_PolarWrapping, ANGULAR = lpc_PolarWrapping,
        /// <summary>
        /// Rotational and CYLINDER are both 2.
        /// </summary>
        Rotational = lpc_CylindricalProjection, CYLINDER = lpc_CylindricalProjection,
    }

    /// <summary>
    /// The values are plain integers (1, 5, 50, 500) with no unit shown here. 0 is not a member, so
    /// default(LaserTiming) matches no named timing.
    /// </summary>
    public enum LaserTiming
    {
        //Discrete Laser Timing
        lt_UltraHigh = 1, lt_High = 5, lt_Medium = 50, lt_Low = 500,
    }

    /// <summary>
    /// PWM 0, Discrete 1, then explicit 2 to 5. 6 and 7 are unassigned, PULSE is 8 and PulsedLaser
    /// 9.
    /// </summary>
    public enum LaserType { PWM, Discrete, Analog = 2, ContinuousWaveLaser = 3, Digital = 4, DigitalBits = 5, PULSE = 8, PulsedLaser = 9 }

    /// <summary>
    /// Value 3 is kept as lst_Unused, so the focus-shifter codes from 4 up keep their numbers.
    /// </summary>
    public enum LensSystemType
    {
        lst_fTheta = 0,
        /// <summary>
        /// FTheta is 0, the same as lst_fTheta.
        /// </summary>
        FTheta = lst_fTheta,
        lst_PostObjective = 1,
        lst_Raylase_FocusShifter = 2,
        lst_Unused = 3,
        lst_Scanlab_FocusShifter = 4,
        lst_Optotune_FocusShifter = 5,
        lst_FARO_FocusShifter = 6,
        /// <summary>
        /// FSX is 8. 7 is unassigned, and the following members run on to 24 over the next lines.
        /// </summary>
        FSX = 8, FieldLensdeflectionHead = 9, Focal = 10, HorizMotorF_ThetaScanner = 11,
        HorizMotorFlatField = 12, HorizVertMotorF_Theta = 13, HorizVertMotorFlat = 14, HorizVertMotorRotatingF_Theta = 15, Hybrid = 16,
        IFSX = 17, IMC = 18, IMCLITE = 19, Iris = 20, LensSystem2D = 21,
        LensSystem2DWithZ_Dynamic = 22, LensSystem2DWithZ_OnlyFocusShift = 23, LensSystem2DWithZ_ZTrack = 24,
        /// <summary>
        /// MLDUX is 31, so 25 to 30 are unassigned.
        /// </summary>
        MLDUX = 31,
        /// <summary>
        /// Codes 32 to 36.
        /// </summary>
        OpticalConfiguration = 32, Other = 33, SphericalHurryScurry = 34, Standard = 35, ThreeAxis = 36,
    }

    /// <summary>
    /// LimitsIgnore is 0 and the default. None is 6, a separate value.
    /// </summary>
    public enum LimitDetect { LimitsIgnore, LimitsHighActive, LimitsLowActive, Both = 3, HighPin = 4, LowPin = 5, None = 6, LimitOnlyOnAtPowerUp = 7 }

    public enum LocationOrigin1D
    {
        /// <summary>
        /// lolcr_Left is 0, so default(LocationOrigin1D) is left.
        /// </summary>
        lolcr_Left,
        lolcr_Center,
        lolcr_Right,
        /// <summary>
        /// Bottom 3 and Fraction 4; then Top is 8, leaving 5 to 7 unassigned.
        /// </summary>
        Bottom = 3, Fraction = 4,
        Top = 8,
    }

    public enum LocationOrigin2D
    {
        /// <summary>
        /// lo_Center 0, lo_BottomLeft 1, lo_CenterLeft 2, lo_TopLeft 3, lo_TopCenter 4.
        /// </summary>
        lo_Center, lo_BottomLeft, lo_CenterLeft, lo_TopLeft, lo_TopCenter,
        TopCenter = lo_TopCenter,
        /// <summary>
        /// After the alias TopCenter (4), the count resumes: lo_TopRight 5, lo_CenterRight 6,
        /// lo_BottomRight 7, lo_BottomCenter 8.
        /// </summary>
        lo_TopRight, lo_CenterRight, lo_BottomRight, lo_BottomCenter,
        BottomCenter = lo_BottomCenter,
        BottomRight = lo_BottomRight,
        TopRight = lo_TopRight,
        /// <summary>
        /// Bottom is explicit at 9. Left implicit after BottomLeft (1), it would be 2 and collide
        /// with lo_CenterLeft.
        /// </summary>
        Center = lo_Center, TopLeft = lo_TopLeft, BottomLeft = lo_BottomLeft, Bottom = 9,
        /// <summary>
        /// Left 19, Right 28, Top 32 and UserDefined 35 are explicit. The values between them are
        /// unassigned.
        /// </summary>
        Left = 19,
        Right = 28,
        Top = 32, UserDefined = 35,
    }

    /// <summary>
    /// LogicAND 0, LogicOR 1, ALL_HIGH 2, LogicOFF 3.
    /// </summary>
    public enum LogicMode { LogicAND, LogicOR, ALL_HIGH = 2, LogicOFF = 3 }

    public enum LoginLevel
    {
        /// <summary>
        /// ll_Default 0 through ll_Administrator 3, rising in declaration order.
        /// </summary>
        ll_Default, ll_User, ll_Technician, ll_Administrator
    }

    public enum MOTFJobSpacingMode
    {
        /// <summary>
        /// Implicit 0 to 2, then explicit 3 to 6 on the next line.
        /// </summary>
        WaitStartMark, WaitStartMarkWaitDistance, WaitEncoderDistance,
        JobSpaceDisabled = 3, Margin = 4, NumberOfRepeats = 5, SpaceBetweenJobs = 6,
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
        mqr_M4 = 4,
    }

    /// <summary>
    /// mco_UseDefaultChar 0, mco_UseSpaceChar 1, mco_NoChar 2.
    /// </summary>
    public enum MissingCharOption { mco_UseDefaultChar, mco_UseSpaceChar, mco_NoChar }

    public enum MotionControllerType
    {
        /// <summary>
        /// Implicit 0 to 3, with mct_IMSMDrivePlus as the default.
        /// </summary>
        mct_IMSMDrivePlus,
        mct_LECDrive,
        mct_MAXnet,
        mct_CustomMotion,
    }

    /// <summary>
    /// XFirst is pinned to 1 and the following members count on, giving YFirst 2, Simultaneous 3,
    /// StepAndRepeat 4 and Rotation 5.
    /// </summary>
    public enum MotionSequence
    {
        MotionDisabled = 0,
        XFirst = 1, YFirst, Simultaneous, StepAndRepeat, Rotation,
    }
    
    /// <summary>
    /// mt_Discrete 0 and mt_VirtualCanvas 1, then explicit 2 to 7 with no gaps.
    /// </summary>
    public enum MotionSystemType { mt_Discrete, mt_VirtualCanvas, NO_MOTION_SYSTEM = 2, Polygon = 3, USE_DEFAULT_SYSTEM = 4, X4_SYSTEM = 5, _idle = 6, _optics = 7 }

    /// <summary>
    /// MotorAxes works as bits, with Axes_Both = Axes_X | Axes_Y = 3, but has no [Flags], so Both
    /// prints by its own name.
    /// </summary>
    public enum MotorAxes
    {
        Axes_None = 0,
        Axes_X = 1,
        X = Axes_X,
        Axes_Y = 2,
        Y = Axes_Y,
        Axes_Both = 3,
        /// <summary>
        /// XAxis is 1 and YAxis 2 here, while MotorType.XAxis is 13. Same names in different enums
        /// do not share values.
        /// </summary>
        XAxis = Axes_X, YAxis = Axes_Y,
        XYAxes = Axes_Both,
    }

    public enum MotorControllerType
    {
        /// <summary>
        /// MotorControllerType_None is 0, then 1 to 3.
        /// </summary>
        MotorControllerType_None, MotorControllerType_PCI, MotorControllerType_Lec, MotorControllerType_USB
    }

    /// <summary>
    /// MotorIdle 0, Moving 1, ConstantVelocity 2.
    /// </summary>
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
        XYTable = 2,
        /// <summary>
        /// Codes 3 to 7. WORM is 12 and XAxis 13, so 8 to 11 are unassigned.
        /// </summary>
        AIR = 3, MOTYPE_HWMOTNOTPHYS = 4, MOTYPE_X = 5, None = 6, PIEZZO = 7,
        WORM = 12,
        XAxis = 13,
    }
    
    public enum MouseMode
    {
        /// <summary>
        /// Arrow 0 through Previous 6, each aliased on the lines below.
        /// </summary>
        Arrow, ZoomMouse, Pan, PanEdit, NodeEdit, InflectionEdit, Previous,
        ArrowMouseMode = Arrow, PointerTool = Arrow, EditObjects = Arrow, Selection = Arrow, modeArrow = Arrow,
        ZoomInMode = ZoomMouse, ZoomInTool = ZoomMouse, ZoomToRegion = ZoomMouse, ZoomSelection = ZoomMouse, modeZoom = ZoomMouse,
        PanMode = Pan, PanTool = Pan, PanWindow = Pan, modePan = Pan,
        PanNodeEditMode = PanEdit,
        NodeEditMode = NodeEdit, EditNodeTool = NodeEdit, EditNodes = NodeEdit, modeNodeEdit = NodeEdit,
        /// <summary>
        /// The last alias here is InflectionEdit (5). An implicit member after it would be 6 and
        /// collide with Previous, so the next values are explicit.
        /// </summary>
        InflectionEditMode = InflectionEdit, EditCurve = InflectionEdit, EditBezierNode = InflectionEdit, PolylineSelection = InflectionEdit,
        /// <summary>
        /// AdvancedNodeEdit 7, DrawVectorShape 9: 8 is unassigned.
        /// </summary>
        AdvancedNodeEdit = 7, DrawVectorShape = 9,
        MOUSE_ELLIPSE = 16,
        /// <summary>
        /// Codes 17 to 20.
        /// </summary>
        MOUSE_GRAPHIC_TEXT = 17, MOUSE_LINE = 18, MOUSE_NONE = 19, MOUSE_RECT = 20,
        /// <summary>
        /// Zoom is 29, a value of its own. ZoomMouse and modeZoom are 1.
        /// </summary>
        Zoom = 29,
        // The two node-edit modes, as OnPaint names them when it draws the selection's nodes.
        mouseAssignNode = NodeEdit, mouseSlideNode = InflectionEdit, mouseInsertNode = 39,
    }

    /// <summary>
    /// Absolute through Stop are 1 to 4 and the continuous moves 5 to 8. These match the numbers of
    /// TwoAxisMoveMethod; MoveDisabled 0 exists only here.
    /// </summary>
    public enum MoveMethod
    {
        MoveDisabled = 0,
        /// <summary>
        /// Absolute 1, Relative 2, Home 3, Stop 4.
        /// </summary>
        Absolute = 1, Relative, Home, Stop,
        /// <summary>
        /// Codes 5 to 8, then explicit 9 to 36 without gaps.
        /// </summary>
        ContinuousXPlusYPlus = 5, ContinuousXMinusYMinus, ContinuousXPlusYMinus, ContinuousXMinusYPlus,
        /// <summary>
        /// Align is 10 here but 9 in TwoAxisMoveMethod, and Cycle is 11 here but 10 there. The
        /// shared numbering ends at 8.
        /// </summary>
        AbsoluteAlign = 9, Align = 10, Cycle = 11, CycleAlign = 12, LSPD_Table = 13,
        /// <summary>
        /// MM_None is 14, not MoveDisabled (0).
        /// </summary>
        MM_None = 14, MM_Sequential = 15, Microsteps = 16, NoReset = 17, OpenLoopInterpolated = 18,
        OpenLoopOpt = 19, Optimized = 20, Optimized_DDA = 21, OverscanAbsolute = 22, OverscanRelativeUp = 23,
        PrecisionMove = 24, RapidNoSync = 25, Rapid_Table = 26, RelativeNegative = 27, RelativePositive = 28,
        SINGLE_AXIS_R = 29, SINGLE_AXIS_T = 30, SINGLE_AXIS_X = 31, SINGLE_AXIS_Y = 32, SINGLE_AXIS_Z = 33,
        System = 34, TWO_AXIS = 35,
        Continuous_Stop = 36,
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
        LEC_ID_VECTOR = ot_Vector, OID_VECTOR = ot_Vector, Vector = ot_Vector,
        /// <summary>
        /// After the alias Vector (4), ot_Drill is 5, ot_Line 6, ot_Polygon 7, ot_Rect 8,
        /// ot_RoundedRect 9 and ot_Spiral 10.
        /// </summary>
        ot_Drill, ot_Line, ot_Polygon, ot_Rect, ot_RoundedRect, ot_Spiral,
        /// <summary>
        /// Six names for ot_Rect (8).
        /// </summary>
        LEC_OID_RECTANGLE = ot_Rect, MARKRECTOBJ = ot_Rect, MO_NEWRECT = ot_Rect, NewObj_Rect = ot_Rect, OID_RECT = ot_Rect, eoRectangle = ot_Rect,
        LEC_OID_LINE = ot_Line, MO_NEWLINE = ot_Line, OID_LINE = ot_Line, eoLine = ot_Line,
        MO_NEWRNDRECT = ot_RoundedRect, OID_ROUNDEDRECT = ot_RoundedRect, eoRoundRect = ot_RoundedRect,
        OID_POLYGON = ot_Polygon, POLYGON_OBJ = ot_Polygon, eoPolygon = ot_Polygon,
        MO_NEWSPIRAL = ot_Spiral, OID_SPIRAL = ot_Spiral, eoSpiral = ot_Spiral,
        /// <summary>
        /// OID_DRILL is 5.
        /// </summary>
        OID_DRILL = ot_Drill,
        // A point is marked as a drill object (LECJob.AddObject gives a new one its single pulse).
        MO_NEWPOINT = ot_Drill, eoPoint = ot_Drill,

        /* Control Objects */
        ot_LoopControl = 11,
        /// <summary>
        /// Four names for ot_LoopControl (11).
        /// </summary>
        MO_NEWLOOPCONTROL = ot_LoopControl, OBI_LOOP = ot_LoopControl, OID_LOOPCTRL = ot_LoopControl, eoLoopControl = ot_LoopControl,

        /* UI Objects*/
        ot_UI = 103, ot_WinCEShell = 104, ot_SmartCamera = 105,
        OID_EXTCOMSMARTCAMERA = ot_SmartCamera, OID_SMARTCAM = ot_SmartCamera,
        LEC_OID_UI = ot_UI, OID_EXTCOMUI = ot_UI,
        DEF_CESHELLOBJ = ot_WinCEShell, OID_EXTCOMWINCESHELL = ot_WinCEShell,
        /// <summary>
        /// Codes 107 to 109; 106 is unassigned.
        /// </summary>
        ot_LaserControl = 107, ot_SetPort = 108, ot_TimeDelay = 109,
        MO_NEWSETOUTPUT = ot_SetPort, OID_SETPORT = ot_SetPort, eoPLOSetOutput = ot_SetPort, lecSetOutputObject = ot_SetPort,
        MO_NEWTIMEDELAY = ot_TimeDelay, OID_TIMEDELAY = ot_TimeDelay, eoPLOTimeDelay = ot_TimeDelay, kLaserTimedelay = ot_TimeDelay,
        LEC_OID_LASERCONTROL = ot_LaserControl, MO_NEWLASERCONTROL = ot_LaserControl, OID_LASERCONTROL = ot_LaserControl, eoPLOLaserControl = ot_LaserControl,
        /// <summary>
        /// Codes 110 and 111, then 112 to 117 for ports and motion.
        /// </summary>
        ot_WaitPort = 110, ot_Alignment = 111, 
        MO_NEWWAITINPUT = ot_WaitPort, NativeObjID_WaitPort = ot_WaitPort, OID_WAITPORT = ot_WaitPort, eoPLOWaitForInput = ot_WaitPort,
        AlignmentElementType = ot_Alignment, MO_NEWALIGNMENT = ot_Alignment, OID_ALIGNMENT = ot_Alignment, eoPLOAlignmentTool = ot_Alignment,
        
        ot_RS232Port = 112, ot_CANPort = 113, ot_LANPort = 114,
        LE_LAN_NETWORK = ot_LANPort, OID_EXTCOMLAN = ot_LANPort,
        NativeObjID_CANBus = ot_CANPort, OID_EXTCOMCANBUS = ot_CANPort,
        MO_NEWSERIALCOMM = ot_RS232Port, OID_EXTCOMRS232 = ot_RS232Port, RS232 = ot_RS232Port, eoPLOSerialComm = ot_RS232Port,

        /* Motion Objects */
        ot_RotaryMotion = 115, ot_LinearMotion = 116, ot_XYMotion = 117,
        LE_ROTARY_MOTION = ot_RotaryMotion, MO_NEWROTARYMOTION = ot_RotaryMotion, OID_MOTIONROTARY = ot_RotaryMotion, eoPLOSetRotaryMotion = ot_RotaryMotion,
        /// <summary>
        /// The XY-motion names are 117. Linear motion (116) is aliased on the next line.
        /// </summary>
        MO_NEWXYMOTION = ot_XYMotion, OID_MOTIONXY = ot_XYMotion, eoPLOSetGantryMotion = ot_XYMotion, kXYMotion = ot_XYMotion,
        MO_NEWLINEARMOTION = ot_LinearMotion, OID_MOTIONLINEAR = ot_LinearMotion, eoPLOSetLinearMotion = ot_LinearMotion,

        /* FPGA Objects */
        ot_FPGAGeneric = 100,
        /// <summary>
        /// 100 is declared late but sits below the UI codes (103 on).
        /// </summary>
        OID_EXTCOMFPGA = ot_FPGAGeneric,
        /// <summary>
        /// More aliases for ot_Barcode (1) and ot_Bitmap (3).
        /// </summary>
        LEC_OT_BARCODE = ot_Barcode, MO_NEWBARCODE = ot_Barcode, OID_BARCODE = ot_Barcode, eoBarcode = ot_Barcode, Bitmap = ot_Bitmap,
        LEC_ID_RASTER = ot_Bitmap, OID_BITMAP = ot_Bitmap, IDLASER_TEXT = ot_Font, MO_NEWTEXT = ot_Font, OID_FONT = ot_Font,
        /// <summary>
        /// FONTLIBRARY is 118, right after ot_XYMotion (117).
        /// </summary>
        eoText = ot_Font, LEC_ID_POLYLINE = ot_Polyline, MO_NEWPOLY = ot_Polyline, OID_POLYLINE = ot_Polyline, FONTLIBRARY = 118,
        /// <summary>
        /// 119, then 121 to 123, so 120 is unassigned.
        /// </summary>
        LO_NONE = 119, MO_NEWRUNAPPLICATION = 121, MO_NEWSHOWMESSAGE = 122, NOID_MOTION = 123,
        /// <summary>
        /// Codes 124 to 127. The last line only aliases 121 and 122.
        /// </summary>
        No_LCMTSpiral = 124, OID_EXTCOMHARDWARESELECTION = 125, OID_EXTCOMSETUPBROWSER = 126, OID_FPGAREGISTER = 127,
        eoPLORunApplication = MO_NEWRUNAPPLICATION, eoPLOShowMessage = MO_NEWSHOWMESSAGE,
    }

    public enum PDF417Compaction
    {
        /// <summary>
        /// Explicit 0 to 4, with pdf417_Automatic_EBN as the default.
        /// </summary>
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
        /// <summary>
        /// pvm_Vectors 0, pvm_Dots 1, pvm_Bitmap 2.
        /// </summary>
        pvm_Vectors, pvm_Dots, pvm_Bitmap,
        Bitmap = pvm_Bitmap,
        /// <summary>
        /// Codes 3 to 7, then 8 and 9.
        /// </summary>
        Drill = 3, Expert = 4, Standard = 5, T = 6, eParameterViewDefault = 7,
        eParameterViewDrill = 8, eParameterViewOutline = 9,
    }

    public enum PassMode
    {
        /// <summary>
        /// MarkOnce 0 and MarkMultiple 1. From TwoPass (2) to EightPass (8), the value equals the
        /// pass count.
        /// </summary>
        MarkOnce, MarkMultiple, TwoPass, ThreePass, FourPass,
        FivePass, SixPass, SevenPass, EightPass
    }

    /// <summary>
    /// ft_Vectors 0 to ft_CustomPath 4, then explicit 5 to 13. Only the first four line up by value
    /// with EVRARIAPathElement.
    /// </summary>
    public enum PathElement { ft_Vectors, ft_Points, ft_Circles, ft_Spirals, ft_CustomPath, Arc = 5, Linear = 6, Mesh = 7, NonMarking = 8, Outline = 9, Raster = 10, Spot = 11, Vector2 = 12, ePathComponentPolyline = 13 }

    /// <summary>
    /// pfm_Objects 0, pfm_Polygons 1, Fill 2, Outline 3: the same numbers as TextFillMode.
    /// </summary>
    public enum PolylineFillMode { pfm_Objects, pfm_Polygons, Fill = 2, Outline = 3 }

    /// <summary>
    /// SetLow 0 and SetHigh 1 match sc1_SetLow and sc1_SetHigh in SC1PortAction. 7 to 10 are
    /// unassigned.
    /// </summary>
    public enum PortAction { SetLow = 0, SetHigh = 1, Pulse = 2, SetWord = 3, ClearDWell = 4, NextClearDWell = 5, SetLevel = 6, WaitForSet = 11 }

    /// <summary>
    /// Implicit 0 and 1, then explicit 2 to 5.
    /// </summary>
    public enum PortDataAssignment { da_LaserPower, da_Supplemental, EncoderInput = 2, ModulationPortLSBsMSBs = 3, Normal = 4, TOUT2LSBsMSBs = 5 }

    /// <summary>
    /// Each value is the grid point count per side: 65 = 2^6+1, 129 = 2^7+1, 257 = 2^8+1.
    /// </summary>
    public enum ProjectionGridDimension
    {
        pgd_65 = 65,
        pgd_129 = 129,
        pgd_257 = 257,
        /// <summary>
        /// 258 is one past pgd_257. Unlike the three above, it is not of the form 2^n+1.
        /// default(ProjectionGridDimension) is 0, which matches no member.
        /// </summary>
        X1_mmY1_mm = 258,
    }

    /// <summary>
    /// L=0, M=1, Q=2, H=3, in ascending order of error-correction level.
    /// </summary>
    public enum QRCodeECC
    {
        qr_ECC_L = 0,
        qr_ECC_M = 1,
        qr_ECC_Q = 2,
        qr_ECC_H = 3,
    }

    public enum QRCodeEncodeMode
    {
        /// <summary>
        /// Explicit 0 to 3, with qr_Numeric as the default.
        /// </summary>
        qr_Numeric = 0,
        qr_Alphanumeric = 1,
        qr_Binary = 2,
        qr_Kanji = 3,
        /// <summary>
        /// Two automatic members with different values, 4 and 8. A check for automatic mode must
        /// test both.
        /// </summary>
        QRCodeEncodeMode_Auto = 4, QR_AUTO_SELECT = 8,
    }

    /// <summary>
    /// There is no member 0 (Model2 is 1), so default(QRCodeModel) is undefined.
    /// </summary>
    public enum QRCodeModel
    {
        qr_Model2 = 1,
        qr_MicroQR = 2,
        /// <summary>
        /// QRCodeModel1 (3) and QR_MODEL_1 (6) are different values.
        /// </summary>
        QRCodeModel1 = 3, QR_MODEL_1 = 6,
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
        /// <summary>
        /// The implicit count reaches 40 at qr_Version40, so each name's number equals its value.
        /// </summary>
        qr_Version36, qr_Version37, qr_Version38, qr_Version39, qr_Version40,
    }

    /// <summary>
    /// erm_SingleDirectionRaster 0, erm_BidirectionalRaster 1, erm_SyncMotionAxis 2. Bidirectional
    /// (3) is a different value from erm_BidirectionalRaster.
    /// </summary>
    public enum RasterMode { erm_SingleDirectionRaster, erm_BidirectionalRaster, erm_SyncMotionAxis, Bidirectional = 3, Not_Used = 4, Serpentine = 5, Single = 6, Unidirectional = 7 }
    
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
        /// <summary>
        /// rae_ReleaseHostControl is 4, and the run goes on to rae_ObjectPreview at 15.
        /// </summary>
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
        rae_ObjectPreview,
        /// <summary>
        /// Explicit from 16, directly after rae_ObjectPreview (15), up to 20.
        /// </summary>
        NEW_FILE_WITH_BUFFER = 16, NEW_FILE_WITH_PATH = 17, OPEN_FILE = 18, REMOVE_ALL_FILES = 19, REMOVE_FILE = 20,
        /// <summary>
        /// Codes 21 to 25, then 26 to 29.
        /// </summary>
        SERVICE_LOCKED = 21, SERVICE_STARTED = 22, SERVICE_STOPPED = 23, SERVICE_UNLOCKED = 24, api_add_object = 25,
        api_delete_object = 26, api_job_save = 27, api_refresh_all = 28, api_refresh_object = 29,
    }

    /// <summary>
    /// Values are the rotation in degrees, so a cast to int gives the angle directly.
    /// </summary>
    public enum RestrictedRotation { RR_Zero = 0, RR_Ninety = 90, RR_OneEighty = 180, RR_TwoSeventy = 270, None = 275 }

    /// <summary>
    /// um_UpdateFirstThenMark 0 is the default.
    /// </summary>
    public enum RuntimeUpdateMode { um_UpdateFirstThenMark, um_MarkFirstThenUpdate,}

    /// <summary>
    /// sc1_SetLow 0 and sc1_SetHigh 1, the same numbers as PortAction.SetLow and SetHigh.
    /// </summary>
    public enum SC1PortAction { sc1_SetLow, sc1_SetHigh, }

    /// <summary>
    /// Implicit 0 and 1, then explicit 2 to 5.
    /// </summary>
    public enum SC1TriggerMode { SC1_StartMarkDisabled, SC1_Edge, ExternalEdge = 2, Immediate = 3, InternalEdge = 4, Normal = 5 }

    /// <summary>
    /// sc1PortStartMark is 0 and the user inputs are 1 to 4.
    /// </summary>
    public enum SC1UserInputPort
    { sc1PortStartMark = 0, sc1PortUserIn1, sc1PortUserIn2, sc1PortUserIn3, sc1PortUserIn4, UIPort_Gate = 6, UIPort_Input = 7, UIPort_Port0 = 8, UIPort_xSync = 9, UIPort_ySync = 10, }

    /// <summary>
    /// Output ports start at 1, so 0 is not a member and default(SC1UserOutputPort) names no port.
    /// </summary>
    public enum SC1UserOutputPort
    {
        /// <summary>
        /// Out1 is 1 through Out4 4.
        /// </summary>
        sc1PortUserOut1 = 1, sc1PortUserOut2, sc1PortUserOut3, sc1PortUserOut4,
    }

    /// <summary>
    /// srlm_IOSelect 0, srlm_Disabled 1, srlm_SequentialSelect 2.
    /// </summary>
    public enum SRLayerMode { srlm_IOSelect, srlm_Disabled, srlm_SequentialSelect }

    public enum STLType
    {
        /// <summary>
        /// st_Flat 0, st_Plane 1, st_Cylinder 2, st_Sphere 3, st_Import 4, st_Bytes 5.
        /// </summary>
        st_Flat, st_Plane, st_Cylinder, st_Sphere, st_Import, st_Bytes,
        /// <summary>
        /// Analytical is 6 and ScriptMemory 17. None, Off and STL_NONE are st_Flat (0).
        /// </summary>
        Analytical = 6, ScriptMemory = 17,
        None = st_Flat, Off = st_Flat, STL_NONE = st_Flat,
        // MarkerLib.NET (ProjectionModelEditor, LECJob.ModelProjection, ProjectionModel.GetCStl) names of
        // the plane over the marking area, of a model read from an STL file and of its bytes kept in the job:
        Projection = st_Plane, STL_CAMERA = st_Plane, InMarkspace = st_Plane,
        /// <summary>
        /// File, STL_MAIN and FileFromMemory1 are st_Import (4), but FileFromMemory2 is st_Bytes
        /// (5).
        /// </summary>
        File = st_Import, STL_MAIN = st_Import, FileFromMemory1 = st_Import, FileFromMemory2 = st_Bytes,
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
        /// <summary>
        /// Explicit 7.
        /// </summary>
        sc_SMARTLASE = 7,
        /// <summary>EVRARIA LAANDER Software Development Kit</summary>
        sc_BELVEVO = 8,
        /// <summary>
        /// Codes 9 and 10 close the range at sc_GB501.
        /// </summary>
        sc_RLCUSB = 9,
        sc_GB501 = 10
    }

    /// <summary>
    /// Implicit 0 to 3, then 4 and 5, then 7 to 10; 6 is unassigned.
    /// </summary>
    public enum SerializeResetMode { SerializeResetNone, Threshold, IOPort, Time, DELETE = 4, INLINE = 5, RESET = 7, SERIALIZE_RESET_CB_TRIGGERED = 8, SERIALIZE_RESET_LIMIT_REACHED = 9, SERIALIZE_RESET_TIME_TRIGGERED = 10 }

    /// <summary>
    /// The value 14 is unassigned between Cycle_Progress and Fix_Data_Processed.
    /// </summary>
    public enum ServerEvents
    {
        Begin_Job = 0,
        /// <summary>
        /// Each DeviceEvent_ name aliases the code above it, and every primary code here is
        /// explicit, so aliases do not move the numbering.
        /// </summary>
        DeviceEvent_BeginJob = Begin_Job,
        End_Job = 1,
        DeviceEvent_EndJob = End_Job,
        Begin_Object = 2,
        DeviceEvent_Begin_Object = Begin_Object,
        End_Object = 3,
        DeviceEvent_End_Object = End_Object,
        Begin_Task = 4,
        End_Task = 5,
        Mark_Progress = 6,
        Update_Sys_Info = 7,
        Update_Stat_Info = 8,
        Job_Abort = 9,
        DeviceEvent_Process_Abort = Job_Abort,
        Connection_Lost = 10,
        DeviceEvent_Connection_Lost = Connection_Lost,
        Error_Server = 11,
        Driver_Error = 12,
        Cycle_Progress = 13,
        /// <summary>
        /// Fix_Data_Processed is 15.
        /// </summary>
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
        
        /// <summary>
        /// GB501_Alarm is 42, directly after End_UL_GlobalConfig (41).
        /// </summary>
        GB501_Alarm = 42,

        //Events from Motion Control
        Default = 8000,
        /// <summary>
        /// 8000 to 8003, then a jump to 8998.
        /// </summary>
        QueueFull = 8001,
        Start = 8002,
        SoftwareException = 8003,
        /// <summary>
        /// HardwareAbortAsserted (8998) and HardwareAbortAssert (8999) are separate codes despite
        /// the near-identical names.
        /// </summary>
        HardwareAbortAsserted = 8998,
        HardwareAbortAssert = 8999,
        /// <summary>
        /// 9000 to 9016 without gaps.
        /// </summary>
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
        /// <summary>
        /// 9101 to 9105 without gaps.
        /// </summary>
        SetMblazeRegBad = 9101,
        GetMblazeRegBad = 9102,
        SetDACValueBad = 9103,
        GetCorrectionTableBad = 9104,
        End = 9105,
        
        //Application Message Codes
        ApplicationEventOpCode = 0x5040, //c_applicationEventOpCode
        /// <summary>
        /// 0xa678 is 42616 and 0xa683 is 42627. ApplicationEventOpCode (0x5040) is 20544.
        /// </summary>
        ServerError = 0xa678, //c_serverError
        StreamError = 0xa683, //c_streamError

        /// <summary>
        /// 0xffff is 65535, and the DeviceEvent codes that follow start one above, at 65536. Those
        /// values need more than 16 bits, which the enum's int underlying type holds.
        /// </summary>
        ExternalStart = 0xffff,
        /// <summary>
        /// 65536 and 65539; 65537, 65538 and 65540 are unassigned.
        /// </summary>
        DeviceEvent_Beam_Block_Shutter_Fault = 65536, DeviceEvent_BlockShutter_Comm_Error = 65539,
        DeviceEvent_Controller_CAN_Fault = 65541, DeviceEvent_Device_Fault = 65542, DeviceEvent_EUP_File_Missing = 65543, DeviceEvent_EUP_Integrity_Error = 65544,
        /// <summary>
        /// 65547 to 65550. 65545 and 65546 are unassigned.
        /// </summary>
        DeviceEvent_JumpCompError = 65547, DeviceEvent_Laser_Argon_Fault = 65548, DeviceEvent_Laser_CO2_Fault = 65549, DeviceEvent_Laser_DPSS_Fault = 65550,
        DeviceEvent_Laser_HeNe_Fault = 65551, DeviceEvent_Laser_Kr_Fault = 65552, DeviceEvent_Laser_PS_Enabled = 65553, DeviceEvent_Laser_PS_Not_Enabled = 65554, DeviceEvent_Motion_Motor_Overload = 65555,
        DeviceEvent_No_Controller_Rsrvd = 65556, DeviceEvent_No_Event = 65557, DeviceEvent_PSU_Over_Temp = 65558, DeviceEvent_PSU_Overcurrent = 65559, DeviceEvent_PSU_Overvoltage = 65560,
        /// <summary>
        /// 65562 to 65565. 65561 is unassigned, and the run then goes on without gaps to 65588.
        /// </summary>
        DeviceEvent_ScanHead_Over_Temp = 65562, DeviceEvent_Scanhead_FPGA_Configure_Failed = 65563, DeviceEvent_Scanhead_T4_FPGA_Reset = 65564, DeviceEvent_Stack_Overflow = 65565,
        DeviceEvent_TagNotFound = 65566, EVT_E_14BITCORRUPTION = 65567, EVT_E_14BITMODERESET = 65568, EVT_E_BADCOMMAND = 65569, EVT_E_BADCOMMSETTINGS = 65570,
        EVT_E_BADCPRSETTINGS = 65571, EVT_E_BADOIPSETTINGS = 65572, EVT_E_CANTCONNECTTOI80X86 = 65573, EVT_E_CANTOPENCOMM = 65574, EVT_E_CANTSEND2CONTROLLER = 65575,
        EVT_E_CANTSENDCOMMAND = 65576, EVT_E_DIGICTRLBADMSG = 65577, EVT_E_DIGISOURCE = 65578, EVT_E_EXECUTING = 65579, EVT_E_FIRMWAREINCOMPATIBLE = 65580,
        EVT_E_INTERNALBADMSG = 65581, EVT_E_INTERNALTIMEOUT = 65582, EVT_E_NOTALLOWED = 65583, EVT_E_NOTIFYFPGACTRL = 65584, EVT_E_SETUPHW = 65585,
        EVT_E_UNDEFINDEVICE = 65586, EVT_E_WRONGAPI = 65587, EVT_E_WRONGDEVAPI = 65588,
    }

    /// <summary>
    /// Values 1, 2, 4 match the left/center/right bit positions. 0 is not a member.
    /// </summary>
    public enum SimpleJustification { s_JustifyLeft = 1, s_JustifyCenter = 2, s_JustifyRight = 4, BOTTOM = 5, }

    /// <summary>
    /// Starts at 1, matching the non-disabled members of MoveMethod.
    /// </summary>
    public enum SingleAxisMoveMethod
    {
        /// <summary>
        /// sa_Absolute 1, sa_Relative 2, sa_Home 3, sa_Stop 4, sa_ContinuousXPlus 5,
        /// sa_ContinuousXMinus 6.
        /// </summary>
        sa_Absolute = 1,
        sa_Relative,
        sa_Home,
        sa_Stop,
        sa_ContinuousXPlus,
        sa_ContinuousXMinus,
        /// <summary>
        /// AbsoluteAlign 7, Cycle 8 and CycleAlign 9 have the same values in
        /// SingleAxisResetMoveMethod. After that the two enums part: LSPD_Table is 12 here and 10
        /// there.
        /// </summary>
        AbsoluteAlign = 7, Cycle = 8, CycleAlign = 9, HomeMove = 10, Jog = 11,
        LSPD_Table = 12, MS_LSPD = 13, MS_Rapid = 14, Microsteps = 15, PrecisionMove = 16,
        RapidNoSync = 17, Rapid_Table = 18, ReadyMove = 19, RelativeNegative = 20, RelativePositive = 21,
        SINGLE_AXIS_R = 22, SINGLE_AXIS_T = 23, SINGLE_AXIS_X = 24, SINGLE_AXIS_Y = 25, SINGLE_AXIS_Z = 26,
        SearchMove = 27,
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
        sar_ContinuousXMinus,
        /// <summary>
        /// AbsoluteAlign continues at 7, right after sar_ContinuousXMinus.
        /// </summary>
        AbsoluteAlign = 7, Cycle = 8, CycleAlign = 9, LSPD_Table = 10, MS_LSPD = 11,
        MS_Rapid = 12, Microsteps = 13, NoReset = 14, RapidNoSync = 15, Rapid_Table = 16,
        /// <summary>
        /// System is 19 here but 34 in MoveMethod.
        /// </summary>
        RelativeNegative = 17, RelativePositive = 18, System = 19,
    }

    /// <summary>
    /// Permanent 0 is the default.
    /// </summary>
    public enum StorageType { Permanent, Temporary }

    public enum StringSource
    {
        /// <summary>
        /// CurrentString 0, TextMerge 1, AutoDate 2, ProvideAtStart 3, and on to Link 9.
        /// </summary>
        CurrentString, TextMerge, AutoDate, ProvideAtStart,
        ProvideEveryMark, Serialize, SerializeCustom, Buffer,
        Custom, Link,
        /// <summary>
        /// 11 and 13, so 10 and 12 are unassigned. Then 16 and 18 to 30.
        /// </summary>
        STRING_SOURCE_AUTO_TIME = 11, STRING_SOURCE_FIXED = 13,
        STRING_SOURCE_NEW = 16, STRING_SOURCE_VARIABLE = 18, StringSource_Current_Date = 19,
        StringSource_Date_Text1 = 20, StringSource_ID_Number = 21, StringSource_ID_Prefix = 22, StringSource_ID_Suffix = 23, StringSource_Mark_Pass = 24,
        StringSource_Operator_Text1 = 25, StringSource_QA_Text1 = 26, StringSource_Static_Text = 27, StringSource_SubString = 28, WinLaseVariableDate = 29,
        WinLaseVariableTime = 30,
    }
    
    /// <summary>
    /// sp_SingleDirection 0, sp_Alternate 1.
    /// </summary>
    public enum SublinePath { sp_SingleDirection, sp_Alternate }

    /// <summary>
    /// Bits 1 to 16 and then 512 and 1024; 32 to 256 are unused. ConfigNone is 0, so
    /// HasFlag(ConfigNone) is always true.
    /// </summary>
    [Flags]
    public enum TextConfig { ConfigNone = 0, Horizontal = 1, Vertical = 2, Circumferential = 4,
        /// <summary>
        /// HORIZONTAL and VERTICAL alias Horizontal and Vertical. The later bits double from
        /// BOTTOM_UP (2048, 2^11) to linearUniformOutline (2097152, 2^21). Because of [Flags],
        /// Horizontal | CW (9) prints as a comma-joined list of names.
        /// </summary>
        CW = 8, CCW = 16, RadialFixed = 512, MOTFCharacterReset = 1024, HORIZONTAL = Horizontal, VERTICAL = Vertical, BOTTOM_UP = 2048, FORWARD = 4096, RIGHT_TO_LEFT = 8192, TOP_DOWN = 16384, linearDoubleOutlined = 32768, linearInverted = 65536, linearInvertedSymmetrical = 131072, linearNormal = 262144, linearOutlined = 524288, linearSymmetrical = 1048576, linearUniformOutline = 2097152 }

    /// <summary>
    /// tfm_Objects 0, tfm_Characters 1, Fill 2, Outline 3.
    /// </summary>
    public enum TextFillMode { tfm_Objects, tfm_Characters, Fill = 2, Outline = 3 }

    /// <summary>
    /// tms_TXTFile 0 to tms_DataBase 3, FromFile 5, so 4 is unassigned.
    /// </summary>
    public enum TextMergeSource { tms_TXTFile, tms_CSVFile, tms_XLSFile, tms_DataBase, FromFile = 5, FromJobList = 6, FromLookupTable = 7 }

    /// <summary>
    /// TextPosBottom 0, TextPosTop 1, TextPosLeft 2, TextPosRight 3.
    /// </summary>
    public enum TextPosition { TextPosBottom, TextPosTop, TextPosLeft, TextPosRight }

    public enum TransformMode
    {
        /// <summary>
        /// NoTransform 0, RubberBanding 1, NodeRubberBanding 2, ZoomTransform 3.
        /// </summary>
        NoTransform, RubberBanding, NodeRubberBanding, ZoomTransform, 
        None = NoTransform, XF_NONE = NoTransform, modeNoTransform = NoTransform, transformNone = NoTransform,
        BlockSelect = RubberBanding, SegmentRangeSelect = NodeRubberBanding, Zoom = ZoomTransform,
        /// <summary>
        /// After the alias Zoom (3), Offset is 4, NodeOffset 5, NodeSlide 6, PanTransform 7 and
        /// CancelTransform 8.
        /// </summary>
        Offset, NodeOffset, NodeSlide, PanTransform, CancelTransform, 
        /// <summary>
        /// StretchLeft 9, StretchUp 10, StretchRight 11, StretchDown 12, ScaleLeftBottom 13.
        /// </summary>
        StretchLeft, StretchUp, StretchRight, StretchDown, ScaleLeftBottom, 
        // LECJob.BuildTransformMatrix's compass: North drags the left side, West the top, South the right, East the bottom.
        ScalingNorth = StretchLeft, XF_SCALELEFT = StretchLeft, ScalingWest = StretchUp, XF_SCALETOP = StretchUp,
        ScalingSouth = StretchRight, XF_SCALERIGHT = StretchRight, ScalingEast = StretchDown, XF_SCALEBOTTOM = StretchDown,
        ScalingNorthEast = ScaleLeftBottom, LINE_STRING_SCALE_BOTTOM_LEFT = ScaleLeftBottom,
        GrabTransformResizeLeftRight = StretchLeft, GrabTransformResizeTopBottom = StretchUp,
        GrabTransformResizeRight = StretchRight, GrabTransformResizeBottom = StretchDown,
        /// <summary>
        /// This rotate-named alias equals ScaleLeftBottom (13). A switch on the value cannot tell
        /// it from that scaling mode.
        /// </summary>
        GrabTransformRotateTopMiddle = ScaleLeftBottom,
        /// <summary>
        /// After the alias at 13, ScaleLeftTop is 14, ScaleRightTop 15, ScaleRightBottom 16 and
        /// ScaleCenter 17.
        /// </summary>
        ScaleLeftTop, ScaleRightTop, ScaleRightBottom, ScaleCenter, 
        /// <summary>
        /// ScaleRadius 18, ShrinkToField 19, SetLocation 20, SetSize 21, SetLength 22.
        /// </summary>
        ScaleRadius, ShrinkToField, SetLocation, SetSize, SetLength, 
        GRAPHIC_RADIUS_SCALE = ScaleRadius, SHRINK = ShrinkToField, Location = SetLocation, ObjectLocation = SetLocation,
        ObjectSize = SetSize, Size = SetSize, Length = SetLength, ObjectLength = SetLength,
        /// <summary>
        /// After ObjectLength (22), SetRotate is 23, SetGeometricCenter 24 and ApplySkew 25.
        /// </summary>
        SetRotate, SetGeometricCenter, ApplySkew,
        ObjectRotation = SetRotate, Rotate = SetRotate, Rotation = SetRotate, XF_ROTATE = SetRotate, Skew = ApplySkew,
        /// <summary>
        /// After Skew (25), ApplyMatrix is 26, SetNodePosition 27, SetNodeColor 28 and LeadSlide
        /// 29.
        /// </summary>
        ApplyMatrix, SetNodePosition, SetNodeColor, LeadSlide,
        /// <summary>
        /// Five more names for Offset (4).
        /// </summary>
        Move = Offset, Translate = Offset, Translation = Offset, XF_TRANSLATE = Offset, Drag = Offset,
        DragVertexNode = NodeOffset, PanOnFullViewport = PanTransform,
        ScalingNorthWest = ScaleLeftTop, LINE_STRING_SCALE_TOP_LEFT = ScaleLeftTop, ScalingSouthWest = ScaleRightTop, LINE_STRING_SCALE_TOP_RIGHT = ScaleRightTop,
        ScalingSouthEast = ScaleRightBottom, LINE_STRING_SCALE_BOTTOM_RIGHT = ScaleRightBottom,
        /// <summary>
        /// The rotate- and shear-named aliases here equal ScaleLeftTop through ScaleCenter (14 to
        /// 17).
        /// </summary>
        GrabTransformRotateBottomMiddle = ScaleLeftTop, GrabTransformRotateRightMiddle = ScaleRightTop,
        GrabTransformRotateLeftMiddle = ScaleRightBottom, GrabTransformSheerBottomLeft = ScaleCenter,
        /// <summary>
        /// ArbitraryTransform 30 follows LeadSlide (29). CenterMoveTo shares 31, and 32 and 34 are
        /// unassigned.
        /// </summary>
        ArbitraryTransform = 30, CenterAcrossJob = 31, CenterMoveTo = CenterAcrossJob, Characters = 33, DragSegment = 35,
        /// <summary>
        /// 36 and 37, then a jump to 47, 48, 53 and 54.
        /// </summary>
        DragSegmentAndSplit = 36, GRAPHIC_SCALE = 37, Grid = 47, Invalid = 48, LineDensity = 53, LineJumpSpeed = 54,
        /// <summary>
        /// LocationMoveTo is SetLocation (20). Matrix (59) is not ApplyMatrix (26).
        /// </summary>
        LineSpeed = 55, LineWeight = 56, LocationMoveTo = SetLocation, MOVE_SIZE = 58, Matrix = 59,
        /// <summary>
        /// Codes 60 to 65. Scale (65) is separate from SetSize (21), which Scaling aliases on the
        /// next line.
        /// </summary>
        NewZoomWindow = 60, PreviewMode = 61, Redundant = 62, Reset = 63, RightMouseDrag = 64, Scale = 65,
        /// <summary>
        /// Transform 68 and Undo 69 follow Scale (65), so 66 and 67 are unassigned.
        /// </summary>
        Scaling = SetSize, ScalingWidth = SetLength, Transform = 68, Undo = 69, XF_APPLYFORMATTING = 70,
        /// <summary>
        /// 71, then 77 to 83 over two lines; 72 to 76 are unassigned.
        /// </summary>
        XF_CANONICAL = 71, XF_SKEWHORIZONTAL = 77, XF_SKEWVERTICAL = 78, XF_SKEWXOMEGAB = 79,
        XF_SKEWXOMEGAC = 80, XF_SKEWXOMEGAF = 81, XF_TRANSLATEXY = 82, ZoomToFit = 83,
    }
    
    public enum TriggerMode 
    {
        /// <summary>
        /// PlusFive 0, Ground 1, TrailingEdge 2, LeadingEdge 3.
        /// </summary>
        PlusFive,
        Ground,
        TrailingEdge,
        LeadingEdge,
        ExternalAndMeasure = 4, ExternalEdge = 5, ExternalLevel = 6, ExternalStart = 7, Immediate = 8,
        /// <summary>
        /// RISING_EDGE (10) and RisingEdge (11) are different values.
        /// </summary>
        InternalEdge = 9, RISING_EDGE = 10, RisingEdge = 11, TriggerMode_Edge = 12,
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
        ta_ContinuousXMinusYPlus,
        /// <summary>
        /// Align is 9 and Cycle 10 here, while MoveMethod has Align 10 and Cycle 11, so the match
        /// ends at 8.
        /// </summary>
        Align = 9, Cycle = 10, CycleAlign = 11, LSPD_Table = 12, Microsteps = 13,
        OpenLoopInterpolated = 14, OpenLoopOpt = 15, Optimized = 16, Optimized_DDA = 17, OverscanAbsolute = 18,
        OverscanRelativeUp = 19, RapidNoSync = 20, Rapid_Table = 21, RelativeNegative = 22, RelativePositive = 23,
    }
}
