namespace CalriNo.LECCommonLib
{
    //
    // Used in checking the consistency between LEC software and firmware.
    //
    public enum LECSoftwareCompatibility
    {
        /// <summary>
        /// Zero means compatible. Any nonzero value is a failure, and the value says which part was
        /// found invalid.
        /// </summary>
        Compatibility_Valid             =  0,
        Compatibility_InvalidPCSoftware =  1,
        Compatibility_InvalidFirmware   =  2,
        Compatibility_InvalidLicense    =  3
    }
}
