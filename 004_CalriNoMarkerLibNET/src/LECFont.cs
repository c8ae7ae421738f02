/*
 * Models a text marking object. It holds the text, font and layout settings and exposes them as
 * property-grid entries whose labels and visibility follow the current state. Most edits either
 * raise invalidation flags or become a scale transform of the outline. Orientation is kept as bit
 * flags in textMarkOrientation and decoded into one of four CharacterOrientation values; the two
 * vertical values make the text radial, which brings in radius guides, curve scaling and a
 * different marked boundary. Character size and radius properties have no fields of their own:
 * they read characterMetrics, which UpdateCharacterMetrics rebuilds from the outline after each
 * TransformObjectOutline. Settings are saved as named records by PropertiesToBytes, counted by
 * NumProperties and read back by PropertyFromBytes, with unmatched records left to the base class.
 */
using System;
using System.Xml.Serialization;

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using System.Text;
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Text native object type.
	/// </summary>
	[System.ComponentModel.DefaultProperty("StringValue")]
	public sealed class LECFont : LECString
	{
		/// <summary>
		/// FaceName stores any value without checks, and the name is saved as UTF-16 text under the
		/// record name FontName rather than FaceName.
		/// </summary>
		string faceName = "Arial"; // Select from Windows
		/// <summary>
		/// Changed through ReverseString, which raises only the geometry flag; saved as a one-byte
		/// Boolean record.
		/// </summary>
		bool reverseString = false; // Used for some DXF files

        bool trueType;

		/// <summary>
		/// The default of 1000 lies inside the 1 to 240000 range that the StringRadius setter
		/// accepts.
		/// </summary>
		int stringRadius = 1000;
		/// <summary>
		/// Created here and only read through a getter-only property, so IsWindowsFont normally
		/// finds it non-null and decides by its IsLaserFont flag.
		/// </summary>
		InstalledFont selectedFont = new InstalledFont();
		LECFontStyle fontStyles = LECFontStyle.Regular;
        
		LECDefinitions.CurveOptimize curveOptimization = LECDefinitions.CurveOptimize.Medium;

		/// <summary>
		/// Bit flags rather than a single value; Orientation decodes them, and the raw integer is
		/// what is saved under the record name TextOrientation.
		/// </summary>
		TextConfig textMarkOrientation = TextConfig.Up;
		SimpleJustification radialJustify = SimpleJustification.Center;
		SimpleJustification paragraphStyle = SimpleJustification.Left;

		/// <summary>
		/// No range check on the angle; it is saved as an 8-byte double, the only non-integer
		/// record besides EmHeight and AveCharWidth.
		/// </summary>
		private double radialStartAngle = 0f;
		/// <summary>
		/// LineLeading, CharKerning and WidthGrowth each accept -2000 to 2000 and silently drop
		/// anything outside; the property grid labels all three with the percent suffix.
		/// </summary>
		private int lineLeading = 0;

		private int charKerning = 0;
		private int widthGrowth = 0;

		/// <summary>
		/// Both start at 65535, the top of their 1 to 65535 setter range; the grid always hides
		/// them, so they change only by loading or CopyAsDefault.
		/// </summary>
		private int widthConstraint = 65535;
		private int heightConstraint = 65535;

		/// <summary>
		/// Degrees from 0 to 360; the default is the upper bound.
		/// </summary>
		private int arcConstraint = 360;

		/// <summary>
		/// Source for the point size, height and radius properties. UpdateCharacterMetrics replaces
		/// it wholesale, so its values trail the outline until that call runs.
		/// </summary>
		CharacterMetrics characterMetrics = new CharacterMetrics();

		/// <summary>
		/// FontHeight accepts 1 to 100000; emHeight and aveCharWidth beside it have no checks, and
		/// all three are only stored and serialized by this class.
		/// </summary>
		int fontHeight = 3000;
		float emHeight = 0;
		float aveCharWidth = 0;

		/// <summary>
		/// Constructor for the Text (Font) object.
		/// </summary>
		/// <param name="owner">The Job object that serves as the parent to the Font object.</param>
		public LECFont(LECJob owner) : base(owner)
		{
			// The constructor associates this type with its name and parent.
		}
		//=======================================================================================//
		public override string GetTypeName()
		{
			// The type name is looked up in the localized string table by numeric id.
			return LocStr.GetLocStr(3206);
		}
        [System.ComponentModel.Browsable(false)]
		public override string ImageKey
		{
			get
			{
				return "lasertextimage";
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		public override string ObjectName
		{
			get { return objName; }
			set { objName = value; }
		}
		[GlobalizedCategory("CAT1,3206")]
		public override string StringValue
		{
			get { return this.stringValue; }
			set
			{
				string retval = value;

				// The check uses the orientation at the moment of assignment; changing orientation
				// later does not strip breaks from text already stored.
				if (Orientation != CharacterOrientation.Up) // Orientation == horizontal or vertical
				{
					// For example "A\r\nB" assigned while Horizontal is stored as "AB", so non-Up
					// text can never satisfy IsParagraph.
					retval = retval.Replace("\r", "");
					retval = retval.Replace("\n", "");
				}

				stringValue = retval; // Provide the text to the font object.

				if (stringValue.Length == 1)
					this.MOTFCharReset = false; // Character reset is meaningless if there is only one character now

				// Raises both the geometry and dirty flags; most other setters here raise only the
				// geometry flag.
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
				InvalidFlags |= ObjInvalidFlags.IsDirty;
			}
		}
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("3935"), Description("3935")]
		[Browsable(true), ReadOnly(false)]
		public bool ReverseString
		{
			get { return reverseString; }
			set
			{
				reverseString = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[Browsable(false)]
		public string FaceName
		{
			get { return faceName; }
			set { faceName = value; }
		}
		[Browsable(false)]
		public bool TrueType
		{
			get { return trueType; }
			set { trueType = value; }
		}
		[GlobalizedCategory("CAT2,4119")]
        [Browsable(false)]
		public int StringRadius
		{
			get { return stringRadius; }
			set
			{
				// Values outside 1 to 240000 are ignored without error, and even a valid change
				// raises no invalidation flag.
				if (value < 1 || value > 240000)
					return;

				stringRadius = value;
			}
		}
		[Browsable(false)]
		public InstalledFont SelectedFont
		{
			get { return selectedFont; }
		}
		[GlobalizedCategory("CAT1,3206")]
		[TypeConverter(typeof(LECFontStyleConverter))]
		[DisplayName("715"), Description("715")]
		[Browsable(true), ReadOnly(false)]
		public LECFontStyle FontStyles
		{
			get { return fontStyles; }
			set
			{
				fontStyles = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		[Description("693"), DisplayName("693")]
		[TypeConverter(typeof(CurveOptimizeConverter))]
		[Browsable(true), ReadOnly(false)]
		public LECDefinitions.CurveOptimize CurveOptimization
		{
			get { return curveOptimization; }
			set
			{
				curveOptimization = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[Browsable(false)]
		public TextConfig TextMarkOrientation
		{
			get { return textMarkOrientation; }
			set { textMarkOrientation = value; }
		}
		[TypeConverter(typeof(CharacterOrientationConverter))]
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("1072"), Description("1072")]
		[Browsable(true), ReadOnly(false)]
		public CharacterOrientation Orientation
		{
			get
			{
				// Order matters: with Up set, Linear is tested before Cw, so a value holding both
				// decodes as VerticalCcw, and the Ccw flag is never consulted. Horizontal counts
				// only when Up is clear, and a value with neither Up nor Horizontal reads as Up.
				// Example: Up|Cw decodes to VerticalCw.
				if ((textMarkOrientation & TextConfig.Up) > 0)
				{
					if ((textMarkOrientation & TextConfig.Linear) > 0)
						return CharacterOrientation.VerticalCcw; // 5
					if ((textMarkOrientation & TextConfig.Cw) > 0)
						return CharacterOrientation.VerticalCw; // 4
					else
						return CharacterOrientation.Up; // 1
				}
				else if ((textMarkOrientation & TextConfig.Horizontal) > 0)
				{
					return CharacterOrientation.Horizontal; // 2
				}
				return CharacterOrientation.Up;
			}
			set
			{
				// Each case rewrites all five orientation flags so the getter decodes back exactly
				// the value set; any other bits in textMarkOrientation are kept. Unknown values
				// fall back to the Up pattern.
				switch (value)
				{
					case CharacterOrientation.Up:
						textMarkOrientation |= TextConfig.Up;
						textMarkOrientation &= ~TextConfig.Horizontal;
						textMarkOrientation &= ~TextConfig.Ccw;
						textMarkOrientation &= ~TextConfig.Cw;
						textMarkOrientation &= ~TextConfig.Linear;
						break;
					case CharacterOrientation.Horizontal:
						textMarkOrientation &= ~TextConfig.Up;
						textMarkOrientation |= TextConfig.Horizontal;
						textMarkOrientation &= ~TextConfig.Ccw;
						textMarkOrientation &= ~TextConfig.Cw;
						textMarkOrientation &= ~TextConfig.Linear;
						break;
					case CharacterOrientation.VerticalCw:
						textMarkOrientation |= TextConfig.Up;
						textMarkOrientation &= ~TextConfig.Horizontal;
						textMarkOrientation &= ~TextConfig.Ccw;
						textMarkOrientation |= TextConfig.Cw;
						textMarkOrientation &= ~TextConfig.Linear;
						// Radial orientations force LockAspectRatio on; setting Up or Horizontal
						// afterwards does not turn it off.
						LockAspectRatio = true;
						break;
					case CharacterOrientation.VerticalCcw:
						textMarkOrientation |= TextConfig.Up;
						textMarkOrientation &= ~TextConfig.Horizontal;
						textMarkOrientation &= ~TextConfig.Ccw;
						textMarkOrientation &= ~TextConfig.Cw;
						textMarkOrientation |= TextConfig.Linear;
						LockAspectRatio = true;
						break;
					default:
						textMarkOrientation |= TextConfig.Up;
						textMarkOrientation &= ~TextConfig.Horizontal;
						textMarkOrientation &= ~TextConfig.Ccw;
						textMarkOrientation &= ~TextConfig.Cw;
						textMarkOrientation &= ~TextConfig.Linear;
						break;
				}
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[TypeConverter(typeof(RadialJustifyConverter))]
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("3203"), Description("3203")]
		[Browsable(true), ReadOnly(false)]
		public SimpleJustification RadialJustify
		{
			get { return radialJustify; }
			set
			{
				radialJustify = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[TypeConverter(typeof(ParagraphJustifyConverter))]
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("3203"), Description("3203")]
		[Browsable(true), ReadOnly(false)]
		public SimpleJustification ParagraphStyle
		{
			get { return paragraphStyle; }
			set
			{
				paragraphStyle = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[TypeConverter(typeof(DoubleAngleConverter))]
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("4123"), Description("4123")]
		[Browsable(true), ReadOnly(false)]
		public double RadialStartAngle
		{
			get { return radialStartAngle; }
			set
			{
				radialStartAngle = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		[DisplayName("695"), Description("695")]
		[Browsable(true), ReadOnly(false)]
		public int LineLeading
		{
			get { return lineLeading; }
			set
			{
				if (value < -2000 || value > 2000)
					return;

				lineLeading = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		[TypeConverter(typeof(IntDimensionConverter))]
		[DisplayName("3204"), Description("3204")]
		[Browsable(true), ReadOnly(false)]
		public int WidthConstraint
		{
			get { return widthConstraint; }
			set
			{
				if (value < 1 || value > 65535)
					return;

				widthConstraint = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		[TypeConverter(typeof(IntDimensionConverter))]
		[DisplayName("3205"), Description("3205")]
		[Browsable(true), ReadOnly(false)]
		public int HeightConstraint
		{
			get { return heightConstraint; }
			set
			{
				if (value < 1 || value > 65535)
					return;

				heightConstraint = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT1,3206")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}
		// CAT2
		[MergableProperty(true)]
		[GlobalizedCategory("CAT2,4116")]
		[DisplayName("420"), Description("420")]
		[Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(PointSizeConverter))]
		public float CharacterPointSize
		{
			// Point size is not stored: it is the sum of the ascender and descender heights
			// measured from the outline.
			get { return characterMetrics.AscenderHeight + characterMetrics.DescenderHeight; }
			set
			{
				// Values of 100 or less are ignored. Otherwise the object is scaled uniformly by
				// requested over current size: ascender 1500 and descender 500 give size 2000, and
				// setting 3000 gives factor 1.5, so both heights grow by half.
				if (value <= 100 )
					return;

				float ptSize = characterMetrics.AscenderHeight + characterMetrics.DescenderHeight;
				float scaleX = (float)value / ptSize;
				// No field is written here; the getter shows the new size only after
				// characterMetrics has been rebuilt from the transformed outline.
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleBoth, scaleX, false));
			}
		}
		[MergableProperty(true)]
		[GlobalizedCategory("CAT2,4116")]
		[DisplayName("1617"), Description("1617")]
		[Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatDimensionConverter))]
		public float CharacterAscenderHeight
		{
			get { return characterMetrics.AscenderHeight; }
			set
			{
				// Zero or negative values are ignored. The scale is ScaleBoth, so the descender
				// changes too: ascender 1500 set to 3000 gives factor 2 and a 500 descender
				// becomes 1000.
				if (value <= 0)
					return;

				float ascHt = characterMetrics.AscenderHeight;
				float scaleX = value / ascHt;
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleBoth, scaleX, false));
			}
		}
		[GlobalizedCategory("CAT2,4116")]
		[DisplayName("1618"), Description("1618")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[Browsable(true), ReadOnly(false)]
        [MergableProperty(true)]
		public float CharacterDescenderHeight
		{
			get { return characterMetrics.DescenderHeight; }
			set
			{
				if (value <= 0)
					return;

				float dscHt = characterMetrics.DescenderHeight;
				// Despite the name, the factor is applied with ScaleBoth, so both axes and both
				// heights scale by value over the current descender height.
				float scaleY = value / dscHt;
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleBoth, scaleY, false));
			}
		}
		[GlobalizedCategory("CAT2,4116")]
		[DisplayName("694"), Description("694")]
		[Browsable(true), ReadOnly(false)]
		public int CharKerning
		{
			get { return charKerning; }
			set
			{
				if (value < -2000 || value > 2000)
					return;

				charKerning = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT2,4116")]
		[DisplayName("1888"), Description("1888")]
		[Browsable(true), ReadOnly(false)]
		public int WidthGrowth
		{
			get { return widthGrowth; }
			set
			{
				if (value < -2000 || value > 2000)
					return;

				widthGrowth = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[GlobalizedCategory("CAT2,4119")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[DisplayName("4120"), Description("4120")]
		[Browsable(true), ReadOnly(false)]
		public float StringAscenderRadius
		{
			get { return characterMetrics.AscenderRadius; }
			set
			{
				// Radius setters use ScaleCurveBoth rather than ScaleBoth. The factor is requested
				// over current radius: ascender radius 1200 set to 1800 gives 1.5.
				if (value <= 0)
					return;

				float dscHt = characterMetrics.AscenderRadius;
				float radiusMult = value / dscHt;
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleCurveBoth, radiusMult, false ));
			}
		}
		[GlobalizedCategory("CAT2,4119")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[DisplayName("4122"), Description("4122")]
		[Browsable(true), ReadOnly(false)]
		public float StringBaselineRadius
		{
			get { return characterMetrics.BaselineRadius; }
			set
			{
				if (value <= 0)
					return;

				// Same ratio scheme, measured against the baseline radius.
				float dscHt = characterMetrics.BaselineRadius;
				float radiusMult = value / dscHt;
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleCurveBoth, radiusMult, false));
			}
		}
		[GlobalizedCategory("CAT2,4119")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[DisplayName("4121"), Description("4121")]
		[Browsable(true), ReadOnly(false)]
		public float StringDescenderRadius
		{
			get { return characterMetrics.DescenderRadius; }
			set
			{
				if (value <= 0)
					return;

				// Same ratio scheme, measured against the descender radius.
				float dscHt = characterMetrics.DescenderRadius;
				float radiusMult = value / dscHt;
				ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.ScaleCurveBoth, radiusMult, false));
			}
		}
		[GlobalizedCategory("CAT2,4119")]
		[DisplayName("3253"), Description("3253")]
		[Browsable(true), ReadOnly(false)]
		public int ArcConstraint
		{
			get { return arcConstraint; }
			set
			{
				// Values outside 0 to 360 degrees are ignored.
				if (value < 0 || value > 360)
					return;

				arcConstraint = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		public override StringSource NextStringSource
		{
			get { return nextStringSource; }
			set
			{
				// Like StringValue, a new string source marks the object dirty as well as changing
				// its geometry.
				nextStringSource = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
                InvalidFlags |= ObjInvalidFlags.IsDirty;
			}
		}
		public override Justification StringJustify
		{
			get { return stringJustify; }
			set
			{
				stringJustify = value;
				InvalidFlags |= ObjInvalidFlags.ChangedObjectVPGeometry;
			}
		}
		[Browsable(false)]
		public CharacterMetrics CharacterMetrics
		{
			get { return characterMetrics; }
		}
		[Browsable(false)]		
		public int FontHeight
		{
			get { return this.fontHeight; }
			set
			{
				// Values outside 1 to 100000 are ignored, and no invalidation flag is raised.
				if (value < 1 || value > 100000)
					return;

				fontHeight = value;
			}
		}
		[Browsable(false)]
		public float EmHeight
		{
			get { return this.emHeight; }
			set { emHeight = value; }
		}
		[Browsable(false)]
		public float AveCharWidth
		{
			get { return this.aveCharWidth; }
			set { aveCharWidth = value; }
		}
		//----------------------------------------------------------------------------
		protected override int NumProperties(int ACount)
		{
			// Must equal the number of records PropertiesToBytes writes before it defers to the
			// base class, 19 here; a new saved setting needs a line in both methods.
			ACount++; // FontName
			ACount++; // TrueType
			ACount++; // FontHeight
			ACount++; // EmHeight
			ACount++; // AveCharWidth
			ACount++; // StringRadius
			ACount++; // CurveOptimization
			ACount++; // CharKerning
			ACount++; // LineLeading
			ACount++; // MaxWidth
			ACount++; // MaxHeight
			ACount++; // ArcConstraint
			ACount++; // TextMarkOrientation
			ACount++; // RadialJustify
			ACount++; // ParagraphStyle
			ACount++; // RadialStartAngle
			ACount++; // WidthGrowth
			ACount++; // FontStyles
			ACount++; // ReverseString
			return base.NumProperties(ACount);
		}
		//----------------------------------------------------------------------------
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Records are matched by name. Numbers are read with BitConverter in the machine's
			// byte order, the same order PropertiesToBytes used, and names not matched here go to
			// the base class.
			if (propRecord.propertyName.Equals("FontName"))
			{
				// The name is decoded as UTF-16 little-endian over exactly size bytes starting at
				// dataOffset.
				UnicodeEncoding u = new UnicodeEncoding();
				this.FaceName = u.GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("CurveOptimization"))
			{
				CurveOptimization = (LECDefinitions.CurveOptimize)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("CharKerning"))
			{
				// Values pass through the public setters, so the same range checks apply: a stored
				// kerning of 5000 is dropped and the current value kept.
				CharKerning = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("LineLeading"))
			{
				LineLeading = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("WidthConstraint"))
			{
				WidthConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("HeightConstraint"))
			{
				HeightConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("ArcConstraint"))
			{
				ArcConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("TextOrientation"))
			{
				// Written straight into the field, bypassing the Orientation setter: loading
				// neither forces LockAspectRatio nor raises a geometry flag, and any flag
				// combination loads exactly as it was saved.
				this.textMarkOrientation = (TextConfig)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("RadialJustify"))
			{
				RadialJustify = (SimpleJustification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("ParagraphStyle"))
			{
				ParagraphStyle = (SimpleJustification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("RadialStartAngle"))
			{
				// Read as an 8-byte double to match the write below.
				RadialStartAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("WidthGrowth"))
			{
				WidthGrowth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("FontStyles"))
			{
				FontStyles = (LECFontStyle)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			if (propRecord.propertyName.Equals("ReverseString"))
			{
				// Read as a single Boolean byte.
				ReverseString = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.IMAGE_OK;
			}
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}
		//----------------------------------------------------------------------------
		protected override int PropertiesToBytes(ref byte[] byteArray,
			ref int jumpTableStart,
			ref int propertiesStart,
			ref int numProperties)
		{
			// Writes one named record per setting in this order; each name must match the one
			// PropertyFromBytes looks for. Enums and the orientation flags are written as 4-byte
			// integers.
			byte[] bb = null;
			bb = new UnicodeEncoding().GetBytes(FaceName);
			objutils.GetPropertyHeaders(ref byteArray, "", "FontName", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(this.TrueType);
			objutils.GetPropertyHeaders(ref byteArray, "", "TrueType", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(this.FontHeight);
			objutils.GetPropertyHeaders(ref byteArray, "", "FontHeight", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(this.EmHeight);
			objutils.GetPropertyHeaders(ref byteArray, "", "EmHeight", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(this.AveCharWidth);
			objutils.GetPropertyHeaders(ref byteArray, "", "AveCharWidth", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(this.StringRadius);
			objutils.GetPropertyHeaders(ref byteArray, "", "StringRadius", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)CurveOptimization);
			objutils.GetPropertyHeaders(ref byteArray, "", "CurveOptimization", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)CharKerning);
			objutils.GetPropertyHeaders(ref byteArray, "", "CharKerning", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)LineLeading);
			objutils.GetPropertyHeaders(ref byteArray, "", "LineLeading", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)WidthConstraint);
			objutils.GetPropertyHeaders(ref byteArray, "", "WidthConstraint", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)HeightConstraint);
			objutils.GetPropertyHeaders(ref byteArray, "", "HeightConstraint", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)ArcConstraint);
			objutils.GetPropertyHeaders(ref byteArray, "", "ArcConstraint", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)textMarkOrientation);
			objutils.GetPropertyHeaders(ref byteArray, "", "TextOrientation", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)RadialJustify);
			objutils.GetPropertyHeaders(ref byteArray, "", "RadialJustify", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)ParagraphStyle);
			objutils.GetPropertyHeaders(ref byteArray, "", "ParagraphStyle", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// RadialStartAngle is written as an 8-byte double.
			bb = BitConverter.GetBytes(RadialStartAngle);
			objutils.GetPropertyHeaders(ref byteArray, "", "RadialStartAngle", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)WidthGrowth);
			objutils.GetPropertyHeaders(ref byteArray, "", "WidthGrowth", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes((int)FontStyles);
			objutils.GetPropertyHeaders(ref byteArray, "", "FontStyles", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			bb = BitConverter.GetBytes(reverseString);
			objutils.GetPropertyHeaders(ref byteArray, "", "ReverseString", ref bb, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Base class records are appended after these, sharing the same jump table and
			// counters.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		//=======================================================================
       public override void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Each label is the localized text plus a unit suffix: percent for relative spacing,
            // units for distances, degrees for angles, and a point-size suffix for
            // CharacterPointSize.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LineLeading", LocStr.GetLocStr(695) + LECLibrary.DisplayPercentString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharKerning", LocStr.GetLocStr(694) + LECLibrary.DisplayPercentString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthGrowth", LocStr.GetLocStr(1888) + LECLibrary.DisplayPercentString, ref this.instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthConstraint", LocStr.GetLocStr(3204) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("HeightConstraint", LocStr.GetLocStr(3205) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ArcConstraint", LocStr.GetLocStr(3253) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterAscenderHeight", LocStr.GetLocStr(1617) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterDescenderHeight", LocStr.GetLocStr(1618) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterPointSize", LocStr.GetLocStr(420) + LECLibrary.DisplayPointSizeString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("RadialStartAngle", LocStr.GetLocStr(4123) + LECLibrary.DisplayDegreesString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringAscenderRadius", LocStr.GetLocStr(4120) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringBaselineRadius", LocStr.GetLocStr(4122) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringDescenderRadius", LocStr.GetLocStr(4121) + LECLibrary.DisplayUnitsString, ref this.instanceProperties);

			// Computed once because most visibility rules below hinge on paragraph or radial
			// state.
			bool isParagraph = IsParagraph();
			bool isRadial = IsRadial();

			// Font style and curve settings are shown only for non-laser fonts; kerning only when
			// the text has two or more characters.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FontStyles", IsWindowsFont(), ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveOptimization", IsWindowsFont(), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharKerning", IsMultipleCharacters(), ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ParagraphStyle", isParagraph, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RadialJustify", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LineLeading", isParagraph, ref this.instanceProperties);
            // Same rule as CanShowObjectJustify: only non-paragraph text in Up orientation.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringJustify", !isParagraph && this.Orientation == CharacterOrientation.Up, ref this.instanceProperties);

            // Always hidden, whatever the state.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthConstraint", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HeightConstraint", false, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Orientation", !isParagraph, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterPointSize", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterAscenderHeight", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterDescenderHeight", true, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RadialStartAngle", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringAscenderRadius", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringBaselineRadius", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringDescenderRadius", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ArcConstraint", isRadial, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthGrowth", isRadial, ref this.instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotorSettingsProfile", false, ref this.instanceProperties);
			// Shown only when the job enables it and the text is longer than one UTF-16 unit, at 2
			// bytes per unit: "A" gives 2 bytes and hides it, "AB" gives 4 and shows it. The two
			// settings after it follow MOTFCharReset's current value.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharReset", this.ParentJob.MOTFEnabled && System.Text.Encoding.Unicode.GetByteCount(base.StringValue) > 2, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharacterSpacing", this.MOTFCharReset, ref this.instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharResetJumpDelay", this.MOTFCharReset, ref this.instanceProperties);

			// This block must come after the rules above so that, for a default object, it
			// overrides them and hides the face name and every MOTF setting.
			if (IsDefault)
			{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FaceName", false, ref this.instanceProperties);
				
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharReset", false, ref this.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharacterSpacing", false, ref this.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharResetJumpDelay", false, ref this.instanceProperties);
			}
			// The base class runs last and can adjust visibility further.
			base.ManageBrowsableProps(e);
        }

		//========================================================================
		internal override void TransformObjectOutline(ref WLMatrix transformMat)
		{
			// A null matrix is a no-op.
			if (transformMat == null)
				return;

			// Transforms the outline in place, then recomputes the bounding rectangle and metrics
			// from it. The metrics call must follow the transform, or the size and radius
			// properties would report the old geometry.
			lecmath.TransformVectorList(transformMat, this.OutlineList);
			boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
			UpdateCharacterMetrics();
		}
		internal override void CacheDrawingPens()
		{
			// Each pen is cloned from the layer after the earlier clone is disposed, so the cache
			// owns its copies and repeated calls do not pile up pens.
			Layer pLayer = this.CurrentLayer;

			if (penCache.baselineSelectedPen != null)
				penCache.baselineSelectedPen.Dispose();
			penCache.baselineSelectedPen = (Pen)pLayer.GetBaselinePen(Layer.RadialPenTask.Selected).Clone();

			if (penCache.ascentSelectedPen != null)
				penCache.ascentSelectedPen.Dispose();
			penCache.ascentSelectedPen = (Pen)pLayer.GetAscentPen(Layer.RadialPenTask.Selected).Clone();

			if (penCache.descentSelectedPen != null)
				penCache.descentSelectedPen.Dispose();
			penCache.descentSelectedPen = (Pen)pLayer.GetDescentPen(Layer.RadialPenTask.Selected).Clone();

			base.CacheDrawingPens();
		}
		/// <summary>
		/// Transform modes use the one transform pen for all three lines. Otherwise MarkOutline and
		/// whether the mode is a group draw choose disabled pens, separate selected pens or one
		/// shared unselected pen. Only the outline-marked group case gives the three lines
		/// different pens.
		/// </summary>
		private void GetRadiusDrawingPens(LECJob.SpecialDrawing drawMode, ref Pen baselinePen, ref Pen ascentPen, ref Pen descentPen)
		{
			Layer pLayer = CurrentLayer;

			if (drawMode == LECJob.SpecialDrawing.TransformScale || drawMode == LECJob.SpecialDrawing.TransformOther)
			{
				baselinePen = penCache.transformPen;
				ascentPen = penCache.transformPen;
				descentPen = penCache.transformPen;
				return;
			}

			if (this.MarkOutline == false)
			{
				if (drawMode == LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
				{
					baselinePen = penCache.outlineSelectedDisabledPen;
					ascentPen = penCache.outlineSelectedDisabledPen;
					descentPen = penCache.outlineSelectedDisabledPen;
				}
				else
				{
					baselinePen = penCache.outlineUnselectedDisabledPen;
					ascentPen = penCache.outlineUnselectedDisabledPen;
					descentPen = penCache.outlineUnselectedDisabledPen;
				}
			}
			else
			{
				if (drawMode == LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
				{
					baselinePen = penCache.baselineSelectedPen;
					ascentPen = penCache.ascentSelectedPen;
					descentPen = penCache.descentSelectedPen;
				}
				else
				{
					baselinePen = penCache.outlineUnselectedPen;
					ascentPen = penCache.outlineUnselectedPen;
					descentPen = penCache.outlineUnselectedPen;
				}
			}
		}
		internal override void DrawList(DBGraphics memGraphics, System.Drawing.RectangleF worldClipRectangle, System.Drawing.RectangleF worldClientRectangle,
			VectorlistType listType, float[] listToDraw, LECJob.SpecialDrawing drawMode)
		{
			if (IsRadial() && drawMode == LECJob.SpecialDrawing.TransformScale)
				return; // radius only mode only draws the radius handles which are not in the ISizeable implementation


			base.DrawList(memGraphics, worldClipRectangle, worldClientRectangle, listType, listToDraw, drawMode);
		}
		internal override void DrawRadius(DBGraphics memGraphics, System.Drawing.RectangleF worldClipRectangle, System.Drawing.RectangleF worldClientRectangle,
		LECJob.SpecialDrawing drawMode)
		{
			// Only radial text has radius guides. Outside orphan drawing, an object the clip
			// rectangle misses is skipped.
			if (IsRadial() == false)
				return;

			if (drawMode != LECJob.SpecialDrawing.Orphan)
			{
				if (HitTest(worldClipRectangle) == false)
					return;
			}

			System.Drawing.Pen baselinePen = null;
			System.Drawing.Pen ascentPen = null;
			System.Drawing.Pen descentPen = null;
			GetRadiusDrawingPens(drawMode, ref baselinePen, ref ascentPen, ref descentPen);

			// lastpoint is shared by all three opcode kinds. The first point of each kind only
			// seeds it, and each later point draws from whatever point came just before it in the
			// list.
			PointF4D lastpoint = new PointF4D(0, 0f, 0f, 0f);
			WinLaseOpcodes prevOpcode;
			Vector2DD clippedLine = new Vector2DD();

			bool isFirstBaseline = true;
			bool isFirstAscent = true;
			bool isFirstDescent = true;
			// The outline is read as triples of opcode, x, y. Example: DRAW1f 10,0 then DRAW1f
			// 20,0 then MOVE1f 5,5 seeds (10,0), draws (10,0) to (20,0) with ascentPen, then seeds
			// (5,5) without drawing because it is the first MOVE1f.
			for (int i = 0; i < outlineList.Length; i += 3)
			{
				prevOpcode = (WinLaseOpcodes)outlineList[i];
				switch (prevOpcode)
				{
					case WinLaseOpcodes.DRAW1f:
						{
							if (isFirstBaseline)
							{
								isFirstBaseline = false;
								lastpoint.X = outlineList[i + 1];
								lastpoint.Y = outlineList[i + 2];
								lastpoint.Z = 0;
								break;
							}
							// DRAW1f segments use ascentPen and are skipped in TransformScale
							// mode. LineClip trims each segment to the clip rectangle and returns
							// false when nothing is left to draw.
							if (drawMode != LECJob.SpecialDrawing.TransformScale && drawingutils.LineClip(ref worldClipRectangle,
								new Vector2DD(lastpoint.X, lastpoint.Y, outlineList[i + 1], outlineList[i + 2]), ref clippedLine))
								memGraphics.g.DrawLine(ascentPen, (float)clippedLine.x0, (float)clippedLine.y0, (float)clippedLine.x1, (float)clippedLine.y1);

							lastpoint.X = outlineList[i + 1];
							lastpoint.Y = outlineList[i + 2];
							lastpoint.Z = 0;
							break;
						}
					case WinLaseOpcodes.MOVE1f:
						{
							if (isFirstAscent)
							{
								isFirstAscent = false;
								lastpoint.X = outlineList[i + 1];
								lastpoint.Y = outlineList[i + 2];
								lastpoint.Z = 0;
								break;
							}
							// MOVE1f segments use baselinePen and, unlike the other two kinds, are
							// drawn in TransformScale mode too, so during a scale only these
							// segments appear.
							if (drawingutils.LineClip(ref worldClipRectangle,
								new Vector2DD(lastpoint.X, lastpoint.Y, outlineList[i + 1], outlineList[i + 2]), ref clippedLine))
								memGraphics.g.DrawLine(baselinePen, (float)clippedLine.x0, (float)clippedLine.y0, (float)clippedLine.x1, (float)clippedLine.y1);

							lastpoint.X = outlineList[i + 1];
							lastpoint.Y = outlineList[i + 2];
							lastpoint.Z = 0;
							break;
						}
					case WinLaseOpcodes.DOT1f:
						{
							if (isFirstDescent)
							{
								isFirstDescent = false;
								lastpoint.X = outlineList[i + 1];
								lastpoint.Y = outlineList[i + 2];
								lastpoint.Z = 0;
								break;
							}
							// DOT1f segments use descentPen and, like DRAW1f, are skipped in
							// TransformScale mode.
							if (drawMode != LECJob.SpecialDrawing.TransformScale && drawingutils.LineClip(ref worldClipRectangle,
								new Vector2DD(lastpoint.X, lastpoint.Y, outlineList[i + 1], outlineList[i + 2]), ref clippedLine))
								memGraphics.g.DrawLine(descentPen, (float)clippedLine.x0, (float)clippedLine.y0, (float)clippedLine.x1, (float)clippedLine.y1);

							lastpoint.X = outlineList[i + 1];
							lastpoint.Y = outlineList[i + 2];
							lastpoint.Z = 0;
							break;
						}
					// Other opcodes are ignored and leave lastpoint unchanged.
					default:
						break;
				}
			}
		}
		//========================================================================
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.LaserText;
		}
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Returns a fresh object under the given job; no settings or text are copied.
			LECFont pClone = new LECFont(parentJob);
			return pClone;
		}
        public override LECBase CloneAsDefault()
		{
			// A fresh object under the same parent job receives this object's style defaults.
			LECBase pClone = new LECFont(this.ParentJob);
			pClone.CopyAsDefault(this);
			return pClone;
		}
		public override void CopyAsDefault(LECBase obj)
		{
			// Sources that are not LECFont are ignored.
			LECFont src = obj as LECFont;
			if (src == null)
				return;

			// Copies through the setters, so range checks and geometry flags apply. Text, face
			// name, radius and font height are not copied here. TextMarkOrientation is copied raw,
			// so LockAspectRatio is not forced on by this copy.
			this.ReverseString = src.ReverseString;
			this.FontStyles = src.FontStyles;
			this.CurveOptimization = src.CurveOptimization;
			this.TextMarkOrientation = src.TextMarkOrientation;
			this.RadialJustify = src.RadialJustify;
			this.ParagraphStyle = src.ParagraphStyle;
			this.LineLeading = src.LineLeading;
			this.CharKerning = src.CharKerning;
			this.WidthConstraint = src.WidthConstraint;
			this.HeightConstraint = src.HeightConstraint;
			this.RadialStartAngle = src.RadialStartAngle;
			this.WidthGrowth = src.WidthGrowth;
			this.ArcConstraint = src.ArcConstraint;
			// Base settings are copied after the font-specific ones.
			base.CopyAsDefault(obj);
		}
		/// <summary>
		/// Determines if the font object is a windows generic type.
		/// </summary>
		/// <returns>A <b>bool</b> indicating whether or the font for this object is a windows generic font.</returns>
		public bool IsWindowsFont()
		{
			// No selected font means not a Windows font.
			if (selectedFont == null)
				return false;
			return !selectedFont.IsLaserFont;
		}
		//============================================================================
		/// <summary>
		/// Determines if the object is a paragraph or not.
		/// </summary>
		/// <returns><b>true</b> if the text contains a carriage return, <b>false</b> if not.</returns>
		public bool IsParagraph()
		{
            // Only "\r" counts, so text broken by "\n" alone is not a paragraph.
            return this.StringValue.Contains("\r");
		}
		private bool IsMultipleCharacters()
		{
            // Length counts UTF-16 units, so a character outside the basic plane counts as two.
            return this.StringValue.Length > 1;
		}
		internal override bool IsRadial()
		{
			// Both vertical orientations count as radial; Up and Horizontal do not.
			return this.Orientation == CharacterOrientation.VerticalCw || this.Orientation == CharacterOrientation.VerticalCcw;
		}
		internal override LECCommonLib.WLMatrix LegacyMatrix()
		{
			// A new matrix is built on every call, so callers may alter it without side effects.
			WLMatrix retval = new WLMatrix();
			retval.SetMatrix(2, 0, 0, 2, 0, 0); // WinLaseOpcodes.DRAW1f machine units need to be scaled by 2 for pixel plot in lecutilitiesLib
			return retval;
		}
		internal override void UpdateCharacterMetrics()
		{
			// Must be called after the outline changes; every metric getter reads the object
			// stored here.
			this.characterMetrics = drawingutils.GetCharacterMetrics(this.OutlineList);
		}
		internal override bool CanShowRotation()
		{
			return true;
		}
		internal override bool CanShowObjectJustify()
		{
			// True only for Up text that is not a paragraph; every other orientation returns
			// false.
			switch (this.Orientation)
			{
				case CharacterOrientation.Up:
					return !this.IsParagraph();
				case CharacterOrientation.Horizontal:
				case CharacterOrientation.VerticalCw:
				case CharacterOrientation.VerticalCcw:
				default:
					return false;
			}
		}
		internal override bool CanShowLockAspectRatio()
		{
			// Radial text always has its aspect ratio locked by the Orientation setter, so the
			// option is hidden for it.
			return !this.IsRadial();
		}
		internal override LECDefinitions.TransformMode GetTransformMode(LECDefinitions.TransformMode currentMode)
		{
			LECDefinitions.TransformMode pertinentMode = currentMode;
			// For radial text, each one-sided slice mode becomes ScaleCurveBoth. All other modes,
			// and every mode for non-radial text, pass through unchanged.
			switch (pertinentMode)
			{
				case TransformMode.SliceBottom:
				case TransformMode.SliceTop:
				case TransformMode.SliceRight:
				case TransformMode.SliceLeft:
					{
						if (this.IsRadial())
							return LECDefinitions.TransformMode.ScaleCurveBoth;
						break;
					}
			}
			return currentMode;
		}
        internal override CalriNo.LECCommonLib.BoundingRectF GetMarkedBoundary()
        {
            // Radial text reports the clipping rectangle of its outline rather than the stored
            // bounding rectangle; other text returns BoundingRectangle, which
            // TransformObjectOutline recomputes after each transform.
            if (IsRadial())
            {
                System.Drawing.RectangleF inBounds = drawingutils.GetClippingRectF(this.OutlineList);
                LECCommonLib.BoundingRectF outBounds = new LECCommonLib.BoundingRectF(inBounds);
                return outBounds;
            }

            return this.BoundingRectangle;
        }
	}
}
