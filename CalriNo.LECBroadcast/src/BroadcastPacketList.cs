/*
 * Keeps one process-wide list of DeviceBroadcastPacket entries, each holding the latest
 * SysInfoData or StatInfoData received from a device. UpdateServerList is where new data comes in.
 * It overwrites a matching entry and raises an update event only when the serialized bytes differ;
 * otherwise, when EnableList is set, it appends a new entry and raises an add event. Lookups by a
 * name, an IP string or "name@ip" go through GetDetectedDeviceData, and GetLocData overlays the
 * client-side connection state onto a returned SysInfoData. Writes take the list's SyncRoot lock,
 * while the indexer, Count and the name-list builders read without it.
 */
namespace CalriNo.LECBroadcast
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Net;
	using System.Runtime.CompilerServices;
	using System.IO;

	using CalriNo.LECDefinitions;
	using CalriNo.LECCommonLib;
	using CalriNo.ELDELIACommonLib;
	using CalriNo.SolbeLia;

	/// <summary>
	/// BroadcastPacketList - class that is used to hold the SysInfoData and StateInfoData received from 
	/// sender broadcasts.
	/// </summary>
	internal sealed class BroadcastPacketList
	{
		#region Private Members

		/// <summary>
		/// Created once by the static constructor; the private constructor prevents a second list.
		/// </summary>
		private static readonly BroadcastPacketList	instance;
		/// <summary>
		/// Backing delegate for OnAdvertiseEvent; it is also attached to each new entry, so an
		/// entry's own expiry notifications reach the same handlers.
		/// </summary>
		private AdvertiseEventHandler onAdvertiseEvent;
		/// <summary>
		/// Entries in discovery order; the indices returned by GetLocData are positions here and
		/// are what SetData and SetClientData expect.
		/// </summary>
		private ArrayList packetList;

		/// <summary>
		/// Milliseconds handed to every entry that UpdateServerList creates; each entry checks it
		/// on its own timer.
		/// </summary>
		public static readonly int	ExpirationTime;
		#endregion

		#region Constructor

		static BroadcastPacketList()
		{
			instance = new BroadcastPacketList();
			ExpirationTime = 8000; // Default Broadcast packet expiration in msec .
		}

		/// <summary>
		///  Constructor
		/// </summary>
		private BroadcastPacketList()
		{
			packetList = new ArrayList();
		}

		#endregion

		public static BroadcastPacketList Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// OnAdvertiseEvent is used to notify callers of advertisement changes
		/// on the network.
		/// </summary>
		public event AdvertiseEventHandler OnAdvertiseEvent
		{
			// Synchronized locks on the instance, so concurrent subscriptions cannot lose each
			// other's delegate combination.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{	onAdvertiseEvent += value;	}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{	onAdvertiseEvent -= value;	}
		}

		/// <summary>
		/// While false (its initial value), UpdateServerList only refreshes existing entries and
		/// drops data from devices not yet in the list.
		/// </summary>
		private bool	enableList;

		public bool EnableList
		{
			get
			{
				return enableList;
			}

			set
			{
				enableList = value;
			}
		}

		public int Count
		{
			get
			{
				return packetList.Count;
			}
		}

		/// <summary>
		/// Serializes the de-duplicated device list as an LECList root with one LEC child per
		/// device, carrying name, ip and mac attributes.
		/// </summary>
		public string ServerList
		{
			get
			{
				StringWriter	strwr	= new StringWriter();
				XmlTextWriter	xmlwr	= new XmlTextWriter(strwr);
				xmlwr.WriteStartElement(null, "LECList", null);
				
				ArrayList domainList = GetServerNameList();

				foreach (BroadcastNameData nameData in domainList)
				{
					xmlwr.WriteStartElement(null, "LEC", null);
					xmlwr.WriteAttributeString(null, "name", null, nameData.Name);
					xmlwr.WriteAttributeString(null, "ip", null, nameData.IP);
					xmlwr.WriteAttributeString(null, "mac", null, nameData.MAC);
					xmlwr.WriteEndElement();
				}
				
				xmlwr.WriteEndElement();
				return strwr.ToString();
			}
		}

		public ArrayList ServerArrayList
		{
			get
			{
				// Builds a new ArrayList on every read, so callers get a snapshot rather than the
				// live entries.
				return GetServerNameList();
			}
		}

		public int ServerListCount
		{
			get
			{
				// Rebuilds the whole list just to count it; this can be lower than Count, which
				// also includes StatInfoData entries and duplicates.
				ArrayList domainList = GetServerNameList();
				return domainList.Count;
			}
		}

		/// <summary>
		/// No lock and no bounds check; an out-of-range index throws from ArrayList.
		/// </summary>
		internal DeviceBroadcastPacket this[int index]
		{
			get
			{
				return (DeviceBroadcastPacket)packetList[index]; 
			}
		}

		#region Public Methods

		internal void Clear()
		{	
			lock (packetList.SyncRoot)
			{
				packetList.Clear();
			}
		}

		/// <summary>
		/// String form of GetData; on a miss the out value is an empty string rather than null.
		/// </summary>
		public bool GetData(string pstrServerName,  int piData, out string pstrData)
		{
			BaseConfig oData = null;

			if (!GetData(pstrServerName, piData, out oData))
			{
				pstrData = "";
				return false;
			}

			pstrData = ((IBaseXmlWriter)oData).ToXML();
			return true;
		}

		public bool GetData(string pstrServerName,  int piData, out BaseConfig poData)
		{
			return (GetLocData(pstrServerName, piData, out poData) != -1);
		}

		/// <summary>
		/// Returns the list index of the matching entry, or -1; piData selects SysInfoData or
		/// StatInfoData by its PacketType value.
		/// </summary>
		public int GetLocData(string pstrServerName, int piData, out BaseConfig poData)
		{
			DeviceBroadcastPacket	oPacket = null;

			int iIndex = GetDetectedDeviceData(pstrServerName, piData, out oPacket);

			if (iIndex == -1)
				poData = null;
			else
			{
				// This is the entry's own ServerData object, so the fields set below change the
				// stored entry as well.
				poData = oPacket.ServerData;

				// ClientData is expected to hold a ConnectionStatus as numeric text;
				// Convert.ToUInt32 throws on any other text.
				if (oPacket.ClientData.Length > 0 && piData == (int)PacketType.SYS_INFO_DATA_PACKET)
				{
					SysInfoData	oServerInfo = poData as SysInfoData;
					IPAddress	oAddress	= IPAddress.Parse("0.0.0.0");

					ConnectionStatus	eStatus = (ConnectionStatus)Convert.ToUInt32(oPacket.ClientData);

					// if connected then return the local IP address
					// because in some PC configurations (multiple ethernet adapters)
					// the ip address in the SysInfopackage might not be the one we
					// are using to connect with
					if (eStatus == ConnectionStatus.CONNECTED || eStatus == ConnectionStatus.CONTROLLED)
						oAddress = IPAddressEx.CurrentAddress;

					oServerInfo.ConnectedAddress	= oAddress;
					oServerInfo.StateCode			= eStatus;

				}
			}

			return iIndex;
		}


		/// <summary>
		/// Assigning ServerData also resets the entry's update tick and retry count, so the entry
		/// counts as fresh for expiry.
		/// </summary>
		public bool SetData(int piIndex, BaseConfig poData)
		{
			if (piIndex < 0 || piIndex >= Count)
				return false;

			this[piIndex].ServerData = poData;
			return true;
		}

		public bool SetClientData(int piIndex, string poClientData)
		{
			if (piIndex < 0 || piIndex >= Count)
				return false;

			this[piIndex].ClientData = poClientData;
			return true;
		}


		/// <summary>
		/// No sender address is passed, so matching relies on the MAC address alone and a matched
		/// entry's ServerAddress becomes null.
		/// </summary>
		public bool AddData(BaseConfig poData)
		{
			UpdateServerList(null, poData);
			return true;
		}

		public void ClearList()
		{
			Clear();
		}

		/// <summary>
		/// The lock is held across the search, the update and the event calls, so handlers run on
		/// the calling thread while the list is locked.
		/// </summary>
		public void UpdateServerList(IPAddress pipAddress, BaseConfig newDataPackage)
		{
			lock(packetList.SyncRoot)
			{
				for (int i=0; i<Instance.Count; i++)
				{  
					DeviceBroadcastPacket	localPacket = this[i];

					// An entry matches when it holds the same data type and MAC address; a
					// StatInfoData entry must also share the sender's address when both are set. Each device keeps
					// at most one entry per type, found in list order.
					if (localPacket.GetDataType() == newDataPackage.GetType() &&
						((pipAddress == null || localPacket.ServerAddress == null) && localPacket.ServerData.MACAddressString.CompareTo(newDataPackage.MACAddressString) == 0
						||
						(pipAddress != null && localPacket.ServerAddress != null && localPacket.ServerData.MACAddressString.CompareTo(newDataPackage.MACAddressString) == 0))
						&&
						(newDataPackage.GetType() != typeof(StatInfoData) ||
						(pipAddress == null || localPacket.ServerAddress == null || localPacket.ServerAddress.ToString().CompareTo(pipAddress.ToString()) == 0)) )
					{
						// Overwritten even with null, so data arriving through AddData clears a
						// matched entry's address.
						localPacket.ServerAddress = pipAddress;

						bool	bChanged = false;

						// The only element which can change during a run of the program is the platform
						// version.
						if (newDataPackage is SysInfoData)
						{
							byte[]	localData	= ((SysInfoData)localPacket.ServerData).ToBytes();
							byte[] configData	= ((SysInfoData)newDataPackage).ToBytes();

							// The comparison is on the serialized bytes, so a difference in any
							// field counts as a change.
							bChanged	= !ArrayEx.CompareTo(localData, configData);

						}
						else
						{
							byte[]	localData	= ((StatInfoData)localPacket.ServerData).ToBytes();
							byte[] configData	= ((StatInfoData)newDataPackage).ToBytes();

							bChanged	= !ArrayEx.CompareTo(localData, configData);
						}

						// Stored even when unchanged, which refreshes the update tick and keeps
						// the entry from timing out.
						localPacket.ServerData = newDataPackage;
						if (bChanged)
						{
							if (newDataPackage is SysInfoData)
							{
								AdvertiseEventArgs e	= 
									new AdvertiseEventArgs(localPacket.GetDataType().ToString(), 
									localPacket.ServerAddress == null ? IPAddress.Parse("127.0.0.1") : 
									localPacket.ServerAddress,  (uint)AdvertiseCodes.AdvertiseUpdateSysInfo);

								if (onAdvertiseEvent != null)
									onAdvertiseEvent(this, e);
							}
							else
							{
								AdvertiseEventArgs e	= 
									new AdvertiseEventArgs(localPacket.GetDataType().ToString(), 
									localPacket.ServerAddress == null ? IPAddress.Parse("127.0.0.1") : 
									localPacket.ServerAddress,  (uint)AdvertiseCodes.AdvertiseUpdateStatInfo);

								if (onAdvertiseEvent != null)
									onAdvertiseEvent(this, e);
							}
						}
						// Only the first matching entry is updated.
						return;
					}
				}

				// Reached only when no existing entry matched.
				if (EnableList)
				{
					// Create a new entry for a newly discovered service/server
					DeviceBroadcastPacket	newPacket = new DeviceBroadcastPacket(pipAddress, newDataPackage, ExpirationTime);
					// Only the handlers subscribed at this moment are attached to the new entry.
					if (onAdvertiseEvent != null)
						newPacket.OnAdvertiseEvent += new AdvertiseEventHandler(onAdvertiseEvent);
					packetList.Add(newPacket);

					if (newDataPackage is SysInfoData)
					{
						AdvertiseEventArgs e	= new AdvertiseEventArgs(newPacket.GetDataType().ToString(), 
							 				  	newPacket.ServerAddress == null ? IPAddress.Parse("127.0.0.1") : 
												newPacket.ServerAddress,  (uint)AdvertiseCodes.AdvertiseAddSysInfo);
						
						if (onAdvertiseEvent != null)
							onAdvertiseEvent(this, e);
					}
					else
					{
						AdvertiseEventArgs e	= new AdvertiseEventArgs(newPacket.GetDataType().ToString(), 
												newPacket.ServerAddress == null ? IPAddress.Parse("127.0.0.1") : 
												newPacket.ServerAddress,  (uint)AdvertiseCodes.AdvertiseAddStatInfo);
						
						if (onAdvertiseEvent != null)
							onAdvertiseEvent(this, e);
					}

				}
			}
		}

		#endregion 

		#region Private Methods

		private ArrayList GetServerNameList()
		{
			ArrayList	nameInfo = new ArrayList();
			string		stringList = "";

			for (int i=0; i<Count; i++)
			{
				DeviceBroadcastPacket	localPacket = this[i];

				if (localPacket.ServerData is StatInfoData)
					continue;

				string			strIP	= localPacket.ServerAddress == null ? "" : localPacket.ServerAddress.ToString();
				// Falls back to the IP text when the device reports no name.
				string			strName = localPacket.ServerData.ServerName.Length > 0 ? localPacket.ServerData.ServerName : strIP;
				string			strMAC	= localPacket.ServerData is SysInfoData ? ((SysInfoData)localPacket.ServerData).NodeMACAddress : "";
				string			strVer	= localPacket.ServerData is SysInfoData ? ((SysInfoData)localPacket.ServerData).PlatformVersion : "";

				// Because strName already falls back to strIP, this is false only when the name,
				// IP and MAC are all empty.
				if (strIP.Length > 0 || strName.Length > 0 || strMAC.Length > 0)
				{
					if (stringList.Length == 0 ||
						(strIP.Length > 0 && stringList.IndexOf(strIP) == -1) ||
						(strName.Length > 0 && stringList.IndexOf(strName) == -1) )
					{
						if (strIP.Length > 0)
							stringList = stringList + " " + strIP;
						else
							stringList = stringList + " " + strName;

 						nameInfo.Add(new BroadcastNameData(strName, strIP, strMAC));
					}
				}
			}

			return nameInfo;
		}

		/// <summary>
		/// Resolves pstrServerName to the first entry of the requested type whose address equals
		/// the IP part or whose ServerName equals the whole input, and returns that entry's index
		/// or -1.
		/// </summary>
		private int GetDetectedDeviceData(string pstrServerName, int piData, out DeviceBroadcastPacket poData)
		{
			Type		searchType	= null;
	
			// Any other piData leaves searchType null, so no entry of either type matches.
			switch (piData)
			{
				case (int)PacketType.SYS_INFO_DATA_PACKET:
					searchType		= new SysInfoData().GetType();
					break;

				case (int)PacketType.STAT_INFO_DATA_PACKET:
					searchType		= new StatInfoData().GetType();
					break;
			}

			// determine the IP address, it may be attached to the domain/host name
			string	ipAddressString	= "";
			int		iIndex			= pstrServerName.IndexOf("@");

			if (iIndex != -1)
			{
				ipAddressString = pstrServerName.Substring(iIndex+1);
			}
			else
			{
				ipAddressString = pstrServerName;
			}

			// iPacketIndex is reset at the start of each pass, so the returned value is the
			// position found.
			int		iPacketIndex	= 0;
			bool	bFirstPass	= false;
			bool	bBackout	= false;

			do
			{
				bBackout		= false;
				iPacketIndex	= 0;

				for (int i=0; i<Count; i++)
				{
					DeviceBroadcastPacket	localPacket = this[i];

					// Compares the whole input, including any "@ip" part, with the stored name.
					bool	bNamesMatch = pstrServerName.CompareTo(localPacket.ServerData.ServerName) == 0;
				
					if (searchType == localPacket.GetDataType())
					{
						if ((localPacket.ServerAddress != null && localPacket.ServerAddress.ToString().CompareTo(ipAddressString) == 0) || bNamesMatch)
						{
							poData = localPacket;
							return iPacketIndex;
						}
						else
							bFirstPass		= true;
					}
		
					// Without '@', an entry of any type whose name matches and that has an address
					// supplies the IP to search by; setting iIndex to 0 keeps this from running
					// again.
					if (iIndex == -1)
					{
						if (bNamesMatch && localPacket.ServerAddress != null)
						{
							ipAddressString	= localPacket.ServerAddress.ToString();
							iIndex			= 0;
		
							// Reruns the scan if an entry of the requested type was already passed
							// over. Example: [0] SysInfo, address A, no name; [1] StatInfo,
							// address A, name "dev". Searching "dev" for SysInfo skips 0, learns A
							// at 1, then the second pass returns 0.
							if (bFirstPass)
								bBackout	= true;
						}
					}
					iPacketIndex++;
				}
			} while (bBackout);

			poData = null;
			return -1;
		}
	
		
		#endregion
	}
}
