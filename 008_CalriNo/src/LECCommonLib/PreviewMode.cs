namespace CalriNo.LECCommonLib
{
    public enum PreviewMode
    {
        /// <summary>
        /// Zero previews the source image, so that is what an unset mode shows.
        /// </summary>
        pm_SourceImage                      =   0,
        pm_Extents                          =   1,
        pm_BoundingBox                      =   2,
        pm_ConcaveHull                      =   3
    }
}
