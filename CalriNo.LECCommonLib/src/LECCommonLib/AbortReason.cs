/*
 * Lists the two reasons for an abort, ending the job or disconnecting the device.
 */
namespace CalriNo.LECCommonLib
{
    public enum AbortReason
    {
        ar_AbortJob                         =   0,
        ar_DisconnectDevice                 =   1
    }
}
