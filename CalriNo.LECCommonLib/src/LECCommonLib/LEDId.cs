/*
 * Names three LEDs; LEDIdIllegal (0) and LEDIdLast (4) bound the valid range of 1 to 3.
 */
namespace CalriNo.LECCommonLib
{
    public enum LEDId
    {
        LEDIdIllegal        = 0,
        LEDOne              = 1,
        LEDTwo              = 2,
        LEDThree            = 3,
        LEDIdLast           = 4
    }
}
