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
        DeviceAndPCChange                   =  2
    }
}
