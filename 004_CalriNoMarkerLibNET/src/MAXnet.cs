using System;
using System.IO;
using System.Security.Permissions;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Implements Pro-Dex MAXnet
	/// </summary>
	public sealed class MAXnet : BaseMotionDevice
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// 
		public MAXnet()
		{
		}
		#endregion

		#region Exposed Properties

		/// <summary>
		/// Internal use only
		/// </summary>
		public override Int32 NumProperties(Int32 count)
		{
			// Adds no properties of its own, so the count is entirely the base device's.
			return base.NumProperties(count);
		}
		#endregion

		#region File Format Methods

		// These return the name used to select the object from a list
		internal static readonly string ModelName = "Pro-Dex MAXnet";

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
			// A new instance is filled through Copy, so a clone carries whatever state
			// BaseMotionDevice.Copy transfers.
			BaseMotionDevice retObj = new MAXnet();
			retObj.Copy(this);
			return retObj;
		}

		#endregion
	}
}
