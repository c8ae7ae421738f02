/*
 * Lists the protocols a scan head can use.
 */
namespace CalriNo.LECCommonLib
{
    public enum ScanHeadProtocol
    {
        shp_XY2_100_16bit                   =   0,
        shp_ObreRen_24bit                 =   1,
        shp_XY2_100_20bit                   =   2,
        /// <summary>
        /// Value 3 is skipped: shp_SL2_100_20bit is 4, and the later names continue from 5.
        /// </summary>
        shp_SL2_100_20bit                   =   4,
        FasTrak_11EMAP = 5, Protocol = 6, SCANalog = 7, SCANalog_2 = 8, SCANalog_WithExtras = 9,
    }
}
