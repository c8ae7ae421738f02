/*
 * Keeps three 65×65 integer grids of Z, X and Y correction values and fills them in one of two
 * ways: by reading a binary file of 16-bit records, or by computing them from an f-theta model.
 * The grids can then be written back to a binary file. The three arrays are the only state the
 * methods share, so a load or a calculation must run before a save has anything meaningful to
 * write. On load, each X and Y value gets a grid offset of (index − 32) × 1024 added, and save
 * subtracts the same offset. Public methods report an integer status: 0 for success, 1 for
 * rejected arguments, and other codes for file or range failures.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace melmefen.LaserControl
{
    public class CorrectionCollection
    {
        /// <summary>
        /// The file routines index these grids as [row, col], and the calculation indexes them as
        /// [iX, iY], so iX takes the row slot. Both indexes run 0..64, with 32 as the grid centre.
        /// </summary>
        private int[,] iCorValueZ;
        private int[,] iCorValueX;
        private int[,] iCorValueY;

        /// <summary>
        /// This is π/180, the factor that converts degrees to radians.
        /// </summary>
        private const double dblDegToRad = 0.017453292519943295D;
        /// <summary>
        /// This is 2^15. A correction angle equal to the maximum scan angle maps to this many bits.
        /// </summary>
        private const double dblMaxBits = 32768.0D;
        private object dblRadToBits;

        /// <summary>
        /// This is one file record of three shorts. The field order Z, X, Y is the order in which
        /// FileGet and FilePut read and write them.
        /// </summary>
        private struct corType
        {
            public short sZ;
            public short sX;
            public short sY;
        }

        public CorrectionCollection()
        {
            // Each size of 65 gives indexes 0..64, which is the range every loop in this class
            // walks.
            iCorValueZ = new int[65, 65];
            iCorValueX = new int[65, 65];
            iCorValueY = new int[65, 65];
        }

        /// <summary>
        /// Only iType 1 is read; any other type returns 1 without opening the file. The method
        /// returns 0 after all 4225 records are read, or 2 if anything throws. Grid entries stored
        /// before a failure stay in place.
        /// </summary>
        public int LoadCorrectionTableValues(string strPathName, int iType)
        {
            checked
            {
                // This is a one-element buffer that is reused for every record.
                corType[] iCorValues = new corType[1];

                if (iType == 1)
                {
                    int functionReturnValue;
                    int lFileNum = 0;
                    int iRow = 0;
                    int iCol = 0;

                    ValueType iCorValue;

                    lFileNum = Microsoft.VisualBasic.FileSystem.FreeFile();
                    try
                    {
                        FileSystem.FileOpen(lFileNum, strPathName, OpenMode.Binary, OpenAccess.Default, OpenShare.Default, -1);

                        // The column is the outer loop, so records run down each column. For
                        // example, the 0-based record 65 lands at row 0, column 1.
                        for (iCol = 0; iCol <= 64; iCol++)
                        {
                            for (iRow = 0; iRow <= 64; iRow++)
                            {
                                // The current buffer value is boxed so that FileGet can read a
                                // record of its type into it. The result is then unboxed back into
                                // the buffer.
                                iCorValue = iCorValues[0];
                                FileSystem.FileGet(lFileNum, ref iCorValue, -1L);
                                if (iCorValue == null)
                                {
                                    iCorValues[0] = default(corType);
                                }
                                else
                                {
                                    iCorValues[0] = (corType)iCorValue;
                                }
                                iCorValueZ[iRow, iCol] = iCorValues[0].sZ;
                                // The offset turns the stored delta into an absolute value. For
                                // example, row 0 with sX 10 gives 10 − 32768 = −32758. Y uses the
                                // column in the same way.
                                iCorValueX[iRow, iCol] = iCorValues[0].sX + (iRow - 32) * 1024;
                                iCorValueY[iRow, iCol] = iCorValues[0].sY + (iCol - 32) * 1024;
                            }
                        }
                        functionReturnValue = 0;
                    }
                    catch (System.Exception exception1)
                    {
                        ProjectData.SetProjectError(exception1);
                        functionReturnValue = 2;
                        ProjectData.ClearProjectError();
                    }
                    finally
                    {
                        // The file number is released whether the read succeeded or failed.
                        FileSystem.FileClose(new int[1] { lFileNum });
                    }

                    return functionReturnValue;
                }
                return 1;
            }
        }

        public int LoadCorrectionTableHeader(string strPathName, int intType)
        {
            return 0;
        }

        public int GetCorrectionParametersRL(ref string strName, ref double dblResolution, ref int int3D, ref double dblAperture, ref double dblFocalLength)
        {
            return 0;
        }

        public int GetMaximumFThetaField(double dblMaxAngle, double dblFNumber, ref double dblMaxField)
        {
            int functionReturnValue;
            double angle;
            double drvTanAngle;
            double drvSin;
            if (dblMaxAngle > 0.0D & dblFNumber > 0.0D)
            {
                angle = dblMaxAngle * dblDegToRad;
                drvTanAngle = Math.Tan(angle);
                drvSin = Math.Atan(Math.Sin(angle) / drvTanAngle);
                dblMaxField = Math.Acos(Math.Pow(Math.Cos(angle), 2.0)) * Math.Sin(drvSin) * dblFNumber * 2.0D;
                functionReturnValue = 0;
            }
            else
            {
                functionReturnValue = 1;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// The method rebuilds every grid entry: Z becomes 0, and X and Y become model angles
        /// converted to bits. It returns 1 with the grids untouched if any input is not positive.
        /// It returns 2 if some entry exceeds the signed 16-bit range, with every entry still
        /// written, and otherwise returns 0. For example, a field size of 100 gives a resolution of
        /// 655.36.
        /// </summary>
        public int CalculateFThetaCorrection(double dblMaxAngle, double dblFNumber, double dblFieldSize, ref double dblResolution)
        {
            checked
            {
                int functionReturnValue;
                double dblXFThetaCor, dblYFThetaCor, dblYFThetaCorDeg, dblYFThetaCorBits;
                if (dblMaxAngle > 0.0D & dblFNumber > 0.0D & dblFieldSize > 0.0D)
                {
                    functionReturnValue = 0;
                    for (int iY = 0; iY <= 64; iY++)
                    {
                        for (int iX = 0; iX <= 64; iX++)
                        {
                            this.iCorValueZ[iX, iY] = 0;
                            dblXFThetaCor = this.CalculateXFThetaCorrection(dblFieldSize, dblFNumber, iX, iY);
                            // Radians are converted to degrees, taken as a fraction of the maximum
                            // angle and scaled. For example, 0.01 rad with a maximum of 20° gives
                            // 0.573° / 20 × 32768 ≈ 939.
                            this.iCorValueX[iX, iY] = (int)Math.Round(dblXFThetaCor / dblDegToRad / dblMaxAngle * dblMaxBits);
                            dblYFThetaCor = this.CalculateYFThetaCorrection(dblFieldSize, dblFNumber, iX, iY);
                            dblYFThetaCorDeg = dblYFThetaCor / dblDegToRad;
                            dblYFThetaCorBits = dblYFThetaCorDeg / dblMaxAngle;
                            this.iCorValueY[iX, iY] = (int)Math.Round(dblYFThetaCorBits * dblMaxBits);
                            // A flagged entry does not stop the loops, so the rest of the grid is
                            // still filled.
                            if (this.iCorValueZ[iX, iY] > 32767.0D | this.iCorValueX[iX, iY] > 32767.0D | this.iCorValueY[iX, iY] > 32767.0D)
                            {
                                functionReturnValue = 2;
                            }
                            if (this.iCorValueZ[iX, iY] < -32768.0D | this.iCorValueX[iX, iY] < -32768.0D | this.iCorValueY[iX, iY] < -32768.0D)
                            {
                                functionReturnValue = 2;
                            }
                        }
                    }
                    dblResolution = 65536.0D / dblFieldSize;
                }
                else
                {
                    functionReturnValue = 1;
                }
                return functionReturnValue;
            }
        }

        /// <summary>
        /// The method returns δ = atan(x / sqrt((r / tan(r/F))² + y²)), where r is the radial
        /// distance of the grid point from the centre.
        /// </summary>
        private double CalculateXFThetaCorrection(double dblFieldSize, double dblFNumber, int intX, int intY)
        {
            checked
            {
                double dblXFThetaCorrection, dblAbsField, dblDel, dblGamma, dblOmegaStar, dblx, dblZ, dblTan, dblR;
                // Each index maps linearly onto the field: 0 maps to −size/2, 32 to 0 and 64 to
                // +size/2. For example, size 100 and index 48 give 50 × 16/32 = 25.
                double dblY = (dblFieldSize / 2.0D) * ((intY - 32) / 32.0D);
                double dblX = (dblFieldSize / 2.0D) * ((intX - 32) / 32.0D);
                dblAbsField = Math.Pow(Math.Pow(dblX, 2.0D) + Math.Pow(dblY, 2.0D), 0.5D);
                // At the centre r is 0, and both expressions would divide by it, so the result
                // there is set to 0.
                if (dblAbsField != 0.0D)
                {
                    dblOmegaStar = dblAbsField / dblFNumber;
                    dblTan = Math.Tan(dblOmegaStar);
                    dblR = dblY * dblTan;
                    dblZ = dblR / dblAbsField;
                    dblx = Math.Atan(dblZ);

                    dblGamma = Math.Atan(dblY * Math.Tan(dblAbsField / dblFNumber) / dblAbsField);
                    dblDel = Math.Atan(dblX / Math.Pow(Math.Pow(dblAbsField / Math.Tan(dblAbsField / dblFNumber), 2.0D) + Math.Pow(dblY, 2.0D), 0.5D));
                }
                else
                {
                    dblDel = 0.0D;
                }
                dblXFThetaCorrection = dblDel;
                return dblXFThetaCorrection;
            }
        }

        /// <summary>
        /// The method returns γ = atan(y · tan(r/F) / r) and uses the same index-to-field mapping
        /// as the X correction. The centre again yields 0.
        /// </summary>
        private double CalculateYFThetaCorrection(double dblFieldSize, double dblFNumber, int intX, int intY)
        {
            checked
            {
                double dblYFThetaCorrection, dblAbsField, dblGamma, dblOmegaStar, dblx, dblZ, dblTan, dblHold, dblR;
                double dblY = (dblFieldSize / 2.0D) * ((intY - 32) / 32.0D);
                double dblX = (dblFieldSize / 2.0D) * ((intX - 32) / 32.0D);
                dblAbsField = Math.Pow(Math.Pow(dblX, 2.0D) + Math.Pow(dblY, 2.0D), 0.5D);
                dblHold = Math.Tan(dblAbsField / dblFNumber);
                if (dblAbsField != 0.0D)
                {
                    dblOmegaStar = dblAbsField / dblFNumber;
                    dblTan = Math.Tan(dblOmegaStar);
                    dblR = dblY * dblTan;
                    dblZ = dblR / dblAbsField;
                    dblx = Math.Atan(dblZ);

                    dblGamma = Math.Atan(dblY * Math.Tan(dblAbsField / dblFNumber) / dblAbsField);
                }
                else
                {
                    dblGamma = 0.0D;
                }
                dblYFThetaCorrection = dblGamma;
                return dblYFThetaCorrection;
            }
        }

        /// <summary>
        /// The method returns 1 for an empty path or a type ≤ 0, 4 for any positive type other than
        /// 1, 3 on any exception and 0 on success. Records written before a failure remain in the
        /// file.
        /// </summary>
        public int SaveCorrectionTableValues(string strPathName, int iType)
        {
            checked
            {
                int iDiff;
                corType[] iCorValues = new corType[1];
                if ((Operators.CompareString(strPathName, "", false) != 0) & iType > 0)
                {
                    if (iType == 1)
                    {
                        int functionReturnValue;

                        int lFileNum = 0;
                        int iRow = 0;
                        int iCol = 0;

                        lFileNum = FileSystem.FreeFile();

                        try
                        {
                            FileSystem.FileOpen(lFileNum, strPathName, OpenMode.Binary, OpenAccess.Default, OpenShare.Default, -1);
                            for (iCol = 0; iCol <= 64; iCol++)
                            {
                                for (iRow = 0; iRow <= 64; iRow++)
                                {
                                    iCorValues[0].sZ = Conversions.ToShort(this.iCorValueZ[iRow, iCol]);
                                    // This removes the offset added on load. For example, −32758
                                    // at row 0 becomes 32768 − 32758 = 10. ToShort throws when a
                                    // difference leaves the short range, which ends in code 3.
                                    iDiff = (iRow - 32) * -1024 + this.iCorValueX[iRow, iCol];
                                    iCorValues[0].sX = Conversions.ToShort(iDiff);
                                    iDiff = (iCol - 32) * -1024 + this.iCorValueY[iRow, iCol];
                                    iCorValues[0].sY = Conversions.ToShort(iDiff);
                                    // Records are written in the same column-major order as the
                                    // load, so positions match on a later read.
                                    FileSystem.FilePut(lFileNum, iCorValues[0], -1L);
                                }
                            }
                            functionReturnValue = 0;
                        }
                        catch (System.Exception exception2)
                        {
                            ProjectData.SetProjectError(exception2);
                            functionReturnValue = 3;
                            ProjectData.ClearProjectError();
                        }
                        finally
                        {
                            FileSystem.FileClose(new int[1] { lFileNum });
                        }

                        return functionReturnValue;
                    }
                    return 4;
                }
                return 1;
            }
        }
    }
}
