/*
 * A ListView that paints through an off-screen buffer. The constructor turns on double buffering,
 * and also user painting on any Windows major version except Vista. When user painting is on,
 * OnPaint has the default window procedure draw the client area into the buffered Graphics, and
 * base painting runs after that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Double-buffered ListView control.
	/// </summary>
	internal class DbListView : ListView
	{
		private const int WM_PRINTCLIENT = 0x0318;
		private const int PRF_CLIENT = 0x04;

		public DbListView()
		{
			this.SetStyle(
				ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true
			);

			if (systeminfo.WindowsMajorVersion != systeminfo.OSMajorVersion.Vista)
				this.SetStyle(ControlStyles.UserPaint, true);
		}

		// lets the default window procedure paint the client area into the buffered graphics
		protected override void OnPaint(PaintEventArgs e)
		{
			if (GetStyle(ControlStyles.UserPaint))
			{
				Message m = new Message();
				m.HWnd = Handle;
				m.Msg = WM_PRINTCLIENT;
				m.WParam = e.Graphics.GetHdc();
				m.LParam = (IntPtr)PRF_CLIENT;

				DefWndProc(ref m);
				// The device context taken with GetHdc has to be released before base.OnPaint
				// draws with the same Graphics again.
				e.Graphics.ReleaseHdc(m.WParam);
			}
			base.OnPaint(e);
		}
	}
}
