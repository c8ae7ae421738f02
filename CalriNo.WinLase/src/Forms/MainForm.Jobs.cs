using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using CalriNo.MarkerLib.NET;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.WinLase.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace CalriNo.WinLase.Forms
{
	/// <summary>
	/// The main user interface for the WinLase 
	/// marker program.
	/// </summary>
	internal partial class MainForm : System.Windows.Forms.Form
	{
        #region OpenJobFromDeviceFileList

        private LECResponse OpenJobFromDeviceFileList(BaseDetectedDevice device, LECFolderLocation location, string subPath, List<string> files)
        {
            string tempFilePath;

            List<string> tempFilesToOpen = new List<string>();
            LECResponse response = LECResponse.OK;

            foreach (var file in files)
            {
                tempFilePath = Path.GetTempPath();

                Cursor.Current = Cursors.WaitCursor;
                // Each device file is copied into the user's temp folder under its own name, which
                // is why line 50 rebuilds the local path from file.
                response = device.CopyFileFromDevice(file, file, location, subPath, tempFilePath, true);
                Cursor.Current = Cursors.Default;

                // Any copy failure stops the loop at once. Temp files copied on earlier passes are
                // not opened and are not deleted here.
                if (response != LECResponse.OK)
                {
                    taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(808),
                                   LocStr.GetLocStr(2975) + " " + response.ToString(),
                                   System.Windows.Forms.MessageBoxButtons.OK,
                                   System.Windows.Forms.MessageBoxIcon.Error);
                    return response;
                }

                string tempFile = Path.Combine(tempFilePath, file);
                tempFilesToOpen.Add(tempFile);
            }

            // The temp copies are opened through the normal path, so already-open jobs with the
            // same name still get the replace prompt.
            response = this.OpenJobFromFileArray(tempFilesToOpen.ToArray());
            
            // The temp copies are deleted after opening, whether it succeeded or failed. OpenJob
            // has also added their temp paths to the MRU list.
            foreach (string item in tempFilesToOpen)
				File.Delete(item);

            return response;
        }

        #endregion OpenJobFromDeviceFileList

        #region OpenJobFromFileArray

        /// <summary>
		/// The supplied array contains a number of file paths that 
		/// need to be opened.
		/// </summary>
		/// <param name="files">Array of file paths.</param>
		/// <returns>MarkerLib.NET.LECResponse value.</returns>
		private LECResponse OpenJobFromFileArray(string[] files)
		{
            List<string> loadedJobs = new List<string>();
            List<string> jobsToLoad = new List<string>();
            string jobNameToCheck = string.Empty;

            #region determine which jobs are already loaded into the application

            foreach (var fileName in files)
            {
                // Only the converted name is compared with the open jobs' FilePath. The original
                // fileName is kept in the lists and used for opening.
                jobNameToCheck = LECLibrary.Instance.ConvertLegacyJobName(fileName);

                if (JobIsLoaded(jobNameToCheck))
                {
                    loadedJobs.Add(fileName);
                }
                else
                {
                    jobsToLoad.Add(fileName);
                }
            }

            #endregion

            #region prompt user to close and re-open already loaded jobs, open jobs that are not loaded

            LECResponse response;

            DialogResult dr = DialogResult.None;

            bool replaceAll = false;
            bool skipAll = false;

            string tempMsg = string.Empty;
            string tempCaption = string.Empty;
            bool firstItemInList;
            int remainingIndex;
            List<CommandLinkRecord> linkList = null;

            // iCount counts the loaded jobs not yet prompted, starting at loadedJobs.Count and
            // dropping by one each pass. Example: with 3 already-open jobs, the first prompt sees
            // iCount 3 and lists the 2 jobs after it.
            for (int i = 0, iCount = loadedJobs.Count; i < loadedJobs.Count; i++, iCount--)
            {
                // Once the user ticks the verification box, replaceAll stays true and no more
                // prompts are shown. Every later job then reuses the last Yes or No through
                // skipAll.
                if (!replaceAll)
                {
                    // The caption and list of remaining jobs are built only when at least one job
                    // is left after the current one. For the last job both are cleared, so text
                    // from an earlier pass is not shown again.
                    if (iCount >= 2)
                    {
                        tempCaption = LocStr.GetLocStr(3588) 
                                    + " " + Convert.ToString(iCount - 1) + " " 
                                    + LocStr.GetLocStr(3587);

                        tempMsg = String.Empty;
                        firstItemInList = true;

                        // This lists the remaining jobs from i + 1 to the end, one per line, with
                        // no leading line break before the first entry.
                        for (remainingIndex = i + 1; remainingIndex < loadedJobs.Count; remainingIndex++)
                        {
                            if (firstItemInList)
                            {
                                firstItemInList = false;
                                tempMsg += loadedJobs[remainingIndex];
                            }
                            else
                            {
                                tempMsg += "\r\n" + loadedJobs[remainingIndex];
                            }
                        }
                    }
                    else
                    {
                        tempCaption = string.Empty;
                        tempMsg = string.Empty;
                    }

                    linkList = new List<CommandLinkRecord>();
                    linkList.Add(new CommandLinkRecord(LocStr.GetLocStr(3585), false, DialogResult.Yes, LocStr.GetLocStr(596)));
                    linkList.Add(new CommandLinkRecord(LocStr.GetLocStr(3586), false, DialogResult.No, LocStr.GetLocStr(597)));
                    linkList.Add(new CommandLinkRecord(LocStr.GetLocStr(3504), false, DialogResult.Cancel, LocStr.GetLocStr(2)));

                    #region prompt user to close and re-open the job, or skip re-opening the job

                    // replaceAll is passed by ref, so the dialog's verification checkbox sets it.
                    // That is what ends the prompting for the rest of the loop.
                    dr = taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(1351),
                        loadedJobs[i], tempCaption,
                        ref replaceAll, tempMsg, string.Empty, string.Empty, string.Empty,
                        true, /*withVerification*/
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning, MessageBoxIcon.Information, linkList);

                    switch (dr)
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            skipAll = false;
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            skipAll = true;
                            break;
                        // Cancel stops the whole open operation but still returns OK, so callers
                        // treat it as a user choice rather than a failure. Jobs in jobsToLoad are
                        // not opened either.
                        case System.Windows.Forms.DialogResult.Cancel:
                            return LECResponse.OK;
                    }
                    #endregion
                }

                if (!skipAll)
                {
                    #region close and re-open the job
                    // CloseJob(string) closes the form directly without the save prompt. Unsaved
                    // changes in the open copy are dropped before the file is read again.
                    CloseJob(LECLibrary.Instance.ConvertLegacyJobName(loadedJobs[i]));

                    response = OpenJob(loadedJobs[i]);

                    // The first failure to reopen ends the method. Later loaded jobs and all of
                    // jobsToLoad are left unopened.
                    if (response != LECResponse.OK)
                    {
                        return response;
                    }
                    #endregion
                }
            }

            #endregion

            #region open all jobs that are not loaded

            foreach (var fileName in jobsToLoad)
            {
                response = OpenJob(fileName);

                if (response != LECResponse.OK)
                {
                    return response;
                }
            }

            #endregion

            return LECResponse.OK;
        }
        #endregion OpenJobFromFileArray

        #region OpenJob

        /// <summary>
		/// Opens the job indicated by the specified file name.
		/// </summary>
		/// <param name="fileName">File name of job to open.</param>
		/// <returns>MarkerLib.NET.LECResponse value.</returns>
		internal LECResponse OpenJob(string fileName)
		{
			JobForm newForm = NewJobForm();
			// The form is docked before the load. A failed load has to close it again, as the
			// failure branch below does.
			newForm.Show(dockPanel, DockState.Document);

			// Pumps pending messages so the new document is drawn before the blocking load runs
			// under the wait cursor.
			Application.DoEvents();
			Cursor.Current = Cursors.WaitCursor;

			LECResponse response = newForm.JobContainerControl.LoadJobFromFile(fileName);

			Cursor.Current = Cursors.Default;

			if (response != LECResponse.OK)
			{
				newForm.Close();

				Application.DoEvents();
				Cursor.Current = Cursors.Default;

				taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(808),
					LocStr.GetLocStr(2975) + " " + response.ToString(),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return response;
			}

			// The file is added to the MRU list only after a successful load, and before any notes
			// are shown.
			mruJobFileList.AddFile(fileName);

			// Notes are shown only when not empty. This assumes Notes is never null, because
			// calling Equals on a null value would throw.
			if (!newForm.JobContainerControl.CurrentJob.Notes.Equals(string.Empty))
			{
				taskdialog.Show(this.Handle, LocStr.GetLocStr(319), LocStr.GetLocStr(102),
					newForm.JobContainerControl.CurrentJob.Notes,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
			}

			return LECResponse.OK;
		}
        #endregion OpenJob

        #region SaveJob

        // Set when the user cancels the file dialog in SaveJob; callers clear it before saving.
        private bool saveJobDialogCancelled = false;

        /// <summary>
        /// Saves the indicated job to the specified file path.  When no path (or no
        /// directory) is given, the user is asked for a file name.
        /// </summary>
        /// <param name="job">Job to save.</param>
        /// <param name="filePath">File path to save the job to.</param>
        /// <returns>MarkerLib.NET.LECResponse value.</returns>
        private LECResponse SaveJob(LECJob job, string filePath)
        {
            JobForm jobForm = GetJobFormByJob(job);
            // A job with no docked form cannot be saved, so the method returns before any check or
            // dialog.
            if (jobForm == null)
                return LECResponse.InvalidJob;

            if (!LECLibrary.Instance.SaveJobEnabled)
            {
                taskdialog.Show(this.Handle, LECLibrary.Instance.AppName, LocStr.GetLocStr(3611),
                    LocStr.GetLocStr(3612),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                return LECResponse.NotAllowed;
            }

            string savePath = filePath;
            string errorCaption = LocStr.GetLocStr(8);
            bool addToMruList = false;

            // An empty path, or a bare file name with no directory, sends the user to the file
            // dialog. A full path is saved to directly with no prompt.
            if (filePath == string.Empty || Path.GetDirectoryName(savePath) == string.Empty)
            {
                saveFileDialog.Title = LocStr.GetLocStr(81);
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(job.Name);
                saveFileDialog.Filter = "WinLase Job|*.job";
                saveFileDialog.InitialDirectory = Settings.Default.SaveJobDir;

                // When no save folder has been remembered yet, the dialog starts in the library's
                // Jobs folder.
                if (saveFileDialog.InitialDirectory == string.Empty)
                {
                    saveFileDialog.InitialDirectory = LECLibrary.Instance.GetPath(LECFolderLocation.Jobs);
                }

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen folder is remembered for the next save even if the save itself
                    // fails later.
                    Settings.Default.SaveJobDir = Path.GetDirectoryName(saveFileDialog.FileName);

                    // The extension is always forced to .job. Example: "part" becomes "part.job",
                    // and "part.txt" becomes "part.job".
                    if (Path.GetExtension(saveFileDialog.FileName).Equals(string.Empty))
                    {
                        saveFileDialog.FileName += ".job";
                    }
                    else
                    {
                        saveFileDialog.FileName = Path.ChangeExtension(saveFileDialog.FileName, ".job");
                    }

                    savePath = saveFileDialog.FileName;
                    addToMruList = true;
                }
                else
                {
                    // Cancelling the dialog counts as OK, so callers see no error and nothing is
                    // written.
                    saveJobDialogCancelled = true;
                    return LECResponse.OK;
                }

                errorCaption = LocStr.GetLocStr(131);
            }

            LECResponse response = jobForm.JobContainerControl.SaveJobToFile(savePath);

            if (response != LECResponse.OK)
            {
                taskdialog.Show(this.Handle, errorCaption, LocStr.GetLocStr(3271),
                    LocStr.GetLocStr(2975) + " " + response.ToString(),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Only paths chosen in the dialog are added to the MRU list, and this happens even
            // when the save failed.
            if (addToMruList)
            {
                mruJobFileList.AddFile(savePath);
            }

            return response;
        }
        #endregion SaveJob

        #region ConfirmSaveAndCloseJobs

        /// <summary>
        /// Prompts the user to save any modified jobs in the supplied array.
        /// </summary>
        /// <param name="jobs">Jobs about to be closed, or null.</param>
        /// <returns>Cancel if the user cancelled the operation, otherwise the user's choice or OK.</returns>
        private DialogResult ConfirmSaveAndCloseJobs(LECJob[] jobs)
        {
            if (jobs == null)
                return DialogResult.OK;

            // Null entries and clean jobs are skipped, so only changed jobs are prompted for.
            List<LECJob> dirtyJobs = new List<LECJob>();

            foreach (LECJob job in jobs)
            {
                if (job != null && job.Dirty)
                {
                    dirtyJobs.Add(job);
                }
            }

            if (dirtyJobs.Count == 0)
                return DialogResult.OK;

            DialogResult result = DialogResult.None;

            if (dirtyJobs.Count == 1)
            {
                string message = LocStr.GetLocStr(129) + " " + Path.GetFileName(dirtyJobs[0].FilePath) + "?";

                result = MessageBox.Show(this, message, LECLibrary.Instance.AppName,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                // Yes saves to the job's own path. An empty or bare path there makes SaveJob ask
                // for a name; a failed save, or cancelling that dialog, returns Cancel here.
                if (result == DialogResult.Yes)
                {
                    saveJobDialogCancelled = false;
                    if (SaveJob(dirtyJobs[0], dirtyJobs[0].FilePath) != LECResponse.OK || saveJobDialogCancelled)
                        return DialogResult.Cancel;
                }
                else if (result == DialogResult.No)
                {
                    // No clears Dirty so later close checks do not ask about this job again.
                    dirtyJobs[0].Dirty = false;
                }

                return result;
            }

            using (ConfirmSaveForm confirmForm = new ConfirmSaveForm())
            {
                confirmForm.JobList = dirtyJobs.ToArray();
                confirmForm.StartPosition = FormStartPosition.CenterParent;

                result = confirmForm.ShowDialog();

                if (result == DialogResult.Cancel)
                    return DialogResult.Cancel;

                // Jobs chosen for saving are saved first; a failed or cancelled save returns
                // Cancel. Every listed job is then marked clean, even ones not chosen for saving.
                LECJob[] jobsToSave = confirmForm.JobSaveList;

                if (jobsToSave != null)
                {
                    foreach (LECJob job in jobsToSave)
                    {
                        saveJobDialogCancelled = false;
                        if (SaveJob(job, job.FilePath) != LECResponse.OK || saveJobDialogCancelled)
                            return DialogResult.Cancel;
                    }
                }

                foreach (LECJob job in dirtyJobs)
                {
                    job.Dirty = false;
                }

                return DialogResult.OK;
            }
        }
        #endregion ConfirmSaveAndCloseJobs

        #region CloseJob

        /// <summary>
		/// Calls form-closing routines for the indicated job.  If the job
		/// is dirty, a prompt is raised asking if the user wishes to save
		/// the job, then FormClosed events are raised.
		/// </summary>
		/// <param name="jobRef">Reference to LECJob object to close.</param>
		internal void CloseJob(LECJob jobRef)
		{
			// The job is saved or discarded before its form is looked up and closed. Cancel leaves
			// the form open.
			DialogResult result = this.ConfirmSaveAndCloseJobs(new LECJob[] { jobRef });
			if (result == DialogResult.Cancel)
				return;

			IDockContent[] documents = dockPanel.DocumentsToArray();

			JobForm thisJobForm = null;
			foreach (IDockContent item in documents)
			{
				if (item is JobForm)
				{
					thisJobForm = item as JobForm;

					// Forms are matched by reference to the job object, and only the first match
					// is closed.
					if (thisJobForm.JobContainerControl.CurrentJob == jobRef)
					{
						thisJobForm.Close();
						break;
					}
				}
			}
		}

        private void CloseJob(string jobName)
        {
            IDockContent jobForm = GetJobFormByFileName(jobName);

            // A form found by file name is closed without any save prompt.
            if ((jobForm != null) && (jobForm is JobForm))
            {
                JobForm thisJobForm = jobForm as JobForm;
                thisJobForm.Close();
            }
        }
        #endregion CloseJob

        #region CloseAllJobs

        /// <summary>
        /// Closes all open jobs.
        /// </summary>
        /// <param name="checkForDirtyJobs">When true, a check for dirty jobs is made
        /// and the user is prompted to save jobs accordingly.  Jobs are saved to their original file
        /// location.</param>
        private void CloseAllJobs(bool checkForDirtyJobs)
		{
			if (checkForDirtyJobs)
			{
				DialogResult result = this.ConfirmSaveAndCloseJobs(this.GetLoadedJobArray(null));

				if (result == DialogResult.Cancel)
					return;
			}

			DockContentCollection contentCollection = dockPanel.Contents;
			// Forms are collected first and closed afterwards, so the dock panel's Contents is not
			// changed while it is being looped over.
			List<JobForm> jobsToClose = new List<JobForm>();

			foreach (IDockContent content in contentCollection)
			{
				// The exact-type test skips forms derived from JobForm. The same test is used in
				// the other finders.
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					jobsToClose.Add(thisJobForm);
				}
			}

			foreach (var item in jobsToClose)
			{
				item.Close();
			}
		}
        #endregion CloseAllJobs

        #region CloseAllJobsButThisJob

        /// <summary>
		/// Closes all open jobs EXCEPT for the job indicated.
		/// </summary>
		/// <param name="jobRef">Reference to LECJob to ignore when closing all other jobs.</param>
		internal void CloseAllJobsButThisJob(LECJob jobRef)
		{
			DialogResult result = this.ConfirmSaveAndCloseJobs(this.GetLoadedJobArray(jobRef));
			if (result == DialogResult.Cancel)
				return;

			IDockContent[] documents = dockPanel.DocumentsToArray();

			JobForm thisJobForm = null;
			foreach (IDockContent item in documents)
			{
				if (item is JobForm)
				{
					thisJobForm = item as JobForm;

					if (thisJobForm.JobContainerControl.CurrentJob != jobRef)
					{
						thisJobForm.Close();
					}
				}
			}

			// The kept job is activated even if no other forms were closed.
			LECLibrary.Instance.ActivateJob(jobRef);
		}
        #endregion CloseAllJobsButThisJob

        #region private support methods

        #region Job Management

        /// <summary>
		/// Creates a new form for containing a JobContainer, attaches events and returns the form.
		/// </summary>
		/// <returns>Form that is initialized for holding a LECJob.</returns>
		private JobForm NewJobForm()
		{
			JobForm newForm = new JobForm(this);

			// Every job form gets the same status and context menu handlers, whether it was
			// created by opening a file or by other means.
			newForm.OnFormStatusChange += new JobForm.JobFormEventHandler(jobform_OnFormStatusChanged);

			// Attach event handlers that redirect events to the Job context menue items.
			newForm.QuickMarkItemClick += new JobContainer.ContextMenuEventHandler(quickMark_Click);
			newForm.PreviewMarkItemClick += new JobContainer.ContextMenuEventHandler(previewMark_Click);
			newForm.RunItemClick += new JobContainer.ContextMenuEventHandler(run_Click);
			newForm.RunRemotelyItemClick += new JobContainer.ContextMenuEventHandler(runRemotely_Click);
			newForm.PropertiesItemClick += new JobContainer.ContextMenuEventHandler(properties_Click);
			newForm.TransformsItemClick += new JobContainer.ContextMenuEventHandler(transforms_Click);

			newForm.OwnerForm = this;

			return newForm;
		}

		/// <summary>
		/// Determines if a job with the specified file name is already loaded
		/// in the WinLase interface.
		/// </summary>
		/// <param name="fileName">File name of job to compare.</param>
		/// <returns>True if file is loaded (open), false if not.</returns>
		private bool JobIsLoaded(string fileName)
		{
			// GetJobFormArray returns null rather than an empty array when no job forms are open,
			// so it has to be checked here.
			JobForm[] forms = GetJobFormArray();

			if (forms == null)
				return false;

			foreach (JobForm form in forms)
			{
				// Paths are compared with exact, case-sensitive string equality.
				if (form.JobContainerControl.CurrentJob.FilePath == fileName)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Causes the indicated job form  and its associated form to become the active window.
		/// </summary>
		/// <param name="job">Job to make active.</param>
		private void SetActiveJob(LECJob job)
		{
			JobForm[] forms = GetJobFormArray();

			// This has no null check, so it throws when no job forms are open, because
			// GetJobFormArray then returns null.
			foreach (JobForm form in forms)
			{
				if (form.JobContainerControl.CurrentJob == job)
				{
					form.Activate();
					return;
				}
			}
		}
		private void SetActiveDocumentByJobForm(JobForm form)
		{
			form.Activate();
		}
		#endregion Job Management

		#region Form Finder

		/// <summary>
		/// Finds the form that contains the indicated job.
		/// </summary>
		/// <param name="job">Job to find.</param>
		/// <returns>Form object containing the job, or null if not found.</returns>
		private JobForm GetJobFormByJob(LECJob job)
		{
			DockContentCollection contentCollection = dockPanel.Contents;

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					if (thisJobForm.JobContainerControl.CurrentJob == job)
					{
						return thisJobForm;
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Finds the form that contains the job having the specified job ref.
		/// </summary>
		/// <param name="jobRef">Job ref to find.</param>
		/// <returns>Form object containing the job, or null if not found.</returns>
		private JobForm GetJobFormByJobRef(ulong jobRef)
		{
			DockContentCollection contentCollection = dockPanel.Contents;

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					// Matches the first form whose job reports containing jobRef.
					if (thisJobForm.JobContainerControl.CurrentJob.Contains(jobRef))
					{
						return thisJobForm;
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Finds the form that contains the job with the specified
		/// file name.
		/// </summary>
		/// <param name="fileName">File name of job to find.</param>
		/// <returns>Form object containing the job, or null if not found.</returns>
		private IDockContent GetJobFormByFileName(string fileName)
		{
			DockContentCollection contentCollection = dockPanel.Contents;

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					if (thisJobForm.JobContainerControl.CurrentJob.FilePath == fileName)
					{
						return content;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a reference to the JobForm object containing the currently active job.
		/// </summary>
		/// <returns>Reference to currently active JobForm object, or null if no jobs open.</returns>
		private JobForm GetActiveJobForm()
		{
			if (dockPanel.ActiveDocument is JobForm)
			{
				return dockPanel.ActiveDocument as JobForm;
			}

			return null;
		}
		#endregion Form Finder

		/// <summary>
		/// Gets the currently active job.
		/// </summary>
		/// <returns>The currently active LECJob.</returns>
		private LECJob GetActiveJob()
		{
			if (dockPanel.ActiveDocument is JobForm)
			{
				JobForm activeJobForm = (dockPanel.ActiveDocument as JobForm);

				return activeJobForm.JobContainerControl.CurrentJob;
			}
			else
			{
				return null;
			}

		}

		/// <summary>
		/// Gets the currently active job, and if no job is currently active, a
		/// new job may be created.
		/// </summary>
		/// <param name="newIfNoJob">When TRUE, and there is no current job, a new job will
		/// be created and returned.  When FALSE, and there is no current job, NULL is
		/// returned.</param>
		/// <returns>The currently active LECJob, or null.</returns>
		private LECJob GetActiveJob(bool newIfNoJob)
		{
			JobForm activeJobForm;

			if (dockPanel.ActiveDocument is JobForm)
			{
				activeJobForm = (dockPanel.ActiveDocument as JobForm);
				return activeJobForm.JobContainerControl.CurrentJob;
			}
			else if (newIfNoJob)
			{
				LECResponse response = this.CreateNewJob();

				if (response != LECResponse.OK)
				{
					return null;
				}

				// Relies on CreateNewJob having made the new job's form the active document.
				activeJobForm = (dockPanel.ActiveDocument as JobForm);
				return activeJobForm.JobContainerControl.CurrentJob;
			}
			else
			{
				return null;
			}

		}

        /// <summary>
        /// Build an array of LECJob references based on all currently open jobs.
        /// </summary>
        /// <param name="exclusion">jobRef to omit from the array, or NULL to omit nothing.</param>
        /// <returns>An array of LECJob references.</returns>
        private LECJob[] GetLoadedJobArray(LECJob exclusion)
		{
			DockContentCollection contentCollection = dockPanel.Contents;
			List<LECJob> jobList = new List<LECJob>();

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					// Comparison by reference: a null exclusion leaves every job in.
					if (thisJobForm.JobContainerControl.CurrentJob != exclusion)
					{
						jobList.Add(thisJobForm.JobContainerControl.CurrentJob);
					}
				}
			}

			// null, not an empty array, is returned when nothing qualifies;
			// ConfirmSaveAndCloseJobs treats null as nothing to save.
			if (jobList.Count == 0)
				return null;

			return jobList.ToArray();
		}

		/// <summary>
		/// Builds an array of JobForm references based on all currently open job forms.
		/// </summary>
		/// <returns>Array of JobForm references, or null if no forms are open.</returns>
		private JobForm[] GetJobFormArray()
		{
            DockContentCollection contentCollection = dockPanel.Contents;
			if (contentCollection == null)
				return null;

			List<JobForm> jobList = new List<JobForm>();

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == typeof(JobForm))
				{
					JobForm thisJobForm = content as JobForm;
					jobList.Add(thisJobForm);
				}
			}

			if (jobList.Count == 0)
				return null;

			return jobList.ToArray();
		}

		/// <summary>
		/// Retrieves the dock form of the indicated type, or null if no such form exists.
		/// </summary>
		/// <param name="formType">Type of form to retrieve.</param>
		/// <returns>The indicated form, or null if the form doesn't exist.</returns>
		private IDockContent GetVisibleDockForm(Type formType)
		{
			DockContentCollection contentCollection = dockPanel.Contents;

			foreach (IDockContent content in contentCollection)
			{
				if (content.DockHandler.Form.GetType() == formType)
				{
					return content;
				}
			}

			return null;
		}

		/// <summary>
		/// Determines whether the dock forms allow the MainForm to close.
		/// </summary>
		/// <returns>Always true.</returns>
		private bool DockFormsAreOKWithClose()
		{
			DockContentCollection contentCollection = dockPanel.Contents;

			foreach (IDockContent content in contentCollection)
			{
			}
			return true;
		}

        private void SaveJobToLaserSystem(LECJob job)
        {
            using (ManageDeviceFilesForm mdff = new ManageDeviceFilesForm(job))
            {
                mdff.ShowDialog();
            }
        }
        #endregion private support methods
    }
}
