/*
 * Exposes a few gdi32 drawing calls that work on a raw device context handle. The typed wrappers
 * turn this library's enums into the ints the native functions take, and RGB packs three channels
 * into a GDI color value. The set covers the usual GDI order: set a raster mode, create a pen or
 * fetch a stock brush, select it into the context, draw lines or rectangles, then restore the old
 * object and delete what was created.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

//A set of static functions that can be consumed, in managed code, to improve performance in the
//lets repaint by performing the tasks more efficiently
namespace CalriNo.MarkerLib.NET
{
    internal static class GDIPInvoke
    {
        [DllImport("gdi32.dll")]
        static extern int SetROP2(IntPtr hdc, int enDrawMode); //http://msdn2.microsoft.com/en-us/library/ms536780.aspx

        [DllImport("gdi32.dll")]
        static extern IntPtr CreatePen(int enPenStyle, int nWidth, int crColor); //http://msdn2.microsoft.com/en-us/library/ms536768.aspx

        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject); //http://msdn2.microsoft.com/en-us/library/ms536545.aspx

        [DllImport("gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject); //http://msdn2.microsoft.com/en-us/library/ms536724.aspx

        [DllImport("gdi32.dll")]
        static extern void LineTo(IntPtr hdc, int nXEnd, int nYEnd); //http://msdn2.microsoft.com/en-us/library/ms536752.aspx

        [DllImport("gdi32.dll")]
        static extern void Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2); //http://msdn2.microsoft.com/en-us/library/ms536763.aspx

        [DllImport("gdi32.dll")]
        static extern IntPtr GetStockObject(int brStyle); //http://msdn2.microsoft.com/en-us/library/ms536911(VS.85).aspx

        //Wrapper functions
        internal static int SetROP2(IntPtr hdc, GDIRasterDrawMode drawMode) //http://msdn2.microsoft.com/en-us/library/ms536780.aspx
        {
            // Returns the previous drawing mode, so a caller can pass it back later to restore the
            // context.
            return SetROP2(hdc, (int)drawMode);
        }

        internal static IntPtr CreatePen(GDIPenStyles penStyle, int width, int r, int g, int b) //http://msdn2.microsoft.com/en-us/library/ms536768.aspx
        {
            return CreatePen((int)penStyle, width, RGB(r, g, b));
        }

        internal static bool gDeleteObject(IntPtr objectHandle) //http://msdn2.microsoft.com/en-us/library/ms536545.aspx
        {
            return DeleteObject(objectHandle);
        }

        /// <summary>
        /// Returns the object that was selected in that slot before. A created pen should be
        /// deleted only after it has been swapped back out this way.
        /// </summary>
        internal static IntPtr gSelectObject(IntPtr hdc, IntPtr objectHandle)
        {
            return SelectObject(hdc, objectHandle);
        }

        internal static void gLineTo(IntPtr hdc, int x, int y)
        {
            LineTo(hdc, x, y);
        }
        /// <summary>
        /// p1 and p2 are opposite corners. The outline uses the selected pen and the fill uses the
        /// selected brush.
        /// </summary>
        internal static void Rectangle(IntPtr hdc, System.Drawing.Point p1, System.Drawing.Point p2)
        {
            Rectangle(hdc, p1.X, p1.Y, p2.X, p2.Y);
        }

        internal static IntPtr GetStockObject(GDIBrushStyles style)
        {
            return GetStockObject((int)style);
        }

        #region -- Helper functions --
        /// <summary>
        /// Builds a COLORREF with red in the low byte. For example, RGB(0, 128, 255) is 0 | 32768 |
        /// 16711680 = 16744448 (0xFF8000). Channels are not masked, so each should stay within
        /// 0–255 or it runs into the next byte.
        /// </summary>
        private static int RGB(int R, int G, int B)
        {
            return R | (G << 8) | (B << 16);
        }

        #endregion
    }
}
