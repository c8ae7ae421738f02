using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using CalriNo.LECDefinitions;
using System.Security.Permissions;


namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for Ethernet.
	/// </summary>
	public sealed class Ethernet : LECBaseConnectivity
	{
		//------------------------------------------------------------------------
		private TcpClient		serverConnection   = null;
		private NetworkStream	streamNetwork      = null;
		private StreamReader	readerStream       = null;
		private StreamWriter	writerStream       = null;
		private List<string> commandList = new List<string>();

		//------------------------------------------------------------------------
		public Ethernet( string localIPAddress, string remoteIPAddress, int ipPortNum, int defaultReadTimeout )
		{
			this.localIPAddress  = localIPAddress;
			this.remoteIPAddress = remoteIPAddress;
			this.ipPortNum       = ipPortNum;
			this.currReadTimeout = defaultReadTimeout;
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Whether or not this object is connected to it's requested device..
		/// </summary>
		public override bool DeviceConnected
		{
			get
			{
				return( serverConnection != null );
			}
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Connects to the requested device..
		/// </summary>
		/// <returns>If it made it or not.</returns>
		public override bool Connect( bool	readPreamble )
		{

			// Check logical errors..
			if(( localIPAddress == "0.0.0.0" ) || ( remoteIPAddress == "0.0.0.0" ))
				return( false );

			// Breakup any old connection..
			if( serverConnection != null )
				this.Disconnect( );

			// Create the new connection..
			try
			{
				// This connects synchronously. Only SocketException is turned into false; other
				// exceptions propagate.
				serverConnection		= new TcpClient( this.remoteIPAddress, this.ipPortNum );
			}
			catch( SocketException )
			{
				serverConnection		= null;
				return( false );
			}
			
			streamNetwork					= serverConnection.GetStream( );
			if( streamNetwork.CanTimeout )
				this.streamNetwork.ReadTimeout = this.currReadTimeout;
			readerStream					= new StreamReader( streamNetwork );
			writerStream					= new StreamWriter( streamNetwork );

			// Each WriteLine reaches the device without an explicit Flush.
			writerStream.AutoFlush			= true;

			if( readPreamble )
			{
				// Read the junk PARADIGM star first time
				try
				{
					// The first line after connecting is discarded. If that read fails, false is
					// returned without opening the gate.
					readerStream.ReadLine( );
				}
				catch
				{
					// This is where it exception under win2k if the ethernet connection had been
					//	lost..
					this.Disconnect( );
					return( false );
				}
			}

			// Return success..
			openGate.Set();
			return( true );
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Disconnects from the requested device..
		/// </summary>
		/// <returns>If it made it or not.</returns>
		public override bool Disconnect( )
		{
			// Calling this again after disconnecting does nothing.
			if( serverConnection == null )
				return( true );

			// The reader and writer are closed before the stream, and the stream before the
			// client.
			readerStream.Close( );
			readerStream.Dispose( );
			readerStream				= null;
			writerStream.Close( );
			writerStream.Dispose( );
			writerStream				= null;
			streamNetwork.Close( );
			streamNetwork.Dispose( );
			streamNetwork				= null;
			serverConnection.Close( );
			serverConnection			= null;

			// Every disconnect, including the forced one after a failed send, blocks the caller
			// for 200 ms.
			Thread.Sleep( 200 );

			// Return success..
			return( true );
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Sends a line to the device
		/// </summary>
		/// <param name="stringToSend">The string to send</param>
		public override LECResponse SendLine( string stringToSend,
											   out string responseString,
											   bool waitForResponse,
											   int readTimeout  )
		{
			if( serverConnection == null )
			{
				responseString = "";
				return( LECResponse.Not_Connected );
			}

			responseString = "";
			try

			{
				// The timeout is stored, so it also becomes the default for later connects.
				this.currReadTimeout = readTimeout;

				string sResponse = Send( stringToSend, waitForResponse );
				if( sResponse == null )
					return LECResponse.Busy;
				responseString = sResponse;

				// Send returns null when busy and an empty string when there is no response.
				if( responseString == string.Empty )
					return LECResponse.No_Response;

				return LECResponse.No_Error;
			}
			catch( Exception )
			{
				// IMPORTANT: Forcefully disconnect from the object..

				this.Disconnect( );
				// Any failure, including a read timeout, drops the connection, and the caller must
				// reconnect.
				return( LECResponse.Communication_Failed );
			}
		}

		//------------------------------------------------------------------------
		private string Send( string stringToSend,
							 bool waitForResponse )
		{
			// This is called by the public SendLine()..
			string responseString;

			// This waits up to twice the read timeout for the gate. If the wait fails, null
			// is returned.
			if( !openGate.WaitOne( this.currReadTimeout < 0 ? Timeout.Infinite : this.currReadTimeout * 2 ) )
			{
				return( null );
			}
			// Unread lines are drained so that the next ReadLine returns the reply to this
			// command.
			while( this.streamNetwork.DataAvailable == true )
			{
				readerStream.ReadLine(); // just read it
				Thread.Sleep(5);
			}

			this.writerStream.WriteLine( stringToSend );

			// Get the controller's response..
			responseString = "";
			if( waitForResponse )
			{
				if( streamNetwork.CanTimeout )
					this.streamNetwork.ReadTimeout = this.currReadTimeout;

				// This blocks until a full line arrives or the timeout throws. It returns null at
				// end of stream.
				responseString = readerStream.ReadLine( );
			}
			// An exception skips this step; the next Connect opens the gate again.
			openGate.Set();
			// Return the response..
			if( responseString != null )   
				return responseString;
			return string.Empty;
		}



	}
}
