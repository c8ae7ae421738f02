using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// this class represents Rotation property of laser object. It holds the angle of rotation for the laser object. The rotation property can be used in different classes
    /// to define rotation angle like rotation of any text object.
    /// </summary>
    [TypeConverter(typeof(ObjRotateConverter))]
    public sealed class ObjRotate : GlobalizedObject
    {
        double rotation = 0;

        /// <summary>
        /// Internal method to initialize objrotate instance 
        /// </summary>
        /// <param name="rotation"></param>
        internal ObjRotate(double rotation)
        {
            this.rotation = rotation;
        }


        /// <summary>
        /// Copy constructor for objrotate class. 
        /// Defines deep copy of an objrotate instance.
        /// </summary>
        /// <param name="source"></param>
        public ObjRotate(ObjRotate source)
        {
            // The only field is a double, so copying it gives an independent instance.
            this.rotation = source.rotation;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }

            ObjRotate objR = obj as ObjRotate;
            // Rejects any object that is not an ObjRotate, including subclasses of other types.
            if (objR as Object == null)
                return false;

            else
                return objR.Rotation == this.Rotation;
        }

        public override int GetHashCode()
        {
            // Scaling by 20 before truncating keeps angles that differ by 0.05 degrees or more
            // mostly in distinct buckets, e.g. 12.3 gives 246; equal angles always give equal
            // codes.
            return (int)(this.Rotation * 20);
        }
      

     		/// <summary>
		/// Gets or sets the rotation of the laser object.
		/// </summary>
		/// <remarks>Angle is in degrees.</remarks>
        [Description("2385")]
        [GlobalizedCategory("3154")]
        [DisplayName("2385")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public double Rotation
        {
            get { return rotation; }
            set
            {
                double dVal = value;
                // Angles of 360 or more in magnitude wrap while keeping their sign: 370 becomes
                // 10, -725 becomes -5, and 360 becomes 0. Values inside the range are stored as
                // given.
                if (Math.Abs(value) >= 360)
                {
                    dVal = value % (double)360.0;

                }

                rotation = dVal; 
            }
        }



        /// <summary>
        /// Assigns the parameters of the specified objrotate to this objrotate.
        /// </summary>
        /// <param name="source">Source to copy the parameters from.</param>
        internal void Copy(ObjRotate source)
        {
            // Copies raw, skipping the wrap in the Rotation setter, since the source already holds
            // a stored value.
            rotation = source.rotation;
        }
      
    }
}
