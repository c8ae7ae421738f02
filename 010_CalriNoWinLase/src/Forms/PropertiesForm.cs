using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable properties window (View > Properties Window, and Properties in the job, Job Explorer and Profile
    /// Library context menus); it hosts MarkerLib.NET's PropertyInspector, which shows what the library browses.
    /// MainForm keeps one instance (ShowDockableForm, DeserializeForm) and forgets it when it closes.
    /// </summary>
    internal class PropertiesForm : DockContent
    {
        private System.ComponentModel.IContainer components;
        private CalriNo.MarkerLib.NET.PropertyInspector propertyInspector;
        private ContextMenuStrip dockFormsContextMenuStrip;
        private ToolStripMenuItem floatingToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;

        private bool resourcesReleased = false;
        private MainForm parentForm;

        #region Constructor

        internal PropertiesForm(MainForm parentForm)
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
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3161);
            TabText = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3161);
            floatingToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3163);
            closeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)103);
            propertyInspector.LocalizeStrings();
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
            this.propertyInspector = new CalriNo.MarkerLib.NET.PropertyInspector();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyInspector
            // 
            this.propertyInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyInspector.Location = new System.Drawing.Point(0, 0);
            this.propertyInspector.Name = "propertyInspector";
            this.propertyInspector.Size = new System.Drawing.Size(254, 229);
            this.propertyInspector.TabIndex = 0;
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
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 229);
            this.Controls.Add(this.propertyInspector);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PropertiesForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "PropertiesForm";
            this.Text = "PropertiesForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PropertiesForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region UI events

        private void PropertiesForm_FormClosed(object sender, FormClosedEventArgs e)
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
