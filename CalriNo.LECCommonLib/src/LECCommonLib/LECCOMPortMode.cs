/*
 * Lists the assignments a COM port can take, from unassigned (0) up to 10.
 */
namespace CalriNo.LECCommonLib
{
    public enum LECCOMPortMode
    {
        cpm_Unassigned                      =   0,
        cpm_Motion                          =   1,
        cpm_API                             =   2,
        cpm_Pendant                         =   3,
 /// <summary>
 /// No member has the value 4; Host starts the later values at 5.
 /// </summary>
 Host = 5, LECCOMPortModeNetwork = 6, LECCOMPortModeSerial = 7, LECCOMPortModeSerialV2 = 8,
        LECCOMPortModeUSB = 9, MarkerMotion = 10,
    }
}
