/*
 * Reads network, name and laser settings from the selected marking device and writes edited
 * network and name values back, keeping the configurator control's property grid, device combo
 * box, cursor and error page in step with each stage. Each nested settings class follows one
 * cycle: a read method puts the device into config mode, gathers values, builds a current record
 * plus a cloned original, and reports progress through OnStatusChange. OnStatusChange marshals
 * each status to the UI thread, where UpdateUI reacts according to the ProgramStatus value.
 * OnPropertyChange compares the current record with the original to set Invalid. SetDeviceSettings
 * writes only when Invalid is set and then clears Initialized, so the next GetDeviceSettings goes
 * back to the device. State is shared through the outer control's fields, such as Device,
 * restartNeeded, lastLaserSource and eh.
 */
using System;
using System.Timers;

using System.Threading;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Microsoft.Win32;

using CalriNo.MarkerLib.NET;
using LECDefinitions = CalriNo.LECDefinitions;
using LECCommonLib = CalriNo.LECCommonLib;
using LocalizedStrings = CalriNo.LocalizedStrings;

using System.Xml.Serialization;
using CalriNo;


namespace CalriNo.MarkerLib.NET
{
	public sealed partial class DeviceConfigurator : UserControl
	{
		#region Network Settings
		internal sealed partial class NetworkSettings : BaseSettings
		{
			/// <summary>
			/// Reads the network configuration in a fixed order: DHCP mode, IP, subnet mask,
			/// gateway, factory protocol, then shares. It stops at the first call that does not
			/// return LDS_NORMAL, reports GetSettingsComplete with that code so UpdateUI switches
			/// to the error page, and logs it.
			/// </summary>
			private void GetDeviceSettingsThread()
			{
				// With no device selected nothing is read; LDS_STARTUP_MODE is passed as the code,
				// and the NoDevice branch of UpdateUI clears the grid and hands the status to the
				// outer control.
				if (dc.Device == null)
				{
					OnStatusChange(this, ProgramStatus.NoDevice, LECDefinitions.LECResponse.LDS_STARTUP_MODE);
					return;
				}

				// Sent before any device call so the UI shows a wait cursor and locks the device
				// combo box while the reads run.
				this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECDefinitions.LECResponse.LDS_NORMAL);
				LECDefinitions.LECResponse lecr;

				// Go into config mode
				lecr = dc.Device.SetDeviceConfigMode(false);
				// If config mode cannot be entered, the code goes straight to the UI and the log;
				// the failure paths after this point also call DisconnectDevice before reporting.
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(lecr));
					return;
				}

				string deviceIP = string.Empty;
				string deviceNetMask = string.Empty;
				string deviceGateway = string.Empty;
				// Passed by ref below; the record later keeps DHCP only as a bool that is true
				// when this value is Automatic.
				LECDefinitions.DHCPModeType deviceDHCPMode = LECDefinitions.DHCPModeType.Automatic;

				// Get device dhcp status
				lecr = dc.Device.GetDeviceDHCPMode(ref deviceDHCPMode);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					// Each read failure disconnects first, then reports the failing code and logs
					// it with an error tag for the step.
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(lecr));
					return;
				}


				// Get device IP
				lecr = dc.Device.GetDeviceIP(ref deviceIP);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error3: " + Convert.ToString(lecr));
					return;
				}

				// Get actual net mask
				lecr = dc.Device.GetDeviceSubnetMask(ref deviceNetMask);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error4: " + Convert.ToString(lecr));
					return;
				}



				// Get actual gateway
				lecr = dc.Device.GetDeviceGateway(ref deviceGateway);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error4: " + Convert.ToString(lecr));
					return;
				}

				// HostNone is only the starting value handed to the ref read below.
				LECCommonLib.HostTypes factoryProtocol = LECCommonLib.HostTypes.HostNone;

				// Get device protocol
				lecr = dc.Device.GetDeviceFactoryProtocol(ref factoryProtocol);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					dc.DisconnectDevice();
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error6: " + Convert.ToString(lecr));
					return;
				}

				// Get device shares
				NetworkShareCollection deviceShares = new NetworkShareCollection();
				// Shares are read last into a fresh collection that the record keeps.
				lecr = dc.Device.GetDeviceNetworkShares(ref deviceShares);
				switch (lecr)
				{
					case LECDefinitions.LECResponse.LDS_NORMAL:
					// LDS_NO_SHARED_PATHS_EXIST is grouped with LDS_NORMAL, so a device without
					// shares still gets a record built from the values read above.
					case LECDefinitions.LECResponse.LDS_NO_SHARED_PATHS_EXIST:

						// DHCP mode collapses to a bool here: for example, a Static device gives
						// false.
						this.currentRecord = new ConnectivityRecord(dc.Device, dc.Device.FriendlyName, (deviceDHCPMode == LECDefinitions.DHCPModeType.Automatic), deviceIP, deviceNetMask, deviceGateway, factoryProtocol, deviceShares);
						// The clone is the baseline OnPropertyChange compares against, so Invalid
						// stays false until currentRecord stops equalling it.
						this.originalRecord = this.currentRecord.Clone();
						// Initialized is the flag the GetDeviceSettings methods in this code check
						// to skip re-reading the device.
						this.Initialized = true;
						this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
						// The completion is posted before the disconnect; because OnStatusChange
						// may queue UpdateUI with BeginInvoke, the UI update can run before or
						// after this call.
						dc.DisconnectDevice();

						break;

					default:
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.GetDeviceSettingsThread - Error7: " + Convert.ToString(lecr));
						break;
				}
			}

			// Set device settings
			internal override LECDefinitions.LECResponse SetDeviceSettings()
			{
				// Writes back only the fields whose per-field invalid flags are set on
				// CurrentRecord, in the order name, IP, mask, gateway, DHCP mode, factory
				// protocol. The first failing write disconnects, reports SetSettingsComplete with
				// its code, prints a red line with localized string 3398, logs, and returns that
				// code. Writes already sent are not undone here.
				LECDefinitions.LECResponse lecr;

				// Invalid false means OnPropertyChange found CurrentRecord equal to the original,
				// so success is returned without touching the device.
				if (this.Invalid == false)
					return LECDefinitions.LECResponse.LDS_NORMAL;

				this.OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECDefinitions.LECResponse.LDS_NORMAL);

				this.OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECDefinitions.LECResponse.LDS_NORMAL);

				// Go into config mode
				lecr = dc.Device.SetDeviceConfigMode(false);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error1: " + Convert.ToString(lecr));
					return lecr;
				}



				// Each block runs only for a changed field and first prints that field's localized
				// progress text followed by "...".
				if (this.CurrentRecord.deviceNameInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3469) + "...", Color.Black, true);
					// The local flag is seeded from the control's current value and passed by ref
					// to SetDeviceName; it is copied back after success, so the control's flag
					// ends up as whatever the device call leaves in it.
					bool restartNeeded = dc.restartNeeded;
					lecr = dc.Device.SetDeviceName(this.CurrentRecord.DeviceName, ref restartNeeded);
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error2: " + Convert.ToString(lecr));
						return lecr;
					}
					dc.restartNeeded = restartNeeded;
					// Each successful write prints localized string 258 in black after its
					// progress line.
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}

				if (this.CurrentRecord.deviceIPAddressInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3470) + "...", Color.Black, true);
					lecr = dc.Device.SetDeviceIP(this.CurrentRecord.DeviceIPAddress);
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error3: " + Convert.ToString(lecr));
						return lecr;
					}
					// A successful change to IP, mask, gateway, DHCP mode or factory protocol sets
					// dc.restartNeeded to true outright; only the name step lets the device call
					// decide.
					dc.restartNeeded = true;
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}

				if (this.CurrentRecord.deviceNetMaskInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3471) + "...", Color.Black, true);
					lecr = dc.Device.SetDeviceSubnetMask(this.CurrentRecord.DeviceNetMask);
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error4: " + Convert.ToString(lecr));
						return lecr;
					}
					dc.restartNeeded = true;
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}


				if (this.CurrentRecord.deviceGatewayInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(4425) + "...", Color.Black, true);
					lecr = dc.Device.SetDeviceGateway(this.CurrentRecord.DeviceGateway);
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error5: " + Convert.ToString(lecr));
						return lecr;
					}
					dc.restartNeeded = true;
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}

				if (this.CurrentRecord.deviceDHCPEnabledInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3472) + "...", Color.Black, true);
					// The record's bool maps back to the enum: true gives Automatic, false gives
					// Static.
					if (this.CurrentRecord.DeviceDHCPEnabled)
						lecr = dc.Device.SetDeviceDHCPMode(LECDefinitions.DHCPModeType.Automatic);
					else
						lecr = dc.Device.SetDeviceDHCPMode(LECDefinitions.DHCPModeType.Static);
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error6: " + Convert.ToString(lecr));
						return lecr;
					}
					dc.restartNeeded = true;
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}

				if (this.CurrentRecord.factoryProtocolInvalid)
				{
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(4082) + "...", Color.Black, true);
					// The protocol value comes from the record's GetFactoryProtocol method.
					lecr = dc.Device.SetDeviceFactoryProtocol(this.CurrentRecord.GetFactoryProtocol());
					if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
					{
						dc.DisconnectDevice();
						this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
						this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.NetworkSettings.SetDeviceSettings - Error7: " + Convert.ToString(lecr));
						return lecr;
					}
					dc.restartNeeded = true;
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);
				}

				// After every flagged field is written, success is reported before the device is
				// disconnected.
				this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECDefinitions.LECResponse.LDS_NORMAL);
				dc.DisconnectDevice();
				// Clearing Initialized makes the next read go to the device, so the grid then
				// shows what the device now holds instead of the edited record.
				this.Initialized = false;
				// Invalid is cleared because the edits have been sent; originalRecord is not
				// touched here, and the next read replaces both records.
				this.Invalid = false;
				return LECDefinitions.LECResponse.LDS_NORMAL;
			}

			// Enable/disable control buttons routine
			private void OnStatusChange(object sender, ProgramStatus programStatus, LECDefinitions.LECResponse resultCode)
			{
				// The status is dropped when there is no parent form or its handle is not yet
				// created, because BeginInvoke needs a window handle; UpdateUI then never runs for
				// that status.
				if (dc.ParentForm == null)
					return;
				if (dc.ParentForm.IsHandleCreated == false)
					return;

				// Off the UI thread, BeginInvoke queues UpdateUI and returns at once, so the
				// calling thread does not wait for the UI; on the UI thread UpdateUI runs inline.
				if (this.dc.ParentForm.InvokeRequired)
				{
					// The argument order matches UpdateUI's parameters: sender, status, result
					// code.
					object[] args = new object[] { sender, programStatus, resultCode };
					dc.BeginInvoke(new UIEventHandler(this.UpdateUI), args);
				}
				else
					UpdateUI(this, programStatus, resultCode);
			}



			// Update UI on delegate
			private void UpdateUI(object sender, ProgramStatus programStatus, LECDefinitions.LECResponse resultCode)
			{
				// Any status value not listed here leaves the UI unchanged.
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
						// Device selection is locked during the read so the user cannot switch
						// devices mid-read; GetSettingsComplete unlocks it for both outcomes.
						dc.comboBoxCurrentDevice.Enabled = false;
						break;

					case ProgramStatus.GetSettingsComplete:
						dc.ControlCategoryState(true);
						dc.comboBoxCurrentDevice.Enabled = true;
						if (resultCode == LECDefinitions.LECResponse.LDS_NORMAL)
						{
							// Browsable properties are adjusted before the record is bound, so the
							// grid is filled with the adjusted set.
							this.CurrentRecord.ManageBrowsableProps();
							dc.propertyGrid.SelectedObject = CurrentRecord;
							// Tag keeps this settings object with the grid, next to the record it
							// edits.
							dc.propertyGrid.Tag = this;
							this.Initialized = true;
						}
						else
						{
							dc.propertyGrid.SelectedObject = null;
							dc.propertyGrid.Tag = null;
							// On failure the wizard moves to the error page, whose label shows
							// localized string 3394, a colon and the enum name of the code.
							dc.wizardTabControl.NextPage(dc.tabPageError);
							dc.labelError.Text = LocalizedStrings.LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
						}
						dc.Cursor = Cursors.Default;
						break;

					case ProgramStatus.SetSettingsOnDevice:
						dc.Cursor = Cursors.WaitCursor;
						break;

					case ProgramStatus.SetSettingsComplete:
						// A successful write leaves the grid and page as they are; only a failure
						// switches to the error page, and the cursor is reset in both cases.
						if (resultCode != LECDefinitions.LECResponse.LDS_NORMAL)
						{
							dc.propertyGrid.SelectedObject = null;
							dc.propertyGrid.Tag = null;
							dc.wizardTabControl.NextPage(dc.tabPageError);
							dc.labelError.Text = LocalizedStrings.LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
						}
						dc.Cursor = Cursors.Default;
						break;
				}
			}

			// Call invoke when data changes
			internal override void OnPropertyChange()
			{
				// Invalid is recomputed from the Equals result on every change rather than
				// latched, so it reflects only the latest comparison with the record read from the
				// device.
				this.Invalid = (CurrentRecord.Equals(this.originalRecord) == false);
				this.CurrentRecord.ManageBrowsableProps();

				// The outer control's handler is called only when one is set, always with true as
				// the second argument.
				if (dc.eh != null)
					dc.eh.Invoke(this, true);
			}
		} // End Class NetworkSettings
		#endregion

		#region PCIe Name Settings
		/// <summary>
		/// Edits only the device's friendly name, using the same read, compare and write cycle as
		/// NetworkSettings with a single PCIeNameRecord and one device write.
		/// </summary>
		internal sealed class PCIeNameSettings : BaseSettings
		{
			public PCIeNameSettings(DeviceConfigurator dc)
				: base(dc)
			{
			}
			// Working record
			private PCIeNameRecord originalRecord;

			// Current record
			private PCIeNameRecord currentRecord;

			// Current record
			internal PCIeNameRecord CurrentRecord
			{
				get { return this.currentRecord; }
				set
				{
					// Equals is called on the new value, so the assigned record must not be null.
					this.currentRecord = value;
					this.Invalid = (currentRecord.Equals(originalRecord) == false);
				}
			}

			// Get Device settings
			internal override void GetDeviceSettings()
			{
				// If Initialized, we have already loaded the settings
				if (Initialized)
				{
					// When the settings are already loaded, no thread starts and the device is not
					// touched; GetSettingsComplete with LDS_NORMAL is replayed so UpdateUI rebinds
					// the existing CurrentRecord.
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECDefinitions.LECResponse.LDS_NORMAL);
					return;
				}

				// Launch thread
				Thread workerThread = new Thread(GetDeviceSettingsThread);
				// This is a foreground thread, so the process does not exit until the read
				// finishes.
				workerThread.IsBackground = false;
				workerThread.Name = "GetDeviceSettingsThread";
				workerThread.Start();

			}


			private void GetDeviceSettingsThread()
			{

				if (dc.Device == null)
				{
					OnStatusChange(this, ProgramStatus.NoDevice, LECDefinitions.LECResponse.LDS_STARTUP_MODE);
					return;
				}

				// Same wait-cursor and lock step as the network read, sent before any device call.
				this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECDefinitions.LECResponse.LDS_NORMAL);
				LECDefinitions.LECResponse lecr;

				// Go into config mode
				lecr = dc.Device.SetDeviceConfigMode(false);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.PCIeNameSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(lecr));
					return;
				}

				// Create new record
				this.currentRecord = new PCIeNameRecord(dc.Device.FriendlyName, dc.Device.FriendlyName);

				// Save a copy in the original record.
				this.originalRecord = this.currentRecord.Clone();


				// Both record constructor arguments take the device's current FriendlyName, and
				// the original is a clone, so Invalid stays false until the name is edited. Config
				// mode is the only device call made during this read.
				this.Initialized = true;
				this.OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECDefinitions.LECResponse.LDS_NORMAL);
				dc.DisconnectDevice();
			}


			// Set device settings
			internal override LECDefinitions.LECResponse SetDeviceSettings()
			{
				LECDefinitions.LECResponse lecr;

				// Nothing changed, so nothing is sent.
				if (this.Invalid == false)
					return LECDefinitions.LECResponse.LDS_NORMAL;

				this.OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECDefinitions.LECResponse.LDS_NORMAL);

				// The progress line is printed before config mode, so a config-mode failure
				// appears as this line followed by the red error line.
				this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3888) + "...", Color.Black, true);

				// Go into config mode
				lecr = dc.Device.SetDeviceConfigMode(false);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.PCIeNameSettings.SetDeviceSettings - Error1: " + Convert.ToString(lecr));
					return lecr;
				}

				bool restartNeeded3 = false;
				// The name is the only field, so once Invalid is set the record's FriendlyName is
				// written without a per-field check.
				lecr = dc.Device.SetDeviceName(this.currentRecord.FriendlyName, ref restartNeeded3);
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, lecr);
					this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(3398) + " : " + lecr.ToString(), Color.Red, true);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.PCIeNameSettings.SetDeviceSettings - Error: " + Convert.ToString(lecr));
					return lecr;
				}

				// Success is reported and printed before Initialized is cleared and the device is
				// disconnected; the cleared flag makes the next GetDeviceSettings start a new read
				// thread.
				this.OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECDefinitions.LECResponse.LDS_NORMAL);
				this.UpdateOutputWindow(false, LocalizedStrings.LocStr.GetLocStr(258), Color.Black, true);

				this.Initialized = false;
				this.Invalid = false;

				dc.DisconnectDevice();
				return LECDefinitions.LECResponse.LDS_NORMAL;
			}



			// Enable/disable control buttons routine
			private void OnStatusChange(object sender, ProgramStatus programStatus, LECDefinitions.LECResponse resultCode)
			{
				// Same marshalling rule as in NetworkSettings: the status is dropped without a
				// created parent-form handle, and it is queued with BeginInvoke when called off
				// the UI thread.
				if (dc.ParentForm == null)
					return;
				if (dc.ParentForm.IsHandleCreated == false)
					return;

				if (dc.ParentForm.InvokeRequired)
				{
					object[] args = new object[] { sender, programStatus, resultCode };
					dc.BeginInvoke(new UIEventHandler(UpdateUI), args);
				}
				else
					UpdateUI(this, programStatus, resultCode);
			}



			// Update UI on delegate
			private void UpdateUI(object sender, ProgramStatus programStatus, LECDefinitions.LECResponse resultCode)
			{
				// Same branches as the network UpdateUI, here binding the PCIe name record.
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
						if (resultCode == LECDefinitions.LECResponse.LDS_NORMAL)
						{
							this.CurrentRecord.ManageBrowsableProps();
							dc.propertyGrid.SelectedObject = CurrentRecord;
							dc.propertyGrid.Tag = this;
							this.Initialized = true;
						}
						else
						{
							dc.propertyGrid.SelectedObject = null;
							dc.propertyGrid.Tag = null;
							dc.wizardTabControl.NextPage(dc.tabPageError);
							dc.labelError.Text = LocalizedStrings.LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
						}
						dc.Cursor = Cursors.Default;
						break;

					case ProgramStatus.SetSettingsOnDevice:
						dc.Cursor = Cursors.WaitCursor;
						break;

					case ProgramStatus.SetSettingsComplete:
						if (resultCode != LECDefinitions.LECResponse.LDS_NORMAL)
						{
							dc.propertyGrid.SelectedObject = null;
							dc.propertyGrid.Tag = null;
							dc.wizardTabControl.NextPage(dc.tabPageError);
							dc.labelError.Text = LocalizedStrings.LocStr.GetLocStr(3394) + ": " + resultCode.ToString();
						}
						dc.Cursor = Cursors.Default;
						break;
				}
			}

			// Call invoke when data changes
			internal override void OnPropertyChange()
			{
				// Same comparison against the clone taken at read time, then the outer control's
				// handler is notified.
				this.Invalid = (CurrentRecord.Equals(this.originalRecord) == false);
				this.CurrentRecord.ManageBrowsableProps();

				if (dc.eh != null)
					dc.eh.Invoke(this, true);
			}
		} // End Class PCIeNameSettings
		#endregion

		#region Laser

		internal sealed partial class LaserSettings : BaseSettings
		{
			public LaserSettings(DeviceConfigurator dc)
				: base(dc)
			{
			}
			// Working record

			private BaseConfigRecord originalRecord;

			// Current record
			private BaseConfigRecord currentRecord;

			// Running lists locally of the Device laser list anf file list
			private List<BaseConfigRecord> pcFileList = new List<BaseConfigRecord>();
			/// <summary>
			/// Both lists are cleared and refilled on each device read. pcFileList comes from the
			/// laser files installed on this PC; deviceFileList is filled by the device.
			/// </summary>
			private List<BaseConfigRecord> deviceFileList = new List<BaseConfigRecord>();

			// Current record
			internal BaseConfigRecord CurrentRecord
			{
				get
				{
					return this.currentRecord;
				}
				set
				{
					this.currentRecord = value;
					// As with the other records, Equals runs on the new value, so null must not be
					// assigned.
					this.Invalid = (currentRecord.Equals(originalRecord) == false);
				}
			}

			// Get Device settings
			internal override void GetDeviceSettings()
			{
				// If Initialized, we have already loaded the settings
				if (Initialized)
				{
					// When the settings are already loaded, DisplayList re-shows the cached data
					// with no device access and no status change.
					DisplayList();
					return;
				}

				// Display in the right order
				dc.labelSelectedLaser.Text = String.Empty;
				// The source combo is rebuilt on every uncached read. Item 3108 is always first;
				// items 3109 and 3564 are added only for the five hardware models listed.
				dc.comboBoxLaserFileSource.Items.Clear();
				dc.comboBoxLaserFileSource.Items.Add(LocalizedStrings.LocStr.GetLocStr(3108));
				// The null check short-circuits, so with no device only the first item is added
				// and the read thread then reports NoDevice.
				if (dc.Device != null && ((dc.Device.DeviceModel == LECDefinitions.HardwareModel.HWDModel_B_XLR8)
				  || (dc.Device.DeviceModel == LECDefinitions.HardwareModel.HWDModel_A_XLR8)
				  || (dc.Device.DeviceModel == LECDefinitions.HardwareModel.HWDModel_Lance_HW)
				  || (dc.Device.DeviceModel == LECDefinitions.HardwareModel.HWDModel_DS_XLR8)
				  || (dc.Device.DeviceModel == LECDefinitions.HardwareModel.HWDModel_LS_XLR8)
					))
				{
					dc.comboBoxLaserFileSource.Items.Add(LocalizedStrings.LocStr.GetLocStr(3109));
					dc.comboBoxLaserFileSource.Items.Add(LocalizedStrings.LocStr.GetLocStr(3564));
					dc.comboBoxLaserFileSource.SelectedIndex = dc.lastLaserSource;
				}
				// Clamps the saved source to the items present. For example, lastLaserSource 2 on
				// a model outside the list gives Count 1, and 2 > 0, so index 0 is selected. On a
				// listed model Count is 3 and index 2 is kept.
				if (dc.lastLaserSource > dc.comboBoxLaserFileSource.Items.Count - 1)
					dc.comboBoxLaserFileSource.SelectedIndex = 0;
				else
					dc.comboBoxLaserFileSource.SelectedIndex = dc.lastLaserSource;

				// Launch thread
				Thread workerThread = new Thread(GetDeviceSettingsThread);
				// This is a foreground read thread, like the PCIe one.
				workerThread.IsBackground = false;
				workerThread.Name = "GetDeviceSettingsThread";
				workerThread.Start();
			}

			private void GetDeviceSettingsThread()
			{

				if (dc.Device == null)
				{
					// The missing device is logged here as well as reported.
					OnStatusChange(this, ProgramStatus.NoDevice, LECDefinitions.LECResponse.LDS_STARTUP_MODE);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.LaserSettings.GetDeviceSettingsThread - Error: NoDevice");
					return;
				}

				LECDefinitions.LECResponse lecr;

				// Go into config mode
				lecr = dc.Device.SetDeviceConfigMode(false);
				// Here config mode is entered before GetSettingsFromDevice is reported, so a
				// config-mode failure reaches GetSettingsComplete without the wait cursor having
				// been set.
				if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
				{
					OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
					LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.LaserSettings.GetDeviceSettingsThread - Error1: " + Convert.ToString(lecr));
					return;
				}

				this.OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECDefinitions.LECResponse.LDS_NORMAL);

				// Get PC Laser list of files
				this.pcFileList.Clear();
				// Clearing both lists first keeps repeated reads from piling up duplicate entries.
				this.deviceFileList.Clear();
				List<LaserConfig> lcl = new List<LaserConfig>();
				LECLibrary.Instance.GetInstalledLaserList(ref lcl, false, true);
				foreach (LaserConfig laserConfig in lcl)
				{
					// Each PC record keeps its LaserConfig, is marked as a laser configuration
					// file, stores only the last path segment of CurrentFilePath, and uses
					// DisplayName for both name arguments.
					pcFileList.Add(new BaseConfigRecord(laserConfig, LECDefinitions.LECFolderLocation.LCL_LASER_CONFIGURATION_FILE, Path.GetFileName(laserConfig.CurrentFilePath), laserConfig.DisplayName, laserConfig.DisplayName));
				}

				// Get Device Laser list of files
				lecr = dc.Device.GetInstalledLaserList(ref this.deviceFileList);
				switch (lecr)
				{
					case LECDefinitions.LECResponse.LDS_NORMAL:
					// LDS_VALUE_INVALID from the device list is accepted like LDS_NORMAL. lecr is
					// then overwritten by GetActiveLaser, so by the completion call below it is
					// always LDS_NORMAL.
					case LECDefinitions.LECResponse.LDS_VALUE_INVALID:

						// Now we need the active laser to see if it is one in our file system (and so the local file changed or if it is some other file)
						LaserConfig curLaser = null;
						// The active laser is needed to decide which local record, if any, the
						// device is currently using.
						lecr = dc.Device.GetActiveLaser(ref curLaser);
						if (lecr != LECDefinitions.LECResponse.LDS_NORMAL)
						{
							dc.DisconnectDevice();
							OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
							LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.LaserSettings.GetDeviceSettingsThread - Error3: " + Convert.ToString(lecr));
							return;
						}
						// Search the local list based on the file path and see if it is there
						BaseConfigRecord bcr = SearchForDeviceRecord(curLaser.CurrentFilePath);
						// When a record matches the active laser's path, localized suffix 3107 is
						// appended to that record's DisplayName in place, so the list entry
						// carries the marker, and the clone made afterwards includes it. Otherwise
						// originalRecord becomes a placeholder with no LaserConfig, location
						// LCL_NOT_EXIST, an empty file name and localized string 3467 for both
						// names.
						if (bcr != null)
						{
							bcr.DisplayName += " " + LocalizedStrings.LocStr.GetLocStr(3107);
							this.originalRecord = bcr.Clone();
						}
						else
							this.originalRecord = new BaseConfigRecord(null, LECDefinitions.LECFolderLocation.LCL_NOT_EXIST, "", LocalizedStrings.LocStr.GetLocStr(3467), LocalizedStrings.LocStr.GetLocStr(3467));

						// Call completion
						OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
						// The completion is posted before the disconnect; with BeginInvoke,
						// UpdateUI runs later on the UI thread.
						dc.DisconnectDevice();
						break;

					default:
						// Any other result from the device list read disconnects, reports the code
						// and logs it; the active laser is not read.
						dc.DisconnectDevice();
						OnStatusChange(this, ProgramStatus.GetSettingsComplete, lecr);
						LECLibrary.Instance.Log(LECCommonLib.LoggingFlag.LMLog_Device, "DeviceConfigurator.LaserSettings.GetDeviceSettingsThread - Error2: " + Convert.ToString(lecr));
						break;
				}
			}

		} // End Class LaserSettings

		#endregion

	} // End Class DeviceConfigurator
} // End Namespace
