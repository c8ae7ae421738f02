/*
 * Implements several device-settings pages hosted by DeviceConfigurator. The MOTF, date/time and
 * COM port classes each read one group of settings from the connected device on a worker thread.
 * Each keeps a cloned baseline of the record to detect edits, binds the editable record to the
 * shared property grid, and writes it back only when it differs from the baseline. Progress moves
 * from GetDeviceSettings to GetDeviceSettingsThread to OnStatusChange to UpdateUI, and
 * OnStatusChange marshals to the UI thread when needed. State shared through dc includes the grid,
 * cursor, device combo box, error page, restartNeeded and the device connection, which is dropped
 * after each read or write attempt.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Threading;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
#pragma warning disable CS1591
namespace CalriNo.MarkerLib.NET
{
  public sealed partial class DeviceConfigurator : UserControl
  {        
    #region Internal classes
    #region InterlockSettings class
    internal sealed partial class InterlockSettings : BaseSettings
    {
      /// <summary>
      /// Applies one ProgramStatus to the shared controls of dc. A status with no case here leaves
      /// the UI unchanged.
      /// </summary>
      void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
      {
        switch (programStatus)
        {
          case ProgramStatus.NoDevice:
            // Clearing both SelectedObject and Tag leaves the grid empty while there is no device
            // to edit.
            dc.propertyGrid.SelectedObject = null;
            dc.propertyGrid.Tag = null;
            dc.ControlCategoryState(false);
            dc.comboBoxCurrentDevice.Enabled = true;
            // Forwards NoDevice to the configurator's own OnStatusChange so the outer control sees
            // the same status and result code.
            dc.OnStatusChange(this, ProgramStatus.NoDevice, resultCode);
            break;
          case ProgramStatus.GetSettingsFromDevice:
            dc.Cursor = Cursors.WaitCursor;
            dc.propertyGrid.SelectedObject = null;
            dc.propertyGrid.Tag = null;
            // The device combo box stays disabled during the read and is enabled again by
            // GetSettingsComplete or NoDevice, so the selected device cannot change mid-read.
            dc.comboBoxCurrentDevice.Enabled = false;
            break;
          case ProgramStatus.GetSettingsComplete:
            dc.ControlCategoryState(true);
            dc.comboBoxCurrentDevice.Enabled = true;
            if (resultCode == LECResponse.Success)
            {
              // ManageBrowsableProps runs before the record is bound, so the grid is built from
              // the record's adjusted properties.
              CurrentRecord.ManageBrowsableProps();
              dc.propertyGrid.SelectedObject = CurrentRecord;
              dc.propertyGrid.Tag = this;
              // Setting Initialized here makes the next GetDeviceSettings call reuse the loaded
              // record instead of reading the device again.
              Initialized = true;
            }
            else
            {
              dc.propertyGrid.SelectedObject = null;
              dc.propertyGrid.Tag = null;
              // On failure the wizard switches to the error page. The label joins a localized
              // prefix with the enum name of the result, for example "<prefix>:
              // DeviceNotConnected".
              dc.wizardTabControl.NextPage(dc.tabPageError);
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            // The cursor is restored on both the success and failure branches.
            dc.Cursor = Cursors.Default;
            break;
          case ProgramStatus.SetSettingsOnDevice:
            dc.Cursor = Cursors.WaitCursor;
            break;
          case ProgramStatus.SetSettingsComplete:
            // Only a failed write changes the grid or page. A successful write leaves the bound
            // record displayed.
            if (resultCode != LECResponse.Success)
            {
              dc.propertyGrid.SelectedObject = null;
              dc.propertyGrid.Tag = null;
              dc.wizardTabControl.NextPage(dc.tabPageError);
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
        }
      }

      internal override void OnPropertyChange()
      {
        // Recomputes the unsaved-changes flag from the baseline. If a value is edited and then
        // edited back so Equals is true, Invalid returns to false and nothing is written.
        Invalid = !CurrentRecord.Equals(originalRecord);
        CurrentRecord.ManageBrowsableProps();
        // The configurator's eh handler is raised with this object and true, and only when
        // something is subscribed.
        if (dc.eh != null)
          dc.eh(this, true);
      }
    }
    #endregion

    #region MOTFSettings class
    /// <summary>
    /// Handles laser MOTF device settings 
    /// IBICC and CSL only.
    /// </summary>
    internal sealed class MOTFSettings : BaseSettings
    {
      /// <summary>
      /// Baseline cloned from the values read from the device; edits are compared against it.
      /// </summary>
      private MOTFRecord originalRecord;
      /// <summary>
      /// Working record shown in the property grid and edited by the user.
      /// </summary>
      private MOTFRecord currentRecord;

      public MOTFSettings(DeviceConfigurator dc)
        : base(dc)
      {
      }

      /// <summary>
      /// Replacing the record through this setter also recomputes Invalid against the baseline.
      /// </summary>
      internal MOTFRecord CurrentRecord
      {
        get => currentRecord;
        set
        {
          currentRecord = value;
          Invalid = !currentRecord.Equals(originalRecord);
        }
      }
      /// <summary>
      /// Get device settings.
      /// </summary>
      internal override void GetDeviceSettings()
      {
        // The cached path reports completion at once without touching the device. It still goes
        // through OnStatusChange, so UpdateUI rebinds the existing record to the grid.
        if (Initialized)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Success);
          return;
        }

        // The device is read on a separate foreground thread, so the UI thread is not blocked and
        // the process does not end before the read finishes.
        Thread t = new Thread(GetDeviceSettingsThread) { IsBackground = false, Name = "GetDeviceSettingsThread" };
        t.Start();
      }
      void GetDeviceSettingsThread()
      {
        // Without a device, the method reports NoDevice with DeviceNotConnected and returns before
        // any device call.
        if (dc.Device == null)
        {
          OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.DeviceNotConnected);
          return;
        }

        // Announced before any device I/O so the UI shows the wait cursor and locks device
        // selection.
        OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        // If switching to config mode fails, the error is reported and logged. This branch does
        // not call DisconnectDevice.
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.MOTFSettings.GetDeviceSettingsThread - Error1: {Convert.ToString(result)}");
          return;
        }

        // Out arguments are always assigned by the callee, so these initial values are overwritten
        // whenever the call returns.
        MOTFMode encoderMode = MOTFMode.RotaryEncoderOnly;
        bool dualInputFlag = false;
        double encoder1Cal = 1;
        double encoder2Cal = 1;
        int partDirection = 0;
        double rCenterX = 0;
        double rCenterY = 0;

        // Get MOTF device settings
        result = dc.Device.GetDeviceMOTFSettings(out encoderMode, out dualInputFlag, out encoder1Cal, out encoder2Cal, out partDirection, out rCenterX, out rCenterY);
        // If the read fails, the device is disconnected before the failure is reported and logged.
        if (result != LECResponse.Success)
        {
          dc.DisconnectDevice();
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.MOTFSettings.GetDeviceSettingsThread - Error2: {Convert.ToString(result)}");
          return;
        }

        // Clone provides the baseline that OnPropertyChange and the CurrentRecord setter compare
        // against, so a freshly read record starts with no unsaved changes.
        currentRecord = new MOTFRecord(encoderMode, dualInputFlag, encoder1Cal, encoder2Cal, partDirection, rCenterX, rCenterY);
        originalRecord = currentRecord.Clone();

        // Initialized is set on this thread before the completion status is sent, and UpdateUI
        // sets it again on success.
        Initialized = true;

        // When called from this worker thread, OnStatusChange queues UpdateUI with BeginInvoke, so
        // the grid may be rebound after DisconnectDevice below has run.
        OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

        dc.DisconnectDevice();
      }

      /// <summary>
      /// Runs synchronously on the caller's thread. It returns Success at once when there are no
      /// unsaved edits, otherwise the code of the first failing device call, or Success after the
      /// write.
      /// </summary>
      internal override LECResponse SetDeviceSettings()
      {
        if (!Invalid)
          return LECResponse.Success;

        OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        // If config mode fails, the failure is reported, shown in red in the output window and
        // logged, and the method returns without disconnecting.
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(3398)} : {result}", Color.Red, true);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.MOTFSettings.SetDeviceSettings - Error1: {Convert.ToString(result)}");
          return result;
        }

        // The device is written only when the record's motfInvalid flag is set. Otherwise the
        // method still completes, disconnects and clears both flags.
        if (CurrentRecord.motfInvalid)
        {
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(4255)}...", Color.Black, true);
          // All seven values are sent in one call, in the same order GetDeviceMOTFSettings
          // returned them.
          result = dc.Device.SetDeviceMOTFSettings(
            CurrentRecord.GetEncoderMode(),
            CurrentRecord.GetDualInputFlag(),
            CurrentRecord.GetEncoder1Cal(),
            CurrentRecord.Encoder2Cal,
            CurrentRecord.GetPartDirection(),
            CurrentRecord.RotationCenter.X,
            CurrentRecord.RotationCenter.Y);
          // If the write fails, the device is disconnected, the failure is reported and logged,
          // and restartNeeded is left unchanged.
          if (result != LECResponse.Success)
          {
            dc.DisconnectDevice();
            OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
            LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.MOTFSettings.SetDeviceSettings - Error2: {Convert.ToString(result)}");
            return result;
          }

          // restartNeeded is raised only after a successful write, then a localized line is added
          // to the output window.
          dc.restartNeeded = true;
          UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
        }

        OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Success);

        dc.DisconnectDevice();

        // Clearing Initialized makes the next GetDeviceSettings read the device again, so the grid
        // shows the values as stored rather than the cached record.
        Initialized = false;

        // Invalid is cleared after a successful save. The baseline is replaced on the next read.
        Invalid = false;

        return LECResponse.Success;
      }

      /// <summary>
      /// Drops the status when there is no parent form or its window handle does not exist yet, so
      /// nothing is invoked on a control without a handle.
      /// </summary>
      private void OnStatusChange(object sender, ProgramStatus programStatus, LECResponse resultCode)
      {
        if (dc.ParentForm == null)
          return;

        if (!dc.ParentForm.IsHandleCreated)
          return;

        // On a worker thread, UpdateUI is queued asynchronously on dc with an argument array in
        // UIEventHandler's parameter order. On the UI thread it is called directly.
        if (dc.ParentForm.InvokeRequired)
        {
          object[] args = { sender, programStatus, resultCode };
          dc.BeginInvoke(new DeviceConfigurator.UIEventHandler(UpdateUI), args);
        }
        else
        {
          UpdateUI(this, programStatus, resultCode);
        }
      }

      /// <summary>
      /// Same status handling as the other settings classes, applied to this class's MOTF record.
      /// </summary>
      void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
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
            if (resultCode == LECResponse.Success)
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
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
          case ProgramStatus.SetSettingsOnDevice:
            dc.Cursor = Cursors.WaitCursor;
            break;
          case ProgramStatus.SetSettingsComplete:
            if (resultCode != LECResponse.Success)
            {
              dc.propertyGrid.SelectedObject = null;
              dc.propertyGrid.Tag = null;
              dc.wizardTabControl.NextPage(dc.tabPageError);
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
        }
      }

      /// <summary>
      /// Recomputes Invalid against the MOTF baseline, re-runs ManageBrowsableProps on the edited
      /// record, then raises eh if subscribed.
      /// </summary>
      internal override void OnPropertyChange()
      {
        Invalid = !CurrentRecord.Equals(originalRecord);
        CurrentRecord.ManageBrowsableProps();
        if (dc.eh != null)
          dc.eh(this, true);
      }
    }
    #endregion

    #region DateTimeSettings class
    /// <summary>
    /// Handles laser Date/Time device settings 
    /// IBICC only.
    /// </summary>
    internal sealed class DateTimeSettings : BaseSettings
    {
      /// <summary>
      /// Baseline of the date/time values as read from the device.
      /// </summary>
      private DateTimeRecord originalRecord;
      /// <summary>
      /// Working date/time record bound to the grid.
      /// </summary>
      private DateTimeRecord currentRecord;

      public DateTimeSettings(DeviceConfigurator dc)
        : base(dc)
      {
      }

      /// <summary>
      /// Assigning a new record recomputes Invalid against the baseline.
      /// </summary>
      internal DateTimeRecord CurrentRecord
      {
        get => currentRecord;
        set
        {
          currentRecord = value;
          Invalid = !currentRecord.Equals(originalRecord);
        }
      }
      /// <summary>
      /// Get device settings.
      /// </summary>
      internal override void GetDeviceSettings()
      {
        // A record already loaded is shown again without a new device read.
        if (Initialized)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Success);
          return;
        }

        // The read runs on a foreground worker thread, as in the MOTF page.
        Thread t = new Thread(GetDeviceSettingsThread) { IsBackground = false, Name = "GetDeviceSettingsThread" };
        t.Start();
      }
      void GetDeviceSettingsThread()
      {
        // With no device, only NoDevice is reported and no device call is made.
        if (dc.Device == null)
        {
          OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.DeviceNotConnected);
          return;
        }

        OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        // Config-mode failure is reported and logged without disconnecting.
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.DateTimeSettings.GetDeviceSettingsThread - Error1: {Convert.ToString(result)}");
          return;
        }

        // deviceDateTime is an out argument and is always overwritten. timeZoneArray is passed by
        // ref, so the callee receives null and may replace it.
        int deviceDateTime = 0;
        string[] timeZoneArray = null;

        // Get date/time device settings
        result = dc.Device.GetDeviceDateTimeSettings(out deviceDateTime, ref timeZoneArray);
        // If the read fails, the device is disconnected first, then the failure is reported and
        // logged.
        if (result != LECResponse.Success)
        {
          dc.DisconnectDevice();
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.DateTimeSettings.GetDeviceSettingsThread - Error2: {Convert.ToString(result)}");
          return;
        }

        // The device time and the time-zone list form the record, and its clone becomes the
        // baseline for edit detection.
        currentRecord = new DateTimeRecord(deviceDateTime, timeZoneArray);
        originalRecord = currentRecord.Clone();

        Initialized = true;

        // UpdateUI may run after the disconnect below because it is queued asynchronously from
        // this thread.
        OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

        dc.DisconnectDevice();
      }

      /// <summary>
      /// Writes only when Invalid is set and returns the first failing code. On success it
      /// disconnects and forces a fresh read next time.
      /// </summary>
      internal override LECResponse SetDeviceSettings()
      {
        if (!Invalid)
          return LECResponse.Success;

        OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(3398)} : {result}", Color.Red, true);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.DateTimeSettings.SetDeviceSettings - Error1: {Convert.ToString(result)}");
          return result;
        }

        // The write runs when either the date/time flag or the time-zone flag is set. In both
        // cases the only value sent is the time-zone index from the record.
        if (CurrentRecord.deviceDateTimeInvalid || CurrentRecord.deviceTimeZoneInvalid)
        {
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(4254)}...", Color.Black, true);
          result = dc.Device.SetDeviceDateTimeSettings(CurrentRecord.GetTimeZoneIndex());
          // Write failure disconnects, reports and logs without raising restartNeeded.
          if (result != LECResponse.Success)
          {
            dc.DisconnectDevice();
            OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
            LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.DateTimeSettings.SetDeviceSettings - Error2: {Convert.ToString(result)}");
            return result;
          }

          // A restart is flagged only after the write succeeds.
          dc.restartNeeded = true;
          UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
        }

        OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Success);

        dc.DisconnectDevice();

        // Initialized and Invalid are cleared so the next visit rereads the device.
        Initialized = false;

        Invalid = false;

        return LECResponse.Success;
      }

      /// <summary>
      /// Drops the status without a parent form or window handle. Otherwise it marshals to the UI
      /// thread when called from a worker.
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
          dc.BeginInvoke(new DeviceConfigurator.UIEventHandler(UpdateUI), args);
        }
        else
        {
          UpdateUI(this, programStatus, resultCode);
        }
      }

      /// <summary>
      /// Status handling identical to the MOTF page, but it binds the date/time record.
      /// </summary>
      void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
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
            if (resultCode == LECResponse.Success)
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
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
          case ProgramStatus.SetSettingsOnDevice:
            dc.Cursor = Cursors.WaitCursor;
            break;
          case ProgramStatus.SetSettingsComplete:
            if (resultCode != LECResponse.Success)
            {
              dc.propertyGrid.SelectedObject = null;
              dc.propertyGrid.Tag = null;
              dc.wizardTabControl.NextPage(dc.tabPageError);
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
        }
      }

      /// <summary>
      /// Edit handler: compares against the date/time baseline, re-runs ManageBrowsableProps and
      /// raises eh when subscribed.
      /// </summary>
      internal override void OnPropertyChange()
      {
        Invalid = !CurrentRecord.Equals(originalRecord);
        CurrentRecord.ManageBrowsableProps();
        if (dc.eh != null)
          dc.eh(this, true);
      }
    }
    #endregion

    #region COMPortSettings class
    /// <summary>
    /// Handles laser COM port device settings 
    /// IBICC and CSL only.
    /// </summary>
    internal sealed class COMPortSettings : BaseSettings
    {
      /// <summary>
      /// Baseline of the COM port modes and baud rates as read.
      /// </summary>
      private COMPortRecord originalRecord;
      /// <summary>
      /// Working COM port record shown in the grid.
      /// </summary>
      private COMPortRecord currentRecord;

      public COMPortSettings(DeviceConfigurator dc)
        : base(dc)
      {
      }

      /// <summary>
      /// The setter recomputes Invalid for the newly assigned record.
      /// </summary>
      internal COMPortRecord CurrentRecord
      {
        get => currentRecord;
        set
        {
          currentRecord = value;
          Invalid = !currentRecord.Equals(originalRecord);
        }
      }
      /// <summary>
      /// Get device settings.
      /// </summary>
      internal override void GetDeviceSettings()
      {
        // The cached record is reused while Initialized is true.
        if (Initialized)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Success);
          return;
        }

        // The device read happens on a foreground worker thread.
        Thread t = new Thread(GetDeviceSettingsThread) { IsBackground = false, Name = "GetDeviceSettingsThread" };
        t.Start();
      }
      void GetDeviceSettingsThread()
      {
        // Without a device, NoDevice is reported and no device call is made.
        if (dc.Device == null)
        {
          OnStatusChange(this, ProgramStatus.NoDevice, LECResponse.DeviceNotConnected);
          return;
        }

        OnStatusChange(this, ProgramStatus.GetSettingsFromDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        // Config-mode failure is reported and logged without disconnecting.
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.COMPortSettings.GetDeviceSettingsThread - Error1: {Convert.ToString(result)}");
          return;
        }

        // These values are defaults only; the out arguments below always overwrite them when the
        // call returns.
        LECCOMPortMode com1Mode = LECCOMPortMode.cpm_Unassigned;
        COMPortRecord.BaudRate com1Baud = COMPortRecord.BaudRate.Baud9600;
        LECCOMPortMode com2Mode = LECCOMPortMode.cpm_Unassigned;
        COMPortRecord.BaudRate com2Baud = COMPortRecord.BaudRate.Baud9600;
        LECCOMPortMode com3Mode = LECCOMPortMode.cpm_Unassigned;
        COMPortRecord.BaudRate com3Baud = COMPortRecord.BaudRate.Baud9600;

        // Get COM port device settings
        result = dc.Device.GetDeviceCOMPortSettings(out com1Mode, out com1Baud, out com2Mode, out com2Baud, out com3Mode, out com3Baud);
        // If the read fails, the device is disconnected before the failure is reported.
        if (result != LECResponse.Success)
        {
          dc.DisconnectDevice();
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.COMPortSettings.GetDeviceSettingsThread - Error2: {Convert.ToString(result)}");
          return;
        }

        // Besides the three mode and baud pairs, the record also receives the device's model and
        // license read from dc.Device.
        currentRecord = new COMPortRecord(dc.Device.DeviceModel, dc.Device.DeviceLicense, com1Mode, com1Baud, com2Mode, com2Baud, com3Mode, com3Baud);

        // The clone taken here is the baseline for Equals in the setter and in OnPropertyChange.
        originalRecord = currentRecord.Clone();

        Initialized = true;

        OnStatusChange(this, ProgramStatus.GetSettingsComplete, result);

        // The disconnect happens after the completion status is queued, so the grid update may
        // follow it.
        dc.DisconnectDevice();
      }

      /// <summary>
      /// Skips the device when nothing changed. Otherwise it writes through config mode and returns
      /// the first failing code.
      /// </summary>
      internal override LECResponse SetDeviceSettings()
      {
        if (!Invalid)
          return LECResponse.Success;

        OnStatusChange(this, ProgramStatus.SetSettingsOnDevice, LECResponse.Success);

        // Switch device to config mode. Do not save current settings.
        LECResponse result = dc.Device.SetDeviceConfigMode(false);
        if (result != LECResponse.Success)
        {
          OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(3398)} : {result}", Color.Red, true);
          LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.COMPortSettings.SetDeviceSettings - Error1: {Convert.ToString(result)}");
          return result;
        }

        // The write runs when any of the six per-port flags is set, and then all three ports are
        // sent together.
        if (CurrentRecord.com1ModeInvalid || CurrentRecord.com2ModeInvalid || CurrentRecord.com3ModeInvalid || CurrentRecord.com1BaudInvalid || CurrentRecord.com2BaudInvalid || CurrentRecord.com3BaudInvalid)
        {
          UpdateOutputWindow(false, $"{LocStr.GetLocStr(4251)}...", Color.Black, true);
          result = dc.Device.SetDeviceCOMPortSettings(
            CurrentRecord.COM1Mode,
            CurrentRecord.COM1Baud,
            CurrentRecord.COM2Mode,
            CurrentRecord.COM2Baud,
            CurrentRecord.COM3Mode,
            CurrentRecord.COM3Baud);
          // Write failure disconnects, reports and logs, and leaves restartNeeded unchanged.
          if (result != LECResponse.Success)
          {
            dc.DisconnectDevice();
            OnStatusChange(this, ProgramStatus.SetSettingsComplete, result);
            LECLibrary.Instance.Log(LoggingFlag.EXCEPTION, $"DeviceConfigurator.COMPortSettings.SetDeviceSettings - Error2: {Convert.ToString(result)}");
            return result;
          }

          // restartNeeded is set only after the COM port write succeeds.
          dc.restartNeeded = true;
          UpdateOutputWindow(false, LocStr.GetLocStr(258), Color.Black, true);
        }

        OnStatusChange(this, ProgramStatus.SetSettingsComplete, LECResponse.Success);

        dc.DisconnectDevice();

        // Cleared flags force a fresh read on the next GetDeviceSettings.
        Initialized = false;

        Invalid = false;

        return LECResponse.Success;
      }

      /// <summary>
      /// Drops the status without a parent form or its handle. Otherwise it queues UpdateUI via
      /// BeginInvoke from a worker thread or calls it directly on the UI thread.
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
          dc.BeginInvoke(new DeviceConfigurator.UIEventHandler(UpdateUI), args);
        }
        else
        {
          UpdateUI(this, programStatus, resultCode);
        }
      }

      /// <summary>
      /// Same UI transitions as the other pages, applied to the COM port record.
      /// </summary>
      void UpdateUI(object sender, ProgramStatus programStatus, LECResponse resultCode)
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
            if (resultCode == LECResponse.Success)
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
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
          case ProgramStatus.SetSettingsOnDevice:
            dc.Cursor = Cursors.WaitCursor;
            break;
          case ProgramStatus.SetSettingsComplete:
            if (resultCode != LECResponse.Success)
            {
              dc.propertyGrid.SelectedObject = null;
              dc.propertyGrid.Tag = null;
              dc.wizardTabControl.NextPage(dc.tabPageError);
              dc.labelError.Text = LocStr.GetLocStr(3394) + ": " + resultCode;
            }
            dc.Cursor = Cursors.Default;
            break;
        }
      }

      /// <summary>
      /// Recomputes Invalid against the COM port baseline, re-runs ManageBrowsableProps and raises
      /// eh when subscribed.
      /// </summary>
      internal override void OnPropertyChange()
      {
        Invalid = !CurrentRecord.Equals(originalRecord);
        CurrentRecord.ManageBrowsableProps();
        if (dc.eh != null)
          dc.eh(this, true);
      }
    }
    #endregion

    #region LoggingSettings class
    /// <summary>
    /// Handles laser board Logging device settings 
    /// IBICC and CSL only.
    /// </summary>
    internal sealed partial class LoggingSettings : BaseSettings
    {
      /// <summary>
      /// Baseline of the logging settings used for edit detection.
      /// </summary>
      private LoggingRecord originalRecord;
      /// <summary>
      /// Working logging record bound to the grid.
      /// </summary>
      private LoggingRecord currentRecord;

      public LoggingSettings(DeviceConfigurator dc)
        : base(dc)
      {
      }

      /// <summary>
      /// The setter recomputes Invalid by comparing the new record with the baseline.
      /// </summary>
      internal LoggingRecord CurrentRecord
      {
        get => currentRecord;
        set
        {
          currentRecord = value;
          Invalid = !currentRecord.Equals(originalRecord);
        }
      }
      /// <summary>
      /// Get device settings.
      /// </summary>
      internal override void GetDeviceSettings()
      {
        // While Initialized is true, completion is reported at once and the device is not read
        // again.
        if (Initialized)
        {
          OnStatusChange(this, ProgramStatus.GetSettingsComplete, LECResponse.Success);
          return;
        }

        // Otherwise GetDeviceSettingsThread runs on a foreground worker thread, keeping device I/O
        // off the UI thread.
        Thread t = new Thread(GetDeviceSettingsThread) { IsBackground = false, Name = "GetDeviceSettingsThread" };
        t.Start();
      }
    }
    #endregion
    #endregion
  }
}
