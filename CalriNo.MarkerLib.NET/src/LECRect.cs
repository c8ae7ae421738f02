/*
 * Holds RadiusPercent and SegmentCount for a rectangle mark and serializes them as two named
 * four-byte entries ahead of the LECMark entries. Changing either value through its setter adds
 * RecalcPath to InvalidFlags. Loading also goes through the setters, so a loaded object gets the
 * flag too. SegmentCount is offered in the property grid only while RadiusPercent is above 0.
 */
using System;
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECRect : LECMark
    {
        public LECRect(LECJob owner)
            : base(owner)
        {
        }

        public override string GetTypeName()
        {
            return LocStr.GetLocStr((int)enumLocStr.LocObjTypeRect);
        }

        [Browsable(false)]
        public override string ImageKey
        {
            get { return "rectangleimage"; }
        }

        [GlobalizedCategory("CAT1,920")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>
        /// Defaults to 0, so a new object starts with SegmentCount hidden.
        /// </summary>
        int radiusPercent;
        [GlobalizedCategory("CAT1,920"), DisplayName("2337"), Description("2337"), Browsable(true), ReadOnly(false)]
        public int RadiusPercent
        {
            get { return radiusPercent; }
            // Values below 0 or above 100 return before the flag is set, so a rejected value
            // causes no path recalculation.
            set
            {
                if (value < 0 || value > 100)
                    return;
                radiusPercent = value;
                InvalidFlags |= ObjInvalidFlags.RecalcPath;
            }
        }

        /// <summary>
        /// Accepts 2 to 1000; values of 0 or 1 are ignored, and the default of 5 stays.
        /// </summary>
        int segmentCount = 5;
        [GlobalizedCategory("CAT1,920"), DisplayName("2338"), Description("2338"), Browsable(true), ReadOnly(false)]
        public int SegmentCount
        {
            get { return segmentCount; }
            set
            {
                if (value < 2 || value > 1000)
                    return;
                segmentCount = value;
                InvalidFlags |= ObjInvalidFlags.RecalcPath;
            }
        }

        [GlobalizedCategory("CAT1,920")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }

        /// <summary>
        /// Two entries, matching the two written in PropertiesToBytes.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++;	//RadiusPercent property
            ACount++;	//SegmentCount property
            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("RadiusPercent"))
            {
                // A stored value outside 0 to 100 is dropped by the setter, while Success is still
                // returned.
                RadiusPercent = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("SegmentCount"))
            {
                SegmentCount = System.BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
            else
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
                        ref int propertiesStart, ref int numProperties)
        {
            byte[] b = null;

            b = BitConverter.GetBytes(RadiusPercent);
            objutils.GetPropertyHeaders(ref byteArray, "", "RadiusPercent", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = BitConverter.GetBytes(SegmentCount);
            objutils.GetPropertyHeaders(ref byteArray, "", "SegmentCount", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// With RadiusPercent at 0, SegmentCount is hidden; at 25, it is shown.
        /// </summary>
        public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SegmentCount", (RadiusPercent > 0), ref instanceProperties);
            base.ManageBrowsableProps(e);
        }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.objRectObject;
        }

        /// <summary>
        /// Creates only a default object in parentJob; nothing is copied from this one.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECRect(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            LECBase gNewEntity = new LECRect(ParentJob);
            gNewEntity.CopyAsDefault(this);
            return gNewEntity;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // A null source, or one that is not an LECRect, returns early and skips the base copy
            // as well.
            LECRect pObject = obj as LECRect;
            if (pObject == null)
            {
                return;
            }
            // Both assignments run through the setters, so each one marks the path for
            // recalculation.
            RadiusPercent = pObject.RadiusPercent;
            SegmentCount = pObject.SegmentCount;
            base.CopyAsDefault(obj);
        }
    }
}
