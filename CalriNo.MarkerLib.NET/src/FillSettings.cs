/*
 * Holds the fill settings of one fill pass: path order, element type, fill mode, slope, tilt,
 * margins, spacings, counts, and circle and spiral shapes. It shows them in a property grid under
 * localized names. Numeric setters clamp to fixed ranges and set ObjInvalidFlags.Paths on the
 * owning object, reached through the parent FillPass, only when the stored value changes; Element,
 * Path, IslandContourMode, ReverseDirection and the fill-mode views set it on every write. Element
 * and Path correct each other so that setters never leave Linear together with Array2D, and
 * alternate views such as EVRARIAElement, PathNoArray and three fill-mode properties translate to
 * and from the stored fields. PropertiesToBytes writes 22 named records and PropertyFromBytes
 * applies them one at a time, mostly through the same setters. ManageBrowsableProps shows or hides
 * properties by path, element and parent type, and Copy transfers raw fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security;
using System.Security.Permissions;

using Microsoft.Win32;
using WW.Cad.Model;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.MarkerLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	#region FillSettings class

    /// <summary>
    /// Property-grid object for a pass's fill. The numbers in DisplayName and Description are the
    /// same ids that ManageBrowsableProps passes to LocStr.GetLocStr, and ManageBrowsableProps also
    /// overrides the Browsable attributes at run time.
    /// </summary>
    [TypeConverter(typeof(FillSettingsConverter))]
    public sealed class FillSettings : GlobalizedObject
	{
		/// <summary>
		/// Descriptor collection for this instance, taken once in the constructor.
		/// ManageBrowsableProps changes names and visibility in it by ref, and the property grid
		/// reads it after the refresh that follows.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Starting pair of Linear element and LeftToRightTopToBottom path is one that neither the
        /// Element nor the Path setter corrects.
        /// </summary>
        PathElement objFillType = PathElement.Linear;
        FillPath objFillPath = FillPath.LeftToRightTopToBottom;
        /// <summary>
        /// No initializer, so it starts at the enum's zero value; subPath below starts the same
        /// way.
        /// </summary>
        ContourMode islandContourMode;
        bool reverseDirection = false;
        FillMode fillMode = FillMode.Fill;
        int fillSlope = 0;
        int rasterTilt = 0;
        int rowCount = 1;
        int columnCount = 1;
        int columnMargin = 0;
        /// <summary>
        /// Row and column spacing start at 1000, well above the setter minimum of 1. On EVRARIA
        /// product codes the columnSpacing field is not read at all, because the ColumnSpacing
        /// property uses the pass's jump speed instead.
        /// </summary>
        int columnSpacing = 1000;
        int columnOffset = 0;
        int rowMargin = 0;
        int rowSpacing = 1000;
        int sublineLength = 0;
        SublinePath subPath;
        int circleNumSides = 10;
        /// <summary>
        /// Default diameter of 5000 is already the upper clamp of the CircleDiameter setter.
        /// </summary>
        float circleDiameter = 5000.0F;
        float spiralNumRotations = 2.0F;
        float spiralGrowthRate = 5.0F;
        bool spiralMarkFromCenter = true;
        /// <summary>
        /// Owning pass. Every invalidating setter reaches the drawing object through it, and
        /// ColumnSpacing reads and writes its marking parameters.
        /// </summary>
        FillPass parentPass;

		#region Constructor
		/// <summary>
		/// Stores the pass and takes the descriptor collection once, so later visibility changes
		/// all act on the same collection. parentPass is assigned only here, and setters
		/// dereference ParentPass.ParentObject, so a null pass or a pass without a parent object
		/// throws on the first property write.
		/// </summary>
		public FillSettings(FillPass parentPass)
		{
			instanceProperties = TypeDescriptor.GetProperties(this);
			this.parentPass = parentPass;
		}
		#endregion
		#region Properties

        /// <summary>
        /// Every write invalidates paths, even when the value is unchanged.
        /// </summary>
        [TypeConverter(typeof(PathElementConverter))]
		[DisplayName("3269"),Description("3269"),Browsable(true),ReadOnly(false)]
		public PathElement Element 
		{
			get { return objFillType;}
			set
			{
				objFillType = value;
                // Choosing Linear while Path is Array2D moves Path to LeftToRightTopToBottom
                // through the Path setter, which invalidates again. The Path setter does not call
                // back here, because it changes Element only when the new path is Array2D. For
                // example, Arc + Array2D set to Linear ends as Linear + LeftToRightTopToBottom.
                if (objFillType == PathElement.Linear && Path == FillPath.Array2D)
                    Path = FillPath.LeftToRightTopToBottom;
                // The flag is ORed in, so flags already set by other changes stay set until the
                // owning object clears them.
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
		}
        /// <summary>
        /// Alternate view of Element shown instead of Element for the EVRARIA product codes. It passes
        /// the translated element back through Element, so the Linear/Array2D correction that the
        /// Element setter performs also applies here.
        /// </summary>
        [TypeConverter(typeof(EVRARIAPathElementConverter))]
        [DisplayName("3269"), Description("3269"), Browsable(true), ReadOnly(false)]
        public EVRARIAPathElement EVRARIAElement
        {
            get 
            { 
                switch(objFillType)
                {
                    case PathElement.Linear:
                        return EVRARIAPathElement.Linear;
                    case PathElement.Arc:
                        return EVRARIAPathElement.Arc;
                    // The Vector2 element is offered under the name evraria_Vectors in this view.
                    case PathElement.Vector2:
                        return EVRARIAPathElement.evraria_Vectors;
                    case PathElement.Spot:
                        return EVRARIAPathElement.Spot;
                    // NonMarking has no EVRARIA equivalent and is shown as Linear. Reading this
                    // property and writing it back therefore turns NonMarking into Linear.
                    case PathElement.NonMarking:
                    default:
                        return EVRARIAPathElement.Linear;
                }
            }
            set 
            {
                // Any value outside the four listed cases stores Linear, so NonMarking cannot be
                // chosen from this view.
                EVRARIAPathElement newVal = value;
                switch (newVal)
                {
                    case EVRARIAPathElement.Linear:
                        objFillType = PathElement.Linear;
                        break;
                    case EVRARIAPathElement.Arc:
                        objFillType = PathElement.Arc;
                        break;
                    case EVRARIAPathElement.evraria_Vectors:
                        objFillType = PathElement.Vector2;
                        break;
                    case EVRARIAPathElement.Spot:
                        objFillType = PathElement.Spot;
                        break;
                    default:
                        objFillType = PathElement.Linear;
                        break;
                }
                // The switch above only picks the stored value. This assignment is what runs the
                // Linear/Array2D correction and the invalidation.
                Element = objFillType;
            }
        }
        /// <summary>
        /// Every write invalidates paths. Choosing Array2D while Element is Linear turns Element
        /// into Arc, so Linear + LeftToRightTopToBottom set to Array2D ends as Arc + Array2D.
        /// Raster, Hatch, Spiral and Random also set the pass's RepeatMode to ElementRepeatNone,
        /// and choosing another path later does not restore the earlier repeat mode.
        /// </summary>
        [TypeConverter(typeof(FillPathConverter))]
        [DisplayName("3268"), Description("3268"), Browsable(true), ReadOnly(false)]
        public FillPath Path
        {
            get { return objFillPath; }
            set
            {
                // The field is stored before Element is changed, so the Element setter's own check
                // reads the new path.
                objFillPath = value;
                if (objFillPath == FillPath.Array2D && Element == PathElement.Linear)
                    Element = PathElement.Arc;
                if (objFillPath == FillPath.Raster || objFillPath == FillPath.Hatch || objFillPath == FillPath.Spiral || objFillPath == FillPath.Random)
                    ParentPass.RepeatMode = ElementRepeatMode.ElementRepeatNone;
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        /// <summary>
        /// Path view without Array2D, shown instead of Path when the parent is not a 2D barcode.
        /// Array2D reads as LeftToRightTopToBottom, so reading and writing this view back replaces
        /// Array2D. Writes go through Path, so the Element correction, the RepeatMode reset and the
        /// invalidation all apply here too.
        /// </summary>
        [TypeConverter(typeof(FillPathNoArrayConverter))]
        [DisplayName("3268"), Description("3268"), Browsable(true), ReadOnly(false)]
        public FillPathNoArray PathNoArray
        {
            get
            {
                switch (objFillPath)
                {
                    case FillPath.LeftToRightTopToBottom:
                        return FillPathNoArray.LeftToRightTopToBottom;
                    case FillPath.TopToBottomLeftToRight:
                        return FillPathNoArray.TopToBottomLeftToRight;
                    case FillPath.Raster:
                        return FillPathNoArray.Raster;
                    case FillPath.Hatch:
                        return FillPathNoArray.Hatch;
                    case FillPath.Spiral:
                        return FillPathNoArray.Spiral;
                    case FillPath.Random:
                        return FillPathNoArray.Random;
                    case FillPath.Array2D:
                    default:
                        return FillPathNoArray.LeftToRightTopToBottom;
                }
            }
            set
            {
                FillPathNoArray newVal = value;
                switch (newVal)
                {
                    case FillPathNoArray.LeftToRightTopToBottom:
                        Path = FillPath.LeftToRightTopToBottom;
                        break;
                    case FillPathNoArray.TopToBottomLeftToRight:
                        Path = FillPath.TopToBottomLeftToRight;
                        break;
                    case FillPathNoArray.Raster:
                        Path = FillPath.Raster;
                        break;
                    case FillPathNoArray.Hatch:
                        Path = FillPath.Hatch;
                        break;
                    case FillPathNoArray.Spiral:
                        Path = FillPath.Spiral;
                        break;
                    case FillPathNoArray.Random:
                        Path = FillPath.Random;
                        break;
                    // Unknown values fall back to LeftToRightTopToBottom.
                    default:
                        Path = FillPath.LeftToRightTopToBottom;
                        break;
                }
            }
        }
        /// <summary>
        /// Every write invalidates paths, even when unchanged. ManageBrowsableProps shows it only
        /// for the Spiral path.
        /// </summary>
        [TypeConverter(typeof(ContourModeConverter))]
        [DisplayName("4372"), Description("4372"), Browsable(true), ReadOnly(false)]
        public ContourMode IslandContourMode
        {
            get { return islandContourMode; }
            set
            {
                islandContourMode = value;
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        /// <summary>
        /// Every write invalidates paths. ManageBrowsableProps never changes its visibility, so the
        /// Browsable attribute alone decides whether it is shown.
        /// </summary>
        [TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("3534"), Description("3534"), Browsable(true), ReadOnly(false)]
        public bool ReverseDirection
        {
            get { return reverseDirection; }
            set
            {
                reverseDirection = value;
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        /// <summary>
        /// One of three views over the single fillMode field. ManageBrowsableProps shows this one
        /// for barcode parents, FillModeText for text parents and FillModePolyline for all other
        /// parents, except on the Random path, where it hides all three. Outline and OutlineFill
        /// both read as Outline.
        /// </summary>
        [TypeConverter(typeof(BarcodeFillModeConverter))]
        [DisplayName("2912"), Description("2912"), Browsable(true), ReadOnly(false)]
        public BarcodeFillMode FillModeBarcode
        {
            get 
            {
                switch(fillMode)
                {
                    case FillMode.Fill:
                        return BarcodeFillMode.Fill;
                    case FillMode.Outline:
                    case FillMode.OutlineFill:
                    default:
                        return BarcodeFillMode.Outline;
                }
            }
            // Writing Outline stores OutlineFill. A stored Outline, read here as Outline and
            // written back, therefore becomes OutlineFill. Every write invalidates paths.
            set
            {
                BarcodeFillMode newMode = value;
                switch (newMode)
                {
                    case BarcodeFillMode.Fill:
                        fillMode = FillMode.Fill;
                        break;
                    case BarcodeFillMode.Outline:
                    default:
                        fillMode = FillMode.OutlineFill;
                        break;
                }
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        [TypeConverter(typeof(TextFillModeConverter))]
        [DisplayName("2912"), Description("2912"), Browsable(true), ReadOnly(false)]
        public TextFillMode FillModeText
        {
            get
            {
                switch (fillMode)
                {
                    case FillMode.Fill:
                        return TextFillMode.Fill;
                    case FillMode.Outline:
                    case FillMode.OutlineFill:
                    default:
                        return TextFillMode.Outline;
                }
            }
            // Here Outline stores FillMode.Outline, unlike the barcode view, so the same on-screen
            // choice leaves a different stored value for text and for barcodes.
            set
            {
                TextFillMode newMode = value;
                switch (newMode)
                {
                    case TextFillMode.Fill:
                        fillMode = FillMode.Fill;
                        break;
                    case TextFillMode.Outline:
                    default:
                        fillMode = FillMode.Outline;
                        break;
                }
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        [TypeConverter(typeof(PolylineFillModeConverter))]
        [DisplayName("2912"), Description("2912"), Browsable(true), ReadOnly(false)]
        public PolylineFillMode FillModePolyline
        {
            get
            {
                // Any stored value other than Fill, including the one the setter below writes for
                // Outline, falls to the default branch and reads as Outline.
                switch (fillMode)
                {
                    case FillMode.Fill:
                        return PolylineFillMode.Fill;
                    case FillMode.Outline:
                    case FillMode.OutlineFill:
                    default:
                        return PolylineFillMode.Outline;
                }
            }
            set
            {
                PolylineFillMode newMode = value;
                switch (newMode)
                {
                    case PolylineFillMode.Fill:
                        fillMode = FillMode.Fill;
                        break;
                    case PolylineFillMode.Outline:
                    default:
                        fillMode = FillMode.Spiral;
                        break;
                }
                ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
		/// <summary>
		/// Clamped to -90..90, so 120 stores 90 and -200 stores -90. Paths are invalidated only
		/// when the clamped result differs from the old value, so writing 120 while already at 90
		/// changes nothing. Shown for the LeftToRightTopToBottom, TopToBottomLeftToRight and Raster
		/// paths.
		/// </summary>
		[DisplayName("743"), Description("743"), Browsable(true), ReadOnly(false)]
        public int Slope
		{
			get{return fillSlope;}
			set
			{ 
				// Old value is kept so the comparison happens after clamping rather than against
				// the raw input.
				int tempVal = fillSlope;
				fillSlope = Math.Max(-90, value);
				fillSlope = Math.Min(90, fillSlope);
				if (tempVal != fillSlope)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}

		/// <summary>
		/// Clamped to -45..45, so 60 stores 45. Shown for TopToBottomLeftToRight and Raster, and
		/// hidden for LeftToRightTopToBottom and the other paths.
		/// </summary>
		[DisplayName("3332"),Description("3332"), Browsable(true),ReadOnly(false)]
		public int RasterTilt
		{
			get{return rasterTilt;}
			set
			{ 
				int tempVal = rasterTilt;
				rasterTilt = Math.Max(-45,value);
				rasterTilt = Math.Min(45, rasterTilt);
				if (tempVal != rasterTilt)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Clamped to 1..100, so 0 stores 1 and 250 stores 100. Together with ColumnCount it is
		/// shown only on the Random path when the parent is a 2D barcode.
		/// </summary>
		[DisplayName("234"),Description("234"), Browsable(true),ReadOnly(false)]
        public int RowCount
		{
			get{return rowCount;}
			set
			{ 
                int tmpVal = rowCount;
                rowCount = Math.Max(1, value);
                rowCount = Math.Min(100, rowCount);
				if (tmpVal != rowCount)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Same 1..100 clamp and the same visibility rule as RowCount.
		/// </summary>
		[DisplayName("233"),Description("233"),Browsable(true),ReadOnly(false)]
        public int ColumnCount
		{
			get{return columnCount;}
			set
			{ 
				int tmpVal = columnCount;
				columnCount = Math.Max(1,value);
				columnCount = Math.Min(100, columnCount);
				if(tmpVal != columnCount)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Clamped to -10000..10000 in stored integer units. ManageBrowsableProps appends
		/// LECLibrary.DisplayUnitsString to the name, and both margins are shown only for the
		/// LeftToRightTopToBottom, TopToBottomLeftToRight and Raster paths.
		/// </summary>
		[DisplayName("3300"),Description("3300"), Browsable(true),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
		public int ColumnMargin
		{
			get{return columnMargin;}
			set
			{
                int columnTmp = columnMargin;
                columnMargin = Math.Max(-10000, value);
                columnMargin = Math.Min(10000, columnMargin);
				if(columnTmp != columnMargin)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		
		[DisplayName("3302"),Description("3302"), Browsable(true),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int ColumnSpacing
		{
			// For the EVRARIA product codes this value is not kept in columnSpacing. It is derived
			// from the pass's jump speed divided by 1000, for example a jump speed of 5000 reads
			// as 5. The integer cast truncates, so 5999 also reads as 5.
			get 
            {
                // The same three-code test appears in the setter. The getter and setter must agree
                // on it, or a value written to one store would be read back from the other.
                if (LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_RF ||
                    LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_UV ||
                    LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_CO2)
                    return (int)(ParentPass.MarkingParameters.JumpSpeed / 1000.0);
                else
			        return columnSpacing;
            }
			set
			{
                // For the EVRARIA product codes a write is stored as jump speed times 1000, so 5
                // becomes 5000, and any value below 1 becomes 1000, which reads back as 1. Linear
                // and NonMarking elements, and Arc/Vector/Spot on a 2D barcode, ignore the write
                // entirely, and the columnSpacing field is left untouched.
                if (LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_RF ||
                    LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_UV ||
                    LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_CO2)
                {
                    // The switch reads the Element property, which returns the stored objFillType.
                    switch (Element)
                    {
                        case PathElement.Linear:
                        case PathElement.NonMarking:
                            return;
                        case PathElement.Arc:
                        case PathElement.Vector2:
                        case PathElement.Spot:
                            if (ParentIs2DBarcode())
                                return;
                            break;
                    }
                    // Old jump speed is cast to int here and used only for the change test after
                    // the write.
                    int tmpVal = (int)(ParentPass.MarkingParameters.JumpSpeed);
                    if (value < 1)
                        ParentPass.MarkingParameters.JumpSpeed = 1000;
                    else
                        ParentPass.MarkingParameters.JumpSpeed = value * 1000;
                    if (tmpVal != ParentPass.MarkingParameters.JumpSpeed)
                        ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
                }
                else
                {
                    // Minimum 1 with no upper limit, so 0 or -5 store 1 and 20000 stores 20000.
                    int tempVal = columnSpacing;
                    if (value < 1)
                        columnSpacing = 1;
                    else
                        columnSpacing = value;
                    if (tempVal != columnSpacing)
                        ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
                }
			}
		}
		/// <summary>
		/// Clamped to 0..10000, so negative values store 0. Shown together with ColumnSpacing for
		/// the Linear, Arc and Vector2 elements unless Path is Array2D, and hidden for NonMarking
		/// and Spot.
		/// </summary>
		[DisplayName("3334"),Description("3334"), Browsable(true),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
		public int ColumnOffset
		{
			get{return columnOffset;}
			set
			{
				int offsetTemp = columnOffset;
				columnOffset = Math.Max(0, value);
				columnOffset = Math.Min(10000,columnOffset);
				if(offsetTemp != columnOffset)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Same -10000..10000 clamp and the same path-based visibility as ColumnMargin.
		/// </summary>
		[DisplayName("3299"),Description("3299"), Browsable(true),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int RowMargin
		{	
			get{return rowMargin;}
			set
			{
                int rowTemp = rowMargin;
                rowMargin = Math.Max(-10000, value);
                rowMargin = Math.Min(10000, rowMargin);
				if(rowTemp != rowMargin)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Minimum 1 with no upper limit. ManageBrowsableProps labels it with string id 3377 on the
		/// Hatch and Spiral paths and 3301 elsewhere, and hides it on Random for 2D barcodes.
		/// </summary>
		[DisplayName("3301"),Description("3301"),Browsable(true),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
        public int RowSpacing
		{	
			get{return rowSpacing;}
			set
			{
				int tempVal = rowSpacing;
				if(value < 1) 
					rowSpacing = 1;
				else
					rowSpacing = value;
				if(tempVal != rowSpacing)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}

		/// <summary>
		/// Clamped to 0..10000. Hidden by its attribute, and in ManageBrowsableProps every element
		/// except NonMarking hides it again after the path pass has run.
		/// </summary>
		[DisplayName("3303"),Description("3303"),Browsable(false),ReadOnly(false), TypeConverter(typeof(IntDimensionConverter))]
		public int SublineLength
		{
			get{return sublineLength;}
			set
			{ 
				int lineTemp = sublineLength;
				sublineLength = Math.Max(0, value);
				sublineLength = Math.Min(10000,sublineLength);
				if(lineTemp != sublineLength)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
        /// <summary>
        /// No range check, so any enum value is stored, including one cast from an arbitrary int
        /// while loading. Invalidates only on change. ManageBrowsableProps shows it only when
        /// SublineLength is above 0 and the element pass leaves it visible.
        /// </summary>
        [DisplayName("4331"), Description("4331"), Browsable(false), ReadOnly(false), TypeConverter(typeof(SublinePathConverter))]
        public SublinePath SubPath
        {
            get { return subPath; }
            set
            {
                SublinePath lineTemp = subPath;
                subPath = value;
                if (lineTemp != subPath)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
            }
        }
        /// <summary>
        /// Clamped to 3..100, so 2 stores 3. Shown together with CircleDiameter only for the Arc
        /// element.
        /// </summary>
        [DisplayName("445"), Description("445"), Browsable(true), ReadOnly(false)]
		public int CircleNumSides
		{
			get{return circleNumSides;}
			set
			{
				int tempArc = circleNumSides;
				circleNumSides = Math.Max(3, value);
				circleNumSides = Math.Min(100, circleNumSides);
				if(tempArc != circleNumSides)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Clamped to 5.0..5000.0. Because the default is already 5000, a larger write leaves the
		/// value unchanged and does not invalidate.
		/// </summary>
		[DisplayName("1652"),Description("1652"),Browsable(true),ReadOnly(false), TypeConverter(typeof(FloatDimensionConverter))]
		public float CircleDiameter
		{
			get{return circleDiameter;}
			set
			{
				float lineTemp = circleDiameter;
				circleDiameter = Math.Max(5.0F, value);
				circleDiameter = Math.Min(5000.0F, circleDiameter);
				if(lineTemp != circleDiameter)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Clamped to 1..25, and fractions such as 2.5 are kept. Shown together with
		/// SpiralGrowthRate and SpiralMarkFromCenter only for the Vector2 element.
		/// </summary>
		[DisplayName("3030"), Description("3030"), Browsable(true), ReadOnly(false)]
        public float SpiralNumRotations
		{
			get{return spiralNumRotations;}
			set
			{
				float tmpVal = spiralNumRotations;
				// The literal 1 is widened to float, so the float overload of Math.Max runs and no
				// rounding happens.
				spiralNumRotations = Math.Max(1, value);
				spiralNumRotations = Math.Min(25, spiralNumRotations);
				if (tmpVal != spiralNumRotations)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Clamped to 1..1000 as a float.
		/// </summary>
		[DisplayName("3029"),Description("3029"),Browsable(true),ReadOnly(false)]
		public float SpiralGrowthRate
		{
			get{return spiralGrowthRate;}
			set
			{
				float tmpVal = spiralGrowthRate;
				spiralGrowthRate = Math.Max(1, value);
				spiralGrowthRate = Math.Min(1000, spiralGrowthRate);
				if (tmpVal != spiralGrowthRate)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}
		/// <summary>
		/// Invalidates paths only when the flag actually changes.
		/// </summary>
		[TypeConverter(typeof(BooleanSpiralDirectionConverter))]
		[DisplayName("3540"),Description("3540"), Browsable(true),ReadOnly(false)]
		public bool SpiralMarkFromCenter
		{
			get{return spiralMarkFromCenter;}
			set
			{
				bool tmpVal = spiralMarkFromCenter;
				spiralMarkFromCenter = value;
				if(tmpVal != spiralMarkFromCenter)
                    ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.Paths;
			}
		}

        /// <summary>
        /// Read-only view of the pass given to the constructor.
        /// </summary>
        [Browsable(false)]
        public FillPass ParentPass
        {
            get { return parentPass; }
        }
		#endregion
		#region NumProperties, PropertyFromBytes, PropertiesToBytes
		/// <summary>
		/// Returns 22, one for each record PropertiesToBytes writes, in the same order. The three
		/// unlabelled increments stand for Path, Element and IslandContourMode. A record added
		/// there without an increment here would make the two counts differ.
		/// </summary>
		static internal int NumProperties()
		{
			int iReturn = 0;

			iReturn++;
			iReturn++;
			iReturn++;
			iReturn++;						//ReverseDirection
			iReturn++;						//FillMode
			iReturn++;						//Slope
            iReturn++;                      //Raster Tilt
            iReturn++;                      //Row Margin
            iReturn++;                      //Col Margin
            iReturn++;                      //Row Spacing
			iReturn++;						//Column Spacing
			iReturn++;						//Column Offset
			iReturn++;						//Force2DArray
			iReturn++;						//Row Count
			iReturn++;						//ColumnCount
			iReturn++;						//SublineLength
			iReturn++;						//Subline End Points
            iReturn++;                      //CircleNumSides
            iReturn++;                      //Circle Diameter
            iReturn++;                      //Spiral Rotations
            iReturn++;                      //Spiral Growth Rate
			iReturn++;						//Move outside of spiral to inside
			return iReturn;
		}
		/// <summary>
		/// Applies one record. The name chooses the target, and the value is read at
		/// propRecord.dataOffset as a 4-byte int, a 4-byte float or a 1-byte bool, matching what
		/// BitConverter.GetBytes produced when saving. Most targets go through their setters, so
		/// values are clamped again, paths are invalidated and side effects run. Mode goes straight
		/// into fillMode, bypassing the three fill-mode views. A name with no branch, such as
		/// Force2DArray, is skipped.
		/// </summary>
		static internal LECResponse PropertyFromBytes(ref FillSettings settings, ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
            // Records are applied in stream order, so each one sees the values earlier records
            // left. Starting from defaults, a Path record of Array2D first turns Element into Arc,
            // and the Element record that follows then replaces it with the saved element. Loading
            // a Raster, Hatch, Spiral or Random path also resets the pass's RepeatMode, and a
            // ColumnSpacing record on EVRARIA product codes writes the pass's jump speed.
            if (propRecord.propertyName.Equals("Path"))
                settings.Path = (FillPath)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("Element"))
                settings.Element = (PathElement)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("IslandContourMode"))
                settings.IslandContourMode = (ContourMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("ReverseDirection"))
                settings.ReverseDirection = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("Mode"))
                settings.fillMode = (FillMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("Slope"))
                settings.Slope = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("RasterTilt"))
                settings.RasterTilt = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("RowMargin"))
                settings.RowMargin = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("ColumnMargin"))
                settings.ColumnMargin = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("RowSpacing"))
                settings.RowSpacing = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("ColumnSpacing"))
                settings.ColumnSpacing = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("ColumnOffset"))
                settings.ColumnOffset = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("RowCount"))
                settings.RowCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("ColumnCount"))
                settings.ColumnCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("SublineLength"))
                settings.SublineLength = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("SubPath"))
                settings.SubPath = (SublinePath)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("CircleNumSides"))
                settings.CircleNumSides = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("CircleDiameter"))
                settings.CircleDiameter = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("SpiralNumRotations"))
                settings.SpiralNumRotations = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("SpiralGrowthRate"))
                settings.SpiralGrowthRate = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
            else if (propRecord.propertyName.Equals("SpiralMarkFromCenter"))
                settings.SpiralMarkFromCenter = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            // Returned in every case, whether or not a branch matched and whether or not a setter
            // altered the loaded value.
            return LECResponse.ResultNoErr;
		}

		/// <summary>
		/// Encodes each setting with BitConverter (4 bytes for enums and ints, 4 for floats, 1 for
		/// bools) and hands it to objutils.GetPropertyHeaders with its record name, structName,
		/// arrayRank and the running offsets and count passed by ref. The result is propertiesStart
		/// as the last call leaves it. Values are read through the getters, and record names must
		/// equal the strings PropertyFromBytes compares against.
		/// </summary>
		static internal int PropertiesToBytes(ref FillSettings settings, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// One buffer variable is reused for every record and replaced before each call.
			byte[] tempArray = null;

			//Fill Type
			tempArray = BitConverter.GetBytes((int)settings.Path);
			// Path is written before Element, and loading depends on that order for the
			// Linear/Array2D correction described in PropertyFromBytes.
			objutils.GetPropertyHeaders(ref byteArray, structName, "Path", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Element Type
            tempArray = BitConverter.GetBytes((int)settings.Element);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Element", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //IslandContourMode
            tempArray = BitConverter.GetBytes((int)settings.IslandContourMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "IslandContourMode", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Reverse Direction
            tempArray = BitConverter.GetBytes(settings.ReverseDirection);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ReverseDirection", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Fill Mode
            tempArray = BitConverter.GetBytes((int)settings.fillMode);
            // Fill mode is taken from the raw field, not one of the three views, and saved under
            // the name "Mode" that PropertyFromBytes expects.
            objutils.GetPropertyHeaders(ref byteArray, structName, "Mode", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Slope
            tempArray = BitConverter.GetBytes(settings.Slope);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Slope", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Raster Tilt        
            tempArray = BitConverter.GetBytes(settings.RasterTilt);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RasterTilt", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Row Margin
            tempArray = BitConverter.GetBytes(settings.RowMargin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RowMargin", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Col Margin
            tempArray = BitConverter.GetBytes(settings.ColumnMargin);
            objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnMargin", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //RowSpacing
            tempArray = BitConverter.GetBytes(settings.RowSpacing);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RowSpacing", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			//ColumnSpacing
			tempArray = BitConverter.GetBytes(settings.ColumnSpacing);
			// Saved through the property getter, so EVRARIA product codes store the value derived from
			// jump speed, not the columnSpacing field.
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnSpacing", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //ColumnOffset
            tempArray = BitConverter.GetBytes(settings.ColumnOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnOffset", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Force2DArray
            tempArray = BitConverter.GetBytes(settings.ParentIs2DBarcode());
            // Computed at save time from the parent barcode type rather than read from a field.
            // PropertyFromBytes does not read it back.
            objutils.GetPropertyHeaders(ref byteArray, structName, "Force2DArray", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//RowCount
			tempArray = BitConverter.GetBytes(settings.RowCount);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RowCount", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//ColumnCount
			tempArray = BitConverter.GetBytes(settings.ColumnCount);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnCount", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//SublineLength
			tempArray = BitConverter.GetBytes(settings.SublineLength);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SublineLength", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//SubPath
			tempArray = BitConverter.GetBytes((int)settings.SubPath);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SubPath", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//CircleNumSides
			tempArray = BitConverter.GetBytes(settings.CircleNumSides);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleNumSides", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//CircleDiameter
			tempArray = BitConverter.GetBytes(settings.CircleDiameter);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleDiameter", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//SpiralNumRotations
			tempArray = BitConverter.GetBytes(settings.SpiralNumRotations);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralNumRotations", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//SpiralGrowthRate
			tempArray = BitConverter.GetBytes(settings.SpiralGrowthRate);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralGrowthRate", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			//SpiralMarkFromCenter        
			tempArray = BitConverter.GetBytes(settings.SpiralMarkFromCenter); 
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralMarkFromCenter", ref tempArray, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Returns the offset after the last record so the caller can continue writing from
			// there.
			return propertiesStart;
		}
		#endregion
        #region ManageMarkPropsForFill
        /// <summary>
        /// Updates the shared descriptors before the property grid redraws. Display names get
        /// degree or unit suffixes, then visibility is set in three passes, by Path, by Element and
        /// by product code, with later passes overriding earlier ones for the same property.
        /// Finally both the selected object and this instance are refreshed, so the grid rebuilds
        /// from the changed descriptors.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Returns with no changes when there is no selection or its first entry is null,
            // because that entry is refreshed at the end.
            if (e.selectedObjects == null || e.selectedObjects[0] == null)
                return;

            // Each name is built from its localized base string plus the suffix on every call, not
            // from the current name, so repeated calls produce the same label.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Slope", LocStr.GetLocStr(743) + LECLibrary.DisplayDegreesString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RasterTilt", LocStr.GetLocStr(3332) + LECLibrary.DisplayDegreesString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnMargin", LocStr.GetLocStr(3300) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnSpacing", LocStr.GetLocStr(3302) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnOffset", LocStr.GetLocStr(3334) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowMargin", LocStr.GetLocStr(3299) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("SublineLength", LocStr.GetLocStr(3303) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CircleDiameter", LocStr.GetLocStr(1652) + LECLibrary.DisplayUnitsString, ref instanceProperties);

            // Text and barcode parents are told apart by type. A 2D barcode is also an LECBarcode,
            // so bIsBarcode is true whenever bIs2DBarcode is.
            bool bIsText = ParentIsText();
            bool bIsBarcode = ParentIsBarcode();
            bool bIs2DBarcode = ParentIs2DBarcode();

            // Exactly one of Path and PathNoArray is shown: 2D barcodes get the list that includes
            // Array2D, and all other parents get the list without it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Path", bIs2DBarcode, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PathNoArray", !bIs2DBarcode, ref instanceProperties);
            // Array2D has no case here, so with that path the properties below keep whatever
            // visibility earlier calls or attributes left.
            switch (Path)
            {
                // Differs from the TopToBottomLeftToRight case only in hiding RasterTilt.
                case FillPath.LeftToRightTopToBottom:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", bIsText, ref instanceProperties);
                    // The polyline fill-mode view is shown for parents that are neither text nor
                    // barcode.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !bIsText && !bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", true, ref instanceProperties);
                    // SubPath follows SublineLength here, but the element pass below can still
                    // hide both.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", SublineLength > 0, ref instanceProperties);
                    break;
                case FillPath.TopToBottomLeftToRight:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", bIsText, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !bIsText && !bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", SublineLength > 0, ref instanceProperties);
                    break;
                // Same as TopToBottomLeftToRight except that both subline properties are hidden.
                case FillPath.Raster:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", bIsText, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !bIsText && !bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                // Slope, tilt and both margins are hidden, and RowSpacing takes the label from
                // string id 3377.
                case FillPath.Hatch:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", bIsText, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !bIsText && !bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3377) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                // Same as Hatch except that IslandContourMode is shown; no other path shows it.
                case FillPath.Spiral:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", bIsText, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !bIsText && !bIsBarcode, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3377) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                // All three fill-mode views are hidden whatever the parent type.
                case FillPath.Random:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    // 2D barcodes trade RowSpacing for RowCount and ColumnCount on this path.
                    if (bIs2DBarcode)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", false, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", true, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", true, ref instanceProperties);
                    }
                    else
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    }
                    break;
            }
            // Runs after the path pass, so its subline settings win. For example, path
            // LeftToRightTopToBottom with SublineLength 5 shows both subline properties in the
            // path pass, and element Arc then hides them. Only NonMarking leaves them as the path
            // pass set them.
            switch (Element)
            {
                case PathElement.NonMarking:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam1", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam2", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
                    break;
                case PathElement.Linear:
                    // For Linear, Arc and Vector2, the column offset and spacing are hidden only
                    // when Path is Array2D.
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam1", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam2", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                case PathElement.Arc:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam1", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam2", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                // Vector2 is the only element that shows the spiral settings and the CurveParam1
                // and CurveParam2 entries.
                case PathElement.Vector2:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", Path != FillPath.Array2D, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam1", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam2", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                // Spot hides every element-specific property, including column offset and spacing.
                case PathElement.Spot:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam1", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveParam2", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleNumSides", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircleDiameter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralNumRotations", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralGrowthRate", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SpiralMarkFromCenter", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
            }

            WinLaseProductCode code = WinLaseProductCode.EVRARIA_RF;
            switch (code)
            {
                case WinLaseProductCode.EVRARIA_RF:
                case WinLaseProductCode.EVRARIA_UV:
                case WinLaseProductCode.EVRARIA_CO2:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", true, ref instanceProperties);
                    break;
                default:
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", false, ref instanceProperties);
                    break;
            }
            // TypeDescriptor.Refresh clears cached descriptor information and raises the Refreshed
            // event, so the grid picks up the changes on its next query.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
        #endregion
        #region Private Utility Functions
        /// <summary>
        /// True only when the parent is an LECBarcode whose CodeType equals TWOBARCODETYPE_BASE
        /// plus one of the two listed type values. Every other barcode type and every non-barcode
        /// parent gives false. It drives Path visibility, the saved Force2DArray record and the
        /// ColumnSpacing setter.
        /// </summary>
        private bool ParentIs2DBarcode()
        {
            if ((ParentPass.ParentObject) is LECBarcode)
            {
                LECBarcode tempBC = (ParentPass.ParentObject) as LECBarcode;
                if (tempBC.CodeType == (BarcodeType.TWOBARCODETYPE_BASE + (int)BarcodeType.ONEBARCODETYPE_CODE_GRID) ||
                    tempBC.CodeType == (BarcodeType.TWOBARCODETYPE_BASE + (int)BarcodeType.ONEBARCODETYPE_CODE_TEXT))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// A null parent object gives false, because the is operator returns false for null.
        /// </summary>
        private bool ParentIsBarcode()
        {
            return ((ParentPass.ParentObject) is LECBarcode);
        }
        /// <summary>
        /// Same type test as above, for LECFont parents, with the same false result on null.
        /// </summary>
        private bool ParentIsText()
        {
            return ((ParentPass.ParentObject) is LECFont);
        }
        #endregion
        #region Copy
        /// <summary>
        /// Copies fields directly, so no clamping, invalidation, repeat-mode reset or jump-speed
        /// write takes place. parentPass is kept, so the copy stays tied to its own pass.
        /// islandContourMode is copied along with the other fields.
        /// </summary>
        internal void Copy(FillSettings fs)
        {
            // Element and Path are copied raw, so the Linear/Array2D correction does not run and
            // the pair arrives exactly as the source held it.
            objFillType = fs.objFillType;
            objFillPath = fs.objFillPath;
            islandContourMode = fs.islandContourMode;
            reverseDirection = fs.reverseDirection;
            fillMode = fs.fillMode;
            fillSlope = fs.fillSlope;
            rasterTilt = fs.rasterTilt;
            rowMargin = fs.rowMargin;
            columnMargin = fs.columnMargin;
            rowSpacing = fs.rowSpacing;
            // Only the stored field is copied. On EVRARIA product codes the spacing that is shown
            // comes from the parent pass's jump speed, and that speed is not copied.
            columnSpacing = fs.columnSpacing;
            columnOffset = fs.columnOffset;
            rowCount = fs.rowCount;
            columnCount = fs.columnCount;
            sublineLength = fs.sublineLength;
            subPath = fs.subPath;
            circleNumSides = fs.circleNumSides;
            circleDiameter = fs.circleDiameter;
            spiralNumRotations = fs.spiralNumRotations;
            spiralGrowthRate = fs.spiralGrowthRate;
            spiralMarkFromCenter = fs.spiralMarkFromCenter;
        }
        #endregion
	}
	#endregion
}
