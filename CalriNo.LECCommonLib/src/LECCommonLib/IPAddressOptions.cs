namespace CalriNo.LECCommonLib
{
    //
    // Don't forget to update WinLaseProject also if the enum is modified.
    //
    public enum IPAddressOptions
    {
        /// <summary>
        /// Ordered by scope: no change, PC only, then both device and PC.
        /// </summary>
        NoChangesRequired                   =  0,
        PCChange                            =  1,
        DeviceAndPCChange                   =  2,
        IP_ADDRESS_CHANGE_SURE = 3, IP_ADDRESS_RESET = 4, eAuto = NoChangesRequired, eProvided = 6, eSubnet = 7,
    }
}
