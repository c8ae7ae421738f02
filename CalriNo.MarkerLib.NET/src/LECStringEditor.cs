/*
 * Opens a modal text-editing form for string properties of LECBase objects and returns the edited
 * text. EditValue checks the context, property type and instance, fetches the Windows Forms editor
 * service, builds the form around the object and locks it to font or barcode mode before showing
 * it. A cancelled dialog leaves the value as it was. The nested clbItem type pairs a display
 * string with a font style and a tooltip.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System;

namespace CalriNo.MarkerLib.NET
{
    public class LECStringEditor : UITypeEditor
    {
        /// <summary>
        /// Its ToString returns the display string, so a list control shows that text while Value
        /// and Tooltip carry the rest.
        /// </summary>
        private class clbItem
        {
            private string str;
            private LECDefinitions.LECFontStyle value;
            private string tooltip;

            public clbItem(string str, LECDefinitions.LECFontStyle value, string tooltip)
            {
                this.str = str;
                this.value = value;
                this.tooltip = tooltip;
            }
            public LECDefinitions.LECFontStyle Value
            {
                get { return this.value; }
            }
            public string Tooltip
            {
                get
                {
                    return this.tooltip;
                }
            }
            public override string ToString()
            {
                return this.str;
            }
        }

        /// <summary>
        /// Kept in a field so ValueChanged can close a drop-down through the same service that
        /// EditValue obtained.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        private BaseStringEditorForm stringEditorForm;

        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Each guard below returns the incoming value untouched, so the grid sees no change
            // when editing cannot go ahead.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }
            if (context.PropertyDescriptor.PropertyType != typeof(string))
            {
                return value;
            }
            LECBase lecobject = null;
            if (!(context.Instance is LECBase))
            {
                return value;
            }
            lecobject = context.Instance as LECBase;
            this.edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (this.edSvc == null)
            {
                return value;
            }
            stringEditorForm = new BaseStringEditorForm(lecobject);

            // Font instances lock the form to font mode and pass their face name; every other
            // LECBase reaching here is cast to LECBarcode and its code type is passed in.
            if (lecobject is LECFont)
            {
                stringEditorForm.EditingMode = BaseStringEditorForm.EditMode.FontLocked;
                stringEditorForm.FaceName = (lecobject as LECFont).FaceName;
            }
            else
            {
                stringEditorForm.EditingMode = BaseStringEditorForm.EditMode.BarcodeLocked;
                stringEditorForm.CodeType = (lecobject as LECBarcode).CodeType;
            }

            stringEditorForm.SetText(value as string);
            edSvc.ShowDialog(stringEditorForm);
            
            // Only Cancel keeps the old value; any other dialog result returns the form's text.
            if (stringEditorForm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return value;
            }

            return stringEditorForm.GetText();
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }

    }
}
