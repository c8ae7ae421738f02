/*
 * Selects linear or circular mode, driven either by an encoder or simulated, with values 0 to 3.
 */
namespace CalriNo.LECCommonLib
{
    public enum MOTFMode
    {
        mm_Encoder_Linear           =  0,
        mm_Simulated_Linear         =  1,
        mm_Encoder_Circular         =  2,
        mm_Simulated_Circular       =  3,
        /// <summary>
        /// The first four names alias those modes; MOTF_MODE_MECH_QUAD starts the new values at 8,
        /// so 4 to 7 are unnamed.
        /// </summary>
        CircularEncoder = mm_Encoder_Circular, CircularSim = mm_Simulated_Circular, LinearEncoder = mm_Encoder_Linear, LinearSim = mm_Simulated_Linear, MOTF_MODE_MECH_QUAD = 8,
        MOTF_OFF = 9, None = 10, RotaryEncoderOnly = 11, eSynchronize = 12,
    }
}
