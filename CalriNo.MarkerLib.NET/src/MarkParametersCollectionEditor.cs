/*
 * Edits a MarkParametersCollection in a modal BaseCollectionEditorForm while working only on a
 * clone, so the caller's collection changes only when the dialog ends with OK. EditValue clones
 * the collection, sets up the form with localized texts and the saved size, wires the form's
 * events to the handlers here and shows it. The handlers change clonedcollection and push it back
 * into the form, and bcef_FormClosed detaches them all. The add, remove and reorder buttons are
 * hidden, yet their handlers stay wired.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    public class MarkParametersCollectionEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc = null;
        private BaseCollectionEditorForm bcef;
        private MarkParametersCollection originalcollection;
        private MarkParametersCollection clonedcollection;
        /// <summary>
        /// Items at an index below this count cannot be removed; with 1 the first item always
        /// stays, which also leaves bcef_AddButtonClick an item to clone.
        /// </summary>
        private int minimumItemCount = 1;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            originalcollection = value as MarkParametersCollection;
           
            // Values that are not a MarkParametersCollection, including null, are returned
            // untouched.
            if (originalcollection == null)
            {
                return value;
            }

            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (this.edSvc == null)
            {
                return value;
            }

            clonedcollection = originalcollection.Clone();
            
            bcef = new BaseCollectionEditorForm();
            bcef.StartPosition = FormStartPosition.CenterParent;
            bcef.Size = MarkerLib.NET.Properties.Settings.Default.MarkParametersCollectionEditorSize;
            bcef.Text = LocalizedStrings.LocStr.GetLocStr(3820);
            bcef.CollectionListLabel = LocalizedStrings.LocStr.GetLocStr(3821);
            bcef.AddButtonVisible = false;
            bcef.RemoveButtonVisible = false;
            bcef.UpDownButtonsVisible = false;
            bcef.SetCollection(clonedcollection);
            // Selects the first item when there is one; an empty collection opens with nothing
            // selected.
            if (clonedcollection.Count > 0)
            {
                bcef.SelectedObjects = new object[] { clonedcollection[0] };
            }
            bcef.AddButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.RemoveButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick += new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);
            DialogResult result = edSvc.ShowDialog(bcef);
            // The size is written back whether or not the dialog was accepted, so the next call
            // reads back the size the user left.
            MarkerLib.NET.Properties.Settings.Default.MarkParametersCollectionEditorSize = bcef.Size;
            if (result == DialogResult.OK)
            {
                return this.clonedcollection;
            }
            else
            {
                return this.originalcollection;
            }
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// After any property change each item in the clone re-runs ManageBrowsableProps with
        /// itself as the only target; tree labels are refreshed only when the changed row's label
        /// equals localized string 219.
        /// </summary>
        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool bNameChanged = false;
            if (e.ChangedItem.Label.Equals(LocalizedStrings.LocStr.GetLocStr(219)))
            {
                bNameChanged = true;
            }
            foreach (MarkParameters mp in clonedcollection)
            {
                mp.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { mp }, null, string.Empty));
            }
            if (bNameChanged)
            {
                bcef.RefreshTreeViewLabels(clonedcollection);
            }
        }

        private void bcef_AddButtonClick(object sender, object[] items, EventArgs e)
        {
            // A new item copies the first item when one exists, otherwise it is built on the
            // collection's ParentObject; the form is then reloaded with the new item selected.
            MarkParameters fp = null;

            if (clonedcollection.Count > 0)
            {
                fp = clonedcollection[0].Clone();
            }
            else
            {
                fp = new MarkParameters(clonedcollection.ParentObject);
            }
            clonedcollection.Add(fp);
            bcef.SetCollection(clonedcollection);
            bcef.SelectedObjects = new object[] { fp };

        }
        private void bcef_RemoveButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null)
            {
                return;
            }
            // Each selected item is removed only when its index is at least minimumItemCount, so
            // the first item survives; null entries and items not found (index -1) are skipped.
            // Indexes are read afresh each pass, after earlier removals.
            foreach (MarkParameters fp in items)
            {
                if (fp != null)
                {
                    if (clonedcollection.IndexOf(fp) >= minimumItemCount)
                    {
                        clonedcollection.Remove(fp);
                    }
                }
            }
            bcef.SetCollection(clonedcollection);
        }
        private void bcef_UpButtonClick(object sender, object[] items, EventArgs e)
        {
            // Items should be one and only one...
            if (items == null)
            {
                return;
            }
            if (items.Length != 1)
            {
                return;
            }
            MarkParameters fp = items[0] as MarkParameters;
            if (fp == null)
            {
                return;
            }
            // Moving up: an item at index 2 is removed and re-added at 1; one already at 0 stays
            // at 0 because the target is clamped.
            int index = clonedcollection.IndexOf(fp) - 1;
            if (index < 0)
            {
                index = 0;
            }
            clonedcollection.Remove(fp);
            clonedcollection.Add(fp, index);
            bcef.RefreshCollection(clonedcollection);

        }
        private void bcef_DownButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null)
            {
                return;
            }
            // As in the up handler, nothing moves unless exactly one MarkParameters is selected.
            if (items.Length != 1)
            {
                return;
            }
            MarkParameters fp = items[0] as MarkParameters;
            if (fp == null)
            {
                return;
            }
            // The target is clamped to the last index. With 3 items, the item at 0 moves to 1,
            // while items at 1 or 2 get target 2, which after removal leaves 2 items, so they are
            // re-added at the end.
            int index = clonedcollection.IndexOf(fp) + 1;
            if (index >= clonedcollection.Count - 1)
            {
                index = clonedcollection.Count - 1;
            }
            clonedcollection.Remove(fp);
            clonedcollection.Add(fp, index);
            bcef.RefreshCollection(clonedcollection);
        }
        private void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes every handler that EditValue attached, including this one, so the closed
            // form's events no longer refer back to this editor.
            bcef.AddButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.RemoveButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick -= new BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);

        }
    }
}
