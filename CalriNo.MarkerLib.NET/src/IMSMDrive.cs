/*
 * A motion device type that adds only its own model name to the shared behavior of
 * BaseMotionDevice.
 */
using System;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
	public sealed class IMSMDrive : BaseMotionDevice
	{
		public IMSMDrive() : base() {}

		public override int NumProperties(int count)
		{
			return base.NumProperties(count);
		}

		internal static readonly String ModelName = "IMS MDrivePlus";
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
			// Clone creates a fresh IMSMDrive so the copy keeps this type, then fills it through
			// Copy.
			BaseMotionDevice obj = new IMSMDrive();
			obj.Copy(this);
			return obj;
		}
	}
}
