/*
 * A mutable pair of a transmit type string and an integer time, filled by the constructor or the
 * setters; default(TransmitInfo) holds a null type and a time of 0.
 */
namespace CalriNo.LECCommonLib
{
    //C# version of the C++ struct from the common file
    public struct TransmitInfo
    {
        private string m_strTransmitType;
        private int m_iTime;

        public string TransmitType
        {
            get { return m_strTransmitType; }
            set { m_strTransmitType = value; }
        }

        public int Time
        {
            get { return m_iTime; }
            set { m_iTime = value; }
        }

        public TransmitInfo(string pstrType, int piTime)
        {
            this.m_strTransmitType = pstrType;
            this.m_iTime = piTime;

        }
    }
}
