/*
 * Log destinations are bit flags in bits 24 to 30, so several can be ORed together.
 */
using System;

namespace CalriNo.LECCommonLib
{
    [Flags]
    public enum LogDestination
    {
        LocalLogFile                       =   0x01000000,
        Debug                              =   0x02000000,
        Syslog                             =   0x04000000,
        SerialOut                          =   0x08000000,
        /// <summary>
        /// LogDest_LaserLog and LogDest_SoftwareLog are LogDest_EventLog (0x40000000) plus 1 and
        /// plus 2, so HasFlag(LogDest_EventLog) is true for both of them.
        /// </summary>
        LOG_TO_MEDIA = 268435456, LogDest_AlarmLog = 536870912, LogDest_EventLog = 1073741824, LogDest_LaserLog = 1073741825, LogDest_SoftwareLog = 1073741826,
    }
}
