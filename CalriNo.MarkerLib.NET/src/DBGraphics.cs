using System;
using System.Drawing;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Back buffer of a drawing surface: the job draws into g, an offscreen bitmap the size of the
    /// surface's client rectangle, and Render copies the finished picture to the screen in one
    /// step, so the surface does not flicker while it is drawn.
    /// </summary>
    internal sealed class DBGraphics : IDisposable
    {
        private Graphics graphics;
        private Bitmap memoryBitmap;
        private Rectangle clientRectangle;

        internal DBGraphics()
        {
        }

        /// <summary>
        /// The offscreen drawing surface; null until CreateDoubleBuffer succeeds.
        /// </summary>
        internal Graphics g
        {
            get { return graphics; }
        }

        /// <summary>
        /// The client rectangle of the surface the buffer was made for.
        /// </summary>
        internal Rectangle ClientRectangle
        {
            get { return clientRectangle; }
        }

        internal bool CanDoubleBuffer()
        {
            return graphics != null;
        }

        /// <summary>
        /// Makes a buffer the size of clientRectangle, compatible with the surface's graphics.
        /// An empty rectangle leaves no buffer and returns false.
        /// </summary>
        internal bool CreateDoubleBuffer(Graphics g, Rectangle clientRectangle)
        {
            // the old buffer goes whatever happens, since it no longer fits the surface
            Dispose();

            if (g == null || clientRectangle.Width <= 0 || clientRectangle.Height <= 0)
                return false;

            this.clientRectangle = clientRectangle;
            memoryBitmap = new Bitmap(clientRectangle.Width, clientRectangle.Height, g);
            graphics = Graphics.FromImage(memoryBitmap);
            return true;
        }

        /// <summary>
        /// Copies the buffer to the given surface at the client rectangle's origin.
        /// </summary>
        internal void Render(Graphics g)
        {
            if (memoryBitmap != null)
                g.DrawImage(memoryBitmap, clientRectangle, 0, 0, clientRectangle.Width, clientRectangle.Height, GraphicsUnit.Pixel);
        }

        public void Dispose()
        {
            if (graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
            if (memoryBitmap != null)
            {
                memoryBitmap.Dispose();
                memoryBitmap = null;
            }
        }
    }
}
