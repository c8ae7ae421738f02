/*
 * Shows a drop-down list of job file titles for a string property on a JobSelection, taken from
 * the owning automation record's flash or USB job list, whichever the selection's JobLocation
 * names. Picking an entry fires SelectedIndexChanged, which closes the drop-down, and the chosen
 * title becomes the new value.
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
    public class DeviceJobEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc = null;
        System.Windows.Forms.ListBox lb;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return value;

            // Only string properties are edited, because the result is a list entry holding a file
            // title.
            if (context.PropertyDescriptor.PropertyType != typeof(string))
                return value;
            
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            if (!(context.Instance is JobSelection))
                return value;
            JobSelection js = context.Instance as JobSelection;
            
            lb = new System.Windows.Forms.ListBox();
            lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            lb.Sorted = false;
            lb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);

            // Any other JobLocation leaves the list empty, so the drop-down can only be dismissed
            // and the old value comes back.
            if (js.JobLocation == JobSelection.IOJobFileLocation.Flash)
            {
                if (js.ownerCollection.automationRecord.flashJobs != null)
                {
                    foreach (LECCommonLib.FileItem fileitem in js.ownerCollection.automationRecord.flashJobs)
                    {
                        lb.Items.Add(fileitem.FileTitle);
                    }
                }
            }
            else if (js.JobLocation == JobSelection.IOJobFileLocation.USB)
            {
                if (js.ownerCollection.automationRecord.usbJobs != null)
                {
                    foreach (LECCommonLib.FileItem fileitem in js.ownerCollection.automationRecord.usbJobs)
                    {
                        lb.Items.Add(fileitem.FileTitle);
                    }
                }
            }

            // Preselects the current title if it is in the list; otherwise nothing is selected.
            lb.SelectedItem = value;

            // set the height of the listbox
            lb.Height = lb.GetItemHeight(0) * (lb.Items.Count + 1); // add one for good measure

            edSvc.DropDownControl(lb);

            // Closing without a selection keeps the old value.
            if (lb.SelectedItem == null) 
                return value;
            else
                return lb.SelectedItem;

        }


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closes the drop-down as soon as the selection changes, so a single click commits the
        /// choice.
        /// </summary>
        void lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }
}
