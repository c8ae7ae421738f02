/*
 * Icon for a user prompt. These values are not separate bits: upi_Warning (0x30) contains
 * upi_Error's 0x10 bit, so compare with == rather than with a mask.
 */
namespace CalriNo.LECCommonLib
{
    public enum UIPromptIcon
    {
        upi_Error                           =   0x00000010,
        Error = upi_Error,
        upi_Warning                         =   0x00000030,
        Warning = upi_Warning,
        upi_Information                     =   0x00000040,
        Information = upi_Information,
    }
}
