/*
 * Lets a string colour property be chosen from a two-item drop-down of the colour names Black and
 * White, and paints a matching swatch beside the value. A change of selection closes the
 * drop-down, and the selected name is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public class PolygonPageColorEditor : System.Drawing.Design.UITypeEditor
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

            //Only deal with color properties
            if (context.PropertyDescriptor.PropertyType != typeof(string))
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
            lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Left unsorted so Black stays first and White second, in the order they are added.
            lb.Sorted = false;
            lb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);

            //fill in the string, one item per string.
            lb.Items.Add(System.Drawing.Color.Black.Name);
            lb.Items.Add(System.Drawing.Color.White.Name);
            // A value not matching either name leaves nothing selected, and then the value is kept.
            lb.SelectedItem = value;

            // With two items the height comes to three item heights, one row more than the list
            // needs.
            lb.Height = lb.GetItemHeight(0) * (lb.Items.Count + 1);

            edSvc.DropDownControl(lb);

            return lb.SelectedItem ?? value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// True for every context, so each string value gets a swatch painted by PaintValue.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            if (!(pe.Value is string))
            {
                return;
            }

            Bitmap btp = null;
            string val = (string)pe.Value;
            // Only an exact, case-sensitive match of Black's name paints the black swatch. Any
            // other string, White included, paints the white one.
            if (val.Equals(Color.Black.Name))
            {
                btp = CalriNo.MarkerLib.NET.Properties.Resources.colorblack;
            }
            else
            {
                btp = CalriNo.MarkerLib.NET.Properties.Resources.colorwhite;
            }

            if (btp == null) { return; }
            pe.Graphics.DrawImage(btp, pe.Bounds);
            btp.Dispose();

            return;
        }

        /// <summary>
        /// Runs on any selection change, so a single click picks a colour and closes the list.
        /// </summary>
        private void lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }
    }
}
