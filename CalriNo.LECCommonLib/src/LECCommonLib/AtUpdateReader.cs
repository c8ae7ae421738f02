using System;
using System.Collections;
using System.Text;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// The reader class for atuplaod.
    /// </summary>
    public class AtUpdateReader
    {
        /// <summary>
        /// This is the ID used for this class.
        /// </summary>
        public static readonly int ID = 1115;

        /// <summary>
        /// array of file names.
        /// </summary>
        protected ArrayList m_lstFilenames = new ArrayList();
        /// <summary>
        /// additional information
        /// </summary>
        protected string m_strAdditionalInfo = "";

        /// <summary>
        /// constructor.
        /// </summary>
        public AtUpdateReader()
        {
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="pbyteData">incoming packet.</param>
        public AtUpdateReader(byte[] pbyteData)
        {
            // Layout: a 4-byte ID that is not checked, an Int32 length with that many ASCII bytes
            // of additional info, then (Int32 length, ASCII name) pairs up to the end. For
            // example, info "ab" takes bytes 8-9 and the first name length starts at byte 10.
            int iIndex = 4;//skip the id.
            int iLen = BitConverter.ToInt32(pbyteData, iIndex);
            iIndex += 4;
            // A zero or negative length leaves AdditionalInfo as it was.
            if (iLen > 0)
            {
                AdditionalInfo = Encoding.ASCII.GetString(pbyteData, iIndex, iLen);
                iIndex += iLen;
            }
            while (iIndex < pbyteData.Length)
            {
                iLen = BitConverter.ToInt32(pbyteData, iIndex);
                iIndex += 4;
                string strFilename = Encoding.ASCII.GetString(pbyteData, iIndex, iLen);
                iIndex += iLen;
                // Zero-length names are stepped over but not added to the list. A truncated last
                // entry throws.
                if (strFilename.Length > 0)
                {
                    m_lstFilenames.Add(strFilename);
                }
            }
        }
        /// <summary>
        /// array of filenames.
        /// </summary>
        public ArrayList FileNames
        {
            get { return m_lstFilenames; }
        }

        /// <summary>
        /// any additional information.
        /// </summary>
        public string AdditionalInfo
        {
            get { return m_strAdditionalInfo; }
            set { m_strAdditionalInfo = value; }
        }
    }
}
