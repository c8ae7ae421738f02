/*
 * A mark class with no settings of its own: counting, reading, writing and copying all pass
 * straight to LECMark. Apart from its own hit test, the class only supplies its type, icon key,
 * size mode and origin mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECLine : LECMark
    {
        public LECLine(LECJob owner)
            : base(owner)
        {
        }

        public override string GetTypeName()
        {
            return LocStr.GetLocStr((int)enumLocStr.LocObjTypeLine);
        }

        [Browsable(false)]
        public override string ImageKey
        {
            get { return "lineimage"; }
        }

        [GlobalizedCategory("CAT1,919")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }
        [GlobalizedCategory("CAT1,919")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }

        protected override int NumProperties(int ACount)
        {
            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
                        ref int propertiesStart, ref int numProperties)
        {
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// A point hits only if two tests pass. It must lie in the clip rectangle, which is widened
        /// when one of its sides is zero, and it must also lie within the bounding rectangle grown
        /// by 1000 on every side.
        /// </summary>
        internal override bool HitTest(PointF p)
        {
            // Works on a local copy so the widening leaves ClipRectangle unchanged.
            // RectangleF.Contains treats the right and bottom edges as outside, so a zero-width or
            // zero-height rectangle would contain no point at all.
            RectangleF rect = new RectangleF(ClipRectangle.Location, ClipRectangle.Size);
            // A zero-width clip is widened by 1000 on each side: a clip at x = 10 spans -990 to
            // 1010 after Inflate(1000, 0), with its height unchanged.
            if (ClipRectangle.Width == 0.0f)
                rect.Inflate(1000f, 0f);
            else if (ClipRectangle.Height == 0.0f)
                rect.Inflate(0f, 1000f);

            if (!rect.Contains(p))
                return false;

            // Inflated on a clone so the object's own bounding rectangle is left as it was.
            BoundingRectF bRect = BoundingRectangle.Clone();
            bRect.Inflate(1000f, 1000f);
            return bRect.Contains(p);
        }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.objLineObject;
        }

        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECLine(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            LECBase gNewEntity = new LECLine(ParentJob);
            gNewEntity.CopyAsDefault(this);
            return gNewEntity;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }

        internal override ShowSizeMode GetSizeMode()
        {
            return ShowSizeMode.Length;
        }

        internal override LocationOriginMode GetLocationOriginMode()
        {
            return LocationOriginMode.LeftCenterRight;
        }
    }
}
