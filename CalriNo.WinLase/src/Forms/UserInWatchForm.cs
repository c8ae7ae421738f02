/*
 * Presents a UserInWatch control in a dockable panel from the WeifenLuo docking library, with a
 * tab context menu for floating or closing it. Captions come from LocalizedStrings. They follow
 * LECLibrary's culture-change event, which is subscribed in OnCreateControl, marshalled onto the
 * UI thread when raised, and unsubscribed once, from Dispose via ReleaseResources. Closing saves
 * tool strip settings, reports the panel to the owning MainForm through OnDockFormClose, and then
 * drops the reference. GetPersistString supplies the type name as this panel's identifier in a
 * saved docking layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using CalriNo;
using CalriNo.MarkerLib.NET;

namespace CalriNo.WinLase.Forms
{
    internal class UserInWatchForm : DockContent
    {                       
        #region Data members

        private System.ComponentModel.IContainer components;        
        private System.Windows.Forms.ContextMenuStrip dockFormsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        /// <summary>
        /// Child control that fills the client area. It exists only after InitializeComponent,
        /// which is why the constructor localizes afterwards.
        /// </summary>
        private UserInWatch userInWatch;
        /// <summary>
        /// Ensures ReleaseResources detaches the culture-change handler only once, even if Dispose
        /// is invoked several times.
        /// </summary>
        private bool resourcesReleased = false;
        /// <summary>
        /// Owner notified on close. It is set to null once OnDockFormClose returns.
        /// </summary>
        MainForm parentForm;
        #endregion Data members


        #region Constructors / Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal UserInWatchForm(MainForm parentForm)
        {
            this.parentForm = parentForm;
                       
            // Required for Windows.Form Designer support.
            InitializeComponent();

            // Localize the header
            LocalizeStrings();

            // Set the dock areas
            // Note: Must hide the content... a framework bug that does not respect initiial docking
            this.DockAreas = 0;
            // Setting 0 beforehand makes this assignment a real change of DockAreas. The result
            // allows the four edges and floating, and leaves out the document area.
            this.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
        }

        #endregion Constructors / Destructors

        #region Overloads

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // A handle is guaranteed before subscribing, because the culture handler returns early
            // without one and needs it for BeginInvoke.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            // Register for culture change notification
            LECLibrary.Instance.OnCultureChangeEvent += new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
        }

        protected override void Dispose(bool disposing)
        {
            // Placed ahead of the disposing test, so the event is detached on both values of
            // disposing.
            ReleaseResources();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Overloads

        #region Private Methods

        private void ReleaseResources()
        {
            if (!this.resourcesReleased)
            {
                // The flag is set before detaching. The freshly built delegate matches the earlier
                // one by method and target, so -= removes that subscription.
                this.resourcesReleased = true;

                // De-register for culture change notification
                LECLibrary.Instance.OnCultureChangeEvent -= new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
            }
        }

        protected override string GetPersistString()
        {
            // Returns the full type name, for example CalriNo.WinLase.Forms.UserInWatchForm, as
            // the identifier stored for this panel in a layout.
            return GetType().ToString();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Localize 
        /// </summary>
        public void LocalizeStrings()
        {
            this.Text = LocalizedStrings.LocStr.GetLocStr(3151);
            TabText = LocalizedStrings.LocStr.GetLocStr(3151);
            floatingToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3163); // "Floating" ;
            closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103); // "Close" ;

            // The child control localizes its own strings after the form's captions and menu items
            // are set.
            this.userInWatch.LocalizeStrings();
        }
        #endregion Public Methods

        #region Event Handlers

        // Invoke the culture change event
        private void LECLibrary_OnCultureChangeEvent(object sender)
        {
            // Make sure the handle has been created
            if (!this.IsHandleCreated)
            {
                return;
            }

            // When raised from a worker thread, the notification is queued to the UI thread with
            // BeginInvoke, which returns at once. Otherwise the captions are refreshed directly.
            if (InvokeRequired)
            {
                object[] arguments = new object[] { sender };
                BeginInvoke(new LECLibrary.CultureChangeNotification(Invoke_OnCultureChangeEvent), arguments);
            }
            else
            {
                Invoke_OnCultureChangeEvent(sender);
            }
        }

        private void Invoke_OnCultureChangeEvent(object sender)
        {
            // Cannot do much here cause we don't know which of the dialogs was originally active
           // if so we need the previous culture
            this.LocalizeStrings();
        }

        private void IOPortsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores, via ToolStripManager, the settings of the tool strips on this form.
            ToolStripManager.SaveSettings(this);
        }

        private void IOPortsForm_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Hands the panel back to MainForm first, then clears the field so the closed form no
            // longer holds its owner.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }
        #endregion Event Handlers

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Floats the panel at the mouse pointer, keeping its size. A pointer at (50,80) and a
            // size of 377 x 305 give a 377 x 305 floating rectangle starting at (50,80).
            this.FloatAt(new Rectangle(Cursor.Position, this.Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close triggers FormClosing and then FormClosed, so settings are saved before the
            // owner is told.
            this.Close();
        }

        #region Component Designer generated code

        /// <summary>
        /// Makes the context menu the tab's right-click menu, fills the client area with the watch
        /// control, loads the icon from resources, and wires both closing handlers. The "IO Port
        /// Status" and menu texts set here are overwritten by LocalizeStrings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInWatchForm));
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userInWatch = new UserInWatch();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockFormsContextMenuStrip
            // 
            this.dockFormsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.dockFormsContextMenuStrip.Name = "dockFormsContextMenuStrip";
            this.dockFormsContextMenuStrip.Size = new System.Drawing.Size(104, 48);
            // 
            // floatingToolStripMenuItem
            // 
            this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
            this.floatingToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.floatingToolStripMenuItem.Text = "Float";
            this.floatingToolStripMenuItem.Click += new System.EventHandler(this.floatingToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // userInWatch
            // 
            this.userInWatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userInWatch.Location = new System.Drawing.Point(0, 0);
            this.userInWatch.Name = "userInWatch";
            this.userInWatch.Size = new System.Drawing.Size(377, 305);
            this.userInWatch.TabIndex = 1;
            // 
            // UserInWatchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 305);
            this.Controls.Add(this.userInWatch);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserInWatchForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "IO Port Status";
            this.Text = "IO Port Status";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IOPortsForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IOPortsForm_FormClosing);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

    }
}
