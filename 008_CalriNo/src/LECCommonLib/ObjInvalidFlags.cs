using System;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// WinLase uses this value to determine which portions of
    /// an object is valid. This value is not persistable.
    /// </summary>
    [Flags]
    public enum ObjInvalidFlags
    {
        /// <summary>
        /// Zero means nothing is marked invalid. Bits combine; for example, pens and string changed
        /// together gives 0xC0. Bits from 0x200 up are free.
        /// </summary>
        if_Default                          =   0x00000000,
        if_Property                         =   0x00000001,
        if_Outline                          =   0x00000002,
        if_Fill                             =   0x00000004,
        if_Profiles                         =   0x00000008,
        if_DeflectionSystem                 =   0x00000010,
        if_MotorProfiles                    =   0x00000020,
        if_Pens                             =   0x00000040,  // The Pens of an object have changed
        if_String                           =   0x00000080,  // Contents of an object other than the pens has changed
        if_Clone                            =   0x00000100
    }
}
