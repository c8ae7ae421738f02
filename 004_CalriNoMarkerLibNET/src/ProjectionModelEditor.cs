/*
 * Shows an unsorted drop-down of four localized entries, the first wrapped in angle brackets, for
 * any property of any instance. Unlike the config list editors, it checks no property type. A
 * mouse up over the list closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CalriNo.LocalizedStrings;

using WW.Cad.Model;
using WW.Cad.IO;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public class ProjectionModelEditor : System.Drawing.Design.UITypeEditor
    {
        IWindowsFormsEditorService edSvc;
        OpenFileDialog ofd;

        private ListBox lb;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Test if the incoming parameters are valid
            if (context == null || context.Instance == null || provider == null)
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

            // Unsorted, so the four entries keep the order in which they are added.
            lb.Sorted = false;
            lb.BorderStyle = BorderStyle.None;

            // The angle brackets set the first entry apart from the three that follow it.
            lb.Items.Add("<" + LocStr.GetLocStr(510) + ">");
            lb.Items.Add(LocStr.GetLocStr(3558));
            lb.Items.Add(LocStr.GetLocStr(4228));
            lb.Items.Add(LocStr.GetLocStr(4233));
            
            // With four fixed entries the height is five item heights; the cap of 10 never takes
            // effect here.
            int ms = Math.Min(lb.Items.Count, 10);
            //leave room to show first partial item
            lb.Height = lb.GetItemHeight(0) * (ms + 1);
            
            edSvc.DropDownControl(lb);
            
            if (lb.SelectedItem == null) { return value; }

            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Releasing the mouse over the list closes it, so one click ends DropDownControl in
        /// EditValue.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }
    }
}
