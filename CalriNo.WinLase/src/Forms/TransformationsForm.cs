/*
 * Shows a TransformationTool control inside a dockable panel from the WeifenLuo docking library,
 * with a tab context menu offering Float and Close. Captions come from LocalizedStrings. They are
 * refreshed when LECLibrary raises its culture-change event, which the form subscribes to in
 * OnCreateControl, marshals onto the UI thread, and unsubscribes from once, during Dispose. When
 * the panel is first shown, the tool's sorting and toolbar are set. When it closes, it reports
 * itself to the owning MainForm and drops that reference. GetPersistString gives the docking
 * library the type name as this panel's layout identifier.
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
    internal class TransformationsForm : DockContent
    {                       
        #region Data members

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Child control that fills the client area. It is created in InitializeComponent, before
        /// LocalizeStrings forwards to it.
        /// </summary>
        private TransformationTool transformTool;
        private System.Windows.Forms.ContextMenuStrip dockFormsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        /// <summary>
        /// Guard that lets ReleaseResources remove the culture-change handler only once, even when
        /// Dispose is called repeatedly.
        /// </summary>
        private bool resourcesReleased = false;
        /// <summary>
        /// Owner to notify on close. It is cleared right after OnDockFormClose, so it is null once
        /// FormClosed has run.
        /// </summary>
        MainForm parentForm;
        #endregion Data members


        #region Constructors / Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal TransformationsForm(MainForm parentForm)
        {
            this.parentForm = parentForm;
            
            // Required for Windows.Form Designer support.
            InitializeComponent();

            // Localize the header
            LocalizeStrings();

            // Set the dock areas
            // Note: Must hide the content a frame work bug that does not respect initiial docking
            this.DockAreas = 0;
            // The preceding 0 makes this assignment a real change of DockAreas. The panel may dock
            // left, right, top or bottom, or float, but not in the document area.
            this.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
        }
        #endregion Constructors / Destructors

        #region Overloads

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The handle must exist before subscribing, because the culture handler ignores events
            // while IsHandleCreated is false and uses the handle for BeginInvoke.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            // Register for culture change notification
            LECLibrary.Instance.OnCultureChangeEvent += new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
        }

        protected override void Dispose(bool disposing)
        {
            // Called before the disposing check, so the subscription is dropped whether disposing
            // is true or false.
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
                // The flag is set before unsubscribing. The new delegate below compares equal to
                // the one added earlier (same method, same target), so -= removes that
                // subscription.
                this.resourcesReleased = true;

                // De-register for culture change notification
                LECLibrary.Instance.OnCultureChangeEvent -= new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
            }
        }

        protected override string GetPersistString()
        {
            // Returns the full type name, for example CalriNo.WinLase.Forms.TransformationsForm,
            // which serves as this panel's identifier in a saved layout.
            return GetType().ToString();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Localize 
        /// </summary>
        public void LocalizeStrings()
        {
            Text = LocalizedStrings.LocStr.GetLocStr(4100) ; //Transformation
            TabText = LocalizedStrings.LocStr.GetLocStr(4100); //Transformation
            floatingToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(3163); // "Floating" ;
            closeToolStripMenuItem.Text = LocalizedStrings.LocStr.GetLocStr(103); // "Close" ;
            // After its own captions and menu texts are set, the form has the child control
            // refresh its strings.
            this.transformTool.LocalizeStrings();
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

            // The event can come from another thread. BeginInvoke queues the refresh on the UI
            // thread without waiting, wrapping sender as the one argument of the delegate.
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

        #endregion Event Handlers

        private void TransformationsForm_Shown(object sender, EventArgs e)
        {
            // Set the necessary proerties
            this.transformTool.PropertySort = PropertySort.NoSort;
            // Runs at Shown, after construction, so the toolbar the designer enabled
            // (ToolbarVisible = true) is hidden when the panel first appears, and sorting stays
            // NoSort.
            this.transformTool.ToolbarVisible = false;
        }

        private void TransformationsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Gives this panel back to MainForm, then clears the field so the closed form holds no
            // reference to its owner.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Floats the panel at the mouse pointer with its current size. A pointer at (200,150)
            // and a size of 284 x 262 give a floating rectangle of 284 x 262 starting at
            // (200,150).
            this.FloatAt(new Rectangle(Cursor.Position, this.Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosed, which notifies the owning MainForm.
            this.Close();
        }

        #region Component Designer generated code

        /// <summary>
        /// Wires the context menu as the tab's right-click menu, fills the client area with the
        /// tool, and hooks Shown and FormClosed. The captions and menu texts set here are replaced
        /// by LocalizeStrings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.transformTool = new TransformationTool();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // transformTool
            // 
            this.transformTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transformTool.Location = new System.Drawing.Point(0, 0);
            this.transformTool.Name = "transformTool";
            this.transformTool.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.transformTool.Size = new System.Drawing.Size(284, 262);
            this.transformTool.TabIndex = 0;
            this.transformTool.ToolbarVisible = true;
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
            // TransformationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.transformTool);
            this.DoubleBuffered = true;
            this.Name = "TransformationsForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "DimensionsForm";
            this.Text = "Transformation";
            this.ToolTipText = "Transformation";
            this.Shown += new System.EventHandler(this.TransformationsForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TransformationsForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
