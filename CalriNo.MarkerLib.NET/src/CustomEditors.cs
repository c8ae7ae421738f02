/*
 * Provides Windows Forms property-grid editors. Four of them paint a small preview image next to a
 * justification value, choosing the image in a switch. For values that match no case, they draw
 * nothing. Four more edit flag enums through a drop-down CheckedListBox. Their EditValue builds
 * one row per enum member and checks each row whose bits appear in the current value. It then
 * waits in DropDownControl and adds up the values of the checked rows to form the new enum. The
 * last editor offers the time zones held in the current value's owner list, shown in a sorted
 * ListBox that closes on mouse-up.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Draws a preview image beside a Justification property using the string image set.
    /// GetPaintValueSupported returns true, so the property grid calls PaintValue for every value
    /// it shows.
    /// </summary>
    public class StringJustifyEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            // A null value, or a value of another type, leaves the preview box empty instead of
            // failing at the cast below.
            if(!(pe.Value is Justification))
            {
                return;
            }

            // Stays null unless a case below matches, so a Justification member without a case
            // gets no image.
            Bitmap bmp = null;
            Justification val = (Justification)pe.Value;
            switch(val)
            {
            // JUSTIFY_WHITE maps to the plain white image rather than to one of the positional
            // images.
            case Justification.JUSTIFY_WHITE:
                bmp = Properties.Resources.colorwhite;
                break;
            case Justification.Center:
                bmp = Properties.Resources.stringcenter;
                break;
            case Justification.BottomLeft:
                bmp = Properties.Resources.stringbottomleft;
                break;
            case Justification.CenterLeft:
                bmp = Properties.Resources.stringcenterleft;
                break;
            case Justification.TopLeft:
                bmp = Properties.Resources.stringtopleft;
                break;
            case Justification.TopCenter:
                bmp = Properties.Resources.stringtopcenter;
                break;
            case Justification.TopRight:
                bmp = Properties.Resources.stringtopright;
                break;
            case Justification.CenterRight:
                bmp = Properties.Resources.stringcenterright;
                break;
            case Justification.BottomRight:
                bmp = Properties.Resources.stringbottomright;
                break;
            case Justification.BottomCenter:
                bmp = Properties.Resources.stringbottomcenter;
                break;
            }

            // Returning early when no case matched means DrawImage is never given a null image.
            if(bmp == null)
            {
                return;
            }

            // The image is stretched to pe.Bounds, the small box the grid sets aside for the
            // preview. It is disposed right after drawing because it is used only for this one
            // paint.
            pe.Graphics.DrawImage(bmp, pe.Bounds);
            bmp.Dispose();
        }
    }

    /// <summary>
    /// Uses the same preview scheme as StringJustifyEditor, but for SimpleJustification, which has
    /// three paragraph images.
    /// </summary>
    public class ParagraphJustifyEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            // Any value that is not a SimpleJustification, null included, draws nothing.
            if(!(pe.Value is SimpleJustification))
            {
                return;
            }

            Bitmap bmp = null;
            SimpleJustification val = (SimpleJustification)pe.Value;
            // Only the center, left and right members have images, so any other member leaves bmp
            // null and nothing is drawn.
            switch(val)
            {
            case SimpleJustification.s_JustifyCenter:
                bmp = Properties.Resources.paragraphcenter;
                break;
            case SimpleJustification.s_JustifyLeft:
                bmp = Properties.Resources.paragraphleft;
                break;
            case SimpleJustification.s_JustifyRight:
                bmp = Properties.Resources.paragraphright;
                break;
            }

            if(bmp == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bmp, pe.Bounds);
            bmp.Dispose();
        }
    }

    /// <summary>
    /// Paints SimpleJustification previews in exactly the same way as ParagraphJustifyEditor and
    /// reuses its three paragraph images.
    /// </summary>
    public class RadialJustifyEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            if(!(pe.Value is SimpleJustification))
            {
                return;
            }

            Bitmap bmp = null;
            SimpleJustification val = (SimpleJustification)pe.Value;
            switch(val)
            {
            case SimpleJustification.s_JustifyCenter:
                bmp = Properties.Resources.paragraphcenter;
                break;
            case SimpleJustification.s_JustifyLeft:
                bmp = Properties.Resources.paragraphleft;
                break;
            case SimpleJustification.s_JustifyRight:
                bmp = Properties.Resources.paragraphright;
                break;
            }

            if(bmp == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bmp, pe.Bounds);
            bmp.Dispose();
        }
    }

    /// <summary>
    /// Follows StringJustifyEditor for Justification but uses the barcode image for each position.
    /// JUSTIFY_WHITE still uses the white image.
    /// </summary>
    public class BarcodeJustifyEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            // A value of the wrong type is ignored here too, before the cast.
            if(!(pe.Value is Justification))
            {
                return;
            }

            Bitmap bmp = null;
            Justification val = (Justification)pe.Value;
            switch(val)
            {
            case Justification.JUSTIFY_WHITE:
                bmp = Properties.Resources.colorwhite;
                break;
            case Justification.Center:
                bmp = Properties.Resources.barcodecenter;
                break;
            case Justification.BottomLeft:
                bmp = Properties.Resources.barcodebottomleft;
                break;
            case Justification.CenterLeft:
                bmp = Properties.Resources.barcodecenterleft;
                break;
            case Justification.TopLeft:
                bmp = Properties.Resources.barcodetopleft;
                break;
            case Justification.TopCenter:
                bmp = Properties.Resources.barcodetopcenter;
                break;
            case Justification.TopRight:
                bmp = Properties.Resources.barcodetopright;
                break;
            case Justification.CenterRight:
                bmp = Properties.Resources.barcodecenterright;
                break;
            case Justification.BottomRight:
                bmp = Properties.Resources.barcodebottomright;
                break;
            case Justification.BottomCenter:
                bmp = Properties.Resources.barcodebottomcenter;
                break;
            }

            if(bmp == null)
            {
                return;
            }

            pe.Graphics.DrawImage(bmp, pe.Bounds);
            bmp.Dispose();
        }
    }

    /// <summary>
    /// Edits a UserOutputWord flag value in a drop-down CheckedListBox with one checkbox row per
    /// enum member.
    /// </summary>
    public class UserOutputWordEditor : UITypeEditor
    {
        /// <summary>
        /// A list row that pairs an enum member with its display text. The list box shows ToString,
        /// so the text from UserOutputWordConverter is what the user sees.
        /// </summary>
        private class clbItem
        {
            private string str;
            private UserOutputWord val;
            private string tooltip;

            public clbItem(string str, UserOutputWord val, string tooltip) { this.str = str; this.val = val; this.tooltip = tooltip; }

            public UserOutputWord Value { get { return val; } }
            public string Tooltip { get { return tooltip; } }
            public override string ToString() { return str; }
        };

        /// <summary>
        /// These are fields, not locals, because OnMouseDown and ValueChanged run outside EditValue
        /// and need the service and the list that EditValue created.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        private CheckedListBox clb;
        /// <summary>
        /// Becomes true once the LostFocus handler is attached, so later mouse-downs do not attach
        /// it a second time.
        /// </summary>
        private bool handleLostfocus;

        /// <summary>
        /// Returns the value unchanged when the context, the property type or the editor service is
        /// missing. Otherwise it returns a new enum built from the rows checked when the drop-down
        /// closes.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            // Only edit the property if it's a UserOutputWord
            if(context.PropertyDescriptor.PropertyType != typeof(UserOutputWord))
            {
                return value;
            }

            // The grid provides this service only when it can host a drop-down. Without it the
            // value is returned untouched.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            clb = new CheckedListBox();
            // With CheckOnClick set, one click toggles a box instead of first selecting the row.
            clb.CheckOnClick = true;
            clb.MouseDown += OnMouseDown;

            // Converts the current value to an int bit mask, which is tested against each member
            // in the loop below.
            int mask = (int)Convert.ChangeType(value, typeof(int));

            // Every member becomes a row, including a zero member or a combined member if the enum
            // has one.
            foreach(string str in Enum.GetNames(context.PropertyDescriptor.PropertyType))
            {
                // Get the enums value
                object ename = Enum.Parse(context.PropertyDescriptor.PropertyType, str);
                int eval = (int)Convert.ChangeType(ename, typeof(int));

                System.Reflection.FieldInfo fi = context.PropertyDescriptor.PropertyType.GetField(str);
                // The member's Description attribute, if it has one, is stored as the row's
                // tooltip text. Otherwise the tooltip is empty.
                System.ComponentModel.DescriptionAttribute[] attrs =
                        (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                string desc = attrs.Length > 0 ? attrs[0].Description : string.Empty;

                // Build the list item
                clbItem item = new clbItem(UserOutputWordConverter.GetDisplayString((UserOutputWord)ename), (UserOutputWord)ename, desc);

                // Check to see if it is set
                bool isset = (mask & eval) > 0;

                // A row starts checked when its member shares any bit with the mask. For example,
                // with mask 5 and members 1, 2 and 4, rows 1 and 4 are checked and row 2 is not. A
                // zero member can never start checked.
                clb.Items.Add(item, isset);
            }

            // Don't show vertical scrollbar, so make it one bigger than it needs to be
            clb.Height = clb.GetItemHeight(0) * (clb.Items.Count + 1);

            // The height set above allows one row per item plus one extra: 5 rows of 13 px give 78
            // px. DropDownControl does not return until the drop-down closes, so the checked state
            // read below is the user's final choice.
            edSvc.DropDownControl(clb);

            // The new value is the sum of the checked members. With 1 and 4 checked it is 5, and
            // with nothing checked it is 0.
            int result = 0;
            foreach(clbItem item in clb.CheckedItems)
            {
                result += (int)item.Value;
            }

            // Enum.ToObject turns the int back into the property's enum type so the grid can
            // assign it.
            return Enum.ToObject(context.PropertyDescriptor.PropertyType, result);
        }

        /// <summary>
        /// The DropDown style makes the grid show an arrow button that opens this list.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// On the first mouse-down that falls inside the list's client rectangle, hooks LostFocus
        /// so the drop-down closes as soon as focus leaves the list.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if(!handleLostfocus)
            {
                if(clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
                {
                    clb.LostFocus += ValueChanged;
                    handleLostfocus = true;
                }
            }
        }

        /// <summary>
        /// Closing the drop-down lets the pending DropDownControl call in EditValue return and read
        /// the checked rows.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            if(edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }

    /// <summary>
    /// Works like UserOutputWordEditor, but edits UserInputWord and takes its row text from
    /// UserInputWordConverter.
    /// </summary>
    public class UserInputWordEditor : UITypeEditor
    {
        /// <summary>
        /// A list row whose ToString gives the converter's display text, with the enum member kept
        /// in Value.
        /// </summary>
        private class clbItem
        {
            private string str;
            private UserInputWord val;
            private string tooltip;

            public clbItem(string str, UserInputWord val, string tooltip) { this.str = str; this.val = val; this.tooltip = tooltip; }

            public UserInputWord Value { get { return val; } }
            public string Tooltip { get { return tooltip; } }
            public override string ToString() { return str; }
        };

        private IWindowsFormsEditorService edSvc;
        private CheckedListBox clb;
        private bool handleLostfocus;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            // Only edit the property if it's a UserInputWord
            if(context.PropertyDescriptor.PropertyType != typeof(UserInputWord))
            {
                return value;
            }

            // If there is no editor service, the value comes back unchanged and no list is built.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            clb = new CheckedListBox();
            clb.CheckOnClick = true;
            clb.MouseDown += OnMouseDown;

            // The current value as an int, used to decide which rows start checked.
            int mask = (int)Convert.ChangeType(value, typeof(int));

            foreach(string str in Enum.GetNames(context.PropertyDescriptor.PropertyType))
            {
                // Get the enums value
                object ename = Enum.Parse(context.PropertyDescriptor.PropertyType, str);
                int eval = (int)Convert.ChangeType(ename, typeof(int));

                System.Reflection.FieldInfo fi = context.PropertyDescriptor.PropertyType.GetField(str);
                System.ComponentModel.DescriptionAttribute[] attrs =
                        (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                string desc = attrs.Length > 0 ? attrs[0].Description : string.Empty;

                // Build the list item
                clbItem item = new clbItem(UserInputWordConverter.GetDisplayString((UserInputWord)ename), (UserInputWord)ename, desc);

                // Check to see if it is set
                bool isset = (mask & eval) > 0;

                // For example, with mask 6, a member 2 or 4 starts checked and a member 1 does
                // not.
                clb.Items.Add(item, isset);
            }

            // Don't show vertical scrollbar, so make it one bigger than it needs to be
            clb.Height = clb.GetItemHeight(0) * (clb.Items.Count + 1);

            // Blocks until ValueChanged or the grid closes the drop-down.
            edSvc.DropDownControl(clb);

            int result = 0;
            foreach(clbItem item in clb.CheckedItems)
            {
                // The checked members are added together, so the rows that are unchecked at close
                // drop out of the new value.
                result += (int)item.Value;
            }

            return Enum.ToObject(context.PropertyDescriptor.PropertyType, result);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only the first qualifying mouse-down attaches the focus handler, so focus loss
            // closes the list once and does not fire repeated handlers.
            if(!handleLostfocus)
            {
                if(clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
                {
                    clb.LostFocus += ValueChanged;
                    handleLostfocus = true;
                }
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if(edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }

    /// <summary>
    /// A checked drop-down for LoggingFlag. Unlike the word editors, it leaves out the zero member
    /// and does not set CheckOnClick, so a click first selects a row and a later click toggles its
    /// box.
    /// </summary>
    public class LoggingFlagEditor : UITypeEditor
    {
        /// <summary>
        /// Holds a LoggingFlag member with the display text from LoggingFlagConverter.
        /// </summary>
        private class clbItem
        {
            private string str;
            private LoggingFlag val;
            private string tooltip;

            public clbItem(string str, LoggingFlag val, string tooltip) { this.str = str; this.val = val; this.tooltip = tooltip; }

            public LoggingFlag Value { get { return val; } }
            public string Tooltip { get { return tooltip; } }
            public override string ToString() { return str; }
        };

        private IWindowsFormsEditorService edSvc;
        private CheckedListBox clb;
        private bool handleLostfocus;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            // Only edit the property if it's a LoggingFlag
            if(context.PropertyDescriptor.PropertyType != typeof(LoggingFlag))
            {
                return value;
            }

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            clb = new CheckedListBox();
            clb.MouseDown += OnMouseDown;

            // Read as an int so each member's bits can be tested with a bitwise AND.
            int mask = (int)Convert.ChangeType(value, typeof(int));

            foreach(string str in Enum.GetNames(context.PropertyDescriptor.PropertyType))
            {
                // Get the enums value
                object ename = Enum.Parse(context.PropertyDescriptor.PropertyType, str);
                int eval = (int)Convert.ChangeType(ename, typeof(int));

                // skip the zero value
                if(eval == 0)
                {
                    // A zero member could never start checked under the mask test and would add
                    // nothing to the sum, so it gets no row.
                    continue;
                }

                System.Reflection.FieldInfo fi = context.PropertyDescriptor.PropertyType.GetField(str);
                System.ComponentModel.DescriptionAttribute[] attrs =
                        (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                string desc = attrs.Length > 0 ? attrs[0].Description : string.Empty;

                // Build the list item
                clbItem item = new clbItem(LoggingFlagConverter.GetDisplayString((LoggingFlag)ename), (LoggingFlag)ename, desc);

                // Check to see if it is set
                bool isset = (mask & eval) > 0;

                clb.Items.Add(item, isset);
            }

            // Don't show vertical scrollbar, so make it one bigger than it needs to be
            clb.Height = clb.GetItemHeight(0) * (clb.Items.Count + 1);

            // The height was set to one row more than the number of listed members. The skipped
            // zero member is not counted in it.
            edSvc.DropDownControl(clb);

            int result = 0;
            foreach(clbItem item in clb.CheckedItems)
            {
                // Because no zero row exists, a list with nothing checked gives 0 here.
                result += (int)item.Value;
            }

            return Enum.ToObject(context.PropertyDescriptor.PropertyType, result);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if(!handleLostfocus)
            {
                if(clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
                {
                    clb.LostFocus += ValueChanged;
                    handleLostfocus = true;
                }
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if(edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }

    /// <summary>
    /// A checked drop-down for LogDestination. It hides two members from the list and always adds
    /// one of them to the result.
    /// </summary>
    public class LogDestinationEditor : UITypeEditor
    {
        /// <summary>
        /// Holds a LogDestination member with the display text from LogDestinationConverter.
        /// </summary>
        private class clbItem
        {
            private string str;
            private LogDestination val;
            private string tooltip;

            public clbItem(string str, LogDestination val, string tooltip) { this.str = str; this.val = val; this.tooltip = tooltip; }

            public LogDestination Value { get { return val; } }
            public string Tooltip { get { return tooltip; } }
            public override string ToString() { return str; }
        };

        private IWindowsFormsEditorService edSvc;
        private CheckedListBox clb;
        private bool handleLostfocus;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            // Only edit the property if it's a LogDestination
            if(context.PropertyDescriptor.PropertyType != typeof(LogDestination))
            {
                return value;
            }

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            clb = new CheckedListBox();
            clb.MouseDown += OnMouseDown;

            // The mask decides the starting checks, but the two hidden members never get a row to
            // show their bits.
            int mask = (int)Convert.ChangeType(value, typeof(int));

            foreach(string str in Enum.GetNames(context.PropertyDescriptor.PropertyType))
            {
                // Get the enums value
                object ename = Enum.Parse(context.PropertyDescriptor.PropertyType, str);
                int eval = (int)Convert.ChangeType(ename, typeof(int));

                // skip values that are not user selectable
                if(eval == 16777216 ||          // always on
                    eval == 33554432)
                {
                    // These two members get no row. Because the result is rebuilt only from
                    // checked rows plus 16777216, a 33554432 bit in the incoming value is not
                    // carried into the returned value.
                    continue;
                }

                System.Reflection.FieldInfo fi = context.PropertyDescriptor.PropertyType.GetField(str);
                System.ComponentModel.DescriptionAttribute[] attrs =
                        (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                string desc = attrs.Length > 0 ? attrs[0].Description : string.Empty;

                // Build the list item
                clbItem item = new clbItem(LogDestinationConverter.GetDisplayString((LogDestination)ename), (LogDestination)ename, desc);

                // Check to see if it is set
                bool isset = (mask & eval) > 0;

                // Only the user-selectable members reach the list, so the height below is based on
                // them alone.
                clb.Items.Add(item, isset);
            }

            // Don't show vertical scrollbar, so make it one bigger than it needs to be
            clb.Height = clb.GetItemHeight(0) * (clb.Items.Count + 1);

            edSvc.DropDownControl(clb);

            int result = 0;
            foreach(clbItem item in clb.CheckedItems)
            {
                result += (int)item.Value;
            }
            // This is added after the loop, so 16777216 is set even when nothing is checked. For
            // example, with rows 1 and 2 checked, the result is 16777219.
            result += 16777216;    // always on

            return Enum.ToObject(context.PropertyDescriptor.PropertyType, result);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if(!handleLostfocus)
            {
                if(clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
                {
                    clb.LostFocus += ValueChanged;
                    handleLostfocus = true;
                }
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if(edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }

    /// <summary>
    /// Lets the user pick a different LECTimeZone from the list that owns the current value.
    /// </summary>
    public class LECTimeZoneEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;
        private ListBox lb;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            // Only edit the property if it's a LECTimeZone
            if(context.PropertyDescriptor.PropertyType != typeof(LECTimeZone))
            {
                return value;
            }

            // It's just LECTimeZone type; that doesn't protect us from LaserConfig doing something else
            LECTimeZone lecTZ = value as LECTimeZone;
            // The value must be a LECTimeZone whose Owner is a List<LECTimeZone>. That list
            // supplies the choices, so without it the value comes back unchanged.
            if(lecTZ == null || !(lecTZ.Owner is List<LECTimeZone>))
            {
                return value;
            }

            List<LECTimeZone> tzList = lecTZ.Owner as List<LECTimeZone>;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            // Sorted orders the rows by their display text instead of their order in tzList. The
            // MouseUp handler closes the drop-down, so a single click picks a zone.
            lb = new ListBox();
            lb.MouseUp += OnMouseUp;
            lb.BorderStyle = BorderStyle.None;
            lb.Sorted = true;

            // If there are no installed lasers on this system, LECTimezone makes no sense
            List<LaserConfig> lasers = new List<LaserConfig>();
            // Gets the installed laser list from the library singleton. If it is empty, the value
            // is returned unchanged before any zone is added.
            LECLibrary.Instance.GetInstalledLaserList(ref lasers, false, true);
            if(lasers.Count == 0)
            {
                return value;
            }

            foreach(LECTimeZone tz in tzList)
            {
                lb.Items.Add(tz);
            }

            // Don't show vertical scrollbar, so make it one bigger than it needs to be
            int vis = Math.Min(lb.Items.Count, 10);
            // The list shows at most ten rows plus one extra. For example, 3 zones give 4 rows,
            // while 25 zones give 11 rows and the list scrolls for the rest.
            lb.Height = lb.GetItemHeight(0) * (vis + 1);

            // Preselecting the current value highlights it when the list opens. If the drop-down
            // closes without a new click, SelectedItem is still that value and is what gets
            // returned.
            lb.SelectedItem = value;
            edSvc.DropDownControl(lb);

            return lb.SelectedItem;
        }

        /// <summary>
        /// Reports the Modal style, so the grid shows an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Any mouse release on the list ends the drop-down, and EditValue then returns the item
        /// just selected.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if(edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }
}
