/*
 * Holds the settings for one fill pass of a marking object and exposes them as property-grid
 * properties whose setters clamp input, keep Element and Path consistent, and flag the parent
 * object for repaint. Several properties are views rather than storage: EVRARIAElement and
 * PathNoArray map onto the stored element and path, the three FillMode properties share one field,
 * and on the EVRARIA product codes ColumnSpacing reads and writes the parent pass's jump speed.
 * NumProperties, PropertiesToBytes and PropertyFromBytes turn the settings into named byte records
 * and back; the writer reads through getters and the loader writes through setters, so clamping
 * and the Element/Path corrections also apply on load. ManageBrowsableProps shows, hides and
 * relabels properties from the current Path, Element, parent object type and product code. A
 * FillPass with a ParentObject has to be supplied, because nearly every setter reaches through it.
 */
using System;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using WW.Cad.Drawing;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// FillSettings contains all the properties for fill mark elements
	/// </summary>
	[TypeConverter(typeof(FillSettingsConverter))]
    public sealed class FillSettings : GlobalizedObject
	{
		/// <summary>
		/// Descriptor collection fetched once in the constructor; ManageBrowsableProps passes it by
		/// ref to every visibility and display-name change, so all of those changes accumulate on
		/// this one collection.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;
		/// <summary>
		/// objFillType backs both Element and EVRARIAElement, and objFillPath backs both Path and
		/// PathNoArray, so a write through either view changes what the other reads.
		/// </summary>
		private LECDefinitions.PathElement		objFillType;
		private LECDefinitions.FillPath			objFillPath;
		private LECDefinitions.ContourMode		islandContourMode;
		private bool					reverseDirection;
		/// <summary>
		/// One stored mode shared by FillModeBarcode, FillModeText and FillModePolyline, each
		/// reading it through its own mapping; PropertiesToBytes writes it raw as the "Mode"
		/// record.
		/// </summary>
		private LECDefinitions.FillMode			fillMode;
		/// <summary>
		/// Fields without an initializer start at zero, false or the enum's zero value; zero lies
		/// inside every clamp range used below (slope -90 to 90, tilt -45 to 45, margins -10000 to
		/// 10000, offset and subline 0 to 10000), since the setters only clamp when written.
		/// </summary>
		private int						fillSlope;
		private int						rasterTilt;
		private int						columnMargin;
		private int						columnOffset;
		private int						rowMargin;
		private int						sublineLength;
		private LECDefinitions.SublinePath		subPath;

		/// <summary>
		/// The array defaults sit inside their setter ranges: one row and one column where 1 to 100
		/// is allowed, and spacings of 1000 where the minimum is 1.
		/// </summary>
		private int						rowCount = 1;
		private int						columnCount = 1;
		private int						columnSpacing = 1000;
		private int						rowSpacing = 1000;

		/// <summary>
		/// Defaults for the circle and spiral elements: 10 sides within 3 to 100, a diameter of
		/// 5000 that equals the upper limit of CircleDiameter, 2 rotations within 1 to 25 and a
		/// growth rate of 5 within 1 to 1000.
		/// </summary>
		private int						circleNumSides = 10;
		private float						circleDiameter = 5000;
		private float						spiralNumRotations = 2;
		private float						spiralGrowthRate = 5;
		private bool						spiralMarkFromCenter = true;
		/// <summary>
		/// Set once by the constructor and never replaced; setters raise the repaint bit on
		/// ParentPass.ParentObject, Path changes ParentPass.RepeatMode, and ColumnSpacing on
		/// EVRARIA products reads and writes ParentPass.MarkingParameters.JumpSpeed.
		/// </summary>
		private FillPass					parentPass;

		public FillSettings(FillPass parentPass) 
		{
			// The descriptor collection is taken here so ManageBrowsableProps can edit it later.
			// parentPass is stored without a null check; with a null pass the first setter that
			// reaches ParentPass.ParentObject throws a NullReferenceException.
			this.instanceProperties = TypeDescriptor.GetProperties(this);
			this.parentPass = parentPass;
		}

		#region Public properties

        /// <summary>
        /// The setter stores the element first and only then checks the pairing with Path, so the
        /// check sees the new element. The repaint bit is raised on every write, even when the
        /// value is unchanged.
        /// </summary>
        [TypeConverter(typeof(PathElementConverter))]
        [ReadOnly(false)]
        [DisplayName("3269")]
        [Description("3269")]
        [Browsable(true)]
        public LECDefinitions.PathElement Element
        {
            get		{ return objFillType; }
            set		{ objFillType = value; 
								// A fill element cannot stay paired with a DataMatrix path. For
								// example, with Path at fpDataMatrix, writing peFill moves Path to
								// fpParallelLine through the Path setter, which raises the repaint
								// bit again and, as parallel line is not a raster path, leaves
								// RepeatMode alone.
								if (objFillType == LECDefinitions.PathElement.peFill && 
									Path == LECDefinitions.FillPath.fpDataMatrix)
								{
									Path = LECDefinitions.FillPath.fpParallelLine;
								}
								// The bit is OR-ed in, so any other invalid bits already set on
								// the parent object stay set.
								ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// A reduced view of the stored element that ManageBrowsableProps shows instead of Element
        /// on the three EVRARIA product codes. Reading it on a peBitmapBarcode element gives
        /// ipgeFill, and writing that value back changes the stored element to peFill and triggers
        /// the Element setter's DataMatrix correction.
        /// </summary>
        [TypeConverter(typeof(EVRARIAPathElementConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3269")]
        [Description("3269")]
        public LECDefinitions.EVRARIAPathElement EVRARIAElement
        {
            get		{
		        // Only the four elements selectable on EVRARIA products have a match here. Any other
		        // element, such as peBitmapBarcode, reads as ipgeFill.
		        switch(objFillType)
				{
		        case LECDefinitions.PathElement.peFill:
					return LECDefinitions.EVRARIAPathElement.ipgeFill;
		        case LECDefinitions.PathElement.peCircle:
					return LECDefinitions.EVRARIAPathElement.ipgeCircle;
		        case LECDefinitions.PathElement.peCurve:
					return LECDefinitions.EVRARIAPathElement.ipgeCurve;
		        case LECDefinitions.PathElement.peSpiral:
					return LECDefinitions.EVRARIAPathElement.ipgeSpiral;
				default:
					return LECDefinitions.EVRARIAPathElement.ipgeFill;
				}
			}
            set		{ 
					// The EVRARIA enum is translated case by case, not cast, so its numeric values
					// need not match PathElement. Unknown values become peFill.
					LECDefinitions.EVRARIAPathElement value1 = (LECDefinitions.EVRARIAPathElement)value;
					switch(value1)
					{
					case LECDefinitions.EVRARIAPathElement.ipgeFill:
						objFillType = LECDefinitions.PathElement.peFill;
						break;
					case LECDefinitions.EVRARIAPathElement.ipgeCircle:
						objFillType = LECDefinitions.PathElement.peCircle;
						break;
					case LECDefinitions.EVRARIAPathElement.ipgeCurve:
						objFillType = LECDefinitions.PathElement.peCurve;
						break;
					case LECDefinitions.EVRARIAPathElement.ipgeSpiral:
						objFillType = LECDefinitions.PathElement.peSpiral;
						break;
					default:
						objFillType = LECDefinitions.PathElement.peFill;
						break;
					}
					
					// The translated element is passed back through Element, so the DataMatrix/fill
					// correction and the repaint flag in that setter also apply here.
					Element = objFillType;}
        }

        /// <summary>
        /// The setter stores the path, then corrects the element, then applies the raster rule,
        /// then raises the repaint bit on every write. For example, writing fpDataMatrix while
        /// Element is peFill leaves Path at fpDataMatrix and Element at peCurve.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("3268")]
        [Description("3268")]
        [TypeConverter(typeof(FillPathConverter))]
        public LECDefinitions.FillPath Path
        {
            get		{ return objFillPath; }
            set		{ objFillPath = value;
								if (objFillPath == LECDefinitions.FillPath.fpDataMatrix &&
									Element == LECDefinitions.PathElement.peFill)
								{
									// The Element setter is called with peCurve; since that is not
									// peFill, it leaves Path alone, so the two setters never
									// bounce a change back and forth.
									Element = LECDefinitions.PathElement.peCurve;
								}
								// Choosing any of the four raster paths sets the parent pass to
								// erNoRepeat. Switching back to a non-raster path does not restore
								// the earlier RepeatMode.
								if (objFillPath == LECDefinitions.FillPath.fpBeadRaster ||
									objFillPath == LECDefinitions.FillPath.fpPixelRaster ||
									objFillPath == LECDefinitions.FillPath.fpSineRaster ||
									objFillPath == LECDefinitions.FillPath.fpSquareRaster)
								{
									ParentPass.RepeatMode = ElementRepeatMode.erNoRepeat;
								}
								ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired; 
							}
        }

        /// <summary>
        /// View of Path without the DataMatrix entry, shown instead of Path when the parent is not
        /// a 2D barcode. The setter routes through Path, so the DataMatrix correction, the raster
        /// RepeatMode rule and the repaint bit all apply to writes made here.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(FillPathNoArrayConverter))]
        [ReadOnly(false)]
        [DisplayName("3268")]
        [Description("3268")]
        public LECDefinitions.FillPathNoArray PathNoArray
        {
            get		{
				switch(objFillPath)
				{
				case LECDefinitions.FillPath.fpParallelLine:
					return LECDefinitions.FillPathNoArray.fpnaParallelLine;
				case LECDefinitions.FillPath.fpBeadRaster:
					return LECDefinitions.FillPathNoArray.fpnaBeadRaster;
				case LECDefinitions.FillPath.fpPixelRaster:
					return LECDefinitions.FillPathNoArray.fpnaPixelRaster;
				case LECDefinitions.FillPath.fpRandomEndPoints:
					return LECDefinitions.FillPathNoArray.fpnaRandomEndPoints;
				case LECDefinitions.FillPath.fpSineRaster:
					return LECDefinitions.FillPathNoArray.fpnaSineRaster;
				case LECDefinitions.FillPath.fpSquareRaster:
					return LECDefinitions.FillPathNoArray.fpnaSquareRaster;
				// DataMatrix has no entry in the reduced list, so it reads as parallel line;
				// reading does not change the stored path, which remains fpDataMatrix until
				// something writes it.
				case LECDefinitions.FillPath.fpDataMatrix:
				default:
					return LECDefinitions.FillPathNoArray.fpnaParallelLine;
				}
			}
            set		{
						LECDefinitions.FillPathNoArray value1 = (LECDefinitions.FillPathNoArray)value;
						switch(value1)
						{
						case LECDefinitions.FillPathNoArray.fpnaParallelLine:
							Path = LECDefinitions.FillPath.fpParallelLine;
							break;
						case LECDefinitions.FillPathNoArray.fpnaBeadRaster:
							Path = LECDefinitions.FillPath.fpBeadRaster;
							break;
						case LECDefinitions.FillPathNoArray.fpnaPixelRaster:
							Path = LECDefinitions.FillPath.fpPixelRaster;
							break;
						case LECDefinitions.FillPathNoArray.fpnaRandomEndPoints:
							Path = LECDefinitions.FillPath.fpRandomEndPoints;
							break;
						case LECDefinitions.FillPathNoArray.fpnaSineRaster:
							Path = LECDefinitions.FillPath.fpSineRaster;
							break;
						case LECDefinitions.FillPathNoArray.fpnaSquareRaster:
							Path = LECDefinitions.FillPath.fpSquareRaster;
							break;
						// Any value outside the six listed cases is stored as the parallel-line
						// path.
						default:
							Path = LECDefinitions.FillPath.fpParallelLine;
							break;
						}
					}
        }

        /// <summary>
        /// Stored as given with no range check; the repaint bit is raised on every write, unlike
        /// SubPath, which raises it only on a change.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ContourModeConverter))]
        [ReadOnly(false)]
        [DisplayName("4372")]
        [Description("4372")]
        public LECDefinitions.ContourMode IslandContourMode
        {
            get {return islandContourMode;}
            set {islandContourMode = value; ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// No check and no change test here either: every write raises the repaint bit.
        /// </summary>
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        [ReadOnly(false)]
        [DisplayName("3534")]
        [Description("3534")]
        [Browsable(true)]
        public bool ReverseDirection
        {
            get {return reverseDirection;}
            set {reverseDirection = value; ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Only WHS maps one-to-one across the shared mode. Writing bfmPOLYLINE stores fmWBS, not
        /// fmPOLYLINE, and every stored mode other than fmWHS reads back as bfmPOLYLINE, so fmWBS,
        /// fmPOLYLINE and fmPolylineWBS are all shown alike here.
        /// </summary>
        [TypeConverter(typeof(BarcodeFillModeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName("2912")]
        [Description("2912")]
        public LECDefinitions.BarcodeFillMode FillModeBarcode
        {
            get		{
						switch(fillMode)
						{
						case LECDefinitions.FillMode.fmWHS:
							return LECDefinitions.BarcodeFillMode.bfmWHS;
						case LECDefinitions.FillMode.fmPOLYLINE:
						case LECDefinitions.FillMode.fmWBS:
						default:
							return LECDefinitions.BarcodeFillMode.bfmPOLYLINE;
						}
					}
            set		{
						LECDefinitions.BarcodeFillMode value1 = (LECDefinitions.BarcodeFillMode)value;
						switch(value1)
						{
						case LECDefinitions.BarcodeFillMode.bfmWHS:
							fillMode = LECDefinitions.FillMode.fmWHS;
							break;
						case LECDefinitions.BarcodeFillMode.bfmPOLYLINE:
						default:
							// bfmPOLYLINE and any unlisted value both end up as fmWBS.
							fillMode = LECDefinitions.FillMode.fmWBS;
							break;
						}
					
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
					}
        }

        /// <summary>
        /// Here the non-WHS choice is stored as fmPOLYLINE. For example, after writing tfmPOLYLINE,
        /// FillModeBarcode reads bfmPOLYLINE and FillModePolyline reads pfmWBS, because fmPOLYLINE
        /// falls into the non-WHS branch of both getters.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(TextFillModeConverter))]
        [DisplayName("2912")]
        [Description("2912")]
        public LECDefinitions.TextFillMode FillModeText
        {
            get		{
						switch(fillMode)
						{
						case LECDefinitions.FillMode.fmWHS:
							return LECDefinitions.TextFillMode.tfmWHS;
						case LECDefinitions.FillMode.fmPOLYLINE:
						case LECDefinitions.FillMode.fmWBS:
						default:
							return LECDefinitions.TextFillMode.tfmPOLYLINE;
						}
					}
            set		{
						LECDefinitions.TextFillMode value1 = (LECDefinitions.TextFillMode)value;
						switch(value1)
						{
						case LECDefinitions.TextFillMode.tfmWHS:
							fillMode = LECDefinitions.FillMode.fmWHS;
							break;
						case LECDefinitions.TextFillMode.tfmPOLYLINE:
						default:
							fillMode = LECDefinitions.FillMode.fmPOLYLINE;
							break;
						}
					
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
					}
        }

        /// <summary>
        /// Writing pfmWBS stores fmPolylineWBS, a value none of the three getters lists, so it
        /// reaches their default branches: bfmPOLYLINE, tfmPOLYLINE or pfmWBS. ManageBrowsableProps
        /// shows this editor only when the parent is neither an LECFont nor an LECBarcode.
        /// </summary>
        [ReadOnly(false)]
        [Browsable(true)]
        [TypeConverter(typeof(PolylineFillModeConverter))]
        [DisplayName("2912")]
        [Description("2912")]
        public LECDefinitions.PolylineFillMode FillModePolyline
        {
            get		{
						switch(fillMode)
						{
						case LECDefinitions.FillMode.fmWHS:
							return LECDefinitions.PolylineFillMode.pfmWHS;
						case LECDefinitions.FillMode.fmPOLYLINE:
						case LECDefinitions.FillMode.fmWBS:
						default:
							return LECDefinitions.PolylineFillMode.pfmWBS;
						}
					}
            set		{
						LECDefinitions.PolylineFillMode value1 = (LECDefinitions.PolylineFillMode)value;
						switch(value1)
						{
						case LECDefinitions.PolylineFillMode.pfmWHS:
							fillMode = LECDefinitions.FillMode.fmWHS;
							break;
						case LECDefinitions.PolylineFillMode.pfmWBS:
						default:
							fillMode = LECDefinitions.FillMode.fmPolylineWBS;
							break;
						}
					
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
					}
        }

        /// <summary>
        /// Max then Min clamps the input to -90 to 90: 120 becomes 90, -200 becomes -90 and 45
        /// stays 45. The repaint bit is raised only when the stored value actually changes, so
        /// writing 120 while the slope is already 90 raises nothing.
        /// </summary>
        [ReadOnly(false)]
        [Description("743")]
        [DisplayName("743")]
        [Browsable(true)]
        public int Slope
        {
            get		{ return fillSlope; }
            set		{ int oldValue = this.fillSlope;
						this.fillSlope = Math.Max(-90, value);
								this.fillSlope = Math.Min(90, this.fillSlope);
								if (oldValue != this.fillSlope)
									ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }
        
        /// <summary>
        /// Clamped to -45 to 45 the same way, so 60 becomes 45 and -50 becomes -45; the repaint bit
        /// is raised only on a change.
        /// </summary>
        [ReadOnly(false)]
        [Description("3332")]
        [DisplayName("3332")]
        [Browsable(true)]
        public int RasterTilt
        {
            get		{ return rasterTilt; }
            set		{ int oldValue = this.rasterTilt;
								this.rasterTilt = Math.Max(-45, value);
								this.rasterTilt = Math.Min(45, this.rasterTilt);
								if (oldValue != this.rasterTilt)
									ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to 1 to 100, so 0 becomes 1 and 250 becomes 100. ManageBrowsableProps shows it
        /// only for a DataMatrix path under a 2D barcode parent.
        /// </summary>
        [ReadOnly(false)]
        [Browsable(true)]
        [DisplayName("234")]
        [Description("234")]
        public int RowCount
        {
            get {return rowCount;}
            set {int oldValue = this.rowCount;
						this.rowCount = Math.Max(1, value);
						this.rowCount = Math.Min(100, this.rowCount);
					if (oldValue != this.rowCount)
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Same 1 to 100 clamp as RowCount, and shown under the same DataMatrix and 2D barcode
        /// condition.
        /// </summary>
        [ReadOnly(false)]
        [DisplayName("233")]
        [Description("233")]
        [Browsable(true)]
        public int ColumnCount
        {
            get {return columnCount;}
            set {int oldValue = this.columnCount;
						this.columnCount = Math.Max(1, value);
						this.columnCount = Math.Min(100, this.columnCount);
					if (oldValue != this.columnCount)
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to -10000 to 10000, so -15000 becomes -10000. ManageBrowsableProps appends
        /// LECLibrary.DisplayUnitsString to its label.
        /// </summary>
        [DisplayName("3300")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntDimensionConverter))]
        [Description("3300")]
        public int ColumnMargin
        {
            get {return columnMargin;}
            set {int oldValue = this.columnMargin;
						this.columnMargin = Math.Max(-10000, value);
						this.columnMargin = Math.Min(10000, this.columnMargin);
					if (oldValue != this.columnMargin)
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Where the value lives depends on LECLibrary.ProductCode, which is checked on every get
        /// and set. The local columnSpacing field is not touched while an EVRARIA code is active,
        /// and it keeps its last value for when another code is active.
        /// </summary>
        [TypeConverter(typeof(IntDimensionConverter))]
        [ReadOnly(false)]
        [DisplayName("3302")]
        [Description("3302")]
        [Browsable(true)]
        public int ColumnSpacing
        {
            // On the three EVRARIA product codes, this property holds no value of its own. It shows
            // the pass jump speed divided by 1000, truncated to an int. For example, a JumpSpeed
            // of 25000 reads as 25, and 2500 reads as 2.
            get {if (LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_1064 ||
					LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_532 ||
					LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_355)
					{
						// The float division followed by the int cast truncates toward zero, so a
						// jump speed of 999 would read as 0, although this setter never stores
						// less than 1000.
						return (int)(ParentPass.MarkingParameters.JumpSpeed / 1000f);
					}
					else
					{
						return this.columnSpacing; 
					}
			}
            set {
					if (LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_1064 ||
					LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_532 ||
					LECLibrary.ProductCode == WinLaseProductCode.wpcEVRARIA_355)
					{
						// On EVRARIA products, writes are ignored for fill and bitmap-barcode
						// elements, and for curve, circle or spiral elements under a 2D barcode
						// parent. In those cases the jump speed stays as it was.
						switch(Element)
						{
						case PathElement.peFill:
						case PathElement.peBitmapBarcode:
							// Returning here skips the write and the repaint bit, so the jump
							// speed stays exactly as it was.
							return;
						case PathElement.peCurve:
						case PathElement.peCircle:
						case PathElement.peSpiral:
						{
							// The 2D barcode test applies only to curve, circle and spiral; an
							// element outside the listed cases leaves the switch and goes on to
							// write the jump speed.
							if (ParentIs2DBarcode()) return;
							break;
						}
						}
						// The old speed is taken as an int so the comparison after the write can
						// detect a change; for example, writing 25 while the speed is 25000 stores
						// 25000 again and raises no repaint.
						int oldValue = (int)ParentPass.MarkingParameters.JumpSpeed;
						if (value < 1)
						{
							// Values below 1, including 0 and negatives, store 1000, which reads
							// back as 1; other values are multiplied by 1000, so 3 stores 3000 and
							// reads back as 3.
							ParentPass.MarkingParameters.JumpSpeed = 1000;
						}
						else
						{
							ParentPass.MarkingParameters.JumpSpeed = value * 1000;
						}
						if(oldValue!= ParentPass.MarkingParameters.JumpSpeed)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
					}
					else
					{
						// On non-EVRARIA products, the spacing is stored locally and kept at 1 or
						// more. Zero and negative input both become 1.
						int oldValue = (int)this.columnSpacing;
						// No Negative numbers!
						if (value < 1)
						{
							this.columnSpacing = 1;
						}
						else
						{
							this.columnSpacing = value;
						}
						if(oldValue != this.columnSpacing)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
					}
				}
        }
        
        /// <summary>
        /// Clamped to 0 to 10000, so negative offsets become 0 and 12000 becomes 10000.
        /// </summary>
        [ReadOnly(false)]
        [Description("3334")]
        [Browsable(true)]
        [TypeConverter(typeof(IntDimensionConverter))]
        [DisplayName("3334")]
        public int ColumnOffset
        {
            get		{ return columnOffset; }
            set		{ int oldValue = this.columnOffset;
						this.columnOffset = Math.Max(0, value);
						this.columnOffset = Math.Min(10000, this.columnOffset);
						if (oldValue != this.columnOffset)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to -10000 to 10000 like ColumnMargin; the repaint bit follows a change only.
        /// </summary>
        [Description("3299")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntDimensionConverter))]
        [DisplayName("3299")]
        public int RowMargin
        {
            get {return rowMargin;}
            set {int oldValue = this.rowMargin;
					this.rowMargin = Math.Max(-10000, value);
					this.rowMargin = Math.Min(10000, this.rowMargin);
					if (oldValue != this.rowMargin)
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Unlike the margins, only a lower bound applies: 0 and negatives become 1, and large
        /// values are kept as given. ManageBrowsableProps changes its label depending on the path.
        /// </summary>
        [TypeConverter(typeof(IntDimensionConverter))]
        [DisplayName("3301")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("3301")]
        public int RowSpacing
        {
            get {return rowSpacing;}
            set {
					int oldValue = (int)this.rowSpacing;
					// No Negative numbers!
					if (value < 1)
					{
						this.rowSpacing = 1;
					}
					else
					{
						this.rowSpacing = value;
					}
					if(oldValue != this.rowSpacing)
						ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;
				}
        }

        /// <summary>
        /// The attribute hides it by default; ManageBrowsableProps turns it on only for the
        /// parallel-line and random-end-point paths with a peFill element. Clamped to 0 to 10000,
        /// and a value above 0 is what makes SubPath visible.
        /// </summary>
        [DisplayName("3303")]
        [Description("3303")]
        [Browsable(false)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntDimensionConverter))]
        public int SublineLength
        {
            get		{ return sublineLength; }
            set		{ int oldValue = this.sublineLength;
						this.sublineLength = Math.Max(0, value);
						this.sublineLength = Math.Min(10000, this.sublineLength);
						if (oldValue != this.sublineLength)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Stored without a range check; the repaint bit is raised only when the new value differs
        /// from the old one.
        /// </summary>
        [TypeConverter(typeof(SublinePathConverter))]
        [DisplayName("4331")]
        [Browsable(false)]
        [ReadOnly(false)]
        [Description("4331")]
        public LECDefinitions.SublinePath SubPath
        {
            get		{ return subPath; }
            set		{ LECDefinitions.SublinePath oldValue = subPath;
						subPath = value;
						if (oldValue != subPath)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to 3 to 100, so 2 becomes 3 and 150 becomes 100; shown only for circle elements.
        /// </summary>
        [DisplayName("445")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("445")]
        public int CircleNumSides									
        {
            get		{ return circleNumSides; }
            set		{int oldValue = this.circleNumSides;
						this.circleNumSides = Math.Max(3, value);
						this.circleNumSides = Math.Min(100, this.circleNumSides);
						if (oldValue != this.circleNumSides)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to 5 to 5000 in float, so 2.5 becomes 5 and 6000 becomes 5000; the default of
        /// 5000 already sits at the top of this range.
        /// </summary>
        [DisplayName("1652")]
        [Description("1652")]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatDimensionConverter))]	
        public float CircleDiameter								
        {
            get		{ return circleDiameter; }
            set		{ float oldValue = this.circleDiameter;
						this.circleDiameter = Math.Max(5, value);
						this.circleDiameter = Math.Min(5000, this.circleDiameter);
						if (oldValue != this.circleDiameter)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Fractional values are kept: 2.5 stays 2.5, while 0.5 becomes 1 and 30 becomes 25.
        /// </summary>
        [DisplayName("3030")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Description("3030")]
        public float SpiralNumRotations							
        {
            get		{ return spiralNumRotations; }
            set		{ float oldValue = this.spiralNumRotations;
						this.spiralNumRotations = Math.Max(1, value);
						this.spiralNumRotations = Math.Min(25, this.spiralNumRotations);
						if (oldValue != this.spiralNumRotations)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Clamped to 1 to 1000, so 0.5 becomes 1 and 1500 becomes 1000; shown only for spiral
        /// elements.
        /// </summary>
        [Description("3029")]
        [DisplayName("3029")]
        [ReadOnly(false)]
        [Browsable(true)]
        public float SpiralGrowthRate							
        {
            get		{ return spiralGrowthRate; }
            set		{ float oldValue = this.spiralGrowthRate;
						this.spiralGrowthRate = Math.Max(1, value);
						this.spiralGrowthRate = Math.Min(1000, this.spiralGrowthRate);
						if (oldValue != this.spiralGrowthRate)
							ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }

        /// <summary>
        /// Only a change of value raises the repaint bit; the default is true.
        /// </summary>
        [Description("3540")]
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanSpiralDirectionConverter))]
        [Browsable(true)]
        [DisplayName("3540")]
        [ReadOnly(false)]
        public bool SpiralMarkFromCenter						
        {
            get		{ return spiralMarkFromCenter; }
            set		{ bool oldValue = this.spiralMarkFromCenter;
							this.spiralMarkFromCenter = value;
							if (oldValue != this.spiralMarkFromCenter)
								ParentPass.ParentObject.InvalidFlags |= ObjInvalidFlags.objRepaintRequired;}
        }
	
		/// <summary>
		/// Gets the FillPass object to which this FillSettings belongs.
		/// </summary>
		[Browsable(false)]
		public FillPass ParentPass
		{
			// Read-only and hidden from the grid; the pass given to the constructor is the one
			// every setter writes through.
			get {return parentPass;}
		}

		
		#endregion //Public properties

		#region Internals

        // used to determine the number of EVRARIA properties for sizing the hex byte array
		internal static int NumProperties()
		{
			// The result is 22, one for each GetPropertyHeaders call in PropertiesToBytes,
			// including Force2DArray, which is computed from the parent rather than stored in a
			// field. Adding or removing a record in one method without the other breaks that
			// match.
			int numProps = 0;

			numProps++;// Path;
			numProps++;// Element;
			numProps++;// IslandContourMode;
			numProps++;// ReverseDirection;
			numProps++;// Mode; 
			numProps++;// Slope;		
			numProps++;// RasterTilt;
			numProps++;// RowMargin;		
			numProps++;// ColumnMargin;	
			numProps++;// RowSpacing;	
			numProps++;// ColumnSpacing;
			numProps++;// ColumnOffset
			// Counted and written, but PropertyFromBytes has no branch for it, so a loaded
			// Force2DArray record changes nothing.
			numProps++;// Force2DArray;
			numProps++;// RowCount
			numProps++;// ColumnCount
			numProps++;// SublineLength	
			numProps++;// SubPath
			numProps++;// CircleNumSides
			numProps++;// CircleDiameter	
			numProps++;// SpiralNumRotations	
			numProps++;// SpiralGrowthRate
			numProps++;// SpiralMarkFromCenter
			return numProps;
		}

        // sets the property based on EVRARIA byte array
		internal static LECResponse PropertyFromBytes(ref FillSettings settings, ref byte[] byteArray, ref LECCommonLib.LECPropertyHeader propRecord)
		{
			// Each call applies one record, chosen by an exact, case-sensitive name match. The
			// values go through the public setters, so clamping applies on load (a stored Slope of
			// 120 loads as 90) and each applied record can raise the repaint bit; "Mode" is the
			// exception, written straight to the field with no mapping and no repaint. Records
			// with unmatched names, Force2DArray among them, are ignored.
			if (propRecord.propertyName.Equals("Path"))
				settings.Path = (LECDefinitions.FillPath)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("Element"))
				settings.Element = (LECDefinitions.PathElement)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

			else if (propRecord.propertyName.Equals("IslandContourMode"))
				settings.IslandContourMode = (LECDefinitions.ContourMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("ReverseDirection"))
				settings.ReverseDirection = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
			else if (propRecord.propertyName.Equals("Mode"))
				settings.fillMode = (LECDefinitions.FillMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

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
				settings.SubPath= (LECDefinitions.SublinePath)BitConverter.ToInt32(byteArray, propRecord.dataOffset);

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
			
			// Success is returned for every record, matched or not. A dataOffset too near the end
			// of the array makes BitConverter throw instead. Because the Path and Element setters
			// correct each other, results depend on record order: loading Path as fpDataMatrix and
			// then Element as peFill ends with Path at fpParallelLine.
			return LECResponse.lecrSuccess;
		}

        // returns the EVRARIA byte array based on the current values of FillSettings
		internal static int PropertiesToBytes(ref FillSettings settings, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			// Records are written in a fixed order: enums and ints as four-byte ints, floats as
			// four-byte singles and bools as one byte, all in the machine's byte order as
			// BitConverter produces them.
			byte [] propBytes = null;
			
			// The values are read through the public getters. On EVRARIA products, ColumnSpacing is
			// therefore the jump speed divided by 1000, and Force2DArray is taken live from the
			// parent. Each call advances the jump-table and property offsets through its ref
			// arguments.
			propBytes = BitConverter.GetBytes((int)settings.Path);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Path", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			propBytes = BitConverter.GetBytes((int)settings.Element);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Element", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((int)settings.IslandContourMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "IslandContourMode", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.ReverseDirection);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ReverseDirection", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The raw field is written rather than any FillMode property, so a stored
			// fmPolylineWBS or fmPOLYLINE is kept distinct across a save and load.
			propBytes = BitConverter.GetBytes((int)settings.fillMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Mode", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.Slope);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Slope", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.RasterTilt);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RasterTilt", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.RowMargin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RowMargin", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			propBytes = BitConverter.GetBytes(settings.ColumnMargin);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnMargin", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.RowSpacing);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RowSpacing", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// On EVRARIA products this record holds the jump speed divided by 1000; when loaded
			// back it passes through the setter, which skips the write for fill and bitmap-barcode
			// elements and for 2D barcode parents.
			propBytes = BitConverter.GetBytes(settings.ColumnSpacing);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnSpacing", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.ColumnOffset);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnOffset", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Written as a one-byte bool computed from the parent's barcode type at the time of
			// the call.
			propBytes = BitConverter.GetBytes(settings.ParentIs2DBarcode());
			objutils.GetPropertyHeaders(ref byteArray, structName, "Force2DArray", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			propBytes = BitConverter.GetBytes(settings.RowCount);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RowCount", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			
			propBytes = BitConverter.GetBytes(settings.ColumnCount);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ColumnCount", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
		
			propBytes = BitConverter.GetBytes(settings.SublineLength);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SublineLength", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes((int)settings.SubPath);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SubPath", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);


			propBytes = BitConverter.GetBytes(settings.CircleNumSides);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleNumSides", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.CircleDiameter);
			objutils.GetPropertyHeaders(ref byteArray, structName, "CircleDiameter", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.SpiralNumRotations);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralNumRotations", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.SpiralGrowthRate);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralGrowthRate", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			propBytes = BitConverter.GetBytes(settings.SpiralMarkFromCenter);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SpiralMarkFromCenter", ref propBytes, 
										arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// The value returned is propertiesStart as left by the last of the 22 header calls,
			// the same value the caller's ref argument now holds.
			return propertiesStart;
		}

        // controls what property grids are populated/visible based on current settings of Element and Path
        internal void ManageBrowsableProps(LECPropertyEventArgs e)		
        {
            // With no selection nothing is relabeled or refreshed. Only the first selected object
            // is refreshed at the end.
            if ((e.selectedObjects == null) || (e.selectedObjects[0] == null)) {return;}
            // Labels are rebuilt on each call from localized text plus a suffix read fresh from
            // LECLibrary, degrees for the two angles and units for the lengths, so a change of
            // display units shows after the next call.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Slope", LocStr.GetLocStr(743) + LECLibrary.DisplayDegreesString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RasterTilt", LocStr.GetLocStr(3332) + LECLibrary.DisplayDegreesString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnMargin", LocStr.GetLocStr(3300) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnSpacing", LocStr.GetLocStr(3302) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnOffset", LocStr.GetLocStr(3334) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowMargin", LocStr.GetLocStr(3299) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("SublineLength", LocStr.GetLocStr(3303) + LECLibrary.DisplayUnitsString, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CircleDiameter", LocStr.GetLocStr(1652) + LECLibrary.DisplayUnitsString, ref instanceProperties);

            // The parent type is tested once here; an LECFont parent gets the text mode editor, an
            // LECBarcode parent the barcode mode editor, and any other parent the polyline mode
            // editor.
            bool ParentIsFText = this.ParentIsText();
            bool ParentIsFBarcode = this.ParentIsBarcode();
            bool ParentIs2DBarcode = this.ParentIs2DBarcode();

            // Exactly one of the two path lists is shown: the full list, which includes
            // DataMatrix, only under a 2D barcode parent, and the reduced list otherwise.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Path", ParentIs2DBarcode, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PathNoArray", !ParentIs2DBarcode, ref instanceProperties);
            
            // This switch sets the path-dependent flags; a path value outside the seven cases
            // leaves them as the previous call set them. The Element switch below runs afterwards
            // and can override some of these flags.
            switch(Path)
            {
                // SubPath depends on SublineLength at the moment of this call: with a length of 0
                // it is hidden, and typing 500 into SublineLength does not show it until this
                // method runs again.
                case LECDefinitions.FillPath.fpParallelLine:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString), ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", this.SublineLength > 0, ref instanceProperties);

                    break;
                }
                // Random end points show and hide exactly the same properties as the parallel-line
                // path.
                case LECDefinitions.FillPath.fpRandomEndPoints:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString), ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", this.SublineLength > 0, ref instanceProperties);

                    break;
                }
                // The bead raster shows RasterTilt and hides the subline pair, unlike the
                // line-based paths.
                case LECDefinitions.FillPath.fpBeadRaster:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString), ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                }
                // The pixel raster sets the same flags as the bead raster.
                case LECDefinitions.FillPath.fpPixelRaster:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString), ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);

                    break;
                }
                // The square raster hides slope, tilt and both margins, and RowSpacing takes its
                // label from string 3377 rather than 3301.
                case LECDefinitions.FillPath.fpSquareRaster:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3377) + LECLibrary.DisplayUnitsString), ref instanceProperties);	
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                }
                // The sine raster is the only path that shows IslandContourMode; it uses the same
                // RowSpacing label as the square raster.
                case LECDefinitions.FillPath.fpSineRaster:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("IslandContourMode", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Slope", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeBarcode", ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModeText", ParentIsFText, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillModePolyline", !ParentIsFText && !ParentIsFBarcode, ref instanceProperties);						
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RasterTilt", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnMargin", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3377) + LECLibrary.DisplayUnitsString), ref instanceProperties);	
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SublineLength", false, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SubPath", false, ref instanceProperties);
                    break;
                }
                // DataMatrix hides all three fill mode editors. Under a 2D barcode the row and
                // column counts replace RowSpacing; otherwise RowSpacing returns with the 3301
                // label, since an earlier raster path may have switched it to 3377.
                case LECDefinitions.FillPath.fpDataMatrix:
                {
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

                    if (ParentIs2DBarcode)
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", false, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", true, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", true, ref instanceProperties);
                    }
                    else
                    {
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowSpacing", true, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowSpacing", (LocStr.GetLocStr(3301) + LECLibrary.DisplayUnitsString), ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RowCount", false, ref instanceProperties);
                        GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnCount", false, ref instanceProperties);
                    }
                    break;
                }				
            }

            // The Element switch runs after the Path switch, so for curve, circle, spiral and
            // bitmap-barcode elements it hides SublineLength and SubPath whatever the path chose;
            // only a peFill element keeps the path's choice. ColumnOffset and ColumnSpacing appear
            // for curve, circle and spiral unless the path is DataMatrix.
            switch(this.Element)
            {
                case LECDefinitions.PathElement.peFill:
                {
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
                }
                case LECDefinitions.PathElement.peCurve:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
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
                case LECDefinitions.PathElement.peCircle:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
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
                }
                // A spiral is the only element that shows the three spiral properties and the two
                // curve parameters together.
                case LECDefinitions.PathElement.peSpiral:
                {
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnOffset", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
                    GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ColumnSpacing", this.Path != LECDefinitions.FillPath.fpDataMatrix, ref instanceProperties);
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
                }
                // A bitmap-barcode element hides every element-specific property, the same as
                // peFill plus the subline pair.
                case LECDefinitions.PathElement.peBitmapBarcode:
                {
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
            }

			// EVRARIA products swap the Element list for the reduced EVRARIAElement list. The two never
			// show together.
			switch(LECLibrary.ProductCode)
			{
				case WinLaseProductCode.wpcEVRARIA_355:
				case WinLaseProductCode.wpcEVRARIA_532:
				case WinLaseProductCode.wpcEVRARIA_1064:
				{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", true, ref instanceProperties);
				}
				break;
				default:
				{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Element", true, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EVRARIAElement", false, ref instanceProperties);
				}
				break;
			}

			// TypeDescriptor.Refresh drops cached descriptors for the selection and for this
			// object and raises the Refreshed event, so a property grid queries the new visibility
			// and labels instead of keeping the old ones.
			TypeDescriptor.Refresh(e.selectedObjects[0]);
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// True only when the parent object is an LECBarcode whose CodeType is btDataMatrix or
		/// btDataMatrixECC200; ColumnSpacing, the Force2DArray record and ManageBrowsableProps all
		/// rely on this test.
		/// </summary>
		private bool ParentIs2DBarcode()
		{
			if (ParentPass.ParentObject is LECBarcode)
			{
				// check for 2d barcode
				LECBarcode bParent = ParentPass.ParentObject as LECBarcode;
				if (bParent.CodeType == LECDefinitions.BarcodeType.btDataMatrix ||
					bParent.CodeType == LECDefinitions.BarcodeType.btDataMatrixECC200)
				{
					return true;
				}
			}
			return false;
		}

		private bool ParentIsBarcode()
		{
			// Any LECBarcode parent counts here, 2D or not; ManageBrowsableProps uses it to choose
			// the barcode fill mode editor.
			return ParentPass.ParentObject is LECBarcode;
		}

		private bool ParentIsText()
		{
			// An LECFont parent is the only kind that selects the text fill mode editor.
			return ParentPass.ParentObject is LECFont;
		}


		/// <summary>
		/// Fields are copied directly, bypassing the setters: no clamping, no Element/Path
		/// correction, no RepeatMode change and no repaint bit. parentPass and instanceProperties
		/// are not copied, so this object stays tied to its own pass and descriptor collection.
		/// </summary>
		internal void Copy(FillSettings fs)
		{
			this.objFillType = fs.objFillType;
			this.objFillPath = fs.objFillPath;
			this.islandContourMode = fs.islandContourMode;
			this.reverseDirection = fs.reverseDirection;
			this.fillMode  = fs.fillMode ;
			this.fillSlope = fs.fillSlope;
			this.rasterTilt = fs.rasterTilt;
			this.rowMargin = fs.rowMargin;
			this.columnMargin = fs.columnMargin;
			this.rowSpacing = fs.rowSpacing;
			// Only the local spacing field is copied; on EVRARIA products ColumnSpacing reads the
			// parent pass's jump speed, which this copy leaves unchanged.
			this.columnSpacing = fs.columnSpacing;
			this.columnOffset = fs.columnOffset;
			this.rowCount = fs.rowCount;
			this.columnCount = fs.columnCount;
			this.sublineLength = fs.sublineLength;
			this.subPath= fs.subPath;

			this.circleNumSides =fs.circleNumSides;
			this.circleDiameter= fs.circleDiameter;
			this.spiralNumRotations = fs.spiralNumRotations;
			this.spiralGrowthRate= fs.spiralGrowthRate;
			this.spiralMarkFromCenter = fs.spiralMarkFromCenter;
		}
		#endregion //Internals
	}
}
