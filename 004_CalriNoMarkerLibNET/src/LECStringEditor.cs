/*
 * Opens a modal string editor form for string properties of LECBase instances and returns the text
 * the form yields. EditValue runs its checks in order: context, property type, owner type and then
 * the editor service. At the first failed check it hands back the incoming value unchanged. Only
 * when all checks pass does it lock the form to a font face or a barcode code type and show it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This class is a replacement for the default string editor to limit the string 
    /// handling to a single line only.
    /// </summary>
    public class LECStringEditor : UITypeEditor
    {
        /// <summary>
        /// Fetched from the provider on each EditValue call and kept in this field for that call.
        /// </summary>
        IWindowsFormsEditorService edSvc;
        BaseStringEditorForm stringEditorForm;

        private class clbItem
        {
            string str;
            LECDefinitions.LECFontStyle value;
            string tooltip;

            public clbItem(string str, LECDefinitions.LECFontStyle value, string tooltip)
            {
                this.str = str;
                this.value = value;
                this.tooltip = tooltip;
            }

            public LECDefinitions.LECFontStyle Value
            {
                get { return value; }
            }

            public string Tooltip
            {
                get { return tooltip; }
            }

            public override string ToString()
            {
                return str;
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Test if the incoming parameters are valid
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            //Only deal with string properties
            if (context.PropertyDescriptor.PropertyType != typeof(string))
            {
                return value;
            }

            // The owner is checked as LECBase before the cast, so the form below is only built for
            // LECBase instances.
            LECBase owner = null;
            
            if (!(context.Instance is LECBase))
            {
                return value;
            }
            owner = context.Instance as LECBase;
            
            //Get the Windows Forms Editor Service
            edSvc = (IWindowsFormsEditorService)provider.GetService(
              typeof(IWindowsFormsEditorService));
            if (edSvc == null)
            {
                return value;
            }

            //Display the string editor form
            stringEditorForm = new BaseStringEditorForm(owner);

            // A font owner locks the form to its face name. Every other LECBase owner is treated
            // as a barcode and locks the form to its code type.
            if (owner is LECFont)
            {
                stringEditorForm.EditingMode = BaseStringEditorForm.EditMode.FontLocked;
                stringEditorForm.FaceName = (owner as LECFont).FaceName;
            }
            else
            {
                stringEditorForm.EditingMode = BaseStringEditorForm.EditMode.BarcodeLocked;
                stringEditorForm.CodeType = (owner as LECBarcode).CodeType;
            }

            // The form starts from the current text. A value that is not a string reaches SetText
            // as null, because the as cast yields null.
            stringEditorForm.SetText(value as string);
            
            edSvc.ShowDialog(stringEditorForm);
            
            // Only Cancel keeps the old value. Any other dialog result returns the form's text.
            if (stringEditorForm.DialogResult == DialogResult.Cancel) { return value; }

            return stringEditorForm.GetText();

        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }
    }
}
