/*
 * Paints a small picture in the property grid beside a LocationOrigin1D value and offers no
 * editing. PaintValue picks a resource bitmap for Left, Center or Right, draws it scaled into the
 * cell bounds and then disposes it.
 */
using System.Drawing;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public  class LocationOrigin1DEditor : UITypeEditor 
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        public override void PaintValue(PaintValueEventArgs pe)
        {
            // Values of any other type are left unpainted.
            if (!(pe.Value is LECDefinitions.LocationOrigin1D))
            {
                return;
            }

            Bitmap bitmap = null;
            LECDefinitions.LocationOrigin1D lo = (LECDefinitions.LocationOrigin1D)pe.Value;

            switch (lo)
            {
                // These three cases reuse the middle-row images that the 2D origin editor shows
                // for its left, center and right positions.
                case LECDefinitions.LocationOrigin1D.lolcr_Left:
                    bitmap = MarkerLib.NET.Properties.Resources.middleleft;
                    break;
                case LECDefinitions.LocationOrigin1D.lolcr_Center:
                    bitmap = MarkerLib.NET.Properties.Resources.centercenter;
                    break;
                case LECDefinitions.LocationOrigin1D.lolcr_Right:
                    bitmap = MarkerLib.NET.Properties.Resources.middleright;
                    break;
            }
            // An enum value outside the three cases leaves the cell blank.
            if (bitmap == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bitmap, pe.Bounds);
            bitmap.Dispose();
        }
    }
}
