/*
 * Edits a string property holding a folder path by opening a folder browser with new-folder
 * creation turned off. When the dialog ends with OK, the selected folder is returned; otherwise
 * the value passed in comes back unchanged.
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
    public class NetworkSharePathEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc = null;
        BaseCollectionEditorForm bcef = null;
        string originalpath = string.Empty;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            // Non-string values, including null, are returned without opening the dialog.
            originalpath = value as string;
            if (originalpath == null)
                return value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            using (System.Windows.Forms.FolderBrowserDialog folderbrowser = new System.Windows.Forms.FolderBrowserDialog())
            {
                folderbrowser.ShowNewFolderButton = false;
                // The folder browser is shown on its own, not through the editor service, even
                // though the service is looked up above.
                DialogResult dr = folderbrowser.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    originalpath = folderbrowser.SelectedPath;
                }
            }

            // Holds either the chosen folder or, after a cancel, the path passed in.
            return originalpath;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {

        }


        void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }

    }
}
