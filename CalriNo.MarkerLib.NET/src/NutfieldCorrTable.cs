/*
 * Loads a correction table from a comma-separated vendor file into the inherited
 * CorrectionPointTable, writing each line's three numbers into one point. Lines are read from the
 * top of the file while the table index counts down, so the first line fills entry 4224 and the
 * 4225th line fills entry 0.
 */
using System;
using System.IO;
using System.Globalization;
using CalriNo.LECDefinitions;
namespace CalriNo.MarkerLib.NET
{
    public sealed class NutfieldCorrTable : BaseCorrTable
    {
        public NutfieldCorrTable()
        {
        }

        public override string FileExtension
        {
            get { return "csv"; }
        }

        public override LECResponse FromVendorTableFile(string pstrFilename)
        {
            string fullName = pstrFilename;
            // A name with no extension gets ".csv" appended; a name with any extension is opened
            // as given.
            if (Path.GetExtension(pstrFilename).Length == 0)
            {
                fullName = pstrFilename + "." + FileExtension;
            }
            TextReader inFile = new StreamReader(fullName);
            string dataStr = "";
            string[] splitStr = null;
            int index = 4224;
            while ((dataStr = inFile.ReadLine()) != null)
            {
                // Once entry 0 has been filled the loop stops, so any further lines are ignored.
                if (index < 0)
                {
                    break;
                }
                CalriNo.LECCommonLib.Point3D point = CorrectionPointTable[index];
                splitStr = dataStr.Split(new char[] { ',' });
                // X and Y are negated, and Z is kept. Each line needs three fields parsed with the
                // invariant culture; a missing or non-numeric field throws.
                point.X = Convert.ToDouble(splitStr[0], CultureInfo.InvariantCulture)*-1;
                point.Y = Convert.ToDouble(splitStr[1], CultureInfo.InvariantCulture)*-1;
                point.Z = Convert.ToDouble(splitStr[2], CultureInfo.InvariantCulture);
                index--;
            }
            inFile.Close();
            return LECResponse.lecrOK;
        }

        public void ToFile(string pstrFilename)
        {

        }
    }
}
