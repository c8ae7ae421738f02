using System;
using System.Collections.Generic;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The list of devices the library has detected, for the mark-execution, device-file, motion,
	/// options and watch forms and LECLibrary. It fills itself from LECLibrary's detection events: every device a broadcast
	/// reports joins the list once, and the list starts over when the network changes, as the
	/// device tree (DeviceListener) does with its own list.
	/// </summary>
	public sealed class LECDetectionManager
	{
		private static readonly LECDetectionManager instance = new LECDetectionManager();

		private readonly List<BaseDetectedDevice> deviceList = new List<BaseDetectedDevice>();
		private BaseDetectedDevice lastUsedDevice;
		private bool allowConnectionModeChange = true;

		private LECDetectionManager()
		{
			LECLibrary.Instance.OnDetectionEvent += OnBroadcastNotification;
			LECLibrary.Instance.OnNetworkChangeEvent += OnNetworkChange;
		}

		public static LECDetectionManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The detected devices in the order they were first reported. A copy, so callers may keep it
		/// while detection goes on.
		/// </summary>
		public List<BaseDetectedDevice> DeviceList
		{
			get
			{
				lock (deviceList)
				{
					return new List<BaseDetectedDevice>(deviceList);
				}
			}
		}

		public BaseDetectedDevice[] DeviceListArray
		{
			get
			{
				lock (deviceList)
				{
					return deviceList.ToArray();
				}
			}
		}

		/// <summary>
		/// The device last picked for marking or file transfer; connection mode 1 (previous device)
		/// reads it.
		/// </summary>
		public BaseDetectedDevice LastUsedDevice
		{
			get { return lastUsedDevice; }
			set { lastUsedDevice = value; }
		}

		public bool AllowConnectionModeChange
		{
			get { return allowConnectionModeChange; }
			set { allowConnectionModeChange = value; }
		}

		/// <summary>
		/// A device can take a job when it is free (Ready) or only alarmed (the test DeviceFileManager makes);
		/// a null device never can.
		/// </summary>
		public bool DeviceAvailable(BaseDetectedDevice device)
		{
			if (device == null)
				return false;

			switch (device.StateCode)
			{
				case ConnectionStatus.Ready:
				case ConnectionStatus.Alarmed:
					return true;
			}
			return false;
		}

		public BaseDetectedDevice FindDeviceByFriendlyName(string friendlyName)
		{
			lock (deviceList)
			{
				return deviceList.Find(d => String.Equals(d.FriendlyName, friendlyName));
			}
		}

		public BaseDetectedDevice FindDeviceByID(string deviceID)
		{
			lock (deviceList)
			{
				return deviceList.Find(d => String.Equals(d.DeviceID, deviceID));
			}
		}

		private void OnBroadcastNotification(object sender, LECBroadcastEventArgs e)
		{
			if (e == null || e.sender == null)
				return;

			lock (deviceList)
			{
				if (!deviceList.Contains(e.sender))
					deviceList.Add(e.sender);
			}
		}

		private void OnNetworkChange()
		{
			lock (deviceList)
			{
				deviceList.Clear();
			}
		}
	}
}
