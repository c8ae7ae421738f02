/*
 * Specializes the smart motion element for XY motion. It moves the name, notes and device-name
 * properties into its own grid category and reports the kXYMotion native type. It adds no fields
 * of its own, so its data comes from LECSmartMotion.
 */
using System;
using System.ComponentModel;

using CalriNo.MarkerLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LECXYMotion.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECXYMotion : LECSmartMotion
	{
		#region Constructors, Destructor

        public LECXYMotion(LECJob owner)
            : base(owner)
        {
		}

		#endregion

		#region LocalizableObject

		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3187);
		}

		[GlobalizedCategory("CAT1,2650")]
		public override string ObjectName
		{
			get { return objName; }
			set { objName = value; }
		}

		#endregion

		#region Public Properties

		[GlobalizedCategory("CAT1,2650")]
		public override string MotionDeviceName
		{
			get { return this.MotorSettingsProfile.MotionDeviceName; }
			set 
            {
                this.MotorSettingsProfile.MotionDeviceName = value;
                // Clearing the device object after a name change keeps it from still pointing at
                // the device of the previous name.
                this.MotorSettingsProfile.MotionDevice = null;  
            }
		}

		[GlobalizedCategory("CAT1,2650")]
		public override string Notes
		{
			get { return this.objNotes; }
			set { this.objNotes = value; }
		}


		#endregion
		#region Protected/Internal Methods

		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.kXYMotion;
		}

		#endregion

        #region ICloneable Members

        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Returns a fresh element in parentJob with default settings; nothing is copied from
            // this one.
            return new LECXYMotion(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            LECBase cloneChild = (LECBase) new LECXYMotion(ParentJob);

            // Uses the inherited CopyAsDefault, since this class adds no values of its own to
            // copy.
            cloneChild.CopyAsDefault(this); 

            return cloneChild;
        }

        #endregion
	}
}
