/*
 * Holds one marking node's configuration data and drives its job traffic over a Session. The Load
 * methods fill the control, laser, lens and correction-table objects, mostly by setting defaults
 * and then reading a file. Job data moves in a fixed order: AddBeginJobToCache clears the cache
 * and queues begin-job bytes, AddObjToJobCache splits the current Job's commands into stream
 * buffers, and AddEndJobToCache queues end-job bytes and sends everything. SendJobData is the one
 * place that writes cached buffers to the session and empties the cache. TerminateJob, Adjust and
 * ApplyTableTransforms use the session's priority path, and session messages are decoded and
 * passed to a native event callback.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Collections;
using System.Globalization;
using System.Text;
using System.IO;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Object for sending commands to BelvevoServer Object
    /// </summary>
    public sealed class LECNode {
        /// <summary>
        /// Native entry point that hands events to the applet; each call here passes EventCallback
        /// as the target, an opcode and three integer data values.
        /// </summary>
        [DllImport("leccbp.dll")]
        private static extern int CallEvent(IntPtr appletProc, int iOpcode, int iData1, int iData2, int iData3);

        /// <summary>
        /// The configuration objects start as fresh instances, so the properties return null only
        /// if a caller assigns null through a setter.
        /// </summary>
        private ControlConfigData m_oConfig = new ControlConfigData();
        private LaserConfigData m_oLaser = new LaserConfigData();
        private LensConfigData m_oLens = new LensConfigData();
        private CorrTableData m_oCorrectionTable = new CorrTableData();
        private PerformanceMatrixData m_oPerformanceData = new PerformanceMatrixData();
        /// <summary>
        /// Read and written only under lock(this) through JobTerminated; the setter also clears
        /// m_BeginJobCalled.
        /// </summary>
        private bool m_bJobTerminated;
        /// <summary>
        /// Backing field for JobStarted: set true by AddBeginJobToCache and false by TerminateJob.
        /// </summary>
        private bool m_bJobStarted;
        /// <summary>
        /// True once AddBeginJobToCache has queued begin-job bytes; cleared by AddEndJobToCache and
        /// by any write to JobTerminated.
        /// </summary>
        private bool m_BeginJobCalled;

        private Session m_oMarkSession;
        private IntPtr m_pEventCallback = IntPtr.Zero;
        /// <summary>
        /// Marks cached data as belonging to an abort/retry; AddBeginJobToCache and
        /// AddObjToJobCache set it, and SendJobData resets it to false after a send pass.
        /// </summary>
        private bool m_bJobCacheAbortRetry;

        public LECNode()
        {
            // MarkSession has no setter, so this one session stays in place and the handler
            // attached below keeps receiving its messages.
            m_oMarkSession = new Session();
            // hook up the event handling callback
            m_oMarkSession.OnMessageEvent += new MessageEventHandler(MarkSession_OnMessageEvent);
            // The field initializer sets m_oJob to null before this body runs, so this assignment
            // is what Job returns from then on.
            m_oJob = new AtJob();
        }
        
        public  ControlConfigData  Configuration
        {
            get
            {
                return m_oConfig;
            }
            set
            {
                m_oConfig = value;
            }
        }

        public  LaserConfigData  Laser
        {
            get
            {
                return m_oLaser;
            }
            set
            {
                m_oLaser = value;
            }
        }

        public  LensConfigData  Lens
        {
            get
            {
                return m_oLens;
            }
            set
            {
                m_oLens = value;
            }
        }

        public  CorrTableData  CorrectionTable
        {
            get
            {
                return m_oCorrectionTable;
            }
            set
            {
                m_oCorrectionTable = value;
            }
        }

        public  PerformanceMatrixData  PerformanceData
        {
            get
            {
                return m_oPerformanceData;
            }
            set
            {
                m_oPerformanceData = value;
            }
        }

        /// <summary>
        /// Both accessors take lock(this); writing any value also clears BeginJobCalled.
        /// </summary>
        public bool JobTerminated
        {
            get
            {
                lock (this)
                {
                return m_bJobTerminated;
                }
            }
            set
            {
                lock (this)
                {
                    m_bJobTerminated = value;
                    m_BeginJobCalled = false;
                }
            }
        }

        public Session MarkSession
        {
            get
            {
                return m_oMarkSession;
            }
        }

        private AtJob m_oJob = null;
        public AtJob Job
        {
            get
            {
                return m_oJob;
            }
        }

        /// <summary>
        /// Passed to CallEvent as the applet procedure for every event this node raises; it is
        /// IntPtr.Zero until a caller sets it.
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
        /// Reads lens gains, offsets and rotation from the "Correction file 0" section of an INI
        /// file into Lens, and returns true whatever was found.
        /// </summary>
        public bool LoadLensConfiguration(string pstrFileName)
        {
            // A fixed en-US culture without user overrides, so "1.25" parses as 1.25 even where
            // the machine's culture uses a comma as the decimal separator.
            CultureInfo en = new CultureInfo("en-US",false);

            // Any non-zero calibrateflag value, such as 2, counts as true.
            this.Lens.CalibrateFlag = (IniFile.GetPrivateProfileInt("Correction file 0", "calibrateflag", 0, pstrFileName) == 0 ? false : true);


            System.Text.StringBuilder pXGain = new System.Text.StringBuilder();
            // Gains default to the text "1.0"; a zero status leaves the current gain untouched,
            // otherwise the text is parsed and Convert.ToSingle throws if it is not a number.
            int status = IniFile.GetPrivateProfileString("Correction file 0", "xgain0", "1.0", pXGain, 260, pstrFileName);
            if (status != 0) this.Lens.Table1XGain = Convert.ToSingle(pXGain.ToString(),en);

            System.Text.StringBuilder pYGain = new System.Text.StringBuilder();
            status = IniFile.GetPrivateProfileString("Correction file 0", "ygain0", "1.0", pYGain, 260, pstrFileName);
            if (status != 0) this.Lens.Table1YGain = Convert.ToSingle(pYGain.ToString(),en);

            // The vp-prefixed keys feed the second table's gains and offsets, the plain keys the
            // first table's.
            System.Text.StringBuilder pVPXGain = new System.Text.StringBuilder();
            status = IniFile.GetPrivateProfileString("Correction file 0", "vpxgain0", "1.0", pVPXGain, 260, pstrFileName);
            if (status != 0) this.Lens.Table2XGain = Convert.ToSingle(pVPXGain.ToString(),en);

            System.Text.StringBuilder pVPYGain = new System.Text.StringBuilder();
            status = IniFile.GetPrivateProfileString("Correction file 0", "vpygain0", "1.0", pVPYGain, 260, pstrFileName);
            if (status != 0) this.Lens.Table2YGain = Convert.ToSingle(pVPYGain.ToString(),en);

            // Offsets are read as int and narrowed to short in an unchecked cast, so a value of
            // 40000 is stored as -25536.
            this.Lens.Table1XOffset = (short)(IniFile.GetPrivateProfileInt("Correction file 0", "xoffset0", 0, pstrFileName));
            this.Lens.Table1YOffset = (short)(IniFile.GetPrivateProfileInt("Correction file 0", "yoffset0", 0, pstrFileName));
            this.Lens.Table2XOffset = (short)(IniFile.GetPrivateProfileInt("Correction file 0", "vpxoffset0", 0, pstrFileName));
            this.Lens.Table2YOffset = (short)(IniFile.GetPrivateProfileInt("Correction file 0", "vpyoffset0", 0, pstrFileName));

            System.Text.StringBuilder pAngle = new System.Text.StringBuilder();
            // fine0 is read as text with an empty default; when it yields text both tables get
            // that angle, otherwise both get the integer angle0 value, 0 if absent.
            status = IniFile.GetPrivateProfileString("Correction file 0", "fine0", "", pAngle, 260, pstrFileName);
            if (status != 0) this.Lens.Table1Rotation = this.Lens.Table2Rotation = Convert.ToSingle(pAngle.ToString(),en);
            else this.Lens.Table1Rotation = this.Lens.Table2Rotation = Convert.ToSingle(IniFile.GetPrivateProfileInt("Correction file 0", "angle0", 0, pstrFileName),en);



            return true;
        }

        /// <summary>
        /// Returns true once Lens.FromFile returns.
        /// </summary>
        public bool LoadLensCorrection(string pstrFileName)
        {
            this.Lens.FromFile(pstrFileName);
            return true;
        }

        /// <summary>
        /// The manager first identifies the file format: an unrecognised file returns false and
        /// leaves CorrectionTable as it was, a recognised one is imported and replaces it.
        /// </summary>
        public bool LoadCorrectionTable(string pstrFileName)
        {
            CorrTableMgr CorrTableManager = new CorrTableMgr();
            CorrTable Table = CorrTableManager.Identify(pstrFileName);
            if (Table == null) return false;
            CorrectionTable = CorrTableManager.Import(Table.FileIdentify, pstrFileName);
            return true;
        }

        /// <summary>
        /// Sets defaults for the four correction file names, the laser file and the MOTF settings,
        /// then Configuration.FromFile reads the file over them; returns true whenever FromFile
        /// returns.
        /// </summary>
        public bool LoadControlConfiguration(string pstrFileName)
        {
            Configuration.CorrFile1 = "No Correction";
            Configuration.CorrFile2 = "No Correction";
            Configuration.CorrFile3 = "No Correction";
            Configuration.CorrFile4 = "No Correction";
            Configuration.LaserFile = "laser00.cfg";
            Configuration.MotfCapable = true;
            Configuration.MotfEncoderCal = 1.0f;
            Configuration.MotfMode = 0;
            Configuration.MotfDirection = 0;
            Configuration.MotfXCircleCenter = 0.0f;
            Configuration.MotfYCircleCenter = 0.0f;

            Configuration.FromFile(pstrFileName);
            return true;
        }

        /// <summary>
        /// Resets every laser setting to a default before the file is read; returns true whenever
        /// FromFile returns.
        /// </summary>
        public bool LoadLaserConfiguration(string pstrFileName)
        {
            this.Laser.LaserName = "Default Laser";
            this.Laser.EightBitName = "Waveform Mode";
            this.Laser.LaserType = 1;
            this.Laser.LaserPowerMap = 0;
            this.Laser.Analog2 = 0;
            this.Laser.MinFrequency = 0.02f;
            this.Laser.MaxFrequency = 250.000f;
            this.Laser.MinWatts = 0.0f;
            this.Laser.MaxWatts = 70.0f;
            this.Laser.MinPulseWidth = 2.0f;
            this.Laser.MaxPulseWidth = 50000.0f;
            this.Laser.MinBits = 1;
            this.Laser.MaxBits = 100;
            this.Laser.InitBits = 1;
            this.Laser.MinVolts = 0.0f;
            this.Laser.MaxVolts = 10.0f;
            this.Laser.ExtPwrCtrl = false;
            this.Laser.VisiblePointer = false;
            this.Laser.FpsPosition = 30;
            this.Laser.FpsWidth = 0;
            this.Laser.TickleWidth = 1;
            this.Laser.MinDutyCycle = 0;
            this.Laser.MaxDutyCycle = 100;
            this.Laser.LaserPowerDelay = 0;
            this.Laser.FixedPower = true;
            this.Laser.FixedFreq = true;
            this.Laser.FixedPW = true;
            this.Laser.WattsFlag = false;
            this.Laser.InitLaser = false;
            this.Laser.InitType = 0;
            this.Laser.LineEnd = "";
            this.Laser.Delimiter = "";
            this.Laser.BaudRate = 0;

            // Every init and deinit entry is pointed at this same one-byte array holding zero, so
            // both lists keep their counts with placeholder contents.
            byte[] bytes = new byte[1];
            bytes[0] = 0;
            for (int i = 0; i < this.Laser.InitStrings.Count; i++)
            {
                this.Laser.InitStrings[i] = bytes;
            }
            for (int i = 0; i < this.Laser.DeinitStrings.Count; i++)
            {
                this.Laser.DeinitStrings[i] = bytes;
            }

            this.Laser.InterlockTxtFile = "";
            // Identity mapping: entry i holds i, so entry 5 reads 5 unless the file sets it.
            for (int i = 0; i < this.Laser.CorrTable.Count; i ++)
            {
                this.Laser.CorrTable[i] = i;
            }

            this.Laser.FromFile(pstrFileName);
            return true;
        }

        // Whether the job is started
        private bool JobStarted
        {
            get
            {
                return m_bJobStarted;
            }
            set
            {
                lock (this)
                {
                    m_bJobStarted = value;
                }
            }
        }

        /// <summary>
        /// Encoded byte buffers waiting to be sent; each entry becomes one sendStreamData call, in
        /// the order added.
        /// </summary>
        private ArrayList m_lstJobCache = new ArrayList();
        /// <summary>
        /// A negative value means the registry has not been consulted yet; JobCacheThreshold fills
        /// it on first read.
        /// </summary>
        private int m_iJobCacheThreshold = -1;
        private int JobCacheThreshold
        {
            get
            {
                // The current-user hive is checked first, then the local-machine hive under the
                // same key path.
                if (m_iJobCacheThreshold < 0)
                {
                    bool threshold_found = false;
                    string strKey = @"SOFTWARE\Seltanor Technologies\WinLaseServer\Belvevoer";
                    string strValue = @"CacheThreshold";
                    Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                    if ( reg != null )
                    {
                        object v = reg.GetValue(strValue);
                        if ( v != null )
                        {
                            threshold_found = true;
                            m_iJobCacheThreshold = Convert.ToInt32(v);
                        }
                    }

                    if (!threshold_found)
                    {
                        // The 1024 default applies only when the local-machine key exists without
                        // the value; if neither hive has the key, the field stays negative and the
                        // lookup repeats on the next read.
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey);
                        if ( reg != null )
                        {
                            object v = reg.GetValue(strValue);
                            if ( v != null )
                            {
                                m_iJobCacheThreshold = Convert.ToInt32(v);
                            }
                            else
                            {
                                m_iJobCacheThreshold = 1024;	// 1k default
                            }
                        }
                    }
                }
                return m_iJobCacheThreshold;
            }
        }

        /// <summary>
        /// Used by the BeginJob, AddObjToJobCache and EndJob functions to send
        /// the cached job data to the board.
        /// </summary>
        private LECResponse SendJobData()
        {
            Logging.Instance.Log (LoggingFlag.LogFlag_Detail, "LECNode::SendJobData - Start");
            // j records how far the method got so the exception log shows the stage: 0 while
            // sending, 1 or 2 after the loop.
            int j = 0;
            LECResponse res;
            try
            {
                res = LECResponse.WL_NO_ERROR;
                // cycle through each cached command buffer and send it to the board
                foreach (byte[] arCmdsBuffer in m_lstJobCache)
                {
                    Logging.Instance.Log (LoggingFlag.LogFlag_Detail,
                        "LECNode::SendJobData bytes to stream: " + arCmdsBuffer.Length);
                    // Buffers go out in cache order; the first non-success result stops the loop
                    // and becomes the return value.
                    res = MarkSession.sendStreamData(arCmdsBuffer);
                    if (res != LECResponse.WL_NO_ERROR)
                    {
                        Logging.Instance.Log (LoggingFlag.LogFlag_Detail,
                            "LECNode::SendJobData - Break with code: " + res);
                        break;  // error
                    }
                    System.Threading.Thread.Sleep(1);
                }
            
                j = 1;
                // After the loop the abort/retry flag is reset and the cache emptied even when a
                // send failed, so unsent buffers are discarded and the next job starts from an
                // empty cache.
                m_bJobCacheAbortRetry = false;
            
                j = 2;
                m_lstJobCache.Clear();
                Logging.Instance.Log (LoggingFlag.LogFlag_Detail,
                    "LECNode::SendJobData - Complete with code: " + res);
                return res;
            }
            catch(System.Exception e)
            {
            // An exception skips the clearing above, leaving the cache as it was, and is reported
            // as WL_SERVER_INTERNAL_ERROR.
            string strException = "LECNode:SendJobData at position " + Convert.ToString(j) + ": ";
                Logging.Instance.Log(LoggingFlag.lf_Always, strException + e.Message);
            return LECResponse.WL_SERVER_INTERNAL_ERROR;
            }
        }

        public bool BeginJobCalled
        {
            get
            {
            return m_BeginJobCalled;
            }
        }

        /// <summary>
        /// Adds a dummy marker session object to the cache so that the
        /// board will be prepared for a new job.
        /// </summary>
    public void AddBeginJobToCache(bool pbAbortingRetry, bool sendImmediately)
    {
            // reset in case the user hit STOP last time
            JobStarted = true;
            // Clearing drops anything still cached from an earlier job, so the begin-job buffer
            // queued below is always first in the cache.
            m_lstJobCache.Clear();
            m_bJobCacheAbortRetry = false;

            if (!JobStarted)
        {
            return;
        }

        // let the board know if this job is starting up for a retry/abort
            m_bJobCacheAbortRetry = pbAbortingRetry;
            // All begin-job commands are encoded into one buffer.
            m_lstJobCache.Add(Job.ToBytes(Job.ToBeginJobCommands()));
            m_BeginJobCalled = true;

            // With sendImmediately false the begin-job buffer waits in the cache and goes out with
            // the first flushed object or with the end job.
            if (sendImmediately)
        {
                SendJobData();
            }
        }
        
        /// <summary>
        /// Adds an object to the object marking queue. If necessary, it instructs the
        /// board to use all the objects in the queue to perform marking.
        /// </summary>
        public LECResponse AddObjToJobCache(bool noBeginJobRequired, bool lastObject, bool sendImmediately, int pbAbortingRetryState)
        {
            // i counts completed stages, so the position in the exception log names the stage that
            // threw.
            int i = 0;
            
            // State 0 clears the abort/retry flag, 1 sets it, and any other value such as 2 leaves
            // it as it was.
            try
            {
                // let the board know if this object is for a setup/retry/abort write
                if (pbAbortingRetryState == 0) m_bJobCacheAbortRetry = false;
                else if (pbAbortingRetryState == 1) m_bJobCacheAbortRetry = true;

                i++;

                // Unless the caller waives the check, objects arriving while no job is started are
                // dropped with a success code, so after TerminateJob late objects are ignored.
                if (! (noBeginJobRequired || JobStarted))
                {
                    return LECResponse.WL_NO_ERROR;
                }
                i++;

                // get all the commands this object requires
                ArrayList arCommands = Job.ToCommands();

                // divide up enormous object data structures into manageable chunks,
                // to be reassembled by the board as the DSPmicro will not execute
                // a job until it gets the END_JOB, so we better not have a massive
                // amount of data...
                int unsentBytes = 0;
                // Commands are packed greedily into buffers under 32760 bytes and never split:
                // sizes 20000, 15000, 10000 give a 20000-byte buffer (20000+15000 reaches the
                // limit) and then a 25000-byte one, while a single 40000-byte command still goes
                // out alone in its own buffer.
                ArrayList subJob = new ArrayList();

                foreach (AtCommand cmd in arCommands)
                {
                    // we will never break within a single command, so just divide up the job
                    // into chunks with a little extra room to accommodate whatever large CMD
                    // might come along...
                    if ((cmd.CommandSize + unsentBytes) >= (32760))	// 0x7FFC bytes max sendable
                    {
                        // execute cached commands...
                        byte[] arCmdsBuffer = Job.ToBytes(subJob);
                        m_lstJobCache.Add(arCmdsBuffer);

                        // clear out subjob for next data set
                        subJob.Clear();
                        unsentBytes = 0;

                        subJob.Add(cmd);
                        unsentBytes += cmd.CommandSize;
                    }
                    else
                    {
                        // still room to add to the subjob
                        subJob.Add(cmd);
                        unsentBytes += cmd.CommandSize;
                    }
                }

                // The final partial buffer is cached too, so every command of the object ends up
                // in m_lstJobCache.
                if (subJob.Count > 0)
                {
                    // execute cached commands...
                    byte[] arCmdsBuffer = Job.ToBytes(subJob);
                    m_lstJobCache.Add(arCmdsBuffer);

                    // clear out subjob for next data set
                    subJob.Clear();
                    unsentBytes = 0;
                }
                
                i++;

                // An immediate send flushes the whole cache, including begin-job bytes still
                // queued.
                if (sendImmediately)
                {
                    return SendJobData();
                }

                i++;

                // For the last object nothing is sent here; AddEndJobToCache appends the end job
                // and flushes everything in one pass.
                if (lastObject)
                {
                    return LECResponse.WL_NO_ERROR;
                }
                
                i++;

                // Otherwise objects keep accumulating until the Job reports a size at or above its
                // cache size, then the whole cache is flushed.
                if (Job.Size >= Job.CacheSize)
                {
                    // execute cached commands...
                    return SendJobData();
                }
                i++;
                
                return LECResponse.WL_NO_ERROR;
            }
            catch(System.Exception e)
            {
                string strException = "LECNode:AddObjToJobCache at position " + Convert.ToString(i) + ": ";
                Logging.Instance.Log(LoggingFlag.lf_Always, strException + e.Message);
                return LECResponse.WL_SERVER_INTERNAL_ERROR;
            }
        }
        
        /// <summary>
        /// Adds an end job to the end of the object cache.  If appropriate, also
        /// sends the cached commands
        /// </summary>
        public LECResponse AddEndJobToCache()
        {
            // Cleared before the JobStarted test, so BeginJobCalled is false afterwards even when
            // the job had already been terminated.
            m_BeginJobCalled = false;
            if (!JobStarted) 
            {
                return LECResponse.WL_NO_ERROR;
            }

            // End-job bytes become the last buffer, and SendJobData then sends and empties the
            // whole cache and returns its result.
            m_lstJobCache.Add(Job.ToBytes(Job.ToEndJobCommands()));

            return SendJobData();
        }

        public bool TerminateJob()
        {
            Logging.Instance.Log (LoggingFlag.LogFlag_Detail, "LECNode::TerminateJob - Start");
            // Clearing JobStarted first makes later AddObjToJobCache calls (unless
            // noBeginJobRequired) and AddEndJobToCache return without caching or sending.
            JobStarted = false;

            AtAbort abt = new AtAbort();
            abt.Reason = AbortReason.USER_ABORT;

            // The abort goes on the priority path instead of through the job cache, and the method
            // returns true regardless of the send.
            MarkSession.sendPriorityData(abt);
            Logging.Instance.Log (LoggingFlag.LogFlag_Detail, "LECNode::TerminateJob - Complete");
            return true;
        }

        public void AppAbortNotify(int nodeIndex)
        {
            // The node index travels as the third data value; the first two are zero.
            CallEvent(EventCallback, (int)AppletEventOpcode.ABORT_CANCEL, 0, 0, nodeIndex);
        }

        /// <summary>
        /// Builds one adjust packet and sends it at once on the priority path, bypassing the job
        /// cache.
        /// </summary>
        public void Adjust(int piXOffset, int piYOffset, double pdXGain, double pdYGain,
            short psMarkPeriod, short psMarkStep, AdjustType peMode)
        {
            AtAdjust generalAdjust = new AtAdjust();
            // Offsets are narrowed to short and gains to float in unchecked casts, so an offset of
            // 70000 arrives as 4464.
            generalAdjust.XOffset = (short)piXOffset;
            generalAdjust.YOffset = (short)piYOffset;
            generalAdjust.XGain = (float)pdXGain;
            generalAdjust.YGain = (float)pdYGain;
            generalAdjust.MarkPeriod = psMarkPeriod;
            generalAdjust.MarkStep = psMarkStep;
            generalAdjust.Mode = peMode;
            MarkSession.sendPriorityData(generalAdjust.ToBytes());
        }

        public void ApplyTableTransforms(int piCorrTableIndex, bool pbGain, bool pbOffset, bool pbRotate)
        {
            AtUpdateCorrInfo info = new AtUpdateCorrInfo();
            // Each true flag ORs in one transform bit; all three false gives zero, so no transform
            // is requested.
            info.ApplyTransforms = (pbGain ? UpdateCorrInfoFlag.APPLY_GAIN : 0) |
                (pbOffset ? UpdateCorrInfoFlag.APPLY_OFFSET : 0) |
                (pbRotate ? UpdateCorrInfoFlag.APPLY_ROTATION : 0);
            // Index 0 selects the active table and any other index the vector processor table,
            // while the file name below uses CorrFile2 only for index 1, so index 2 pairs the
            // vector processor table with CorrFile1.
            info.ApplyTable = (piCorrTableIndex == 0) ? TableType.ACTIVE_TABLE : TableType.VECTOR_PROCESSOR_TABLE;
            
            StringBuilder strInfo = new StringBuilder();
            // The flag settings travel as XML text in the update packet's AdditionalInfo.
            XmlSerializer serializer = new XmlSerializer(typeof(AtUpdateCorrInfo));
            TextWriter tr = new StringWriter(strInfo);
            serializer.Serialize(tr, info);
            tr.Close();
            
            AtUpdate updateDyn = new AtUpdate();
            updateDyn.FileNames.Add((piCorrTableIndex == 1) ? Configuration.CorrFile2 : Configuration.CorrFile1);
            updateDyn.AdditionalInfo = strInfo.ToString();
            
            MarkSession.sendPriorityData(updateDyn.ToBytes());
        }

        /// <summary>
        /// Decodes a session message from two 32-bit payload words and forwards it to the applet
        /// through CallEvent; opcodes other than the four tested here are ignored.
        /// </summary>
        private void MarkSession_OnMessageEvent(uint puiPayloadHigh, uint puiPayloadLow)
        {
            // The low 16 bits of the high word carry the opcode: for payloadHigh 0x00070012 the
            // opcode comes from 0x0012 and the custom response below is 7.
            LECOpcodes opcode = fpgacontrol.ToServerOpcode((int)(puiPayloadHigh & 0xFFFF));
            // The node index is looked up from the session's remote IP and is passed as the last
            // value of every callback.
            int m_iNodeIndex = APIInterfaceManager.Instance.GetNodeIndexByIP(MarkSession.RemoteIPAddress);

            if (opcode == CalriNo.LECCommonLib.LECOpcodes.SRV_CUSTOM_RESPONSE_OPCODE)
            {
                int customResponse = (int)((puiPayloadHigh >> 16) & 0xFFFF);
                // Codes in the inclusive range from OEM data to broadcast message are handled
                // first: within it, the now-marking code is reported as ABORT_CANCEL and the
                // others as a custom packet carrying the OEM id from the low half of the low word.
                if (customResponse >= (int)CustomResponse.sCUSTOM_RESPONSE_OEM_DATA
                    && customResponse <= (int)CustomResponse.sCUSTOM_RESPONSE_BROADCAST_MSG)
                {
                    if (customResponse == (int)CustomResponse.sCUSTOM_RESPONSE_NOW_MARKING)
                    {
                        CallEvent(EventCallback, (int)AppletEventOpcode.ABORT_CANCEL, 0, 0, m_iNodeIndex);
                    }
                    else
                    {
                        int oem_id = (int)(puiPayloadLow & 0xFFFF);
                        CallEvent(EventCallback, (int)AppletEventOpcode.CUSTOM_PACKET_CALLBACK, customResponse, oem_id, m_iNodeIndex);
                    }
                }
                else if (customResponse == (int)CustomResponse.sCUSTOM_ASYNC_RESPONSE_ENTRY)
                {
                    // Async entries pass the whole low word as the first data value.
                    CallEvent(EventCallback, (int)AppletEventOpcode.CUSTOM_PACKET_CALLBACK, (int)puiPayloadLow, 0, m_iNodeIndex);
                }
                else if (customResponse == (int)CustomResponse.sCUSTOM_RESPONSE_DISCARD_OEM_BROADCAST_DATA)
                {
                    CallEvent(EventCallback, (int)AppletEventOpcode.DISCARD_OEM_BROADCAST_DATA_CALLBACK, customResponse, 0, m_iNodeIndex);
                }
                else
                {
                    // Any other custom code becomes the event opcode itself, with the low word
                    // split into id (low 16 bits) and data (high 16 bits).
                    int oem_id = (int)(puiPayloadLow & 0xFFFF);
                    int oem_data = (int)((puiPayloadLow >> 16) & 0xFFFF);
                    CallEvent(EventCallback, customResponse, oem_id, oem_data, m_iNodeIndex);
                }
            }
            else if (opcode == CalriNo.LECCommonLib.LECOpcodes.PACKET_FROM_SERVER_TIMING)
            {
                // Timing and diagnostic messages split the low word the same way, so 0x00030001
                // gives type 1 and data 3.
                int timing_type = (int)(puiPayloadLow & 0xFFFF);
                int timing_data = (int)((puiPayloadLow >> 16) & 0xFFFF);
                CallEvent(EventCallback, (int)AppletEventOpcode.PACKET_FROM_SERVER_TIMING_CALLBACK, timing_type, timing_data, m_iNodeIndex);
            }
            else if (opcode == CalriNo.LECCommonLib.LECOpcodes.PACKET_FROM_SERVER_DIAGNOSTIC)
            {
                int diag_type = (int)(puiPayloadLow & 0xFFFF);
                int diag_data = (int)((puiPayloadLow >> 16) & 0xFFFF);
                CallEvent(EventCallback, (int)AppletEventOpcode.PACKET_FROM_SERVER_DIAGNOSTIC_CALLBACK, diag_type, diag_data, m_iNodeIndex);
            }
            else if (opcode == CalriNo.LECCommonLib.LECOpcodes.CMD_DECODE_FAILED_OPCODE)
            {
                // Decode failures forward both raw payload words unchanged.
                CallEvent(EventCallback, (int)AppletEventOpcode.CMD_DECODE_FAILED_OPCODE_CALLBACK, (int)puiPayloadHigh, (int)puiPayloadLow, m_iNodeIndex);
            }
        }
    }
}
