/*
 * Loads a comma-separated correction table into the inherited CorrectionPointTable. Each line
 * supplies one point: X and Y are sign-flipped, Z keeps its sign, and lines fill the table from
 * the highest index downward.
 */
using System;
using System.IO;
using System.Globalization;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public sealed class NutfieldCorrTable : BaseCorrTable
    {
        public NutfieldCorrTable() : base() { }

        public override string FileExtension
        {
            get
            {
                return ("csv");
            }
        }

        public override LECResponse FromVendorTableFile(string pstrFilename)
        {
            string correctTableFilename = pstrFilename;
            string Extstr;

            Extstr = Path.GetExtension(pstrFilename);

            // Only a name with no extension at all gets the csv extension; a name with any other
            // extension is opened as given.
            if (Extstr.Length == 0)
            {
                correctTableFilename = pstrFilename + "." + FileExtension;
            }

            TextReader reader = new StreamReader(correctTableFilename);
            string tmpStr = "";
            string[] head = null;
            // 1024 * 4 + 128 is 4224, so lines go to indices 4224 down to 0, and at most 4225
            // lines are used.
            const int maxPoints = 1024 * 4 + 128;
            int tableIndex = maxPoints;
            while ((tmpStr = reader.ReadLine()) != null)
            {
                if (tableIndex < 0)
                    break;

                Point3D cpoint = CorrectionPointTable[tableIndex];
                // Each line needs at least three comma-separated numeric fields, and fields past
                // the third are ignored. Parsing uses the invariant culture, so a period is the
                // decimal separator whatever the machine locale.
                head = tmpStr.Split(new char[] { ',' });
                {
                    cpoint.X = Convert.ToDouble(head[0], CultureInfo.InvariantCulture) * -1.0;
                    cpoint.Y = Convert.ToDouble(head[1], CultureInfo.InvariantCulture) * -1.0;
                    cpoint.Z = Convert.ToDouble(head[2], CultureInfo.InvariantCulture);
                }
                tableIndex--;
            }

            reader.Close();
            return LECResponse.LEC_SUCCESS;
        }

        public void ToFile(string pstrFilename)
        {
        }
    }
}
