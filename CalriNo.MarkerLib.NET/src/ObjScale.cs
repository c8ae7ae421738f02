/*
 * Holds an X and a Y scale factor for editing in a property grid and compares them by value. The
 * public setters keep each factor within 0.01 to 10000, while the internal constructor and both
 * copy paths assign the fields directly.
 */
using System.ComponentModel;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(ObjScaleConverter))]
    public sealed class ObjScale : GlobalizedObject
    {
        private double x;
        private double y;

        internal ObjScale(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public ObjScale(ObjScale source)
        {
            x = source.x;
            y = source.y;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ObjScale os = obj as ObjScale;
            if (os == null)
            {
                return false;
            }

            return (os.X == X) && (os.Y == Y);
        }

        /// <summary>
        /// The product of the two factors is truncated: X 2 and Y 3.5 give 7, and X 1.5 with Y 0.5
        /// gives 0. Equal scales always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(X * Y);
        }

        [GlobalizedCategory("419")]
        [DisplayName("4070")]
        [Description("4070")]
        [MergableProperty(true)]
        [TypeConverter(typeof(DoubleScaleFactorConverter))]
        [ReadOnly(false)]
        [Browsable(true)]
        public double X
        {
            get {return x;}
            // An out-of-range value is dropped without error, so setting 0.005 or 20000 keeps the
            // previous X.
            set	
            { 
                // Make sure value is somewhat valid.
                if ((value < 0.01) || (value > 10000.0))
                {
                    return;
                }
                x = value;
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(DoubleScaleFactorConverter))]
        [DisplayName("4071")]
        [Description("4071")]
        [ReadOnly(false)]
        [MergableProperty(true)]
        public double Y
        {
            get {return y;}
            set
            { 
                // Make sure value is somewhat valid.
                if ((value < 0.01) || (value > 10000.0))
                {
                    return;
                }

                y = value;
            }
        }

        /// <summary>
        /// Overwrites this object in place, so anything already holding it sees the new factors.
        /// </summary>
        internal void Copy(ObjScale source)
        {
            x = source.x;
            y = source.y;
        }
    }
}
