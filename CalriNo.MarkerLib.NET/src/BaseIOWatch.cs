/*
 * A Windows Forms user control that lets the user pick one detected device from a drop-down and
 * then watches that device's broadcasts. When the control is created, it subscribes to the
 * library's detection event and to a shared timer. When the parent form loads, Initialize fills
 * the list with the saved device name, or a localized text if none is known, and starts the timer.
 * Broadcasts for the selected device ID are marshalled to the UI thread and handed to the
 * overridable Invoke_OnUpdateDeviceState. The timer sends null there once broadcasts stop for
 * longer than the timeout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MarkLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public partial class BaseIOWatch : UserControl
    {
        private delegate void ChangeDeviceStateHandler(BaseDetectedDevice baseDevice);

        /// <summary>
        /// Static, so every instance adds its own Tick handler to this one timer, and each
        /// instance's Initialize restarts it.
        /// </summary>
        private static Timer broadcastTimer = new Timer();
        private static int timerInterval = 1000;
        /// <summary>
        /// Milliseconds, compared with TickCount differences; with a one-second tick, a silent
        /// device is reported between five and six seconds after its last broadcast.
        /// </summary>
        private static int deviceBroadcastTimeout = 5000;

        private string deviceID = string.Empty; 
        private string friendlyName = string.Empty;

        private bool resourcesReleased = false;
        private int lastBroadcastTick = 0;

        public BaseIOWatch()
        {
            InitializeComponent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // This will force the CreateHandle call so we can get updates from the control
            // before it's actually been shown on the parent form for the first time.
            if (!IsHandleCreated)                   
                CreateHandle();

            // The Control now has a handle, and it can receive events. We can now request
            // updated device status information using the UpdateDevices function.                    
            if (this.ParentForm != null)
                this.ParentForm.Load += new EventHandler(ParentForm_Load);
                                                        
            LECLibrary.Instance.OnDetectionEvent += new LECLibrary.DeviceDetectionNotification(OnBroadcastNotification);
            broadcastTimer.Tick += new EventHandler(broadcastTimer_Tick);

        }

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true; the resourcesReleased flag turns later calls
            // into no-ops.
            ReleaseResources();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void ReleaseResources()
        {
            if (resourcesReleased == false)
            {
                resourcesReleased = true;
               
                // A newly built delegate still removes the earlier one, because delegate equality
                // compares target and method.
                LECLibrary.Instance.OnDetectionEvent -= new LECLibrary.DeviceDetectionNotification(OnBroadcastNotification);
                broadcastTimer.Tick -= new EventHandler(broadcastTimer_Tick);
            }
        }

        public virtual void LocalizeStrings()
        {
        }

        protected virtual void Initialize()
        {
            comboBoxDeviceList.Items.Clear();
            // Derived classes supply the saved names by ref; the base version leaves both empty,
            // which leads to the localized text below.
            GetDeviceNames(ref deviceID, ref friendlyName);
            if (!deviceID.Equals(string.Empty))
            {
                comboBoxDeviceList.Items.Add(friendlyName);
                comboBoxDeviceList.SelectedIndex = 0;
             
            }
            else
            {
                comboBoxDeviceList.Items.Add(LocStr.GetLocStr(2071));
                comboBoxDeviceList.SelectedIndex = 0;
             
            }
            broadcastTimer.Interval = timerInterval;
            broadcastTimer.Enabled = true;
            broadcastTimer.Start();
        }

        protected virtual void SaveDeviceNames(string deviceID, string friendlyName)
        {
        }

        protected virtual void GetDeviceNames(ref string deviceID, ref string friendlyName)
        {
        }

        private void OnUpdateDeviceState(BaseDetectedDevice baseDevice)
        {

            // Updates are dropped until the parent form exists and has a handle.
            if (ParentForm == null)
                return; 

            if (!ParentForm.IsHandleCreated)
                return; 

            // Broadcasts may arrive on another thread; BeginInvoke queues the handler on the UI
            // thread without blocking the caller.
            if (ParentForm.InvokeRequired)
            {
                object[] args = new object[1];                
                args[0] = baseDevice;
                this.BeginInvoke(new ChangeDeviceStateHandler(Invoke_OnUpdateDeviceState), args);

            }
            else
            {
                Invoke_OnUpdateDeviceState(baseDevice);
            }          
        }

        /// <summary>
        /// Gets null when the selection changes or the broadcast timeout expires, so overrides must
        /// handle a null device.
        /// </summary>
        protected virtual void Invoke_OnUpdateDeviceState(BaseDetectedDevice baseDevice)
        {
            
        }

        //This will get device state from our broadcast message
        public void OnBroadcastNotification(object sender, LECBroadcastEventArgs e)
        {
            if (e.sender == null)
                return;

            if (e.sender == null)
                return;

            BaseDetectedDevice baseDevice = e.sender;          
            // Only broadcasts for the selected ID update state or reset the timeout; all others
            // are ignored.
            if (baseDevice.DeviceID.Equals(deviceID))
            {
                OnUpdateDeviceState(baseDevice);
                lastBroadcastTick = Environment.TickCount;
            }          
        }

        private void ParentForm_Load(object sender, EventArgs e)
        {
            Initialize();                       
        }

        // The drop down just opened, populate it with the current list of available devices.
        private void toolStripComboBoxDeviceList_DropDown(object sender, EventArgs e)
        {
            controlsutil.UpdateFontStyle(comboBoxDeviceList, FontStyle.Regular);
            comboBoxDeviceList.Items.Clear();
            // The device objects themselves are added, so their display text comes from the device
            // type, and DropDownClosed recognises a pick by its type.
            BaseDetectedDevice[] deviceArray = LECDetectionManager.Instance.DeviceListArray;
            foreach (BaseDetectedDevice device in deviceArray)
            {
                comboBoxDeviceList.Items.Add(device);
            }
        }

        // The drop down list was closed, if there is was a selection, then
        // make sure the device names get populated with that selection.
        private void toolStripComboBoxDeviceList_DropDownClosed(object sender, EventArgs e)
        {
            controlsutil.UpdateFontStyle(comboBoxDeviceList, FontStyle.Bold);

            // Closing without a selection clears both names; a device pick shrinks the list to its
            // single friendly name.
            if (comboBoxDeviceList.SelectedItem == null)
            {
                deviceID = string.Empty;
                friendlyName = string.Empty;
                comboBoxDeviceList.Items.Clear();
                comboBoxDeviceList.Items.Add(LocStr.GetLocStr(2071));
                comboBoxDeviceList.SelectedIndex = 0;
            }
            else if (comboBoxDeviceList.SelectedItem is BaseDetectedDevice)
            {
                deviceID = ((BaseDetectedDevice)(comboBoxDeviceList.SelectedItem)).DeviceID;
                friendlyName = ((BaseDetectedDevice)(comboBoxDeviceList.SelectedItem)).FriendlyName;
                SaveDeviceNames(deviceID, friendlyName);
                // Persists whatever SaveDeviceNames wrote into the settings.
                Properties.Watch.Default.Save();
                comboBoxDeviceList.Items.Clear();
                comboBoxDeviceList.Items.Add(friendlyName);
                comboBoxDeviceList.SelectedIndex = 0;

            }
            // Resets the reported state to null until a broadcast for the new device arrives.
            OnUpdateDeviceState(null);
        }

        private void broadcastTimer_Tick(object sender, EventArgs e)
        {
            //Make sure that we have received the last broadcast from sender
            if (Environment.TickCount - lastBroadcastTick > deviceBroadcastTimeout)
            {
                OnUpdateDeviceState(null);
            }
        }

    }
}
