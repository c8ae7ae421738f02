/*
 * Declares a collection editor that opens no editing UI, so the property grid shows no button or
 * drop-down.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CalriNo;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
    public class FacetCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

    }
}
