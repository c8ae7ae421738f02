using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// List of what a detected device stores: its storage areas, the folders of a storage area,
    /// or the files of a folder. Double clicking a storage area or folder opens it. Files are
    /// read, copied, deleted and exported through the device's own file methods.
    /// </summary>
    public class DeviceBrowser : UserControl
    {
        /// <summary>
        /// Raised with the selected items whenever the selection changes.
        /// </summary>
        internal event LECLibrary.UpdatePropertyInspectorEvent OnSelectionChanged;

        /// <summary>
        /// Set only by DisplayFileList; null while storage areas or folders are listed.
        /// RefreshFolder and delete_Click reload the list only through it.
        /// </summary>
        private LECDeviceFolders currentFolder;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonDelete;
        private ListView listView;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderSize;
        private ColumnHeader columnHeaderDate;
        private ImageList imageList;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelCount;

        public DeviceBrowser()
        {
            InitializeComponent();
            LocalizeStrings();
            // Nothing is selected yet, so this starts export and delete disabled.
            ManageFileCommands();
        }

        #region Properties
        public bool ToolbarVisible
        {
            get { return toolStrip.Visible; }
            set { toolStrip.Visible = value; }
        }

        public bool StatusbarVisible
        {
            get { return statusStrip.Visible; }
            set { statusStrip.Visible = value; }
        }

        public bool ContextMenuVisible
        {
            get { return listView.ContextMenuStrip != null; }
            // Detaching the menu does not dispose it; it stays owned by components and can be
            // attached again.
            set { listView.ContextMenuStrip = value ? contextMenuStrip : null; }
        }

        public bool MultiSelect
        {
            get { return listView.MultiSelect; }
            set { listView.MultiSelect = value; }
        }
        #endregion

        #region Methods
        public void LocalizeStrings()
        {
            columnHeaderName.Text = LocStr.GetLocStr(2292);
            columnHeaderSize.Text = LocStr.GetLocStr(420);
            columnHeaderDate.Text = LocStr.GetLocStr(2480);
            toolStripButtonExport.ToolTipText = LocStr.GetLocStr(87);
            toolStripButtonDelete.ToolTipText = LocStr.GetLocStr(84);
            exportToolStripMenuItem.Text = LocStr.GetLocStr(87);
            deleteToolStripMenuItem.Text = LocStr.GetLocStr(84);
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void Clear()
        {
            currentFolder = null;
            listView.Items.Clear();
            // Icons are cached by key in AddItem, so the cache is emptied with the rows and filled
            // again by the next listing.
            imageList.Images.Clear();
            // Called directly so the commands never stay enabled for rows that are gone.
            ManageFileCommands();
            UpdateStatus();
        }

        /// <summary>
        /// Lists the storage areas of the device.
        /// </summary>
        public void DisplayStorageList(BaseDetectedDevice device)
        {
            Clear();
            if (device == null)
                return;

            // Suspends repainting while the rows are added, one repaint at the end.
            listView.BeginUpdate();
            foreach (LECDeviceStorage storage in device.UserStorageArray)
                AddItem(storage.Text, storage.Image, storage.Key, storage);
            listView.EndUpdate();
            UpdateStatus();
        }

        /// <summary>
        /// Lists the folders of a storage area.
        /// </summary>
        public void DisplayFolderList(LECDeviceStorage storage)
        {
            Clear();
            if (storage == null)
                return;

            listView.BeginUpdate();
            foreach (LECDeviceFolders folder in storage.UserFolderArray)
                AddItem(folder.Text, folder.Image, folder.Key, folder);
            listView.EndUpdate();
            UpdateStatus();
        }

        /// <summary>
        /// Lists the files the device holds in the folder.
        /// </summary>
        public void DisplayFileList(LECDeviceFolders folder)
        {
            // Clear resets currentFolder, so it has to run before the assignment below. When this
            // is called with currentFolder itself, the parameter still holds the folder.
            Clear();
            if (folder == null || folder.Device == null)
                return;

            // Kept even when the listing below fails, so a later refresh can try again.
            currentFolder = folder;
            List<FileItem> fileItems = new List<FileItem>();
            LECResponse status = folder.Device.GetDeviceFileList(folder.Location, string.Empty, ref fileItems);
            // The call may replace the list through the ref argument, so null is checked as well
            // as the status.
            if (status == LECResponse.LECSuccess && fileItems != null)
            {
                listView.BeginUpdate();
                foreach (FileItem fileItem in fileItems)
                {
                    // Directories are not shown as rows; folders come only from the storage's
                    // UserFolderArray.
                    if (fileItem.IsDirectory)
                        continue;

                    LECDeviceFile deviceFile = new LECDeviceFile(folder.Device, folder.Location, fileItem);
                    // File rows get no icon: with a null image and key, AddItem adds nothing to
                    // the cache.
                    ListViewItem item = AddItem(deviceFile.FileName, null, null, deviceFile);
                    // Subitems must follow the column order: size, then date.
                    item.SubItems.Add(deviceFile.FileSize);
                    item.SubItems.Add(deviceFile.FileDate);
                }
                listView.EndUpdate();
            }
            ManageFileCommands();
            UpdateStatus();
        }

        /// <summary>
        /// Copies PC files into a folder of a device.
        /// </summary>
        public bool AddFiles(LECDeviceFolders folder, string[] files, bool overwrite)
        {
            if (folder == null)
                return false;
            return AddFiles(folder.Location, folder.Device, files, overwrite);
        }

        /// <summary>
        /// Copies PC files to a location on the device. All files are tried; the result is false
        /// when any of them failed. The file list is shown again if it shows that location.
        /// </summary>
        public bool AddFiles(LECFolderLocation location, BaseDetectedDevice device, string[] files, bool overwrite)
        {
            if (device == null || files == null)
                return false;

            // A failure does not stop the loop; every file is tried and each failure shows its own
            // dialog.
            bool allCopied = true;
            foreach (string file in files)
            {
                LECResponse status = device.CopyFileToDevice(file, location, overwrite);
                if (status != LECResponse.LECSuccess)
                {
                    allCopied = false;
                    ShowError(LocStr.GetLocStr(2288), Path.GetFileName(file), status);
                }
            }

            // Only reloads when the list currently shows this device and location, and only once
            // after all copies.
            RefreshFolder(device, location);
            return allCopied;
        }

        /// <summary>
        /// Copies files by name from a location on one device into a folder of another, through
        /// the PC's temporary folder.
        /// </summary>
        public void CopyFilesBetweenDevices(BaseDetectedDevice sourceDevice, LECFolderLocation sourceFolder,
            LECDeviceFolders targetFolder, List<string> files, bool overwrite)
        {
            if (sourceDevice == null || targetFolder == null || targetFolder.Device == null || files == null)
                return;

            string tempFolder = Path.GetTempPath();
            foreach (string file in files)
            {
                LECResponse status = sourceDevice.CopyFileFromDevice(file, file, sourceFolder, string.Empty, tempFolder, true);
                if (status != LECResponse.LECSuccess)
                {
                    ShowError(LocStr.GetLocStr(303), file, status);
                    continue;
                }

                // Built from the same name passed to CopyFileFromDevice, so it must match where
                // that copy lands.
                string tempFile = Path.Combine(tempFolder, file);
                status = targetFolder.Device.CopyFileToDevice(tempFile, targetFolder.Location, overwrite);
                if (status != LECResponse.LECSuccess)
                    ShowError(LocStr.GetLocStr(303), file, status);

                // The temporary copy is removed whether or not the upload succeeded. A failed
                // download skips this through continue.
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }

            RefreshFolder(targetFolder.Device, targetFolder.Location);
        }

        private ListViewItem AddItem(string text, System.Drawing.Image image, string key, object tag)
        {
            // The first image stored under a key is kept; later images with the same key are
            // ignored. An empty key or null image leaves the row without an icon.
            if (image != null && !string.IsNullOrEmpty(key) && !imageList.Images.ContainsKey(key))
                imageList.Images.Add(key, image);

            ListViewItem item = new ListViewItem(text);
            item.ImageKey = key;
            item.Tag = tag;
            listView.Items.Add(item);
            return item;
        }

        private void RefreshFolder(BaseDetectedDevice device, LECFolderLocation location)
        {
            // The device is compared by reference, the location with ==.
            if (currentFolder != null && currentFolder.Device == device && currentFolder.Location == location)
                DisplayFileList(currentFolder);
        }

        private List<LECDeviceFile> SelectedFiles()
        {
            List<LECDeviceFile> selectedFiles = new List<LECDeviceFile>();
            foreach (ListViewItem item in listView.SelectedItems)
            {
                // Storage and folder rows are left out, so export and delete only ever act on file
                // rows.
                if (item.Tag is LECDeviceFile)
                    selectedFiles.Add(item.Tag as LECDeviceFile);
            }
            return selectedFiles;
        }

        private void ManageFileCommands()
        {
            bool filesSelected = SelectedFiles().Count > 0;
            toolStripButtonExport.Enabled = filesSelected;
            toolStripButtonDelete.Enabled = filesSelected;
            exportToolStripMenuItem.Enabled = filesSelected;
            deleteToolStripMenuItem.Enabled = filesSelected;
        }

        private void UpdateStatus()
        {
            toolStripStatusLabelCount.Text = listView.Items.Count.ToString();
        }

        private void ShowError(string title, string file, LECResponse status)
        {
            // The message is the localized text followed by the enum name of the status.
            taskdialog.Show(Handle, title, file, LocStr.GetLocStr(2975) + " " + status.ToString(),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region Event handlers
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ManageFileCommands();

            if (OnSelectionChanged != null)
            {
                // Sends every selected Tag, including storage and folder objects, not only files.
                object[] selected = new object[listView.SelectedItems.Count];
                for (int i = 0; i < selected.Length; i++)
                    selected[i] = listView.SelectedItems[i].Tag;
                OnSelectionChanged(this, selected);
            }
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // With several rows selected nothing opens; file rows have no double-click action.
            if (listView.SelectedItems.Count != 1)
                return;

            object tag = listView.SelectedItems[0].Tag;
            if (tag is LECDeviceStorage)
                DisplayFolderList(tag as LECDeviceStorage);
            else if (tag is LECDeviceFolders)
                DisplayFileList(tag as LECDeviceFolders);
        }

        private void export_Click(object sender, EventArgs e)
        {
            List<LECDeviceFile> selectedFiles = SelectedFiles();
            if (selectedFiles.Count == 0)
                return;

            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                // Cancelling the folder choice exports nothing.
                if (folderBrowser.ShowDialog(this) != DialogResult.OK)
                    return;

                foreach (LECDeviceFile file in selectedFiles)
                {
                    LECResponse status = file.Device.CopyFileFromDevice(file.FileName, file.FileName, file.Location,
                        string.Empty, folderBrowser.SelectedPath, true);
                    if (status != LECResponse.LECSuccess)
                        ShowError(LocStr.GetLocStr(87), file.FileName, status);
                }
            }
        }

        private void delete_Click(object sender, EventArgs e)
        {
            List<LECDeviceFile> selectedFiles = SelectedFiles();
            if (selectedFiles.Count == 0)
                return;

            List<string> names = new List<string>();
            foreach (LECDeviceFile file in selectedFiles)
                names.Add(file.FileName);
            // The confirmation lists the names one per line; anything but Yes deletes nothing.
            if (taskdialog.Show(Handle, LocStr.GetLocStr(84), string.Join(Environment.NewLine, names.ToArray()),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (LECDeviceFile file in selectedFiles)
            {
                LECResponse status = file.Device.DeleteFileOnDevice(file.FileName, file.Location);
                if (status != LECResponse.LECSuccess)
                    ShowError(LocStr.GetLocStr(84), file.FileName, status);
            }

            // Reloads after all attempts, so rows for files that were deleted disappear even when
            // others failed.
            if (currentFolder != null)
                DisplayFileList(currentFolder);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonExport,
            this.toolStripButtonDelete});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Image = Properties.Resources.exportimage;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.export_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.Image = Properties.Resources.delete;
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.delete_Click);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderSize,
            this.columnHeaderDate});
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Width = 160;
            // 
            // columnHeaderSize
            // 
            this.columnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderSize.Width = 70;
            // 
            // columnHeaderDate
            // 
            this.columnHeaderDate.Width = 130;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Image = Properties.Resources.exportimage;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.export_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = Properties.Resources.delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.delete_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCount});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 2;
            // 
            // toolStripStatusLabelCount
            // 
            this.toolStripStatusLabelCount.Name = "toolStripStatusLabelCount";
            // 
            // DeviceBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "DeviceBrowser";
            this.Size = new System.Drawing.Size(380, 200);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
