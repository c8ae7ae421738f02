/*
 * A smart-camera job object that adds no settings of its own. Its serialization hooks pass
 * straight through to LECBase, its type query reports OID_SMARTCAM, and its clone methods build a
 * fresh instance attached to a job.
 */
namespace CalriNo.MarkerLib.NET
{
    using System.ComponentModel;
    using CalriNo.LECDefinitions;

    [DefaultProperty("ObjectName")]
    public sealed class LECSmartCamera : LECBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LECSmartCamera"/> class.
        /// </summary>
        public LECSmartCamera(LECJob owner) : base(owner)
        { }

        override protected int NumProperties(int ACount)
        {
            return base.NumProperties(ACount);
        }

        override protected LECResponse PropertyFromBytes(ref byte[] byteArray, ref CalriNo.LECCommonLib.LECPropertyHeader propRecord)
        {
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        override protected int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// The type is written into the caller's reference rather than returned, so whatever
        /// objType held before is always overwritten.
        /// </summary>
        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.OID_SMARTCAM;
        }

        /// <summary>
        /// Only the parent job is set on the new object; no state is copied from this instance, so
        /// the caller gets a default smart camera owned by parentJob.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            LECBase cloneObject = new LECSmartCamera(parentJob);

            return cloneObject;
        }

        /// <summary>
        /// The clone stays under this object's own ParentJob, and CopyAsDefault(this) then runs the
        /// LECBase copy, since the override below adds nothing of its own.
        /// </summary>
        public override LECBase CloneAsDefault()
        {
            LECBase cloneObject = new LECSmartCamera(this.ParentJob);

            cloneObject.CopyAsDefault(this);

            return cloneObject;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }
    }
}
