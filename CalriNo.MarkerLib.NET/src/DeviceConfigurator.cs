/*
 * A WinForms user control that lets the user pick a detected marking device, builds a tree of
 * configuration categories for it, shows each category's page and writes changed settings back to
 * the device. Choosing a device, through the Device property or the combobox, starts a short
 * worker thread that posts a status back to the UI thread. There UpdateUI rebuilds the tree
 * through PopulateTreeView, storing a BaseSettings object in each category node's Tag and routing
 * its feedback into the log box. Clicking a node switches the wizard page and reads that
 * category's values from the device. ApplySettingsToDevice writes every category marked Invalid on
 * a worker thread and reports the outcome through ConfigurationComplete and the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    public sealed partial class DeviceConfigurator : UserControl
    {
        #region class members
        /// <summary>
        /// Tags of the tree node the user last pressed. MouseDown clears the list before adding, so
        /// it holds at most one entry, and ChangeSelection only ever reads element 0.
        /// </summary>
        private List<object> selectedObjects = new List<object>();


        /// <summary>
        /// The complete flag tells listeners whether configuration has finished; ChangeSelection is
        /// the only raiser here and always passes false.
        /// </summary>
        public delegate void ConfigurationChangedEventHandler(object sender, bool complete);
        /// <summary>
        /// Backing delegate for ConfigurationChanged. It is invoked directly after a null check
        /// rather than through the event.
        /// </summary>
        private ConfigurationChangedEventHandler eh;
        public event ConfigurationChangedEventHandler ConfigurationChanged
        {
            // Synchronized locks the instance for the accessor, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                eh += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                eh -= value;
            }
        }

        /// <summary>
        /// Carries the final result of an apply. It is raised from ApplySettingsToDeviceThread on
        /// that worker thread, so handlers that touch controls must marshal to the UI thread
        /// themselves.
        /// </summary>
        public delegate void ConfigurationCompleteEventHandler(object sender, LECResponse resultCode);
        private ConfigurationCompleteEventHandler ei;
        public event ConfigurationCompleteEventHandler ConfigurationComplete
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                ei += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                ei -= value;
            }
        }

        /// <summary>
        /// Cleared at the start of each apply and read after all settings are written; when true,
        /// the user is asked whether to reboot the device.
        /// </summary>
        internal bool restartNeeded;
        /// <summary>
        /// True when the lens or laser file-source combobox was last closed on index 2. Both
        /// comboboxes write this one field, so whichever closed last decides its value.
        /// </summary>
        internal bool deleteFile;
        /// <summary>
        /// SelectedIndex of the lens source combobox when it last closed; -1 if nothing was
        /// selected.
        /// </summary>
        internal int lastLensSource;
        internal int lastLaserSource;
        
        private BaseDetectedDevice currentDevice;
        /// <summary>
        /// Assigning a device releases the old one first. A null value clears the field but leaves
        /// the combobox and tree as they were and starts no initialization.
        /// </summary>
        public BaseDetectedDevice Device
        {
            get
            {
                return currentDevice;
            }
            set
            {
                //
                // Disconnect previous device
                //
                DisconnectDevice();

                //
                // Add and select in the combobox and call device configurator.
                //
                currentDevice = value;
                if (currentDevice != null)
                {
                    // The combobox is reduced to this single device so it shows the current
                    // choice; opening the drop-down refills it from the detection manager.
                    comboBoxCurrentDevice.Items.Clear();
                    comboBoxCurrentDevice.Items.Add(currentDevice);
                    comboBoxCurrentDevice.SelectedItem = currentDevice;
                    // Runs after currentDevice and the combobox are set, so the worker thread and
                    // PopulateTreeView see the new device.
                    Initialize();
                }
            }
        }
        #endregion class members

        #region constructor
        public DeviceConfigurator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Forces a window handle to exist, because OnStatusChange and OnUpdateOutputWindow drop
        /// any update while no handle has been created. ParentForm must be non-null here, since its
        /// FormClosing event is hooked.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!IsHandleCreated)
            {
                CreateHandle();    // Force handle creation
            }
            ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            // Starts on the blank page until a category is chosen.
            wizardTabControl.NextPage(tabPageBlank);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion constructor

        #region member functions
        /// <summary>
        /// Besides relabelling the save button, this resets the combobox to the placeholder entry,
        /// dropping the shown device even though currentDevice is unchanged.
        /// </summary>
        public void LocalizeStrings()
        {
            ClearComboBox();

            buttonSaveLogToFile.Text = LocStr.GetLocStr(3132);
        }
        #endregion

        #region controls events
        /// <summary>
        /// Native tree selection is always cancelled. The highlight comes from the bold blue
        /// styling applied in ChangeSelection.
        /// </summary>
        private void treeViewCategories_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Clicking empty space leaves the previous selection in place. Clicking the node that is
        /// already selected leaves the list unchanged, but MouseUp still calls ChangeSelection,
        /// which reads the device values again.
        /// </summary>
        private void treeViewCategories_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeViewCategories.GetNodeAt(e.Location);
            if (node == null)
                return;

            if (!selectedObjects.Contains(node.Tag))
            {
                selectedObjects.Clear();
                selectedObjects.Add(node.Tag);
            }
        }

        private void treeViewCategories_MouseUp(object sender, MouseEventArgs e)
        {
            ChangeSelection();
        }

        /// <summary>
        /// Property grid edits are forwarded to the settings object that was stored in the grid's
        /// Tag.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (propertyGrid.Tag != null && propertyGrid.Tag is DeviceConfigurator.BaseSettings)
                (propertyGrid.Tag as DeviceConfigurator.BaseSettings).OnPropertyChange();
        }

        /// <summary>
        /// The list is rebuilt from the detection manager every time it opens, so it reflects
        /// devices detected since the last time. BeginUpdate and EndUpdate avoid a redraw per item.
        /// </summary>
        private void comboBoxCurrentDevice_DropDown(object sender, EventArgs e)
        {
            comboBoxCurrentDevice.BeginUpdate();
            comboBoxCurrentDevice.Items.Clear();
            BaseDetectedDevice[] deviceList = LECDetectionManager.Instance.DeviceListArray;
            foreach (BaseDetectedDevice device in deviceList)
                comboBoxCurrentDevice.Items.Add(device);
            comboBoxCurrentDevice.EndUpdate();
        }

        /// <summary>
        /// A real device is assigned to the field directly rather than through the Device setter,
        /// which would clear the list the user just picked from. The placeholder string fails the
        /// type test and restores the placeholder. Initialize runs in both cases and rebuilds the
        /// tree for whatever currentDevice then holds.
        /// </summary>
        private void comboBoxCurrentDevice_DropDownClosed(object sender, EventArgs e)
        {
            if (comboBoxCurrentDevice.SelectedItem is BaseDetectedDevice)
            {
                DisconnectDevice();
                currentDevice = comboBoxCurrentDevice.SelectedItem as BaseDetectedDevice;
            }
            else
                ClearComboBox();
            Initialize();
        }
        /// <summary>
        /// Clears the shown lens name and records the chosen source. If the combobox's parent
        /// control carries a BaseSettings Tag, that object's GetDeviceSettings is called again so
        /// the page follows the new source.
        /// </summary>
        private void comboBoxLensFileSource_DropDownClosed(object sender, EventArgs e)
        {
            labelSelectedLens.Text = String.Empty;
            lastLensSource = comboBoxLensFileSource.SelectedIndex;
            if (sender is ComboBox)
            {
                deleteFile = ((sender as ComboBox).SelectedIndex == 2);
                if ((sender as ComboBox).Parent.Tag is DeviceConfigurator.BaseSettings)
                {
                    DeviceConfigurator.BaseSettings settings = (sender as ComboBox).Parent.Tag as DeviceConfigurator.BaseSettings;
                    settings.GetDeviceSettings();
                }
            }
        }
        /// <summary>
        /// Same steps as the lens source handler, applied to the laser page and lastLaserSource,
        /// and sharing the deleteFile field.
        /// </summary>
        private void comboBoxLaserFileSource_DropDownClosed(object sender, EventArgs e)
        {
            labelSelectedLaser.Text = String.Empty;
            lastLaserSource = comboBoxLaserFileSource.SelectedIndex;
            if (sender is ComboBox)
            {
                deleteFile = ((sender as ComboBox).SelectedIndex == 2);
                if ((sender as ComboBox).Parent.Tag is DeviceConfigurator.BaseSettings)
                {
                    DeviceConfigurator.BaseSettings settings = (sender as ComboBox).Parent.Tag as DeviceConfigurator.BaseSettings;
                    settings.GetDeviceSettings();
                }
            }
        }
        /// <summary>
        /// Selecting a file record whose SettingsOwner is a BaseSettings notifies that owner
        /// through OnPropertyChange, the same call a property grid edit makes.
        /// </summary>
        private void treeViewFileList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
                if (e.Node.Tag is BaseConfigRecord)
                {
                    BaseConfigRecord configRecord = e.Node.Tag as BaseConfigRecord;
                    if (configRecord.SettingsOwner != null)
                        if (configRecord.SettingsOwner is DeviceConfigurator.BaseSettings)
                        {
                            DeviceConfigurator.BaseSettings settings = configRecord.SettingsOwner as DeviceConfigurator.BaseSettings;
                            settings.OnPropertyChange();
                        }
                }
        }

        /// <summary>
        /// The dialog opens in the directory used last time, falling back to the global documents
        /// folder while that setting is empty. The chosen directory is written back to the setting,
        /// and the log is saved as plain text, so its colours are not kept.
        /// </summary>
        private void buttonSaveLogToFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = LocStr.GetLocStr(81);
                dlg.FileName = "configlog.txt";
                dlg.InitialDirectory = Properties.Settings.Default.DeviceConfiguratorSaveLogDirectory;
                if (dlg.InitialDirectory == String.Empty)
                    dlg.InitialDirectory = LECLibrary.Instance.GetPath(LECFolderLocation.DOCUMENTSGLOBAL);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Properties.Settings.Default.DeviceConfiguratorSaveLogDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);
                    richTextBoxLog.SaveFile(dlg.FileName, RichTextBoxStreamType.PlainText);
                }
            }
        }
        #endregion controls events

        #region private/internal functions
        /// <summary>
        /// Takes the device out of configuration mode when the hosting form closes.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DisconnectDevice();
        }

        /// <summary>
        /// Adds one node per settings category for the current device type. Each node gets a new
        /// BaseSettings object that knows its owner page and feeds messages into the log. The laser
        /// and lens objects are also stored in their tab page's Tag, so controls on those pages can
        /// reach them. Binary-file, text-file and USB devices get no categories. It expects an
        /// empty tree and runs inside UpdateUI's BeginUpdate/EndUpdate.
        /// </summary>
        private void PopulateTreeView()
        {
            TreeNode category = null;
            BaseSettings settings = null;

            if (Device is DetectedDeviceEthernet)   // ObreRen Asi/BelvevoI
            {
                category = new TreeNode(LocStr.GetLocStr(2612));
                treeViewCategories.Nodes.Add(category);
                settings = new NetworkSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(1009));
                treeViewCategories.Nodes.Add(category);
                settings = new LaserSettings(this);
                settings.OwnerPage = tabPageLaser;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                tabPageLaser.Tag = settings;
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(3384));
                treeViewCategories.Nodes.Add(category);
                settings = new LensSettings(this);
                settings.OwnerPage = tabPageLens;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                tabPageLens.Tag = settings;
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(4257));
                treeViewCategories.Nodes.Add(category);
                settings = new OutputSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(1275));
                treeViewCategories.Nodes.Add(category);
                settings = new COMPortSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;

                // An automation category is added only for the SMP4 and LMI licenses; its label
                // depends on whether the device supports scripting.
                if ((Device as DetectedDeviceEthernet).DeviceLicense == LECLicenseVersion.SMP4 ||
                        (Device as DetectedDeviceEthernet).DeviceLicense == LECLicenseVersion.LMI)
                {
                    if ((Device as DetectedDeviceEthernet).SupportsScripting)
                        category = new TreeNode(LocStr.GetLocStr(4076));
                    else
                        category = new TreeNode(LocStr.GetLocStr(2627));

                    treeViewCategories.Nodes.Add(category);
                    settings = new AutomationSettings(this);
                    settings.OwnerPage = tabPagePropertyGrid;
                    settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                    category.Tag = settings;
                }
                if ((Device as DetectedDeviceEthernet).DeviceLicense == LECLicenseVersion.LMI)
                {
                    return; // Don't need tabpage Motion
                }
            }
            else if (Device is DetectedDevicePCIe)  //ObreRen PCIe
            {
                // PCIe devices get a name, a laser and a lens category, with the laser and lens
                // settings bound to the same tab pages that Ethernet devices use.
                category = new TreeNode(LocStr.GetLocStr(219));
                treeViewCategories.Nodes.Add(category);
                settings = new PCIeNameSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(1009));
                treeViewCategories.Nodes.Add(category);
                settings = new PCIeLaserSettings(this);
                settings.OwnerPage = tabPageLaser;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                tabPageLaser.Tag = settings;
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(3384));
                treeViewCategories.Nodes.Add(category);
                settings = new PCIeLensSettings(this);
                settings.OwnerPage = tabPageLens;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                tabPageLens.Tag = settings;
                category.Tag = settings;
            }
            else if (Device is DetectedDeviceEVRARIA_SC1)
            {
                category = new TreeNode(LocStr.GetLocStr(3569));
                treeViewCategories.Nodes.Add(category);
                settings = new EVRARIACalibrationSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;

                category = new TreeNode(LocStr.GetLocStr(2651));
                treeViewCategories.Nodes.Add(category);
                settings = new EVRARIAMotionSettings(this);
                settings.OwnerPage = tabPagePropertyGrid;
                settings.OnConfigurationFeedback += new BaseSettings.ConfigurationFeedbackEventHandler(OnUpdateOutputWindow);
                category.Tag = settings;
            }
            else if (Device is DetectedDeviceBinaryFile) // BinaryFileDevice
            {
            }
            else if (Device is DetectedDeviceTextFile)  // TextFileDevice
            {

            }
            else if (Device is DetectedDeviceObreRen) // ObreRen Usb
            {
            }
        }

        /// <summary>
        /// A foreground thread, so the process will not exit before it ends. The thread only posts
        /// a status, and all control work happens later on the UI thread.
        /// </summary>
        private void Initialize()
        {
            Thread thread = new Thread(new ThreadStart(InitializeThread));
            thread.IsBackground = false;
            thread.Name = "InitializeThread";
            thread.Start();
        }

        /// <summary>
        /// Reports NoDevice (and logs it) when no device is set; otherwise asks the UI to build the
        /// settings panel.
        /// </summary>
        private void InitializeThread()
        {
            if (Device == null)
            {
                OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.NoError);
                LECLibrary.Instance.Log(LoggingFlag.lf_ConfigChange, "DeviceConfigurator.InitializeThread - Error: NoDevice");
                return;
            }

            OnStatusChange(this, ProgramStatus.InitializeSettingsPanel, LECResponse.NoError);
        }

        /// <summary>
        /// Does nothing when no device is set, so it can be called before any device has been
        /// chosen.
        /// </summary>
        private void DisconnectDevice()
        {
            if (Device == null)
                return;

            Device.ReleaseDeviceConfigMode();
        }

        /// <summary>
        /// The status is dropped when there is no parent form or its handle does not exist yet.
        /// BeginInvoke queues UpdateUI on the UI thread without making the worker wait.
        /// </summary>
        private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
        {
            if (ParentForm == null)
                return;
            if (!ParentForm.IsHandleCreated)
                return;

            if (ParentForm.InvokeRequired)
            {
                object[] invokeArgs = new object[] { sender, programStatus, resultCode };
                this.BeginInvoke(new UIEventHandler(this.UpdateUI), invokeArgs);
            }
            else
            {
                this.UpdateUI(this, programStatus, resultCode);
            }
        }

        /// <summary>
        /// The tree is always cleared and the blank page shown before acting on the status, so a
        /// second status replaces the first rather than adding to it. The result code parameter is
        /// ignored.
        /// </summary>
        private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse unused)
        {
            treeViewCategories.BeginUpdate();
            treeViewCategories.Nodes.Clear();
            wizardTabControl.NextPage(tabPageBlank);

            TreeNode node = null;
            switch (programStatus)
            {
                // With no device, the tree is disabled and shows a single error node with no Tag,
                // so clicking it selects nothing usable.
                case ProgramStatus.NoDevice:
                    treeViewCategories.ImageList = imageList;
                    ControlCategoryState(false);
                    comboBoxCurrentDevice.Enabled = true;
                    node = new TreeNode(LocStr.GetLocStr(2131));
                    node.ImageIndex = GetErrorImageIndex();
                    node.SelectedImageIndex = node.ImageIndex;
                    treeViewCategories.Nodes.Add(node);
                    break;
                case ProgramStatus.InitializeSettingsPanel:
                    treeViewCategories.ImageList = imageList;
                    treeViewCategories.ImageList = null;

                    ControlCategoryState(true);
                    comboBoxCurrentDevice.Enabled = true;
                    PopulateTreeView();
                    break;
            }
            treeViewCategories.EndUpdate();
        }
        /// <summary>
        /// Styles the nodes whose Tag is in selectedObjects as bold blue and all others as regular
        /// black. It then switches to the settings' owner page and refreshes it, so the page is
        /// painted before GetDeviceSettings talks to the device. The list starts empty, so a click
        /// before any node has been pressed shows the blank page.
        /// </summary>
        private void ChangeSelection()
        {
            treeViewCategories.BeginUpdate();
            controlsutil.SetNodesToStyleByTag(treeViewCategories, selectedObjects,
                FontStyle.Bold, FontStyle.Regular, Color.Blue, Color.Black);
            treeViewCategories.EndUpdate();

            if (selectedObjects.Count > 0)
            {
                if (selectedObjects[0] is DeviceConfigurator.BaseSettings)
                {
                    DeviceConfigurator.BaseSettings settings = selectedObjects[0] as DeviceConfigurator.BaseSettings;
                    wizardTabControl.NextPage(settings.OwnerPage);
                    wizardTabControl.Refresh();

                    settings.GetDeviceSettings();
                }
                else if (selectedObjects[0] is TabPage)
                {
                    (selectedObjects[0] as Panel).BringToFront();
                }

                // ConfigurationChanged is raised after every selection that has a target, with
                // complete set to false.
                if (eh != null)
                    eh(this, false);
            }
            else
            {
                wizardTabControl.NextPage(tabPageBlank);
            }
        }

        /// <summary>
        /// The placeholder is a string, not a BaseDetectedDevice, which is how DropDownClosed tells
        /// it apart from a real device.
        /// </summary>
        private void ClearComboBox()
        {
            comboBoxCurrentDevice.BeginUpdate();
            comboBoxCurrentDevice.Items.Clear();
            comboBoxCurrentDevice.Items.Add(LocStr.GetLocStr(2071));
            comboBoxCurrentDevice.SelectedIndex = 0;
            comboBoxCurrentDevice.EndUpdate();
        }

        /// <summary>
        /// Disabling the tree also clears its selected node; enabling it leaves the selection
        /// alone.
        /// </summary>
        internal void ControlCategoryState(bool enabled)
        {
            if (enabled)
            {
                treeViewCategories.Enabled = true;
            }
            else
            {
                treeViewCategories.Enabled = false;
                treeViewCategories.SelectedNode = null;
            }
        }

        /// <summary>
        /// The image is added under its key only on the first call, and later calls return the same
        /// index. For example, with an empty list the first call adds "error" at index 0 and
        /// returns 0, and every later call returns 0. The other image getters below follow the same
        /// pattern.
        /// </summary>
        internal int GetErrorImageIndex()
        {
            if (imageList.Images.IndexOfKey("error") == -1)
                imageList.Images.Add("error", Properties.Resources.error);
            return imageList.Images.IndexOfKey("error");
        }

        internal int GetHourglassImageIndex()
        {
            if (imageList.Images.IndexOfKey("hourglass") == -1)
                imageList.Images.Add("hourglass", Properties.Resources.hourglass);
            return imageList.Images.IndexOfKey("hourglass");
        }

        internal int GetLaserImageIndex()
        {
            if (imageList.Images.IndexOfKey("laser") == -1)
                imageList.Images.Add("laser", Properties.Resources.laser);
            return imageList.Images.IndexOfKey("laser");
        }

        internal int GetLensImageIndex()
        {
            if (imageList.Images.IndexOfKey("lens") == -1)
                imageList.Images.Add("lens", Properties.Resources.lens);
            return imageList.Images.IndexOfKey("lens");
        }

        internal int GetMotionImageIndex()
        {
            if (imageList.Images.IndexOfKey("motion") == -1)
                imageList.Images.Add("motion", Properties.Resources.motion);
            return imageList.Images.IndexOfKey("motion");
        }
        #endregion private/internal functions

        #region ExternalApi functions
        /// <summary>
        /// Returns INVALIDARG when no device is set, and NoError when no category is Invalid.
        /// Otherwise it returns BUSY and starts a worker thread; the real outcome then arrives
        /// through ConfigurationComplete. Update() paints the save page at once, because the checks
        /// that follow run on the UI thread.
        /// </summary>
        public LECResponse ApplySettingsToDevice()
        {
            this.wizardTabControl.NextPage(this.tabPageSaveSettings);
            this.Update();

            if (Device == null)
            {
                OnUpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + LocStr.GetLocStr(2131), Color.Red, true);
                LECLibrary.Instance.Log(LoggingFlag.lf_ConfigChange, "DeviceConfigurator.ApplySettingsToDevice - Error: NoDevice");
                return LECResponse.INVALIDARG;
            }

            OnUpdateOutputWindow(false, LocStr.GetLocStr(2634), Color.Black, true);

            bool settingsChanged = false;
            // Only top-level category nodes are checked, and the first Invalid one is enough to
            // start writing.
            foreach (TreeNode node in treeViewCategories.Nodes)
            {
                if (node.Tag is DeviceConfigurator.BaseSettings && (node.Tag as DeviceConfigurator.BaseSettings).Invalid)
                {
                    settingsChanged = true;
                    break;
                }
            }

            if (!settingsChanged)
            {
                OnUpdateOutputWindow(false, LocStr.GetLocStr(3396), Color.Black, true);
                // finished is true here, so the tree and save button are enabled again.
                OnUpdateOutputWindow(true, LocStr.GetLocStr(3397), Color.Black, true);
                return LECResponse.NoError;
            }

            OnUpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);

            Thread thread = new Thread(new ThreadStart(ApplySettingsToDeviceThread));
            thread.IsBackground = false;
            thread.Name = "ApplySettingsToDeviceThread";
            thread.Start();

            return LECResponse.BUSY;
        }

        /// <summary>
        /// Writes each Invalid category in tree order. The first failure is logged in red, passed
        /// to ConfigurationComplete and ends the thread, so later categories are not written and no
        /// restart is offered.
        /// </summary>
        private void ApplySettingsToDeviceThread()
        {
            restartNeeded = false;
            DeviceConfigurator.BaseSettings settings = null;

            foreach (TreeNode node in treeViewCategories.Nodes)
            {
                if (node.Tag is DeviceConfigurator.BaseSettings)
                {
                    settings = node.Tag as DeviceConfigurator.BaseSettings;
                    if ((node.Tag as DeviceConfigurator.BaseSettings).Invalid)
                    {
                        LECResponse result = settings.SetDeviceSettings();
                        if (result != LECResponse.NoError)
                        {
                            OnUpdateOutputWindow(true, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);
                            if (ei != null)
                                ei(this, result);
                            LECLibrary.Instance.Log(LoggingFlag.lf_ConfigChange, "DeviceConfigurator.ApplySettingsToDeviceThread - Error: " + result.ToString());
                            return;
                        }
                    }
                }
            }

            // Only asked after every write succeeded. On Yes the device leaves configuration mode
            // and is soft-booted. The SetDeviceConfigMode result is overwritten, so only a
            // SoftBoot failure is logged.
            if (restartNeeded)
            {
                // The dialog is shown from this worker thread with no owner window handle.
                DialogResult answer = taskdialog.Show(IntPtr.Zero, LocStr.GetLocStr(3362),
                    LocStr.GetLocStr(4186), LocStr.GetLocStr(2621),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (answer == DialogResult.Yes)
                {
                    OnUpdateOutputWindow(false, LocStr.GetLocStr(2626), Color.Black, true);
                    Cursor.Current = Cursors.WaitCursor;
                    LECResponse result = Device.SetDeviceConfigMode(false);
                    Cursor.Current = Cursors.Default;
                    result = Device.SoftBoot();
                    if (result != LECResponse.NoError)
                    {
                        OnUpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(),
                            Color.Red, true);
                    }
                }
            }

            // The final log line passes finished as true, which enables the tree and save button
            // again. NoError is reported even when the soft boot failed.
            OnUpdateOutputWindow(true, LocStr.GetLocStr(312), Color.Black, true);
            if (ei != null)
                ei(this, LECResponse.NoError);
        }
        #endregion ExternalApi functions

        #region Logging
        /// <summary>
        /// Marshals a log line onto the UI thread, in the same way as OnStatusChange. Lines sent
        /// while there is no parent form or handle are lost.
        /// </summary>
        private void OnUpdateOutputWindow(bool finished, string logString, Color stringColor, bool newLine)
        {
            if (ParentForm == null)
                return;
            if (!ParentForm.IsHandleCreated)
                return;

            if (ParentForm.InvokeRequired)
            {
                Object[] invokeArgs = new Object[] { finished, logString, stringColor, newLine };
                this.BeginInvoke(new LogUIEventHandler(this.UpdateOutputWindow), invokeArgs);
            }
            else
            {
                this.UpdateOutputWindow(finished, logString, stringColor, newLine);
            }
        }

        /// <summary>
        /// The finished flag doubles as an enable state: false keeps the tree and save button
        /// disabled while work is still running.
        /// </summary>
        private void UpdateOutputWindow(bool finished, string logString, Color stringColor, bool newLine)
        {
            treeViewCategories.Enabled = finished;
            buttonSaveLogToFile.Enabled = finished;

            string s = String.Empty;
            if (Device == null)
            {
                s = logString;
            }
            else
            {
                switch (Device.DeviceModel)
                {
                    case HardwareModel.ObreRen:
                    case HardwareModel.ObreRenPCIe:
                    case HardwareModel.ObreRenIP:
                    case HardwareModel.LMI:
                    case HardwareModel.LMI_II:
                        // For example, an ObreRenIP device named Line1 with platform "2.1\0" and
                        // application "5.0" gives "ObreRenIP:Line1: p2.1: v5.0: " followed by the
                        // message. Trailing NUL characters are trimmed from the version strings.
                        s = Device.DeviceModel + ":" + Device.FriendlyName +
                            ": p" + Device.PlatformVersion.TrimEnd('\0') +
                            ": v" + Device.ApplicationVersion.TrimEnd('\0') + ": " + logString;
                        break;

                    case HardwareModel.PCI2:
                    case HardwareModel.USB2:
                        // The card and USB models show their FPGA firmware version instead of
                        // the platform and application versions.
                        s = Device.DeviceModel + ":" + Device.FriendlyName +
                            ": v" + Device.FPGAFirmwareVersion.TrimEnd('\0') + ": " + logString;
                        break;

                    default:
                        s = Device.DeviceModel + ":" + Device.FriendlyName + ": " + logString;
                        break;
                }
            }

            // The colour is set before appending, so it applies only to the text added next.
            richTextBoxLog.SelectionColor = stringColor;
            // The very first line gets no leading newline. With newLine false, the text continues
            // the current line.
            if (richTextBoxLog.Lines.Length == 0)
                richTextBoxLog.AppendText(s);
            else
            {
                if (newLine == true)
                    richTextBoxLog.AppendText(Environment.NewLine + s);
                else
                    richTextBoxLog.AppendText(s);
            }
            // Keeps the newest line in view.
            richTextBoxLog.ScrollToCaret();
        }
        #endregion Logging

        #region ComPortConfig
        /// <summary>
        /// Runs its steps in order on the UI thread, each bounded by its timeout: take host
        /// control, set the output on, wait, set it off, release. A failed step only shows a
        /// message box, and the next step still runs, so release is always attempted. The same
        /// response variable is passed by reference to every call.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // We will try to activate a discrete output, and respond
            // to outside device with a physical logic line.
            string response = string.Empty;
            LECResponse ret;

            ret = Device.SendAPICommandString("2", 4000, ref response);
            if (ret != LECResponse.NoError)
                MessageBox.Show("TakeHostControl Function return: " + ret.ToString());
            // 4000 is timeout, 2 is hostTakeControl, 
            // TakeHostControl might not be neccessary for only setting output. 
            // I'm not sure, it depends on if there is a dialog box over the marker controls.
            // For example, if an external device is controlling marker controls by PLC signals.
            if (response.Equals("0") == false)
                MessageBox.Show("TakeHostControl API response: " + response);


            ret = Device.SendAPICommandString("29,1,1", 1000, ref response);
            if (ret != LECResponse.NoError)
                MessageBox.Show("SetUserOutBit On Function return: " + ret.ToString());
            // SetUserOutBit, 1=UserOut, 1 = on. 

            if (response.Equals("0") == false)
                MessageBox.Show("SetUserOutBit On API response: " + response);

            // The output stays on for about 50 ms, and the UI thread is blocked for that time.
            System.Threading.Thread.Sleep(50);

            // Turn bit off
            ret = Device.SendAPICommandString("29,1,0", 1000, ref response);
            if (ret != LECResponse.NoError)
                MessageBox.Show("SetUserOutBit Off Function return: " + ret.ToString());

            if (response.Equals("0") == false)
                MessageBox.Show("SetUserOutBit Off API response: " + response);

            ret = Device.SendAPICommandString("3", 1000, ref response);
            if (ret != LECResponse.NoError)
                MessageBox.Show("ReleaseHostControl Function return: " + ret.ToString());

            if (response.Equals("0") == false)
                MessageBox.Show("ReleaseHostControl API response: " + response);
            // Release host must be called, or computer will not be able to control anything in the future. 
        }
        #endregion
    }
}
