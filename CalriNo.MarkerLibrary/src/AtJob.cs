using System;
using System.Collections;
using System.IO;
using System.Xml;

using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// A job for the controller's data channel: a list of AtCommand list commands. FromXML reads a
    /// JobData (or LoopJobData) document, one Cmd element per command: the id attribute names the
    /// LECOpcodes member and the text holds the parameters separated by commas, for example
    /// &lt;Data type="JobData" rev="1.0"&gt;&lt;Cmd id="JumpAbs"&gt;100,200,0&lt;/Cmd&gt;&lt;/Data&gt;.
    /// ToBytes gives the commands' bytes back to back, as the device reads them.
    /// </summary>
    public class AtJob
    {
        private Session m_oSession;
        private ArrayList m_lstCommands = new ArrayList();
        // The most a single stream packet carries (0x7FF8 bytes).
        private int m_iCacheSize = 32760;

        public AtJob()
        {
        }

        public AtJob(Session poSession)
        {
            m_oSession = poSession;
        }

        public Session Session
        {
            get { return m_oSession; }
        }

        public ArrayList Commands
        {
            get { return m_lstCommands; }
        }

        /// <summary>
        /// Bytes of the commands now held.
        /// </summary>
        public int Size
        {
            get
            {
                int iSize = 0;
                foreach (AtCommand cmd in m_lstCommands)
                {
                    iSize += cmd.CommandSize;
                }
                return iSize;
            }
        }

        public int CacheSize
        {
            get { return m_iCacheSize; }
            set { m_iCacheSize = value; }
        }

        public void Clear()
        {
            m_lstCommands.Clear();
        }

        public bool FromXML(string pstrData, out string pstrError)
        {
            pstrError = "";
            ArrayList lstCommands = new ArrayList();
            bool bFoundData = false;

            try
            {
                XmlTextReader oRead = new XmlTextReader(new StringReader(pstrData));
                // With no resolver, DTDs and entities that point outside the string are not
                // fetched.
                oRead.XmlResolver = null;

                while (oRead.Read())
                {
                    if (oRead.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    // Cmd elements are collected wherever they appear; the Data element need only
                    // appear somewhere in the document.
                    if (oRead.Name == "Data")
                    {
                        string strType = oRead.GetAttribute("type");
                        if (strType != "JobData" && strType != "LoopJobData")
                        {
                            pstrError = "Data type is not JobData: " + strType;
                            oRead.Close();
                            return false;
                        }
                        bFoundData = true;
                    }
                    else if (oRead.Name == "Cmd")
                    {
                        string strId = oRead.GetAttribute("id");
                        // A missing id or a name that is not a LECOpcodes member throws, and the
                        // catch below returns its message as the error.
                        LECOpcodes eOpcode = (LECOpcodes)Enum.Parse(typeof(LECOpcodes), strId);
                        // ReadString leaves the reader on the end tag, so the next Read moves past
                        // this Cmd.
                        string strParams = oRead.IsEmptyElement ? "" : oRead.ReadString();
                        // Blank text gives no parameters instead of one empty string; "100, 200,0"
                        // gives "100", "200" and "0".
                        string[] lstParams = strParams.Trim().Length == 0 ? new string[0] : strParams.Split(',');
                        for (int i = 0; i < lstParams.Length; i++)
                        {
                            lstParams[i] = lstParams[i].Trim();
                        }
                        lstCommands.Add(new AtCommand(eOpcode, lstParams));
                    }
                }
                oRead.Close();
            }
            catch (Exception e)
            {
                pstrError = e.Message;
                return false;
            }

            if (!bFoundData)
            {
                pstrError = "No Data element";
                return false;
            }

            // The parsed list replaces the held one only here, so any failure above leaves the
            // previous commands untouched.
            m_lstCommands = lstCommands;
            return true;
        }

        public ArrayList ToBeginJobCommands()
        {
            ArrayList lstCommands = new ArrayList();
            lstCommands.Add(new AtCommand(LECOpcodes.BeginJobEvent));
            return lstCommands;
        }

        public ArrayList ToCommands()
        {
            // Changing the returned list leaves this job's list as it is, but both lists hold the
            // same AtCommand objects.
            return new ArrayList(m_lstCommands);
        }

        public ArrayList ToEndJobCommands()
        {
            ArrayList lstCommands = new ArrayList();
            lstCommands.Add(new AtCommand(LECOpcodes.EndJobEvent));
            return lstCommands;
        }

        public byte[] ToBytes()
        {
            return ToBytes(m_lstCommands);
        }

        public byte[] ToBytes(ArrayList plstCommands)
        {
            MemoryStream oStream = new MemoryStream();
            foreach (AtCommand cmd in plstCommands)
            {
                byte[] bCommand = cmd.ToBytes();
                oStream.Write(bCommand, 0, bCommand.Length);
            }
            // An empty list gives an empty array.
            return oStream.ToArray();
        }
    }
}
