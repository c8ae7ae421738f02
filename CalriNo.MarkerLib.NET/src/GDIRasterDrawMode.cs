namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/aa930338.aspx
    /// </summary>
    internal enum GDIRasterDrawMode
    {
        //Pixel is always 0 (black).
        R2_BLACK = 1,
        //Pixel is the inverse of the R2_MERGEPEN color. 
        R2_NOTMERGEPEN = 2,
        //Pixel is a combination of the colors common to both the screen and the inverse of the pen. 
        R2_MASKNOTPEN = 3, 
        //Pixel is the inverse of the pen color.
        R2_NOTCOPYPEN = 4,
        //Pixel is a combination of the colors common to both the pen and the inverse of the screen.
        R2_MASKPENNOT = 5,
        //Pixel is the inverse of the screen color.
        R2_NOT = 6, 
        //Pixel is a combination of the colors in the pen but not in the screen.
        R2_XORPEN = 7,
        //Pixel is the inverse of the R2_MASKPEN color.
        R2_NOTMASKPEN = 8,
        //Pixel is a combination of the colors common to both the pen and the screen. 
        R2_MASKPEN = 9,
        //Pixel is the inverse of the R2_XORPEN color.
        R2_NOTXORPEN = 10,
        //Pixel remains unchanged.
        R2_NOP = 11,
        //Pixel is a combination of the screen color and the inverse of the pen color. 
        R2_MERGENOTPEN = 12,
        //Pixel is the pen color. 
        R2_COPYPEN = 13,
        //Pixel is a combination of the pen color and the inverse of the screen color. 
        R2_MERGEPENNOT = 14,
        //Pixel is a combination of the pen color and the screen color.
        R2_MERGEPEN = 15,
        //Pixel is always 1 (white). 
        R2_WHITE = 16
    }
}
