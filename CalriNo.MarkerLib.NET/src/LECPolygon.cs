using System;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Class for a LMS-API Polygon object
    /// </summary>
    [DefaultProperty( "ObjectName" )]
    public sealed class LECPolygon : LECMark
    {
        private int startAngle = 0;
        private int endAngle = 0;
        private int numSides = 100;

        public LECPolygon( LECJob owner ) : base( owner ) { }

        #region Virtual Methods
        public override String GetTypeName()
        {
            return LocStr.GetLocStr( 112 );
        }
        #endregion
        #region Property Accessors
        /// <summary>
        /// Read-only access to the filename of the image used to draw this object
        /// </summary>
        [Browsable( false )]
        public override String ImageKey
        {
            get
            {
                return ( "polygonimage" );
            }
        }

        /// <summary>
        /// Get and set the user defined name for this polygon object. 
        /// </summary>
        [GlobalizedCategory( "CAT1,921" )]
        public override String ObjectName
        {
            get
            {
                return ( objName );
            }
            set
            {
                objName = value;
            }
        }

        /// <summary>
        /// Access the number of sides used to perform circular interpolation on a polygon object.
        /// The number of sides will always be greater than or equal to three.
        /// </summary>
        [GlobalizedCategory( "CAT1,921" )]
        [DisplayName( "445" )]
        [Description( "445" )]
        [Browsable( true )]
        [ReadOnly( false )]
        public int NumSides
        {
            get
            {
                return ( numSides );
            }

            set
            {
                // Values outside 3 to 10000 are ignored without error, and the display is not
                // marked invalid.
                if ( ( value < 3 ) || ( value > 10000 ) )
                {
                    return;
                }
                numSides = value;
                InvalidFlags |= ObjInvalidFlags.Display;
            }
        }

        /// <summary>
        /// Access the angle where the line segments of this polygon begin. An angle of 0 points due East. Angles
        /// increase in 
        /// a counter-clockwise
        ///  direction
        /// </summary>
        [GlobalizedCategory( "CAT1,921" )]
        [DisplayName( "1547" )]
        [Description( "1547" )]
        [Browsable( true )]
        [ReadOnly( false )]
        public int StartAngle
        {
            get
            {
                return ( startAngle );
            }

            set
            {
                if ( value < -720 )
                {
                    return;
                }

                // The start must stay strictly below the current end. Because both angles begin at
                // 0, a start of 0 or above is refused until EndAngle has been raised.
                if ( endAngle - value <= 0 )
                {
                    return;
                }
                startAngle = value;
                InvalidFlags |= ObjInvalidFlags.Display;
            }
        }

        /// <summary>
        /// Access the angle where the line segments of this polygon end. An angle of 0 points due East. Angles
        /// increase in 
        /// a counter-clockwise direction
        /// </summary>
        [GlobalizedCategory( "CAT1,921" )]
        [DisplayName( "1548" )]
        [Description( "1548" )]
        [Browsable( true )]
        [ReadOnly( false )]
        public int EndAngle
        {
            get
            {
                return ( endAngle );
            }

            set
            {
                // Together with the start floor of -720, this bounds the sweep to at most 1440
                // degrees.
                if ( value > 720 )
                {
                    return;
                }

                // The end must stay strictly above the current start. Example: with start 0, an
                // end of 360 is accepted and an end of 0 is ignored.
                if ( value - startAngle <= 0 )
                {
                    return;
                }
                endAngle = value;
                InvalidFlags |= ObjInvalidFlags.Display;
            }
        }

        /// <summary>
        /// Gets or sets the notes that should be displayed for this object
        /// </summary>
        [GlobalizedCategory( "CAT1,921" )]
        public override String Notes
        {
            get
            {
                return ( objNotes );
            }
            set
            {
                objNotes = value;
            }
        }
        #endregion
        #region LEC Native Support Methods
        protected override int NumProperties( int ACount )
        {
            // These three counts must match the three headers written in PropertiesToBytes.
            ++ACount;  // NumSides
            ++ACount;  // StartAngle
            ++ACount;  // EndAngle
            return ( base.NumProperties( ACount ) );
        }

        protected override LECResponse PropertyFromBytes( ref byte[] byteArray, ref LECPropertyHeader propRecord )
        {
            if ( propRecord.propertyName.Equals( "NumSides" ) )
            {
                NumSides = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "StartAngle" ) )
            {
                // Loading assigns the stored angles directly, so both angles load whatever the
                // order in which the stored properties arrive.
                startAngle = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                InvalidFlags |= ObjInvalidFlags.Display;
                return ( LECResponse.OK );
            }
            else if ( propRecord.propertyName.Equals( "EndAngle" ) )
            {
                endAngle = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                InvalidFlags |= ObjInvalidFlags.Display;
                return ( LECResponse.OK );
            }
            return ( base.PropertyFromBytes( ref byteArray, ref propRecord ) );
        }

        protected override int PropertiesToBytes( ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties )
        {
            byte[] bytes = null;
            bytes = BitConverter.GetBytes( NumSides );
            // The names written here must match the names tested in PropertyFromBytes.
            objutils.GetPropertyHeaders( ref byteArray, "", "NumSides", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties );
            bytes = BitConverter.GetBytes( StartAngle );
            objutils.GetPropertyHeaders( ref byteArray, "", "StartAngle", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties );
            bytes = BitConverter.GetBytes( EndAngle );
            objutils.GetPropertyHeaders( ref byteArray, "", "EndAngle", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties );
            return ( base.PropertiesToBytes( ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties ) );
        }
        #endregion

        internal override void GetType( ref NativeObjID objType )
        {
            objType = NativeObjID.POLYGON_OBJ;
        }

        #region LECBase Methods
        public override LECBase ShallowClone( LECJob parentJob )
        {
            // Returns a polygon with default values only; nothing is copied from this object.
            return ( new LECPolygon( parentJob ) );
        }

        /// <summary>
        /// Creates a clone of this polygon object with default values
        /// </summary>
        /// <returns> Deep clone of this object </returns>
        public override LECBase CloneAsDefault()
        {
            LECBase clone = new LECPolygon( ParentJob );
            clone.CopyAsDefault( this );
            return ( clone );
        }

        /// <summary>
        /// Copies object data from specified source except object name.
        /// (Base method overridden)
        /// </summary>
        public override void CopyAsDefault( LECBase obj )
        {
            LECPolygon copy = obj as LECPolygon;
            if ( copy == null )
            {
                return;
            }

            // The angles are copied directly as a pair, so the source's start and end are both
            // kept regardless of this object's old values.
            NumSides = copy.NumSides;
            startAngle = copy.StartAngle;
            endAngle = copy.EndAngle;
            InvalidFlags |= ObjInvalidFlags.Display;
            base.CopyAsDefault( obj );
        }
        #endregion
    }
}
