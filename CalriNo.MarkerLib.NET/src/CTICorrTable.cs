/*
 * Reads a correction table from an XML file into the inherited CorrectionPointTable.
 * FromVendorTableFile adds the default extension when none is given, wraps the file in a text
 * reader with no external resolver, and walks the nodes in order. An x-axis, y-axis or z-axis
 * element picks which coordinate the next text node fills, and that text is split on commas into
 * the matching points. A Data element whose type attribute is anything other than CorrTableData
 * stops the load with a FormatException.
 */
using System;
using System.IO;	
using System.Security;
using CalriNo.LocalizedStrings;

using cadcontrol = CalriNo.MarkerLib.NET;
using lib = CalriNo.MarkerLib.NET;


using System.Xml;
using System.Xml.Serialization;
using ww = WW;

using CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;
using common = CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET 
{
	public sealed class CTICorrTable : BaseCorrTable
	{
		#region Constructor/Destructor
		public CTICorrTable()
		{
		}
		
		#endregion

		#region properties

        public override string FileExtension
        {
            get { return "xml"; }
        }

        #endregion

        #region methods

        /// <summary>
		/// Loads vendor supplied correction table file
		/// </summary>
		public override LECResponse FromVendorTableFile(string pstrFilename)
		{			
			//Determine the file extension..
			string theFile = pstrFilename;

			// For example, "table" becomes "table.xml", while "table.dat" is opened as given.
			if(Path.GetExtension(pstrFilename).Length == 0)
			{
				theFile = pstrFilename + "." + FileExtension;
			}

            StreamReader ldata = new StreamReader(theFile);
			FromXML(ldata);
						
			// Success is returned whenever parsing finishes; read or parse failures surface as
			// exceptions.
			return LECResponse.LCOM_ERR_SUCCESS;
		}
		private void FromXML(StreamReader poData)
		{
			XmlTextReader xmlRead = new XmlTextReader(poData);
			// With no resolver set, external references such as a DTD are not fetched.
			xmlRead.XmlResolver = null;
			FromXML(xmlRead);
			xmlRead.Close();
		}
		private void FromXML(XmlTextReader xmlRead)
		{
			Int32 lintDataID = 0;
			String locType = null;
			
			while(true)
			{				
				if(xmlRead.NodeType == XmlNodeType.Element)
				{
					switch(xmlRead.Name)
					{
						case("Data"):								
							locType = xmlRead.GetAttribute("type");
							// Rejects files whose Data element carries any other type.
							if(locType.Equals("CorrTableData") != true)							
								throw new FormatException("Parsing " + locType + " when expecting CorrTableData");
							break;
						case("x-axis"):
							lintDataID = 1;
							// Moves past the axis element directly, so the next pass sees its text
							// node instead of reading twice.
							xmlRead.Read();
							continue;
						case("y-axis"):
							lintDataID = 2;
							xmlRead.Read();
							continue;
						case("z-axis"):
							lintDataID = 3;
							xmlRead.Read();
							continue;							
					}
					// Any other element, Data included, is just stepped over.
					xmlRead.Read();
					continue;
				}

				if(xmlRead.NodeType == XmlNodeType.Text && lintDataID > 0)
				{
					// Values are comma-separated and parsed with the invariant culture. For example,
					// "1.5, 2" sets points 0 and 1 to 1.5 and 2.
					string[] stringArr = xmlRead.Value.Split(',');
					int cnt = 0;
					foreach(string datum in stringArr)
					{
						// Parsing with the invariant culture means "1.5" always reads as one and a
						// half, whatever the machine's locale; a value that will not parse throws.
						Double val = Convert.ToDouble(datum.Trim(), System.Globalization.CultureInfo.InvariantCulture);
						switch(lintDataID)
						{
							case(1):
								CorrectionPointTable[cnt].X = val;
								break;
							case(2):
								CorrectionPointTable[cnt].Y = val;
								break;
							case(3):
								CorrectionPointTable[cnt].Z = val;
								break;
							default:
								continue;
						}
						cnt++;
					}
					// Reset so that only the first text node after an axis element is taken and
					// later text is ignored.
					lintDataID = 0;
				}

				if(xmlRead.Read() == false)
					break;

			}
		}
		public void ToFile(string pstrFilename)
		{

		}
		#endregion
	}
}
