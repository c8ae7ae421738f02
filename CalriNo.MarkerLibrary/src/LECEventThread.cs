/*
 * Runs a background receiver that reads event packets from a remote controller over TCP and raises
 * them to subscribers. InitializeWorkThread binds a local address and connects. Each
 * ExecuteWorkThread call waits for data, then reads one fixed-size header followed by its data
 * block. TerminateWorkThread closes the stream and client through Dispose. The block is cut into
 * EventData records: those whose PayloadHigh low 16 bits are below 4 carry PayloadLow 32-bit
 * registers, which RegistersToXml turns into XML for OnDataNotify, and the others go to
 * OnEventNotify. InterruptWorkThread sets a flag that ends the wait for data early.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;		// for TextWriter object
// Local libraries
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;


namespace CalriNo.MarkerLibrary
{
	/// <summary>
	/// Hidden from COM. Both events are raised without a null check, so each needs a handler
	/// attached before packets arrive. Otherwise the resulting exception is caught and logged, and
	/// the pass returns false.
	/// </summary>
	[ComVisible(false)]
	class LECEventThread : BaseThread
	{
		#region    ======== Constructor/Destructors ============

		/// <summary>
		/// Only stores the endpoints; no socket is opened until InitializeWorkThread runs.
		/// </summary>
		public LECEventThread(string localAddress, string remoteAddress, int remotePort)
		{
			this.localIPAddress=localAddress;
			this.remoteIPAddress=remoteAddress;
			this.remoteIPPort=remotePort;
			this.ChildTerminateWait = 1;
		}
		#endregion

		#region    ======== Public Delegates ========

		/// <summary>
		/// The two payload words are those of one EventData record. DataNotify adds text, which is
		/// either the register XML or an ErrorNotify message.
		/// </summary>
		public delegate void EventNotify(uint puiPayloadHigh, uint puiPayloadLow);
		public delegate void DataNotify(uint puiPayloadHigh, uint puiPayloadLow, string pstrData);

		#endregion

		#region    ======== Public Events ========

		public event EventNotify OnEventNotify;
		public event DataNotify OnDataNotify;

		#endregion

		#region    ======== Protected Properties ========

		/// <summary>
		/// Set by InterruptWorkThread and polled by the wait loop in ExecuteWorkThread. That loop
		/// clears it after honouring it, so one interrupt ends exactly one wait.
		/// </summary>
		protected bool Interrupted
		{
			get {return _bInterrupted;}
			set {_bInterrupted = value;}
		}

		private string localIPAddress					= "";
		private string remoteIPAddress					= "";
		private int    remoteIPPort;

		private TcpClient tcpEventChannel				= null;
		private NetworkStream tcpEventStream			= null;

		private bool _bInterrupted						= false;
		#endregion

		#region    ======== Public Methods ========

		/// <summary>
		/// Closes the stream before the client and nulls each field, so a repeated call does
		/// nothing. Afterwards ExecuteWorkThread sees the null stream and fails its pass.
		/// </summary>
		public void Dispose()
		{
			if(null != tcpEventStream)
			{
				tcpEventStream.Close();
				tcpEventStream = null;
			}

			if(null != tcpEventChannel)
			{
				tcpEventChannel.Close();
				tcpEventChannel = null;
			}
		}

		#endregion Public Methods

		#region    ======== Private/Protected Methods ========

		/// <summary>
		/// Binds to port 0 so the system picks the local port, then connects. It disables Nagle so
		/// small event packets go out at once, and turns lingering off so Close returns
		/// immediately. Any exception, including a malformed local address from IPAddress.Parse,
		/// tears down what was opened and returns false without calling the base initializer.
		/// </summary>
		protected override bool InitializeWorkThread()
		{
			try
			{
				IPEndPoint hostEndPoint;

				if (localIPAddress == "0.0.0.0" || localIPAddress == "")
				{
					hostEndPoint = new IPEndPoint(System.Net.IPAddress.Any, 0);
				}
				else
				{
					hostEndPoint = new IPEndPoint(System.Net.IPAddress.Parse(localIPAddress), 0);
				}
				this.tcpEventChannel = new TcpClient(hostEndPoint);
				this.tcpEventChannel.Connect(this.remoteIPAddress, this.remoteIPPort);
				this.tcpEventChannel.NoDelay = true;
				LingerOption lg = new LingerOption(false, 1);
				this.tcpEventChannel.LingerState = lg;
				this.tcpEventStream = this.tcpEventChannel.GetStream();
			}
			catch (System.Exception)
			{
				Dispose();
				return false;
			}

			return base.InitializeWorkThread();
		}


		/// <summary>
		/// Handles one packet per call. True means the block was fully dispatched or the wait was
		/// interrupted; false means a connection, framing or handler problem, logged at DEBUG.
		/// </summary>
		protected override bool ExecuteWorkThread()
		{
			try
			{
				if(null == tcpEventStream)
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - tcpEventStream == null");
					return false;
				}

				if(!tcpEventStream.CanRead)
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - CanRead == false");
					return false;
				}

				// Sized to TransmitPacket.FixedPacketSize; the TransmitPacket constructor decodes
				// Opcode and DataSize from it.
				byte[] inStream = new byte[TransmitPacket.FixedPacketSize];

				// wait for network stream to become available while checking interrupt boolean
				while(!tcpEventStream.DataAvailable && !this.Interrupted)
				{
					// Polls every millisecond instead of blocking in Read, so an interrupt is
					// noticed even when no data ever arrives.
					System.Threading.Thread.Sleep(1);
				}

				if(this.Interrupted)
				{
					// Clearing the flag lets the next pass wait normally. The pass still reports
					// true although no packet was read.
					this.Interrupted = false;
					return true;
				}

				// A single Read may return fewer than FixedPacketSize bytes, so reads repeat
				// until the whole header arrives or the peer closes (Read returns 0).
				int hRead = 0;
				int bytes = 0;
				while (hRead < inStream.Length)
				{
					bytes = this.tcpEventStream.Read(inStream, hRead, inStream.Length - hRead);
					if (bytes <= 0)
						break;
					hRead += bytes;
				}
				if (hRead != inStream.Length)
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - Error reading header");
					return false;
				}
				TransmitPacket xmitPkt = new TransmitPacket(inStream);

				if (!(xmitPkt.Opcode > 0))
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - No TransPkt opcode");
					return false;
				}

				// A header announcing no data is treated as an error, not as an empty event list.
				if (xmitPkt.DataSize == 0)
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - No TransPkt data");
					return false;
				}
				
				int iRead = 0;
				// Sized from the header's DataSize. The loop below joins partial TCP reads the
				// same way the header loop does.
				byte[] readBuffer = new byte[xmitPkt.DataSize];
				while (iRead != xmitPkt.DataSize)
				{
					bytes = this.tcpEventStream.Read(readBuffer, iRead, readBuffer.Length - iRead);
					if (bytes <= 0)
						break;
					iRead += bytes;
				}
				if (iRead != xmitPkt.DataSize)
				{
					Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - Error reading all data");
					return false;
				}


				// This buffer is reused for every record; each EventData is built from one
				// record's bytes copied into it.
				byte[] bytes_data = new byte[EventData.ToBytesSize];

				int numRead = 0;
				while (numRead < readBuffer.Length)
				{
					// A trailing fragment shorter than one record fails the whole pass, but events
					// earlier in the same block have already been raised.
					if (readBuffer.Length - numRead < EventData.ToBytesSize)
					{
						Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - Incomplete event data");
						return false;
					}

					Array.Copy(readBuffer, numRead, bytes_data, 0, EventData.ToBytesSize);
					EventData edata = new EventData(bytes_data);

					// Hardware-state record: PayloadLow counts the 4-byte registers that follow
					// it. Example with record size S and numRead 0: PayloadLow 40 means 160
					// register bytes starting at offset S. numRead advances by 160 here and by S
					// at the loop end, landing on S+160.
					if ((edata.PayloadHigh & 0xffff) < 4)
					{
						// we have event hardware data to process
						long regsSize = (long)edata.PayloadLow * 4;
						// Computed as long so a huge PayloadLow cannot overflow before the check.
						// The registers must fit in what remains after this record.
						if (regsSize > (long)readBuffer.Length - numRead - EventData.ToBytesSize)
						{
							Logging.Instance.Log(LoggingFlag.DEBUG, "LECEventThread:ExecuteWorkThread - Register data exceeds packet data");
							return false;
						}

						byte[] regsData = new byte[edata.PayloadLow * 4];
						Array.Copy(readBuffer, (numRead + EventData.ToBytesSize), regsData, 0, edata.PayloadLow * 4);
						
						// Skips only the registers; the record itself is skipped by the shared
						// step at the end of the loop.
						numRead += ((int)edata.PayloadLow * 4);

						// convert the hardware state data to XML and send to the user
						string xmlData = this.RegistersToXml(regsData);

						OnDataNotify(edata.PayloadHigh, edata.PayloadLow, xmlData);
					}
					else
					{
						// we have a standard event to notify the user about
						// check the payloadHigh and payoadLow values to perform any
						// local tasks first, then notify the user we our caller
						OnEventNotify(edata.PayloadHigh, edata.PayloadLow);
					}

					// Applies to both branches, moving past the record just decoded.
					numRead += EventData.ToBytesSize;
				}
				return true;
			}
			catch (System.Exception exception)
			{
				// Exceptions thrown by event handlers or by a closed socket land here, are logged,
				// and end the pass with false.
				string strMsg = "LECEventThread:ExecuteWorkThread - EXCEPTION - : ";
				Logging.Instance.Log(LoggingFlag.DEBUG, strMsg + exception.Message);
				return false;
			}
		}


		/// <summary>
		/// Closes the connection before the base class finishes its own termination.
		/// </summary>
		protected override bool TerminateWorkThread()
		{
			Dispose();
			return base.TerminateWorkThread();
		}


		// In-process hook, for changing behavior of derived classes
		protected override void InterruptWorkThread(bool pbAbort)
		{
			// Sets the flag polled by ExecuteWorkThread's wait loop, then passes the abort choice
			// on to BaseThread unchanged.
			Interrupted = true;
			base.InterruptWorkThread(pbAbort);
		}

        #endregion

        #region  ======== Utility Methods ====
        /// <summary>
        /// Walks the buffer in 4-byte slots, with slot index equal to offset/4. For each named slot
        /// it writes a child of a Data root element with type HardwareState and rev 1.0; other
        /// slots produce nothing. BitConverter reads values in the machine's byte order, and 16-bit
        /// kinds use only a slot's first two bytes.
        /// </summary>
        private string RegistersToXml(byte[] regData)
        {
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            uint dioVal;
            uint val;
            ushort shortVal;
            short signyShortVal;
            int signyIntVal;

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteWhitespace("\r\n");
            xmlWriter.WriteStartElement("Data");
            xmlWriter.WriteAttributeString("type", "HardwareState");
            xmlWriter.WriteAttributeString("rev", "1.0");
            
            for(int i=0; i < regData.Length; i+=4)
            {
                string regName = "RegName";
                bool doDefault = false;
                // Each named slot sets exactly one of these flags to choose the formatting below;
                // doDefault marks slots that are skipped.
                bool printHex = false; // most values are unsigned GUINT32 or GUINT16
                bool useSigned = false;
                bool useUnsignedShort = false;
                bool useSignedInt = false;
                // Equals i/4 for every i, since 0/4 is 0. For example, offset 72 gives slot 18,
                // XDAC.
                int regIdx = (i == 0) ? 0 : i/4;
                switch (regIdx)
                {
                    case 17:
                        regName = "ServoStatus";
                        printHex = true;
                        break;
                    case 18:
                        regName = "XDAC";
                        useSigned = true;
                        break;
                    case 19:
                        regName = "YDAC";
                        useSigned = true;
                        break;
                    case 20:
                        regName = "ZDAC";
                        useSigned = true;
                        break;
                    case 21:
                        regName = "A1DAC";
                        useUnsignedShort = true;
                        break;
                    case 22:
                        regName = "A2DAC";
                        useUnsignedShort = true;
                        break;

                    case 24:
                        regName = "XY2Chan1";
                        useSigned = true;
                        break;
                    case 25:
                        regName = "XY2Chan2";
                        useSigned = true;
                        break;
                    case 26:
                        regName = "XY2Chan3";
                        useSigned = true;
                        break;
                    case 27:
                        regName = "XY2Status";
                        printHex = true;
                        break;
                    case 29:
                        regName = "LaserPower";
                        useUnsignedShort = true;
                        break;
                    case 31:
                        regName = "MOTFPosition";
                        useSignedInt = true;
                        break;


                    case 32:

                        // DIO register gets unspecialized treatment
                        {
                            
                            // Slot 32 is split into several elements. Example dioVal 0x1C413 gives
                            // DIO 0x1C413, DIO.IN from bits 0-3 = 0x3, and DIO.OUT from bits 10-13
                            // = 0x1. DIO.Control shifts bits 14-16 (0x7) left to 0xE and puts bit
                            // 4 (set) into bit 0, giving 0xF. DIO.Interlock from bits 6-9 = 0x0.
                            dioVal = BitConverter.ToUInt32(regData, i);

                            xmlWriter.WriteWhitespace("\r\n\t");
                            xmlWriter.WriteElementString("DIO", "0x" + dioVal.ToString("X"));

                            val = (dioVal & 0x0f);
                            xmlWriter.WriteWhitespace("\r\n\t");
                            xmlWriter.WriteElementString("DIO.IN", "0x" + val.ToString("X"));

                            val = ((dioVal & 0x3C00) >> 10);
                            xmlWriter.WriteWhitespace("\r\n\t");
                            xmlWriter.WriteElementString("DIO.OUT", "0x" + val.ToString("X"));

                            val = ((dioVal & 0x1C000) >> 14);
                            val <<= 1;
                            if ((dioVal & 0x0010) != 0)
                                val |= 0x0001;

                            xmlWriter.WriteWhitespace("\r\n\t");
                            xmlWriter.WriteElementString("DIO.Control", "0x" + val.ToString("X"));

                            val = ((dioVal & 0x3C0) >> 6);
                            xmlWriter.WriteWhitespace("\r\n\t");
                            xmlWriter.WriteElementString("DIO.Interlock", "0x" + val.ToString("X"));
                        }
                        // Skips the shared block below, which would otherwise find doDefault false
                        // with no format flag set and write a stray line break and tab.
                        continue;

                        

                    case 37: // XVectCmd
                        regName = "XVectCmd";
                        useSigned = true;
                        break;
                    case 38: // YVectCmd
                        regName = "YVectCmd";
                        useSigned = true;
                        break;
                    case 39: // ZVectCmd
                        regName = "ZVectCmd";
                        useSigned = true;
                        break;



                    default:
                        doDefault = true;
                        break;
                }

                // Writes the element using the first format flag that is set.
                if (!doDefault)
                {
                    xmlWriter.WriteWhitespace("\r\n\t");
                    if (printHex)
                    {
                        val = BitConverter.ToUInt32(regData, i);
                        // Written as "0x" plus uppercase hex digits without padding, for example
                        // 0x1F.
                        xmlWriter.WriteElementString(regName, "0x" + val.ToString("X"));
                    }
                    else if (useUnsignedShort)
                    {
                        shortVal = BitConverter.ToUInt16(regData, i);
                        xmlWriter.WriteElementString(regName, shortVal.ToString());
                    }
                    else if (useSigned)
                    {
                        // Reads a signed 16-bit value, so bytes FF FF at the start of the slot
                        // print as -1.
                        signyShortVal = BitConverter.ToInt16(regData, i);
                        xmlWriter.WriteElementString(regName, signyShortVal.ToString());
                    }
                    else if(useSignedInt)
                    {
                        signyIntVal = BitConverter.ToInt32(regData, i);
                        xmlWriter.WriteElementString(regName, signyIntVal.ToString());
                    }

                }
            }
            xmlWriter.WriteWhitespace("\r\n");
            xmlWriter.WriteEndElement();
            
            // The StringWriter's encoding is UTF-16, so the returned text's XML declaration names
            // utf-16.
            xmlWriter.WriteEndDocument();
            return stringWriter.ToString();
        }

        /// <summary>
        /// Sends the error through OnDataNotify with PayloadHigh 1, the same channel and range used
        /// for hardware-state XML. Handlers get errCode as PayloadLow and errMsg as the text, and
        /// an OnDataNotify handler must be attached.
        /// </summary>
        public void ErrorNotify(uint errCode, string errMsg)
        {
            uint uiPayloadHigh = 1;
            OnDataNotify(uiPayloadHigh, errCode, errMsg);
        }
        #endregion
    }
}
