/*
 * Win32 GDI constants for a null brush, pen styles and ROP2 raster drawing modes, kept as typed
 * enums. Each value matches its GDI definition, so it can be passed straight to GDI calls.
 */
namespace CalriNo.MarkerLib.NET
{
	internal enum GDIBrushStyles : int
	{
		NULL_BRUSH = 5,
	}

	internal enum GDIPenStyles : int
	{
		PS_SOLID = 0,
		PS_DASH = 1,
		PS_DOT = 2,
		PS_DASHDOT = 3,
		PS_DASHDOTDOT = 4,
		PS_NULL = 5,
		PS_INSIDEFRAME = 6,
		PS_USERSTYLE = 7,
		PS_ALTERNATE = 8,
	}

	internal enum GDIRasterDrawMode : int
	{
		R2_BLACK = 1,
		R2_NOTMERGEPEN = 2,
		R2_MASKNOTPEN = 3,
		R2_NOTCOPYPEN = 4,
		R2_MASKPENNOT = 5,
		R2_NOT = 6,
		R2_XORPEN = 7,
		R2_NOTMASKPEN = 8,
		R2_MASKPEN = 9,
		R2_NOTXORPEN = 10,
		R2_NOP = 11,
		R2_MERGENOTPEN = 12,
		R2_COPYPEN = 13,
		R2_MERGEPENNOT = 14,
		R2_MERGEPEN = 15,
		R2_WHITE = 16,
	}
}
