/*
 * Reports edit style None for every context, so bound properties show no drop-down or dialog
 * button.
 */
using System.Drawing.Design;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    public class DisableEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
