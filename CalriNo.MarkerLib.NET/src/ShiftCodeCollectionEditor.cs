/*
 * Opens a modal editor for a ShiftCodeCollection in which codes can be added, cloned, removed,
 * reordered and their properties changed. Every change goes to a clone of the collection. The
 * button handlers change that clone and then reload it into the form, and the clone is returned
 * only when the dialog closes with OK. The dialog size is restored from a settings value and saved
 * back when the dialog closes. Handlers are attached before ShowDialog and detached in the
 * FormClosed handler.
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
    public class ShiftCodeCollectionEditor : UITypeEditor
    {
        /// <summary>
        /// Items at indexes below this count cannot be removed; with 1, the first shift code always
        /// stays.
        /// </summary>
        int minimumItemCount = 1;

        IWindowsFormsEditorService edSvc = null;
        BaseCollectionEditorForm bcef = null;
        /// <summary>
        /// Returned as-is when the dialog is cancelled.
        /// </summary>
        ShiftCodeCollection originalcollection = null;
        /// <summary>
        /// Shared by all the handlers as the collection they change; it is returned on OK.
        /// </summary>
        ShiftCodeCollection clonedcollection = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            originalcollection = value as ShiftCodeCollection;
            if (originalcollection == null)
                return value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            // Cloning first keeps the caller's collection untouched until the user confirms.
            clonedcollection = originalcollection.Clone();

            bcef = new BaseCollectionEditorForm();
            bcef.StartPosition = FormStartPosition.CenterParent;
            bcef.Size = Properties.Settings.Default.ShiftCodeCollectionEditorSize;
            bcef.Text = LocStr.GetLocStr(3748);
            bcef.CollectionListLabel = LocStr.GetLocStr(3749);
            bcef.AddButtonText = LocStr.GetLocStr(3750);
            bcef.CloneButtonText = LocStr.GetLocStr(4091);
            bcef.SetCollection(clonedcollection);
            // Selects the first code so the property grid is not blank when the dialog opens.
            if (clonedcollection.Count > 0)
                bcef.SelectedObjects = new object[] { clonedcollection[0] };

            // Add collection specific event handlers
            bcef.AddButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.CloneButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_CloneButtonClick);
            bcef.RemoveButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);

            DialogResult dr = edSvc.ShowDialog(bcef);
            // Saves the size whether the dialog was confirmed or cancelled.
            Properties.Settings.Default.ShiftCodeCollectionEditorSize = bcef.Size;

            if (dr == DialogResult.OK)
                return clonedcollection;
            else 
                return originalcollection;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool updattetreeviewlabels = false;

            // Tree labels are rebuilt only when the changed property's label matches this
            // localized string.
            if (e.ChangedItem.Label.Equals(LocStr.GetLocStr(219)))
                updattetreeviewlabels = true;

            // Every code re-evaluates its browsable properties, not just the edited one.
            foreach (ShiftCode shiftcode in clonedcollection)
                shiftcode.ManageBrowsableProps(new LECPropertyEventArgs(new Object[] { shiftcode }, null, string.Empty));

            if (updattetreeviewlabels == true)
                bcef.RefreshTreeViewLabels(clonedcollection);
        }

        private void bcef_AddButtonClick(object sender, object[] items, EventArgs e)
        {
            // The new code gets the collection's parent object, the same owner the existing codes
            // have.
            ShiftCode sc = new ShiftCode(clonedcollection.ParentObject);
            clonedcollection.Add(sc);

            // SetCollection reloads the whole list, and the new code is then selected so it can be
            // edited at once.
            bcef.SetCollection(clonedcollection);            
            bcef.SelectedObjects = new object[] { sc };
        }

        private void bcef_CloneButtonClick(object sender, object[] items, EventArgs e)
        {
            ShiftCode sc = null;
            // Clones only when exactly one shift code is selected; with no selection or several,
            // this falls back to adding a blank code.
            if (items != null && items.Length == 1 && items[0] != null && items[0] is ShiftCode)
                sc = (items[0] as ShiftCode).Clone(clonedcollection.ParentObject);
            else 
                sc = new ShiftCode(clonedcollection.ParentObject);

            clonedcollection.Add(sc);

            bcef.SetCollection(clonedcollection);            
            bcef.SelectedObjects = new object[] { sc };

        }

        private void bcef_RemoveButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;

            // Removes the selected codes one by one, so indexes shift as it goes. With codes at
            // indexes 0 and 1 selected, index 0 is kept because it is below minimumItemCount, and
            // index 1 is removed.
            foreach (ShiftCode sc in items)
            {
                if (sc != null && clonedcollection.IndexOf(sc) >= minimumItemCount)
                {
                        clonedcollection.Remove(sc);
                }
            }

            bcef.SetCollection(clonedcollection);
        }

        private void bcef_UpButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;
            if (items.Length != 1) return;
            ShiftCode sc = items[0] as ShiftCode;
            if (sc == null) return;

            // Moving the first code gives -1, which is clamped to 0, so it stays in place.
            int i = clonedcollection.IndexOf(sc) - 1;
            if (i < 0)
                i = 0;

            clonedcollection.Remove(sc);
            clonedcollection.Add(sc, i);

            bcef.RefreshCollection(clonedcollection);  
        }

        private void bcef_DownButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) return;
            if (items.Length != 1) return;
            ShiftCode sc = items[0] as ShiftCode;
            if (sc == null) return;

            // With three codes and the middle one selected, i = 2, which equals Count - 1, so the
            // code is reinserted at index 2, the end.
            int i = clonedcollection.IndexOf(sc) + 1;
            if (i >= clonedcollection.Count - 1)
                i = clonedcollection.Count - 1;


            // Removing the code before reinserting it keeps it from appearing twice.
            clonedcollection.Remove(sc);
            clonedcollection.Add(sc, i);

            // RefreshCollection is used here instead of SetCollection because the members are
            // unchanged and only their order differs.
            bcef.RefreshCollection(clonedcollection);
        }

        /// <summary>
        /// Detaches the handlers attached in EditValue so the closed form stops calling into this
        /// editor.
        /// </summary>
        void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            bcef.AddButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.RemoveButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }

    }
}
