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
	/// <summary>
	/// Has no dialog of its own and returns None, so a property grid offers no edit button for
	/// outline settings through this type.
	/// </summary>
	public class OutlineSettingsCollectionEditor : UITypeEditor
	{
		/// <summary>
		/// Gets the edit style. There shoutl not be any edit style, this editor does not register itself
		/// with classes as the editor for OutlineSettings. It is only referenced in specific other 
		/// UITypeEditors (LECFrame, LECRotatoryFrame, ...)
		/// </summary>
		/// <param name="context"></param>
		/// <returns>Always none</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// None keeps the grid from showing a button, since this class does not override
			// EditValue.
			return UITypeEditorEditStyle.None;
		}
	}
}
