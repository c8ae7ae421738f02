/*
 * Edits a MarkParametersCollection in a modal collection form that works on a clone, so the
 * original is only replaced when the dialog ends with OK. EditValue fills the shared fields (the
 * form, the original and the clone) that the button and property handlers then use. The form size
 * is read from the settings and written back on each call. The add, remove and move handlers
 * change the clone and reload the form, and the FormClosed handler detaches all six handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public class MarkParametersCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        IWindowsFormsEditorService edSvc;
        BaseCollectionEditorForm bcef;

        /// <summary>
        /// Both are reset on each EditValue call. The handlers below only ever change the clone,
        /// never the original.
        /// </summary>
        MarkParametersCollection originalcollection;
        MarkParametersCollection clonedcollection;

        /// <summary>
        /// Index below which entries are not removed: with 1, the remove handler never deletes the
        /// entry at index 0.
        /// </summary>
        int minimumItemCount = 1;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Test if the incoming parameters are valid
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            //Only deal with valid value properties
            originalcollection = value as MarkParametersCollection;
            if (originalcollection == null)
            {
                return value;
            }

            //Get the Windows Forms Editor Service
            edSvc = (IWindowsFormsEditorService)provider.GetService(
              typeof(IWindowsFormsEditorService));
            if (edSvc == null)
            {
                return value;
            }

            // Edits go to this copy. Any result other than OK returns originalcollection, which
            // drops those edits.
            clonedcollection = originalcollection.Clone();

            //Display the collection editor form
            bcef = new BaseCollectionEditorForm();
            bcef.StartPosition = FormStartPosition.CenterParent;
            bcef.Size = CalriNo.MarkerLib.NET.Properties.Settings.Default.MarkParametersCollectionEditorSize;
            bcef.Text = LocStr.GetLocStr(3820);
            bcef.CollectionListLabel = LocStr.GetLocStr(3821);

            // These three buttons are hidden, although their click handlers are still attached
            // below.
            bcef.AddButtonVisible = false;
            bcef.RemoveButtonVisible = false;
            bcef.UpDownButtonsVisible = false;
            bcef.SetCollection(clonedcollection);
            // An empty clone leaves the selection unset, since there is no element at index 0 to
            // select.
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

            DialogResult dr = edSvc.ShowDialog(bcef);

            // Stored whatever the dialog result, so the next call opens the form at the size it
            // was left at.
            CalriNo.MarkerLib.NET.Properties.Settings.Default.MarkParametersCollectionEditorSize = bcef.Size;

            if (dr == DialogResult.OK)
            {
                return clonedcollection;
            }

            return originalcollection;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Any property change re-runs ManageBrowsableProps on every entry in the clone, each with
        /// itself as the only target. The tree labels are redrawn only when the changed item's
        /// label equals localized string 219.
        /// </summary>
        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            bool labelchanged = false;
            if (e.ChangedItem.Label.Equals(LocStr.GetLocStr(219)))
            {   //PowerScale
                labelchanged = true;
            }

            foreach (MarkParameters mp in clonedcollection)
            {
                mp.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { mp }, null, string.Empty));
            }
            
            if (labelchanged)
            {
                bcef.RefreshTreeViewLabels(clonedcollection);
            }
        }

        /// <summary>
        /// The new entry copies the first entry when there is one; otherwise it is built fresh with
        /// the collection's parent. It is then appended, the form is reloaded and the new entry is
        /// selected.
        /// </summary>
        private void bcef_AddButtonClick(object sender, object[] items, EventArgs e)
        {
            MarkParameters mp = null;
            if (clonedcollection.Count > 0)
            {
                mp = clonedcollection[0].Clone();
            }
            else
            {
                mp = new MarkParameters(clonedcollection.ParentObject);
            }
            clonedcollection.Add(mp);
            bcef.SetCollection(clonedcollection);

            bcef.SelectedObjects = new object[] { mp };
        }

        private void bcef_RemoveButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) { return; }
            foreach (MarkParameters mp in items)
            {
                if (mp != null)
                {
                    // The entry at index 0 is kept. For example, removing a and b from [a, b, c]
                    // deletes only b. Each index is read at its own step, so earlier removals
                    // shift later entries down.
                    if (clonedcollection.IndexOf(mp) >= this.minimumItemCount)
                    {
                        clonedcollection.Remove(mp);
                    }
                }
            }
            bcef.SetCollection(clonedcollection);
        }

        void bcef_UpButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) { return; }
            if (items.Length != 1) { return; } //we handle only one MP at a time
            MarkParameters mp = items[0] as MarkParameters;
            if (mp == null) { return; }

            // Moves one index lower, clamped at 0: index 2 goes to 1, and index 0 stays at 0. The
            // entry is removed first and then added at that index.
            int objectlocation = clonedcollection.IndexOf(mp) - 1;
            if (objectlocation < 0) { objectlocation = 0; }
            clonedcollection.Remove(mp);
            clonedcollection.Add(mp, objectlocation);
            bcef.RefreshCollection(clonedcollection);
        }

        void bcef_DownButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null) { return; }
            if (items.Length != 1) { return; } //we handle only one MP at a time
            MarkParameters mp = items[0] as MarkParameters;
            if (mp == null) { return; }

            // Moves one index higher, clamped at Count - 1, where Count is taken before removal.
            // In a list of 3, index 0 goes to 1, and index 1 or 2 both go to 2.
            int objectlocation = clonedcollection.IndexOf(mp) + 1;
            if (objectlocation >= clonedcollection.Count - 1) { objectlocation = clonedcollection.Count - 1; }
            clonedcollection.Remove(mp);
            clonedcollection.Add(mp, objectlocation);
            bcef.RefreshCollection(clonedcollection);
        }

        /// <summary>
        /// Detaches every handler that EditValue attached, this one included, so the closed form
        /// keeps no delegates pointing back at this editor.
        /// </summary>
        private void bcef_FormClosed(object sender, FormClosedEventArgs e)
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
