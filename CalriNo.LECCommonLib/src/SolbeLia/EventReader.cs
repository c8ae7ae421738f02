/*
 * Holds an event record made of two 32-bit payload words, the high and low halves, set and read
 * through properties. It also carries fixed descriptor strings that the base-class overrides hand
 * back. Instances keep their own payload values, while the display name is shared by the whole
 * class.
 */
using System;
using System.IO;
using CalriNo.LECCommonLib;

namespace CalriNo.SolbeLia
{
    public class EventReader : BaseConfig, IBaseXmlReader
    {
        // Class specific constants
        public const uint Opcode = 8;

        /// <summary>
        /// Upper payload word. Any uint is accepted as is, with no range check.
        /// </summary>
        private uint m_uiPayloadHigh;
        private uint m_uiPayloadLow;

        public EventReader()
        {
        }

        public override string DefaultFileName
        {
            get 
            {
                return (m_strDefaultFileName);
            }
        }

        public override string Type
        {
            get
            {
                return (m_strType);
            }
        }

        public override string Version
        {
            get
            {
                return (m_strVersion);
            }
        }

        /// <summary>
        /// Static, so callers can read the display name without creating a reader.
        /// </summary>
        public static string DisplayName
        {
            get
            {
                return (m_strDisplayName);
            }
        }

        public void FromXML(StreamReader poData)
        {
        }

        public void FromXML(string pstrData)
        {
        }

 
        public uint PayloadHigh
        {
            get
            {
                return m_uiPayloadHigh;
            }
            set
            {
                m_uiPayloadHigh = value;
            }
        }

        public uint PayloadLow
        {
            get
            {
                return m_uiPayloadLow;
            }
            set
            {
                m_uiPayloadLow = value;
            }
       }

        /// <summary>
        /// Static readonly, so every instance and the static DisplayName property see the same
        /// single value.
        /// </summary>
        static private readonly string m_strDisplayName = "Event";
        string m_strDefaultFileName = "";
        /// <summary>
        /// Per-instance values returned unchanged by the Type and Version overrides.
        /// </summary>
        string m_strType = "EventData";
        string m_strVersion = "1.0";


    }
}
