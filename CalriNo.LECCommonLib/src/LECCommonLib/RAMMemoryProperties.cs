/*
 * Memory and page file figures are held as uint, so no field can hold a count above 4294967295.
 */
namespace CalriNo.LECCommonLib
{
    public struct RAMMemoryProperties
    {
        public uint Length;
        public uint MemoryLoad;
        public uint TotalPhys;
        public uint AvailPhys;
        public uint TotalPageFile;
        public uint AvailPageFile;
        public uint TotalVirtual;
        public uint AvailVirtual;
    }
}
