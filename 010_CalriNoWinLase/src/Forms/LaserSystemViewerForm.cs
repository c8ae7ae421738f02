using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable tool window of the laser systems the library detects (View > Laser System Explorer); it hosts
    /// MarkerLib.NET's SystemExplorer.
    /// MainForm keeps one instance (ShowDockableForm, DeserializeForm) and forgets it when it closes.
    /// </summary>
    internal class LaserSystemViewerForm : DockContent
    {
        private System.ComponentModel.IContainer components;
        private CalriNo.MarkerLib.NET.SystemExplorer systemExplorer;
        private ContextMenuStrip dockFormsContextMenuStrip;
        private ToolStripMenuItem floatingToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;

        private bool resourcesReleased = false;
        private MainForm parentForm;

        #region Constructor

        internal LaserSystemViewerForm(MainForm parentForm)
        {
            this.parentForm = parentForm;

            InitializeComponent();
            LocalizeStrings();
        }

        #endregion

        #region Control event handlers...

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!IsHandleCreated)
                this.CreateHandle();

            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent +=
                new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                    LECLibrary_OnCultureChangeEvent);
        }

        protected override void Dispose(bool disposing)
        {
            ReleaseResources();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void ReleaseResources()
        {
            if (!resourcesReleased)
            {
                resourcesReleased = true;

                CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent -=
                    new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                        LECLibrary_OnCultureChangeEvent);
            }
        }

        #endregion

        /// <summary>
        /// The type name is the key DeserializeForm matches when the docking layout is loaded.
        /// </summary>
        protected override string GetPersistString()
        {
            return this.GetType().ToString();
        }

        #region LocalizationEvents

        public void LocalizeStrings()
        {
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3162);
            TabText = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3162);
            floatingToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3163);
            closeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)103);
            systemExplorer.LocalizeStrings();
        }

        void LECLibrary_OnCultureChangeEvent(object sender)
        {
            if (!IsHandleCreated)
                return;

            if (InvokeRequired)
            {
                object[] paramArray = { sender };
                BeginInvoke(
                    new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(this.Invoke_OnCultureChangeEvent),
                    paramArray);
            }
            else
            {
                Invoke_OnCultureChangeEvent(sender);
            }
        }

        private void Invoke_OnCultureChangeEvent(object sender)
        {
            LocalizeStrings();
        }

        #endregion

        #region InitializeComponent stuff

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.systemExplorer = new CalriNo.MarkerLib.NET.SystemExplorer();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemExplorer
            // 
            this.systemExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemExplorer.Location = new System.Drawing.Point(0, 0);
            this.systemExplorer.Name = "systemExplorer";
            this.systemExplorer.Size = new System.Drawing.Size(283, 249);
            this.systemExplorer.TabIndex = 0;
            // 
            // dockFormsContextMenuStrip
            // 
            this.dockFormsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.dockFormsContextMenuStrip.Name = "dockFormsContextMenuStrip";
            this.dockFormsContextMenuStrip.Size = new System.Drawing.Size(153, 70);
            // 
            // floatingToolStripMenuItem
            // 
            this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
            this.floatingToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.floatingToolStripMenuItem.Text = "Float";
            this.floatingToolStripMenuItem.Click += new System.EventHandler(this.floatingToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // LaserSystemViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 249);
            this.Controls.Add(this.systemExplorer);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "LaserSystemViewerForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "LaserSystemViewerForm";
            this.Text = "LaserSystemViewerForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LaserSystemViewerForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region UI events

        private void LaserSystemViewerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.FloatAt(new Rectangle(Cursor.Position, this.Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
