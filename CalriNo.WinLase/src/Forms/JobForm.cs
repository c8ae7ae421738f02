/*
 * Hosts one job in a dockable document tab and connects that job to the rest of the application.
 * The embedded JobContainer raises context-menu events, and this form re-raises them through its
 * own public events. Save, save-to-laser-system and closing are reported through
 * OnFormStatusChange, and a JobClosing subscriber can veto the close. Library-wide job and culture
 * events are marshalled onto the UI thread to refresh the tab title and the localized texts.
 * Library subscriptions are made in OnCreateControl and removed once in ReleaseResources, and the
 * ActiveDocumentChanged subscription lives from Shown until FormClosed.
 */
namespace CalriNo.WinLase.Forms
{
    using WeifenLuo.WinFormsUI.Docking;
    using CalriNo;
    using CalriNo.LECDefinitions;
    using CalriNo.LocalizedStrings;
    using CalriNo.MarkerLib.NET;
    using CalriNo.WinLase.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    internal class JobForm : DockContent
    {
        /// <summary>
        /// Signature of OnFormStatusChange handlers; a handler of a JobClosing event can set
        /// e.eventResult to LECEventResult.Cancel to stop the form from closing.
        /// </summary>
        public delegate void JobFormEventHandler(object sender, LECJobEventArgs e);

        private IContainer components;
        private ContextMenuStrip contextMenuStripJobFile;
        /// <summary>
        /// Set on the first call to ReleaseResources so that a second Dispose does not unsubscribe
        /// from the library events again.
        /// </summary>
        private bool resourcesReleased;
        /// <summary>
        /// Assigned by the constructor and cleared in FormClosed; the close menu handlers check it
        /// for null before using it.
        /// </summary>
        private MainForm parentForm;
        /// <summary>
        /// Backing delegate for OnFormStatusChange; it is invoked directly by the save,
        /// save-to-laser and closing handlers.
        /// </summary>
        private JobFormEventHandler OnJobFormEvent;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem closeAllButThisToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private JobContainer jobContainer;
        private ToolStripMenuItem saveJobToLaserSystemToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem revertToSaveToolStripMenuItem;
        /// <summary>
        /// Backing delegates for the public context-menu events; the jobContainer_* handlers invoke
        /// them with the container's sender and arguments.
        /// </summary>
        private JobContainer.ContextMenuEventHandler OnQuickMarkItemClick;
        private JobContainer.ContextMenuEventHandler OnPreviewMarkItemClick;
        private JobContainer.ContextMenuEventHandler OnRunItemClick;
        private JobContainer.ContextMenuEventHandler OnRunRemotelyItemClick;
        private JobContainer.ContextMenuEventHandler OnPropertiesItemClick;
        private JobContainer.ContextMenuEventHandler OnTransformsItemClick;
        /// <summary>
        /// When true, the next ActiveDocumentChanged that makes this form active skips
        /// LECLibrary.ActivateJob and resets the flag.
        /// </summary>
        private bool activatedExternal;
        private object ownerForm;
        /// <summary>
        /// When false, the next FormClosing skips the JobClosing query; FormClosing sets it back to
        /// true.
        /// </summary>
        private bool showCloseQuery = true;

        /// <summary>
        /// Designer-style setup that builds the tab context menu, fills the form with jobContainer
        /// and wires all event handlers. The English menu texts set here are overwritten by
        /// LocalizeStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JobForm));
            this.contextMenuStripJobFile = new ContextMenuStrip(this.components);
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.saveJobToLaserSystemToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.closeAllButThisToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.revertToSaveToolStripMenuItem = new ToolStripMenuItem();
            this.jobContainer = new JobContainer();
            this.contextMenuStripJobFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripJobFile
            // 
            this.contextMenuStripJobFile.Items.AddRange(new ToolStripItem[] {
                this.saveToolStripMenuItem,
                this.saveJobToLaserSystemToolStripMenuItem,
                this.toolStripSeparator1,
                this.closeToolStripMenuItem,
                this.closeAllButThisToolStripMenuItem,
                this.toolStripSeparator2,
                this.revertToSaveToolStripMenuItem});
            this.contextMenuStripJobFile.Name = "contextMenuStrip";
            this.contextMenuStripJobFile.Size = new Size(195, 126);
            this.contextMenuStripJobFile.Opening += new CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = Resources.save;
            this.saveToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.saveToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(194, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveJobToLaserSystemToolStripMenuItem
            // 
            this.saveJobToLaserSystemToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.saveJobToLaserSystemToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.saveJobToLaserSystemToolStripMenuItem.Name = "saveJobToLaserSystemToolStripMenuItem";
            this.saveJobToLaserSystemToolStripMenuItem.Size = new Size(194, 22);
            this.saveJobToLaserSystemToolStripMenuItem.Text = "Save To Laser System...";
            this.saveJobToLaserSystemToolStripMenuItem.Click += new EventHandler(this.saveJobToLaserSystemToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(191, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.closeToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new Size(194, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new EventHandler(this.closeJob_Click);
            // 
            // closeAllButThisToolStripMenuItem
            // 
            this.closeAllButThisToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.closeAllButThisToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.closeAllButThisToolStripMenuItem.Name = "closeAllButThisToolStripMenuItem";
            this.closeAllButThisToolStripMenuItem.Size = new Size(194, 22);
            this.closeAllButThisToolStripMenuItem.Text = "Close All But This";
            this.closeAllButThisToolStripMenuItem.Click += new EventHandler(this.closeMultipleJobs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(191, 6);
            // 
            // revertToSaveToolStripMenuItem
            // 
            this.revertToSaveToolStripMenuItem.Name = "revertToSaveToolStripMenuItem";
            this.revertToSaveToolStripMenuItem.Size = new Size(194, 22);
            this.revertToSaveToolStripMenuItem.Text = "Revert To Saved";
            this.revertToSaveToolStripMenuItem.Click += new EventHandler(this.revertToSave_Click);
            // 
            // jobContainer
            // 
            this.jobContainer.AllowDrop = true;
            this.jobContainer.CorrectionTableInvalid = false;
            this.jobContainer.Dock = DockStyle.Fill;
            this.jobContainer.Location = new Point(0, 0);
            this.jobContainer.Name = "jobContainer";
            this.jobContainer.Size = new Size(359, 309);
            this.jobContainer.SurfaceContourInvalid = false;
            this.jobContainer.TabIndex = 1;
            this.jobContainer.QuickMarkItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_QuickMarkItemClick);
            this.jobContainer.PreviewMarkItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_PreviewMarkItemClick);
            this.jobContainer.RunItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_RunItemClick);
            this.jobContainer.RunRemotelyItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_RunRemotelyItemClick);
            this.jobContainer.PropertiesItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_PropertiesItemClick);
            this.jobContainer.TransformsItemClick += new JobContainer.ContextMenuEventHandler(this.jobContainer_TransformsItemClick);
            // 
            // JobForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(359, 309);
            this.Controls.Add(this.jobContainer);
            this.DoubleBuffered = true;
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JobForm";
            this.TabPageContextMenuStrip = this.contextMenuStripJobFile;
            this.TabText = "JobForm";
            this.Text = "JobForm";
            this.FormClosing += new FormClosingEventHandler(this.JobForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.JobForm_FormClosed);
            this.Shown += new EventHandler(this.JobForm_Shown);
            this.contextMenuStripJobFile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal JobForm(MainForm parentForm)
        {
            this.parentForm = parentForm;
            // InitializeComponent must run before LocalizeStrings, because LocalizeStrings writes
            // to the menu items it creates.
            InitializeComponent();
            LocalizeStrings();
            // Clearing DockAreas and then setting only Document limits the form to the document
            // area of the dock panel.
            DockAreas = 0;
            DockAreas = DockAreas.Document;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Forcing the handle here lets the IsHandleCreated checks in the library event
            // handlers pass, so BeginInvoke can marshal events that arrive before the form is
            // shown.
            if (!IsHandleCreated)
            {
                CreateHandle();
            }
            LECLibrary.Instance.OnManagedJobEvent += new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
            LECLibrary.Instance.OnCultureChangeEvent += new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing before base.Dispose stops library events from reaching a disposed
            // form.
            ReleaseResources();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ReleaseResources()
        {
            if (!resourcesReleased)
            {
                resourcesReleased = true;
                // Removing a freshly created delegate works because delegates compare equal when
                // their target and method match.
                LECLibrary.Instance.OnManagedJobEvent -= new LECLibrary.JobEventHandler(LECLibrary_OnManagedJobEvent);
                LECLibrary.Instance.OnCultureChangeEvent -= new LECLibrary.CultureChangeNotification(LECLibrary_OnCultureChangeEvent);
            }
        }

        protected override string GetPersistString()
        {
            // Every JobForm returns the same persist string, the type name, for the dock layout.
            return GetType().ToString();
        }

        public event JobFormEventHandler OnFormStatusChange
        {
            add { OnJobFormEvent += value; }
            remove { OnJobFormEvent -= value; }
        }

        public event JobContainer.ContextMenuEventHandler QuickMarkItemClick
        {
            add { OnQuickMarkItemClick += value; }
            remove { OnQuickMarkItemClick -= value; }
        }

        public event JobContainer.ContextMenuEventHandler PreviewMarkItemClick
        {
            add { OnPreviewMarkItemClick += value; }
            remove { OnPreviewMarkItemClick -= value; }
        }

        public event JobContainer.ContextMenuEventHandler RunItemClick
        {
            add { OnRunItemClick += value; }
            remove { OnRunItemClick -= value; }
        }

        public event JobContainer.ContextMenuEventHandler RunRemotelyItemClick
        {
            add { OnRunRemotelyItemClick += value; }
            remove { OnRunRemotelyItemClick -= value; }
        }

        public event JobContainer.ContextMenuEventHandler PropertiesItemClick
        {
            add { OnPropertiesItemClick += value; }
            remove { OnPropertiesItemClick -= value; }
        }

        public event JobContainer.ContextMenuEventHandler TransformsItemClick
        {
            add { OnTransformsItemClick += value; }
            remove { OnTransformsItemClick -= value; }
        }

        public JobContainer JobContainerControl
        {
            get { return jobContainer; }
        }

        public object OwnerForm
        {
            get { return ownerForm; }
            set { ownerForm = value; }
        }

        public bool ShowCloseQuery
        {
            get { return showCloseQuery; }
            set { showCloseQuery = value; }
        }

        /// <summary>
        /// The numbers are keys passed to LocStr.GetLocStr. This method runs once from the
        /// constructor and again on each culture change, and it also relocalizes the container.
        /// </summary>
        private void LocalizeStrings()
        {
            saveToolStripMenuItem.Text = LocStr.GetLocStr(80);
            saveJobToLaserSystemToolStripMenuItem.Text = LocStr.GetLocStr(1621);
            closeToolStripMenuItem.Text = LocStr.GetLocStr(103);
            closeAllButThisToolStripMenuItem.Text = LocStr.GetLocStr(3190);
            revertToSaveToolStripMenuItem.Text = LocStr.GetLocStr(4496);
            jobContainer.LocalizeStrings();
        }

        internal void MakeVisible(bool visible)
        {
            jobContainer.Visible = visible;
        }

        internal void SetMousePointerMode(MouseMode mode)
        {
            jobContainer.SetMousePointerMode(mode);
        }

        internal void ZoomFull()
        {
            jobContainer.ZoomFull();
        }

        internal void ZoomOut()
        {
            jobContainer.ZoomOut();
        }

        internal void ZoomObjects()
        {
            jobContainer.ZoomObjects();
        }

        internal void ZoomSelection()
        {
            jobContainer.ZoomSelection();
        }

        /// <summary>
        /// Library events can be raised on another thread. BeginInvoke queues the work on the UI
        /// thread without blocking the raiser. Events that arrive before the handle exists are
        /// dropped.
        /// </summary>
        private void LECLibrary_OnManagedJobEvent(object sender, LECJobEventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                object[] args = new object[] { sender, e };
                BeginInvoke(new LECLibrary.JobEventHandler(Invoke_OnManagedJobEvent), args);
                return;
            }
            Invoke_OnManagedJobEvent(sender, e);
        }

        /// <summary>
        /// Events raised by this form itself are ignored. The job is taken from objArray[0] when
        /// that is an LECJob, and otherwise from parentObject. Events for any job other than the
        /// one shown here are ignored. Example: ObjectAdded for the shown job "Part1" sets the
        /// title and tab text to "Part1*".
        /// </summary>
        private void Invoke_OnManagedJobEvent(object sender, LECJobEventArgs e)
        {
            if (sender == this)
            {
                return;
            }
            LECJob job = null;
            if (e.objArray != null && e.objArray.Length > 0 && e.objArray[0] is LECJob)
            {
                job = e.objArray[0] as LECJob;
            }
            if (job == null)
            {
                job = e.parentObject as LECJob;
                if (job == null)
                {
                    return;
                }
            }
            if (job != jobContainer.CurrentJob)
            {
                return;
            }
            switch (e.eventType)
            {
                // A save or rename shows the plain name, which removes any "*" added by a
                // modification.
                case LECJobEventType.JobSaved:
                case LECJobEventType.JobRenamed:
                    Text = jobContainer.CurrentJob.Name;
                    TabText = jobContainer.CurrentJob.Name;
                    ToolTipText = jobContainer.CurrentJob.FilePath;
                    break;
                // These modification events mark the title as unsaved with a trailing "*". Event
                // types not listed leave the title unchanged.
                case LECJobEventType.JobModified:
                case LECJobEventType.ObjectAdded:
                case LECJobEventType.ObjectDeleted:
                case LECJobEventType.ObjectModified:
                case LECJobEventType.ObjectMoved:
                case LECJobEventType.ObjectsGrouped:
                case LECJobEventType.ObjectsUngrouped:
                case LECJobEventType.ObjectOrderChanged:
                case LECJobEventType.LayerAdded:
                case LECJobEventType.LayerDeleted:
                case LECJobEventType.LayerModified:
                case LECJobEventType.JobPropertiesChanged:
                    Text = jobContainer.CurrentJob.Name + "*";
                    TabText = jobContainer.CurrentJob.Name + "*";
                    ToolTipText = jobContainer.CurrentJob.FilePath;
                    break;
            }
        }

        /// <summary>
        /// Uses the same marshalling as the job event handler: it does nothing without a handle and
        /// queues the work when called off the UI thread.
        /// </summary>
        private void LECLibrary_OnCultureChangeEvent(object sender)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                object[] args = new object[] { sender };
                BeginInvoke(new LECLibrary.CultureChangeNotification(Invoke_OnCultureChangeEvent), args);
                return;
            }
            Invoke_OnCultureChangeEvent(sender);
        }

        private void Invoke_OnCultureChangeEvent(object sender)
        {
            LocalizeStrings();
        }

        /// <summary>
        /// Each of these handlers forwards the container's original sender, not this form, and does
        /// nothing when there are no subscribers.
        /// </summary>
        private void jobContainer_PreviewMarkItemClick(object sender, EventArgs e)
        {
            if (OnPreviewMarkItemClick != null)
            {
                OnPreviewMarkItemClick(sender, e);
            }
        }

        private void jobContainer_QuickMarkItemClick(object sender, EventArgs e)
        {
            if (OnQuickMarkItemClick != null)
            {
                OnQuickMarkItemClick(sender, e);
            }
        }

        private void jobContainer_RunItemClick(object sender, EventArgs e)
        {
            if (OnRunItemClick != null)
            {
                OnRunItemClick(sender, e);
            }
        }

        private void jobContainer_RunRemotelyItemClick(object sender, EventArgs e)
        {
            if (OnRunRemotelyItemClick != null)
            {
                OnRunRemotelyItemClick(sender, e);
            }
        }

        private void jobContainer_PropertiesItemClick(object sender, EventArgs e)
        {
            if (OnPropertiesItemClick != null)
            {
                OnPropertiesItemClick(sender, e);
            }
        }

        private void jobContainer_TransformsItemClick(object sender, EventArgs e)
        {
            if (OnTransformsItemClick != null)
            {
                OnTransformsItemClick(sender, e);
            }
        }

        private void JobForm_Shown(object sender, EventArgs e)
        {
            // Subscribed on Shown, when DockPanel is available; FormClosed removes the
            // subscription.
            DockPanel.ActiveDocumentChanged += new EventHandler(DockPanel_ActiveDocumentChanged);
        }

        private void closeJob_Click(object sender, EventArgs e)
        {
            if (parentForm == null || jobContainer == null)
            {
                return;
            }
            parentForm.CloseJob(jobContainer.CurrentJob);
        }

        private void closeMultipleJobs_Click(object sender, EventArgs e)
        {
            if (parentForm == null || jobContainer == null)
            {
                return;
            }
            parentForm.CloseAllJobsButThisJob(jobContainer.CurrentJob);
        }

        /// <summary>
        /// Asks for confirmation and clears Dirty so the job is closed as unmodified. It then
        /// closes the job and reopens the file from disk. The reopen is skipped when the container
        /// still holds a job with the same path, which means the close did not take effect.
        /// </summary>
        private void revertToSave_Click(object sender, EventArgs e)
        {
            string filePath = jobContainer.CurrentJob.FilePath;
            string message = string.Format(LocStr.GetLocStr(4498), Path.GetFileName(filePath));
            if (MessageBox.Show(this, message, LECLibrary.Instance.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The local copy keeps MainForm reachable for OpenJob in case closing the job
                // closes this form, because FormClosed sets parentForm to null.
                MainForm mainForm = parentForm;
                jobContainer.CurrentJob.Dirty = false;
                mainForm.CloseJob(jobContainer.CurrentJob);
                if (jobContainer.CurrentJob == null || jobContainer.CurrentJob.FilePath != filePath)
                {
                    mainForm.OpenJob(filePath);
                }
            }
        }

        private void JobForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs only when someone listens and a job is loaded. A subscriber can answer
            // JobClosing with Cancel to veto the close. Setting ShowCloseQuery to false suppresses
            // the query for one close only.
            if (OnJobFormEvent != null && jobContainer.CurrentJob != null)
            {
                LECJobEventArgs args = new LECJobEventArgs(LECJobEventType.JobClosing, new LECJob[] { jobContainer.CurrentJob }, null);
                if (ShowCloseQuery)
                {
                    if (OnJobFormEvent != null)
                    {
                        OnJobFormEvent(this, args);
                    }
                    if (args.eventResult == LECEventResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
                ShowCloseQuery = true;
            }
        }

        private void JobForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reverses the Shown subscription and drops the parent reference before the container
            // closes its job.
            DockPanel.ActiveDocumentChanged -= new EventHandler(DockPanel_ActiveDocumentChanged);
            parentForm = null;
            jobContainer.CloseJob();
        }

        private void DockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // Acts only when this form has become the active document. In that case it tells the
            // library which job is now active, unless activatedExternal asks to skip this one
            // time.
            if (DockPanel == null || DockPanel.ActiveDocument != this)
            {
                return;
            }
            if (activatedExternal)
            {
                activatedExternal = false;
                return;
            }
            if (jobContainer.CurrentJob != null)
            {
                LECLibrary.Instance.ActivateJob(jobContainer.CurrentJob);
            }
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // "Close All But This" is enabled only when more than one document is open. Revert is
            // enabled only for a modified job whose non-empty path exists on disk, so a new,
            // never-saved job keeps it disabled.
            closeAllButThisToolStripMenuItem.Enabled = DockPanel.DocumentsCount > 1;
            revertToSaveToolStripMenuItem.Enabled = jobContainer.CurrentJob.Dirty && !string.IsNullOrEmpty(jobContainer.CurrentJob.FilePath) && File.Exists(jobContainer.CurrentJob.FilePath);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The save itself is left to the OnFormStatusChange subscriber; without one the menu
            // item has no effect.
            if (OnJobFormEvent != null)
            {
                OnJobFormEvent(this, new LECJobEventArgs(LECJobEventType.JobSave, new LECJob[] { jobContainer.CurrentJob }, null));
            }
        }

        private void saveJobToLaserSystemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The request is sent as a JobSaveToLaserSystem event carrying the current job; only a
            // subscriber acts on it.
            if (OnJobFormEvent != null)
            {
                OnJobFormEvent(this, new LECJobEventArgs(LECJobEventType.JobSaveToLaserSystem, new LECJob[] { jobContainer.CurrentJob }, null));
            }
        }
    }
}
