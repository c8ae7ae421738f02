namespace CalriNo.LECDefinitions
{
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
        am_Even         
    }

    public enum Analog1DataAssignment
    {
        ada_LaserPower,
        ada_Supplemental,
        ada_PixelData
    }

    public enum AnalogOutputMode
    {
        ars_StandardTOUT,   
        ars_AnalogPixels   
    }

    public enum ArrayMarkingOrder
    {
        amo_RowsFirst,   
        amo_ColumnsFirst
    }

    public enum ArrayMarkingPath
    {
        amp_SingleDirection,
        amp_Bidirectional
    }

    public enum ArrayMarkingStartPosition
    {
        amsp_TopLeft,   
        amsp_TopRight,  
        amsp_BottomRight,
        amsp_BottomLeft
    }

    public enum BarcodeFillMode
    {
        bfm_Objects,       
        bfm_EdgesAligned 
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
        QRCode = 17
    };

    public enum BitmapPixelDepth
    {
        pd_Monochrome,   
        pd_Halftone,     
        pd_Grayscale     
    }

    public enum BitmapPixelMode
    {
        pm_Accuracy,   
        pm_Speed       
    }

    public enum BoardReset
    {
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
        co_Vertical,           
        co_Circumferential,    
        co_Radial_CW,          
        co_Radial_CCW          
    }

    public enum CircularMode
    {
        cm_Clockwise,    
        cm_Counterclockwise
    }

    public enum Code128Subset
    {
        c128_Automatic,
        c128_A,  
        c128_B,  
        c128_C  
    }

    public enum Code128Type
    {
        c128_Standard,   
        c128_GS1        
    }

    public enum Code39Type
    {
        c39_Normal,   
        c39_FullASCII,
        c39_HIBC       
    }

    /// <summary>
    /// ct_Last marks the end of the range and has no lookup in GlobalCodes, which returns "?" for
    /// it.
    /// </summary>
    public enum CodeType
    {
        ct_LECResponse = 1,
        ct_ServerEvent = 2,
        ct_Last = 3
    }

    public enum CommPort
    {
        CommPortRS232,
        CommPortLAN,
        CommPortFPGA,
        CommPortCustomDLL     
    }

    /// <summary>
    /// cf_None is -1 so that no file type can be told apart from cf_Laser, which is 0.
    /// </summary>
    public enum ConfigurationFileType
    {
        cf_None = -1,
        cf_Laser = 0,
        cf_Scanhead,
        cf_Controller,
        cf_Lens,
        cf_Motion,
        cf_Admin,
        cf_Global,
        cf_Correction
    }

    /// <summary>
    /// These values are single bits and can be combined. Status_Available is 0, so it can only be
    /// detected by equality, not by a bit test.
    /// </summary>
    public enum ConnectionStatus
    {
        Status_Available = 0x000,   
        ADVERT_NUL = Status_Available,
        Status_StreamClient = 0x001,
        CONTROLLED = Status_StreamClient, InUseByMe = Status_StreamClient,
        Status_ConnectedHere = 0x002,
        CONNECTED = Status_ConnectedHere, InUse = Status_ConnectedHere,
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
    }

    public enum ConnectionType
    {
        Null = 0,
        Connected,
        ConnectedBusy,
        Disconnected,
        DisconnectedBusy,
        Lost,
        NotFound,
        NetworkConnectionInUseByMe = Connected, NetworkConnectionInUse = ConnectedBusy, NetworkConnectionClear = Disconnected, NetworkConnectionLost = Lost,
        NetworkConnectionWrongCommsVer = 7, NetworkConnectionClearOutOfDate = 8, NetworkConnectionRemove = 9,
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
        CTI = 8
    }


    public enum CurveOptimize
    {
        co_Speed = 0,
        co_Default,
        co_Quality
    }

    public enum DACRange
    {
        TwoPointFiveVolts,
        FiveVolts,
        TenVolts
    }

    public enum DeflectionSystemType
    {
        dst_Galvo,
        dst_Galvo_Galvo,
        dst_Polygon,
        dst_Polygon_Galvo
    }

    public enum DHCPModeType
    {
        Static = 0,
        Automatic,
        DNS
    }

    public enum DMAspectRatio
    {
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
        dm_144X144
    }

    public enum DMDataFormat
    {
        dm_Format1 = 1,
        dm_Format2,
        dm_Format3,
        dm_Format4,
        dm_Format5,
        dm_Format6
    }

    public enum DMDataInterchange
    {
        dm_ASCII_DATA,
        dm_EBCDIC_DATA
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
        dm_QUAL_200 = 26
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
        HHMMSS          // hh:mm:ss
    }

    public enum DefaultDeviceMode
    {
        FirstDetectedDevice,    
        LastUsedDevice,         
        SpecificDeviceName
    }

    public enum DeviceConfigurationMode
    {
        dc_UseApplicationDefaults,
        dc_UseDeviceSettings,
        dc_UseJobSettings
    }

    public enum DeviceMotorType
    {
        dmt_LinearMotion,    
        dmt_RotaryMotion,    
        dmt_XYTable          
    }

    public enum DigitalRasterModeSignal
    {
        drs_LaserOn,   
        drs_PWMPixels,  
        drs_LaserOnOff,
        drs_LaserMod    
    }

    public enum DisplayUnits
    {
        mm,
        cm,
        mil,
        inch
    }

    public enum ElementRepeatMode
    {
        erm_ElementGroup,   
        erm_SingleElement    
    }

    public enum FileAction
    {
        Delete,   
        Rename    
    }

    public enum FileMeasurementUnits
    {
        MU_Unspecified = 0,
        MU_Inches,
        MU_Feet,
        MU_Miles,
        MU_Millimeters,
        MU_Centimeters,
        MU_Meters,
        MU_Kilometers,
        MU_Microinches,
        MU_Mils,
        MU_Yards,
        MU_Angstroms,
        MU_Nanometers,
        MU_Microns,
        MU_Decimeters,
        MU_Dekameters,
        MU_Hectometers,
        MU_Gigameters,
        MU_AstronomicalUnits,
        MU_LightYears,
        MU_Parsecs,
        MU_Points,
        MU_Automatic = 50
    }

    public enum FillMode
    {
        fm_Objects,        
        fm_Characters,     
        fm_Polygons,       
        fm_EdgesAligned    
    }

    public enum FillPath
    {
        fp_SingleDirection,    
        fp_BiDirectional,      
        fp_Meander,            
        fp_MeanderNotJoined,   
        fp_IslandSingle,       
        fp_IslandContour,      
        fp_Array              
    }

    public enum FillPathNoArray
    {
        fpna_SingleDirection,    
        fpna_BiDirectional,      
        fpna_Meander,            
        fpna_MeanderNotJoined,  
        fpna_IslandSingle,       
        fpna_IslandContour
    }

    public enum FillProfileMode
    {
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

        Dxf10 = 10,
        Dxf10PlusUnofficial = 11,   
        Dxf12 = 12,
        Dxf13 = 13,
        Dxf14 = 14,
        Dxf15 = 15,
        Dxf18 = 18,
        Dxf21 = 21,
        Dxf24 = 24,
        AutoCADVersion_Unknown = 999,

        PltASCII = 1000,    
        PltBinary = 1001,   
        Mcl = 1002,
        Wlo = 1003,
        AI = 1004,
        CDR = 1005,
        EMF = 1006,
        WMF = 1007,
        Ex2 = 1008,

        Bmp = 2000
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
        PortJobSelect,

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
        PortVirtualUserIn1,
        PortVirtualUserIn2,
        PortVirtualUserIn3,
        PortVirtualUserIn4,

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
        DefaultModel = 0,

        LEC1 = 1,
        LEC2 = 2,
        CDR2 = 3,
        EVRARIA_SC = 4,
        LCD2 = 5,
        LEC3 = 6,
        ObreRen = 7,

        PCI2 = 50,
        USB2 = 100,
        MelmeFen1 = 101,

        BinaryFS = 200,
        TextFS = 201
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

        PortVirtualReadyToMark = 32, 
        PortVirtualUserOut1,
        PortVirtualUserOut2,
        PortVirtualUserOut3,
        PortVirtualUserOut4,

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
