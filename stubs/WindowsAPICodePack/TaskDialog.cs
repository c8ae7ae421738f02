// Replaces Microsoft.WindowsAPICodePack.Dialogs.TaskDialog (Windows API Code Pack, not served on NuGet).
// Own code: a WinForms form showing the caption, main instruction, text, icon, expandable details,
// footer checkbox/text, standard buttons or command links, with only the members CalriNo.LECDefinitions.taskdialog uses.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    [Flags]
    public enum TaskDialogStandardButtons
    {
        None = 0,
        Ok = 0x0001,
        Yes = 0x0002,
        No = 0x0004,
        Cancel = 0x0008,
        Retry = 0x0010,
        Close = 0x0020
    }

    public enum TaskDialogStandardIcon
    {
        None = 0,
        Warning = 65535,
        Error = 65534,
        Information = 65533,
        Shield = 65532
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
        CustomButtonClicked = 256
    }

    public enum TaskDialogStartupLocation
    {
        CenterScreen,
        CenterOwner
    }

    public abstract class TaskDialogControl
    {
        protected TaskDialogControl(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public class TaskDialogCommandLink : TaskDialogControl
    {
        public TaskDialogCommandLink(string name, string text) : base(name) { Text = text; }

        public string Text { get; set; }

        public bool UseElevationIcon { get; set; }

        public event EventHandler Click;

        internal void RaiseClick() { EventHandler h = Click; if (h != null) h(this, EventArgs.Empty); }
    }

    public class TaskDialogControlCollection : Collection<TaskDialogControl>
    {
        protected override void InsertItem(int index, TaskDialogControl item)
        {
            foreach (TaskDialogControl c in this)
                if (c.Name == item.Name)
                    throw new ArgumentException("Control name must be unique: " + item.Name);
            base.InsertItem(index, item);
        }
    }

    public sealed class TaskDialog : IDisposable
    {
        private readonly TaskDialogControlCollection controls = new TaskDialogControlCollection();
        private Form form;
        private CheckBox footerCheckBox;
        private bool footerChecked;
        private TaskDialogResult result;
        private bool closing;

        public IntPtr OwnerWindowHandle { get; set; }
        public TaskDialogStartupLocation StartupLocation { get; set; }
        public bool Cancelable { get; set; }
        public string Caption { get; set; }
        public string InstructionText { get; set; }
        public string Text { get; set; }
        public string FooterCheckBoxText { get; set; }
        public string FooterText { get; set; }
        public string DetailsExpandedText { get; set; }
        public string DetailsExpandedLabel { get; set; }
        public string DetailsCollapsedLabel { get; set; }
        public bool DetailsExpanded { get; set; }
        public TaskDialogStandardButtons StandardButtons { get; set; }
        public TaskDialogStandardIcon Icon { get; set; }
        public TaskDialogStandardIcon FooterIcon { get; set; }
        public TaskDialogControlCollection Controls { get { return controls; } }

        /// <summary>Checkbox state; null while the dialog has no footer checkbox.</summary>
        public bool? FooterCheckBoxChecked
        {
            get { return string.IsNullOrEmpty(FooterCheckBoxText) ? (bool?)null : footerChecked; }
            set { footerChecked = value.HasValue && value.Value; }
        }

        /// <summary>Shows the dialog modally and returns the button that closed it.</summary>
        public TaskDialogResult Show()
        {
            result = TaskDialogResult.None;
            closing = false;
            form = BuildForm();
            IWin32Window owner = OwnerWindowHandle != IntPtr.Zero ? Control.FromHandle(OwnerWindowHandle) : null;
            form.StartPosition = (owner != null && StartupLocation == TaskDialogStartupLocation.CenterOwner)
                ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            if (owner != null)
                form.ShowDialog(owner);
            else
                form.ShowDialog();
            if (footerCheckBox != null)
                footerChecked = footerCheckBox.Checked;
            return result;
        }

        /// <summary>Closes the showing dialog with the Close result.</summary>
        public void Close()
        {
            Close(TaskDialogResult.Close);
        }

        private void Close(TaskDialogResult r)
        {
            result = r;
            closing = true;
            if (form != null)
                form.Close();
        }

        public void Dispose()
        {
            if (form != null)
            {
                form.Dispose();
                form = null;
            }
        }

        private static Icon SystemIconOf(TaskDialogStandardIcon icon)
        {
            switch (icon)
            {
                case TaskDialogStandardIcon.Error: return SystemIcons.Error;
                case TaskDialogStandardIcon.Warning: return SystemIcons.Warning;
                case TaskDialogStandardIcon.Information: return SystemIcons.Information;
                case TaskDialogStandardIcon.Shield: return SystemIcons.Shield;
                default: return null;
            }
        }

        private static Label NewLabel(string text, Font font)
        {
            Label l = new Label();
            l.Text = text;
            l.AutoSize = true;
            l.MaximumSize = new Size(420, 0);
            l.Margin = new Padding(3, 3, 3, 6);
            if (font != null)
                l.Font = font;
            return l;
        }

        private Form BuildForm()
        {
            Form f = new Form();
            f.Text = Caption ?? "";
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.MinimizeBox = false;
            f.MaximizeBox = false;
            f.ShowInTaskbar = false;
            f.AutoSize = true;
            f.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            f.KeyPreview = true;
            f.FormClosing += delegate(object s, FormClosingEventArgs e)
            {
                // A non-cancelable dialog only closes through its buttons or links.
                if (!closing && !Cancelable && e.CloseReason == CloseReason.UserClosing)
                    e.Cancel = true;
                else if (!closing)
                    result = TaskDialogResult.Cancel;
            };
            f.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape && Cancelable)
                    Close(TaskDialogResult.Cancel);
            };

            FlowLayoutPanel main = new FlowLayoutPanel();
            main.FlowDirection = FlowDirection.TopDown;
            main.AutoSize = true;
            main.WrapContents = false;
            main.Padding = new Padding(10);

            FlowLayoutPanel head = new FlowLayoutPanel();
            head.AutoSize = true;
            head.WrapContents = false;
            Icon icon = SystemIconOf(Icon);
            if (icon != null)
            {
                PictureBox pb = new PictureBox();
                pb.Image = icon.ToBitmap();
                pb.SizeMode = PictureBoxSizeMode.AutoSize;
                head.Controls.Add(pb);
            }
            FlowLayoutPanel texts = new FlowLayoutPanel();
            texts.FlowDirection = FlowDirection.TopDown;
            texts.AutoSize = true;
            texts.WrapContents = false;
            if (!string.IsNullOrEmpty(InstructionText))
                texts.Controls.Add(NewLabel(InstructionText, new Font(f.Font.FontFamily, f.Font.Size * 1.25f, FontStyle.Bold)));
            if (!string.IsNullOrEmpty(Text))
                texts.Controls.Add(NewLabel(Text, null));
            head.Controls.Add(texts);
            main.Controls.Add(head);

            foreach (TaskDialogControl c in controls)
            {
                TaskDialogCommandLink link = c as TaskDialogCommandLink;
                if (link == null)
                    continue;
                Button b = new Button();
                b.Name = link.Name;
                // The native dialog draws its own arrow or shield glyph beside a command link;
                // this stub puts an arrow or shield character in front of the button text instead.
                b.Text = (link.UseElevationIcon ? "\u26E8 " : "\u2192 ") + link.Text;
                b.TextAlign = ContentAlignment.MiddleLeft;
                b.FlatStyle = FlatStyle.Flat;
                b.AutoSize = true;
                b.MinimumSize = new Size(400, 36);
                b.Click += delegate { link.RaiseClick(); };
                main.Controls.Add(b);
            }

            if (!string.IsNullOrEmpty(DetailsExpandedText))
            {
                Label details = NewLabel(DetailsExpandedText, null);
                details.Visible = DetailsExpanded;
                Button toggle = new Button();
                toggle.AutoSize = true;
                toggle.FlatStyle = FlatStyle.Flat;
                EventHandler setText = delegate
                {
                    toggle.Text = details.Visible
                        ? (string.IsNullOrEmpty(DetailsExpandedLabel) ? "\u25B2" : "\u25B2 " + DetailsExpandedLabel)
                        : (string.IsNullOrEmpty(DetailsCollapsedLabel) ? "\u25BC" : "\u25BC " + DetailsCollapsedLabel);
                };
                setText(null, EventArgs.Empty);
                toggle.Click += delegate { details.Visible = !details.Visible; setText(null, EventArgs.Empty); };
                main.Controls.Add(toggle);
                main.Controls.Add(details);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Anchor = AnchorStyles.Right;
            AddButton(f, buttons, TaskDialogStandardButtons.Ok, "OK", TaskDialogResult.Ok);
            AddButton(f, buttons, TaskDialogStandardButtons.Yes, "Yes", TaskDialogResult.Yes);
            AddButton(f, buttons, TaskDialogStandardButtons.No, "No", TaskDialogResult.No);
            AddButton(f, buttons, TaskDialogStandardButtons.Retry, "Retry", TaskDialogResult.Retry);
            AddButton(f, buttons, TaskDialogStandardButtons.Cancel, "Cancel", TaskDialogResult.Cancel);
            AddButton(f, buttons, TaskDialogStandardButtons.Close, "Close", TaskDialogResult.Close);
            if (buttons.Controls.Count > 0)
                main.Controls.Add(buttons);

            if (!string.IsNullOrEmpty(FooterCheckBoxText))
            {
                footerCheckBox = new CheckBox();
                footerCheckBox.Text = FooterCheckBoxText;
                footerCheckBox.AutoSize = true;
                footerCheckBox.Checked = footerChecked;
                main.Controls.Add(footerCheckBox);
            }
            else
                footerCheckBox = null;

            if (!string.IsNullOrEmpty(FooterText))
            {
                FlowLayoutPanel foot = new FlowLayoutPanel();
                foot.AutoSize = true;
                foot.WrapContents = false;
                Icon fi = SystemIconOf(FooterIcon);
                if (fi != null)
                {
                    PictureBox pb = new PictureBox();
                    pb.Image = new Bitmap(fi.ToBitmap(), 16, 16);
                    pb.SizeMode = PictureBoxSizeMode.AutoSize;
                    foot.Controls.Add(pb);
                }
                foot.Controls.Add(NewLabel(FooterText, null));
                main.Controls.Add(foot);
            }

            f.Controls.Add(main);
            return f;
        }

        private void AddButton(Form f, FlowLayoutPanel panel, TaskDialogStandardButtons which, string text, TaskDialogResult r)
        {
            if ((StandardButtons & which) == 0)
                return;
            Button b = new Button();
            b.Text = text;
            b.Click += delegate { Close(r); };
            panel.Controls.Add(b);
            if (f.AcceptButton == null)
                f.AcceptButton = b;
        }
    }
}
