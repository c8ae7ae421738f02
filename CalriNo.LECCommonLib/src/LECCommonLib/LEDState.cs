/*
 * On and off are bounded by LEDStateIllegal (-1) and LEDStateLast (2), which are not states
 * themselves.
 */
namespace CalriNo.LECCommonLib
{
    public enum LEDState
    {
        LEDStateIllegal     = (-1),
        LEDOff              = 0,
        LEDOn               = 1,
        LEDStateLast        = 2
    }
}
