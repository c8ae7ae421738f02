using System;
using System.Xml;
using CalriNo.LECCommonLib;
namespace CalriNo.SolbeLia {

    public class LoopJobData : LoopJobReader, IBaseXmlWriter, IByteData {

		/// <summary>
		/// LoopJobdata()
		/// 
		/// Constructor
		/// </summary>
        public LoopJobData() { }

        /// <summary>
        /// LoopJobData()
        /// 
        /// constructor
        /// Given a byte stream, copy the stream into the job content.
        /// essentially a de-streamer.
        /// </summary>
        /// <param name="pbPacketStream">The byte stream containing the job content</param>
        public LoopJobData(byte[] pbPacketStream) {

            int iSize = pbPacketStream.Length;

            if (iSize == 0) return;

			// Extract the Job
            int iIncr = 0;
			JobContent		= new byte[iSize];
			Array.Copy(pbPacketStream, iIncr, JobContent, 0, iSize);
            iIncr			+= iSize;
        }

        /// <summary>
        /// ToBytes()
        /// 
        /// Given the stored Job convert it to a byte stream that contains
        /// the Job and all of its lengths.
        /// </summary>
        /// <returns>A byte-stream containing our job and its data</returns>
        public byte[] ToBytes() {
            if ( JobContent == null || JobContent.Length == 0 ) {
                return null;
            }

            /// Create and combine all of the byte streams into one to be transmitted.
			byte[] pbReturnStream	= new byte[JobContent.Length];

			int iIncr				= 0;

			// Copy in the Job
			Array.Copy(JobContent, 0, pbReturnStream, iIncr, JobContent.Length);
			iIncr					+= JobContent.Length;

			return pbReturnStream;
		}
		#region - XML Writing -

        /// <summary>
        /// ToXML()
        /// 
        /// To build an XML Stream from an existing object.
        /// </summary>
        /// <returns>A string containing the results of the build.</returns>
        public string ToXML() {
            return XmlHelper.ToXML(this, 0, false);
        }
        /// <summary>
        /// ToXML()
        /// 
        /// To build an XML Stream from an existing object.
        /// </summary>
        /// <returns>A string containing the results of the build.</returns>
        public string ToXML(uint puiTabIndent) {
            return XmlHelper.ToXML(this, puiTabIndent, false);
        }

        /// <summary>
        /// ToXMLHeader()
        /// 
        /// To build the header only of an XML Stream from an existing object.
        /// </summary>
        /// <returns>A string containing the results of the build.</returns>
        public string ToXMLHeader() {
            return XmlHelper.ToXMLHeader(this);
        }
        /// <summary>
        /// ToXMLFooter()
        /// 
        /// To build the Footer only of an XML Stream from an existing object.
        /// </summary>
        /// <returns>A string containing the results of the build.</returns>
        public string ToXMLFooter() {
            return XmlHelper.ToXMLFooter(this);
        }

        public void ToXML(System.Xml.XmlTextWriter poWrite, uint puiTabIndent) { }

        /// <summary>
        /// ToXMLHeader()
        /// 
        /// To build the header only of an XML Stream from the passed Writer object
        /// </summary>
        /// <param name="poWrite">The StreamWriter object that we should write the data to</param>
        public void ToXMLHeader(System.Xml.XmlTextWriter poWrite) {
            XmlHelper.ToXMLHeader(poWrite, Type, Version);
        }

        /// <summary>
        /// ToXMLFooter()
        /// 
        /// To build the Footer only of an XML Stream from the passed Writer object
        /// </summary>
        /// <param name="poWrite">The StreamWriter object that we should write the data to</param>
        public void ToXMLFooter(System.Xml.XmlTextWriter poWrite) {
            XmlHelper.ToXMLFooter(poWrite);
        }

        #endregion - XML Writing -

	}
}
