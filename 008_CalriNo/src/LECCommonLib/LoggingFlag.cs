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
        None = lf_Always, Error = lf_Always,
        lf_ConfigChange       =  0x00000001,
        lf_APICommand         =  0x00000002,
        MESSAGE_SCHEDULER = lf_APICommand,
        lf_TextStringChange   =  0x00000004,
        lf_ObjectTransform    =  0x00000008,
        lf_JobExecution       =  0x00000010,
        lf_ObjectExecution    =  0x00000020,
        lf_FPGAData           =  0x00000040,
        lf_FPGAExceptionEvent =  0x00000080,
        lf_FPGAMessageEvent   =  0x00000100,
        lf_JobPropertyChange  =  0x00000400
        
    }
}
