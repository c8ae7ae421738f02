/*
 * Holds the path-element settings of an OutlinePass (outline, mesh, circles, spirals, raster) and
 * shows them in a property grid. Each setter stores its value, clamping the numeric ones, and ORs
 * ObjInvalidFlags.NoMark into ParentPass.ParentObject.InvalidFlags; the clamped setters and
 * SpiralMarkFromCenter do this only when the stored value changes. PropertiesToBytes writes eight
 * named records through objutils.GetPropertyHeaders, and PropertyFromBytes reads one record back
 * by name through the same setters, so loaded values are clamped too. ManageBrowsableProps picks
 * which properties the grid shows from the parent object's type, the current Element and the
 * product code, then refreshes the type descriptors. Because setters dereference
 * ParentPass.ParentObject, the pass and its parent object must exist before any property is
 * assigned, including during loading.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System.Resources;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// OutlineSettingsConverter controls how the grid shows this object when it appears as a
	/// property of its owner.
	/// </summary>
	[TypeConverter(typeof(OutlineSettingsConverter))]
	public sealed class OutlineSettings : GlobalizedObject
	{
		#region Members Variables
		/// <summary>
		/// Descriptors captured once in the constructor. ManageBrowsableProps edits display names
		/// and browsability on this collection by ref, so later changes build on earlier ones.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;
		/// <summary>
		/// Backing field for Element and EVRARIAElement. Copy writes it directly, skipping the
		/// setter and its invalidation.
		/// </summary>
		private PathElement objOutlineType;
		private bool reverseDirection;
		/// <summary>
		/// 100 is also the value ElementSpacing falls back to for any input below 1.
		/// </summary>
		private int elementSpacing = 100;
		private int circleNumSides = 10;
		/// <summary>
		/// The default sits at the upper clamp of CircleDiameter, so a new object starts at the
		/// largest allowed circle.
		/// </summary>
		private float circleDiameter = 5000.0F;
		private OutlinePass parentPass;
		private float spiralNumRotations = 2.0f;
		private float spiralGrowthRate = 5.0f;
		private bool spiralMarkFromCenter = true;
		#endregion

		#region Constructors
		/// <summary>
		/// The constructor calls no setters, so fields keep their initializers and nothing is
		/// invalidated until a property is assigned.
		/// </summary>
		public OutlineSettings(OutlinePass parentPass)
		{
			instanceProperties = TypeDescriptor.GetProperties(this);
			this.parentPass = parentPass;
		}
		#endregion

		#region Properties

		[DisplayName("3532")]
		[TypeConverter(typeof(PathElementConverter))]
		[Description("3532")]
		[Browsable(true)]
		[ReadOnly(false)]
		public PathElement Element
		{
			get
			{
				return objOutlineType;
			}
			set
			{
				// Stores any PathElement value unchecked, including integers cast from loaded
				// bytes. NoMark is raised on every assignment, even when the value is unchanged.
				objOutlineType = value;
				this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
			}
		}

		/// <summary>
		/// Maps between the two enums. Raster has no EVRARIAPathElement case, so reading this while
		/// Element is Raster gives Outline, and writing it back would replace Raster with Outline.
		/// </summary>
		[Description("3532")]
		[DisplayName("3532")]
		[TypeConverter(typeof(EVRARIAPathElementConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		public EVRARIAPathElement EVRARIAElement
		{
			// Example: ft_Circles reads as evraria_Circles and Mesh reads as Mesh. Any member not
			// listed, such as Raster, falls to the default branch.
			get
			{
				switch (objOutlineType)
				{
					case PathElement.Outline:
						return EVRARIAPathElement.Outline;
					case PathElement.Mesh:
						return EVRARIAPathElement.Mesh;
					case PathElement.ft_Circles:
						return EVRARIAPathElement.evraria_Circles;
					case PathElement.ft_Spirals:
						return EVRARIAPathElement.evraria_Spirals;
					default:
						return EVRARIAPathElement.Outline;
				}
			}
			// Writes the shared backing field, so a change here is also seen through Element.
			set
			{
				EVRARIAPathElement pathElement = value;
				switch (pathElement)
				{
					case EVRARIAPathElement.Outline:
						objOutlineType = PathElement.Outline;
						break;
					case EVRARIAPathElement.Mesh:
						objOutlineType = PathElement.Mesh;
						break;
					case EVRARIAPathElement.evraria_Circles:
						objOutlineType = PathElement.ft_Circles;
						break;
					case EVRARIAPathElement.evraria_Spirals:
						objOutlineType = PathElement.ft_Spirals;
						break;
					default:
						// We should never get here
						objOutlineType = PathElement.Outline;
						break;
				}
				// Raised on every write, like Element, with no check for an unchanged value.
				this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
			}
		}

		[GlobalizedCategory("CAT4,680"), DisplayName("3534")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
        [Description("3534")]
        [Browsable(true)]
        [ReadOnly(false)]
		public bool ReverseDirection
		{
			get
			{
				return reverseDirection;
			}
			set
			{
				// Unconditional, unlike the clamped setters below, which invalidate only on a real
				// change.
				reverseDirection = value;
				this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
			}
		}

		[DisplayName("3533")]
		[TypeConverter(typeof(IntDimensionConverter))]
		[Description("3533")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int ElementSpacing
		{
			get
			{
				return elementSpacing;
			}
			set
			{
				// The old value is kept so NoMark is raised only when clamping leaves a different
				// stored value.
				int oldElementSpacing = elementSpacing;

				// Non-positive input resets to the default instead of clamping to 1. Example: 0 or
				// -5 both store 100.
				if (value < 1)
				{
					elementSpacing = 100;
				}
				else
				{
					elementSpacing = value;
				}

				// Upper bound applied after the reset. Example: 40000 stores 32768, and 500 stays
				// 500.
				elementSpacing = Math.Min(32768, elementSpacing);
				if (oldElementSpacing != elementSpacing)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		[DisplayName("445")]
		[Description("445")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int CircleNumSides
		{
			get
			{
				return circleNumSides;
			}
			set
			{
				// Resulting range is 3 to 100. Example: 2 stores 3 and 150 stores 100. Setting 150
				// while already at 100 raises no flag.
				int oldCircleNumSides = circleNumSides;

				//valid numSides is > = 3
				circleNumSides = Math.Max(3, value);
				//but in general we don't want to make it too big
				circleNumSides = Math.Min(100, circleNumSides);

				if (oldCircleNumSides != circleNumSides)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		[DisplayName("1652")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[Description("1652")]
		[Browsable(true)] 
		[ReadOnly(false)]
		public float CircleDiameter
		{
			get
			{
				return circleDiameter;
			}
			set
			{
				// Float comparison after clamping decides whether to invalidate. Assigning the
				// value already stored raises nothing.
				float oldCircleDiameter = circleDiameter;

				// Resulting range is 5 to 5000. Example: 1 stores 5 and 6000 stores 5000.
				circleDiameter = Math.Max(5.0F, value);
				//but in general we don't want to make it too big
				circleDiameter = Math.Min(5000.0F, circleDiameter);

				if (oldCircleDiameter != circleDiameter)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		[DisplayName("3030")]
		[Description("3030")]
		[Browsable(true)]
		[ReadOnly(false)]
		public float SpiralNumRotations
		{
			get
			{
				return spiralNumRotations;
			}
			set
			{
				// Resulting range is 1 to 25. The int 25 converts to float, so the float overload
				// of Math.Min is used. Example: 0.5 stores 1.0 and 30 stores 25.0.
				float oldSpiralNumRotations = spiralNumRotations;

				//valid spiralNumRotations is >= 1
				spiralNumRotations = Math.Max(1.0f, value);
				//but in general we don't want to make it too big
				spiralNumRotations = Math.Min(25, spiralNumRotations);

				if (oldSpiralNumRotations != spiralNumRotations)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		[DisplayName("3029")]
		[Description("3029")]
		[Browsable(true)]
		[ReadOnly(false)]
		public float SpiralGrowthRate
		{
			get
			{
				return spiralGrowthRate;
			}
			set
			{
				// Same 1 to 25 range as SpiralNumRotations. Example: 0 stores 1.0 and 12.5 is
				// kept.
				float oldSpiralGrowthRate = spiralGrowthRate;

				//valid spiralGrowthRate is >= 1
				spiralGrowthRate = Math.Max(1.0f, value);
				//but in general we don't want to make it too big
				spiralGrowthRate = Math.Min(25, spiralGrowthRate);

				if (oldSpiralGrowthRate != spiralGrowthRate)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		[DisplayName("3540")]
		[TypeConverter(typeof(BooleanSpiralDirectionConverter))]
		[Description("3540")]
		[Browsable(true)]
		[ReadOnly(false)]
		public bool SpiralMarkFromCenter
		{
			get
			{
				return spiralMarkFromCenter;
			}
			set
			{
				// Unlike ReverseDirection, this boolean invalidates only when the value actually
				// flips.
				bool oldSpiralMarkFromCenter = spiralMarkFromCenter;

				spiralMarkFromCenter = value;

				if (oldSpiralMarkFromCenter != spiralMarkFromCenter)
				{
					this.ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.NoMark;
				}
			}
		}

		/// <summary>
		/// Hidden from the grid. Every setter goes through this, and ManageBrowsableProps reads its
		/// ParentObject's type.
		/// </summary>
		[Browsable(false)]
		public OutlinePass ParentPass
		{
			get
			{
				return this.parentPass;
			}
		}

		/// <summary>
		/// Extra radius that each element adds. Outline and Mesh add nothing, circles add half the
		/// diameter (the default 5000 gives 2500), and spirals take the radius
		/// objutils.GetSpiralRadius computes at the origin from the current rotations and growth
		/// rate. Raster and any other value reach the default and return 0.
		/// </summary>
		[Browsable(false)]
		public float Inflation
		{
			get
			{
				switch (this.Element)
				{
					case PathElement.Outline:
					case PathElement.Mesh:
						return 0.0f;
					case PathElement.ft_Circles:
						return this.CircleDiameter / 2.0f;
					case PathElement.ft_Spirals:
						return objutils.GetSpiralRadius(new PointF(0, 0), this.SpiralNumRotations, this.SpiralGrowthRate);
					default:
						return 0.0f;
				}
			}
		}

		#endregion

		#region Public Members
		/// <summary>
		/// This must equal the number of GetPropertyHeaders calls in PropertiesToBytes. EVRARIAElement
		/// is not counted because it is only a view of Element. Add to both places together.
		/// </summary>
		internal static int NumProperties()
		{
			// Counts one per serialized property and returns 8.
			int i = 0;
			i++;	// Element
			i++;	// ReverseDirection
			i++;	// ElementSpacing
			i++;	// CircleNumSides
			i++;	// CircleDiameter
			i++;	// SpiralNumRotations
			i++;	// SpiralGrowthRate
			i++;	// SpiralMarkFromCenter
			return i;
		}

		/// <summary>
		/// Handles one record. Its name is matched with case-sensitive string Equals, and the value
		/// is read at dataOffset and assigned through the matching setter, so clamping and NoMark
		/// apply. A name that matches nothing falls through and still returns NoError, so unknown
		/// records are skipped silently. The ref on settings is never reassigned.
		/// </summary>
		internal static LECResponse PropertyFromBytes(ref OutlineSettings settings, ref byte[] byteArray,
							ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("Element"))
			{
				// Reads 4 bytes and casts with no check that the integer is a defined PathElement
				// member.
				settings.Element = (PathElement)BitConverter.ToInt32(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("ReverseDirection"))
			{
				// ToBoolean reads a single byte, and any nonzero byte is true. This matches the
				// one byte GetBytes(bool) writes in PropertiesToBytes.
				settings.ReverseDirection = BitConverter.ToBoolean(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("ElementSpacing"))
			{
				// An out-of-range stored spacing is corrected by the setter. Example: a stored 0
				// loads as 100.
				settings.ElementSpacing = BitConverter.ToInt32(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("CircleNumSides"))
			{
				settings.CircleNumSides = BitConverter.ToInt32(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("CircleDiameter"))
			{
				// Reads 4 bytes as a single-precision float, matching GetBytes(float) on the save
				// side.
				settings.CircleDiameter = BitConverter.ToSingle(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("SpiralNumRotations"))
			{
				settings.SpiralNumRotations = BitConverter.ToSingle(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("SpiralGrowthRate"))
			{
				settings.SpiralGrowthRate = BitConverter.ToSingle(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			else if (propRecord.propertyName.Equals("SpiralMarkFromCenter"))
			{
				settings.SpiralMarkFromCenter = BitConverter.ToBoolean(byteArray,
										propRecord.dataOffset);
				return LECResponse.NoError;
			}
			return LECResponse.NoError;
		}

		/// <summary>
		/// Writes the eight properties in a fixed order, each as its getter's bytes: 4 for ints and
		/// the Element enum, 1 for bools, 4 for floats. Names passed here must match the strings
		/// PropertyFromBytes compares. Only Element is saved, never EVRARIAElement. The returned
		/// value is propertiesStart as left after the last GetPropertyHeaders call.
		/// </summary>
		internal static int PropertiesToBytes(ref OutlineSettings settings, ref byte[] byteArray, string structName,
						int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// buf is replaced before each call, so every record gets its own byte array.
			byte[] buf = null;

			buf = System.BitConverter.GetBytes((int)settings.Element);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Element", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.ReverseDirection);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ReverseDirection", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.ElementSpacing);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ElementSpacing", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.CircleNumSides);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleNumSides", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.CircleDiameter);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleDiameter", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.SpiralNumRotations);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralNumRotations", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.SpiralGrowthRate);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralGrowthRate", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			buf = System.BitConverter.GetBytes(settings.SpiralMarkFromCenter);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralMarkFromCenter", ref buf,
				arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			return propertiesStart;
		}

		/// <summary>
		/// Returns before touching anything when there is no selection or its first entry is null,
		/// so the grid keeps its previous layout.
		/// </summary>
		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			if ((e.selectedObjects == null) || (e.selectedObjects[0] == null))
			{
				return;
			}

			// The localized label gets LECLibrary.DisplayUnitsString appended, so the shown name
			// includes the current unit text.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ElementSpacing",
				LocStr.GetLocStr((int)LID.Element_Spacing) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("CircleDiameter",
				LocStr.GetLocStr((int)LID.Circle_Diameter) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			// Drill and bitmap parents hide every element setting. This branch skips the
			// product-code switch, and ReverseDirection is left as it was.
			if ((this.ParentPass.ParentObject is LECDrill) || (this.ParentPass.ParentObject is LECBitmap))
			{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
			}
			else
			{
				// Shows only the settings the chosen element uses: spacing for everything except
				// Outline, sides and diameter for circles, and the three spiral values for
				// spirals. A PathElement value outside these five cases leaves visibility as the
				// last call set it.
				switch(this.Element)
				{
					case PathElement.Outline:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
						break;
					case PathElement.Mesh:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
						break;
					case PathElement.ft_Circles:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
						break;
					case PathElement.ft_Spirals:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", true, ref instanceProperties);
						break;
					case PathElement.Raster:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ElementSpacing", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
						break;
				}
				// This runs after the element switch and overrides its Element setting. The listed
				// product codes edit through EVRARIAElement instead of Element, and no other product
				// shows EVRARIAElement.
				switch (LECLibrary.ProductCode)
				{
					case WinLaseProductCode.wlplus25:
					case WinLaseProductCode.wlplus425:
					case WinLaseProductCode.wlplus15:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", false, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", true, ref instanceProperties);
						break;
					default:
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
						GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", false, ref instanceProperties);
						break;
				}
			}
			// Refreshing both the selected object and this instance makes the grid rebuild with
			// the changed descriptors.
			TypeDescriptor.Refresh(e.selectedObjects[0]);
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// Copies field values only. parentPass and instanceProperties stay as they were, no
		/// clamping runs and no NoMark flag is raised, so the caller must invalidate if the copy
		/// changes marking.
		/// </summary>
		internal void Copy(OutlineSettings os)
		{
			this.objOutlineType = os.objOutlineType;
			this.reverseDirection = os.reverseDirection;
			this.elementSpacing = os.elementSpacing;
			this.circleNumSides = os.circleNumSides;
			this.circleDiameter = os.circleDiameter;
			this.spiralNumRotations = os.spiralNumRotations;
			this.spiralGrowthRate = os.spiralGrowthRate;
			this.spiralMarkFromCenter = os.spiralMarkFromCenter;
		}
		#endregion
	}
}
