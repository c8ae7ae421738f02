/*
 * Selects how an IO-chosen job is loaded: default, without cache, with cache, or single.
 */
namespace CalriNo.LECCommonLib
{
    public enum IOJobSelectionTypes
    {
        job_Default                         =   0x00000000,
        job_NoCache                         =   0x00000001,
        job_Cache                           =   0x00000002,
        /// <summary>
        /// These are plain values and not flags, even though they are written in hex: job_Single
        /// (3) equals job_NoCache | job_Cache.
        /// </summary>
        job_Single                          =   0x00000003
    }
}
