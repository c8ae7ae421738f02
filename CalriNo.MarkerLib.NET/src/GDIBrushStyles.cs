namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// GDI+ Brushes, replacement for the Stock Brush objects
    /// http://msdn.microsoft.com/en-us/library/aa930342.aspx
    /// </summary>
    internal enum GDIBrushStyles
    {
        /// <summary>
        /// The other stock brush values are not declared, so only this one can be used by name.
        /// </summary>
        NULL_BRUSH = 5    // same as HOLLOW_BRUSH
    };
}
