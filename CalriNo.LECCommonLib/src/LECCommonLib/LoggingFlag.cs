/*
 * Declares a [Flags] set of logging categories, such as configuration changes, API commands, job
 * and object execution, and FPGA data and events, which a caller ORs together. For example,
 * lf_APICommand | lf_JobExecution gives 0x12.
 */
using System;

namespace CalriNo.LECCommonLib
{
    [Flags]
    public enum LoggingFlag
    {
        /// <summary>
        /// Bit 0x200 is not assigned. Because lf_Always is zero, a HasFlag test for it is always
        /// true.
        /// </summary>
        lf_Always             =  0x00000000,   // Always log, equivalent to 0
        lf_ConfigChange       =  0x00000001,
        lf_APICommand         =  0x00000002,
        lf_TextStringChange   =  0x00000004,
        lf_ObjectTransform    =  0x00000008,
        lf_JobExecution       =  0x00000010,
        lf_ObjectExecution    =  0x00000020,
        lf_FPGAData           =  0x00000040,
        lf_FPGAExceptionEvent =  0x00000080,
        lf_FPGAMessageEvent   =  0x00000100,
        lf_JobPropertyChange  =  0x00000400,
        /// <summary>
        /// From APP_INFO at 2048 (0x800) up to LogFlag_Normal at 1073741824 (0x40000000), each
        /// value is a single bit, double the one before, so these combine freely with the lf_ bits.
        /// DEBUG (4096) and Debug (16384) are separate bits, though their names differ only in
        /// case.
        /// </summary>
        APP_INFO = 2048, DEBUG = 4096, DEBUGGING = 8192, Debug = 16384, DeviceEvents = 32768,
        EXCEPTION = 65536, LMLog_Device = 131072, LOG_FLAG_ANALYSIS = 262144, LOG_FLAG_BASE = 524288, LOG_FLAG_COPYJOB = 1048576,
        LOG_FLAG_DATABASE = 2097152, LOG_FLAG_EVENT = 4194304, LOG_FLAG_HATCH = 8388608, LOG_FLAG_OBREREN = 16777216, LogFlag_Debug = 33554432,
        LogFlag_Detail = 67108864, LogFlag_ErrorCode = 134217728, LogFlag_Event = 268435456, LogFlag_File = 536870912, LogFlag_Normal = 1073741824,
        LogFlag_Protocol = 1073741825, LogFlag_RTCReal = 1073741826, LogFlag_Schedule = 1073741827, Minimal = 1073741828, Misc = 1073741829,
        Normal = 1073741830, USER = 1073741831, eMain = 1073741832, eVerbose = 1073741833,
        
    }
}
