/*
 * Preview display modes: the four pm_ values 0 to 3 come first, then plain-named modes from 4 to
 * 15.
 */
namespace CalriNo.LECCommonLib
{
    public enum PreviewMode
    {
        pm_SourceImage                      =   0,
        pm_Extents                          =   1,
        pm_BoundingBox                      =   2,
        pm_ConcaveHull                      =   3,
        /// <summary>
        /// None of these later names reuses a pm_ value; each one is a new number.
        /// </summary>
        BoundingRectangle = 4, Bounds = 5, ClipRectangle = 6, Enhanced = 7, Extended = 8,
        FormFit = 9, JumpToDotMode = 10, MarkingPath = 11, None = 12, Normal = 13,
        Object = 14, Shuttle = 15,
    }
}
