/*
 * Paints a small origin picture beside a LocationOrigin1D value in the property grid. Start,
 * Middle and End use the middle-left, centre and middle-right images from the 2D set. Values of
 * another type, or enum values outside these three, paint nothing.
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
    public class LocationOrigin1DEditor : UITypeEditor
    {
        /// <summary>
        /// Returning true for every context makes the grid call PaintValue for each value it shows.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            if (!(pe.Value is LocationOrigin1D))
            {
                return;
            }

            Bitmap btp = null;
            LocationOrigin1D synstate = (LocationOrigin1D)pe.Value;

            switch (synstate)
            {
                case LocationOrigin1D.Start:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.middleleft;
                    break;
                case LocationOrigin1D.Middle:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.centercenter;
                    break;
                case LocationOrigin1D.End:
                    btp = CalriNo.MarkerLib.NET.Properties.Resources.middleright;
                    break;
                default:
                    break;
            }

            // An enum value with no case leaves btp null, so the cell stays blank.
            if (btp == null) { return; }
            pe.Graphics.DrawImage(btp, pe.Bounds);
            // Disposed only once DrawImage is done with it, since the bitmap is needed for the
            // whole draw.
            btp.Dispose(); //Hang onto this until you're done

            return;
        }
    }
}
