/*
 * Defines the integer codes for marking settings, barcode symbologies, device and connection
 * states, configuration and graphic file kinds, and hardware I/O ports, as enums that code stores
 * and compares by number. Many enums give one value several names through alias members, so older
 * and newer spellings convert to the same integer. Unassigned members take the previous member's
 * value plus one, and this chains through alias lines. Explicit numbers fix values where ranges or
 * gaps matter. Only BarcodeType carries a TypeConverter, which supplies its Description text.
 */
namespace CalriNo.LECDefinitions
{
    /// <summary>
    /// An unset or zero field of this type reads as AlignmentCurrent, the first member.
    /// </summary>
    public enum AlignmentMode
    {   
        AlignmentCurrent,   
        AlignmentFile,      
        AlignmentBuffer     
    }

    public enum AlternatingMode
    {
        am_Disabled,    
        am_Odd,         
        am_Even,         
        /// <summary>
        /// The explicit 3 to 6 follow straight after am_Even, which is 2, so old-style and
        /// upper-case members form one unbroken range from 0 to 6.
        /// </summary>
        ALTERNATE_WITH_ALL = 3, ALTERNATE_WITH_NONE = 4, NO_ALTERNATE = 5, NO_OFFSET = 6,
    }

    public enum Analog1DataAssignment
    {
        ada_LaserPower,
        ada_Supplemental,
        ada_PixelData,
        /// <summary>
        /// The ada_ members take 0 to 2 by position, and the explicit members run on from 3 to 8
        /// with no gap.
        /// </summary>
        EncoderInput = 3, LaserCurrent = 4, LaserPowerMode = 5, Normal = 6, PowerMonitor10 = 7,
        TriggerInput = 8,
    }

    public enum AnalogOutputMode
    {
        ars_StandardTOUT,   
        ars_AnalogPixels,   
        /// <summary>
        /// ars_StandardTOUT and ars_AnalogPixels are 0 and 1 by position, and the explicit members
        /// take 2 and 3.
        /// </summary>
        AnalogLaserCurrent = 2, AnalogPowerMonitor10Volts = 3,
    }

    public enum ArrayMarkingOrder
    {
        amo_RowsFirst,   
        amo_ColumnsFirst,
        /// <summary>
        /// Rows-first ordering is 0, so a zeroed setting selects it. The explicit members start at
        /// 2, right after amo_ColumnsFirst.
        /// </summary>
        LeftRightTopBottom = 2, RepeatAllSites = 3, RepeatAtEachSite = 4,
    }

    public enum ArrayMarkingPath
    {
        amp_SingleDirection,
        amp_Bidirectional,
        AllSitesAndReturn = 2, Serpentine = 3, SiteToSite = 4,
    }

    public enum ArrayMarkingStartPosition
    {
        amsp_TopLeft,   
        amsp_TopRight,  
        amsp_BottomRight,
        amsp_BottomLeft,
    }

    public enum BarcodeFillMode
    {
        bfm_Objects,       
        bfm_EdgesAligned, 
        /// <summary>
        /// These Fill and Outline values are 2 and 3, while FillMode uses 4 and 5 for the same
        /// names. Converting between the two enums by integer cast picks a different member.
        /// </summary>
        Fill = 2, Outline = 3,
    }

    /// <summary>
    /// The converter supplies Description text for the property grid. Member values are not
    /// contiguous, so do not cast arbitrary integers to this type.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(BarcodeTypeConverter))]
    public enum BarcodeType
    {
        /// <summary>
        /// The numbers here are fixed codes. Renumbering changes what is stored and sent for each
        /// barcode type.
        /// </summary>
        [System.ComponentModel.Description("Code 39, Extended Code 39, HIBC")]
        Code39 = 8,

        [System.ComponentModel.Description("Codabar")]
        Codabar = 9,

        [System.ComponentModel.Description("Code 93")]
        Code93 = 10,

        [System.ComponentModel.Description("Code 128, GS1-128")]
        Code128 = 11,

        [System.ComponentModel.Description("Interleaved 2 of 5 (ITF)")]
        Code25i = 12,

        [System.ComponentModel.Description("EAN-8, EAN-13, JAN-8, JAN-13")]
        CodeEAN = 15,

        [System.ComponentModel.Description("Data Matrix")]
        DataMatrix = 16,

        [System.ComponentModel.Description("QR code")]
        QRCode = 17,
        /// <summary>
        /// No member has the value 23, so a cast from 23 gives an unnamed value.
        /// </summary>
        CODE11 = 18, CODE39EXT = 19, CODE9OF5 = 20, CodeAuto = 21, HDIN_128 = 22,
        ITF_14 = 24, ONEBARCODETYPE_CODE_GRID = 25, ONEBARCODETYPE_CODE_TEXT = 26, RSS14LIMITED = 27,
        TWOBARCODETYPE_BASE = 28,
    };

    public enum BitmapPixelDepth
    {
        pd_Monochrome,   
        pd_Halftone,     
        pd_Grayscale,     
        Full_Depth = 3, Not_Used = 4,
    }

    public enum BitmapPixelMode
    {
        pm_Accuracy,   
        pm_Speed,       
        Bit8 = 2, External = 3, Not_Used = 4, T1 = 5,
    }

    public enum BoardReset
    {
        /// <summary>
        /// Reboot is 0, so a zero or unset value of this type asks for a reboot, not a restore or
        /// erase.
        /// </summary>
        Reboot,
        RestoreFactoryFirmware,
        EraseDiskAndRestore
    }

    public enum CharacterOrientation
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value is not a defined orientation.
        /// </summary>
        co_Horizontal = 1,     
        /// <summary>
        /// Positional numbering continues from co_Horizontal at 1, so co_Vertical is 2 and
        /// co_Radial_CCW is 5. The explicit members resume at 6.
        /// </summary>
        co_Vertical,           
        co_Circumferential,    
        co_Radial_CW,          
        co_Radial_CCW,          
        ARC_TOP_IN = 6, ARC_TOP_OUT = 7, anticlockwise = 8, clockwise = 9, coRotate0 = 10,
        numericLeft = 11, numericRight = 12,
    }

    public enum CircularMode
    {
        /// <summary>
        /// Clockwise is 0 and so is the default. The explicit members take 2 to 5.
        /// </summary>
        cm_Clockwise,    
        cm_Counterclockwise,
        Absolute = 2, Degrees270 = 3, Degrees90 = 4, Relative = 5,
    }

    public enum Code128Subset
    {
        /// <summary>
        /// c128_Automatic is 0 and is the default. A through C are 1 to 3, and no member uses 4 to
        /// 6 before Code128Subset_None at 7.
        /// </summary>
        c128_Automatic,
        c128_A,  
        c128_B,  
        c128_C,  
        Code128Subset_None = 7,
    }

    public enum Code128Type
    {
        c128_Standard,   
        c128_GS1,        
        Code128Type_Full = 2, Code128Type_Usual = 3,
    }

    public enum Code39Type
    {
        c39_Normal,   
        c39_FullASCII,
        c39_HIBC,       
        Code39Type_3of9 = 3,
    }

    /// <summary>
    /// ct_Last marks the end of the range and has no lookup in GlobalCodes, which returns "?" for
    /// it.
    /// </summary>
    public enum CodeType
    {
        /// <summary>
        /// Numbering starts at 1, so default(CodeType), which is 0, names no member.
        /// </summary>
        ct_LECResponse = 1,
        ct_ServerEvent = 2,
        ct_Last = 3
    }

    public enum CommPort
    {
        /// <summary>
        /// The first four members take 0 to 3 by position, so CommPortCustomDLL is 3 and sits just
        /// below the explicit RemoteCOMPortCommPort at 4.
        /// </summary>
        CommPortRS232,
        CommPortLAN,
        CommPortFPGA,
        CommPortCustomDLL,     
        /// <summary>
        /// Remote refers forward to RemoteTCPIPAddressCommPort. C# resolves enum constants
        /// regardless of order, so Remote is 5 and equals RemoteTCPIPAddressCommPort.
        /// </summary>
        Remote = RemoteTCPIPAddressCommPort, USBDMC = 6, Local = 7,
        RemoteCOMPortCommPort = 4, RemoteTCPIPAddressCommPort = 5
    }

    /// <summary>
    /// cf_None is -1 so that no file type can be told apart from cf_Laser, which is 0.
    /// </summary>
    public enum ConfigurationFileType
    {
        cf_None = -1,
        /// <summary>
        /// None and UNDEFINED are aliases of -1. Enum.ToString on -1 returns only one of the three
        /// names, and which one is not guaranteed, so compare values, not strings.
        /// </summary>
        None = cf_None, UNDEFINED = cf_None,
        cf_Laser = 0,
        LASER = cf_Laser, CFG_LASER = cf_Laser, CFT_LASER = cf_Laser, LaserConfigurationFile = cf_Laser,
        /// <summary>
        /// cf_Scanhead takes the previous member's value plus one. The previous member is the alias
        /// LaserConfigurationFile at 0, so cf_Scanhead is 1. Every alias line here must equal the
        /// member before it, or the later positional values shift.
        /// </summary>
        cf_Scanhead,
        cf_Controller,
        cf_Lens,
        CFG_LENS = cf_Lens, CFT_LENS = cf_Lens, DeflectionSystemConfigurationFile = cf_Lens, OPTICS = cf_Lens,
        /// <summary>
        /// cf_Motion follows the alias OPTICS at 3, so it is 4. cf_Admin, cf_Global and
        /// cf_Correction then take 5, 6 and 7.
        /// </summary>
        cf_Motion,
        MOTION = cf_Motion, CFG_MOTION = cf_Motion, CFT_MOTION = cf_Motion, MotionConfigurationFile = cf_Motion,
        cf_Admin,
        cf_Global,
        cf_Correction,
    }

    /// <summary>
    /// These values are single bits and can be combined. Status_Available is 0, so it can only be
    /// detected by equality, not by a bit test.
    /// </summary>
    public enum ConnectionStatus
    {
        Status_Available = 0x000,   
        /// <summary>
        /// ADVERT_NUL and Ready share 0 with Status_Available, so a bit test against any of them
        /// always succeeds. Compare these by equality.
        /// </summary>
        ADVERT_NUL = Status_Available, Ready = Status_Available,
        Status_StreamClient = 0x001,
        CONTROLLED = Status_StreamClient, InUse = Status_StreamClient,
        Status_ConnectedHere = 0x002,
        CONNECTED = Status_ConnectedHere, InUseByMe = Status_ConnectedHere,
        Connected = CONNECTED,
        Status_StandAloneClient = 0x004,
        Status_Restarting = 0x008,
        Status_Waiting = 0x010,
        Status_Pausing = 0x020,
        Status_WaitingTCP = 0x040,
        Status_NotAvailable = 0x080,
        NOT_AVAILABLE = Status_NotAvailable, AdvertOutofDate = Status_NotAvailable,
        Status_Error = 0x100,
        WrongCommsVer = Status_Error,
        Status_NotFound = 0x200,
        Lost = Status_NotFound,
        Status_FPGAFirmwareError = 0x400,
        Status_LocalIOClient = 0x800,
        Status_LocalIOJobLoading = 0x1000,
        Status_Aborting = 0x2000,
        /// <summary>
        /// The values from 8193 up are not single bits. For example Alarmed, 8193, is 0x2001, so a
        /// bit test finds Status_Aborting and Status_StreamClient set in it. Compare these members
        /// by equality, not with bit masks.
        /// </summary>
        Alarmed = 8193, ConnectionHasError = 8194, DeviceHasError = 8195, DeviceIsReleasing = 8196, Idle = 8197,
        InBrowse = 8198, InStandBy = 8199, LocalIO = 8200, LocalIOLoad = 8201, NONE = 8202,
        NoHardware = 8203, NotSupported = 8204, PlatformIsRunning = 8205, Reconnecting = 8207,
        /// <summary>
        /// STATUS_CONNECTED and STATUS_NONE alias the single-bit members 0x002 and 0, not values in
        /// the 8000s range around them.
        /// </summary>
        RunningApplication = 8208, STATUS_BUSY = 8209, STATUS_CONNECTED = Status_ConnectedHere, STATUS_NONE = Status_Available, STATUS_UPDATING_FIRMWARE = 8212,
        STATUS_UPDATING_STATUSDATA = 8213, Tasking = 8214, ViewingFile = 8215, WrongSysConfig = 8216, _disconnected = 8217,
        _idle = 8218, eConnected = 8219,
        // CalriNo.MarkerLibrary names:
        AVAILABLE = Status_Available, SESSION_CLIENT_CONNECTED = CONNECTED, SESSION_CLIENT_CONTROLLED = CONTROLLED, SESSION_IDLE = Idle, SESSION_STANDBY = InStandBy,
        /// <summary>
        /// These MarkerLibrary names alias existing members. SESSION_RUN equals Tasking, 8214, and
        /// SESSION_CLIENT_DISCONNECTED equals _disconnected, 8217.
        /// </summary>
        SESSION_EXECUTE = RunningApplication, SESSION_RUN = Tasking, SESSION_PROCESSING = STATUS_BUSY, SESSION_CLIENT_DISCONNECTED = _disconnected,
        /// <summary>
        /// These three aliases are single bits, 0x200, 0x100 and 0x400, so they can be bit-tested
        /// like the Status_ members they equal.
        /// </summary>
        NO_NET = Status_NotFound, HALTED = Status_Error, CORRUPTED = Status_FPGAFirmwareError,
        /// <summary>
        /// The new MarkerLibrary states continue from 8220, after eConnected at 8219, and run
        /// without gaps up to NODE_STATUS_INVALID at 8232.
        /// </summary>
        LOOPBACK = 8220, BURN_IN = 8221, BOOT_OPERATING_FLASH = 8222, CONFIG_XSL = 8223, UPDATE_OPERATING_FLASH = 8224, UPDATE_BOOT_FLASH = 8225, SECURITY = 8226,
        SESSION_FACTORY_TEST = 8227, SESSION_USB_NEW_FIRMWARE = 8228, SESSION_USB_NEW_LICENSE = 8229, SESSION_USB_UPDATE_ERROR = 8230, SESSION_USB_UPDATE_COMPLETE = 8231,
        NODE_STATUS_INVALID = 8232,
    }

    public enum ConnectionType
    {
        /// <summary>
        /// Null is 0 and Connected through NotFound are 1 to 6 by position, so the explicit
        /// NetworkConnection values resume at 7.
        /// </summary>
        Null = 0,
        Connected,
        ConnectedBusy,
        Disconnected,
        DisconnectedBusy,
        Lost,
        NotFound,
        NetworkConnectionInUseByMe = Connected, NetworkConnectionInUse = ConnectedBusy, NetworkConnectionClear = Disconnected, NetworkConnectionLost = Lost,
        NetworkConnectionWrongCommsVer = 7, NetworkConnectionClearOutOfDate = 8, NetworkConnectionRemove = 9,
        /// <summary>
        /// CONNECTION_TYPE_TCPATTACHED and CONNECTION_TYPE_DISCONNECTED both equal Disconnected, 3.
        /// The number alone cannot tell them apart, and converting 3 to text yields only one of the
        /// names.
        /// </summary>
        CONNECTION_TYPE_CONNECTED = Connected, CONNECTION_TYPE_DISCONNECTED = Disconnected, CONNECTION_TYPE_TCPATTACHED = Disconnected,
    }

    public enum ContourMode
    {
        cm_OutsideIn = 0,
        cm_InsideOut,
    }

    /// <summary>
    /// The explicit values pin each table type to a fixed number. UnknownCorrTable is -1, outside
    /// the valid range.
    /// </summary>
    public enum CorrTableType
    {
        UnknownCorrTable = -1,
        GSI = 0,
        ScanLab = 1,
        Raylase = 2,
        Belvevo = 3,
        Nutfield = 4,
        SCAPS = 5,
        CanonTSC = 6,
        CanonBSC = 7,
        CTI = 8,
        HP_2D_PINCUSION = 9,
        // CalriNo.MarkerLibrary names:
        CORRTABLE_UNKNOWN = UnknownCorrTable, CORRTABLE_GSI = GSI, CORRTABLE_SCANLAB = ScanLab, CORRTABLE_RAYLASE = Raylase, CORRTABLE_LEC_XML = Belvevo, CORRTABLE_NUTFIELD = Nutfield,
    }


    public enum CurveOptimize
    {
        /// <summary>
        /// co_Speed is 0, so a zeroed field selects speed, not co_Default, which is 1.
        /// </summary>
        co_Speed = 0,
        co_Default,
        co_Quality,
        MEDIUM = 3,
    }

    public enum DACRange
    {
        TwoPointFiveVolts,
        FiveVolts,
        TenVolts,
        /// <summary>
        /// The range names alias the voltage names, so LowRange is 0, MedRange 1 and FullRange 2.
        /// </summary>
        LowRange = TwoPointFiveVolts, MedRange = FiveVolts, FullRange = TenVolts
    }

    public enum DeflectionSystemType
    {
        dst_Galvo,
        dst_Galvo_Galvo,
        dst_Polygon,
        /// <summary>
        /// Polygon equals dst_Polygon, 2. dst_Polygon_Galvo follows the alias and becomes 3, and
        /// the explicit members then run from 4 to 21.
        /// </summary>
        Polygon = dst_Polygon,
        dst_Polygon_Galvo,
        Custom = 4, FTheta = 5, FocusShift = 6, GALVO_SYSTEM = 7, Lissajous = 8,
        ONE_AND_ONE_HALF_MIRROR = 9, ONE_MIRROR = 10, OrthogonalRotary = 11, POLYGON_SYSTEM = 12, Scan = 13,
        SquareField = 14, SquareFieldRotated = 15, Standard1D = 16, Standard2D = 17, System_2D = 18,
        System_2_5D = 19, TWO_REAL_MIRRORS = 20, TWO_VIRTUAL_MIRRORS = 21,
    }

    public enum DHCPModeType
    {
        /// <summary>
        /// Static is 0, so an unset mode means static addressing.
        /// </summary>
        Static = 0,
        Automatic,
        DNS,
    }

    public enum DMAspectRatio
    {
        /// <summary>
        /// The sizes are numbered by position, from 0 for automatic up to 30 for dm_144X144.
        /// Inserting or reordering a size changes the number of every later one.
        /// </summary>
        dm_Aspect_Automatic,
        dm_8X18,
        dm_8X32,
        dm_10X10,
        dm_12X12,
        dm_12X26,
        dm_12X36,
        dm_14X14,
        dm_16X16,
        dm_16X36,
        dm_16X48,
        dm_18X18,
        dm_20X20,
        dm_22X22,
        dm_24X24,
        dm_26X26,
        dm_32X32,
        dm_36X36,
        dm_40X40,
        dm_44X44,
        dm_48X48,
        dm_52X52,
        dm_64X64,
        dm_72X72,
        dm_80X80,
        dm_88X88,
        dm_96X96,
        dm_104X104,
        dm_120X120,
        dm_132X132,
        dm_144X144,
        /// <summary>
        /// Symmetrical12x16 and UNSPECIFIED are set by hand, so no member takes 31 to 35.
        /// </summary>
        Symmetrical12x16 = 36,
        UNSPECIFIED = 62,
    }

    public enum DMDataFormat
    {
        /// <summary>
        /// Numbering starts at 1, so dm_Format6 is 6, and 0 is not a defined format.
        /// </summary>
        dm_Format1 = 1,
        dm_Format2,
        dm_Format3,
        dm_Format4,
        dm_Format5,
        dm_Format6,
        UNSPECIFIED = 13,
    }

    public enum DMDataInterchange
    {
        dm_ASCII_DATA,
        dm_EBCDIC_DATA,
        /// <summary>
        /// The ASCII and EBCDIC members are 0 and 1 by position, and the explicit modes continue at
        /// 2 and 3.
        /// </summary>
        GS1Mode = 2, SD3Mode = 3,
    }

    /// <summary>
    /// The values are not consecutive, so do not step through them by incrementing.
    /// </summary>
    public enum DMECC
    {
        dm_QUAL_000_OVHD_00 = 0,
        dm_QUAL_050_OVHD_25 = 3,
        dm_QUAL_080_OVHD_33 = 6,
        dm_QUAL_100_OVHD_50 = 8,
        dm_QUAL_140_OVHD_75 = 12,
        dm_QUAL_200 = 26,
        MODBITS = 33,
    }

    public enum DateFormat
    {
        YYMMDD = 0,     
        MMDDYY,         
        DDMMYY,         
        MonthDDYYYY,    
        DDMonthYYYY,    
        YWW,            
        YMD,            
        JJJ,           
        JJJY,          
        YY,            
        WorkShift,     
        DMY,            
        HHMMSS,          // hh:mm:ss
        /// <summary>
        /// WORKDAY is set to 13, the value right after HHMMSS at 12.
        /// </summary>
        WORKDAY = 13,
    }

    public enum DefaultDeviceMode
    {
        /// <summary>
        /// FirstDetectedDevice is 0, so an unset mode picks the first detected device.
        /// </summary>
        FirstDetectedDevice,    
        LastUsedDevice,         
        SpecificDeviceName
    }

    public enum DeviceConfigurationMode
    {
        dc_UseApplicationDefaults,
        dc_UseDeviceSettings,
        dc_UseJobSettings,
        /// <summary>
        /// The explicit values continue from 3, after dc_UseJobSettings at 2, and run to ThreeAxis
        /// at 9.
        /// </summary>
        HARDWARE_CONFIGURATION = 3, Laser = 4, LensSetup = 5, NO_CONFIGURATION = 6, SOFTWARE_CONFIGURATION = 7,
        Scanhead = 8, ThreeAxis = 9,
    }

    public enum DeviceMotorType
    {
        dmt_LinearMotion,    
        dmt_RotaryMotion,    
        dmt_XYTable,          
        /// <summary>
        /// No members are defined for 6 and 8, so casts from those numbers give unnamed values.
        /// </summary>
        AIR = 3, BiPolarStepper = 4, DC = 5, PIEZZO = 7,
        UnipolarStepper = 9, WORM = 10,
    }

    public enum DigitalRasterModeSignal
    {
        drs_LaserOn,   
        drs_PWMPixels,  
        drs_LaserOnOff,
        drs_LaserMod,    
        /// <summary>
        /// Latch and Pulse_Width continue at 4 and 5, after drs_LaserMod at 3.
        /// </summary>
        Latch = 4, Pulse_Width = 5,
    }

    public enum DisplayUnits
    {
        mm,
        /// <summary>
        /// Each alias line equals the unit above it, so cm is 1, mil 2 and inch 3. DisplayUnits.mm
        /// is 0 while FileMeasurementUnits.MU_Millimeters is 4, so map between the two by name, not
        /// by integer cast.
        /// </summary>
        MM = mm, Millimeters = mm, UNITS_MM = mm, UNITS_MILLIMETERS = mm,
        cm,
        CM = cm, Centimeters = cm, UNITS_CM = cm, UNITS_CENTIMETERS = cm,
        mil,
        MIL = mil, Mils = mil, UNITS_TH = mil, UNITS_MILLIINCH = mil,
        inch,
        Inches = inch, IN = inch, UNITS_IN = inch, UNITS_INCHES = inch,
    }

    public enum ElementRepeatMode
    {
        erm_ElementGroup,   
        erm_SingleElement,    
        /// <summary>
        /// The explicit members continue from 2, after erm_SingleElement at 1, and run without gaps
        /// to Standard at 9.
        /// </summary>
        ContinuousRepetition = 2, ElementRepeatNone = 3, NoRepeat = 4, Path = 5, REPEAT_MODE_BASELINE = 6,
        REPEAT_MODE_BOTTOM_LEFT = 7, Repeat = 8, Standard = 9,
    }

    public enum FileAction
    {
        /// <summary>
        /// Delete is 0, so a zeroed FileAction requests deletion.
        /// </summary>
        Delete,   
        Rename    
    }

    public enum FileMeasurementUnits
    {
        MU_Unspecified = 0,
        /// <summary>
        /// Unspecified is 0, so a zeroed value reads as no units. The aliases also make Unknown and
        /// Undefined equal to 0.
        /// </summary>
        EnumFileUnitsUnspecified = MU_Unspecified, MU_NONE = MU_Unspecified, Undefined = MU_Unspecified, Unknown = MU_Unspecified,
        MU_Inches,
        Inch = MU_Inches, EnumFileUnitsInches = MU_Inches, eFileUnits_IN = MU_Inches,
        MU_Feet,
        Feet = MU_Feet, EnumFileUnitsFeet = MU_Feet,
        MU_Miles,
        Miles = MU_Miles, EnumFileUnitsMiles = MU_Miles,
        MU_Millimeters,
        Millimeter = MU_Millimeters, Millimeters = MU_Millimeters, EnumFileUnitsMillimeters = MU_Millimeters, MM = MU_Millimeters,
        MU_Centimeters,
        Centimeter = MU_Centimeters, EnumFileUnitsCentimeters = MU_Centimeters,
        MU_Meters,
        Meters = MU_Meters, EnumFileUnitsMeters = MU_Meters,
        MU_Kilometers,
        Kilometers = MU_Kilometers, EnumFileUnitsKilometers = MU_Kilometers,
        MU_Microinches,
        Microinch = MU_Microinches, EnumFileUnitsMicroinches = MU_Microinches,
        MU_Mils,
        EnumFileUnitsMils = MU_Mils, Mil = MU_Mils,
        MU_Yards,
        Yard = MU_Yards, EnumFileUnitsYards = MU_Yards,
        MU_Angstroms,
        Angstrom = MU_Angstroms, EnumFileUnitsAngstroms = MU_Angstroms,
        MU_Nanometers,
        Nanometer = MU_Nanometers, EnumFileUnitsNanometers = MU_Nanometers,
        MU_Microns,
        Micron = MU_Microns, EnumFileUnitsMicrons = MU_Microns,
        MU_Decimeters,
        Decimeter = MU_Decimeters, EnumFileUnitsDecimeters = MU_Decimeters,
        MU_Dekameters,
        EnumFileUnitsDekameters = MU_Dekameters, Decameter = MU_Dekameters,
        MU_Hectometers,
        Hectometer = MU_Hectometers, EnumFileUnitsHectometers = MU_Hectometers,
        MU_Gigameters,
        Gigameter = MU_Gigameters, EnumFileUnitsGigameters = MU_Gigameters,
        MU_AstronomicalUnits,
        AstronomicalUnit = MU_AstronomicalUnits, EnumFileUnitsAstronomicalUnits = MU_AstronomicalUnits,
        MU_LightYears,
        LightYear = MU_LightYears, EnumFileUnitsLightYears = MU_LightYears,
        MU_Parsecs,
        Parsec = MU_Parsecs, EnumFileUnitsParsecs = MU_Parsecs,
        /// <summary>
        /// MU_Points comes last in the positional chain, with every alias matching its member, so
        /// it is 21. MU_Automatic then jumps to 50.
        /// </summary>
        MU_Points,
        MU_Automatic = 50,
        BITS = 51, FractionalInch = 75,
        /// <summary>
        /// EnumFileUnitsUnitless aliases 79, and UnitsInFile is a separate value, 80.
        /// </summary>
        Unitless = 79, EnumFileUnitsUnitless = Unitless, UnitsInFile = 80,
        fmuMeasurementUnitsEng = 83,
    }

    public enum FillMode
    {
        fm_Objects,        
        fm_Characters,     
        fm_Polygons,       
        fm_EdgesAligned,    
        /// <summary>
        /// Fill through Spiral continue from 4, after fm_EdgesAligned at 3.
        /// </summary>
        Fill = 4, Outline = 5, OutlineFill = 6, Spiral = 7,
    }

    public enum FillPath
    {
        fp_SingleDirection,    
        fp_BiDirectional,      
        fp_Meander,            
        fp_MeanderNotJoined,   
        fp_IslandSingle,       
        fp_IslandContour,      
        fp_Array,              
        /// <summary>
        /// The explicit members start at 7, right after fp_Array at 6. FillPathNoArray numbers the
        /// same names differently, for example Hatch is 8 here and 6 there.
        /// </summary>
        Array2D = 7, Hatch = 8, Horizontal = 9, LeftToRightTopToBottom = 10, Random = 11,
        Raster = 12, ScanVector = 13, Spiral = 14, Spoke = 15, Spur = 16,
        TopToBottomLeftToRight = 17, Vector = 18,
    }

    public enum FillPathNoArray
    {
        fpna_SingleDirection,    
        fpna_BiDirectional,      
        fpna_Meander,            
        fpna_MeanderNotJoined,  
        fpna_IslandSingle,       
        fpna_IslandContour,
        /// <summary>
        /// Without an array member, these explicit values start one lower than in FillPath, at 6,
        /// right after fpna_IslandContour at 5.
        /// </summary>
        Hatch = 6, LeftToRightTopToBottom = 7, Random = 8, Raster = 9, Spiral = 10,
        TopToBottomLeftToRight = 11,
    }

    public enum FillProfileMode
    {
        /// <summary>
        /// NoFill is 0, so an unset profile mode means no fill.
        /// </summary>
        NoFill,             
        SimpleFill,         
        FillUniqueProfile  
    }

    public enum FillStyle
    {
        fs_Parallel,       
        fs_Crosshatch,     
        fs_Bidirectional   
    }

    /// <summary>
    /// The values fall into bands: DXF formats use their version numbers in the teens and twenties,
    /// with 999 for an unknown version. Other vector formats sit in the 1000s, and bitmap is 2000.
    /// Keep new members inside the band for their family.
    /// </summary>
    public enum GraphicFileFormat
    {
        GraphicFormatUnknown = 0x00,
        /// <summary>
        /// Zero and its aliases mean the format is not known, which is separate from the DXF
        /// unknown-version value 999.
        /// </summary>
        Unknown = GraphicFormatUnknown, GFF_NONE = GraphicFormatUnknown, fvUnknownFormat = GraphicFormatUnknown,

        Dxf10 = 10,
        Dxf10PlusUnofficial = 11,   
        Dxf12 = 12,
        /// <summary>
        /// Several legacy names share each DXF version number. For example GFF_DXF_12,
        /// EnumAutodesk_DXF_R12 and DXF_R13DWG all equal 12.
        /// </summary>
        GFF_DXF_12 = Dxf12, EnumAutodesk_DXF_R12 = Dxf12, DXF_R13DWG = Dxf12,
        Dxf13 = 13,
        EnumAutodesk_DXF_R13 = Dxf13, DXF_R14AC1012DWG = Dxf13,
        Dxf14 = 14,
        GFF_DXF_14 = Dxf14, EnumAutodesk_DXF_R14 = Dxf14, DXF_ADT = Dxf14,
        Dxf15 = 15,
        GFF_DXF_2000 = Dxf15, EnumAutodesk_DXF_R2000 = Dxf15, DXF_2000DWG = Dxf15,
        Dxf18 = 18,
        EnumAutodesk_DXF_R2004 = Dxf18, DXF_2004DWG = Dxf18,
        Dxf21 = 21,
        EnumAutodesk_DXF_R2007 = Dxf21, DXF_ARCH2005DWG = Dxf21,
        Dxf24 = 24,
        EnumAutodesk_DXF_R2010 = Dxf24, DXF_ARCH2007DWG = Dxf24,
        /// <summary>
        /// Undetected aliases 999, so both names give the same stored number.
        /// </summary>
        AutoCADVersion_Unknown = 999,
        Undetected = AutoCADVersion_Unknown,

        PltASCII = 1000,    
        PltBinary = 1001,   
        Mcl = 1002,
        /// <summary>
        /// MCL, MarkCEL and MarkerWorks all equal 1002, and the three Wlo aliases all equal 1003.
        /// </summary>
        MCL = Mcl, MarkCEL = Mcl, MarkerWorks = Mcl,
        Wlo = 1003,
        MarkLib = Wlo, eFileFormatMaxskew = Wlo, LayoutDXF = Wlo,
        AI = 1004,
        EnumAdobe_Illustrator = AI, ILLUSTRATOR_FILE = AI,
        CDR = 1005,
        EnumCorelDRAW = CDR,
        EMF = 1006,
        GFF_EMF = EMF, EnumEnhanced_Metafile = EMF,
        WMF = 1007,
        GFF_WMF = WMF, EnumWindows_Metafile = WMF,
        Ex2 = 1008,
        meFileFormatEx2 = Ex2, EnumExcellon2File = Ex2,

        Bmp = 2000,
        RasterImage = Bmp,
        /// <summary>
        /// These members sit at 2009 and above, in the same numeric band as Bmp, so a test for
        /// values of 2000 or more matches them as well as Bmp.
        /// </summary>
        EnumAutodesk_DXF = 2009, EnumAutodesk_DXF_Binary = 2010,
        EnumHPGLPlotter = 2021,
        GFF_LSX_1_13 = 2027, GFF_VERSION_12_0 = 2029, GFF_VERSION_1_0_ASCII = 2030,
        GFF_VERSION_2_0_BINARY = 2031, GFF_VERSION_2_5_BINARY = 2032, GFF_VERSION_8_0 = 2033,
        LECFF_3DDRAWING_1_1 = 2036, LECFF_BWLABELMASTER_5_0 = 2037, LECFF_MARKINGINFO_3_0 = 2038, LECFF_PERSONALABELLER_3_0 = 2039, LECFF_QUICKLASE_3_0 = 2040,
        LECFF_VERSION_1_6 = 2041,
    }

    /// <summary>
    /// Ports are grouped in blocks of 16. Block 0 holds the physical start, first inputs, abort and
    /// job select. Block 16 holds physical inputs 5 to 20. Block 32 holds the virtual start and
    /// virtual inputs 1 to 4. Virtual inputs 5 to 20 begin at 47. So a virtual port's offset from
    /// its physical one is not a fixed 32 throughout.
    /// </summary>
    public enum HardwareInputPort
    {
        PortStartMark = 0,
        PortUserIn1,
        PortUserIn2,
        PortUserIn3,
        PortUserIn4,
        PortUserAbort,
        /// <summary>
        /// PortJobSelect is 6, and the ports from 7 to 15 have no members.
        /// </summary>
        PortJobSelect,

        /// <summary>
        /// Physical inputs 5 to 20 take 16 to 31 by position.
        /// </summary>
        PortUserIn5 = 16,
        PortUserIn6,
        PortUserIn7,
        PortUserIn8,
        PortUserIn9,
        PortUserIn10,
        PortUserIn11,
        PortUserIn12,
        PortUserIn13,
        PortUserIn14,
        PortUserIn15,
        PortUserIn16,
        PortUserIn17,
        PortUserIn18,
        PortUserIn19,
        PortUserIn20,

        PortVirtualStartMark = 32,
        /// <summary>
        /// The virtual inputs 1 to 4 take 33 to 36, each 32 above its physical input. For example
        /// PortUserIn1 is 1 and PortVirtualUserIn1 is 33.
        /// </summary>
        PortVirtualUserIn1,
        PortVirtualUserIn2,
        PortVirtualUserIn3,
        PortVirtualUserIn4,

        /// <summary>
        /// From here virtual inputs 5 to 20 take 47 to 62. PortUserIn5 is 16 and PortVirtualUserIn5
        /// is 47, an offset of 31.
        /// </summary>
        PortVirtualUserIn5 = 47,
        PortVirtualUserIn6,
        PortVirtualUserIn7,
        PortVirtualUserIn8,
        PortVirtualUserIn9,
        PortVirtualUserIn10,
        PortVirtualUserIn11,
        PortVirtualUserIn12,
        PortVirtualUserIn13,
        PortVirtualUserIn14,
        PortVirtualUserIn15,
        PortVirtualUserIn16,
        PortVirtualUserIn17,
        PortVirtualUserIn18,
        PortVirtualUserIn19,
        PortVirtualUserIn20
    }

    /// <summary>
    /// The values are grouped by range: 1 to 7 are network controllers, 50 and up are card and USB
    /// models, and 200 and up are file-based targets. DefaultModel is 0.
    /// </summary>
    public enum HardwareModel
    {
        /// <summary>
        /// DefaultModel is 0, so an unset model reads as the default rather than any specific
        /// controller.
        /// </summary>
        DefaultModel = 0,

        LEC1 = 1,
        LEC2 = 2,
        CDR2 = 3,
        EVRARIA_SC = 4,
        LCD2 = 5,
        LEC3 = 6,
        ObreRen = 7,

        /// <summary>
        /// The card and USB models leave gaps. PCI2 is 50 and USB2 jumps to 100.
        /// </summary>
        PCI2 = 50,
        USB2 = 100,
        MelmeFen1 = 101,

        BinaryFS = 200,
        TextFS = 201,
        /// <summary>
        /// The members from 202 to 231, Unknown included, lie in the 200-and-up range alongside
        /// BinaryFS and TextFS, so a range test for file-based targets matches them too.
        /// </summary>
        CARMODEL100 = 202, DEFLECTION_AND_LASER = 203, DEFLECTION_ONLY = 204, DPC10 = 205, DUAL_YAG_W200 = 206,
        HDW_MARK4_BOARD = 207, HWDModel_A_XLR8 = 208, HWDModel_B_XLR8 = 209, HWDModel_DS_XLR8 = 210, HWDModel_LS_XLR8 = 211,
        HWDModel_Lance_HW = 212, LAS30 = 213, LASERLIGHT = 214, LEC1_Black = 215, LMI = 216,
        LMI_II = 217, LSC1 = 218, LaserLD100CO2 = 219, LaserLD100Lite = 220, LaserLD100Uv = 221,
        MODEL_D4S = 222, MODEL_MARKER = 223, MODEL_MONITOR = 224, MODEL_SCRIBE = 225, MODEL_SCRIBOSS = 226,
        MODEL_USMLE = 227, MODEL_XL = 228, ObreRenIP = 229, ObreRenPCIe = 230, Unknown = 231,
    }

    /// <summary>
    /// Uses the same 16-wide block layout as the input ports, with virtual outputs 5 to 20 starting
    /// at 47.
    /// </summary>
    public enum HardwareOutputPort
    {
        PortReadyToMark = 0,
        PortUserOut1,
        PortUserOut2,
        PortUserOut3,
        PortUserOut4,
        PortMarkInProgress,
        PortError,
        PortBusy,
        /// <summary>
        /// PortSystemWatchdog is 8, and no output uses 9 to 15.
        /// </summary>
        PortSystemWatchdog,

        PortUserOut5 = 16,
        PortUserOut6,
        PortUserOut7,
        PortUserOut8,
        PortUserOut9,
        PortUserOut10,
        PortUserOut11,
        PortUserOut12,
        PortUserOut13,
        PortUserOut14,
        PortUserOut15,
        PortUserOut16,
        PortUserOut17,
        PortUserOut18,
        PortUserOut19,
        PortUserOut20,

        /// <summary>
        /// The virtual ready output is 32, and virtual outputs 1 to 4 follow at 33 to 36, each 32
        /// above its physical output.
        /// </summary>
        PortVirtualReadyToMark = 32, 
        PortVirtualUserOut1,
        PortVirtualUserOut2,
        PortVirtualUserOut3,
        PortVirtualUserOut4,

        /// <summary>
        /// PortUserOut5 is 16 and PortVirtualUserOut5 is 47, an offset of 31, so virtual outputs 5
        /// to 20 take 47 to 62.
        /// </summary>
        PortVirtualUserOut5 = 47,
        PortVirtualUserOut6,
        PortVirtualUserOut7,
        PortVirtualUserOut8,
        PortVirtualUserOut9,
        PortVirtualUserOut10,
        PortVirtualUserOut11,
        PortVirtualUserOut12,
        PortVirtualUserOut13,
        PortVirtualUserOut14,
        PortVirtualUserOut15,
        PortVirtualUserOut16,
        PortVirtualUserOut17,
        PortVirtualUserOut18,
        PortVirtualUserOut19,
        PortVirtualUserOut20
    }
}
