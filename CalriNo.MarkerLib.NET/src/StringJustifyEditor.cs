/*
 * Paints a text alignment picture beside LECDefinitions.Justification values in the property grid
 * and offers no editing. PaintValue maps each of ten justification values to a resource image,
 * scales that image into the cell bounds and then disposes it.
 */
using System.Drawing;
using System.Drawing.Design;
using CalriNo;

namespace CalriNo.MarkerLib.NET
{
    public class StringJustifyEditor : UITypeEditor 
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        public override void PaintValue(PaintValueEventArgs pe)
        {
            // Values of another type get no picture.
            if (!(pe.Value is LECDefinitions.Justification))
            {
                return;
            }

            Bitmap bitmap = null;
            LECDefinitions.Justification lo = (LECDefinitions.Justification)pe.Value;

            // Image names give the vertical then the horizontal place: Baseline maps to
            // stringbottomleft and VertCenter to stringcenterleft, so baseline values use the
            // bottom images and vertical-center values the center images.
            switch(lo)
            {
                case LECDefinitions.Justification.Left:
                    bitmap = MarkerLib.NET.Properties.Resources.colorwhite;
                    break;
                case LECDefinitions.Justification.HorizCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.stringcenter;
                    break;
                case LECDefinitions.Justification.Baseline:
                    bitmap = MarkerLib.NET.Properties.Resources.stringbottomleft;
                    break;
                case LECDefinitions.Justification.VertCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.stringcenterleft;
                    break;
                case LECDefinitions.Justification.Top:
                    bitmap = MarkerLib.NET.Properties.Resources.stringtopleft;
                    break;
                case LECDefinitions.Justification.TopCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.stringtopcenter;
                    break;
                case LECDefinitions.Justification.TopRight:
                    bitmap = MarkerLib.NET.Properties.Resources.stringtopright;
                    break;
                case LECDefinitions.Justification.VertCenterRight:
                    bitmap = MarkerLib.NET.Properties.Resources.stringcenterright;
                    break;
                case LECDefinitions.Justification.BaselineRight:
                    bitmap = MarkerLib.NET.Properties.Resources.stringbottomright;
                    break;
                case LECDefinitions.Justification.BaselineCenter:
                    bitmap = MarkerLib.NET.Properties.Resources.stringbottomcenter;
                    break;
            }
            // Enum members not listed in the switch leave bitmap null and are drawn as nothing.
            if (bitmap == null)
            {
                return;
            }

            // Drawing into pe.Bounds stretches the image to the swatch rectangle whatever its
            // pixel size.
            pe.Graphics.DrawImage(bitmap, pe.Bounds);
            bitmap.Dispose();
        }
    }
}
