using System;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides programming interface to the CustomMotion stage drive electronics.
	/// </summary>

	public sealed class CustomMotion : BaseMotionDevice
	{
        internal static readonly string ModelName = "Custom Motion";

		#region Constructors

        /// <summary>
        /// Public Constructor.
        /// </summary>
        public CustomMotion()
            : base()
        {
        }

		#endregion

        #region Public Methods

        public override int NumProperties(int count)
        {
            return base.NumProperties(count);
        }

        internal override string GetModelName()
        {
            return ModelName;
        }

        internal override void Copy(BaseMotionDevice obj)
        {
            base.Copy(obj);
        }

        internal override BaseMotionDevice Clone()
        {
            BaseMotionDevice clone;
            
            // The clone is created as this concrete type, then filled in through Copy, so it has
            // the same state as this object.
            clone = new CustomMotion();
            clone.Copy(this);
            return clone;
        }

        #endregion
    }

    /// <summary>
    /// Correction table stored in binary form.
    /// Encasulates the BaseCorrTable object.
    /// </summary>
    public sealed class BelvevoCorrTable : BaseCorrTable
    {
        #region Public Methods

        public override string FileExtension
        {
            get
            {
                return "bin";
            }
        }

        /// <summary>
        /// Imports a correct able from an vendor ASCII file.
        /// </summary>
        /// <param name="pstrFilename">The file to import.</param>
        /// <returns>A valid enumeration</returns>
        public override CalriNo.LECDefinitions.LECResponse FromVendorTableFile(string pstrFilename)
        {
            // Returns success without reading the file, and the table is left unchanged.
            return LECResponse.LEC_SUCCESS;
        }

        public void ToFile(string pstrFilename)
        {
        }
        #endregion
    }

    /// <summary>
    /// Provides programming interface to the GSI corrections.
    /// Encasulates the BaseCorrTable object.
    /// </summary>
    public sealed class GSICorrTable : BaseCorrTable
    {
        #region Public Methods

        public override string FileExtension
        {
            get
            {
                return "asc";
            }
        }

        /// <summary>
        /// Imports a correct able from an vendor ASCII file.
        /// </summary>
        /// <param name="pstrFilename">The file to import.</param>
        /// <returns>A valid enumeration</returns>
        public override CalriNo.LECDefinitions.LECResponse FromVendorTableFile(string pstrFilename)
        {
            int lngPointCount = 0;      // Count calibration points.
            int lngPairPointCount = 0;  // Use to calculate correction pattern array index.

            string vstrFilename = pstrFilename; //validate filename
            // A name with no extension gets this table's extension added to it, for example
            // "table" becomes "table.asc".
            if (System.IO.Path.GetExtension(pstrFilename).Length == 0)
            {
                vstrFilename = pstrFilename + "." + this.FileExtension;
            }

            System.IO.TextReader objStreamReader = new System.IO.StreamReader(vstrFilename);
            string strFileLine = "";
            bool bCalibrationPoints = false;
            // Reading stops at the first of end of file, the "QT" marker or 4225 * 3 values. Lines
            // before "LT" are skipped, and if "LT" never appears the table is left unchanged.
            while (((strFileLine = objStreamReader.ReadLine()) != null) && (lngPointCount != 4225 * 3))
            {
                if (bCalibrationPoints)
                {
                    // Check for end of calibration data table.
                    if (strFileLine.CompareTo("QT") == 0)
                    {
                        break;
                    }

                    // Assign calibration point vector.
                    LECCommonLib.Point3D tdsVector = CorrectionPointTable[lngPairPointCount];

                    // Load correction points by axis.
                    if (lngPointCount < 4225)
                    {
                        tdsVector.Y = Convert.ToDouble(strFileLine);
                    }
                    else if (lngPointCount < 4225 * 2)
                    {
                        tdsVector.X = Convert.ToDouble(strFileLine);
                    }
                    else
                    {
                        tdsVector.Z = Convert.ToDouble(strFileLine);
                    }

                    // Initialise correction point vector calibration table.
                    CorrectionPointTable[lngPairPointCount] = tdsVector;

                    lngPointCount += 1;
                    // The index wraps every 4225 values, so each of the three axis blocks writes
                    // over the same 4225 points. For example, value 4226 (count 4225) goes to
                    // index 0 as X.
                    lngPairPointCount = (lngPairPointCount + 1) % 4225;
                }
                else
                if (strFileLine.CompareTo("LT") == 0)
                {
                    // Find the start of the calibration data table.
                    bCalibrationPoints = true;
                }
            }

            objStreamReader.Close();

            return LECResponse.LEC_SUCCESS;
        }

        public void ToFile(string pstrFilename)
        {
            System.IO.TextWriter objStreamWriter = new System.IO.StreamWriter(pstrFilename);
            objStreamWriter.WriteLine("LT");

            int i;
            // The Y, X and Z blocks are written one after another, between the "LT" and "QT"
            // markers that FromVendorTableFile looks for.
            for (i = 0; i < totalPoints; i++)
            {
                // Values are rounded to whole numbers, so any fractional correction is lost.
                // Reading the file back gives integers.
                objStreamWriter.WriteLine(Convert.ToInt32(Math.Round(CorrectionPointTable[i].Y,0)));
            }

            for (i = 0; i < totalPoints; i++)
            {
                objStreamWriter.WriteLine(Convert.ToInt32(Math.Round(CorrectionPointTable[i].X,0)));
            }

            for (i = 0; i < totalPoints; i++)
            {
                objStreamWriter.WriteLine(Convert.ToInt32(Math.Round(CorrectionPointTable[i].Z,0)));
            }

            objStreamWriter.WriteLine("QT");

            objStreamWriter.Close();
        }
        #endregion
    }
}
