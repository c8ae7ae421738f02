using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Generic register structure.
    /// </summary>
    public struct CommonRegStruct
    {
        // Register address.
        public UInt64 ulRegisterAddress;

        // Bit mask.
        public UInt64 ulMask;

        // Register value.
        public UInt64 ulValue;

        // Lock register address.
        public UInt64 ulLockRegisterAddress;

        // CRC Checksum.
        public UInt64 ulCheckSum;
    };
}
