using System;
using System.Collections.Generic;

using System.Drawing;
using System.Threading;
using System.Windows.Forms;


using CalriNo.MarkerLib.NET;

using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib;


using DeflectionSystemLib;
using FThetaDeflectionSystemLib;


using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    partial class DeviceConfigurator
    {
#region Setting Classes

		#region CalriNo.MarkerLib.NET.DeviceConfigurator.LoggingSettings class

        /// <summary>
		/// CalriNo.MarkerLib.NET.DeviceConfigurator.LoggingSettings class
		/// </summary>
		internal sealed partial class LoggingSettings : BaseSettings
		{
            /// <summary>
            /// Runs on a worker thread started by GetDeviceSettings. Every exit reports
            /// GetSettingsComplete or NoDevice, so the UI never stays on the wait cursor.
            /// </summary>
            private void GetDeviceSettingsThread()
            {
                // Without a device the UI is reset through NoDevice and nothing is disconnected.
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LedNoDevice);
                    return;
                }

                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LoggingSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(result));
                    return;
                }

                Int32 destinationFlags = 0;
                Boolean newLogAtStart = false;
                Int32 maxSize = 0;
                Int32 flags = 0;

                result = dc.Device.GetDeviceLogSettings(out destinationFlags, out newLogAtStart, out maxSize, out flags);

                if (result != LECResponse.LecSuccess)
                {
                    // The connection is released before the failure is reported.
                    dc.DisconnectDevice();
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LoggingSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(result));
                    return;
                }

                this.currentRecord = new LoggingRecord
                (
                    destinationFlags, newLogAtStart, maxSize, flags
                );

                // The baseline is a clone, so edits to currentRecord do not change it.
                // OnPropertyChange compares against this baseline, so undoing an edit clears
                // Invalid again.
                this.originalRecord = this.currentRecord.Clone();
                // Initialized is set before the completion status is posted, so a
                // GetDeviceSettings call arriving in between takes the cached path.
                Initialized = true;

                // The status is posted before the disconnect. Because BeginInvoke does not wait,
                // the grid may show the record while the disconnect is still running.
                OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                dc.DisconnectDevice();
            }

			internal override LECResponse SetDeviceSettings()
			{
                // When nothing changed there is no device traffic and Initialized stays set, so
                // the cached record is reused.
                if (!Invalid)
                    return LECResponse.LecSuccess;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LoggingSettings.SetDeviceSettings - Error1: " + Convert.ToString(result));
                    return result;
                }

                // Only the per-field invalid flags decide whether to write. If Invalid is set but
                // none of these flags is, nothing is sent, yet the method still reports success
                // and resets Initialized.
                if
                (this.CurrentRecord.logDestinationFlagsInvalid ||
                this.CurrentRecord.newLogAtBootInvalid ||
                this.CurrentRecord.maxLogSizeInvalid ||
                this.CurrentRecord.logFlagsInvalid)
                {
                    UpdateOutputWindow(false, LocStr.GetLocStr(4252) + "...", Color.Black, true);

                    result = dc.Device.SetDeviceLogSettings(
                        this.CurrentRecord.GetLogDestinationFlags(),
                        this.CurrentRecord.NewLogAtBoot,
                        this.CurrentRecord.GetMaxLogSize(),
                        this.CurrentRecord.GetLogFlags());

                    if (result != LECResponse.LecSuccess)
                    {
                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.LoggingSettings.SetDeviceSettings - Error2: " + Convert.ToString(result));
                        return result;
                    }
                    else dc.restartNeeded = true;

                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                }

                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.LecSuccess);
                dc.DisconnectDevice();

				// Clearing Initialized makes the next GetDeviceSettings read back from the device
				// instead of showing the cached record. The grid then reflects what the device
				// actually stored.
				Initialized = false;
				Invalid = false;
                return LECResponse.LecSuccess;
			}

            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null) return;
                // A null form or one with no window handle drops the status silently, because
                // BeginInvoke needs a handle. Calls made before the form is shown or after it is
                // destroyed never reach the UI.
                if (!dc.ParentForm.IsHandleCreated) return;
                // Worker threads post UpdateUI through BeginInvoke, which returns at once. The UI
                // update can therefore run after the worker has moved on, for example after
                // DisconnectDevice.
                if (dc.ParentForm.InvokeRequired)
                {
                    // The order sender, status, code must match the UIEventHandler parameters, or
                    // the posted call fails when it runs.
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                {
                    UpdateUI(this, programStatus, resultCode);
                }
            }

            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:

                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        dc.ControlCategoryState(false);
                        dc.comboBoxCurrentDevice.Enabled = true;
                        // The outer configurator also gets the NoDevice status, after this panel
                        // has cleared its grid.
                        dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                        break;

                    case ProgramStatus.GetSettingsFromDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        // The device selector stays disabled while a read is in progress, so the
                        // device cannot change mid-read. GetSettingsComplete and NoDevice
                        // re-enable it.
                        dc.comboBoxCurrentDevice.Enabled = false;
                        break;

                    case ProgramStatus.GetSettingsComplete:

                        dc.ControlCategoryState(true);
                        dc.comboBoxCurrentDevice.Enabled = true;

                        if (resultCode == LECResponse.LecSuccess)
                        {
							// Visibility of the properties is updated before the record is bound,
							// so the grid builds its rows from the final browsable set.
							this.CurrentRecord.ManageBrowsableProps();

							dc.propertyGrid.SelectedObject = this.CurrentRecord;
                            // The grid Tag holds the owning settings object, and its
                            // SelectedObject holds the record being edited.
                            dc.propertyGrid.Tag = this;
                            this.Initialized = true;
                        }
                        else
                        {
                            dc.propertyGrid.SelectedObject = null;
                            dc.propertyGrid.Tag = null;

                            // Any failed read switches the wizard to the error page, along with
                            // the result code.
                            dc.wizardTabControl.NextPage(dc.tabPageError);
                            dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
                        }

                        dc.Cursor = Cursors.Default;
                        break;

                    case ProgramStatus.SetSettingsOnDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        break;

                    case ProgramStatus.SetSettingsComplete:

                        // A successful save leaves the grid bound to the record as it is.
                        if (resultCode != LECResponse.LecSuccess)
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

			internal override void OnPropertyChange()
			{
				// Invalid is recomputed from scratch on every edit, not just set. Changing a value
				// and then changing it back leaves nothing to write.
				Invalid = !this.CurrentRecord.Equals(this.originalRecord);

				// Property visibility can depend on the values just edited, so it is refreshed on
				// every change.
				this.CurrentRecord.ManageBrowsableProps();

				// The configurator is notified with true after every edit, even one that returns
				// the record to its original values.
				if (dc.eh != null)
					dc.eh.Invoke(this, true);
			}
		}

		#endregion // CalriNo.MarkerLib.NET.DeviceConfigurator.LoggingSettings class

        #region CalriNo.MarkerLib.NET.DeviceConfigurator.GlobalSettings class
		/// <summary>
		/// CalriNo.MarkerLib.NET.DeviceConfigurator.GlobalSettings class
		/// </summary>
		internal sealed class GlobalSettings : BaseSettings
		{
			private GlobalRecord originalRecord;

			private GlobalRecord currentRecord;

			public GlobalSettings( DeviceConfigurator dc ) : base( dc ) {}

			internal GlobalRecord CurrentRecord
			{
				get
				{
					return this.currentRecord;
				}

				// The value must not be null, because Equals is called on it. Invalid is
				// recomputed against the baseline read from the device.
				set
				{
					this.currentRecord = value;
					Invalid = !this.currentRecord.Equals(this.originalRecord);
				}
			}

			internal override void GetDeviceSettings()
			{
				// The cached path reports completion synchronously on the calling thread, with no
				// worker and no device access.
				if (Initialized)
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.LecSuccess);
				else
				{
                    Thread thread = new Thread(new ThreadStart(this.GetDeviceSettingsThread));
                    // This is a foreground thread, so the process stays alive until the device
                    // read finishes, even if the form closes.
                    thread.IsBackground = false;
                    thread.Name = "GetDeviceSettingsThread";

                    thread.Start();
                }
			}

            private void GetDeviceSettingsThread()
            {
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LedNoDevice);
                    return;
                }

                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.GlobalSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(result));
                    return;
                }

                // These initial values are never seen, because out parameters are always assigned
                // by the call.
                Double laserPowerPercent = 1;
                Double laserPeriodPercent = 1;
                Double laserPulsePercent = 1;
                Double markSpeedPercent = 1;
                Double fieldOffsetX = 0;
				Double fieldOffsetY = 0;
				Double fieldOffsetZ = 0;

                result = dc.Device.GetDeviceGlobalSettings(
                    out laserPowerPercent,
                    out laserPeriodPercent,
                    out laserPulsePercent,
                    out markSpeedPercent,
					out fieldOffsetX,
					out fieldOffsetY,
					out fieldOffsetZ);

                if (result != LECResponse.LecSuccess)
                {
                    dc.DisconnectDevice();
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.GlobalSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(result));
                    return;
                }

                this.currentRecord = new GlobalRecord
                (
                    laserPowerPercent,
                    laserPeriodPercent,
                    laserPulsePercent,
                    markSpeedPercent,
					fieldOffsetX,
					fieldOffsetY,
					fieldOffsetZ
                );

                this.originalRecord = this.currentRecord.Clone();
                Initialized = true;

                OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                dc.DisconnectDevice();
            }

            internal override LECResponse SetDeviceSettings()
            {
                if (!Invalid)
                    return LECResponse.LecSuccess;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.GlobalSettings.SetDeviceSettings - Error1: " + Convert.ToString(result));
                    return result;
                }

                // One flag covers all three field offset axes, so X, Y and Z are always written
                // together.
                if
                (this.CurrentRecord.laserPowerPercentInvalid ||
                this.CurrentRecord.laserPeriodPercentInvalid ||
                this.CurrentRecord.laserPulseWidthPercentInvalid ||
                this.CurrentRecord.markSpeedPercentInvalid || 
				this.CurrentRecord.fieldOffsetInvalid)
                {
                    UpdateOutputWindow(false, LocStr.GetLocStr(4253) + "...", Color.Black, true);

                    // All global values are sent in a single call, including ones that did not
                    // change.
                    result = dc.Device.SetDeviceGlobalSettings(
                        this.CurrentRecord.LaserPowerPercent,
                        this.CurrentRecord.LaserPeriodPercent,
                        this.CurrentRecord.LaserPulseWidthPercent,
                        this.CurrentRecord.MarkSpeedPercent,
						this.CurrentRecord.FieldOffset.X,
						this.CurrentRecord.FieldOffset.Y,
						this.CurrentRecord.FieldOffset.Z);

                    if (result != LECResponse.LecSuccess)
                    {
                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.GlobalSettings.SetDeviceSettings - Error2: " + Convert.ToString(result));
                        return result;
                    }
					else dc.restartNeeded = true;

                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                }

                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.LecSuccess);
                dc.DisconnectDevice();

                Initialized = false;
                Invalid = false;
                return LECResponse.LecSuccess;
            }

            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null) return;
                if (!dc.ParentForm.IsHandleCreated) return;
                if (dc.ParentForm.InvokeRequired)
                {
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                {
                    UpdateUI(this, programStatus, resultCode);
                }
            }

            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:

                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        dc.ControlCategoryState(false);
                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                        break;

                    case ProgramStatus.GetSettingsFromDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        dc.comboBoxCurrentDevice.Enabled = false;
                        break;

                    case ProgramStatus.GetSettingsComplete:

                        dc.ControlCategoryState(true);
                        dc.comboBoxCurrentDevice.Enabled = true;

                        if (resultCode == LECResponse.LecSuccess)
                        {
                            this.CurrentRecord.ManageBrowsableProps();

                            dc.propertyGrid.SelectedObject = this.CurrentRecord;
                            dc.propertyGrid.Tag = this;
                            this.Initialized = true;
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

                    case ProgramStatus.SetSettingsOnDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        break;

                    case ProgramStatus.SetSettingsComplete:

                        if (resultCode != LECResponse.LecSuccess)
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

			internal override void OnPropertyChange()
			{
				Invalid = !this.CurrentRecord.Equals(this.originalRecord);

				this.CurrentRecord.ManageBrowsableProps();

				if (dc.eh != null)
					dc.eh.Invoke(this, true);
			}
		}
        #endregion // CalriNo.MarkerLib.NET.DeviceConfigurator.GlobalSettings class

        #region CalriNo.MarkerLib.NET.DeviceConfigurator.AutomationSettings class
		/// <summary>
		/// CalriNo.MarkerLib.NET.DeviceConfigurator.AutomationSettings class
		/// </summary>
		internal sealed class AutomationSettings : BaseSettings
		{
			private AutomationRecord originalRecord;

			private AutomationRecord currentRecord;

			public AutomationSettings( DeviceConfigurator dc ) : base( dc ) {}

			internal AutomationRecord CurrentRecord
			{
				get
				{
					return this.currentRecord;
				}

				set
				{
					this.currentRecord = value;
					Invalid = !this.currentRecord.Equals(this.originalRecord);
				}
			}

			internal override void GetDeviceSettings()
			{
				if (Initialized)
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.LecSuccess);
				else
				{
                    Thread thread = new Thread(new ThreadStart(this.GetDeviceSettingsThread));
                    thread.IsBackground = false;
                    thread.Name = "GetDeviceSettingsThread";

                    thread.Start();
                }
			}

            private void GetDeviceSettingsThread()
            {
                if (dc.Device == null)
                {
                    OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.LedNoDevice);
                    return;
                }

                OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(result));
                    return;
                }

				// The directive is overwritten by the out parameter. The two string arrays start
				// as null and are filled through ref.
				HostTypes directive = HostTypes.HostNone;
				String[] stringCollection = null;
				String[] setStringCollection = null;

                result = dc.Device.GetDeviceAutomationSettings(
					out directive,
                    ref stringCollection,
					ref setStringCollection);

                if (result != LECResponse.LecSuccess)
                {
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
					LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(result));
					return;
                }
				
				// A failure to list files aborts the read, unlike the script list below, which
				// also accepts LecInsufficientData.
				List<FileItem> fileItems = new List<FileItem>();
                result = dc.Device.GetDeviceFileList(
					LECFolderLocation.eflFileList, String.Empty, ref fileItems);

				if (result != LECResponse.LecSuccess)
				{
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
					LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.GetDeviceSettingsThread - Error3: " + Convert.ToString(result));
					return;
				}

                List<FileItem> scriptItems = new List<FileItem>();
                result = dc.Device.GetDeviceFileList(
                    LECFolderLocation.eflScriptFileList, String.Empty, ref scriptItems);

                // LecInsufficientData counts as success here and for the network shares. A device
                // that returns partial lists still gets a record.
                switch (result)
                {
                    case LECResponse.LecSuccess:
                    case LECResponse.LecInsufficientData:

                        NetworkShareCollection networkShares = null;
                        result = dc.Device.GetDeviceNetworkShares(ref networkShares);

                        switch(result)
                        {
                            case LECResponse.LecSuccess:
                            case LECResponse.LecInsufficientData:

                                // Both file lists are passed by ref into the record. Scripting
                                // support and the model come from the device at read time.
                                this.currentRecord = new AutomationRecord(
                                    dc.Device.DeviceModel,
                                    directive,
                                    dc.Device.SupportsScripting,
                                    stringCollection,
                                    setStringCollection,
                                    ref fileItems,
                                    ref scriptItems);

                                // The baseline is cloned for the same reason as in the other
                                // settings classes.
                                this.originalRecord = this.currentRecord.Clone();

                                Initialized = true;
                                OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.LecSuccess);
                                dc.DisconnectDevice();

                                break;

                            default:

                                dc.DisconnectDevice();
                                OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                                // Error5 is the network share failure and Error4 below is the
                                // script list failure. The numbers do not follow the call order.
                                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.GetDeviceSettingsThread - Error5: " + Convert.ToString(result));
                                return;
                        }
                        break;

                    default:

                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.GetDeviceSettingsThread - Error4: " + Convert.ToString(result));
                        return;
                }
            }

			internal override LECResponse SetDeviceSettings()
			{
                if (!Invalid)
                    return LECResponse.LecSuccess;

                OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.LecSuccess);

                LECResponse result = dc.Device.SetDeviceConfigMode(false);

                if (result != LECResponse.LecSuccess)
                {
                    OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                    UpdateOutputWindow(false, LocStr.GetLocStr(3398) + " : " + result.ToString(), Color.Red, true);
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.SetDeviceSettings - Error1: " + Convert.ToString(result));
                    return result;
                }

                // A successful write here does not set dc.restartNeeded, unlike the logging and
                // global settings.
                if
                (this.CurrentRecord.startupHostInvalid ||
                this.CurrentRecord.jobCollectionInvalid ||
                this.CurrentRecord.scriptStringsInvalid)
                {
                    // Startup host, job selection and script strings are sent together whenever
                    // any one of them changed.
                    UpdateOutputWindow(false, LocStr.GetLocStr(4248) + "...", Color.Black, true);

                    result = dc.Device.SetDeviceAutomationSettings(
                        this.CurrentRecord.GetStartupHost(),
                        this.CurrentRecord.GetSelectionList(),
                        this.CurrentRecord.GetScriptStrings());

                    if (result != LECResponse.LecSuccess)
                    {
                        dc.DisconnectDevice();
                        OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
                        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "DeviceConfigurator.AutomationSettings.SetDeviceSettings - Error2: " + Convert.ToString(result));
                        return result;
                    }

                    UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
                }

                OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.LecSuccess);
                dc.DisconnectDevice();

                Initialized = false;
                Invalid = false;
                return LECResponse.LecSuccess;
			}

            private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                if (dc.ParentForm == null) return;
                if (!dc.ParentForm.IsHandleCreated) return;
                if (dc.ParentForm.InvokeRequired)
                {
                    Object[] args = { sender, programStatus, resultCode };
                    dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
                }
                else
                {
                    UpdateUI(this, programStatus, resultCode);
                }
            }

            private void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
            {
                switch (programStatus)
                {
                    case ProgramStatus.NoDevice:

                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        dc.ControlCategoryState(false);
                        dc.comboBoxCurrentDevice.Enabled = true;
                        dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
                        break;

                    case ProgramStatus.GetSettingsFromDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        dc.propertyGrid.SelectedObject = null;
                        dc.propertyGrid.Tag = null;

                        dc.comboBoxCurrentDevice.Enabled = false;
                        break;

                    case ProgramStatus.GetSettingsComplete:

                        dc.ControlCategoryState(true);
                        dc.comboBoxCurrentDevice.Enabled = true;

                        if (resultCode == LECResponse.LecSuccess)
                        {
                            this.CurrentRecord.ManageBrowsableProps();

                            dc.propertyGrid.SelectedObject = this.CurrentRecord;
                            dc.propertyGrid.Tag = this;
                            this.Initialized = true;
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

                    case ProgramStatus.SetSettingsOnDevice:

                        dc.Cursor = Cursors.WaitCursor;
                        break;

                    case ProgramStatus.SetSettingsComplete:

                        if (resultCode != LECResponse.LecSuccess)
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

			internal override void OnPropertyChange()
			{
				Invalid = !this.CurrentRecord.Equals(this.originalRecord);

				this.CurrentRecord.ManageBrowsableProps();

				if (dc.eh != null)
					dc.eh.Invoke(this, true);
			}
		}

		#endregion // CalriNo.MarkerLib.NET.DeviceConfigurator.AutomationSettings class

#endregion // Setting Classes

#region Enums

        /// <summary>
		/// CalriNo.MarkerLib.NET.DeviceConfigurator.ProgramStatus enum
		/// </summary>
		private enum ProgramStatus
		{
			/// <summary>
			/// The explicit values keep the numbering stable. UpdateUI has no case for Default or
			/// InitializeSettingsPanel and ignores them.
			/// </summary>
			Default = 0,

            NoDevice = 1,
			InitializeSettingsPanel = 2,

			GetSettingsFromDevice = 3,
			GetSettingsComplete = 4,

			SetSettingsOnDevice = 5,
			SetSettingsComplete = 6
		}
  

		#endregion // Enums

        #region Events


        /// <summary>
        /// CalriNo.MarkerLib.NET.DeviceConfigurator.UIEventHandler
        /// </summary>
        private delegate void UIEventHandler(System.Object sender, ProgramStatus programStatus, LECResponse resultCode);
        /// <summary>
        /// CalriNo.MarkerLib.NET.DeviceConfigurator.LogUIEventHandler
        /// </summary>
        private delegate void LogUIEventHandler(Boolean finished, String logString, Color stringColor, Boolean newLine);

        #endregion
    }

}
