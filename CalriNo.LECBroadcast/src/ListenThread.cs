/*
 * Receives LEC datagrams on a UDP socket and feeds the decoded SysInfoData and StatInfoData into
 * BroadcastPacketList. InitializeWorkThread binds the socket and joins a multicast group when the
 * configured address is not the broadcast address. ExecuteWorkThread then starts a background
 * receive thread. The two threads take turns through two events: the work thread sets listenEvent
 * to ask for one datagram, ReceiveProc fills the shared buffer and sets m_oReceiveEvent, and the
 * work thread parses the buffer before asking for the next, so the buffer is never read and
 * written at the same time.
 */
namespace CalriNo.LECBroadcast
{
	using System;
	using System.Threading;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;

	using CalriNo.LECDefinitions;
	using CalriNo.LECCommonLib;
	using CalriNo.ELDELIACommonLib;
	using CalriNo.SolbeLia;

	/// <summary>
	/// ListenThread - class that derives from BaseThread and is used to listen to broadcast
	/// received on the netowrk. ListenThread adds the broadcast packets to the 
	/// BroadcastPacketList broadcast packets which in turn raise events to notify processes of changes.
	/// </summary>
	public sealed class ListenThread : BaseThread
	{
		#region Private Variables

		private Socket		broadcastSocket;
		private EndPoint	localEndpoint;
		private EndPoint	m_oBroadcastEP;

		private int			bytesReceived;

		/// <summary>
		/// Shared receive buffer, zero-filled from m_ZeroArray before each receive.
		/// </summary>
		private byte[]			m_bReceived	= new byte[1000];
		private byte[]			m_ZeroArray	= new byte[1000];
		private ManualResetEvent	m_oReceiveEvent	= new ManualResetEvent(false);
		private ManualResetEvent	listenEvent		= new ManualResetEvent(false);

		#endregion

		public ListenThread(IPAddress broadcastAddress, IPAddress localAddress, int localPort)
		{
			BroadcastAddress = broadcastAddress;
			LocalAddress = localAddress;
			LocalPort = localPort;
		}

		#region Private Members

		private IPAddress broadcastIPAddress;
		private IPAddress localIPAddress;
		private int	m_iPort;

		public IPAddress BroadcastAddress
		{
			get { return broadcastIPAddress; }
			
			set { broadcastIPAddress = value; }
		}

		public IPAddress LocalAddress
		{
			get { return localIPAddress; }
			
			set { localIPAddress = value; }
		}

		public int LocalPort
		{
			get { return m_iPort; }

			set	{ m_iPort = value; }
		}

		#endregion 

		#region Protected Methods

		protected override bool InitializeWorkThread()
		{
			try
			{
				broadcastSocket = new Socket(	AddressFamily.InterNetwork, 
				                             			SocketType.Dgram, 
				                             			ProtocolType.Udp);

				IPEndPoint	localEP = null;

				if (LocalAddress.ToString() == "0.0.0.0" || LocalAddress.ToString() == "")
					localEP	= new IPEndPoint(IPAddress.Any, LocalPort);
				else
					localEP	= new IPEndPoint(LocalAddress, LocalPort);


				localEndpoint = localEP;
				
				broadcastSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

				broadcastSocket.Bind(localEP);

				// Any address other than the broadcast address is joined as a multicast group on
				// LocalAddress.
				if (!BroadcastAddress.Equals(IPAddress.Broadcast))
				{
					broadcastSocket.SetSocketOption(SocketOptionLevel.IP, 
					                                SocketOptionName.AddMembership,
					                                new MulticastOption(BroadcastAddress, LocalAddress));

					broadcastSocket.Ttl = 50;
					
				}

				// Passed by ref to ReceiveFrom, which overwrites it with each sender's endpoint.
				IPEndPoint	remoteEp = new IPEndPoint(BroadcastAddress, LocalPort);
				m_oBroadcastEP = remoteEp;
				 
				return true;
			}

			catch
			{
				// Any setup failure is reported only as false.
				return false;
			}
		}

		protected override bool ExecuteWorkThread()
		{
			try
			{
				Thread	oReceiveThread = new Thread(new ThreadStart(ReceiveProc));
				oReceiveThread.IsBackground = true;
				
				oReceiveThread.Start();

				while (!Shutdown)
				{
					m_oReceiveEvent.Reset();
					listenEvent.Set();

					m_oReceiveEvent.WaitOne();

					// InterruptWorkThread sets Shutdown and signals m_oReceiveEvent, which wakes
					// this wait.
					if (Shutdown)
						return false;

					if (bytesReceived != 0)
					{
						byte[] bReceived = new byte[4];

						Array.Copy(m_bReceived, bReceived, bReceived.Length);

						// Only datagrams that start with the four ASCII bytes "LECs" are parsed;
						// opcodes other than the two below produce no data and are dropped.
						if ("LECs".CompareTo(Encoding.ASCII.GetString(bReceived)) == 0)
						{
							ServerAdPacket	oPacket	= new ServerAdPacket(m_bReceived);

							BaseConfig	oData = null;

							switch (oPacket.Opcode)
							{
							case (int)PacketType.SYS_INFO_DATA_PACKET:
								oData = new SysInfoData(oPacket.Data);
								break;

							case (int)PacketType.STAT_INFO_DATA_PACKET:
								oData = new StatInfoData(oPacket.Data);
								break;
							}

							if (oData != null)
							{
								// ServerAdPacket is built from the received bytes alone, so this
								// address comes from the datagram's contents rather than its
								// source endpoint.
								BroadcastPacketList.Instance.UpdateServerList(oPacket.Address, oData);
							}
						}
					}
				}
			}

			catch (Exception)
			{
			}
			return false;

		}

		private void ReceiveProc()
		{
			while (!Shutdown)
			{	
				listenEvent.WaitOne();
				// Reset immediately after waking, so the next wait blocks until the work thread
				// asks again.
				listenEvent.Reset();
				if (Shutdown)
					return;

				try
				{
					if (broadcastSocket != null && m_oBroadcastEP != null)
					{
						Buffer.BlockCopy(m_ZeroArray, 0, m_bReceived, 0, 1000);
						bytesReceived = broadcastSocket.ReceiveFrom(m_bReceived, ref m_oBroadcastEP);
					}
				}
				catch (Exception)
				{}
				finally
				{
					// Set even when the receive throws, so the work thread is not left waiting.
					m_oReceiveEvent.Set();
				}
			}
		}
		
		protected override void InterruptWorkThread(bool pbAbort)
		{
			if (pbAbort)
			{
				Shutdown = true;
				m_oReceiveEvent.Set();
			}	

			base.InterruptWorkThread(pbAbort);
		}

		protected override bool TerminateWorkThread()
		{
			if (BroadcastAddress != IPAddress.Broadcast)
			{
				broadcastSocket.Close();
			}

			return base.TerminateWorkThread();
		}

		#endregion

	}
}
