/*
 * Paints a colour swatch for MarkParameters values in the property grid, but only when the owning
 * LECMark uses pens. GetPaintValueSupported finds that mark through the ParentObject of either a
 * MarkParametersCollection or a single MarkParameters, and PaintValue fills the cell with
 * ScreenColor.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    public class MarkParametersEditor : UITypeEditor 
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // A null context, another instance type, a parent that is not an LECMark, or UsePens
            // off all give false.
            if (context != null && context.Instance != null)
            {
                if (context.Instance is MarkParametersCollection)
                {
                    MarkParametersCollection mpc = context.Instance as MarkParametersCollection;
                    LECMark mark = mpc.ParentObject as LECMark;
                    if (mark != null && mark.UsePens)
                    {
                        return true;
                    }
                }
                else if (context.Instance is MarkParameters)
                {
                    MarkParameters mp = context.Instance as MarkParameters;
                    LECMark mark = mp.ParentObject as LECMark;
                    if (mark != null && mark.UsePens)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            MarkParameters params2 = e.Value as MarkParameters ;
            if (params2 != null)
            {
                e.Graphics.FillRectangle(new SolidBrush(params2.ScreenColor), e.Bounds);
            }
            else
            {
                // Values that are not MarkParameters fall back to the base painting.
                base.PaintValue(e);
            }
        }
    }
}
