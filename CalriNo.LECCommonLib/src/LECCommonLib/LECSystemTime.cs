/*
 * Holds eight ushort fields in the order of the Win32 SYSTEMTIME structure, with wDayOfWeek placed
 * before wDay.
 */
namespace CalriNo.LECCommonLib
{
    public struct LECSystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }
}
