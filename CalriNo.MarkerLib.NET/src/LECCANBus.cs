/*
 * A job object whose behaviour comes from the serial communication base class. It adds its own
 * native type ID and cloning that creates an instance of its own class.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using WW.Cad.Base;
using WW.Drawing;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECCANBus : LECSerialComm
    {
        public LECCANBus(LECJob owner) : base(owner) { }

        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.kLECCANBus;
        }

        /// <summary>
        /// Creates an empty instance in the given job without copying any settings.
        /// </summary>
        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECCANBus(parentJob);
        }

        /// <summary>
        /// Creates the new object in this object's job and then copies settings into it through
        /// CopyAsDefault.
        /// </summary>
        public override LECBase CloneAsDefault()
        {
            LECBase newObj = new LECCANBus(ParentJob);
            newObj.CopyAsDefault(this);
            return newObj;
        }

        /// <summary>
        /// Adds no settings of its own, so it only forwards to the base copy.
        /// </summary>
        public override void CopyAsDefault(LECBase obj)
        {
            base.CopyAsDefault(obj);
        }
    }
}
