/*
 * Draws a preview picture beside a LocationOrigin2D value in the property grid and offers no
 * editing. PaintValue maps each of the nine origins to a resource image whose name gives its place
 * in a 3 by 3 grid (top, middle or bottom row; left, middle or right column), draws it stretched
 * to the cell and disposes it.
 */
using System.Drawing;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public  class LocationOrigin2DEditor : UITypeEditor 
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        public override void PaintValue(PaintValueEventArgs pe)
        {
            // Returning early leaves the cell blank for values that are not a LocationOrigin2D.
            if (!(pe.Value is LECDefinitions.LocationOrigin2D))
            {
                return;
            }

            Bitmap bitmap = null;
            LECDefinitions.LocationOrigin2D lo = (LECDefinitions.LocationOrigin2D)pe.Value;

            switch (lo)
            {
                // Center, CenterLeft and CenterRight use the middle-row images, so they look
                // identical to the matching LocationOrigin1D values.
                case LECDefinitions.LocationOrigin2D.lo_Center:
                    bitmap = MarkerLib.NET.Properties.Resources.centercenter;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_BottomLeft:
                    bitmap = MarkerLib.NET.Properties.Resources.bottomleft;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_CenterLeft:
                    bitmap = MarkerLib.NET.Properties.Resources.middleleft;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_TopLeft:
                    bitmap = MarkerLib.NET.Properties.Resources.topleft;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_TopCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.topmiddle;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_TopRight:
                    bitmap = MarkerLib.NET.Properties.Resources.topright;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_CenterRight:
                    bitmap = MarkerLib.NET.Properties.Resources.middleright;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_BottomRight:
                    bitmap = MarkerLib.NET.Properties.Resources.bottomright;
                    break;
                case LECDefinitions.LocationOrigin2D.lo_BottomCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.bottommiddle;
                    break;
            }
            // Any enum value outside the nine cases leaves bitmap null, and nothing is drawn.
            if (bitmap == null)
            {
                return;
            }

            // Drawing into pe.Bounds scales the bitmap to the swatch rectangle whatever its own
            // pixel size.
            pe.Graphics.DrawImage(bitmap, pe.Bounds);
            bitmap.Dispose();
        }
    }
}
