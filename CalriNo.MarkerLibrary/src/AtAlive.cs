using System;

using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Keep-alive message sent on the alive channel: the 4-byte ID (PayloadType.pt_Alive), the
    /// enable flag as an int, then the controller's retry time in seconds.
    /// </summary>
    public class AtAlive
    {
        public static readonly int ID = (int)PayloadType.pt_Alive;

        private bool m_bEnable;
        private uint m_uiRetryTime;

        public AtAlive()
        {
        }

        public bool Enable
        {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }

        public uint RetryTime
        {
            get { return m_uiRetryTime; }
            set { m_uiRetryTime = value; }
        }

        public byte[] ToBytes()
        {
            byte[] pbytes = new byte[sizeof(int) * 2 + sizeof(uint)];
            int iIndex = 0;

            Array.Copy(BitConverter.GetBytes(ID), 0, pbytes, iIndex, sizeof(int));
            iIndex += sizeof(int);
            Array.Copy(BitConverter.GetBytes(m_bEnable ? 1 : 0), 0, pbytes, iIndex, sizeof(int));
            iIndex += sizeof(int);
            Array.Copy(BitConverter.GetBytes(m_uiRetryTime), 0, pbytes, iIndex, sizeof(uint));

            return pbytes;
        }
    }
}
