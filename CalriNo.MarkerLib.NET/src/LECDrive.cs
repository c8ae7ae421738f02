/*
 * Defines a motion device that adds only its model name to BaseMotionDevice; property counting and
 * copying use the base behavior, and Clone makes a fresh LECDrive and copies this one's state into
 * it.
 */
namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// One or more LECMotion objects can be embedded inside a LECDrive object.
    /// </summary>
    public sealed class LECDrive : BaseMotionDevice
    {
        public LECDrive() : base() { }

        public override int NumProperties(int count)
        {
            return base.NumProperties(count);
        }

        internal override string GetModelName()
        {
            return LECDrive.ModelName;
        }

        internal static readonly string ModelName = "LECDrive";

        internal override void Copy(BaseMotionDevice obj)
        {
            base.Copy(obj);                       
        }

        internal override BaseMotionDevice Clone()
        {
            BaseMotionDevice newObj = new LECDrive();
            newObj.Copy(this);
            return newObj; 
        }
    }
}
