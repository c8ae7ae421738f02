/*
 * Models a barcode marking object: a string object with barcode settings that are shown in a
 * property grid and saved to and loaded from a byte stream of named properties. CodeType is the
 * hub of the class. The StringValue and CodeType setters check the text with
 * LECLibrary.Instance.ValidateBarcodeString before accepting it. NumProperties and
 * PropertiesToBytes write only the settings that belong to the current type, and
 * ManageBrowsableProps shows or hides grid entries to match it. Most setters OR OBJ_FLAG_DATA into
 * InvalidFlags, and setters that reject a value return without touching the flags.
 * PropertyFromBytes assigns through the public setters, so range limits and the DataMatrix rules
 * also apply when loading.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using System.CodeDom;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Diagnostics.Eventing.Reader;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Makes StringValue the entry a PropertyGrid selects first when an instance is shown.
	/// </summary>
	[DefaultProperty("StringValue")]
	public sealed class LECBarcode : LECString
	{
		/// <summary>
		/// Only passes the owning job to the base. Every barcode setting starts from the field
		/// initialisers at the end of the class, so a new object is a DataMatrix code with QR model
		/// 1 and automatic QR encode mode.
		/// </summary>
		public LECBarcode(LECJob owner) : base(owner)
		{}
		public override string GetTypeName()
		{
			// Returns the localised type name held at entry 114 of the string table.
			return LocalizedStrings.LocStr.GetLocStr(114);
		}

		/// <summary>
		/// Returns the constant key barcodeimage for every instance; Browsable(false) keeps it out
		/// of the property grid.
		/// </summary>
		[Browsable(false)]
		public override string ImageKey { get { return "barcodeimage"; } }

		/// <summary>
		/// Overridden to place the name under this class's grid category. Unlike the barcode
		/// settings, changing it sets no InvalidFlags bit.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		public override string ObjectName
		{
			get { return this.objName; }
			set { this.objName = value; }
		}
		
		[GlobalizedCategory("CAT1,212")]
		public override string StringValue
		{
			get { return this.stringValue; }
			set
			{
				// An empty string is ignored: the old text stays and no flags are set, so this
				// setter cannot clear the text.
				if(value != string.Empty)
				{
					string failureText = string.Empty;
					// The check uses the current code type, QR encode mode, Code39 encoding and
					// Code128 subset. When configuring a new object, set those before the text.
					// Code128Encoding is not part of the check.
					LECResponse retCode = LECLibrary.Instance.ValidateBarcodeString(CodeType, QRCodeEncodeModeType, Code39Encoding, Code128SubsetType, value, ref failureText);
					// On any response other than success, the user sees the library's failure text
					// and the stored string is unchanged; the caller gets no error back.
					if(retCode != LECResponse.LMP_SUCCESS)
					{
						// The caption is a fixed English string; only failureText comes from the
						// library.
						MessageBox.Show(failureText, "String error");
						return;
					}
					this.stringValue = value;
					// A text change marks both data and links as stale, while most other setters
					// here mark only data.
					this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
					this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_RESET_LINKS;
				}
			}

		}

		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[MergableProperty(false)]
		[DisplayName("3400")]
		[Description("3400")]
		public BarcodeType CodeType
		{
			get { return this.codeType; }
			// Before accepting a new type, any existing text is checked again under it. When
			// StringValue is empty the check is skipped, so any type can be chosen while there is
			// no text.
			set
			{
				//type change might make the current string invalid for the new type, check this
				if(StringValue.Length > 0)
				{
					string failureText = string.Empty;
					// Passes the incoming type together with the other settings as they are now.
					// On failure the message box is shown and the old type is kept.
					LECResponse retCode = LECLibrary.Instance.ValidateBarcodeString(value, QRCodeEncodeModeType, Code39Encoding, Code128SubsetType, StringValue, ref failureText);
					if(retCode != LECResponse.LMP_SUCCESS)
					{
						MessageBox.Show(failureText, "String incompatible with requested code type");
						return;
					}
				}
				// Only OBJ_FLAG_DATA is set here. Which type-specific entries are visible follows
				// from ManageBrowsableProps reading this value, not from this setter.
				this.codeType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		/// <summary>
		/// Changing the source of the next string flags both data and links, the same pair that the
		/// text setter sets.
		/// </summary>
		public override StringSource NextStringSource
		{
			get { return this.nextStringSource; }
			set
			{
				this.nextStringSource = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_RESET_LINKS;
			}
		}
		/// <summary>
		/// Supplies BarcodeJustifyEditor as the grid's UITypeEditor for justification. The setter
		/// writes the inherited stringJustify field and marks data stale.
		/// </summary>
		[Editor(typeof(BarcodeJustifyEditor), typeof(UITypeEditor))]
		public override Justification StringJustify
		{
			get{return stringJustify;}
			set
			{
				stringJustify = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT1,212")]
		[ReadOnly(false)]
		[Browsable(true)]
		[TypeConverter(typeof(Code39TypeConverter))]
		[DisplayName("2213")]
		[Description("2213")]
		public Code39Type Code39Encoding
		{
			get { return this.code39Encoding; }
			set
			{
				this.code39Encoding = value;
				// Choosing c39_FullASCII forces addCheckCharacter on by writing the field
				// directly, bypassing the AddCheckCharacter setter. For Code39,
				// ManageBrowsableProps then hides that entry, so it cannot be switched off in the
				// grid. Choosing another encoding later does not clear it.
				if(this.code39Encoding == Code39Type.c39_FullASCII)
				{ //automatically set the check charater for this type
					this.addCheckCharacter = true;
				}
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(Code128TypeConverter))]
		[DisplayName("2213")]
		[Description("2213")]
		public Code128Type Code128Encoding
		{
			get { return this.code128Encoding; }
			set
			{
				this.code128Encoding = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		/// <summary>
		/// The subset takes part in every string validation, but this setter does not check the
		/// existing text again; only the StringValue and CodeType setters do.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(Code128SubsetConverter))]
		[DisplayName("2231")]
		[Description("2231")]
		public Code128Subset Code128SubsetType
		{
			get { return this.code128SubsetType; }
			set
			{
				this.code128SubsetType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		/// <summary>
		/// The model decides which version entry ManageBrowsableProps shows: QRCodeVersionType for
		/// QR_MODEL_1 and MicroQRVersionType for qr_MicroQR. Both version values stay stored and
		/// are both saved for QRCode.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(QRCodeModelConverter))]
		[DisplayName("1771")]
		[Description("1771")]
		public QRCodeModel QRCodeModelType
		{
			get { return this.qrCodeModelType; }
			set
			{
				this.qrCodeModelType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		/// <summary>
		/// Kept separate from MicroQRVersionType, so switching the model leaves both version
		/// choices intact.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(QRCodeVersionConverter))]
		[DisplayName("1725")]
		[Description("1725")]
		public QRCodeVersion QRCodeVersionType
		{
			get { return this.qrCodeVersionType; }
			set
			{
				this.qrCodeVersionType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(MicroQRVersionConverter))]
		[DisplayName("1725")]
		[Description("1725")]
		public MicroQRVersion MicroQRVersionType
		{
			get { return this.microQRVersionType; }
			set
			{
				this.microQRVersionType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		/// <summary>
		/// Passed to every ValidateBarcodeString call, so it affects whether later text or type
		/// changes are accepted. Its initial value is QR_AUTO_SELECT.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(QRCodeEncodeModeConverter))]
		[DisplayName("2216")]
		[Description("2216")]
		public QRCodeEncodeMode QRCodeEncodeModeType
		{
			get { return this.qrCodeEncodeModeType; }
			set
			{
				this.qrCodeEncodeModeType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		/// <summary>
		/// Saved only for QRCode and shown in the grid only for that type.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(QRCodeECCConverter))]
		[DisplayName("1772")]
		[Description("1772")]
		public QRCodeECC QRCodeECCType
		{
			get { return this.qrCodeECCType; }
			set
			{
				this.qrCodeECCType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DMECCConverter))]
		[DisplayName("1725")]
		[Description("1725")]
		public DMECC DMECCType
		{
			get { return this.dmECCType; }
			set
			{
				this.dmECCType = value;
				//these are mutually exclusive, set the model type to none if the MOD bits are selected
				if(dmECCType == DMECC.MODBITS)
				{
					// Choosing MODBITS clears the data format but keeps any aspect ratio already
					// set.
					DMDataFormatType = DMDataFormat.UNSPECIFIED;
				}
				else
				{
					// Setting DMAspect to UNSPECIFIED does not call back into this setter, because
					// DMAspect forces MODBITS only for other values. That keeps these two setters
					// from recursing.
					DMAspect = DMAspectRatio.UNSPECIFIED;
				}
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DMDataInterchangeConverter))]
		[DisplayName("2216")]
		[Description("2216")]
		public DMDataInterchange DMInterchangeType
		{
			// Has no cross-property rule; saved and shown only for DataMatrix.
			get { return this.dmInterchangeType; }
			set
			{
				this.dmInterchangeType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		/// <summary>
		/// DMECCType clears this to UNSPECIFIED when MODBITS is chosen. Setting it directly does
		/// not change the ECC type, so the exclusivity is enforced only from the ECC and aspect
		/// side.
		/// </summary>
		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DMDataFormatConverter))]
		[DisplayName("2216")]
		[Description("2216")]
		public DMDataFormat DMDataFormatType
		{
			get { return this.dmDataFormatType; }
			set
			{
				this.dmDataFormatType = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT1,212")]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(DMAspectRatioConverter))]
		[DisplayName("3027")]
		[Description("3027")]
		public DMAspectRatio DMAspect
		{
			get { return this.dmAspect; }
			set
			{
				this.dmAspect = value;
				//these are mutually exclusive, set the ECC type to none if the aspect ratio is selected
				if(dmAspect != DMAspectRatio.UNSPECIFIED)
				{
					// Trace: setting DMAspect to a ratio stores it, then sets DMECCType to
					// MODBITS. That setter clears DMDataFormatType, takes its MODBITS branch and
					// leaves DMAspect alone, so the chain stops there. Setting UNSPECIFIED leaves
					// the ECC type as it is.
					DMECCType = DMECC.MODBITS;
				}
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		//Save for the future
		[GlobalizedCategory("CAT1,212")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("1773")]
		[Description("1773")]
		public PDF417Compaction PDF417CompactionMode
		{
			// Hidden from the grid by its attribute and not part of the stream this class writes,
			// though PropertyFromBytes accepts it.
			get { return this.pdf417CompactionMode; }
			set
			{
				this.pdf417CompactionMode = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("2217")]
		[Description("2217")]
		public int PDF417MaxRows
		{
			get { return this.pdf417MaxRows; }
			set
			{
				// Values outside 1 to 100 are dropped without notice, leaving the previous value
				// and the flags untouched. For example, 0 or 101 keeps the current row count.
				if(value < 1 || value > 100)
				{//some reasonable range
					return;
				}
				this.pdf417MaxRows = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("2218")]
		[Description("2218")]
		public int PDF417MaxColumns
		{
			get { return this.pdf417MaxColumns; }
			set
			{
				// Same 1 to 100 window as the row limit; a rejected value returns before any flag
				// is set.
				if(value < 1 || value > 100)
				{//some reasonable range
					return;
				}
				this.pdf417MaxColumns = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("2211")]
		[Description("2211")]
		public int PDF417CorrectionOverhead
		{
			get { return this.pdf417CorrectionOverhead; }
			set
			{
				// Accepts 0 to 100, so unlike the row and column limits, zero is allowed here.
				if(value < 0 || value > 100)
				{//some reasonable range
					return;
				}
				this.pdf417CorrectionOverhead = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT1,212")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("1774")]
		[Description("1774")]
		public PDF417Security PDF417SecurityMode
		{
			get { return this.pdf417SecurityMode; }
			set
			{
				// No range check: any PDF417Security value, including a number cast from the
				// stream, is stored.
				this.pdf417SecurityMode = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT1,212")]
		public override string Notes
		{
			// Like ObjectName, editing notes sets no invalid flag, so it does not mark the barcode
			// data stale.
			get{return this.objNotes;}
			set{this.objNotes = value;}
		}

		//MarkWeb/Navigator properties
		[GlobalizedCategory("CAT2,708")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("710")]
		[Description("710")]
		public int WidthReduction
		{
			get{ return this.widthReduction;}
			set
			{
				// The window is symmetric, -99 to 99. A value such as 100 or -100 is ignored and
				// the setter returns without flagging. The grid label of this entry is replaced
				// per code type in ManageBrowsableProps.
				if(value < -99 || value > 99)
				{
					return; //out of reasonable limits
				}
				this.widthReduction = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT2,708")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("711")]
		[Description("711")]
		public int NarrowToWide
		{
			get{ return this.narrowToWide;}
			set
			{
				// Accepted only from 20 to 30, with 25 as the initial value. ManageBrowsableProps
				// shows it only for Code39, HDIN_128 and Code25i.
				if(value < 20 || value > 30)
				{
					return; //out of reasonable limits
				}
				this.narrowToWide = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT2,708")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("712")]
		[Description("712")]
		public int QuietZone
		{
			get{ return this.quietZone;}
			set
			{
				// Accepts 0 to 50; it is shown for every code type that ManageBrowsableProps
				// handles.
				if(value < 0 || value > 50)
				{
					return; //out of reasonable limits
				}
				this.quietZone = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT2,708")]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3886")]
		[Description("3886")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		public bool AddCheckCharacter
		{
			get{ return this.addCheckCharacter;}
			set
			{
				// Visible only for HDIN_128, and for Code39 when the encoding is not
				// c39_FullASCII. Code39Encoding can also set the backing field to true without
				// going through here.
				this.addCheckCharacter = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}

		[GlobalizedCategory("CAT2,708")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3402")]
		[Description("3402")]
		public int PDF417ModuleWidth
		{
			get{ return this.pdf417ModuleWidth;}
			set
			{
				// Accepts 0 to 50, the same window as PDF417ModuleHeight.
				if(value < 0 || value > 50)
				{
					return; //out of reasonable limits
				}
				this.pdf417ModuleWidth = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT2,708")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("3403")]
		[Description("3403")]
		public int PDF417ModuleHeight
		{
			get{ return this.pdf417ModuleHeight;}
			set
			{
				// Accepts 0 to 50. The initial field value 76 is set directly, not through this
				// check.
				if(value < 0 || value > 50)
				{
					return; //out of reasonable limits
				}
				this.pdf417ModuleHeight = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT2,708")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("1775")]
		[Description("1775")]
		public int PDF417AspectRatio
		{
			get{ return this.pdf417AspectRatio;}
			set
			{
				// Accepts 1 to 10; the initial value 10 is the top of that range.
				if(value < 1 || value > 10)
				{
					return; //out of reasonable limits
				}
				this.pdf417AspectRatio = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		[GlobalizedCategory("CAT2,708")]
		[Browsable(false)]
		[ReadOnly(false)]
		[DisplayName("1776")]
		[Description("1776")]
		public bool PDF417Truncated
		{
			get{ return this.pdf417Truncated;}
			set
			{
				this.pdf417Truncated = value;
				this.InvalidFlags |= ObjInvalidFlags.OBJ_FLAG_DATA;
			}
		}
		/// <summary>
		/// Adds this class's property count to the running total from any subclass and hands it on
		/// to the base, so the final figure covers the whole chain. It must match the records
		/// PropertiesToBytes writes, type for type: five always, plus one for Code39, two for
		/// Code128, four for DataMatrix and five for QRCode. For example, a QRCode object adds 10
		/// and a Code93 object adds 5.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			ACount++; //CodeType
			ACount++; //WidthReduction
			ACount++; //NarrowToWide
			ACount++; //QuietZone
			ACount++; //AddCheckCharacter
			if(this.CodeType == BarcodeType.Code39)
			{ //Code39Encoding
				ACount++;
			}
			if(this.CodeType == BarcodeType.Code128)
			{ //Code128Encoding
				ACount++;
				ACount++; //code128SubsetType
			}
			if(this.CodeType == BarcodeType.DataMatrix)
			{ //4 DataMatrix properties
				ACount++; //DMInterchangeType
				ACount++; //DMDataFormatType
				ACount++; //DMECCType
				ACount++; //DMAspect
			}
			if(this.CodeType == BarcodeType.QRCode)
			{ //5 QRCode properties
				ACount++; //QRCodeModelType
				ACount++; //QRCodeEncodeModeType
				ACount++; //QRCodeECCType
				ACount++; //QRCodeVersionType
				ACount++; //MicroQRCodeVersionType
			}
			return base.NumProperties(ACount);
		}
		/// <summary>
		/// Dispatches on the record's name with case-sensitive string equality and reads the value
		/// at dataOffset with BitConverter: four bytes for ints and enums, one for bools, in the
		/// machine's byte order. The value goes through the public setter, so an out-of-range
		/// number or an incompatible CodeType is dropped while the method still returns
		/// LMP_SUCCESS. Names not handled here fall through to the base.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if(propRecord.propertyName.Equals("CodeType"))
			{
				// Assigning CodeType runs its string check. If text is already loaded and does not
				// fit the stored type, a message box appears during loading and the type stays as
				// it was.
				CodeType = (BarcodeType)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("WidthReduction"))
			{
				WidthReduction = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("NarrowToWide"))
			{
				NarrowToWide = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("QuietZone"))
			{
				QuietZone = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("AddCheckCharacter"))
			{
				AddCheckCharacter = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("Code39Encoding"))
			{
				// The int is cast straight to the enum; the cast does not check the number against
				// the enum's defined members.
				Code39Encoding = (Code39Type)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("Code128Encoding"))
			{
				Code128Encoding = (Code128Type)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("Code128SubsetType"))
			{
				Code128SubsetType = (Code128Subset)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("DMInterchangeType"))
			{
				DMInterchangeType = (DMDataInterchange)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("DMDataFormatType"))
			{
				DMDataFormatType = (DMDataFormat)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("DMECCType"))
			{
				// The DataMatrix setters reset each other, so records must be applied in the order
				// PropertiesToBytes writes them (format, ECC, aspect) for a saved combination to
				// come back unchanged. A non-MODBITS ECC read here clears DMAspect, and a later
				// non-UNSPECIFIED aspect forces MODBITS again.
				DMECCType = (DMECC)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("DMAspect"))
			{
				DMAspect = (DMAspectRatio)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("QRCodeModelType"))
			{
				QRCodeModelType = (QRCodeModel)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("QRCodeEncodeModeType"))
			{
				QRCodeEncodeModeType = (QRCodeEncodeMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("QRCodeECCType"))
			{
				QRCodeECCType = (QRCodeECC)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("QRCodeVersionType"))
			{
				QRCodeVersionType = (QRCodeVersion)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("MicroQRVersionType"))
			{
				MicroQRVersionType = (MicroQRVersion)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417CorrectionOverhead"))
			{
				PDF417CorrectionOverhead = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417MaxRows"))
			{
				PDF417MaxRows = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417MaxColumns"))
			{
				PDF417MaxColumns = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDFModuleWidth"))
			{
				PDF417ModuleWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDFModuleHeight"))
			{
				PDF417ModuleHeight = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417AspectRatio"))
			{
				PDF417AspectRatio = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417Truncated"))
			{
				PDF417Truncated = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417CompactionMode"))
			{
				PDF417CompactionMode = (PDF417Compaction)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			if(propRecord.propertyName.Equals("PDF417SecurityMode"))
			{
				PDF417SecurityMode = (PDF417Security)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LMP_SUCCESS;
			}
			return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}
		/// <summary>
		/// Converts each value with BitConverter.GetBytes and hands it to
		/// objutils.GetPropertyHeaders under its property name, passing the shared jump-table
		/// offset, properties offset and count by reference to every call. The base class's
		/// properties are written last. Which records are written depends on CodeType exactly as in
		/// NumProperties, and the names must be the ones PropertyFromBytes compares against.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] data = null;

			// Enums are cast to int first, so each takes four bytes, matching the ToInt32 reads on
			// load.
			data = BitConverter.GetBytes((int)CodeType);
			objutils.GetPropertyHeaders(ref byteArray, "", "CodeType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			data = BitConverter.GetBytes(WidthReduction);
			objutils.GetPropertyHeaders(ref byteArray, "", "WidthReduction", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			data = BitConverter.GetBytes(NarrowToWide);
			objutils.GetPropertyHeaders(ref byteArray, "", "NarrowToWide", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			data = BitConverter.GetBytes(QuietZone);
			objutils.GetPropertyHeaders(ref byteArray, "", "QuietZone", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// A bool converts to a single byte, read back with ToBoolean.
			data = BitConverter.GetBytes(AddCheckCharacter);
			objutils.GetPropertyHeaders(ref byteArray, "", "AddCheckCharacter", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Settings of code types other than the current one are not written. After a save and
			// load they hold whatever values the loading object started with.
			if(this.CodeType == BarcodeType.Code39)
			{ //Code39Encoding
				data = BitConverter.GetBytes((int)Code39Encoding);
				objutils.GetPropertyHeaders(ref byteArray, "", "Code39Encoding", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}
			if(this.CodeType == BarcodeType.Code128)
			{ //Code128Encoding
				data = BitConverter.GetBytes((int)Code128Encoding);
				objutils.GetPropertyHeaders(ref byteArray, "", "Code128Encoding", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)Code128SubsetType);
				objutils.GetPropertyHeaders(ref byteArray, "", "Code128SubsetType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}
			if(this.CodeType == BarcodeType.DataMatrix)
			{
				data = BitConverter.GetBytes((int)DMInterchangeType);
				objutils.GetPropertyHeaders(ref byteArray, "", "DMInterchangeType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);				
				data = BitConverter.GetBytes((int)DMDataFormatType);
				objutils.GetPropertyHeaders(ref byteArray, "", "DMDataFormatType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);				
				data = BitConverter.GetBytes((int)DMECCType);
				objutils.GetPropertyHeaders(ref byteArray, "", "DMECCType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)DMAspect);
				objutils.GetPropertyHeaders(ref byteArray, "", "DMAspect", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}
			if(this.CodeType == BarcodeType.QRCode)
			{ //5 QRCode properties
				data = BitConverter.GetBytes((int)QRCodeModelType);
				objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeModelType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)QRCodeEncodeModeType);
				objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeEncodeModeType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)QRCodeECCType);
				objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeECCType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)QRCodeVersionType);
				objutils.GetPropertyHeaders(ref byteArray, "", "QRCodeVersionType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
				data = BitConverter.GetBytes((int)MicroQRVersionType);
				objutils.GetPropertyHeaders(ref byteArray, "", "MicroQRVersionType", ref data, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		/// <summary>
		/// Sets grid visibility in base.instanceProperties for the current CodeType, then lets the
		/// base adjust its own entries. Each case sets the same list of shared and type-specific
		/// entries explicitly, so nothing from a previous type stays visible. A CodeType not listed
		/// in the switch changes nothing and keeps the earlier visibility. The PDF417 entries are
		/// not touched by the switch.
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{ //need to handle this here based on the code type since the user can change the type
			switch(this.CodeType)
			{
				case BarcodeType.Code39:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					// The WidthReduction label is chosen per type: string 710 for Code39, Code93,
					// Code128, HDIN_128 and Code25i, 810 for ITF_14, and 1796 for DataMatrix and
					// QRCode.
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(710), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					// Hidden when FullASCII is selected, because Code39Encoding has already forced
					// the check character on.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", !(code39Encoding == Code39Type.c39_FullASCII), ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
					break;
				case BarcodeType.Code93:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(710), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
				break;
				case BarcodeType.Code128:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(710), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
					break;
				case BarcodeType.HDIN_128:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(710), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", true, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
					break;
				case BarcodeType.Code25i:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(710), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
					break;
				case BarcodeType.ITF_14:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(810), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
				break;
				case BarcodeType.DataMatrix:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(1796), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", DMECCType != DMECC.MODBITS, ref base.instanceProperties);//mutually exclusive so hide based on other prop value
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", DMECCType == DMECC.MODBITS, ref base.instanceProperties); //mutually exclusive so hide based on other prop value
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
				break;
				case BarcodeType.QRCode:
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("WidthReduction", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyDisplayName("WidthReduction", LocStr.GetLocStr(1796), ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NarrowToWide", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QuietZone", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);

					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", true, ref base.instanceProperties);
					// Only one version entry is visible at a time, picked by the model. A model
					// that is neither QR_MODEL_1 nor qr_MicroQR shows neither version entry.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", this.QRCodeModelType == QRCodeModel.QR_MODEL_1, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", this.QRCodeModelType == QRCodeModel.qr_MicroQR, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", true, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", true, ref base.instanceProperties);
					break;
			}
							
			// Runs after the switch, so for the default object it overrides whatever the case just
			// enabled. WidthReduction, NarrowToWide and QuietZone stay as the switch left them;
			// these are the three settings CopyAsDefault copies.
			if(IsDefault)
			{//mask some barcode specific properties
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CodeType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AddCheckCharacter", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code39Encoding", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128Encoding", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Code128SubsetType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeModelType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeVersionType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MicroQRVersionType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMInterchangeType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMDataFormatType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeEncodeModeType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417CompactionMode", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMAspect", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417MaxRows", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417MaxColumns", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417ModuleWidth", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417ModuleHeight", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417AspectRatio", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("DMECCType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("QRCodeECCType", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417CorrectionOverhead", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417SecurityMode", false, ref base.instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PDF417Truncated", false , ref base.instanceProperties);
			}
			// The base runs last and may adjust entries further.
			base.ManageBrowsableProps (e);
		}
		internal override void GetType(ref NativeObjID objType)
		{
			// Reports the native object type through the ref parameter; the value is the same for
			// every code type.
			objType = NativeObjID.LEC_OT_BARCODE;
		}
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Returns a fresh barcode attached to parentJob with every setting at its initial
			// value; nothing is copied from this instance.
			return new LECBarcode(parentJob);
		}

		public override LECBase CloneAsDefault()
		{
			// Creates the new object in this object's job, then copies the default-relevant
			// settings into it from this instance.
			LECBase retObj = new LECBarcode(this.ParentJob);
			retObj.CopyAsDefault(this);
			return retObj;
		}
		/// <summary>
		/// Copies only WidthReduction, NarrowToWide and QuietZone, then the base class's share.
		/// Values go through the setters, so the same range checks apply. Anything other than a
		/// LECBarcode returns at once without calling the base, so nothing at all is copied.
		/// </summary>
		public override void CopyAsDefault(LECBase obj)
		{
			LECBarcode objAsBarcode = obj as LECBarcode;
			if(objAsBarcode == null)
			{
				return;
			}// Copy the specific properties 
			this.WidthReduction = objAsBarcode.WidthReduction;
			this.NarrowToWide = objAsBarcode.NarrowToWide;
			this.QuietZone = objAsBarcode.QuietZone;
			//Copy StringImpl subclass props
			base.CopyAsDefault(obj);
		}

		internal override WLMatrix LegacyMatrix()
		{
			WLMatrix mat = new WLMatrix();
			// Every code type listed returns the same values 8,0,0,8,0,0. Any other CodeType value
			// falls to 1,0,0,1,0,0.
			switch(CodeType)
			{
				case CalriNo.LECDefinitions.BarcodeType.Code39:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.Code93:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.Code128:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.HDIN_128:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.Code25i:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.ITF_14:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.DataMatrix:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				case CalriNo.LECDefinitions.BarcodeType.QRCode:
					mat.SetMatrix(8, 0, 0, 8, 0, 0);
					break;
				default://MW1
					mat.SetMatrix(1,0,0,1,0,0);
					break;
			}
			return mat;
		}

		/// <summary>
		/// Because the object starts as DataMatrix, NumProperties and PropertiesToBytes include the
		/// four DataMatrix settings until the type changes.
		/// </summary>
		private BarcodeType codeType = BarcodeType.DataMatrix;
		private Code39Type code39Encoding;
		private Code128Type code128Encoding;
		private Code128Subset code128SubsetType;

		/// <summary>
		/// QR_MODEL_1 makes QRCodeVersionType the visible version entry once the type becomes
		/// QRCode.
		/// </summary>
		private QRCodeModel qrCodeModelType = QRCodeModel.QR_MODEL_1;
		private QRCodeVersion qrCodeVersionType;
		private MicroQRVersion microQRVersionType;
		private QRCodeEncodeMode qrCodeEncodeModeType = QRCodeEncodeMode.QR_AUTO_SELECT;
		private QRCodeECC qrCodeECCType;

		private DMECC dmECCType;
		private DMDataInterchange dmInterchangeType;
		/// <summary>
		/// Explicitly UNSPECIFIED, the same value the MODBITS branch of DMECCType resets it to.
		/// </summary>
		private DMDataFormat dmDataFormatType = DMDataFormat.UNSPECIFIED;
		private DMAspectRatio dmAspect;

		/// <summary>
		/// Both start at 1, the lowest value their setters accept.
		/// </summary>
		private int pdf417MaxRows = 1;
		private int pdf417MaxColumns = 1;
		private int widthReduction;
		/// <summary>
		/// 25 is the middle of the 20 to 30 window the NarrowToWide setter accepts.
		/// </summary>
		private int narrowToWide = 25;//MW1MC
		private int quietZone;
		/// <summary>
		/// Code39Encoding also writes this directly when c39_FullASCII is chosen.
		/// </summary>
		private bool addCheckCharacter;
		private int pdf417CorrectionOverhead;
		private PDF417Compaction pdf417CompactionMode;
		private PDF417Security pdf417SecurityMode;
		private int pdf417ModuleWidth = 25;//MW1MC
		private int pdf417ModuleHeight = 76;//MW1MC
		/// <summary>
		/// 10 is the largest value the PDF417AspectRatio setter accepts.
		/// </summary>
		private int pdf417AspectRatio = 10;//MW1MC
		private bool pdf417Truncated;
	}
}
