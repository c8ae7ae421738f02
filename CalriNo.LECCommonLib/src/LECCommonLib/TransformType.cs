using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Flags which control which type of transformation will
    /// occur.
    /// </summary>
    public enum TransformType
    {
        /// <summary>
        /// These are powers of two, so rotation, offset and gain can be OR-ed together; 7 requests
        /// all three.
        /// </summary>
        tt_Rotation                         =   1,
        tt_Offset                           =   2,
        tt_Gain                             =   4
    }
}
