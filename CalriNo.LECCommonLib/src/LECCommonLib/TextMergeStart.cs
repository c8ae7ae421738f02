/*
 * Chooses where a text merge starts: the first line (0), a line number (1) or a bookmark (2).
 */
namespace CalriNo.LECCommonLib
{
    public enum TextMergeStart
    {
        tms_FirstLine                       =   0,
        tms_LineNumber                      =   1,
        LineNumber = tms_LineNumber,
        tms_Bookmark                        =   2,
        Bookmark = tms_Bookmark,
        /// <summary>
        /// BeginningOfFile is another name for tms_FirstLine.
        /// </summary>
        BeginningOfFile = tms_FirstLine,
    }
}
