/*
 * Holds a two-dimensional location as X and Y doubles. Its attributes let a property grid show and
 * edit the coordinates through DoubleDimensionConverter under localized names. Instances are
 * mutable: the copy constructor and Copy duplicate both coordinates, and Equals compares them
 * exactly.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(ObjLocationConverter))]
    public sealed class ObjLocation : GlobalizedObject
    {
        public ObjLocation( double x, double y )
        {
            // Goes through the property setters, which store the values without any checks.
            X = x;
            Y = y;
        }

        /// <summary>
        /// Reads the source's fields directly, so source must not be null.
        /// </summary>
        public ObjLocation( ObjLocation source )
        {
            x = source.x;
            y = source.y;
        }

        /// <summary>
        /// Equality needs another ObjLocation with exactly equal doubles, so values that differ
        /// only by rounding, such as 0.1 + 0.2 and 0.3, count as different.
        /// </summary>
        public override bool Equals( object obj )
        {
            if ( obj == null )
            {
                return false;
            }

            ObjLocation loc = obj as ObjLocation;
            if ( (object)loc == null )
            {
                return false;
            }

            return loc.x == x && loc.y == y;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        ///////////////////////////////////////////////////////////////
        //
        //
        //	Properties
        //
        //
        ///////////////////////////////////////////////////////////////
        #region Properties

        [TypeConverter(typeof(DoubleDimensionConverter))]
        [MergableProperty(true)]
        [GlobalizedCategory("3154")]
        [DisplayName("4070")]
        [Description("4070")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double X
        {
            set
            {
                x = value;
            }

            get
            {
                return x;
            }
        }

        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("3154")]
        [DisplayName("4071")]
        [Description("4071")]
        [Browsable(true)]
        [MergableProperty(true)]
        public double Y
        {
            set
            {
                y = value;
            }

            get
            {
                return y;
            }
        }

        #endregion	//Properties

        ///////////////////////////////////////////////////////////////
        //
        //
        //	Data Members
        //
        //
        ///////////////////////////////////////////////////////////////
        #region Instance data

        double x;
        double y;

        #endregion

        #region Copy

        /// <summary>
        /// Overwrites this instance in place, so every holder of this reference sees the new
        /// coordinates.
        /// </summary>
        internal void Copy( ObjLocation source )
        {
            x = source.x;
            y = source.y;
        }

        #endregion	// Copy

    }	// ObjLocation

}	// CalriNo.MarkerLib.NET
