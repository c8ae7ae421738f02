/*
 * Sets the memory logging operation: disable (0), enable (1) or flush the log lists (2).
 */
namespace CalriNo.LECCommonLib
{
    public enum LogMemoryOp
    {
        lmo_Disable                        =   0,
        lmo_Enable                         =   1,
        lmo_FlushLogLists                  =   2,
        /// <summary>
        /// The MEMORY_ names are aliases and carry the same three numbers.
        /// </summary>
        MEMORY_FLUSH_MEMORY_LOGS = lmo_FlushLogLists, MEMORY_STATS_DISABLE = lmo_Disable, MEMORY_STATS_ENABLE = lmo_Enable,
    }
}
