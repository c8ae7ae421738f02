/*
 * Acts as the single process-wide entry point for talking to networked marking controller nodes.
 * It listens for node advertisements through the Broadcast module and keeps one LECNode per
 * advertised server, in a list whose positions match the broadcast server list. Most public
 * methods take a node index, or a name or IP resolved to one, fetch that node's Session through
 * CurrentSession and require it to be active. They then exchange fixed-data banks (control, laser,
 * lens, correction table, globals) and cache the result on the LECNode. Index -1 means no node and
 * selects configuration loaded lazily from files under the registry install folder. Node-state and
 * storage queries read the latest broadcast data rather than the session, file, firmware and
 * license transfers are handed to FileManagement, and events reach the host through a native
 * callback pointer that should be set before nodes are first counted.
 */
using System;
using System.Collections;
using System.Net;
using System.Security.Principal;
using System.Runtime.InteropServices;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.ELDELIACommonLib;
using CalriNo.LECBroadcast;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Provides the interface to allow support of LEC operations
    /// </summary>
    public sealed class APIInterfaceManager
    {
        #region Win32 Stuff
        /// <summary>
        /// From the C runtime, _controlfp(new, mask) writes the bits of new selected by mask into
        /// the floating-point control word and returns the resulting word; a mask of 0 only reads
        /// the word.
        /// </summary>
        [DllImport("msvcrt.dll")]
        private static extern int _controlfp(int IN_New, int IN_Mask);

        /// <summary>
        /// Native entry point that delivers an event to the host through the callback pointer.
        /// Every call in this class passes an event key as iOpcode, zeros for iData1 and iData2,
        /// and the node index as iData3, which is -1 when an advertised address is not in the
        /// broadcast list.
        /// </summary>
        [DllImport("leccbp")]
        private static extern int CallEvent(
            IntPtr appletProc,
            int iOpcode,
            int iData1,
            int iData2,
            int iData3);
        #endregion
        #region Floating Point Definitions
        /// <summary>
        /// Mask and value handed to _controlfp by FixFPU and RestoreFPU; the mask selects the
        /// exception-mask bits of the control word, and _EM_INVALID is the single bit among them
        /// that FixFPU sets.
        /// </summary>
        private const int _MCW_EW = 0x0008001F;
        private const int _EM_INVALID = 0x00000010;
        #endregion

        /// <summary>
        /// Created once when the type is initialized, before Instance is first read; its
        /// constructor subscribes to broadcast advertisements at that point.
        /// </summary>
        private static readonly APIInterfaceManager instance = new APIInterfaceManager();
        /// <summary>
        /// Control word saved by FixFPU. It is meaningful only while m_bPrevFPUValueStored is true,
        /// and that flag also keeps a second FixFPU call from overwriting the saved word before
        /// RestoreFPU runs.
        /// </summary>
        private int m_iPrevFPUValue;
        private bool m_bPrevFPUValueStored;

        //
        // set while a login to a node is in progress
        //
        public static bool m_bAttemptingLogin = false;

        /// <summary>
        /// Native callback passed to every CallEvent. Nodes created in LECNodeCount receive the
        /// pointer value current at their creation, so a later change is not handed on to nodes
        /// already in the list by this class.
        /// </summary>
        private IntPtr m_pEventCallback = IntPtr.Zero;

        private string localSessionAddress = "0.0.0.0";

        /// <summary>
        /// Handles returned by AttachBroadcast and later passed to DetachBroadcast; each is -1
        /// until its attach call fills it, and detaching does not reset them.
        /// </summary>
        private int multicastBroadcastsID = -1;
        private int allBroadcastsID = -1;

        //
        // Each Marker Initially has a default Control, Lens, Laser and Calstate
        //
        LECNode LocalDefaultNode = new LECNode();

        //
        // install path used by this instance of API
        //
        private string m_strInstallationPath = "";

        //
        // stores all connection nodes in memory
        //
        private ArrayList m_oLecNodeList = new ArrayList();
        /// <summary>
        /// Lazy caches for the index -1 configuration, filled on the first read of the matching
        /// Default* property and not reloaded once set.
        /// </summary>
        private ControlConfigData defaultControl;
        private LaserConfigData defaultLaser;
        private LensConfigData defaultLens;
        private CorrTableData defaultCorr;
        private PerformanceMatrixData defaultPerformance;

        /// <summary>
        /// Version string of lec1.dll, set once in the constructor and returned by ClientVersion.
        /// </summary>
        private string clientVersion = "";

        //
        // The hardware clock tick in microseconds used in calculations
        //
        private short m_sClockTick = 10;

        //
        // The charge settings differ from the set values such that 
        // laser voltage and frequency will not reflect the set values
        //
        private bool m_bUseChargeSettings = false;

        private double globalZOffset = 0.0d;
        /// <summary>
        /// Line-based connection made by ConnectToRemoteAPI. There is one per instance, so a new
        /// connect replaces the previous reference and SendCommandToRemoteAPI uses the latest one.
        /// </summary>
        private LECBaseConnectivity thisConnection;
        
        //
        // Initializes a new instance of the APIInterfaceManager class.
        //
        public APIInterfaceManager()
        {
            // Advertisements from every attached broadcast port arrive at
            // BroadcastInstance_OnAdvertiseEvent, which turns them into host callbacks.
            Broadcast.Instance.OnAdvertiseEvent +=
                new AdvertiseEventHandler(BroadcastInstance_OnAdvertiseEvent);
            try
            {
                // lec1.dll is looked up next to this assembly. A missing file, or a file without a
                // version resource (null FileVersion), lands in the catch and the version becomes
                // 0.0.0.0.
                String exeDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(exeDirectory, "lec1.dll"));
                if (myFileVersionInfo.FileVersion.Contains(","))
                {
                    clientVersion = myFileVersionInfo.FileVersion.Replace(", ", ".");
                }
                else
                {
                    clientVersion = myFileVersionInfo.FileVersion;
                }
            }
            catch (Exception)
            {
                clientVersion = "0.0.0.0";
            }
        }

        //
        // this class is a singleton and can only be accessed through this property
        // 
        public static APIInterfaceManager Instance
        {
            // Returns the one instance built at type initialization; all state in this class lives
            // on it except the static m_bAttemptingLogin.
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Raw host callback. It is read only when an event is raised or a node is created, so
        /// setting it late does not update nodes already in m_oLecNodeList.
        /// </summary>
        public IntPtr EventCallback
        {
            get
            {
                return m_pEventCallback;
            }
            set
            {
                m_pEventCallback = value;
            }
        }

        /// <summary>
        /// Reads the current control word with mask 0 and saves it, then sets the _EM_INVALID bit
        /// so invalid-operation floating-point exceptions are masked. The stored flag makes
        /// repeated calls do nothing until RestoreFPU, so the first saved word is the one that gets
        /// restored.
        /// </summary>
        public void FixFPU()
        {
            if (!m_bPrevFPUValueStored)
            {
                m_iPrevFPUValue = _controlfp(_MCW_EW, 0);
                _controlfp(_MCW_EW, _EM_INVALID);
                m_bPrevFPUValueStored = true;
            }
        }

        /// <summary>
        /// Writes back all exception-mask bits from the saved word and clears the flag. Without a
        /// prior FixFPU it does nothing, so an unbalanced call is harmless.
        /// </summary>
        public void RestoreFPU()
        {
            if (m_bPrevFPUValueStored)
            {
                _controlfp(m_iPrevFPUValue, _MCW_EW);
                m_iPrevFPUValue = 0;
                m_bPrevFPUValueStored = false;
            }
        }

        /// <summary>
        /// The first read loads bin\controller.ini under InstallationPath. DefaultLaserConfig,
        /// DefaultLensConfig and DefaultCorrFile all take their file names from this object, so it
        /// is built first whenever any of them is.
        /// </summary>
        public ControlConfigData DefaultControlConfig
        {
            get
            {
                if (defaultControl == null)
                {
                    string path = InstallationPath + "bin\\controller.ini";
                    defaultControl = new ControlConfigData(path);
                }
                return defaultControl;
            }
        }

        public LaserConfigData DefaultLaserConfig
        {
            get
            {
                if (defaultLaser == null)
                {
                    // The laser file name comes from the default control config and is joined to
                    // marker\laser as given. With no name configured, an empty LaserConfigData is
                    // cached instead.
                    string path = InstallationPath + "marker\\laser\\";
                    if (DefaultControlConfig.LaserFile.Length > 0)
                    {
                        defaultLaser = new LaserConfigData(path + DefaultControlConfig.LaserFile);
                    }
                    else
                    {
                        defaultLaser = new LaserConfigData();
                    }
                }
                return defaultLaser;
            }
        }

        public LensConfigData DefaultLensConfig
        {
            get
            {
                if (defaultLens == null)
                {
                    // The lens configuration is read from the correction table name plus .txt; for
                    // example, CorrFile1 "f160" reads marker\lens\f160.txt.
                    string path = InstallationPath + "marker\\lens\\";
                    if (DefaultControlConfig.CorrFile1.Length > 0)
                    {
                        defaultLens = new LensConfigData(path + DefaultControlConfig.CorrFile1 + ".txt");
                    }
                    else
                    {
                        defaultLens = new LensConfigData();
                    }
                }
                return defaultLens;
            }
        }

        public CorrTableData DefaultCorrFile
        {
            get
            {
                // GetCorrTableByFile returns null for an unrecognized file, which leaves the cache
                // null, so each later read tries the file again. An empty CorrFile1 caches a new
                // empty table.
                if (defaultCorr == null)
                {
                    //
                    // Load the default lens correction table
                    //
                    if (DefaultControlConfig.CorrFile1.Length > 0)
                    {
                        string path = InstallationPath + "marker\\lens\\" + DefaultControlConfig.CorrFile1;
                        defaultCorr = GetCorrTableByFile(path);
                    }
                    else
                    {
                        defaultCorr = new CorrTableData();
                    }
                }
                return defaultCorr;
            }
        }

        public PerformanceMatrixData DefaultPerformanceConfig
        {
            get
            {
                // No file backs the default performance data; a new object is created once and
                // reused.
                if (defaultPerformance == null)
                {
                    defaultPerformance = new PerformanceMatrixData();
                }
                return defaultPerformance;
            }
        }

        //
        // install folder path
        //
        public string InstallationPath
        {
            get
            {
                // The install folder is read from the machine registry. An empty result is not
                // cached, so the lookup repeats on each read. Callers append "bin\..." and
                // "marker\..." directly to the value, so it has to end with a path separator for
                // those paths to resolve.
                if (m_strInstallationPath.Length == 0)
                {
                    RegistryKeyWriter rkey = new RegistryKeyWriter();
                    m_strInstallationPath = rkey.GetStringValue(Registry.LocalMachine,
                        @"Software\Seltanor Technologies\WinLaseServer\Install", "InstallFolder");
                }
                return m_strInstallationPath;
            }
        }

        //
        // returns the connection nodes discovered and attempted by the API
        //
        public ArrayList LECNodeList
        {
            get
            {
                // Returns the live list itself. Positions in it correspond to positions in the
                // broadcast server list, and every index-based method here relies on that, so
                // removing or reordering entries would misdirect those calls.
                return m_oLecNodeList;
            }
        }

        //
        // returns the API version
        //
        public string ClientVersion
        {
            get
            {
                return clientVersion;
            }
        }

        //
        // returns the notification between recalculated and set values
        //
        public bool UseChargeSettings
        {
            get
            {
                return m_bUseChargeSettings;
            }
            set
            {
                m_bUseChargeSettings = value;
            }
        }

        //
        // returns the installed or explicitly set system clock
        // This is the base time unit size that scans will be 
        // broken into
        //
        public short ClockTick
        {
            // The field starts at 10, so the registry branch only runs when the field is 0;
            // CalcSpeeds divides 1000 by this value in integer arithmetic.
            get
            {
                if (m_sClockTick == 0)
                {

                    RegistryKeyWriter rkey = new RegistryKeyWriter();
                    m_sClockTick = (short)rkey.GetDWORDValue(Registry.LocalMachine,
                        @"Software\Seltanor Technologies\WinLaseServer\LEC", "ClockTick");
                    if (m_sClockTick != 0)
                    {
                        m_sClockTick = 10;
                    }
                }

                return m_sClockTick;
            }
        }

        //
        // returns the count of Belvevo cards that where discovered
        // in the broadcast
        //
        public int LECNodeCount
        {
            get
            {
                // Each read asks the broadcast module for the current server count and grows
                // m_oLecNodeList to match. Nothing here removes entries, so after a server drops
                // out the list can hold more nodes than the returned count. A failed query reports
                // 0 without touching the list. Loops that use this property as their bound
                // re-query the broadcast module on every iteration.
                int iLanCount = 0;
                if (Broadcast.Instance.GetLECServerCount(out iLanCount) != LECResponse.LEC_OK)
                {
                    return 0;
                }
                else
                {
                    if (iLanCount > m_oLecNodeList.Count)
                    {
                        // New nodes are appended at the positions the broadcast list now has; for
                        // example, a count of 3 with 1 stored node creates nodes 1 and 2. Each
                        // gets defaults from the install folder, the current callback and a
                        // disconnect handler. The result of DefaultSettings is not checked, so a
                        // node whose defaults failed to load is still added.
                        for (int i = m_oLecNodeList.Count; i < iLanCount; i++)
                        {
                            LECNode node = new LECNode();
                            DefaultSettings(node);
                            node.EventCallback = EventCallback;
                            node.MarkSession.OnConnectionEvent +=
                                new ConnectionEventHandler(BelvevoMgr_OnConnectionChangeEvent);
                            m_oLecNodeList.Add(node);
                        }
                    }
                    return iLanCount;
                }
            }
        }

        /// <summary>
        /// The globalZOffset defines a Z position offset between the target
        /// and the laser origin position.
        /// </summary>
        public double GlobalZOffset
        {
            get
            {
                return globalZOffset;
            }
            set
            {
                globalZOffset = value;
            }
        }

        #region Broadcast Stuff
        // 
        // attach broadcasting port to listen for available Belvevo cards
        //
        public LECResponse AttachToBroadcastModule(string ALocalIPAddress)
        {
            // attach to the public multicast address
            LECResponse rtn = Broadcast.Instance.AttachBroadcast("224.168.100.2",
                ALocalIPAddress, 11000, ref multicastBroadcastsID);
            // Both attachments use port 11000 and the same local address. If the multicast attach
            // fails, the subnet broadcast attach is skipped and allBroadcastsID keeps its previous
            // value.
            if (rtn != LECResponse.LEC_OK)
            {
                return rtn;
            }

            // attach to the private subnet broadcast address
            return Broadcast.Instance.AttachBroadcast("255.255.255.255",
                ALocalIPAddress, 11000, ref allBroadcastsID);
        }

        //
        // method to clear broadcast port
        // it is advised that the LanAttachToBroadcastModule() method has been called
        // first in an event based API called
        //
        public void DetachBroadcast()
        {
            // Both handles are passed even when an attach never happened, in which case that
            // handle is -1.
            Broadcast.Instance.DetachBroadcast(multicastBroadcastsID);
            Broadcast.Instance.DetachBroadcast(allBroadcastsID);
        }
        #endregion

        /// <summary>
        /// Logs out every node whose session is active and whose broadcast state shows this PC as
        /// the connected client, then detaches both broadcast ports. Any exception in the logout
        /// loop is swallowed and stops further logouts, but the detach still runs.
        /// </summary>
        public void Detach()
        {
            try
            {
                for (int i = 0; i < LECNodeCount; i++)
                {
                    if (IsNodeConnected(i))
                    {
                        BelvevoLogout(i);
                    }
                }
            }
            catch (Exception)
            {
            }
            DetachBroadcast();
        }

        //
        // get the list of available LAN cards for connection
        //
        public string GetBroadcastList(out int serverCount)
        {
            // The status from GetLECServerList is not checked; serverCount and the returned string
            // are whatever the broadcast module left in its out parameters.
            string strBroadcastList;
            Broadcast.Instance.GetLECServerList(out serverCount, out strBroadcastList);
            return strBroadcastList;
        }

        //
        // returns the list of files stored on a LAN card
        //
        public LECResponse GetNodeFileList(int piLanIndex, int targetLocation,
            string localIPAddress, string cardIPAddress, out int fileCount, out string fileList)
        {
            fileCount = 0;
            fileList = "";
            // A null session means the index is -1 or beyond the node count. An existing but
            // inactive session gets its own code, so the caller can tell a bad index from a
            // missing login. The request uses the same 30 timeout as most session calls in this
            // class.
            Session currentSession = CurrentSession( piLanIndex );
            if ( currentSession == null )
            {
                return LECResponse.LEC_SESSION_ERROR;
            }
            if ( currentSession.SessionActive == false )
            {
                return LECResponse.LEC_CONNECTION_ERROR;
            }

            return currentSession.requestFileNameList(
                targetLocation, localIPAddress, cardIPAddress, out fileCount, out fileList, 30u);
        }

        //
        // get the correction table for given parameters
        //
        public CorrTableData GetCorrTableByFile(string pstrFilename)
        {
            // CorrTableMgr.Identify works out the table format from the file, and Import reads it
            // using that format. An unrecognized file yields null rather than an exception from
            // this method.
            CorrTableData oTable = null;
            CorrTableMgr oMgr = new CorrTableMgr();
            CorrTable strName = oMgr.Identify(pstrFilename);
            if (strName != null)
            {
                oTable = oMgr.Import(strName.FileIdentify, pstrFilename);
            }
            return oTable;
        }

        //
        // check if device is licensed for execute or run
        //
        public bool GetMemStatus(out int accessData, out int keyVersion)
        {
            // Runs license detection on every call before reading the access level, so the result
            // reflects the license as detected at that moment.
            WLLicense oLicence = WLLicense.Instance;
            oLicence.DetectLicense();
            return oLicence.GetAccessLevel(out accessData, out keyVersion);
        }

        #region Default Settings Methods
        /// <summary>
        /// Loads install-folder defaults into a new node in a fixed order. The control config comes
        /// first, because the laser file and correction table names are read from it. The laser
        /// file is optional. The lens ini, correction table and lens correction text are required,
        /// and the first one that is missing or fails to load ends the method with false.
        /// </summary>
        private bool DefaultSettings(LECNode poNode)
        {
            //
            // load default control config settings
            //
            string strFilename = InstallationPath + "bin\\controller.ini";
            FileInfo fi = new FileInfo(strFilename);
            if (fi.Exists)
            {
                poNode.LoadControlConfiguration(strFilename);
            }

            //
            // load default laser config settings
            //
            strFilename = poNode.Configuration.LaserFile;
            // A rooted LaserFile is used as is; a bare name such as "laser1.cfg" becomes
            // InstallationPath + marker\laser\laser1.cfg.
            if (Path.IsPathRooted(strFilename) == false)
            {
                strFilename = InstallationPath + "marker\\laser\\" + strFilename;
            }

            fi = new FileInfo(strFilename);
            if (fi.Exists)
            {
                poNode.LoadLaserConfiguration(strFilename);
            }

            //
            // load default lens configuration
            //
            strFilename = InstallationPath + "marker\\lens\\atlens.ini";
            fi = new FileInfo(strFilename);
            if (fi.Exists == false)
                return false;

            if (poNode.LoadLensConfiguration(strFilename) == false)
                return false;

            string corrPath = poNode.Configuration.CorrFile1;
            if (Path.IsPathRooted(corrPath) == false)
            {
                corrPath = InstallationPath + "marker\\lens\\" + corrPath;
            }

            // 
            // load the default correction table
            //
            if (poNode.LoadCorrectionTable(corrPath) == false)
                return false;

            fi = new FileInfo(strFilename);
            if (fi.Exists == false)
                return false;

            // Lens correction settings live beside the correction table with a .txt suffix; for
            // example, table marker\lens\f160 pairs with marker\lens\f160.txt.
            strFilename = corrPath + ".txt";
            fi = new FileInfo(strFilename);
            if (fi.Exists == false)
                return false;

            // then load lens setting for this table
            if (poNode.LoadLensCorrection(strFilename) == false)
                return false;
            return true;
        }
        #endregion
        #region Login and Logout

        /// <summary>
        /// The overloads without a flag always attempt the auto-login.
        /// </summary>
        public ControlConfigData CurrentControl(int piCard)
        {
            return CurrentControl(piCard, true);
        }

        /// <summary>
        /// Shared pattern of the Current* getters. -1 selects the install-folder default, and an
        /// index at or beyond LECNodeCount returns null. Otherwise, an inactive session triggers
        /// BelvevoLogin with the last local address when pbAttemptConnection is set. The node's
        /// cached value is returned whether or not that login succeeds, so it may be data that was
        /// never synced from the node.
        /// </summary>
        public ControlConfigData CurrentControl(int piCard, bool pbAttemptConnection)
        {
            //
            // anticipated scenario where client has not initiated a broadcast
            // scan for available Belvevo cards or does not intend to connect.
            //
            if (piCard == -1)
            {
                return DefaultControlConfig;
            }

            //
            // check if there are any nodes
            //
            if (LECNodeCount == 0 || piCard >= LECNodeCount)
            {
                return null;
            }

            //
            // perform auto-login if not already attempted
            //
            Session oBelvevoMgr = CurrentSession(piCard);
            if (oBelvevoMgr != null && oBelvevoMgr.SessionActive == false)
            {
                if (pbAttemptConnection)
                    BelvevoLogin(piCard, localSessionAddress);
            }

            return ((LECNode)LECNodeList[piCard]).Configuration;
        }

        public LaserConfigData CurrentLaser(int piCard)
        {
            return CurrentLaser(piCard, true);
        }

        /// <summary>
        /// Same flow as CurrentControl; the -1 default reads the laser file named in the default
        /// control config.
        /// </summary>
        public LaserConfigData CurrentLaser(int piCard, bool pbAttemptConnection)
        {
            //
            // anticipated scenario where client has not initiated a broadcast
            // scan for available Belvevo cards or does not intend to connect.
            //
            if (piCard == -1)
            {
                return DefaultLaserConfig;
            }

            //
            // check if there are any nodes
            //
            if (LECNodeCount == 0 || piCard >= LECNodeCount)
            {
                return null;
            }

            //
            // perform auto-login if not already attempted
            //
            Session oBelvevoMgr = CurrentSession(piCard);
            if (oBelvevoMgr != null && oBelvevoMgr.SessionActive == false)
            {
                if (pbAttemptConnection)
                    BelvevoLogin(piCard, localSessionAddress);
            }

            return ((LECNode)LECNodeList[piCard]).Laser;
        }

        public LensConfigData CurrentLens(int piCard)
        {
            return CurrentLens(piCard, true, false);
        }

        /// <summary>
        /// pbCopy returns a fresh LensConfigData filled through Copy from the node's lens, so the
        /// caller can edit a separate object. UpdateLensFile relies on this: the node's cached lens
        /// changes only when the edited copy is stored back after a successful upload.
        /// </summary>
        public LensConfigData CurrentLens(int piCard, bool pbAttemptConnection, bool pbCopy)
        {
            //
            // anticipated scenario where client has not initiated a broadcast
            // scan for available Belvevo cards or does not intend to connect.
            //
            if (piCard == -1)
            {
                return DefaultLensConfig;
            }

            //
            // check if there are any nodes
            //
            if (LECNodeCount == 0 || piCard >= LECNodeCount)
            {
                return null;
            }

            //
            // perform auto-login if not already attempted
            //
            Session oBelvevoMgr = CurrentSession(piCard);
            if (oBelvevoMgr != null && oBelvevoMgr.SessionActive == false)
            {
                if (pbAttemptConnection)
                    BelvevoLogin(piCard, localSessionAddress);
            }

            LensConfigData Lens = ((LECNode)LECNodeList[piCard]).Lens;
            if (pbCopy)
            {
                LensConfigData copyLens = Lens;
                Lens = new LensConfigData();
                Lens.Copy(copyLens);
            }

            return Lens;
        }

        public PerformanceMatrixData CurrentPerformanceData(int piCard)
        {
            return CurrentPerformanceData(piCard, true);
        }

        /// <summary>
        /// Same flow as CurrentControl; the -1 default is an in-memory object not backed by any
        /// file.
        /// </summary>
        public PerformanceMatrixData CurrentPerformanceData(int piCard, bool pbAttemptConnection)
        {
            //
            // anticipated scenario where client has not initiated a broadcast
            // scan for available Belvevo cards or does not intend to connect.
            //
            if (piCard == -1)
            {
                return DefaultPerformanceConfig;
            }

            //
            // check if there are any nodes
            //
            if (LECNodeCount == 0 || piCard >= LECNodeCount)
            {
                return null;
            }

            //
            // perform auto-login if not already attempted
            //
            Session oBelvevoMgr = CurrentSession(piCard);
            if (oBelvevoMgr != null && oBelvevoMgr.SessionActive == false)
            {
                if (pbAttemptConnection)
                    BelvevoLogin(piCard, localSessionAddress);
            }

            return ((LECNode)LECNodeList[piCard]).PerformanceData;
        }
        
        public CorrTableData CurrentCorrTable(int piCard)
        {
            return CurrentCorrTable(piCard, true);
        }

        /// <summary>
        /// Same flow as CurrentControl; the -1 default can be null when the configured table file
        /// is not recognized.
        /// </summary>
        public CorrTableData CurrentCorrTable(int piCard, bool pbAttemptConnection)
        {
            //
            // anticipated scenario where client has not initiated a broadcast
            // scan for available Belvevo cards or does not intend to connect.
            //
            if (piCard == -1)
            {
                return DefaultCorrFile;
            }

            //
            // check if there are any nodes
            //
            if (LECNodeCount == 0 || piCard >= LECNodeCount)
            {
                return null;
            }

            //
            // perform auto-login if not already attempted
            //
            Session oBelvevoMgr = CurrentSession(piCard);
            if (oBelvevoMgr != null && oBelvevoMgr.SessionActive == false)
            {
                if (pbAttemptConnection)
                    BelvevoLogin(piCard, localSessionAddress);
            }

            return ((LECNode)LECNodeList[piCard]).CorrectionTable;
        }

        //
        // returns a reference to the active session object
        //
        public Session CurrentSession(int piCard)
        {
            // Returns null for -1, an empty node list or an index at or beyond LECNodeCount, and
            // callers treat null as "no usable node". Calling it also grows the node list through
            // LECNodeCount.
            if (LECNodeCount == 0 || piCard >= LECNodeCount || piCard == -1)
            {
                return null;
            }

            return ((LECNode)LECNodeList[piCard]).MarkSession;
        }

        //
        // returns a reference to the active job object
        //
        public AtJob CurrentJob(int piCard)
        {
            // iStep records how far the method got, for the exception log. An index beyond the
            // list makes the indexer throw, which is caught, logged and turned into null, while -1
            // returns the job of LocalDefaultNode.
            int iStep = 0;
            try
            {
                // anticipated case of user/test harness 
                // using API without LAN connection
                if (piCard == -1)
                {
                    return LocalDefaultNode.Job;
                }
                ++iStep;
                if (LECNodeCount == 0)
                {
                    return null;
                }
                ++iStep;
                return ((LECNode)LECNodeList[piCard]).Job;
            }
            catch (Exception ex)
            {
                String strLog = "APIInterfaceManager:GetTerminateState at position " + Convert.ToString(iStep) + ": ";
                Logging.Instance.Log(LoggingFlag.EXCEPTION, strLog + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Turns a requested speed into a step size in clock ticks and a period. Speed is clamped
        /// to [0.0306, 100000], step = ceil(speed / (1000 / ClockTick)) with 1000 / ClockTick done
        /// in integer arithmetic, and period = step * 1000 / speed, truncated and raised to at
        /// least 10. With ClockTick 10: speed 150 gives step ceil(1.5) = 2 and period 2000 / 150 =
        /// 13.33, so 13; speed 2500 gives step 25 and period 10.
        /// </summary>
        public void CalcSpeeds(double pdSpeed, out short psPeriod, out short psStepSize)
        {
            double dSpeed = pdSpeed;

            // Limit speed between 100mm/sec and 0.0306mm/sec
            dSpeed = Math.Min(100000, dSpeed);
            // At the lower bound, 0.0306 gives step 1 and period 1000 / 0.0306 = 32679.7,
            // truncated to 32679, which still fits a short (max 32767).
            dSpeed = Math.Max(0.0306, dSpeed);

            // Ceiling StepSize in scan clock ticks.
            double dStepSize = Math.Ceiling(dSpeed / (1000 / ClockTick));
            double dPeriod = (dStepSize * 1000.0) / dSpeed;

            // At the upper bound, 100000 gives a step of 1000 ticks and period 10, both within
            // short range.
            psStepSize = (short)Math.Truncate(dStepSize);
            psPeriod = Math.Max(
                Convert.ToInt16(10), (short)Math.Truncate(dPeriod));
        }

        //
        // check if the PC is connected to the provided LAN address index
        //
        public bool IsNodeAvailable( int iLanIndex )
        {
            // True when the broadcast list holds at least iLanIndex + 1 servers, so index 2 needs
            // 3. Only the count is checked, not whether a session is open.
            int iLanCount = 0;
            if (Broadcast.Instance.GetLECServerCount(out iLanCount) != LECResponse.LEC_OK)
            {
                return false;
            }
            return (iLanCount >= iLanIndex+1);
        }

        //
        // returns the LAN card broadcast name for the provided LAN address index
        //
        public string GetNodeNameByIndex(int iLanIndex)
        {
            int iLanCount;
            ArrayList srvrArrayList;
            
            if (Broadcast.Instance.GetLECServerList(out iLanCount, out srvrArrayList) != LECResponse.LEC_OK)
            {
                return "";
            }
            if (iLanIndex >= srvrArrayList.Count)
            {
                return "";
            }
            //
            // if the name is nullterm, ip should be in place of name
            //
            BroadcastNameData dat = (BroadcastNameData)srvrArrayList[iLanIndex];
            if (dat.MAC.Length == 0)
            {
                if (((BroadcastNameData)srvrArrayList[iLanIndex]).Name.CompareTo(
                    ((BroadcastNameData)srvrArrayList[iLanIndex]).IP) != 0)
                {
                    return ((BroadcastNameData)srvrArrayList[iLanIndex]).Name +
                        " (" + ((BroadcastNameData)srvrArrayList[iLanIndex]).IP + ")";
                }
                else
                {
                    BroadcastNameData item = (BroadcastNameData)srvrArrayList[iLanIndex];
                    return item.Name;
                }
            }
            else
            {
                return ((BroadcastNameData)srvrArrayList[iLanIndex]).Name;
            }
        }

        //
        // returns the LAN Address index provided the LAN card broadcast name
        //
        public int GetNodeIndexByName(string pstrFriendlyName)
        {
            string strSearchName = pstrFriendlyName.Trim();
            string strSearchBase = strSearchName;
            string strSearchMAC = "";
            int iLeftBrack = pstrFriendlyName.LastIndexOf("(");
            if (iLeftBrack != -1)
            {
                int iRightBrack = pstrFriendlyName.IndexOf(")", iLeftBrack);
                if (iRightBrack == -1)
                {
                    return -1;
                }
                strSearchMAC = pstrFriendlyName.Substring(iLeftBrack + 1,
                    iRightBrack - (iLeftBrack + 1));
                strSearchBase = pstrFriendlyName.Substring(0, iLeftBrack).Trim();
            }

            int iReturn = -1;
            int iLanCount = 0;
            ArrayList srvrArrayList;

            LECResponse status =
                        Broadcast.Instance.GetLECServerList(out iLanCount, out srvrArrayList);
            // Broadcast failures get distinct codes: -2 for LEC_BROADCAST_ERROR and -3 for bad
            // data. Any other non-OK status, or an empty list, falls through to -1.
            if (status == LECResponse.LEC_BROADCAST_ERROR)
            {
                return -2;
            }
            else if (status == LECResponse.LEC_BROADCAST_BAD_DATA)
            {
                return -3;
            }
            if (!(status != LECResponse.LEC_OK || iLanCount == 0))
            {
                for (int iCount = 0; iCount < iLanCount; iCount++)
                {
                    BroadcastNameData srvrItem = (BroadcastNameData)srvrArrayList[iCount];
                    if (iReturn == -1)
                    {
                        // An entry matches in either of two ways. Its name equals the whole search
                        // text ignoring case, and there is no bracket text or the bracket text
                        // equals its MAC ignoring case. Or its name equals the base name ignoring
                        // case, and the bracket text equals its IP exactly. The second way accepts
                        // the "Name (IP)" form produced by GetNodeNameByIndex.
                        if (((strSearchName.ToUpper().CompareTo(srvrItem.Name.ToUpper()) == 0) &&
                            (strSearchMAC.Length == 0 ||
                            (strSearchMAC.ToUpper().CompareTo(srvrItem.MAC.ToUpper()) == 0))) ||
                            ((strSearchBase.ToUpper().CompareTo(srvrItem.Name.ToUpper()) == 0) &&
                            (strSearchMAC.CompareTo(srvrItem.IP) == 0)))
                        {
                            // Without bracket text, the first match is remembered and the scan
                            // continues, and a later entry with the same name returns -1, so an
                            // ambiguous plain name counts as not found. With bracket text, the
                            // first match returns at once.
                            if (strSearchMAC.Length == 0)
                            {
                                iReturn = iCount;
                            }
                            else
                            {
                                return iCount;
                            }
                        }
                    }
                    else
                    {
                        if (strSearchName.ToUpper().CompareTo(srvrItem.Name.ToUpper()) == 0)
                        {
                            return -1; // duplication or cannot be found
                        }
                    }
                }
            }
            return iReturn;	// returns neccessary error code
        }


        //
        // returns the index of the LAN card for the provided ip address
        //
        public int GetNodeIndexByIP(string ipAddress)
        {
            int iLanCount;
            ArrayList srvrArrayList;

            if (Broadcast.Instance.GetLECServerList(out iLanCount, out srvrArrayList) != LECResponse.LEC_OK)
            {
                return -1;
            }
            // Returns the first entry whose IP text equals ipAddress exactly; -1 when the list
            // cannot be read or has no such entry.
            for (int i = 0; i < srvrArrayList.Count; i++)
            {
                if (((BroadcastNameData)srvrArrayList[i]).IP.CompareTo(ipAddress) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        //
        // returns the dot Ip address of the LAN card
        //
        public string GetNodeIPByIndex(int iLanIndex)
        {
            int iLanCount;
            ArrayList srvrArrayList;

            // Returns an empty string for a failed list query or an index past the end of the
            // list.
            if (Broadcast.Instance.GetLECServerList(out iLanCount, out srvrArrayList) != LECResponse.LEC_OK)
            {
                return "";
            }
            if (iLanIndex >= srvrArrayList.Count)
            {
                return "";
            }
            return ((BroadcastNameData)srvrArrayList[iLanIndex]).IP;
        }

        //
        // Get the operating system of the node
        //
        public string GetNodeOSVersionByIP(string nodeIP)
        {
            BaseConfig userData = null;
            // Returns null when the broadcast module has no system-info record for the address,
            // and an empty string when the record is of another type.
            // FileManagement.GetOSFromString receives whichever of these comes back.
            if (Broadcast.Instance.GetBroadcastData(nodeIP, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return null;
            }
            SysInfoData mySysInfoData = userData as SysInfoData;
            if (mySysInfoData == null)
            {
                return "";
            }
            
            return mySysInfoData.PlatformVersion;
        }

        public NodeProperties GetNodePropertiesByIndex(int iLanIndex)
        {
            // Combines the node's latest system-info and status broadcasts into one
            // NodeProperties. A failed fetch of either returns null, and the node does not need a
            // session with this PC.
            NodeProperties np = new NodeProperties();

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return null;
            }
            SysInfoData mySysInfoData = userData as SysInfoData;

            userData = null;
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_STATINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return null;
            }
            StatInfoData myStatInfoData = userData as StatInfoData;

            np.ApplicationVersion = mySysInfoData.ApplicationVersion;
            np.ObjectExtensionVersion = mySysInfoData.ObjectExtensionVersion;
            // ConnectedAddress is the address of whichever client holds the node; the state
            // mapping below compares it with this PC's addresses.
            np.ConnectedAddress = mySysInfoData.ConnectedAddress.ToString();
            np.CurrentJobName = mySysInfoData.ConnectedJobName;
            np.ControllerTemperature = myStatInfoData.ControllerTemperatureStatus;
            np.DefaultFileName = mySysInfoData.DefaultFileName;
            np.FPGAFirmwareVersion = mySysInfoData.FPGAFirmwareVersion;
            np.FreePermStorage = mySysInfoData.FreePermStorage;
            np.FreeTempStorage = mySysInfoData.FreeTempStorage;
            np.FreeUSBStorage = mySysInfoData.FreeUSBStorage;
            np.FriendlyName = mySysInfoData.FriendlyName;
            np.InterlockWord = myStatInfoData.Interlock;
            np.CurrentDIOWord = myStatInfoData.CurrentDIO;
            np.IPAddressString = mySysInfoData.Address.ToString();
            np.CurrentSPIDIOWord = myStatInfoData.CurrentSPIDIO;
            np.JobMarker = myStatInfoData.JobMarker;
            np.LastError = mySysInfoData.LastError;
            np.MACAddressString = mySysInfoData.MACAddressString;
            np.ManufactureSerialNumber = mySysInfoData.ManufactureSerialNumber;
            np.MarkHeadSerialNumber = mySysInfoData.MarkHeadSerialNumber;
            np.NetMask = mySysInfoData.NetMask.ToString();
            np.NodeMACAddress = mySysInfoData.NodeMACAddress;
            np.PermStoragePath = mySysInfoData.PermStoragePath;
            np.PlatformVersion = mySysInfoData.PlatformVersion;
            np.ServerName = mySysInfoData.ServerName;
            np.TCPPortNumber = (uint)mySysInfoData.TCPPortNumber;
            np.XActualPosition = myStatInfoData.XActualPosition;
            np.XPosition = myStatInfoData.XPosition;
            np.XPositionAck = myStatInfoData.XPositionAck;
            // The raw power status is an integer: 0 maps to false and any other value to true.
            if (myStatInfoData.XPowerStatus == 0)
            {
                np.XPowerStatus = false;
            }
            else
            {
                np.XPowerStatus = true;
            }
            np.XTemperatureStatus = myStatInfoData.XTemperatureStatus;
            np.YActualPosition = myStatInfoData.YActualPosition;
            np.YPosition = myStatInfoData.YPosition;
            np.YPositionAck = myStatInfoData.YPositionAck;
            if (myStatInfoData.YPowerStatus == 0)
            {
                np.YPowerStatus = false;
            }
            else
            {
                np.YPowerStatus = true;
            }
            np.YTemperatureStatus = myStatInfoData.YTemperatureStatus;

            //
            // report node state based upon system and local states (since
            // network broadcast keeps transmitting connected state)
            //
            switch (mySysInfoData.StateCode)
            {
                // States that do not depend on which client holds the node are copied through
                // unchanged.
                case ConnectionStatus.SESSION_IDLE:
                    np.StateCode = ConnectionStatus.SESSION_IDLE;
                    break;
                case ConnectionStatus.SESSION_CLIENT_DISCONNECTED:
                    np.StateCode = ConnectionStatus.SESSION_CLIENT_DISCONNECTED;
                    break;
                case ConnectionStatus.SESSION_FACTORY_TEST:
                    np.StateCode = ConnectionStatus.SESSION_FACTORY_TEST;
                    break;
                case ConnectionStatus.SESSION_EXECUTE:
                    np.StateCode = ConnectionStatus.SESSION_EXECUTE;
                    break;
                case ConnectionStatus.SESSION_USB_NEW_FIRMWARE:
                    np.StateCode = ConnectionStatus.SESSION_USB_NEW_FIRMWARE;
                    break;
                case ConnectionStatus.SESSION_USB_NEW_LICENSE:
                    np.StateCode = ConnectionStatus.SESSION_USB_NEW_LICENSE;
                    break;
                case ConnectionStatus.SESSION_STANDBY:
                    np.StateCode = ConnectionStatus.SESSION_STANDBY;
                    break;
                case ConnectionStatus.NODE_STATUS_INVALID:
                    np.StateCode = ConnectionStatus.NODE_STATUS_INVALID;
                    break;
                case ConnectionStatus.SESSION_USB_UPDATE_ERROR:
                    np.StateCode = ConnectionStatus.SESSION_USB_UPDATE_ERROR;
                    break;
                case ConnectionStatus.SESSION_USB_UPDATE_COMPLETE:
                    np.StateCode = ConnectionStatus.SESSION_USB_UPDATE_COMPLETE;
                    break;
                // A node that advertises a client connection is reported as connected only if its
                // connected address equals one of this PC's addresses. A connection held by
                // another machine is reported as SESSION_CLIENT_DISCONNECTED.
                case ConnectionStatus.SESSION_CLIENT_CONNECTED:
                    //
                    // check if we own this session
                    //
                    IPAddress[] ipAddrList = IPAddressEx.CurrentAddressList;
                    np.StateCode = ConnectionStatus.SESSION_CLIENT_DISCONNECTED;
                    for (int i = 0; i < ipAddrList.Length; i++)
                    {
                        if (ipAddrList[i].ToString().CompareTo(
                            mySysInfoData.ConnectedAddress.ToString()) == 0)
                        {
                            np.StateCode = ConnectionStatus.SESSION_CLIENT_CONNECTED;
                            break;
                        }
                    }
                    break;
                // Any other state is reported as SESSION_CLIENT_DISCONNECTED unless the node's
                // connected address belongs to this PC. In that case SESSION_PROCESSING is
                // reported as SESSION_FACTORY_TEST and SESSION_RUN passes through, while other
                // states keep the disconnected value.
                default:
                    ipAddrList = IPAddressEx.CurrentAddressList;
                    np.StateCode = ConnectionStatus.SESSION_CLIENT_DISCONNECTED;
                    for (int i = 0; i < ipAddrList.Length; i++)
                    {
                        if (ipAddrList[i].ToString().CompareTo(
                            mySysInfoData.ConnectedAddress.ToString()) == 0)
                        {
                            switch (mySysInfoData.StateCode)
                            {
                                case ConnectionStatus.SESSION_CLIENT_CONNECTED:
                                    np.StateCode = ConnectionStatus.SESSION_CLIENT_CONNECTED;
                                    break;
                                case ConnectionStatus.SESSION_PROCESSING:
                                    np.StateCode = ConnectionStatus.SESSION_FACTORY_TEST;
                                    break;
                                case ConnectionStatus.SESSION_RUN:
                                    np.StateCode = ConnectionStatus.SESSION_RUN;
                                    break;
                            }
                            break;
                        }
                    }
                    break;
            }

            return np;
        }

        //
        // returns the lan IP address provided the LAN card has connected to a session
        //
        public bool LanDetectLoginSettings(int iLanIndex, out string pstrAddress, out int piPort)
        {
            // Reads the address and TCP port the node advertises in its system-info broadcast;
            // BelvevoLogin uses them as the session endpoint. On failure the outputs stay empty
            // and 0.
            pstrAddress = "";
            piPort = 0;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            SysInfoData myData = userData as SysInfoData;
            pstrAddress = myData.Address.ToString();
            piPort = (int)myData.TCPPortNumber;

            return true;
        }

        //
        // detects the settings used
        //
        public bool LanDetectSettings(
            int iLanIndex,
            out string pstrLanHardwareVersion,
            out string pstrLanFirmwareVersion,
            out string pstrLanExtensionVersion,
            out string pstrLanApplVersion,
            out string pstrLanSerialNumber,
            out int piAddress,
            out int piConnectedAddress,
            out int piStatus,
            out uint puiLastError)
        {
            // All outputs are set first, so a failed lookup still returns defined values; in that
            // case piStatus is NODE_STATUS_INVALID.
            pstrLanHardwareVersion = "";
            pstrLanFirmwareVersion = "";
            pstrLanExtensionVersion = "";
            pstrLanApplVersion = "";
            pstrLanSerialNumber = "";
            piAddress = 0;
            piConnectedAddress = 0;
            piStatus = 0;
            puiLastError = 0;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                piStatus = (int)ConnectionStatus.NODE_STATUS_INVALID;
                return false;
            }
            IPAddress ipTemp = IPAddress.Parse(strAddress);
            byte[] ipBytes = ipTemp.GetAddressBytes();
            piAddress = BitConverter.ToInt32(ipBytes, 0);

            SysInfoData myData = userData as SysInfoData;
            pstrLanHardwareVersion = myData.PlatformVersion;
            pstrLanFirmwareVersion = myData.FPGAFirmwareVersion;
            pstrLanExtensionVersion = myData.ObjectExtensionVersion;
            pstrLanApplVersion = myData.ApplicationVersion;
            pstrLanSerialNumber = myData.ManufactureSerialNumber;
            ipBytes = myData.ConnectedAddress.GetAddressBytes();
            piConnectedAddress = BitConverter.ToInt32(ipBytes, 0);
            puiLastError = myData.LastError;

            //
            // report node state based upon system and local states (since
            // network broadcast keeps transmitting connected state)
            //
            switch (myData.StateCode)
            {
                // Owner-independent states, including SESSION_RUN, are copied through unchanged.
                case ConnectionStatus.SESSION_IDLE:
                    piStatus = (int)ConnectionStatus.SESSION_IDLE;
                    break;
                case ConnectionStatus.SESSION_CLIENT_DISCONNECTED:
                    piStatus = (int)ConnectionStatus.SESSION_CLIENT_DISCONNECTED;
                    break;
                case ConnectionStatus.SESSION_FACTORY_TEST:
                    piStatus = (int)ConnectionStatus.SESSION_FACTORY_TEST;
                    break;
                case ConnectionStatus.SESSION_EXECUTE:
                    piStatus = (int)ConnectionStatus.SESSION_EXECUTE;
                    break;
                case ConnectionStatus.SESSION_USB_NEW_FIRMWARE:
                    piStatus = (int)ConnectionStatus.SESSION_USB_NEW_FIRMWARE;
                    break;
                case ConnectionStatus.SESSION_USB_NEW_LICENSE:
                    piStatus = (int)ConnectionStatus.SESSION_USB_NEW_LICENSE;
                    break;
                case ConnectionStatus.SESSION_STANDBY:
                    piStatus = (int)ConnectionStatus.SESSION_STANDBY;
                    break;
                case ConnectionStatus.NODE_STATUS_INVALID:
                    piStatus = (int)ConnectionStatus.NODE_STATUS_INVALID;
                    break;
                case ConnectionStatus.SESSION_USB_UPDATE_ERROR:
                    piStatus = (int)ConnectionStatus.SESSION_USB_UPDATE_ERROR;
                    break;
                case ConnectionStatus.SESSION_RUN:
                    piStatus = (int)ConnectionStatus.SESSION_RUN;
                    break;
                case ConnectionStatus.SESSION_USB_UPDATE_COMPLETE:
                    piStatus = (int)ConnectionStatus.SESSION_USB_UPDATE_COMPLETE;
                    break;
                // SESSION_CLIENT_CONNECTED counts only when the node's connected address is one of
                // this PC's addresses; IsNodeConnected depends on this result.
                case ConnectionStatus.SESSION_CLIENT_CONNECTED:
                    //
                    // check if we own this session
                    //
                    IPAddress[] ipAddrList = IPAddressEx.CurrentAddressList;
                    piStatus = (int)ConnectionStatus.SESSION_CLIENT_DISCONNECTED;
                    for (int i = 0; i < ipAddrList.Length; i++)
                    {
                        if (ipAddrList[i].ToString().CompareTo(
                            myData.ConnectedAddress.ToString()) == 0)
                        {
                            piStatus = (int)ConnectionStatus.SESSION_CLIENT_CONNECTED;
                        }
                    }
                    break;
                // Other states become NODE_STATUS_INVALID unless this PC holds the connection and
                // the node reports SESSION_PROCESSING, which is then passed through.
                default:
                    ipAddrList = IPAddressEx.CurrentAddressList;
                    piStatus = (int)ConnectionStatus.NODE_STATUS_INVALID;
                    for (int i = 0; i < ipAddrList.Length; i++)
                    {
                        if (ipAddrList[i].ToString().CompareTo(
                            myData.ConnectedAddress.ToString()) == 0)
                        {
                            switch (myData.StateCode)
                            {
                                case ConnectionStatus.SESSION_RUN:
                                    piStatus = (int)ConnectionStatus.SESSION_RUN;
                                    break;
                                case ConnectionStatus.SESSION_PROCESSING:
                                    piStatus = (int)ConnectionStatus.SESSION_PROCESSING;
                                    break;
                            }
                        }
                    }
                    break;
            }


            return true;
        }

        //
        // returns the memory information
        //
        public bool LanDetectStorage(
            int iLanIndex,
            out uint puiFreeTempSpace,
            out uint puiFreePermSpace,
            out uint pstrFreeUSBSpace,
            out string pstrPermSpacePath)
        {
            // Free-space figures come from the node's system-info broadcast rather than a query
            // over the session; StorageIsAvailable reads them before each upload check.
            puiFreeTempSpace = 0;
            puiFreePermSpace = 0;
            pstrFreeUSBSpace = 0;
            pstrPermSpacePath = "";

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_SYSINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            SysInfoData myData = userData as SysInfoData;

            puiFreeTempSpace = myData.FreeTempStorage;
            puiFreePermSpace = myData.FreePermStorage;
            pstrFreeUSBSpace = myData.FreeUSBStorage;
            pstrPermSpacePath = myData.PermStoragePath;
            return true;
        }

        //
        // detects the temperature of plls and controller
        //
        public bool LanDetectTemperature(
            int iLanIndex,
            out bool pbXTemperature,
            out bool pbYTemperature,
            out short psControllerTemperature)
        {
            // The axis temperature flags and the controller temperature come from the status
            // broadcast, so no session is needed.
            pbXTemperature = false;
            pbYTemperature = false;
            psControllerTemperature = 0;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_STATINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            StatInfoData myData = userData as StatInfoData;

            pbXTemperature = myData.XTemperatureStatus;
            pbYTemperature = myData.YTemperatureStatus;
            psControllerTemperature = myData.ControllerTemperatureStatus;
            return true;
        }

        //
        // detects the position ack and x/y positions
        //
        public bool LanDetectPositionAck(
            int iLanIndex,
            out bool pbXPositionAck,
            out bool pbYPositionAck)
        {
            pbXPositionAck = false;
            pbYPositionAck = false;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_STATINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            StatInfoData myData = userData as StatInfoData;

            pbXPositionAck = myData.XPositionAck;
            pbYPositionAck = myData.YPositionAck;
            return true;
        }

        //
        // detects the position ack and x/y positions
        //
        public bool LanDetectPosition(
            int iLanIndex,
            out short psXPosition,
            out short psYPosition,
            out short psXActualPosition,
            out short psYActualPosition)
        {
            // Set and actual positions for each axis come from the latest status broadcast rather
            // than from the session.
            psXPosition = 0;
            psYPosition = 0;
            psXActualPosition = 0;
            psYActualPosition = 0;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_STATINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            StatInfoData myData = userData as StatInfoData;

            psXPosition = myData.XPosition;
            psYPosition = myData.YPosition;
            psXActualPosition = myData.XActualPosition;
            psYActualPosition = myData.YActualPosition;
            return true;
        }

        public bool LanDetectPower(
            int iLanIndex,
            out bool pbXPowerStatus,
            out bool pbYPowerStatus)
        {
            pbXPowerStatus = false;
            pbYPowerStatus = false;

            BaseConfig userData = null;
            String strAddress = this.GetNodeIPByIndex(iLanIndex);
            if (Broadcast.Instance.GetBroadcastData(strAddress, (int)BROADCAST_DATA_TYPE.DATA_TYPE_STATINFO, out userData) != LECDefinitions.LECResponse.LEC_OK)
            {
                return false;
            }
            StatInfoData myData = userData as StatInfoData;

            // Each flag is true when the axis' raw power status is 0, and false otherwise.
            pbXPowerStatus = (myData.XPowerStatus == 0);
            pbYPowerStatus = (myData.YPowerStatus == 0);
            return true;
        }

        //
        // returns the size of the filenames (in bytes)
        //
        public LECResponse GetFileCount(int iLanIndex, 
            string localIPAddress,
            string cardIPAddress,
            int targetLocation, out int iFileCount)
        {
            // Only the session's existence is checked; an inactive session is handed to
            // requestFileCount as is.
            iFileCount = 0;
            Session oBelvevoMgr = CurrentSession(iLanIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            return oBelvevoMgr.requestFileCount(targetLocation, localIPAddress, cardIPAddress, out iFileCount);
        }

        //
        // returns the filename by the index used in GetFileCount
        //
        public FileItem LanGetFileItemByIndex(
            int iLanIndex,
            int targetLocation,
            int iFileIndex)
        {
            // Returns null for a bad index; otherwise the session looks up the file item by
            // location and index.
            Session oBelvevoMgr = CurrentSession(iLanIndex);
            if (oBelvevoMgr == null)
            {
                return null;
            }

            return oBelvevoMgr.requestFileItemByIndex(targetLocation, iFileIndex);
        }

        //
        // manages a file
        //
        public LECResponse LanManageFileByName(
            int iLanIndex,
            int targetLocation,
            int iAction,
            string ACurrFileName,
            string ANewFileName)
        {
            // iAction is passed to the session as an unsigned action code, along with the current
            // and new names. As with GetFileCount, only the session's existence is checked.
            Session oBelvevoMgr = CurrentSession(iLanIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            return oBelvevoMgr.manageFileData(targetLocation,
                ACurrFileName, ANewFileName, (uint)iAction, 30u);
        }
        public bool GetTerminateState(int piCard)
        {
            int iStep = 0;
            try
            {
                // With no usable node, the job counts as terminated. An exception is logged with
                // the step reached and reported as not terminated.
                if (LECNodeCount == 0 || piCard >= LECNodeCount || piCard == -1)
                {
                    return true;
                }
                ++iStep;
                LECNode node = (LECNode)LECNodeList[piCard];
                ++iStep;
                if (node.JobTerminated == true)
                {
                    return true;
                }
                ++iStep;
                return false;
            }
            catch (Exception ex)
            {
                String strLog = "APIInterfaceManager:GetTerminateState at position " + Convert.ToString(iStep) + ": ";
                Logging.Instance.Log(LoggingFlag.EXCEPTION, strLog + ex.Message);
                return false;
            }
        }

        public LECResponse GetSessionStatus(int piLanIndex)
        {
            int iStep = 0;
            try
            {
                // LEC_OK covers both an active session and an idle one with no login under way.
                // This method therefore only separates a bad index (LEC_SESSION_ERROR) and a login
                // in progress on any node (LEC_LOGIN_BUSY) from everything else.
                Session oBelvevoMgr = CurrentSession(piLanIndex);
                ++iStep;
                if (oBelvevoMgr == null)
                {
                    return LECResponse.LEC_SESSION_ERROR;
                }
                ++iStep;
                if (oBelvevoMgr.SessionActive)
                {
                    return LECResponse.LEC_OK;
                }
                ++iStep;
                if (m_bAttemptingLogin)
                {
                    return LECResponse.LEC_LOGIN_BUSY;
                }
                ++iStep;
                return LECResponse.LEC_OK;
            }
            catch (Exception ex)
            {
                String strLog = "APIInterfaceManager:GetSessionStatus at position " + Convert.ToString(iStep) + ": ";
                Logging.Instance.Log(LoggingFlag.EXCEPTION, strLog + ex.Message);
                return LECResponse.LEC_CONNECTION_ERROR;
            }
        }
        //
        // attempt to login with the anticipated default settings or as changed in the lancard cfg
        // must first gather broadcast information
        //
        public LECResponse BelvevoLogin(int nodeIndex, string localAddress)
        {
            // Returns at once for a bad index or an already active session. It refuses with
            // LEC_LOGIN_BUSY while any node's login is in progress, because m_bAttemptingLogin is
            // one static flag for the whole process.
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive)
            {
                return LECResponse.LEC_OK;
            }
            if (m_bAttemptingLogin)
            {
                return LECResponse.LEC_LOGIN_BUSY;
            }

            // Every return below clears m_bAttemptingLogin. A new early return must do the same,
            // or every later login will report busy.
            localSessionAddress = localAddress;
            m_bAttemptingLogin = true;

            //
            // pull remote settings to open session and sync data
            //
            string pstrAddress = null;
            int piPort = 0;
            // The result is not checked; if the node's broadcast data is missing, the session gets
            // an empty address and port 0.
            LanDetectLoginSettings(nodeIndex, out pstrAddress, out piPort);
            oBelvevoMgr.LocalIPAddress = localAddress;
            oBelvevoMgr.RemoteIPAddress = pstrAddress;
            oBelvevoMgr.RemoteIPPort = piPort;

            // localIP holds the node's own broadcast address, used at the end to mark its
            // broadcast entry as connected.
            string localIP = GetNodeIPByIndex(nodeIndex);
            LECNode node = (LECNode)LECNodeList[nodeIndex];

            //
            // detect and receive a copy of the control file config
            //
            BaseConfig userDataType = null;
            // The order of the sync matters: the control bank comes first, because the lens,
            // correction table and laser file names requested next are read from
            // node.Configuration. Any failure here ends the login.
            LECResponse controlStatus = oBelvevoMgr.requestFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_MANAGE_CONTROL_BANK, out userDataType, 30u);
            if (controlStatus == LECResponse.LEC_OK)
            {
                node.Configuration = (ControlConfigData)userDataType;
            }
            else
            {
                m_bAttemptingLogin = false;
                return controlStatus;
            }

            //
            // check that lens exists in table and if not save as local entry
            //
            LECResponse lanStatus = oBelvevoMgr.requestFixedData(nodeIndex, (int)FixedMemoryBankType.FIXED_LENS_CONFIG_BANK,
                node.Configuration.LensFile, out userDataType, 30u);
            // The node's lens config is requested by the control config's LensFile name. When it
            // arrives and no local lens text file named after CorrFile1 exists, it is saved
            // locally under LensFile without overwriting. Any SearchForLensFile result other than
            // OK or missing aborts the login.
            if (lanStatus == LECResponse.LEC_OK)
            {
                node.Lens = (LensConfigData)userDataType;
                LECResponse searchLensFile = SearchForLensFile(node.Configuration.CorrFile1,
                    node.Lens.LensName);
                if (searchLensFile == LECResponse.LEC_LENS_EMPTY_FILE)
                {
                    SaveLensFile(node.Lens, node.Configuration.LensFile, false);
                }
                else if (searchLensFile != LECResponse.LEC_OK)
                {
                    m_bAttemptingLogin = false;
                    return searchLensFile;
                }
            }
            else if (lanStatus == LECResponse.LEC_FILENAME_INVALID ||
                    lanStatus == LECResponse.LEC_LENS_EMPTY_FILE)
            {
                // If the node has no such lens file, this PC's cached lens is uploaded under
                // LensFile instead. The send's status is overwritten by the next request and does
                // not stop the login.
                lanStatus = oBelvevoMgr.sendFixedData(nodeIndex,
                    (int)FixedMemoryBankType.FIXED_LENS_CONFIG_BANK,
                    node.Lens, node.Configuration.LensFile, 30u);
            }
            else
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }

            //
            // detect and receive a copy of the control lens table
            //
            lanStatus = oBelvevoMgr.requestFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_CONFIG_CORRECTION_TABLE, node.Configuration.CorrFile1,
                out userDataType, 30u);
            // The correction table named CorrFile1 follows the same pattern, except that a
            // received table is only cached and no local file is written.
            if (lanStatus == LECResponse.LEC_OK)
            {
                node.CorrectionTable = (CorrTableData)userDataType;
            }
            else if (lanStatus == LECResponse.LEC_FILENAME_INVALID ||
                lanStatus == LECResponse.LEC_LENS_EMPTY_FILE)
            {
                lanStatus = oBelvevoMgr.sendFixedData(nodeIndex,
                    (int)FixedMemoryBankType.FIXED_CONFIG_CORRECTION_TABLE,
                    node.CorrectionTable, node.Configuration.CorrFile1, 30u);
            }
            else
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }

            //
            // detect and receive a copy of the laser file config
            //
            lanStatus = oBelvevoMgr.requestFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_LASER_CONFIG_BANK,
                node.Configuration.LaserFile, out userDataType, 30u);
            if (lanStatus == LECResponse.LEC_OK)
            {
                node.Laser = (LaserConfigData)userDataType;
                // Laser data is matched locally by LaserName through SearchForLaserFile. If no
                // local file carries that name, a copy is saved under the node's LaserFile name,
                // with a fresh name chosen if that file already exists.
                LECResponse searchLaserFile = SearchForLaserFile(node.Configuration.LaserFile,
                    node.Laser.LaserName);
                if (searchLaserFile == LECResponse.LEC_LENS_EMPTY_FILE)
                {
                    SaveLaserFile(node.Laser, node.Configuration.LaserFile, false, "");
                }
                else if (searchLaserFile != LECResponse.LEC_OK)
                {
                    m_bAttemptingLogin = false;
                    return searchLaserFile;
                }
            }
            else if (lanStatus == LECResponse.LEC_FILENAME_INVALID ||
                    lanStatus == LECResponse.LEC_LENS_EMPTY_FILE)
            {
                lanStatus = oBelvevoMgr.sendFixedData(nodeIndex, (int)FixedMemoryBankType.FIXED_LASER_CONFIG_BANK,
                    node.Laser, node.Configuration.LaserFile, 30u);
            }
            else
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }


            //
            // detect and receive a copy of the global file config
            //
            lanStatus = oBelvevoMgr.requestFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_MANAGE_GLOBALS, out userDataType, 30u);
            // Global performance data has no upload fallback: anything other than LEC_OK ends the
            // login.
            if (lanStatus == LECResponse.LEC_OK)
            {
                node.PerformanceData = (PerformanceMatrixData)userDataType;
            }
            else
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }

            //
            // send the control file config to sync multi-client issues
            //
            switch (controlStatus)
            {
                case LECResponse.LEC_LENS_EMPTY_FILE:
                case LECResponse.LEC_FILENAME_INVALID:
                    lanStatus = oBelvevoMgr.sendFixedData(nodeIndex,
                               (int)FixedMemoryBankType.FIXED_MANAGE_GLOBALS, node.Configuration, 30u);
                    break;
                default:
                    break;
            }

            // The host is told the connection is starting before the SessionManager connection is
            // opened. TevtConnectSuccessful follows only if OpenSession succeeds, so the host can
            // see a start event with no success event.
            CallEvent(EventCallback, (int)TevtKeys.TevtConnectLEC, 0, 0, nodeIndex);

            // SessionManager keys the connection by the display name from GetNodeNameByIndex;
            // BelvevoLogout and SetTerminateState look it up by that same name.
            lanStatus = SessionManager.Instance.OpenSession(localAddress,
                GetNodeNameByIndex(nodeIndex), pstrAddress, piPort);

            if (lanStatus != LECResponse.LEC_OK)
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }

            CallEvent(EventCallback, (int)TevtKeys.TevtConnectSuccessful, 0, 0, nodeIndex);

            // The session login comes after the SessionManager connection and reuses the broadcast
            // address and port read earlier.
            lanStatus = oBelvevoMgr.LoginSession(localAddress, pstrAddress, piPort, 30u);
            if (lanStatus != LECResponse.LEC_OK)
            {
                m_bAttemptingLogin = false;
                return lanStatus;
            }

            // The node is marked connected once the session is open: LoginSession refuses or
            // skips a node whose broadcast state is anything but available. The mark is not
            // persisted, so the node's own advertisements (and the logout's mark) replace it.
            //
            // tell server the local IP address list for mic connection
            //
            lanStatus = Broadcast.Instance.UpdateBroadcastItemInList(localIP, ConnectionType.CONNECTION_TYPE_CONNECTED, false);
            // The broadcast-list update's status is what this method returns once the session
            // login has succeeded, and the host is notified only when that update returns LEC_OK.
            if (lanStatus == LECResponse.LEC_OK)
            {
                CallEvent(EventCallback, (int)TevtKeys.TevtNotifyBroadcast, 0, 0, nodeIndex);
            }

            m_bAttemptingLogin = false;
            return lanStatus;
        }

        //
        // terminates a LAN session
        //
        public LECResponse BelvevoLogout(int nodeIndex)
        {
            // Needs an active session. The SessionManager connection is closed by display name
            // before the session logout, and the logout's own result is replaced by the
            // broadcast-list update status, which is what the caller sees.
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            SessionManager.Instance.CloseSession(GetNodeNameByIndex(nodeIndex));

            LECResponse rtn = oBelvevoMgr.logoutSession(30u);

            string localIP = this.GetNodeIPByIndex(nodeIndex);
            rtn = Broadcast.Instance.UpdateBroadcastItemInList(localIP, ConnectionType.CONNECTION_TYPE_TCPATTACHED, false);
            if (rtn == LECResponse.LEC_OK)
            {
                CallEvent(EventCallback, (int)TevtKeys.TevtNotifyBroadcast, 0, 0, nodeIndex);
            }
            return rtn;
        }

        public bool IsNodeConnected(int piLanIndex)
        {
            // Requires both an active local session and a broadcast state in which this PC is the
            // connected client. A session whose node now advertises another owner, or no
            // connection, reads as not connected.
            Session oBelvevoMgr = CurrentSession(piLanIndex);
            if (oBelvevoMgr == null)
            {
                return false;
            }

            if (oBelvevoMgr.SessionActive)
            {
                string strLanHardwareVersion;
                string strLanFirmwareVersion;
                string strLanExtensionVersion;
                string strLanApplVersion;
                string strLanSerialNumber;
                int iIPAddress;
                int iLanConnectedAddress;
                int iLanStatus;
                uint uiLastError;

                if (!LanDetectSettings(
                    piLanIndex,
                    out strLanHardwareVersion,
                    out strLanFirmwareVersion,
                    out strLanExtensionVersion,
                    out strLanApplVersion,
                    out strLanSerialNumber,
                    out iIPAddress,
                    out iLanConnectedAddress,
                    out iLanStatus,
                    out uiLastError))
                {
                    return false;
                }
                return (iLanStatus == (int)ConnectionStatus.SESSION_CLIENT_CONNECTED);
            }
            return false;
        }

        #endregion

        #region Control Method
        //
        // update the control file on the device
        //
        public LECResponse UpdateControllerFile(int nodeIndex, ControlConfigData poControl)
        {
            // A null poControl resends the node's cached control config. The cache is replaced
            // only after the node accepts the upload, so a failed send leaves the old config in
            // place.
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (poControl == null)
            {
                poControl = CurrentControl(nodeIndex);
            }

            LECResponse rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_MANAGE_CONTROL_BANK, poControl, 30u);
            if (rtn == LECResponse.LEC_OK)
            {
                ((LECNode)LECNodeList[nodeIndex]).Configuration = poControl;
            }
            return rtn;
        }

        public LECResponse NotifyMotionFileIsUpdated(string nodeName)
        {
            // Resolves the display name to an index; a name that is not found gives -1, which
            // CurrentSession turns into a null session and so LEC_SESSION_ERROR.
            Session oBelvevoMgr = CurrentSession(GetNodeIndexByName(nodeName));
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            AtUpdate motionFileToReload = new AtUpdate();
            motionFileToReload.Add("motioncfg.xml");
            // An AtUpdate listing motioncfg.xml is sent as priority data with a 10000 timeout,
            // whereas UpdateMotionFile sends the same message with 30.
            return oBelvevoMgr.internalSendPriorityData(motionFileToReload.ToBytes(), 10000u);
        }

        //
        // update the laser data
        //
        public LECResponse UpdateLaserFile(int nodeIndex, string pstrStorageName, bool fileInPlace)
        {
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            // Only the file name part becomes the node-side name, so C:\cfg\laser3.cfg is stored
            // on the node as laser3.cfg.
            string pstrFileName = Path.GetFileName(pstrStorageName);
            LaserConfigData oLaser = CurrentLaser(nodeIndex);
            LECResponse rtn = LECResponse.LEC_OK;

            // fileInPlace means the file already exists on the node: it is downloaded by name, and
            // a local copy is made if no local laser file carries its LaserName. Otherwise the
            // local file is read, the node's permanent storage is checked for room, and the data
            // is uploaded.
            if (fileInPlace)
            {
                BaseConfig userDataType = null;
                rtn = oBelvevoMgr.requestFixedData(nodeIndex, (int)FixedMemoryBankType.FIXED_LASER_CONFIG_BANK, pstrFileName, out userDataType, 30u);
                if (rtn != LECResponse.LEC_OK)
                {
                    return rtn;
                }
                oLaser = ((LaserConfigData)userDataType);

                //
                // update node name
                //
                LECResponse searchLaserFile = SearchForLaserFile(
                    Path.GetFileNameWithoutExtension(pstrFileName), oLaser.LaserName);
                if (searchLaserFile == LECResponse.LEC_LENS_EMPTY_FILE)
                {
                    SaveLaserFile(oLaser, Path.GetFileNameWithoutExtension(pstrFileName), false, "");
                }
                else if (searchLaserFile != LECResponse.LEC_OK)
                {
                    m_bAttemptingLogin = false;
                    return searchLaserFile;
                }
            }
            else
            {
                oLaser.FromFile(pstrStorageName);
                //
                // node flow
                //
                if (!StorageIsAvailable(nodeIndex, pstrStorageName, LECFolderLocation.PERM_STORAGE_LOCATION))
                {
                    return LECResponse.LEC_FILE_SIZE_ERROR;
                }

                rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                    (int)FixedMemoryBankType.FIXED_LASER_CONFIG_BANK, oLaser, pstrFileName, 30u);
                if (rtn != LECResponse.LEC_OK)
                {
                    return rtn;
                }
            }

            ((LECNode)LECNodeList[nodeIndex]).Laser = oLaser;
            // After either path, the node's cached laser is replaced, the control config is
            // pointed at the new file name and re-uploaded. The result of that upload is the
            // method's result.
            ControlConfigData poControl = CurrentControl(nodeIndex);
            poControl.LaserFile = pstrFileName;
            return UpdateControllerFile(nodeIndex, poControl);
        }

        //
        // save the laser file
        //
        public string SaveLaserFile(LaserConfigData poLaser,
            string pstrPathFile, bool pbOverwrite, string pstrUniqueId)
        {
            // Resolves where to write. An empty path asks LaserConfigData.NextLaserFile for a name
            // under marker\laser, and a bare name is placed there with .cfg added. With
            // pbOverwrite false an existing file is not replaced; a new name is picked in the same
            // folder instead. The returned path is the file actually written.
            string strFileName = pstrPathFile;
            // assume we are using install path in cfg file
            if (strFileName.Length == 0)
            {
                string strPath = Path.Combine(InstallationPath, @"marker\laser");
                strFileName = Path.Combine(strPath, LaserConfigData.NextLaserFile(strPath));
            }
                // assume we are using install path in cfg file
            else if (Path.GetDirectoryName(strFileName).Length == 0)
            {
                string strPath = Path.Combine(InstallationPath, @"marker\laser");
                strFileName = Path.Combine(strPath, strFileName);
                if (strFileName.EndsWith(".cfg") == false)
                {
                    strFileName += ".cfg";
                }
            }

            if (pbOverwrite == false && File.Exists(strFileName))
            {
                string strPath = Path.GetDirectoryName(strFileName);
                strFileName = Path.Combine(strPath, LaserConfigData.NextLaserFile(strPath));
            }

            if (pstrUniqueId.Length > 0)
            {
                poLaser.ToFile(strFileName, pstrUniqueId);
            }
            else
            {
                poLaser.ToFile(strFileName);
            }

            return strFileName;
        }

        //
        // search for the laser file
        //
        public LECResponse SearchForLaserFile(string pstrPathFile, string pstrUniqueId)
        {
            string strFileName = null;
            try
            {
                // Returns LEC_OK only when a laser file's LaserName equals pstrUniqueId exactly,
                // case included. An empty id, empty path, no match or any exception gives
                // LEC_LENS_EMPTY_FILE, which BelvevoLogin and UpdateLaserFile answer by saving a
                // local copy.
                if (pstrPathFile.Length == 0)
                {
                    Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLaserFile bad filename");
                    return LECResponse.LEC_LENS_EMPTY_FILE;
                }

                string strPath;
                strFileName = pstrPathFile;
                //
                // assume installation folder
                //
                if (Path.GetDirectoryName(strFileName).Length == 0)
                {
                    strPath = Path.Combine(InstallationPath, @"marker\laser");
                    strFileName = Path.Combine(strPath, pstrPathFile);
                }

                // The .cfg suffix is added after the folder is resolved, so "laser3" and
                // "laser3.cfg" both resolve to marker\laser\laser3.cfg.
                if (strFileName.EndsWith(".cfg") == false)
                {
                    strFileName += ".cfg";
                }

                if (File.Exists(strFileName))
                {
                    LaserConfigData testData = new LaserConfigData();
                    testData.FromFile(strFileName);
                    if (pstrUniqueId.Length > 0 &&
                        pstrUniqueId.CompareTo(testData.LaserName) == 0)
                    {
                        return LECResponse.LEC_OK;
                    }
                }

                // When the named file is absent or carries another name, each laser*.cfg in the
                // same folder is loaded and checked in turn, and the first file whose LaserName
                // matches ends the search.
                strPath = Path.GetDirectoryName(strFileName);
                string[] strFileList = Directory.GetFiles(strPath, "laser*.cfg");
                foreach (string strFile in strFileList)
                {
                    LaserConfigData testData = new LaserConfigData();
                    testData.FromFile(strFile);
                    if (pstrUniqueId.Length > 0 &&
                        pstrUniqueId.CompareTo(testData.LaserName) == 0)
                    {
                        return LECResponse.LEC_OK;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLaserFile Exception " + ex.ToString());
                return LECResponse.LEC_LENS_EMPTY_FILE;
            }
            Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLaserFile failed");
            return LECResponse.LEC_LENS_EMPTY_FILE;
        }

        //
        // update the lens file
        //
        public LECResponse UpdateLensFile(
            int nodeIndex,
            float AXGain,
            float AYGain,
            float AVPXGain,
            float AVPYGain,
            short AXOffset,
            short AYOffset,
            short AVPXOffset,
            short AVPYOffset,
            short ACoarseAngle,
            float AFineAngle,
            float AFocusShiftXMinus,
            float AFocusShiftXPlus,
            float AFocusShiftYMinus,
            float AFocusShiftYPlus)
        {
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            // Works on a copy of the node's lens, so the cache changes only after the node accepts
            // the upload. No auto-login is attempted, since the session was already required to be
            // active.
            LensConfigData oLens = CurrentLens(nodeIndex, false, true);

            oLens.Table1XGain = AXGain;
            oLens.Table1YGain = AYGain;
            oLens.Table2XGain = AVPXGain;
            oLens.Table2YGain = AVPYGain;
            oLens.Table1XOffset = AXOffset;
            oLens.Table1YOffset = AYOffset;
            oLens.Table2XOffset = AVPXOffset;
            oLens.Table2YOffset = AVPYOffset;
            // Coarse and fine angles are summed into one rotation for both tables, so 90 and 0.25
            // give 90.25.
            oLens.Table1Rotation = ACoarseAngle + AFineAngle;
            oLens.Table2Rotation = ACoarseAngle + AFineAngle;
            oLens.FocusShiftXScaleMinus = AFocusShiftXMinus;
            oLens.FocusShiftXScalePlus = AFocusShiftXPlus;
            oLens.FocusShiftYScaleMinus = AFocusShiftYMinus;
            oLens.FocusShiftYScalePlus = AFocusShiftYPlus;
            // The "(*) " prefix is stripped first so it never stacks. It is added back when either
            // Table1 gain differs from 1, or an X/Y offset or either angle differs from 0. For
            // example, "F160" with AXGain 1.01 becomes "(*) F160", and a later call with neutral
            // values turns it back into "F160". Table2 gains and offsets and the focus shifts do
            // not affect the prefix.
            if (oLens.LensName.StartsWith("(*) "))
            {
                oLens.LensName = oLens.LensName.Substring(4);
            }
            if (AXGain != 1.0 || AYGain != 1.0 || AXOffset != 0 ||
                    AYOffset != 0 || ACoarseAngle != 0 || AFineAngle != 0.0f)
            {
                oLens.LensName = "(*) " + oLens.LensName;
            }
            // The lens goes to the node as LensFile + .xml. The control config is then re-sent
            // unchanged through UpdateControllerFile, and that result is returned.
            ControlConfigData poControl = CurrentControl(nodeIndex);
            string pstrFileName = poControl.LensFile;
            LECResponse rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_LENS_CONFIG_BANK, oLens, pstrFileName + ".xml", 30u);
            if (rtn != LECResponse.LEC_OK)
            {
                return rtn;
            }

            ((LECNode)LECNodeList[nodeIndex]).Lens = oLens;
            return UpdateControllerFile(nodeIndex, poControl);
        }

        //
        // save the lens file
        //
        public string SaveLensFile(LensConfigData poLens, string pstrPathFile, bool pbOverwrite)
        {
            // A bare name is placed under marker\lens with .txt added. With pbOverwrite false, an
            // existing file is left as it is and its path returned without writing. The target
            // folder is created when needed.
            string strFileName = pstrPathFile;
            if (Path.GetDirectoryName(strFileName).Length == 0)
            {
                string strPath = Path.Combine(InstallationPath, @"marker\lens");
                strFileName = Path.Combine(strPath, strFileName);
                if (strFileName.EndsWith(".txt") == false)
                {
                    strFileName = strFileName + ".txt";
                }
            }

            if (!pbOverwrite && File.Exists(strFileName))
            {
                return strFileName;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
            poLens.ToFile(strFileName);
            return strFileName;
        }

        //
        // search for the lens file
        //
        public LECResponse SearchForLensFile(string pstrPathFile, string pstrUniqueId)
        {
            try
            {
                // Only the existence of the .txt file decides the result. A missing file gives
                // LEC_LENS_EMPTY_FILE, but an exception gives LEC_CONNECTION_ERROR, which
                // BelvevoLogin and UpdateCorrectionTableAndLensFile treat as a failure rather than
                // as a cue to save a copy.
                if (pstrPathFile.Length == 0)
                {
                    Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLensFile badfilename");
                    return LECResponse.LEC_LENS_EMPTY_FILE;
                }

                string strPath;
                string strFileName = pstrPathFile;
                if (Path.GetDirectoryName(strFileName).Length == 0)
                {
                    strPath = Path.Combine(InstallationPath, @"marker\lens");
                    strFileName = Path.Combine(strPath, pstrPathFile);
                }
                if (strFileName.EndsWith(".txt") == false)
                {
                    strFileName += ".txt";
                }
                if (File.Exists(strFileName))
                {
                    return LECResponse.LEC_OK;
                }
                //
                // note that we cannot test for the unqiue id because the lens data
                // only does this for UCAL and UMIC files in SeltanorVer5
                //
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLensFile failed");
                return LECResponse.LEC_LENS_EMPTY_FILE;
            }
            catch (Exception ex)
            {
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForLensFile Exception " + ex.ToString());
                return LECResponse.LEC_CONNECTION_ERROR;
            }
        }

        //
        // update the correction file
        //
        public LECResponse UpdateCorrectionTableAndLensFile(
            int nodeIndex, 
            string pstrTableName, 
            bool fileInPlace)
        {
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }
            // Names are derived from the table path: "C:\tables\f160" gives table name "f160",
            // sent as f160.xml, and lens name "f160_config", sent as f160_config.xml. The control
            // config then points LensFile at f160_config and all four correction slots at f160.
            String lensSettingsLocation = pstrTableName;
            string pstrFileName = Path.GetFileNameWithoutExtension(lensSettingsLocation);
            string lensFileName = pstrFileName + "_config";

            CorrTableData table = CurrentCorrTable(nodeIndex);
            LensConfigData lenses = CurrentLens(nodeIndex);

            LECResponse rtn = LECResponse.LEC_OK;

            // In place: the lens config f160_config.xml is fetched from the node. When
            // marker\lens\f160.txt is missing locally, the fetched lens is saved as
            // f160_config.txt. The correction table kept is the node's current cached one.
            if (fileInPlace)
            {
                BaseConfig userDataType = null;
                rtn = oBelvevoMgr.requestFixedData(nodeIndex, (int)FixedMemoryBankType.FIXED_LENS_CONFIG_BANK, lensFileName + ".xml", out userDataType, 30u);
                if (rtn != LECResponse.LEC_OK)
                {
                    return rtn;
                }
                lenses = (LensConfigData)userDataType;

                //
                // update node name
                //
                LECResponse searchLensFile = SearchForLensFile(
                    pstrFileName, lenses.LensName);
                if (searchLensFile == LECResponse.LEC_LENS_EMPTY_FILE)
                {
                    SaveLensFile(lenses, lensFileName, false);
                }
                else if (searchLensFile != LECResponse.LEC_OK)
                {
                    m_bAttemptingLogin = false;
                    return searchLensFile;
                }
            }
            else
            {
                // From file, pstrTableName is used without an extension: the lens settings are
                // read from pstrTableName + .txt, and the table's own extension comes from
                // table.FileExtension for the storage check. Both files must fit in 90% of the
                // node's free permanent space before anything is sent, and the table is sent
                // before the lens.
                table = GetCorrTableByFile(pstrTableName);
                if (table == null)
                {
                    return LECResponse.LEC_FILENAME_INVALID;
                }
                lenses.FromFile(pstrTableName + ".txt");
                lenses.SetToDefaults();

                //
                // node flow
                //
                if (!StorageIsAvailable(nodeIndex, pstrTableName + "." + table.FileExtension, LECFolderLocation.PERM_STORAGE_LOCATION))
                {
                    return LECResponse.LEC_FILE_SIZE_ERROR;
                }
                if (!StorageIsAvailable(nodeIndex, pstrTableName + ".txt", LECFolderLocation.PERM_STORAGE_LOCATION))
                {
                    return LECResponse.LEC_FILE_SIZE_ERROR;
                }

                rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                    (int)FixedMemoryBankType.FIXED_CONFIG_CORRECTION_TABLE, table, pstrFileName + ".xml", 30u);
                if (rtn != LECResponse.LEC_OK)
                {
                    return rtn;
                }

                rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                    (int)FixedMemoryBankType.FIXED_LENS_CONFIG_BANK, lenses, lensFileName + ".xml", 30u);
                if (rtn != LECResponse.LEC_OK)
                {
                    return rtn;
                }
            }

            ((LECNode)LECNodeList[nodeIndex]).CorrectionTable = table;
            ((LECNode)LECNodeList[nodeIndex]).Lens = lenses;
            // Both caches are replaced before the control update, so they hold the new table and
            // lens even if UpdateControllerFile then fails.
            ControlConfigData poControl = CurrentControl(nodeIndex);
            poControl.LensFile = lensFileName;
            poControl.CorrFile1 = pstrFileName;
            poControl.CorrFile2 = pstrFileName;
            poControl.CorrFile3 = pstrFileName;
            poControl.CorrFile4 = pstrFileName;
            return UpdateControllerFile(nodeIndex, poControl);
        }

        //
        // search for the correction table file
        //
        public LECResponse SearchForCorrectionTableFile(string pstrPathFile, out bool filesMatch)
        {
            // Checks existence only. A bare name is looked up under marker\lens with no suffix
            // added, and filesMatch mirrors whether the file was found. Every failure, including
            // an exception, gives LEC_LENS_EMPTY_FILE.
            try
            {
                if (pstrPathFile.Length == 0)
                {
                    filesMatch = false;
                    Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForCorrectionTableFile badfilename");
                    return LECResponse.LEC_LENS_EMPTY_FILE;
                }

                string strPath;
                string strFileName = pstrPathFile;
                if (Path.GetDirectoryName(strFileName).Length == 0)
                {
                    strPath = Path.Combine(InstallationPath, @"marker\lens");
                    strFileName = Path.Combine(strPath, pstrPathFile);
                }
                if (File.Exists(strFileName))
                {
                    filesMatch = true;
                    return LECResponse.LEC_OK;
                }

                filesMatch = false;
                //
                // note that we cannot test for the unqiue id because the lens data
                // only does this for UCAL and UMIC files in SeltanorVer5
                //
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForCorrectionTableFile failed");
                return LECResponse.LEC_LENS_EMPTY_FILE;
            }
            catch (Exception ex)
            {
                filesMatch = false;
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::SearchForCorrectionTableFile Exception " + ex.ToString());
                return LECResponse.LEC_LENS_EMPTY_FILE;
            }
        }

        //
        // update the globals file
        //
        public LECResponse UpdateGlobalsFile(
            int nodeIndex, PerformanceMatrixData poPerformance)
        {
            // Same flow as UpdateControllerFile for the globals bank: a null argument resends the
            // cache, and the cache changes only on success.
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (poPerformance == null)
            {
                poPerformance = CurrentPerformanceData(nodeIndex);
            }

            LECResponse rtn = oBelvevoMgr.sendFixedData(nodeIndex,
                (int)FixedMemoryBankType.FIXED_MANAGE_GLOBALS, poPerformance, 30u);
            if (rtn == LECResponse.LEC_OK)
            {
                ((LECNode)LECNodeList[nodeIndex]).PerformanceData = poPerformance;
            }
            return rtn;
        }

        //
        // update the motion file (XML) -- XYImpulse, ZProfiles
        //
        public LECResponse UpdateMotionFile(int nodeIndex, string localIPAddress, string fileName)
        {
            Session oBelvevoMgr = CurrentSession(nodeIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            // Both this method and NotifyMotionFileIsUpdated use the name motioncfg.xml. The
            // source is therefore first copied under that name into the temp folder, overwriting
            // an earlier copy, and then sent by FTP to permanent storage through CopyFileToNode,
            // which takes the display name.
            const string mfileName = "motioncfg.xml";
            string newFileName = Path.Combine(Path.GetTempPath(), mfileName);
            File.Copy(fileName, newFileName, true);

            LECResponse rtn = CopyFileToNode(this.GetNodeNameByIndex(nodeIndex),
                localIPAddress, newFileName, LECFolderLocation.PERM_STORAGE_LOCATION, true);
            if (rtn != LECResponse.LEC_OK)
            {
                return rtn;
            }

            // After the upload, the same priority AtUpdate as in NotifyMotionFileIsUpdated is
            // sent, here with a 30 timeout, and the temp copy is deleted.
            AtUpdate motionFileToReload = new AtUpdate();
            motionFileToReload.Add( mfileName );
            rtn = oBelvevoMgr.internalSendPriorityData( motionFileToReload.ToBytes(), 30u );

            File.Delete(newFileName);
            return rtn;
        }

        //
        // returns the lan address index to provided the IP address
        //
        private int IndexOf(string pstrName)
        {
            // Returns the position of the first node whose session's remote address equals
            // pstrName exactly, or -1.
            int iReturn = 0;
            foreach (LECNode item in LECNodeList)
            {
                if (item.MarkSession.RemoteIPAddress.CompareTo(pstrName) == 0)
                {
                    return iReturn;
                }
                iReturn++;
            }

            return -1;
        }

        //
        // sets the job terminated state
        //
        public void SetTerminateState(int piLanIndex, bool AState)
        {
            // Terminating runs in order. The SessionManager connection's job is terminated and
            // flagged, then the node's own TerminateJob is called, falling back to AppAbortNotify
            // when it returns false. Finally the node flag is set and the current job cleared.
            // Clearing only resets the two flags. Exceptions are logged and swallowed, and the
            // Complete log line is then skipped.
            Logging.Instance.Log(LoggingFlag.Normal, "APIInterfaceManager::SetTerminateState - Start - " + AState.ToString());
            // -1, an empty node list or an index past the end does nothing beyond logging.
            if (LECNodeCount == 0 || piLanIndex >= LECNodeCount || piLanIndex == -1)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "APIInterfaceManager::SetTerminateState - No device");
                return; // anticipated case of user/test harness using API without LAN connection
            }

            LECNode node = (LECNode)LECNodeList[piLanIndex];
            ConnectionSession session = SessionManager.Instance.GetConnectionSession(GetNodeNameByIndex(piLanIndex));
            try
            {
                if (AState)
                {
                    // The SessionManager connection, looked up by display name, can be null when
                    // none was opened; the node's own state is updated regardless.
                    if (session != null)
                    {
                        session.TerminateJob();
                        session.JobTerminated = true;
                    }
                    if (node.TerminateJob() == false)
                    {
                        node.AppAbortNotify(piLanIndex);
                    }
                    node.JobTerminated = true;
                    CurrentJob(piLanIndex).Clear();
                }
                else
                {
                    node.JobTerminated = false;
                    if (session != null)
                    {
                        session.JobTerminated = false;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager.SetTerminateState - EXCEPTION - " + e.ToString());
                return;
            }
            Logging.Instance.Log(LoggingFlag.Normal, "APIInterfaceManager::SetTerminateState - Complete");
        }
        #endregion

        #region Event Handling
        //
        // handles advertising events from the broadcast module
        //
        private void BroadcastInstance_OnAdvertiseEvent(Object sender, AdvertiseEventArgs e)
        {
            // if this device is in the process of connecting
            // do not let their broadcasts break the list
            if (e.Status == (uint)ConnectionStatus.SESSION_CLIENT_CONNECTED ||
                e.Status == (uint)ConnectionStatus.SESSION_CLIENT_CONTROLLED ||
                e.Status == (uint)ConnectionStatus.SESSION_EXECUTE)
            {
                // Nodes reporting a connected, controlled or executing session raise
                // TevtNotifyBroadcastBusy, and all others raise TevtNotifyBroadcast. The index
                // comes from GetNodeIndexByIP and is -1 for an address not in the list.
                CallEvent(EventCallback, (int)TevtKeys.TevtNotifyBroadcastBusy, 0, 0,
                    GetNodeIndexByIP(e.Address.ToString()));
            }
            else
            {
                CallEvent(EventCallback, (int)TevtKeys.TevtNotifyBroadcast, 0, 0,
                    GetNodeIndexByIP(e.Address.ToString()));
            }
        }
        //
        // handles {dis,con}nect events from the connection object (Session)
        //
        private void BelvevoMgr_OnConnectionChangeEvent(string pstrName, bool pbConnected)
        {
            // Only disconnects are handled. pstrName is used as an IP address both for the index
            // lookup and for marking the broadcast entry disconnected. TevtLanCardDisconnected is
            // raised before TevtNotifyBroadcast.
            if (pbConnected == false)
            {
                CallEvent(EventCallback, (int)TevtKeys.TevtLanCardDisconnected, 0, 0,
                    GetNodeIndexByIP(pstrName));
                CallEvent(EventCallback, (int)TevtKeys.TevtNotifyBroadcast, 0, 0,
                    GetNodeIndexByIP(pstrName));
                //
                // tell server the client disconnected
                //
                Broadcast.Instance.UpdateBroadcastItemInList( pstrName, 
                    ConnectionType.CONNECTION_TYPE_DISCONNECTED, false);
            }
        }

        #endregion

        #region FTP Methods
        private bool StorageIsAvailable(int lanIndex, string fileName, LECFolderLocation targetLocation)
        {
            // Compares the file size in thousands of bytes, using integer division, with 90% of
            // the node's advertised free space. Temp and FTP-root targets use usbFreeSize,
            // permanent-type targets use freeSize, and any other location is refused. A
            // 500,000-byte file gives 500, which fits a figure of 600 (limit 540). The lookup's
            // result is not checked, so after a failed lookup only files under 1000 bytes pass; a
            // missing local file makes FileInfo.Length throw.
            FileInfo fi = new FileInfo(fileName);
            uint tempFreeSize = 0;
            uint freeSize = 0;
            uint usbFreeSize = 0;
            string strPermPath;
            switch ( targetLocation )
            {
                case LECFolderLocation.TEMP_MoAPPS_LOCATION:
                case LECFolderLocation.USER_FTP_ROOT_LOCATION:
                    LanDetectStorage(lanIndex, out tempFreeSize, out freeSize, out usbFreeSize, out strPermPath);
                    if (fi.Length / 1000 > usbFreeSize * 0.9)
                    {
                        return false;
                    }
                    break;
                case LECFolderLocation.CAL_STORAGE_LOCATION:
                case LECFolderLocation.REF_STORAGE_LOCATION:
                case LECFolderLocation.STORE_SCAN_LOCATION:
                case LECFolderLocation.STORE_CONTROL_LOCATION:
                case LECFolderLocation.PERM_STORAGE_LOCATION:
                    LanDetectStorage(lanIndex, out tempFreeSize, out freeSize, out usbFreeSize, out strPermPath);
                    if (fi.Length / 1000 > freeSize * 0.9)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion

        #region New API Methods
        /// <summary>
        /// connect to the server
        /// </summary>
        /// <param name="nodeName">The destination name to communicate with (friendly name)</param>
        /// <param name="localIPAddress">The local IP address</param>
        /// <param name="firmwareVersion">The firmware version of the target</param>
        /// <param name="connectFlag">Connect or disconnect</param>
        /// <returns></returns>
        public LECResponse ConnectToRemoteAPI(string nodeName, string localIPAddress, string firmwareVersion, bool connectFlag)
        {
            // When connectFlag is true, the display name is resolved to the node's broadcast IP
            // and a connection is made on port 12500 with a 30000 timeout. When it is false, the
            // stored connection is disconnected and the field is left as it is.
            if (connectFlag)
            {
                int lanIndex = GetNodeIndexByName(nodeName);
                if (lanIndex < 0)
                {
                    return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
                }
                string remoteIPAddress = GetNodeIPByIndex(lanIndex);

                bool machineEmpowered = false;
                // machineEmpowered is set when DoVersionCheck returns a negative result for
                // firmwareVersion compared with "2.0.8".
                if (ConnectivityManager.DoVersionCheck(firmwareVersion, "2.0.8") < 0)
                {
                    machineEmpowered = true;
                }

                thisConnection = ConnectivityManager.Instance.Connect(false,
                    localIPAddress, remoteIPAddress, 12500, machineEmpowered, 30000);

                if (thisConnection == null)
                {
                    return LECResponse.LEC_SESSION_ERROR;
                }
            }
            else
            {
                ConnectivityManager.Instance.Disconnect(thisConnection);
            }

            return LECResponse.LEC_OK;
        }

        /// <summary>
        /// Sends a command to the connected API.
        /// </summary>
        /// <param name="commandString">The command.</param>
        /// <param name="responseString">The response if no error encountered.</param>
        /// <param name="readTimeout">Read timeout in milliseconds</param>
        /// <returns></returns>
        public LECResponse SendCommandToRemoteAPI(string commandString, out string responseString, int readTimeout)
        {
            // ConnectToRemoteAPI must have succeeded earlier, because thisConnection is used
            // without a null check. Any exception while sending drops the connection and reports
            // LEC_CONNECTION_LOST.
            responseString = "";
            if (!thisConnection.DeviceConnected)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            try
            {
                return thisConnection.SendLine(commandString, out responseString, true, readTimeout);
            }
            catch (Exception)
            {
                ConnectivityManager.Instance.Disconnect(thisConnection);
                return LECResponse.LEC_CONNECTION_LOST;
            }
        }

        /// <summary>
        /// Extracts the firmware.
        /// </summary>
        /// <param name="deleteExtractedFiles">if set to <c>true</c> [delete extracted files] (allows the method
        /// to produce a temp folder)</param>
        /// <param name="firmwarePath">The path where the firmware resides</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="extractedPath">The path where the firmware was extracted to.</param>
        /// <param name="applicationVersion">The application version to update.</param>
        /// <param name="extensionVersion">The extension version to update.</param>
        /// <param name="firmwareVersion">The FPGA version to update.</param>
        /// <returns></returns>
        public LECResponse ExtractFirmware(bool deleteExtractedFiles, string firmwarePath, string nodeName,
            out string extractedPath, out string applicationVersion, out string extensionVersion, out string firmwareVersion)
        {
            extractedPath = "";
            applicationVersion = "";
            extensionVersion = "";
            firmwareVersion = "";

            // The target node's OS version, from its broadcast system info, decides how
            // FileManagement unpacks the archive. The node must therefore be in the broadcast
            // list, although no session is needed.
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);
            string osVersion = APIInterfaceManager.Instance.GetNodeOSVersionByIP(remoteIPAddress);

            FileManagement myManagement = new FileManagement();
            return myManagement.ExtractArchive(FileManagement.GetOSFromString(osVersion), deleteExtractedFiles, firmwarePath,
                        out extractedPath, out applicationVersion, out extensionVersion, out firmwareVersion);
        }

        /// <summary>
        /// Updates the Seltanor firmware to the given version.
        /// </summary>
        /// <param name="firmwarePath">The path to the firmware file</param>
        /// <param name="currentAppVersion">The version of current powerpc application (or if using binary, the version passed along)</param>
        /// <param name="nodeName">The connected node name.</param>
        /// <param name="localIPAddress">The local IP address of the API user.</param>
        /// <param name="restartDevice">if set to <c>true</c> [restart device].</param>
        /// <param name="preserveUserSettings">if set to <c>true</c> [preserve user settings] does not require character
        /// generator or firmware array.</param>
        /// <returns></returns>
        public LECResponse UpdateFirmware(string firmwarePath, string currentAppVersion, string nodeName, string localIPAddress,
            bool restartDevice, bool preserveUserSettings)
        {
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);

            FileManagement myManagement = new FileManagement();
            string osVersion = GetNodeOSVersionByIP(remoteIPAddress);

            // preserveUserSettings selects an application-only push; otherwise the complete
            // firmware is pushed. Both go by broadcast IP and OS version, without a session.
            if (preserveUserSettings)
            {
                return myManagement.PushApplicationFirmware(FileManagement.GetOSFromString(osVersion), firmwarePath, currentAppVersion,
                    remoteIPAddress, localIPAddress, restartDevice, true);
            }
            return myManagement.PushCompleteFirmware(FileManagement.GetOSFromString(osVersion), firmwarePath, currentAppVersion,
                remoteIPAddress, localIPAddress, restartDevice, true);
        }

        /// <summary>
        /// Extract the license files for future protection.
        /// </summary>
        /// <param name="deleteExtractedFiles">if set to <c>true</c> [delete extracted files].</param>
        /// <param name="licensePath">The license path.</param>
        /// <param name="extractedPath">The path where the license was extracted to.</param>
        /// <returns></returns>
        public LECResponse ExtractLicense(bool deleteExtractedFiles, string licensePath, out string extractedPath)
        {
            // Runs locally; no node is involved in extracting the license files.
            FileManagement myManagement = new FileManagement();
            return myManagement.ExtractLicense(deleteExtractedFiles, licensePath, out extractedPath);
        }

        /// <summary>
        /// Update the activation key and activation data to the device.
        /// </summary>
        /// <param name="licensePath">The license path.</param>
        /// <param name="currentAppVersion">The current app version.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="localIPAddress">The local IP address.</param>
        /// <param name="restartDevice">if set to <c>true</c> [restart device].</param>
        /// <returns></returns>
        public LECResponse UpdateLicense(string licensePath, string currentAppVersion, string nodeName, 
            string localIPAddress, bool restartDevice)
        {
            // Resolves name to IP to OS version, like the firmware methods, and hands the license
            // update to FileManagement without needing a session.
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);
            string osVersion = GetNodeOSVersionByIP(remoteIPAddress);

            FileManagement myManagement = new FileManagement();
            return myManagement.UpdateLicense(FileManagement.GetOSFromString(osVersion), licensePath, currentAppVersion, 
                remoteIPAddress, localIPAddress, restartDevice);
        }

        /// <summary>
        /// Restores the license from the backup limit files.
        /// </summary>
        /// <param name="currentAppVersion">The current app version.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="localIPAddress">The local IP address.</param>
        /// <param name="restartDevice">if set to <c>true</c> [restart device].</param>
        /// <returns></returns>
        public LECResponse RestoreLicense(string currentAppVersion, string nodeName, string localIPAddress, bool restartDevice)
        {
            // Same resolution as UpdateLicense; the restore itself is carried out by
            // FileManagement.
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);
            string osVersion = GetNodeOSVersionByIP(remoteIPAddress);

            FileManagement myManagement = new FileManagement();
            return myManagement.RestoreLicense(FileManagement.GetOSFromString(osVersion), currentAppVersion, remoteIPAddress, 
                localIPAddress, restartDevice);
        }

        /// <summary>
        /// Copies a file to the specified node (Server Root, except for mediad, which is at wlipc root).
        /// </summary>
        /// <param name="nodeName">The LayoutName of the node.</param>
        /// <param name="localIPAddress">The dotted text of the local IP address.</param>
        /// <param name="fileToCopy">The filepath of the file to be copied</param>
        /// <param name="targetLocation">The node location to where the command should be sent.</param>
        /// <param name="overwriteExisting">if set to <c>true</c> [overwrite existing].</param>
        /// <returns></returns>
        public LECResponse CopyFileToNode(string nodeName, string localIPAddress, string fileToCopy, 
            LECFolderLocation targetLocation, bool overwriteExisting)
        {
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }
            // The local file must exist; a missing one is logged and reported as
            // LEC_LENS_EMPTY_FILE. The transfer is FTP by broadcast IP, and no session is
            // required.
            if (!File.Exists(fileToCopy))
            {
                Logging.Instance.Log(LoggingFlag.EXCEPTION, "APIInterfaceManager::CopyFileToNode not found" + fileToCopy);
                return LECResponse.LEC_LENS_EMPTY_FILE;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);
            string osVersion = APIInterfaceManager.Instance.GetNodeOSVersionByIP(remoteIPAddress);

            return FileManagement.CopyFileToDeviceByFTP(FileManagement.GetOSFromString(osVersion), localIPAddress, remoteIPAddress, 
                fileToCopy, targetLocation, overwriteExisting);
        }

        /// <summary>
        /// Copies the file from the seltanor device to the local filesystem
        /// </summary>
        /// <param name="nodeName">Layout name of the node</param>
        /// <param name="localIPAddress">Dot notation of the local client IP address</param>
        /// <param name="fileToCopy">The device folder/filename of a device file</param>
        /// <param name="sourceLocation">The device folder location where the file is to be found</param>
        /// <param name="destinationFolder">The folder on the client machine where the file is to be stored</param>
        /// <returns></returns>
        public LECResponse CopyFileFromNode(string nodeName, string localIPAddress, string fileToCopy, 
            LECFolderLocation sourceLocation, string destinationFolder)
        {
            int lanIndex = GetNodeIndexByName(nodeName);
            if (lanIndex < 0)
            {
                return LECResponse.LEC_LANCARD_NAME_NOT_FOUND;
            }

            string remoteIPAddress = GetNodeIPByIndex(lanIndex);
            string osVersion = APIInterfaceManager.Instance.GetNodeOSVersionByIP(remoteIPAddress);

            // Copies over FTP by broadcast IP without a session, and returns the transfer status
            // unchanged.
            LECResponse result = FileManagement.CopyFileFromDeviceByFTP(FileManagement.GetOSFromString(osVersion), 
                localIPAddress, remoteIPAddress, fileToCopy, fileToCopy, sourceLocation, String.Empty, destinationFolder, true);

            return result;
        }

        /// <summary>
        /// Get the current value of the selected FPGA register on the selected server. The selected server must have an active connection.
        /// </summary>
        /// <param name="nodeName">The LayoutName of the node.</param>
        /// <param name="registerValue">The register value.</param>
        /// <returns></returns>
        public LECResponse GetRegisters(string nodeName, MecFPGARegister registerValue)
        {
            // Valid registers lie strictly between RegisterAny and RegisterBistWordsWrittenPllZ;
            // either bound itself is refused with LEC_NOT_HANDLED_NOW.
            if (registerValue <= MecFPGARegister.RegisterAny ||
                registerValue >= MecFPGARegister.RegisterBistWordsWrittenPllZ)
            {
                return LECResponse.LEC_NOT_HANDLED_NOW;
            }

            int lanIndex = GetNodeIndexByName(nodeName);

            // An unknown name gives -1 and so LEC_SESSION_ERROR. The register request goes out as
            // priority data, and the method returns the send status.
            Session oBelvevoMgr = CurrentSession(lanIndex);
            if (oBelvevoMgr == null)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }

            if (oBelvevoMgr.SessionActive == false)
            {
                return LECResponse.LEC_SESSION_ERROR;
            }
            //
            // Update the device
            //
            AtRegisters thisRegister = new AtRegisters();
            thisRegister.RegisterValue = registerValue;
            return oBelvevoMgr.sendPriorityData(thisRegister);
        }

        /// <summary>
        /// Gets the API commands.
        /// </summary>
        /// <returns></returns>
        public LECResponse GetAPICommands()
        {
            return LECResponse.LEC_SESSION_ERROR;
        }

        /// <summary>
        /// Creates the user correction table.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="maxAngle">The max angle.</param>
        /// <param name="fNumber">The f number.</param>
        /// <param name="maxField">The max field.</param>
        /// <param name="fieldResolution">The field resolution.</param>
        /// <returns></returns>
        public int CreateCorrectionTable(string filePath, int fileType, double maxAngle, 
            double fNumber, double maxField, ref double fieldResolution)
        {
            // A new CorrTableMgr is made for each call. fieldResolution is passed by reference, so
            // the manager may update it, and the manager's int result is returned unchanged.
            CorrTableMgr correctionTableMgr = new CorrTableMgr();
            return correctionTableMgr.Create(filePath, fileType, maxAngle, fNumber, maxField, ref fieldResolution);
        }

        /// <summary>
        /// Gets the user correction table max field.
        /// </summary>
        /// <param name="maxAngle">The maximum angle.</param>
        /// <param name="fNumber">The f number.</param>
        /// <param name="maxField">The maximum field.</param>
        /// <returns></returns>
        public int GetCorrectionTableMaxField(double maxAngle, double fNumber, ref double maxField)
        {
            // A new CorrTableMgr computes the field; maxField is passed by reference so the
            // manager can write the result, and its int status is returned unchanged.
            CorrTableMgr correctionTableMgr = new CorrTableMgr();
            return correctionTableMgr.MaxField(maxAngle, fNumber, ref maxField);
        }
        #endregion
    }
}
