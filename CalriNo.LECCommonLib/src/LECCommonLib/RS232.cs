/*
 * Wraps a SerialPort behind the connection base class. The constructor only stores settings;
 * Connect builds and opens a fresh port from them, and Disconnect closes and drops it. A null port
 * therefore means not connected, and every I/O method then returns INVALID_CONNECTION. Each send
 * or read waits on the inherited openGate before using the port and calls Set when done, with the
 * wait bounded by twice the timeout left by the previous call. Sends clear stale input, write the
 * text with or without a line ending, and can read back one reply line.
 */
using System;
using System.Threading;
using System.IO.Ports;


using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib				
{
	/// <summary>
	/// RS232 - Serial port connection
	/// </summary>
	public sealed class RS232 : LECBaseConnectivity
	{
        private string portName = "COM1";
        private int portSpeed = 38400;
        private int portDataBits = 8;
        private Parity portParity;
        private StopBits portStopBits = StopBits.One;
        private Handshake portHandshake;
        private bool rtsEnable;
        private bool dtrEnable;
        /// <summary>
        /// Null whenever not connected: before Connect, after Disconnect, or after a failed open.
        /// The I/O methods test this first.
        /// </summary>
        private SerialPort portConnection = null;


        #region public function -------------------------------------------------------------
		
		/// <summary>
		/// Constructor -Create and initialize data
        /// </summary>
        /// <param name="portName">COM port. Ex: "COM1"</param>
        /// <param name="portSpeed">Baud rate. Ex: 38400</param>
        /// <param name="portDataBits">Number of datatbits. Ex: 8</param>
        /// <param name="portParity">Port Parity Ex: Parity.None</param>
        /// <param name="portStopBits">Number of stop bits Ex: Stop bits One</param>
        /// <param name="portHandshake">Flow Control Ex: Handshake.None</param>
        /// <param name="rtsEnable">Request to send enable</param>
        /// <param name="dtrEnable">Data terminal request enable</param>
        /// <param name="defaultWriteTimeout">Timeout - milliseconds</param>
        /// <param name="defaultReadTimeout">Timeout - milliseconds</param>
		public RS232(string portName, int portSpeed, int portDataBits, Parity portParity, StopBits portStopBits, 
            Handshake portHandshake, bool rtsEnable, bool dtrEnable, int defaultWriteTimeout, int defaultReadTimeout) 
		{
            this.portName = portName;
            this.portSpeed = portSpeed;
            this.portDataBits = portDataBits;
            this.portParity = portParity;
            this.portStopBits = portStopBits;
            this.portHandshake = portHandshake;
            this.rtsEnable = rtsEnable;
            this.dtrEnable = dtrEnable;

            // The timeouts live in base-class fields. currReadTimeout is overwritten by each send
            // or read call, so this default lasts only until the first one.
            currWriteTimeout = defaultWriteTimeout;
            currReadTimeout = defaultReadTimeout;
		}

		/// <summary>
		/// Connect to the host
		/// </summary>
		/// <returns></returns>
        public override bool Connect(bool unused)
		{
            // Calling Connect again closes the current port first and then opens a new one.
            if (portConnection != null)
            {
                Disconnect();
            }

            try
            {

                // A new port object is built each time from the stored settings and the current
                // timeouts, so a read timeout set by earlier calls carries over to the new port.
                portConnection = new SerialPort();
                portConnection.PortName = portName;
                portConnection.BaudRate = portSpeed;
                portConnection.DataBits = portDataBits;
                portConnection.Parity = portParity;
                portConnection.StopBits = portStopBits;
                portConnection.Handshake = portHandshake;
                portConnection.RtsEnable = rtsEnable;
                portConnection.DtrEnable = dtrEnable;
                portConnection.ReadTimeout = currReadTimeout;
                portConnection.WriteTimeout = currWriteTimeout;

                portConnection.Open();
            }
            catch (System.Exception)
            {
                // Any failure while configuring or opening leaves the object disconnected and
                // reports false instead of throwing.
                portConnection = null;
                return false;
            }

            return true;
		}


		/// <summary>
		/// Disconnect from the host
		/// </summary>
		public override bool Disconnect()
		{
            // When already disconnected this does nothing and still returns true.
            if (portConnection == null)
            {
                return true;
            }

            portConnection.Close();
            portConnection = null;

            return true;
		}


        /// <summary>
        /// Send a string - No mod added at the end
        /// </summary>
        /// <param name="stringToSend">String</param>
        /// <param name="responseString">Received string</param>
        /// <param name="waitForResponse">Wait for Response - true/false</param>
        /// <param name="readTimeout">Read Timeout in milliseconds</param>
        /// <returns></returns>
        public override LECResponse SendCharacters(string stringToSend, out string responseString, bool waitForResponse, int readTimeout)
        {
            responseString = "";
            try
            {
                if (portConnection == null)
                {
                    return LECResponse.INVALID_CONNECTION;
                }
                // The wait limit uses the timeout left by the previous call, not readTimeout. A
                // negative value waits forever; otherwise 500 ms allows up to 1000 ms. Failing to
                // get the gate returns ERROR_RECEIVING without touching the port.
                if (!openGate.WaitOne(currReadTimeout < 0 ? Timeout.Infinite : currReadTimeout * 2)) // wait for thread exclusion
                {
                    return LECResponse.ERROR_RECEIVING;
                }

                // readTimeout is stored before sending so that Send applies it to the port, and
                // the next caller's gate wait is based on it.
                currReadTimeout = readTimeout;
                // With appendLineFeed false, the text goes out exactly as given, with no line
                // ending.
                if( !Send(stringToSend, out responseString, waitForResponse, 0, false) )
                {
                    // The gate is reopened on both the failure and the success path.
                    openGate.Set();
                    return LECResponse.ERROR_RECEIVING;
                }
                openGate.Set();
                return LECResponse.OK;
            }
            catch (System.Exception)
            {
                // An exception outside Send drops the connection, so Connect must be called again
                // before further I/O.
                Disconnect();
                return LECResponse.ERROR_RECEIVING;
            }
        }

        /// <summary>
        /// Send a string - Line feed at end
        /// </summary>
        /// <param name="stringToSend">String</param>
        /// <param name="responseString">Received string</param>
        /// <param name="waitForResponse">Wait for Response - true/false</param>
        /// <param name="readTimeout">Read Timeout in milliseconds</param>
        /// <returns></returns>
        public override LECResponse SendLine(string stringToSend, out string responseString, bool waitForResponse, int readTimeout)
        {
            // This overload adds no pause between the write and the read.
            return SendLine(stringToSend, out responseString, waitForResponse, 0, readTimeout);
        }
        public override LECResponse SendLine(string stringToSend, out string responseString, bool waitForResponse, int pauseAfterWrite, int readTimeout)
        {
            responseString = "";
            try
            {
                if (portConnection == null)
                {
                    return LECResponse.INVALID_CONNECTION;
                }
                if (!openGate.WaitOne(currReadTimeout < 0 ? Timeout.Infinite : currReadTimeout * 2)) // wait for thread exclusion
                {
                    return LECResponse.ERROR_RECEIVING;
                }
                currReadTimeout = readTimeout;
                // Same flow as SendCharacters, but a line ending is appended and an optional pause
                // comes before the reply is read.
                if (!Send(stringToSend, out responseString, waitForResponse, pauseAfterWrite, true))
                {
                    openGate.Set();
                    return LECResponse.ERROR_RECEIVING;
                }

                openGate.Set();
                return LECResponse.OK;
            }
            catch (System.Exception)
            {
                Disconnect();
                return LECResponse.ERROR_RECEIVING;
            }
        }

        private bool Send(string stringToSend, out string responseString, bool waitForResponse, int pauseAfterWrite, bool appendLineFeed)
        {
            responseString = "";
            try
            {
                // Old input is drained so a leftover reply is not taken as the answer to this
                // command. The 5 ms sleeps let bytes still arriving be discarded too, and the loop
                // ends only once nothing is pending.
                while(portConnection.BytesToRead > 0)
                {
                    portConnection.DiscardInBuffer();
                    Thread.Sleep(5);
                }

                if (appendLineFeed)
                {
                    // WriteLine appends the port's NewLine, which is "\n" unless it has been
                    // changed.
                    portConnection.WriteLine(stringToSend);
                }
                else
                {
                    portConnection.Write(stringToSend.ToCharArray(), 0, stringToSend.Length);
                }
                if (waitForResponse)
                {
                    // pauseAfterWrite applies only when a reply is awaited; with 0 the read starts
                    // at once.
                    if (pauseAfterWrite > 0)
                        Thread.Sleep(pauseAfterWrite);
                    
                    portConnection.ReadTimeout = currReadTimeout;
                    // ReadLine blocks until NewLine arrives or ReadTimeout passes. A timeout
                    // throws, which the catch below turns into false with an empty responseString,
                    // and the callers report that as ERROR_RECEIVING.
                    responseString = portConnection.ReadLine();
                    return true;
                }

                // Without waiting, the method returns as soon as the write completes. Any reply
                // stays in the input buffer for ReadLine or ReadAll, or is discarded by the next
                // send.
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Receive a string - expecting Line feed
        /// </summary>
        /// <param name="responseString">Received string</param>
        /// <param name="readTimeout">Read Timeout in milliseconds</param>
        /// <returns></returns>
        public override LECResponse ReadLine(out string responseString, int readTimeout)
        {
            responseString = "";

            try
            {
                if (portConnection == null)
                {
                    return LECResponse.INVALID_CONNECTION;
                }
                if (!openGate.WaitOne(currReadTimeout < 0 ? Timeout.Infinite : currReadTimeout * 2)) // wait for thread exclusion
                {
                    return LECResponse.ERROR_RECEIVING;
                }
                // This path does not go through Send, so it sets the port timeout directly.
                currReadTimeout = readTimeout;
                portConnection.ReadTimeout = currReadTimeout;
                responseString = portConnection.ReadLine();
                openGate.Set();
                return LECResponse.OK;
            }
            catch (System.Exception)
            {
                // A read timeout or port error reopens the gate and leaves the port open.
                openGate.Set();
                return LECResponse.ERROR_RECEIVING;
            }
        }
        /// <summary>
        /// Receive a string - all available
        /// </summary>
        /// <param name="responseString">Received string</param>
        /// <returns></returns>
        public override LECResponse ReadAll(out string responseString)
        {
            responseString = "";

            try
            {
                if (portConnection == null)
                {
                    return LECResponse.INVALID_CONNECTION;
                }

                if (!openGate.WaitOne(currReadTimeout < 0 ? Timeout.Infinite : currReadTimeout * 2)) // wait for thread exclusion
                {
                    return LECResponse.ERROR_RECEIVING;
                }

                // ReadExisting returns whatever is already buffered, possibly "", without waiting
                // and without changing currReadTimeout.
                responseString = portConnection.ReadExisting();
                openGate.Set();
                return LECResponse.OK;
            }
            catch (System.Exception)
            {
                openGate.Set();
                return LECResponse.ERROR_RECEIVING;
            }
        }
		#endregion public function

	} // end of class
} // end of namespace
