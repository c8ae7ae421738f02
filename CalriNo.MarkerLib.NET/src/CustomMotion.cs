/*
 * A motion device that adds no behaviour of its own: property counting and copying defer to the
 * base class, while cloning builds a fresh instance and copies state into it.
 */
namespace CalriNo.MarkerLib.NET
{
    public sealed class CustomMotion : BaseMotionDevice
    {
        internal static readonly string ModelName = "Custom Motion";

        public CustomMotion()
            : base()
        {
        }

        public override int NumProperties(int count)
        {
            return base.NumProperties(count);
        }

        internal override string GetModelName()
        {
            return ModelName;
        }

        internal override void Copy(BaseMotionDevice obj)
        {
            base.Copy(obj);
        }

        internal override BaseMotionDevice Clone()
        {
            BaseMotionDevice obj = new CustomMotion();
            // The new object copies from this one, so state flows from the original into the
            // clone.
            obj.Copy(this);

            return obj;
        }
    }
}
