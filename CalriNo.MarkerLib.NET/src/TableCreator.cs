using System;
using System.IO;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Computes the field of a two mirror scan head focused by a plain (not f-theta) lens and
    /// writes the correction table that takes out its pincushion distortion. Lengths are in mm,
    /// angles in degrees; the mirror deflection angle is the largest optical deflection from the
    /// centre on either axis.
    /// </summary>
    internal sealed class TableCreator
    {
        /// <summary>
        /// Grid points per axis, as read by RaylaseCorrTable.
        /// </summary>
        private const int arraySize = 65;

        /// <summary>
        /// Command units across the field (16 bit).
        /// </summary>
        private const double fieldBits = 65536.0;

        internal TableCreator()
        {
        }

        /// <summary>
        /// The widest square field the head reaches on each axis: a beam deflected by the angle
        /// lands at focalLength * tan(angle) from the centre.
        /// </summary>
        internal void Max2DField(double mirrorDeflectionAngle, double focalLength, ref double fieldSize)
        {
            fieldSize = 2.0 * focalLength * Math.Tan(mirrorDeflectionAngle * Math.PI / 180.0);
        }

        /// <summary>
        /// Writes a 65 x 65 correction table for a field of fieldSize to filePath in the Raylase
        /// .gcd layout (row by row; per point a UInt16 z, then the Int16 x and y corrections in
        /// command units) and returns the k-factor (command units per mm) in kFactor. At each
        /// grid point the correction is the mirror command that reaches the point minus the
        /// command a linear scale would give. Only HP_2D_PINCUSION tables are made.
        /// </summary>
        internal LECResponse Create2DTable(string filePath, CorrTableType tableType, double mirrorDeflectionAngle,
            double focalLength, double fieldSize, ref double kFactor)
        {
            if (tableType != CorrTableType.HP_2D_PINCUSION)
                return LECResponse.lecrNotImplemented;

            double maxField = 0;
            Max2DField(mirrorDeflectionAngle, focalLength, ref maxField);
            if (string.IsNullOrEmpty(filePath) || focalLength <= 0 || fieldSize <= 0 || fieldSize > maxField)
                return LECResponse.LS_ERROR;

            double bitsPerMM = fieldBits / fieldSize;
            // Mirror commands are proportional to the angle and match bitsPerMM at the centre,
            // where the position is focalLength * angle.
            double bitsPerRadian = bitsPerMM * focalLength;
            int half = arraySize / 2;

            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Create, FileAccess.Write)))
                {
                    for (int row = 0; row < arraySize; row++)
                    {
                        for (int col = 0; col < arraySize; col++)
                        {
                            double x = (col - half) * fieldSize / (arraySize - 1);
                            double y = (row - half) * fieldSize / (arraySize - 1);

                            // The y mirror comes second: it sets y = f tan(thetaY); the x mirror
                            // then sweeps a circle of radius sqrt(f^2 + y^2).
                            double thetaY = Math.Atan(y / focalLength);
                            double thetaX = Math.Atan(x / Math.Sqrt(focalLength * focalLength + y * y));

                            writer.Write((UInt16)0);
                            writer.Write(ToInt16(thetaX * bitsPerRadian - x * bitsPerMM));
                            writer.Write(ToInt16(thetaY * bitsPerRadian - y * bitsPerMM));
                        }
                    }
                }
            }
            catch (IOException)
            {
                return LECResponse.lecrERROR_OPENING_FILE;
            }
            catch (UnauthorizedAccessException)
            {
                return LECResponse.lecrERROR_OPENING_FILE;
            }

            kFactor = bitsPerMM;
            return LECResponse.NoError;
        }

        private static Int16 ToInt16(double value)
        {
            return (Int16)Math.Max(Int16.MinValue, Math.Min(Int16.MaxValue, Math.Round(value)));
        }
    }
}
