/*
 * Keeps a TCP heartbeat channel to a remote node, driven by the BaseThread work-cycle overrides.
 * InitializeWorkThread connects, optionally from a given local address, and raises the connection
 * event with true. Each ExecuteWorkThread call waits the heartbeat period, sends one ALIVE_REQUEST
 * packet, then waits for any reply until HeartbeatTimeout seconds have passed. TerminateWorkThread
 * raises the event with false and closes the stream and client. InterruptWorkThread sets a flag
 * that every wait loop polls, so a pending cycle returns early.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;	// MethodImpl
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
	[ComVisible(false)]
	internal class LECAliveThread : BaseThread
	{
		/// <summary>
		/// Delegate chain behind OnConnectionNotify. It is invoked with the remote address and true
		/// after connecting, or false on termination.
		/// </summary>
		private ConnectionNotify h = null;
		private string localIPAddress = "";
		private string remoteIPAddress = "";
		private int remoteIPPort = 0;
		/// <summary>
		/// Stays true until the first cycle, which waits only 2 seconds before sending instead of
		/// HeartbeatPeriod.
		/// </summary>
		private bool firstTransmit = true;

		private TcpClient tcpAliveChannel;
		private AtAlive aliveData;
		private TransmitPacket transmitData;
		private NetworkStream tcpAliveStream;

		/// <summary>
		/// Time of the last heartbeat send in whole seconds. DateTime ticks are 100 ns, so dividing
		/// by 10,000,000 gives seconds.
		/// </summary>
		private long lastTimeTick = DateTime.Now.Ticks / 10000000;
		private bool m_bInterrupted = false;

		/// <summary>
		/// Seconds allowed after a send for any reply before the cycle fails.
		/// </summary>
		private uint heartbeatTimeout = 0;
		private int heartbeatPeriod = 0;

		public LECAliveThread(string localAddress, string remoteAddress, int remotePort, 
			uint heartbeatTimeout, int heartbeatPeriod):base()
		{
			this.localIPAddress = localAddress;
			this.remoteIPAddress = remoteAddress;
			this.remoteIPPort = remotePort;
			this.HeartbeatTimeout = heartbeatTimeout;
			this.HeartbeatPeriod = heartbeatPeriod;

			this.ChildTerminateWait = 0;
		}

		public event ConnectionNotify OnConnectionNotify
		{
			// Synchronized locks this instance while a handler is added or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.h += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.h -= value; }
		}

		protected bool Interrupted
		{
			get { return this.m_bInterrupted; }
			set { this.m_bInterrupted = value; }
		}

		public long TimeOfHeartbeatTransmit
		{
			get { return this.lastTimeTick; }
			set { this.lastTimeTick = value; }
		}

		public uint HeartbeatTimeout
		{
			get { return this.heartbeatTimeout; }
			set { this.heartbeatTimeout = value; }
		}

		public int HeartbeatPeriod
		{
			get { return this.heartbeatPeriod; }
			set { this.heartbeatPeriod = value; }
		}

		/// <summary>
		/// Closes the stream before the client and nulls each one, so a repeat call does nothing
		/// and ExecuteWorkThread then sees a null stream.
		/// </summary>
		public void Dispose()
		{
			if (this.tcpAliveStream != null)
			{
				this.tcpAliveStream.Close();
				Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECAliveThread::Dispose - AliveStreamClose");
				this.tcpAliveStream = null;
			}

			if (this.tcpAliveChannel != null)
			{
				this.tcpAliveChannel.Close();
				Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECAliveThread::Dispose - AliveChannelClose");
				this.tcpAliveChannel = null;
			}
		}

		protected override bool InitializeWorkThread()
		{
			try
			{
				IPEndPoint localEP;
				if (this.localIPAddress == "0.0.0.0" || this.localIPAddress == "")
				{
					localEP = new IPEndPoint(IPAddress.Any, 0);
				}
				else
				{
					localEP = new IPEndPoint(IPAddress.Parse(this.localIPAddress), 0);
				}

				this.tcpAliveChannel = new TcpClient(localEP);
				this.tcpAliveChannel.Connect(this.remoteIPAddress, this.remoteIPPort);

				// Linger disabled makes Close return at once. The 1-second value only matters when
				// lingering is enabled.
				LingerOption lo = new LingerOption(false, 1);
				this.tcpAliveChannel.LingerState = lo;

				Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECAliveThread::InitializeWorkThread - AliveChannelConnect");

				this.aliveData = new AtAlive();
				this.transmitData = new TransmitPacket();

				this.tcpAliveStream = this.tcpAliveChannel.GetStream();
				Logging.Instance.Log(LoggingFlag.LogFlag_Protocol, "LECAliveThread::InitializeWorkThread - AliveStreamGet");

				h(this.remoteIPAddress, true);
			}
			catch (Exception e)
			{
				// Any failure while connecting or setting up closes whatever was opened and
				// returns false without running the base initialization.
				Logging.Instance.Log(LoggingFlag.lf_Always, "LECAliveThread::InitializeWorkThread - EXCEPTION - " + e.Message);
				this.Dispose();
				return false;
			}

			return base.InitializeWorkThread();
		}
		protected override bool ExecuteWorkThread()
		{
			try
			{
				// An interrupt ends the cycle with true before anything is sent, and the flag is
				// cleared for the next cycle.
				if (this.Interrupted)
				{
					Interrupted = false;
					return true;
				}

				if (this.tcpAliveStream == null)
				{
					Logging.Instance.Log(LoggingFlag.lf_Always, "LECAliveThread:ExecuteWorkThread - tcpAliveStream == null");
					return false;
				}

				// Whole seconds to wait before sending: 2 on the first cycle, HeartbeatPeriod
				// after that.
				int delayinSec = this.HeartbeatPeriod;
				if (firstTransmit)
				{
					firstTransmit = false;
					delayinSec = 2;
				}

				this.aliveData.Enable = true;
				// For example, a period of 5 gives a RetryTime of 10.
				this.aliveData.RetryTime = (uint)(this.HeartbeatPeriod * 2);
				byte[] aliveDataBytes = this.aliveData.ToBytes();

				long lastTimeTick = DateTime.Now.Ticks / 10000000;

				// Sleeps in 100 ms steps until delayinSec seconds pass, checking for an interrupt
				// at each step. The local lastTimeTick hides the field of the same name.
				while ((DateTime.Now.Ticks / 10000000 - lastTimeTick) < delayinSec)
				{
					System.Threading.Thread.Sleep(100);

					if (this.Interrupted)
					{
						Interrupted = false;
						return true;
					}
				}

				if (this.tcpAliveStream.CanWrite)
				{
					this.transmitData.Address = IPAddress.Parse("127.0.0.1");
					this.transmitData.RequestAddress = IPAddress.Parse("127.0.0.1");
					this.transmitData.Opcode = (uint)OpCode.ALIVE_REQUEST;
					this.transmitData.DataSize = (uint)aliveDataBytes.Length;
					this.transmitData.Data = aliveDataBytes;

					byte[] data = this.transmitData.ToBytes();

					this.tcpAliveStream.Write(data, 0, data.Length);
					// The reply wait below measures HeartbeatTimeout from this send time.
					TimeOfHeartbeatTransmit = DateTime.Now.Ticks / 10000000;
				}
				else
				{
					Logging.Instance.Log(LoggingFlag.lf_Always, "LECAliveThread:ExecuteWorkThread - tcpAliveStream.CanWrite == false");
					return false;
				}

				if (this.tcpAliveStream.CanRead == false)
				{
					Logging.Instance.Log(LoggingFlag.lf_Always, "LECAliveThread:ExecuteWorkThread - tcpAliveStream.CanRead == false");
					return false;
				}

				int fixedPacketSize = TransmitPacket.FixedPacketSize;
				bool flag = false;
				// Polls every 1 ms until data arrives. The timeout check also runs in the pass
				// that found data, so a reply seen at or after HeartbeatTimeout seconds still
				// fails the cycle.
				while (flag == false)
				{
					if (this.tcpAliveStream.DataAvailable)
					{
						// Any arrival of data counts as a reply. All bytes available are read and discarded.
						byte[] payLoadBytes = new byte[4];
						while (this.tcpAliveStream.DataAvailable)
							this.tcpAliveStream.Read(payLoadBytes, 0, payLoadBytes.Length);
						flag = true;
					}

					long currentTimeTick = (DateTime.Now.Ticks / 10000000);
					long canceledTimeTick = currentTimeTick - TimeOfHeartbeatTransmit;

					if (canceledTimeTick >= this.HeartbeatTimeout)
					{
						Logging.Instance.Log(LoggingFlag.lf_Always, "LECAliveThread:ExecuteWorkThread - tcpAliveStream TIMEOUT!");
						return false;
					}

					System.Threading.Thread.Sleep(1);

					if (this.Interrupted)
					{
						Interrupted = false;
						return true;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				// Any exception, such as a write on a closed socket, is logged and ends the cycle
				// with false.
				String strMsg = "LECAliveThread:ExecuteWorkThread- EXCEPTION - : ";
				Logging.Instance.Log(LoggingFlag.lf_Always, strMsg + e.Message);
				return false;
			}
		}

		protected override bool TerminateWorkThread()
		{
			// Reports the channel as down before closing the stream and client.
			h(this.remoteIPAddress, false);
			this.Dispose();
			return base.TerminateWorkThread();
		}

		protected override void InterruptWorkThread(bool pbAbort)
		{
			// The flag is set before the base call so that the polling loops in ExecuteWorkThread
			// see it.
			this.Interrupted = true;
			base.InterruptWorkThread(pbAbort);
		}
	}
}
