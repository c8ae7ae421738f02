/*
 * Shows a drop-down of installed motion configurations for a MotionConfig property and returns the
 * selected one. EditValue fills a sorted ListBox from LECLibrary, sets its height, preselects the
 * current value and stays in DropDownControl until a click makes OnMouseUp close the drop-down. If
 * the editor service is missing or no motion configuration is installed, the value is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
    public class MotionConfigEditor : UITypeEditor
    {
        /// <summary>
        /// Kept as a field so OnMouseUp can close the drop-down through the service fetched in
        /// EditValue.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        private ListBox lb = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }
            if (context.PropertyDescriptor.PropertyType != typeof(MotionConfig))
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
            // Entries appear in ToString order rather than in the order the library lists them.
            lb.Sorted = true;
            lb.BorderStyle = BorderStyle.None;

            List<MotionConfig> availableMotionConfigs = new List<MotionConfig>();
            LECLibrary.Instance.GetInstalledMotionList(ref availableMotionConfigs, false, true);

            // With no installed motion configurations the drop-down is skipped and the value kept.
            if (availableMotionConfigs.Count == 0)
            {
                return value;
            }
            foreach (MotionConfig motion in availableMotionConfigs)
            {
                lb.Items.Add(motion);
            }

            // Capped at ten visible rows plus one spare: 2 configurations give 3 item heights, 12
            // give 11.
            int count = System.Math.Min(lb.Items.Count, 10);
            lb.Height = lb.GetItemHeight(0) * (count + 1);
            // Preselects the entry equal to the current value when the list has it.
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
