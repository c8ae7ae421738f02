/*
 * Chooses between a normal adjust (0) and one marked ClearOnAbort (1).
 */
namespace CalriNo.LECCommonLib
{
    public enum AdjustType
    {
        Normal                              =   0,
        ClearOnAbort                        =   1
    }
}
