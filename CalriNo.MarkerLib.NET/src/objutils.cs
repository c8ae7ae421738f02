/*
 * Static helpers for laser-marking jobs: packing property headers into a byte blob, expanding
 * polygons and spirals into vector lists, estimating jump, mark and delay times for vector and
 * raster jobs, and moving bitmap pixels between Bitmap objects and byte arrays. Vector lists are
 * flat float arrays of triples: an opcode cast to float, then two operands. GetPolygon and
 * GetSpiral produce such triples. The first GetExecuteTime overload expands POLYGON and SPIRAL
 * entries through them, carrying one pen position across the outer and inner walks. To8bpp
 * disposes the bitmap it receives unless that bitmap is already 8bpp indexed.
 */
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LECDefinitions;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    public static class objutils
    {
        /// <summary>
        /// Appends one property to a blob made of a jump table region and a property region. It
        /// writes a jump-table entry in slot numProps, a LECPropertyHeader at propertiesStart and
        /// then the raw propBytes. It then advances propertiesStart and numProps by reference, so
        /// repeated calls pack properties back to back. Example: with header size H,
        /// propertiesStart 100 and 8 property bytes, the entry's listOffset is 100, the header sits
        /// at 100, the data at 100+H, and propertiesStart becomes 108+H. propBytes must not be
        /// null, because its Length is read unconditionally.
        /// </summary>
        internal static void GetPropertyHeaders(ref byte[] byteArray, string structName, string propertyName, 
                                                          ref byte[] propBytes, int arrayRank, ref int jumpTableStart, 
                                                          ref int propertiesStart, ref int numProps)
        {
            JumpTable jt;
            LECPropertyHeader ph;

            jt = new JumpTable();
            ph = new LECPropertyHeader();

            // The entry records where this property's header begins, captured before
            // propertiesStart is advanced below.
            jt.listOffset = propertiesStart;
            jt.listSize = 0;                     // add to this for each element of a list

            if (byteArray != null)
            {
                // Slot n lies n entry-sizes past jumpTableStart. For example, with three
                // properties already written the entry lands at jumpTableStart + 3 *
                // JumpTable.SizeOf(). byteArray must be large enough for every slot.
                int writeTo;

                //Move the beginning of the jumptable forward
                writeTo = jumpTableStart + numProps * JumpTable.SizeOf();

                //Copy the current JumpTable
                Buffer.BlockCopy(jt.ToBytes(), 0, byteArray, writeTo, JumpTable.SizeOf());

                ph.structName = structName;
                ph.propertyName = propertyName;
                ph.size = propBytes.Length;
                // The cast keeps only the low 16 bits of arrayRank.
                ph.arrayRank = (ushort)arrayRank;
                // The data follows the header directly, which matches where propBytes are copied
                // below.
                ph.dataOffset = propertiesStart + LECPropertyHeader.SizeOf();
            }

            if (byteArray != null)
            {
                Buffer.BlockCopy(ph.ToBytes(), 0, byteArray, propertiesStart, LECPropertyHeader.SizeOf());
            }

            // The offsets advance even when byteArray is null. A first pass with a null array
            // therefore totals the bytes needed without writing anything.
            propertiesStart = propertiesStart + LECPropertyHeader.SizeOf();

            if (byteArray != null && propBytes != null)
            {
                // ph.size was set to propBytes.Length in the branch above, and this branch also
                // requires byteArray to be non-null.
                Buffer.BlockCopy(propBytes, 0, byteArray, propertiesStart, ph.size);
            }

            // increment the properties by the number... since this is a byte aray. 
            propertiesStart = propertiesStart + propBytes.Length;

            // increment
            numProps++;
        }

        /// <summary>
        /// Builds a closed regular polygon as vector triples. It jumps to the vertex at angle 0
        /// (center.X + ARadius, center.Y), marks through the remaining vertices counter-clockwise
        /// in math axes, and closes back on the start with MARK_LOC. Example with 4 sides and
        /// radius r: JUMP (cx+r, cy), MARK_NOBUBBLE (cx, cy+r), MARK (cx-r, cy), MARK (cx, cy-r),
        /// MARK_LOC (cx+r, cy), which is 15 floats.
        /// </summary>
        public static float[] GetPolygon(PointF center, float ARadius, int ANumSides)
        {
            float x;
            float y;
            float[] results = null;
            double angle;
            double rotation;
            int start;
            bool first;

            int resultNo = 0;

            // There are ANumSides + 1 triples: one jump, ANumSides - 1 intermediate vertices and
            // one closing mark.
            int totalSize = 3 + (ANumSides * 3);

            // This is the angle step in radians, using 3.141593 for pi. For 6 sides it is 60
            // degrees, about 1.0472.
            rotation = 360.0 / ANumSides * 3.141593 / 180;

            results = new float[totalSize];

            // Opcodes are stored as the float value of the enum's integer, so readers cast them
            // back.
            results[resultNo++] = (int)WinLaseOpcodes.WINLASE_JUMP;
            results[resultNo++] = center.X + ARadius;
            results[resultNo++] = center.Y;

            first = true;
            // The loop starts at 1 because vertex 0 is covered by the opening jump and the closing
            // MARK_LOC. With 1 side the loop does not run and only the jump and the close are
            // emitted.
            for (start = 1; start < ANumSides; start++)
            {
                angle = start * rotation;

                x = (float)(center.X + ARadius * Math.Cos(angle));
                y = (float)(center.Y + ARadius * Math.Sin(angle));

                // Only the first stroke after the jump uses MARK_NOBUBBLE; every later vertex uses
                // plain MARK.
                if (first)
                {
                    results[resultNo++] = (int)WinLaseOpcodes.WINLASE_MARK_NOBUBBLE;
                    first = false;
                }
                else
                {
                    results[resultNo++] = (int)WinLaseOpcodes.WINLASE_MARK;
                }
                results[resultNo++] = x;
                results[resultNo++] = y;
            }

            results[resultNo++] = (int)WinLaseOpcodes.WINLASE_MARK_LOC;
            results[resultNo++] = center.X + ARadius;
            // There is no post-increment here because this is the last slot of the array.
            results[resultNo] = center.Y;

            return results;
        }

        /// <summary>
        /// Emits an Archimedean-style spiral around center. The radius equals AGrowthRate times the
        /// angle in radians, sampled every 36 degrees (10 steps per turn). The list is a jump to
        /// the center followed by numSteps mark triples.
        /// </summary>
        public static float[] GetSpiral(PointF center, float ANumRotations, float AGrowthRate)
        {
            double rotationSteps = 10;               //number of times we divide the circle into straight lines
            // 360 / 10 gives 36 degrees, converted to radians (about 0.6283).
            double rotation = 360 / rotationSteps * 3.141593 / 180;
            int numSteps;
            int totalSize;
            float[] results;
            int resultsNo = 0;
            float x;
            float y;
            double angle;

            // Figure out how many points we'll need
            numSteps = (int)Math.Ceiling(ANumRotations * rotationSteps);

            // One jump plus one triple per step. For example, 2.5 rotations gives Ceiling(25) = 25
            // steps and 78 floats; a fractional 2.41 rotations still rounds up to 25.
            totalSize = 3 + (numSteps * 3);

            results = new float[totalSize];

            results[resultsNo++] = (int)WinLaseOpcodes.WINLASE_JUMP;
            results[resultsNo++] = center.X;
            results[resultsNo++] = center.Y;

            for (int i = 0; i < numSteps; i++)
            {
                angle = i * rotation;

                // At i = 0 the angle is 0, so the first mark lands on the center itself. Later
                // points move out by AGrowthRate per radian.
                x = (float)(center.X + AGrowthRate * angle * Math.Cos(angle));
                y = (float)(center.Y + AGrowthRate * angle * Math.Sin(angle));

                // With a single step, i is both 0 and numSteps - 1. The i == 0 test comes first,
                // so that step is emitted as MARK_NOBUBBLE rather than MARK_LOC.
                if (i == 0)
                {
                    results[resultsNo++] = (int)WinLaseOpcodes.WINLASE_MARK_NOBUBBLE;
                }
                else if (i == numSteps - 1)
                {
                    results[resultsNo++] = (int)WinLaseOpcodes.WINLASE_MARK_LOC;
                }
                else
                {
                    results[resultsNo++] = (int)WinLaseOpcodes.WINLASE_MARK;
                }
                results[resultsNo++] = x;
                results[resultsNo++] = y;
            }

            return results;
        }

        /// <summary>
        /// Recomputes only the final point GetSpiral would emit and returns the larger of its
        /// absolute x and y. Example: center (0,0), growth 1, one rotation gives 10 steps and a
        /// final angle of 9 * 0.6283 ≈ 5.655 rad (324 degrees). The point is about (4.575, -3.324),
        /// so the result is about 4.575.
        /// </summary>
        public static float GetSpiralRadius(PointF center, float ANumRotations, float AGrowthRate)
        {
            double rotationSteps = 10;               //number of times we divide the circle into straight lines
            double rotation = 360 / rotationSteps * 3.141593 / 180;
            int numSteps;
            float x;
            float y;
            double angle;

            // Figure out how many points we'll need
            numSteps = (int)Math.Ceiling(ANumRotations * rotationSteps);

            // This uses the same step count and final angle as the last iteration in GetSpiral, so
            // both methods stay consistent only while their step constants match.
            angle = (numSteps - 1) * rotation;

            x = (float)(center.X + AGrowthRate * angle * Math.Cos(angle));
            y = (float)(center.Y + AGrowthRate * angle * Math.Sin(angle));

            // x and y include the center offset, so the value is measured from the origin, not
            // from center.
            return Math.Max(Math.Abs(x), Math.Abs(y));
        }

        /// <summary>
        /// Estimates run time for a vector list. Jump and mark times are distance divided by
        /// JumpSpeed or MarkSpeed, scaled by 1000 at the end. Delays from MarkParameters are
        /// divided by 1000 as they are added. Example: JumpSpeed 1000, MarkSpeed 500, JumpDelay
        /// 100, PolyDelay 50, MarkDelay 200, LaserOn 0, with JUMP(0,0), MARK(10,0),
        /// MARK_LOC(10,10). That gives marks 40 from 2 marks, delays 0.35 from 3 delays, and no
        /// timed jumps.
        /// </summary>
        internal static void GetExecuteTime(float[] vectorList, MarkParameters mp, bool usePens,
                                              ref double delays, ref int delaycount,
                                              ref double jumps, ref int jumpcount,
                                              ref double marks, ref int markcount)
        {
            // Outputs are cleared before the null check, so a null list reports zeros.
            delays = 0;
            jumps = 0;
            marks = 0;
            delaycount = 0;
            jumpcount = 0;
            markcount = 0;

            if (vectorList == null)
                return;

            double jumpTime = 0;
            double markTime = 0;
            double delayTime = 0;
            int jumpCount = 0;
            int markCount = 0;
            int delayCount = 0;
            WinLaseOpcodes opCode;
            float[] polySpiralPoints = null;
            int pointsSize = 0;
            double distance;
            float x = 0, y = 0;
            float refX = 0, refY = 0;
            // The first JUMP or END, in the outer or inner walk, only sets the start position and
            // adds delays. It adds no travel time because there is no earlier position.
            bool first = true;

            // Each opcode is followed by two operands, so the list length has to be a multiple of
            // 3 for the i + 1 and i + 2 reads.
            for (int i = 0; i < vectorList.Length; i += 3)
            {
                opCode = (WinLaseOpcodes)vectorList[i];

                switch (opCode)
                {
                    // Pen, layer, switch and input-skip entries carry no motion and add no time;
                    // opcodes not named here are skipped the same way.
                    case WinLaseOpcodes.WINLASE_PEN:
                        break;
                    case WinLaseOpcodes.WINLASE_LAYER:
                        break;
                    case WinLaseOpcodes.WINLASE_SWITCHES:
                        break;
                    case WinLaseOpcodes.WINLASE_IFSKIP_INPUT_OFF:
                        break;
                    case WinLaseOpcodes.WINLASE_IFSKIP_INPUT_ON:
                        break;
                    // END falls through to JUMP, so it is timed as a move to its operands.
                    case WinLaseOpcodes.WINLASE_END:
                    case WinLaseOpcodes.WINLASE_JUMP:
                        if (first)
                        {
                            x = vectorList[i + 1];
                            y = vectorList[i + 2];
                            first = false;

                            if (mp.JumpDelay > 0)
                            {
                                delayTime += ((double)mp.JumpDelay / 1000);
                                delayCount++;
                            }
                            // A negative LaserOn value is counted as an extra delay of its
                            // magnitude on every jump.
                            if (mp.LaserOn < 0)
                            {
                                delayTime += ((double)Math.Abs(mp.LaserOn) / 1000);
                                delayCount++;
                            }
                            break;
                        }

                        distance = lecmath.Length(x, y, vectorList[i + 1], vectorList[i + 2]);
                        // A zero-length jump adds neither time nor a jump count, but its delays
                        // below are still added.
                        if (distance > 0)
                        {
                            jumpTime += (distance / mp.JumpSpeed);
                            jumpCount++;
                        }

                        if (mp.JumpDelay > 0)
                        {
                            delayTime += ((double)mp.JumpDelay / 1000);
                            delayCount++;
                        }
                        if (mp.LaserOn < 0)
                        {
                            delayTime += ((double)Math.Abs(mp.LaserOn) / 1000);
                            delayCount++;
                        }

                        x = vectorList[i + 1];
                        y = vectorList[i + 2];
                        break;
                    // Polyline strokes add PolyDelay per vertex.
                    case WinLaseOpcodes.WINLASE_MARK:
                    case WinLaseOpcodes.WINLASE_MARK_NOBUBBLE:
                        distance = lecmath.Length(x, y, vectorList[i + 1], vectorList[i + 2]);
                        if (distance > 0)
                        {
                            markTime += (distance / mp.MarkSpeed);
                            markCount++;
                        }

                        if (mp.PolyDelay > 0)
                        {
                            delayTime += ((double)mp.PolyDelay / 1000);
                            delayCount++;
                        }

                        x = vectorList[i + 1];
                        y = vectorList[i + 2];
                        break;
                    // Stroke ends add MarkDelay instead of PolyDelay.
                    case WinLaseOpcodes.WINLASE_MARK_ABS:
                    case WinLaseOpcodes.WINLASE_MARK_LOC:
                        distance = lecmath.Length(x, y, vectorList[i + 1], vectorList[i + 2]);
                        if (distance > 0)
                        {
                            markTime += distance / mp.MarkSpeed;
                            markCount++;
                        }

                        if (mp.MarkDelay > 0)
                        {
                            delayTime += ((double)mp.MarkDelay / 1000);
                            delayCount++;
                        }

                        x = vectorList[i + 1];
                        y = vectorList[i + 2];
                        break;
                    // POLY_POINTS sets the center used by the next POLYGON or SPIRAL entry.
                    case WinLaseOpcodes.WINLASE_POLY_POINTS:
                        refX = vectorList[i + 1];
                        refY = vectorList[i + 2];
                        break;
                    // For POLYGON the operands are radius and side count. For SPIRAL they are
                    // rotations and growth rate. The shape is regenerated here so its strokes can
                    // be timed like ordinary entries.
                    case WinLaseOpcodes.WINLASE_POLYGON:
                    case WinLaseOpcodes.WINLASE_SPIRAL:

                        if (opCode == WinLaseOpcodes.WINLASE_POLYGON)
                        {
                            polySpiralPoints = GetPolygon(new PointF(refX, refY), vectorList[i + 1], (int)vectorList[i + 2]);
                        }
                        else
                        {
                            polySpiralPoints = GetSpiral(new PointF(refX, refY), vectorList[i + 1], vectorList[i + 2]);
                        }

                        // The inner walk reuses x, y and first, so the jump into the shape is
                        // timed from the pen's previous position.
                        if (polySpiralPoints != null)
                        {
                            pointsSize = polySpiralPoints.Length;

                            for (int j = 0; j < pointsSize; j += 3)
                            {
                                opCode = (WinLaseOpcodes)polySpiralPoints[j];

                                switch (opCode)
                                {
                                    case WinLaseOpcodes.WINLASE_JUMP:
                                        // Unlike the outer first-jump case, this branch adds no
                                        // LaserOn delay.
                                        if (first)
                                        {
                                            x = polySpiralPoints[j + 1];
                                            y = polySpiralPoints[j + 2];
                                            first = false;

                                            if (mp.JumpDelay > 0)
                                            {
                                                delayTime += ((double)mp.JumpDelay / 1000);
                                                delayCount++;
                                            }
                                            break;
                                        }

                                        distance = lecmath.Length(x, y, polySpiralPoints[j + 1], polySpiralPoints[j + 2]);
                                        if (distance > 0)
                                        {
                                            jumpTime += (distance / mp.JumpSpeed);
                                            jumpCount++;
                                        }

                                        if (mp.JumpDelay > 0)
                                        {
                                            delayTime += ((double)mp.JumpDelay / 1000);
                                            delayCount++;
                                        }
                                        if (mp.LaserOn < 0)
                                        {
                                            delayTime += ((double)Math.Abs(mp.LaserOn) / 1000);
                                            delayCount++;
                                        }

                                        x = polySpiralPoints[j + 1];
                                        y = polySpiralPoints[j + 2];
                                        break;
                                    case WinLaseOpcodes.WINLASE_MARK:
                                    case WinLaseOpcodes.WINLASE_MARK_NOBUBBLE:
                                        distance = lecmath.Length(x, y, polySpiralPoints[j + 1], polySpiralPoints[j + 2]);
                                        if (distance > 0)
                                        {
                                            markTime += (distance / mp.MarkSpeed);
                                            markCount++;
                                        }

                                        if (mp.PolyDelay > 0)
                                        {
                                            delayTime += ((double)mp.PolyDelay / 1000);
                                            delayCount++;
                                        }

                                        x = polySpiralPoints[j + 1];
                                        y = polySpiralPoints[j + 2];
                                        break;
                                    // GetPolygon and GetSpiral emit only JUMP, MARK, MARK_NOBUBBLE
                                    // and MARK_LOC, which are the cases handled here.
                                    case WinLaseOpcodes.WINLASE_MARK_LOC:
                                        distance = lecmath.Length(x, y, polySpiralPoints[j + 1], polySpiralPoints[j + 2]);
                                        if (distance > 0)
                                        {
                                            markTime += distance / mp.MarkSpeed;
                                            markCount++;
                                        }

                                        if (mp.MarkDelay > 0)
                                        {
                                            delayTime += ((double)mp.MarkDelay / 1000);
                                            delayCount++;
                                        }

                                        x = polySpiralPoints[j + 1];
                                        y = polySpiralPoints[j + 2];
                                        break;
                                }
                            }
                        }
                        break;
                }
            }

            // Only the travel times are scaled here; delayTime was already divided by 1000 as it
            // accumulated.
            jumps = jumpTime * 1000;                 //return the values in ms
            marks = markTime * 1000;
            delays = delayTime;
            jumpcount = jumpCount;
            markcount = markCount;
            delaycount = delayCount;
        }

        /// <summary>
        /// Timing variant for lists timed only by JUMP/END moves and GOTOPOS entries; every other
        /// opcode is ignored. Jump handling matches the overload above.
        /// </summary>
        internal static void GetExecuteTime(float[] vectorList, MarkParameters mp,
                                      ref double delays, ref int delaycount,
                                      ref double jumps, ref int jumpcount,
                                      ref double marks, ref int markcount)
        {
            delays = 0;
            jumps = 0;
            marks = 0;
            delaycount = 0;
            jumpcount = 0;
            markcount = 0;

            if (vectorList == null)
                return;

            double jumpTime = 0;
            double markTime = 0;
            double delayTime = 0;
            int jumpCount = 0;
            int markCount = 0;
            int delayCount = 0;
            WinLaseOpcodes opCode;
            double distance;
            float x = 0, y = 0;
            bool first = true;

            for (int i = 0; i < vectorList.Length; i += 3)
            {
                opCode = (WinLaseOpcodes)vectorList[i];

                switch (opCode)
                {
                    case WinLaseOpcodes.WINLASE_END:
                    case WinLaseOpcodes.WINLASE_JUMP:
                        if (first)
                        {
                            x = vectorList[i + 1];
                            y = vectorList[i + 2];
                            first = false;

                            if (mp.JumpDelay > 0)
                            {
                                delayTime += ((double)mp.JumpDelay / 1000);
                                delayCount++;
                            }
                            if (mp.LaserOn < 0)
                            {
                                delayTime += ((double)Math.Abs(mp.LaserOn) / 1000);
                                delayCount++;
                            }
                            break;
                        }

                        distance = lecmath.Length(x, y, vectorList[i + 1], vectorList[i + 2]);
                        if (distance > 0)
                        {
                            jumpTime += (distance / mp.JumpSpeed);
                            jumpCount++;
                        }

                        if (mp.JumpDelay > 0)
                        {
                            delayTime += ((double)mp.JumpDelay / 1000);
                            delayCount++;
                        }
                        if (mp.LaserOn < 0)
                        {
                            delayTime += ((double)Math.Abs(mp.LaserOn) / 1000);
                            delayCount++;
                        }

                        x = vectorList[i + 1];
                        y = vectorList[i + 2];
                        break;
                    case WinLaseOpcodes.WINLASE_GOTOPOS:
                        // The first operand is divided by one million and multiplied by
                        // PulseCount. For example, 500 with PulseCount 200 adds 0.1, reported as
                        // 100 after the final scaling.
                        markTime += ((vectorList[i + 1] / 1000000.0) * mp.PulseCount);
                        markCount++;
                        break;
                }
            }

            jumps = jumpTime * 1000;                 //return the values in ms
            marks = markTime * 1000;
            delays = delayTime;
            jumpcount = jumpCount;
            markcount = markCount;
            delaycount = delayCount;
        }

        /// <summary>
        /// Estimates raster fill time from image size, line pitch and MarkParameters. The 8-bit
        /// mode scales fill by average pixel value. Other modes time each line from T1Frequency.
        /// Results are already scaled inside each branch and are returned unchanged.
        /// </summary>
        internal static void GetExecuteTime(RasterMode rasterMode, BitmapPixelMode pixelMode, byte[] pixelData,
                                            int originalHeight, int originalWidth, int outputHeight, int outputWidth, float pitch,
                                            MarkParameters mp, 
                                            ref double delays, ref int delaycount,
                                            ref double jumps, ref int jumpcount,
                                            ref double marks, ref int markcount)
        {
            delays = 0;
            jumps = 0;
            marks = 0;
            delaycount = 0;
            jumpcount = 0;
            markcount = 0;

            double jumpTime = 0;
            double fillTime = 0;
            double delayTime = 0;
            double distance;
            int jumpCount = 0;
            int fillCount;
            int delayCount = 0;

            ulong pixelValue = 0;

            ulong pixelTotal = 0;
            fillCount = outputWidth * outputHeight;

            if (pixelMode == BitmapPixelMode.Bit8)
            {
                foreach (byte pixel in pixelData)
                {
                    pixelValue = pixel;  //Pixel value would like values in the range of 0-255 for an 8-bit Laser Power

                    pixelTotal += pixelValue;
                }

                // This is the integer mean of all bytes, so pixelData must be non-empty. Example:
                // bytes 10, 20, 31 sum to 61, and the mean is 20.
                pixelTotal = pixelTotal / (ulong)pixelData.Length;
                // The average value times the number of output pixels, integer-divided by 1000. An
                // average of 20 over 5000 pixels gives 100.
                fillTime = ((ulong)(pixelTotal * (ulong)fillCount)) / (ulong)1000;
                jumpCount = outputWidth * outputHeight;

                if (rasterMode == RasterMode.Serpentine)
                {
                    jumpTime += pitch / mp.JumpSpeed;				//calculates a single time, multiplies by the number of lines then converts to milliseconds
                    // One pitch-length jump is multiplied by (outputHeight - 1) * (outputWidth -
                    // 1) and by 1000. For example, pitch 0.1, JumpSpeed 100 and a 3x2 output give
                    // 0.001 * 1000 * 1 * 2 = 2.
                    jumpTime *= 1000 * (outputHeight - 1) * (outputWidth - 1);  //one fewer jumps in a BTTB raster then the total number of lines

                    // One VariJumpDelay plus a JumpDelay for every pixel after the first. With a
                    // 3x2 output, Vari 50 and JumpDelay 20, this is 150, which becomes 0.15 after
                    // the division by 1000.
                    double totalTime = (double)(mp.VariJumpDelay) + ((outputWidth * outputHeight - 1) * mp.JumpDelay); //delay in us        

                    delayTime += totalTime;
                    delayTime = delayTime / 1000;

                    // The delay count mirrors the time formula: w*h - 1 jump delays, plus one for
                    // the variable delay when it is non-zero.
                    if (mp.JumpDelay > 0)
                        delayCount = (outputWidth * outputHeight) - 1;

                    if (mp.VariJumpDelay > 0)
                        delayCount++;
                }
                else
                {
                    //calculates a single time, multiplies by the number of lines then converts to milliseconds
                    double VarJump = pitch / mp.JumpSpeed;
                    // Each line has outputWidth - 1 pitch-length steps, and there are outputHeight
                    // lines.
                    VarJump *= 1000 * (outputWidth - 1);
                    VarJump *= outputHeight;

                    // The return move from a line's end to the next line's start spans the line
                    // width horizontally and one pitch vertically.
                    distance = lecmath.Length(0, 0, pitch * outputWidth, pitch);

                    double joggleTime = distance / mp.JumpSpeed;
                    joggleTime *= 1000 * (outputHeight - 1);

                    jumpTime = VarJump + joggleTime;

                    // Per line: JumpDelay for each step plus one VariJumpDelay, repeated for every
                    // line.
                    double totalTime = ((outputWidth - 1) * mp.JumpDelay) + (mp.VariJumpDelay); //delay in us
                    totalTime *= outputHeight;

                    delayTime += totalTime;
                    delayTime = delayTime / 1000;

                    int delayJumps = 0;

                    if (mp.JumpDelay > 0)
                        delayJumps += outputWidth - 1;
                    if (mp.VariJumpDelay > 0)
                        delayJumps++;

                    // Per-line delay count times lines. With width 10, both delays set and 4
                    // lines, this is (9 + 1) * 4 = 40.
                    delayCount = delayJumps * outputHeight;
                }

            }
            else
            {
                // Non-8-bit images are timed line by line, so one jump is counted per output line.
                jumpCount = outputHeight;

                if (rasterMode == RasterMode.Serpentine)
                {
                    //calculates a single time, multiplies by the number of lines then converts to milliseconds
                    distance = pitch;
                }
                else
                {
                    //calculates a single time, multiplies by the number of lines then converts to milliseconds
                    distance = lecmath.Length(0, 0, pitch * outputWidth, pitch);
                }

                if (distance > 0)
                {
                    jumpTime += distance / mp.JumpSpeed;
                }

                // One line-change move per gap between lines, converted by the factor 1000.
                jumpTime *= 1000 * (outputHeight - 1);  //one fewer jumps in a BTTB raster then the total number of lines
                // Each line takes outputWidth periods of T1Frequency. For example, 100 pixels at
                // 20000 gives 0.005 per line, and 0.05 for 10 lines.
                double asciiTime = outputWidth * (1.0 / mp.T1Frequency);

                fillTime = asciiTime * outputHeight;

                // One MarkDelay per line.
                double addTime = mp.MarkDelay * outputHeight; //delay in us

                delayTime += addTime;

                if (mp.MarkDelay > 0)
                    delayCount += outputHeight;

                // One JumpDelay for the first move plus one VariJumpDelay per line change;
                // together with the mark delays, this is divided by 1000 below.
                double totalTime = (double)(mp.JumpDelay) + ((outputHeight - 1) * mp.VariJumpDelay);

                delayTime += totalTime;

                delayTime = delayTime / 1000;


                if (mp.VariJumpDelay > 0)
                    delayCount += (outputHeight - 1);
                if (mp.JumpDelay > 0)
                    delayCount++;
            }

            // Each branch already applied its own scaling, so no further factor of 1000 is applied
            // here.
            jumps = jumpTime;
            marks = fillTime;
            delays = delayTime;
            jumpcount = jumpCount;
            markcount = fillCount;
            delaycount = delayCount;
        }

        /// <summary>
        /// Maps a pen number to its drawing colour. Numbers outside WinLasePens, or enum values
        /// without a case, leave currentColor unchanged.
        /// </summary>
        internal static Color GetPenColor(int pen, Color currentColor)
        {
            if (!Enum.IsDefined(typeof(WinLasePens), pen))
                return currentColor;

            WinLasePens tPen = (WinLasePens)pen;

            switch (tPen)
            {
                case WinLasePens.Black:
                    return Color.Black;
                case WinLasePens.Blue:
                    return Color.Blue;
                case WinLasePens.Red:
                    return Color.Red;
                case WinLasePens.Green:
                    return Color.Green;
                case WinLasePens.Magenta:
                    return Color.Magenta;
                case WinLasePens.Yellow:
                    return Color.Yellow;
                case WinLasePens.Cyan:
                    return Color.Cyan;
                case WinLasePens.Brown:
                    return Color.Brown;
                default:
                    return currentColor;
            }
        }

        /// <summary>
        /// Row length in bytes, padded to a multiple of 4. For example, width 10 at 24 bpp gives 30
        /// bytes, padded to 32. Formats under 8 bits still count one whole byte per pixel, so width
        /// 10 at 1 bpp gives 12.
        /// </summary>
        internal static int GetStride(Bitmap b)
        {
            int bits = Image.GetPixelFormatSize(b.PixelFormat);
            int bytesPerPixel = (bits + 7) / 8;
            int stride = 4 * ((b.Width * bytesPerPixel + 3) / 4);

            return stride;
        }

        /// <summary>
        /// Copies the bitmap's locked rows, including row padding, into a new array of Stride *
        /// Height bytes in the bitmap's own pixel format. The bitmap is unlocked after the copy.
        /// </summary>
        internal static byte[] GetPixelData(Bitmap b)
        {
            Rectangle bmRectangle = new Rectangle(0, 0, b.Width, b.Height);
            System.Drawing.Imaging.BitmapData bmBmpData = b.LockBits(bmRectangle, System.Drawing.Imaging.ImageLockMode.ReadWrite, b.PixelFormat);
            IntPtr intPtrScan = bmBmpData.Scan0;

            int size = bmBmpData.Stride * b.Height;
            byte[] tempRgbBytes = new byte[size];

            Marshal.Copy(intPtrScan, tempRgbBytes, 0, size);

            b.UnlockBits(bmBmpData);

            return tempRgbBytes;
        }

        /// <summary>
        /// Builds an 8bpp indexed greyscale bitmap from tightly packed rows of s.Width bytes each,
        /// then flips it vertically. Row 0 of data therefore ends up as the bottom row.
        /// </summary>
        internal static Bitmap SetPixelData(byte[] data, Size s, LECJob.SpecialDrawing drawMode)
        {
            int i;
            Bitmap output;
            ColorPalette palette;
            Rectangle bmRectangle;
            BitmapData bmBmpData;
            IntPtr intPtrScan;

            output = new Bitmap(s.Width, s.Height, PixelFormat.Format8bppIndexed);

            palette = output.Palette;

            // Palette index i maps to grey level (i, i, i), so each byte is a brightness. The
            // Palette getter returns a copy, so the edited palette must be assigned back.
            for (i = 0; i < palette.Entries.Length; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }

            output.Palette = palette;

            bmRectangle = new Rectangle(0, 0, output.Width, output.Height);

            bmBmpData = output.LockBits(bmRectangle, ImageLockMode.ReadWrite, output.PixelFormat);

            try
            {
                // When rows have no padding, the whole array is copied in one call; data.Length
                // must then fit Stride * Height. For example, width 8 has stride 8 and takes this
                // path, while width 10 has stride 12 and goes row by row.
                if (s.Width == bmBmpData.Stride)
                {
                    intPtrScan = bmBmpData.Scan0;

                    Marshal.Copy(data, 0, intPtrScan, data.Length);
                }
                else
                {
                    int tempStride = bmBmpData.Stride;
                    IntPtr temp;
                    for (int line = 0; line < s.Height; line++)
                    {
                        // The destination row starts Stride bytes apart while the source row
                        // starts s.Width bytes apart, which drops the padding difference.
                        temp = new IntPtr(bmBmpData.Scan0.ToInt64() + ((long)tempStride * line));

                        Marshal.Copy(data, s.Width * line, temp, s.Width);
                    }
                }
            }
            finally
            {
                output.UnlockBits(bmBmpData);
            }
            // Rotate180FlipX is the same transform as a vertical flip.
            output.RotateFlip(RotateFlipType.Rotate180FlipX);

            return output;
        }

        /// <summary>
        /// Converts a bitmap to 8bpp indexed greyscale. Other formats are first redrawn as 32bpp
        /// premultiplied ARGB, so every pixel read below is 4 bytes. The passed bitmap, or its
        /// converted copy, is disposed, so callers must switch to the returned bitmap.
        /// </summary>
        internal static Bitmap To8bpp(Bitmap originalBmp)
        {
            Bitmap greyscale, bmp2;
            Graphics g;

            // An 8bpp input is returned as the same object and is not disposed.
            if (originalBmp.PixelFormat == PixelFormat.Format8bppIndexed)
                return originalBmp;

            if (originalBmp.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                bmp2 = new Bitmap(originalBmp.Width, originalBmp.Height, PixelFormat.Format32bppPArgb);
                bmp2.SetResolution(originalBmp.HorizontalResolution, originalBmp.VerticalResolution);
                g = Graphics.FromImage(bmp2);
                g.DrawImage(originalBmp, new Rectangle(0, 0, originalBmp.Width, originalBmp.Height), 0, 0,
                                         originalBmp.Width, originalBmp.Height, GraphicsUnit.Pixel);
                originalBmp.Dispose();
                g.Dispose();
                originalBmp = bmp2;
            }

            BitmapData ImageData = originalBmp.LockBits(new Rectangle(0, 0, originalBmp.Width, originalBmp.Height),
                ImageLockMode.ReadOnly, originalBmp.PixelFormat);

            greyscale = new Bitmap(originalBmp.Width, originalBmp.Height, PixelFormat.Format8bppIndexed);
            greyscale.SetResolution(originalBmp.HorizontalResolution, originalBmp.VerticalResolution);
            BitmapData GreyscaleBmpData = greyscale.LockBits(new Rectangle(0, 0, greyscale.Width, greyscale.Height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

            //Access bitmap data, pixel by pixel        

            int overwriteX;
            int overwriteY;

            int Greyscale_OverwriteIndex = 0;
            int ImageData_OverwriteIndex = 0;

            for (overwriteY = 0; overwriteY < originalBmp.Height; overwriteY++)
            {
                for (overwriteX = 0; overwriteX < originalBmp.Width; overwriteX++)
                {
                    // In 32bpp data the bytes of a pixel are ordered blue, green, red, alpha,
                    // hence the offsets 2, 1 and 0 below.
                    ImageData_OverwriteIndex = overwriteY * ImageData.Stride + overwriteX * 4;

                    byte redChannel = Marshal.ReadByte(ImageData.Scan0, ImageData_OverwriteIndex + 2);
                    byte greenChannel = Marshal.ReadByte(ImageData.Scan0, ImageData_OverwriteIndex + 1);
                    byte blueChannel = Marshal.ReadByte(ImageData.Scan0, ImageData_OverwriteIndex);

                    // Green is weighted most. The byte cast truncates, so pure red (255, 0, 0)
                    // becomes 53. Premultiplied input means translucent pixels come out darker.
                    byte greyscaleValue = (byte)(0.21 * redChannel + 0.72 * greenChannel + 0.07 * blueChannel);

                    Greyscale_OverwriteIndex = overwriteY * GreyscaleBmpData.Stride + overwriteX;

                    Marshal.WriteByte(GreyscaleBmpData.Scan0, Greyscale_OverwriteIndex, greyscaleValue);
                }
            }

            greyscale.UnlockBits(GreyscaleBmpData);
            originalBmp.UnlockBits(ImageData);

            // This disposes either the caller's bitmap or the temporary 32bpp copy made above.
            originalBmp.Dispose();

            return greyscale;
        }

        /// <summary>
        /// Selects the colour matrix used when drawing. Transform modes add a red tint, plain and
        /// array-cell modes reduce opacity, and anything else draws unchanged.
        /// </summary>
        internal static ColorMatrix GetColorMatrix(LECJob.SpecialDrawing drawMode)
        {
            switch (drawMode)
            {
                case LECJob.SpecialDrawing.TransformScale:
                case LECJob.SpecialDrawing.TransformOther:
                    // In a ColorMatrix the fifth row is a translation, so 0.9 is added to the red
                    // channel of every pixel.
                    return new ColorMatrix(new float[][]{ 
                                                new float[] {1.0f,0.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,1.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,1.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,0.0f,1.0f,0.0f},
                                                new float[] {0.9f,0.0f,0.0f,0.0f,1.0f}});
                case LECJob.SpecialDrawing.None:
                case LECJob.SpecialDrawing.ArrayCell:
                    // Scaling alpha by 0.6 draws the image at 60% of its opacity.
                    return new ColorMatrix(new float[][]{ 
                                                new float[] {1.0f,0.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,1.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,1.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,0.0f,0.6f,0.0f},
                                                new float[] {0.0f,0.0f,0.0f,0.0f,1.0f}});
                default:
                    // Identity matrix: colours and alpha are left as they are.
                    return new ColorMatrix(new float[][]{ 
                                                new float[] {1.0f,0.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,1.0f,0.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,1.0f,0.0f,0.0f},
                                                new float[] {0.0f,0.0f,0.0f,1.0f,0.0f},
                                                new float[] {0.0f,0.0f,0.0f,0.0f,1.0f}});
            }

        }
        /// <summary>
        /// Builds a wobble table. Element 0 holds the table stride, and elements 1 to 256 hold a
        /// sine wave scaled to half the amplitude. A zero amplitude or frequency returns null
        /// instead.
        /// </summary>
        public static short[] GetWobbleArray(double wobbleFrequency, double wobbleAmplitude, double stepPeriod)
        {
            if (wobbleAmplitude == 0 || wobbleFrequency == 0) { return null; }
            //Angle step between two entries of the sine table
            double DegreePiConstant = 0.006135923151542565;

            //Half the amplitude
            double halfAmp = wobbleAmplitude / 2;

            // Converts the frequency to a period in seconds, assuming frequency is per second.
            double period = 1 / wobbleFrequency;

            //Compute the Number of Steps we need to take
            //The wobble period divided by the time taken by one table step
            double numSteps = period / ((stepPeriod / 1000000) * 4);
            //Do some testing to limit the number of steps. 
            if (numSteps > 256) { numSteps = 256; }  //We can't go outside the limit of 256 steps per period
            // numSteps is clamped to the range 1 to 256, so the stride computed below lies between
            // 1 and 256.
            if (numSteps < 1) { numSteps = 1; }        //Make sure its at least 1

            //Normalize the number of steps by equally distributing the steps inbetween the number of available steps
            double step = Math.Floor(256 / numSteps);

            // The stride is 256 divided by the steps per period, rounded down. Example: 100 Hz
            // with a stepPeriod of 10 gives 0.01 / (0.00001 * 4) = 250 steps and a stride of 1;
            // 1000 Hz gives 25 steps and a stride of 10.
            short numberOfSteps = Convert.ToInt16(step);

            // There are 257 entries: one stride slot and 256 samples. The sample count is the same
            // whatever the stride.
            short[] returnArray = new short[257];
            returnArray[0] = Convert.ToInt16(numberOfSteps);

            //DEBUG
            SolbeLia.Logging.Instance.Log(LECCommonLib.LoggingFlag.Misc, "GetWobbleArray Freq " + wobbleFrequency.ToString() + " Amp " + wobbleAmplitude.ToString() + " Period " + stepPeriod.ToString() + " got " + numberOfSteps.ToString() + " Steps");
            {
                for (int i = 0; i < 256; i++)
                {
                    // Convert.ToInt16 rounds to the nearest value and throws OverflowException
                    // outside the short range, so halfAmp must stay within about ±32767.
                    short newValue = Convert.ToInt16(Math.Sin(DegreePiConstant * i) * halfAmp);
                    returnArray[i + 1] = newValue;
                }
            }
            return returnArray;
        }
        /// <summary>
        /// Returns value unchanged or with every bit complemented. For example, 0x00FF becomes
        /// 0xFF00 when invert is true.
        /// </summary>
        internal static ushort InvertBits(bool invert, ushort value)
        {
            if (!invert)
            {
                return value;
            }
            else
            {
                return (ushort)~value;
            }
        }
    }
}
