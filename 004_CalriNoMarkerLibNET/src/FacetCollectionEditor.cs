using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using LECLibrary;
using LecCommonUIFormLibrary;
using CalriNo;
using LecCommonUIFormLibrary.TreeViewItemTypes;
using LECCommonUIObjects.Collections;
using CalriNo.MarkerLib.NET;
using CalriNo.MarkerLib.NET.Collections;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This editor returns EditStyle None, so the grid shows no button or drop-down for the
    /// property.
    /// </summary>
    public class FacetCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

    }
}
