/*
 * Concrete serial-link object that reports the native type lsSERIAL and provides the clone
 * factories; its settings and byte conversion come from LECSerialComm.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	[DefaultProperty("ObjectName")]	
	public sealed class LECRS232 : LECSerialComm
	{
		public LECRS232(LECJob owner) : base(owner)
		{
		}

		//Abstract Methods
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.lsSERIAL;
		}

		//Public Methods
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Returns a new object with default settings under parentJob; none of this object's
			// values are carried over.
			LECRS232 obj = new LECRS232(parentJob);
			return(obj);
		}
		public override LECBase CloneAsDefault()
		{
			LECBase obj = new LECRS232(ParentJob);
			obj.CopyAsDefault(this);
			return(obj);
		}
		public override void CopyAsDefault(LECBase obj)
		{
			base.CopyAsDefault(obj);
		}
	}
}
