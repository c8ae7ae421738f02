using System;
using System.Collections.Generic;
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
	public class MotionDeviceCollectionEditor : UITypeEditor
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
        private MotionDeviceCollection originalcollection = null;

        /// <summary>
        /// working copy of the motion devices
        /// </summary>
        private MotionDeviceCollection clonedcollection = null; 

        /// <summary>
        /// the first motion device cannot be removed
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

            originalcollection = value as MotionDeviceCollection;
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
            // Uses the MotionAxis size setting, which is saved again under the same name after the
            // dialog closes.
            bcef.Size = CalriNo.MarkerLib.NET.Properties.Settings.Default.MotionAxisCollectionEditorSize;
            bcef.Text = LocStr.GetLocStr(4387);
            bcef.CollectionListLabel = LocStr.GetLocStr(4388);
            bcef.AddButtonText = LocStr.GetLocStr(4389);
            bcef.CloneButtonText = LocStr.GetLocStr(4390);
            bcef.SetCollection(clonedcollection);
            // An empty collection starts with nothing selected, since there is no first item.
            if (clonedcollection.Count > 0)
            {
                bcef.SelectedObjects = new object[] { clonedcollection[0] };
            }
            bcef.AddButtonClick += new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.CloneButtonClick += new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_CloneButtonClick);
            bcef.RemoveButtonClick += new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick += new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick += new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged += new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed += new FormClosedEventHandler(bcef_FormClosed);

            // if the users changes settings in the property grid, chances are that some of those 
            // settings have dependencies on other settings. The events in the property grid
            // won't pickup those automatic changes, only the user inputs. So after each property change, update
            // the visible and readonly status of properties
            DialogResult dr = edSvc.ShowDialog(bcef);

            CalriNo.MarkerLib.NET.Properties.Settings.Default.MotionAxisCollectionEditorSize = bcef.Size;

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
            bool updatetreeviewlabels = false;

            // check if name got changed
            if (e.ChangedItem.Label.Equals(LocStr.GetLocStr(219)))
            {
                updatetreeviewlabels = true;
            }


            // update browsable status of the property fields
            foreach (BaseMotionDevice md in this.clonedcollection)
            {
                md.ManageBrowsableProps();
            }

            // update tree view labels if needed
            if (updatetreeviewlabels == true)
            {
                bcef.RefreshTreeViewLabels(this.clonedcollection);
            }
        }

        /// <summary>
        /// Handles the event where the user clicks on the add item button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="items">arguments indicating which items are seleced</param>
        /// <param name="e">empty EventArgs object</param>
        private void bcef_AddButtonClick(object sender, object[] items, EventArgs e)
        {
            // Motion devices have no count limit; new ones are the base device type.
            BaseMotionDevice md = new BaseMotionDevice();
            this.clonedcollection.Add(md);
            bcef.SetCollection(this.clonedcollection);
            
            // focus onto the new item
            bcef.SelectedObjects = new object[] { md };
        }

        /// <summary>
        /// Handles the event where the user clicks on the clone item button
        /// Clones the motion device that is passed through the first argument
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="items">arguments indicating which items are seleced</param>
        /// <param name="e">empty EventArgs object</param>
        private void bcef_CloneButtonClick(object sender, object[] items, EventArgs e)
        {
            BaseMotionDevice md = null;

            // Only a single selected device is cloned; otherwise a new base device is added.
            if (items != null && items.Length == 1 && items[0] != null && items[0] is BaseMotionDevice)
            {
                // clone the motion device
                md = (items[0] as BaseMotionDevice).Clone();
            }
            else
            {
                md = new BaseMotionDevice();
            }

            this.clonedcollection.Add(md);
            bcef.SetCollection(this.clonedcollection);

            // focus onto the new item
            bcef.SelectedObjects = new object[] { md };
        }

        /// <summary>
        /// Handles the event where the user clicks on the remove item button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="items">arguments indicating which items are seleced</param>
        /// <param name="e">empty EventArgs object</param>
        private void bcef_RemoveButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null)
            {
                return;
            }

            // remove items included in the array of objects
            foreach (BaseMotionDevice o in items)
            {
                if (o != null)
                {
                    if (this.clonedcollection.IndexOf(o) >= this.minimumItemCount)
                    {
                        this.clonedcollection.Remove(o);
                    }
                }
            }

            bcef.SetCollection(this.clonedcollection);
        }

        /// <summary>
        /// Handles the event where the user clicks on the up item button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="items">arguments indicating which items are seleced</param>
        /// <param name="e">empty EventArgs object</param>
        private void bcef_UpButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null)
            {
                return;
            }
            if (items.Length != 1)
            {
                return;
            }
            BaseMotionDevice md = items[0] as BaseMotionDevice;
            if (md == null)
            {
                return;
            }
            // Moving up from index 0 gives -1, which is clamped to 0, so the first device stays
            // where it is.
            int index = this.clonedcollection.IndexOf(md) - 1;
            if (index < 0) { index = 0; }

            // The item is removed before it is inserted, so the index counts from the collection
            // without it.
            this.clonedcollection.Remove(md);
            this.clonedcollection.Add(md, index);
            bcef.RefreshCollection(this.clonedcollection);
        }

        /// <summary>
        /// Handles the event where the user clicks on the down item button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="items">arguments indicating which items are seleced</param>
        /// <param name="e">empty EventArgs object</param>
        private void bcef_DownButtonClick(object sender, object[] items, EventArgs e)
        {
            if (items == null)
            {
                return;
            }
            if (items.Length != 1)
            {
                return;
            }
            BaseMotionDevice md = items[0] as BaseMotionDevice;
            if (md == null)
            {
                return;
            }
            // Example with 3 items: index 0 goes to 1; index 1 is clamped to 2 and appended at the
            // end; the last item stays last.
            int index = this.clonedcollection.IndexOf(md) + 1;
            if (index >= this.clonedcollection.Count - 1) {index = this.clonedcollection.Count - 1;}

            this.clonedcollection.Remove(md);
            this.clonedcollection.Add(md, index);
            bcef.RefreshCollection(this.clonedcollection);
        }

        /// <summary>
        /// the form is closed, unregister events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void bcef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Handlers are detached so the form holds no references to this editor after it
            // closes.
            bcef.AddButtonClick -= new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_AddButtonClick);
            bcef.RemoveButtonClick -= new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_RemoveButtonClick);
            bcef.UpButtonClick -= new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_UpButtonClick);
            bcef.DownButtonClick -= new CalriNo.BaseCollectionEditorForm.CollectionChangeHandler(bcef_DownButtonClick);
            bcef.PropertyValueChanged -= new LECLibrary.PropertyValueChangedEventHandler(bcef_PropertyValueChanged);
            bcef.FormClosed -= new FormClosedEventHandler(bcef_FormClosed);
        }
    }
}
