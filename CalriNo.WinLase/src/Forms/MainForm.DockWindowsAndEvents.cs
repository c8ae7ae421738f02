/*
 * Opens, restores and tracks the main window's tool windows, and moves library notifications onto
 * the UI thread. ShowDockableForm either brings back a tool window that is already visible or
 * creates the matching window, stores it in its MainForm field and shows it on dockPanel.
 * DeserializeForm builds the same windows from a saved layout string, but returns them unshown.
 * OnDockFormClose clears the field that refers to a closing window. Each LECLibrary_On* handler
 * drops events that arrive before the window handle exists and sends the rest through BeginInvoke
 * to its Invoke_* partner, which updates toolbars, status labels, jobs or strings; MainForm_Load
 * opens the files named on the command line once the form is initialized.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Threading;
using CalriNo.MarkerLib.NET;
using WeifenLuo.WinFormsUI.Docking;
using CalriNo.WinLase.Properties;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.WinLase.Forms
{
    internal partial class MainForm : Form
    {
        #region SubWindow support
        /// <summary>
        /// Shows one tool window per type. If GetVisibleDockForm finds one, the window is flashed
        /// and focused, and no second instance is made. Otherwise the branch that matches formType
        /// creates the window, keeps it in its field and shows it. A type with no branch does
        /// nothing.
        /// </summary>
        private void ShowDockableForm(Type formType)
        {
            // A null result means no visible instance of formType exists, so the method goes on to
            // the creation branches below.
            IDockContent dockForm = GetVisibleDockForm(formType);
            if (dockForm != null)
            {
                // Toggles Enabled off and on five times with two 50 ms sleeps each time: 5 × 100
                // ms, so this holds the calling thread for about half a second before focus is
                // given.
                for (int i = 0; i < 5; i++)
                {
                    dockForm.DockHandler.Form.Enabled = false;
                    Thread.Sleep(50);
                    dockForm.DockHandler.Form.Enabled = true;
                    Thread.Sleep(50);
                }
                // Returning right after Focus keeps an existing window from being replaced in its
                // field by a new instance.
                dockForm.DockHandler.Form.Focus();
                return;
            }

            // Each branch assigns its field before Show. OnDockFormClose later matches the closing
            // window against these same fields by reference.
            if (formType == typeof(LaserSystemViewerForm))
            {
                LaserSystemViewerWindow = new LaserSystemViewerForm(this);
                // Tool windows open floating. Only the Output window below docks at the bottom
                // instead.
                LaserSystemViewerWindow.Show(dockPanel, DockState.Float);
                // With ForceAllFormsToVisibleRegion set, MakeFormVisible runs after Show, so it
                // acts on the window in its floating position.
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(LaserSystemViewerWindow);
                }
            }
            else if (formType == typeof(JobExplorerForm))
            {
                // Only this path passes the loaded jobs and the active job to the constructor. The
                // deserialize path builds the explorer without them; it then follows the job events.
                JobExplorerWindow = new JobExplorerForm(this, GetLoadedJobArray(null), GetActiveJob());
                // The six context-menu events of the job explorer go to MainForm's handlers.
                // DeserializeForm wires the same six, so a handler added here must also be added
                // there, or a restored explorer will lack it.
                JobExplorerWindow.QuickMarkItemClick += new JobExplorer.ContextMenuEventHandler(quickMark_Click);
                JobExplorerWindow.PreviewMarkItemClick += new JobExplorer.ContextMenuEventHandler(previewMark_Click);
                JobExplorerWindow.RunItemClick += new JobExplorer.ContextMenuEventHandler(run_Click);
                JobExplorerWindow.RunRemotelyItemClick += new JobExplorer.ContextMenuEventHandler(runRemotely_Click);
                JobExplorerWindow.PropertiesItemClick += new JobExplorer.ContextMenuEventHandler(properties_Click);
                JobExplorerWindow.TransformsItemClick += new JobExplorer.ContextMenuEventHandler(transforms_Click);
                JobExplorerWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(JobExplorerWindow);
                }
            }
            else if (formType == typeof(PropertiesForm))
            {
                PropertiesWindow = new PropertiesForm(this);
                PropertiesWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(PropertiesWindow);
                }
            }
            else if (formType == typeof(MarkPassForm))
            {
                MarkPassWindow = new MarkPassForm(this);
                MarkPassWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(MarkPassWindow);
                }
            }
            else if (formType == typeof(TransformationsForm))
            {
                TransformationsWindow = new TransformationsForm(this);
                TransformationsWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(TransformationsWindow);
                }
            }
            else if (formType == typeof(MotionManagerForm))
            {
                MotionManagerWindow = new MotionManagerForm(this);
                MotionManagerWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(MotionManagerWindow);
                }
            }
            else if (formType == typeof(ProfileLibraryForm))
            {
                ProfileLibraryWindow = new ProfileLibraryForm(this);
                // The profile library's Properties item shares properties_Click with the job
                // explorer's Properties item.
                ProfileLibraryWindow.PropertiesItemClick += new ProfileLibrary.ContextMenuEventHandler(properties_Click);
                ProfileLibraryWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(ProfileLibraryWindow);
                }
            }
            else if (formType == typeof(FontLibraryForm))
            {
                FontLibraryWindow = new FontLibraryForm(this);
                FontLibraryWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(FontLibraryWindow);
                }
            }
            else if (formType == typeof(SystemStatusWatchForm))
            {
                SystemStatusWatchWindow = new SystemStatusWatchForm(this);
                SystemStatusWatchWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(SystemStatusWatchWindow);
                }
            }
            else if (formType == typeof(UserInWatchForm))
            {
                UserInWatchWindow = new UserInWatchForm(this);
                UserInWatchWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(UserInWatchWindow);
                }
            }
            else if (formType == typeof(UserOutWatchForm))
            {
                UserOutWatchWindow = new UserOutWatchForm(this);
                UserOutWatchWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(UserOutWatchWindow);
                }
            }
            else if (formType == typeof(ProcessControlWatchForm))
            {
                ProcessControlWatchWindow = new ProcessControlWatchForm(this);
                ProcessControlWatchWindow.Show(dockPanel, DockState.Float);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(ProcessControlWatchWindow);
                }
            }
            else if (formType == typeof(OutputForm))
            {
                OutputWindow = new OutputForm(this);
                // Unlike every other branch, the Output window is docked to the bottom of
                // dockPanel rather than floated.
                OutputWindow.Show(dockPanel, DockState.DockBottom);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(OutputWindow);
                }
            }
        }

        /// <summary>
        /// Turns a saved layout string into a tool window by exact comparison with each form type's
        /// Type.ToString() text. The form is created, stored in its field and returned without
        /// Show, so placing it is left to the caller. An unknown string gives null, and so does the
        /// font library when the check below fails.
        /// </summary>
        private IDockContent DeserializeForm(string persistantString)
        {
            // Each branch stores the window in the same field that ShowDockableForm uses, so
            // ShowDockableForm and OnDockFormClose see restored windows just as they see windows
            // opened from a menu.
            if (persistantString == typeof(LaserSystemViewerForm).ToString())
            {
                LaserSystemViewerWindow = new LaserSystemViewerForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(LaserSystemViewerWindow);
                }
                return LaserSystemViewerWindow;
            }
            else if (persistantString == typeof(MotionManagerForm).ToString())
            {
                MotionManagerWindow = new MotionManagerForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(MotionManagerWindow);
                }
                return MotionManagerWindow;
            }
            else if (persistantString == typeof(JobExplorerForm).ToString())
            {
                // This constructor receives only this form, not the loaded or active jobs that
                // ShowDockableForm passes. The event wiring that follows matches
                // ShowDockableForm's.
                JobExplorerWindow = new JobExplorerForm(this);
                JobExplorerWindow.QuickMarkItemClick += new JobExplorer.ContextMenuEventHandler(quickMark_Click);
                JobExplorerWindow.PreviewMarkItemClick += new JobExplorer.ContextMenuEventHandler(previewMark_Click);
                JobExplorerWindow.RunItemClick += new JobExplorer.ContextMenuEventHandler(run_Click);
                JobExplorerWindow.RunRemotelyItemClick += new JobExplorer.ContextMenuEventHandler(runRemotely_Click);
                JobExplorerWindow.PropertiesItemClick += new JobExplorer.ContextMenuEventHandler(properties_Click);
                JobExplorerWindow.TransformsItemClick += new JobExplorer.ContextMenuEventHandler(transforms_Click);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(JobExplorerWindow);
                }
                return JobExplorerWindow;
            }
            else if (persistantString == typeof(ProfileLibraryForm).ToString())
            {
                ProfileLibraryWindow = new ProfileLibraryForm(this);
                ProfileLibraryWindow.PropertiesItemClick += new ProfileLibrary.ContextMenuEventHandler(properties_Click);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(ProfileLibraryWindow);
                }
                return ProfileLibraryWindow;
            }
            else if (persistantString == typeof(FontLibraryForm).ToString())
            {
                // The font library is restored only when LECLibrary validates the FONTLIBRARY
                // object type. On failure null is returned and FontLibraryWindow is left
                // unchanged. ShowDockableForm makes no such check.
                if (LECLibrary.Instance.ValidateObjectType(NativeObjID.FONTLIBRARY) == false)
                    return null;
                else
                {
                    FontLibraryWindow = new FontLibraryForm(this);
                    if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                    {
                        formhelper.MakeFormVisible(FontLibraryWindow);
                    }
                    return FontLibraryWindow;
                }
            }
            else if (persistantString == typeof(PropertiesForm).ToString())
            {
                PropertiesWindow = new PropertiesForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(PropertiesWindow);
                }
                return PropertiesWindow;
            }
            else if (persistantString == typeof(MarkPassForm).ToString())
            {
                MarkPassWindow = new MarkPassForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(MarkPassWindow);
                }
                return MarkPassWindow;
            }
            else if (persistantString == typeof(TransformationsForm).ToString())
            {
                TransformationsWindow = new TransformationsForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(TransformationsWindow);
                }
                return TransformationsWindow;
            }
            else if (persistantString == typeof(SystemStatusWatchForm).ToString())
            {
                SystemStatusWatchWindow = new SystemStatusWatchForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(SystemStatusWatchWindow);
                }
                return SystemStatusWatchWindow;
            }
            else if (persistantString == typeof(UserInWatchForm).ToString())
            {
                UserInWatchWindow = new UserInWatchForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(UserInWatchWindow);
                }
                return UserInWatchWindow;
            }
            else if (persistantString == typeof(UserOutWatchForm).ToString())
            {
                UserOutWatchWindow = new UserOutWatchForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(UserOutWatchWindow);
                }
                return UserOutWatchWindow;
            }
            else if (persistantString == typeof(ProcessControlWatchForm).ToString())
            {
                ProcessControlWatchWindow = new ProcessControlWatchForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(ProcessControlWatchWindow);
                }
                return ProcessControlWatchWindow;
            }
            else if (persistantString == typeof(OutputForm).ToString())
            {
                OutputWindow = new OutputForm(this);
                if (MainFormSettings.Default.ForceAllFormsToVisibleRegion)
                {
                    formhelper.MakeFormVisible(OutputWindow);
                }
                return OutputWindow;
            }
            else
                return null;
        }

        /// <summary>
        /// Job form status changes take the same route as library job events, including the handle
        /// check and the move to the UI thread.
        /// </summary>
        private void jobform_OnFormStatusChanged(object sender, LECJobEventArgs e)
        {
            LECLibrary_OnManagedJobEvent(sender, e);
        }

        /// <summary>
        /// Compares sender by reference against every tool-window field with separate ifs, so each
        /// field that holds sender is set to null. A sender that matches none changes nothing.
        /// Clearing the field lets a later ShowDockableForm or DeserializeForm store a new instance
        /// there.
        /// </summary>
        internal void OnDockFormClose(object sender)
        {
            if (sender == TransformationsWindow)
            {
                TransformationsWindow = null;
            }
            if (sender == FontLibraryWindow)
            {
                FontLibraryWindow = null;
            }
            if (sender == SystemStatusWatchWindow)
            {
                SystemStatusWatchWindow = null;
            }
            if (sender == UserInWatchWindow)
            {
                UserInWatchWindow = null;
            }
            if (sender == UserOutWatchWindow)
            {
                UserOutWatchWindow = null;
            }
            if (sender == ProcessControlWatchWindow)
            {
                ProcessControlWatchWindow = null;
            }
            if (sender == JobExplorerWindow)
            {
                JobExplorerWindow = null;
            }
            if (sender == LaserSystemViewerWindow)
            {
                LaserSystemViewerWindow = null;
            }
            if (sender == MarkPassWindow)
            {
                MarkPassWindow = null;
            }
            if (sender == MotionManagerWindow)
            {
                MotionManagerWindow = null;
            }
            if (sender == OutputWindow)
            {
                OutputWindow = null;
            }
            if (sender == ProfileLibraryWindow)
            {
                ProfileLibraryWindow = null;
            }
            if (sender == PropertiesWindow)
            {
                PropertiesWindow = null;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Until the handle exists, BeginInvoke cannot be used, so events that arrive that early
        /// are dropped, not queued. On the UI thread the work runs directly, and any eventResult it
        /// sets is in place before this returns. From another thread, BeginInvoke returns at once
        /// without waiting for the work.
        /// </summary>
        private void LECLibrary_OnManagedJobEvent(object sender, LECJobEventArgs e)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] {sender, e};
                BeginInvoke(new LECLibrary.JobEventHandler(Invoke_OnManagedJobEvent), args);
            }
            else
            {
                Invoke_OnManagedJobEvent(sender, e);
            }
        }

        /// <summary>
        /// Builds jobArray only when objArray is non-empty and its first element is an LECJob. An
        /// array that is already LECJob[] is reused as it is. Any other array is copied element by
        /// element with as, so non-job items become null: {jobA, "x"} becomes {jobA, null}. After
        /// the event type is handled, the toolbar states are refreshed.
        /// </summary>
        private void Invoke_OnManagedJobEvent(object sender, LECJobEventArgs e)
        {
            LECJob[] jobArray = null;
            if (e.objArray != null && e.objArray.Length > 0 && e.objArray[0] is LECJob)
            {
                if (e.objArray is LECJob[])
                {
                    jobArray = e.objArray as LECJob[];
                }
                else
                {
                    jobArray = new LECJob[e.objArray.Length];
                    for (int i = 0; i < e.objArray.Length; i++)
                    {
                        jobArray[i] = e.objArray[i] as LECJob;
                    }
                }
            }
            DialogResult dr = DialogResult.None;
            // Event types with no case, and the cases left empty below, do nothing here, but they
            // still reach ManageToolbarEnabledStates after the switch.
            switch(e.eventType)
            {
                case LECJobEventType.MOUSE_NONE:
                    ManageLayoutButtons(MouseMode.MOUSE_NONE);
                    break;

                case LECJobEventType.MOUSE_LINE:
                    ManageLayoutButtons(MouseMode.MOUSE_LINE);
                    break;

                case LECJobEventType.MOUSE_RECT:
                    ManageLayoutButtons(MouseMode.MOUSE_RECT);
                    break;

                case LECJobEventType.MOUSE_ELLIPSE:
                    ManageLayoutButtons(MouseMode.MOUSE_ELLIPSE);
                    break;

                // A polyline mode selects the same layout button as a line, MOUSE_LINE.
                case LECJobEventType.MOUSE_POLYLINE:
                    ManageLayoutButtons(MouseMode.MOUSE_LINE);
                    break;

                case LECJobEventType.MOUSE_GRAPHIC_TEXT:
                    ManageLayoutButtons(MouseMode.MOUSE_GRAPHIC_TEXT);
                    break;

                case LECJobEventType.TRACK_GRAPHIC_NONE:
                    ManageLayoutButtons(MouseMode.MOUSE_NONE);
                    break;

                // A job's mouse mode change checks the layout button of the active job's mode.
                case LECJobEventType.OnArrowMouseMode:
                case LECJobEventType.OnNodeEditMouseMode:
                case LECJobEventType.OnInflectionEditMouseMode:
                case LECJobEventType.OnPanMouseMode:
                case LECJobEventType.OnZoomMouseMode:
                    // GetActiveJob is called twice. Its second result is used to read
                    // MousePointerMode, and the null check guards only the first result.
                    if (GetActiveJob() != null)
                    {
                        ManageLayoutButtons(GetActiveJob().MousePointerMode);
                    }
                    break;

                case LECJobEventType.FILE_SAVE:
                    // Only the first job is saved, to its own FilePath. Any other jobs in the
                    // array are ignored.
                    if (jobArray != null)
                    {
                        SaveJob(jobArray[0], jobArray[0].FilePath);
                    }
                    break;

                // As with FILE_SAVE, nothing is saved when jobArray is null.
                case LECJobEventType.FILE_SAVE2DEVICE:
                    if (jobArray != null)
                    {
                        SaveJobToLaserSystem(jobArray[0]);
                    }
                    break;

                // A job close clears the layout buttons to MOUSE_NONE. It does not read jobArray.
                case LECJobEventType.JOB_CLOSE:
                    ManageLayoutButtons(MouseMode.MOUSE_NONE);
                    break;

                case LECJobEventType.JOB_CLOSE_ACTIVE:
                    // The job to close comes from GetActiveJob, not from the event's jobArray. The
                    // same is true for JOB_CLOSE_OTHERS below.
                    CloseJob(GetActiveJob());
                    break;

                case LECJobEventType.JOB_CLOSE_OTHERS:
                    CloseAllJobsButThisJob(GetActiveJob());
                    break;

                case LECJobEventType.JOB_CLOSE_ALL:
                    // With no jobs in the event, nothing is confirmed and eventResult is left
                    // untouched.
                    if (jobArray != null)
                    {
                        dr = ConfirmSaveAndCloseJobs(jobArray);
                        // A cancel in the save-and-close dialog sets CANCEL and returns at once.
                        // That early return is the only path in this method that skips
                        // ManageToolbarEnabledStates.
                        if (dr == DialogResult.Cancel)
                        {
                            e.eventResult = LECEventResult.CANCEL;
                            return;
                        }
                        else
                        {
                            e.eventResult = LECEventResult.OK;
                        }
                    }
                    break;

                case LECJobEventType.JOB_SET_ACTIVE:
                    if (jobArray != null)
                    {
                        // With more than one job nothing happens. Exactly one job becomes the
                        // active job. An empty array also does nothing.
                        if (jobArray.Length > 1)
                        {
                        }
                        else if (jobArray.Length > 0)
                        {
                            SetActiveJob(jobArray[0]);
                        }
                    }
                    break;

                // This type and the five that follow have empty cases, so for them only the
                // toolbar refresh after the switch runs.
                case LECJobEventType.JOB_FORCE_CLOSE_ALLWITHOUTCHECK:
                    break;

                case LECJobEventType.JOB_FORCERESETTIMERS_ALL:
                    break;

                case LECJobEventType.JOB_FORCERESETTIMERS_ACTIVE:
                    break;

                case LECJobEventType.JOB_FULLRESET_ACTIVE:
                    break;

                case LECJobEventType.JOB_FULLRESET_ALL:
                    break;

                case LECJobEventType.JOB_SEND_ACTIVE:
                    break;
            }
            // Runs for every event except a cancelled JOB_CLOSE_ALL, so the toolbar reflects the
            // state left by the case above.
            ManageToolbarEnabledStates(e);
        }

        /// <summary>
        /// Follows the same handle check and BeginInvoke pattern as the job-event handler, with the
        /// three arguments packed into an object array for the ActionEventNotification delegate.
        /// </summary>
        private void LECLibrary_OnJobUndoRedoEvent(ulong jobRef, UndoRedoState undo, UndoRedoState redo)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { jobRef, undo, redo };
                BeginInvoke(new LECLibrary.ActionEventNotification(Invoke_OnJobUndoRedoEvent), args);
            }
            else
            {
                Invoke_OnJobUndoRedoEvent(jobRef, undo, redo);
            }
        }

        private void Invoke_OnJobUndoRedoEvent(ulong jobRef, UndoRedoState undo, UndoRedoState redo)
        {
            // The undo and redo states drive the button states.
            ManageUndoRedo(undo, redo);
        }

        /// <summary>
        /// Option changes are moved to the UI thread the same way. Events that come before the
        /// handle exists are dropped.
        /// </summary>
        private void LECLibrary_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { sender, e };
                BeginInvoke(new LECLibrary.OptionsChangeNotification(Invoke_OnOptionsChangeEvent), args);
            }
            else
            {
                Invoke_OnOptionsChangeEvent(sender, e);
            }
        }

        private void Invoke_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            // Changes that this form raised itself are ignored, so the form does not reload
            // settings it has just written.
            if (sender == this)
                return;

            // Lens, laser and motion changes reload the matching defaults, and a user change
            // recomputes the dock permissions. Any other options type is ignored.
            switch (e.type)
            {
                case LECOptionsType.OPTIONS_TYPE_LENS:
                    GetDefaultLens();
                    break;
                case LECOptionsType.OPTIONS_TYPE_LASER:
                    GetDefaultLaser();
                    break;
                case LECOptionsType.OPTIONS_TYPE_MOTION:
                    GetDefaultMotion();
                    break;
                case LECOptionsType.OPTIONS_TYPE_USER:
                    ManageDockPermissions();
                    break;
            }
        }

        /// <summary>
        /// Culture changes follow the same handle check and BeginInvoke pattern as the other
        /// library handlers.
        /// </summary>
        private void LECLibrary_OnCultureChangeEvent(object sender)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { sender };
                BeginInvoke(new LECLibrary.CultureChangeNotification(Invoke_OnCultureChangeEvent), args);
            }
            else
            {
                Invoke_OnCultureChangeEvent(sender);
            }
        }

        private void Invoke_OnCultureChangeEvent(object sender)
        {
            // As with option changes, a culture change raised by this form is skipped. Other
            // senders cause every string to be localized again.
            if (sender == this)
                return;

            LocalizeStrings();
        }

        /// <summary>
        /// Mouse moves use the same pattern, so the status label is written only on the UI thread.
        /// </summary>
        private void LECLibrary_OnJobMouseMoveEvent(object sender, string position)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] {sender, position};
                BeginInvoke(new LECLibrary.JobMouseNotification(Invoke_OnJobMouseMoveEvent), args);
            }
            else
            {
                Invoke_OnJobMouseMoveEvent(sender, position);
            }
        }

        private void Invoke_OnJobMouseMoveEvent(object sender, string position)
        {
            // The position text is shown exactly as the library formats it. No parsing or unit
            // conversion happens here.
            toolStripStatusLabelMouseCoordinates.Text = position;
        }

        private void LECLibrary_OnRemoteAPIEvent(ulong jobRef, ulong objRef, RemoteAPIEvent apiEvent, string s)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { jobRef, objRef, apiEvent, s };
                BeginInvoke(new LECLibrary.RemoteAPIEventNotification(Invoke_OnRemoteAPIEvent), args);
            }
            else
            {
                Invoke_OnRemoteAPIEvent(jobRef, objRef, apiEvent, s);
            }
        }

        /// <summary>
        /// Sets the remote API status label and the form's enabled state. STARTED and UNLOCKED show
        /// the same localized text. LOCKED disables the whole form, and only STOPPED or UNLOCKED
        /// enable it again. STARTED leaves Enabled as it is.
        /// </summary>
        private void Invoke_OnRemoteAPIEvent(ulong jobRef, ulong objRef, RemoteAPIEvent apiEvent, string s)
        {
            if (apiEvent == RemoteAPIEvent.SERVICE_STARTED)
            {
                toolStripStatusLabelRemoteAPIStatus.Text = LocStr.GetLocStr(3808);
                toolStripStatusLabelRemoteAPIStatus.BorderSides = ToolStripStatusLabelBorderSides.Right;
            }
            else if (apiEvent == RemoteAPIEvent.SERVICE_STOPPED)
            {
                // When the service stops, the label is emptied and its border removed, so the
                // status field takes no visible space.
                toolStripStatusLabelRemoteAPIStatus.Text = string.Empty;
                toolStripStatusLabelRemoteAPIStatus.BorderSides = ToolStripStatusLabelBorderSides.None;
                this.Enabled = true;
            }
            else if (apiEvent == RemoteAPIEvent.SERVICE_LOCKED)
            {
                toolStripStatusLabelRemoteAPIStatus.Text = LocStr.GetLocStr(3809);
                toolStripStatusLabelRemoteAPIStatus.BorderSides = ToolStripStatusLabelBorderSides.Right;
                this.Enabled = false;
            }
            else if (apiEvent == RemoteAPIEvent.SERVICE_UNLOCKED)
            {
                toolStripStatusLabelRemoteAPIStatus.Text = LocStr.GetLocStr(3808);
                toolStripStatusLabelRemoteAPIStatus.BorderSides = ToolStripStatusLabelBorderSides.Right;
                this.Enabled = true;
            }
            else if (apiEvent == RemoteAPIEvent.OPEN_FILE)
            {
                // An open request only activates a job form already open under that file name. If
                // none is found, nothing is opened.
                IDockContent jobForm = GetJobFormByFileName(s);
                if(jobForm!=null && jobForm is JobForm)
                {
                    SetActiveDocumentByJobForm(jobForm as JobForm);
                }
            }
            else if (apiEvent == RemoteAPIEvent.REMOVE_FILE)
            {
                IDockContent jobForm = GetJobFormByFileName(s);
                if (jobForm != null && jobForm is JobForm)
                {
                    JobForm form = jobForm as JobForm;
                    // ShowCloseQuery is cleared before the close so that CloseJob(s) runs with it
                    // off. CloseJob(s) is called even when no form matches the name.
                    form.ShowCloseQuery = false;
                }
                CloseJob(s);
            }
            else if (apiEvent == RemoteAPIEvent.REMOVE_ALL_FILES)
            {
                // A null array closes nothing. Otherwise every job form has ShowCloseQuery cleared
                // before CloseAllJobs(false) runs.
                JobForm[] formInstances = GetJobFormArray();
                if (formInstances != null)
                {
                    foreach (JobForm form in formInstances)
                    {
                        form.ShowCloseQuery = false;
                    }
                    CloseAllJobs(false);
                }
            }
            else if(apiEvent == RemoteAPIEvent.NEW_FILE_WITH_BUFFER || apiEvent == RemoteAPIEvent.NEW_FILE_WITH_PATH)
            {
                // Both new-file events create and show a document form first, then pass jobRef and
                // s to it.
                JobForm newform = NewJobForm();
                newform.Show(dockPanel, DockState.Document);
                // DoEvents processes pending messages so that the newly shown form has handled its
                // queued work before it is given the job. While it runs, other queued events,
                // including more remote API events, can also be handled.
                System.Windows.Forms.Application.DoEvents();
                newform.JobContainerControl.RemoteAPIAssignJob(jobRef, s); 
            }
        }

        /// <summary>
        /// File-open requests are moved to the UI thread through a plain Action delegate rather
        /// than a library delegate type.
        /// </summary>
        private void LECLibrary_OnOpenFilesRequestEvent(object sender, PCFilesEventArgs e)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { sender, e };
                BeginInvoke(new Action<object, PCFilesEventArgs>(Invoke_OnOpenFilesRequestEvent), args);
            }
            else
            {
                Invoke_OnOpenFilesRequestEvent(sender, e);
            }
        }

        private void Invoke_OnOpenFilesRequestEvent(object sender, PCFilesEventArgs e)
        {
            // The request's file list goes straight to the same opener that MainForm_Load uses for
            // command-line files.
            OpenJobFromFileArray(e.files);
        }

        /// <summary>
        /// Device file requests follow the same handle check and BeginInvoke pattern as the PC file
        /// requests above.
        /// </summary>
        private void LECLibrary_OnOpenDeviceFilesRequestEvent(object sender, DeviceFilesEventArgs e)
        {
            if (IsHandleCreated == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                object[] args = new object[] { sender, e };
                BeginInvoke(new Action<object, DeviceFilesEventArgs>(Invoke_OnOpenDeviceFilesRequestEvent), args);
            }
            else
            {
                Invoke_OnOpenDeviceFilesRequestEvent(sender, e);
            }
        }

        private void Invoke_OnOpenDeviceFilesRequestEvent(object sender, DeviceFilesEventArgs e)
        {
            // Source device, folder, path and file list are passed on unchanged, so the device
            // opener receives exactly what the request held.
            OpenJobFromDeviceFileList(e.sourceDevice, e.sourceFolder, e.filePath, e.files);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // When forceClose is set, the form closes before InitializeMainForm runs, so no files
            // are opened and no wizard is shown.
            if (forceClose)
            {
                Close();
                return;
            }
            InitializeMainForm();
            // GetCommandLineArgs includes the program's own path as its first element. That
            // element is collected only if validatePath accepts it, as every other argument must.
            string[] args = Environment.GetCommandLineArgs();
            System.Collections.IEnumerator ae = args.GetEnumerator();
            List<string> filesToOpen = new List<string>();
            while (ae.MoveNext()) 
            {
                String s = (String)ae.Current;
                if (validatePath(s))
                {
                    filesToOpen.Add(s);
                }
            }
            // Accepted paths are opened in command-line order. With none accepted, an empty array
            // is passed.
            OpenJobFromFileArray(filesToOpen.ToArray());
            // The first-run wizard request is made after any command-line files have been opened.
            LECLibrary.Instance.ShowRunFirstTimeWizard();
        }
        #endregion
    }
}
