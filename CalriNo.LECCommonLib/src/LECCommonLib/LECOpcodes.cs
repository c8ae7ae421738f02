/*
 * Maps each driver command to the number that marks it, and adds two negative sentinels and the
 * response opcodes a server sends back. Members are listed by name rather than by value, so the
 * numbers jump around. Every name has its own value except the four ...Percent aliases, which
 * share the value of their ...Pct partner. Real opcodes run from 0x0004 to 0xD130 and fit in 16
 * bits, while the sentinels are negative and lie outside that range.
 */
namespace CalriNo.LECCommonLib
{
    //
    // NOTE: The following opcodes are specific to the driver and not MEC.
    //
    // This enumerated set of LEC Device Driver opcodes should be used by 
    // the FPGA and the TWinLase programs to indicate the opcode type AND
    // the array of data that is associated with that opcode.
    //
    public enum LECOpcodes
    {
        /// <summary>
        /// Lies below SkipOpcode and every real opcode, so a single test for a value below zero
        /// catches both sentinels.
        /// </summary>
        UnknownOpcode           = -2, // Opcode has not been loaded
        SkipOpcode              = -1, // Used in jump flow determination
        ApplicationEvent        = 0x5040,
        BeginJobEvent           = 0x0041,
        BeginPixels             = 0x0132,
        EnableMotf              = 0x110C,
        EnableWobble            = 0x1106,
        EndJobEvent             = 0x0042,
        EndPixels               = 0x0133,
        JobMarker               = 0x1043,
        JumpAbs                 = 0xB000,
        /// <summary>
        /// JumpAbsFP is JumpAbs plus 0x0200, and MarkAbs, SetMarkSpeed and OutputDrawList follow
        /// the same step to their FP forms. This is not a rule, though: SetWobble (0x1105) and
        /// SetWobbleFP (0x3305) differ by 0x2200, so take each FP opcode from this list.
        /// </summary>
        JumpAbsFP               = 0xB200,
        JumpCircleEnd           = 0x0135,
        JumpCircleStart         = 0x0134,
        JumpSpiralEnd           = 0x0137,
        LaserOn                 = 0x3001,
        LaserSignalOff          = 0x0015,
        LaserSignalOn           = 0x0014,
        LoopCnt                 = 0xABCD,
        LongDelay               = 0x3002,
        MarkAbs                 = 0xB003,
        MarkAbsFP               = 0xB203,
        MotfResetJump           = 0x710E,
        MotfResetJumpFP         = 0xB30E,
        OutputDrawList          = 0x1401,
        OutputDrawList_FP       = 0x1601,
        OutputTDData            = 0x5400,
        RegisterData            = 0x0004,
        SetActiveCorrectionTable= 0x1112,
        SetCorrectionTable      = 0x5111,
        SetEnableLaser          = 0x111A,
        SetFIFOCounter          = 0x1113,
        SetFPTransform          = 0x320F,  // Floating point
        SetGalvoDACConfig       = 0x111D,
        SetJumpDelay            = 0x012E,
        SetJumpSpeed            = 0x4101,
        SetJumpSpeedFP          = 0x4301,  // Floating point
        SetLaserEnableDelay     = 0x111B,
        SetLaserEnableTimeout   = 0x111C,
        SetLaserFPK             = 0x4118,
        SetLaserModDelay        = 0x1119,
        SetLaserModeConfig      = 0x1114,
        SetLaserOffDelay        = 0x1103,
        SetLaserOnDelay         = 0x2104,
        SetLaserPipelineDelay   = 0x1120,
        SetLaserPower           = 0x1102,
        SetLaserPowerRampFP     = 0x7302,
        SetLaserPowerChangeDelay= 0x3109,
        SetLaserPulse           = 0x9116,
        SetLaserStandby         = 0x9117,
        SetLaserTiming          = 0x1115,
        SetMarkDelay            = 0x0130,
        SetMarkSpeed            = 0x4100,
        SetMarkSpeedFP          = 0x4300,  // Floating point
        SetMicrovectorDelay     = 0x1121,
        SetMotfCalFactor        = 0x310A,
        SetMotfCalFactorFP      = 0x330A,
        SetMotfCenterFP         = 0x730C,
        SetMotfCirFactorFP      = 0x330B,
        SetMotfDirection        = 0x110B,
        SetMotfMode             = 0x1109,
        SetOffset               = 0x3131,
        SetPen                  = 0x0131,
        SetPolyDelay            = 0x012C,
        SetPMFieldOffset        = 0x6127,
        SetPMFieldOffsetFP      = 0xB327,
        SetPMFieldOrientation   = 0x1128,
        SetPMLaserPowerPct      = 0x3124,
        /// <summary>
        /// Enum.ToString on a shared value may return either name, so SetPMLaserPowerPct can appear
        /// where SetPMLaserPowerPercent was written. The same holds for the other three Percent
        /// aliases.
        /// </summary>
        SetPMLaserPowerPercent = SetPMLaserPowerPct,
        SetPMMarkSpeedPct       = 0x3123,
        SetPMMarkSpeedPercent = SetPMMarkSpeedPct,
        SetPMPulsePeriodPct     = 0x3126,
        SetPMPulsePeriodPercent = SetPMPulsePeriodPct,
        SetPMPulseWidthPct      = 0x3125,
        SetPMPulseWidthPercent = SetPMPulseWidthPct,
        SetRaster               = 0x6106,
        SetRasterFP             = 0xC210,
        SetRasterLaser          = 0x4110,
        SetRasterLine           = 0x8107,
        SetRasterModeConfig     = 0x1110,
        SetResetJump            = 0x0108,
        SetServoConfig          = 0x1122,
        SetTransform            = 0xD130,
        SetVariJumpDelay        = 0x012F,
        SetVariPolyDelayFlag    = 0x012D,
        SetWobble               = 0x1105,
        SetWobbleFP             = 0x3305,
        SetWobblePatternFP      = 0x7305,
        StepMotor               = 0x0136,
        TransformEnable         = 0x1129,
        WaitForIO               = 0x911F,
        WaitForMotfCount        = 0x310D,
        WaitForMotfDistanceFP   = 0x330D,
        WriteAnalog             = 0x400B,
        WriteDigital            = 0x400C,
        ZAbs                    = 0x5123,
        ZAbsFP                  = 0x7323,
        // Server response opcodes read by CalriNo.MarkerLibrary:
        LEC_SET_FIXED_DATA      = 0x0005,
        /// <summary>
        /// LEC_SET_FIXED_DATA and these four fill 0x0005 to 0x0009, above RegisterData (0x0004) and
        /// below LaserSignalOn (0x0014), so no driver opcode shares their values.
        /// </summary>
        SRV_CUSTOM_RESPONSE_OPCODE = 0x0006,
        PACKET_FROM_SERVER_TIMING = 0x0007,
        PACKET_FROM_SERVER_DIAGNOSTIC = 0x0008,
        CMD_DECODE_FAILED_OPCODE = 0x0009
    }
}
