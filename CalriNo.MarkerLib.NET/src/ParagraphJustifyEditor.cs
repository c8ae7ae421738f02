/*
 * Shows a paragraph alignment picture beside SimpleJustification values in the property grid; it
 * paints only and offers no editing. PaintValue maps Centered, Left and Right to resource images,
 * scales the image into the cell and disposes it.
 */
using System.Drawing;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public class ParagraphJustifyEditor : UITypeEditor 
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        public override void PaintValue(PaintValueEventArgs pe)
        {
            // Non-SimpleJustification values are not painted.
            if (!(pe.Value is LECDefinitions.SimpleJustification ))
            {
                return;
            }

            Bitmap bitmap = null;
            LECDefinitions.SimpleJustification lo = (LECDefinitions.SimpleJustification)pe.Value;

            switch (lo)
            {
                case LECDefinitions.SimpleJustification.Centered:
                    bitmap = MarkerLib.NET.Properties.Resources.paragraphcenter;
                    break;
                case LECDefinitions.SimpleJustification.Left:
                    bitmap = MarkerLib.NET.Properties.Resources.paragraphleft;
                    break;
                case LECDefinitions.SimpleJustification.Right:
                    bitmap = MarkerLib.NET.Properties.Resources.paragraphright;
                    break;
            }
            // Any other enum value leaves bitmap null, so the cell stays blank.
            if (bitmap == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bitmap, pe.Bounds);
            bitmap.Dispose();
        }
    }
}
