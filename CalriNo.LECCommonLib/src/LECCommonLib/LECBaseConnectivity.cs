/*
 * Holds the connection settings shared by every device link (local and remote IP address, TCP
 * port, serial port name, connected flag, reference count, timeouts and an open gate) and declares
 * the virtual connect, send, read and disconnect operations that subclasses override. The base
 * implementations do no I/O: Connect and Disconnect return false, and every send or read returns
 * LECResponse.None with an empty response string, so a subclass that leaves one alone reports that
 * nothing was sent or received.
 */
using System;
using System.IO.Ports;
using System.Threading;

using Microsoft.Win32;
using CalriNo.LECDefinitions;
using System.Net.Sockets;

namespace CalriNo.LECCommonLib {
  /// <summary>
  /// Generic base class to handle communication with the different device types.
  /// </summary>
  public class LECBaseConnectivity {
    #region Public Member Variables
    protected String localIPAddress = "0.0.0.0";
    public string LocalIPAddress {
      get { return localIPAddress; }
      set { localIPAddress = value; }
    } // END property

    protected String remoteIPAddress = "0.0.0.0";
    public string RemoteIPAddress {
      get { return remoteIPAddress; }
      set { remoteIPAddress = value; }
    } // END property

    protected int ipPortNum = 12500;
    public int IPPortNum {
      get { return ipPortNum; }
      set { ipPortNum = value; }
    }

    protected String comPortName = "COM1:";
    public String ComPortName {
      get { return comPortName; }
      set { comPortName = value; }
    } // END property

    /// <summary>
    /// Virtual so a subclass can report the live state of its link instead of this stored flag.
    /// </summary>
    protected bool deviceConnected = false;
    public virtual bool DeviceConnected {
      get { return deviceConnected; }
      set { deviceConnected = value; }
    } // END property

    /// <summary>
    /// Plain counter; nothing in this class increments or checks it, so code that shares an
    /// instance has to keep it in step.
    /// </summary>
    private int referenceCount = 0;
    public int ReferenceCount {
      get { return referenceCount; }
      set { referenceCount = value; }
    } // END property

    /// <summary>
    /// Starts signaled, so the first wait on it passes at once and resets it; each later wait
    /// blocks until Set is called.
    /// </summary>
    protected AutoResetEvent openGate = new AutoResetEvent(true);
    /// <summary>
    /// Defaults only; nothing in this class reads them, and the read methods take their own
    /// readTimeout argument.
    /// </summary>
    protected int currReadTimeout = 30000;
    protected int currWriteTimeout = 1000;
    #endregion

    #region Constructors & Destructors
    public LECBaseConnectivity() {
    } // END constructor

    #endregion

    #region Public Methods
    // These are the functions that should be implemented in each side
    //  of the connection library
    public virtual bool Connect(bool readPreamble) {
      bool connected = false;

      return connected;
    } // END Connect

    public virtual LECResponse SendCharacters(String stringToSend, out String responseString,
        bool waitForResponse, int readTimeout) {

      responseString = "";
      LECResponse response = LECResponse.None;

      return response;
    } // END SendCharacters

    public virtual LECResponse SendLine(String stringToSend, out String responseString,
        bool waitForResponse, int readTimeout) {

      responseString = "";
      LECResponse response = LECResponse.None;

      return response;
    } // END SendLine

    /// <summary>
    /// Adds a pauseAfterWrite value to the other SendLine; the base ignores it like every other
    /// argument.
    /// </summary>
    public virtual LECResponse SendLine(String stringToSend, out String responseString,
        bool waitForResponse, Int32 pauseAfterWrite, int readTimeout) {

      responseString = "";
      LECResponse response = LECResponse.None;

      return response;
    } // END SendLine

    public virtual LECResponse ReadLine(out String responseString, int readTimeout) {
      responseString = "";
      LECResponse response = LECResponse.None;

      return response;
    } // END ReadLine

    public virtual LECResponse ReadAll(out String responseString) {
      responseString = "";
      LECResponse valSend = LECResponse.None;

      return valSend;
    } // END ReadAll

    public virtual bool Disconnect() {
      bool success = false;


      return success;
    } // END Disconnect
    #endregion Public Methods
  } // END class LECBaseConnectivity
} // END namespace CalriNo.LECCommonLib
