using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo;
using CalriNo.MarkerLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Class that edits the JobSelectionCollection
	/// </summary>
	public class JobSelectionCollectionEditor : UITypeEditor
	{
		/// <summary>
		/// the editor service used to show the dialog
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;

        /// <summary>
        /// The collection editor form
        /// </summary>
        private BaseCollectionEditorForm bcef = null;

        /// <summary>
        /// Initial collection version
        /// </summary>
        private JobSelectionCollection originalcollection = null;

        /// <summary>
        /// working copy of the Job selection items
        /// </summary>
        private JobSelectionCollection clonedcollection = null;

        /// <summary>
        /// We need at least one item entry, normally a track selection
        /// </summary>
        private int minimumItemCount = 1;

        /// <summary>
        /// Edits the value
        /// </summary>
        /// <param name="context">context of the edit, contains the object this property editor belongs to</param>
        /// <param name="provider">Can provide an IWindowsFormsService object</param>
        /// <param name="value">the collection to edit</param>
        /// <returns>new value for the property, fully readable for all objects involved</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an owning instance or a service provider the dialog cannot be
            // shown, so the value goes back unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            originalcollection = value as JobSelectionCollection;
            if (originalcollection == null)
            {
                return value;
            }

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
            {
                return value;
            }

            // All edits go to this copy, so Cancel can return the original with no changes in it.
            this.clonedcollection = originalcollection.Clone();

            bcef = new BaseCollectionEditorForm();
            bcef.StartPosition = FormStartPosition.CenterParent;
			bcef.Size = CalriNo.MarkerLib.NET.Properties.Settings.Default.JobSelectionCollectionEditorSize;
            bcef.Text = LocStr.GetLocStr(4262);
            bcef.CollectionListLabel = LocStr.GetLocStr(4263);
            // The items can only be edited here. Adding, removing and reordering are hidden, so
            // only the property-change and close handlers are attached.
            bcef.AddButtonVisible = false;
            bcef.RemoveButtonVisible = false;
            bcef.UpDownButtonsVisible = false;
            // The tree shows item labels without automatic index numbers.
            bcef.AutoIndexItemsInTreeView = false;
            bcef.SetCollection(this.clonedcollection);
            if (clonedcollection.Count > 0)
            {
                bcef.SelectedObjects = new object[] { clonedcollection[0] };
            }

            bcef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);

            // if the users changes settings in the property grid, chances are that some of those 
            // settings have dependencies on other settings. The events in the property grid
            // won't pickup those automatic changes, only the user inputs. So after each property change, update
            // the visible and readonly status of properties
            DialogResult dr = edSvc.ShowDialog(bcef);

            // save user setup
			CalriNo.MarkerLib.NET.Properties.Settings.Default.JobSelectionCollectionEditorSize = bcef.Size;
						
            // Only OK gives the edited copy back; any other result keeps the original object.
            if (dr == DialogResult.OK)
            {
                return this.clonedcollection;
            }

            return originalcollection;
        }

        /// <summary>
        /// Get the edit style
        /// </summary>
        /// <param name="context"></param>
        /// <returns>Always modal</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Handler of the PropertyValueChanged event
        /// </summary>
        /// <param name="s">sender</param>
        /// <param name="e">event args</param>
        private void bcef_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Every item is refreshed and the labels are always rebuilt, because here any property
            // can change a label.
            foreach (JobSelection ls in this.clonedcollection)
            {
                ls.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { ls }, null, string.Empty));
            }
            bcef.RefreshTreeViewLabels(this.clonedcollection);
        }

        /// <summary>
        /// the form is closed, unregister events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }
    }
}
