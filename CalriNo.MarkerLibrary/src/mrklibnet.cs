/*
 * Declares callback signatures: data and message callbacks pass a payload as high and low 32-bit
 * halves, and connection callbacks pass a name and a connected flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalriNo.MarkerLibrary
{
    #region Delegate Declaration

    [Serializable]
    [ComVisible(false)]
    public delegate void DataEventHandler(uint puiPayloadHigh, uint puiPayloadLow, String pstrData);

    [Serializable]
    [ComVisible(false)]
    public delegate void MessageEventHandler(uint puiPayloadHigh, uint puiPayloadLow);

    [Serializable]
    [ComVisible(false)]
    public delegate void ConnectionEventHandler(String pstrName, bool pbConnected);

    /// <summary>
    /// Has the same parameters as ConnectionEventHandler, so one method can serve either delegate.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public delegate void ConnectionNotify(String pstrName, bool pbConnected);

    #endregion Delegate Declaration

}
