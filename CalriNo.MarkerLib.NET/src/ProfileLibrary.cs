/*
 * Hosts a FolderExplorer that browses the profile library folder and turns its menu and selection
 * events into file operations on marking profile files: create, import, export, copy to clipboard,
 * save as, rename and delete. Selecting files loads each one into a MarkingProfile kept in
 * objectList and hands those objects to the library's property inspector. Inspector edits then
 * come back through OnInspectorPropertyChanged and are written to the same files. Handlers that
 * add, move or remove entries call ProfileLibraryChanged on the LECLibrary singleton, and this
 * control's own library-changed handler rebuilds the explorer's root and filters. Subscriptions to
 * the singleton are made in OnCreateControl and removed once in ReleaseResources during Dispose,
 * and singleton events are queued onto the UI thread with BeginInvoke when the parent form needs
 * it.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using CalriNo.LECCommonLib;
    using CalriNo.SolbeLia;
    using CalriNo.LECDefinitions;
    using CalriNo.LocalizedStrings;
    using System.IO;

    /// <summary>
    /// Defines profile library control
    /// </summary>
    public sealed class ProfileLibrary : UserControl
    {
        #region Fields

        private IContainer components;
        private FolderExplorer folderExplorer;
        /// <summary>
        /// Set on the first ReleaseResources call so the singleton subscriptions are removed once,
        /// even if Dispose runs more than once.
        /// </summary>
        private bool resourcesReleased;
        /// <summary>
        /// Profiles loaded from the files currently selected in the explorer. The list is rebuilt
        /// on every selection change and shared with the inspector and options handlers, which
        /// refresh and save these same instances.
        /// </summary>
        private List<MarkingProfile> objectList = new List<MarkingProfile>();

        #endregion

        #region Construction

        public ProfileLibrary()
        {
            InitializeComponent();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the explorer docked to fill the control and wires its menu, drag and selection
        /// events to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            this.folderExplorer = new FolderExplorer();
            this.SuspendLayout();
            // 
            // folderExplorer
            // 
            this.folderExplorer.Dock = DockStyle.Fill;
            this.folderExplorer.Location = new Point(0, 0);
            this.folderExplorer.Name = "folderExplorer";
            this.folderExplorer.Size = new Size(323, 289);
            this.folderExplorer.TabIndex = 1;
            this.folderExplorer.PropertiesItemClick += new ContextMenuEventHandler(this.folderExplorer_PropertiesItemClick);
            this.folderExplorer.DeleteClick += new FolderExplorer.FileActionHandler(this.folderExplorer_DeleteClick);
            this.folderExplorer.DragDrop += new DragEventHandler(this.folderExplorer_DragDrop);
            this.folderExplorer.CopyClick += new FolderExplorer.FileActionHandler(this.folderExplorer_CopyClick);
            this.folderExplorer.SaveAsClick += new FolderExplorer.FileSaveAsHandler(this.folderExplorer_SaveAsClick);
            this.folderExplorer.AddFileClick += new FolderExplorer.FileActionHandler(this.folderExplorer_ImportFileClick);
            this.folderExplorer.DragEnter += new DragEventHandler(this.folderExplorer_DragEnter);
            this.folderExplorer.OnSelectionChanged += new FolderExplorer.SelectionChangedHandler(this.folderExplorer_OnSelectionChanged);
            this.folderExplorer.ExportFileClick += new FolderExplorer.FileActionHandler(this.folderExplorer_ExportFileClick);
            this.folderExplorer.NewFolderClick += new FolderExplorer.FileActionHandler(this.folderExplorer_NewFolderClick);
            this.folderExplorer.NewFileClick += new FolderExplorer.FileActionHandler(this.folderExplorer_NewFileClick);
            this.folderExplorer.DragOver += new DragEventHandler(this.folderExplorer_DragOver);
            this.folderExplorer.RenameClick += new FolderExplorer.FileRenameHandler(this.folderExplorer_RenameClick);
            // 
            // ProfileLibrary
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.folderExplorer);
            this.Name = "ProfileLibrary";
            this.Size = new Size(323, 289);
            this.ResumeLayout(false);
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// When overloaded in a derived class, is called when the control is first
        /// shown.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!IsHandleCreated)
            { //force creation in case some one actually calls invoke before its
              //been constructed in the worker thread
                CreateHandle();
            }

            // Subscribing to the process-wide singleton keeps this control reachable from it until
            // ReleaseResources removes the handlers in Dispose.
            LECLibrary.Instance.OnOptionsChangeEvent += new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
            LECLibrary.Instance.OnInspectorPropertyChanged += new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
            LECLibrary.Instance.OnProfileLibraryChanged += new LECLibrary.LibraryChangedHandler(LECLibrary_OnProfileLibraryChanged);

            folderExplorer.ControlAllowDrop = false; // Drop not yet supported
            folderExplorer.AllowAllFilesBrowsing = true;

            folderExplorer.AllowNewFolder = true;
            folderExplorer.AllowNewFile = true;
            folderExplorer.AllowAddFile = true;
            folderExplorer.AllowMoveFile = true;
            folderExplorer.AllowSaveAs = true;
            folderExplorer.AllowRename = true;
            folderExplorer.AllowCopy = true;
            folderExplorer.AllowDelete = true;
            folderExplorer.AllowExportFile = true;

            // Points the explorer at the current default profile file, read from the library when
            // the control is created.
            folderExplorer.DefaultObjectPath = LECLibrary.Instance.DefaultMarkingProfile.CurrentFilePath;

            // Applies filters and the root folder only after the explorer's permissions and
            // default path are set.
            RefreshList();
        }

        /// <summary>
        /// release the resources
        /// </summary>
        /// <param name="disposing">true if disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Runs on both the disposing and the finalizer path; the flag inside makes any later
            // call do nothing.
            this.ReleaseResources();
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called by Dispose - Releases resources
        /// </summary>
        private void ReleaseResources()
        {
            if (!this.resourcesReleased)
            {
                this.resourcesReleased = true;

                // Removing a new delegate instance works because delegates compare equal when
                // target and method match, so this detaches the handler added in OnCreateControl.
                LECLibrary.Instance.OnOptionsChangeEvent -= new LECLibrary.OptionsChangeNotification(LECLibrary_OnOptionsChangeEvent);
                LECLibrary.Instance.OnInspectorPropertyChanged -= new LECLibrary.PropertyChangedEventHandler(LECLibrary_OnInspectorPropertyChanged);
                LECLibrary.Instance.OnProfileLibraryChanged -= new LECLibrary.LibraryChangedHandler(LECLibrary_OnProfileLibraryChanged);
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Raised when the explorer's Properties context menu item is clicked;
        /// folderExplorer_PropertiesItemClick forwards it here.
        /// </summary>
        public event ContextMenuEventHandler PropertiesItemClick;
        #endregion

        #region Public Methods
        /// <summary>
        /// Lets the explorer localize its own menu texts first, then overrides three captions with
        /// profile-specific wording, so the order of these calls matters.
        /// </summary>
        public void LocalizeStrings()
        {
            this.folderExplorer.LocalizeStrings();

            this.folderExplorer.NewFileDisplayText = LocStr.GetLocStr((uint)LocStrID.IDS_NEW_PROFILE);   //&New Profile...
            this.folderExplorer.AddFileDisplayText = LocStr.GetLocStr((uint)LocStrID.IDS_IMPORT);        //I&mport...
            this.folderExplorer.CopyDisplayText = LocStr.GetLocStr((uint)LocStrID.IDS_COPY);             //Copy
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies the file extensions registered for the profile library location as filters, then
        /// roots the explorer at that location's path. An empty path leaves the previous root in
        /// place, so only the filters change.
        /// </summary>
        void RefreshList()
        {
            this.folderExplorer.FileFilters = FileManagement.GetFileExtensionsByLocation(LECFolderLocation.ProfileLibrary);

            string path = LECLibrary.Instance.GetPath(LECFolderLocation.ProfileLibrary);
            if (!path.Equals(string.Empty))
            {
                this.folderExplorer.RootFolder = new DirectoryInfo(LECLibrary.Instance.GetPath(LECFolderLocation.ProfileLibrary));
            }
        }

        void folderExplorer_DragEnter(object sender, DragEventArgs e)
        {

        }

        void folderExplorer_DragOver(object sender, DragEventArgs e)
        {

        }

        void folderExplorer_DragDrop(object sender, DragEventArgs e)
        {

        }

        #region FolderExplorerEventHandlers

        /// <summary>
        /// Rebuilds objectList from the new selection. Folders are skipped and files that FromFile
        /// does not load successfully are dropped without notice, so the inspector receives only
        /// profiles that loaded; the array is passed even when empty.
        /// </summary>
        void folderExplorer_OnSelectionChanged(object sender, object[] selections)
        {
            this.objectList.Clear();

            System.IO.FileSystemInfo fileSystemInfo;
            MarkingProfile markingProfile;
            LECResponse response;

            foreach (object obj in selections)
            {
                if (obj is System.IO.FileSystemInfo)
                {
                    fileSystemInfo = obj as System.IO.FileSystemInfo;
                    if ((fileSystemInfo.Attributes & System.IO.FileAttributes.Directory) > 0)
                    {
                        // cant do properties on a folder
                    }
                    else
                    {
                        markingProfile = new MarkingProfile();
                        response = markingProfile.FromFile(fileSystemInfo.FullName);
                        if (response == LECResponse.Success)
                        {
                            // Adjusts which properties the inspector shows for this profile before
                            // it is handed over.
                            markingProfile.ManageBrowsableProps();
                            this.objectList.Add(markingProfile);
                        }
                    }
                }
            }

            // The array holds the same instances as objectList, so edits made in the inspector
            // land on the objects that Invoke_OnInspectorPropertyChanged later saves.
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.objectList.ToArray());
        }

        /// <summary>
        /// Asks the library to create a profile based on the current default; the library fills
        /// newName through ref, and that name is used to select the new entry. The explorer's
        /// selection is not passed on to the library call.
        /// </summary>
        void folderExplorer_NewFileClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            string newName = string.Empty;
            MarkingProfile defaultMarkingProfile = LECLibrary.Instance.DefaultMarkingProfile;
            LECResponse response = LECLibrary.Instance.NewMarkingProfile(string.Empty, ref defaultMarkingProfile, string.Empty, ref newName);

            // On failure nothing is announced and the selection is left as it was.
            if (response != LECResponse.Success)
            {
                return;
            }

            LECLibrary.Instance.ProfileLibraryChanged(this, e);

            this.folderExplorer.SetSelectedObjectByName(newName);
        }

        /// <summary>
        /// Same flow as NewFileClick but for a folder: the library picks the name, and only on
        /// success is the change announced and the folder selected.
        /// </summary>
        void folderExplorer_NewFolderClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            string newName = string.Empty;

            LECResponse response = LECLibrary.Instance.NewMarkingProfileFolder(string.Empty, ref newName);

            if (response != LECResponse.Success)
            {
                return;
            }

            LECLibrary.Instance.ProfileLibraryChanged(this, e);

            this.folderExplorer.SetSelectedObjectByName(newName);
        }

        /// <summary>
        /// Copies the chosen file into the destination folder under a legalized newFileName,
        /// keeping the current extension, and deletes the original when deleteOriginal is set,
        /// which turns the copy into a move. Any exception is logged and shown in a dialog rather
        /// than rethrown.
        /// </summary>
        void folderExplorer_SaveAsClick(object sender, object currentFileInfo, object destinationFolderInfo, string newFileName, bool deleteOriginal, System.EventArgs e)
        {
            try
            {
                // Both arguments arrive as object; anything other than a file system entry and a
                // directory ends the call without feedback.
                if (!(currentFileInfo is System.IO.FileSystemInfo))
                {
                    return;
                }
                System.IO.FileSystemInfo currentFile = currentFileInfo as System.IO.FileSystemInfo;

                if (!(destinationFolderInfo is System.IO.DirectoryInfo))
                {
                    return;
                }
                System.IO.DirectoryInfo destinationFolder = destinationFolderInfo as System.IO.DirectoryInfo;

                string newFullPath = string.Empty;

                string destinationDirectory = fileutil.ConvertToLegalDirectoryName(destinationFolder.FullName);
                string destinationName = fileutil.ConvertToLegalFileName(newFileName);
                // Example: current C:\Lib\A.prb, destination C:\Lib\Sub and newFileName B give
                // C:\Lib\Sub\B.prb. The current file's extension is appended to whatever
                // newFileName holds.
                newFullPath = Path.Combine(destinationDirectory, destinationName + Path.GetExtension(currentFile.Name));

                // Saving onto the same path does nothing; the comparison is an ordinal,
                // case-sensitive string Equals.
                if (currentFile.FullName.Equals(newFullPath))
                {
                    return;
                }

                // An existing target is never overwritten: fileutil picks another name from the
                // base path and extension, and that path is the one selected afterwards.
                if (File.Exists(newFullPath))
                {
                    newFullPath = fileutil.GetNextAvailableFileName(Path.Combine(destinationDirectory, destinationName), Path.GetExtension(currentFile.Name));
                }

                // The copy runs before the delete, so a failed copy throws into the catch and
                // leaves the original in place.
                File.Copy(currentFile.FullName, newFullPath);
                if (deleteOriginal)
                {
                    File.Delete(currentFile.FullName);
                }

                LECLibrary.Instance.ProfileLibraryChanged(this, e);
                this.folderExplorer.SetSelectedObjectByName(newFullPath);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ProfileLibrary.folderExplorer_SaveAsClick - EXCEPTION -" + ex.Message);
                // InnerException is joined by string concatenation, so a null inner exception adds
                // nothing after the blank line.
                taskdialog.Show(this.Handle, "ProfileLibrary", LocStr.GetLocStr((uint)LocStrID.IDS_WARNING_TITLE), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses only the first selected entry. Its contents are loaded into a fresh MarkingProfile
        /// and placed on the library clipboard as a CopyLibraryProfile event; a load failure ends
        /// the call without feedback.
        /// </summary>
        void folderExplorer_CopyClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            if (fileSystemInfoArray.Length == 0)
            {
                return;
            }

            if (!(fileSystemInfoArray[0] is System.IO.FileSystemInfo))
            {
                return;
            }

            System.IO.FileSystemInfo fileSystemInfo = fileSystemInfoArray[0] as System.IO.FileSystemInfo;

            MarkingProfile markingProfile = new MarkingProfile();
            LECResponse response = markingProfile.FromFile(fileSystemInfo.FullName);
            if (response != LECResponse.Success)
            {
                return;
            }

            LECLibrary.Instance.ClipboardEvent(this, new LECClipboardEventArgs(LECClipboardEventType.CopyLibraryProfile, new object[] { markingProfile }));
        }

        /// <summary>
        /// Deletes each selected folder or file after optional confirmation, sharing one
        /// doNotDisplay flag across the loop: once the user ticks it, every later item is deleted
        /// without a prompt. The default profile file and any folder containing it are skipped, and
        /// an exception ends the loop and is logged and shown.
        /// </summary>
        void folderExplorer_DeleteClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            if (fileSystemInfoArray.Length == 0)
            {
                return;
            }

            try
            {
                bool refreshLibrary = false;
                bool doNotDisplay = false;
                System.IO.FileSystemInfo fileSystemInfo;
                DialogResult result;
                MarkingProfile markingProfile;

                foreach (object obj in fileSystemInfoArray)
                {
                    if (obj is System.IO.FileSystemInfo)
                    {
                        fileSystemInfo = obj as System.IO.FileSystemInfo;
                        if ((fileSystemInfo.Attributes & System.IO.FileAttributes.Directory) > 0)
                        {
                            // dir is selected
                            string defaultProfilePath = LECLibrary.Instance.DefaultMarkingProfile.CurrentFilePath;
                            // Appending the separator after trimming keeps sibling names from
                            // matching: folder C:\Lib\Sub gives prefix C:\Lib\Sub\, so a default
                            // at C:\Lib\Sub\x.prb is protected while C:\Lib\Subway\x.prb is not.
                            // The comparison ignores case.
                            if (!string.IsNullOrEmpty(defaultProfilePath) &&
                                Path.GetFullPath(defaultProfilePath).StartsWith(fileSystemInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                            {
                                continue; // cant delete a folder holding the default
                            }

                            // Yes falls through to the delete, No skips this folder, and Cancel
                            // leaves the whole handler at once.
                            if (!doNotDisplay)
                            {
                                result = taskdialog.Show(this.Handle,
                                    LocStr.GetLocStr((uint)LocStrID.IDS_WARNING),
                                    LocStr.GetLocStr((uint)LocStrID.IDS_CONFIRM_REMOVE_DIR),
                                    Path.GetFileNameWithoutExtension(fileSystemInfo.Name),
                                    LocStr.GetLocStr((uint)LocStrID.IDS_NOT_DISPLAY_AGAIN),
                                    ref doNotDisplay,
                                    string.Empty,
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Warning,
                                    MessageBoxIcon.None);

                                if (result == DialogResult.No)
                                {
                                    continue;
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }

                            // Recursive delete removes every profile in the folder. A folder that
                            // holds the default profile is skipped above.
                            System.IO.Directory.Delete(fileSystemInfo.FullName, true);
                            refreshLibrary = true;
                        }
                        else
                        {
                            markingProfile = new MarkingProfile();
                            // The default check and the prompt run only when the file loads as a
                            // profile; a file that fails to load goes straight to the delete below
                            // without either.
                            if (markingProfile.FromFile(fileSystemInfo.FullName) == LECResponse.Success)
                            {
                                if (markingProfile.IsDefault)
                                {
                                    continue; // cant delete default
                                }
                                else if (!doNotDisplay)
                                {
                                    result = taskdialog.Show(this.Handle,
                                        LocStr.GetLocStr((uint)LocStrID.IDS_WARNING),
                                        LocStr.GetLocStr((uint)LocStrID.IDS_CONFIRM_REMOVE_FILE),
                                        Path.GetFileNameWithoutExtension(fileSystemInfo.Name),
                                        LocStr.GetLocStr((uint)LocStrID.IDS_NOT_DISPLAY_AGAIN),
                                        ref doNotDisplay,
                                        string.Empty,
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Warning,
                                        MessageBoxIcon.None);

                                    if (result == DialogResult.No)
                                    {
                                        continue;
                                    }
                                    else if (result == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }

                            System.IO.File.Delete(fileSystemInfo.FullName);
                            refreshLibrary = true;
                        }
                    }
                }

                // Set only when something was actually deleted, so declining every prompt raises
                // no change.
                if (refreshLibrary)
                {
                    LECLibrary.Instance.ProfileLibraryChanged(this, e);
                }
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ProfileLibrary.folderExplorer_DeleteClick - EXCEPTION -" + ex.Message);
                taskdialog.Show(this.Handle, "ProfileLibrary", LocStr.GetLocStr((uint)LocStrID.IDS_WARNING_TITLE), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Renames a file or folder within its current parent. The name is legalized and the next
        /// available name is always requested, for folders from the full path and for files from
        /// the base path plus the original extension, so the final path is whatever fileutil
        /// returns. Example: renaming C:\Lib\A.prb to B passes C:\Lib\B and .prb to fileutil.
        /// </summary>
        void folderExplorer_RenameClick(object sender, object fileSystemInfo, string name, System.EventArgs e)
        {
            try
            {
                if (!(fileSystemInfo is System.IO.FileSystemInfo))
                {
                    return;
                }

                System.IO.FileSystemInfo fileSystemInfoItem = fileSystemInfo as System.IO.FileSystemInfo;

                string newFullPath = string.Empty;
                if ((fileSystemInfoItem.Attributes & System.IO.FileAttributes.Directory) > 0)
                {
                    string newName = fileutil.ConvertToLegalDirectoryName(name);

                    string dir = System.IO.Path.GetDirectoryName(fileSystemInfoItem.FullName);
                    newFullPath = System.IO.Path.Combine(dir, newName);
                    newFullPath = fileutil.GetNextAvailableFolderName(newFullPath);
                    System.IO.Directory.Move(fileSystemInfoItem.FullName, newFullPath);
                }
                else
                {
                    string newName = fileutil.ConvertToLegalFileName(name);

                    string dir = System.IO.Path.GetDirectoryName(fileSystemInfoItem.FullName);
                    newFullPath = System.IO.Path.Combine(dir, newName);
                    newFullPath = fileutil.GetNextAvailableFileName(newFullPath, Path.GetExtension(fileSystemInfoItem.Name));
                    System.IO.File.Move(fileSystemInfoItem.FullName, newFullPath);
                }

                LECLibrary.Instance.ProfileLibraryChanged(this, e);
                // Selection uses the path actually produced, not the name the user typed.
                this.folderExplorer.SetSelectedObjectByName(newFullPath);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ProfileLibrary.folderExplorer_RenameClick - EXCEPTION -" + ex.Message);
                taskdialog.Show(this.Handle, "ProfileLibrary", LocStr.GetLocStr((uint)LocStrID.IDS_WARNING_TITLE), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Get a marking profile file and add it to the selected folder
        void folderExplorer_ImportFileClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            // Import needs exactly one selected entry, and it must be a folder, because that
            // folder is the destination for every imported file.
            if (fileSystemInfoArray.Length != 1)
            {
                return;
            }

            if (!(fileSystemInfoArray[0] is System.IO.FileSystemInfo))
            {
                return;
            }

            System.IO.FileSystemInfo fileSystemInfoItem = fileSystemInfoArray[0] as System.IO.FileSystemInfo;
            if ((fileSystemInfoItem.Attributes & System.IO.FileAttributes.Directory) == 0)
            {
                return;
            }

            try
            {
                string[] names = null;
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = LocStr.GetLocStr((uint)LocStrID.IDS_OPEN_TITLE);  // Import
                    openFileDialog.InitialDirectory = Properties.Settings.Default.ProfileLibraryImportInitialDirectory;
                    openFileDialog.FileName = "*.prb";
                    openFileDialog.Filter = "WinLase Profile|*.prb";
                    openFileDialog.Multiselect = true;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // With Multiselect on, FileName is the first chosen file, so its folder
                        // becomes the next starting directory.
                        Properties.Settings.Default.ProfileLibraryImportInitialDirectory = Path.GetDirectoryName(openFileDialog.FileName);
                        names = openFileDialog.FileNames;
                    }
                    else
                    {
                        // Cancelling the dialog returns before any file is touched.
                        return;
                    }
                }

                bool refreshLibrary = false;
                bool doNotDisplay = false;
                var targetDestinationFolderName = fileSystemInfoItem.FullName;

                MarkingProfile markingProfile;
                LECResponse response;
                string targetFileName;
                DialogResult result;

                foreach (string currentName in names)
                {
                    markingProfile = new MarkingProfile();
                    // Each chosen file must load as a profile; files that fail are skipped
                    // silently.
                    response = markingProfile.FromFile(currentName);

                    if (response == LECResponse.Success)
                    {
                        targetFileName = Path.Combine(targetDestinationFolderName, Path.GetFileName(currentName));
                        // Clashes are decided by file name only. Once doNotDisplay is ticked,
                        // later clashes are overwritten without asking, since the copy below
                        // always overwrites.
                        if (File.Exists(targetFileName) && !doNotDisplay)
                        {
                            result = taskdialog.Show(this.Handle,
                                LocStr.GetLocStr((uint)LocStrID.IDS_OPEN_TITLE),
                                LocStr.GetLocStr((uint)LocStrID.IDS_CONFIRM_OVERWRITE_FILE),
                                Path.GetFileNameWithoutExtension(targetFileName),
                                LocStr.GetLocStr((uint)LocStrID.IDS_NOT_DISPLAY_AGAIN),
                                ref doNotDisplay,
                                string.Empty,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Warning,
                                MessageBoxIcon.None);

                            if (result == DialogResult.No)
                            {
                                continue;
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                // Cancel stops the loop; files copied before it stay in the
                                // library.
                                return;
                            }
                        }

                        File.Copy(currentName, targetFileName, true);
                        refreshLibrary = true;
                    }
                }

                // The change is announced only when at least one file was copied in.
                if (refreshLibrary)
                {
                    LECLibrary.Instance.ProfileLibraryChanged(this, e);
                }
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ProfileLibrary.folderExplorer_ImportFileClick - EXCEPTION -" + ex.Message);
                taskdialog.Show(this.Handle, "ProfileLibrary", LocStr.GetLocStr((uint)LocStrID.IDS_WARNING_TITLE), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Copy a marking profile file to a user selected location
        void folderExplorer_ExportFileClick(object sender, object[] fileSystemInfoArray, System.EventArgs e)
        {
            // Copies the selected files and folders into a folder the user picks. Folders get a
            // fresh name when one already exists, without asking; files must load as profiles and
            // prompt before overwriting, with the same doNotDisplay behaviour as import. The
            // library folder is not changed, so no change notification is raised.
            if (fileSystemInfoArray.Length == 0)
            {
                return;
            }

            try
            {

                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    folderBrowserDialog.SelectedPath = Properties.Settings.Default.ProfileLibraryExportInitialDirectory;
                    folderBrowserDialog.Description = LocStr.GetLocStr((uint)LocStrID.IDS_SELECT_EXPORT_FOLDER);

                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        Properties.Settings.Default.ProfileLibraryExportInitialDirectory = folderBrowserDialog.SelectedPath;
                    }
                    else
                    {
                        return;
                    }
                }

                bool doNotDisplay = false;
                System.IO.FileSystemInfo fileSystemInfo;
                // The chosen path is stored in the settings and read back from there as the
                // destination.
                string targetDestinationFolderName = Properties.Settings.Default.ProfileLibraryExportInitialDirectory;

                string targetFileName;
                DialogResult result;
                MarkingProfile markingProfile;
                LECResponse response;

                foreach (object obj in fileSystemInfoArray)
                {
                    if (obj is System.IO.FileSystemInfo)
                    {
                        fileSystemInfo = obj as System.IO.FileSystemInfo;

                        if ((fileSystemInfo.Attributes & System.IO.FileAttributes.Directory) > 0)
                        {
                            targetFileName = Path.Combine(targetDestinationFolderName, fileSystemInfo.Name);

                            if (System.IO.Directory.Exists(targetFileName))
                            {
                                targetFileName = fileutil.GetNextAvailableFolderName(targetFileName);
                            }

                            // This handler makes no profile check and shows no overwrite prompt
                            // for the folder's contents.
                            fileutil.CopyDirectory(fileSystemInfo.FullName, targetFileName);
                        }
                        else
                        {
                            markingProfile = new MarkingProfile();
                            response = markingProfile.FromFile(fileSystemInfo.FullName);

                            if (response == LECResponse.Success)
                            {
                                targetFileName = Path.Combine(targetDestinationFolderName, fileSystemInfo.Name);

                                if (System.IO.File.Exists(targetFileName) && !doNotDisplay)
                                {
                                    result = taskdialog.Show(this.Handle,
                                        LocStr.GetLocStr((uint)LocStrID.IDS_SAVE_AS_TITLE),
                                        LocStr.GetLocStr((uint)LocStrID.IDS_CONFIRM_OVERWRITE_FILE),
                                        Path.GetFileNameWithoutExtension(targetFileName),
                                        LocStr.GetLocStr((uint)LocStrID.IDS_NOT_DISPLAY_AGAIN),
                                        ref doNotDisplay,
                                        string.Empty,
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Warning,
                                        MessageBoxIcon.None);

                                    if (result == DialogResult.No)
                                    {
                                        continue;
                                    }
                                    else if (result == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }

                                System.IO.File.Copy(fileSystemInfo.FullName, targetFileName, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "ProfileLibrary.folderExplorer_ExportFileClick - EXCEPTION -" + ex.Message);
                taskdialog.Show(this.Handle, "ProfileLibrary", LocStr.GetLocStr((uint)LocStrID.IDS_WARNING_TITLE), ex.Message + "\r\n\r\n" + ex.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Relays the explorer's Properties menu click to this control's own event with the
        /// explorer as sender; with no subscribers it does nothing.
        /// </summary>
        void folderExplorer_PropertiesItemClick(object sender, System.EventArgs e)
        {
            if (this.PropertiesItemClick != null)
            {
                this.PropertiesItemClick(sender, e);
            }
        }
        #endregion FolderExplorerEventHandlers

        #region LECLibraryEventHandlers

        /// <summary>
        /// Singleton events can arrive on any thread. They are dropped when there is no parent form
        /// or its handle does not exist yet, since BeginInvoke needs a handle; otherwise they are
        /// queued onto the UI thread, and BeginInvoke returns without waiting.
        /// </summary>
        void LECLibrary_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }

            if (this.ParentForm.InvokeRequired)
            {
                object[] args = { sender, e };
                this.BeginInvoke(new LECLibrary.OptionsChangeNotification(this.Invoke_OnOptionsChangeEvent), args);
            }
            else
            {
                this.Invoke_OnOptionsChangeEvent(sender, e);
            }
        }

        private void Invoke_OnOptionsChangeEvent(object sender, LECOptionEventArgs e)
        {
            // Option changes this control raised itself are ignored.
            if (sender == (object)this)
            {
                return;
            }

            // Only a change of default deflection system or default laser refreshes which profile
            // properties are browsable; other option types leave the loaded profiles as they are.
            switch (e.type)
            {
                case LECOptionsType.DefaultDeflectionSystem:
                case LECOptionsType.DefaultLaser:
                    foreach (MarkingProfile markingProfile in this.objectList)
                    {
                        markingProfile.ManageBrowsableProps();
                    }
                    break;
            }
        }

        /// <summary>
        /// Same thread handling as the options handler: dropped without a ready parent form, queued
        /// with BeginInvoke when off the UI thread.
        /// </summary>
        void LECLibrary_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }

            if (this.ParentForm.InvokeRequired)
            {
                object[] args = { sender, e };
                this.BeginInvoke(new LECLibrary.PropertyChangedEventHandler(this.Invoke_OnInspectorPropertyChanged), args);
            }
            else
            {
                this.Invoke_OnInspectorPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Any inspector property change, whatever its sender, refreshes browsable properties on
        /// every loaded profile and then writes each one back to its file. All profiles are
        /// refreshed before the first is written. A profile marked IsDefault replaces the library's
        /// DefaultMarkingProfile with this edited instance.
        /// </summary>
        private void Invoke_OnInspectorPropertyChanged(object sender, LECPropertyEventArgs e)
        {
            foreach (MarkingProfile markingProfile in this.objectList)
            {
                markingProfile.ManageBrowsableProps();
            }

            foreach (MarkingProfile markingProfile in this.objectList)
            {
                markingProfile.ToFile();

                if (markingProfile.IsDefault)
                {
                    LECLibrary.Instance.DefaultMarkingProfile = markingProfile;
                }
            }
        }
        #endregion LECLibraryEventHandlers

        /// <summary>
        /// Handler for when the profile library is changed
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">Eventargs</param>
        void LECLibrary_OnProfileLibraryChanged(object sender, EventArgs e)
        {
            if (this.ParentForm == null)
            {
                return;
            }

            if (!this.ParentForm.IsHandleCreated)
            {
                return;
            }

            if (this.ParentForm.InvokeRequired)
            {
                object[] args = { sender, e };
                this.BeginInvoke(new LECLibrary.LibraryChangedHandler(this.Invoke_OnProfileLibraryChanged), args);
            }
            else
            {
                this.Invoke_OnProfileLibraryChanged(sender, e);
            }
        }

        /// <summary>
        /// Invoked handler for OnProfileLibraryChanged
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">EventArgs</param>
        private void Invoke_OnProfileLibraryChanged(object sender, EventArgs e)
        {
            RefreshList();
        }

        #endregion

        /// <summary>
        /// Represents the method that handles the event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        public delegate void ContextMenuEventHandler(object sender, EventArgs e);
    }
}
