namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Each member's number identifies the command, so the values are fixed. Never renumber an
    /// entry or give a retired number to a new command. Deprecated and UNUSED entries stay in place
    /// to hold their numbers. Zero is UnknownAPICommand, so a default or unparsed value never maps
    /// to a real command.
    /// </summary>
    public enum APICommands
    {
        // Unknown is used for error checking.
        UnknownAPICommand                          =      0,
        /// <summary>
        /// Commands from 1 to 85 cover host control, I/O, logging and motion. The values 12, 13 and
        /// 86 to 99 are not assigned.
        /// </summary>
        Abort                                      =      1,
        TakeHostControl                            =      2,
        ReleaseHostControl                         =      3,
        GetHostControlStatus                       =      4,
        GetHostInControl                           =      5,
        EnableBroadcasting                         =      6,  // Renamed from EnableBroadcast in 6.0.4.0.
        LoadHardwareDefaults                       =      7,  // LoadHardwareDefaults is obsolete as of 6.0.2.  The message has been left open in case a customer has an old version that still uses it.
        HardwareReset                              =      8,
        GetRemoteIP                                =      9,
        GetKFactor                                 =     10,
        CloseLog                                   =     11,
        SetPerformanceGlobals                      =     14,  // Not functional in version 6.
        ResetPerformanceGlobals                    =     15,
        OpenCOMPort                                =     16,
        CloseMotionCOMPort                         =     17,
        MotionCOMWriteLine                         =     18,
        GoToZ                                      =     19,
        GoToXYZ                                    =     20,  // User must be running TWinLase or Wizard for this one to work.  Has been removed but left open in case needed in the future.
        SetMOTFEncoderRate                         =     21,
        SetMemBuffer                               =     22,
        GetMemBuffer                               =     23,
        GetAvailableMemory                         =     24,
        EnableLocalIOHost                          =     25,
        DisableLocalIOHost                         =     26,
        COMWriteChar                               =     27,
        COMReadLine                                =     28,
        SetUserOutBit                              =     29,
        GetUserInWord                              =     30,
        GetAllIOWords                              =     31,  // This API is obsolete.
        SetUserOutInitWord                         =     32,
        GetUserOutInitWord                         =     33,
        SampleMOTFEncoderCount                     =     34,
        ClearMOTFEncoderCount                      =     35,
        GetMOTFEncoderCount                        =     36,
        Echo                                       =     37,  // Simple loopback that sends back the same data sent.
        GetLensFileList                            =     38,  // This API is deprecated.
        LoadLensFile                               =     39,  // This API is deprecated.
        SetUserOutPreferences                      =     40,
        GetUserOutPreferences                      =     41,
        SetUserOutWord                             =     42,
        GetVersions                                =     43,
        GetLaserFileList                           =     44,
        LoadLaserFile                              =     45,
        GetMotionFileList                          =     46,  // This API is deprecated.
        LoadMotionFile                             =     47,  // This API is deprecated.
        GetFontFileList                            =     48,  // This API is deprecated.
        GetActiveLaser                             =      49,  // This API is deprecated.
        GetActiveLens                              =      50,  // This API is deprecated.
        /// <summary>
        /// SendMotionCommandEx2 has a lower number (51) than SendMotionCommandEx (78). The suffix
        /// does not follow numeric order, so never infer one command's number from another's.
        /// </summary>
        SendMotionCommandEx2                       =      51,
        GetAvailableDiskSpace                      =      52,
        OpenLog                                    =      53,
        SetLogPreferences                          =      54,
        GetLogPreferences                          =      55,
        ClearCommandCache                          =      56,  // This API is deprecated.
        TurnLaserOn                                =      57,
        TurnLaserOff                               =      58,
        GetMotionDeviceNames                       =      59,  // Deprecated as of 6.0.1.0 but kept to support legacy systems.
        GetMotionCalFactors                        =      60,
        SendMotionCommand                          =      61,
        GetMotionErrorCodesEx                      =      62,
        GetMotionErrorCodes                        =      63,
        GetMotionHomedOnceFlags                    =      64,
        GetMotionStatus                            =      65,
        GetProfileFileList                         =      66,  // Deprecated as of 6.0.12.   Left open for legacy compatability.
        GetLastInterlockWord                       =      67,  // Deprecated as of 6.0.0.  Merged into GetLastError.
        GoToZRWU                                   =      68,
        GoToXYZRWU                                 =      69,
        PulseUserOutBit                            =      70,
        COMWriteBinaryChar                         =      71,
        COMWriteCharEx                             =      72,
        COMWriteLineEx                             =      73,
        COMReadLineEx                              =      74,
        CloseCOMPortEx                             =      75,
        SetZOffsetRWU                              =      76,  // RWU version of SetZOffset
        COMWriteLineEx2                            =      77,
        SendMotionCommandEx                        =      78,
        GetAnalogInput                             =      79,
        GetTTFontFileList                          =      80,  // This API is deprecated.
        GetMotionDeviceProperties                  =      81,
        GetMotionHomedOnceFlagsEx                  =      82,
        GetMotionStatusEx                          =      83,  // Replacement for GetMotionStatus with additional diagnostic info.
        ResetMotionCounters                        =      84,
        SetPerformanceGlobalsEx                    =      85,  // Replacement for SetPerformanceGlobals.
        /// <summary>
        /// Object commands occupy 100 to 166. Set and Get partners do not follow a fixed parity
        /// here: SetObjectProfile is 115 with its Get at 116, but GetObjectNumPasses is 118 with
        /// its Set at 119.
        /// </summary>
        SetObjectString                            =     100,
        SetObjectWaitIO                            =     101,
        TransformObject                            =     102,  // This API is deprecated.
        GetObjectRect                              =     103,
        GetObjectCenter                            =     104,
        GetObjectType                              =     105,
        EnableObject                               =     106,
        GetObjectString                            =     107,
        GetObjectName                              =     108,
        SetObjectUserData                          =     109,
        GetObjectUserData                          =     110,
        ResetObject                                =     111,  // This API is deprecated.
        ResetUserTransform                         =     112,
        TransformObjectByName                      =     113,  // This API is deprecated.
        TransformObjectByNameEx                    =     114,  // This API is deprecated.
        SetObjectProfile                           =     115,
        GetObjectProfile                           =     116,
        SetObjectProfileFromFile                   =     117,
        GetObjectNumPasses                         =     118,
        SetObjectNumPasses                         =     119,  // This API is deprecated.
        GetObjectMarkMode                          =     120,
        SetObjectMarkMode                          =     121,  // This API is deprecated.
        GetObjectNumMarkingPasses                  =     122,
        AddObjectMarkingPass                       =     123,  // This API is deprecated.
        DeleteObjectMarkingPass                    =     124,  // This API is deprecated.
        SetObjectPassSettings                      =     125,
        GetObjectPassSettings                      =     126,
        TransformObjectNewFill                     =     127,  // This API is deprecated.
        TransformObjectByNameNewFill               =     128,  // This API is deprecated.
        SetObjectNotes                             =     129,
        TransformObjectByNameRWU                   =     130,  // This API is deprecated.
        GetObjectNotes                             =     131,
        /// <summary>
        /// UNUSED3, UNUSED4 and UNUSED5 only reserve 132, 135 and 150. Keep them so that no command
        /// receives those numbers.
        /// </summary>
        UNUSED3                                    =     132,
        SetObjectProfileRWU                        =     133,
        GetObjectProfileRWU                        =     134,
        UNUSED4                                    =     135,
        NewObject                                  =     136,
        SetObjectUnicodeString                     =     137,
        GetObjectUnicodeString                     =     138,
        GetObjectVectors                           =     139,
        SetObjectVectors                           =     140,
        RemoveObject                               =     141,
        GetObjectExecuteTime                       =     142,
        SetObjectName                              =     143,
        SetObjectProperties                        =     144,
        GetObjectProperties                        =     145,
        SetObjectOutlineSettings                   =     146,
        GetObjectOutlineSettings                   =     147,
        SetObjectFillSettings                      =     148,
        GetObjectFillSettings                      =     149,
        UNUSED5                                    =     150,
        GetObjectJustifyMetrics                    =     151,
        SetObjectMarkFlags                         =     152,
        GetObjectMarkFlags                         =     153,
        GetObjectPassVectors                       =     154,
        SetObjectVectorsEx                         =     155,
        SetObjectEVRARIAProfile                        =     156,
        GetObjectEVRARIAProfile                        =     157,
        TransformObjectEx                          =     158,
        TransformObjectEx2                         =     159,
        TransformAllObjects                        =     160,
        ResetObjectEx                              =     161,
        ResetAllObjects                            =     162,
        GetObjectMetrics                           =     163,
        GetAllObjectMetrics                        =     164,
        SetObjectProfileFromFieldbus               =     165,
        SetObjectTextMetrics                       =     166,
        /// <summary>
        /// Job commands occupy 200 to 234.
        /// </summary>
        ClearJobList                               =     200,
        MakeJobActive                              =     201,  // Note: this command is deprecated and replaced, please use MakeIOJobActive
        RemoveJob                                  =     202,
        GetFlashJobFileList                        =     203,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        GetUSBJobFileList                          =     204,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        LoadFlashJob                               =     205,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        LoadUSBJob                                 =     206,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        ExecuteJobOnce                             =     207,
        ExecuteJobContinuous                       =     208,
        GetJobStatus                               =     209,
        GetLastError                               =     210,
        GetObjectCount                             =     211,
        MakeIOJobActive                            =     212,  // Note: added 1.10.2005 to replace the deprecated command 201
        AddJobPlaceholder                          =     213,  // Add a placeholder to a MCL file for later use with text string variables
        GetJobExecutionStatus                      =     214,
        SetExternalStartMode                       =     215,
        GetExternalStartMode                       =     216,
        LoadInteractiveJob                         =     217,
        GetActiveJob                               =     218,
        SaveFlashJob                               =     219,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        SaveUSBJob                                 =     220,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        GetNetworkJobFileList                      =     221,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        LoadNetworkJob                             =     222,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        SaveNetworkJob                             =     223,  // Deprecated as of 6.0.14.   Left open for legacy compatability.
        GetLastMotionError                         =     224,  // Deprecated as of 5.2.57.   Left open for legacy compatability.
        NewJob                                     =     225,
        ExecuteObjectPreview                       =     226,
        TransformPreview                           =     227,
        AbortPreview                               =     228,
        /// <summary>
        /// The Ex network job commands at 229 to 231 have their own numbers, separate from 221 to
        /// 223. Both sets stay assigned.
        /// </summary>
        GetNetworkJobFileListEx                    =     229,
        LoadNetworkJobEx                           =     230,
        SaveNetworkJobEx                           =     231,
        GetLoadedJobList                           =     232,
        SetJobNotes                                =     233,
        GetJobNotes                                =     234,
        /// <summary>
        /// Device configuration commands start at 500. From 500 to 521 each Set is even and its Get
        /// partner is the next odd value, e.g. SetLocalIP 506 and GetLocalIP 507. The pairing does
        /// not always hold from 522 on: SetActiveLocalDevice is 527 and SetEVRARIARotarySettings is
        /// 551.
        /// </summary>
        SetAdminPIN                                =     500,
        GetAdminPIN                                =     501,
        SetDHCPMode                                =     502,
        GetDHCPMode                                =     503,
        SetLocalGateway                            =     504,
        GetLocalGateway                            =     505,
        SetLocalIP                                 =     506,
        GetLocalIP                                 =     507,
        SetNodeFriendlyName                        =     508,
        GetNodeFriendlyName                        =     509,
        SetSubnetMask                              =     510,
        GetSubnetMask                              =     511,
        SetUserPIN                                 =     512,
        GetUserPIN                                 =     513,
        SetCOMPortSpeed                            =     514,  // Used for getting/setting port speeds of serial port 1 and 2.  GetCOMPortSpeedEx recommended instead.  Keep because of legacy ATE.
        GetCOMPortSpeed                            =     515,  // Used for getting/setting port speeds of serial port 1 and 2.  GetCOMPortSpeedEx recommended instead.  Keep because of legacy ATE.
        SetCOMPortAssignments                      =     516,  // Not currently utilized, replaced by SetCOMPortMode.
        GetCOMPortAssignments                      =     517,  // Not currently utilized, replaced by SetCOMPortMode.
        SetLocalTime                               =     518,
        GetLocalTime                               =     519,
        SetTimeZone                                =     520,
        GetTimeZone                                =     521,
        GetNextDSTEvent                            =     522,  // This is related to SetTimeZone and GetTimeZone.
        ConnectNetworkShare                        =     523,  // Used for mapping a network share.  Intent is for STP service but should be useful elsewhere.
        SetCOMPortSpeedEx                          =     524,  // Does what SetCOMPortSpeed does, but allows to set the speed for ports beyond serial 1 and 2.
        GetCOMPortSpeedEx                          =     525,  // Does what GetCOMPortSpeed does, but allows to get the speed for ports beyond serial 1 and 2.
        GetLocalDeviceList                         =     526,  // Returns a list of available LEC_MD.dll ports and the Current Active Device.
        SetActiveLocalDevice                       =     527,  // Used to set the current active device.  If the device is lost via this command, the value reverts back to the default LAN Port.
        SetCOMPortMode                             =     528,  // Used to allow the COM ports to be available for any one of the available assignments.
        GetCOMPortMode                             =     529,  // Used for retrieving the assignment of the COM ports, both USART and CAN.
        SetSysLogPreferences                       =     530,  // Used for setting up the destinations for the log files that get created on the MEC board.
        GetSysLogPreferences                       =     531,  // Used for retreiving the destinations for the log files that get created on the MEC board.
        SetLogDestination                          =     532,  // Sets the preferred destination for the local log file.  The local log file can be the debugger, serial1, serial2, the default text file, or syslog.  Syslog must be explicitly configured.
        GetLogDestination                          =     533,  // Gets the preferred destination for the local log file.  The local log file can be the debugger, serial1, serial2, the default text file, or syslog.  Syslog must be explicitly configured.
        SetLogFolderLocation                       =     534,  // Sets the location of the folder used for text communications logging, needed for MEC board configuration.  The log folder location can be the LEC_XX_Device subfolder, or the legacy LEC_MCL sub-folder.  Default is LEC_MCL.
        GetLogFolderLocation                       =     535,  // Gets the location of the folder used for text communications logging, needed for MEC board configuration.  The log folder location can be the LEC_XX_Device subfolder, or the legacy LEC_MCL sub-folder.  Default is LEC_MCL.
        DisconnectNetworkShare                     =     536,  // Disconnects a network share.  This is useful prior to a system reboot so that the system fully releases the share before being terminated.
        ConnectNetworkShareEx                      =     537,  // Used for mapping a network share.  Intent is for STP service but should be useful elsewhere.
        GetNetworkShareStatus                      =     538,  // Return status of network shares.
        LogDeviceStatus                            =     539,  // This message is sent to trigger a dump status dump of all the critical system information.
        SetStartupHost                             =     540,  // This message is sent to set the startup host for multi-host systems.
        GetStartupHost                             =     541,  // This message is sent to retreive the startup host for multi-host systems.
        SetFactoryProtocol                         =     542,  // This message is needed to make the changes needed for moving from XYR to XYZRWU (Scnhead)
        GetFactoryProtocol                         =     543,  // Return which Factory protocol is in effect.
        GetTemperature                             =     544,  // This message is needed to return real-time temperature of system for monitoring purposes.
        GetHeadStatus                              =     545,  // This message is needed to return real-time head ready status of system for monitoring purposes.
        GetServoStatus                             =     546,  // This message is needed to return real-time servo driver states (on or off) of system for monitoring purposes.
        LogMemoryResults                           =     547,  // This message allows full control over when logging, statistics and discrepency reporting in memory files are performed.  It can also fully disable memory logging.
        GetActiveLocalDeviceList                   =     548,  // Return list of device IDs that are locked by something, such as G3.
        ReleaseActiveLocalDevice                   =     549,  // Release device from a locked state.
        FieldbusTest                               =     550,  // This message calls external function "FB_Test"
        SetEVRARIARotarySettings                       =     551,  // This message is needed to get or set RSR EVRARIA settings in EVRARIAList.xml.           
        GetEVRARIARotarySettings                       =     552,  // This message is needed to get or set RSR EVRARIA settings in EVRARIAList.xml.           
        /// <summary>
        /// The names MarkerLib.NET's DetectedDeviceEthernet sends these commands under (it imports
        /// this enum as APIEthernetCommands). Each is the same command, so it has the same number.
        /// </summary>
        MarkSoftBoot = HardwareReset, SetNodeName = SetNodeFriendlyName, GetNodeName = GetNodeFriendlyName,
        SetNetMask = SetSubnetMask, GetNetMask = GetSubnetMask, SetGateway = SetLocalGateway, GetGateway = GetLocalGateway,
        GetLaserList = GetLaserFileList, GetLensList = GetLensFileList, GetMotionList = GetMotionFileList,
        GetShareProperties = GetNetworkShareStatus, GetLocalIOEnabled = GetHostInControl,
        SetAutomationStartup = SetStartupHost, GetAutomationStartup = GetStartupHost,
        SetCOMPortSettings = SetCOMPortMode, GetCOMPortSettings = GetCOMPortMode,
        SetBaudRates = SetCOMPortSpeedEx, GetBaudRates = GetCOMPortSpeedEx, GetFileSpace = GetAvailableDiskSpace,
        /// <summary>
        /// Bootloader commands use only 701 and 702.
        /// </summary>
        FlashBootloader                            =     701,
        SetBootFlags                               =     702,
        /// <summary>
        /// ATE commands run from 800 to 821. ATEWriteDebugStringEx is the last member, so a new
        /// command goes after it with the next free number.
        /// </summary>
        ATEGetMaverickKey                          =     800,
        ATEFPGA                                    =     801,
        ATERAM                                     =     802,
        ATEFlash                                   =     803,
        ATESetUserOutPorts                         =     804, // This API is deprecated.
        ATESetExtendedUserOutPorts                 =     805,
        ATESetLaserModeConfig                      =     806,
        ATESetLaserAnalog                          =     807,
        ATESetLaserDigital                         =     808,
        ATEGoToXYZ                                 =     809,
        ATESampleMOTFCounter                       =     810,
        ATESetLocalTime                            =     811,
        ATESetDeviceName                           =     812,
        ATESetServoDACConfig                       =     813,  //WinLase 5.1.8 ATE has removed this support
        ATETerminateApp                            =     814,
        ATECustomTest                              =     815,
        ATEWriteDebugString                        =     816,
        ATESetSerialNumber                         =     817,
        ATESetLicense                              =     818,
        ATEGetAnalogInput                          =     819,
        ATEProgramSecurityChip                     =     820,
        ATEWriteDebugStringEx                      =     821   // Same as ATEWriteDebugString but appends logname.
    }
}
