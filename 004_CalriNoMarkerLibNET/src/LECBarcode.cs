/*
 * Holds a barcode object built on LECString: the chosen symbology plus its settings for Code 39
 * and Code 128 encodings, Data Matrix, QR and PDF417 options, bar width and quiet zone. Nearly
 * every layout setter ORs objBuildPosts into InvalidFlags, and the range-checked setters drop
 * out-of-range values without error. Some setters keep related settings consistent: Code39C forces
 * a check character, and the Data Matrix ECC and aspect setters adjust each other. NumProperties,
 * PropertiesToBytes and PropertyFromBytes archive the settings as named headers and then hand over
 * to the base class. ManageBrowsableProps shows or hides grid properties according to CodeType and
 * IsDefault.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LegacyUtils;

namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// LECBarcode implements a barcode object.
	/// </summary>
	[DefaultProperty("StringValue")]
	public sealed class LECBarcode : LECString {

		// local members
		BarcodeType codeType = BarcodeType.DataMatrix;
		/// <summary>
		/// This field and the other enum fields without an initializer start at their enum's zero
		/// value, because C# gives enum fields that default.
		/// </summary>
		Code39Type code39Encoding;
		Code128Type code128Encoding;
		Code128Subset code128SubsetType;
		/// <summary>
		/// Field initializers assign these values directly and bypass the setters' range checks and
		/// cross-property rules, so the starting state is whatever is written here.
		/// </summary>
		QRCodeModel qrCodeModelType = QRCodeModel.Model2;
		QRCodeVersion qrCodeVersionType;
		MicroQRVersion microQRVersionType;
		/// <summary>
		/// Starts at Binary. ManageBrowsableProps only shows this property when CodeType is QRCode.
		/// </summary>
		QRCodeEncodeMode qrCodeEncodeModeType = QRCodeEncodeMode.Binary;
		QRCodeECC qrCodeECCType;
		DMECC dmECCType;
		DMDataInterchange dmInterchangeType;
		/// <summary>
		/// Starts at Auto, the same value the DMECCType setter resets it to when ECC200 is chosen.
		/// </summary>
		DMDataFormat dmDataFormatType = DMDataFormat.Auto;
		DMAspectRatio dmAspect;
		PDF417Compaction pdf417CompactionMode;
		/// <summary>
		/// Starts at 1, the lowest value the PDF417MaxRows setter accepts. PDF417MaxColumns below
		/// uses the same 1 to 100 range and the same starting value.
		/// </summary>
		int pdf417MaxRows = 1;
		int pdf417MaxColumns = 1;
		/// <summary>
		/// Starts at 0. The PDF417CorrectionOverhead setter accepts 0 to 100, so unlike rows and
		/// columns, zero is a valid stored value.
		/// </summary>
		int pdf417CorrectionOverhead;
		PDF417Security pdf417SecurityMode;
		/// <summary>
		/// Signed, starting at 0, the middle of the -99 to 99 range that the WidthReduction setter
		/// accepts.
		/// </summary>
		int widthReduction;
		/// <summary>
		/// Starts at 25, inside the 20 to 30 range that the NarrowToWide setter accepts.
		/// </summary>
		int narrowToWide = 25;
		/// <summary>
		/// Starts at 0, the lower end of the 0 to 50 range that QuietZone accepts.
		/// </summary>
		int quietZone;
		/// <summary>
		/// Besides its own setter, the Code39Encoding setter also writes this field: it forces it
		/// to true whenever Code39C is chosen.
		/// </summary>
		bool addCheckCharacter;
		int pdf417ModuleWidth = 25;
		int pdf417ModuleHeight = 76;
		/// <summary>
		/// Starts at 10, the upper end of the 1 to 10 range that PDF417AspectRatio accepts.
		/// </summary>
		int pdf417AspectRatio = 10;
		bool pdf417Truncated;

		// legacy items
		int borlandPreferences;
		/// <summary>
		/// The two fields here are only stored and archived by PropertiesToBytes. Their setters
		/// never touch InvalidFlags.
		/// </summary>
		[Browsable(false)]
		bool markRectangles;


		/// <summary>
		/// Constructor for LECBarcode.
		/// </summary>
		public LECBarcode(LECJob owner) : base(owner) { }


		/// <summary>
		/// Returns localized "Barcode".
		/// </summary>
		public override string GetTypeName() {
			// The type name is looked up in the localized string table by numeric id rather than
			// taken from a literal.
			return LocStr.GetLocStr(114);
		}


		/// <summary>
		/// Returns the image key.
		/// </summary>
		[Browsable(false)]
		public override string ImageKey {
			// One fixed key for every barcode, whatever CodeType holds.
			get { return "barcodeimage"; }
		}


		/// <summary>
		/// Gets or sets the object's Name.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		public override string ObjectName {
			get { return objName; }
			// Plain assignment. Unlike the layout setters, renaming leaves InvalidFlags untouched.
			set { objName = value; }
		}


		/// <summary>
		/// Gets or sets the object's Message data.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		public override string StringValue {
			get { return stringValue; }
			set {
				// An empty string is ignored and the previous message is kept, so this setter
				// cannot clear the message. Any other value, null included, passes this test
				// because null is not equal to String.Empty.
				if(value != String.Empty) {
					stringValue = value;
					// Message changes set objBuildPostChanges as well as objBuildPosts. Most
					// barcode layout setters below set objBuildPosts alone. The |= keeps any flags
					// that were already raised.
					InvalidFlags |= ObjInvalidFlags.objBuildPosts | ObjInvalidFlags.objBuildPostChanges;
				}
			}
		}


		/// <summary>
		/// Gets or sets the barcode symbology.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("3400"),
		Description("3400"),
		ReadOnly(false),
		Browsable(true),
		MergableProperty(false)]
		public BarcodeType CodeType {
			get { return codeType; }
			set {
				// Only the field changes here. Which properties the grid shows for the new
				// symbology is decided when ManageBrowsableProps runs, and LegacyMatrix also reads
				// CodeType.
				codeType = value;
				// Only objBuildPosts is raised for a symbology change, not objBuildPostChanges.
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets Next object's StringSource.
		/// </summary>
		public override StringSource NextStringSource {
			get { return nextStringSource; }
			set {
				// Like StringValue, a change of string source raises both objBuildPosts and
				// objBuildPostChanges, since it changes what text is encoded.
				nextStringSource = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts | ObjInvalidFlags.objBuildPostChanges;
			}
		}


		/// <summary>
		/// Gets or sets line justification.
		/// </summary>
		public override Justification StringJustify {
			get { return stringJustify; }
			set {
				stringJustify = value;
				// Justification counts as a layout change and raises only objBuildPosts.
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Code39 encoding.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2213"),
		Description("2213"),
		TypeConverter(typeof(Code39TypeConverter)),
		ReadOnly(false),
		Browsable(true)]
		public Code39Type Code39Encoding {
			get { return code39Encoding; }
			set {
				// The field is written first, so the Code39C test below sees the new value.
				code39Encoding = value;

				// Choosing Code39C writes addCheckCharacter directly instead of going through
				// AddCheckCharacter, so that setter's flag update is skipped; objBuildPosts is
				// still raised below. Choosing any other encoding leaves the check character
				// setting as it was.
				if(code39Encoding == Code39Type.Code39C) {
					// ManageBrowsableProps hides AddCheckCharacter while Code39C is selected, so
					// the grid offers no way to switch off the value forced here.
					addCheckCharacter = true;
				}

				// Raised for every encoding change, whether or not the check character was forced.
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Code128Type.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2213"),
		Description("2213"),
		TypeConverter(typeof(Code128TypeConverter)),
		ReadOnly(false),
		Browsable(true)]
		public Code128Type Code128Encoding {
			get { return code128Encoding; }
			set {
				// Plain store plus objBuildPosts. ManageBrowsableProps only shows this property
				// for CodeType Code128.
				code128Encoding = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Code128Subset one should use.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2231"),
		Description("2231"),
		TypeConverter(typeof(Code128SubsetConverter)),
		ReadOnly(false),
		Browsable(true)]
		public Code128Subset Code128SubsetType {
			get { return code128SubsetType; }
			set {
				// Shown in the grid only for CodeType Code128, alongside Code128Encoding.
				// Code128UCC hides both.
				code128SubsetType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the QR code model.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("1771"),
		Description("1771"),
		TypeConverter(typeof(QRCodeModelConverter)),
		ReadOnly(false),
		Browsable(true)]
		public QRCodeModel QRCodeModelType {
			get { return qrCodeModelType; }
			set {
				// The model also decides, in ManageBrowsableProps, whether QRCodeVersionType or
				// MicroQRVersionType is shown. Changing it here does not reset either version
				// value.
				qrCodeModelType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the QR code version.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("1725"),
		Description("1725"),
		TypeConverter(typeof(QRCodeVersionConverter)),
		ReadOnly(false),
		Browsable(true)]
		public QRCodeVersion QRCodeVersionType {
			get { return qrCodeVersionType; }
			set {
				// Only visible in the grid when the model is Model2. The value is kept and
				// archived whatever the model is.
				qrCodeVersionType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Micro QR code version.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("1725"),
		Description("1725"),
		TypeConverter(typeof(MicroQRVersionConverter)),
		ReadOnly(false),
		Browsable(true)]
		public MicroQRVersion MicroQRVersionType {
			get { return microQRVersionType; }
			set {
				// Only visible in the grid when the model is Micro. Like QRCodeVersionType, it is
				// always archived.
				microQRVersionType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Encoding mode of QRCode Symbol.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2216"),
		Description("2216"),
		TypeConverter(typeof(QRCodeEncodeModeConverter)),
		ReadOnly(false),
		Browsable(true)]
		public QRCodeEncodeMode QRCodeEncodeModeType {
			get { return qrCodeEncodeModeType; }
			set {
				qrCodeEncodeModeType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Error Correction Level.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("1772"),
		Description("1772"),
		TypeConverter(typeof(QRCodeECCConverter)),
		ReadOnly(false),
		Browsable(true)]
		public QRCodeECC QRCodeECCType {
			get { return qrCodeECCType; }
			set {
				// Shown only for CodeType QRCode. Data Matrix uses its own DMECCType instead.
				qrCodeECCType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the DM Error Correction Level.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("1725"),
		Description("1725"),
		TypeConverter(typeof(DMECCConverter)),
		ReadOnly(false),
		Browsable(true)]
		public DMECC DMECCType {
			get { return dmECCType; }
			set {
				dmECCType = value;
				// Any ECC other than ECC200 forces the aspect to Square through the DMAspect
				// setter. Square does not trigger DMAspect's own rule back into this setter, so
				// the chain stops after one call.
				if(dmECCType != DMECC.ECC200) {
					DMAspect = DMAspectRatio.Square;
				}
				else {
					// Choosing ECC200 resets the data format to Auto through its setter.
					// ManageBrowsableProps hides DMDataFormatType while ECC200 is set, so the grid
					// cannot change it again until the ECC changes.
					DMDataFormatType = DMDataFormat.Auto;
				}

				// Nested setter calls above may already have raised objBuildPosts. ORing it again
				// does no harm.
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the Interchange Mode of the barcode.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2216"),
		Description("2216"),
		TypeConverter(typeof(DMDataInterchangeConverter)),
		ReadOnly(false),
		Browsable(true)]
		public DMDataInterchange DMInterchangeType {
			get { return dmInterchangeType; }
			set {
				// Shown in the grid whenever CodeType is DataMatrix, whatever the ECC level.
				dmInterchangeType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the data format for Data Matrix symbols.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("2216"),
		Description("2216"),
		TypeConverter(typeof(DMDataFormatConverter)),
		ReadOnly(false),
		Browsable(true)]
		public DMDataFormat DMDataFormatType {
			get { return dmDataFormatType; }
			set {
				// This setter does not check the ECC level. PropertyFromBytes can therefore store
				// a non-Auto format even while ECC200 is selected.
				dmDataFormatType = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets square or rectangle aspect for Data Matrix symbols.
		/// </summary>
		[GlobalizedCategory("CAT1,212"),
		DisplayName("3027"),
		Description("3027"),
		TypeConverter(typeof(DMAspectRatioConverter)),
		ReadOnly(false),
		Browsable(true)]
		public DMAspectRatio DMAspect {
			get { return dmAspect; }
			set {
				// Example: with ECC not ECC200, setting a non-square aspect calls DMECCType =
				// ECC200. That takes the else branch and sets DMDataFormatType to Auto. The aspect
				// stays non-square, because choosing ECC200 does not reset it. Setting Square
				// changes nothing else.
				dmAspect = value;
				// Only a non-square aspect pulls the ECC to ECC200. Going back to Square leaves
				// the ECC as it is.
				if(dmAspect != DMAspectRatio.Square) {
					DMECCType = DMECC.ECC200;
				}
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the data compaction mode for PDF417 symbols.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT1,212"),
		DisplayName("1773"),
		Description("1773"),
		ReadOnly(false)]
		public PDF417Compaction PDF417CompactionMode {
			get { return pdf417CompactionMode; }
			set {
				// Like the other PDF417 properties, this one is marked non-browsable. The only
				// grid handling for it in ManageBrowsableProps is the IsDefault branch, which
				// hides it again.
				pdf417CompactionMode = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the maximum number of rows in the PDF417 symbol.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT1,212"),
		DisplayName("2217"),
		Description("2217"),
		ReadOnly(false)]
		public int PDF417MaxRows {
			get { return pdf417MaxRows; }
			set {
				// Values outside 1 to 100, such as 0 or 101, are dropped without error. The field
				// and InvalidFlags stay unchanged, and this also applies when PropertyFromBytes
				// loads a stored value.
				if(value >= 1 && value <= 100) {
					pdf417MaxRows = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the maximum number of columns in the PDF417 symbol.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT1,212"),
		DisplayName("2218"),
		Description("2218"),
		ReadOnly(false)]
		public int PDF417MaxColumns {
			get { return pdf417MaxColumns; }
			set {
				// Same 1 to 100 rule as PDF417MaxRows. For example, 150 leaves the current column
				// count in place.
				if(value >= 1 && value <= 100) {
					pdf417MaxColumns = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the amount to overrule the auto correction feature.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT1,212"),
		DisplayName("2211"),
		Description("2211"),
		ReadOnly(false)]
		public int PDF417CorrectionOverhead {
			get { return pdf417CorrectionOverhead; }
			set {
				// Accepts 0 to 100. An out-of-range value such as -1 keeps the previous overhead
				// and raises no flag.
				if(value >= 0 && value <= 100) {
					pdf417CorrectionOverhead = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the mode of enciphering the data prior to encoding.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT1,212"),
		DisplayName("1774"),
		Description("1774"),
		ReadOnly(false)]
		public PDF417Security PDF417SecurityMode {
			get { return pdf417SecurityMode; }
			set {
				// Stored without a range check, because an enum value is being set; the cast in
				// PropertyFromBytes accepts any int.
				pdf417SecurityMode = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the object's notes.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		public override string Notes {
			get { return objNotes; }
			// Plain assignment like ObjectName. Notes never mark the object invalid.
			set { objNotes = value; }
		}


		/// <summary>
		/// Gets or sets the width reduction.
		/// </summary>
		[GlobalizedCategory("CAT2,708"),
		DisplayName("710"),
		Description("710"),
		ReadOnly(false),
		Browsable(true)]
		public int WidthReduction {
			get { return widthReduction; }
			set {
				// Accepts -99 to 99. For example, -100 is ignored and the field keeps its value.
				// CopyAsDefault also goes through this check.
				if(value >= -99 && value <= 99) {
					widthReduction = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the narrow to wide ratio.
		/// </summary>
		[GlobalizedCategory("CAT2,708"),
		DisplayName("711"),
		Description("711"),
		ReadOnly(false),
		Browsable(true)]
		public int NarrowToWide {
			get { return narrowToWide; }
			set {
				// Only 20 to 30 is accepted. For example, 19 or 31 leaves the default 25
				// untouched.
				if(value >= 20 && value <= 30) {
					narrowToWide = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets quiet zone in dots.
		/// </summary>
		[GlobalizedCategory("CAT2,708"),
		DisplayName("712"),
		Description("712"),
		ReadOnly(false),
		Browsable(true)]
		public int QuietZone {
			get { return quietZone; }
			set {
				// Accepts 0 to 50 dots. Larger values are dropped, and the current quiet zone
				// stays.
				if(value >= 0 && value <= 50) {
					quietZone = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		///	Gets or sets whether a check character is added.
		/// </summary>
		[GlobalizedCategory("CAT2,708"),
		DisplayName("3886"),
		Description("3886"),
		TypeConverter(typeof(BooleanYesNoConverter)),
		ReadOnly(false),
		Browsable(true)]
		public bool AddCheckCharacter {
			get { return addCheckCharacter; }
			set {
				// This plain setter can switch the check character off even while Code39C is
				// selected. In that case only the grid hides it, and the Code39Encoding setter
				// turns it back on the next time Code39C is assigned.
				addCheckCharacter = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Gets or sets the width of the modules for PDF417 symbols.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT2,708"),
		DisplayName("3402"),
		Description("3402"),
		ReadOnly(false)]
		public int PDF417ModuleWidth {
			get { return pdf417ModuleWidth; }
			set {
				// Accepts 0 to 50. A value outside that range keeps the current width and raises
				// no flag.
				if(value >= 0 && value <= 50) {
					pdf417ModuleWidth = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the height of the modules for PDF417 symbols.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT2,708"),
		DisplayName("3403"),
		Description("3403"),
		ReadOnly(false)]
		public int PDF417ModuleHeight {
			get { return pdf417ModuleHeight; }
			set {
				// Same 0 to 50 rule as PDF417ModuleWidth. Out-of-range values, including ones read
				// by PropertyFromBytes, leave the field as it was.
				if(value >= 0 && value <= 50) {
					pdf417ModuleHeight = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets the aspect ratio for PDF417 symbols.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT2,708"),
		DisplayName("1775"),
		Description("1775"),
		ReadOnly(false)]
		public int PDF417AspectRatio {
			get { return pdf417AspectRatio; }
			set {
				// Accepts 1 to 10. For example, 0 or 11 is dropped and the current ratio stays.
				if(value >= 1 && value <= 10) {
					pdf417AspectRatio = value;
					InvalidFlags |= ObjInvalidFlags.objBuildPosts;
				}
			}
		}


		/// <summary>
		/// Gets or sets if the right most codewords should be cut off to yield a narrower symbol.
		/// </summary>
		[Browsable(false),
		GlobalizedCategory("CAT2,708"),
		DisplayName("1776"),
		Description("1776"),
		ReadOnly(false)]
		public bool PDF417Truncated {
			get { return pdf417Truncated; }
			set {
				// A stored flag only. Whether rows are cut is decided by whatever reads
				// PDF417Truncated.
				pdf417Truncated = value;
				InvalidFlags |= ObjInvalidFlags.objBuildPosts;
			}
		}


		/// <summary>
		/// Legacy compatibility.
		/// </summary>
		[Browsable(false)]
		public int BorlandPreferences {
			// Archived under the header name Preferences rather than BorlandPreferences. The
			// setter never changes InvalidFlags.
			get { return borlandPreferences; }
			set { borlandPreferences = value; }
		}


		/// <summary>
		/// Legacy compatibility.
		/// </summary>
		public bool MarkRectangles {
			// Unlike BorlandPreferences, this property has no Browsable(false) attribute; only its
			// backing field carries one.
			get { return markRectangles; }
			set { markRectangles = value; }
		}


		/// <summary>
		/// Counts number of properties we will archive.
		/// </summary>
		protected override int NumProperties(int ACount) {
			// This count must match the headers that PropertiesToBytes writes below. If a
			// property is added to one method and not the other, the header count and the written
			// data no longer agree.
			ACount++;	// CodeType
			// Each increment stands for one header that PropertiesToBytes writes. There are 28
			// here, counting the CodeType line above, and that matches the 28 GetPropertyHeaders
			// calls below.
			ACount++;	// WidthReduction
			ACount++;	// NarrowToWide
			ACount++;	// QuietZone
			ACount++;	// AddCheckCharacter
			ACount++;	// Code39Encoding
			ACount++;	// Code128Encoding
			ACount++;	// Code128SubsetType
			ACount++;	// DMInterchangeType
			ACount++;	// DMECCType
			ACount++;	// DMAspect
			ACount++;	// DMDataFormatType
			ACount++;	// QRCodeModelType
			ACount++;	// QRCodeEncodeModeType
			ACount++;	// QRCodeECCType
			ACount++;	// QRCodeVersionType
			ACount++;	// MicroQRVersionType
			ACount++;	// PDF417CorrectionOverhead
			ACount++;	// PDF417MaxRows
			ACount++;	// PDF417MaxColumns
			// The comments use the archived header names PDFModuleWidth and PDFModuleHeight, not
			// the property names PDF417ModuleWidth and PDF417ModuleHeight.
			ACount++;	// PDFModuleWidth
			ACount++;	// PDFModuleHeight
			ACount++;	// PDF417AspectRatio
			ACount++;	// PDF417Truncated
			ACount++;	// PDF417CompactionMode
			ACount++;	// PDF417SecurityMode
			// These two are written by PropertiesToBytes but not matched by name in
			// PropertyFromBytes here, so loading leaves them to the base implementation.
			ACount++;	// MarkRectangles
			ACount++;	// Preferences

			// The running count is passed down to the base implementation, and its result is what
			// the caller receives.
			return base.NumProperties(ACount);
		}


		/// <summary>
		/// Fills a LECBarcode from byteArray.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord) {
			// Each branch compares propertyName with String.Equals, an ordinal, case-sensitive
			// match, and returns on the first hit, so each call sets at most one property.
			if(propRecord.propertyName.Equals("CodeType")) {
				// Values go through the public setters, so range checks and cross-property rules
				// run during loading too. ToInt32 reads the 4 bytes at dataOffset in the machine's
				// byte order. The enum cast accepts any int, even one that names no member.
				CodeType = (BarcodeType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("WidthReduction")) {
				WidthReduction = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("NarrowToWide")) {
				NarrowToWide = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("QuietZone")) {
				QuietZone = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("AddCheckCharacter")) {
				// ToBoolean reads the single byte at dataOffset, and any nonzero byte counts as
				// true. This matches the one byte that BitConverter.GetBytes(bool) writes in
				// PropertiesToBytes.
				AddCheckCharacter = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("Code39Encoding")) {
				// Loading Code39C forces addCheckCharacter to true. PropertiesToBytes writes
				// Code39Encoding before AddCheckCharacter, so when headers are applied in written
				// order, the stored AddCheckCharacter value comes last and wins.
				Code39Encoding = (Code39Type)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("Code128Encoding")) {
				Code128Encoding = (Code128Type)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("Code128SubsetType")) {
				Code128SubsetType = (Code128Subset)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("DMInterchangeType")) {
				DMInterchangeType = (DMDataInterchange)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("DMDataFormatType")) {
				// A DMDataFormatType applied before DMECCType or a non-square DMAspect is reset to
				// Auto by those setters. In written order it follows both, so the stored format is
				// the final value.
				DMDataFormatType = (DMDataFormat)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("DMECCType")) {
				// Loading an ECC other than ECC200 forces the aspect to Square, and ECC200 resets
				// the format to Auto. PropertiesToBytes writes DMECCType, then DMAspect, then
				// DMDataFormatType, so in that order the later stored values replace those resets.
				DMECCType = (DMECC)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("DMAspect")) {
				// Loading a non-square aspect pulls the ECC to ECC200 even if the DMECCType header
				// said otherwise, because the aspect is applied after it in written order.
				DMAspect = (DMAspectRatio)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("QRCodeModelType")) {
				QRCodeModelType = (QRCodeModel)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("QRCodeEncodeModeType")) {
				QRCodeEncodeModeType = (QRCodeEncodeMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("QRCodeECCType")) {
				QRCodeECCType = (QRCodeECC)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("QRCodeVersionType")) {
				QRCodeVersionType = (QRCodeVersion)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("MicroQRVersionType")) {
				MicroQRVersionType = (MicroQRVersion)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417CorrectionOverhead")) {
				PDF417CorrectionOverhead = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417MaxRows")) {
				// An out-of-range stored value is silently ignored here. SER_SUCCESS is still
				// returned, and the current row count stays.
				PDF417MaxRows = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417MaxColumns")) {
				PDF417MaxColumns = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			// The key PDFModuleWidth differs from the property name and must match the string that
			// PropertiesToBytes writes exactly, because matching is by ordinal string comparison.
			if(propRecord.propertyName.Equals("PDFModuleWidth")) {
				PDF417ModuleWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			// Same naming rule as the width: the archived key is PDFModuleHeight, and values
			// outside 0 to 50 are dropped by the setter.
			if(propRecord.propertyName.Equals("PDFModuleHeight")) {
				PDF417ModuleHeight = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417AspectRatio")) {
				PDF417AspectRatio = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417Truncated")) {
				PDF417Truncated = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417CompactionMode")) {
				PDF417CompactionMode = (PDF417Compaction)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			if(propRecord.propertyName.Equals("PDF417SecurityMode")) {
				PDF417SecurityMode = (PDF417Security)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.SER_SUCCESS;
			}

			// Any name not matched above, MarkRectangles and Preferences included, goes to the
			// base class, which decides the response.
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}


		/// <summary>
		/// Fills a byteArray from a LECBarcode.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
			// Only the values counted in NumProperties are written, including the encoding, Data
			// Matrix, QR and PDF417 options that PropertyFromBytes loads.
			byte[] bytebuf = null;

			// Enums are widened to int so that each header carries 4 bytes, matching the ToInt32
			// reads in PropertyFromBytes.
			int tmp = (int)CodeType;
			bytebuf = BitConverter.GetBytes(tmp);
			// Every call passes an empty first string and offset 0. The jump table position,
			// properties position and count are passed by reference, so each call continues from
			// the positions that the previous call left.
			objutils.GetPropertyHeaders(ref byteArray, "", "CodeType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(WidthReduction);
			objutils.GetPropertyHeaders(ref byteArray, "", "WidthReduction", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(NarrowToWide);
			objutils.GetPropertyHeaders(ref byteArray, "", "NarrowToWide", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(QuietZone);
			objutils.GetPropertyHeaders(ref byteArray, "", "QuietZone", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Code39Encoding is written before AddCheckCharacter. This order matters on load,
			// because the Code39Encoding setter can force the check character on.
			bytebuf = BitConverter.GetBytes((int)Code39Encoding);
			objutils.GetPropertyHeaders(ref byteArray, "", "Code39Encoding", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// A bool becomes a single byte here, unlike the 4-byte int entries around it.
			bytebuf = BitConverter.GetBytes(AddCheckCharacter);
			objutils.GetPropertyHeaders(ref byteArray, "", "AddCheckCharacter", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// These two headers are archived with the barcode settings and counted in
			// NumProperties, even though the grid hides BorlandPreferences.
			bytebuf = BitConverter.GetBytes(MarkRectangles);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkRectangles", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(BorlandPreferences);
			// The property BorlandPreferences is archived under the shorter key Preferences, the
			// same name that NumProperties comments.
			objutils.GetPropertyHeaders(ref byteArray, "", "Preferences", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)Code128Encoding);
			objutils.GetPropertyHeaders(ref byteArray, "", "Code128Encoding", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)Code128SubsetType);
			objutils.GetPropertyHeaders(ref byteArray, "", "Code128SubsetType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)DMInterchangeType);
			objutils.GetPropertyHeaders(ref byteArray, "", "DMInterchangeType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The Data Matrix headers go out as ECC, aspect, then data format, so that on load the
			// later stored values override the setters' automatic resets.
			bytebuf = BitConverter.GetBytes((int)DMECCType);
			objutils.GetPropertyHeaders(ref byteArray, "", "DMECCType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)DMAspect);
			objutils.GetPropertyHeaders(ref byteArray, "", "DMAspect", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)DMDataFormatType);
			objutils.GetPropertyHeaders(ref byteArray, "", "DMDataFormatType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)QRCodeModelType);
			objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeModelType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)QRCodeEncodeModeType);
			objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeEncodeModeType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)QRCodeECCType);
			objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeECCType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)QRCodeVersionType);
			objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeVersionType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)MicroQRVersionType);
			objutils.GetPropertyHeaders(ref byteArray, "", "MicroQRVersionType", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417CorrectionOverhead);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417CorrectionOverhead", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417MaxRows);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417MaxRows", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417MaxColumns);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417MaxColumns", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417ModuleWidth);
			// Written under the key PDFModuleWidth. PropertyFromBytes matches that exact string,
			// and the next header uses PDFModuleHeight in the same way.
			objutils.GetPropertyHeaders(ref byteArray, "", "PDFModuleWidth", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417ModuleHeight);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDFModuleHeight", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes(PDF417AspectRatio);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417AspectRatio", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Another single-byte bool entry, read back with ToBoolean.
			bytebuf = BitConverter.GetBytes(PDF417Truncated);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417Truncated", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)PDF417CompactionMode);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417CompactionMode", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytebuf = BitConverter.GetBytes((int)PDF417SecurityMode);
			objutils.GetPropertyHeaders(ref byteArray, "", "PDF417SecurityMode", ref bytebuf, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The base class writes its own headers after these, using the positions and count
			// these calls have advanced.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}


		/// <summary>
		/// Gets called when a property grid is activated. Overridden to hide stuff not likely used for a barcode.
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e) {
			// Each listed symbology sets the same sixteen properties explicitly, so moving between
			// listed types leaves no visibility from the previous type among them. An unlisted
			// CodeType changes none of them here. The PDF417 properties are not touched by any
			// case.
			switch(CodeType) {
				case BarcodeType.Code39:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					// The WidthReduction caption changes with the symbology: SID.WidthReduction
					// for the linear codes, WidthReductionVertical for MaxiCode, and
					// WidthReductionModuleWidth for DataMatrix and QRCode.
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReduction), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					// The check character is offered only when the encoding is not Code39C. For
					// Code39C the Code39Encoding setter has already forced it on.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", (Code39Encoding != Code39Type.Code39C), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.Code93:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReduction), ref instanceProperties);
					// Code93 hides NarrowToWide and the check character option but keeps width
					// reduction and quiet zone.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.Code128:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReduction), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					// Plain Code128 is the only case that shows Code128Encoding and
					// Code128SubsetType.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", true, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.Code128UCC:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReduction), ref instanceProperties);
					// Unlike plain Code128, Code128UCC shows NarrowToWide and AddCheckCharacter
					// but hides both Code128 encoding options.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.Interleaved2of5:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReduction), ref instanceProperties);
					// Interleaved2of5 shows NarrowToWide like Code39 but hides the check character
					// option.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.MaxiCode:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReductionVertical), ref instanceProperties);
					// MaxiCode keeps only width reduction, under a different caption, and quiet
					// zone among the options this switch controls.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.DataMatrix:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReductionModuleWidth), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
					// The interchange mode and the ECC level are shown for every Data Matrix,
					// whatever the other settings are.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", true, ref instanceProperties);
					// The data format is offered only without ECC200. With ECC200 the DMECCType
					// setter has already reset it to Auto.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", !(DMECCType == DMECC.ECC200), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
					// The aspect is offered only with ECC200, which matches the setter rule that
					// any other ECC forces Square.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", (DMECCType == DMECC.ECC200), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
					break;
				case BarcodeType.QRCode:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(SID.WidthReductionModuleWidth), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", true, ref instanceProperties);
					// Example: Model2 shows QRCodeVersionType and hides MicroQRVersionType, and
					// Micro does the opposite. Any other model shows neither version property.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", (QRCodeModelType == QRCodeModel.Model2), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", (QRCodeModelType == QRCodeModel.Micro), ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
					// The encode mode and ECC level are shown for every QR model.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", true, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", true, ref instanceProperties);
					break;
				default:
					break;
			}

			// For the default object, the symbology and every encoding, Data Matrix, QR and PDF417
			// option are hidden. WidthReduction, NarrowToWide and QuietZone keep the visibility
			// that the switch set, and those are the three values CopyAsDefault copies.
			if(IsDefault) {
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CodeType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417CompactionMode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417MaxRows", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417MaxColumns", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417ModuleWidth", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417ModuleHeight", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417AspectRatio", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417CorrectionOverhead", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417SecurityMode", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417Truncated", false, ref instanceProperties);
			}
			// The base call comes last, so any visibility changes it makes are applied after the
			// ones above.
			base.ManageBrowsableProps(e);
		}


		/// <summary>
		/// Gets the object type.
		/// </summary>
		internal override void GetType(ref NativeObjID objType) {
			// Every barcode reports NativeObjID.Barcode, whatever its symbology.
			objType = NativeObjID.Barcode;
		}


		/// <summary>
		/// Returns a new LECBarcode with default values.
		/// </summary>
		public override LECBase ShallowClone(LECJob parentJob) {
			// No values are taken from this object. The new barcode carries only the field
			// initializers and constructor state, attached to parentJob.
			return new LECBarcode(parentJob);
		}


		/// <summary>
		/// Returns a new LECBarcode carrying this object's default settings.
		/// </summary>
		public override LECBase CloneAsDefault() {
			// The copy is attached to this object's ParentJob, not to a job passed in.
			LECBase newObject = new LECBarcode(ParentJob);
			// CopyAsDefault is called on the new object with this one as the source, so the
			// settings flow from here into the new barcode.
			newObject.CopyAsDefault(this);

			return newObject;
		}


		/// <summary>
		/// Copies the default settings of another LECBarcode into this one.
		/// </summary>
		public override void CopyAsDefault(LECBase obj) {
			// A null source or one that is not an LECBarcode returns at once, without copying
			// anything and without calling the base version.
			LECBarcode other = obj as LECBarcode;
			if(other == null) {
				return;
			}

			// Only these three barcode values are copied, and through their setters, so range
			// checks apply. Symbology, encodings and PDF417 settings keep their initial values,
			// for example CodeType stays DataMatrix.
			WidthReduction = other.WidthReduction;
			NarrowToWide = other.NarrowToWide;
			QuietZone = other.QuietZone;

			// Runs after the barcode values, so the base class copies its own settings last.
			base.CopyAsDefault(obj);
		}


		/// <summary>
		/// Legacy support function. Gets the LECBarcode's placement matrix.
		/// </summary>
		internal override WLMatrix LegacyMatrix() {
			WLMatrix m = new WLMatrix();
			// Every symbology listed gets the same arguments, with 8.0 in the first and fourth
			// positions and zeros elsewhere.
			switch(CodeType) {
				case BarcodeType.DataMatrix:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.QRCode:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.Code128UCC:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.MaxiCode:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.Interleaved2of5:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.Code128:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.Code93:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				case BarcodeType.Code39:
					m.SetMatrix(8.0, 0.0, 0.0, 8.0, 0.0, 0.0);
					break;
				default:
					// Any CodeType not listed gets 1.0 in those two positions instead of 8.0.
					m.SetMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
					break;
			}

			// A new matrix is built on each call, so callers never share one instance.
			return m;
		}
	}
}
