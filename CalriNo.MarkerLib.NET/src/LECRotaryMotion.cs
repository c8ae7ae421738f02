/*
 * Represents a rotary motion object in a job. It reports its native type and localized type name,
 * routes its device name and part radius to the motor settings profile, and keeps the object name
 * and notes in inherited fields. Cloning builds a new instance under a job, and CloneAsDefault
 * then copies defaults through the inherited CopyAsDefault, since this class does not override it.
 */
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECRotaryMotion : LECSmartMotion
    {
        #region constructor
        public LECRotaryMotion(LECJob owner)
            : base(owner)
        {

        }
        #endregion
        #region Properties
        [LocalizedStrings.GlobalizedCategory("CAT1,2651")]
        public override string ObjectName
        {
            get
            {
                return this.objName;
            }
            set
            {
                this.objName = value;
            }
        }
        [LocalizedStrings.GlobalizedCategory("CAT1,2651")]
        public override string MotionDeviceName
        {
            get
            {
                return this.MotorSettingsProfile.MotionDeviceName;
            }
            set
            {
                this.MotorSettingsProfile.MotionDeviceName = value;
                // Drops the device reference resolved for the previous name, so the profile does
                // not keep the old device alongside the new name.
                this.MotorSettingsProfile.MotionDevice = null;
            }
        }
        [LocalizedStrings.GlobalizedCategory("CAT1,2651")]
        public override double PartRadius
        {
            get
            {
                return this.MotorSettingsProfile.PartRadius;
            }
            set
            {
                // Stored only in the motor settings profile, with no range check done here.
                this.MotorSettingsProfile.PartRadius = value;
            }
        }
        [LocalizedStrings.GlobalizedCategory("CAT1,2651")]
        public override string Notes
        {
            get
            {
                return this.objNotes;
            }
            set
            {
                this.objNotes = value;
            }
        }
        #endregion
        #region Methods
        internal override void GetType(ref LECDefinitions.NativeObjID objType)
        {
            objType = LECDefinitions.NativeObjID.LE_ROTARY_MOTION;
        }
        public override string GetTypeName()
        {
            return LocalizedStrings.LocStr.GetLocStr(3186);
        }
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECRotaryMotion(parentJob);
        }
        public override LECBase CloneAsDefault()
        {
            // Uses this object's own job as parent, so the copy belongs to the same job as the
            // source.
            LECBase tmp = new LECRotaryMotion(this.ParentJob);
            tmp.CopyAsDefault(this);
            return tmp;
        }
        #endregion

    }
}
