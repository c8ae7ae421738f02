/*
 * Each setting is a single bit from 0x01 to 0x20, so settings can be ORed together. The enum has
 * no [Flags] attribute, so ToString on such a combination gives a number rather than names.
 */
namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Correction table settings.
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// Correction1 to Correction4 are the bits 0x01 to 0x08, not the 0-based indexes used by
        /// CorrTableNumber.
        /// </summary>
        Correction1                         =   0x00000001,
        Correction2                         =   0x00000002,
        Correction3                         =   0x00000004,
        Correction4                         =   0x00000008,
        ACTIVE_TABLE                        =   0x00000010,
        VECTOR_PROCESSOR_TABLE              =   0x00000020,
    }
}
