namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// GDI pen styles
    /// </summary>
    internal enum GDIPenStyles
    {
        //A solid line. 
        PS_SOLID,
        //A line consisting of dashes. This style is valid only when the pen width is one or less 
        //device units.
        PS_DASH,
        //A line consisting of dots. This style is valid only when the pen width is one or less 
        //device units.
        PS_DOT,
        //A line consisting of alternating dashes and dots. This style is valid only when the pen 
        //width is one or less device units.
        PS_DASHDOT,
        //A line consisting of alternating dashes and double dots. This style is valid only when 
        //the pen width is one or less device units.
        PS_DASHDOTDOT,
        //A null pen. 
        PS_NULL,
        //A solid pen. When this pen is used in any GDI drawing function that takes a bounding 
        //rectangle, the dimensions of the figure are shrunk so that it fits entirely in the bounding 
        //rectangle, taking into account the width of the pen. 
        PS_INSIDEFRAME,
        //A user-defined style. This style is not supported under Windows NT, version 4.0 
        //or earlier. Windows 95/98: See Custom Styles for more information. 
        PS_USERSTYLE, 
        //Windows 95/98/Me, Windows NT 4.0 and later: A 
        //line consisting of dots and spaces. This style is valid only when the pen width is one 
        //device unit or less. 
        PS_ALTERNATE
    }
}
