/*
 * Paints an origin picture beside a LocationOrigin2D value in the property grid. It picks one of
 * nine resource bitmaps to match the enum's nine positions: the four corners, the four edge
 * midpoints and the centre. The image is stretched to the cell bounds, drawn and then disposed.
 * Non-LocationOrigin2D values and enum values outside the nine cases draw nothing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.Drawing.Imaging;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public class LocationOrigin2DEditor : UITypeEditor
    {
        /// <summary>
        /// True for every context, so the grid asks PaintValue to draw each LocationOrigin2D value
        /// it shows.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            if (!(pe.Value is LocationOrigin2D))
            {
                return;
            }

            Bitmap btp = null;
            LocationOrigin2D synstate = (LocationOrigin2D)pe.Value;

            // Each case pairs a position with the image of the same name. Adding a position
            // therefore needs both an image and a case here.
            switch (synstate)
            {
                case LocationOrigin2D.Center:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.centercenter;
                    break;
                case LocationOrigin2D.BottomLeft:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.bottomleft;
                    break;
                case LocationOrigin2D.MiddleLeft:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.middleleft;
                    break;
                case LocationOrigin2D.TopLeft:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.topleft;
                    break;
                case LocationOrigin2D.TopMiddle:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.topmiddle;
                    break;
                case LocationOrigin2D.TopRight:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.topright;
                    break;
                case LocationOrigin2D.MiddleRight:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.middleright;
                    break;
                case LocationOrigin2D.BottomRight:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.bottomright;
                    break;
                case LocationOrigin2D.BottomMiddle:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.bottommiddle;
                    break;
                default:
                    break;
            }

            // btp is still null here for enum values not listed above, which leaves the cell
            // blank.
            if (btp == null) { return; }
            pe.Graphics.DrawImage(btp, pe.Bounds);
            // Disposed only after DrawImage has finished with the bitmap.
            btp.Dispose(); //Hang onto this until you're done

            return;
        }
    }
}
