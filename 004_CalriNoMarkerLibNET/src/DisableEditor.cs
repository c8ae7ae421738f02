/*
 * Makes the property grid show no edit button or drop-down for the property, because the edit
 * style returned is None.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    public class DisableEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
