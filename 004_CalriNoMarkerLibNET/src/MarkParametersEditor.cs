/*
 * Shows a colour swatch for mark parameters in the property grid when the parent LECMark uses
 * pens. GetPaintValueSupported decides this from the instance being edited, and PaintValue fills
 * the cell with the entry's ScreenColor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    public class MarkParametersEditor : System.Drawing.Design.UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Both branches need the parent object to be an LECMark with UsePens true. Any other
            // instance or parent, or a null context, gives false and no swatch.
            if (context != null && context.Instance != null)
            {
                if (context.Instance is MarkParametersCollection)
                {
                    MarkParametersCollection mpc = context.Instance as MarkParametersCollection;
                    LECMark mark = mpc.ParentObject as LECMark;
                    if(mark != null && mark.UsePens == true){
                        return true;
                    }
                }
                else if (context.Instance is MarkParameters)
                {
                    MarkParameters mp = context.Instance as MarkParameters;
                    LECMark mark = mp.ParentObject as LECMark;
                    if (mark != null && mark.UsePens == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            MarkParameters mp = e.Value as MarkParameters;
            if (mp != null)
            {
                // The whole cell bounds are filled with the screen colour, so the swatch is a
                // solid block.
                e.Graphics.FillRectangle(new SolidBrush(mp.ScreenColor), e.Bounds);
                return;
            }

            // Values that are not MarkParameters fall back to the base painting.
            base.PaintValue(e);
            return;
        }
    }
}
