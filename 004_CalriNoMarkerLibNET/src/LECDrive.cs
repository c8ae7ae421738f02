/*
 * Reports the model name "LECDrive" for this sealed motion-device type, and passes property
 * counting and copying straight to BaseMotionDevice.
 */
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public sealed class LECDrive : BaseMotionDevice
    {
        public LECDrive()
        { }

        internal static readonly string ModelName = "LECDrive";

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
            BaseMotionDevice b;

            b = new LECDrive();

            // Copy runs on the new instance with this object as its source, so state flows from
            // the original into the returned clone.
            b.Copy(this);

            return b;
        }
    }
}
