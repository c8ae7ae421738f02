/*
 * Holds one lens correction configuration, kept as properties of the base reader, and moves it
 * between three forms: a key=value text file, XML elements, and another instance. FromFile and
 * ToFile share the same lower-case keys, but only lens-level values go in the file. Table offsets,
 * gains, rotations and the calibration flag travel only through XML and Copy. Doubles are
 * formatted and parsed with a fixed en-US culture, so values written on one machine read back the
 * same on another. FindLensFile and GetPrivateString locate a file in a folder by the name= value
 * stored inside it.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;

using CalriNo.LECDefinitions;


namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// LensConfigData: Defines and encapsulates a lens correction configuration
	/// </summary>
	public class LensConfigData : LensConfigReader, IBaseXmlWriter, IByteData
	{
        /// <summary>
        /// A fixed en-US culture with user overrides disabled, so doubles always use '.' as the
        /// decimal separator. For example, 1.5 stays "1.5" rather than "1,5" on a machine set to a
        /// comma locale.
        /// </summary>
        private CultureInfo usCulture = new CultureInfo("en-US", false);

        /// <summary>
        /// Responsibility: Create default config
        /// </summary>
        public LensConfigData()
		{
        }

        /// <summary>
        /// Responsibility: Create from path and file name
        /// </summary>
        /// <param name="pstrPathFile">path and full file name</param>
        public LensConfigData(string pstrPathFile)
        {
            // An empty or missing path leaves every property at its default instead of throwing.
            // FromFile also swallows its own errors, so the caller cannot tell whether a load
            // failed.
            if (pstrPathFile.Length > 0 && File.Exists(pstrPathFile))
            {
                FromFile(pstrPathFile);
            }
        }

        #region IByteData ------------------------------------------------------------

        /// <summary>
        /// Create a byte[] from a source vector
        /// </summary>
        /// <returns>byte []</returns>
        public byte[] ToBytes()
        {
            // There is no binary form of this config; callers going through IByteData get null and
            // must check for it.
            return null;
        }
        #endregion

        #region BaseXmlWriter --------------------------------------------------------

        /// <summary>
        /// Convert a packet to Xml - Needed for interface - call base class
        /// </summary>
        /// <returns>string</returns>
        public string ToXML()
        {
            // The string overloads pass this object to XmlHelper along with an indent level (0
            // when none is given) and false.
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

        public void ToXML(XmlTextWriter poWrite, uint puiTabIndent)
        {
            // Each element goes on its own line, one tab deeper than puiTabIndent, so the values
            // nest inside the header written at that indent.
            string strTabs = XmlHelper.Indent(puiTabIndent);

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("LensName", LensName);

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            // CalibrateFlag is written with its default ToString, without usCulture.
            poWrite.WriteElementString("CalFlag", CalibrateFlag.ToString());

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            // KFactor is written twice. KFactor holds the double truncated toward zero to an int
            // (2.7 gives 2, -2.7 gives -2), and FKFactor holds it at full precision in en-US form.
            // ZKFactor and FocalLen use the same pair pattern.
            poWrite.WriteElementString("KFactor", ((int)KFactor).ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FKFactor", KFactor.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("ZKFactor", ((int)ZKFactor).ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FZKFactor", ZKFactor.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftAFactor", FocusShiftAFactor.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftBFactor", FocusShiftBFactor.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftCFactor", FocusShiftCFactor.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("XStretchFactor", XStretchFactor.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("YStretchFactor", YStretchFactor.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftXScalePlus", FocusShiftXScalePlus.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftYScalePlus", FocusShiftYScalePlus.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftXScaleMinus", FocusShiftXScaleMinus.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocusShiftYScaleMinus", FocusShiftYScaleMinus.ToString(usCulture));


            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("ZMax", ZMax.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("ZMin", ZMin.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("YToTarget", YToTarget.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FocalLen", ((int)FocalLength).ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("FFocalLen", FocalLength.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            // Aperture, ZMode and the table offsets are written with the plain ToString, while the
            // values around them use usCulture.
            poWrite.WriteElementString("Aperture", Aperture.ToString());

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            // ZMode is written as its numeric enum value, the same number ToFile stores under the
            // 3D key.
            poWrite.WriteElementString("ZMode", ((int)ZMode).ToString());

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl1XOff", Table1XOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl1YOff", Table1YOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl2XOff", Table2XOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl2YOff", Table2YOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl3XOff", Table3XOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl3YOff", Table3YOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl4XOff", Table4XOffset.ToString());
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl4YOff", Table4YOffset.ToString());

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            // Gains and rotations use usCulture, so fractional values keep '.' as the separator.
            poWrite.WriteElementString("Tbl1XGain", Table1XGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl1YGain", Table1YGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl2XGain", Table2XGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl2YGain", Table2YGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl3XGain", Table3XGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl3YGain", Table3YGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl4XGain", Table4XGain.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl4YGain", Table4YGain.ToString(usCulture));

            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl1Rotation", Table1Rotation.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl2Rotation", Table2Rotation.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl3Rotation", Table3Rotation.ToString(usCulture));
            poWrite.WriteWhitespace("\r\n" + strTabs + "\t");
            poWrite.WriteElementString("Tbl4Rotation", Table4Rotation.ToString(usCulture));

            // The last break drops the extra tab, so whatever is written next starts at the
            // caller's indent level.
            poWrite.WriteWhitespace("\r\n" + strTabs);
        }

        public void ToXMLHeader(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLHeader(poWrite, Type, Version);
        }
        public void ToXMLFooter(XmlTextWriter poWrite)
        {
            XmlHelper.ToXMLFooter(poWrite);
        }
        #endregion -------------------------------------------------------------

        /// <summary>
        /// Get data from lens file 
        /// </summary>
        /// <param name="pstrFileName">path and full file name</param>
        public void FromFile(string pstrFileName)
        {
            // The reader is declared outside the try so the catch can close it.
            StreamReader srReader = null;
            try
            {
                srReader = new StreamReader(pstrFileName);

                string strLine = srReader.ReadLine();

                while (strLine != null)
                {
                    // Only lines with '=' are parsed, so the header lines ToFile writes and blank
                    // lines are skipped. The split is at the first '=', so "name=A=B" gives key
                    // name and value "A=B".
                    int iEquals = strLine.IndexOf('=');
                    if (iEquals >= 0)
                    {
                        string strLeft = strLine.Substring(0, iEquals);
                        string strRight = strLine.Substring(iEquals + 1);

                        // Keys are matched whole and with exact case, so "Name=x" or "name =x" is
                        // ignored, as is any unknown key.
                        if (strLeft.CompareTo("name") == 0)
                        {
                            LensName = strRight;
                        }
                        else if (strLeft.CompareTo("aperture") == 0)
                        {
                            // Aperture is parsed as an integer, so a decimal such as "2.8" throws
                            // FormatException and ends the load.
                            Aperture = Convert.ToInt32(strRight);
                        }
                        else if (strLeft.CompareTo("focallength") == 0)
                        {
                            // Doubles parse with usCulture, so "12.5" means twelve and a half on
                            // any machine.
                            FocalLength = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("ytotarget") == 0)
                        {
                            YToTarget = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("calfactor") == 0)
                        {
                            KFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("zcalfactor") == 0)
                        {
                            ZKFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftafactor") == 0)
                        {
                            FocusShiftAFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftbfactor") == 0)
                        {
                            FocusShiftBFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftcfactor") == 0)
                        {
                            FocusShiftCFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("xstretchfactor") == 0)
                        {
                            XStretchFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("ystretchfactor") == 0)
                        {
                            YStretchFactor = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftxscaleplus") == 0)
                        {
                            FocusShiftXScalePlus = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftyscaleplus") == 0)
                        {
                            FocusShiftYScalePlus = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftxscaleminus") == 0)
                        {
                            FocusShiftXScaleMinus = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("focusshiftyscaleminus") == 0)
                        {
                            FocusShiftYScaleMinus = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("zmax") == 0)
                        {
                            ZMax = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("zmin") == 0)
                        {
                            ZMin = Convert.ToDouble(strRight, usCulture);
                        }
                        else if (strLeft.CompareTo("3D") == 0)
                        {
                            // The 3D value is parsed as Int16 and cast straight to LensSystemType,
                            // so any number in range is stored as the mode.
                            ZMode = (LensSystemType)(Convert.ToInt16(strRight));
                        }
                    }
                    strLine = srReader.ReadLine();
                }

                srReader.Close();
            }
            catch
            {
                // Any read or parse failure stops the load. Values set from earlier lines stay,
                // later lines are never read, and the exception is swallowed.
                if (srReader != null)
                {
                    srReader.Close();
                }
            }
        }

        /// <summary>
        /// Save data to file 
        /// </summary>
        /// <param name="pstrFileName">path and full file name</param>
        public void ToFile(string pstrFileName)
        {
            StreamWriter sWriter = null;

            try
            {
                // Passing false overwrites an existing file rather than appending to it.
                sWriter = new StreamWriter(pstrFileName, false);

                // None of these header lines contains '=', so FromFile skips them when reading the
                // file back.
                sWriter.WriteLine("Copyright © 2016 Example Optics Inc.");
                sWriter.WriteLine("Lens Correction File");
                sWriter.WriteLine("Created " + DateTime.Now.ToShortDateString());
                sWriter.WriteLine("");

                // These keys match the ones FromFile looks for. Table values and CalibrateFlag are
                // not written, so a round trip through the file keeps only these fields.
                sWriter.WriteLine("name=" + LensName);
                sWriter.WriteLine("aperture=" + Aperture.ToString());
                sWriter.WriteLine("focallength=" + FocalLength.ToString(usCulture));
                sWriter.WriteLine("ytotarget=" + YToTarget.ToString(usCulture));
                sWriter.WriteLine("calfactor=" + KFactor.ToString(usCulture));
                sWriter.WriteLine("zcalfactor=" + ZKFactor.ToString(usCulture));
                sWriter.WriteLine("focusshiftafactor=" + FocusShiftAFactor.ToString(usCulture));
                sWriter.WriteLine("focusshiftbfactor=" + FocusShiftBFactor.ToString(usCulture));
                sWriter.WriteLine("focusshiftcfactor=" + FocusShiftCFactor.ToString(usCulture));
                sWriter.WriteLine("xstretchfactor=" + XStretchFactor.ToString(usCulture));
                sWriter.WriteLine("ystretchfactor=" + YStretchFactor.ToString(usCulture));
                sWriter.WriteLine("focusshiftxscaleplus=" + FocusShiftXScalePlus.ToString(usCulture));
                sWriter.WriteLine("focusshiftyscaleplus=" + FocusShiftYScalePlus.ToString(usCulture));
                sWriter.WriteLine("focusshiftxscaleminus=" + FocusShiftXScaleMinus.ToString(usCulture));
                sWriter.WriteLine("focusshiftyscaleminus=" + FocusShiftYScaleMinus.ToString(usCulture));
                sWriter.WriteLine("zmax=" + ZMax.ToString(usCulture));
                sWriter.WriteLine("zmin=" + ZMin.ToString(usCulture));
                // ZMode is stored as its integer value under the 3D key.
                sWriter.WriteLine("3D=" + ((int)ZMode).ToString());
                
                sWriter.Close();
            }
            catch
            {
                // A write failure closes the writer and is swallowed. The file may then hold only
                // the lines written before the failure.
                if (sWriter != null)
                {
                    sWriter.Close();
                }
            }
        }

        /// <summary>
        /// Copy data from another config
        /// </summary>
        /// <param name="obj"></param>
        public void Copy(object obj)
        {
            // Only an object of exactly the same runtime type is copied. Null, a plain
            // LensConfigReader or a subclass instance is ignored and leaves this object unchanged.
            if (obj == null || GetType() != obj.GetType())
            {
                return;
            }

            // The copy covers every property that ToXML writes, including the table values that
            // ToFile leaves out.
            LensConfigData source = (LensConfigData)obj;

            //Just copy everything
            this.Table1Rotation = source.Table1Rotation;
            this.Table2Rotation = source.Table2Rotation;
            this.Table3Rotation = source.Table3Rotation;
            this.Table4Rotation = source.Table4Rotation;

            this.Aperture = source.Aperture;
            this.ZMode = source.ZMode;
            this.CalibrateFlag = source.CalibrateFlag;

            this.Table1XGain = source.Table1XGain;
            this.Table1XOffset = source.Table1XOffset;
            this.Table1YGain = source.Table1YGain;
            this.Table1YOffset = source.Table1YOffset;
            this.FocalLength = source.FocalLength;
            this.KFactor = source.KFactor;
            this.YToTarget = source.YToTarget;
            this.LensName = source.LensName;
            this.Table2XGain = source.Table2XGain;
            this.Table2XOffset = source.Table2XOffset;
            this.Table2YGain = source.Table2YGain;
            this.Table2YOffset = source.Table2YOffset;
            this.Table3XGain = source.Table3XGain;
            this.Table3XOffset = source.Table3XOffset;
            this.Table3YGain = source.Table3YGain;
            this.Table3YOffset = source.Table3YOffset;
            this.Table4XGain = source.Table4XGain;
            this.Table4XOffset = source.Table4XOffset;
            this.Table4YGain = source.Table4YGain;
            this.Table4YOffset = source.Table4YOffset;
            this.ZKFactor = source.ZKFactor;
            this.FocusShiftAFactor = source.FocusShiftAFactor;
            this.FocusShiftBFactor = source.FocusShiftBFactor;
            this.FocusShiftCFactor = source.FocusShiftCFactor;
            this.XStretchFactor = source.XStretchFactor;
            this.YStretchFactor = source.YStretchFactor;
            this.FocusShiftXScalePlus = source.FocusShiftXScalePlus;
            this.FocusShiftYScalePlus = source.FocusShiftYScalePlus;
            this.FocusShiftXScaleMinus = source.FocusShiftXScaleMinus;
            this.FocusShiftYScaleMinus = source.FocusShiftYScaleMinus;
            this.ZMax = source.ZMax;
            this.ZMin = source.ZMin;
        }


        /// <summary>
        /// Set everything to default values (only 1's and 0's)
        /// </summary>
        public void SetToDefaults()
        {
            //Set up some defaults
            this.Table1Rotation = 0.0f;
            this.Table2Rotation = 0.0f;
            this.Table3Rotation = 0.0f;
            this.Table4Rotation = 0.0f;

            // Only the four tables' rotation, gain and offset are reset, to 0, 1 and 0. LensName,
            // KFactor, ZMode, CalibrateFlag and the other lens-level values keep their current
            // values.
            this.Table1XGain = 1.0f;
            this.Table1XOffset = 0;
            this.Table1YGain = 1.0f;
            this.Table1YOffset = 0;
            this.Table2XGain = 1.0f;
            this.Table2XOffset = 0;
            this.Table2YGain = 1.0f;
            this.Table2YOffset = 0;
            this.Table3XGain = 1.0f;
            this.Table3XOffset = 0;
            this.Table3YGain = 1.0f;
            this.Table3YOffset = 0;
            this.Table4XGain = 1.0f;
            this.Table4XOffset = 0;
            this.Table4YGain = 1.0f;
            this.Table4YOffset = 0;
        }

        /// <summary>
        /// Find the file name of a lens file based upon display name
        /// In this case, the lens display name is also in the lens file
        /// </summary>
        /// <param name="pstrDisplayName">Display name of correction</param>
        /// <param name="pstrPath">Path to search</param>
        /// <param name="pstrSuggestedFile">Suggested first file to try (can be empty)</param>
        /// <returns>File Name only (no path)</returns>
        public static string FindLensFile(string pstrDisplayName, string pstrPath, string pstrSuggestedFile)
        {
            // An empty display name or search path returns "" without touching the disk.
            if (pstrDisplayName.Length == 0 || pstrPath.Length == 0)
            {
                return "";
            }

            string strFullPathSuggested;
            string strKey;

            if (pstrSuggestedFile.Length > 0)
            {
                strFullPathSuggested = Path.Combine(pstrPath, pstrSuggestedFile);
                // A suggested name without an extension is tried as .txt, so "Lens100" checks
                // Lens100.txt. The name returned is still the suggestion exactly as given, without
                // the added extension.
                if (Path.GetExtension(pstrSuggestedFile).Length == 0)
                {
                    strFullPathSuggested += ".txt";
                }
                if (File.Exists(strFullPathSuggested))
                {
                    strKey = GetPrivateString(strFullPathSuggested, "name");
                    // The match is on the name= value inside the file, not on the file name, and
                    // is exact and case-sensitive.
                    if (strKey.CompareTo(pstrDisplayName) == 0)
                    {
                        return pstrSuggestedFile;
                    }
                }
            }

            // The fallback scans only the top level of pstrPath. A missing folder makes GetFiles
            // throw to the caller.
            string[] strFiles = Directory.GetFiles(pstrPath, "*.txt");
            if (strFiles.Length == 0)
            {
                return "";
            }

            string strFullPath;
            // The first file whose name= value matches wins, in the order GetFiles returns them;
            // the suggested file may be read a second time here.
            foreach (string str in strFiles)
            {
                strFullPath = GetPrivateString(str, "name");
                if (strFullPath.CompareTo(pstrDisplayName) == 0)
                {
                    // Only the file name is returned, so callers combine it with pstrPath
                    // themselves.
                    return Path.GetFileName(str);
                }
            }

            return "";  //Didn't find a match
        }

        /// <summary>
        /// This used to return the keys section of the ini file.
        /// </summary>
        /// <param name="pstrPathFile"></param>
        /// <param name="pstrName"></param>
        /// <returns></returns>
        private static string GetPrivateString(string pstrPathFile, string pstrName)
        {
            try
            {
                // Scans for the first line containing key=. The value is taken after the first
                // key-length-plus-one characters, so the key is expected at the start of the line:
                // key name with the line "name=Lens A" gives "Lens A".
                StreamReader srReader = new StreamReader(pstrPathFile);

                string strLine = srReader.ReadLine();
                while (strLine != null)
                {
                    string strMatch = pstrName + "=";
                    int iFindIndex = strLine.IndexOf(strMatch);
                    if (iFindIndex >= 0)
                    {
                        srReader.Close();
                        return strLine.Substring((strMatch).Length);
                    }

                    strLine = srReader.ReadLine();
                }

                srReader.Close();
            }
            catch
            {
            }

            // A missing key, an unreadable file and any exception all give "", so callers cannot
            // tell these cases apart.
            return "";
        }
	}
}
