/*
 * Carries one advertisement notification to event handlers: a type string, an IP address and a
 * status number. All three are fixed at construction and exposed only through read-only
 * properties.
 */
using System;
using System.Net;

namespace CalriNo.LECCommonLib
{
    public class AdvertiseEventArgs : EventArgs
    {
        private readonly string m_strType;
        private readonly IPAddress m_ipAddress;
        private readonly uint m_uiStatus;

        public AdvertiseEventArgs(string type, IPAddress address, uint status)
        {
            m_strType = type;
            m_ipAddress = address;
            m_uiStatus = status;
        }

        public string Type
        {
            get { return m_strType; }
        }

        public IPAddress Address
        {
            get { return m_ipAddress; }
        }

        public uint Status
        {
            get { return m_uiStatus; }
        }
    }
}
