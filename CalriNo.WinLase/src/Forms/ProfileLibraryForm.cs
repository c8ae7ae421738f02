/*
 * A dockable tool window that fills itself with a ProfileLibrary control and gives its dock tab a
 * menu to float or close it. It may float or dock on any edge but not in the document area.
 * Captions come from localized string ids, applied in the constructor and again on each culture
 * change raised by the LECLibrary singleton, a subscription made in OnCreateControl and removed
 * once on disposal. The inner control's PropertiesItemClick is re-raised from this form, and on
 * close the form reports itself to the owning MainForm and drops that reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
    #region ProfileLibrary class

    internal class ProfileLibraryForm : DockContent
    {
        private System.ComponentModel.IContainer components;
        private MarkerLib.NET.ProfileLibrary profileLibrary;
	    private ContextMenuStrip dockFormsContextMenuStrip;
	    private ToolStripMenuItem floatingToolStripMenuItem;
	    private ToolStripMenuItem closeToolStripMenuItem;

        /// <summary>
        /// Guards ReleaseResources so the culture-change handler is detached only once, however
        /// often Dispose runs.
        /// </summary>
        private bool resourcesReleased = false;
        /// <summary>
        /// Owner notified in ProfileLibraryForm_FormClosed, then set to null.
        /// </summary>
        private MainForm parentForm;

        #region Constructor

        // This is the constructor of the ProfileLibraryForm class.
        internal ProfileLibraryForm(MainForm parentForm)
        {
            this.parentForm = parentForm;

            InitializeComponent();	// Required for Windows Form Designer support
            LocalizeStrings();

            this.DockAreas = 0;
            // The set leaves out DockAreas.Document, so the window can float or dock on an edge
            // but never join the document area.
            this.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight |
                DockAreas.DockTop | DockAreas.DockBottom;
        }

        #endregion

        #region Control event handlers...

        /// <summary>
        /// Perform actions that must occur once the form is ready for interaction.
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

        #region public interface

        /// <summary>
        /// Forwards the hosted ProfileLibrary's PropertiesItemClick with the original sender and
        /// arguments, so callers subscribe on the form rather than the inner control.
        /// </summary>
        public event MarkerLib.NET.ProfileLibrary.ContextMenuEventHandler PropertiesItemClick;

        #endregion

        #region LocalizationEvents

        // This is the main localization routine
        public void LocalizeStrings()
        {
            // Caption and tab text share one string id, so the two match.
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)23);
            TabText = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)23);
            floatingToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)3163);
            closeToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr((ushort)103);
            // The hosted library control localizes its own text.
            profileLibrary.LocalizeStrings();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileLibraryForm));
            this.profileLibrary = new CalriNo.MarkerLib.NET.ProfileLibrary();
            this.dockFormsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockFormsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // profileLibrary
            // 
            this.profileLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileLibrary.Location = new System.Drawing.Point(0, 0);
            this.profileLibrary.Name = "profileLibrary";
            this.profileLibrary.Size = new System.Drawing.Size(292, 266);
            this.profileLibrary.TabIndex = 0;
            this.profileLibrary.PropertiesItemClick += new CalriNo.MarkerLib.NET.ProfileLibrary.ContextMenuEventHandler(this.profileLibrary_PropertiesItemClick);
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
            // ProfileLibraryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.profileLibrary);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProfileLibraryForm";
            this.TabPageContextMenuStrip = this.dockFormsContextMenuStrip;
            this.TabText = "Profile Library";
            this.Text = "Profile Library";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProfileLibraryForm_FormClosed);
            this.dockFormsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region UI events

        private void ProfileLibraryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Notify the owner before clearing the reference, so it can drop this window from its
            // own state.
            parentForm.OnDockFormClose(this);
            parentForm = null;
        }

        void profileLibrary_PropertiesItemClick(object sender, EventArgs e)
        {
            // With no subscribers the event field is null, so the click is simply dropped.
            if (PropertiesItemClick != null)
                PropertiesItemClick(sender, e);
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
