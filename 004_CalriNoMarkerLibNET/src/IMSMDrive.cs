using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System;
using Dorsarel;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Defines the IMSMDrive class. This class contains properties and methods used to view 
    /// or change the properties of an IMSMDrive device. The properties in this class
    /// appear in the hierarchical tree below the capabilities properties and provides the 
    /// ability to configure specific ClientType separtely if the device has more than one.
    /// </summary>
    public sealed class IMSMDrive : BaseMotionDevice
    {
        #region Membervariables

        internal static readonly String ModelName = "IMS MDrivePlus";
        #endregion

        /// <summary>
        /// Adds no state or properties beyond BaseMotionDevice. The overrides below only pass
        /// through, apart from supplying the model name.
        /// </summary>
        public IMSMDrive() : base() { }

        #region Public Methods
        public override int NumProperties( int count )
        {
            return base.NumProperties( count );
        }
        #endregion

        #region Internal Methods
        internal override string GetModelName()
        {
            return ModelName;
        }
        internal override void Copy( BaseMotionDevice obj )
        {
            base.Copy( obj );
        }

        internal override BaseMotionDevice Clone()
        {
            // Clone builds a new instance and fills it through Copy, so it copies exactly what the
            // base Copy copies.
            BaseMotionDevice motionDevice = new IMSMDrive();
            motionDevice.Copy( this );
            return motionDevice;
        }
        #endregion
    }
}
