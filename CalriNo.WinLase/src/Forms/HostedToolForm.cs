using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable tool window hosting one MarkerLib.NET control (the laser system explorer, the properties
    /// window, the font library). MainForm keeps one instance of each (ShowDockableForm, DeserializeForm)
    /// and forgets it when it closes.
    /// </summary>
    internal abstract class HostedToolForm : DockContent
    {
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip dockFormsContextMenuStrip;
        private ToolStripMenuItem floatingToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;

        private readonly Control hosted;
        private readonly ushort titleId;
        private bool resourcesReleased = false;
        private MainForm parentForm;

        protected HostedToolForm(MainForm parentForm, Control hosted, ushort titleId, Size size)
        {
            this.parentForm = parentForm;
            this.hosted = hosted;
            this.titleId = titleId;

            InitializeComponent(size);
            // This calls the abstract LocalizeHosted before the derived constructor body runs, so
            // overrides must cope with their own fields still unset.
            LocalizeStrings();
        }

        /// <summary>The hosted control's own LocalizeStrings.</summary>
        protected abstract void LocalizeHosted();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Forcing the handle lets InvokeRequired and BeginInvoke work when a culture change is
            // raised from another thread.
            if (!IsHandleCreated)
                this.CreateHandle();

            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent +=
                new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                    LECLibrary_OnCultureChangeEvent);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes the unsubscribe run once, on either Dispose path, however often
            // Dispose is called.
            if (!resourcesReleased)
            {
                resourcesReleased = true;

                // A new delegate for the same method and target equals the subscribed one, so this
                // removes it.
                CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent -=
                    new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                        LECLibrary_OnCultureChangeEvent);
            }

            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The type name is the key DeserializeForm matches when the docking layout is loaded.
        /// </summary>
        protected override string GetPersistString()
        {
            // The full name includes the namespace. Renaming or moving the class stops saved
            // layouts from restoring this window.
            return this.GetType().ToString();
        }

        public void LocalizeStrings()
        {
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(titleId);
            TabText = CalriNo.LocalizedStrings.LocStr.GetLocStr(titleId);
            floatingToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3163);
            closeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)103);
            LocalizeHosted();
        }

        void LECLibrary_OnCultureChangeEvent(object sender)
        {
            // Without a handle BeginInvoke would throw, for example after the window is destroyed
            // but before Dispose unsubscribes; the change is dropped instead.
            if (!IsHandleCreated)
                return;

            if (InvokeRequired)
                BeginInvoke(new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(this.Invoke_OnCultureChangeEvent), sender);
            else
                Invoke_OnCultureChangeEvent(sender);
        }

        private void Invoke_OnCultureChangeEvent(object sender)
        {
            LocalizeStrings();
        }

        private void InitializeComponent(Size size)
        {
            this.components = new System.ComponentModel.Container();
            this.dockFormsContextMenuStrip = new ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new ToolStripMenuItem();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this.hosted.Dock = DockStyle.Fill;
            this.hosted.Location = new Point(0, 0);
            this.hosted.Size = size;
            this.hosted.TabIndex = 0;

            this.dockFormsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.dockFormsContextMenuStrip.Name = "dockFormsContextMenuStrip";
            this.dockFormsContextMenuStrip.Size = new Size(153, 70);

            this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
            this.floatingToolStripMenuItem.Size = new Size(152, 22);
            this.floatingToolStripMenuItem.Text = "Float";
            this.floatingToolStripMenuItem.Click += new EventHandler(this.floatingToolStripMenuItem_Click);

            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new Size(152, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = size;
            this.Controls.Add(this.hosted);
            this.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = GetType().Name;
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = GetType().Name;
            this.Text = GetType().Name;
            this.FormClosed += new FormClosedEventHandler(this.HostedToolForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void HostedToolForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The reference is dropped after MainForm is told, so the closed window no longer
            // holds it.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Floats at the cursor position, keeping the current size.
            this.FloatAt(new Rectangle(Cursor.Position, this.Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
