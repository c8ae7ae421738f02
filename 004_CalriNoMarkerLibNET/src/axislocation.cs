/*
 * Stores an axis position as an origin plus a max and a min bound. Origin is the only value that
 * is both settable and shown in the property grid; Max and Min are settable but hidden. Center,
 * MaxExtents and MinExtents are worked out from the three stored doubles on every read.
 */
using System.Windows.Forms;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for AxisLocation.
	/// </summary>
	[TypeConverter( typeof( AxisLocationConverter ) )]
	public sealed class AxisLocation : GlobalizedObject
	{
		
		double origin;
		double max;
		double min;

		/// <summary>
		/// Both bounds start at zero, so for origin 5 Center reads 0 and both extents read -5 until
		/// Max and Min are assigned.
		/// </summary>
		public AxisLocation( double origin )
		{
			this.origin = origin;
			this.max = 0;
			this.min = 0;
		}

		public AxisLocation( double origin, double max, double min )
		{
			this.origin = origin;
			this.max = max;
			this.min = min;
		}

		public override bool Equals( object obj )
		{
			if ( obj == null )
			{
				return false;
			}// endif
			AxisLocation val = obj as AxisLocation;
			if ( val == null )
			{
				return false;
			}// endif
			// Two instances are equal only when all three doubles match exactly under ==, with no
			// tolerance.
			return (
				val.origin == origin &&
				val.min == min &&
				val.max == max
				);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		[	
			LocalizedStrings.GlobalizedCategoryAttribute( "3154"),
			DisplayName("4220"),
			Description( "4220" ),
			TypeConverter( typeof( DoubleDimensionConverter )),
			Browsable(true),
			ReadOnly(false),
			MergableProperty(true)
		]

				public double Origin
		{
			get{return origin;}
			set
			{
				origin = value;
			}
		}

		[	
			LocalizedStrings.GlobalizedCategoryAttribute( "3154"),
			DisplayName( "250" ),
			Description( "250" ),
			Browsable(true),
			ReadOnly(false),
			MergableProperty(true),
			TypeConverter( typeof( DoubleDimensionConverter ))
		]

				public double Center
		{						  
			// Midpoint of the bounds, independent of origin: min -10 and max 30 give 10.
			get{return ( min + max ) / 2;}
		}

		
		[	
			LocalizedStrings.GlobalizedCategoryAttribute( "3154"),
			DisplayName("4225"),
			Description( "4225" ),
			Browsable(true),
			ReadOnly(false),
			MergableProperty(true),
			TypeConverter( typeof( DoubleDimensionConverter ))
		]
				public double MaxExtents
		{						  
			// Offset of the upper bound from the origin: origin 5 and max 30 give 25, and with min
			// -10 MinExtents gives -15.
			get{return (max - origin);}
		}

		[	
			LocalizedStrings.GlobalizedCategoryAttribute( "3154"),
			DisplayName("4224"),
			Description( "4224" ),
			Browsable(true),
			ReadOnly(false),
			MergableProperty(true),
			TypeConverter( typeof( DoubleDimensionConverter ))
		]
				public double MinExtents
		{						  
			get
			{
				return (min-origin);
			}
		}

		[	
			Browsable(false)
		]
				public double Max
		{						  
			get{return max;}
			set{max = value;}
		}
		

		[	
			Browsable(false)
		]
			public double Min
		{
			get{return min;}
			set{min = value;}
		}

		// do a straight member-member copy
		internal void Copy( AxisLocation source ) 
		{
			this.origin = source.origin;
			this.max = source.max;
			this.min = source.min;
		}
	
	}
}
