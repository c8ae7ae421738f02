/*
 * Holds disk byte counts, plus a flag that says whether reading them succeeded.
 */
namespace CalriNo.LECCommonLib
{
    public struct DiskMemoryProperties
    {
        public long FreeBytesAvailable;
        public long TotalBytes;
	    public long TotalFreeBytes;
        public bool readResult;
    }
}
