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
        NeedPropertyUpdate = if_Property,
        if_Outline                          =   0x00000002,
        Geometry = if_Outline, GeometryInvalid = if_Outline, PATH_INVALID = if_Outline, Paths = if_Outline, REGENERATE_BIT = if_Outline, Regen = if_Outline,
        if_Fill                             =   0x00000004,
        if_Profiles                         =   0x00000008,
        if_DeflectionSystem                 =   0x00000010,
        if_MotorProfiles                    =   0x00000020,
        if_Pens                             =   0x00000040,  // The Pens of an object have changed
        NeedPenSegementColorUpdate = if_Pens, PenParametersNeedRebuild = if_Pens,
        if_String                           =   0x00000080,  // Contents of an object other than the pens has changed
        if_Clone                            =   0x00000100,
        INV_CLONING = if_Clone,
        ALL_INVALID = 512, BitmapOrOrientationNeedsRedraw = 1024, CHARORIENTATION_INVALID = 2048, CHECKSUM = 4096, DATAINBOUNDS = 8192,
        Display = 16384, DoMark = 32768, INVALIDDATA = 65536, INV_ONLY_ADDED = 131072, INV_RETURN_VECTORS = 262144,
        IndividualNodesRecalculate = 524288, InvalidObject = 1048576, Marker = 2097152, NeedBarcodeData = 4194304, NeedGraphicsRenderingUpdate = 8388608,
        NeedSizeUpdate = 16777216, NoMark = 33554432, OBJ_FLAG_DATA = 67108864, OBJ_FLAG_RESET_LINKS = 134217728, SignalStructure = 268435456,
        bitmapInvalid = 536870912, bitmapSizeInvalid = 1073741824,
    }
}
