/*
 * Identifies the kind of stream data with sparse values (0, 1, 3, 4, 7, 8, 21), so casting a
 * received number can give a value that matches no member.
 */
namespace CalriNo.LECCommonLib
{
    public enum StreamDataID
    {
        di_NotSupported                     =   0,
        di_SysInfoData                      =   1,

        di_PriorityData                     =   3,
        di_MarkData                         =   4,

        di_StatInfoData                     =   7,
        di_EventData                        =   8,

        di_ExtendedInfoData                 =  21
    }
}
