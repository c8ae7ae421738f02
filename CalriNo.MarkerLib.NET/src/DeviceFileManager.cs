/*
 * A Windows Forms control for choosing a detected device and one of its storage locations,
 * browsing the files stored there, and then either opening device files or saving a job onto the
 * device. Nothing device-related happens in the constructor. Setup waits until the parent form's
 * Load event calls Initialize, which picks a starting device, fills the storage list and shows its
 * files. The two combo boxes and the browser then keep currentDevice and currentDeviceStorage up
 * to date, and the OK button acts on both. The Job property chooses the mode: null means open, and
 * a job means save.
 */
namespace CalriNo.MarkerLib.NET
{
    using CalriNo;
    using CalriNo.LECDefinitions;
    using CalriNo.LocalizedStrings;
    using CalriNo.MarkerLib.NET.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public sealed class DeviceFileManager : UserControl
    {
        private CheckBox checkBoxOverwriteExisting;
        private IContainer components;
        private Button buttonCancel;
        /// <summary>
        /// Null whenever no usable device is chosen; the OK handler then does nothing.
        /// </summary>
        private BaseDetectedDevice currentDevice;
        /// <summary>
        /// Replaced by UpdateAvailableStorageLocations (reset to null, then the first listed
        /// storage) and by DisplayFilesInStorageLocation (the combo's current selection).
        /// </summary>
        private LECDeviceStorage currentDeviceStorage;
        private ComboBox comboBoxDeviceList;
        private ComboBox comboBoxStorageLocation;
        private Button buttonOK;
        private DeviceBrowser deviceBrowser;
        private Label labelFileName;
        private TextBox textBoxFileName;
        /// <summary>
        /// Null selects open mode and a job selects save mode; the OK handler and the Job setter
        /// both branch on it.
        /// </summary>
        private LECJob jobToSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled until the file name box has text, and the Save and Cancel captions
        /// are replaced later by the Job setter and LocalizeStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxDeviceList = new ComboBox();
            this.comboBoxStorageLocation = new ComboBox();
            this.buttonOK = new Button();
            this.labelFileName = new Label();
            this.textBoxFileName = new TextBox();
            this.checkBoxOverwriteExisting = new CheckBox();
            this.buttonCancel = new Button();
            this.deviceBrowser = new DeviceBrowser();
            base.SuspendLayout();
            this.comboBoxDeviceList.Anchor = AnchorStyles.Right | (AnchorStyles.Left | AnchorStyles.Top);
            this.comboBoxDeviceList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDeviceList.FormattingEnabled = true;
            this.comboBoxDeviceList.Location = new Point(8, 8);
            this.comboBoxDeviceList.Name = "comboBoxDeviceList";
            this.comboBoxDeviceList.Size = new Size(0x1a8, 0x15);
            this.comboBoxDeviceList.TabIndex = 1;
            this.comboBoxDeviceList.DropDown += new EventHandler(this.comboBoxDeviceList_DropDown);
            this.comboBoxDeviceList.DropDownClosed += new EventHandler(this.comboBoxDeviceList_DropDownClosed);
            this.comboBoxStorageLocation.Anchor = AnchorStyles.Right | (AnchorStyles.Left | AnchorStyles.Top);
            this.comboBoxStorageLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStorageLocation.FormattingEnabled = true;
            this.comboBoxStorageLocation.Location = new Point(8, 0x23);
            this.comboBoxStorageLocation.Name = "comboBoxStorageLocation";
            this.comboBoxStorageLocation.Size = new Size(0x1a8, 0x15);
            this.comboBoxStorageLocation.TabIndex = 2;
            this.comboBoxStorageLocation.DropDownClosed += new EventHandler(this.comboBoxStorageLocation_DropDownClosed);
            this.buttonOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new Point(0x158, 0xf4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x58, 0x1a);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.labelFileName.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new Point(5, 0xfb);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new Size(0x37, 13);
            this.labelFileName.TabIndex = 5;
            this.labelFileName.Text = "File name:";
            this.textBoxFileName.Anchor = AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Right);
            this.textBoxFileName.Location = new Point(120, 0xf8);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new Size(0xda, 20);
            this.textBoxFileName.TabIndex = 6;
            this.textBoxFileName.TextChanged += new EventHandler(this.textBoxFileName_TextChanged);
            this.checkBoxOverwriteExisting.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.checkBoxOverwriteExisting.AutoSize = true;
            this.checkBoxOverwriteExisting.Location = new Point(8, 0x11a);
            this.checkBoxOverwriteExisting.Name = "checkBoxOverwriteExisting";
            this.checkBoxOverwriteExisting.Size = new Size(130, 0x11);
            this.checkBoxOverwriteExisting.TabIndex = 7;
            this.checkBoxOverwriteExisting.Text = "Overwrite existing files";
            this.checkBoxOverwriteExisting.UseVisualStyleBackColor = true;
            this.buttonCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.buttonCancel.Location = new Point(0x158, 0x114);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x58, 0x1a);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.deviceBrowser.Anchor = AnchorStyles.Right | (AnchorStyles.Bottom | (AnchorStyles.Left | AnchorStyles.Top));
            this.deviceBrowser.BorderStyle = BorderStyle.FixedSingle;
            this.deviceBrowser.Location = new Point(8, 0x3e);
            this.deviceBrowser.Name = "deviceBrowser";
            this.deviceBrowser.Size = new Size(0x1a8, 0xb0);
            this.deviceBrowser.TabIndex = 9;
            this.deviceBrowser.OnSelectionChanged += new LECLibrary.UpdatePropertyInspectorEvent(this.deviceBrowser_OnSelectionChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.deviceBrowser);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.checkBoxOverwriteExisting);
            base.Controls.Add(this.textBoxFileName);
            base.Controls.Add(this.labelFileName);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.comboBoxStorageLocation);
            base.Controls.Add(this.comboBoxDeviceList);
            base.Name = "DeviceFileManager";
            base.Size = new Size(440, 310);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public DeviceFileManager()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Closes the whole hosting form, so the control must sit on a form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.ParentForm.Close();
        }

        /// <summary>
        /// Acts only when both a device and a storage are set, turns the file name box into a list
        /// of names, and then runs the open or the save path. On success the hosting form is
        /// closed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if ((this.currentDevice != null) && (this.currentDeviceStorage != null))
            {
                // Undoes the quoting from deviceBrowser_OnSelectionChanged: "\"a.job\" \"b.job\" "
                // becomes "\"a.job,\"b.job," and then "a.job,b.job,", which splits into a.job and
                // b.job because empty entries are dropped. A single unquoted name passes through
                // unchanged.
                string str = this.textBoxFileName.Text.Replace("\" ", ",");
                str = str.Replace("\"", "");
                string[] separator = new string[] { "," };
                string[] fileNames = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                List<string> list = new List<string>();
                foreach (string item in fileNames)
                {
                    list.Add(item);
                }
                // Maps the storage to the folder used for transfer, the same folder
                // DisplayFilesInStorageLocation shows: LifeFolder gives LifeFileFolder, Laser
                // stays Laser, and any other location gives JobDownloadFolder.
                LECFolderLocation location = LECFolderLocation.JobDownloadFolder;
                if (this.currentDeviceStorage.Location == LECFolderLocation.LifeFolder)
                {
                    location = LECFolderLocation.LifeFileFolder;
                }
                else if (this.currentDeviceStorage.Location == LECFolderLocation.Laser)
                {
                    location = LECFolderLocation.Laser;
                }
                // Never filled in, so the open request always carries an empty folder name.
                string folderName = string.Empty;
                // Open mode copies each named file into the system temp folder. On the first
                // failed copy it shows an error with the response code and returns, leaving the
                // form open.
                if (this.jobToSave == null)
                {
                    LECResponse response;
                    List<string> tempFiles = new List<string>();
                    Cursor.Current = Cursors.WaitCursor;
                    foreach (string fileName in list)
                    {
                        string tempFolder = Path.GetTempPath();
                        response = this.currentDevice.CopyFileFromDevice(fileName, fileName, location, string.Empty, tempFolder, true);
                        if (response != LECResponse.NoError)
                        {
                            Cursor.Current = Cursors.Default;
                            taskdialog.Show(base.Handle, LocStr.GetLocStr(0x13f), LocStr.GetLocStr(0x328), LocStr.GetLocStr(0xb9f) + " " + response, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        string tempFile = Path.Combine(tempFolder, fileName);
                        tempFiles.Add(tempFile);
                    }
                    Cursor.Current = Cursors.Default;
                    // Raised only after every copy has succeeded. The temp copies are deleted as
                    // soon as this call returns, so they exist only while the request is being
                    // handled.
                    LECLibrary.Instance.OnOpenDeviceFilesRequest(this, new DeviceFilesEventArgs(this.currentDevice, location, folderName, list));
                    foreach (string tempFile in tempFiles)
                    {
                        File.Delete(tempFile);
                    }
                }
                else
                {
                    // Save mode uses only the first name and forces a .job extension: "Label"
                    // becomes "Label.job", and "Label.txt" becomes "Label.job".
                    string path = Path.Combine(Path.GetTempPath(), list[0]);
                    if (Path.GetExtension(path).Equals(string.Empty))
                    {
                        path = path + ".job";
                    }
                    else
                    {
                        path = Path.ChangeExtension(path, ".job");
                    }
                    LECLibrary.Instance.SaveJobToFile(path, this.jobToSave);
                    string[] collection = new string[] { path };
                    // Uploads the temp job file through the browser. The temp file is deleted only
                    // when AddFiles reports true, and the form closes either way.
                    if (this.deviceBrowser.AddFiles(location, this.currentDevice, collection, this.checkBoxOverwriteExisting.Checked))
                    {
                        File.Delete(path);
                    }
                }
                base.ParentForm.Close();
            }
        }

        /// <summary>
        /// Rebuilds the list every time it opens, keeping only devices that DeviceAvailable
        /// accepts. Because the old items are cleared, closing without a pick leaves nothing
        /// selected.
        /// </summary>
        private void comboBoxDeviceList_DropDown(object sender, EventArgs e)
        {
            this.comboBoxDeviceList.Items.Clear();
            BaseDetectedDevice[] devices = LECDetectionManager.Instance.DeviceListArray;
            foreach (BaseDetectedDevice item in devices)
            {
                if (this.DeviceAvailable(item))
                {
                    this.comboBoxDeviceList.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// With no selection, a localized placeholder string is added and selected and
        /// currentDevice is cleared, while the storage list and browser keep their contents.
        /// Picking a device records it as LastUsedDevice, which mode 1 of Initialize reads, and
        /// then refreshes the storages and files.
        /// </summary>
        private void comboBoxDeviceList_DropDownClosed(object sender, EventArgs e)
        {
            if (this.comboBoxDeviceList.SelectedItem == null)
            {
                this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(0x817));
                this.comboBoxDeviceList.SelectedIndex = 0;
                this.currentDevice = null;
            }
            else if (this.comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
            {
                this.currentDevice = this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice;
                LECDetectionManager.Instance.LastUsedDevice = this.currentDevice;
                this.UpdateAvailableStorageLocations(this.comboBoxDeviceList.SelectedItem as BaseDetectedDevice);
                this.DisplayFilesInStorageLocation();
            }
        }

        private void comboBoxStorageLocation_DropDownClosed(object sender, EventArgs e)
        {
            this.DisplayFilesInStorageLocation();
        }

        /// <summary>
        /// One selected file puts its bare name in the box. Several produce a quoted,
        /// space-terminated list that buttonOK_Click parses back. Items that are not LECDeviceFile
        /// are skipped, and a null or empty selection leaves the text as it was.
        /// </summary>
        private void deviceBrowser_OnSelectionChanged(object sender, object[] objarray)
        {
            if ((objarray != null) && (objarray.Length != 0))
            {
                if (objarray.Length == 1)
                {
                    if (objarray[0] is LECDeviceFile)
                    {
                        this.textBoxFileName.Text = (objarray[0] as LECDeviceFile).FileName;
                    }
                }
                else
                {
                    this.textBoxFileName.Text = string.Empty;
                    foreach (object selected in objarray)
                    {
                        if (selected is LECDeviceFile)
                        {
                            this.textBoxFileName.Text = this.textBoxFileName.Text + "\"" + (selected as LECDeviceFile).FileName + "\" ";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the folder that matches the selected storage: JobFolder shows its
        /// JobDownloadFolder, LifeFolder shows its LifeFileFolder, and Laser shows its first user
        /// folder. For any other location, or when no folder matches, the browser keeps what it
        /// had.
        /// </summary>
        private void DisplayFilesInStorageLocation()
        {
            if (this.comboBoxStorageLocation.SelectedItem != null)
            {
                if (this.comboBoxStorageLocation.SelectedItem is LECDeviceStorage)
                {
                    this.currentDeviceStorage = this.comboBoxStorageLocation.SelectedItem as LECDeviceStorage;
                    switch (this.currentDeviceStorage.Location)
                    {
                        case LECFolderLocation.JobFolder:
                            foreach (LECDeviceFolders folders in this.currentDeviceStorage.UserFolderArray)
                            {
                                if (folders.Location == LECFolderLocation.JobDownloadFolder)
                                {
                                    this.deviceBrowser.DisplayFileList(folders);
                                    break;
                                }
                            }
                            break;

                        case LECFolderLocation.LifeFolder:
                            foreach (LECDeviceFolders folders2 in this.currentDeviceStorage.UserFolderArray)
                            {
                                if (folders2.Location == LECFolderLocation.LifeFileFolder)
                                {
                                    this.deviceBrowser.DisplayFileList(folders2);
                                    break;
                                }
                            }
                            break;

                        case LECFolderLocation.Laser:
                            this.deviceBrowser.DisplayFileList(this.currentDeviceStorage.UserFolderArray[0]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the Ready and Alarmed states count as usable; a null device or any other state
        /// gives false.
        /// </summary>
        private bool DeviceAvailable(BaseDetectedDevice device)
        {
            if (device != null)
            {
                switch (device.StateCode)
                {
                    case ConnectionStatus.Ready:
                    case ConnectionStatus.Alarmed:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hides the browser's toolbar, status bar and context menu, and pre-fills the name with
        /// the job's name. It then seeds the device list with a single entry chosen by
        /// DefaultConnectionMode. Any value other than 0, 1 or 2 leaves the list empty and
        /// currentDevice null.
        /// </summary>
        private void Initialize()
        {
            this.deviceBrowser.ToolbarVisible = false;
            this.deviceBrowser.StatusbarVisible = false;
            this.deviceBrowser.ContextMenuVisible = false;
            if (this.jobToSave != null)
            {
                this.textBoxFileName.Text = this.jobToSave.Name;
            }
            // Mode 0 uses the first detected device, mode 1 the last used device, and mode 2 the
            // device named in settings. When the device is missing or unusable, a localized string
            // fills the list instead and currentDevice stays null, which makes the storage refresh
            // below clear everything.
            switch (Settings.Default.DefaultConnectionMode)
            {
                case 0:
                    if ((LECDetectionManager.Instance.DeviceList.Count == 0) || !this.DeviceAvailable(LECDetectionManager.Instance.DeviceList[0]))
                    {
                        this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(0x817));
                        this.comboBoxDeviceList.SelectedIndex = 0;
                        break;
                    }
                    this.comboBoxDeviceList.Items.Add(LECDetectionManager.Instance.DeviceList[0]);
                    this.comboBoxDeviceList.SelectedIndex = 0;
                    this.currentDevice = LECDetectionManager.Instance.DeviceList[0];
                    break;

                case 1:
                    if (!this.DeviceAvailable(LECDetectionManager.Instance.LastUsedDevice))
                    {
                        this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(0x817));
                        this.comboBoxDeviceList.SelectedIndex = 0;
                        break;
                    }
                    this.comboBoxDeviceList.Items.Add(LECDetectionManager.Instance.LastUsedDevice);
                    this.comboBoxDeviceList.SelectedIndex = 0;
                    this.currentDevice = LECDetectionManager.Instance.LastUsedDevice;
                    break;

                case 2:
                {
                    // Mode 2 shows different strings for a device that is not found and for one
                    // that is found but not usable.
                    BaseDetectedDevice device = LECDetectionManager.Instance.FindDeviceByFriendlyName(Settings.Default.DefaultMarkExecutionDeviceName);
                    if (device == null)
                    {
                        this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(0xeac));
                        this.comboBoxDeviceList.SelectedIndex = 0;
                        break;
                    }
                    if (this.DeviceAvailable(device))
                    {
                        this.comboBoxDeviceList.Items.Add(device);
                        this.comboBoxDeviceList.SelectedIndex = 0;
                        this.currentDevice = device;
                        break;
                    }
                    this.comboBoxDeviceList.Items.Add(LocStr.GetLocStr(0xeae));
                    this.comboBoxDeviceList.SelectedIndex = 0;
                    break;
                }
                default:
                    break;
            }
            this.UpdateAvailableStorageLocations(this.currentDevice);
            this.DisplayFilesInStorageLocation();
        }

        /// <summary>
        /// Leaves the OK caption alone, because the Job setter sets it.
        /// </summary>
        public void LocalizeStrings()
        {
            this.labelFileName.Text = LocStr.GetLocStr(0x8f4);
            this.checkBoxOverwriteExisting.Text = LocStr.GetLocStr(0x8f5);
            this.buttonCancel.Text = LocStr.GetLocStr(2);
        }

        /// <summary>
        /// Forces a handle and hooks the parent form's Load event, so Initialize runs when the form
        /// loads. If there is no parent form yet, Initialize is never called.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!base.IsHandleCreated)
            {
                base.CreateHandle();
            }
            if (base.ParentForm != null)
            {
                base.ParentForm.Load += new EventHandler(this.ParentForm_Load);
            }
        }

        private void ParentForm_Load(object sender, EventArgs e)
        {
            this.Initialize();
        }

        /// <summary>
        /// Keeps OK usable only while the name box holds at least one character.
        /// </summary>
        private void textBoxFileName_TextChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = this.textBoxFileName.Text.Length > 0;
        }

        /// <summary>
        /// Clears the storage list, the browser and currentDeviceStorage before refilling, so a
        /// null device or one without storages leaves them all empty. Only storages whose
        /// GetAvailableSpace is above zero are listed, and the first one is selected.
        /// </summary>
        private void UpdateAvailableStorageLocations(BaseDetectedDevice device)
        {
            this.comboBoxStorageLocation.Items.Clear();
            this.deviceBrowser.Clear();
            this.currentDeviceStorage = null;
            if ((device != null) && (device.UserStorageArray != null))
            {
                foreach (LECDeviceStorage storage in device.UserStorageArray)
                {
                    if (storage.GetAvailableSpace() > 0L)
                    {
                        this.comboBoxStorageLocation.Items.Add(storage);
                    }
                }
                if (this.comboBoxStorageLocation.Items.Count > 0)
                {
                    this.comboBoxStorageLocation.SelectedIndex = 0;
                    this.currentDeviceStorage = this.comboBoxStorageLocation.Items[0] as LECDeviceStorage;
                }
            }
        }

        /// <summary>
        /// The setter switches modes. With a job, the OK caption changes, the overwrite box is
        /// shown, the name box is editable and the browser selects one file, since only the first
        /// name is saved. Without a job, the name box is read-only and filled from a multi-file
        /// selection.
        /// </summary>
        public LECJob Job
        {
            get
            {
                return this.jobToSave;
            }
            set
            {
                this.jobToSave = value;
                if (this.jobToSave != null)
                {
                    this.buttonOK.Text = LocStr.GetLocStr(80);
                    this.checkBoxOverwriteExisting.Visible = true;
                    this.textBoxFileName.ReadOnly = false;
                    this.textBoxFileName.BackColor = SystemColors.Window;
                    this.deviceBrowser.MultiSelect = false;
                }
                else
                {
                    this.buttonOK.Text = LocStr.GetLocStr(0x4f);
                    this.checkBoxOverwriteExisting.Visible = false;
                    this.textBoxFileName.ReadOnly = true;
                    this.textBoxFileName.BackColor = SystemColors.Window;
                    this.deviceBrowser.MultiSelect = true;
                }
            }
        }
    }
}
