namespace CalriNo.MarkerLib.NET
{
    using System.ComponentModel;
    using CalriNo.LECDefinitions;
    using CalriNo.MarkerLib.NET.Printing_Types;
    using CalriNo.MarkerLib.NET.Classes;
    using CalriNo.MarkerLib.LibraryComponents;
    using CalriNo.LocalizedStrings;
    /// <summary>
    /// The Local Area Network (LAN) object is used to configure the NS PMV or NS PGV networked port (as opposed to the Utility or Service port) for serial communication. The hand-held NS-5 walkie does not support the LAN port and therefore cannot access this object. The port operates as a plain RS-232 or RS-422 serial port similar to the Utility Port but with different wiring for compatibility with standard network path cables.
    /// Use the LAN object for:
    /// - Specifying baud rate, handshake, and other hardware communication parameters 
    /// - Specifying data entry options 
    /// - Enabling a dual display option 
    /// - Specifying printer port connectivity options 
    /// - Specifying language options
    /// </summary>
    [DefaultProperty("ObjectName")]
    public sealed class LECLAN : LECSerialComm
    {
        #region Class Implementation...

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="owner">The job that owns this object.</param>
        public LECLAN(LECJob owner)
            : base(owner)
        {
        }

        internal override void GetType(ref CalriNo.LECDefinitions.NativeObjID objType)
        {
            // This ID is what tells a LAN port object apart from other serial-comm objects in the
            // job data. Everything else comes from the base class.
            objType = NativeObjID.DEF_LANCONFIG;
        }

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        /// <returns>The copy of this object.</returns>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            LECBase cloned = new LECLAN(parentJob);
            return cloned;
        }

        /// <summary>
        /// This method creates this object's clone as a default object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override LECBase CloneAsDefault()
        {
            CalriNo.MarkerLib.NET.LECBase cloned = new CalriNo.MarkerLib.NET.LECLAN(this.ParentJob);
            cloned.CopyAsDefault(this);
            return cloned;
        }


        /// <summary>
        /// This method copies the base properties of the cloned object to its buddies.
        /// </summary>
        /// <param name="obj"></param>
        public override void CopyAsDefault(LECBase obj)
        {
            // Nothing is added to the base class copy. This override exists only so the type
            // appears in the hierarchy.
            base.CopyAsDefault(obj);
        }
        #endregion
    }
}
