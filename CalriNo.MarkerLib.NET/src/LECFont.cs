/*
 * Defines a laser text mark whose text, font, orientation and arc layout settings are edited in a
 * property grid, saved as named byte records and drawn on screen. Most layout setters store the
 * value and then set PATH_INVALID in InvalidFlags, and out-of-range numbers are dropped without
 * any change. Orientation has no field of its own: it is decoded from the bit flags in
 * textMarkOrientation. IsRadial, IsParagraph and IsWindowsFont are derived from the current state
 * and decide which grid properties are shown, which pens draw the radius guides, and how
 * transforms and boundaries behave. Size and radius properties are never stored directly. Their
 * setters turn the requested value into a scale ratio and pass it to ApplyTransform, and the
 * cached metrics are rebuilt from the outline whenever TransformObjectOutline runs.
 */
using System;
using System.Text;
using System.Drawing;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using System.Drawing.Design;
using System.ComponentModel;


namespace CalriNo.MarkerLib.NET {
   /// <summary>
   /// Text object whose default grid property is StringValue. It is sealed, so every behaviour
   /// below comes from these overrides on top of LECString.
   /// </summary>
   [DefaultProperty("StringValue")]  
   public sealed class LECFont : LECString {
      /// <summary>
      /// Only forwards the owning job to the base; every other setting starts from the field
      /// initializers below.
      /// </summary>
      public LECFont(LECJob owner) 
         :base(owner) 
      {
      }
      
      
      /// <summary>
      /// Returns a localized label each time it is called, so the type name follows the current UI
      /// language.
      /// </summary>
      public override string GetTypeName() {
         return LocStr.GetLocStr((UInt32) stringresources.LocStringIDs.IDS_STRING3206);
      }

      /// <summary>
      /// Hidden from the grid. Every LECFont returns the same fixed image key, whatever its
      /// orientation or font.
      /// </summary>
      [Browsable(false)]
      public override string ImageKey 
      {
         get { return "lasertextimage"; }
      }

      /// <summary>
      /// The name used to describe and identify an object.
      ///</summary>
      [GlobalizedCategoryAttribute("CAT1,3206")]
      public override string ObjectName {
         // Renaming stores the value only and leaves InvalidFlags untouched, so unlike the layout
         // setters it does not mark the path invalid.
         get {
            return objName;
         }
         set {
            objName = value;
         }
      }

      [GlobalizedCategoryAttribute("CAT1,3206")]
      public override string StringValue {
         get {
            return stringValue;
         }
         set {
            // Line breaks are removed for vertical and arc orientations, so only horizontal text
            // can keep the carriage return that IsParagraph looks for. Example: with co_Vertical,
            // "AB\r\nC" is stored as "ABC".
            string newValue = value;
            if(Orientation != CharacterOrientation.co_Horizontal) {
               newValue = newValue.Replace("\r", "");
               newValue = newValue.Replace("\n", "");
            }
            stringValue = newValue; 
            // A one-character string switches MOTFCharReset off. Longer strings leave it as it
            // was, and ManageBrowsableProps hides the option for single characters anyway.
            if (stringValue.Length == 1) MOTFCharReset = false;
            // A text change flags both the path and the character orientation. Most other setters
            // here flag only the path.
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
            InvalidFlags |= ObjInvalidFlags.CHARORIENTATION_INVALID;
         }
      }

      /// <summary>
      /// Saved as a single byte under the "ReverseString" record.
      /// </summary>
      private bool reverseString = false;



      /// <summary>
      /// Shown as a Yes/No choice. There is no equality check, so assigning the current value still
      /// flags the path.
      /// </summary>
      [GlobalizedCategoryAttribute("CAT1,3206")]
      [ReadOnly(false),
      TypeConverterAttribute(typeof(BooleanYesNoConverter)),
      DisplayName("3935"),
      Description("3935"),
      Browsable(true) ]
      public bool ReverseString {
         get {
            return reverseString;
         }
         set {
            reverseString = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// Starts as an empty InstalledFont and is only ever replaced by an entry taken from the
      /// library's font collection, so it is not null here.
      /// </summary>
      InstalledFont selectedFont = new InstalledFont();
      [TypeConverterAttribute(typeof(InstalledFontAsPropertyConverter)),
      DisplayName("96"),
      GlobalizedCategoryAttribute("CAT1,3206"),
      Description("96"),
      Browsable(true) ,
      ReadOnly(false)]
      public string FaceName {
         get {
            return SelectedFont.Name;
         }
         set {
            // Searches LECLibrary.Instance.FontCollection by exact, case-sensitive name and keeps
            // the first match. A name with no match is ignored: the previous font stays and the
            // path is not flagged. The same happens when a saved FontName refers to a font that is
            // not installed.
            foreach(InstalledFont f in LECLibrary.Instance.FontCollection) {
               if (f.Name == value){
                  selectedFont = f;
                  InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
                  return;
               }
            }
         }     
      }

        /// <summary>
        /// Read-only from outside; the font can only be changed by name through FaceName.
        /// </summary>
        [Browsable(false)]
        public InstalledFont SelectedFont {
            get {
            return selectedFont;
        }
      }

      /// <summary>
      /// Starts at the enum's zero value; it is saved as an Int32 under "FontStyles".
      /// </summary>
      LECFontStyle fontStyles;
      /// <summary>
      /// The grid shows this only when the selected font is not a laser font (see IsWindowsFont in
      /// ManageBrowsableProps).
      /// </summary>
      [Description("715")]
      [TypeConverterAttribute(typeof(LECFontStyleConverter)),
      Editor(typeof(LECFontStyleEditor), typeof(UITypeEditor)),
      DisplayName("715"),
      GlobalizedCategoryAttribute("CAT1,3206"),
      Browsable(true),
      ReadOnly(false)]
      public LECFontStyle FontStyles {
         get {
            return fontStyles;
         }
         set {
            fontStyles = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// Defaults to MEDIUM. Like FontStyles, it is visible only for non-laser fonts and is saved
      /// as an Int32.
      /// </summary>
      CurveOptimize curveOptimization = CurveOptimize.MEDIUM;
      [TypeConverterAttribute(typeof(CurveOptimizeConverter)),
      GlobalizedCategoryAttribute("CAT1,3206"),
      DisplayName("693"),
      Description("693"),
      Browsable(true) ,
      ReadOnly(false)]
      public CurveOptimize CurveOptimization {
         get {
            return curveOptimization;
         }
         set {
            curveOptimization = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }



      /// <summary>
      /// Bit flags that hold the orientation, read and written through Orientation. The raw value
      /// is saved under "TextOrientation".
      /// </summary>
      TextConfig textMarkOrientation = TextConfig.FORWARD;
      /// <summary>
      /// Raw access to the flags. Its setter stores the value unchanged, with no LockAspectRatio
      /// change and no InvalidFlags update, unlike Orientation.
      /// </summary>
      [Browsable(false)]
      public TextConfig TextMarkOrientation {
         get {
            return textMarkOrientation;
         }
         set {
            textMarkOrientation = value;
         }
      }



      /// <summary>
      /// Character orientation
      ///</summary>
      [ReadOnly(false),
      GlobalizedCategoryAttribute("CAT1,3206"),
      DisplayName("1072"),
      Description("1072"),
      Browsable(true) ,
      TypeConverterAttribute(typeof(CharacterOrientationConverter))]
      public CharacterOrientation Orientation {
         // Decodes the flags into one of four orientations. HORIZONTAL takes priority over
         // VERTICAL when both are set.
         get {
            // Within horizontal, TOP_DOWN is tested before BOTTOM_UP. Example:
            // HORIZONTAL|BOTTOM_UP reads as ARC_TOP_OUT, and HORIZONTAL|TOP_DOWN|BOTTOM_UP reads
            // as ARC_TOP_IN.
            if((textMarkOrientation & TextConfig.HORIZONTAL) > 0)
               if((textMarkOrientation & TextConfig.TOP_DOWN) > 0)
                  return CharacterOrientation.ARC_TOP_IN;
               else if((textMarkOrientation & TextConfig.BOTTOM_UP) > 0)
                  return CharacterOrientation.ARC_TOP_OUT;
               else return CharacterOrientation.co_Horizontal;
            // Vertical is reported only when HORIZONTAL is clear. Flags with neither bit set read
            // as horizontal.
            if((textMarkOrientation & TextConfig.VERTICAL) > 0) return CharacterOrientation.co_Vertical;
            return CharacterOrientation.co_Horizontal;
         }
         set {
            CharacterOrientation newOrientation = value;
            // Every case rewrites the same five bits and clears RIGHT_TO_LEFT. Any other bits
            // already in textMarkOrientation are kept.
            switch(newOrientation) {
            case CharacterOrientation.co_Horizontal:
               textMarkOrientation |= TextConfig.HORIZONTAL;
               textMarkOrientation &= ~TextConfig.VERTICAL;
               textMarkOrientation &= ~TextConfig.RIGHT_TO_LEFT;
               textMarkOrientation &= ~TextConfig.BOTTOM_UP;
               textMarkOrientation &= ~TextConfig.TOP_DOWN;
               break;
            case CharacterOrientation.co_Vertical:
               textMarkOrientation &= ~TextConfig.HORIZONTAL;
               textMarkOrientation |= TextConfig.VERTICAL;
               textMarkOrientation &= ~TextConfig.RIGHT_TO_LEFT;
               textMarkOrientation &= ~TextConfig.BOTTOM_UP;
               textMarkOrientation &= ~TextConfig.TOP_DOWN;
               break;
            case CharacterOrientation.ARC_TOP_OUT:
               textMarkOrientation |= TextConfig.HORIZONTAL;
               textMarkOrientation &= ~TextConfig.VERTICAL;
               textMarkOrientation &= ~TextConfig.RIGHT_TO_LEFT;
               textMarkOrientation |= TextConfig.BOTTOM_UP;
               textMarkOrientation &= ~TextConfig.TOP_DOWN;
               // Both arc orientations force LockAspectRatio on. Switching back to horizontal or
               // vertical does not turn it off again.
               LockAspectRatio = true;
               break;

            case CharacterOrientation.ARC_TOP_IN:
               textMarkOrientation |= TextConfig.HORIZONTAL;
               textMarkOrientation &= ~TextConfig.VERTICAL;
               textMarkOrientation &= ~TextConfig.RIGHT_TO_LEFT;
               textMarkOrientation &= ~TextConfig.BOTTOM_UP;
               textMarkOrientation |= TextConfig.TOP_DOWN;
               LockAspectRatio = true;
               break;
            // Values outside the four known orientations fall back to the horizontal bit pattern.
            default:
               textMarkOrientation |= TextConfig.HORIZONTAL;
               textMarkOrientation &= ~TextConfig.VERTICAL;
               textMarkOrientation &= ~TextConfig.RIGHT_TO_LEFT;
               textMarkOrientation &= ~TextConfig.BOTTOM_UP;
               textMarkOrientation &= ~TextConfig.TOP_DOWN;
               break;
            }
            // The path is flagged for every assignment. StringValue is not filtered again here, so
            // line breaks entered while horizontal are still present after switching to an arc.
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// Defaults to BOTTOM; the grid shows it only for radial orientations.
      /// </summary>
      SimpleJustification radialJustify = SimpleJustification.BOTTOM;
      [TypeConverterAttribute(typeof(RadialJustifyConverter)),
      GlobalizedCategoryAttribute("CAT1,3206"),
      DisplayName("3203"),
      Description("3203"),
      Browsable(true) ,
      ReadOnly(false)]
      public SimpleJustification RadialJustify {
         get {
            return radialJustify;
         }
         set {
            radialJustify = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// Defaults to centred; the grid shows it only while the text contains a carriage return.
      /// </summary>
      SimpleJustification paragraphStyle = SimpleJustification.s_JustifyCenter;
      [TypeConverterAttribute(typeof(ParagraphJustifyConverter)),
      Editor(typeof(ParagraphJustifyEditor), typeof(UITypeEditor)),
      GlobalizedCategoryAttribute("CAT1,3206"),
      DisplayName("3203"),
      Description("3203"),
      Browsable(true) ,
      ReadOnly(false)]
      public SimpleJustification ParagraphStyle {
         get {
            return paragraphStyle;
         }
         set {
            paragraphStyle = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }
      
      private double radialStartAngle = 0;
      [GlobalizedCategoryAttribute("CAT1,3206"),
      TypeConverterAttribute(typeof(DoubleAngleConverter)),
      DisplayName("4123"),
      Description("4123"),
      Browsable(true) ,
      ReadOnly(false)]
      public double RadialStartAngle {
         get {
            return radialStartAngle;
         }
         set {
            // C# % keeps the sign of the left operand. So 370 becomes 10, -725 becomes -5 and 360
            // becomes 0. Values strictly between -360 and 360 are stored unchanged, and negative
            // angles stay negative.
            if (Math.Abs(value) >= 360d){
               value = value % 360d;
            }
            radialStartAngle = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;

         }
      }

      int lineLeading = 0;
      [ReadOnly(false),
      GlobalizedCategoryAttribute("CAT1,3206"),
      DisplayName("695"),
      Description("695"),
      Browsable(true)]
      public int LineLeading {
         get {
            return lineLeading;
         }
         set {
            // Values outside -2000..2000 are dropped silently: both the field and InvalidFlags
            // stay unchanged. ManageBrowsableProps adds the percent suffix to the grid label.
            if(value < -2000 || value > 2000) return;
            lineLeading = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      int charKerning = 0;
      [ReadOnly(false),
      GlobalizedCategoryAttribute("CAT2,4116"),
      DisplayName("694"),
      Description("694"),
      Browsable(true)]
      public int CharKerning {
         get {
            return charKerning;
         }
         set {
            // Uses the same -2000..2000 limit as LineLeading. The grid shows it only when the text
            // has more than one character.
            if(value < -2000 || value > 2000) return;
            charKerning = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      int widthGrowth = 0;
      [ReadOnly(false),
      GlobalizedCategoryAttribute("CAT2,4116"),
      DisplayName("1888"),
      Description("1888"),
      Browsable(true)]
      public int WidthGrowth {
         get {
            return widthGrowth;
         }
         set {
            // Uses the same -2000..2000 limit. The grid shows it only for radial orientations.
            if(value < -2000 || value > 2000) return;
            widthGrowth = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// The default, UInt16.MaxValue (65535), is also the largest value the setter accepts.
      /// ManageBrowsableProps always hides this property, but it is still saved and loaded.
      /// </summary>
      int widthConstraint = UInt16.MaxValue;   
      [GlobalizedCategoryAttribute("CAT1,3206"),
      TypeConverterAttribute(typeof(IntDimensionConverter)),
      DisplayName("3204"),
      Description("3204"),
      Browsable(true) ,
      ReadOnly(false)]
      public int WidthConstraint {
         get {
            return widthConstraint;
         }
         set {
            // Accepts 1..65535. Zero, negative and larger values leave the field unchanged.
            if(value < 1 || value > UInt16.MaxValue) return;
            widthConstraint = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      int heightConstraint = UInt16.MaxValue;   
      [GlobalizedCategoryAttribute("CAT1,3206"),
      TypeConverterAttribute(typeof(IntDimensionConverter)),
      DisplayName("3205"),
      Description("3205"),
      Browsable(true) ,
      ReadOnly(false)]
      public int HeightConstraint {
         get {
            return heightConstraint;
         }
         set {
            // Same 1..65535 limit as WidthConstraint. This property is also always hidden but
            // still saved.
            if(value < 1 || value > UInt16.MaxValue) return;
            heightConstraint = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }

      /// <summary>
      /// Notes field.
      ///</summary>
      [GlobalizedCategoryAttribute("CAT1,3206")]
      public override string Notes {
         // Notes are stored without touching InvalidFlags.
         get {
            return objNotes;
         }
         set {
            objNotes = value;
         }
      }

      /// <summary>
      /// Metrics measured from the outline. UpdateCharacterMetrics reassigns this field each time
      /// it runs.
      /// </summary>
      CharacterMetrics characterMetrics = new CharacterMetrics();
      [ReadOnly(false),
      TypeConverterAttribute(typeof(PointSizeConverter)),
      GlobalizedCategoryAttribute("CAT2,4116"),
      DisplayName("420"),
      Description("420"),
      Browsable(true), MergableProperty(true)]
      public float CharacterPointSize {
         get {
            // Point size is the sum of the ascender and descender heights measured from the
            // outline.
            return characterMetrics.AscenderHeight+characterMetrics.DescenderHeight;
         }
         set {
            // Requests of 100 or less are ignored.
            if(value <= 100) return;
            float curSize = characterMetrics.AscenderHeight+characterMetrics.DescenderHeight;
            // The request becomes a ratio over the current ascender plus descender sum and is sent
            // as a GRAPHIC_SCALE transform. Example: 150 + 50 = 200, a request of 300 gives a
            // ratio of 1.5. No field is written here, so the getter reports the new size only
            // after the metrics are recomputed from the transformed outline.
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_SCALE, ratio, false));
         }
      }

      [GlobalizedCategoryAttribute("CAT2,4116"),
      TypeConverterAttribute(typeof(FloatDimensionConverter)),
      DisplayName("1617"),
      Description("1617"),
      Browsable(true) ,
      ReadOnly(false),
      MergableProperty(true)]
      public float CharacterAscenderHeight {
         get { return characterMetrics.AscenderHeight; }
         // Any positive value is accepted. The ratio is taken from the ascender alone and sent in
         // the same GRAPHIC_SCALE request the point size setter uses. Example: an ascender of 40
         // set to 60 gives a ratio of 1.5.
         set {
            if(value <= 0) return;
            float curSize = characterMetrics.AscenderHeight;
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_SCALE, ratio, false));
         }
      }
      [ReadOnly(false), TypeConverterAttribute(typeof(FloatDimensionConverter)),
      MergableProperty(true),
      GlobalizedCategoryAttribute("CAT2,4116"),
      DisplayName("1618"),
      Description("1618"),
      Browsable(true)]
      public float CharacterDescenderHeight {
         get { return characterMetrics.DescenderHeight; }
         // Works like the ascender setter but takes its ratio from the descender. Example: a
         // descender of 10 set to 5 gives a ratio of 0.5.
         set {
            if(value <= 0) return;
            float curSize = characterMetrics.DescenderHeight;
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_SCALE, ratio, false));
         }
      }

      /// <summary>
      /// Defaults to the full 360. The setter accepts 0..360 and ignores anything else.
      /// </summary>
      private int arcConstraint = 360;
      [DisplayName("3253"),
      GlobalizedCategoryAttribute("CAT2,4119"),
      Description("3253"),
      Browsable(true) ,
      ReadOnly(false)]
      public int ArcConstraint {
         get {
            return arcConstraint;
         }
         set {
            if(value < 0 || value > 360) return;
            arcConstraint = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;

         }
      }

      [Browsable(true),
      GlobalizedCategoryAttribute("CAT2,4119"),
      TypeConverterAttribute(typeof(FloatDimensionConverter)),
      DisplayName("4120"),
      Description("4120"),
      ReadOnly(false)]
      public float StringAscenderRadius {
         get {
            return characterMetrics.AscenderRadius;
         }
         // Radius changes use GRAPHIC_RADIUS_SCALE rather than GRAPHIC_SCALE. The ratio comes from
         // the ascender radius alone.
         set {
            if(value <= 0) return;
            float curSize = characterMetrics.AscenderRadius;
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_RADIUS_SCALE, ratio, false));
         }
      }
      [Description("4122"),TypeConverterAttribute(typeof(FloatDimensionConverter)),
      DisplayName("4122"),
      GlobalizedCategoryAttribute("CAT2,4119"),
      Browsable(true) ,
      ReadOnly(false)]
      public float StringBaselineRadius {
         get {
            return  characterMetrics.BaselineRadius;
         }
         set {
            // Example: a baseline radius of 500 set to 250 sends a GRAPHIC_RADIUS_SCALE ratio of
            // 0.5. Zero and negative requests are ignored.
            if(value <= 0) return;
            float curSize = characterMetrics.BaselineRadius;
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_RADIUS_SCALE, ratio, false));
         }
      }
      [GlobalizedCategoryAttribute("CAT2,4119"),
      TypeConverterAttribute(typeof(FloatDimensionConverter)),
      DisplayName("4121"),
      Description("4121"),
      Browsable(true) ,
      ReadOnly(false)]
      public float StringDescenderRadius {
         get {
            return characterMetrics.DescenderRadius;
        
         }
         set {
            // Uses the same radius-scale approach, based on the current descender radius.
            if(value <= 0) return;
            float curSize = characterMetrics.DescenderRadius;
            float ratio = value/curSize;
            ApplyTransform(this, new LECTransformEventArgs(this, TransformMode.GRAPHIC_RADIUS_SCALE, ratio, false));
         }
      }

      public override StringSource NextStringSource {
         get {
            return nextStringSource;
         }
         // Like StringValue, a new string source flags both the path and the character
         // orientation.
         set {
            nextStringSource = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
            InvalidFlags |= ObjInvalidFlags.CHARORIENTATION_INVALID;
         }
      }
      
      
      
      /// <summary>
      /// The current horizontal justification
      ///</summary>
      [Editor(typeof(StringJustifyEditor), typeof(UITypeEditor))]
      public override Justification StringJustify {
         // A justification change flags only the path. The grid shows this property only for
         // horizontal text that is not a paragraph.
         get {
            return stringJustify;
         }
         set {
            stringJustify = value;
            InvalidFlags |= ObjInvalidFlags.PATH_INVALID;
         }
      }
      

      /// <summary>
      /// Hidden from the grid. It exposes the cached metrics object that the size and radius
      /// properties read.
      /// </summary>
      [Browsable(false)]
      public CharacterMetrics CharacterMetrics {
         get {
            return characterMetrics;
         }
      } 
      /// <summary>
      /// Adds one for each record PropertiesToBytes writes (fourteen), then passes the running
      /// total to the base. This count must stay in step with both PropertiesToBytes and
      /// PropertyFromBytes.
      /// </summary>
      protected override int NumProperties(int ACount) {
         //font properties
         ++(ACount);            //FontName
         ++(ACount);            //CurveOptimization
         ++(ACount);            //CharKerning
         ++(ACount);            //LineLeading
         ++(ACount);            //WidthConstraint
         ++(ACount);            //HeightConstraint
         ++(ACount);            //ArcConstraint
         ++(ACount);            //TextOrientation
         ++(ACount);            //RadialJustify
         ++(ACount);            //ParagraphStyle
         ++(ACount);            //RadialStartAngle
         ++(ACount);            //WidthGrowth
         ++(ACount);            //FontStyles
         ++(ACount);            //ReverseString
         return base.NumProperties(ACount);
      }
      /// <summary>
      /// Matches the record name exactly and decodes the value at dataOffset; names it does not
      /// recognise go to the base. Most values go through the public setters, so their range checks
      /// and path flagging apply while loading. A stored value that is out of range leaves the
      /// default in place.
      /// </summary>
      protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECCommonLib.LECPropertyHeader propRecord) {
         if (propRecord.propertyName.Equals("FontName")) {
            // FontName is UTF-16 text of propRecord.size bytes, matching the UnicodeEncoding used
            // when saving. A name missing from the installed fonts leaves the current font
            // selected.
            FaceName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("CurveOptimization")){
            CurveOptimization = (CurveOptimize)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("CharKerning")){
            CharKerning = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("LineLeading")){
            LineLeading = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("WidthConstraint")){
            WidthConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("HeightConstraint")){
            HeightConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("ArcConstraint")){
            ArcConstraint = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("TextOrientation")){
            // TextOrientation is written straight into the flags and bypasses the Orientation
            // setter. Loading an arc orientation therefore neither sets LockAspectRatio nor flags
            // the path.
            textMarkOrientation = (TextConfig)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("RadialJustify")){
            RadialJustify = (SimpleJustification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("ParagraphStyle")){
            ParagraphStyle = (SimpleJustification)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("RadialStartAngle")){
            // RadialStartAngle is read as an 8-byte double. The other numeric records are read as
            // 4-byte Int32 values, and the setter then wraps the angle into (-360, 360).
            RadialStartAngle = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("WidthGrowth")){
            WidthGrowth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("FontStyles")){
            FontStyles = (LECFontStyle)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else if (propRecord.propertyName.Equals("ReverseString")){
            // ReverseString is read as one byte; any nonzero byte gives true.
            ReverseString = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
            return LECResponse.LEC_OK;
         }
         else
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
      }
      /// <summary>
      /// Passes each value to objutils.GetPropertyHeaders, which receives the shared byte array,
      /// offsets and count by reference, and then lets the base add its own records. Integers and
      /// enums are written as 4-byte Int32, the angle as an 8-byte double and the flag as one byte,
      /// all in BitConverter's machine byte order.
      /// </summary>
      protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
         byte[] newArray;
         // The face name comes from SelectedFont and is encoded as UTF-16 without a preamble,
         // which is the form PropertyFromBytes decodes.
         newArray = new UnicodeEncoding().GetBytes(FaceName);
         objutils.GetPropertyHeaders(ref byteArray, "", "FontName", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes((Int32)CurveOptimization);
         objutils.GetPropertyHeaders(ref byteArray, "", "CurveOptimization", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(CharKerning);
         objutils.GetPropertyHeaders(ref byteArray, "", "CharKerning", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(LineLeading);
         objutils.GetPropertyHeaders(ref byteArray, "", "LineLeading", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(WidthConstraint);
         objutils.GetPropertyHeaders(ref byteArray, "", "WidthConstraint", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(HeightConstraint);
         objutils.GetPropertyHeaders(ref byteArray, "", "HeightConstraint", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(ArcConstraint);
         objutils.GetPropertyHeaders(ref byteArray, "", "ArcConstraint", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         // The raw flags are saved, not the decoded Orientation, so any bits beyond the five the
         // setter manages are kept in the saved data.
         newArray = BitConverter.GetBytes((Int32)textMarkOrientation);
         objutils.GetPropertyHeaders(ref byteArray, "", "TextOrientation", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes((Int32)RadialJustify);
         objutils.GetPropertyHeaders(ref byteArray, "", "RadialJustify", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes((Int32)ParagraphStyle);
         objutils.GetPropertyHeaders(ref byteArray, "", "ParagraphStyle", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(RadialStartAngle);
         objutils.GetPropertyHeaders(ref byteArray, "", "RadialStartAngle", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(WidthGrowth);
         objutils.GetPropertyHeaders(ref byteArray, "", "WidthGrowth", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes((Int32)FontStyles);
         objutils.GetPropertyHeaders(ref byteArray, "", "FontStyles", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         newArray = BitConverter.GetBytes(ReverseString);
         objutils.GetPropertyHeaders(ref byteArray, "", "ReverseString", ref newArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
         return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
      }



      /// <summary>
      /// Filter Properties to display in the property grid.
      ///</summary>
      /// <param name="e"> LECPropertyEventArgs</param>
      public override void ManageBrowsableProps(LECPropertyEventArgs e) {
         // Rebuilds the display names on every call by adding LECLibrary's unit suffixes (percent,
         // units, degrees, point size) to the localized labels, so the grid reflects the current
         // display units.
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("LineLeading", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING695) + LECLibrary.DisplayPercentString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharKerning", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING694) + LECLibrary.DisplayPercentString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthGrowth", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING1888) + LECLibrary.DisplayPercentString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthConstraint", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING3204) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("HeightConstraint", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING3205) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("ArcConstraint", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING3253) + LECLibrary.DisplayDegreesString, ref instanceProperties);
      
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterAscenderHeight", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING1617) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterDescenderHeight", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING1618) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterPointSize", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING420) + LECLibrary.DisplayPointSizeString, ref instanceProperties);
         
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("RadialStartAngle", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING4123) + LECLibrary.DisplayDegreesString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringAscenderRadius", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING4120) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringBaselineRadius", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING4122) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringDescenderRadius", LocStr.GetLocStr((UInt32)stringresources.LocStringIDs.IDS_STRING4121) + LECLibrary.DisplayUnitsString, ref instanceProperties);
         
         // Visibility follows the current state. Style and curve settings are shown for Windows
         // fonts, kerning for multi-character text, leading and paragraph style for text with a
         // carriage return, and arc settings for radial orientations. Example: horizontal "AB\rC"
         // shows ParagraphStyle and LineLeading but hides StringJustify and Orientation.
         bool isParagraph = IsParagraph();
         bool isRadial = IsRadial();
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FontStyles", IsWindowsFont(),ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CurveOptimization", IsWindowsFont(),ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharKerning", IsMultipleCharacters(), ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ParagraphStyle", isParagraph, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RadialJustify", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LineLeading", isParagraph, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringJustify", !isParagraph && Orientation == CharacterOrientation.co_Horizontal, ref instanceProperties);
         // The width and height constraints are always hidden here, although they are still
         // copied, saved and loaded.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthConstraint", false, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("HeightConstraint", false, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Orientation",!isParagraph, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterPointSize", true, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterAscenderHeight", true, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterDescenderHeight", true, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RadialStartAngle", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringAscenderRadius", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringBaselineRadius", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringDescenderRadius", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ArcConstraint", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthGrowth", isRadial, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotorSettingsProfile", false, ref instanceProperties);
         // MOTFCharReset is offered only when the parent job has MOTF enabled and the text has
         // more than one character. Its two dependent settings follow MOTFCharReset's current
         // value.
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharReset",ParentJob.MOTFEnabled && StringValue.Length > 1, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharacterSpacing",MOTFCharReset, ref instanceProperties);
         GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharResetJumpDelay",MOTFCharReset, ref instanceProperties);

         // Default objects hide the face name and the MOTF options, overriding the settings made
         // above, so this block has to run after them.
         if (IsDefault){
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FaceName", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharReset", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharacterSpacing", false, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFCharResetJumpDelay", false, ref instanceProperties);
         }
         // The base runs last, after every setting made in this override.
         base.ManageBrowsableProps(e);
      }

      /// <summary>
      /// A null matrix leaves everything unchanged. Otherwise the outline vectors are transformed
      /// first, and the bounding rectangle and metrics are then recomputed from the transformed
      /// OutlineList; that order matters because both read from it.
      /// </summary>
      internal override void TransformObjectOutline(ref WLMatrix transformMat) {
         if (transformMat == null) return;
         lecmath.TransformVectorList(transformMat, OutlineList);
         boundingRectangle = drawingutils.GetBoundingRectF(OutlineList);          
         UpdateCharacterMetrics();
      }

      /// <summary>
      /// Each previously cached selected-state guide pen is disposed before a clone of the current
      /// layer's pen replaces it. The cache therefore owns its pens, and repeated calls release the
      /// old ones.
      /// </summary>
      internal override void CacheDrawingPens() {
         Layer workingLayer = CurrentLayer;
         if (penCache.baselineSelectedPen != null) penCache.baselineSelectedPen.Dispose();
         penCache.baselineSelectedPen = (Pen)(workingLayer.GetBaselinePen(Layer.RadialPenTask.Selected).Clone());
         if (penCache.ascentSelectedPen != null) penCache.ascentSelectedPen.Dispose();
         penCache.ascentSelectedPen = (Pen) (workingLayer.GetAscentPen(Layer.RadialPenTask.Selected).Clone());
         if (penCache.descentSelectedPen != null) penCache.descentSelectedPen.Dispose();
         penCache.descentSelectedPen = (Pen) (workingLayer.GetDescentPen(Layer.RadialPenTask.Selected).Clone());
         base.CacheDrawingPens();
      }
      /// <summary>
      /// Chooses the pens for the three radius guides. Transform modes use the transform pen. With
      /// MarkOutline off, the disabled outline pen for the selected or unselected state is used.
      /// Otherwise group selection uses the separate baseline, ascent and descent pens, and every
      /// other case uses the plain unselected outline pen.
      /// </summary>
      private void GetRadiusDrawingPens(LECJob.SpecialDrawing drawMode, ref Pen baselinePen, ref Pen ascentPen, ref Pen descentPen) {
         Layer workingLayer = CurrentLayer;
         if (drawMode==LECJob.SpecialDrawing.TransformScale || drawMode==LECJob.SpecialDrawing.TransformOther) {
            baselinePen = penCache.transformPen;
            ascentPen = penCache.transformPen;
            descentPen = penCache.transformPen;
            return;
         }
         if (!MarkOutline) {
            if (drawMode==LECJob.SpecialDrawing.ScreenGroup || drawMode==LECJob.SpecialDrawing.ObjectGroup) {
               baselinePen = penCache.outlineSelectedDisabledPen;
               ascentPen = penCache.outlineSelectedDisabledPen;
               descentPen = penCache.outlineSelectedDisabledPen;
               return;
            }
            baselinePen = penCache.outlineUnselectedDisabledPen;
            ascentPen = penCache.outlineUnselectedDisabledPen;
            descentPen = penCache.outlineUnselectedDisabledPen;
            return;
         }
         if (drawMode==LECJob.SpecialDrawing.ScreenGroup || drawMode==LECJob.SpecialDrawing.ObjectGroup){
            baselinePen = penCache.baselineSelectedPen;
            ascentPen = penCache.ascentSelectedPen;
            descentPen = penCache.descentSelectedPen;
            return;
         }
         baselinePen = penCache.outlineUnselectedPen;
         ascentPen = penCache.outlineUnselectedPen;
         descentPen = penCache.outlineUnselectedPen;
      }
      
      internal override void DrawList(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle, 
         VectorlistType listType, float[] listToDraw, LECJob.SpecialDrawing drawMode) {
         // While a scale transform is being dragged, radial text draws no vector list at all;
         // every other case is passed to the base.
         if (IsRadial() && drawMode==LECJob.SpecialDrawing.TransformScale)
            return;
         base.DrawList(memGraphics, worldClipRectangle, worldClientRectangle, listType, listToDraw, drawMode);
      }

      /// <summary>
      /// Draws the radius guides of radial text by reading outlineList as triples of opcode, x and
      /// y. Each segment runs from the previous point, whatever its opcode, to the current point
      /// and is clipped to worldClipRectangle. MOVE points use the baseline pen, LINETO points the
      /// ascent pen and CURVETO points the descent pen.
      /// </summary>
      internal override void DrawRadius(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle, LECJob.SpecialDrawing drawMode) {
         if (!IsRadial()) return;
         // Orphan drawing skips the hit test. Every other mode returns early when the object
         // misses the clip rectangle.
         if (drawMode!=LECJob.SpecialDrawing.Orphan) {
            if (!HitTest(worldClipRectangle)) return;
         }
         Pen baselineDrawingPen = null;
         Pen ascentDrawingPen = null;
         Pen descentDrawingPen = null;
         GetRadiusDrawingPens(drawMode, ref baselineDrawingPen, ref ascentDrawingPen, ref descentDrawingPen);
         PointF4D LastVPoint = new PointF4D(0,0,0,0);
         WinLaseOpcodes opcode;
         Vector2DD clippedSeg = new Vector2DD();
         
         // Each opcode kind has its own first-seen flag, so the first MOVE, the first LINETO and
         // the first CURVETO only record a start point and draw nothing.
         bool testStart = true;
         bool baselineTestStart = true;
         bool bEndChar = true;

         // Opcodes other than the three handled below are skipped without moving the last point.
         for (int index=0;index<outlineList.Length;index+=3){
            opcode = (WinLaseOpcodes)(int)outlineList[index];
            switch (opcode) {
            case WinLaseOpcodes.MOVE:
               if(baselineTestStart) {
                  baselineTestStart = false;
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               } else {
                  if (drawingutils.LineClip(ref worldClipRectangle,new Vector2DD(LastVPoint.X, LastVPoint.Y,
                     outlineList[index+1],outlineList[index+2]),ref clippedSeg))
                     memGraphics.g.DrawLine(baselineDrawingPen, (float)clippedSeg.x0, (float)clippedSeg.y0, (float)clippedSeg.x1, (float)clippedSeg.y1);
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               }
               break;

            case WinLaseOpcodes.LINETO:
               if(testStart) {
                  testStart = false;
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               } else {
                  // During TransformScale, ascent and descent segments are not drawn, but the last
                  // point still advances; baseline MOVE segments are drawn in every mode.
                  if (drawMode!=LECJob.SpecialDrawing.TransformScale){
                     if (drawingutils.LineClip(ref worldClipRectangle,new Vector2DD(LastVPoint.X, LastVPoint.Y,
                        outlineList[index+1],outlineList[index+2]),ref clippedSeg))
                        memGraphics.g.DrawLine(ascentDrawingPen, (float)clippedSeg.x0, (float)clippedSeg.y0, (float)clippedSeg.x1, (float)clippedSeg.y1);
                  }
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               }
               break;

            case WinLaseOpcodes.CURVETO:
               if(bEndChar) {
                  bEndChar=false;
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               } else {
                  if (drawMode!=LECJob.SpecialDrawing.TransformScale){
                     if (drawingutils.LineClip(ref worldClipRectangle,new Vector2DD((double)LastVPoint.X, (double)LastVPoint.Y, (double)outlineList[index+1], (double)outlineList[index+2]),ref clippedSeg))
                        memGraphics.g.DrawLine(descentDrawingPen, (float)clippedSeg.x0, (float)clippedSeg.y0, (float)clippedSeg.x1, (float)clippedSeg.y1);
                  }
                  LastVPoint.X=outlineList[index+1]; LastVPoint.Y=outlineList[index+2]; LastVPoint.Z=0;
               }
               break;
            }
         }

     
      }

      /// <summary>
      /// Reports the native laser text ID for this object type.
      /// </summary>
      internal override void GetType(ref LECDefinitions.NativeObjID objType) {
         objType = LECDefinitions.NativeObjID.IDLASER_TEXT;
      }
      /// <summary>
      /// Returns a blank LECFont attached to parentJob; none of this object's values are copied.
      /// </summary>
      public override LECBase ShallowClone(LECJob parentJob) {
         return new LECFont(parentJob);
      }      
      /// <summary>
      /// Creates a new object in the same job and fills it through CopyAsDefault.
      /// </summary>
      public override LECBase CloneAsDefault() {
         LECBase clone = new LECFont(ParentJob);
         clone.CopyAsDefault(this);
         return clone;
      }
      public override void CopyAsDefault(LECBase obj) {
         // An argument that is not a LECFont is ignored, and the base copy is skipped as well.
         LECFont objIn  = obj as LECFont;
         if (objIn == null) return;
         // Values are copied through the public setters, so each one passes the same range checks
         // and flags the path. Orientation is copied as raw flags through TextMarkOrientation, and
         // the face name is not among the values copied here.
         ReverseString = objIn.ReverseString;
         FontStyles = objIn.FontStyles;
         CurveOptimization = objIn.CurveOptimization;
         TextMarkOrientation = objIn.TextMarkOrientation;
         RadialJustify = objIn.RadialJustify;
         ParagraphStyle = objIn.ParagraphStyle;
         LineLeading = objIn.LineLeading;
         CharKerning = objIn.CharKerning;
         WidthConstraint = objIn.WidthConstraint;
         HeightConstraint = objIn.HeightConstraint;
         RadialStartAngle = objIn.RadialStartAngle;
         WidthGrowth = objIn.WidthGrowth;
         ArcConstraint = objIn.ArcConstraint;
         
         base.CopyAsDefault(obj);
      }
      /// <summary>
      /// Returns false when no font is selected; otherwise it returns true for any font that is not
      /// a laser font.
      /// </summary>
      public bool IsWindowsFont() {
         if (selectedFont == null) return false;
         return !selectedFont.IsLaserFont;
      }
      /// <summary>
      /// Only a carriage return makes a paragraph. Example: "A\nB" is not a paragraph, but "A\r\nB"
      /// is.
      /// </summary>
      public  bool IsParagraph() {
         return stringValue.Contains("\r");
      }
      /// <summary>
      /// Used to decide whether CharKerning is shown; the empty string and single characters both
      /// return false.
      /// </summary>
      private bool IsMultipleCharacters() {
         return(stringValue.Length > 1);
      }
      /// <summary>
      /// Both arc orientations count as radial; horizontal and vertical do not.
      /// </summary>
      internal override bool IsRadial() {
         return (Orientation == CharacterOrientation.ARC_TOP_IN || Orientation == CharacterOrientation.ARC_TOP_OUT);
      }
      /// <summary>
      /// Builds a new matrix on every call, so callers may modify the result without affecting
      /// later calls.
      /// </summary>
      internal override WLMatrix LegacyMatrix() {
         WLMatrix result = new WLMatrix();
         result.SetMatrix(2,0,0,2,0,0);
         return result;
      }
      /// <summary>
      /// Replaces the cached metrics with a fresh measurement of the current outline. The size and
      /// radius getters depend on this being called after each outline change.
      /// </summary>
      internal override void UpdateCharacterMetrics() {
         characterMetrics = drawingutils.GetCharacterMetrics(OutlineList);
      }
      /// <summary>
      /// Rotation is always available for text, whatever its orientation.
      /// </summary>
      internal override bool CanShowRotation() {
         return true;
      }
      /// <summary>
      /// Object justification is offered only for horizontal text without a carriage return, the
      /// same rule that governs StringJustify in the grid.
      /// </summary>
      internal override bool CanShowObjectJustify() {
         switch(Orientation) {
         case CharacterOrientation.co_Horizontal:
            return !IsParagraph();
         default:
            return false;
         }
      }
      /// <summary>
      /// The aspect-ratio control is hidden for radial text, which the Orientation setter has
      /// already locked.
      /// </summary>
      internal override bool CanShowLockAspectRatio() {
         return (!IsRadial());
      }
      /// <summary>
      /// Corner string-scale handles become a radius scale for radial text. Example:
      /// LINE_STRING_SCALE_TOP_LEFT on ARC_TOP_IN text returns GRAPHIC_RADIUS_SCALE. Every other
      /// mode, and non-radial text, returns the mode unchanged.
      /// </summary>
      internal override TransformMode GetTransformMode(TransformMode currentMode) {
         TransformMode newMode = currentMode;
         switch (currentMode) {
         case TransformMode.LINE_STRING_SCALE_BOTTOM_LEFT:
         case TransformMode.LINE_STRING_SCALE_BOTTOM_RIGHT:
         case TransformMode.LINE_STRING_SCALE_TOP_LEFT:
         case TransformMode.LINE_STRING_SCALE_TOP_RIGHT:
            if (IsRadial()) return TransformMode.GRAPHIC_RADIUS_SCALE;
            break;
         }
         return currentMode;
      }
      internal override BoundingRectF GetMarkedBoundary() {
         // Radial text uses a clipping rectangle computed fresh from the outline. Other
         // orientations return the cached bounding rectangle kept by TransformObjectOutline.
         if (IsRadial()) {
            RectangleF clipRect = drawingutils.GetClippingRectF(OutlineList);
            return new BoundingRectF(clipRect);
         } else
            return BoundingRectangle;
      }
   }
}
