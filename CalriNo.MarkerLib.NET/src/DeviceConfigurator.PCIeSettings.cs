/*
 * Reads and writes the active laser, lens and calibration settings of a PCIe marking device for
 * the device configurator control. For lasers and lenses, a worker thread switches config mode
 * off, lists the installed files into pcFileList, asks the device which one is active and keeps a
 * clone of the matching record as originalRecord. The tree view is then filled from pcFileList,
 * and selecting a node sets CurrentRecord. SetDeviceSettings writes that selection to the device
 * only while Invalid is set, then clears Initialized so the next read goes back to the device. All
 * UI work goes through OnStatusChange, which marshals each ProgramStatus step onto the UI thread
 * for UpdateUI; the calibration category reads offsets, gains and rotation into a
 * CalibrationRecord pair in the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;


using MarkLib;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

using DeflectionSystemLib;

namespace CalriNo.MarkerLib.NET
{
    public sealed partial class DeviceConfigurator : UserControl
    {
        internal sealed partial class PCIeLaserSettings : BaseSettings
        {
            /// <summary>
            /// Runs on a worker thread and reports each step through OnStatusChange rather than
            /// touching controls directly. It lists the installed lasers, asks the device for its
            /// active laser and sets originalRecord to a clone of the matching record, or to a
            /// placeholder with an empty file name in the device folder when no installed file
            /// matches. Every exit posts a status, so the tree and combo boxes are updated whatever
            /// the outcome.
            /// </summary>
            private void GetDeviceSettingsThread()
            {
                LECResponse result = LECResponse.LEC_SUCCESS;

                if (dc.Device == null)
                {
                    // With no device the UI shows the no-device node and disables the category
                    // controls, and nothing else is read.
                    this.OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LEC_DEVICE_DOES_NOT_HAVE_THIS_CAPABILITY);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.GetDeviceSettingsThread - Error: NoDevice");

                    return;
                }

                // Config mode is switched off before any query. On failure the thread stops
                // without listing files, and GetSettingsComplete with the error code makes
                // UpdateUI show an error node.
                result = dc.Device.SetDeviceConfigMode(false);
                if (result != LECResponse.LEC_SUCCESS)
                {
                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(result));

                    return;
                }

                // Posted before the slow listing and device query, so the tree shows the hourglass
                // node and both combo boxes stay disabled meanwhile.
                this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LEC_SUCCESS);

                // The list is rebuilt on every read, so records from an earlier read are dropped,
                // including a display name that already carries the active-device suffix.
                pcFileList.Clear();

                List<LaserConfig> laserList = new List<LaserConfig>();

                LECLibrary.Instance.GetInstalledLaserList(ref laserList, false, true);

                // Each record keeps the LaserConfig as its parent object, which SetDeviceSettings
                // later hands to SetActiveLaser, and stores only the file name part of the laser's
                // path.
                foreach (LaserConfig laser in laserList)
                    pcFileList.Add(new BaseConfigRecord(laser, LECFolderLocation.LEC_FOLDER_LASERS, Path.GetFileName(laser.CurrentFilePath), laser.DisplayName, laser.DisplayName));

                LaserConfig deviceLaser = null;

                // On failure the device is disconnected before the error status is posted.
                // pcFileList already holds the new records, but originalRecord is not updated.
                result = dc.Device.GetActiveLaser(ref deviceLaser);
                if (result != LECResponse.LEC_SUCCESS)
                {
                    dc.DisconnectDevice();

                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.GetDeviceSettingsThread - Error3: " + Convert.ToString(result));

                    return;
                }

                // The device reports a file path and the installed records hold bare file names,
                // so the match is made on the file name part of the path.
                BaseConfigRecord deviceRecord = SearchForDeviceRecord(Path.GetFileName(deviceLaser.CurrentFilePath));

                // The placeholder's empty file name differs from every list record that has a
                // non-empty file name, so OnPropertyChange treats selecting any such record as a
                // change.
                if (deviceRecord != null)
                {
                    // The suffix is appended to the record inside pcFileList, so the active
                    // laser's tree entry shows it. The clone is taken afterwards, so
                    // originalRecord and the list entry carry the same display name while being
                    // separate objects.
                    deviceRecord.DisplayName += " " + LocStr.GetLocStr(3107);
                    this.originalRecord = deviceRecord.Clone();
                }
                else
                    this.originalRecord = new BaseConfigRecord(null, LECFolderLocation.LEC_FOLDER_DEVICE, "", LocStr.GetLocStr(3467), LocStr.GetLocStr(3467));

                // Posted before DisconnectDevice. When the post goes through BeginInvoke, UpdateUI
                // may run after the disconnect; on success it fills the tree from pcFileList and
                // selects originalRecord.
                this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                dc.DisconnectDevice();
            }

            /// <summary>
            /// Set the Device settings for this category
            /// </summary>
            internal override LECResponse SetDeviceSettings()
            {
                // Writes the laser of CurrentRecord to the device only when the selection differs
                // from what was read. The output window gets a line per step, and status posts set
                // the wait cursor and, on failure, put an error node in the tree.
                try
                {
                    // Nothing has changed since the last read, so the device is not touched and
                    // success is returned.
                    if (!this.Invalid)
                        return LECResponse.LEC_SUCCESS;

                    this.OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.LEC_SUCCESS);

                    string xmlFileName = Path.GetFileNameWithoutExtension(this.CurrentRecord.ConfigFileName) + ".xml";

                    // Same preparation as the read path. A failure here posts the code, writes it
                    // in red to the output window and returns it before SetActiveLaser is called.
                    LECResponse result = dc.Device.SetDeviceConfigMode(false);
                    if (result != LECResponse.LEC_SUCCESS)
                    {
                        this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                        UpdateOutputWindow(false, LocStr.GetLocStr(3567) + " : " + result.ToString(), Color.Red, true);

                        LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.SetDeviceSettings - Error1: " + Convert.ToString(result));

                        return result;
                    }

                    UpdateOutputWindow(false, LocStr.GetLocStr(3459), Color.Black, true);
                    
                    UpdateOutputWindow(false, LocStr.GetLocStr(3460), Color.Black, true);

                    // ParentObject is cast with as, so a record whose parent is not a LaserConfig
                    // passes null to SetActiveLaser.
                    result = dc.Device.SetActiveLaser(this.CurrentRecord.ParentObject as LaserConfig);
                    if (result != LECResponse.LEC_SUCCESS)
                    {
                        dc.DisconnectDevice();

                        this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);

                        UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);

                        LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.SetDeviceSettings - Error2: " + Convert.ToString(result));

                        return result;
                    }

                    this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.LEC_SUCCESS);

                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);

                    // After a successful write the category is marked unchanged and uninitialized.
                    // A GetDeviceSettings that checks Initialized, as the lens one in this file
                    // does, then reads the device again and rebuilds originalRecord from the new
                    // active laser.
                    dc.DisconnectDevice();

                    this.Invalid = false;
                    this.Initialized = false;

                    return LECResponse.LEC_SUCCESS;
                }
                catch (Exception ex)
                {
                    // Any exception from the device calls or the UI is logged, shown in a task
                    // dialog and turned into LEC_ERROR, so callers only ever get a response code.
                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLaserSettings.SetDeviceSettings - EXCEPTION -" + ex.Message);

                    // ex.InnerException is concatenated as an object, so its text follows a blank
                    // line and is empty when there is no inner exception.
                    taskdialog.Show(IntPtr.Zero, "SetDeviceSettings", LocStr.GetLocStr(4363), ex.Message + "\r\n\r\n" + ex.InnerException,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return LECResponse.LEC_ERROR;
                }
            }

            /// <summary>
            /// Routes a status step to UpdateUI on the UI thread. Updates are dropped while the
            /// parent form is missing or has no window handle, because posting to the UI thread
            /// needs a created window. Off the UI thread the call is posted with BeginInvoke and
            /// returns at once, so the worker does not wait, and the steps run on the UI thread in
            /// the order they were posted.
            /// </summary>
            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null)
                    return;
                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    // The array holds UpdateUI's arguments in parameter order, because the
                    // UIEventHandler delegate is invoked with them.
                    object[] parms = new object[] { sender, programStatus, resultCode };

                    dc.BeginInvoke(new UIEventHandler(UpdateUI), parms);
                }
                else
                    this.UpdateUI(this, programStatus, resultCode);
            }

            /// <summary>
            /// Applies one status step to the laser tree, the combo boxes, the cursor and the
            /// label, and must run on the UI thread, which OnStatusChange ensures. The wait cursor
            /// set by GetSettingsFromDevice and SetSettingsOnDevice is reset by the matching
            /// complete step.
            /// </summary>
            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                TreeNode tn = null;

                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:

                        // The device combo stays enabled so another device can be picked, while
                        // the file source and the other categories are disabled.
                        dc.treeViewLaserList.BeginUpdate();
                        dc.treeViewLaserList.Nodes.Clear();
                        dc.treeViewLaserList.ImageList = dc.imageList;

                        dc.ControlCategoryState(false);

                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.comboBoxLaserFileSource.Enabled = false;

                        tn = new TreeNode(LocStr.GetLocStr(2131));
                        tn.ImageIndex = dc.GetErrorImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        dc.treeViewLaserList.Nodes.Add(tn);

                        dc.treeViewLaserList.EndUpdate();

                        break;

                    case ProgramStatus.GetSettingsFromDevice:

                        // Both combo boxes are disabled while the worker reads, so the device or
                        // the source cannot be changed under it.
                        dc.Cursor = Cursors.WaitCursor;

                        dc.treeViewLaserList.BeginUpdate();
                        dc.treeViewLaserList.Nodes.Clear();
                        dc.treeViewLaserList.ImageList = dc.imageList;

                        dc.comboBoxCurrentDevice.Enabled = false;
                        dc.comboBoxLaserFileSource.Enabled = false;

                        tn = new TreeNode(LocStr.GetLocStr(2285));
                        tn.ImageIndex = dc.GetHourglassImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        dc.treeViewLaserList.Nodes.Add(tn);

                        dc.treeViewLaserList.EndUpdate();

                        break;

                    case ProgramStatus.GetSettingsComplete:

                        dc.ControlCategoryState(true);

                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.comboBoxLaserFileSource.Enabled = true;

                        // The success status is posted only after the worker has assigned
                        // originalRecord, so the label below never reads a null record on this
                        // branch.
                        if (resultCode == LECResponse.LEC_SUCCESS)
                        {
                            dc.treeViewLaserList.ImageList = dc.imageList;

                            // Initialized is set on the UI thread before the list is shown.
                            this.Initialized = true;

                            DisplayList();

                            // CurrentRecord and originalRecord refer to the same object after
                            // this, so the selection starts out as unchanged.
                            this.CurrentRecord = this.originalRecord;

                            dc.labelSelectedLaser.Text = CurrentRecord.DisplayName;
                        }
                        else
                        {
                            // A failed read replaces the whole tree with one error node that names
                            // the response code.
                            dc.treeViewLaserList.BeginUpdate();
                            dc.treeViewLaserList.Nodes.Clear();
                            dc.treeViewLaserList.ImageList = dc.imageList;

                            tn = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                            tn.ImageIndex = dc.GetErrorImageIndex();
                            tn.SelectedImageIndex = tn.ImageIndex;
                            dc.treeViewLaserList.Nodes.Add(tn);

                            dc.treeViewLaserList.EndUpdate();
                        }

                        dc.Cursor = Cursors.Default;

                        break;

                    case ProgramStatus.SetSettingsOnDevice:

                        dc.Cursor = Cursors.WaitCursor;

                        break;

                    case ProgramStatus.SetSettingsComplete:

                        // On success the tree is left as it was, and only a failure replaces it
                        // with an error node.
                        if (resultCode != LECResponse.LEC_SUCCESS)
                        {
                            dc.treeViewLaserList.BeginUpdate();
                            dc.treeViewLaserList.Nodes.Clear();
                            dc.treeViewLaserList.ImageList = dc.imageList;

                            tn = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                            tn.ImageIndex = dc.GetErrorImageIndex();
                            tn.SelectedImageIndex = tn.ImageIndex;
                            dc.treeViewLaserList.Nodes.Add(tn);

                            dc.treeViewLaserList.EndUpdate();
                        }

                        dc.Cursor = Cursors.Default;

                        break;
                }
            }

            /// <summary>
            /// Rebuilds the laser tree from pcFileList. An empty list gives one error node with a
            /// null Tag, which OnPropertyChange ignores because that Tag is not a record. Each
            /// record node carries its record in Tag, and the record gets this category as its
            /// SettingsOwner.
            /// </summary>
            private void DisplayList()
            {
                dc.treeViewLaserList.BeginUpdate();
                dc.treeViewLaserList.Nodes.Clear();

                TreeNode tn = null;

                if (this.pcFileList.Count == 0)
                {
                    tn = new TreeNode(LocStr.GetLocStr(2972));
                    tn.ImageIndex = dc.GetErrorImageIndex();
                    tn.SelectedImageIndex = tn.ImageIndex;
                    tn.Tag = null;
                    dc.treeViewLaserList.Nodes.Add(tn);
                }
                else
                {
                    foreach (BaseConfigRecord record in this.pcFileList)
                    {
                        tn = new TreeNode(record.DisplayName);
                        tn.ImageIndex = dc.GetLaserImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        record.SettingsOwner = this;
                        tn.Tag = record;
                        dc.treeViewLaserList.Nodes.Add(tn);
                    }
                }

                dc.treeViewLaserList.EndUpdate();
            }

            /// <summary>
            /// Takes the record behind the selected node as CurrentRecord and compares its file
            /// name with originalRecord's to decide whether the selection is a change. dc.eh is
            /// raised with true for a change and false otherwise, and the label gets a prefix
            /// chosen from the record's folder and dc.deleteFile.
            /// </summary>
            internal override void OnPropertyChange()
            {
                if (dc.treeViewLaserList.SelectedNode == null)
                    return;

                // Nodes without a record in Tag, such as the error and hourglass nodes, leave
                // CurrentRecord and the label unchanged.
                if (dc.treeViewLaserList.SelectedNode != null && dc.treeViewLaserList.SelectedNode.Tag is BaseConfigRecord)
                {
                    BaseConfigRecord selectedRecord = dc.treeViewLaserList.SelectedNode.Tag as BaseConfigRecord;

                    CurrentRecord = selectedRecord;

                    // The comparison uses ConfigFileName only, with case-sensitive ordinal string
                    // equality, so the display name suffix on the device record does not affect
                    // it. For example, two records that both hold the same file name take the else
                    // branch even though one shows the suffix.
                    if (!selectedRecord.ConfigFileName.Equals(originalRecord.ConfigFileName))
                    {
                        if (dc.eh != null)
                            dc.eh(this, true);

                        // Records built in GetDeviceSettingsThread all use LEC_FOLDER_LASERS, so
                        // they take this first branch. The deleteFile and default prefixes apply
                        // to records from other folders.
                        if (selectedRecord.Location == LECFolderLocation.LEC_FOLDER_LASERS)
                            dc.labelSelectedLaser.Text = LocStr.GetLocStr(3566) + ": " + CurrentRecord.DisplayName;
                        else if (dc.deleteFile)
                            dc.labelSelectedLaser.Text = LocStr.GetLocStr(84) + ": " + CurrentRecord.DisplayName;
                        else
                            dc.labelSelectedLaser.Text = LocStr.GetLocStr(3563) + ": " + CurrentRecord.DisplayName;
                    }
                    else
                    {
                        if (dc.eh != null)
                            dc.eh(this, false);

                        dc.labelSelectedLaser.Text = CurrentRecord.DisplayName;
                    }
                }
            }

            /// <summary>
            /// Linear search that returns the first record whose ConfigFileName equals fileName
            /// exactly, case included, or null when none does, as with an empty list.
            /// </summary>
            private BaseConfigRecord SearchForDeviceRecord(string fileName)
            {
                foreach (BaseConfigRecord record in this.pcFileList)
                {
                    if (record.ConfigFileName == fileName)
                        return record;
                }

                return null;
            }
        }

        internal sealed class PCIeLensSettings : BaseSettings
        {
            /// <summary>
            /// Record for the lens that was active on the device at the last read. CurrentRecord is
            /// compared with it to decide Invalid.
            /// </summary>
            LensConfigRecord originalRecord;
            LensConfigRecord currentRecord;
            /// <summary>
            /// Installed lens records shown in the tree, rebuilt by each device read.
            /// </summary>
            List<LensConfigRecord> pcFileList = new List<LensConfigRecord>();

            public PCIeLensSettings(DeviceConfigurator dc) : base(dc)
            {
            }

            /// <summary>
            /// Setting CurrentRecord recomputes Invalid with LensConfigRecord.Equals against
            /// originalRecord. Assigning a null value throws, because Equals is called on the new
            /// value.
            /// </summary>
            internal LensConfigRecord CurrentRecord
            {
                get { return this.currentRecord; }

                set
                {
                    this.currentRecord = value;

                    this.Invalid = !this.currentRecord.Equals(this.originalRecord);
                }
            }

            /// <summary>
            /// Once initialized, the cached pcFileList is shown again without touching the device.
            /// Otherwise the method resets the label and the source combo and starts the read on a
            /// separate thread, returning before the read finishes.
            /// </summary>
            internal override void GetDeviceSettings()
            {
                if (this.Initialized)
                {
                    DisplayList();
                    return;
                }

                // Without a device it returns before the thread is started, so no status is posted
                // and the tree keeps its current content.
                if (dc.Device == null)
                    return;

                dc.labelSelectedLens.Text = String.Empty;

                dc.comboBoxLensFileSource.Items.Clear();
                dc.comboBoxLensFileSource.Items.Add(LocStr.GetLocStr(3110));
                // The source list holds one entry, so the saved index is applied only when it is
                // within the list, and 0 is used when it points past the end of the list.
                if (dc.lastLensSource > dc.comboBoxLensFileSource.Items.Count - 1)
                    dc.comboBoxLensFileSource.SelectedIndex = 0;
                else
                    dc.comboBoxLensFileSource.SelectedIndex = dc.lastLensSource;

                System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(this.GetDeviceSettingsThread));

                // A foreground thread keeps the process alive until the read finishes, even if the
                // form closes first.
                thread.IsBackground = false;
                thread.Name = "GetDeviceSettingsThread";
                thread.Start();
            }

            /// <summary>
            /// Follows the same sequence as the laser read, using the installed deflection systems
            /// and the device's active lens. Unlike the laser read, a config-mode failure here is
            /// not logged.
            /// </summary>
            private void GetDeviceSettingsThread()
            {
                LECResponse result = LECResponse.LEC_SUCCESS;

                if (dc.Device == null)
                {
                    this.OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LEC_DEVICE_DOES_NOT_HAVE_THIS_CAPABILITY);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLensSettings.GetDeviceSettingsThread - Error: NoDevice");

                    return;
                }

                result = dc.Device.SetDeviceConfigMode(false);
                if (result != LECResponse.LEC_SUCCESS)
                {
                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    return;
                }

                this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LEC_SUCCESS);

                pcFileList.Clear();

                List<LensConfig> lensList = new List<LensConfig>();

                LECLibrary.Instance.GetInstalledDeflectionSystemList(ref lensList, false, true);

                // Each record stores the file name part of the lens's correction table path and
                // keeps the LensConfig as its parent, which SetDeviceSettings passes to
                // SetActiveLens.
                foreach (LensConfig lens in lensList)
                    pcFileList.Add(new LensConfigRecord(lens, LECFolderLocation.LEC_FOLDER_LENSES, Path.GetFileName(lens.CorrTablePath), lens.DisplayName));

                LensConfig deviceLens = null;

                result = dc.Device.GetActiveLens(ref deviceLens);
                if (result != LECResponse.LEC_SUCCESS)
                {
                    // On failure the device is disconnected before the error status is posted, and
                    // originalRecord keeps its previous value.
                    dc.DisconnectDevice();

                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLensSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(result));

                    return;
                }

                // The device's CorrTablePath is passed as reported, and SearchForDeviceRecord
                // compares it exactly with each record's CorrFileName. When nothing matches,
                // originalRecord becomes the placeholder with an empty file name.
                LensConfigRecord deviceRecord = SearchForDeviceRecord(deviceLens.CorrTablePath);

                if (deviceRecord != null)
                {
                    // As for lasers, the suffix goes on the list entry before the clone is taken,
                    // so both show it.
                    deviceRecord.DisplayName += " " + LocStr.GetLocStr(3107);
                    this.originalRecord = deviceRecord.Clone();
                }
                else
                    this.originalRecord = new LensConfigRecord(null, LECFolderLocation.LEC_FOLDER_DEVICE, "", LocStr.GetLocStr(3467));

                // Posted before DisconnectDevice. On success UpdateUI fills the lens tree and
                // selects originalRecord, which must already be assigned at that point.
                this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                dc.DisconnectDevice();
            }

            /// <summary>
            /// Set the Device settings for this category
            /// </summary>
            internal override LECResponse SetDeviceSettings()
            {
                // Same write path as the laser category, with one progress line written before
                // SetActiveLens instead of two.
                try
                {
                    // An unchanged selection returns success without contacting the device.
                    if (!this.Invalid)
                        return LECResponse.LEC_SUCCESS;

                    this.OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.LEC_SUCCESS);

                    LECResponse result = dc.Device.SetDeviceConfigMode(false);
                    if (result != LECResponse.LEC_SUCCESS)
                    {
                        this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                        UpdateOutputWindow(false, LocStr.GetLocStr(3567) + " : " + result.ToString(), Color.Red, true);

                        LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLensSettings.SetDeviceSettings - Error1: " + Convert.ToString(result));

                        return result;
                    }

                    UpdateOutputWindow(false, LocStr.GetLocStr(3462), Color.Black, true);

                    // The as cast passes null when the record's parent is not a LensConfig.
                    result = dc.Device.SetActiveLens(this.CurrentRecord.ParentObject as LensConfig);
                    if (result != LECResponse.LEC_SUCCESS)
                    {
                        dc.DisconnectDevice();

                        this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);

                        UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);

                        LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLensSettings.SetDeviceSettings - Error3: " + Convert.ToString(result));

                        return result;
                    }

                    this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.LEC_SUCCESS);

                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);

                    dc.DisconnectDevice();

                    // Cleared so that the next GetDeviceSettings skips its Initialized shortcut
                    // and reads the new active lens from the device.
                    this.Initialized = false;
                    this.Invalid = false;

                    return LECResponse.LEC_SUCCESS;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged, shown in a dialog and reported as LEC_ERROR, the same
                    // as in the laser category.
                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.PCIeLensSettings.SetDeviceSettings - EXCEPTION -" + ex.Message);

                    taskdialog.Show(IntPtr.Zero, "SetDeviceSettings", LocStr.GetLocStr(4363), ex.Message + "\r\n\r\n" + ex.InnerException,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return LECResponse.LEC_ERROR;
                }
            }

            /// <summary>
            /// Same marshalling as the laser category: updates are dropped without a parent form
            /// handle, and posted with BeginInvoke when called off the UI thread.
            /// </summary>
            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null)
                    return;
                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    object[] parms = new object[] { sender, programStatus, resultCode };

                    dc.BeginInvoke(new UIEventHandler(UpdateUI), parms);
                }
                else
                    this.UpdateUI(this, programStatus, resultCode);
            }

            /// <summary>
            /// Lens-tree counterpart of the laser UpdateUI. It handles the same status steps and
            /// touches the same controls, except that it uses the lens tree and the lens file
            /// source combo.
            /// </summary>
            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                TreeNode tn = null;

                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:

                        dc.treeViewLensList.BeginUpdate();
                        dc.treeViewLensList.Nodes.Clear();
                        dc.treeViewLensList.ImageList = dc.imageList;

                        // No device disables the other categories and the lens source, but leaves
                        // the device combo usable.
                        dc.ControlCategoryState(false);

                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.comboBoxLensFileSource.Enabled = false;

                        tn = new TreeNode(LocStr.GetLocStr(2131));
                        tn.ImageIndex = dc.GetErrorImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        dc.treeViewLensList.Nodes.Add(tn);

                        dc.treeViewLensList.EndUpdate();

                        break;

                    case ProgramStatus.GetSettingsFromDevice:

                        dc.Cursor = Cursors.WaitCursor;

                        dc.treeViewLensList.BeginUpdate();
                        dc.treeViewLensList.Nodes.Clear();
                        dc.treeViewLensList.ImageList = dc.imageList;

                        dc.comboBoxCurrentDevice.Enabled = false;
                        dc.comboBoxLensFileSource.Enabled = false;

                        tn = new TreeNode(LocStr.GetLocStr(2285));
                        tn.ImageIndex = dc.GetHourglassImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        dc.treeViewLensList.Nodes.Add(tn);

                        dc.treeViewLensList.EndUpdate();

                        break;

                    case ProgramStatus.GetSettingsComplete:

                        dc.ControlCategoryState(true);

                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.comboBoxLensFileSource.Enabled = true;

                        // A success code here means originalRecord has been set by the worker
                        // before the post.
                        if (resultCode == LECResponse.LEC_SUCCESS)
                        {
                            dc.treeViewLensList.ImageList = dc.imageList;

                            this.Initialized = true;

                            DisplayList();

                            // Assigning originalRecord makes the setter compare it with itself,
                            // which clears Invalid for a reflexive Equals. The label then shows
                            // the name without a prefix.
                            this.CurrentRecord = this.originalRecord;

                            dc.labelSelectedLens.Text = CurrentRecord.DisplayName;
                        }
                        else
                        {
                            dc.treeViewLensList.BeginUpdate();
                            dc.treeViewLensList.Nodes.Clear();
                            dc.treeViewLensList.ImageList = dc.imageList;

                            tn = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                            tn.ImageIndex = dc.GetErrorImageIndex();
                            tn.SelectedImageIndex = tn.ImageIndex;
                            dc.treeViewLensList.Nodes.Add(tn);

                            dc.treeViewLensList.EndUpdate();
                        }

                        dc.Cursor = Cursors.Default;

                        break;

                    case ProgramStatus.SetSettingsOnDevice:

                        dc.Cursor = Cursors.WaitCursor;

                        break;

                    case ProgramStatus.SetSettingsComplete:

                        // A successful write leaves the lens tree unchanged, and only a failure
                        // replaces it with an error node.
                        if (resultCode != LECResponse.LEC_SUCCESS)
                        {
                            dc.treeViewLensList.BeginUpdate();
                            dc.treeViewLensList.Nodes.Clear();
                            dc.treeViewLensList.ImageList = dc.imageList;

                            tn = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                            tn.ImageIndex = dc.GetErrorImageIndex();
                            tn.SelectedImageIndex = tn.ImageIndex;
                            dc.treeViewLensList.Nodes.Add(tn);

                            dc.treeViewLensList.EndUpdate();
                        }

                        dc.Cursor = Cursors.Default;

                        break;
                }
            }

            /// <summary>
            /// Rebuilds the lens tree from pcFileList. An empty list gives one error node with a
            /// null Tag, and each record node carries its record and is owned by this category.
            /// </summary>
            private void DisplayList()
            {
                dc.treeViewLensList.BeginUpdate();
                dc.treeViewLensList.Nodes.Clear();

                TreeNode tn = null;

                if (this.pcFileList.Count == 0)
                {
                    tn = new TreeNode(LocStr.GetLocStr(2972));
                    tn.ImageIndex = dc.GetErrorImageIndex();
                    tn.SelectedImageIndex = tn.ImageIndex;
                    tn.Tag = null;
                    dc.treeViewLensList.Nodes.Add(tn);
                }
                else
                {
                    foreach (LensConfigRecord record in this.pcFileList)
                    {
                        tn = new TreeNode(record.DisplayName);
                        tn.ImageIndex = dc.GetLensImageIndex();
                        tn.SelectedImageIndex = tn.ImageIndex;
                        record.SettingsOwner = this;
                        tn.Tag = record;
                        dc.treeViewLensList.Nodes.Add(tn);
                    }
                }

                dc.treeViewLensList.EndUpdate();
            }

            /// <summary>
            /// Same selection logic as the laser category, using the lens tree, LEC_FOLDER_LENSES
            /// and the lens label. CurrentRecord is set first, so Invalid is already updated when
            /// dc.eh runs.
            /// </summary>
            internal override void OnPropertyChange()
            {
                if (dc.treeViewLensList.SelectedNode == null)
                    return;

                if (dc.treeViewLensList.SelectedNode != null && dc.treeViewLensList.SelectedNode.Tag is LensConfigRecord)
                {
                    LensConfigRecord selectedRecord = dc.treeViewLensList.SelectedNode.Tag as LensConfigRecord;

                    this.CurrentRecord = selectedRecord;

                    // The change test compares ConfigFileName, while the device match in
                    // SearchForDeviceRecord uses CorrFileName.
                    if (!selectedRecord.ConfigFileName.Equals(this.originalRecord.ConfigFileName))
                    {
                        if (dc.eh != null)
                            dc.eh(this, true);

                        if (selectedRecord.Location == LECFolderLocation.LEC_FOLDER_LENSES)
                            dc.labelSelectedLens.Text = LocStr.GetLocStr(3566) + ": " + CurrentRecord.DisplayName;
                        else if (dc.deleteFile)
                            dc.labelSelectedLens.Text = LocStr.GetLocStr(84) + ": " + CurrentRecord.DisplayName;
                        else
                            dc.labelSelectedLens.Text = LocStr.GetLocStr(3563) + ": " + CurrentRecord.DisplayName;
                    }
                    else
                    {
                        if (dc.eh != null)
                            dc.eh(this, false);

                        dc.labelSelectedLens.Text = CurrentRecord.DisplayName;
                    }
                }
            }

            /// <summary>
            /// Returns the first record whose CorrFileName equals the given string exactly, or null
            /// when none does.
            /// </summary>
            private LensConfigRecord SearchForDeviceRecord(string fileName)
            {
                foreach (LensConfigRecord record in this.pcFileList)
                {
                    if (record.CorrFileName == fileName)
                        return record;
                }

                return null;
            }
        }

        internal sealed partial class EVRARIACalibrationSettings : BaseSettings
        {
            /// <summary>
            /// Calibration values as read from the device. The CurrentRecord setter compares the
            /// current record against this one to set Invalid.
            /// </summary>
            CalibrationRecord originalRecord;
            CalibrationRecord currentRecord;

            public EVRARIACalibrationSettings(DeviceConfigurator dc) : base(dc)
            {
            }

            /// <summary>
            /// Setting CurrentRecord recomputes Invalid from CalibrationRecord.Equals against
            /// originalRecord. A null value throws.
            /// </summary>
            internal CalibrationRecord CurrentRecord
            {
                get { return this.currentRecord; }

                set
                {
                    this.currentRecord = value;

                    this.Invalid = !this.currentRecord.Equals(this.originalRecord);
                }
            }

            /// <summary>
            /// When the calibration has already been read, the method only posts a successful
            /// completion again. Otherwise it reads on a foreground thread and returns at once.
            /// </summary>
            internal override void GetDeviceSettings()
            {
                if (this.Initialized)
                {
                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.LEC_SUCCESS);
                    return;
                }

                System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(this.GetDeviceSettingsThread));

                thread.IsBackground = false;
                thread.Name = "GetDeviceSettingsThread";
                thread.Start();
            }

            /// <summary>
            /// Unlike the laser and lens reads, GetSettingsFromDevice is posted before config mode
            /// is set, and the no-device exit is not logged.
            /// </summary>
            private void GetDeviceSettingsThread()
            {
                LECResponse result = LECResponse.LEC_SUCCESS;

                if (dc.Device == null)
                {
                    this.OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LEC_DEVICE_DOES_NOT_HAVE_THIS_CAPABILITY);
                    return;
                }

                this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LEC_SUCCESS);

                result = dc.Device.SetDeviceConfigMode(false);
                if (result != LECResponse.LEC_SUCCESS)
                {
                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.EVRARIACalibrationSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(result));

                    return;
                }

                // Loads the calibration from the device. The offsets, gains and rotation are read
                // from dc.Device properties only after this call succeeds.
                result = dc.Device.GetEVRARIACalibrationSettings();
                if (result != LECResponse.LEC_SUCCESS)
                {
                    this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

                    UpdateOutputWindow(false, LocStr.GetLocStr(3998) + " : " + result.ToString(), Color.Red, true);

                    LECLibrary.Instance.Log(LoggingFlag.DEBUG, "DeviceConfigurator.EVRARIACalibrationSettings.GetDeviceSettingsThread - Error: " + Convert.ToString(result));

                    // On this failure the device is disconnected after the error has been reported
                    // to the output window and the log.
                    dc.DisconnectDevice();

                    return;
                }

                // The backing field is assigned directly, bypassing the CurrentRecord setter, so
                // Invalid is not recomputed here. originalRecord becomes a clone, so later changes
                // to the current record can be compared against it.
                this.currentRecord = new CalibrationRecord(dc.Device.FriendlyName, dc.Device.XOffset, dc.Device.YOffset, dc.Device.XGain, dc.Device.YGain, dc.Device.Rotation);
                this.originalRecord = this.currentRecord.Clone();
                // Initialized is set on the worker thread before the completion status is posted,
                // so a later GetDeviceSettings takes the shortcut.
                this.Initialized = true;

                this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.LEC_SUCCESS);

                dc.DisconnectDevice();
            }
        }
    }
}
