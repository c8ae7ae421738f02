/*
 * Keeps two assembly-wide static tables that map string keys to integer codes.
 */
using System.Collections.Generic;

class _DICTIONARIES
{
    #region Lookup Tables

    internal static Dictionary<string, int> mapReceivedToAscii;

    internal static Dictionary<string, int> mapAsciiToReceived;

    #endregion Lookup Tables


}
