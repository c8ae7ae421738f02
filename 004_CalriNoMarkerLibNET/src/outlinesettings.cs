/*
 * Holds the outline-path settings of one OutlinePass: the element type, its direction and spacing,
 * and the circle and spiral parameters. Setters clamp their input and set the XML-invalid flag on
 * the pass's parent object, so that object learns its serialized form is stale. Element,
 * EVRARIAElement and ReverseDirection set the flag on every assignment, and the rest set it only
 * when the stored value changes. PropertiesToBytes and PropertyFromBytes move the eight stored
 * values to and from a byte array, keyed by property name; loading goes through the same setters,
 * so clamping and invalidation apply to it too. ManageBrowsableProps edits this instance's
 * descriptor collection to show only the fields that matter for the current element, parent type
 * and product, then refreshes the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for OutlineSettings.
	/// </summary>
	[TypeConverter( typeof( OutlineSettingsConverter ) )]
	public sealed class OutlineSettings : GlobalizedObject
	{

		/// <summary>
		/// Captured once in the constructor; ManageBrowsableProps changes display names and
		/// visibility in this collection by ref.
		/// </summary>
		PropertyDescriptorCollection  instanceProperties;			

		/// <summary>
		/// Every default already lies inside the range its setter enforces: spacing 1 to 32768,
		/// sides 3 to 100, diameter 5 to 5000, rotations and growth 1 to 25.
		/// </summary>
		int elementSpacing = 100;
		int circleNumSides = 10;
		float circleDiameter = 5000;
		float  spiralNumRotations = 2;
		float spiralGrowthRate = 5;
		bool spiralMarkFromCenter = true;
		/// <summary>
		/// Backing field for both Element and EVRARIAElement; until it is assigned it holds the
		/// enum's default value.
		/// </summary>
		LECDefinitions.PathElement objOutlineType;
		bool reverseDirection;
		/// <summary>
		/// Fixed at construction. Every setter reaches through it to ParentObject.InvalidFlags, so
		/// the pass and its ParentObject must be non-null before any property is assigned.
		/// </summary>
		OutlinePass parentPass;

		public OutlineSettings( OutlinePass parentPass )
		{
			// The collection belongs to this instance, which is why ManageBrowsableProps refreshes
			// 'this' after editing it.
			instanceProperties = TypeDescriptor.GetProperties( this );
			this.parentPass = parentPass;
		}


		//--[ OUTLINE TYPE ]------------------------------------------------------
		
		[	
			Description( "3532" ),
			DisplayName( "3532"),
			TypeConverter( typeof( PathElementConverter )),
			Browsable(true),
			ReadOnly(false)
		]
				public PathElement Element
		{
			get{return objOutlineType;}
			set
			{ 
				objOutlineType =  value;
				// Set even when the same element is assigned again.
				ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}

		[	
			DisplayName( "3532"),
			Description( "3532" ),
			TypeConverter( typeof( EVRARIAPathElementConverter )),
			Browsable(true),
			ReadOnly(false)
		]
			public LECDefinitions.EVRARIAPathElement EVRARIAElement
		{
			// Maps the stored PathElement onto the EVRARIA list. Square and any other value have no
			// EVRARIA entry and read back as NoOutline.
			get
			{
				switch( objOutlineType )
				{
					case LECDefinitions.PathElement.NoOutline:
						return LECDefinitions.EVRARIAPathElement.NoOutline;
					case LECDefinitions.PathElement.Point:
						return LECDefinitions.EVRARIAPathElement.Point;
					case LECDefinitions.PathElement.Circle:
						return LECDefinitions.EVRARIAPathElement.Circle;
					case LECDefinitions.PathElement.Spiral:
						return LECDefinitions.EVRARIAPathElement.Spiral;
				}

				return LECDefinitions.EVRARIAPathElement.NoOutline;
			}
			set
			{
				// Any value outside the four named members falls to default and is stored as
				// NoOutline, so Square cannot be set through this property.
				LECDefinitions.EVRARIAPathElement tempEVRARIA = (LECDefinitions.EVRARIAPathElement)value;
				
				switch( tempEVRARIA )
				{
					case LECDefinitions.EVRARIAPathElement.NoOutline:
						objOutlineType = LECDefinitions.PathElement.NoOutline;
						break;
					case LECDefinitions.EVRARIAPathElement.Point:
						objOutlineType = LECDefinitions.PathElement.Point;
						break;
					case LECDefinitions.EVRARIAPathElement.Circle:
						objOutlineType = LECDefinitions.PathElement.Circle;
						break;
					case LECDefinitions.EVRARIAPathElement.Spiral:
						objOutlineType = LECDefinitions.PathElement.Spiral;
						break;
					default:
						objOutlineType = LECDefinitions.PathElement.NoOutline;
						break;
				}

				ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}
	
		[
			LocalizedStrings.GlobalizedCategoryAttribute("CAT4,680"),
			DisplayName("3534"),
			Description("3534"),
			TypeConverter(typeof(LocalizedStrings.BooleanYesNoConverter)),
			Browsable(true),
			ReadOnly(false)
		]
				public bool ReverseDirection
		{
			get{return reverseDirection;}
			set
			{				   
				reverseDirection = value;
				// Unlike the numeric setters, this does not compare with the old value before
				// flagging.
				ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}		

		//--[ ELEMENT SPACING ]---------------------------------------------------
		
		[
			DisplayName("3533"),
			Description( "3533" ),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(IntDimensionConverter))
		]

				public int ElementSpacing
		{
			get{return elementSpacing;}
			set
			{
				// oldVal lets the flag be set only on a real change. A value below 1 resets to the
				// default 100 instead of clamping to 1, and the upper cap is applied afterwards: 0
				// gives 100, 40000 gives 32768, and 500 stays 500.
				int oldVal = elementSpacing;
				if ( value < 1 )
				{
					elementSpacing = 100;
				}// endif
				else
				{
					elementSpacing = value;
				}// endelse
				
				elementSpacing = Math.Min( 32768, elementSpacing );
				
				if ( oldVal != elementSpacing )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}

		//--[ NUM CIRCLE SIDES ]-----------------------------------------------
		[
			DisplayName("445"),
			Description( "445" ),
			Browsable(true),
			ReadOnly(false)
		]

				public int CircleNumSides
		{
			get{return circleNumSides;}
			set
			{
				int oldVal = circleNumSides;
				// Clamped to 3 through 100: 2 becomes 3 and 150 becomes 100. Assigning 150 when
				// the value is already 100 leaves the flag untouched because the stored value does
				// not change.
				circleNumSides = Math.Max( 3, value );
				circleNumSides = Math.Min( 100, circleNumSides );
				
				if ( oldVal != circleNumSides )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}

		//--[ CIRCLE DIAMETER ]-----------------------------------------------
		
		[
			DisplayName("1652"),
			Description( "1652" ),
			Browsable(true),
			ReadOnly(false),
			TypeConverter(typeof(FloatDimensionConverter))
		]

				public float CircleDiameter
		{
			get{return circleDiameter;}
			set
			{
				float oldVal = circleDiameter;
				
				// Clamped to 5 through 5000, so 10000 stores 5000 and 2 stores 5. The float
				// comparison below is exact.
				circleDiameter = Math.Max( 5, value );
				circleDiameter = Math.Min( 5000, circleDiameter );				
				
				if ( oldVal != circleDiameter )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}
				
		//--[ NUMBER OF SPIRAL ROTATIONS ]---------------------------------
		
		[
			DisplayName("3030"),
			Description( "3030" ),
			Browsable(true),
			ReadOnly(false)
		]

				public float  SpiralNumRotations
		{
			get{return spiralNumRotations;}
			set
			{
				float oldVal = spiralNumRotations;
				// Clamped to 1 through 25 with fractions kept: 0.5 becomes 1 and 2.5 stays 2.5.
				spiralNumRotations = Math.Max( 1, value );
				spiralNumRotations = Math.Min( 25, spiralNumRotations );
				if ( oldVal != spiralNumRotations )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;			
			}
		}

		//--[ SPIRAL GROWTH RATES ]-----------------------------------------
		
		[
			DisplayName("3029"),
			Description( "3029" ),
			Browsable(true),
			ReadOnly(false)
		]
		public float SpiralGrowthRate 
		{
			get{return spiralGrowthRate;}
			set
			{
				float oldVal = spiralGrowthRate;
				// Same 1 through 25 clamp as the rotation count: 30 stores 25 and 0 stores 1.
				spiralGrowthRate = Math.Max( 1, value );
				spiralGrowthRate = Math.Min( 25, spiralGrowthRate );
				if ( oldVal != spiralGrowthRate )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}

		//--[ SPIRAL DIRECTION ]-----------------------------------------------
		
		[
			DisplayName("3540"),
			Description("3540"),
			TypeConverter(typeof(LocalizedStrings.BooleanSpiralDirectionConverter)),
			Browsable(true),
			ReadOnly(false)
		]
		public bool SpiralMarkFromCenter
		{
			get{return spiralMarkFromCenter;}
			set
			{
				bool oldVal = spiralMarkFromCenter;
				// The flag is set only when the direction actually flips.
				spiralMarkFromCenter = value;
				if ( oldVal != spiralMarkFromCenter )
					ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.ObjInvalid_XML;
			}
		}

		
			    
		[
			Browsable(false)
		]
		public OutlinePass ParentPass
		{
			// Read-only, and every setter depends on it.
			get{return parentPass;}
		}

		[
			Browsable(false)
		]
		public float Inflation
		{
			get
			{
				// Returns a radius chosen by element type. None and point give 0, and a circle
				// gives half its diameter, so 5000 gives 2500. A spiral gives
				// objutils.GetSpiralRadius evaluated from the origin with the current rotation
				// count and growth rate. Square and any other value fall through to 0.
				switch( Element )
				{
					case LECDefinitions.PathElement.NoOutline: return 0;
					case LECDefinitions.PathElement.Point: return 0;
					case LECDefinitions.PathElement.Circle: return CircleDiameter / 2;
					case LECDefinitions.PathElement.Spiral: return objutils.GetSpiralRadius( new PointF( 0, 0 ), SpiralNumRotations, SpiralGrowthRate );
				}

				return 0;
			}
		}

		internal static int NumProperties()
		{
			// The result is 8, one for each GetPropertyHeaders call in PropertiesToBytes. The two
			// uncommented increments stand for Element and ReverseDirection.
			int numProperties = 0;

			numProperties++;
			numProperties++;
			// element spacing
			numProperties++;
			// num circle sides
			numProperties++;
			// circle diamter
			numProperties++;
			// num spiral rotations
			numProperties++;
			// spiral growth rate
			numProperties++;
			// spiral mark from center
			numProperties++;
			
			return numProperties;
		}

		/// <summary>
		/// Reads the named property from the byte array and
		/// assigns it to the settings.
		/// </summary>
		internal static LECDefinitions.LECResponse PropertyFromBytes( ref OutlineSettings settings, ref byte[] byteArray, ref LECPropertyHeader propRecord )
		{
			// propertyName is compared exactly, with string.Equals, against each serialized name.
			// The value at dataOffset is decoded with BitConverter: Int32 for Element,
			// ElementSpacing and CircleNumSides, Single for the three float fields, and Boolean
			// for the two flags. Values go through the public setters, so stored values outside a
			// range are clamped and the parent's flag may be set during a load.
			if( propRecord.propertyName.Equals( "Element" ) )
			{
				settings.Element = (LECDefinitions.PathElement) System.BitConverter.ToInt32( byteArray, propRecord.dataOffset ) ;
				return LECDefinitions.LECResponse.Normal;
			}
			else
			{
				if( propRecord.propertyName.Equals( "ReverseDirection" ) )
				{
					settings.ReverseDirection = System.BitConverter.ToBoolean( byteArray, propRecord.dataOffset ) ;
					return LECDefinitions.LECResponse.Normal;
				}
				else
				{
					if( propRecord.propertyName.Equals( "ElementSpacing" ) )
					{
						settings.ElementSpacing = System.BitConverter.ToInt32( byteArray, propRecord.dataOffset );
						return LECDefinitions.LECResponse.Normal;
					}
					else
					{
						if( propRecord.propertyName.Equals( "CircleNumSides" ) )
						{
							settings.CircleNumSides = System.BitConverter.ToInt32( byteArray, propRecord.dataOffset );
							return LECDefinitions.LECResponse.Normal;
						}
						else
						{
							if( propRecord.propertyName.Equals( "CircleDiameter" ) )
							{
								settings.CircleDiameter = System.BitConverter.ToSingle( byteArray, propRecord.dataOffset );
								return LECDefinitions.LECResponse.Normal;
							}
							else
							{
								if( propRecord.propertyName.Equals( "SpiralNumRotations" ) )
								{
									settings.SpiralNumRotations = System.BitConverter.ToSingle( byteArray, propRecord.dataOffset );
									return LECDefinitions.LECResponse.Normal;
								}
								else
								{
									if( propRecord.propertyName.Equals( "SpiralGrowthRate" ) )
									{
										settings.SpiralGrowthRate = System.BitConverter.ToSingle( byteArray, propRecord.dataOffset );
										return LECDefinitions.LECResponse.Normal;
									}
									else
									{
										if( propRecord.propertyName.Equals( "SpiralMarkFromCenter" ) )
										{
											settings.SpiralMarkFromCenter = System.BitConverter.ToBoolean( byteArray, propRecord.dataOffset ) ;
											return LECDefinitions.LECResponse.Normal;
										}
										else // unrecognized
										{
											// An unrecognized name is ignored and still reports
											// Normal, so one unknown record never stops the read.
											return LECDefinitions.LECResponse.Normal;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		internal static int PropertiesToBytes( ref OutlineSettings settings, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties )
		{
			// Each value is turned into bytes in this fixed order and passed with its name, the
			// struct name and the array rank to objutils.GetPropertyHeaders. That call updates the
			// jump-table start, the properties start and the property count by ref. Element is
			// written as an Int32 and the flags as one byte each, matching what PropertyFromBytes
			// decodes. The names must match those it tests for.
			byte[] tempByteArray=null;
			
			tempByteArray=BitConverter.GetBytes((int) settings.Element );
			objutils.GetPropertyHeaders(ref byteArray, structName,"Element", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			 
			tempByteArray=BitConverter.GetBytes( settings.ReverseDirection );
			objutils.GetPropertyHeaders(ref byteArray, structName,"ReverseDirection", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			
			tempByteArray=BitConverter.GetBytes( settings.ElementSpacing  );
			objutils.GetPropertyHeaders(ref byteArray, structName,"ElementSpacing", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			 
			tempByteArray=BitConverter.GetBytes( settings.CircleNumSides );
			objutils.GetPropertyHeaders(ref byteArray, structName,"CircleNumSides", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			
			tempByteArray=BitConverter.GetBytes( settings.CircleDiameter );
			objutils.GetPropertyHeaders(ref byteArray, structName,"CircleDiameter", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			
			tempByteArray=BitConverter.GetBytes( settings.SpiralNumRotations );
			objutils.GetPropertyHeaders(ref byteArray, structName,"SpiralNumRotations", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			
			tempByteArray=BitConverter.GetBytes( settings.SpiralGrowthRate );
			objutils.GetPropertyHeaders(ref byteArray, structName,"SpiralGrowthRate", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );
			
			tempByteArray=BitConverter.GetBytes( settings.SpiralMarkFromCenter );
			objutils.GetPropertyHeaders(ref byteArray, structName,"SpiralMarkFromCenter", ref tempByteArray, arrayRank , ref jumpTableStart, ref propertiesStart, ref numProperties );			 
			
			// The caller gets back the properties start as GetPropertyHeaders left it after the
			// last write.
			return propertiesStart;
		}
	
		internal void ManageBrowsableProps( LECPropertyEventArgs  e )
		{
			// Without a selection nothing changes, and only the first selected object is refreshed
			// at the end.
			if ( e.selectedObjects == null || e.selectedObjects[0] == null )
				return;

			// The units string is appended each time this runs, so the spacing and diameter labels
			// follow the current display units.
			LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName( "ElementSpacing", LocStr.GetLocStr( 3533 ) + LECLibrary.DisplayUnitsString, ref instanceProperties );
			GlobalizedPropertyDescriptor.SetPropertyDisplayName( "CircleDiameter", LocStr.GetLocStr( 1652 ) + LECLibrary.DisplayUnitsString, ref instanceProperties );
			
			// For an LECDrill or LECBitmap parent, every outline field except ReverseDirection is
			// hidden and both switches below are skipped.
			if ( ParentPass.ParentObject is LECDrill || ParentPass.ParentObject is LECBitmap )
			{
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",false, ref instanceProperties);
				LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",false, ref instanceProperties);
			}
			else
			{
				// Manage browsable properties.
				switch( Element )
				{
						////
						// None
						////
					case LECDefinitions.PathElement.NoOutline: // none
						// Each of the five named cases sets all seven element-related flags, so
						// changing the element leaves no earlier field visible. With no outline
						// only Element itself is shown.
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",false, ref instanceProperties);
						break;

						////
						// Point
						///

					case LECDefinitions.PathElement.Point: // point
						// A point uses spacing but none of the circle or spiral parameters.
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",false, ref instanceProperties);
						break;

						////
						// Circle
						////
					case LECDefinitions.PathElement.Circle: // circle
						// A circle adds its side count and diameter to the spacing.
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",false, ref instanceProperties);
						break;

						////
						// Spiral
						////
					case LECDefinitions.PathElement.Spiral: // spiral
						// show num spiral rotations
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						// A spiral shows spacing plus its three spiral parameters and hides the
						// circle fields.
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",true, ref instanceProperties);
						break;

						////
						// Square
						////
					case LECDefinitions.PathElement.Square: // square
						// Square shows the same fields as point.
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter",false, ref instanceProperties);
						break;
				}// endswitch

				// hide one or the other of the Element, and EVRARIAElement properties
				switch( LECLibrary.ProductCode )
				{
					// This switch runs after the element switch, so its choice overrides the
					// Element visibility set there. The three product codes listed here show
					// EVRARIAElement in place of Element, and every other product shows the
					// reverse.
					case WinLaseProductCode.MERL:
					case WinLaseProductCode.Suprasign:
					case WinLaseProductCode.SupraSize:
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",false, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement",true, ref instanceProperties);
						break;
					default:
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element",true, ref instanceProperties);
						LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement",false, ref instanceProperties);
						break;
				}
			}// endelse

			// Refreshing both the first selected object and this instance makes TypeDescriptor
			// drop cached descriptors, so the grid picks up the new names and visibility.
			TypeDescriptor.Refresh(e.selectedObjects[0] );
			TypeDescriptor.Refresh( this );
		}

		internal void Copy( OutlineSettings os )
		{
			// Fields are assigned directly, bypassing the setters: no clamping is applied and no
			// flag is set on the parent. This instance keeps its own parentPass and descriptor
			// collection.
			objOutlineType = os.objOutlineType;
			reverseDirection = os.reverseDirection;
			elementSpacing = os.elementSpacing;
			circleNumSides = os.circleNumSides;
			circleDiameter = os.circleDiameter;
			spiralNumRotations = os.spiralNumRotations;
			spiralGrowthRate = os.spiralGrowthRate;
			spiralMarkFromCenter = os.spiralMarkFromCenter;
		}
	}
}
