/* ConnectivityManager.cs

   Description:    Manages the active LEC connections.  Checks to see if the IP address
                   is correct or needs to be modified.  A shared instance is available
                   through the Instance property.

   Usage:                   
   ConnectivityManager.Instance.<method or property> to access control.

   Compiler:       Microsoft .NET Framework Version 4 with VS 2012
								
*/
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CalriNo;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{

    /// <summary>
    /// Combines instance state, the reference-counted list of open links, with static helpers that
    /// need no instance: adapter queries, subnet matching, adding a local address through a helper
    /// program, address validation and version comparison.
    /// </summary>
    public sealed class ConnectivityManager
    {
        /// <summary>
        /// The shared object behind Instance, built during type initialization; the explicit static
        /// constructor below makes that happen on first use of the class.
        /// </summary>
        private static readonly ConnectivityManager instance = new ConnectivityManager();
        /// <summary>
        /// Open Ethernet and RS232 connections, added by Connect after a successful open and
        /// removed by Disconnect when a reference count reaches zero; SearchFor scans it in
        /// insertion order and returns the first match.
        /// </summary>
        private List<LECBaseConnectivity> activeConnectionList;
        /// <summary>
        /// Static and shared by every instance; NetworkAddressChangedCallback counts it down and
        /// holds it at zero.
        /// </summary>
        private static uint networkChangeCounter = 0;
        /// <summary>
        /// Static and unnamed, so it orders threads of this process only; a Mutex belongs to the
        /// thread that acquired it, and only that thread may release it.
        /// </summary>
        private static Mutex ethernetConnectionMutex = new Mutex();

        #region Properties

        /// <summary>
        /// Always returns the same object, so connections registered through it are visible to
        /// every caller that uses this property.
        /// </summary>
        public static ConnectivityManager Instance
        {
            get { return instance; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Starts with an empty connection list and attaches this object's handlers to the static
        /// NetworkChange events; each instance constructed attaches its own pair.
        /// </summary>
        public ConnectivityManager()
        {
            activeConnectionList = new List<LECBaseConnectivity>();

            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkAddressChangedCallback);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkAvailabilityChangedCallback);            
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Even when empty, an explicit static constructor keeps the type from being marked
        /// beforefieldinit, so the shared instance is created when the class is first touched, not
        /// at an earlier time the runtime chooses.
        /// </summary>
        static ConnectivityManager()
        {
            
        }

        /// <summary>
        /// Returns the IPv4 interface index of the first adapter whose Description matches exactly,
        /// including case and spacing; this is the number ProcAddIPAddress hands to the helper, and
        /// -1 means no adapter matched.
        /// </summary>
        public static int GetAdapterIfIndex(string adapterDescription)
        {
            IPInterfaceProperties ipProperty;
            IPv4InterfaceProperties ipv4Property;
            int adapterIFIndex;
            
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                if (netIF.Description == adapterDescription)
                {
                    ipProperty = netIF.GetIPProperties();
                    ipv4Property = ipProperty.GetIPv4Properties();
                    adapterIFIndex = ipv4Property.Index;

                    return adapterIFIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Appends the Name of every Ethernet or Wi-Fi adapter whatever its operational status,
        /// without clearing the list first; false means only that the list was null. These are
        /// names, whereas the lookups in this class match on Description.
        /// </summary>
        public static bool GetInstalledAdapterNameList(ref ArrayList availableList)
        {
            if (availableList == null)
            {
                return false;
            }

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                if (netIF.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                    || netIF.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    availableList.Add(netIF.Name);
                }
            }

            return true;
        }

        /// <summary>
        /// Appends the Description of each Ethernet or Wi-Fi adapter that is Up, the text
        /// GetAdapterIfIndex, GetActiveAdapterIPAddressList and IPAddressExists match against; the
        /// list is not cleared first, and false means only a null list.
        /// </summary>
        public static bool GetActiveAdapterList(ref ArrayList activeList)
        {
            if (activeList == null)
            {
                return false;
            }

            List<string> availableList = new List<string>();
            List<string> installedList = new List<string>();

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                availableList.Add("Description:  " + netIF.Description
                    + "   Type: " + netIF.NetworkInterfaceType.ToString()
                    + "   Operational Status: " + netIF.OperationalStatus.ToString());

                if ((netIF.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                    || netIF.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    && netIF.OperationalStatus == OperationalStatus.Up)
                {
                    installedList.Add("Description:  " + netIF.Description
                        + "   Type: " + netIF.NetworkInterfaceType.ToString()
                        + "   Operational Status: " + netIF.OperationalStatus.ToString());

                    activeList.Add(netIF.Description);
                }
            }

            return true;
        }

        /// <summary>
        /// Adds one LECAdapterInfo for each Ethernet or Wi-Fi adapter that is Up, with its name,
        /// description, DHCP and APIPA flags, and its first IPv4 address and mask; an adapter is
        /// listed even when it has no IPv4 address.
        /// </summary>
        public static bool GetActiveAdapterList(ref List<LECAdapterInfo> activeList)
        {
            if (activeList == null)
            {
                return false;
            }

            List<string> availableList = new List<string>();
            List<string> installedList = new List<string>();

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                if ((netIF.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                    || netIF.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    && netIF.OperationalStatus == OperationalStatus.Up)
                {
                    LECAdapterInfo info = new LECAdapterInfo();
                    IPInterfaceProperties ipProps = netIF.GetIPProperties();
                    UnicastIPAddressInformationCollection collection = ipProps.UnicastAddresses;
                    IPv4InterfaceProperties v4Props = ipProps.GetIPv4Properties();                

                    info.adaptername = netIF.Name;
                    info.adapterdescription = netIF.Description;
                    info.dhcpenabled = v4Props.IsDhcpEnabled;
                    info.apipaactive = v4Props.IsAutomaticPrivateAddressingActive;                    
                    info.ipaddress = IPAddress.Parse("0.0.0.0");
                    info.netmask = IPAddress.Parse("0.0.0.0");

                    if (collection.Count > 0)
                    {
                        foreach (UnicastIPAddressInformation addrInfo in collection)
                        {
                            IPAddress addr = addrInfo.Address;
                            IPAddress mask = addrInfo.IPv4Mask;

                            // Only the first IPv4 entry is taken; further IPv4 addresses on the
                            // same adapter appear only in GetActiveAdapterIPAddressList.
                            if (addr.AddressFamily ==
                                System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                info.ipaddress = addr;
                                info.netmask = mask;
                                break; 
                            }                        
                        }
                    }

                    activeList.Add(info);
                }
            }

            return true;
        }

        /// <summary>
        /// Collects every IPv4 address with its mask from all adapters whose Description matches,
        /// without checking operational status; the loop does not stop at the first match, so
        /// adapters that share a description contribute their addresses together.
        /// </summary>
        public static IPAndNetmaskAddress[] GetActiveAdapterIPAddressList(string adapterDescription)
        {
            List<IPAndNetmaskAddress> list = new List<IPAndNetmaskAddress>();
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            IPInterfaceProperties ipProps;
            UnicastIPAddressInformationCollection collection;

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                if (netIF.Description == adapterDescription)
                {
                    ipProps = netIF.GetIPProperties();
                    collection = ipProps.UnicastAddresses;

                    if (collection.Count > 0)
                    {
                        foreach (UnicastIPAddressInformation addrInfo in collection)
                        {
                            IPAddress addr = addrInfo.Address;

                            if (addr.AddressFamily ==
                                System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                list.Add(new IPAndNetmaskAddress(addrInfo.Address, addrInfo.IPv4Mask));
                            }                        
                        }
                    }
                }
            }

            // Null, not an empty array, when nothing was found; both callers treat null and zero
            // length alike and return NO_VALID_ADAPTER.
            if (list.Count > 0)
            {
                return list.ToArray();
            }
            else
            {
                return null;
            }
        }

        public static bool IPAddressExists(string adapterDescription, string ipAddress)
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            IPInterfaceProperties ipProps;
            UnicastIPAddressInformationCollection collection;

            foreach (NetworkInterface netIF in networkInterfaces)
            {
                if (netIF.Description == adapterDescription)
                {
                    ipProps = netIF.GetIPProperties();
                    collection = ipProps.UnicastAddresses;

                    if (collection.Count > 0)
                    {
                        foreach (IPAddressInformation addrInfo in collection)
                        {
                            IPAddress addr = addrInfo.Address;

                            if (addr.AddressFamily ==
                                System.Net.Sockets.AddressFamily.InterNetwork
                                && ipAddress.CompareTo(addrInfo.Address.ToString()) == 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public static CalriNo.LECDefinitions.LECResponse GetIPAddressOptions(string adapterDescription,
            string nodeIPAddress, bool deviceChangeAvailable, out IPAddressOptions options)
        {
            options = IPAddressOptions.NoChangesRequired;
            IPAndNetmaskAddress[] localIPAddresses = GetActiveAdapterIPAddressList(adapterDescription);

            if (localIPAddresses == null || localIPAddresses.Length == 0)
            {
                return LECResponse.NO_VALID_ADAPTER;
            }

            foreach (IPAndNetmaskAddress localAddr in localIPAddresses)
            {
                // IPAddress.Parse runs inside the loop and is not caught, so a malformed
                // nodeIPAddress throws FormatException out of this method once the adapter has any
                // address.
                if (CheckSubnet(localAddr.mask, localAddr.ip, IPAddress.Parse(nodeIPAddress))
                    == true)
                {
                    options = IPAddressOptions.NoChangesRequired;
                    return CalriNo.LECDefinitions.LECResponse.LEC_OK;
                }
            }

            if (deviceChangeAvailable == true) 
            {
                options = IPAddressOptions.DeviceAndPCChange;
            }
            else
            {
                options = IPAddressOptions.PCChange;
            }

            return CalriNo.LECDefinitions.LECResponse.LEC_OK;
        }

        /// <summary>
        /// Puts in localIPAddress the adapter address that shares the node's subnet, and adds one
        /// through ProcAddIPAddress when there is none.
        /// </summary>
        public static CalriNo.LECDefinitions.LECResponse GetBestLocalIPAddress(string appPath,
            string adapterDescription, string nodeIPAddress, string nodeNetmask, bool showDiagnostics,
            ref string localIPAddress)
        {
            // Set first, so every error return leaves the caller with this value.
            localIPAddress = "0.0.0.0";
            // Both node strings are parsed before the adapter lookup; a malformed value throws
            // FormatException to the caller instead of producing an LECResponse.
            IPAddress nodeAddr = IPAddress.Parse(nodeIPAddress);
            IPAddress nodeMask = IPAddress.Parse(nodeNetmask);
            IPAndNetmaskAddress[] localIPAddresses = GetActiveAdapterIPAddressList(adapterDescription);

            if (localIPAddresses == null || localIPAddresses.Length == 0)
            {
                return LECResponse.NO_VALID_ADAPTER;
            }

            foreach (IPAndNetmaskAddress localAddr in localIPAddresses)
            {
                // Matching uses each local address's own mask, not nodeMask; nodeMask is used only
                // for the address the helper adds.
                if (CheckSubnet(localAddr.mask, localAddr.ip, nodeAddr) == true)
                {
                    localIPAddress = localAddr.ip.ToString();
                    return CalriNo.LECDefinitions.LECResponse.LEC_OK;
                }
            }

            //If we got here, then we must add an ip address for the node...
            int adapterIFIndex = GetAdapterIfIndex(adapterDescription);
            IPAddress destIPAddress = IPAddress.Parse("0.0.0.0");
            ulong dwNTEContext = 0;
            LECResponse rtnVal;
            rtnVal = ProcAddIPAddress(appPath, nodeAddr, nodeMask,
                adapterIFIndex, showDiagnostics, ref destIPAddress, ref dwNTEContext);

            if (rtnVal != LECResponse.LEC_OK)
            {
                return rtnVal;
            }

            localIPAddress = destIPAddress.ToString();

            return CalriNo.LECDefinitions.LECResponse.LEC_OK;
        }

        public static bool ConvertToValidIPAddress(string address, IPv4AddressType type, out IPAddress validAddress)
        {
            validAddress = IPAddress.None;

            //Check for valid IP ranges.
            try
            {
                //Invalid cases (above and beyond formatting)
                if (address.CompareTo("0.0.0.0") == 0) return false;
                if (address.CompareTo("255.255.255.255") == 0) return false;
                switch (type)
                {
                    case IPv4AddressType.Address:
                        break;

                    case IPv4AddressType.Subnet:
                        break;

                    case IPv4AddressType.Gateway:
                        break;
                }

                //Split into octets.
                string[] octets = address.Split('.');

                // Strings with extra or missing dots, such as "1.2.3.4.5", end here.
                if (octets.Length != 4) return false;

                //Check for valid
                int value = 0;
                foreach (string octet in octets)
                {
                    // Convert.ToInt32 accepts a leading sign, so "-1" gets to the range check and
                    // fails there; a non-numeric part throws and is handled by the catch.
                    value = Convert.ToInt32(octet);
                    if (value < 0 || value > 255) return false;
                }

                validAddress = IPAddress.Parse(address);

                return true;
            }
            catch
            {
                // Also reached for a null address, because the first CompareTo call throws on it.
                validAddress = IPAddress.None;

                return false;
            }
        }

        /// <summary>
        /// Returns the serial port names the system reports, such as COM1, without opening them;
        /// the serial Connect overloads and SearchFor(string) take these names.
        /// </summary>
        public static string[] GetSerialPortNames()
        {
            
            return SerialPort.GetPortNames();
            
        }

        /// <summary>
        /// Opens or reuses an Ethernet connection keyed by local address, remote address and port,
        /// adding one reference for each successful call; returns null when the mutex is not
        /// obtained within 5000 ms or when the new link fails to open.
        /// </summary>
        public LECBaseConnectivity Connect(bool disconnectExisting, string localIPAddress, 
            string remoteIPAddress, int ipPortNum, bool readPreamble, int readTimeout)
        {
            // The owning thread may wait on this mutex again, so the Disconnect call below can
            // take it a second time. Disconnect releases it once, which keeps the count balanced.
            // Each return path after it is acquired releases it once.
            if (ethernetConnectionMutex.WaitOne(5000) == false)
            {
                return null;
            }

            // Identical strings and port mean the existing connection is shared and its count
            // raised instead of opening a second one.
            LECBaseConnectivity conn = SearchFor(localIPAddress, remoteIPAddress, ipPortNum);

            if (conn != null && disconnectExisting == true)
            {
                // Drops one reference; the old connection is closed and removed only if that was
                // its last reference, and a new connection is then opened below.
                Disconnect(conn);
            }
            else if (conn != null && disconnectExisting == false)
            {
                conn.ReferenceCount++;
                ethernetConnectionMutex.ReleaseMutex();
                return conn;
            }

            conn = new Ethernet(localIPAddress, remoteIPAddress, ipPortNum, readTimeout);

            if (conn != null)
            {
                // On failure the new object is never added to the list, so a later SearchFor
                // cannot return it.
                bool connectResult = conn.Connect(readPreamble);
                if (connectResult == false)
                {
                    ethernetConnectionMutex.ReleaseMutex();
                    return null;
                }

                // The connection is counted and listed only after a successful open, and the mutex
                // is released after both, so other threads see the count and the list change
                // together.
                conn.ReferenceCount++;
                activeConnectionList.Add(conn);
                ethernetConnectionMutex.ReleaseMutex();
                return conn;
            }

            ethernetConnectionMutex.ReleaseMutex();
            return null;
        }

        /// <summary>
        /// Same lookup, reuse and open sequence as the overload above, with the same mutex and 5000
        /// ms wait.
        /// </summary>
        public LECBaseConnectivity Connect(bool disconnectExisting, string localIPAddress,
            string remoteIPAddress, int ipPortNum, string comPort, string portSpeed,
            bool readPreamble, int readTimeout)
        {
            if (ethernetConnectionMutex.WaitOne(5000) == false)
            {
                return null;
            }

            LECBaseConnectivity conn = SearchFor(localIPAddress, remoteIPAddress, ipPortNum);

            if (conn != null && disconnectExisting == true)
            {
                Disconnect(conn);
            }
            else if (conn != null && disconnectExisting == false)
            {
                conn.ReferenceCount++;
                ethernetConnectionMutex.ReleaseMutex();
                return conn;
            }

            conn = new Ethernet(localIPAddress, remoteIPAddress, ipPortNum, readTimeout);

            if (conn != null)
            {
                bool connectResult = conn.Connect(readPreamble);
                if (connectResult == false)
                {
                    ethernetConnectionMutex.ReleaseMutex();
                    return null;
                }

                conn.ReferenceCount++;
                activeConnectionList.Add(conn);
                ethernetConnectionMutex.ReleaseMutex();
                return conn;
            }

            ethernetConnectionMutex.ReleaseMutex();
            return null;
        }

        /// <summary>
        /// Serial form with defaults: 8 data bits, no parity, one stop bit, no handshake, RTS and
        /// DTR off.
        /// </summary>
        public LECBaseConnectivity Connect(bool disconnectExisting, string comPort, int portSpeed)
        {
            return Connect(disconnectExisting, comPort, portSpeed, 8, Parity.None, StopBits.One, Handshake.None, false, false);
        }

        /// <summary>
        /// Opens or reuses an RS232 connection keyed by port name; reuse, reference counting and
        /// the disconnectExisting choice work as in the Ethernet overloads.
        /// </summary>
        public LECBaseConnectivity Connect(bool disconnectExisting, string comPort, int portSpeed,
            int portDataBits, Parity portParity, StopBits portStopBits, Handshake portHandshake,
            bool rtsEnable, bool dtrEnable)
        {
            LECBaseConnectivity conn = SearchFor(comPort);

            if (conn != null && disconnectExisting == true)
            {
                Disconnect(conn);
            }
            else if (conn != null && disconnectExisting == false)
            {
                conn.ReferenceCount++;
                return conn;
            }

            conn = new RS232(comPort, portSpeed, portDataBits, portParity, portStopBits, portHandshake,
                rtsEnable, dtrEnable, 500, 500);

            if (conn != null)
            {
                // On this path a serial link is opened without reading a preamble.
                bool connectResult = conn.Connect(false);
                if (connectResult == false)
                {
                    return null;
                }

                // Stored so that SearchFor(comPort) finds this connection next time; the name has
                // to match exactly, so "COM3" and "com3" are different keys.
                conn.ComPortName = comPort;
                conn.ReferenceCount++;
                activeConnectionList.Add(conn);
                return conn;
            }

            return null;
        }

        /// <summary>
        /// Drops one reference; only when the count reaches zero is the link closed, taken out of
        /// the list and followed by a 100 ms pause, all while the mutex is held, so a reconnect to
        /// the same endpoint starts at least 100 ms after the close. Returns true for any non-null
        /// connection, whether or not it was closed.
        /// </summary>
        public bool Disconnect(LECBaseConnectivity connection)
        {
            if (connection == null)
            {
                return false;
            }

            // Waits with no timeout, unlike Connect; when Connect calls this method, its thread
            // already owns the mutex and the wait returns at once.
            ethernetConnectionMutex.WaitOne();

            connection.ReferenceCount--;

            if (connection.ReferenceCount == 0)
            {
                connection.Disconnect();
                activeConnectionList.Remove(connection);
                System.Threading.Thread.Sleep(100);
            }

            ethernetConnectionMutex.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Linear search that requires all three keys to be equal, with exact string equality for
        /// the addresses; Connect calls it while holding the mutex.
        /// </summary>
        public LECBaseConnectivity SearchFor(string localIPAddress, string remoteIPAddress, int ipPortNum)
        {
            foreach (LECBaseConnectivity connection in activeConnectionList)
            {
                if (connection.LocalIPAddress == localIPAddress
                    && connection.RemoteIPAddress == remoteIPAddress
                    && connection.IPPortNum == ipPortNum)
                {
                    return connection;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search keyed only by ComPortName, using ordinal, case-sensitive string equality.
        /// </summary>
        public LECBaseConnectivity SearchFor(string comPortName)
        {
            foreach (LECBaseConnectivity connection in activeConnectionList)
            {
                if (connection.ComPortName == comPortName)
                {
                    return connection;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the first three numeric parts: 1 when versionToCheck is newer or is exactly
        /// "Debug", 0 when those three parts are textually identical, and -1 when it is older, when
        /// either side has fewer than three parts, or when an argument is null or non-numeric.
        /// Example: "2.1.0" against "2.0.9" has equal majors and minor 1 &gt; 0, so 1; "2.0.3"
        /// against "2.0.9" gives -1.
        /// </summary>
        public static int DoVersionCheck(string versionToCheck, string versionReference)
        {
            string[] versionCheck;
            string[] versionRef;

            try
            {
                //Return valid if the check was from a test/debug build;
                if (versionToCheck.Equals("Debug") == true)
                {
                    return 1;
                }

                versionCheck = null;
                // The checked version may be comma-separated, as in "2,1,0,5", while the reference
                // is always split on dots; any parts after the third are ignored.
                if (versionToCheck.Contains(",") == true)
                {
                    versionCheck = versionToCheck.Split(',');
                }
                else
                {
                    versionCheck = versionToCheck.Split('.');
                }

                if (versionCheck.Length < 3)
                {
                    return -1;
                }

                versionRef = versionReference.Split('.');

                if (versionRef.Length < 3)
                {
                    return -1;
                }

                // This test compares text, so "1.02.0" against "1.2.0" does not return 0 here; the
                // numeric checks below find equal numbers and return 1.
                if (versionCheck[0] == versionRef[0] && versionCheck[1] == versionRef[1]
                    && versionCheck[2] == versionRef[2])
                {
                    return 0;
                }

                //Check major revision
                if (Convert.ToInt32(versionCheck[0]) < Convert.ToInt32(versionRef[0]))
                {
                    return -1;
                }
                else if (Convert.ToInt32(versionCheck[0]) == Convert.ToInt32(versionRef[0]))
                {
                    //Check minor revision
                    if (Convert.ToInt32(versionCheck[1]) < Convert.ToInt32(versionRef[1]))
                    {
                        return -1;
                    }
                    else if (Convert.ToInt32(versionCheck[1]) == Convert.ToInt32(versionRef[1]))
                    {
                        //Last check - patch
                        if (Convert.ToInt32(versionCheck[2]) < Convert.ToInt32(versionRef[2]))
                        {
                            return -1;
                        }
                        else
                        {
                            //Message OK - return OK
                            return 1;
                        }
                    }
                    else
                    {
                        //Minor revision is OK - return OK
                        return 1;
                    }
                }
                else
                {
                    //Major revision is OK - return OK
                    return 1;
                }
            }
            catch (Exception)
            {
                return -1;
            }

        }

        #endregion

        #region Private Methods

        private static LECResponse ProcAddIPAddress(String appPath, IPAddress destIPAddress,
            IPAddress destMask, int adapterIFIndex, bool showDiagnostics, ref IPAddress newIPAddress,
            ref ulong nteContext)
        {
            nteContext = 0;
            string showScr = "0";
            if (showDiagnostics == true)
            {
                showScr = "1";
            }
            
            try
            {
                string processPath = Path.Combine(appPath, "addip.exe");

                if (File.Exists(processPath) == false)
                {
                    return LECResponse.FILE_NOT_FOUND;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();
                // A Verb is honoured only when the shell starts the process, so UseShellExecute is
                // set to true below.
                startInfo.Verb = "runas";
                startInfo.FileName = processPath;
                startInfo.Arguments = destIPAddress.ToString() + " " + destMask.ToString()
                    + " " + Convert.ToString(adapterIFIndex) + " " + showScr;
                startInfo.WorkingDirectory = appPath;
                // With UseShellExecute set to true, CreateNoWindow has no effect; WindowStyle
                // below decides whether the helper's window is shown.
                startInfo.CreateNoWindow = true;

                if (showScr.Equals("0") == true)
                {
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                else
                {
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                }

                startInfo.UseShellExecute = true;

                Process addip = System.Diagnostics.Process.Start(startInfo);
                // No timeout: the calling thread waits for as long as the helper runs.
                addip.WaitForExit();

                // An added address whose last octet is 128 or more is a negative exit code too; a
                // negative code is a failure only when it is no address on the node's subnet.
                if (addip.ExitCode < 0 && !CheckSubnet(destMask, new IPAddress((uint)addip.ExitCode), destIPAddress))
                {
                    return LECResponse.NO_NET_ADAPTER;
                }

                // The helper's exit code carries the added address in IPAddress(long) layout, with
                // the first octet in the low byte. For example, exit code 0x0A01A8C0 (167880896)
                // becomes 192.168.1.10. It is read unsigned, so 0x8A01A8C0 becomes 192.168.1.138.
                int ip = addip.ExitCode;
                newIPAddress = new IPAddress((uint)ip);
                nteContext = 0;
            }
            catch (Exception)
            {
                // Any exception while starting or waiting for the helper gives this code.
                return LECResponse.PROG_MEM_ERROR;

            }
            return LECResponse.LEC_OK;

        }

        private static bool CheckSubnet(IPAddress localMask, IPAddress localIP, IPAddress destIP)
        {
            byte[] maskBytes = localMask.GetAddressBytes();
            // Reversing puts the first octet in the high byte on a little-endian host; the AND and
            // the equality test give the same result in either byte order.
            Array.Reverse(maskBytes);
            uint longMask = BitConverter.ToUInt32(maskBytes, 0);
            maskBytes = localIP.GetAddressBytes();
            Array.Reverse(maskBytes);
            uint longLocalIP = BitConverter.ToUInt32(maskBytes, 0);
            maskBytes = destIP.GetAddressBytes();
            Array.Reverse(maskBytes);
            uint longDestIP = BitConverter.ToUInt32(maskBytes, 0);

            if ((longLocalIP & longMask) == (longDestIP & longMask))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Counts networkChangeCounter down once per address-change event and stops at zero, so the
        /// unsigned value does not wrap to uint.MaxValue.
        /// </summary>
        void NetworkAddressChangedCallback(object sender, EventArgs e)
        {
            if (networkChangeCounter == 0)
            {
                return;
            }
            networkChangeCounter--;
        }

        /// <summary>
        /// Form used by CalriNo.MarkerLibrary's LECBaseMotionAxis for the node's COM bridge: no preamble, the 30000 ms
        /// read timeout its other Ethernet connections use.
        /// </summary>
        public LECBaseConnectivity Connect(bool disconnectExisting, string localIPAddress, string remoteIPAddress, int ipPortNum)
        {
            return Connect(disconnectExisting, localIPAddress, remoteIPAddress, ipPortNum, false, 30000);
        }

        void NetworkAvailabilityChangedCallback(object sender, EventArgs e)
        {
        }

        #endregion

    }
}
