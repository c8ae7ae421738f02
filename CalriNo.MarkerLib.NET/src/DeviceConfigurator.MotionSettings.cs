/*
 * Lets the user choose which lens, motion or laser configuration record a connected device should
 * use, listing records found on the PC and on the device in tree views. Device reads run on a
 * separate foreground thread. The thread reports progress as status values (no device, fetching,
 * fetch complete, writing, write complete), which are marshalled to the UI thread, where UpdateUI
 * turns them into tree, combo box and cursor changes. For motions, originalRecord holds the record
 * the device reported as active, and CurrentRecord holds the user's pick; the CurrentRecord setter
 * raises Invalid when the two differ, and SetDeviceSettings writes to the device only while
 * Invalid is set. A successful write clears Initialized, so the next GetDeviceSettings rereads the
 * device instead of redrawing the cached lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    public sealed partial class DeviceConfigurator : UserControl
    {

        internal sealed partial class LensSettings : BaseSettings
        {
            /// <summary>
            /// Applies one lens read or write status to the lens tree, the combo boxes and the
            /// cursor, and touches these controls directly. Every failure replaces the whole tree
            /// with a single error node whose text is a localized prefix, a colon and the result
            /// code's enum name, for example the prefix followed by ": CommunicationError".
            /// </summary>
            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                TreeNode NodeItem = null;

                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:
                        {
                            // BeginUpdate suspends redrawing until the matching EndUpdate, so
                            // clearing the tree and adding the placeholder node appear as one
                            // change.
                            dc.treeViewLensList.BeginUpdate();
                            dc.treeViewLensList.Nodes.Clear();
                            dc.treeViewLensList.ImageList = dc.imageList;
                            // With no device, the category controls and the file-source combo are
                            // disabled, but the device picker stays enabled so the user can pick
                            // another device.
                            dc.ControlCategoryState(false);
                            dc.comboBoxCurrentDevice.Enabled = true;
                            dc.comboBoxLensFileSource.Enabled = false;
                            NodeItem = null;
                            NodeItem = new TreeNode(LocStr.GetLocStr(2131));
                            NodeItem.ImageIndex = dc.GetErrorImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            dc.treeViewLensList.Nodes.Add(NodeItem);
                            dc.treeViewLensList.EndUpdate();
                            break;
                        }
                    case ProgramStatus.GetSettingsFromDevice:
                        {
                            // The wait cursor stays until a GetSettingsComplete status resets it.
                            // Both combo boxes are disabled so the device and file source cannot
                            // change during a read.
                            dc.Cursor = Cursors.WaitCursor;
                            dc.treeViewLensList.BeginUpdate();
                            dc.treeViewLensList.Nodes.Clear();
                            dc.treeViewLensList.ImageList = dc.imageList;
                            dc.comboBoxCurrentDevice.Enabled = false;
                            dc.comboBoxLensFileSource.Enabled = false;
                            NodeItem = null;
                            NodeItem = new TreeNode(LocStr.GetLocStr(2285));
                            NodeItem.ImageIndex = dc.GetHourglassImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            dc.treeViewLensList.Nodes.Add(NodeItem);
                            dc.treeViewLensList.EndUpdate();
                            break;
                        }
                    case ProgramStatus.GetSettingsComplete:
                        {
                            dc.ControlCategoryState(true);
                            dc.comboBoxCurrentDevice.Enabled = true;
                            dc.comboBoxLensFileSource.Enabled = true;
                            // Only the enum's zero value counts as success here; any other code
                            // leaves the lists hidden and shows an error node instead.
                            if (resultCode == 0)
                            {
                                dc.treeViewLensList.ImageList = dc.imageList;
                                // Marks the lists as loaded, rebuilds the tree, then puts the
                                // selection back on the device's active record.
                                Initialized = true;
                                DisplayList();
                                CurrentRecord = originalRecord;
                                dc.labelSelectedLens.Text = CurrentRecord.DisplayName;
                            }
                            else
                            {
                                dc.treeViewLensList.BeginUpdate();
                                dc.treeViewLensList.Nodes.Clear();
                                dc.treeViewLensList.ImageList = dc.imageList;
                                NodeItem = null;
                                NodeItem = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                                NodeItem.ImageIndex = dc.GetErrorImageIndex();
                                NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                                dc.treeViewLensList.Nodes.Add(NodeItem);
                                dc.treeViewLensList.EndUpdate();
                            }
                            dc.Cursor = Cursors.Default;
                            break;
                        }
                    // Starting a write only changes the cursor; the tree keeps its nodes while the
                    // write runs.
                    case ProgramStatus.SetSettingsOnDevice:
                        {
                            dc.Cursor = Cursors.WaitCursor;
                            break;
                        }
                    case ProgramStatus.SetSettingsComplete:
                        {
                            // A successful write leaves the tree as it is; only a non-zero result
                            // replaces it with an error node.
                            if (resultCode != 0)
                            {
                                dc.treeViewLensList.BeginUpdate();
                                dc.treeViewLensList.Nodes.Clear();
                                dc.treeViewLensList.ImageList = dc.imageList;
                                NodeItem = null;
                                NodeItem = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                                NodeItem.ImageIndex = dc.GetErrorImageIndex();
                                NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                                dc.treeViewLensList.Nodes.Add(NodeItem);
                                dc.treeViewLensList.EndUpdate();
                            }
                            // The cursor is reset on both outcomes, ending the wait state set by
                            // SetSettingsOnDevice.
                            dc.Cursor = Cursors.Default;
                            break;
                        }
                }
            }

            /// <summary>
            /// Rebuilds the lens tree from the PC list when the file-source combo is at index 0,
            /// and from the device list at any other index. Each record node stores its record in
            /// Tag and gets this object as SettingsOwner. An empty list gives a single error node
            /// with a null Tag.
            /// </summary>
            private void DisplayList()
            {
                dc.treeViewLensList.BeginUpdate();
                dc.treeViewLensList.Nodes.Clear();
                TreeNode NodeItem = null;

                if (dc.comboBoxLensFileSource.SelectedIndex == 0)
                {
                    if (pcFileList.Count == 0)
                    {
                        NodeItem = null;
                        NodeItem = new TreeNode(LocStr.GetLocStr(2972));
                        NodeItem.ImageIndex = dc.GetErrorImageIndex();
                        NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                        NodeItem.Tag = null;
                        dc.treeViewLensList.Nodes.Add(NodeItem);
                    }
                    else
                    {
                        foreach (LensConfigRecord lensConfigRec in pcFileList)
                        {
                            NodeItem = null;
                            NodeItem = new TreeNode(lensConfigRec.DisplayName);
                            NodeItem.ImageIndex = dc.GetLensImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            lensConfigRec.SettingsOwner = this;
                            NodeItem.Tag = lensConfigRec;
                            dc.treeViewLensList.Nodes.Add(NodeItem);
                        }
                    }
                }
                else
                {
                    if (deviceFileList.Count == 0)
                    {
                        NodeItem = null;
                        NodeItem = new TreeNode(LocStr.GetLocStr(2972));
                        NodeItem.ImageIndex = dc.GetErrorImageIndex();
                        NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                        NodeItem.Tag = null;
                        dc.treeViewLensList.Nodes.Add(NodeItem);
                    }
                    else
                    {
                        foreach (LensConfigRecord lensConfigRec in deviceFileList)
                        {
                            NodeItem = null;
                            NodeItem = new TreeNode(lensConfigRec.DisplayName);
                            NodeItem.ImageIndex = dc.GetLensImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            lensConfigRec.SettingsOwner = this;
                            NodeItem.Tag = lensConfigRec;
                            dc.treeViewLensList.Nodes.Add(NodeItem);
                        }
                    }
                }
                dc.treeViewLensList.EndUpdate();
            }

            /// <summary>
            /// Makes the selected node's record the current lens and tells dc.eh whether it differs
            /// from the device's active record. The comparison uses ConfigFileName alone. When the
            /// file differs, the label gets a localized prefix chosen by location and
            /// dc.deleteFile; when it matches, the label shows just the display name.
            /// </summary>
            internal override void OnPropertyChange()
            {
                if (dc.treeViewLensList.SelectedNode == null)
                    return;

                // The empty-list error node has a null Tag, so it fails this test and leaves
                // CurrentRecord unchanged.
                if ((dc.treeViewLensList.SelectedNode != null) && (dc.treeViewLensList.SelectedNode.Tag is LensConfigRecord))
                {
                    LensConfigRecord newRecord = dc.treeViewLensList.SelectedNode.Tag as LensConfigRecord;
                    CurrentRecord = newRecord;
                    if (!newRecord.ConfigFileName.Equals(originalRecord.ConfigFileName))
                    {
                        if (dc.eh != null)
                            dc.eh(this, true);

                        // A Sierra location decides the prefix before dc.deleteFile is looked at.
                        if (newRecord.Location == LECFolderLocation.Sierra)
                        {
                            dc.labelSelectedLens.Text = LocStr.GetLocStr(3566) + ": " + CurrentRecord.DisplayName;
                            return;
                        }
                        else
                        {
                            if (dc.deleteFile == true)
                            {
                                dc.labelSelectedLens.Text = LocStr.GetLocStr(84) + ": " + CurrentRecord.DisplayName;
                                return;
                            }
                            else
                            {
                                dc.labelSelectedLens.Text = LocStr.GetLocStr(3563) + ": " + CurrentRecord.DisplayName;
                                return;
                            }
                        }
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
            /// Scans the device list in order and returns the first record whose CorrFileName
            /// equals fileName under string ==, which is ordinal and case-sensitive. Returns null
            /// when nothing matches, including when the list is empty.
            /// </summary>
            private LensConfigRecord SearchForDeviceRecord(string fileName)
            {
                foreach (LensConfigRecord deviceRecord in deviceFileList)
                {
                    if (deviceRecord.CorrFileName == fileName)
                    {
                        return deviceRecord;
                    }
                }
                return null;
            }

            /// <summary>
            /// True when any device-list record has the same OriginalDisplayName as CurrentRecord,
            /// compared with Equals; an empty device list gives false.
            /// </summary>
            private bool FileExistsOnDevice()
            {
                foreach (LensConfigRecord deviceRecord in deviceFileList)
                {
                    if (deviceRecord.OriginalDisplayName.Equals(CurrentRecord.OriginalDisplayName))
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Motion-profile settings page. It lists the motion configurations installed on the PC and
        /// on the device, records which one the device has active, and writes the user's choice
        /// back with SetActiveMotion. The worker thread refills pcFileList and deviceFileList on
        /// each read, and DisplayList shows them on the UI thread.
        /// </summary>
        internal sealed class MotionSettings : BaseSettings
        {
            /// <summary>
            /// The record the device reported as active at the last read. If the active motion was
            /// missing from the device list, this is a placeholder with no parent config.
            /// OnPropertyChange compares file names against it, and the CurrentRecord setter
            /// compares records against it.
            /// </summary>
            private BaseConfigRecord originalRecord;
            /// <summary>
            /// Backing field; assign through CurrentRecord so that Invalid is recomputed.
            /// </summary>
            private BaseConfigRecord currentRecord;
            private List<BaseConfigRecord> pcFileList = new List<BaseConfigRecord>();
            private List<BaseConfigRecord> deviceFileList = new List<BaseConfigRecord>();

            public MotionSettings(DeviceConfigurator dc) : base(dc) { }

            /// <summary>
            /// The setter recomputes Invalid, which SetDeviceSettings checks to decide whether a
            /// write is needed. The setter calls Equals on the new value, so the value assigned
            /// must not be null.
            /// </summary>
            internal BaseConfigRecord CurrentRecord
            {
                get
                {
                    return currentRecord;
                }
                set
                {
                    currentRecord = value;
                    Invalid = !currentRecord.Equals(originalRecord);
                }
            }

            /// <summary>
            /// After a successful read, Initialized is true and this call only redraws the cached
            /// lists. Otherwise it clears the label and gives the file-source combo its single
            /// localized entry at index 0, which makes DisplayList use the PC list. It then starts
            /// the device read on a new thread. IsBackground false makes that a foreground thread,
            /// so the process keeps running until the read ends.
            /// </summary>
            internal override void GetDeviceSettings()
            {
                // Never update UI outside the main thread. Failure to do so
                // can result in lockups.
                if (Initialized)
                {
                    DisplayList();
                    return;
                }
                dc.labelSelectedMotion.Text = string.Empty;
                dc.comboBoxMotionFileSource.Items.Clear();
                dc.comboBoxMotionFileSource.Items.Add(LocStr.GetLocStr(3112));
                dc.comboBoxMotionFileSource.SelectedIndex = 0;
                Thread ctThread = new Thread(GetDeviceSettingsThread);
                ctThread.IsBackground = false;
                ctThread.Name = "GetDeviceSettingsThread";
                ctThread.Start();
            }

            /// <summary>
            /// Runs off the UI thread and reports every outcome through OnStatusChange, never
            /// touching controls itself. Order of steps: check the device, call
            /// SetDeviceConfigMode(false), announce the fetch, rebuild the PC list from the
            /// library, read the device list, then read the active motion and derive
            /// originalRecord. Every path after the device-list read calls dc.DisconnectDevice.
            /// </summary>
            private void GetDeviceSettingsThread()
            {
                if (dc.Device == null)
                {
                    // No GetSettingsComplete is sent on this path, so Initialized stays false and
                    // the next GetDeviceSettings call tries the read again.
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.DeviceNotConnected);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.GetDeviceSettingsThread - Error: NoDevice");
                    return;
                }

                LECResponse ret;
                ret = dc.Device.SetDeviceConfigMode(false);
                if (ret != LECResponse.Success)
                {
                    // A failed SetDeviceConfigMode is reported as a completed read with that code,
                    // which shows the error node, re-enables the controls and resets the cursor.
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, ret);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(ret));
                    return;
                }

                // From here the tree shows the hourglass fetching node until a completion status
                // arrives.
                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Success);

                // Get PC file list
                pcFileList.Clear();
                // Both lists are cleared on each read, so a repeated read does not append its
                // records after those of an earlier read.
                deviceFileList.Clear();
                List<MotionConfig> configList = new List<MotionConfig>();
                LECLibrary.Instance.GetInstalledMotionList(ref configList, false, true);
                foreach (MotionConfig motionConfig in configList)
                {
                    // Each PC record gets the BelvevoDefaults location, the file-name part of the
                    // config's path (dir\a.cfg gives a.cfg), and the display name for both name
                    // arguments.
                    BaseConfigRecord newRecord = new BaseConfigRecord(motionConfig, LECFolderLocation.BelvevoDefaults, System.IO.Path.GetFileName(motionConfig.CurrentFilePath),
                        motionConfig.DisplayName, motionConfig.DisplayName);
                    pcFileList.Add(newRecord);
                }

                // Get and parse our device's current file list.
                ret = dc.Device.GetInstalledMotionList(ref deviceFileList);
                // InvalidFile from the device listing is handled like Success: the active motion
                // is still read, and the completion status carries InvalidFile as its result code.
                switch (ret)
                {
                    case LECResponse.Success:
                    case LECResponse.InvalidFile:
                        {
                            MotionConfig activeMotion = null;
                            // If the active motion cannot be read, the device is disconnected
                            // first and then the failure is reported as a completed read.
                            ret = dc.Device.GetActiveMotion(ref activeMotion);
                            if (ret != LECResponse.Success)
                            {
                                dc.DisconnectDevice();
                                OnStatusChange(this, ProgramStatus.GetSettingsComplete, ret);
                                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.GetDeviceSettingsThread - Error3: " + Convert.ToString(ret));
                                return;
                            }

                            // Finds the active motion in the device list by comparing each
                            // record's ConfigFileName with the active motion's CurrentFilePath.
                            BaseConfigRecord compareRecord = SearchForDeviceRecord(activeMotion.CurrentFilePath);
                            Boolean newRecord = false;
                            if (compareRecord == null) // Motion file not on device
                            {
                                // The placeholder has no parent config, the BinDirectory location,
                                // an empty file name and one localized string for both names.
                                compareRecord = new BaseConfigRecord(null, LECFolderLocation.BinDirectory, "", LocStr.GetLocStr(3467), LocStr.GetLocStr(3467));
                                newRecord = true;
                            }
                            else
                            {
                                // This changes the matching device-list record's own DisplayName,
                                // so the tree shows the suffix too. For example, a record named A
                                // becomes "A" plus a space and the localized suffix.
                                compareRecord.DisplayName = compareRecord.DisplayName + " " + LocStr.GetLocStr(3107);
                            }
                            // The placeholder is stored as it is; a device record that was found
                            // is stored as its Clone.
                            originalRecord = (newRecord == true) ? compareRecord : compareRecord.Clone();

                            // The result passed on here is Success or InvalidFile, the two cases
                            // that reach this branch.
                            OnStatusChange(this, ProgramStatus.GetSettingsComplete, ret);
                            dc.DisconnectDevice();
                            break;
                        }
                    // Any other listing result ends the read: disconnect, then report the code as
                    // a failed completion.
                    default:
                        {
                            dc.DisconnectDevice();
                            OnStatusChange(this, ProgramStatus.GetSettingsComplete, ret);
                            LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(ret));
                            break;
                        }
                }

            }

            /// <summary>
            /// Writes CurrentRecord's motion to the device as the active motion and returns the
            /// outcome. Returns Success at once when Invalid is false, so nothing is sent when the
            /// choice already matches the device. Three error codes are logged and shown but
            /// returned as Success. Any other failure is returned as it is. An exception is logged,
            /// shown in a task dialog and returned as Failure.
            /// </summary>
            internal override LECResponse SetDeviceSettings()
            {
                try
                {
                    if (Invalid == false)
                    {
                        return LECResponse.Success;
                    }
                    // Every path below that does not throw sends SetSettingsComplete, which resets
                    // this wait cursor.
                    OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Success);
                    LECResponse ret;
                    ret = dc.Device.SetDeviceConfigMode(false);
                    if (ret != LECResponse.Success)
                    {
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, ret);
                        UpdateOutputWindow(false, LocStr.GetLocStr(3567) + " : " + ret.ToString(), Color.Red, true);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - Error1: " + Convert.ToString(ret));
                        return ret;
                    }

                    // Reads the record's ParentObject as a MotionConfig; only a motion whose
                    // SupportedOnDevice is true is sent to the device.
                    MotionConfig motionRecord = CurrentRecord.ParentObject as MotionConfig;
                    // If the motion is not supported, ret still holds Success from
                    // SetDeviceConfigMode, so the default branch below reports a successful write.
                    if (motionRecord.SupportedOnDevice())
                    {
                        UpdateOutputWindow(false, LocStr.GetLocStr(4395), Color.Black, true);
                        UpdateOutputWindow(false, LocStr.GetLocStr(4394), Color.Black, true);

                        ret = dc.Device.SetActiveMotion(motionRecord);
                    }

                    // Disconnect.
                    dc.DisconnectDevice();

                    // The device is already disconnected whatever ret holds; the switch only
                    // decides what to report and what to return.
                    switch (ret)
                    {
                        // This case and the next two show the error in the tree and the output
                        // window, yet return Success so the caller treats the write as done; they
                        // leave Invalid and Initialized unchanged.
                        case LECResponse.MotorCommunicationFailure:
                            {
                                OnStatusChange(this, ProgramStatus.SetSettingsComplete, ret);
                                UpdateOutputWindow(false, LocStr.GetLocStr(4396), Color.Black, true);
                                UpdateOutputWindow(false, LocStr.GetLocStr(4397) + " : " + ret.ToString(), Color.Red, true);
                                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - Motion communication failure: " + Convert.ToString(ret));
                                return LECResponse.Success; // We'll ignore this error.
                            }
                        case LECResponse.CommunicationError:
                            {
                                OnStatusChange(this, ProgramStatus.SetSettingsComplete, ret);
                                UpdateOutputWindow(false, LocStr.GetLocStr(4396), Color.Black, true);
                                UpdateOutputWindow(false, LocStr.GetLocStr(4397) + " : " + ret.ToString(), Color.Red, true);
                                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - Motion communication failure: " + Convert.ToString(ret));
                                return LECResponse.Success; // We'll ignore this error.
                            }
                        case LECResponse.CommandNotSupported:
                            {
                                OnStatusChange(this, ProgramStatus.SetSettingsComplete, ret);
                                UpdateOutputWindow(false, LocStr.GetLocStr(4396), Color.Black, true);
                                UpdateOutputWindow(false, LocStr.GetLocStr(2368) + " : " + ret.ToString(), Color.Red, true);
                                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - Motor control not supported: " + Convert.ToString(ret));
                                return LECResponse.Success; // We'll ignore this error.
                            }
                        default:
                            {
                                // Value set on device.
                                if (ret != LECResponse.Success)
                                {
                                    // Any other non-Success code is returned to the caller after
                                    // the error node and a red output line are shown.
                                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, ret);
                                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + ret.ToString(), Color.Red, true);
                                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - Error2: " + Convert.ToString(ret));
                                    return ret;
                                }
                                else
                                {
                                    // On success, Invalid is cleared and Initialized reset, so the
                                    // next GetDeviceSettings rereads the device and rebuilds
                                    // originalRecord from the newly active motion.
                                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Success);
                                    UpdateOutputWindow(false, LocStr.GetLocStr(4396), Color.Black, true);
                                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                                    Invalid = false;
                                    Initialized = false;
                                    return LECResponse.Success;
                                }
                            }
                    }
                }
                catch (Exception exception)
                {
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.MotionSettings.SetDeviceSettings - EXCEPTION -" + exception.Message);
                    // The dialog has IntPtr.Zero as its owner and shows the message followed by
                    // the inner exception, joined by string concatenation, so a missing inner
                    // exception adds empty text.
                    taskdialog.Show(IntPtr.Zero, "SetDeviceSettings", LocStr.GetLocStr(4363), exception.Message + "\r\n\r\n" + exception.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return LECResponse.Failure;
                }
            }

            /// <summary>
            /// Sends a status to UpdateUI on the UI thread. A status is dropped when the control
            /// has no parent form or the form's handle is not created yet. From another thread it
            /// queues UpdateUI with BeginInvoke and returns at once, so the worker carries on
            /// before the UI has changed. On the UI thread it calls UpdateUI directly.
            /// </summary>
            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null)
                    return;

                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                    return;
                }
                UpdateUI(this, programStatus, resultCode); // Delegate on main thread.
            }

            /// <summary>
            /// Applies one motion read or write status to the motion tree, the combo boxes and the
            /// cursor, in the same way as the lens version.
            /// </summary>
            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                TreeNode NodeItem = null;

                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:
                        {
                            dc.treeViewMotionList.BeginUpdate();
                            dc.treeViewMotionList.Nodes.Clear();
                            dc.treeViewMotionList.ImageList = dc.imageList;
                            dc.ControlCategoryState(false);
                            dc.comboBoxCurrentDevice.Enabled = true;
                            dc.comboBoxMotionFileSource.Enabled = false;
                            NodeItem = null;
                            NodeItem = new TreeNode(LocStr.GetLocStr(2131));
                            NodeItem.ImageIndex = dc.GetErrorImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            dc.treeViewMotionList.Nodes.Add(NodeItem);
                            dc.treeViewMotionList.EndUpdate();
                            break;
                        }
                    case ProgramStatus.GetSettingsFromDevice:
                        {
                            dc.Cursor = Cursors.WaitCursor;
                            dc.treeViewMotionList.BeginUpdate();
                            dc.treeViewMotionList.Nodes.Clear();
                            dc.treeViewMotionList.ImageList = dc.imageList;
                            dc.comboBoxCurrentDevice.Enabled = false;
                            dc.comboBoxMotionFileSource.Enabled = false;
                            NodeItem = null;
                            NodeItem = new TreeNode(LocStr.GetLocStr(2285));
                            NodeItem.ImageIndex = dc.GetHourglassImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            dc.treeViewMotionList.Nodes.Add(NodeItem);
                            dc.treeViewMotionList.EndUpdate();
                            break;
                        }
                    case ProgramStatus.GetSettingsComplete:
                        {
                            dc.ControlCategoryState(true);
                            dc.comboBoxCurrentDevice.Enabled = true;
                            dc.comboBoxMotionFileSource.Enabled = true;
                            // Only the enum's zero value counts as success; any other completion
                            // code, including a non-zero listing result the worker let through,
                            // shows an error node.
                            if (resultCode == 0)
                            {
                                dc.treeViewMotionList.ImageList = dc.imageList;
                                // Initialized is set before the redraw, so later GetDeviceSettings
                                // calls reuse these lists. Setting CurrentRecord to originalRecord
                                // then recomputes Invalid against the record just read.
                                Initialized = true;
                                DisplayList();
                                CurrentRecord = originalRecord;
                                dc.labelSelectedMotion.Text = CurrentRecord.DisplayName;
                            }
                            else
                            {
                                dc.treeViewMotionList.BeginUpdate();
                                dc.treeViewMotionList.Nodes.Clear();
                                dc.treeViewMotionList.ImageList = dc.imageList;
                                NodeItem = null;
                                NodeItem = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                                NodeItem.ImageIndex = dc.GetErrorImageIndex();
                                NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                                dc.treeViewMotionList.Nodes.Add(NodeItem);
                                dc.treeViewMotionList.EndUpdate();
                            }
                            dc.Cursor = Cursors.Default;
                            break;
                        }
                    case ProgramStatus.SetSettingsOnDevice:
                        {
                            dc.Cursor = Cursors.WaitCursor;
                            break;
                        }
                    case ProgramStatus.SetSettingsComplete:
                        {
                            // A successful write keeps the current nodes; only a failure replaces
                            // the tree with an error node.
                            if (resultCode != 0)
                            {
                                dc.treeViewMotionList.BeginUpdate();
                                dc.treeViewMotionList.Nodes.Clear();
                                dc.treeViewMotionList.ImageList = dc.imageList;
                                NodeItem = null;
                                NodeItem = new TreeNode(LocStr.GetLocStr(3394) + ": " + resultCode.ToString());
                                NodeItem.ImageIndex = dc.GetErrorImageIndex();
                                NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                                dc.treeViewMotionList.Nodes.Add(NodeItem);
                                dc.treeViewMotionList.EndUpdate();
                            }
                            dc.Cursor = Cursors.Default;
                            break;
                        }
                }
            }

            /// <summary>
            /// Rebuilds the motion tree from pcFileList at combo index 0 and from deviceFileList at
            /// any other index. Each node's Tag holds its record, and the record's SettingsOwner is
            /// set to this page. An empty list gives one error node with a null Tag, which
            /// OnPropertyChange skips.
            /// </summary>
            private void DisplayList()
            {
                dc.treeViewMotionList.BeginUpdate();
                dc.treeViewMotionList.Nodes.Clear();
                TreeNode NodeItem = null;

                if (dc.comboBoxMotionFileSource.SelectedIndex == 0)
                {
                    if (pcFileList.Count == 0)
                    {
                        NodeItem = null;
                        NodeItem = new TreeNode(LocStr.GetLocStr(2972));
                        NodeItem.ImageIndex = dc.GetErrorImageIndex();
                        NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                        NodeItem.Tag = null;
                        dc.treeViewMotionList.Nodes.Add(NodeItem);
                    }
                    else
                    {
                        foreach (BaseConfigRecord motionConfigRec in pcFileList)
                        {
                            NodeItem = null;
                            NodeItem = new TreeNode(motionConfigRec.DisplayName);
                            NodeItem.ImageIndex = dc.GetMotionImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            motionConfigRec.SettingsOwner = this;
                            NodeItem.Tag = motionConfigRec;
                            dc.treeViewMotionList.Nodes.Add(NodeItem);
                        }
                    }
                }
                else
                {
                    if (deviceFileList.Count == 0)
                    {
                        NodeItem = null;
                        NodeItem = new TreeNode(LocStr.GetLocStr(2972));
                        NodeItem.ImageIndex = dc.GetErrorImageIndex();
                        NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                        NodeItem.Tag = null;
                        dc.treeViewMotionList.Nodes.Add(NodeItem);
                    }
                    else
                    {
                        foreach (BaseConfigRecord motionConfigRec in deviceFileList)
                        {
                            NodeItem = null;
                            NodeItem = new TreeNode(motionConfigRec.DisplayName);
                            NodeItem.ImageIndex = dc.GetMotionImageIndex();
                            NodeItem.SelectedImageIndex = NodeItem.ImageIndex;
                            motionConfigRec.SettingsOwner = this;
                            NodeItem.Tag = motionConfigRec;
                            dc.treeViewMotionList.Nodes.Add(NodeItem);
                        }
                    }
                }
                dc.treeViewMotionList.EndUpdate();
            }

            /// <summary>
            /// Takes the selected node's record as CurrentRecord, then tells dc.eh whether it
            /// differs from originalRecord, judged by ConfigFileName alone. Any record whose
            /// ConfigFileName equals originalRecord's raises dc.eh with false and shows the bare
            /// name, even when it is a different record object. A differing file name raises dc.eh
            /// with true and adds a localized prefix to the label.
            /// </summary>
            internal override void OnPropertyChange()
            {
                if (dc.treeViewMotionList.SelectedNode == null)
                    return;

                if ((dc.treeViewMotionList.SelectedNode != null) && (dc.treeViewMotionList.SelectedNode.Tag is BaseConfigRecord))
                {
                    BaseConfigRecord newRecord = dc.treeViewMotionList.SelectedNode.Tag as BaseConfigRecord;
                    CurrentRecord = newRecord;
                    if (!newRecord.ConfigFileName.Equals(originalRecord.ConfigFileName))
                    {
                        if (dc.eh != null)
                            dc.eh(this, true);

                        // A Coloring3D location picks its prefix before dc.deleteFile is looked
                        // at; otherwise dc.deleteFile chooses between the two other prefixes.
                        if (newRecord.Location == LECFolderLocation.Coloring3D)
                        {
                            dc.labelSelectedMotion.Text = LocStr.GetLocStr(3566) + ": " + CurrentRecord.DisplayName;
                            return;
                        }
                        else
                        {
                            if (dc.deleteFile == true)
                            {
                                dc.labelSelectedMotion.Text = LocStr.GetLocStr(84) + ": " + CurrentRecord.DisplayName;
                                return;
                            }
                            else
                            {
                                dc.labelSelectedMotion.Text = LocStr.GetLocStr(3563) + ": " + CurrentRecord.DisplayName;
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (dc.eh != null)
                            dc.eh(this, false);
                        dc.labelSelectedMotion.Text = CurrentRecord.DisplayName;
                    }
                }
            }

            /// <summary>
            /// Returns the first device-list record whose ConfigFileName equals fileName under
            /// string ==, which is ordinal and case-sensitive, or null when there is no match or
            /// the list is empty.
            /// </summary>
            private BaseConfigRecord SearchForDeviceRecord(string fileName)
            {
                foreach (BaseConfigRecord deviceRecord in deviceFileList)
                {
                    if (deviceRecord.ConfigFileName == fileName)
                    {
                        return deviceRecord;
                    }
                }
                return null;
            }

            /// <summary>
            /// True when any device-list record has the same OriginalDisplayName as CurrentRecord,
            /// compared with Equals; an empty device list gives false.
            /// </summary>
            private bool FileExistsOnDevice()
            {
                foreach (BaseConfigRecord deviceRecord in deviceFileList)
                {
                    if (deviceRecord.OriginalDisplayName.Equals(CurrentRecord.OriginalDisplayName))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal sealed partial class PCIeLaserSettings : BaseSettings
        {
            /// <summary>
            /// Record the device reported for the laser, compared against CurrentRecord by the
            /// setter below.
            /// </summary>
            private BaseConfigRecord originalRecord;
            private BaseConfigRecord currentRecord;
            private List<BaseConfigRecord> pcFileList = new List<BaseConfigRecord>();

            public PCIeLaserSettings(DeviceConfigurator dc) : base(dc) { }

            /// <summary>
            /// As on the motion page, assigning CurrentRecord recomputes Invalid by calling Equals
            /// on the new value, so the value must not be null.
            /// </summary>
            internal BaseConfigRecord CurrentRecord
            {
                get { return currentRecord; }
                set
                {
                    currentRecord = value;
                    Invalid = (currentRecord.Equals(originalRecord) == false);
                }
            }

            /// <summary>
            /// Redraws the cached list once Initialized is set. Otherwise it resets the label,
            /// fills the laser file-source combo with one localized entry, restores the last chosen
            /// source index where it fits, and starts the read on a foreground thread.
            /// </summary>
            internal override void GetDeviceSettings()
            {
                // Never update UI outside the main thread. Failure to do so
                // can result in lockups.
                if (Initialized == true)
                {
                    DisplayList();
                    return;
                }
                dc.labelSelectedLaser.Text = string.Empty;
                dc.comboBoxLaserFileSource.Items.Clear();
                dc.comboBoxLaserFileSource.Items.Add(LocStr.GetLocStr(3108));
                // Indexes above the last entry fall back to 0. With the one entry added above,
                // Count - 1 is 0, so a stored index of 1 gives 0 and an index of 0 is kept. A
                // stored -1 passes through and leaves the combo with no selection.
                if (dc.lastLaserSource > dc.comboBoxLaserFileSource.Items.Count - 1)
                {
                    dc.comboBoxLaserFileSource.SelectedIndex = 0;
                }
                else
                {
                    dc.comboBoxLaserFileSource.SelectedIndex = dc.lastLaserSource;
                }

                // IsBackground false makes this a foreground thread, so the process stays alive
                // until the laser read finishes.
                Thread ctThread = new Thread(GetDeviceSettingsThread);
                ctThread.IsBackground = false;
                ctThread.Name = "GetDeviceSettingsThread";
                ctThread.Start();
            }
        }
    }
}
