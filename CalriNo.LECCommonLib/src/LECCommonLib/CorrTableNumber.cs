namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Correction table numbers.  Used as a storage value for the deflection system personality (xml).
    /// Used as an index value for the LEC XY2-100 DLL.
    /// </summary>
    public enum CorrTableNumber
    {
        /// <summary>
        /// Zero-based: ct_Table1 is 0, while TableType.Correction1 is bit 0x1. Convert between
        /// them; don't cast.
        /// </summary>
        ct_Table1                           =   0,
        ct_Table2                           =   1,
        ct_Table3                           =   2,
        ct_Table4                           =   3
    }
}
