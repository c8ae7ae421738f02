using System;
using System.ComponentModel;
using System.Drawing;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// A Vector. Includes sets of vectors in segments with seperate pens
    /// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECVector : LECGraphic
    {
        /// <summary>
        /// Holds pens for all colors and segments - if using key colors or void node to use edge colors, we have
        /// to create pens by appying SolidBrush to, which requires creating pens
        /// </summary>
        Pen[] usePen = new Pen[8];

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">Owner object</param>
		public LECVector(LECJob owner) : base(owner)
		{

		}

        /// <summary>
        /// Used for exporting xml files.
        /// </summary>
        /// <returns> Type name as a string</returns>
        public override string GetTypeName()
        {
            // The type name is localized, so exported xml carries the text for the current
            // language.
            return LocStr.GetLocStr(LS.defLECVector_Str);
        }

        /// <summary>
        /// Returns the Key for finding the proper image in the .
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            // This key must match an entry in the image list used to show this object, or no icon
            // appears.
            get { return "vectorgraphicimage"; }
        }

        /// <summary>
        /// Returns or sets Object Name
        /// </summary>
        [GlobalizedCategory("CAT1,3431")]
        public override string ObjectName
        {
            get
            {
                // Stored as given; null and empty names are accepted without checks.
                return this.objName;
            }
            set
            {
                objName = value;
            }
        }

        /// <summary>
        /// Returns or sets Source File Name
        /// </summary>
        [GlobalizedCategory("CAT1,3431")]
        public override string SourceFileName
        {
            get
            {
                return this.sourceFileName;
            }
            set
            {
                // No check is made that the file exists; the name is only kept.
                sourceFileName = value;
            }
        }

        /// <summary>
        /// Returns or sets Notes
        /// </summary>
        [GlobalizedCategory("CAT1,3431")]
        public override string Notes
        {
            get
            {
                return this.objNotes;
            }
            set
            {
                // Notes are stored as given, including null.
                objNotes = value;
            }
        }

        #region ILECDatabase Members, except those common to LECSegment and LECGraphic
        ///<summary>
        /// Returns the number of objects required to store properties in the internal format
        ///</summary>
        protected override int NumProperties(int ACount)
        {
            // The property count matches the base exactly, which must stay in step with
            // PropertiesToBytes or saved jobs will not line up.
            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Converts record to properties. If record type is inconsistent with class type, return LE_ERRMISMATCHYPEERR.
        /// Call this method before setting private data members (to avoid breaking them).
        /// </summary>
        /// <param name="byteArray">data to convert</param>
        /// <param name="propRecord">description of the record</param>
        /// <returns>LECResponse result of conversion</returns>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // No vector-specific records are read; every record goes to the base, which reports a
            // type mismatch.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Call the base version
        /// </summary>
        /// <param name="byteArray">data to convert</param>
        /// <param name="jumpTableStart"> jumpTableStart</param>
        /// <param name="propertiesStart"> propertiesStart</param>
        /// <param name="numProperties"> numProperties</param>
        /// <returns>int </returns>
        protected override int PropertiesToBytes(
            ref byte[] byteArray,
            ref int jumpTableStart,
            ref int propertiesStart,
            ref int numProperties
            )
        {
            // Writing adds no vector-specific records; jumpTableStart, propertiesStart and
            // numProperties are advanced by the base so that the next writer continues at the
            // right offsets.
            return base.PropertiesToBytes(
                    ref byteArray,
                    ref jumpTableStart,
                    ref propertiesStart,
                    ref numProperties);
        }

        #endregion

        /// <summary>
        /// Overridden method that tells if we have segment intersecting mouse location close enough. If no, we don't inspect
        /// further (we select only objects that has segment. If there is hit, we check if it is segment, or object.
        /// Also we check other stuff.
        /// </summary>
        /// <param name="worldMousePoint">Mouse pointer location in WCS</param>
        /// <param name="screenMousePoint">Mouse pointer location in CCS (actual screen pixel coordinates)</param>
        /// <param name="shiftDown">if true, shift key is down when mouse button is down</param>
        /// <param name="worldClipRectangle">Clipping rectangle for selected segment. It needs to be considered when da
        /// eciding if there is hit or not.rawing selection rectangle in WCS. If -1 in width, we have no rectangle</param>
        /// <param name="nodeHitTolerance">Tells us how close (in pixels) the hit point needs to be from the
        /// segment or node to generate a hit.</param>
        /// <param name="lineHitTolerance">Tells us how close (in pixels) the hit point needs to be from
        /// the line between nodes in same segment to generate a hit.</param>
        /// <param name="mousePointerMode">Describes current mode of operation when mouse pointer moving</param>
        /// <param name="seg">Holds last found segment (if any) of this object - null if None.
        /// This object will return already hit object in case we repeat (same: mouse point is on or close to
        /// first node or line connecting nodes in a segment, etc.)</param>
        /// <param name="predicate">A procedure to that tells us if a segment is possible to hit, or not (such as hidden)</param>
        /// <param name="actualHit">Holds result of hittest operation.</param>
        internal override void SegmentHitTest(
			PointD worldMousePoint,
            Point screenMousePoint,
            bool shiftDown,
            RectangleF worldClipRectangle,
            double nodeHitTolerance,
			double lineHitTolerance,
            MouseMode mousePointerMode,
			ref LECSegment seg,
            out HitTestResult actualHit,
            Predicate<LECSegment> predicate)
		{
            // All hit-test work is done by the shared helper; seg is passed by ref so a segment
            // found on an earlier call can be reused and replaced, and actualHit is always set
            // because the helper takes it as an out parameter.
            SegmentHitTestHelper(
                worldMousePoint,
                screenMousePoint,
                shiftDown,
                worldClipRectangle,
                nodeHitTolerance,
                lineHitTolerance,
                mousePointerMode,
                ref seg,
                out actualHit,
                predicate);
			return;
		}

        /// <summary>
        /// Used when selecting objects with rectangle - determines if this node is in selection rectangle.
        /// However, it is not clear enough.
        /// </summary>
        /// <param name="seg">Segnment to find node for</param>
        /// <param name="screenSelectionRectangle">Rectangle for selecting objects</param>
        /// <returns>true if yes</returns>
        internal override HitTestResult RectangleContainsNode(MouseMode mousePointerMode, LECSegment seg, RectangleF screenSelectionRectangle)
        {
            // Node containment during rectangle selection uses the shared helper unchanged; the
            // mouse mode is passed through so the helper can decide how the rectangle is applied.
            return RectangleContainsNodeHelper(mousePointerMode, seg, screenSelectionRectangle);
        }

        #region Implementation of ILECObject
        /// <summary>
        /// Determines if object may be allowed getting node editing in design area
        /// </summary>
        /// <returns>true if it may, otherwise false</returns>
        protected override bool SupportsNodeEditing()
        {
            // Always true, so the design area may offer node editing for every vector object.
            return true;
        }

        /// <summary>
        /// Returns type ID of this object. Used mainly in macros
        /// </summary>
        /// <param name="objType">Type ID when returning</param>
        internal override void GetType(ref NativeObjID objType)
        {
            // Macros identify this object by this ID, so it must stay Vector for saved macros to
            // keep resolving.
            objType = NativeObjID.Vector;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones an object
        /// </summary>
        /// <param name="parentJob">Job that will return with object</param>
        /// <returns>The clone</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Returns a fresh, empty vector in the given job; no name, notes, source file or
            // segments are copied, so callers that need content must copy it after this call.
            return new LECVector(parentJob);
        }

        #endregion

        #region IDefaultObject members
        /// <summary>
        /// Clones this object as default
        /// </summary>
        /// <returns>Clone</returns>
        public override LECBase CloneAsDefault()
        {
            // The copy goes to a new object in this object's own job, unlike ShallowClone, which
            // attaches to the job passed in.
            LECBase obj = new LECVector(ParentJob);
            // Only the default properties handled by LECGraphic are copied here, so a vector
            // default carries no extra state of its own.
            obj.CopyAsDefault(this);
            return obj;
        }

        ///<summary>
        ///<para>Copy properties from parameter object to current object</para>
        ///</summary>
        ///<param name="obj"><para>Object to copy</para></param>
        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);	// LECGraphic will copy the default properties
        }

        #endregion

        /// <summary>
        /// Returns the color to use to draw the pen index by looking it up in vector object
        /// </summary>
        /// <param name="pen"> pen</param>
        /// <param name="currentColor"> currentColor</param>
        /// <returns> Color</returns>
        override protected System.Drawing.Color GetPenColor(int pen, System.Drawing.Color currentColor)
        {
            // Pen colors come from the shared lookup rather than from this object, so every vector
            // shows the same color for a given pen index.
            return objutils.GetPenColor(pen, currentColor);
        }
    }
}
