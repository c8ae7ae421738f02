/*
 * Builds and manages the small square grab handles drawn around an object's screen bounding box,
 * hit-tests mouse points against them and draws them. PrepareHandles must be called first: it
 * picks a layout of 3, 4 or 8 handles from the box's shape and the aspect-lock flag and stores
 * each handle's rectangle and hit result. HitTestHandles and Draw then read only the first
 * handleCount entries of the shared handle array. When the object is rotated, a hit is converted
 * to the handle that sits in that screen position after rotation, in 45-degree steps. The enable
 * flag passed to PrepareHandles turns hit testing off and draws the handles as outlines only.
 */
using System;
using System.Drawing;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    // handle management
    // distributed as internal member of another class

    internal sealed class GrabHandles
    {
        /// <summary>
        /// The eight slots are allocated once and reused. Only the first handleCount entries belong
        /// to the latest PrepareHandles call.
        /// </summary>
        private Handle[] handleArray;
        
        /// <summary>
        /// PrepareHandles sets this to 3, 4 or 8. It is zero before the first call, so Draw and hit
        /// tests then see no handles.
        /// </summary>
        private int handleCount;

        internal enum GrabHandleState
        {
            Off, On
        };

        internal GrabHandleState handleState;

        /// <summary>
        /// PrepareHandles records this flag. When it is false, hit tests report NoHit and Draw only
        /// outlines the handles.
        /// </summary>
        private bool handlesEnabled = true;

        /// <summary>
        /// Sets the handle size: a zero-size rectangle inflated by 3 by 3 becomes a 6 by 6 square
        /// centred on its anchor point.
        /// </summary>
        private readonly SizeF screenHandleSize = new SizeF(3, 3);

        /// <summary>
        /// PrepareHandles uses this only when the box is zero in both width and height, passing it
        /// to the box's Inflate before placing the four corner handles.
        /// </summary>
        private readonly float zeroDimensionInflation = 5; // for zero length width or height area drawn in the screen

        /// <summary>
        /// Pairs a handle's screen rectangle with the hit result reported when the mouse falls
        /// inside it.
        /// </summary>
        private sealed class Handle
        {
            internal RectangleF rectf;
            internal HitTestResult hittresult;
        }

        internal GrabHandles()
        {
            handleArray = new Handle[8];
            for (Int32 i = 0; i < 8; i++)
            {
                handleArray[i] = new Handle();
            }
        }
        
        internal System.Drawing.SizeF ScreenHandleSize
        {
            get
            {
                return screenHandleSize;
            }
        }

        internal float ZeroDimensionInflation
        {
            get
            {
                return zeroDimensionInflation;
            }
        }

        /// <summary>
        /// Copies the active rectangles into a new array sized to handleCount, which is the form
        /// that FillRectangles and DrawRectangles take.
        /// </summary>
        private RectangleF[] GetHandleArray()
        {
            RectangleF[] recArray = new RectangleF[handleCount];

            for (Int32 i = 0; i < handleCount; i++)
            {
                recArray[i] = handleArray[i].rectf;
            }
            return recArray;
        }

        /// <summary>
        /// Chooses the layout in a fixed order: zero area first, then zero height, then zero width,
        /// then the aspect-lock choice for a normal box. Each anchor point becomes a zero-size
        /// rectangle that is then inflated by screenHandleSize.
        /// </summary>
        internal void PrepareHandles(BoundingRectF screenBR, bool lockAspectRatio, bool enableHandles)
        {
            this.handlesEnabled = enableHandles;
            Size dummySize = new Size(0, 0);
            if (screenBR.Height == 0 && screenBR.Width == 0)
            {
                // deal with a zero height, zero width _screen_BR gracefully by inflating then continue
                screenBR.Inflate(zeroDimensionInflation, zeroDimensionInflation);

                // bottom left corner
                handleArray[0].rectf = new RectangleF(screenBR.LeftBottom, dummySize);
                // All four corners report Handle10, so a zero-area object is grabbed the same way
                // from any corner.
                handleArray[0].hittresult = HitTestResult.Handle10;
                handleArray[0].rectf.Inflate(this.screenHandleSize);

                // top left corner
                handleArray[1].rectf = new RectangleF(screenBR.LeftTop, dummySize);
                handleArray[1].hittresult = HitTestResult.Handle10;
                handleArray[1].rectf.Inflate(this.screenHandleSize);

                // top right corner
                handleArray[2].rectf = new RectangleF(screenBR.RightTop, dummySize);
                handleArray[2].hittresult = HitTestResult.Handle10;
                handleArray[2].rectf.Inflate(this.screenHandleSize);

                // bottom right corner
                handleArray[3].rectf = new RectangleF(screenBR.RightBottom, dummySize);
                handleArray[3].hittresult = HitTestResult.Handle10;
                handleArray[3].rectf.Inflate(this.screenHandleSize);

                this.handleCount = 4;
            }
            else
            if (screenBR.Height == 0)
            {
                // bottom left corner
                handleArray[0].rectf = new RectangleF(screenBR.LeftBottom, dummySize);
                // A zero-height box gets three handles along the bottom edge. The left end reports
                // Handle9, the centre Handle10 and the right end Handle11.
                handleArray[0].hittresult = HitTestResult.Handle9;
                handleArray[0].rectf.Inflate(this.screenHandleSize);

                // bottom center
                handleArray[1].rectf = new RectangleF(screenBR.BottomCenter, dummySize);
                handleArray[1].hittresult = HitTestResult.Handle10;
                handleArray[1].rectf.Inflate(this.screenHandleSize);

                // bottom right corner
                handleArray[2].rectf = new RectangleF(screenBR.RightBottom, dummySize);
                handleArray[2].hittresult = HitTestResult.Handle11;
                handleArray[2].rectf.Inflate(this.screenHandleSize);

                this.handleCount = 3;
            }
            else
            if (screenBR.Width == 0)
            {
                // top left corner
                handleArray[0].rectf = new RectangleF(screenBR.LeftTop, dummySize);
                // A zero-width box gets three handles down the left edge. The top reports
                // Handle12, the centre Handle10 and the bottom Handle13.
                handleArray[0].hittresult = HitTestResult.Handle12;
                handleArray[0].rectf.Inflate(this.screenHandleSize);

                // left center
                handleArray[1].rectf = new RectangleF(screenBR.LeftCenter, dummySize);
                handleArray[1].hittresult = HitTestResult.Handle10;
                handleArray[1].rectf.Inflate(this.screenHandleSize);

                // bottom left corner
                handleArray[2].rectf = new RectangleF(screenBR.LeftBottom, dummySize);
                handleArray[2].hittresult = HitTestResult.Handle13;
                handleArray[2].rectf.Inflate(this.screenHandleSize);

                this.handleCount = 3;
            }
            else
            {
                if (lockAspectRatio)
                { 
                    // bottom left corner
                    handleArray[0].rectf = new RectangleF(screenBR.LeftBottom, dummySize);
                    // With the aspect ratio locked, only the four corners are offered, with the
                    // same results they have in the eight-handle layout (Handle1, 3, 5 and 7). The
                    // edge-centre handles are left out.
                    handleArray[0].hittresult = HitTestResult.Handle1;
                    handleArray[0].rectf.Inflate(this.screenHandleSize);

                    // top left corner
                    handleArray[1].rectf = new RectangleF(screenBR.LeftTop, dummySize);
                    handleArray[1].hittresult = HitTestResult.Handle3;
                    handleArray[1].rectf.Inflate(this.screenHandleSize);

                    // top right corner
                    handleArray[2].rectf = new RectangleF(screenBR.RightTop, dummySize);
                    handleArray[2].hittresult = HitTestResult.Handle5;
                    handleArray[2].rectf.Inflate(this.screenHandleSize);

                    // bottom right corner
                    handleArray[3].rectf = new RectangleF(screenBR.RightBottom, dummySize);
                    handleArray[3].hittresult = HitTestResult.Handle7;
                    handleArray[3].rectf.Inflate(this.screenHandleSize);

                    this.handleCount = 4;
                }
                else
                {
                    // bottom left corner
                    handleArray[0].rectf = new RectangleF(screenBR.LeftBottom, dummySize);
                    // The eight handles go round the box from the bottom left, up the left side,
                    // across the top, down the right side and back along the bottom, as Handle1 to
                    // Handle8 in that order.
                    handleArray[0].hittresult = HitTestResult.Handle1;
                    handleArray[0].rectf.Inflate(this.screenHandleSize);

                    // left center
                    handleArray[1].rectf = new RectangleF(screenBR.LeftCenter, dummySize);
                    handleArray[1].hittresult = HitTestResult.Handle2;
                    handleArray[1].rectf.Inflate(this.screenHandleSize);

                    // top left corner
                    handleArray[2].rectf = new RectangleF(screenBR.LeftTop, dummySize);
                    handleArray[2].hittresult = HitTestResult.Handle3;
                    handleArray[2].rectf.Inflate(this.screenHandleSize);

                    // top center
                    handleArray[3].rectf = new RectangleF(screenBR.TopCenter, dummySize);
                    handleArray[3].hittresult = HitTestResult.Handle4;
                    handleArray[3].rectf.Inflate(this.screenHandleSize);

                    // top right corner
                    handleArray[4].rectf = new RectangleF(screenBR.RightTop, dummySize);
                    handleArray[4].hittresult = HitTestResult.Handle5;
                    handleArray[4].rectf.Inflate(this.screenHandleSize);

                    // right center
                    handleArray[5].rectf = new RectangleF(screenBR.RightCenter, dummySize);
                    handleArray[5].hittresult = HitTestResult.Handle6;
                    handleArray[5].rectf.Inflate(this.screenHandleSize);

                    // botom right corner
                    handleArray[6].rectf = new RectangleF(screenBR.RightBottom, dummySize);
                    handleArray[6].hittresult = HitTestResult.Handle7;
                    handleArray[6].rectf.Inflate(this.screenHandleSize);

                    // bottom center
                    handleArray[7].rectf = new RectangleF(screenBR.BottomCenter, dummySize);
                    handleArray[7].hittresult = HitTestResult.Handle8;
                    handleArray[7].rectf.Inflate(this.screenHandleSize);

                    this.handleCount = 8;
                }
            }
        }

        internal void HitTestHandles(Point clientMousePoint, double objectRotation,
                                                   out HitTestResult actualHandle, out HitTestResult rotatedHandle)
        {
            actualHandle = HitTestResult.NoHit;
            rotatedHandle = HitTestResult.NoHit;
            // Both outputs stay NoHit when the handles are disabled, and also when no handle
            // contains the point.
            if (!this.handlesEnabled)
            {
                return;
            }
            // Every handle is tested and the loop does not stop at a match. Where the inflated
            // squares of a small box overlap, the later handle in the array wins.
            for (Int32 i = 0; i < this.handleCount; i++)
            {
                if (handleArray[i].rectf.Contains(clientMousePoint))
                {
                    actualHandle = handleArray[i].hittresult;
                    // Rotation is applied only to a nonzero angle and a result between Handle1 and
                    // HandleMax. Otherwise both outputs get the same result.
                    if (objectRotation != 0 && actualHandle >= HitTestResult.Handle1 && actualHandle <= HitTestResult.HandleMax)
                    {
                        rotatedHandle = GetRotatedHandle(actualHandle, objectRotation);
                    }
                    else
                    {
                        rotatedHandle = actualHandle;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the handle result forward by the number of 45-degree steps in the rotation,
        /// wrapping within the Handle1 to HandleMax range.
        /// </summary>
        private HitTestResult GetRotatedHandle(HitTestResult currentHandle, double currentRotation)
        {
	       double rotationDegreePositive = currentRotation;

	       if (currentRotation < 0)
	       {
               rotationDegreePositive = 360 + currentRotation;
	       }
           // Adding 22.5 before the truncating divide rounds to the nearest 45-degree step. For
           // example, 90 gives 112.5 / 45 = 2.5, which is 2 steps. An angle of -30 first becomes
           // 330, then 352.5 / 45 = 7.83, which is 7 steps.
           double rotationDegreeSlop = rotationDegreePositive + 22.5;
	       Int32 numRotated45DegreeIncrements = (int)(rotationDegreeSlop / 45.0);
           Int32 rotatedHandle = 0;
           rotatedHandle = (Int32)currentHandle + numRotated45DegreeIncrements;
	       // A result past HandleMax wraps back to the start of the range once; for example,
	       // HandleMax + 2 becomes Handle1 + 1.
	       if (rotatedHandle > (int)HitTestResult.HandleMax)
	       {
               rotatedHandle = rotatedHandle - (int)HitTestResult.HandleMax - 1 +
                                 (int)HitTestResult.Handle1;
	       }
	       return (HitTestResult)rotatedHandle;
        }

        /// <summary>
        /// Handles are filled light blue only while enabled, but their outlines are always drawn
        /// with the caller's pen.
        /// </summary>
        internal void Draw(Graphics g, Pen pen)
        {
            RectangleF[] rr = GetHandleArray();
            if (handlesEnabled)
            {
                g.FillRectangles(System.Drawing.Brushes.LightBlue, rr);
            }
            g.DrawRectangles(pen, rr);
        }
    }
}
