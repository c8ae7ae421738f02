/*
 * Lets a string property be set to "Black" or "White" from a two-entry drop-down and paints a
 * matching colour image beside the value. EditValue lists Color.Black.Name and Color.White.Name,
 * and a selection change closes the drop-down through the stored service. PaintValue shows the
 * black image only for the exact text "Black"; every other string gets the white image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    public class PolygonPageColorEditor : UITypeEditor 
    {
        /// <summary>
        /// Held in a field so lb_SelectedIndexChanged can close the drop-down.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        private ListBox lb = null;

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }
            if (context.PropertyDescriptor.PropertyType != typeof(string))
            {
                return value;
            }
            this.edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (this.edSvc == null)
            {
                return value;
            }

	        lb = new ListBox();
	        lb.BorderStyle = BorderStyle.None;
	        // Entries stay in insertion order, so Black is listed above White.
	        lb.Sorted = false;
	        lb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);
	        lb.Items.Add( Color.Black.Name );
            lb.Items.Add(Color.White.Name);
	        lb.SelectedItem = value;
	        // Height fits both entries plus one spare row, three item heights in all.
	        lb.Height = lb.GetItemHeight(0) * ( lb.Items.Count + 1 );
	        edSvc.DropDownControl(lb);
            // If the current string matches neither entry and nothing is chosen, SelectedItem is
            // null and the original string is returned.
            return lb.SelectedItem ?? value;
            
        }
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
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

            Bitmap bitmap = null;
            string s = (string)pe.Value;

            // The comparison is exact and case-sensitive, so "black" would paint the white image.
            if (s.Equals(Color.Black.Name))
            {
                bitmap = MarkerLib.NET.Properties.Resources.colorblack;
            }
            else
            {
                bitmap = MarkerLib.NET.Properties.Resources.colorwhite;
            }
            if (bitmap == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bitmap, pe.Bounds);
            bitmap.Dispose();
        }

        private void lb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.edSvc != null)
            {
                this.edSvc.CloseDropDown();
            }
        }
    }
}
