using System;
using System.IO;
using System.Xml;




namespace CalriNo.SolbeLia {
    
    public class AtTransform : AtTransformReader {

        /// <summary>
        /// Constructor
		/// to contstruct an empty object
        /// </summary>
        public AtTransform() {
        }

        /// <summary>
        /// ToBytes()
        
        /// Given the stored TransformStream convert it to a byte stream that contains
        /// the stream and all of its lengths.
        /// </summary>
        /// <returns>A byte-stream containing our job and its data</returns>
        public byte[] ToBytes() {
            // Convert the target ID from the job to a byte stream
            byte[] pbTransformID = BitConverter.GetBytes(AtTransformReader.ID);

            byte[] pbM00 = BitConverter.GetBytes(m00);
            byte[] pbM01 = BitConverter.GetBytes(m01);
            byte[] pbM10 = BitConverter.GetBytes(m10);
            byte[] pbM11 = BitConverter.GetBytes(m11);

            // Create and combine all of the byte streams into one to be transmitted.
            int iSize = sizeof(uint) +
                        pbM00.Length +
                        pbM01.Length +
                        pbM10.Length +
                        pbM11.Length;

            byte[] pbReturnStream = new byte[iSize];
            int iIncr = 0;

            Array.Copy(pbTransformID, 0, pbReturnStream, iIncr, 4);
            iIncr += 4;
            Array.Copy(pbM00, 0, pbReturnStream, iIncr, pbM00.Length);
            iIncr += pbM00.Length;
            Array.Copy(pbM01, 0, pbReturnStream, iIncr, pbM01.Length);
            iIncr += pbM01.Length;
            Array.Copy(pbM10, 0, pbReturnStream, iIncr, pbM10.Length);
            iIncr += pbM10.Length;
            Array.Copy(pbM11, 0, pbReturnStream, iIncr, pbM11.Length);
            iIncr += pbM11.Length;

            return pbReturnStream;
        }

        /// <summary>
        /// From XML Read
        /// called to set the internal data package from an XML input stream
        /// </summary>
        /// <param name="pstrData">The XML Formatted string with the specified data for this job</param>
        /// <param name="strErrorMsg">If an error occurs with the data this function returns false; if false strErrorMsg may contain 
        ///   the error information</param>
        /// <returns>bool result</returns>
        public bool FromXML(string pstrData, out string strErrorMsg) {
            strErrorMsg = "";
            StringReader pStringReader = new StringReader(pstrData);
            XmlTextReader pXMLReader = new XmlTextReader(pStringReader);
            pXMLReader.DtdProcessing = DtdProcessing.Prohibit;
            pXMLReader.XmlResolver = null;

            try {
                bool bCheckRead = false;
                bool bNext = pXMLReader.Read();
                while (bNext) {
                    if (pXMLReader.NodeType == XmlNodeType.Element) {
                        if (pXMLReader.Name.CompareTo("Data") == 0) {
                            if (pXMLReader.GetAttribute("type").CompareTo("ServiceData") == 0) {
                                bNext = pXMLReader.Read();
                                continue;
                            }
                            else {
                                /// if the type is not what we expect then return an error
                                pXMLReader.Close();
                                pStringReader.Close();
                                return false;
                            }
                        }
                        else if (pXMLReader.Name.CompareTo("Msg") == 0) {
                            if (pXMLReader.GetAttribute("id").CompareTo("SetTransform") == 0) {
                                bCheckRead = true;
                            }
                            else {

                                pXMLReader.Close();
                                pStringReader.Close();
                                return false;
                            }
                        }
                        if (bCheckRead) {
                            string[] pstrValues = null;
                            while (pXMLReader.Read()) {

                                if (pXMLReader.NodeType == XmlNodeType.Text) {
                                    pstrValues = pXMLReader.Value.Split(',');
                                    if (4 != pstrValues.Length) {
                                        strErrorMsg = "Invalid number of parameters expecting 4.";
                                        return false;
                                    }

                                    m00 = (float)System.Convert.ToDouble(pstrValues[0]);
                                    m01 = (float)System.Convert.ToDouble(pstrValues[1]);
                                    m10 = (float)System.Convert.ToDouble(pstrValues[2]);
                                    m11 = (float)System.Convert.ToDouble(pstrValues[3]);
                                    break;
                                }

                                else if (pXMLReader.NodeType == XmlNodeType.EndElement) {
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    /// do the read for to move to the next element
                    bNext = pXMLReader.Read();
                }
                pXMLReader.Close();
                pStringReader.Close();
                return true;
            }
            catch (System.Exception e) {
                strErrorMsg = "Session.sendPriority.Transform Data convert error - Exception =  " + e.Message;
                pXMLReader.Close();
                pStringReader.Close();
                return false;
            }
        }

    }
}
