/*
 * Holds one device's latest broadcast data together with its sender address and the tick time of
 * its last update, and runs its own timer to detect expiry. Every assignment of ServerData resets
 * the update tick and the retry count. The timer fires every expiration time plus two seconds;
 * once the data is older than the expiration, a SysInfoData entry is marked NOT_AVAILABLE and a
 * single update event is raised.
 */
namespace CalriNo.LECBroadcast
{
	using System;
	using System.Threading;
	using System.Runtime.CompilerServices;
	using System.Net;
	using System.Net.Sockets;
	using System.Net.NetworkInformation;

	using CalriNo.LECDefinitions;
	using CalriNo.LECCommonLib;
	using CalriNo.ELDELIACommonLib;
	using CalriNo.SolbeLia;

	/// <summary>
	/// DeviceBroadcastPacket class that contains a broadcast of a device on the network.
	/// </summary>
	internal class DeviceBroadcastPacket
	{
		#region private members

		private AdvertiseEventHandler	onAdvertiseEvent;
		private Timer					validateTimer;
		private int						expirationTime = 8000;    // Default Broadcast packet expiration in msec

		private string					m_strClientData		= "";
		private BaseConfig				m_oServerData;
		/// <summary>
		/// An Environment.TickCount value in milliseconds; the age check subtracts ints, which
		/// stays correct when the tick counter wraps.
		/// </summary>
		private int						m_dtLastUpdate;
		private IPAddress				m_ipServerAddress;
		private uint					m_uiContactRetry;

		#endregion

		#region Public Members

		/// <summary>
		/// Starts no timer, so an entry built this way never expires.
		/// </summary>
		public DeviceBroadcastPacket()
		{
		}

		public DeviceBroadcastPacket(IPAddress serverAddress, BaseConfig serverData, int expirationTime)
		{
			ServerAddress	= serverAddress;
			ServerData	= serverData;
			this.expirationTime = expirationTime;

			// Initialize the validate timer
			TimerCallback tcb		=  new TimerCallback(ValidateTimeoutCallback);
			// Both the first firing and the period are ValidateTimeout, e.g. 10000 ms for the
			// default 8000.
			validateTimer			= new Timer(tcb, this, ValidateTimeout, ValidateTimeout);

		}

		/// <summary>
		/// OnAdvertiseEvent is used to notify callers of advertisement changes
		/// on the network.
		/// </summary>
		public event AdvertiseEventHandler OnAdvertiseEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{	onAdvertiseEvent += value;	}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{	onAdvertiseEvent -= value;	}
		}
		
		private int ValidateTimeout
		{
			get {return expirationTime + 2000;}
		}

		public BaseConfig ServerData
		{
			get { return m_oServerData; }

			set
			{
				m_oServerData	= value;
				m_dtLastUpdate	= Environment.TickCount;
				m_uiContactRetry= 0;
			}
		}

		public int LastUpdate
		{
			get {return m_dtLastUpdate;}
		}

		public IPAddress ServerAddress
		{
			get { return m_ipServerAddress; }

			set
			{
				m_ipServerAddress = value;
			}
		}

		public uint ContactRetry
		{
			get { return m_uiContactRetry; }
			set { m_uiContactRetry = value;}
		}

		public string ClientData
		{
			get { return m_strClientData; }
			set { m_strClientData = value; }
		}

		public Type GetDataType()
		{
			return ServerData.GetType();
		}

		#endregion 

		#region Private Methods

		public void ValidateTimeoutCallback(object stateInfo)
		{
			// Stops periodic firing while the check runs so that callbacks cannot overlap; the
			// timer is restarted at the end.
			if (validateTimer != null)
				validateTimer.Change(Timeout.Infinite, ValidateTimeout);

			AdvertiseEventArgs	e = null;
			int iServerDataTickCount = Environment.TickCount;

			if (iServerDataTickCount - LastUpdate >= expirationTime)	// Timed out intended packets
			{
				// StatInfoData entries are left unchanged on timeout and are never removed here.
				if (ServerData is SysInfoData)
				{
					BaseConfig	BaseConfigData	= ServerData;
					SysInfoData	sysInfoData		= BaseConfigData as SysInfoData;

					// Announced once only; later timeouts find NOT_AVAILABLE already set and raise
					// nothing.
					if (sysInfoData.StateCode != ConnectionStatus.NOT_AVAILABLE)
					{
						sysInfoData.StateCode	= ConnectionStatus.NOT_AVAILABLE;
						e = new AdvertiseEventArgs(GetDataType().ToString(), ServerAddress == null ? IPAddress.Parse("127.0.0.1") : 
												   ServerAddress,  (uint)AdvertiseCodes.AdvertiseUpdateSysInfo);
					}


				}
				
				if (e != null && onAdvertiseEvent != null)
					onAdvertiseEvent(this, e);
			}

			if (validateTimer != null)
				validateTimer.Change(ValidateTimeout, ValidateTimeout);
		}



		#endregion
	}
}
