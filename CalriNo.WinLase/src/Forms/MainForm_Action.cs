/*
 * Event handlers for the main window's menus, toolbars, drag-and-drop and closing. Most handlers
 * check for an active JobForm or a LECLibrary.Instance flag and then call a MainForm helper such
 * as CreateNewJob, OpenJobFromFileArray, SaveJob, ShowDockableForm or ShowMarkDialog. Each menu's
 * DropDownOpening handler recomputes that menu's Enabled, Visible and Checked states at the moment
 * it opens, from the active job and library flags. State shared across handlers includes the
 * reused openFileDialog and importDialog, the undoEnable/redoEnable flags, and Settings and
 * MainFormSettings values that FormClosing writes to disk.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using CalriNo;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using static CalriNo.MarkerLib.NET.MarkExecution;
using CalriNo.WinLase.Properties;

namespace CalriNo.WinLase.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Closing runs in a fixed order: ask the dock forms, confirm and close the jobs, persist
        /// window, toolbar and dock settings, then dispose the library. Either veto sets e.Cancel
        /// and returns before anything is saved or disposed, so a cancelled close leaves the
        /// application fully usable.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When forceClose is already set, every check and save is skipped and the form closes
            // without prompting.
            if (forceClose) return;

            DialogResult result;
            try
            {
                // Dock forms get the first chance to veto, before any job-save prompt appears.
                if (!DockFormsAreOKWithClose())
                {
                    //Cancel the closing
                    e.Cancel = true;
                    return;

                }

                // A Cancel answer to the save prompt aborts the close. In that case the window
                // settings, dock layout and library stay as they were.
                result = ConfirmSaveAndCloseJobs(GetLoadedJobArray(null));
                if(result == DialogResult.Cancel)
                {
                    //Cancel the closing
                    e.Cancel = true;
                    return;
                }

                //Save MainForm preferences - do this only if CloseJobsAndExit does not bail out
                if (!forceClose)
                {
                    //NOTE: Have to do this before closing or saving the dock layout so we can return to the 
                    // right location even if we're in maximized/minimized state
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        // In the Normal state, Location and Size are the real window bounds and
                        // can be stored directly.
                        MainFormSettings.Default.MainFormLocation = this.Location;
                        MainFormSettings.Default.MainFormSize = this.Size;
                        MainFormSettings.Default.MainFormWindowState = (int)FormWindowState.Normal;
                    }
                    else
                    {
                        // RestoreBounds holds the bounds the window would return to from maximized
                        // or minimized. For example, a maximized window stores its earlier normal
                        // rectangle, not the full-screen one.
                        MainFormSettings.Default.MainFormLocation = this.RestoreBounds.Location;
                        MainFormSettings.Default.MainFormSize = this.RestoreBounds.Size;
                        // A minimized window is saved as Normal, so the next start does not open
                        // minimized. Only Maximized survives as a non-normal state.
                        if(this.WindowState == FormWindowState.Minimized)
                            MainFormSettings.Default.MainFormWindowState = (int)FormWindowState.Normal;
                        else
                            MainFormSettings.Default.MainFormWindowState = (int)FormWindowState.Maximized;
                    }
                    // Both settings stores are written here, including values changed earlier in
                    // the session, such as the theme name, LoadJobDir, ImportDir and
                    // ImportFilterIndex.
                    MainFormSettings.Default.Save();
                    Properties.Settings.Default.Save();

                    //Save the toolbar visibility
                    SaveToolStripVisibility();
                    // Save DockForms
                    dockPanel.SaveAsXml(userDockFormsLayoutFullPath);
                }

                // The progress form exists only when devices are connected; otherwise it stays
                // null and the Close call below is skipped.
                AppClosingForm mCloseForm = null;

                //NOTE: This should always be disposed of
                int deviceCount = LECLibrary.Instance.ConnectedDeviceCount;
                if (deviceCount > 0)
                {
                    mCloseForm = new AppClosingForm(LocalizedStrings.LocStr.GetLocStr(3890), deviceCount);
                    mCloseForm.StartPosition = FormStartPosition.CenterParent;
                    // Show is modeless, so the Dispose call below runs while the message form is
                    // on screen.
                    mCloseForm.Show();
                }

                // The library is disposed on every close path that reaches this point, whether or
                // not devices were connected.
                LECLibrary.Instance.Dispose();

                if (mCloseForm != null)
                {
                    mCloseForm.Close();
                }
            }
            catch(Exception exc2)
            {
                // The catch does not set e.Cancel, so after the message the form continues
                // closing. Null messages are replaced with empty strings before display.
                string message = "";
                if(exc2.Message != null)
                    message = exc2.Message;
                string innerMessage = "";
                if (exc2.InnerException != null)
                    innerMessage = exc2.InnerException.Message;
                // The exception text becomes the message body, and the inner exception's message
                // (or an empty string) becomes the caption.
                MessageBox.Show(message, innerMessage);
            }
        }

        /// <summary>
        /// New, open and graphic import all share the same OpenJobEnabled gate and the same warning
        /// dialog.
        /// </summary>
        void newJobItem_Click(object sender, EventArgs e)
        {
            if (!LECLibrary.Instance.OpenJobEnabled)
            {
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocalizedStrings.LocStr.GetLocStr(3611), LocalizedStrings.LocStr.GetLocStr(3612), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            CreateNewJob();
        }

        /// <summary>
        /// Opening by file dialog and opening by drag-and-drop both end in OpenJobFromFileArray, so
        /// they load jobs the same way.
        /// </summary>
        void openJobItem_Click(object sender, EventArgs e)
        {
            if (!LECLibrary.Instance.OpenJobEnabled)
            {
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocalizedStrings.LocStr.GetLocStr(3611), LocalizedStrings.LocStr.GetLocStr(3612), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // openFileDialog is shared with the translation-file converter, so the title, start
            // folder and filter are set again on every use.
            openFileDialog.Title = LocalizedStrings.LocStr.GetLocStr(319);
            // The last folder a job was loaded from is reused. An empty setting falls back to the
            // library's jobs folder.
            openFileDialog.InitialDirectory = CalriNo.WinLase.Properties.Settings.Default.LoadJobDir;
            if (openFileDialog.InitialDirectory == string.Empty)
                openFileDialog.InitialDirectory = LECLibrary.Instance.GetPath(LECFolderLocation.JobsFolder);
            // There are four filter entries. The first combines the three job extensions and is
            // the default selection. The extensions match the ones validatePath accepts for
            // drag-and-drop.
            openFileDialog.Filter = "All Job Files (*.job, *.dat, *.wlj)|*.job;*.dat;*.wlj|WinLase Job (*.job)|*.job|WinLase Job (*.dat)|*.dat|WinLase Job (*.wlj)|*.wlj";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The remembered folder comes from FileName, which is the first selected file,
                // while every selected path in FileNames is passed on for opening.
                CalriNo.WinLase.Properties.Settings.Default.LoadJobDir = Path.GetDirectoryName(openFileDialog.FileName);
                OpenJobFromFileArray(openFileDialog.FileNames);
            }
        }

        /// <summary>
        /// The effect set here gates the drop. MainForm_DragDrop opens files only when the effect
        /// is Copy, so a rejected drag never reaches OpenJobFromFileArray.
        /// </summary>
        void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files =
                (string[])e.Data.GetData(DataFormats.FileDrop);
                // Every dropped path must pass, and one bad file rejects the whole drop. An empty
                // array satisfies All and still yields Copy.
                if (files.All(f => validatePath(f)))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }

            // Reached for non-file data and for any list containing an unaccepted path.
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Accepts a path only if it can be turned into a full path and ends in one of the three
        /// job extensions.
        /// </summary>
        static bool validatePath(string path)
        {
            try
            {
                // GetFullPath is called only for its exception. Any failure, such as illegal path
                // characters, makes the path invalid.
                Path.GetFullPath(path);
            }
            catch (Exception)
            {
                return false;
            }

            // GetExtension includes the leading dot. For example, "C:\jobs\a.wlj" gives ".wlj" and
            // passes, while "a.txt" gives ".txt" and fails.
            string ext = Path.GetExtension(path);

            return ext == ".job" || ext == ".dat" || ext == ".wlj";
        }

        void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // The effect was chosen during DragEnter, so the file list has already been checked by
            // validatePath when this branch runs.
            if (e.Effect == DragDropEffects.Copy)
            {
                string[] files =
                (string[])e.Data.GetData(DataFormats.FileDrop);
                OpenJobFromFileArray(files);
            }
        }

        void toolStripMenuItemOpenFromLaserSystem_Click(object sender, EventArgs e)
        {
            OpenJobFromLaserSystem();
        }

        void toolStripMenuItemSaveToLaserSystem_Click(object sender, EventArgs e)
        {
            SaveJobToLaserSystem(GetActiveJob());
        }

        /// <summary>
        /// Close raises FormClosing, so exiting from the menu goes through the same confirmation
        /// and save steps as closing the window.
        /// </summary>
        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void systemExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(LaserSystemViewerForm));
        }

        void motionManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(MotionManagerForm));
        }

        void jobExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(JobExplorerForm));
        }

        void profileManagertoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(ProfileLibraryForm));
        }

        void toolStripMenuItemFontLibrary_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(FontLibraryForm));
        }

        void propertiesWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(PropertiesForm));
        }

        void toolStripMenuItemQuickProperties_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(MarkPassForm));
        }

        void toolStripMenuItemTransformationWindow_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(TransformationsForm));
        }

        void toolStripMenuItemSystemStatusWatch_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(SystemStatusWatchForm));
        }

        void toolStripMenuItemUserInWatch_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(UserInWatchForm));
        }

        void toolStripMenuItemUserOutWatch_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(UserOutWatchForm));
        }

        void toolStripMenuItemProcessControlWatch_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(ProcessControlWatchForm));
        }

        void toolStripMenuItemOutputWindow_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(OutputForm));
        }

        /// <summary>
        /// The guide file name is fixed and is combined with the library's user-guide folder.
        /// </summary>
        void toolStripMenuItemUserGuide_Click(object sender, EventArgs e)
        {
            string loc = LECLibrary.Instance.GetPath(LECFolderLocation.UserGuideFolder);
            LECLibrary.Instance.LaunchUserGuide(Path.Combine(loc,"20.012 (WinLase 6 User Guide).pdf") );
        }

        void toolStripMenuItemLicenseManager_Click(object sender, EventArgs e)
        {
            LECLibrary.Instance.ShowLicenseWizard();
        }

        /// <summary>
        /// The version passed to the About dialog is this executable's assembly version, formatted
        /// with Version.ToString.
        /// </summary>
        void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            LECLibrary.Instance.ShowAboutDialog(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Reuses openFileDialog with a translation-file filter and a "*.tlf" file name pre-filled.
        /// The Open Job handler later resets the title and filter.
        /// </summary>
        void convertLanguageFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "*.tlf";
            openFileDialog.Filter = "Translation files|*.tlf";
            openFileDialog.Title = "Convert Translation file";
            DialogResult mrReq = openFileDialog.ShowDialog();
            if (mrReq == DialogResult.OK)
            {
                // A return value of 0 counts as success, and any other value is reported as a
                // failure.
                int convResult = translationhelper.ConvertBorlandLanguageFile(openFileDialog.FileName);
                string r = "Success";
                if (convResult != 0)
                {
                    r = "Fail";
                }
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, r, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Save passes the job's current path. Save As differs only in passing string.Empty in its
        /// place. Both do nothing when no job form is active.
        /// </summary>
        void saveJobItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            SaveJob(theJobForm.JobContainerControl.CurrentJob, theJobForm.JobContainerControl.JobPath);
        }

        void saveJobAsItem_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            SaveJob(theJobForm.JobContainerControl.CurrentJob, string.Empty);
        }

        void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each time the File menu opens, its items are re-derived, so none of them needs updating
        /// elsewhere.
        /// </summary>
        void toolStripMenuItemFile_DropDownOpening(object sender, EventArgs e)
        {
            toolStripMenuItemCloseJob.Enabled = (dockPanel.ActiveDocument != null);
            // Close All requires more than one document. For example, with a single document open,
            // Close is enabled but Close All and Close All But This are not.
            toolStripMenuItemCloseAllJobs.Enabled = (dockPanel.DocumentsCount > 1);
            // Close All But This also needs an active document to keep, which is why it is built
            // from the Close item's result.
            toolStripMenuItemCloseAllButThisJob.Enabled = (toolStripMenuItemCloseJob.Enabled && dockPanel.DocumentsCount > 1);
            // Save, Save As, Print, Import and Export copy the matching toolbar buttons, so the
            // menu and toolbar always agree. Recent graphic files follows the Import button.
            toolStripMenuItemSave.Enabled = toolStripButtonSave.Enabled;
            toolStripMenuItemSaveAs.Enabled = toolStripButtonSaveAs.Enabled;
            // Saving to the laser system requires both an active document and the library's
            // permission flag.
            toolStripMenuItemSaveToLaserSystem.Enabled = dockPanel.ActiveDocument != null && LECLibrary.Instance.SaveToLaserSystemEnabled;
            toolStripMenuItemPrint.Enabled = toolStripButtonPrint.Enabled;
            toolStripMenuItemImport.Enabled = toolStripButtonImport.Enabled;
            toolStripMenuItemExport.Enabled = toolStripButtonExport.Enabled;
            toolStripMenuItemRecentGraphicFiles.Enabled = toolStripButtonImport.Enabled;
        }

        /// <summary>
        /// With no active job form, or a form without a current job, every edit item is disabled.
        /// </summary>
        void toolStripMenuItemEdit_DropDownOpening(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            LECJob theJob = null;
            if (theJobForm != null)
                theJob = theJobForm.JobContainerControl.CurrentJob;

            if (theJob != null)
            {
                // In node or Bezier-node editing, only undo and redo follow their flags. The
                // clipboard, delete and select-all items are disabled because they act on whole
                // objects.
                if (theJob.MousePointerMode == MouseMode.EditNodeTool || theJob.MousePointerMode == MouseMode.EditBezierNode)
                {
                    toolStripMenuItemUndo.Enabled = undoEnable;
                    toolStripMenuItemRedo.Enabled = redoEnable;
                    cutToolStripMenuItem.Enabled = false;
                    copyToolStripMenuItem.Enabled = false;
                    pasteObjectToolStripMenuItem.Enabled = false;
                    deleteToolStripMenuItem.Enabled = false;
                    selectAllToolStripMenuItem.Enabled = false;
                }
                else
                {
                    toolStripMenuItemUndo.Enabled = undoEnable;
                    toolStripMenuItemRedo.Enabled = redoEnable;
                    // Cut, copy and delete need at least one selected object, and select all needs
                    // at least one object in the job. Paste depends only on the library's
                    // clipboard state.
                    cutToolStripMenuItem.Enabled = (theJob.SelectedObjectCount > 0);
                    copyToolStripMenuItem.Enabled = (theJob.SelectedObjectCount > 0);
                    pasteObjectToolStripMenuItem.Enabled = LECLibrary.Instance.CanPaste;
                    deleteToolStripMenuItem.Enabled = (theJob.SelectedObjectCount > 0);
                    selectAllToolStripMenuItem.Enabled = theJob.ObjectCount > 0;
                }
            }
            else
            {
                toolStripMenuItemUndo.Enabled = false;
                toolStripMenuItemRedo.Enabled = false;
                cutToolStripMenuItem.Enabled = false;
                copyToolStripMenuItem.Enabled = false;
                pasteObjectToolStripMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = false;
                selectAllToolStripMenuItem.Enabled = false;
            }
          
        }

        /// <summary>
        /// The Font Library item is shown only when the library accepts the text object type.
        /// </summary>
        void toolStripMenuItemView_DropDownOpening(object sender, EventArgs e)
        {
            toolStripMenuItemFontLibrary.Visible = LECLibrary.Instance.ValidateObjectType(NativeObjID.eoText);
        }

        /// <summary>
        /// The Arrange menu takes its states from the current job's selection, or disables
        /// everything when no job is active.
        /// </summary>
        void toolStripMenuItemArrange_DropDownOpening(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            LECJob theJob = null;
            if( theJobForm != null )
                theJob = theJobForm.JobContainerControl.CurrentJob;

            if (theJob != null)
            {
                // Align and shaping need at least two selected markable objects. Centering needs
                // any selection at all.
                toolStripMenuItemAlign.Enabled = (theJob.SelectedMarkableObjectCount > 1);
                toolStripMenuItemShaping.Enabled = (theJob.SelectedMarkableObjectCount > 1);
                toolStripMenuItemCenterSelection.Enabled = (theJob.SelectedObjectCount > 0);
                convertToPolylinesToolStripMenuItem.Enabled = theJob.SelectedObjectsCanConvertToPolylines;
                combineToolStripMenuItem.Enabled = theJob.SelectedObjectsCanCombine;
                groupToolStripMenuItem.Enabled = theJob.SelectedObjectsCanGroup;
                ungroupToolStripMenuItem.Enabled = theJob.SelectedObjectsCanUngroup;
                // Move to layer is disabled in both branches.
                moveToLayerToolStripMenuItem.Enabled = false;
            }
            else
            {
                toolStripMenuItemAlign.Enabled = false;
                toolStripMenuItemShaping.Enabled = false;
                toolStripMenuItemCenterSelection.Enabled = false;
                convertToPolylinesToolStripMenuItem.Enabled = false;
                combineToolStripMenuItem.Enabled = false;
                groupToolStripMenuItem.Enabled = false;
                ungroupToolStripMenuItem.Enabled = false;
                moveToLayerToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Add Object is available whenever a job form is active, whatever is selected.
        /// </summary>
        void toolStripMenuItemJob_DropDownOpening(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            toolStripMenuItemAddObject.Enabled = theJobForm != null;
        }

        void toolStripMenuItemMark_DropDownOpening(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Visibility here is fixed. Configure is always shown, and the diagnostics item and its
        /// separator are always hidden.
        /// </summary>
        void toolStripMenuItemLaserSystem_DropDownOpening(object sender, EventArgs e)
        {
            configureToolStripMenuItem.Visible = true;
            toolStripSeparator24.Visible = false;
            iODiagnosticsToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// The translation manager and its separator share one flag, so they appear and disappear
        /// together.
        /// </summary>
        void toolStripMenuItemTools_DropDownOpening(object sender, EventArgs e)
        {
            toolStripMenuItemTranslationManager.Visible = LECLibrary.Instance.TranslationEnabled;
            toolStripSeparator4.Visible = LECLibrary.Instance.TranslationEnabled;
        }

        /// <summary>
        /// Only the Professional entry's check is synchronized, and it is taken from the current
        /// ToolStripManager render mode.
        /// </summary>
        void toolStripMenuItemThemes_DropDownOpening(object sender, EventArgs e)
        {
            professionalThemeToolStripMenuItem.Checked = ToolStripManager.RenderMode == ToolStripManagerRenderMode.Professional;

        }

        /// <summary>
        /// Credentials and Formatting items appear only if the library enables those features. The
        /// other five are always shown.
        /// </summary>
        void toolbarsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            toolStripMenuItemCredentials.Visible = LECLibrary.Instance.CredentialsEnabled;
            toolStripMenuItemFormatting.Visible = LECLibrary.Instance.TextFormattingEnabled;
            toolStripMenuItemLayout.Visible = true;
            toolStripMenuItemMarking.Visible = true;
            toolStripMenuItemStandard.Visible = true;
            toolStripMenuItemToolbox.Visible = true;
            toolStripMenuItemWindows.Visible = true;

            // Check marks mirror the toolbars' actual visibility. Toggling a toolbar in
            // viewToolStripMenuItem_Click is therefore reflected the next time this menu opens.
            toolStripMenuItemCredentials.Checked = toolStripCredentials.Visible;
            toolStripMenuItemFormatting.Checked = toolStripTextFormatting.Visible;
            toolStripMenuItemLayout.Checked = toolStripLayout.Visible;
            toolStripMenuItemMarking.Checked = toolStripMarking.Visible;
            toolStripMenuItemStandard.Checked = toolStripStandard.Visible;
            toolStripMenuItemToolbox.Checked = toolStripToolbox.Visible;
            toolStripMenuItemWindows.Checked = toolStripWindows.Visible;
        }

        /// <summary>
        /// Close, Close All and Close All But This act on the active job. CloseAllJobs receives
        /// true here.
        /// </summary>
        void closeJob_Click(object sender, System.EventArgs e)
        {
            CloseJob(GetActiveJob());
        }

        void closeAllJobs_Click(object sender, System.EventArgs e)
        {
            CloseAllJobs(true);
        }

        void closeAllButThisJob_Click(object sender, System.EventArgs e)
        {
            CloseAllJobsButThisJob(GetActiveJob());
        }

        /// <summary>
        /// One handler serves all seven toolbar menu items. The sender decides which toolbar's
        /// visibility is flipped, and an unmatched sender changes nothing.
        /// </summary>
        void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == toolStripMenuItemCredentials)
                toolStripCredentials.Visible = !toolStripCredentials.Visible;
            else if (sender == toolStripMenuItemFormatting)
                toolStripTextFormatting.Visible = !toolStripTextFormatting.Visible;
            else if (sender == toolStripMenuItemLayout)
                toolStripLayout.Visible = !toolStripLayout.Visible;
            else if (sender == toolStripMenuItemMarking)
                toolStripMarking.Visible = !toolStripMarking.Visible;
            else if (sender == toolStripMenuItemStandard)
                toolStripStandard.Visible = !toolStripStandard.Visible;
            else if (sender == toolStripMenuItemToolbox)
                toolStripToolbox.Visible = !toolStripToolbox.Visible;
            else if (sender == toolStripMenuItemWindows)
                toolStripWindows.Visible = !toolStripWindows.Visible;
        }

        /// <summary>
        /// The theme is applied immediately and its name stored in MainFormSettings, which
        /// FormClosing saves to disk.
        /// </summary>
        void themeChangeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender == this.professionalThemeToolStripMenuItem)
            {
                this.SetVisualTheme("Professional");
                MainFormSettings.Default.Theme = "Professional";
            }
            else if (sender == this.systemThemeToolStripMenuItem)
            {
                this.SetVisualTheme("System");
                MainFormSettings.Default.Theme = "System";
            }
            else if (sender == this.officeBlackThemeToolStripMenuItem)
            {
                this.SetVisualTheme("Black");
                MainFormSettings.Default.Theme = "Black";
            }
            else if (sender == this.officeBlueThemeToolStripMenuItem)
            {
                this.SetVisualTheme("Blue");
                MainFormSettings.Default.Theme = "Blue";
            }
            else if (sender == this.officeSilverThemeToolStripMenuItem)
            {
                this.SetVisualTheme("Silver");
                MainFormSettings.Default.Theme = "Silver";
            }
        }

        /// <summary>
        /// The dialog is modal and disposed by the using block. Manage Defaults opens the same
        /// OptionsForm.
        /// </summary>
        void toolStripMenuItemOptions_Click(object sender, EventArgs e)
        {
            using (OptionsForm dlg = new OptionsForm())
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog();
            }
        }

        void previewMark_Click(object sender, EventArgs e)
        {
            ShowMarkDialog(MarkDialogType.Preview);
        }

        void quickMark_Click(object sender, EventArgs e)
        {
            ShowMarkDialog(MarkDialogType.MarkWindow);
        }

        void run_Click(object sender, EventArgs e)
        {
            ShowMarkDialog(MarkDialogType.MarkRun);
        }

        void runRemotely_Click(object sender, EventArgs e)
        {
        }

        void properties_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(PropertiesForm));
        }

        void transforms_Click(object sender, EventArgs e)
        {
            ShowDockableForm(typeof(TransformationsForm));
        }

        /// <summary>
        /// Pointer-mode buttons (arrow, node edit, pan, zoom in) switch mode only when the button
        /// is not already checked. Zoom out, zoom to objects, zoom to selection and zoom full run
        /// on every click.
        /// </summary>
        void toolStripButtonPointerState_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            // The wait cursor is set just before each mode change or zoom and reset at the end. An
            // unmatched sender only resets the cursor.
            if (sender == toolStripButtonArrow)
            {
                if (!toolStripButtonArrow.Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    theJobForm.SetMousePointerMode(MouseMode.PointerTool);
                }
            }
            else if (sender == toolStripButtonNodeEdit)
            {
                if (!toolStripButtonNodeEdit.Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    theJobForm.SetMousePointerMode(MouseMode.EditNodeTool);
                }
            }
            else if (sender == toolStripButtonPan)
            {
                if (!toolStripButtonPan.Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    theJobForm.SetMousePointerMode(MouseMode.PanTool);
                }
            }
            else if (sender == toolStripButtonZoomIn)
            {
                if (!toolStripButtonZoomIn.Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    theJobForm.SetMousePointerMode(MouseMode.ZoomInTool);
                }
            }
            else if (sender == toolStripButtonZoomOut)
            {
                // Zoom actions are one-shot commands on the JobForm, so they skip the Checked test
                // used by the mode buttons.
                Cursor.Current = Cursors.WaitCursor;
                theJobForm.ZoomOut();
            }
            else if (sender == toolStripButtonZoomObjects)
            {
                Cursor.Current = Cursors.WaitCursor;
                theJobForm.ZoomObjects();
            }
            else if (sender == toolStripButtonZoomSelection)
            {
                Cursor.Current = Cursors.WaitCursor;
                theJobForm.ZoomSelection();
            }
            else if (sender == toolStripButtonZoomFull)
            {
                Cursor.Current = Cursors.WaitCursor;
                theJobForm.ZoomFull();
            }
            // Runs for every sender, so the cursor returns to the default after each branch.
            Cursor.Current = Cursors.Default;
        }

        void centerSelection_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            theJobForm.JobContainerControl.CenterSelected();
        }

        /// <summary>
        /// Each object type can be added from a toolbar button or a menu item, and either sender
        /// maps to the same NativeObjID. A sender matching no pair adds nothing.
        /// </summary>
        void toolStripButtonAddObject_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            // The order of the tests does not matter, because each pair names distinct controls.
            if (sender == toolStripButtonNewLine || sender == lineToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoLine);
            }
            else if (sender == toolStripButtonNewRectangle || sender == rectangleToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoRectangle);
            }
            else if (sender == toolStripButtonNewRoundedRectangle || sender == roundedRectangleToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoRoundRect);
            }
            else if (sender == toolStripButtonNewPolygon || sender == polygonToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPolygon);
            }
            else if (sender == toolStripButtonNewSpiral || sender == spiralToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoSpiral);
            }
            else if (sender == toolStripButtonNewText || sender == textToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoText);
            }
            else if (sender == toolStripButtonNewPoint || sender == pointToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPoint);
            }
            else if (sender == toolStripButtonNewBarcode || sender == barcodeToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoBarcode);
            }
            else if (sender == toolStripButtonNewLoopControl || sender == loopControlToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoLoopControl);
            }
            else if (sender == toolStripButtonNewWaitInput || sender == waitInputToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOWaitForInput);
            }
            else if (sender == toolStripButtonNewSetOutput || sender == setOutputToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOSetOutput);
            }
            else if (sender == toolStripButtonNewTimeDelay || sender == timeDelayToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOTimeDelay);
            }
            else if (sender == toolStripButtonNewShowMessage || sender == showMessageToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add( NativeObjID.eoPLOShowMessage);
            }
            else if (sender == toolStripButtonNewSerialComm || sender == serialCommToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOSerialComm);
            }
            else if (sender == toolStripButtonNewRunApplication || sender == runApplicationToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLORunApplication);
            }
            else if (sender == toolStripButtonNewAlignment || sender == alignmentToolToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOAlignmentTool);
            }
            else if (sender == toolStripButtonNewLaserControl || sender == laserControlToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOLaserControl);
            }
            else if (sender == toolStripButtonNewLinearMotion || sender == linearMotionToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOSetLinearMotion);
            }
            else if (sender == toolStripButtonNewRotaryMotion || sender == rotaryMotionToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOSetRotaryMotion);
            }
            else if (sender == toolStripButtonNewXYMotion || sender == xYMotionToolStripMenuItem)
            {
                theJobForm.JobContainerControl.Add(NativeObjID.eoPLOSetGantryMotion);
            }
            
        }

        /// <summary>
        /// Opens the same OptionsForm as the Options item, modal and centered on the main window.
        /// </summary>
        void toolStripMenuItemManageDefaults_Click(object sender, EventArgs e)
        {
            using (OptionsForm dlg = new OptionsForm())
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog();
            }
        }
        
        /// <summary>
        /// Undo and redo check the same undoEnable and redoEnable flags that the Edit menu uses to
        /// enable its items, and then require an active job form.
        /// </summary>
        void itemUndo_Click(object sender, System.EventArgs e)
        {
            if (undoEnable)
            {
                JobForm theJobForm = GetActiveJobForm();
                if (theJobForm != null)
                {
                    theJobForm.JobContainerControl.Undo();
                }
            }
        }

        void itemRedo_Click(object sender, System.EventArgs e)
        {
            if (redoEnable)
            {
                JobForm theJobForm = GetActiveJobForm();
                if (theJobForm != null)
                {
                    theJobForm.JobContainerControl.Redo();
                }
            }
        }

        /// <summary>
        /// The import requires an active job form first. It then applies the same OpenJobEnabled
        /// gate as opening a job.
        /// </summary>
        void graphicImport_Click(object sender, EventArgs e)
        {
            JobForm theJobForm = GetActiveJobForm();
            if (theJobForm == null) return;

            // NOTE: This will sanity check to see if an OpenJob Dialog can be launched
            if (!LECLibrary.Instance.OpenJobEnabled)
            {
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocalizedStrings.LocStr.GetLocStr(3611), LocalizedStrings.LocStr.GetLocStr(3612), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The start folder falls back from the remembered ImportDir to the library's
            // import/export folder when the setting is empty.
            importDialog.Title = LocalizedStrings.LocStr.GetLocStr(86);
            importDialog.InitialDirectory = CalriNo.WinLase.Properties.Settings.Default.ImportDir;
            if (importDialog.InitialDirectory == String.Empty)
                importDialog.InitialDirectory = LECLibrary.Instance.GetPath(LECFolderLocation.ImportExportFilesFolder);

            importDialog.Filter = LECLibrary.Instance.ImportFilter;
            // The filter list comes from the library, and the previously chosen filter position is
            // restored. OpenFileDialog numbers filters from 1.
            importDialog.FilterIndex = CalriNo.WinLase.Properties.Settings.Default.ImportFilterIndex;
            if (importDialog.ShowDialog() == DialogResult.OK)
            {
                // Both the folder and the chosen filter index are remembered only after a
                // confirmed selection, so cancelling keeps the earlier values.
                CalriNo.WinLase.Properties.Settings.Default.ImportDir = Path.GetDirectoryName(importDialog.FileName);
                CalriNo.WinLase.Properties.Settings.Default.ImportFilterIndex = importDialog.FilterIndex;
                // Only FileName, the first selected file, is imported.
                ImportGraphic(importDialog.FileName, true);
            }
        }
    }
}
