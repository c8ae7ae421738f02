using System;
using System.Drawing;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for GrabHandles.
	/// </summary>
	internal sealed class GrabHandles
	{
		#region GrabHandleState enum

		internal enum GrabHandleState
		{
			Off,
			On
		}
		#endregion
		#region internal data
		/// <summary>
		/// Eight slots are created once and reused; only the first handleCount of them are current.
		/// </summary>
		private Handle[] handleArray;
		private int handleCount;
		internal GrabHandleState handleState;
		private bool handlesEnabled = true; // whether to draw or not
		#endregion
		#region private data

		private readonly SizeF screenHandleSize = new SizeF(3,3);
		/// <summary>
		/// Amount by which a zero-size box is grown on each side so a single dot still gets four
		/// separate handles.
		/// </summary>
		private readonly float zeroDimensionInflation = 5;
		#endregion
		#region constructor
		internal GrabHandles()
		{
			handleArray = new Handle[8];
			for(int i = 0; i< 8; i++)
			{
				handleArray[i] = new Handle();
			}			
		}
		#endregion

		#region internal Properties
		internal SizeF ScreenHandleSize{
			get{
				return screenHandleSize;
			}
		}
		internal float ZeroDimensionInflation{
			get{
				return zeroDimensionInflation;
			}
		}
		#endregion

		#region private helper functions
		/// <summary>
		/// Makes array of handle rectangles, for passing to Graphics.DrawRectangles()
		/// </summary>
		/// <returns></returns>
		private RectangleF[] GetHandleArray()
		{
			// Only handles from the last PrepareHandles call are drawn; before any call
			// handleCount is 0 and nothing is drawn.
			RectangleF[] rectarr = new RectangleF[handleCount];
			for(int i = 0; i < handleCount; i ++)
			{
				rectarr[i] = handleArray[i].rectf;
			}
			return rectarr;
		}
		
		#endregion

		#region internal helper functions

		/// <summary>
		/// fills the 8 handle structures
		/// </summary>
		/// <param name="screenBR">bounding rectangle of target - client coordinates</param>
		/// <param name="lockAspectRatio">whether to maintain the object's aspect ratio</param>
		internal void PrepareHandles(BoundingRectF screenBR, bool lockAspectRatio, bool enableHandles)
		{
			// The enable flag is stored on every call, so it also controls hit testing until the
			// next call.
			this.handlesEnabled = enableHandles;
			Size clientHandleSize = new Size(0,0);
			// The zero-size check must run before the single zero-height and zero-width checks, or
			// a dot would be handled as a flat line.
			if(screenBR.Height == 0 && screenBR.Width == 0)
			{ // support single dot object
				// inflate the bounding rect temporarily so that we can calc the handles
				screenBR.Inflate(zeroDimensionInflation, zeroDimensionInflation); 
				// All four corners return eHTcenter, so grabbing any of them moves the dot rather
				// than resizing it.
				handleArray[0].rectf = new RectangleF(screenBR.LeftBottom,clientHandleSize);
				handleArray[0].hittresult = HitTestResult.eHTcenter;
				handleArray[0].rectf.Inflate(screenHandleSize);

				handleArray[1].rectf = new RectangleF(screenBR.LeftTop,clientHandleSize);
				handleArray[1].hittresult = HitTestResult.eHTcenter;
				handleArray[1].rectf.Inflate(screenHandleSize);

				handleArray[2].rectf = new RectangleF(screenBR.RightTop,clientHandleSize);
				handleArray[2].hittresult = HitTestResult.eHTcenter;
				handleArray[2].rectf.Inflate(screenHandleSize);

				handleArray[3].rectf = new RectangleF(screenBR.RightBottom,clientHandleSize);
				handleArray[3].hittresult = HitTestResult.eHTcenter;
				handleArray[3].rectf.Inflate(screenHandleSize);
				handleCount = 4;
				return;
			}
				
			// A flat horizontal shape gets only the two end handles and a centre handle, since
			// there is no height to resize.
			if(screenBR.Height == 0)
			{ // diagonals on ends of arcs
				handleArray[0].rectf = new RectangleF(screenBR.LeftBottom,clientHandleSize);
				handleArray[0].hittresult = HitTestResult.eHTleft;
				handleArray[0].rectf.Inflate(screenHandleSize);

				handleArray[1].rectf = new RectangleF(screenBR.BottomCenter,clientHandleSize);
				handleArray[1].hittresult = HitTestResult.eHTcenter;
				handleArray[1].rectf.Inflate(screenHandleSize);

				handleArray[2].rectf = new RectangleF(screenBR.RightBottom,clientHandleSize);
				handleArray[2].hittresult = HitTestResult.eHTright;
				handleArray[2].rectf.Inflate(screenHandleSize);
				handleCount = 3;
				return;
			}

			// A flat vertical shape gets top, centre and bottom handles on its single edge.
			if(screenBR.Width == 0)
			{
				handleArray[0].rectf = new RectangleF(screenBR.LeftTop,clientHandleSize);
				handleArray[0].hittresult = HitTestResult.eHTtop;
				handleArray[0].rectf.Inflate(screenHandleSize);

				handleArray[1].rectf = new RectangleF(screenBR.LeftCenter,clientHandleSize);
				handleArray[1].hittresult = HitTestResult.eHTcenter;
				handleArray[1].rectf.Inflate(screenHandleSize);

				handleArray[2].rectf = new RectangleF(screenBR.LeftBottom,clientHandleSize);
				handleArray[2].hittresult = HitTestResult.eHTbottom;
				handleArray[2].rectf.Inflate(screenHandleSize);
				handleCount = 3;
				return;
			}
				
			
			
			// With a locked aspect ratio only corner handles are given, so width and height always
			// change together.
			if(lockAspectRatio)
			{
				handleArray[0].rectf = new RectangleF(screenBR.LeftBottom,clientHandleSize);
				handleArray[0].hittresult = HitTestResult.eHTbottomLeft;
				handleArray[0].rectf.Inflate(screenHandleSize);

				handleArray[1].rectf = new RectangleF(screenBR.LeftTop,clientHandleSize);
				handleArray[1].hittresult = HitTestResult.eHTtopLeft;
				handleArray[1].rectf.Inflate(screenHandleSize);

				handleArray[2].rectf = new RectangleF(screenBR.RightTop,clientHandleSize);
				handleArray[2].hittresult = HitTestResult.eHTtopRight;
				handleArray[2].rectf.Inflate(screenHandleSize);

				handleArray[3].rectf = new RectangleF(screenBR.RightBottom,clientHandleSize);
				handleArray[3].hittresult = HitTestResult.eHTbottomRight;
				handleArray[3].rectf.Inflate(screenHandleSize);
				handleCount = 4;
				return;

			}
			else
			{
            

				// The order here runs counter-clockwise from bottom-left, and GetRotatedHandle
				// counts on the HitTestResult values following the same ring order.
				handleArray[0].rectf = new RectangleF(screenBR.LeftBottom,clientHandleSize);
				handleArray[0].hittresult = HitTestResult.eHTbottomLeft;
				handleArray[0].rectf.Inflate(screenHandleSize);

				handleArray[1].rectf = new RectangleF(screenBR.LeftCenter,clientHandleSize);
				handleArray[1].hittresult = HitTestResult.eHTleftCenter;
				handleArray[1].rectf.Inflate(screenHandleSize);

				handleArray[2].rectf = new RectangleF(screenBR.LeftTop,clientHandleSize);
				handleArray[2].hittresult = HitTestResult.eHTtopLeft;
				handleArray[2].rectf.Inflate(screenHandleSize);

				handleArray[3].rectf = new RectangleF(screenBR.TopCenter,clientHandleSize);
				handleArray[3].hittresult = HitTestResult.eHTtopCenter;
				handleArray[3].rectf.Inflate(screenHandleSize);

				handleArray[4].rectf = new RectangleF(screenBR.RightTop,clientHandleSize);
				handleArray[4].hittresult = HitTestResult.eHTtopRight;
				handleArray[4].rectf.Inflate(screenHandleSize);

				handleArray[5].rectf = new RectangleF(screenBR.RightCenter,clientHandleSize);
				handleArray[5].hittresult = HitTestResult.eHTrightCenter;
				handleArray[5].rectf.Inflate(screenHandleSize);

				handleArray[6].rectf = new RectangleF(screenBR.RightBottom,clientHandleSize);
				handleArray[6].hittresult = HitTestResult.eHTbottomRight;
				handleArray[6].rectf.Inflate(screenHandleSize);
            
				handleArray[7].rectf = new RectangleF(screenBR.BottomCenter,clientHandleSize);
				handleArray[7].hittresult = HitTestResult.eHTbottomCenter;
				handleArray[7].rectf.Inflate(screenHandleSize);
				handleCount = 8;
				return;
			}


		}


  
		/// <summary>
		/// Indicates where the mouse pointer is relatively to any of the 8 handles, if currently over one.
		/// </summary>
		/// <param name="clientMousePoint">MouseEventArgs.X,Y</param>
		/// <param name="objectRotation">objects current visual rotation in degrees</param>
		/// <param name="actualHandle">handle desired before rotation. Return HitTestResult.eHTnowhere if not on a handle</param>
		/// <param name="rotatedHandle">Actual handle under mouse pointer</param>
		internal void HitTestHandles(Point clientMousePoint, double objectRotation, out HitTestResult actualHandle, out HitTestResult rotatedHandle)
		{
			actualHandle = HitTestResult.eHTnowhere;
			rotatedHandle = HitTestResult.eHTnowhere;
			// With handles disabled no hit is ever reported, even though Draw still outlines the
			// handles.
			if(false == handlesEnabled)
				return;
			// The loop does not stop at the first hit, so where handles overlap the last matching
			// one wins.
			for(int i = 0; i< handleCount; i++)
			{
				if(handleArray[i].rectf.Contains(clientMousePoint))
				{
					actualHandle = handleArray[i].hittresult;
					// Only a non-zero rotation is mapped to a screen-relative handle.
					if(objectRotation!=0 && actualHandle >= HitTestResult.eHTbottomLeft && actualHandle <= HitTestResult.eHTbottomCenter)
						rotatedHandle = GetRotatedHandle(actualHandle, objectRotation);
					else
						rotatedHandle = actualHandle;

				}
			}
		}
		
		#endregion
		/// <summary>
		/// Determines under which handle the cursor is actually located
		/// </summary>
		/// <param name="currentHandle">handle desired before rotation</param>
		/// <param name="currentRotation">rotate object's visual angle</param>
		/// <returns></returns>
		private HitTestResult GetRotatedHandle(HitTestResult currentHandle, double currentRotation)
		{
			
			// Only one step of 360 is added, so the code expects rotation in the range -360 to
			// 360; values at or above 360 go past the ring math.
			double normalizedRotation = currentRotation;
			if(currentRotation < 0)
				normalizedRotation = 360+currentRotation;   // 360-75 - > 285


			// Add in 22.5 degrees of leniency, so handle doesn't 'change' until after 22.5 degrees
			double leniency = normalizedRotation + 22.5; // 307.5
			// Determining how many handles to jump over is normalized to 45 degree blocks
			int rotationSteps = (int)(leniency / 45); // 6.833333 -> 6
			// Add onto original handle
			int newh = (int)currentHandle + rotationSteps;  // // 13 + 6 = 19->11
			// Bring it down to 9->16, in case it's already > 16
			if(newh > ((int)HitTestResult.eHTbottomCenter))  
				newh = newh - ((int)HitTestResult.eHTbottomCenter+1) + (int)HitTestResult.eHTbottomLeft; // 19 - 17 + 9 = 11
			
			// Example: rotation -75 becomes 285, then 307.5 with leniency, which is 6 steps; 13 +
			// 6 = 19, and that wraps to 11.
			return (HitTestResult)newh;
 
		}

		#region drawing function
		/// <summary>
		/// Draws the handles
		/// </summary>
		/// <param name="g">current graphics object</param>
		/// <param name="pen"> with which to draw</param>
		internal void Draw(System.Drawing.Graphics g, System.Drawing.Pen pen)
		{
			RectangleF[] rectarr = GetHandleArray();
			if(handlesEnabled)
				g.FillRectangles(Brushes.LightBlue, rectarr);
			// Outlines are drawn whether or not the handles are enabled; only the fill depends on
			// the flag.
			g.DrawRectangles(pen, rectarr);
		}

		#endregion
		#region structure
		private sealed class Handle
		{
			internal RectangleF rectf;
			internal HitTestResult hittresult;
		}
		#endregion
			
	}
}
