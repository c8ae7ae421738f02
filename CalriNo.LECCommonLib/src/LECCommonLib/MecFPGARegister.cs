namespace CalriNo.LECCommonLib
{
    //
    // Used on MEC board to monitor certian FPGA registers.
    // Gathered from MEC FPGA documentation.
    // XXX Warning! This enum is dependent on the MEC Board FPGA.
    // XXX Significant changes to FPGA may require changes here as well.
    // XXX In addition pattern above should be used for adding new enums
    // XXX so that ALL remains last enum value.
    //
    public enum MecFPGARegister
    {
        /// <summary>
        /// Register indexes 0 to 43 are contiguous, so MecReg_LAST (44) equals the register count
        /// and can size an array indexed by register.
        /// </summary>
        MecReg_ILLEGAL                     = (-1),
        MecReg_CMDFIFOPEEK                 =   0,
        MecReg_CONFIG                      =   1,
        MecReg_CONTROL                     =   2,
        MecReg_STATUS                      =   3,
        MecReg_INTR2FPGACS                 =   4,
        MecReg_INTR2FPGACOM                =   5,
        MecReg_INTR2FPGADATA               =   6,
        MecReg_INTR2FPGAREPLY              =   7,
        MecReg_INTR2ARMCS                  =   8,
        MecReg_INTR2ARMCOM1                =   9,
        MecReg_INTR2ARMDATA1               =  10,
        MecReg_INTR2ARMREPLY1              =  11,
        MecReg_INTR2ARMCOM2                =  12,
        MecReg_INTR2ARMDATA2               =  13,
        MecReg_INTR2ARMREPLY2              =  14,
        MecReg_CURRENTCMD                  =  15,
        MecReg_CURRENTCMDCOUNT             =  16,
        MecReg_CURRENTSERVO                =  17,
        MecReg_CURRENTDACX                 =  18,
        MecReg_CURRENTDACY                 =  19,
        MecReg_CURRENTDACZ                 =  20,
        MecReg_CURRENTT1DAC                =  21,
        MecReg_CURRENTT2DAC                =  22,
        MecReg_CURRENTXY2CTRL              =  23,
        MecReg_CURRENTXY2CHAN1             =  24,
        MecReg_CURRENTXY2CHAN2             =  25,
        MecReg_CURRENTXY2CHAN3             =  26,
        MecReg_CURRENTXY2STAT              =  27,
        MecReg_CURRENTLSRCTRL              =  28,
        MecReg_CURRENTLSRPOWER             =  29,
        MecReg_CURRENTLSRFREQ              =  30,
        MecReg_CURRENTMOTF                 =  31,
        MecReg_CURRENTDIO                  =  32,
        MecReg_CURRENTARMGPIO              =  33,
        MecReg_CURRENTTIMESTAMP            =  34,
        MecReg_FPGASYNC                    =  35,
        MecReg_FPGAECHO                    =  36,
        MecReg_CURRENTVECTX                =  37,
        MecReg_CURRENTVECTY                =  38,
        MecReg_CURRENTVECTZ                =  39,
        MecReg_MICROSTEPMISSCOUNT          =  40,
        MecReg_CMDFIFODATA                 =  41,
        MecReg_ExtdSPIAnaIN                =  42,
        MecReg_ExtdSPIDIO                  =  43,
        /// <summary>
        /// MecReg_ALL (45) follows LAST and is not itself a register; it must stay the final value.
        /// A new register goes before LAST, and both sentinels then move up by one.
        /// </summary>
        MecReg_LAST                        =  44,
        MecReg_ALL                         =  45,
        RegisterAny = MecReg_ILLEGAL, RegisterBistWordsWrittenPllZ = MecReg_LAST,
    }
}
