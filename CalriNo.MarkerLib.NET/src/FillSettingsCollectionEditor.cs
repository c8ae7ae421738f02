/*
 * Declares an editor whose only override reports no edit style, so a property grid shows no button
 * or drop-down for it.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo;
using CalriNo.MarkerLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public class FillSettingsCollectionEditor : UITypeEditor
	{
		/// <summary>
		/// Get the edit style
		/// </summary>
		/// <param name="context"></param>
		/// <returns>Always none</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// With None, the grid offers no way to open an editor.
			return UITypeEditorEditStyle.None;
		}
	}
}
