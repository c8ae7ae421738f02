/*
 * Defines a polyline mark that keeps no data of its own: the property count, byte reading and
 * writing, and default copying all pass straight to the LECMark base, and hit tests go to the base
 * helpers. It differs from the base mark in its type name, its image key, its pen colour lookup
 * and in reporting that node editing is supported. PartialCopy brings another mark's layer,
 * enable, pass, array, marking, pen, motor, note, name and skip-cycle settings onto a polyline.
 * ShallowClone and CloneAsDefault produce new polylines in a job.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using comLib = CalriNo.LECCommonLib;
using defs = CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// DefaultProperty makes a PropertyGrid select ObjectName first when a polyline is shown.
    /// </summary>
    [DefaultProperty("ObjectName")]
	public class LECPolyline : LECMark
    {
        public LECPolyline(LECJob owner)
            : base(owner)
		{
		}

        /// <summary>
        /// The display name is looked up by id in the localized string table, so the text comes
        /// from that table rather than being fixed here.
        /// </summary>
        public override string GetTypeName()
        {
            return LocalizedStrings.LocStr.GetLocStr(3191); // "Polyline"
        }

        #region Properties

        /// <summary>
        /// Browsable(false) keeps this constant key out of the property grid.
        /// </summary>
        [Browsable(false)]
        public override string ImageKey
        {
            get
            {
                return "polylineimage";
            }
        }

		/// <summary>
		/// ObjectName and Notes are overridden only to place them in the same localized category;
		/// both store straight into the base fields with no checks, so null or empty values pass
		/// through.
		/// </summary>
		[LocalizedStrings.GlobalizedCategory("CAT1,3430")]
		public override string ObjectName 
		{
			get { return objName; }
			set
            { 
                objName = value;
            }
		}

		[LocalizedStrings.GlobalizedCategory("CAT1,3430")]
		public override string Notes 
		{
			get { return objNotes; }
			set
            { 
                objNotes = value;
            }
		}

        #endregion Properties

        /// <summary>
        /// Adds no properties, so the count here and the byte reading and writing below match the
        /// base mark exactly; a polyline's stored form has no extra fields.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            return base.NumProperties(ACount);
        }

        protected override defs.LECResponse PropertyFromBytes(ref byte[] byteArray, ref comLib.LECPropertyHeader propRecord)
		{
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// All arguments are forwarded unchanged, so seg and actualHit end up with whatever
        /// SegmentHitTestHelper sets.
        /// </summary>
        internal override void SegmentHitTest(comLib.PointD worldMousePoint, Point screenMousePoint, bool shiftDown, RectangleF worldClipRectangle, double nodeHitTolerance, double lineHitTolerance,
                                              defs.MouseMode mousePointerMode,
                                              ref LECSegment seg, out defs.HitTestResult actualHit, System.Predicate<LECSegment> predicate)
        {
            SegmentHitTestHelper(       worldMousePoint,
                                        screenMousePoint,
                                        shiftDown,
                                        worldClipRectangle,
                                        nodeHitTolerance,
                                        lineHitTolerance,
                                        mousePointerMode,
                                        ref seg,
                                        out actualHit,
                                        predicate);
        }

        internal override defs.HitTestResult RectangleContainsNode(defs.MouseMode mousePointerMode, LECSegment seg, RectangleF screenSelectionRectangle)
        {
            return RectangleContainsNodeHelper(mousePointerMode, seg, screenSelectionRectangle);
        }
         
        protected override bool SupportsNodeEditing()
        {
            return true;
        }

        /// <summary>
        /// Reports the default NativeObjID value as this object's type.
        /// </summary>
        internal override void GetType(ref defs.NativeObjID objType)
        {
            objType = default(defs.NativeObjID);
        }

        /// <summary>
        /// Returns a fresh polyline owned by parentJob; none of this object's settings are copied
        /// into it.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECPolyline(parentJob);
        }

        /// <summary>
        /// The new object is created in this object's ParentJob first, and only then does
        /// CopyAsDefault fill it from this instance.
        /// </summary>
        public override LECBase CloneAsDefault()
        {
            LECBase newObj = new LECPolyline(this.ParentJob);

            newObj.CopyAsDefault(this);

            return newObj;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }

        protected override Color GetPenColor(int pen, Color currentColor)
        {
            return (objutils.GetPenColor(pen, currentColor));
        }

        /// <summary>
        /// The source's ObjectName is copied too, so after this call both marks carry the same
        /// name.
        /// </summary>
        internal void PartialCopy(LECMark sourceObject)
        {
            LayerName = sourceObject.LayerName;
            ExternalEnable = sourceObject.ExternalEnable;
            ExternalEnableLogicMode = sourceObject.ExternalEnableLogicMode;
            ExternalEnableWord = sourceObject.ExternalEnableWord;

            // Each collection is cleared before filling, so the result mirrors the source instead
            // of adding to passes already present; each item goes through Clone with this polyline
            // as the argument rather than being added directly.
            FillPassColl.Clear();
            foreach (FillPass item in sourceObject.FillPassColl)
            {
                FillPassColl.Add(item.Clone(this));
            }


            OutlinePassColl.Clear();
            foreach (OutlinePass item in sourceObject.OutlinePassColl)
            {
                OutlinePassColl.Add(item.Clone(this));
            }

            ArrayCellColl.Clear();
            foreach (ArrayCell item in sourceObject.ArrayCellColl)
            {
                ArrayCellColl.Add(item.Clone(this));
            }

            LayerName = sourceObject.LayerName;

            MarkFill = sourceObject.MarkFill;
            MarkFillFirst = sourceObject.MarkFillFirst;
            MarkOutline = sourceObject.MarkOutline;
            MarkInArray = sourceObject.MarkInArray;

            UsePens = sourceObject.UsePens;

            // The motor profile is filled through Copy on this mark's existing object instead of
            // taking the source's reference.
            MotorSettingsProfile.Copy(sourceObject.MotorSettingsProfile);

            Notes = sourceObject.Notes;
            NumCyclesToSkip = sourceObject.NumCyclesToSkip;
            ObjectName = sourceObject.ObjectName;
            SkipCyclesOffset = sourceObject.SkipCyclesOffset;
        }
    }
}
