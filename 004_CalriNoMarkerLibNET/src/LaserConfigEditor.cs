/*
 * Lets a LaserConfig property be picked from a sorted drop-down of the installed lasers that
 * LECLibrary reports. A mouse up closes the list, and the item selected at that point becomes the
 * new value. With no editor service or no installed lasers, the value is left as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public class LaserConfigEditor : System.Drawing.Design.UITypeEditor
    {
        IWindowsFormsEditorService edSvc;

        private ListBox lb;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Test if the incoming parameters are valid
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            //Only deal with laserconfig properties
            if (context.PropertyDescriptor.PropertyType != typeof(LaserConfig))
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

            lb = new ListBox();
            lb.MouseUp += new MouseEventHandler(OnMouseUp);

            // Sorted is set before the items are added, so each item is placed by its ToString
            // text as it goes in.
            lb.Sorted = true;
            lb.BorderStyle = BorderStyle.None;

            List<LaserConfig> list = new List<LaserConfig>();
            LECLibrary.Instance.GetInstalledLaserList(ref list, false, true);
            // Returning here, before the list is shown, also means GetItemHeight(0) below never
            // runs on an empty list.
            if (list.Count == 0) { return value; }
            foreach (LaserConfig o in list)
            {
                lb.Items.Add(o);
            }

            // The height is at most 10 rows plus one. For example, 3 lasers give 4 item heights,
            // while 25 give 11 and the rest scroll.
            int ms = Math.Min(lb.Items.Count, 10);
            lb.Height = lb.GetItemHeight(0) * (ms + 1); //leave room to show first partial item

            // Preselects the current value when an equal item is in the list; otherwise nothing
            // starts selected.
            lb.SelectedItem = value;

            edSvc.DropDownControl(lb);

            // If nothing is selected when the drop-down closes, the value stays as it is.
            return lb.SelectedItem ?? value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closing on mouse up lets one click pick an entry and end DropDownControl in EditValue.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }
    }
}
