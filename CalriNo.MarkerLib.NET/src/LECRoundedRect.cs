/*
 * Models a rounded-rectangle mark whose outline is rebuilt from its own bounding box. A corner
 * radius and a per-corner segment count, each range-checked by its setter, drive
 * RebuildRoundedRect, which TransformObjectOutline calls after applying a matrix to the outline.
 * Both values are written to and read from the serialized property stream under fixed names, and
 * NumProperties counts those two on top of the base class. CopyAsDefault and CloneAsDefault pass
 * the values through the same setters, so out-of-range values are dropped there too.
 */
using System;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LECDefinitions;

using CalriNo.MarkerLib.NET;

using System.ComponentModel;
using System.Drawing ;

///<summary>
/// Defines the RENDALOR 'Rounded Rectangle' object.  This class inherits from LECMark.
///</summary>
namespace CalriNo.MarkerLib.NET 
{
	[DefaultProperty("ObjectName")]
	public sealed class LECRoundedRect : LECMark 
	{

		// Current and default settings

		private float[] currentBRList = new float[BoundingRectF.SizeInList];
		/// <summary>
		/// Default radius in outline units; RebuildRoundedRect may lower it to fit the rectangle.
		/// </summary>
		private	float cornerRadius = 2500;
		/// <summary>
		/// Default arc steps per corner; the setter only accepts 2 to 1000.
		/// </summary>
		private int segmentCount = 5;

		/// <summary>
		/// Constructor for this object.
		/// </summary>
		public LECRoundedRect(LECJob owner)
			: base(owner) 
		{}

		#region Property routines

		#region Accessor overrides

		public override string GetTypeName() 
		{
			return LocStr.GetLocStr(2534);
		}


		[Browsable(false)]
		public override string ImageKey
		{
			get
			{
				return "roundedrectangleimage";
			}
		}

		///<summary>
		/// User defined name used to recognize the object in Mark Object List.
		///</summary>
		[GlobalizedCategory("CAT1,2551")]
		public override string ObjectName 
		{
			get { return objName; }
			set { objName = value; }
		}

		/// <summary>
		/// Corner radius for segments
		/// </summary>
		[TypeConverter(typeof(FloatDimensionConverter))]
		[Browsable(true), ReadOnly(false)]
		[Description("2553")]
		[GlobalizedCategory("CAT1,2551")]
		[DisplayName("2553")]
		public float CornerRadius 
		{
			get { return cornerRadius;}
			set
			{
				// A negative value is dropped silently and keeps the old radius without flagging a
				// regen. Zero is accepted and puts every arc point on the rectangle's corner.
				if (value < 0)
				{
					return;
				}
				this.cornerRadius = value;
				InvalidFlags |= ObjInvalidFlags.Regen;
			}
		}
		
		/// <summary>
		/// Number of segments
		/// </summary>
		[GlobalizedCategory("CAT1,2551")]
		[Description("2338")]
		[DisplayName("2338")]
		[Browsable(true), ReadOnly(false)]
		public int SegmentCount 
		{
			get { return segmentCount;}
			set
			{
				// Out-of-range values are dropped and the previous count stays. The count sizes
				// the outline as (5 + 4 * count) * 3 floats, so 1000 gives 4005 triples.
				if (value < 2 || value > 1000)
				{
					return;
				}
				this.segmentCount = value;
				InvalidFlags |= ObjInvalidFlags.Regen;
			}
		}

		///<summary>
		/// User defined notes for object
		///</summary>
		[GlobalizedCategory("CAT1,2551")]
		public override string Notes 
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		#endregion

		#endregion

		#region Serialize property routine calls

		///<summary>
		/// Number of properties for object from serialize source
		///</summary>
		/// <param name="ACount">number of properties in base objects</param>
		protected override int NumProperties(int ACount) 
		{
			// The 2 is the number of properties PropertiesToBytes writes for this class, and it
			// must change if one is added there.
			ACount += 2;
			return base.NumProperties(ACount);
		}

		///<summary>
		/// Set property values from serialize source
		///</summary>
		/// <param name="byteArray">byte array containing property value</param>
		/// <param name="propRecord">object containing property reference info</param>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord) 
		{
			// These names must match the strings in PropertiesToBytes exactly. Values go through
			// the setters, so a stored negative radius or out-of-range count leaves the current
			// value and still returns OK.
			if (propRecord.propertyName.Equals("CornerRadiusRWU")) 
			{
				this.CornerRadius = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
			} 
			else if (propRecord.propertyName.Equals("SegmentCount")) 
			{
				this.SegmentCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			} 
			else
			{
				return base.PropertyFromBytes(ref byteArray, ref propRecord);
			}
            return LECResponse.OK;
		}

		///<summary>
		/// Used to create properties in serialize target from property in this object
		/// </summary>
		/// <param name="jumpTableStart">.jumpTable offset if passed as received.</param>
		/// <param name="propertiesStart">.propertiesOffset if passed as received.</param>
		/// <param name="byteArray">byte array to serialize to.</param>
		/// <param name="numProperties">Number of objects in array.</param>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) 
		{
			Byte[] tBytes = null;

			// Each value is 4 bytes in the machine's byte order, read back with ToSingle and
			// ToInt32 at the header's data offset.
			tBytes = BitConverter.GetBytes(this.CornerRadius);
			objutils.GetPropertyHeaders(ref byteArray, "","CornerRadiusRWU", ref tBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			tBytes = BitConverter.GetBytes(this.SegmentCount);
			objutils.GetPropertyHeaders(ref byteArray, "","SegmentCount", ref tBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The base class appends its own properties after these two.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion
		
		///<summary>
		/// Allow object to enable, disable, or hide properties
		///</summary>
		/// <param name="e">The event a property triggers to flag a property action.</param>
		public override void ManageBrowsableProps(LECPropertyEventArgs e) 
		{
			// The current display units are appended to the localized label on every call, so the
			// grid shows the unit the radius is edited in.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CornerRadius", LocStr.GetLocStr(2553) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			base.ManageBrowsableProps(e);
		}

		#region Miscellaneous overrides

        ///<summary>
        ///	Return this object's enumerated type
        ///</summary>
        /// <param name="objType">Object type indicator.</param>
        internal override void GetType(ref NativeObjID objType)
		{
            objType = NativeObjID.NewObj_Rect;
		}


		///<summary>
		/// Clones current object
		///</summary>
		/// <param name="parentJob">The job that owns the object.</param>
		public override LECBase ShallowClone(LECJob parentJob) 
		{           
			// Gives a fresh instance for parentJob with field defaults (radius 2500, 5 segments);
			// nothing is copied from this object.
			return new LECRoundedRect(parentJob);  
		}

		///<summary>
		/// Clones the current object to 'default' object
		///</summary>
		public override LECBase CloneAsDefault()
		{
			// The new object takes this object's ParentJob, then receives the two values and the
			// base state through CopyAsDefault.
			LECBase newObject = new LECRoundedRect(this.ParentJob);
			newObject.CopyAsDefault(this);
			return newObject;
		}

		///<summary>
		/// Copies the current object to 'default' object
		///</summary>
		/// <param name="obj">Object to copy as default object.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			LECRoundedRect oldObj = obj as LECRoundedRect;
			// For anything that is not a LECRoundedRect this returns before base.CopyAsDefault, so
			// no base state is copied either.
			if (oldObj == null)
			{return;}

			// Copying through the setters also flags the target for regeneration.
			this.CornerRadius = oldObj.CornerRadius;
			this.SegmentCount = oldObj.SegmentCount;
			base.CopyAsDefault(obj);
		}

		#endregion 

		#region Drawing routines

		///<summary>
		/// Transform object based on input matrix.
		///</summary>
		/// <param name="transformMat">Transform matrix.</param>
		internal override void TransformObjectOutline(ref WLMatrix transformMat)
		{
			if (transformMat == null) return;
			// Order matters: the outline is transformed first, the rebuild then takes the
			// transformed bounding box, and the bounding rectangle is taken from the rebuilt
			// outline.
			lecmath.TransformVectorList(transformMat, this.OutlineList);
			RebuildRoundedRect();
			this.boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
		}
		/// <summary>
		/// Replaces OutlineList with a header of BoundingRectF.SizeInList floats followed by (code,
		/// x, y) triples. These trace the left edge upward, then go clockwise around the four
		/// corners, ending back at the start point.
		/// </summary>
		private void RebuildRoundedRect()
		{
		    int vectorCount = BoundingRectF.SizeInList;
		    const double firstAngle = 90.0;
		    // Triples are the start point, one per straight edge run (4) and count per corner (4 *
		    // count). With 5 segments that is 25 triples, or 75 floats.
		    int count = (5 + SegmentCount * 4) * 3;
		    vectorCount += count;
		    PointF center = new PointF(0, 0);
		    // A rotated outline is turned back by -ObjectRotation about its bounding-box center,
		    // so the corners are built axis-aligned. The same center is reused to rotate back at
		    // the end.
		    if (this.ObjectRotation != 0)
		    {
		        var tmpRect = drawingutils.GetBoundingRectF(this.OutlineList);
		        center = tmpRect.Center;
                lecmath.RotateListAt(OutlineList, -ObjectRotation, center);
		    }

            BoundingRectF rectan = drawingutils.GetBoundingRectF(OutlineList);
			// BlockCopy counts bytes, so 4 * SizeInList moves SizeInList floats. The header is
			// saved before the array is replaced and then restored at its front.
			System.Buffer.BlockCopy(this.OutlineList, 0, this.currentBRList, 0, 4 * BoundingRectF.SizeInList);
			this.OutlineList = new float[vectorCount];
			System.Buffer.BlockCopy(this.currentBRList, 0, this.OutlineList, 0, 4 * BoundingRectF.SizeInList);
			int ptr = BoundingRectF.SizeInList;
            double firstAngleRadian = firstAngle * Math.PI / 180.0;
		   
		    // Each corner spans 90 degrees split evenly. With 5 segments each step is pi/10, or 18
		    // degrees.
		    double angleStep = firstAngleRadian/(SegmentCount);
            // Width and height are truncated to int, and Top is the larger y value.
            int w = (int)(rectan.Right - rectan.Left);
            int h = (int)(rectan.Top - rectan.Bottom);

            var maxWidth = w;
		    maxWidth = Math.Min(maxWidth, h);
            // maxWidth / 2 is integer division, and the setter stores the clamp permanently. For w
            // = 10000 and h = 3001, a radius of 2500 becomes 1500.
            if (CornerRadius > maxWidth / 2)
            {
                CornerRadius = maxWidth / 2;
            }

            // The first triple has code 0 and marks the start at the bottom of the left edge. Its
            // point is kept in firstX and firstY for closing.
            OutlineList[ptr++] = 0;
            OutlineList[ptr++] = rectan.Left;
            OutlineList[ptr++] = rectan.Bottom + CornerRadius;
            var firstX = rectan.Left;
            var firstY = rectan.Bottom + CornerRadius;
            OutlineList[ptr++] = (int)LECPolyseg.Left;
		    OutlineList[ptr++] = rectan.Left;
		    OutlineList[ptr++] = rectan.Top - CornerRadius;
		    // Arc points are center + (r sin p, r cos p). For the top-left corner the center is
		    // (Left + r, Top - r), and p runs from 3pi/2 to 2pi. With r = 2500 and 5 steps, the
		    // first point is about (Left + 122, Top - 1727).
		    double p = Math.PI*3/2;
		    for (int i = 0; i < SegmentCount; i++)
		    {
                // The final step writes the exact tangent point instead of the sine and cosine
                // result, so the corner meets the next edge without float drift.
                if (i == SegmentCount - 1)
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = rectan.Left + CornerRadius;
                    OutlineList[ptr++] = rectan.Top;
                }
                else
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = (float) (CornerRadius*Math.Sin(p)) +
                                         (float) (rectan.Left + CornerRadius);
                    OutlineList[ptr++] = (float) (CornerRadius*Math.Cos(p)) +
                                         (float) (rectan.Top - CornerRadius);
                }
		    }
            
            // Top edge, to where the top-right corner begins.
            OutlineList[ptr++] = (int)LECPolyseg.Arc;
            OutlineList[ptr++] = rectan.Right - CornerRadius;
            OutlineList[ptr++] = rectan.Top;
            // Top-right corner around (Right - r, Top - r): p from 0 to pi/2 ends at (Right, Top -
            // r).
            p = 0;
            for (int i = 0; i < SegmentCount; i++)
            {
                if (i == SegmentCount - 1)
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = rectan.Right;
                    OutlineList[ptr++] = rectan.Top - CornerRadius;
                }
                else
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Sin(p)) +
                                         (float)(rectan.Right - CornerRadius);
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Cos(p)) +
                                         (float)(rectan.Top - CornerRadius);
                }
            }
            
  
            OutlineList[ptr++] = (int)LECPolyseg.Arc;
            OutlineList[ptr++] = rectan.Right;
            OutlineList[ptr++] = rectan.Bottom + CornerRadius;
            // Bottom-right corner around (Right - r, Bottom + r): p from pi/2 to pi ends at (Right
            // - r, Bottom).
            p = Math.PI/2;
		   
            for (int i = 0; i < SegmentCount; i++)
            {
                if (i == SegmentCount - 1)
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = rectan.Right - CornerRadius;
                    OutlineList[ptr++] = rectan.Bottom;
                }
                else
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Sin(p)) +
                                         (float)(rectan.Right - CornerRadius);
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Cos(p)) +
                                         (float)(rectan.Bottom + CornerRadius);
                }
            }
            

            OutlineList[ptr++] = (int)LECPolyseg.Arc;
            OutlineList[ptr++] = rectan.Left + CornerRadius;
            OutlineList[ptr++] = rectan.Bottom;
            // Bottom-left corner around (Left + r, Bottom + r): p from pi to 3pi/2. Its last
            // triple uses the Right code at firstX and firstY to close the outline.
            p = Math.PI;
		   
            for (int i = 0; i < SegmentCount; i++)
            {
                if (i == SegmentCount - 1)
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Right;
                    OutlineList[ptr++] = firstX;
                    OutlineList[ptr++] = firstY; 
                }
                else
                {
                    p += angleStep;
                    OutlineList[ptr++] = (int)LECPolyseg.Arc;
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Sin(p)) +
                                         (float)(rectan.Left + CornerRadius);
                    OutlineList[ptr++] = (float)(CornerRadius * Math.Cos(p)) +
                                         (float)(rectan.Bottom + CornerRadius);
                }
            }
            // Restores the rotation removed at the start, about the same center.
            if (this.ObjectRotation != 0)
            {
                lecmath.RotateListAt(OutlineList, ObjectRotation, center);
            }


		}

		#endregion    
	
	}  //LECRoundedRect class
}  //namespace CalriNo.MarkerLib.NET
