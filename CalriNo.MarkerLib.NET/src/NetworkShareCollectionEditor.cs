/*
 * Opens a modal collection editor for a NetworkShareCollection in which the add, remove and
 * up/down buttons are hidden, so only the properties of existing shares can be changed. All edits
 * go to a clone, which is returned only when the dialog closes with OK; otherwise the original
 * collection comes back. The dialog's size is read from and written back to a settings value. The
 * handlers attached before the dialog opens are detached when it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
    public class NetworkShareCollectionEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc = null;
        BaseCollectionEditorForm bcef = null;
        /// <summary>
        /// Holds the value passed to EditValue; it is returned on cancel.
        /// </summary>
        NetworkShareCollection originalcollection = null;
        /// <summary>
        /// Holds the working copy the dialog changes; it is returned on OK.
        /// </summary>
        NetworkShareCollection clonedcollection = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            originalcollection = value as NetworkShareCollection;
            if (originalcollection == null)
                return value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            clonedcollection = originalcollection.Clone();

            bcef = new BaseCollectionEditorForm();
            bcef.StartPosition = FormStartPosition.CenterParent;
            bcef.Size = Properties.Settings.Default.LayerCollectionEditorSize;
            // Tree view entries are not given automatic index numbers.
            bcef.AutoIndexItemsInTreeView = false;
            bcef.AddButtonVisible = false;
            bcef.RemoveButtonVisible = false;
            bcef.UpDownButtonsVisible = false;
            bcef.Text = LocStr.GetLocStr(4289);
            bcef.CollectionListLabel = LocStr.GetLocStr(4290);

            bcef.SetCollection(clonedcollection);
            if (clonedcollection.Count > 0)
                bcef.SelectedObjects = new object[] { clonedcollection[0] };

            // Add collection specific event handlers
            bcef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);

            DialogResult dr = edSvc.ShowDialog(bcef);
            // Saves the size whether the dialog was confirmed or cancelled.
            Properties.Settings.Default.LayerCollectionEditorSize = bcef.Size;

            if (dr == DialogResult.OK)
                return clonedcollection;
            else 
                return originalcollection;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        /// <summary>
        /// After any property change, every share re-evaluates which of its properties are
        /// browsable, because a change to one value can show or hide others.
        /// </summary>
        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool updattetreeviewlabels = false;

            // Tree labels are rebuilt only when the changed property's label matches this
            // localized string, the one a tree entry's text depends on.
            if (e.ChangedItem.Label.Equals(LocStr.GetLocStr(4210)))
                updattetreeviewlabels = true;

            foreach (LECNetworkShare pane in clonedcollection)
                pane.ManageBrowsableProps(new LECPropertyEventArgs(new Object[] { pane }, null, string.Empty));

            if (updattetreeviewlabels == true)
                bcef.RefreshTreeViewLabels(clonedcollection);
        }

        /// <summary>
        /// Detaches both handlers so the editor and the form no longer reference each other once
        /// the dialog is gone.
        /// </summary>
        void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }
    }
}
