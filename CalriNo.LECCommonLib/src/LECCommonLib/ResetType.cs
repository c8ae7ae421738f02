/*
 * Reports reset progress as running (0), complete (1) or failed (2).
 */
namespace CalriNo.LECCommonLib
{
    public enum ResetType
    {
        InProgress = 0,
        Complete = 1,
        Failed = 2,
    }
}
