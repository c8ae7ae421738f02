/*
 * Loads a correction table from an XML file through the inherited FromXML, adding the .xml
 * extension when the name has none.
 */
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
	internal sealed class LECCorrTable : CorrTableData
	{
        public LECCorrTable()
        {
        }

        public override string FileExtension
        {
            get
            {
                return "xml";
            }
        }
        public override void FromFile(string pstrFilename)
        {
            string lstrADD = pstrFilename;
			if (Path.GetExtension(pstrFilename).Length == 0)
				lstrADD = pstrFilename + "." + FileExtension;

			// The using block closes the file even if FromXML throws.
			using (StreamReader reader = new StreamReader(lstrADD))
			{
				base.FromXML(reader);
			}
        }
		public void ToFile(string pstrFilename)
		{
		}
	}
}
