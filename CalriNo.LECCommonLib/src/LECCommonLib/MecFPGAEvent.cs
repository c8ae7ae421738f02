namespace CalriNo.LECCommonLib
{
    //
    // Used on MEC board to monitor certian FPGA registers.
    // XXX Warning! This enum is dependent on the MEC Board FPGA.
    // XXX Significant changes to FPGA may require changes here as well.
    //
    public enum MecFPGAEvent
    {
        /// <summary>
        /// Valid events lie strictly between ILLEGAL and LAST, that is 0 to 3; both bounds are
        /// sentinels.
        /// </summary>
        MecFPGAEvent_ILLEGAL                =  (-1),
        MecFPGAEvent_MSG                    =   0,
        MecFPGAEvent_EXCPTMSG               =   1,
        MecFPGAEvent_WDOG                   =   2,
        MecFPGAEvent_DATA                   =   3,
        MecFPGAEvent_LAST                   =   4
    }
}
