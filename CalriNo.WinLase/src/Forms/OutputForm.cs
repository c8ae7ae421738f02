/*
 * A dockable tool window that fills itself with an OutputLog control and gives its dock tab a menu
 * to float or close it. Its captions come from localized string ids, applied once in the
 * constructor and again whenever the LECLibrary singleton reports a culture change. That
 * subscription is made in OnCreateControl and removed once during disposal. On close the window
 * reports itself to the owning MainForm and drops its reference to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
	#region Outputview class

    internal class OutputForm : DockContent 
    {
        private System.ComponentModel.IContainer components;
        private MarkerLib.NET.OutputLog outputLog;
	    private ContextMenuStrip dockFormsContextMenuStrip;
	    private ToolStripMenuItem floatingToolStripMenuItem;
	    private ToolStripMenuItem closeToolStripMenuItem;

        /// <summary>
        /// Guards ReleaseResources so the culture-change handler is detached only once, however
        /// often Dispose runs.
        /// </summary>
        private bool resourcesReleased = false;
        /// <summary>
        /// Owner notified in OutputForm_FormClosed, then set to null.
        /// </summary>
        private MainForm parentForm;

        #region Constructor

        // This is the constructor of the OutputForm class.
        internal OutputForm(MainForm parentForm)
        {
            this.parentForm = parentForm;

            InitializeComponent();	// Required for Windows Form Designer support
            LocalizeStrings();
        }

        #endregion

        #region Control event handlers...

        /// <summary>
        /// Perform action that must occur once the form is ready for interation.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Forcing the handle here makes IsHandleCreated true before culture-change events
            // arrive, which the handler checks before marshalling.
            if (!IsHandleCreated)
                this.CreateHandle();

            CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent +=
                new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                    LECLibrary_OnCultureChangeEvent);
        }

        //  Release any resources held before destroying the form.
        //  Set the 'resourcesReleased' flag to true so that we
        //  will be sure not to duplicate that cleanup.
        protected override void Dispose(bool disposing)
        {
            // Sits outside the disposing check, so the handler is detached on both the disposing
            // and the finalizer path.
            ReleaseResources();

            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // This method releases all resources held by this object.
        private void ReleaseResources()
        {
            if (!resourcesReleased) {
                resourcesReleased = true;

                // A new delegate over the same method and target compares equal, so this removes
                // the handler added in OnCreateControl.
                CalriNo.MarkerLib.NET.LECLibrary.Instance.OnCultureChangeEvent -=
                    new CalriNo.MarkerLib.NET.LECLibrary.CultureChangeNotification(
                        LECLibrary_OnCultureChangeEvent);
            }
        }

        #endregion

        protected override string GetPersistString()
        {
            // The full type name identifies this window when the docking panel saves and restores
            // a layout.
            return this.GetType().ToString();
        }

        #region LocalizationEvents

        // This is the main localization routine
        public void LocalizeStrings()
        {
            // Caption and tab text share one string id, so the two match.
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3152);
            TabText = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3152);
            floatingToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3163);
            closeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)103);
            // The hosted log control localizes its own text.
            outputLog.LocalizeStrings();
        }

        // If our thread is different that the class that created us, then
        // we need to marshal the event.
        void LECLibrary_OnCultureChangeEvent(object sender)
        {
            // We should not get messages until the Window Handle has been
            // created.  But let's be sure...
            if (!IsHandleCreated)
                return;

            // BeginInvoke queues the update on the UI thread without blocking the thread that
            // raised the event.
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
            //make our changes
            LocalizeStrings();
        }

        #endregion

        #region InitializeComponent stuff

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.outputLog = new CalriNo.MarkerLib.NET.OutputLog();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // outputLog
            // 
            this.outputLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputLog.Location = new System.Drawing.Point(0, 0);
            this.outputLog.Name = "outputLog";
            this.outputLog.Size = new System.Drawing.Size(529, 151);
            this.outputLog.TabIndex = 0;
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
            // OutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 151);
            this.Controls.Add(this.outputLog);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "OutputForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "OutputForm";
            this.Text = "OutputForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OutputForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region UI events

        private void OutputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Notify the owner before clearing the reference, so it can drop this window from its
            // own state.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Floats the window at the cursor position, keeping its current size.
            this.FloatAt(new Rectangle(Cursor.Position, this.Size));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }

    #endregion
}
