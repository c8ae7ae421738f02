/*
 * Collects file names and serialises them, together with an AdditionalInfo string, into a
 * length-prefixed packet. Add appends names to the list kept by the base reader. ToBytes sizes the
 * buffer first, then writes the ID, the AdditionalInfo length and text, and each name as a 4-byte
 * length followed by its ASCII bytes.
 */
using System;
using System.Text;


namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// AT files to update from media.
    /// Responsibilities:  Writes the list of files as binary data to an array of bytes.
    /// </summary>
    public class AtUpdate : AtUpdateReader
    {
        public AtUpdate()
        {
        }

        public void Add(string pstrFilename)
        {
            m_lstFilenames.Add(pstrFilename);
        }

        public byte[] ToBytes()
        {
            //10.20.07 added one length int for AdditionalInfo
            int iLength = 4 + 4 + AdditionalInfo.Length;

            foreach(string strItem in m_lstFilenames)
            {
                // The string length is used as the byte count, which matches ASCII because every
                // char encodes to one byte. With an empty AdditionalInfo and one name "a.bin": 4 +
                // 4 + 0 + (4 + 5) = 17 bytes.
                iLength += 4 + strItem.Length;
            }

            byte[] byteOut = new byte[iLength];

            int iByteOffset = 0;
            Array.Copy(BitConverter.GetBytes(AtUpdateReader.ID), 0, byteOut, iByteOffset, 4);
            iByteOffset += 4;
            //10.20.07 added AdditionalInfo
            Array.Copy(BitConverter.GetBytes(AdditionalInfo.Length), 0, byteOut, iByteOffset, 4);
            iByteOffset += 4;
            // An empty AdditionalInfo still writes its zero length, so the packet holds a 4-byte 0
            // and no text.
            if (AdditionalInfo.Length > 0)
            {
                Array.Copy(new ASCIIEncoding().GetBytes(AdditionalInfo), 0, byteOut, iByteOffset, AdditionalInfo.Length);
                iByteOffset += AdditionalInfo.Length;
            }

            foreach (string strItem in m_lstFilenames)
            {
                Array.Copy(BitConverter.GetBytes(strItem.Length), 0, byteOut, iByteOffset, 4);
                iByteOffset += 4;
                Array.Copy(new ASCIIEncoding().GetBytes(strItem), 0, byteOut, iByteOffset, strItem.Length);
                iByteOffset += strItem.Length;
            }
            return byteOut;
        }

    }
}
