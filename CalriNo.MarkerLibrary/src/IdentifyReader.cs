using System;
using System.IO;
using System.Xml;

using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Reads the type attribute of a configuration document's Data element and returns the CalriNo.LECCommonLib
    /// configuration of that type, filled from the document; null for any other type.
    /// </summary>
    public static class IdentifyReader
    {
        /// <summary>
        /// Only the first Data element is consulted, and its type must equal a Type exactly
        /// (ordinal, case-sensitive). Only XmlException is caught, so a null pstrData throws from
        /// StringReader.
        /// </summary>
        public static BaseConfig IdentifyConfigurationData(string pstrData)
        {
            string strType = null;
            try
            {
                XmlTextReader oRead = new XmlTextReader(new StringReader(pstrData));
                // With no resolver, external DTDs and entities are not fetched while scanning for
                // the type.
                oRead.XmlResolver = null;
                while (oRead.Read())
                {
                    if (oRead.NodeType == XmlNodeType.Element && oRead.Name == "Data")
                    {
                        strType = oRead.GetAttribute("type");
                        // Reading stops here, so malformed XML after the Data start tag is not
                        // seen by this scan; FromXML below gets the whole string.
                        break;
                    }
                }
                oRead.Close();
            }
            catch (XmlException)
            {
                return null;
            }
            // No Data element, or a Data element without a type attribute.
            if (strType == null)
            {
                return null;
            }

            // Each Type is read from a fresh instance. The first match wins, so if two classes
            // shared a Type the later branch would be unreachable.
            if (strType == new ControlConfigData().Type)
            {
                ControlConfigData oControl = new ControlConfigData();
                oControl.FromXML(pstrData);
                return oControl;
            }
            if (strType == new LensConfigData().Type)
            {
                LensConfigData oLens = new LensConfigData();
                oLens.FromXML(pstrData);
                return oLens;
            }
            if (strType == new LaserConfigData().Type)
            {
                LaserConfigData oLaser = new LaserConfigData();
                oLaser.FromXML(pstrData);
                return oLaser;
            }
            if (strType == new CorrTableData().Type)
            {
                CorrTableData oCorr = new CorrTableData();
                oCorr.FromXML(pstrData);
                return oCorr;
            }
            if (strType == new UserConfigData().Type)
            {
                UserConfigData oUser = new UserConfigData();
                oUser.FromXML(pstrData);
                return oUser;
            }
            if (strType == new PerformanceMatrixData().Type)
            {
                PerformanceMatrixData oPerformance = new PerformanceMatrixData();
                oPerformance.FromXML(pstrData);
                return oPerformance;
            }
            return null;
        }
    }
}
