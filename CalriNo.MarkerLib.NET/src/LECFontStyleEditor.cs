using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Drop-down check list for a flags-style font style value, offering only the styles the
    /// selected installed font actually has.
    /// </summary>
    public class LECFontStyleEditor : UITypeEditor
    {
        IWindowsFormsEditorService edSvc;
        private CheckedListBox clb;
        private class clbItem
        {
            string str;
            LECDefinitions.LECFontStyle value;
            string tooltip;

            public clbItem(string str, LECDefinitions.LECFontStyle value, string tooltip)
            {
                this.str = str;
                this.value = value;
                this.tooltip = tooltip;
            }

            public LECDefinitions.LECFontStyle Value
            {
                get { return value; }
            }

            public string Tooltip
            {
                get { return tooltip; }
            }

            public override string ToString()
            {
                return str;
            }
        }
        /// <summary>
        /// Set once the first click lands inside the list and the LostFocus handler is attached, so
        /// the handler is never added twice.
        /// </summary>
        bool handleLostfocus = false;
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //Test if the incoming parameters are valid
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            //Only deal with font style properties
            if (context.PropertyDescriptor.PropertyType != typeof(LECDefinitions.LECFontStyle))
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

            // Falls back to a default InstalledFont when the instance is not an LECFont or has no
            // font selected.
            InstalledFont f = new InstalledFont();
            LECFont obj;
            if (context.Instance is LECFont)
            {
                obj = context.Instance as LECFont;
                if (obj.SelectedFont != null)
                {
                    f = obj.SelectedFont;
                }
            }

            //Display the style list Control
            clb = new CheckedListBox();

            // add a mouse-down event handler. We will use this event to determine
            // if the user clicked inside the ListBox, or somewhere else
            clb.MouseDown += new MouseEventHandler(OnMouseDown);

            //Get the starting value
            int startval = (int)Convert.ChangeType(value, typeof(System.Int32));

            //Add values
            foreach (string name in Enum.GetNames(context.PropertyDescriptor.PropertyType))
            {
                object e = Enum.Parse(context.PropertyDescriptor.PropertyType, name);
                int ev = (int)Convert.ChangeType(e, typeof(System.Int32));

                //we don't really like "Regular" because it is the absence of styles
                //can't take bold italic out because we want a way to uncheck all and get regular
                if (ev != 0)
                {
                    if ((ev & 1) > 0 && (ev & 2) == 0)
                    {   //bold but not italic
                        if (!f.HasBold) { continue; }
                    }
                    else if ((ev & 1) == 0 && (ev & 2) > 0)
                    {   //italic but not bold
                        if (!f.HasItalic) { continue; }
                    }
                    else if ((ev & 1) > 0 && (ev & 2) > 0)
                    {   //italic and bold
                        if (!f.HasBoldItalic) { continue; }
                    }

                    System.Reflection.FieldInfo fi = context.PropertyDescriptor.PropertyType.GetField(name);
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])(fi.GetCustomAttributes(typeof(DescriptionAttribute), false));
                    string desc = attributes.Length > 0 ? attributes[0].Description : string.Empty;

                    clbItem item = new clbItem(LECFontStyleConverter.GetDisplayString((LECDefinitions.LECFontStyle)e), (LECDefinitions.LECFontStyle)e, desc);
                    // Pre-checks every style whose bits overlap the incoming value, so a starting
                    // value of 3 checks both Bold and Italic.
                    bool check = (startval & ev) > 0;
                    clb.Items.Add(item, check);
                }
            }

            // With 3 items this makes the list 4 item heights tall; an empty list would fail here,
            // since item 0 must exist.
            clb.Height = clb.GetItemHeight(0) * (clb.Items.Count + 1); //leave room to show first partial item

            edSvc.DropDownControl(clb);

            // The result is the OR of the checked values, so overlapping bits are counted once;
            // nothing checked gives 0, i.e. Regular.
            int mask = 0;
            foreach (clbItem i in clb.CheckedItems)
            {
                mask |= (int)i.Value;
            }

            return Enum.ToObject(context.PropertyDescriptor.PropertyType, mask);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// e.X and e.Y are already client coordinates, yet they go through PointToClient again
        /// before the hit test.
        /// </summary>
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (!handleLostfocus)
            {
                if (clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
                {
                    // The drop-down only closes on focus loss after the user has clicked inside
                    // the list; until then it stays open.
                    clb.LostFocus += new EventHandler(ValueChanged);
                    handleLostfocus = true;
                }
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null) { edSvc.CloseDropDown(); }
        }
    }
}
