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
        License_Standard    = 2,
        License_Advanced    = 3,
        License_Legacy      = 4,
        License_Invalid     = 5
    }
}
