/*
 * Holds a name together with its IP and MAC strings, all set once by the constructor and read-only
 * afterwards; a default-constructed value has all three null.
 */
namespace CalriNo.LECCommonLib
{
    public struct BroadcastNameData
    {
        private string m_strName;
        private string m_strIP;
        private string m_strMAC;

        public string Name
        {
            get { return m_strName; }
        }

        public string IP
        {
            get { return m_strIP; }
        }

        public string MAC
        {
            get { return m_strMAC; }
        }

        public BroadcastNameData( string pstrName, string pstrIP, string pstrMAC )
        {
            m_strName = pstrName;
            m_strIP = pstrIP;
            m_strMAC = pstrMAC;
        }
    }
}
