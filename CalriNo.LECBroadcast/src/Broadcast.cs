using System;
using System.Net;
using System.Collections;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.ELDELIACommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.LECBroadcast
{
    /// <summary>
    /// Singleton front end over BroadcastPacketList. It owns the listening threads and relays
    /// advert events from the packet list to its own subscribers.
    /// </summary>
    public sealed class Broadcast
    {
        /// <summary>
        /// Built during type initialisation. Its constructor subscribes to the shared packet list,
        /// so event forwarding is wired before any client can read Instance.
        /// </summary>
        private static readonly Broadcast instance = new Broadcast();

        private SharedArrayList listeningThreadsList = new SharedArrayList();

        /// <summary>
        /// The constructor is public, so every extra instance also subscribes to the packet list
        /// and receives every advert, and none of them ever unsubscribes.
        /// </summary>
        public Broadcast()
        {
            BroadcastPacketList.Instance.OnAdvertiseEvent += new AdvertiseEventHandler(BroadcastPacketList_OnAdvertiseEvent);
        }

        public static Broadcast Instance
        {
            get { return instance; }
        }

        public event AdvertiseEventHandler OnAdvertiseEvent;

        /// <summary>
        /// Attach the lmBroadcast Manager to any extra local broadcast address
        /// </summary>
        /// @date 15/04/2002
        /// @param broadcastAddress Remote broadcast address
        /// @param localAddress Local address to listen for broadcasts on
        /// @param localPortNumber Local port to listen on
        /// @param piClientId Client id assigned to this client for additional address
        /// @return LECResponse for tasks completed successfully, failed and error
        /// conditions.
        public LECResponse AttachBroadcast(string broadcastAddress, string localAddress, int localPortNumber, ref int piClientId)
        {
            int iIndex;
            ListenThread lstListen;

            try
            {
                // The id comes from the broadcast address plus the port, and the local address is
                // not part of it. Two clients asking for the same broadcast address and port get
                // the same id and share one thread, even when their local addresses differ.
                piClientId = SharedArrayList.CalcId(broadcastAddress + localPortNumber.ToString());
                iIndex = -1;
                lock(listeningThreadsList.SyncRoot)
                {
                    // Add(id) gives back an index only when that id is already listening, and then
                    // the share count goes up. A result of -1 means no thread exists yet for this
                    // pair.
                    iIndex = listeningThreadsList.Add(piClientId);
                }

                if(iIndex != -1)
                {
                    // Nothing to do, these clients have just increased browse count for this
                    // already listening to thread already open
                    return LECResponse.LEC_OK;
                }

                // Client listening for a new address
                lstListen = new ListenThread(IPAddress.Parse(broadcastAddress), IPAddress.Parse(localAddress), localPortNumber);
                // The thread is entered in the list only after it has started. A start that fails
                // leaves nothing behind, and the caller gets -1 as its id.
                if(lstListen.StartThread())
                {
                    // There is a gap between the first lock and this one. Two callers attaching
                    // the same new pair at once can each start a thread.
                    lock(listeningThreadsList.SyncRoot)
                    {
                        listeningThreadsList.Add(lstListen, piClientId);
                        // The packet list keeps adverts only while at least one listener is
                        // attached. DetachBroadcast turns it off again when the last one leaves.
                        BroadcastPacketList.Instance.EnableList = true;
                    }
                }
                else
                {
                    piClientId = -1;
                    return LECResponse.LEC_COMMS_ERROR;
                }

                return LECResponse.LEC_OK;
            }
            catch(Exception)
            {
                // Errors such as a malformed address from IPAddress.Parse come back as a comms
                // error and are not thrown. Note that piClientId may already hold the computed id
                // at this point.
                return LECResponse.LEC_COMMS_ERROR;
            }
        }

        /// <summary>
        /// Dettach LECLib from theadditional local port assignged from @see AttachBroadcast().
        /// The last port for this address has detached so shut down the listening thread.
        /// @date 15/04/2002
        /// @param piClientId Client id previously used in call to @see AttachBroadcast(), for 
        /// this additional broadcast port.
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        /// </summary>
        public LECResponse DetachBroadcast(int piClientId)
        {
            int iIndex;
            ListenThread lstListen;

            try
            {
                // See if this broadcast address and local port are already being used (shared)
                lock(listeningThreadsList.SyncRoot)
                {
                    // An unknown id is ignored and still returns LEC_OK, so detaching twice does
                    // no harm.
                    iIndex = listeningThreadsList.IndexOf(piClientId);
                    if(iIndex != -1)
                    {
                        // This one needs removing
                        if(listeningThreadsList.ShareCountAt(iIndex) <= 1)
                        {
                            // Last client listening to this broadcast address and local address pair.
                            // It is safe to shut down this thread
                            lstListen = (ListenThread)listeningThreadsList[iIndex];
                            if(lstListen.IsThreadRunning)
                                lstListen.StopThread();
                        }

                        // Remove from list, and update client references
                        listeningThreadsList.RemoveAt(iIndex);

                        // Once no listeners remain, the cached adverts are dropped and collecting
                        // is turned off. A later attach therefore starts from an empty list.
                        if(listeningThreadsList.Count == 0)
                        {
                            // No further references to broadcast list
                            BroadcastPacketList.Instance.ClearList();
                            BroadcastPacketList.Instance.EnableList = false;
                        }
                    }
                }

                return LECResponse.LEC_OK;
            }
            catch(Exception)
            {
                return LECResponse.LEC_COMMS_ERROR;
            }
        }

        /// <summary>
        /// Get data for a lm board in LEDLib's database.
        /// @date 12/07/01
        /// @param pstrFriendlyName friendly name for board.
        /// @param piDataType Data type required.
        /// @param poData data object to be populated.  This must be of the correct type to match piDataType
        /// @return LECResponse Response from whatever function failed, or LEC_OK if all successful.
        /// </summary>
        /// @see EnumBroadcastItems
        public LECResponse GetBroadcastData(string pstrFriendlyName, int piDataType, out BaseConfig poData)
        {
            poData = null;
            try
            {
                // A null name throws here, is caught, and comes back as a comms error, not as a
                // bad-name response.
                if(pstrFriendlyName.Length == 0)
                    return LECResponse.LEC_BAD_BELVEVO_NAME;

                if(!BroadcastPacketList.Instance.GetData(pstrFriendlyName, piDataType, out poData))
                    return LECResponse.LEC_BAD_BELVEVO_NAME;
                if(poData == null)
                    return LECResponse.LEC_BAD_BELVEVO_NAME;

                return LECResponse.LEC_OK;
            }
            catch(Exception)
            {
                return LECResponse.LEC_COMMS_ERROR;
            }
        }

        /// <summary>
        /// Gets the advert name for the requested name.
        /// @date 24/07/01
        /// @param pstrFriendlyName friendly name for board.
        /// @param piDataType Data type required.
        /// @param piData updated with data requested.
        /// @return LECResponse Response from whatever function failed, or LEC_OK if all successful.
        /// </summary>
        /// @see EnumBroadcastItems
        public LECResponse BroadcastData(string pstrFriendlyName, int piDataType, out string piData)
        {
            // Unlike GetBroadcastData, this method has no try/catch, so exceptions from the packet
            // list reach the caller. An empty string counts as not found.
            piData = "";
            if(!BroadcastPacketList.Instance.GetData(pstrFriendlyName, piDataType, out piData))
                return LECResponse.LEC_BAD_BELVEVO_NAME;

            if(piData == "")
                return LECResponse.LEC_BAD_BELVEVO_NAME;
            else
                return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Clear broadcast list
        /// @date 15/04/02
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        /// </summary>
        /// @see EnumBroadcastItems
        public LECResponse ClearBroadcastList()
        {
            // This clears the adverts but leaves the listening threads and EnableList alone, so
            // new adverts go on filling the list.
            BroadcastPacketList.Instance.ClearList();
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Gets a count of the lmServers discovered so far.
        /// @date 02/07/2002
        /// @param piServerCount Count of lmServers discovered so far
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        /// </summary>
        public LECResponse GetLECServerCount(out int piServerCount)
        {
            piServerCount = BroadcastPacketList.Instance.ServerListCount;
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Gets a list of the lmServer names and addresses (comma seperated).
        /// @date 04/02/02
        /// @param piServerCount Count of lmServers discovered so far
        /// @param pstrServerList Comma separated list of discovered lmServers
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        /// </summary>
        public LECResponse GetLECServerList(out int piServerCount, out string pstrServerList)
        {
            piServerCount = BroadcastPacketList.Instance.ServerListCount;
            // The count and the list are read separately, so an advert that arrives between the
            // two reads can make them disagree.
            pstrServerList = BroadcastPacketList.Instance.ServerList;
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Gets an Array List of lmServer names and addresses.
        /// @date 08/03/02
        /// @param piServerCount Count of lmServers discovered so far
        /// @param plstServerListArray Array List of discovered lmServers
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        /// </summary>
        /// @see BroadcastNameData.cs
        public LECResponse GetLECServerList(out int piServerCount, out ArrayList plstServerListArray)
        {
            piServerCount = BroadcastPacketList.Instance.ServerListCount;
            // The caller gets whatever ServerArrayList returns. Indexing it with the count assumes
            // the two still agree.
            plstServerListArray = BroadcastPacketList.Instance.ServerArrayList;
            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Update an item in the packet-list
        /// </summary>
        /// @date 03/03/2003
        /// @param pstrFriendlyName Unit name for the item to update.
        /// @param penumState New connection state for item.
        /// @param pbPersistState True to store the state as client data, false to update the item itself.
        /// @return LECResponse tasks completed successfully, failed and error conditions.
        public LECResponse UpdateBroadcastItemInList(string pstrFriendlyName, ConnectionType penumState, bool pbPersistState)
        {
            BaseConfig objConfig;
            ConnectionStatus penumStatus;
            IPAddress address;
            int iListIndex;
            SysInfoData sysInfo;

            // Handle the simplest mis-use of this function
            if(pstrFriendlyName.Length == 0)
                return LECResponse.LEC_BAD_BELVEVO_NAME;
            // Remove is only valid as a persisted client-data change. It is not allowed as a
            // change to the item itself.
            if(penumState == ConnectionType.NetworkConnectionRemove && !pbPersistState)
                return LECResponse.LEC_COMMS_ERROR;

            objConfig = null;

            // Build up the state value
            penumStatus = ConnectionStatus.Lost;
            // States with no local owner keep the address 0.0.0.0. Only the InUse states record
            // this machine's current address.
            address = IPAddress.Parse("0.0.0.0");
            // Remove has no case here, so the status keeps its default of Lost. Remove never uses
            // penumStatus anyway.
            switch(penumState)
            {
                case ConnectionType.NetworkConnectionInUse:
                {
                    penumStatus = ConnectionStatus.InUse;
                    address = IPAddressEx.CurrentAddress;
                    break;
                }
                case ConnectionType.NetworkConnectionInUseByMe:
                {
                    penumStatus = ConnectionStatus.InUseByMe;
                    address = IPAddressEx.CurrentAddress;
                    break;
                }
                case ConnectionType.NetworkConnectionClear:
                {
                    penumStatus = ConnectionStatus.ADVERT_NUL;
                    break;
                }
                case ConnectionType.NetworkConnectionWrongCommsVer:
                {
                    penumStatus = ConnectionStatus.WrongCommsVer;
                    break;
                }
                case ConnectionType.NetworkConnectionLost:
                {
                    penumStatus = ConnectionStatus.Lost;
                    break;
                }
                case ConnectionType.NetworkConnectionClearOutOfDate:
                {
                    penumStatus = ConnectionStatus.AdvertOutofDate;
                    break;
                }
            }

            // Find list item, if not found then create it
            iListIndex = BroadcastPacketList.Instance.GetLocData(pstrFriendlyName, (int)EnumBroadcastItems.SectionSysInfo, out objConfig);
            if(iListIndex != -1)
            {
                // Remove clears the stored client data for the item and leaves the item itself in
                // the list.
                if(penumState == ConnectionType.NetworkConnectionRemove)
                {
                    // If last connection (no smart cards) outside LECLib and Codegen, then
                    // remove all instances from broadcast list
                    BroadcastPacketList.Instance.SetClientData(iListIndex, "");
                    return LECResponse.LEC_OK;
                }

                // A persisted state is stored as the enum's number in client data, which every
                // read then gives over the advertised state. The SysInfo record is not touched.
                if(pbPersistState)
                    BroadcastPacketList.Instance.SetClientData(iListIndex, ((uint)penumStatus).ToString());
                else
                {
                    // This assumes the SysInfo section really is a SysInfoData. Any other type
                    // leaves sysInfo null, and the next line throws.
                    sysInfo = objConfig as SysInfoData;
                    sysInfo.ConnectedAddress = address;
                    sysInfo.StateCode = penumStatus;
                    BroadcastPacketList.Instance.SetData(iListIndex, sysInfo);
                }
            }
            else
            {
                if(penumState == ConnectionType.NetworkConnectionRemove)
                    return LECResponse.LEC_OK;
                sysInfo = new SysInfoData(pstrFriendlyName);
                sysInfo.ConnectedAddress = address;
                sysInfo.StateCode = penumStatus;
                sysInfo.Address = null;
                BroadcastPacketList.Instance.AddData(sysInfo);
            }

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Find an lm or Discovery board by its friendly name and return its Ip address
        /// </summary>
        /// @date 03/03/2003
        /// @param nodeName Name of the node, optionally followed by its MAC address in brackets.
        /// @param nodeIPAddress IP address of the node found.
        /// @return int >=0 - found ok, -1 - not found or name not unique, -2 - Server list id error,
        /// -3 - Server list empty
        public int GetNodeIPByName(string nodeName, out string nodeIPAddress)
        {
            string sNodeName;
            string sNodeMac;
            int iStartIndex;
            int iEndIndex;
            string sNodeIPAddress;
            int i;
            int iSearchIndex;
            int iNodeCount;
            ArrayList pLECServerList;
            LECResponse enumReturnCode;

            nodeIPAddress = "0.0.0.0";

            // Only the name is trimmed, but the bracket search runs on the untrimmed input.
            // Because sNodeName still holds the "(MAC)" text, a name with a MAC can only match an
            // entry whose Name contains that same text.
            sNodeName = nodeName.Trim();
            sNodeMac = "";
            iStartIndex = nodeName.IndexOf("(");
            if(iStartIndex != -1)
            {
                iEndIndex = nodeName.IndexOf(")", iStartIndex);
                // An opening bracket with no closing one is treated as not found.
                if(iEndIndex == -1)
                    return -1;
                sNodeMac = nodeName.Substring(iStartIndex + 1, iEndIndex - (iStartIndex + 1));
            }

            sNodeIPAddress = "0.0.0.0";
            iSearchIndex = -1;

            // Get current list
            iNodeCount = 0;
            // The list calls shown here always return LEC_OK, so the -2 and -3 branches below are
            // only reached if that changes.
            enumReturnCode = GetLECServerList(out iNodeCount, out pLECServerList);

            // Check for problem in list
            if(enumReturnCode == LECResponse.LEC_LIST_ID_ERROR)
                return -2;

            if(enumReturnCode == LECResponse.LEC_LIST_EMPTY)
                return -3;

            if(enumReturnCode == LECResponse.LEC_OK && iNodeCount != 0)
            {
                // lmServers live in another client
                for(i = 0; i < iNodeCount; ++ i)
                {
                    BroadcastNameData objItem;

                    objItem = (BroadcastNameData)pLECServerList[i];
                    if(iSearchIndex == -1)
                    {
                        // Find first item
                        if(sNodeName.ToUpper().CompareTo(objItem.Name.ToUpper()) == 0 && (sNodeMac.Length == 0 || sNodeMac.ToUpper().CompareTo(objItem.MAC.ToUpper()) == 0))
                        {
                            if(sNodeMac.Length == 0)
                                iSearchIndex = i;
                            else
                            {
                                // A match on both name and MAC is treated as unique, and the first
                                // such entry is returned at once.
                                nodeIPAddress = objItem.IP;
                                return i;
                            }
                        }
                    }
                    else
                    {
                        // Without a MAC, a second entry with the same name makes the lookup
                        // ambiguous, and it returns -1 rather than picking one.
                        if(sNodeName.ToUpper().CompareTo(objItem.Name.ToUpper()) == 0)
                            return -1;
                    }
                }
            }

            if(iSearchIndex != -1)
                nodeIPAddress = ((BroadcastNameData)pLECServerList[iSearchIndex]).IP;

            return iSearchIndex;
        }

        /// <summary>
        /// Find an lm or Controls board by its ip address and return its Name
        /// </summary>
        /// @param nodeIPAddress IP address of the node to find.
        /// @param out nodeName node name in the broadcast list
        /// @return int >=0 - found ok, -1 - not found, -2 - Server list id error, -3 - Server list empty
        public int GetNodeNameByIP(string nodeIPAddress, out string nodeName)
        {
            int i;
            int iSearchIndex;
            int iNodeCount;
            ArrayList pLECServerList;
            LECResponse enumReturnCode;

            nodeName = "";

            // Get current list
            iNodeCount = 0;
            enumReturnCode = GetLECServerList(out iNodeCount, out pLECServerList);

            // Check for problem in list
            if(enumReturnCode == LECResponse.LEC_LIST_ID_ERROR)
                return -2;

            if(enumReturnCode == LECResponse.LEC_LIST_EMPTY)
                return -3;

            if(enumReturnCode == LECResponse.LEC_OK && iNodeCount != 0)
            {
                // lmServers live in another client
                for(i = 0; i < iNodeCount; ++i)
                {
                    BroadcastNameData objItem;

                    objItem = (BroadcastNameData)pLECServerList[i];
                    if(nodeIPAddress.CompareTo(objItem.IP) == 0)
                    {
                        nodeName = objItem.Name;
                        return i;
                    }
                }
            }

            return -1;
        }

        void BroadcastPacketList_OnAdvertiseEvent(object sender, AdvertiseEventArgs e)
        {
            // The handler is read twice, so an unsubscribe between the check and the call could
            // leave it null. Events are raised again with this instance as the sender.
            if(OnAdvertiseEvent != null)
                OnAdvertiseEvent(this, e);
        }
    }
}
