/*
 * Describes a LAN network port as a job object that adds nothing to the serial communication base
 * beyond its own native type ID and its cloning methods.
 */
using CalriNo.LECCommonLib;
using System.ComponentModel;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Defines a native Lan Network Port object and its Properties
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECLAN : LECSerialComm
	{
		#region constructor
		public LECLAN(LECJob owner)
            : base(owner)
		{
		}
		#endregion
		#region Methods
		internal override void GetType(ref LECDefinitions.NativeObjID objType)
		{
			objType = LECDefinitions.NativeObjID.LE_LAN_NETWORK;
		}
		/// <summary>
		/// Returns a fresh port under the given job without copying any settings from this one.
		/// </summary>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECLAN(parentJob);
		}
		public override LECBase CloneAsDefault()
		{
			LECBase tmp = new LECLAN(this.ParentJob);
			tmp.CopyAsDefault(this);
			return tmp;
		}
		public override void CopyAsDefault(LECBase obj)
		{
			base.CopyAsDefault(obj);
		}
		#endregion
	}
}
