namespace CalriNo.MarkerLib.NET
{
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.Design;
    using System.Windows.Forms;
    using System.ComponentModel;
    using CalriNo;
    using CalriNo.LECDefinitions;
    using CalriNo.MarkerLib.NET.Classes;
    using CalriNo.MarkerLib.NET.Printing_Types;
    using CalriNo.MarkerLib.LibraryComponents;
    using CalriNo.LocalizedStrings;
    /// <summary>
    /// The Rotary Motion object invoked and configured by an LEC is used when printing on an object mounted on a rotating motion device. As with Smart Motion, this object allows the user to specify any number of alternative motion device configurations that can match multiple, varying applications. Generally, print on a rotating device is accomplished by rotating the work object while holding the marker stationary. However, it is also possible to rotate the marker around a stationary object. If the object to be printed on is rotated, the print dot flow rate is not affected by the print radius. At the same time, the offset parameters entered in the Rotary Motion object allow for optimum print performance, whether or not there is a variable print radius while printing. In the Job folder, create as many Rotary Motion object, as there are motion profiles that you wish to configure.
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECRotaryMotion : LECSmartMotion
    {
        #region Class Implementation...

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="owner">The job that owns this object.</param>
        public LECRotaryMotion(LECJob owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns the name of this object.
        /// </summary>
        /// <returns></returns>
        public override string GetTypeName()
        {
            return LocStr.GetLocStr(3186);
        }
        #endregion

        #region Component Designer Supported Properties...
        /// <summary>
        /// The name of this object.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2651")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>
        /// Sets and retrieves the device name used for the operation.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2651")]
        public override string MotionDeviceName
        {
            get { return this.MotorSettingsProfile.MotionDeviceName; }
            // Setting the name clears the resolved device object, so a device found under the old
            // name is not kept once the name has changed.
            set { this.MotorSettingsProfile.MotionDeviceName = value; this.MotorSettingsProfile.MotionDevice = null; }
        }

        /// <summary>
        /// Sets and gets the part radius property of the profile (in hundreds of units).
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2651")]
        public override double PartRadius
        {
            // The value is read from and written to the shared motor settings profile, not a field
            // of this object.
            get { return this.MotorSettingsProfile.PartRadius; }
            set { this.MotorSettingsProfile.PartRadius = value; }
        }

        /// <summary>
        /// This is a free-form note or comment about this object.
        /// </summary>
        [GlobalizedCategoryAttribute("CAT1,2651")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }
        #endregion

        #region Helper Methods (Override)...
        internal override void GetType(ref CalriNo.LECDefinitions.NativeObjID objType)
        {
            // This ID tells the saved object apart from a plain smart-motion object with the same
            // properties.
            objType = NativeObjID.DEF_ROTARYMOTION;
        }

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        /// <returns>The copy of this object.</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            // Only the owning job is set. Profile settings are copied only by CloneAsDefault.
            LECBase clone = new LECRotaryMotion(parentJob);
            return clone;
        }

        /// <summary>
        /// This method creates this object's clone as a default object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override CalriNo.MarkerLib.NET.LECBase CloneAsDefault()
        {
            CalriNo.MarkerLib.NET.LECBase cloned = new CalriNo.MarkerLib.NET.LECRotaryMotion(this.ParentJob);
            // CopyAsDefault is inherited from the base class, so the base class decides what is
            // copied.
            cloned.CopyAsDefault(this);
            return cloned;
        }
        #endregion
    }
}
