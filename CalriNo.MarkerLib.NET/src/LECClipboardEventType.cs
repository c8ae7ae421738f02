/*
 * Public enum of clipboard event kinds, implicitly numbered 0 (Default) through 7 (PasteComplete).
 */
namespace CalriNo.MarkerLib.NET
{
    public enum LECClipboardEventType
    {
        Default,
        CutObject,
        CopyObject,
        PasteObject,
        CopyProfile,
        CopyLibraryProfile,
        PasteProfile,
        PasteComplete
    }
}
