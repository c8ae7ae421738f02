using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Returns the underlying value as an array of bytes.
    /// </summary>
    public interface IByteData
    {
        /// <summary>
        /// The interface fixes neither length nor byte order; each implementer defines both.
        /// </summary>
        Byte[] ToBytes();
    }
}
