/*
 * Magic numbers for MCL and WLF font files; the two values are distinct.
 */
namespace CalriNo.LECCommonLib
{
    public enum FontMagicNumber
    {
        mn_MCL                              =   49374,
        mn_WLF                              =   469800
    }
}
