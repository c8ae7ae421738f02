/*
 * Shows a drop-down list of installed laser configurations for a LaserConfig property and returns
 * the one picked. EditValue fills a sorted ListBox from LECLibrary, sizes it, preselects the
 * current value and blocks in DropDownControl until OnMouseUp closes the drop-down after a click.
 * If the service or the list is missing, the value comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public class LaserConfigEditor : UITypeEditor
    {
        /// <summary>
        /// Held in a field because OnMouseUp needs the same service to close the drop-down.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        private ListBox lb = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }
            if (context.PropertyDescriptor.PropertyType != typeof(LaserConfig))
            {
                return value;
            }

            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (this.edSvc == null)
            {
                return value;
            }

            lb = new ListBox();
            lb.MouseUp += new MouseEventHandler(OnMouseUp);
            // Sorted orders entries by their ToString text, not by the order in which the library
            // returns them.
            lb.Sorted = true;
            lb.BorderStyle = BorderStyle.None;

            List<LaserConfig> availableLaserConfigs = new List<LaserConfig>();
            LECLibrary.Instance.GetInstalledLaserList(ref availableLaserConfigs, false, true);

            // With no installed configurations the drop-down is never shown and the value is
            // returned as is.
            if (availableLaserConfigs.Count == 0)
            {
                return value;
            }
            foreach (LaserConfig laser in availableLaserConfigs)
            {
                lb.Items.Add( laser );
            }

            // The list shows at most ten rows plus one spare: 3 configurations give 4 item
            // heights, 25 give 11.
            int count = System.Math.Min(lb.Items.Count, 10);
            lb.Height = lb.GetItemHeight(0) * (count + 1);
            // Preselects the entry equal to the current value, if the list holds one.
            lb.SelectedItem = value;
            edSvc.DropDownControl(lb);

            // When the current value is not in the list and nothing is clicked, SelectedItem is
            // null, and the current value is kept.
            return lb.SelectedItem ?? value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.edSvc != null)
            {
                this.edSvc.CloseDropDown();
            }
        }
    }
}
