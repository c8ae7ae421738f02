/*
 * Implements the read, edit and write cycle for the calibration, rotary motion, output and
 * interlock settings that the device configurator shows in its property grid. The motion, output
 * and interlock classes read from the connected device on a separate foreground thread. Each read
 * wraps the values in a record and keeps a clone as the baseline. A class marks itself Invalid
 * whenever the edited record no longer equals that baseline. SetDeviceSettings runs on the
 * caller's thread and returns at once when nothing changed; otherwise it puts the device into
 * configuration mode, writes, resets Initialized and Invalid, and disconnects. Progress flows
 * through OnStatusChange, which marshals UpdateUI onto the UI thread to switch the cursor, the
 * device combo box, the grid and the error page.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    //****************************************************************************
    public sealed partial class DeviceConfigurator : UserControl
    {
        //************************************************************************
        internal sealed partial class EVRARIACalibrationSettings : BaseSettings
        {
            //========================================================================
            internal override LECResponse SetDeviceSettings()
            {
                // Invalid is true only while the edited record differs from its baseline, so an
                // unchanged record causes no device traffic and counts as success.
                if (!Invalid)
                    return LECResponse.Okay;

                // The save runs synchronously on the caller's thread, unlike the threaded reads;
                // this status only switches to the wait cursor until a SetSettingsComplete status
                // restores it.
                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Okay);

                // Output window text is looked up by numeric key through LocStr, so it appears in
                // the UI language; the trailing "..." marks the step as in progress.
                UpdateOutputWindow(false, LocStr.GetLocStr(3888) + "...", Color.Black, true);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIACalibrationSettings.SetDeviceSettings- Error1: " + Convert.ToString(response));
                    return response;
                }
                
                // The values are staged on the device object first. SetEVRARIACalibrationSettings then
                // sends them together, so the order of these assignments does not matter.
                dc.Device.XOffset = currentRecord.XOffset;
                dc.Device.YOffset = currentRecord.YOffset;
                dc.Device.XGain = currentRecord.XGain;
                dc.Device.YGain = currentRecord.YGain;
                dc.Device.Rotation = currentRecord.Rotation;

                /* Apply the Device Controller Calibration */
                response = dc.Device.SetEVRARIACalibrationSettings();
                // A failed calibration write clears the grid, opens the error page, prints the
                // localized message with the response name in red, and returns the code.
                // Initialized and Invalid are not touched on this path, so the edits remain
                // pending and a later save attempts the write again.
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIACalibrationSettings.SetDeviceSettings - Error: " + Convert.ToString(response));
                    return response;
                }

                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Okay);
                UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                // Clearing Initialized makes the next GetDeviceSettings reread from the device
                // instead of reusing the cached record. Clearing Invalid marks the edit as saved;
                // the device is then disconnected.
                Initialized = false;
                Invalid = false;
                dc.DisconnectDevice();
                return LECResponse.Okay;
            }

            //(*****************************************************************)
            private void OnStatusChange(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // Status updates are dropped silently when the control has no parent form or the
                // form's window handle hasn't been created yet, because marshalling to the UI
                // thread needs a created handle.
                if (dc.ParentForm == null) return;
                if (!dc.ParentForm.IsHandleCreated) return;

                // Calls from worker threads such as GetDeviceSettingsThread see InvokeRequired as
                // true. BeginInvoke queues UpdateUI on the UI thread and returns immediately, so
                // the worker can carry on, and even disconnect the device, before the grid is
                // updated. Calls already on the UI thread run UpdateUI directly.
                if (dc.ParentForm.InvokeRequired)
                {
                    // The arguments are boxed into an array in the parameter order of
                    // UIEventHandler, which BeginInvoke passes through to UpdateUI.
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                    UpdateUI(this, programStatus, resultCode);
            }

            //(*****************************************************************)
            private void UpdateUI(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // Maps each status to UI changes. A read reports GetSettingsFromDevice and then
                // GetSettingsComplete, or NoDevice alone; a save reports SetSettingsOnDevice and
                // then SetSettingsComplete. A status without a case here leaves the UI unchanged.
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:
                        {
                            // With no device, the grid is emptied, the category controls are
                            // disabled and the device combo box is enabled. The status is then
                            // forwarded to the outer DeviceConfigurator's own OnStatusChange.
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.ControlCategoryState(false);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                            break;
                        }
                    case ProgramStatus.GetSettingsFromDevice:
                        {
                            // While a read is running, the grid is emptied and the device combo
                            // box is disabled. Only a GetSettingsComplete or NoDevice status
                            // enables the combo box again.
                            dc.Cursor = Cursors.WaitCursor;
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.comboBoxCurrentDevice.Enabled = false;
                            break;
                        }
                    case ProgramStatus.GetSettingsComplete:
                        {
                            // The category controls and the device combo box are re-enabled
                            // whether the read succeeded or failed.
                            dc.ControlCategoryState(true);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            if (resultCode == LECResponse.Okay)
                            {
                                // ManageBrowsableProps is called before the record reaches the
                                // grid, so the grid builds its rows from the current browsable
                                // set. Tag holds this settings object next to the record it shows.
                                // Initialized is also set here because the cached path in
                                // GetDeviceSettings reaches this case with Okay.
                                CurrentRecord.ManageBrowsableProps();
                                dc.propertyGrid.SelectedObject = CurrentRecord;
                                dc.propertyGrid.Tag = this;
                                Initialized = true;
                            }
                            else
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                // A failed read moves the wizard to the error page and shows the
                                // localized prefix followed by the response name, for example
                                // "<prefix>: ErrLostCommBoard".
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
                            }

                            // The cursor is restored on every completion, undoing the WaitCursor
                            // set by GetSettingsFromDevice or SetSettingsOnDevice.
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
                            // A successful save leaves the grid and the wizard page as they are;
                            // only a failed save clears the grid and switches to the error page.
                            if (resultCode != LECResponse.Okay)
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
                            }

                            dc.Cursor = Cursors.Default;
                            break;
                        }
                }
            }

            //(*****************************************************************)
            internal override void OnPropertyChange()
            {
                // Called after a grid edit. Invalid is recomputed by comparing with the baseline,
                // so changing a value and then restoring it clears Invalid again. The browsable
                // properties are refreshed, and dc.eh, when subscribed, is invoked with true.
                Invalid = !CurrentRecord.Equals(originalRecord);
                CurrentRecord.ManageBrowsableProps();
                if (dc.eh != null) dc.eh.Invoke(this, true);
            }
        }

        //************************************************************************
        internal sealed class EVRARIAMotionSettings : BaseSettings
        {
            //========================================================================
            private EVRARIAMotionRecord originalRecord;
            /// <summary>
            /// originalRecord is the clone taken right after a successful read and is the baseline
            /// for Invalid; currentRecord is the instance that the grid edits.
            /// </summary>
            private EVRARIAMotionRecord currentRecord;

            public EVRARIAMotionSettings(DeviceConfigurator dc)
                : base(dc)
            {
            }

            /// <summary>
            /// Assigning a record recomputes Invalid against the baseline; the value must not be
            /// null, because Equals is called on it.
            /// </summary>
            internal EVRARIAMotionRecord CurrentRecord
            {
                get
                {
                    return this.currentRecord;
                }
                set
                {
                    this.currentRecord = value;
                    this.Invalid = !currentRecord.Equals(originalRecord);
                }
            }

            //========================================================================
            internal override void GetDeviceSettings()
            {
                // A read that has already succeeded is not repeated; the cached record is shown
                // again through an Okay completion status. Otherwise the device read is done on a
                // new thread rather than on the calling thread.
                if (Initialized)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Okay);
                }
                else
                {
                    /* Initialze the device settings */
                    Thread t = new Thread(new ThreadStart(GetDeviceSettingsThread));
                    // A foreground thread keeps the process alive until the read finishes, even if
                    // the UI closes first.
                    t.IsBackground = false;
                    t.Name = "GetDeviceSettingsThread";
                    t.Start();
                }
            }

            //(*****************************************************************)
            private void GetDeviceSettingsThread()
            {
                // Without a device, NoDevice is reported with ErrLostCommBoard and nothing is
                // read, so Initialized stays false.
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.ErrLostCommBoard);
                    return;
                }

                // From here, every exit reports GetSettingsComplete, so the wait cursor and the
                // disabled device combo box set by this status are always undone.
                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Okay);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIAMotionSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(response));
                    return;
                }

                /* Retrieve Device Controller Motion Settings */
                response = dc.Device.GetEVRARIAMotionSettings();
                // On a failed read, the output window shows the localized message with the
                // response in red, the code is logged, and the device is disconnected;
                // currentRecord and Initialized keep their earlier values.
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3998) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIAMotionSettings.GetDeviceSettingsThread - Error: " + Convert.ToString(response));
                    dc.DisconnectDevice();
                    return;
                }

                // The record is built from properties that GetEVRARIAMotionSettings has filled in on
                // the device object.
                currentRecord = new EVRARIAMotionRecord(dc.Device.FriendlyName, dc.Device.RotaryAxisFlag,
                                                    dc.Device.RotaryRadius, dc.Device.RotaryWidth, dc.Device.RotaryHeight);

                // The clone is the baseline that the CurrentRecord setter and OnPropertyChange
                // compare against. Initialized is set before the completion status, so any later
                // GetDeviceSettings call takes the cached path.
                originalRecord = currentRecord.Clone();
                Initialized = true;

                // The completion is queued before the disconnect, but because BeginInvoke is
                // asynchronous, the grid may be filled after the device has already been
                // disconnected.
                OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Okay);
                dc.DisconnectDevice();
            }

            //========================================================================
            internal override LECResponse SetDeviceSettings()
            {
                // The save follows the same sequence as the calibration save: skip when unchanged,
                // enter configuration mode, stage the values, send them, then reset the state and
                // disconnect.
                if (!Invalid)
                    return LECResponse.Okay;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Okay);
                UpdateOutputWindow(false, LocStr.GetLocStr(3888) + "...", Color.Black, true);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                // A configuration mode failure is reported as SetSettingsComplete, shown in red in
                // the output window and returned without disconnecting.
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIAMotionSettings.SetDeviceSettings - Error1: " + Convert.ToString(response));
                    return response;
                }

                // The rotary values are staged on the device object and then sent together by
                // SetEVRARIAMotionSettings.
                dc.Device.RotaryAxisFlag = currentRecord.Enabled;
                dc.Device.RotaryRadius = currentRecord.Radius;
                dc.Device.RotaryWidth = currentRecord.Width;
                dc.Device.RotaryHeight = currentRecord.Height;

                /* Apply the Device Controller Motion */
                response = dc.Device.SetEVRARIAMotionSettings();
                // On a failed send, Invalid is not cleared, so the edits stay pending and the grid
                // is cleared by the SetSettingsComplete failure case.
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.EVRARIAMotionSettings.SetDeviceSettings - Error: " + Convert.ToString(response));
                    return response;
                }

                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Okay);
                UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                // After a successful save, the next GetDeviceSettings rereads the device, because
                // Initialized is false again.
                Initialized = false;
                Invalid = false;
                dc.DisconnectDevice();
                return LECResponse.Okay;
            }

            //(*****************************************************************)
            private void OnStatusChange(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // This uses the same marshalling rules as the calibration class: updates are
                // dropped without a form or a handle, queued from worker threads and run directly
                // on the UI thread.
                if (dc.ParentForm == null)
                    return;
                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                    UpdateUI(this, programStatus, resultCode);
            }

            //(*****************************************************************)
            private void UpdateUI(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // The status handling is the same as in the calibration class, except that on
                // success the grid shows this class's EVRARIAMotionRecord.
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:
                        {
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.ControlCategoryState(false);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                            break;
                        }
                    case ProgramStatus.GetSettingsFromDevice:
                        {
                            dc.Cursor = Cursors.WaitCursor;
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.comboBoxCurrentDevice.Enabled = false;
                            break;
                        }
                    case ProgramStatus.GetSettingsComplete:
                        {
                            dc.ControlCategoryState(true);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            if (resultCode == LECResponse.Okay)
                            {
                                CurrentRecord.ManageBrowsableProps();
                                dc.propertyGrid.SelectedObject = CurrentRecord;
                                dc.propertyGrid.Tag = this;
                                Initialized = true;
                            }
                            else
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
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
                            if (resultCode != LECResponse.Okay)
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
                            }

                            dc.Cursor = Cursors.Default;
                            break;
                        }
                }
            }

            //(*****************************************************************)
            internal override void OnPropertyChange()
            {
                // Invalid is recomputed against the baseline from the last read after each grid
                // edit, and subscribers to dc.eh are notified with true.
                Invalid = !CurrentRecord.Equals(originalRecord);
                CurrentRecord.ManageBrowsableProps();
                if (dc.eh != null) dc.eh.Invoke(this, true);
            }
        }

        //************************************************************************
        internal sealed class OutputSettings : BaseSettings
        {
            //========================================================================
            private OutputRecord originalRecord;
            /// <summary>
            /// configObject is filled by the read and kept afterwards. The save changes selected
            /// fields on it and sends the whole object back, so any field this class never edits is
            /// returned to the device with the value that was read.
            /// </summary>
            private ControllerConfig configObject;
            private OutputRecord currentRecord;

            public OutputSettings(DeviceConfigurator dc)
                : base(dc)
            {
            }

            /// <summary>
            /// Assigning a record recomputes Invalid against the baseline taken at read time; a
            /// null value would fail on the Equals call.
            /// </summary>
            internal OutputRecord CurrentRecord
            {
                get
                {
                    return this.currentRecord;
                }
                set
                {
                    this.currentRecord = value;
                    this.Invalid = !currentRecord.Equals(originalRecord);
                }
            }

            //========================================================================
            internal override void GetDeviceSettings()
            {
                // An Okay completion on the cached path shows the existing currentRecord again
                // without touching the device.
                if (Initialized)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Okay);
                }
                else
                {
                    /* Initialze the device settings */
                    Thread t = new Thread(new ThreadStart(GetDeviceSettingsThread));
                    t.IsBackground = false;
                    t.Name = "GetDeviceSettingsThread";
                    t.Start();
                }
            }

            //(*****************************************************************)
            private void GetDeviceSettingsThread()
            {
                // Without a device, NoDevice is reported and configObject keeps whatever it held
                // before.
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.ErrLostCommBoard);
                    return;
                }

                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Okay);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.OutputSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(response));
                    return;
                }

                /* Retrieve Device Controller Configuration */
                response = dc.Device.GetDeviceOutputSettings(ref configObject);
                // configObject is passed by ref, so the device call can fill in the object held in
                // the field or replace it. On failure, the device is disconnected before the error
                // status is queued.
                if (response != LECResponse.Okay)
                {
                    dc.DisconnectDevice();
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.OutputSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(response));
                    return;
                }

                // The record is built from the device model and five fields of the fetched config.
                // The save copies the same five fields back: servo config, DAC range, user output
                // init, pipeline delay and abort active high.
                currentRecord = new OutputRecord(dc.Device.DeviceModel,
                    configObject.ServoConfig,
                    configObject.AxisDACRange,
                    configObject.UserOutInit,
                    configObject.PipelineDelay, configObject.AbortActiveHigh);

                originalRecord = currentRecord.Clone();
                Initialized = true;

                // response is necessarily Okay here, having passed the check above, so this is the
                // success status.
                OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                dc.DisconnectDevice();
            }

            //========================================================================
            internal override LECResponse SetDeviceSettings()
            {
                // Unchanged settings return Okay without entering configuration mode or sending
                // anything.
                if (!Invalid)
                    return LECResponse.Okay;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Okay);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.OutputSettings.SetDeviceSettings - Error1: " + Convert.ToString(response));
                    return response;
                }

                // The device is written only when at least one of the record's eight per-field
                // flags is set. If Invalid is true but none of these flags is set, no write
                // occurs, yet the method still reports success and resets Initialized and Invalid.
                if (CurrentRecord.servoConfigInvalid == true ||
                    CurrentRecord.xyDACConfigInvalid == true ||
                    CurrentRecord.zDACConfigInvalid == true ||
                    CurrentRecord.pipelineDelayInvalid == true ||
                    CurrentRecord.userOutInitWordInvalid == true ||
                    CurrentRecord.digitalHeadProtocolInvalid == true ||
                    CurrentRecord.protocolStepPeriodInvalid == true ||
                    CurrentRecord.abortInputActiveHighInvalid == true)
                {
                    UpdateOutputWindow(false, LocStr.GetLocStr(4249) + "...", Color.Black, true);

                    // The DAC range and servo config come from record methods rather than plain
                    // properties; the values overwrite those fields on the configObject that was
                    // read.
                    configObject.AxisDACRange = CurrentRecord.GetAxisDACRange();
                    configObject.ServoConfig = CurrentRecord.GetServoConfig();
                    configObject.PipelineDelay = CurrentRecord.PipelineDelay;
                    // Convert.ToInt32 throws OverflowException rather than truncating when the
                    // init word falls outside the int range.
                    configObject.UserOutInit = Convert.ToInt32(CurrentRecord.UserOutInitWord);
                    configObject.AbortActiveHigh = CurrentRecord.AbortInputActiveHigh;

                    /* Apply the Device Controller Configuration */
                    response = dc.Device.SetDeviceOutputSettings(ref configObject);
                    // On a failed write, the device is disconnected and both SetSettingsComplete
                    // and GetSettingsComplete are queued with the error code. Each clears the grid
                    // and opens the error page; the second also re-enables the category controls
                    // and the device combo box.
                    if (response != LECResponse.Okay)
                    {
                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                        OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                        LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.OutputSettings.SetDeviceSettings - Error2: " + Convert.ToString(response));
                        return response;
                    }
                    else
                    {
                        // Only a successful output or interlock write sets dc.restartNeeded; the
                        // calibration and motion saves shown here never set it.
                        dc.restartNeeded = true;
                        UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                    }
                }

                // Success ends the same way whether or not a write happened: completion status,
                // disconnect, and then Initialized and Invalid cleared, so the next read goes back
                // to the device.
                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Okay);
                dc.DisconnectDevice();
                Initialized = false;
                Invalid = false;
                return LECResponse.Okay;
            }

            //(*****************************************************************)
            private void OnStatusChange(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // Status updates are dropped without a parent form or a created handle; otherwise
                // UpdateUI is queued from worker threads with BeginInvoke or called directly.
                if (dc.ParentForm == null)
                    return;
                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                    UpdateUI(this, programStatus, resultCode);
            }

            //(*****************************************************************)
            private void UpdateUI(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // Same status handling as the other settings classes, but on a successful read the
                // grid shows the OutputRecord and Tag holds this object.
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:
                        {
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.ControlCategoryState(false);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                            break;
                        }
                    case ProgramStatus.GetSettingsFromDevice:
                        {
                            dc.Cursor = Cursors.WaitCursor;
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            dc.comboBoxCurrentDevice.Enabled = false;
                            break;
                        }
                    case ProgramStatus.GetSettingsComplete:
                        {
                            dc.ControlCategoryState(true);
                            dc.comboBoxCurrentDevice.Enabled = true;

                            if (resultCode == LECResponse.Okay)
                            {
                                CurrentRecord.ManageBrowsableProps();
                                dc.propertyGrid.SelectedObject = CurrentRecord;
                                dc.propertyGrid.Tag = this;
                                Initialized = true;
                            }
                            else
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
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
                            if (resultCode != LECResponse.Okay)
                            {
                                dc.propertyGrid.SelectedObject = null;
                                dc.propertyGrid.Tag = null;
                                dc.wizardTabControl.NextPage(dc.tabPageError);
                                dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
                            }

                            dc.Cursor = Cursors.Default;
                            break;
                        }
                }
            }

            //(*****************************************************************)
            internal override void OnPropertyChange()
            {
                // Each grid edit re-evaluates Invalid against the baseline from the last read,
                // refreshes the browsable properties and notifies dc.eh if it is set.
                Invalid = !CurrentRecord.Equals(originalRecord);
                CurrentRecord.ManageBrowsableProps();
                if (dc.eh != null) dc.eh.Invoke(this, true);
            }
        }

        //************************************************************************
        internal sealed partial class InterlockSettings : BaseSettings
        {
            //========================================================================
            private InterlocksRecord originalRecord;
            /// <summary>
            /// The baseline clone and the record being edited, both built from the single interlock
            /// register that the read returns.
            /// </summary>
            private InterlocksRecord currentRecord;

            public InterlockSettings(DeviceConfigurator dc)
                : base(dc)
            {
            }

            /// <summary>
            /// The setter recomputes Invalid by value comparison with the baseline; the value must
            /// be non-null.
            /// </summary>
            internal InterlocksRecord CurrentRecord
            {
                get
                {
                    return this.currentRecord;
                }
                set
                {
                    this.currentRecord = value;
                    this.Invalid = !currentRecord.Equals(originalRecord);
                }
            }

            //========================================================================
            internal override void GetDeviceSettings()
            {
                // A successful earlier read is reused through an Okay completion; otherwise a
                // foreground thread performs the device read.
                if (Initialized)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Okay);
                }
                else
                {
                    /* Initialze the device settings */
                    Thread t = new Thread(new ThreadStart(GetDeviceSettingsThread));
                    t.IsBackground = false;
                    t.Name = "GetDeviceSettingsThread";
                    t.Start();
                }
            }

            //(*****************************************************************)
            private void GetDeviceSettingsThread()
            {
                // The device is checked once at the start; without it, NoDevice with
                // ErrLostCommBoard is reported and Initialized stays false.
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.ErrLostCommBoard);
                    return;
                }

                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Okay);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.InterlockSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(response));
                    return;
                }

                /* Retrieve Device Controller Configuration */
                int interlockReg;
                // The interlock configuration comes back as one int through the out parameter, and
                // InterlocksRecord is built from that value alone. On failure, the device is
                // disconnected before the error status.
                response = dc.Device.GetDeviceInterlockSettings(out interlockReg);
                if (response != LECResponse.Okay)
                {
                    dc.DisconnectDevice();
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.InterlockSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(response));
                    return;
                }

                currentRecord = new InterlocksRecord(interlockReg);

                originalRecord = currentRecord.Clone();
                Initialized = true;

                // response is Okay at this point, so this queues the successful completion that
                // puts the record into the grid.
                OnStatusChange(this, ProgramStatus.GetSettingsComplete, response);
                dc.DisconnectDevice();
            }

            //========================================================================
            internal override LECResponse SetDeviceSettings()
            {
                // Returns immediately when no edit differs from the baseline, so no configuration
                // mode switch happens.
                if (!Invalid)
                    return LECResponse.Okay;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Okay);
                LECResponse response;

                /* Set the System to Configuration Mode */
                response = dc.Device.SetDeviceConfigMode(false);
                if (response != LECResponse.Okay)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + response.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.InterlockSettings.SetDeviceSettings - Error1: " + Convert.ToString(response));
                    return response;
                }

                // Only the interlocksInvalid flag gates the write. GetInterlockWord supplies the
                // single int that SetDeviceInterlockSettings sends, matching the one register the
                // read returned. If the flag is clear, the method still reports success and resets
                // its state.
                if (CurrentRecord.interlocksInvalid == true)
                {
                    UpdateOutputWindow(false, LocStr.GetLocStr(4250) + "...", Color.Black, true);
                    /* Apply the Device Controller Configuration */
                    response = dc.Device.SetDeviceInterlockSettings(CurrentRecord.GetInterlockWord());
                    if (response != LECResponse.Okay)
                    {
                        // A failed write disconnects and reports SetSettingsComplete with the
                        // code, which opens the error page; Invalid remains set, so the edits stay
                        // pending.
                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, response);
                        LECLibrary.Instance.Log(LoggingFlag.Normal, "DeviceConfigurator.InterlockSettings.SetDeviceSettings - Error2: " + Convert.ToString(response));
                        return response;
                    }
                    else
                    {
                        // A successful interlock write sets dc.restartNeeded and prints the
                        // localized completion message.
                        dc.restartNeeded = true;
                        UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                    }
                }

                // The final steps are completion status, disconnect, then Initialized and Invalid
                // cleared, so a later GetDeviceSettings reads fresh values.
                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Okay);
                dc.DisconnectDevice();
                Initialized = false;
                Invalid = false;
                return LECResponse.Okay;
            }

            //(*****************************************************************)
            private void OnStatusChange(object sender,
                ProgramStatus programStatus, LECResponse resultCode)
            {
                // Uses the same marshalling rules as the other settings classes: updates are
                // dropped when there is no form or handle, and queued with BeginInvoke when raised
                // from a worker thread.
                if (dc.ParentForm == null)
                    return;
                if (!dc.ParentForm.IsHandleCreated)
                    return;

                if (dc.ParentForm.InvokeRequired)
                {
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                    UpdateUI(this, programStatus, resultCode);
            }
        }
    }
}
