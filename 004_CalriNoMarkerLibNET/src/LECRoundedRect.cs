namespace CalriNo.MarkerLib.NET
{
    using CalriNo.LocalizedStrings;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using CalriNo.LECCommonLib;
    using CalriNo.LECDefinitions;

    /// <summary>
    /// Rounded rectangle object
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECRoundedRect : LECMark
    {
        /// <summary>
        /// List of current object's bounding rectangle, to replace
        /// OutLineList when processing the rounded rectangle
        /// </summary>
        private float[] currentBRList = new float[BoundingRectF.SizeInList];
        /// <summary>
        /// Kept as a float. It is written and read as four bytes under the record name
        /// "CornerRadiusRWU".
        /// </summary>
        private float cornerRadius = 2500;
        private int segmentCount = 5;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Job that this mark belongs to</param>
        public LECRoundedRect(LECJob owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Acquire the mark type.  Used to display the descriptive name for the object
        /// in the LED.
        /// </summary>
        /// <returns>the type of mark this is</returns>
        public override string GetTypeName()
        {
            return LocStr.GetLocStr(2534);
        }

        #region ============ properties ============

        /// <summary>
        /// Indicates the imagekey name that will be used to looked up this object's
        /// type image in the images list.
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get { return "roundedrectangleimage"; }
        }

        /// <summary>
        /// Object's name property
        /// </summary>
        [GlobalizedCategory("CAT1,2551")]
        public override string ObjectName
        {
            get
            {
                return this.objName;
            }
            set
            {
                this.objName = value;
            }
        }

        /// <summary>
        /// Corner radius
        /// </summary>
        [DisplayName("2553"),
        Description("2553"),
        Browsable(true), 
        ReadOnly(false),
        TypeConverter(typeof(FloatDimensionConverter)),
        GlobalizedCategory("CAT1,2551")]
        public float CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                // Negative radii are ignored. Zero is accepted and gives square corners at the arc
                // points.
                if (value < 0)
                {
                    return;
                }
                
                this.cornerRadius = value;

                InvalidFlags |= ObjInvalidFlags.InvalidObject;
            }
        }
        
        /// <summary>
        /// Segment count
        /// </summary>
        [DisplayName("2338"),
        Description("2338"),
        Browsable(true), 
        ReadOnly(false),
        GlobalizedCategory("CAT1,2551")]
        public int SegmentCount
        {
            get
            {
                return this.segmentCount;
            }
            set
            {
                // Values outside 2 to 1000 are ignored. The count sets both how many points each
                // corner arc has and how large the rebuilt outline array is.
                if (value < 2 || value > 1000)
                {
                    return;
                }

                this.segmentCount = value;

                InvalidFlags |= ObjInvalidFlags.InvalidObject;
            }
        }

        /// <summary>
        /// Object's notes property
        /// </summary>
        [GlobalizedCategory("CAT1,2551")]
        public override string Notes
        {
            get
            {
                return this.objNotes;
            }
            set
            {
                this.objNotes = value;
            }
        }
        #endregion

        // Two properties added by this class
        /// <summary>
        /// Counts the number of properties
        /// </summary>
        /// <param name="ACount">Actual count</param>
        /// <returns>Number of properties belonging to rounded rectangle mark</returns>
        protected override int NumProperties(int ACount)
        {
            // One increment for each of the two records written in PropertiesToBytes; keep them in
            // step.
            ACount++;
            ACount++;

            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Rounded rectangle Properties from raw bytes
        /// </summary>
        /// <param name="byteArray">Property buffer</param>
        /// <param name="propRecord">Property record</param>
        /// <returns>Link replace response</returns>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // The stored name "CornerRadiusRWU" differs from the property name CornerRadius, so it
            // must stay the same on both save and load.
            if (propRecord.propertyName.Equals("CornerRadiusRWU"))
            {
                // Read as four bytes to match BitConverter.GetBytes(float) on save. The
                // non-negative check also applies here.
                this.CornerRadius = BitConverter.ToSingle(byteArray, propRecord.dataOffset);

                return LECResponse.LinkNoError;
            }
            else if (propRecord.propertyName.Equals("SegmentCount"))
            {
                this.SegmentCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);

                return LECResponse.LinkNoError;
            }

            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Translates rounded rectangle properties to raw bytes
        /// </summary>
        /// <param name="byteArray">Byte array</param>
        /// <param name="jumpTableStart">Where the jump table starts</param>
        /// <param name="propertiesStart">Where the properties start</param>
        /// <param name="numProperties">Number of properties</param>
        /// <returns>Link response</returns>
        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, 
            ref int propertiesStart, ref int numProperties)
        {
            byte[] propBytes = null;

            propBytes = BitConverter.GetBytes(this.CornerRadius);
            objutils.GetPropertyHeaders(ref byteArray, String.Empty, "CornerRadiusRWU", ref propBytes, 0,
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            propBytes = BitConverter.GetBytes(this.SegmentCount);
            objutils.GetPropertyHeaders(ref byteArray, String.Empty, "SegmentCount", ref propBytes, 0,
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// Determines which properties should be displayed in the LED, editable or readonly or nonvisible
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // The unit suffix is appended to the radius label each time properties are managed, so
            // it follows the current display units.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CornerRadius",
                LocStr.GetLocStr(2553) + LECLibrary.DisplayUnitsString, ref instanceProperties);

            base.ManageBrowsableProps(e);
        }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.No_LCMTRoundedRect;
        }

        /// <summary>
        /// Shallow clone of a rounded rectangle
        /// </summary>
        /// <param name="parentJob">Job where the clone lives</param>
        /// <returns>New rounded rectangle</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            // A new rectangle with default radius and segment count; nothing is copied from this
            // instance.
            return new LECRoundedRect(parentJob);
        }

        /// <summary>
        /// Clones a rounded rectangle as default
        /// </summary>
        /// <returns>New rounded rectangle</returns>
        public override LECBase CloneAsDefault()
        {
            LECBase newMark = new LECRoundedRect(base.ParentJob);
            newMark.CopyAsDefault(this);

            return newMark;
        }

        /// <summary>
        /// Copy as default of a rounded rectangle
        /// </summary>
        /// <param name="obj">Object to copy as default</param>
        public override void CopyAsDefault(LECBase obj)
        {
            LECRoundedRect roundedRect = obj as LECRoundedRect;
            if (roundedRect == null)
            {
                // A source of another mark type is ignored, and the base-class copy is skipped as
                // well.
                return;
            }
            this.CornerRadius = roundedRect.CornerRadius;
            this.SegmentCount = roundedRect.SegmentCount;
            base.CopyAsDefault(obj);
        }

        #region ===================tranformers===================

        /// <summary>
        /// Transforms the outline of rounded rect.  Scale methods won't come here
        /// since they are taken care by the parent mark class, so, this method handles
        /// rotation, flipping, mirroring and skewing cases
        /// </summary>
        internal override void TransformObjectOutline(ref WLMatrix transformMat)
        {
            if (transformMat == null)
            {
                return;
            }

            // The matrix moves the old outline points first. The rectangle is then rebuilt from
            // their bounds, so a skew is not kept as a slanted side: the corners are regenerated
            // square to the axes, then rotated.
            lecmath.TransformVectorList(transformMat, this.OutlineList);

            this.RebuildRoundedRect();

            // The bounds are recomputed from the rebuilt list, because the rebuild replaces
            // OutlineList with a new array.
            this.boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
        }

        /// <summary>
        /// Rebuilds the rounded rect after the transformation has been made
        /// </summary>
        private void RebuildRoundedRect()
        {
            int ListSize = BoundingRectF.SizeInList;
            double TotalAngle = 90.0;

            // Find the number of points for the LIST
            int newHeaders = (5 + (4 * this.SegmentCount)) * 3;

            // Each point takes three floats: a type code, X and Y. The point count is one start
            // point, one move point, four connecting points and four arcs of SegmentCount points.
            // With SegmentCount 5 this is (5 + 20) * 3 = 75 floats after the header.
            ListSize += newHeaders;

            // Rotate the list
            PointF RotCenter = new PointF(0, 0);

            // Un-rotating about the outline's centre makes the bounds axis-aligned, so the corners
            // can be built from Left, Right, Top and Bottom. The same centre is used to rotate
            // back at the end.
            if (this.ObjectRotation != 0.0)
            {
                BoundingRectF br = drawingutils.GetBoundingRectF(this.OutlineList);
                RotCenter = br.Center;
                lecmath.RotateListAt(this.OutlineList, -this.ObjectRotation, RotCenter);
            }

            BoundingRectF bRect = drawingutils.GetBoundingRectF(this.OutlineList);

            // The bounding-rectangle header at the front of the list is saved before the array is
            // replaced. BlockCopy counts bytes, hence 4 per float.
            Buffer.BlockCopy(this.OutlineList, 0, this.currentBRList, 0, 4 * BoundingRectF.SizeInList);

            this.OutlineList = new float[ListSize];

            // Reset to current with no update
            Buffer.BlockCopy(this.currentBRList, 0, this.OutlineList, 0, 4 * BoundingRectF.SizeInList);

            //
            // This code is based on the assumption that the rectangle has all right angled corners.
            // Subdivide the segments of the corner arcs and insert then in OutLineList.
            //
            int j = BoundingRectF.SizeInList;
            // Each corner covers 90 degrees, split evenly. With SegmentCount 5, each step is about
            // 0.314 radians, or 18 degrees.
            double anglePart = TotalAngle * (Math.PI / 180.0) / this.SegmentCount;

            // Determine the maximum radius of the roundness (at 1/2 width or 1/2 height)
            int width = (int)(bRect.Right - bRect.Left);
            // Top minus Bottom here means Top is the larger Y value. Both sizes are truncated to
            // whole units.
            int height = (int)(bRect.Top - bRect.Bottom);
            int allowable = width;

            allowable = Math.Min(allowable, height);

            // The radius is clamped so that two corners fit along the shorter side. Integer
            // division: a width of 10001 and a height of 5001 give a limit of 2500. This setter
            // call permanently reduces the stored property.
            if (this.CornerRadius > allowable / 2)
            {
                this.CornerRadius = allowable / 2;
            }

            // First arc set. Left Corner 1, II, 180 - 270 degree segmented arc
            // 
            // Note that our actual start and end points are not corners.  They are the first 
            // fake point of corner one (the vector point that immediately preceeds corner 1) and the 
            // last fake point of corner 4 (the vector point that immediately precedes corner four).
            //
            OutlineList[j++] = 0;
            // The point types used here are 0 for the start, 4 for the move to the first arc, 5
            // for line points and 6 for the closing point.
            OutlineList[j++] = bRect.Left;
            OutlineList[j++] = bRect.Bottom + CornerRadius;

            float StartPX = bRect.Left;
            // Kept so the last point of the fourth arc closes exactly on the start point instead
            // of on a computed arc value.
            float StartPY = bRect.Bottom + CornerRadius;

            // Move to first point of arc
            OutlineList[j++] = 4;
            OutlineList[j++] = bRect.Left;
            OutlineList[j++] = bRect.Top - CornerRadius;

            double countSegmentAngle = 270 * (Math.PI / 180.0);

            // The last step of each arc is written as the exact tangent point rather than computed
            // with sine and cosine. Rounding then cannot leave a gap before the straight edge that
            // follows.
            for (int s = 0; s < SegmentCount; s++)
            {
                if (s == SegmentCount - 1)
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = bRect.Left + CornerRadius;
                    OutlineList[j++] = bRect.Top;
                }
                else
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(CornerRadius * Math.Sin(countSegmentAngle)) + (bRect.Left + CornerRadius);
                    // The centre is inset by the radius from both edges. Sin gives X and Cos gives
                    // Y, so angles start at 270 degrees for the upper-left corner.
                    OutlineList[j++] = (float)(CornerRadius * Math.Cos(countSegmentAngle)) + (bRect.Top - CornerRadius);
                }
            }

            // Arc 2, I, 90 - 180 degree segmented arc 
            OutlineList[j++] = 5;
            OutlineList[j++] = (bRect.Right - CornerRadius);
            OutlineList[j++] = (float)(bRect.Top);

            // The upper-right arc starts at angle 0. Sin rises toward 90 degrees, which moves X
            // right and Y down toward the right edge.
            countSegmentAngle = 0;

            for (int s = 0; s < SegmentCount; s++)
            {
                if (s == SegmentCount - 1)
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(bRect.Right);
                    OutlineList[j++] = (float)(bRect.Top - CornerRadius);
                }
                else
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(CornerRadius * Math.Sin(countSegmentAngle)) + (bRect.Right - CornerRadius);
                    OutlineList[j++] = (float)(CornerRadius * Math.Cos(countSegmentAngle)) + (bRect.Top - CornerRadius);
                }
            }

            // Arc 3, IV, 0 -90 degree segmented arc
            // RightBottom Corner 3.
            OutlineList[j++] = 5;
            OutlineList[j++] = (float)(bRect.Right);
            OutlineList[j++] = (float)(bRect.Bottom + CornerRadius);

            countSegmentAngle = 90 * (Math.PI / 180.0);

            for (int s = 0; s < SegmentCount; s++)
            {
                if (s == SegmentCount - 1)
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(bRect.Right - CornerRadius);
                    OutlineList[j++] = (float)(bRect.Bottom);
                }
                else
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(CornerRadius * Math.Sin(countSegmentAngle)) + (bRect.Right - CornerRadius);
                    OutlineList[j++] = (float)(CornerRadius * Math.Cos(countSegmentAngle)) + (bRect.Bottom + CornerRadius);
                }
            }

            // Arc 4, III, 270 - 360 degrees segmented arc
            // LeftBottom Corner 4
            OutlineList[j++] = 5;
            OutlineList[j++] = (float)(bRect.Left + CornerRadius);
            OutlineList[j++] = (float)(bRect.Bottom);

            // Starting at 180 degrees, the lower-left arc runs toward 270 degrees and ends back at
            // the start point on the left edge.
            countSegmentAngle = 180 * (Math.PI / 180.0);

            for (int s = 0; s < SegmentCount; s++)
            {
                if (s == SegmentCount - 1)
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 6;
                    OutlineList[j++] = StartPX;
                    OutlineList[j++] = StartPY;
                }
                else
                {
                    countSegmentAngle += anglePart;
                    OutlineList[j++] = 5;
                    OutlineList[j++] = (float)(CornerRadius * Math.Sin(countSegmentAngle)) + (bRect.Left + CornerRadius);
                    OutlineList[j++] = (float)(CornerRadius * Math.Cos(countSegmentAngle)) + (bRect.Bottom + CornerRadius);
                }
            }

            // Move the list back to its rotation angle.
            if (this.ObjectRotation != 0.0)
            {
                // This rotates the rebuilt outline back by the same angle about the same centre
                // that was used to un-rotate it.
                lecmath.RotateListAt(this.OutlineList, this.ObjectRotation, RotCenter);
            }
        }

        #endregion
    }
}
