namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// LEC Licensing versions.  Currently supports Basic (Standard) and Advanced (previoulsy 
    /// known as professional) versions.
    /// </summary>
    public enum LECLicenseVersion
    {
        /// <summary>
        /// Zero is License_Auto, not License_Invalid, so a default value never reads as invalid.
        /// </summary>
        License_Auto        = 0,
        License_Basic       = 1,
        Basic = License_Basic,
        License_Standard    = 2,
        License_Advanced    = 3,
        License_Legacy      = 4,
        License_Invalid     = 5,
        Invalid = License_Invalid,
        BASE_LICENSE = 6, CUTTER = 7, FIBER_LASER = 8, Full = 9, Hatch1_00EB = 10,
        L100CIO = 11, LEC_LICENSE_VERSION_1 = 12, LEC_LICENSE_VERSION_2 = 13, LMI = 14, MARKER = 15,
        SMP4 = 16, Sx2 = 17, WELDER = 18, eEssential = 19, eIO = 20,
    }
}
