using System;
using Microsoft.Win32;
using System.Xml;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.ELDELIACommonLib;
using CalriNo.LECBroadcast;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Encapsulates a long lived communication to a Belvevo Executive Controller device.
    /// 
    /// This includes the ability to send and receive events and state information, and
    /// serves as the data repository for a device.  This class also exposes API for performing
    /// most operations available through the LEC device.
    /// </summary>
    public sealed partial class Session
    {
        #region Instance variables

        private TcpClient tcpDataChannel = null;
        private NetworkStream tcpDataStream = null;
        private TcpClient tcpPriorityChannel = null;
        private NetworkStream tcpPriorityStream = null;

        private LECEventThread m_oEventThread;
        private LECAliveThread m_oAliveThread;

        private ArrayList flashJobFileItemList = new ArrayList();
        private ArrayList usbJobFileItemList = new ArrayList();
        private ArrayList fontFileItemList = new ArrayList();
        private ArrayList flashProfileFileItemList = new ArrayList();
        private ArrayList usbProfileFileItemList = new ArrayList();

        internal short sJumpDelay;
        internal short sMarkDelay;

        internal bool bVariJumpDelayFlag;
        internal short sVariJumpDelayLimit;
        internal short sVariJumpDelay;

        internal short sPolyDelay;
        internal bool bVariPolyDelayFlag;

        private string strErrorMsg = "No error";

        private event MessageEventHandler messageEvent;
        private event ConnectionEventHandler connectionEvent;
        private event DataEventHandler dataEvent;

        private uint keepAliveTimeout = 5;  // Seconds
        private int heartbeatPeriod = 2;     // Seconds
        private uint transmitTimeout = 90;  // Seconds
        private uint streamDataTimeout;     // Seconds

        private string localIPAddress = "";

        private int remoteIPPort;
        private string remoteIPAddress = "";
        private bool m_bSessionActive;

        private bool waitingFor9001FromDevice = false;
        private bool deviceSent9001 = false;
        private int sendStreamRefCount = 0;

        private static System.Threading.Mutex dataChannelMutex = new System.Threading.Mutex();

        private LECResponse m_uiInvokeStatus;
        private string m_strJobFile = "LocalJob.wlb";

        private int m_threadCnt = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Basic constructor.
        /// </summary>
        public Session()
        {
            // Settings are read from HKLM. If the key is missing, the field defaults stand: 5 s
            // keep-alive timeout, 2 s heartbeat and 90 s transmit timeout.
            string regKeyPath = "SOFTWARE\\Seltanor Technologies\\WinLaseServer\\LEC";

            RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(regKeyPath);
            if (serviceKey != null)
            {
                string keyName;
                object keyValue;

                keyName = "Keepalive";
                keyValue = serviceKey.GetValue(keyName);
                if (keyValue != null)
                {
                    this.keepAliveTimeout = Convert.ToUInt32(keyValue);
                }
                // The uint can never be below 0, so only values above 240 fall back to 5.
                if ((this.keepAliveTimeout < 0) || (this.keepAliveTimeout > 240))
                {
                    this.keepAliveTimeout = 5;
                }

                keyName = "TransmitTimeout";
                keyValue = serviceKey.GetValue(keyName);
                if (keyValue != null)
                {
                    this.TransmitTimeout = Convert.ToUInt32(keyValue);
                }
                // An out-of-range transmit timeout resets to 200, a value outside the 5 to 240
                // accepted range.
                if ((this.TransmitTimeout < 5) || (this.TransmitTimeout > 240))
                {
                    this.TransmitTimeout = 200;
                }

                keyName = "TransmitPeriod";
                keyValue = serviceKey.GetValue(keyName);
                if (keyValue != null)
                {
                    this.KeepAlivePeriod = Convert.ToInt32(keyValue);
                }
                // The fallback of 5 seconds for a period outside 1 to 60 differs from the field
                // default of 2.
                if ((this.KeepAlivePeriod < 1) || (this.KeepAlivePeriod > 60))
                {
                    this.KeepAlivePeriod = 5;
                }
            }
        }

        /// <summary>
        /// Closes streams before their sockets, then stops the event and alive threads. It can be
        /// called again: every field is null-checked and nulled afterwards. It does not clear
        /// m_bSessionActive or the remote address.
        /// </summary>
        public void Dispose()
        {
            if (tcpDataStream != null)
            {
                tcpDataStream.Close();
                Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::Dispose - DataStreamClose");
                this.tcpDataStream = null;
            }
            if (tcpDataChannel != null)
            {
                tcpDataChannel.Close();
                Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::Dispose - DataChannelClose");
                this.tcpDataChannel = null;
            }
            if (tcpPriorityStream != null)
            {
                tcpPriorityStream.Close();
                Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::Dispose - PriorityStreamClose");
                this.tcpPriorityStream = null;
            }
            if (tcpPriorityChannel != null)
            {
                tcpPriorityChannel.Close();
                Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::Dispose - PriorityChannelClose");
                this.tcpPriorityChannel = null;
            }
            if (m_oEventThread != null)
            {
                m_oEventThread.StopThread();
                m_oEventThread = null;
            }
            if (m_oAliveThread != null)
            {
                m_oAliveThread.StopThread();
                m_oAliveThread = null;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event sent whenever a datagram is received that correlates with a command issued
        /// to a given device.
        /// </summary>
        public event MessageEventHandler OnMessageEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                messageEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                messageEvent -= value;
            }
        }

        /// <summary>
        /// Event sent whenever a device is connected to our connected or disconnected.
        /// </summary>
        public event ConnectionEventHandler OnConnectionEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                connectionEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                connectionEvent -= value;
            }
        }

        #endregion

        #region API related events.

        /// <summary>
        /// Event sent whenever the keep alive datagram from a device is recieved.
        /// </summary>
        public event DataEventHandler OnDataEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                dataEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                dataEvent -= value;
            }
        }

        #endregion

        #region Properties, Session Setup

        /// <summary>
        /// The timeout length when sending Keep Alive Events to a device.
        /// Note: This is an absolute and is not modifiable in the device.
        /// Device controller and client software must not be changed and manage for this property to have any meaning.
        /// </summary>
        public uint KeepAliveTimeout
        {
            get
            {
                return keepAliveTimeout;
            }
            set
            {
                keepAliveTimeout = value;
            }
        }

        /// <summary>
        /// The amount of time between successive Keep Alive datagrams.
        /// Note: This is an absolute and is not modifiable in the device.
        /// Device controller and client software must not be changed and manage for this property to have any meaning.
        /// </summary>
        public int KeepAlivePeriod
        {
            get
            {
                return heartbeatPeriod;
            }
            set
            {
                heartbeatPeriod = value;
            }
        }

        /// <summary>
        /// The maximum amount of time to wait when sending a datagram before
        /// setting a session error.
        /// </summary>
        public uint TransmitTimeout
        {
            get
            {
                return transmitTimeout;
            }
            set
            {
                transmitTimeout = value;
            }
        }

        /// <summary>
        /// (Obsolete)  Use API parameters timeout parameter instead.
        /// The maximum amount of time to wait when setting a session error.
        /// </summary>
        public uint StreamDataTimeout
        {
            get
            {
                return streamDataTimeout;
            }
            set
            {
                streamDataTimeout = value;
            }
        }

        /// <summary>
        /// The IP address of the adapter device this instance will send commands out
        /// from when communicating with the device.  This must be set before
        /// attempting to open a session with a device or an error will occur.
        /// </summary>
        public string LocalIPAddress
        {
            get
            {
                return localIPAddress;
            }
            set
            {
                localIPAddress = value;
            }
        }

        /// <summary>
        /// The IP address of the device being connected to.
        /// Typically set in the LoginSession method.
        /// </summary>
        public string RemoteIPAddress
        {
            get
            {
                return remoteIPAddress;
            }
            set
            {
                remoteIPAddress = value;
            }
        }

        /// <summary>
        /// The IP Port of the device being connected to.
        /// Typically set in the LoginSession method.
        /// </summary>
        public int RemoteIPPort
        {
            get
            {
                return remoteIPPort;
            }
            set
            {
                remoteIPPort = value;
            }
        }

        /// <summary>
        /// Is the session currently active.
        /// </summary>
        public bool SessionActive
        {
            get
            {
                return m_bSessionActive;
            }
        }

        /// <summary>
        /// The JobFile string.  Normally just a temp file but will reflect file name when scanned.
        /// </summary>
        public string JobFile
        {
            get
            {
                return m_strJobFile;
            }
        }

        /// <summary>
        /// Complete list of *.wlb files stored on the boards flash as an XML string.
        /// </summary>
        public string LecFlashJobList
        {
            get
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);

                xw.WriteStartElement(null, "LECFlashJobList", null);
                foreach (FileItem file in flashJobFileItemList)
                {
                    xw.WriteStartElement(null, "LEC", null);
                    xw.WriteAttributeString(null, "jobname", null, Path.GetFileName(file.FileTitle));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                return sw.ToString();
            }
        }

        /// <summary>
        /// Complete list of *.wlb files stored on the USB drive as an XML string.
        /// </summary>
        public string LecUSBJobList
        {
            get
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);

                xw.WriteStartElement(null, "LECUSBJobList", null);
                foreach (FileItem file in usbJobFileItemList)
                {
                    xw.WriteStartElement(null, "LEC", null);
                    xw.WriteAttributeString(null, "jobname", null, Path.GetFileName(file.FileTitle));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                return sw.ToString();
            }
        }
        /// <summary>
        /// Complete list of *.wlb files stored on the font drive as an XML string.
        /// </summary>
        public string LecFontList
        {
            get
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);

                xw.WriteStartElement(null, "LECFontList", null);
                foreach (FileItem file in fontFileItemList)
                {
                    xw.WriteStartElement(null, "LEC", null);
                    xw.WriteAttributeString(null, "fontname", null, Path.GetFileName(file.FileTitle));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                return sw.ToString();
            }
        }

        /// <summary>
        /// Complete list of *.wlb files stored on the boards flash as an XML string.
        /// </summary>
        public string LecFlashProfileList
        {
            get
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);

                xw.WriteStartElement(null, "LECFlashProfileList", null);
                foreach (FileItem file in flashProfileFileItemList)
                {
                    xw.WriteStartElement(null, "LEC", null);
                    xw.WriteAttributeString(null, "profilename", null, Path.GetFileName(file.FileTitle));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                return sw.ToString();
            }
        }

        /// <summary>
        /// Complete list of *.wlb files stored on the USB drive as an XML string.
        /// </summary>
        public string LecUSBProfileList
        {
            get
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);

                xw.WriteStartElement(null, "LECUSBProfileList", null);
                foreach (FileItem file in usbProfileFileItemList)
                {
                    xw.WriteStartElement(null, "LEC", null);
                    xw.WriteAttributeString(null, "profilename", null, Path.GetFileName(file.FileTitle));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                return sw.ToString();
            }
        }

        #endregion

        private bool WaitingFor9001FromDevice
        {
            get
            {
                return waitingFor9001FromDevice;
            }
            set
            {
                waitingFor9001FromDevice = value;
            }
        }
        internal bool DeviceSent9001
        {
            get
            {
                return deviceSent9001;
            }
            set
            {
                deviceSent9001 = value;
            }
        }

        private int SendStreamRefCount
        {
            get
            {
                int iCount;

                lock (this)
                {
                    iCount = sendStreamRefCount;
                }
                return iCount;
            }
            set
            {
                lock (this)
                {
                    sendStreamRefCount = value;
                }
            }
        }

        #region Functions, Session Setup

        /// <summary>
        /// Setup an API session with a device using the passed network information.
        /// This function must be called before sending any commands to a device or an error
        /// will occur.
        /// </summary>
        /// <param name="localAddress">(Obsolete)  Use the LocalIPAddress property instead.</param>
        /// <param name="remoteAddress">[input]  The IP Address of the device to configure.  May be left blank if the IPAddress property was set on the session.</param>
        /// <param name="remotePortNumber">[input]  The Port number to connect on.  Defaults to 15056 if not used or 0 is passed.</param>
        /// <param name="puiTimeout">(Obsolete)  Use the session properties to set transmit timeout and keepalive.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse LoginSession(string localAddress, string remoteAddress, int remotePortNumber, uint puiTimeout)
        {
            try
            {
                return InternalLoginSession(localAddress, remoteAddress, remotePortNumber, puiTimeout);
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::LoginSession - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        private LECResponse InternalLoginSession(string localAddress, string remoteAddress, int remotePortNumber, uint puiTimeout)
        {
            try
            {
                this.LocalIPAddress = localAddress;
                // An already active session is logged out first, which sends a LOGOUT abort and
                // closes every channel before reconnecting.
                if (m_bSessionActive)
                {
                    logoutSession(puiTimeout);
                }

                WaitingFor9001FromDevice = false;
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::InternalLoginSession - WaitingFor9001FromDevice set to false");

                // An empty remoteAddress or a port of 0 falls back to the stored properties. A
                // null remoteAddress throws and ends up as INTERNAL_ERROR.
                string cIP = (remoteAddress.Length > 0) ? remoteAddress : this.RemoteIPAddress;
                int cPort = (remotePortNumber > 0) ? remotePortNumber : this.RemoteIPPort;

                SysInfoData oBCast = null;

                bool bFoundLEC = false;
                int i = 0;
                Broadcast.Instance.GetLECServerCount(out i);
                if (i > 0)
                {
                    bFoundLEC = true;
                }

                // When a broadcast entry exists for the target, its address replaces cIP, and any
                // state other than AVAILABLE refuses the login before a socket is opened.
                if (bFoundLEC && cIP.Length > 0)
                {
                    BaseConfig poCfg = null;
                    if (Broadcast.Instance.GetBroadcastData(cIP, (int)ConfigType.SYSTEM_INFO, out poCfg) == LECResponse.OK)
                    {
                        oBCast = poCfg as SysInfoData;
                        cIP = oBCast.Address.ToString();

                        if (oBCast.StateCode != ConnectionStatus.AVAILABLE)
                        {
                            LECResponse uiResult = LECResponse.OK;

                            switch (oBCast.StateCode)
                            {
                                case ConnectionStatus.CONNECTED:
                                    uiResult = LECResponse.REMOTE_CONNECTED;
                                    break;
                                case ConnectionStatus.LOOPBACK:
                                case ConnectionStatus.BURN_IN:
                                case ConnectionStatus.BOOT_OPERATING_FLASH:
                                    uiResult = LECResponse.REMOTE_NA;
                                    break;
                                case ConnectionStatus.CONFIG_XSL:
                                case ConnectionStatus.UPDATE_OPERATING_FLASH:
                                case ConnectionStatus.UPDATE_BOOT_FLASH:
                                case ConnectionStatus.SECURITY:
                                case ConnectionStatus.NO_NET:
                                    uiResult = LECResponse.NOT_AVAILABLE;
                                    break;
                                case ConnectionStatus.HALTED:
                                    uiResult = LECResponse.NOT_AVAILABLE;
                                    break;
                                case ConnectionStatus.CORRUPTED:
                                    uiResult = LECResponse.REMOTE_OFFLINE;
                                    break;
                            }
                            // A state code that has no case above returns OK here without
                            // connecting anything.
                            return uiResult;
                        }
                    }
                }

                if ((cIP.Length == 0) || (cPort == 0))
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession.InternalLoginSession() Incomplete BCast");
                    return LECResponse.INVALID_PARAMETERS;
                }

                if (tcpPriorityChannel == null)
                {
                    try
                    {
                        IPEndPoint localEP;
                        if ((localIPAddress == "0.0.0.0") || (localIPAddress == ""))
                        {
                            localEP = new IPEndPoint(IPAddress.Any, 0);
                        }
                        else
                        {
                            localEP = new IPEndPoint(IPAddress.Parse(localIPAddress), 0);
                        }

                        tcpPriorityChannel = new TcpClient(localEP);
                        // Channel ports are fixed offsets from the base port: data on port,
                        // priority on port + 1, events on port + 2 and keep-alive on port + 3.
                        tcpPriorityChannel.Connect(cIP, cPort + 1);

                        // Linger is disabled, so Close returns at once instead of waiting to flush
                        // unsent data.
                        LingerOption opt = new System.Net.Sockets.LingerOption(false, 1);
                        tcpPriorityChannel.LingerState = opt;

                        Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::InternalLoginSession - PriorityChannelConnect");
                    }
                    catch (Exception e)
                    {
                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::InternalLoginSession1 - EXCEPTION - " + e.Message);
                        this.Dispose();
                        return LECResponse.CONNECTION_FAILED;
                    }
                }

                if (tcpPriorityStream == null)
                {
                    try
                    {
                        tcpPriorityStream = tcpPriorityChannel.GetStream();
                        Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::InternalLoginSession - PriorityStreamGet");
                    }
                    catch (Exception e)
                    {
                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::InternalLoginSession2 - EXCEPTION - " + e.Message);
                        this.Dispose();
                        return LECResponse.CONNECTION_FAILED;
                    }
                }

                RemoteIPAddress = cIP;
                RemoteIPPort = cPort;
                // The session is marked active before the data channel connects, so the failure
                // paths below can call logoutSession, which needs the active flag to send the
                // LOGOUT abort.
                m_bSessionActive = true;

                if (tcpDataChannel == null)
                {
                    try
                    {
                        IPEndPoint localEP;
                        if ((localIPAddress == "0.0.0.0") || (localIPAddress == ""))
                        {
                            localEP = new IPEndPoint(IPAddress.Any, 0);
                        }
                        else
                        {
                            localEP = new IPEndPoint(IPAddress.Parse(localIPAddress), 0);
                        }

                        tcpDataChannel = new TcpClient(localEP);
                        tcpDataChannel.Connect(cIP, cPort);

                        LingerOption opt = new System.Net.Sockets.LingerOption(false, 1);
                        tcpDataChannel.LingerState = opt;

                        Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::InternalLoginSession - DataChannelConnect");
                    }
                    catch (Exception e)
                    {
                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::InternalLoginSession3 - EXCEPTION - " + e.Message);
                        logoutSession(puiTimeout);
                        this.Dispose();
                        return LECResponse.CONNECTION_FAILED;
                    }
                }

                if (tcpDataStream == null)
                {
                    try
                    {
                        tcpDataStream = tcpDataChannel.GetStream();
                        Logging.Instance.Log(LoggingFlag.lf_Always, "LECSession::InternalLoginSession - DataStreamGet");
                    }
                    catch (Exception e)
                    {
                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::InternalLoginSession4 - EXCEPTION - " + e.Message);
                        logoutSession(puiTimeout);
                        this.Dispose();
                        return LECResponse.CONNECTION_FAILED;
                    }
                }

                if (m_oEventThread == null)
                {
                    m_oEventThread = new LECEventThread(this.LocalIPAddress, cIP, cPort + 2);
                    m_oEventThread.OnEventNotify += new LECEventThread.EventNotify(this.EventHandler_OnEventNotify);
                    m_oEventThread.OnDataNotify += new LECEventThread.DataNotify(this.EventHandler_OnDataNotify);
                    bool bCreated = m_oEventThread.StartThread();
                    if (!bCreated)
                    {
                        m_oEventThread = null;
                        logoutSession(puiTimeout);
                        this.Dispose();
                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::EventThread Start Failed");
                        return LECResponse.INTERNAL_ERROR;
                    }
                }

                this.RemoteIPAddress = cIP;
                this.RemoteIPPort = cPort;

                if (oBCast == null)
                {
                    BaseConfig poCfg = null;
                    if (Broadcast.Instance.GetBroadcastData(cIP, (int)ConfigType.SYSTEM_INFO, out poCfg) == LECResponse.OK)
                    {
                        oBCast = poCfg as SysInfoData;
                    }
                }

                if (m_oAliveThread == null)
                {
                    m_oAliveThread = new LECAliveThread(this.LocalIPAddress, cIP, cPort + 3, this.KeepAliveTimeout, this.KeepAlivePeriod);

                    // A HeartbeatTimeout of 0 means no keep-alive thread runs, and then
                    // disconnects are never reported through it.
                    if (m_oAliveThread.HeartbeatTimeout > 0)
                    {
                        m_oAliveThread.OnConnectionNotify += new ConnectionNotify(this.AliveHandler_OnConnectionNotify);
                        // The session manager subscribes to the same connection notification as
                        // this session.
                        m_oAliveThread.OnConnectionNotify += new ConnectionNotify(SessionManager.Instance.OnConnectionChange);

                        bool bCreated = m_oAliveThread.StartThread();
                        if (!bCreated)
                        {
                            m_oAliveThread = null;
                            logoutSession(puiTimeout);
                            this.Dispose();
                            Logging.Instance.Log(LoggingFlag.Normal, "LECSession Alive Thread Start failed");
                            return LECResponse.INTERNAL_ERROR;
                        }
                    }
                    else
                    {
                        m_oAliveThread = null;
                    }
                }
                return LECResponse.OK;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::InternalLoginSession7 - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Shut down the connection to a device.
        /// </summary>
        /// <param name="puiTimeout">(Obsolete).</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse logoutSession(uint puiTimeout)
        {
            try
            {
              return internalLogoutSession(puiTimeout);
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::logoutSession - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        private LECResponse internalLogoutSession(uint puiTimeout)
        {
            try
            {
                // Logging out an inactive session is a no-op that returns OK.
                if (!m_bSessionActive)
                {
                    return LECResponse.OK;
                }

                WaitingFor9001FromDevice = false;
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalLogoutSession - WaitingFor9001FromDevice set to false");

                // A LOGOUT abort is sent on the priority channel, when it is open, before the
                // sockets are closed.
                if (tcpPriorityChannel != null && tcpPriorityStream != null)
                {
                    AtAbort oAbort = new AtAbort();
                    oAbort.Reason = AbortReason.LOGOUT;
                    sendPriorityData(oAbort, puiTimeout);
                }

                m_bSessionActive = false;
                Dispose();

                RemoteIPAddress = "";
                RemoteIPPort = 0;

                return LECResponse.OK;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalLogoutSession - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        #endregion

        #region Functions, Configuration

        /// <summary>
        /// Send fixed configuration data to a LEC device.  This simplified method relies on BaseConfig
        /// definitions from ledcomlib.dll to validate and send data.
        /// </summary>
        /// <param name="nodeIndex">[input]  The index of the EGM ( 1 based ) the data is intended for</param>
        /// <param name="dataType">[input]  The AtType identifier for the data being sent.  Must be a config or layout type.</param>
        /// <param name="poData">[input]  A BaseConfig derived object defining the data to be sent.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendFixedData(int nodeIndex, int dataType, BaseConfig poData, uint puiTimeout)
        {
            // Every send entry point refuses with CONTROLLER_BUSY while a reconfigure abort is
            // still waiting for the device's response.
            if (WaitingFor9001FromDevice)
            {
                return LECResponse.CONTROLLER_BUSY;
            }
            else
            {
                return sendFixedData(nodeIndex, dataType, poData, (string)null, puiTimeout);
            }
        }

        /// <summary>
        /// Send fixed configuration data to a LEC device ( using XML as the data transfer method ).  
        /// This overload relies on a passed XML instance in string format to validate and send data.
        /// </summary>
        /// <param name="nodeIndex">[input]  The index of the EGM ( 1 based ) the data is intended for</param>
        /// <param name="dataType">[input]  The AtType identifier for the data being sent.  Must be a config or layout type.</param>
        /// <param name="pstrData">[input]  An XML string encapsulating the data to be sent ( should match exactly the types specified in ledcomlib.dll ).</param>
        /// <param name="pbApplyTransforms">(Obsolete).</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendFixedData(int nodeIndex, int dataType, string pstrData, string pstrStorageName, bool pbApplyTransforms, uint puiTimeout)
        {
            if (WaitingFor9001FromDevice)
            {
                return LECResponse.CONTROLLER_BUSY;
            }
            else
            {
                BaseConfig poData = IdentifyReader.IdentifyConfigurationData(pstrData);
                if (poData == null)
                {
                    m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Unrecognized Data Type");
                    return LECResponse.XML_TO_DATA;
                }
                else
                {
                    return sendFixedData(nodeIndex, dataType, poData, pstrData, pstrStorageName, pbApplyTransforms, puiTimeout);
                }
            }
        }

        /// <summary>
        /// The begin and end config events bracket the upload. The end event is sent even when the
        /// upload fails, unless it throws.
        /// </summary>
        private LECResponse sendFixedData(int nodeIndex, int dataType, BaseConfig poData, string pstrData, string pstrStorageName, bool pbApplyTransforms, uint puiTimeout)
        {
            SendConfigEvent(nodeIndex, dataType, true, false);
            LECResponse retVal = internalSendFixedData(poData, pstrData, pstrStorageName, pbApplyTransforms, puiTimeout);
            SendConfigEvent(nodeIndex, dataType, false, false);
            return retVal;
        }

        private LECResponse internalSendFixedData(
            BaseConfig poData,
            string pstrData,
            string pstrStorageName,
            bool pbApplyTransforms,
            uint puiTimeout)
        {
            try
            {
                if (WaitingFor9001FromDevice)
                {
                    return LECResponse.CONTROLLER_BUSY;
                }

                // Build filename for copy to target
                string fileName = null;

                if (pstrStorageName == null)
                {
                    // The config's DefaultFileName is prefixed with "LEC". Because of that prefix
                    // the result is never null or empty, so the check below never fires.
                    fileName = "LEC" + poData.DefaultFileName;
                    if ((fileName == null) || (fileName.Length == 0))
                    {
                        return LECResponse.XML_TO_DATA;
                    }
                }
                else
                {
                    // Any extension on the storage name is replaced by ".xml". For example,
                    // "lens.cfg" becomes "lens.xml".
                    fileName = Path.GetFileNameWithoutExtension(pstrStorageName) + ".xml";
                }

                // Create temp file to hold file body
                string fullLocalPath = Path.Combine(System.IO.Path.GetTempPath(), fileName);
                StreamWriter oFile = File.CreateText(fullLocalPath);
                if (oFile == null)
                {
                    Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalSendFixedData create localfile failed" + fullLocalPath);
                    return LECResponse.ERROR_CREATING_FILE;
                }
                oFile.Write(pstrData);
                oFile.Flush();
                oFile.Close();

                LECResponse retVal;
                string osName = APIInterfaceManager.Instance.GetNodeOSVersionByIP(this.RemoteIPAddress);
                retVal = FileManagement.CopyFileToDeviceByFTP(FileManagement.GetOSFromString(osName), this.localIPAddress, this.RemoteIPAddress, fullLocalPath, LECFolderLocation.FTP_USER_CONFIG, true);
                // The temp file is deleted once the FTP copy returns. An exception before this
                // line leaves the file in the temp folder.
                File.Delete(fullLocalPath);

                if (retVal == LECResponse.OK)
                {
                    AtUpdate poUpdate = new AtUpdate();
                    poUpdate.Add(fileName);
                    // After a successful upload the device is told to reload the named file
                    // through a priority AtUpdate message. The result of that send is ignored.
                    internalSendPriorityData(poUpdate.ToBytes(), puiTimeout);
                }
                return retVal;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalSendFixedData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        #endregion

        #region Functions, File Management
        public LECResponse saveJobData(LECFolderLocation targetLocation, string pstrStorageName, string pstrJobData, uint puiAccessType, uint puiTimeout)
        {
            try
            {
                return internalSaveJobData(targetLocation, pstrStorageName, pstrJobData, puiAccessType, puiTimeout);
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::saveJobData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        private LECResponse internalSaveJobData(LECFolderLocation targetLocation, string pstrStorageName, string pstrJobData, uint puiAccessType, uint puiTimeout)
        {
            if (WaitingFor9001FromDevice)
            {
                return LECResponse.CONTROLLER_BUSY;
            }

            AtJob oJob = new AtJob(this);
            if (!oJob.FromXML(pstrJobData, out strErrorMsg))
            {
                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: saveJobData( ) " + strErrorMsg);
                return LECResponse.XML_TO_DATA;
            }
            byte[] pstrData = oJob.ToBytes();
            return sendBinaryData((int)AtType.JOB_DATA, targetLocation, pstrData, pstrStorageName, true, puiTimeout);
        }

        private LECResponse sendBinaryData(int piDataType, byte[] pstrData, uint puiTimeout)
        {
            return sendBinaryData(piDataType, LECFolderLocation.LEC_USER_CONFIG, pstrData, "", true, puiTimeout);
        }

        public LECResponse sendBinaryData(int piDataType, LECFolderLocation fileDestination, byte[] pstrData, string pstrStorageName, bool pbOverwrite, uint puiTimeout)
        {
            return internalSendBinaryData(piDataType, fileDestination, pstrData, pstrStorageName, pbOverwrite, puiTimeout);
        }

        private LECResponse internalSendBinaryData(int piDataType,
            LECFolderLocation targetLocation,
            byte[] pstrData,
            string pstrStorageName,
            bool pbOverwrite,
            uint puiTimeout)
        {
            try
            {
                string fileName = "";
                switch ((AtType)piDataType)
                {
                    case AtType.JOB_DATA:
                        if ((pstrStorageName == null) || (pstrStorageName.Length == 0))
                        {
                            fileName = m_strJobFile;
                        }
                        else
                        {
                            // Job files are always stored with a ".wlb" extension. With no storage
                            // name the fixed m_strJobFile name is used.
                            fileName = Path.GetFileNameWithoutExtension(pstrStorageName) + ".wlb";
                        }
                        break;
                    default:
                        m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Unrecognized data type in saveJobData( )");
                        return LECResponse.XML_TO_DATA;
                }

                // Create temp file to hold file body
                string fullLocalPath = Path.Combine(Path.GetTempPath(), fileName);
                BinaryWriter bw = new BinaryWriter(File.Open(fullLocalPath, System.IO.FileMode.Create));
                if (bw == null)
                {
                    return LECResponse.ERROR_OPENING_FILE;
                }
                bw.Write(pstrData);
                bw.Flush();
                bw.Close();

                LECResponse retVal;
                string osName = APIInterfaceManager.Instance.GetNodeOSVersionByIP(this.RemoteIPAddress);
                // The upload goes to the targetLocation that was passed.
                retVal = FileManagement.CopyFileToDeviceByFTP(FileManagement.GetOSFromString(osName), this.localIPAddress, this.RemoteIPAddress, fullLocalPath, targetLocation, true);
                File.Delete(fullLocalPath);

                return retVal;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalSendBinaryData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Pull a complete list of files stored in the targeted location.  Data will be made available
        /// in the filename property for the session.
        /// </summary>
        /// <param name="targetLocation">[input]  An LECFolderLocation enum defining the target on the LEC</param>
        /// <param name="piFileCount">[optional]  Defines the number of elements in the data property.</param>
        /// <param name="fileList">[optional]  An XML string defining if the filelist.</param>
        /// <param name="puiTimeout">Obsolete</param>
        /// <returns>LECResponse value</returns>
        public LECResponse requestFileNameList(int targetLocation, string localIPAddress, string cardIPAddress, out int piFileCount, out string fileList, uint puiTimeout)
        {
            piFileCount = 0;
            fileList = "";
            try
            {
                int iFileCount;
                LECResponse retVal = requestFileCount(targetLocation, localIPAddress, cardIPAddress, out iFileCount);
                if (retVal != LECResponse.OK)
                {
                    return retVal;
                }
                // When there are no files, fileList stays empty rather than holding an empty XML
                // root.
                if (iFileCount == 0)
                {
                    piFileCount = 0;
                    fileList = "";
                    return LECResponse.OK;
                }

                // The file list is built from the cache that requestFileCount just refilled. The
                // target locations fill no list and return only the count.
                switch ((LECFolderLocation)targetLocation)
                {
                    case LECFolderLocation.LEC_USER_CONFIG:
                        fileList = LecFlashJobList;
                        break;
                    case LECFolderLocation.USB_USER_CONFIG:
                        fileList = LecUSBJobList;
                        break;
                    case LECFolderLocation.LEC_FONT_CONFIG:
                        fileList = LecFontList;
                        break;
                    case LECFolderLocation.LEC_USER_PROFILE:
                        fileList = LecFlashProfileList;
                        break;
                    case LECFolderLocation.USB_USER_PROFILE:
                        fileList = LecUSBProfileList;
                        break;
                    case LECFolderLocation.LEC_TARGET:
                    case LECFolderLocation.USB_TARGET:
                    case LECFolderLocation.NET_TARGET:
                        break;
                }
                piFileCount = iFileCount;
                return LECResponse.OK;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::requestFileNameList - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Get the number of files stored in a given location.  This must be called in order to use requestFileItemByIndex.
        /// </summary>
        /// <param name="targetLocation">[input]  An LECFolderLocation value specifying the target device.</param>
        /// <param name="iFileCount">[output]  Returns the number of files found.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse requestFileCount(int targetLocation, string localIPAddress, string RemoteIPAddress, out int iFileCount)
        {
            iFileCount = 0;
            try
            {
                LECFolderLocation folder = (LECFolderLocation)targetLocation;
                List<FileItem> fileItemRequested = new List<FileItem>();
                var osName = APIInterfaceManager.Instance.GetNodeOSVersionByIP(RemoteIPAddress);

                var retVal = FileManagement.GetDeviceFileListByFTP(FileManagement.GetOSFromString(osName), localIPAddress, RemoteIPAddress, folder, string.Empty, ref fileItemRequested);

                if (retVal != LECResponse.OK)
                {
                    return retVal;
                }

                // Each folder keeps its own cache. That cache is replaced only when the FTP
                // listing succeeds; on failure the previous contents stay.
                switch (targetLocation)
                {
                    case (int)LECFolderLocation.LEC_USER_CONFIG:
                        flashJobFileItemList.Clear();
                        flashJobFileItemList.AddRange(fileItemRequested);
                        iFileCount = flashJobFileItemList.Count;
                        break;
                    case (int)LECFolderLocation.USB_USER_CONFIG:
                        usbJobFileItemList.Clear();
                        usbJobFileItemList.AddRange(fileItemRequested);
                        iFileCount = usbJobFileItemList.Count;
                        break;
                    case (int)LECFolderLocation.LEC_FONT_CONFIG:
                        fontFileItemList.Clear();
                        fontFileItemList.AddRange(fileItemRequested);
                        iFileCount = fontFileItemList.Count;
                        break;
                    case (int)LECFolderLocation.LEC_USER_PROFILE:
                        flashProfileFileItemList.Clear();
                        flashProfileFileItemList.AddRange(fileItemRequested);
                        iFileCount = flashProfileFileItemList.Count;
                        break;
                    case (int)LECFolderLocation.USB_USER_PROFILE:
                        usbProfileFileItemList.Clear();
                        usbProfileFileItemList.AddRange(fileItemRequested);
                        iFileCount = usbProfileFileItemList.Count;
                        break;
                    default:
                        return LECResponse.INVALID_SELECTION;
                }

                fileItemRequested.Clear();
                return LECResponse.OK;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::requestFileCount - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Get a FileItem object for a given location and index.
        /// </summary>
        /// <param name="targetLocation">[input]  An LECFolderLocation value specifying the target device.</param>
        /// <param name="iFileIndex">[input]  An index specifying the target file in the device.</param>
        /// <returns>FileItem object instance defining the target file.</returns>
        public FileItem requestFileItemByIndex(int targetLocation, int iFileIndex)
        {
            try
            {
                switch ((LECFolderLocation)targetLocation)
                {
                    case LECFolderLocation.LEC_USER_CONFIG:
                        if (flashJobFileItemList == null)
                        {
                            return null;
                        }
                        // iFileIndex + 1 > Count rejects an index equal to Count. For example,
                        // with 3 files only indexes 0 to 2 return an item.
                        if ((iFileIndex < 0) || (iFileIndex + 1 > flashJobFileItemList.Count))
                        {
                            return null;
                        }
                        return (FileItem)flashJobFileItemList[iFileIndex];
                    case LECFolderLocation.USB_USER_CONFIG:
                        if (usbJobFileItemList == null)
                        {
                            return null;
                        }
                        if ((iFileIndex < 0) || (iFileIndex + 1 > usbJobFileItemList.Count))
                        {
                            return null;
                        }
                        return (FileItem)usbJobFileItemList[iFileIndex];
                    case LECFolderLocation.LEC_FONT_CONFIG:
                        if (fontFileItemList == null)
                        {
                            return null;
                        }
                        if ((iFileIndex < 0) || (iFileIndex + 1 > fontFileItemList.Count))
                        {
                            return null;
                        }
                        return (FileItem)fontFileItemList[iFileIndex];
                    case LECFolderLocation.LEC_USER_PROFILE:
                        if (flashProfileFileItemList == null)
                        {
                            return null;
                        }
                        if ((iFileIndex < 0) || (iFileIndex + 1 > flashProfileFileItemList.Count))
                        {
                            return null;
                        }
                        return (FileItem)flashProfileFileItemList[iFileIndex];
                    case LECFolderLocation.USB_USER_PROFILE:
                        if (usbProfileFileItemList == null)
                        {
                            return null;
                        }
                        if ((iFileIndex < 0) || (iFileIndex + 1 > usbProfileFileItemList.Count))
                        {
                            return null;
                        }
                        return (FileItem)usbProfileFileItemList[iFileIndex];
                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::requestFileItemByIndex - EXCEPTION - " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Delete or rename a file on an LEC device.
        /// </summary>
        /// <param name="targetLocation">[input]  An LECFolderLocation value specifying the target device.</param>
        /// <param name="pstrCurrentStorageName">[input]  The current storage name ( file name in the target location )</param>
        /// <param name="pstrNewStorageName">[input]  The new storage name ( file name in the target location ).  
        /// Used only in the rename operation.</param>
        /// <param name="puiActionType">[input]  The operation----- 0 = delete, 1 = rename.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse manageFileData(int targetLocation, string pstrCurrentStorageName, string pstrNewStorageName, uint puiActionType, uint puiTimeout)
        {
            try
            {
                return internalManageFileData(targetLocation, pstrCurrentStorageName, pstrNewStorageName, puiActionType);
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::manageFileData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        private LECResponse internalManageFileData(int targetLocation, string pstrCurrentStorageName, string pstrNewStorageName, uint puiActionType)
        {
            try
            {
                LECResponse retVal;

                string osName = APIInterfaceManager.Instance.GetNodeOSVersionByIP(this.RemoteIPAddress);
                // An action type of 0 deletes the file. Any other value renames it.
                if (puiActionType == 0)
                {
                    retVal = FileManagement.DeleteDeviceFileByFTP(FileManagement.GetOSFromString(osName), this.localIPAddress, this.RemoteIPAddress, pstrCurrentStorageName, (LECFolderLocation)targetLocation);
                }
                else
                {
                    retVal = FileManagement.RenameDeviceFileByFTP(FileManagement.GetOSFromString(osName), this.localIPAddress, this.RemoteIPAddress, pstrCurrentStorageName, pstrNewStorageName, (LECFolderLocation)targetLocation);
                }
                return retVal;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalManageFileData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }


        #endregion

        #region Functions, Requests

        /// <summary>
        /// Request a data type stored on a device WITHOUT specifying a file name.  Files must be located
        /// in /config or /profile folder for the function to work.  If only one of a type exists then a : is required
        /// in the name.  ( :filename could be used to identify the single file of a type on the LEC ).
        /// </summary>
        /// <param name="nodeIndex">[input]  The index ( 1 based ) for a given EGM to send the command to.</param>
        /// <param name="piDataType">[input]  The AtType identifier for the data being requested.  Must be a config or layout type.</param>
        /// <param name="poData">[output]  A BaseConfig derived instance that will hold the requested data.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse requestFixedData(int nodeIndex, int piDataType, out BaseConfig poData, uint puiTimeout)
        {
            return requestFixedData(nodeIndex, piDataType, null, out poData, puiTimeout);
        }

        /// <summary>
        /// Request a data type stored on a device.
        /// </summary>
        /// <param name="nodeIndex">[input]  The index ( 1 based ) for a given EGM to send the command to.</param>
        /// <param name="piDataType">[input]  The AtType identifier for the data being requested.  Must be a config or layout type.</param>
        /// <param name="poData">[output]  An out parameter of BaseConfig that will hold the requested data.</param>
        /// <param name="pstrStorageName">[input]  The name of the file being requested.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse requestFixedData(int nodeIndex, int piDataType, string pstrStorageName, out BaseConfig poData, uint puiTimeout)
        {
            poData = null;

            // Read entire response from device
            string pstrData;
            LECResponse retVal = requestFixedData(nodeIndex, piDataType, pstrStorageName, out pstrData, puiTimeout);
            if (retVal != LECResponse.OK)
            {
                return retVal;
            }

            // Parse blob and identify type of config
            switch (piDataType)
            {
                case (int)AtType.CONTROL_CONFIGURATION:
                    {
                        ControlConfigData oControl = new ControlConfigData();
                        oControl.FromXML(pstrData);
                        poData = oControl;
                    }
                    break;
                case (int)AtType.LENS_CONFIGURATION:
                    {
                        LensConfigData oLens = new LensConfigData();
                        oLens.FromXML(pstrData);
                        poData = oLens;
                    }
                    break;
                case (int)AtType.LASER_CONFIGURAION:
                    {
                        LaserConfigData oLaser = new LaserConfigData();
                        oLaser.FromXML(pstrData);
                        poData = oLaser;
                    }
                    break;
                case (int)AtType.CORRECTION_TABLE:
                    {
                        CorrTableData oCorr = new CorrTableData();
                        oCorr.FromXML(pstrData);
                        poData = oCorr;
                    }
                    break;
                case (int)AtType.USER_ACCOUNTS:
                    {
                        UserConfigData oUser = new UserConfigData();
                        oUser.FromXML(pstrData);
                        poData = oUser;
                    }
                    break;
                case (int)AtType.PERFORMACE_MATRIX:
                    {
                        PerformanceMatrixData oPerformanceMatrix = new PerformanceMatrixData();
                        oPerformanceMatrix.FromXML(pstrData);
                        poData = oPerformanceMatrix;
                    }
                    break;

                // Unlisted types leave poData null yet still return OK.
                default:
                    break;
            }
            return LECResponse.OK;
        }

        /// <summary>
        /// Request a data type stored on a device WITH a specified file name.
        /// </summary>
        /// <param name="nodeIndex">[input]  The index ( 1 based ) for a given EGM to send the command to.</param>
        /// <param name="piDataType">[input]  The AtType identifier for the data being requested.  Must be a config or layout type.</param>
        /// <param name="pstrStorageName">[input, optional]  The name of the file to request.  "LEC" and ".xml" are automatically 
        ///                               appended if not provided.  Full specification for the file storage must still be used (":filename.xml").</param>
        /// <param name="pstrData">[output]  An XML string representing the data requested from the device.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse requestFixedData(int nodeIndex, int piDataType, string pstrStorageName, out string pstrData, uint puiTimeout)
        {
            pstrData = "";
            try
            {
                SendConfigEvent(nodeIndex, piDataType, true, true);
                LECResponse retVal = internalRequestFixedData(piDataType, pstrStorageName, out pstrData, puiTimeout);
                SendConfigEvent(nodeIndex, piDataType, false, true);
                return retVal;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::requestFixedData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        #endregion

        #region Functions, Send and Receive Data

        /// <summary>
        /// Send streamed job data to a device.  The format of the device driven job allows for more complex
        /// jobs to be sent ( relative to a traditional job ), but incurs some throughput overhead.  This
        /// method uses the Send Stream Data session property as a timeout and is kept for backward compatibility.
        /// </summary>
        /// <param name="pstrData">[input]  A job specification conforming to /Schemas/LECJob.xml structure.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendStreamData(string pstrData)
        {
            if (WaitingFor9001FromDevice)
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - WaitingFor9001FromDevice");
                return LECResponse.CONTROLLER_BUSY;
            }

            AtJob oJob = new AtJob(this);
            if (!oJob.FromXML(pstrData, out strErrorMsg))
            {
                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: sendStreamData() " + strErrorMsg);
                return LECResponse.XML_TO_DATA;
            }
            byte[] pstrAtData = oJob.ToBytes();
            return sendStreamData(pstrAtData, this.StreamDataTimeout);
        }

        /// <summary>
        /// Send streamed job data to a device.  The format of the device driven job allows for more complex
        /// jobs to be sent ( relative to a traditional job ), but incurs some throughput overhead.  This
        /// method uses the Send Stream Data session property as a timeout and is kept for backward compatibility.
        /// </summary>
        /// <param name="poData">[input]  An instantiated AtJob type object.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendStreamData(AtJob poData)
        {
            if (WaitingFor9001FromDevice)
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - WaitingFor9001FromDevice");
                return LECResponse.CONTROLLER_BUSY;
            }

            // Convert Job to byte array and send to device
            byte[] pstrData = poData.ToBytes();
            return sendStreamData(pstrData, this.StreamDataTimeout);
        }

        /// <summary>
        /// Send streamed data to a device.  The method uses the Send Stream Data session property as a timeout and
        /// is kept for backward compatibility.  The passed data appears to be a Stucture Definition field in ledcomlib.dll, for example
        /// a timing table ( AtType.TIMING_PARAMETERS ).
        /// </summary>
        /// <param name="pbyteData">[input]  A binary version of a datatype in ledcomlib.dall.  Could be retrieved from an XML representation.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendStreamData(byte[] pbyteData)
        {
            if (WaitingFor9001FromDevice)
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - WaitingFor9001FromDevice");
                return LECResponse.CONTROLLER_BUSY;
            }
            return sendStreamData(pbyteData, this.StreamDataTimeout);

        }

        /// <summary>
        /// Send streamed job data to a device.  The format of the device driven job allows for more complex
        /// jobs to be sent ( relative to a traditional job ), but incurs some throughput overhead.
        /// </summary>
        /// <param name="pstrData">[input]  A job specification conforming to /Schemas/LECJob.xml structure.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendStreamData(string pstrData, uint puiTimeout)
        {
            try
            {
                if (WaitingFor9001FromDevice)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - WaitingFor9001FromDevice");
                    return LECResponse.CONTROLLER_BUSY;
                }

                StringReader sr = new StringReader(pstrData);
                XmlTextReader poXmlReader = new XmlTextReader(sr);
                poXmlReader.XmlResolver = null;

                byte[] pbyteData = null;

                while (poXmlReader.Read())
                {
                    if ((poXmlReader.NodeType == XmlNodeType.Element) && (poXmlReader.Name == "Data"))
                    {
                        string strType = poXmlReader.GetAttribute("type");
                        // GetAttribute returns null when "type" is missing, and Length then
                        // throws, which ends up as INTERNAL_ERROR.
                        if (strType.Length > 0)
                        {
                            if (strType.CompareTo(new CorrTableReader().Type) == 0)
                            {
                                CorrTableReader oCorrTable = new CorrTableReader();
                                if (oCorrTable != null)
                                {
                                    ((IBaseXmlReader)oCorrTable).FromXML(pstrData);
                                }

                                pbyteData = new byte[4];
                                byte[] pbyTmp;
                                int sTmpIncrement = 0;
                                pbyTmp = BitConverter.GetBytes((UInt16)MAGIC.CORRECTION_TABLE);
                                System.Array.Copy(pbyTmp, 0, pbyteData, 0, pbyTmp.Length);
                                pbyTmp = BitConverter.GetBytes((Int16)sTmpIncrement);
                                System.Array.Copy(pbyTmp, 0, pbyteData, 2, pbyTmp.Length);
                                // This allocation replaces the 4-byte header built just above, so
                                // the magic and increment never reach the device.
                                pbyteData = new byte[(oCorrTable.TotalPoints * 3) * 8];
                                int iCorrTablePoints = 0;
                                int sCorrMaxValue = 0, sCorrMinValue = 0;
                                oCorrTable.ProcessCorrectData(oCorrTable, sTmpIncrement, ref pbyteData, out iCorrTablePoints, ref sCorrMaxValue, out sCorrMinValue);

                                return sendStreamData((uint)AtType.CORRECTION_TABLE, pbyteData, puiTimeout);
                            }
                            else if (strType.CompareTo("JobData") == 0)
                            {
                                AtJob oJob = new AtJob(this);
                                if (!oJob.FromXML(pstrData, out strErrorMsg))
                                {
                                    m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: sendStreamData() " + strErrorMsg);
                                    return LECResponse.XML_TO_DATA;
                                }
                                pbyteData = oJob.ToBytes();
                                return sendStreamData((uint)AtType.JOB_DATA, pbyteData, puiTimeout);
                            }
                            else if (strType.CompareTo("LoopJobData") == 0)
                            {
                                AtJob oJob = new AtJob(this);
                                if (!oJob.FromXML(pstrData, out strErrorMsg))
                                {
                                    m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: sendStreamData() " + strErrorMsg);
                                    return LECResponse.XML_TO_DATA;
                                }
                                pbyteData = oJob.ToBytes();
                                return sendStreamData((uint)AtType.LOOP_JOB_DATA, pbyteData, puiTimeout);
                            }
                            else
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Unrecognized data type: " + strType);
                                return LECResponse.XML_TO_DATA;
                            }
                        }
                    }
                }
                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Unrecognized file format in sendStreamData( ). ");
                return LECResponse.XML_TO_DATA;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::sendStreamData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// Send streamed job data to a device.  The format of the device driven job allows for more complex
        /// jobs to be sent ( relative to a traditional job ), but incurs some throughput overhead.
        /// </summary>
        /// <param name="poData">[input]  An instantiated AtJob type object.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendStreamData(AtJob poData, uint puiTimeout)
        {
            if (WaitingFor9001FromDevice)
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - WaitingFor9001FromDevice");
                return LECResponse.CONTROLLER_BUSY;
            }

            byte[] pstrData = poData.ToBytes();
            return sendStreamData(pstrData, puiTimeout);
        }

        /// <summary>
        /// Send streamed data to a device.  The method uses the Send Stream Data session property as a timeout and
        /// is kept for backward compatibility.  The passed data appears to be a Stucture Definition field in ledcomlib.dll, for example
        /// a timing table ( AtType.TIMING_PARAMETERS ).
        /// </summary>
        /// <param name="pbyteData">[input]  A binary version of a datatype in ledcomlib.dall.  Could be retrieved from an XML representation.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendStreamData(byte[] pbyteData, uint puiTimeout)
        {
            return sendStreamData((uint)AtType.JOB_DATA, pbyteData, puiTimeout);
        }

        /// <summary>
        /// Send streamed data to a device.  The method uses the Send Stream Data session property as a timeout and
        /// is kept for backward compatibility.  The passed data represents a datatype from ledcomlib.dll, for example
        /// a timing table ( AtType.TIMING_PARAMETERS ).
        /// </summary>
        /// <param name="puiOpcode">[input]  A binary version of a datatype in ledcomlib.dall.  Could be retrieved from an XML representation.</param>
        /// <param name="pbyteData">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendStreamData(uint puiOpcode, byte[] pbyteData)
        {
            return sendStreamData(puiOpcode, pbyteData, this.StreamDataTimeout);
        }

        /// <summary>
        /// Send streamed data to a device.
        /// </summary>
        /// <param name="puiOpcode">[input]  The data type identifier.  Typically an AtType enumeration assigned value.</param>
        /// <param name="pbyteData">[input]  A binary version of a datatype in ledcomlib.dall.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendStreamData(uint puiOpcode, byte[] pbyteData, uint puiTimeout)
        {
            int threadCnt = 0;  // used for debugging small num of threads

            try
            {
                // A count above 5 rejects the send with STREAM_BUFFER_FULL. The count is only read
                // here, never incremented.
                if (SendStreamRefCount > 5)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendStreamData - StreamBufferFull");
                    return LECResponse.STREAM_BUFFER_FULL;
                }
                threadCnt++;

                return internalSendStreamData(puiOpcode, pbyteData, puiTimeout);
            }
            catch (Exception e)
            {
                string strException = "LECSession:sendStreamData - EXCEPTION - ";

                Logging.Instance.Log(LoggingFlag.Normal, strException + e.Message);
            }
            return LECResponse.INTERNAL_ERROR;
        }

        /// <summary>
        /// Send high priority data to the device using XML defined datatypes.  This method decodes the passed string and splits it out
        /// into the appropriate low level call.
        /// </summary>
        /// <param name="pstrData">[input]  An XML string defining a data structure specified in ledcomlib.dll</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendPriorityData(string pstrData)
        {
            AtAbort oAbort = new AtAbort();
            if (!oAbort.FromXML(pstrData))
            {
                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg Abort.");
                return LECResponse.XML_TO_DATA;
            }
            else
            {
                byte[] pstrAtData = oAbort.ToBytes();
                if (oAbort.Reason == AbortReason.RECONFIGURE)
                {
                    // Only a RECONFIGURE abort starts the wait for the device's response. Every
                    // other priority payload below clears that wait instead.
                    WaitingFor9001FromDevice = true;
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to true");
                }
                return internalSendPriorityData(pstrAtData, TransmitTimeout);
            }
        }

        /// <summary>
        /// Send high priority data to the device using a pre-defined high priority maintanence class.
        /// </summary>
        /// <param name="poData">[input]  An instantiated instance of AtAbort.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendPriorityData(AtAbort poData)
        {
            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - Start");
            byte[] pstrData = poData.ToBytes();
            if (poData.Reason == AbortReason.RECONFIGURE)
            {
                WaitingFor9001FromDevice = true;
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to true");
            }
            LECResponse retVal = internalSendPriorityData(pstrData, TransmitTimeout);
            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - Complete");
            return retVal;
        }

        /// <summary>
        /// Send high priority data to the device using a pre-defined high priority maintanence class.
        /// </summary>
        /// <param name="poData">[input]  An instantiated instance of AtRegisters.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendPriorityData(AtRegisters poData)
        {
            byte[] pstrData = poData.ToBytes();
            return internalSendPriorityData(pstrData, TransmitTimeout);
        }

        /// <summary>
        /// Send high priority data to the device.
        /// </summary>
        /// <param name="pbyteData">[input]  A binary data type from ledcomlib.dll</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendPriorityData(byte[] pbyteData)
        {
            return internalSendPriorityData(pbyteData, TransmitTimeout);
        }

        /// <summary>
        /// Send high priority data to the device using XML defined datatypes.  This method decodes the passed string and splits it out
        /// into the appropriate low level call.
        /// </summary>
        /// <param name="pstrData">[input]  An XML string defining a data structure specified in ledcomlib.dll</param>
        /// <param name="puiTimeout">[input]  The Number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        public LECResponse sendPriorityData(string pstrData, uint puiTimeout)
        {
            LECResponse retVal;

            try
            {
                byte[] pstrAtData = new byte[0];

                AtPriority oPriority = new AtPriority();
                PayloadType payloadType = oPriority.FromXML(pstrData);
                switch (payloadType)
                {
                    case PayloadType.STOP:              // 1111
                        {
                            AtAbort oAbort = new AtAbort();
                            if (!oAbort.FromXML(pstrData))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg Abort.");
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oAbort.ToBytes();
                            if (oAbort.Reason == AbortReason.RECONFIGURE)
                            {
                                WaitingFor9001FromDevice = true;
                                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to true");
                            }
                        }
                        break;
                    case PayloadType.SUSPEND:           // 1116
                        {
                            AtSuspend oSuspend = new AtSuspend();
                            if (!oSuspend.FromXML(pstrData))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg Suspend.");
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oSuspend.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.RESUME:            // 1117
                        {
                            AtResume oResume = new AtResume();
                            if (!oResume.FromXML(pstrData))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg Resume.");
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oResume.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.REQUEST_REGISTER:  // 1118
                        {
                            AtRegisters oRegisters = new AtRegisters();
                            if (!oRegisters.FromXML(pstrData))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg GetRegisters.");
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oRegisters.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.INTERLOCKS:        // 1119
                        {
                            AtInterlocks oInterlocks = new AtInterlocks();
                            if (!oInterlocks.FromXML(pstrData, out strErrorMsg))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: " + strErrorMsg);
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oInterlocks.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.OFFSETS:           // 1120
                        {
                            AtOffsets oOffsets = new AtOffsets();
                            if (!oOffsets.FromXML(pstrData, out strErrorMsg))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: " + strErrorMsg);
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oOffsets.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.TRANSFORMS:        // 1121
                        {
                            AtTransform oTransform = new AtTransform();
                            if (!oTransform.FromXML(pstrData, out strErrorMsg))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: " + strErrorMsg);
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oTransform.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");
                        }
                        break;
                    case PayloadType.RESTART:           // 1122
                        {
                            AtRestart oReset = new AtRestart();
                            if (!oReset.FromXML(pstrData))
                            {
                                m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Invalid format in Priority msg Restart.");
                                return LECResponse.XML_TO_DATA;
                            }
                            pstrAtData = oReset.ToBytes();
                            WaitingFor9001FromDevice = false;
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to false");

                            // A restart reports the device as disconnected to subscribers before
                            // the restart command is sent.
                            if (connectionEvent != null)
                            {
                                this.connectionEvent.Invoke(remoteIPAddress, false);
                            }
                        }
                        break;
                    default:
                        m_oEventThread.ErrorNotify((uint)LECResponse.XML_TO_DATA, "XML error: Unrecognized Priority Msg ID ");
                        return LECResponse.XML_TO_DATA;
                }
                retVal = internalSendPriorityData(pstrAtData, puiTimeout);
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::sendPriorityData - EXCEPTION - " + e.Message);
                retVal = LECResponse.INTERNAL_ERROR;
            }
            return retVal;
        }

        /// <summary>
        /// Send high priority data to the device using a pre-defined high priority maintanence class.
        /// </summary>
        /// <param name="poData">[input]  An instantiated instance of AtAbort.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value</returns>
        public LECResponse sendPriorityData(AtAbort poData, uint puiTimeout)
        {
            byte[] pstrData = poData.ToBytes();
            if (poData.Reason == AbortReason.RECONFIGURE)
            {
                WaitingFor9001FromDevice = true;
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendPriorityData - WaitingFor9001FromDevice set to true");
            }
            return internalSendPriorityData(pstrData, puiTimeout);
        }

        /// <summary>
        /// The core internal send command for the Priority messages.  All other functions call this method.
        /// </summary>
        /// <param name="pbyteData">[input]  A binary data type from ledcomlib.dll</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        internal LECResponse internalSendPriorityData(byte[] pbyteData, uint puiTimeout)
        {
            try
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - Start");
                // Empty payloads count as success without touching the socket.
                if ((pbyteData == null) || (pbyteData.Length == 0))
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - No data");
                    return LECResponse.OK;
                }

                ActionData oAct = new ActionData();
                oAct.ActionContent = pbyteData;

                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - sendData");
                LECResponse uiResult = sendData(this.tcpPriorityChannel, this.tcpPriorityStream, (uint)AtType.ACTION_DATA, oAct.ToBytes(), puiTimeout);
                // An IO error on the priority channel stops the keep-alive thread and drops it. It
                // is not restarted by this class until the next login creates a new one.
                if (uiResult == LECResponse.COMMAND_IO_ERROR)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - SocketException");
                    if (m_oAliveThread != null)
                    {
                        m_oAliveThread.StopThread();
                        m_oAliveThread = null;
                    }
                }
                if (uiResult == LECResponse.NOT_AVAILABLE)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - NotAvailable");
                    // Reconnects to port + 1, the same offset that login uses for the priority
                    // channel, then retries the send once.
                    if (TryConnect(ref this.tcpPriorityChannel, ref this.tcpPriorityStream, this.LocalIPAddress, this.RemoteIPAddress, this.RemoteIPPort + 1))
                    {
                        Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - sendData retry");
                        uiResult = sendData(this.tcpPriorityChannel, this.tcpPriorityStream, (uint)AtType.ACTION_DATA, oAct.ToBytes(), puiTimeout);
                    }
                }
                // The 4-byte acknowledgement is read only when a reconfigure abort set
                // WaitingFor9001FromDevice. Other priority messages return without reading from
                // the socket.
                if ((uiResult == LECResponse.OK) && WaitingFor9001FromDevice)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - Waiting for ACK");
                    uiResult = receiveAck(this.tcpPriorityChannel, this.tcpPriorityStream, puiTimeout);
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - ACK received");
                }
                // On a reconfigure abort the same action bytes are sent a second time on the data
                // channel, after the priority channel has been acknowledged. The retry happens
                // only for NOT_AVAILABLE: after an IO error the channel is reconnected but nothing
                // is resent. The result of this send does not change uiResult.
                if ((uiResult == LECResponse.OK) && WaitingFor9001FromDevice)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - Send EndOfData marker");
                    LECResponse uiEndOfDataResult = sendData(this.tcpDataChannel, this.tcpDataStream, (uint)AtType.ACTION_DATA, oAct.ToBytes(), puiTimeout);
                    if ((uiEndOfDataResult == LECResponse.COMMAND_IO_ERROR) || (uiEndOfDataResult == LECResponse.NOT_AVAILABLE))
                    {
                        Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - SocketException/NotAvailable");
                        if (TryConnect(ref this.tcpDataChannel, ref this.tcpDataStream, this.LocalIPAddress, this.RemoteIPAddress, this.RemoteIPPort) && (uiEndOfDataResult == LECResponse.NOT_AVAILABLE))
                        {
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::internalSendPriorityData - Send EndOfData marker retry");
                            uiEndOfDataResult = sendData(this.tcpDataChannel, this.tcpDataStream, (uint)AtType.ACTION_DATA, oAct.ToBytes(), puiTimeout);
                        }
                    }
                }
                if ((uiResult == LECResponse.OK) && WaitingFor9001FromDevice)
                {
                    int iStart = Environment.TickCount;
                    // Polls every 10 ms for up to 10000 ms (10 s) for the event thread to flag the
                    // reconfiguration class response. On timeout the loop just ends, and the flags
                    // below are still cleared, so the result stays the send or ack result, not a
                    // timeout error. Environment.TickCount differences stay correct across
                    // wraparound because the subtraction is done in int arithmetic.
                    while (!deviceSent9001 && ((Environment.TickCount - iStart) < 10000))
                    {
                        System.Threading.Thread.Sleep(10);
                    };
                    // Both flags are reset whether or not the device answered, so a late response
                    // cannot leave the session stuck reporting CONTROLLER_BUSY.
                    deviceSent9001 = false;
                    WaitingFor9001FromDevice = false;
                }
                return uiResult;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::internalSendPriorityData - EXCEPTION - " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// The standard send function called by all internal data transmission commands.
        /// </summary>
        /// <param name="poTcp">[input]  An initialized TCP channel class instance.</param>
        /// <param name="poNet">[input]  An initialized TCP channel stream class instance.</param>
        /// <param name="puiOpcode">[input]  A pre-defined packet opcode.</param>
        /// <param name="pbytePacketData">[input]  An array of binary data built from a data type in ledcomlib.dll.</param>
        /// <param name="puiTimeout">[input]  The number of seconds to wait for a response from the device.  0 is infinity.</param>
        /// <returns>LECResponse value.</returns>
        private LECResponse sendData(TcpClient poTcp, NetworkStream poNet, uint puiOpcode, byte[] pbytePacketData, uint puiTimeout)
        {
            try
            {
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Start");

                // This variable is not read by the send logic.
                int threadCnt = m_threadCnt - 1;    // used for debugging small num of threads

                if ((pbytePacketData == null) || (pbytePacketData.Length == 0))
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - No data to send");
                    return LECResponse.OK;
                }

                // Only data channel writes are serialized, and the mutex is static, so all Session
                // instances share it. Priority writes never take it.
                if (poNet == this.tcpDataStream)
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Waiting for MUTEX");
                    // The wait gives up after 10 s but its result is ignored, so the write goes
                    // ahead without the mutex. The release calls below then run on a mutex this
                    // thread may not own, which throws; the outer catch would run its own release
                    // again.
                    dataChannelMutex.WaitOne(10000);
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Got MUTEX");
                }

                TransmitPacket transmitPacket = new TransmitPacket();
                // The packet address fields are fixed to loopback. Only the opcode and the data
                // vary per call.
                transmitPacket.Address = IPAddress.Parse("127.0.0.1");
                transmitPacket.RequestAddress = IPAddress.Parse("127.0.0.1");
                transmitPacket.Opcode = puiOpcode;

                if ((poTcp != null) && (poNet != null))
                {
                    try
                    {
                        int iBytesRemaining = pbytePacketData.Length;
                        int iOffsetInPacket = 0;

                        while (iBytesRemaining > 0)
                        {
                            // The payload is split into chunks of at most 32760 bytes, each
                            // wrapped in its own TransmitPacket with the same opcode. For example,
                            // 70000 bytes go out as 32760 + 32760 + 4480.
                            const int iTransmitPayloadSize = 32760;

                            if (iBytesRemaining <= iTransmitPayloadSize)
                            {
                                transmitPacket.DataSize = (uint)iBytesRemaining;
                                transmitPacket.Data = new byte[transmitPacket.DataSize];
                                System.Buffer.BlockCopy(pbytePacketData, iOffsetInPacket, transmitPacket.Data, 0, (int)transmitPacket.DataSize);
                                iBytesRemaining = 0;
                            }
                            else
                            {
                                transmitPacket.DataSize = (uint)iTransmitPayloadSize;
                                transmitPacket.Data = new byte[transmitPacket.DataSize];
                                System.Buffer.BlockCopy(pbytePacketData, iOffsetInPacket, transmitPacket.Data, 0, (int)transmitPacket.DataSize);
                                iBytesRemaining = iBytesRemaining - iTransmitPayloadSize;
                                iOffsetInPacket = iOffsetInPacket + iTransmitPayloadSize;
                            }

                            byte[] pbytePacket = transmitPacket.ToBytes();

                            // The write timeout is always set on the data stream, even when poNet
                            // is the priority stream, so the data stream must not be null here.
                            this.tcpDataStream.WriteTimeout = -1;
                            if (poNet.CanWrite)
                            {
                                poNet.Write(pbytePacket, 0, pbytePacket.Length);
                            }
                            else
                            {
                                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData1 - poNet.CanWrite == false");
                                if (poNet == this.tcpDataStream)
                                {
                                    dataChannelMutex.ReleaseMutex();
                                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Released MUTEX");
                                }
                                return LECResponse.NOT_AVAILABLE;
                            }

                            // A 1 ms pause between chunks paces the writes to the device.
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    catch (Exception ex)
                    {
                        string strDebug = ex.Message + threadCnt.ToString();

                        Logging.Instance.Log(LoggingFlag.Normal, "LECSession::sendData - EXCEPTION - " + ex.Message);
                        if (poNet == this.tcpDataStream)
                        {
                            dataChannelMutex.ReleaseMutex();
                            Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Released MUTEX");
                        }
                        return LECResponse.COMMAND_IO_ERROR;
                    }
                }
                else
                {
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - No connection on client side");
                    if (poNet == this.tcpDataStream)
                    {
                        dataChannelMutex.ReleaseMutex();
                        Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Released MUTEX");
                    }
                    return LECResponse.NOT_AVAILABLE;
                }

                if (poNet == this.tcpDataStream)
                {
                    dataChannelMutex.ReleaseMutex();
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Released MUTEX");
                }
                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Complete");
                return LECResponse.OK;
            }
            catch (Exception e)
            {
                if (poNet == this.tcpDataStream)
                {
                    dataChannelMutex.ReleaseMutex();
                    Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::sendData - Released MUTEX");
                }
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession:sendData2 - Exception : " + e.Message);
                return LECResponse.INTERNAL_ERROR;
            }

        }

        private LECResponse receiveAck(TcpClient poTcp, NetworkStream poNet, uint puiTimeout)
        {
            if ((poTcp != null) && (poNet != null))
            {
                try
                {
                    if (poNet.CanRead)
                    {
                        // Only the 4-byte header is read, until all 4 bytes have arrived. A 0
                        // puiTimeout does not bound this read.
                        byte[] pbyteData = new byte[4];               // Receive Only Actual Header Size (w/o any data).
                        int iPrevTimeout = poNet.ReadTimeout;
                        poNet.ReadTimeout = (puiTimeout > 0) ? (int)Math.Min((ulong)puiTimeout * 1000UL, (ulong)int.MaxValue) : System.Threading.Timeout.Infinite;
                        try
                        {
                            int iRead = 0;
                            while (iRead < pbyteData.Length)
                            {
                                int iCount = poNet.Read(pbyteData, iRead, pbyteData.Length - iRead);
                                if (iCount <= 0)
                                {
                                    return LECResponse.COMMAND_IO_ERROR;
                                }
                                iRead += iCount;
                            }
                        }
                        finally
                        {
                            poNet.ReadTimeout = iPrevTimeout;
                        }
                    }
                    else
                    {
                        return LECResponse.NOT_AVAILABLE;
                    }
                }
                catch (Exception e)
                {
                    Logging.Instance.Log(LoggingFlag.Normal, "LECSession::receiveAck - EXCEPTION - " + e.Message);
                    return LECResponse.COMMAND_IO_ERROR;
                }
            }
            else
            {
                return LECResponse.NOT_AVAILABLE;
            }
            return LECResponse.OK;
        }

        bool TryConnect(
            ref TcpClient poTcp,
            ref NetworkStream poNet,
            string localAddress,
            string remoteAddress,
            int remotePort)
        {
            // poNet and poTcp are ref parameters, so closing them here replaces the session's own
            // fields as well.
            if (poNet != null)
            {
                poNet.Close();
                poNet = null;
            }

            if (poTcp != null)
            {
                poTcp.Close();
                poTcp = null;
            }

            try
            {
                IPEndPoint localEP;
                // This checks the localIPAddress field, not the localAddress parameter. Callers
                // pass LocalIPAddress, so the two agree.
                if ((localIPAddress == "0.0.0.0") || (localIPAddress == ""))
                {
                    localEP = new IPEndPoint(IPAddress.Any, 0);
                }
                else
                {
                    localEP = new IPEndPoint(IPAddress.Parse(localIPAddress), 0);
                }

                poTcp = new TcpClient(localEP);
                poTcp.Connect(remoteAddress, remotePort);
                LingerOption opt = new System.Net.Sockets.LingerOption(false, 1);
                poTcp.LingerState = opt;
                // Sockets made by login do not set NoDelay. Only sockets reconnected here disable
                // Nagle buffering.
                poTcp.NoDelay = true;
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::TryConnect1 - EXCEPTION - " + e.Message);
                return false;
            }

            try
            {
                poNet = poTcp.GetStream();
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::TryConnect2 - EXCEPTION - " + e.Message);
                poTcp.Close();
                poTcp = null;
                return false;
            }
            return true;
        }

        private bool PromptConnectRetry(ref string pstrHost, ref int piPort, ref string pstrUser, ref string pstrPass, ArrayList plstHostNames)
        {
            string strMessage = "Connection failed.  Validate information and click Connect.";
            pstrUser = "";
            pstrPass = "";
            return PromptConnectComplete(ref pstrHost, ref piPort, ref pstrUser, ref pstrPass, plstHostNames, strMessage);
        }

        private bool PromptConnectComplete(ref string pstrHost, ref int piPort, ref string pstrUser, ref string pstrPass, ArrayList plstHostNames)
        {
            return PromptConnectComplete(ref pstrHost, ref piPort, ref pstrUser, ref pstrPass, plstHostNames, "");
        }

        private bool PromptConnectComplete(ref string pstrHost, ref int piPort, ref string pstrUser, ref string pstrPass, ArrayList plstHostNames, string pstrMessage)
        {
            return true;
        }


        void EventHandler_OnEventNotify(uint puiPayloadHigh, uint puiPayloadLow)
        {
            try
            {
                if (this.messageEvent != null)
                {
                    // The low 16 bits of the high payload word carry the raw opcode and the upper
                    // 16 bits carry the message class. For example, 0x23290005 gives opcode 0x0005
                    // and class 0x2329.
                    int iOpcodeRaw = (int)(puiPayloadHigh & 0x0000FFFF);
                    LECOpcodes responseOpcode = fpgacontrol.ToServerOpcode(iOpcodeRaw);
                    if ((int)LECOpcodes.LEC_SET_FIXED_DATA == (int)responseOpcode)
                    {
                        // The class is only compared when the opcode maps to LEC_SET_FIXED_DATA,
                        // so the same class value under another opcode never counts as the
                        // reconfiguration response.
                        int iPayloadPostMsgClass = (int)((puiPayloadHigh >> 16) & 0x0000FFFF);
                        if ((iPayloadPostMsgClass >= (int)ResponseMsgClasses.RESPONSE_MSG_CLASS_OUTOFRANGE_MIN)
                        && (iPayloadPostMsgClass <= (int)ResponseMsgClasses.RESPONSE_MSG_CLASS_OUTOFRANGE_MAX)
                        )
                        {
                            if ((int)ResponseMsgClasses.RESPONSE_MSG_CLASS_RECONFIGURATION == iPayloadPostMsgClass)
                            {
                                // This only sets the flag that the polling loop in
                                // internalSendPriorityData watches. WaitingFor9001FromDevice
                                // itself is cleared there, not here, even though the log text says
                                // otherwise.
                                this.deviceSent9001 = true;
                                Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECSession::EventHandler_OnEventNotify - WaitingFor9001FromDevice set to false");
                            }
                        }
                    }

                    // Subscribers get every event, including the one that set the flag above.
                    // Nothing at all is processed, including the flag, when no handler is attached
                    // to messageEvent.
                    this.messageEvent.Invoke(puiPayloadHigh, puiPayloadLow);
                }
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::EventHandler_OnEventNotify - EXCEPTION - " + e.Message);
                string dbgstr = (e.StackTrace).ToString();
            }
        }

        void EventHandler_OnDataNotify(uint puiPayloadHigh, uint puiPayloadLow, string pstrData)
        {
            try
            {
                if (this.dataEvent != null)
                {
                    this.dataEvent.Invoke(puiPayloadHigh, puiPayloadLow, pstrData);
                }
            }
            catch (Exception e)
            {
                Logging.Instance.Log(LoggingFlag.Normal, "LECSession::EventHandler_OnDataNotify - EXCEPTION - " + e.Message);
                string dbgstr = (e.StackTrace).ToString();
            }
        }

        void AliveHandler_OnConnectionNotify(string pstrName, bool pbConnected)
        {
            // Clearing the alive thread first keeps logout's Dispose from stopping the thread that
            // is raising this notification.
            if (!pbConnected && this.SessionActive)
            {
                this.m_oAliveThread = null;
                this.logoutSession(0);
            }
            if (connectionEvent != null)
            {
                this.connectionEvent.Invoke(pstrName, pbConnected);
            }
        }

        private void SendConfigEvent(int nodeIndex, int configType, bool startEvent, bool downloadConfig)
        {
            if (this.messageEvent == null)
            {
                return;
            }

            // Types with no case, such as ROUTE_DATA_TO_EGM, still raise an event, with
            // EVENT_TYPE_NONE in the upper half.
            uint uiOpcode = (uint)ACKTypes.EVENT_TYPE_NONE;

            if (startEvent)
            {
                switch (configType)
                {
                    case (int)AtType.ROUTE_DATA_TO_EGM: break;
                    case (int)AtType.FILE_OPERATIONS: break;
                    case (int)AtType.LENS_CONFIGURATION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_FIXED_DATA_SETUP_BEGIN;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_FIXED_DATA_DOWNLOAD_BEGIN;
                        }
                        break;
                    case (int)AtType.CORRECTION_TABLE:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_CORRECTION_TABLE_SETUP_BEGIN;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_CORRECTION_TABLE_DOWNLOAD_BEGIN;
                        }
                        break;
                    case (int)AtType.LASER_CONFIGURAION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_LASER_SETUP_BEGIN;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_LASER_DOWNLOAD_BEGIN;
                        }
                        break;
                    case (int)AtType.PERFORMACE_MATRIX:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_PERFORMANCE_MATRIX_SETUP_BEGIN;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_PERFORMANCE_MATRIX_DOWNLOAD_BEGIN;
                        }
                        break;
                    case (int)AtType.CONTROL_CONFIGURATION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_CONFIG_SETUP_BEGIN;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_CONFIG_DOWNLOAD_BEGIN;
                        }
                        break;
                    default: break;
                }
            }
            else
            {
                switch (configType)
                {
                    case (int)AtType.LENS_CONFIGURATION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_FIXED_DATA_SETUP_END;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_FIXED_DATA_DOWNLOAD_END;
                        }
                        break;
                    case (int)AtType.CORRECTION_TABLE:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_CORRECTION_TABLE_SETUP_END;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_CORRECTION_TABLE_DOWNLOAD_END;
                        }
                        break;
                    case (int)AtType.LASER_CONFIGURAION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_LASER_SETUP_END;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_LASER_DOWNLOAD_END;
                        }
                        break;
                    case (int)AtType.PERFORMACE_MATRIX:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_PERFORMANCE_MATRIX_SETUP_END;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_PERFORMANCE_MATRIX_DOWNLOAD_END;
                        }
                        break;
                    case (int)AtType.CONTROL_CONFIGURATION:
                        uiOpcode = (uint)ACKTypes.EVENT_TYPE_CONFIG_SETUP_END;
                        if (downloadConfig)
                        {
                            uiOpcode = (uint)ACKTypes.EVENT_TYPE_CONFIG_DOWNLOAD_END;
                        }
                        break;
                    default: break;
                }
            }
            // The ACK type sits in the upper 16 bits and the fixed 0x5040 marker in the lower 16
            // bits. For example, opcode 3 gives 0x00035040.
            uint uiCode = (uiOpcode << 16) + (uint)ACKTypes.EVENT_ACK_0x5040;
            this.messageEvent.Invoke(uiCode, 0);
        }
    }
}
#endregion
