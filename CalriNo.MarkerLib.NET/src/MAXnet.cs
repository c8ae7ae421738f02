/*
 * A motion device type whose only own behaviour is its fixed model name. Property counting and
 * copying pass straight through to the base class. Cloning builds a fresh instance and then copies
 * this one's state into it.
 */
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public sealed class MAXnet : BaseMotionDevice
	{
		#region Constructor
		public MAXnet()
			: base()
		{
		}
		#endregion

		#region Number of Properties - used by integrator
		public override int NumProperties(int count)
        {
            return base.NumProperties(count);
        }
		#endregion

		#region ModelName - model number
		internal static readonly string ModelName = "Pro-Dex MAXnet";
		internal override string GetModelName()
		{
            return MAXnet.ModelName;
		}
		#endregion

		#region Copy & Clone
		internal override void Copy(BaseMotionDevice obj)
		{
			base.Copy(obj);
		}

		internal override BaseMotionDevice Clone()
		{
			BaseMotionDevice dev = new MAXnet();
			// Copy runs on the new object so that the clone keeps the MAXnet runtime type while
			// the base class copies the shared state.
			dev.Copy(this);
			return dev;
		}
		#endregion

    }

}
