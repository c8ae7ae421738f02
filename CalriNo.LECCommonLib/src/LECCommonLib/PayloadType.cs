/*
 * Numbers the payload kinds: -1 for unknown, 0 for an acknowledgement, and an unbroken run from
 * 1111 to 1123 for the rest. The aliases on the last lines each share the value of a pt_ member,
 * so both names send the same number.
 */
namespace CalriNo.LECCommonLib
{
    public enum PayloadType
    {
        pt_Unknown                          =   -1,
        pt_ACK                              =   0,
        pt_Abort                            =   1111,
        pt_Alive                            =   1112,
        pt_Adjust                           =   1113,
        pt_Run                              =   1114,
        pt_Update                           =   1115,
        pt_Suspend                          =   1116,
        pt_Resume                           =   1117,
        pt_Registers                        =   1118,
        pt_Interlocks                       =   1119,
        pt_Offsets                          =   1120,
        pt_Transform                        =   1121,
        pt_Restart                          =   1122,
        pt_ConfigFile                       =   1123,
        // CalriNo.MarkerLibrary names:
        STOP = pt_Abort, SUSPEND = pt_Suspend, RESUME = pt_Resume, REQUEST_REGISTER = pt_Registers, INTERLOCKS = pt_Interlocks, OFFSETS = pt_Offsets,
        /// <summary>
        /// Within the 1111 to 1123 run, pt_Alive, pt_Adjust, pt_Run, pt_Update and pt_ConfigFile
        /// have no second name.
        /// </summary>
        TRANSFORMS = pt_Transform, RESTART = pt_Restart
    }
}
