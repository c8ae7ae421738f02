/*
 * Describes an XY motion object in a job. It reports its localized type name and keeps its name
 * and notes in inherited fields. It passes the motion device name through to its motor settings
 * profile, and it identifies itself to native code as NMBTXYLinear.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	[DefaultProperty("ObjectName")]
	public sealed class LECXYMotion : LECSmartMotion
	{
		public LECXYMotion(LECJob owner) : base(owner)
		{
		}

		public override string GetTypeName()
		{
			return	LocStr.GetLocStr(3187);
		}
		
		[GlobalizedCategory("CAT1,2650")]
		public override string ObjectName
		{
			get {return this.objName;}
			set {this.objName = value;}
		}
		[GlobalizedCategory("CAT1,2650")]
		public override string MotionDeviceName
		{
			get
			{
				return this.MotorSettingsProfile.MotionDeviceName;
			}
			set
			{
				this.MotorSettingsProfile.MotionDeviceName = value;
				// Clearing MotionDevice keeps the profile from holding a device object that
				// belonged to the previous name.
				this.MotorSettingsProfile.MotionDevice = null;
			}
		}

		[GlobalizedCategory("CAT1,2650")]
		public override string Notes
		{
			get {return this.objNotes;}
			set {this.objNotes = value;}
		}

		
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NMBTXYLinear;
		}


		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECXYMotion(parentJob);
		}

		public override LECBase CloneAsDefault()
		{
			LECBase rObj = new LECXYMotion(this.ParentJob);
			rObj.CopyAsDefault(this);
			return rObj;
		}
	}
}
