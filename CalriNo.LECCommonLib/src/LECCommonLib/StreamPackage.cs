/*
 * The transmit and receive package sizes are both 32760.
 */
namespace CalriNo.LECCommonLib
{
    public enum StreamPackage
    {
        sp_TransmitSize                     =   32760,
        sp_ReceiveSize                      =   32760
    }
}
