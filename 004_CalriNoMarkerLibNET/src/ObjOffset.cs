/*
 * Holds an X/Y/Z offset as doubles for editing in a property grid, with localized category and
 * name keys and a custom type converter. Each setter ignores out-of-range input and keeps the
 * previous value. Equality compares all three fields exactly.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{

    [TypeConverter(typeof(ObjOffsetConverter))]
    public sealed class ObjOffset : GlobalizedObject
    {
        /// <summary>
        /// Fields start at zero, so if a constructor argument is rejected by its setter, that axis
        /// stays 0.
        /// </summary>
        double x = 0;
        double y = 0;
        double z = 0;

        public ObjOffset()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjOffset"/> class.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public ObjOffset(double x, double y, double z)
        {
            // Assigns through the setters so the range checks apply; for example, new
            // ObjOffset(20000, 5, 6) gives X = 0, Y = 5, Z = 6.
            X = x;
            Y = y;
            Z = z;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            ObjOffset oO = obj as ObjOffset;
            if (oO as Object == null) { return false;}
            return (oO.x == x && oO.y == y && oO.z == z);
        }

        public override int GetHashCode()
        {
            // Truncates x*y - z to an int; for example, (2, 3, 1.5) gives 6 - 1.5 = 4.5, which
            // becomes 4. It reads the same fields Equals compares, so equal offsets hash alike.
            return (int)(x*y - z);
        }

        /// <summary>
        /// Gets or sets the X offset.
        /// </summary>
        /// <value>The x.</value>
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("3154")]
        [DisplayName("4070")]
        [Description("4070")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        public double X
        {
            get { return x; }
            set
            {
                // Accepts -10000 to 10000 inclusive; for example, 10000.5 is dropped and x keeps
                // its value.
                if (value < -10000 || value > 10000) 
                {
                    return;   
                }
                x = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y offset.
        /// </summary>
        /// <value>The Y.</value>
        [Description("4071")]
        [GlobalizedCategory("3154")]
        [DisplayName("4071")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        public double Y
        {
            get { return y; }
            set
            {
                if (value < -10000 || value > 10000)
                {
                    return;
                }
                y = value;
            }
        }


        /// <summary>
        /// Gets or sets the Z offset.
        /// </summary>
        /// <value>The Z.</value>
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("3154")]
        [DisplayName("4072")]
        [Description("4072")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        public double Z
        {
            get { return z; }
            set
            {
                // Z has a narrower range than X and Y: -5000 to 5000 inclusive.
                if (value < -5000 || value > 5000)
                {
                    return;
                }
                z = value;
            }
        }

    }
}
