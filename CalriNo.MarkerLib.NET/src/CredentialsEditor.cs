/*
 * Validates the grid context, the value's type and the editor service in that order, and any
 * failed check returns the value passed in. The clone is stored in a field but never handed back,
 * so the grid keeps the credentials object it already had.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Modal editor for LogonCredentials. EditValue makes a clone but shows no dialog, and always
    /// returns the original instance.
    /// </summary>
    public class CredentialsEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc = null;
        BaseCollectionEditorForm bcef = null;
        LogonCredentials originalcredentials = null;
        LogonCredentials clonedcredentials = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;
            
            // A non-LogonCredentials value, including null, is returned as it is.
            originalcredentials = value as LogonCredentials;
            if (originalcredentials == null)
                return value;

            // The service is looked up only after the type check, so a value of the wrong type
            // returns without querying the provider.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            clonedcredentials = originalcredentials.Clone();

            return originalcredentials;
        } 

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {

        }


        void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removal works with new delegate instances because delegates compare equal by target
            // and method.
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }

    }
}
