/*
 * Lists the selectable fixed step periods as a dense index from 0 to 31. The number in a member's
 * name and its value agree only up to fsp_10, so a period must be mapped through these names and
 * never cast straight to the enum.
 */
namespace CalriNo.LECCommonLib
{
    public enum FixedStepPeriod
    {
        /// <summary>
        /// fsp_Default is 0, which sits below every numbered step.
        /// </summary>
        fsp_Default                     =   0,
        fsp_1                           =   1,
        fsp_2                           =   2,
        fsp_3                           =   3,
        fsp_4                           =   4,
        fsp_5                           =   5,
        fsp_6                           =   6,
        fsp_7                           =   7,
        fsp_8                           =   8,
        fsp_9                           =   9,
        fsp_10                          =  10,
        /// <summary>
        /// From here the name suffix rises by tens while the value rises by one, so value = suffix
        /// / 10 + 9. For example, fsp_150 is 15 + 9 = 24.
        /// </summary>
        fsp_20                          =  11,
        fsp_30                          =  12,
        fsp_40                          =  13,
        fsp_50                          =  14,
        fsp_60                          =  15,
        fsp_70                          =  16,
        fsp_80                          =  17,
        fsp_90                          =  18,
        fsp_100                         =  19,
        fsp_110                         =  20,
        fsp_120                         =  21,
        fsp_130                         =  22,
        fsp_140                         =  23,
        fsp_150                         =  24,
        fsp_160                         =  25,
        fsp_170                         =  26,
        fsp_180                         =  27,
        fsp_190                         =  28,
        fsp_200                         =  29,
        fsp_210                         =  30,
        /// <summary>
        /// fsp_220 (31) is the highest value, and any value above 31 matches no member.
        /// </summary>
        fsp_220                         =  31,
    }
}
