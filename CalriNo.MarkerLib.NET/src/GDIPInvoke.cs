/*
 * Exposes a few gdi32 drawing calls as internal methods: raster mode, pens, stock objects, object
 * selection, lines and rectangles. These methods take the library's enum types, separate colour
 * components and Point values instead of raw integers. Each wrapper converts its arguments and
 * forwards them to the extern of the same or similar name. Callers supply a device context handle
 * they obtained themselves.
 */
using CalriNo.LECCommonLib;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CalriNo.MarkerLib.NET
{
    internal static class GDIPInvoke
    {
        #region ForRulerControl

        #region internal_native_method

        [DllImport("gdi32.dll")]
        static extern int SetROP2(IntPtr hdc, int enDrawMode);

        [DllImport("gdi32.dll")]
        static extern IntPtr CreatePen(int enPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

        [DllImport("gdi32.dll")]
        static extern void LineTo(IntPtr hdc, int nXEnd, int nYEnd);

        [DllImport("gdi32.dll")]
        static extern void Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2);

        [DllImport("gdi32.dll")]
        static extern IntPtr GetStockObject(int brStyle);


        #endregion //internal_native_method

        //ラスターオペレーション描画モードの設定
        //戻り値：SetROP2の戻り値 直前の描画モード。失敗した場合は 0 が返る。
        internal static int SetROP2(IntPtr hdc, GDIRasterDrawMode drawMode)
        {
            // The int cast is what routes this call to the extern declaration. Without it,
            // drawMode would bind back to this overload and recurse without end.
            return SetROP2(hdc, (int)drawMode);
        }

        //ペンオブジェクトの作成。
        //戻り値：作成したペン オブジェクトへのハンドル
        // 注意：ペン オブジェクトは、使用後にDeleteObject関数で削除する。
        internal static IntPtr CreatePen(GDIPenStyles penStyle, int width, int r, int g, int b)
        {
            return CreatePen((int)penStyle, width, RGB(r, g, b));
        }

        //指定したオブジェクトを削除
        //戻り値：成功なら true 失敗なら false
        internal static bool gDeleteObject(IntPtr objectHandle)
        {
            return DeleteObject(objectHandle);
        }

        //デバイス コンテキストに、新しいオブジェクトを選択
        //戻り値：指定されたデバイス コンテキストにおける、直前のオブジェクトへのハンドル。エラーの場合は、NULL 
        internal static IntPtr gSelectObject(IntPtr hdc, IntPtr objectHandle)
        {
            return (SelectObject(hdc, objectHandle));
        }

        //線画を描く
        internal static void gLineTo(IntPtr hdc, int x, int y)
        {
            // GDI draws from the device context's current position, which nothing in this class
            // sets, and then moves that position to (x, y).
            LineTo(hdc, x, y);
        }

        //四角形を描く
        //引数: デバイス コンテキストへのハンドル
        // 　　　左上座標(x, y)
        // 　　　右下座標(x, y)
        internal static void Rectangle(IntPtr hdc, Point p1, Point p2)
        {
            // The shape is outlined and filled with whatever pen and brush are currently selected
            // into hdc.
            Rectangle(hdc, p1.X, p1.Y, p2.X, p2.Y);
        }

        //STOCK オブジェクトを取得する。
        // 戻り値：STOCK オブジェクトへのハンドル
        // 注意：オブジェクトは削除しない。
        internal static IntPtr GetStockObject(GDIBrushStyles style)
        {
            return (GetStockObject((int)style));
        }



        #region Member function

        //RGB値を作成する
        static int RGB(int R, int G, int B)
        {
            // Packs the components as 0x00BBGGRR with red in the low byte. For example, RGB(255,
            // 128, 0) = 255 | 32768 = 33023 (0x0080FF). Nothing is masked, so each component must
            // stay within 0 to 255 or it spills into the next channel.
            return (R | (G << 8) | (B << 16));
        }
        #endregion

        #endregion
    }
}
