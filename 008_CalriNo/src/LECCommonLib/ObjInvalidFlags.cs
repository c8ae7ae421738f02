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
        if_Clone                            =   0x00000100,
        ALL_INVALID = 512, BitmapOrOrientationNeedsRedraw = 1024, CHARORIENTATION_INVALID = 2048, CHECKSUM = 4096, DATAINBOUNDS = 8192,
        Display = 16384, DoMark = 32768, Geometry = 65536, GeometryInvalid = 131072, INVALIDDATA = 262144,
        INV_CLONING = 524288, INV_ONLY_ADDED = 1048576, INV_RETURN_VECTORS = 2097152, IndividualNodesRecalculate = 4194304, InvalidObject = 8388608,
        Marker = 16777216, NeedBarcodeData = 33554432, NeedGraphicsRenderingUpdate = 67108864, NeedPenSegementColorUpdate = 134217728, NeedPropertyUpdate = 268435456,
        NeedSizeUpdate = 536870912, NoMark = 1073741824, OBJ_FLAG_DATA = 1073741825, OBJ_FLAG_RESET_LINKS = 1073741826, PATH_INVALID = 1073741827,
        Paths = 1073741828, PenParametersNeedRebuild = 1073741829, REGENERATE_BIT = 1073741830, Regen = 1073741831, SignalStructure = 1073741832,
        bitmapInvalid = 1073741833, bitmapSizeInvalid = 1073741834,
    }
}
