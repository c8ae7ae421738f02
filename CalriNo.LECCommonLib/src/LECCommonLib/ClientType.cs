/*
 * Numbers the kinds of communications client from 0 to 13. Several names are aliases that share a
 * value with a ds_ member, so a switch cannot list an alias and its target as separate cases.
 */
namespace CalriNo.LECCommonLib
{
    // Type of communications client.
    public enum ClientType
    {
        ds_Default                          =   0,
        ds_RS232                            =   1,
        ds_LAN                              =   2,
        ds_USB                              =   3,
        USB = ds_USB,
        ds_DeviceLAN                        =   4,
        ds_DevicePCIe                       =   5,
        ds_DeviceUSB                        =   6,
        ds_DeviceFPGA                       =   7,   // FPGA (Xilinix)
        ds_BinaryFile                       =   8,   // Binary file from MCL/VO file
        ds_TextFile                         =   9,
        TextFile = ds_TextFile,
        ds_DeviceEVRARIA                        =   10,
        ds_DeviceObreRen                  =   11,
        /// <summary>
        /// None is the same value as ds_Default (0), so a client left at the default reads as None.
        /// Loopback (12) and MarkerTCPIPClient (13) are the only new numbers here.
        /// </summary>
        Loopback = 12, MarkerTCPIPClient = 13, None = ds_Default, _evrariaSC1 = ds_DeviceEVRARIA, clientPCIe = ds_DevicePCIe,
        eclientTypeBinaryFile = ds_BinaryFile,
    }
}
