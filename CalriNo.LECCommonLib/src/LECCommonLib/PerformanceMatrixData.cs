/*
 * Holds five scale factors (mark speed, laser power, power compensation, pulse width, period) and
 * three signed offsets, and moves them to and from XML. FromXML scans a reader and takes values
 * from elements whose names match, whatever their nesting. ToXML writes the same eight elements in
 * a fixed order, so its output reads back to the same values. Doubles use the en-US culture both
 * ways, while the offsets are converted without a culture. FieldOrientation lives in memory only;
 * neither XML method reads or writes it.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for PerformanceMatrixData.
	/// </summary>
	public class PerformanceMatrixData : BaseConfig, IBaseXmlReader, IBaseXmlWriter
	{
		public PerformanceMatrixData()
		{
		}
        /// <summary>
        /// A fixed culture, so a value such as 0.75 is written and parsed with a period as the
        /// decimal separator on every machine.
        /// </summary>
        CultureInfo usCulture = new CultureInfo("en-US", false);

        //
        // BaseConfig overrides
        //
        public override string DefaultFileName { get { return m_strDefaultFileName; } }
        public override string Version { get { return m_strVersion; } }
        public static string DisplayName { get { return m_strDisplayName; } }

        public double MarkSpeedPercent { get { return m_sMarkSpeed; } set { m_sMarkSpeed = value; } }
        public double LaserPowerPercent { get { return m_sLaserPower; } set { m_sLaserPower = value; } }
        public double LaserPowerCompPercent { get { return m_sLaserPowerComp; } set { m_sLaserPowerComp = value; } }
        public double PulseWidthPercent { get { return m_sPulseWidth; } set { m_sPulseWidth = value; } }
        public double PeriodPercent { get { return m_sPeriod; } set { m_sPeriod = value; } }
        public ushort FieldOrientation { get { return m_Orientation; } set { m_Orientation = value; } }
        public short XOffset { get { return m_sXOffset; } set { m_sXOffset = value; } }
        public short YOffset { get { return m_sYOffset; } set { m_sYOffset = value; } }
        public short ZOffset { get { return m_sZOffset; } set { m_sZOffset = value; } }

        //
        // Instance Variables
        //
        private string m_strDefaultFileName = "GlobalConfig.xml";
        private string m_strVersion = "1.0";
        private static readonly string m_strDisplayName = "Performance Matrix Information";

        // Matrix performance settings
        public const uint Opcode = 16u;
        /// <summary>
        /// All scale factors start at 1.0, the same values ResetToDefaults restores.
        /// </summary>
        private double m_sMarkSpeed = 1.0;
        private double m_sLaserPower = 1.0;
        private double m_sLaserPowerComp = 1.0;
        private double m_sPulseWidth = 1.0;
        private double m_sPeriod = 1.0;

        // Scan head parameters
        private ushort m_Orientation = 0;
        private short m_sXOffset = 0;
        private short m_sYOffset = 0;
        private short m_sZOffset = 0;

        private string m_strType = "PerformanceMatrixData";
		public override string Type
		{
			get { return m_strType;  }
		}

		public void FromXML(string pstrData)
		{
			// An empty string leaves every value unchanged; a null string throws at Length.
			if (pstrData.Length == 0)
				return;

			StringReader sr = new StringReader(pstrData);
			XmlTextReader r = new XmlTextReader(sr);
			r.XmlResolver = null;
			FromXML(r);

			r.Close();
			sr.Close();
		}

        public void FromXML(StreamReader poData)
        {
			XmlTextReader r = new XmlTextReader(poData);
			r.XmlResolver = null;
            FromXML(r);
            r.Close();
        }

		/// <summary>
		/// Starts at the reader's current node, so a fresh reader, still at node type None, first
		/// advances through the Read at the bottom. At an element the switch steps one node in and
		/// loops back without another Read, so the loop examines that next node too. Any other node
		/// is passed by Read until the input ends.
		/// </summary>
		public void FromXML(XmlTextReader pxmlRead)
		{
            while(true)
			{
                if(pxmlRead.NodeType == XmlNodeType.Element)
				{
                    switch(pxmlRead.Name)
                    {
                        case "MarkSpeed":
                            pxmlRead.Read();
                            // Only a text node is taken, so an empty element such as <MarkSpeed/>
                            // leaves the value as it was. Text that is not a number throws
                            // FormatException out of FromXML.
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                MarkSpeedPercent = Convert.ToDouble(pxmlRead.Value, usCulture);
                            break;

                        case "XOffset":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                XOffset = Convert.ToInt16(pxmlRead.Value);
                            break;

                        case "YOffset":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                YOffset = Convert.ToInt16(pxmlRead.Value);
                            break;

                        case "ZOffset":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                ZOffset = Convert.ToInt16(pxmlRead.Value);
                            break;

                        case "LaserPower":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                LaserPowerPercent = Convert.ToDouble(pxmlRead.Value, usCulture);
                            break;

                        case "LaserPowerComp":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                LaserPowerCompPercent = Convert.ToDouble(pxmlRead.Value, usCulture);
                            break;

                        case "PulseWidth":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                PulseWidthPercent = Convert.ToDouble(pxmlRead.Value, usCulture);
                            break;

                        case "Period":
                            pxmlRead.Read();
                            if(pxmlRead.NodeType == XmlNodeType.Text)
                                PeriodPercent = Convert.ToDouble(pxmlRead.Value, usCulture);
                            break;

                        default:
                            // Unknown elements, enclosing ones included, are only stepped into, so
                            // their children are still scanned.
                            pxmlRead.Read();
                            break;
                    }
                    continue;
                }
                if (!pxmlRead.Read())
                    break;
			}
		}

		public string ToXML()
		{
			// Passes this object to XmlHelper with zero indent; the layout comes from there.
			return XmlHelper.ToXML(this, 0, false);
		}

		public string ToXML(uint puiTabIndent)
		{
			return XmlHelper.ToXML(this, puiTabIndent, false);
		}

		public string ToXMLHeader()
		{
			return XmlHelper.ToXMLHeader(this);
		}

		public string ToXMLFooter()
		{
			return XmlHelper.ToXMLFooter(this);
		}

		/// <summary>
		/// Writes only the eight value elements, each on its own line one tab deeper than the
		/// indent. It ends with a newline at the indent so the caller's closing tag lines up. The
		/// header and footer are written separately.
		/// </summary>
		public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
		{
			string strIndent = XmlHelper.Indent(puiTabIndent);

			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("LaserPower", LaserPowerPercent.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("LaserPowerComp", LaserPowerCompPercent.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("Period", PeriodPercent.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("PulseWidth", PulseWidthPercent.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("MarkSpeed", MarkSpeedPercent.ToString(usCulture));
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("XOffset", XOffset.ToString());
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("YOffset", YOffset.ToString());
			poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
			poWrite.WriteElementString("ZOffset", ZOffset.ToString());
			poWrite.WriteWhitespace("\r\n" + strIndent);
		}

		public void ToXMLHeader(XmlTextWriter poWrite)
		{
			// Passes Type and Version, which here are "PerformanceMatrixData" and "1.0".
			XmlHelper.ToXMLHeader(poWrite, Type, Version);
		}

		public void ToXMLFooter(XmlTextWriter poWrite)
		{
			XmlHelper.ToXMLFooter(poWrite);
		}

        /// <summary>
        /// Restores the starting values of the settings fields; the file name, version and type
        /// strings are left as they are.
        /// </summary>
        public void ResetToDefaults()
        {
            m_sMarkSpeed = 1.0;
            m_sLaserPower = 1.0;
            m_sLaserPowerComp = 1.0;
            m_sPulseWidth = 1.0;
            m_sPeriod = 1.0;

            // Scan head parameters
            m_Orientation = 0;
            m_sXOffset = 0;
            m_sYOffset = 0;
            m_sZOffset = 0;
        }
	}
}
