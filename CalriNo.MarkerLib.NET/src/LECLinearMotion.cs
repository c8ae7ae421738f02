/*
 * Defines a linear motion command in a job, built on LECSmartMotion. It supplies its own localized
 * type name, property grid category and native type id NOID_MOTION, and routes the motion device
 * name to the motor settings profile. ShallowClone makes a blank object for another job, while
 * CloneAsDefault also copies default settings from this one.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using lib = CalriNo.MarkerLib.NET;
using System.Drawing.Design;
using System.Windows.Forms;

using System.Xml.Xsl;
using System.Xml.XPath;

using CalriNo.LECDefinitions;
using ww = WW;
using cadcontrol = CalriNo;
using CalriNo.MarkerLib.NET;


namespace CalriNo.MarkerLib.NET 
{	
	/// <summary>
	/// LECLinearMotion. 
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECLinearMotion : LECSmartMotion
	{
		#region constructors
		public LECLinearMotion(LECJob owner):base(owner)
		{
		}
		#endregion

		#region Properties

		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3185);
		}

		[GlobalizedCategory("CAT1,2652")]
		public override string ObjectName
		{
			get
			{
				return objName;
			}
			set
			{
				objName = value;
			}
		}
			
		[GlobalizedCategory("CAT1,2652")]	
		public override string MotionDeviceName
		{
			get
			{
				return MotorSettingsProfile.MotionDeviceName;
			}
			set
			{
				// The name is kept on the motor settings profile rather than on this object.
				MotorSettingsProfile.MotionDeviceName = value;
				// Clearing the device reference leaves no stored device that belongs to the
				// previous name.
				MotorSettingsProfile.MotionDevice = null;				
			}
		}
				
		[GlobalizedCategory("CAT1,2652")]
		public override string Notes
		{
			get
			{
				return objNotes;
			}
			set
			{
				objNotes = value;
			}
		}
		#endregion
		/// <summary>
		/// Get the object type.
		/// </summary>
		/// <param name="objType"></param>
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.NOID_MOTION;
		}
		
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Gives a fresh object with default values in the given job; no settings are copied
			// from this one.
			return new LECLinearMotion(parentJob);
		}
		
		public override LECBase CloneAsDefault()
		{
			LECBase ret = new LECLinearMotion(ParentJob);
			// CopyAsDefault is not overridden here, so the inherited version decides which
			// settings are copied.
			ret.CopyAsDefault(this);
			return ret;
		}

	}
}
