using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
	public partial class ProcessControlWatch : BaseIOWatch
	{
        public ProcessControlWatch()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Makes sure that the handle of this control exists once the control is created
		/// </summary>
		protected override void OnCreateControl()
		{
			// make sure handle for this control is created properly
			base.OnCreateControl();

			// CreateHandle forces a window handle even if the control is never shown, so later
			// updates that need the handle have one to use.
			if (!IsHandleCreated)
			{
				CreateHandle();
			}
		}

		/// <summary>
		/// SaveDeviceNames Saves device names to GUI control object
		/// </summary>
		/// <param name="deviceID"></param>
		/// <param name="friendlyName"></param>
        protected override void SaveDeviceNames(string deviceID, string friendlyName)
		{
			// These go to the shared Watch settings, so only one process-control device selection
			// is remembered for every instance of this watch.
			CalriNo.MarkerLib.NET.Properties.Watch.Default.ProcessControlWatchDeviceID = deviceID;
			CalriNo.MarkerLib.NET.Properties.Watch.Default.ProcessControlWatchDeviceName = friendlyName; 
		}

		/// <summary>
		/// GetDeviceNames Gets settings from GUI Control
		/// </summary>
		/// <param name="deviceID"></param>
		/// <param name="friendlyName"></param>
        protected override void GetDeviceNames(ref string deviceID, ref string friendlyName)
		{
			deviceID = CalriNo.MarkerLib.NET.Properties.Watch.Default.ProcessControlWatchDeviceID;
			friendlyName = CalriNo.MarkerLib.NET.Properties.Watch.Default.ProcessControlWatchDeviceName; 

        }

		/// <summary>
		/// Invoke_OnUpdateDeviceState updates visual state of device display
		/// </summary>
		/// <param name="baseDevice"></param>
        protected override void Invoke_OnUpdateDeviceState(BaseDetectedDevice baseDevice)
		{
			// With no device every bit reads as clear, so each lamp shows its hollow black "off"
			// state rather than keeping the last value.
			uint dio = 0x0;
			if (baseDevice != null)
				dio = baseDevice.CurrentDIO;

			// Each row is greyed out while no device is connected; its lamp is still redrawn as
			// off below.
			panelJobSelect.Enabled = baseDevice != null;
			if ((dio & 0x20u) > 0)
			{
				labelLEDJobSelect.Text = "●";
				labelLEDJobSelect.ForeColor = Color.Green;
			}
			else
			{
				labelLEDJobSelect.Text = "○";
				labelLEDJobSelect.ForeColor = Color.Black;
			}

			panelReadyToMark.Enabled = baseDevice != null;
			if ((dio & 0x20000u) > 0)
			{
				labelLEDReadyToMark.Text = "●";
				labelLEDReadyToMark.ForeColor = Color.Green;
			}
			else
			{
				labelLEDReadyToMark.Text = "○";
				labelLEDReadyToMark.ForeColor = Color.Black;
			}

			panelStartMark.Enabled = baseDevice != null;
			if ((dio & 0x10u) > 0)
			{
				labelLEDStartMark.Text = "●";
				labelLEDStartMark.ForeColor = Color.Green;
			}
			else
			{
				labelLEDStartMark.Text = "○";
				labelLEDStartMark.ForeColor = Color.Black;
			}

			panelAbort.Enabled = baseDevice != null;
			// Abort is the only signal lit in red; every other active signal is lit in green.
			if ((dio & 0x100000u) > 0)
			{
				labelLEDAbort.Text = "●";
				labelLEDAbort.ForeColor = Color.Red;
			}
			else
			{
				labelLEDAbort.Text = "○";
				labelLEDAbort.ForeColor = Color.Black;
			}

			panelJobBusy.Enabled = baseDevice != null;
			if ((dio & 0x8000u) > 0)
			{
				labelLEDJobBusy.Text = "●";
				labelLEDJobBusy.ForeColor = Color.Green;
			}
			else
			{
				labelLEDJobBusy.Text = "○";
				labelLEDJobBusy.ForeColor = Color.Black;
			}

			panelMarkInProgress.Enabled = baseDevice != null;
			if ((dio & 0x4000u) > 0)
			{
				labelLEDMarkInProgress.Text = "●";
				labelLEDMarkInProgress.ForeColor = Color.Green;
			}
			else
			{
				labelLEDMarkInProgress.Text = "○";
				labelLEDMarkInProgress.ForeColor = Color.Black;
			}
		}
    }
}
