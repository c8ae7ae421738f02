/*
 * Defines four types that the property grid edits and displays. MOTFRecord holds encoder and
 * part-movement settings. Its constructor records each starting value in a matching "original"
 * field, and each setter compares against it to raise motfInvalid. ManageBrowsableProps then
 * relabels, hides and shows rows through the cached descriptor set. LECTimeZone is a named holder
 * whose ToString supplies its display text. FacetCollection presents each Facet as its own grid
 * row and prepares each facet's row visibility when it is inserted. LECDrill is a mark laid out as
 * a grid of rows and columns, with byte serialization, hit testing, size modes and execute-time
 * totals.
 */
using System;            // arrays
using System.Drawing;
using System.Collections;  
using System.ComponentModel;  // descriptions, default values, etc. for PropertyGrid
using System.Windows.Forms;
using System.Text;

using CalriNo;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET {




	internal sealed class MOTFRecord:GlobalizedObject {
		/// <summary>
		/// Descriptor set captured once in the constructor and passed by ref to
		/// GlobalizedPropertyDescriptor, so display-name and browsable changes stay on this
		/// instance's set.
		/// </summary>
		PropertyDescriptorCollection instanceProperties;

		internal enum MovementMode {
			Linear,
			Circular
		}
		internal enum EncoderInput {
			SingleInput,
			DualInput
		}
		internal enum EncoderMode {
			Simulated,
			Encoder
		}

		/// <summary>
		/// The original* fields hold the values in force at construction; the setters compare
		/// against them to set motfInvalid.
		/// </summary>
		internal EncoderMode originalEncoderInputMode;
		internal EncoderInput originalEncoderInputCount;
		internal double originalEncoder1Cal;
		internal double originalEncoder2Cal;
		private double encoder1Cal = 1;
		private double encoder2Cal = 1;
		internal ObjLocation originalRotationCenter = new ObjLocation(0,0);
		private ObjLocation rotationCenter = new ObjLocation(0,0);

		internal MovementMode originalPartMovement;
		internal RestrictedRotation originalLinearDirection;
		internal CircularMode originalCircularRotation;
		/// <summary>
		/// True when the property just set differs from its value at construction; the constructor
		/// leaves it false.
		/// </summary>
		public bool motfInvalid = false;

		object owner;

		EncoderInput encoderInputCount;
		[GlobalizedCategoryAttribute("CAT1,1688")]
		[DisplayName("4026")]
		[Description("4026")]
		[Browsable(true), ReadOnly(false)]
		public EncoderInput EncoderInputCount {
			get { return encoderInputCount; }
			set { 
				encoderInputCount = value;
				// The comparison uses originalEncoderInputCount, which is still its default while
				// the constructor runs; the constructor resets motfInvalid afterwards.
				motfInvalid = encoderInputCount == originalEncoderInputCount ? false : true;
			}
		}
  
		EncoderMode encoderInputMode;
		[GlobalizedCategoryAttribute("CAT1,1688")]
		[DisplayName("4025")]
		[Description("4025")]
		[Browsable(true), ReadOnly(false)]
		public EncoderMode EncoderInputMode {
			get { return encoderInputMode; }
			set { 
				encoderInputMode = value;
				motfInvalid = encoderInputMode == originalEncoderInputMode ? false : true;
			}
		}

		MovementMode partMovement;
		[GlobalizedCategoryAttribute("CAT2,2888")]
		[DisplayName("4028")]
		[Description("4028")]
		[Browsable(true), ReadOnly(false)]
		public MovementMode PartMovement {
			get {return partMovement; }
			set {
				partMovement = value;
				motfInvalid = partMovement == originalPartMovement ? false : true;
			}
		}

		[TypeConverter(typeof(FloatMOTFScaleFactorConverter))]
		[GlobalizedCategoryAttribute("CAT1,1688")]
		[DisplayName("1691")]
		[Description("1691")]
		[Browsable(true), ReadOnly(false)]
		public double Encoder1Cal {
			get  {return encoder1Cal;}
			set {
				encoder1Cal = value;
				// Exact double comparison, so any change in the stored value, however small, sets
				// motfInvalid.
				motfInvalid = encoder1Cal == originalEncoder1Cal ? false : true;
			}
		}
  
		[TypeConverter(typeof(FloatMOTFScaleFactorConverter))]
		[GlobalizedCategoryAttribute("CAT1,1688")]
		[DisplayName("1691")]
		[Description("1691")]
		[Browsable(true), ReadOnly(false)]
		public double Encoder2Cal {
			get { return encoder2Cal;}
			set {
				encoder2Cal = value;
				motfInvalid = encoder2Cal == originalEncoder2Cal ? false : true;
			}
		}

		RestrictedRotation linearDirection;
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.RestrictedRotationConverter))]
		[GlobalizedCategoryAttribute("CAT2,2888")]
		[DisplayName("4027")]
		[Description("4027")]
		[Browsable(true), ReadOnly(false)]
		public CalriNo.LECDefinitions.RestrictedRotation LinearDirection {
			get {return linearDirection;}
			set {
				linearDirection = value;
				motfInvalid = linearDirection == originalLinearDirection ? false : true;
			}

		}

		CircularMode circularRotation;
		[ReadOnly(false)]
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.CircularModeConverter))]
		[DisplayName("3900")]
		[Description("3900")]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT2,2888")]
		public CircularMode CircularRotation {
			get { return circularRotation; }
			set {
				circularRotation = value;
				motfInvalid = circularRotation == originalCircularRotation ? false : true;
			}
		}

		[Description("3897")]
		[DisplayName("3897")]
		[GlobalizedCategoryAttribute("CAT2,2888")]
		[Browsable(true), ReadOnly(false)]
		[MergableProperty(true)]
		public ObjLocation RotationCenter {
			get { return rotationCenter;}
			set {rotationCenter = value;}
		}

		internal MOTFRecord(MOTFMode motfMode, 
			bool dualEncoders, 
			double encoder1Cal, 
			double encoder2Cal, 
			int motfDirection,
			double xCircleCenter,
			double yCircleCenter) {

			// Must run before any SetPropertyDisplayName or SetPropertyIsBrowsable call, since
			// those act on this set.
			instanceProperties = TypeDescriptor.GetProperties(this);

			// SetEncoderMode writes the fields directly, so neither the mode nor the movement
			// touches motfInvalid here.
			SetEncoderMode(motfMode);
			originalEncoderInputMode = encoderInputMode;
			originalPartMovement = partMovement;

			// SetEncoderInputCount goes through the EncoderInputCount setter, which can raise
			// motfInvalid before the original is recorded; the reset below clears it.
			SetEncoderInputCount(dualEncoders);
			originalEncoderInputCount = encoderInputCount;
			motfInvalid = false;

			// The sign of encoder1Cal selects the circular rotation: -2.5 stores 2.5 with
			// Degrees270, and 2.5 stores 2.5 with Degrees90.
			SetEncoder1Cal(encoder1Cal);
			this.encoder2Cal = encoder2Cal;
			originalEncoder1Cal = this.encoder1Cal;
			originalEncoder2Cal = encoder2Cal;


			// Directions other than 0, 90, 180 and 270 become RR_Zero.
			SetPartDirection(motfDirection);
			originalLinearDirection = linearDirection;
			originalCircularRotation = circularRotation;

			// The working and original centers are separate ObjLocation instances, so moving one
			// leaves the other unchanged.
			rotationCenter.X = xCircleCenter;
			rotationCenter.Y = yCircleCenter;
			originalRotationCenter.X = xCircleCenter;
			originalRotationCenter.Y = yCircleCenter;
		}

		[Browsable(false)]
		public object Owner {
			get {return owner;}
			set {owner = value;}
		}

		/// <summary>
		/// The copy is rebuilt through the constructor from the current values. Its original*
		/// fields therefore equal the current values, and its motfInvalid starts false. Owner is
		/// shared by reference.
		/// </summary>
		public MOTFRecord Clone() {
			MOTFRecord result = new MOTFRecord(GetEncoderMode(),
				GetDualInputFlag(),
				GetEncoder1Cal(),
				encoder2Cal,
				GetPartDirection(),
				rotationCenter.X,
				rotationCenter.Y);
			result.Owner = this.Owner;
			return result;
		}

		/// <summary>
		/// Compares Owner by reference and the working fields one by one. The original* fields and
		/// motfInvalid are not compared.
		/// </summary>
		public bool Equals(MOTFRecord src) {
			if (src.Owner != Owner)
				return false;
			if (src.encoderInputCount != encoderInputCount)
				return false;
			if (src.encoderInputMode != encoderInputMode)
				return false;
			if (src.partMovement != partMovement)
				return false;
			if (src.partMovement != partMovement)
				return false;
			if (src.encoder1Cal != encoder1Cal)
				return false;
			if (src.encoder2Cal != encoder2Cal)
				return false;
			if (src.linearDirection != linearDirection)
				return false;
			if (src.circularRotation != circularRotation)
				return false;
			if (src.rotationCenter.X != rotationCenter.X)
				return false;
			if (src.rotationCenter.Y != rotationCenter.Y)
				return false;
			return true;
		}

      
		/// <summary>
		/// Splits the combined mode into an input mode and a movement. Unknown modes fall back to
		/// Simulated and Linear.
		/// </summary>
		void SetEncoderMode(MOTFMode mode) {

			switch(mode) {
				case MOTFMode.LinearSim:
					encoderInputMode = EncoderMode.Simulated;
					partMovement = MovementMode.Linear;
					break;
				case MOTFMode.LinearEncoder:
					encoderInputMode = EncoderMode.Encoder;
					partMovement = MovementMode.Linear;
					break;
				case MOTFMode.CircularEncoder:
					encoderInputMode = EncoderMode.Encoder;
					partMovement = MovementMode.Circular;
					break;
				case MOTFMode.CircularSim:
					encoderInputMode = EncoderMode.Simulated;
					partMovement = MovementMode.Circular;
					break;
				default:
					encoderInputMode = EncoderMode.Simulated;
					partMovement = MovementMode.Linear;
					break;
			}
		}

		/// <summary>
		/// Reverses SetEncoderMode. The four combinations map back one to one, and the final return
		/// covers any other enum value.
		/// </summary>
		public MOTFMode GetEncoderMode() {

			if((encoderInputMode == EncoderMode.Simulated) && 
				(partMovement == MovementMode.Linear))
				return MOTFMode.LinearSim;
			if((encoderInputMode == EncoderMode.Encoder) && 
				(partMovement == MovementMode.Linear))
				return MOTFMode.LinearEncoder;
			if((encoderInputMode == EncoderMode.Simulated) && 
				(partMovement == MovementMode.Circular))
				return MOTFMode.CircularSim;
			if((encoderInputMode == EncoderMode.Encoder) && 
				(partMovement == MovementMode.Circular))
				return MOTFMode.CircularEncoder;
			return MOTFMode.LinearSim;
		}

		void SetEncoderInputCount(bool dualEncoders) {
			EncoderInputCount = EncoderInput.SingleInput;
			if(dualEncoders) 
				EncoderInputCount = EncoderInput.DualInput;
		}

		/// <summary>
		/// Feeds the dual-encoder flag back into the constructor when cloning.
		/// </summary>
		public bool GetDualInputFlag() {
			return (EncoderInputCount == EncoderInput.DualInput);
		}

		void SetPartDirection(int direction) {
			switch(direction) {
				case 0: 
					linearDirection  = RestrictedRotation.RR_Zero;
					break;
				case 90: 
					linearDirection  = RestrictedRotation.RR_Ninety;
					break;
				case 180: 
					linearDirection  = RestrictedRotation.RR_OneEighty;
					break;
				case 270: 
					linearDirection  = RestrictedRotation.RR_TwoSeventy;
					break;
				default: 
					linearDirection  = RestrictedRotation.RR_Zero;
					break;
			}
		}

		public int GetPartDirection() {
			// Returns the enum's underlying integer. Passing it back through SetPartDirection
			// round-trips only if those values are 0, 90, 180 or 270.
			return Convert.ToInt32(linearDirection);
		}

		/// <summary>
		/// Packs two settings into one signed value: the magnitude goes to encoder1Cal, and the
		/// sign picks Degrees270 (negative) or Degrees90 (zero or positive).
		/// </summary>
		void SetEncoder1Cal(double cal) {
			if(cal < 0) {
				encoder1Cal = -cal;
				circularRotation = CircularMode.Degrees270;
			}
			else {
				encoder1Cal = cal;
				circularRotation = CircularMode.Degrees90;
			}
		}

		/// <summary>
		/// Reverses SetEncoder1Cal. Any rotation other than Degrees90 yields the negated magnitude,
		/// so stored 2.5 with Degrees270 returns -2.5.
		/// </summary>
		public double GetEncoder1Cal() {
			if(circularRotation == CircularMode.Degrees90)
				return encoder1Cal;
			else
				return -encoder1Cal;
		}

		/// <summary>
		/// Call after a change that affects which rows should appear. The calibration labels get
		/// one suffix for linear movement and another otherwise.
		/// </summary>
		public void ManageBrowsableProps() {

			if(PartMovement == MovementMode.Linear) {
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder1Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(1692) +" )", ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder2Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(1692) +" )", ref instanceProperties);
			}
			else {
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder1Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(2922) + " )", ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder2Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(2922) + " )", ref instanceProperties);
			}

			// Appends the current display-units string to the rotation-center label.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotationCenter", LocStr.GetLocStr(3897) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			// Encoder2Cal is shown only when both dual input and linear movement hold.
			// EncoderInputCount is shown only when real encoders are used.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Encoder2Cal", (EncoderInputCount == EncoderInput.DualInput) && (PartMovement == MovementMode.Linear), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EncoderInputCount", EncoderInputMode == EncoderMode.Encoder, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearDirection", PartMovement == MovementMode.Linear, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircularRotation", PartMovement == MovementMode.Circular, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotationCenter", PartMovement == MovementMode.Circular, ref instanceProperties);

			// Makes the property grid fetch the descriptors again, so the new names and visibility
			// appear.
			TypeDescriptor.Refresh(this);
		}
	} // MOTFRecord

	public class LECTimeZone {
		object owner;
		string name = string.Empty;
		string description = string.Empty;

		public LECTimeZone() {}
		public LECTimeZone(Object owner, String name, String description) {
			this.owner = owner;
			this.name = name;
			this.description = description;
		}

		/// <summary>
		/// List controls and the property grid show the zone's name as its text.
		/// </summary>
		public override string ToString() {
			return name;
		}

		[Browsable(false)]
		public object Owner {
			get {return owner;}
			set {owner = value;}
		}

		[Browsable(false)]
		public String Name {
			get { return name;}
			set { name = value;}
		}

		[Browsable(false)]
		public String Description {
			get { return description;}
			set { description = value;}
		}
	} // LECTimeZone

	[Editor(typeof(FacetCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(CalriNo.MarkerLib.NET.FacetCollectionConverter))]
	public sealed class FacetCollection:CollectionBase, ICustomTypeDescriptor {  
		public FacetCollection() {}
		/// <summary>
		/// Copies the first range facets by reference. It copies nothing when coll is null or range
		/// is above coll.Count. For example, with 5 facets range 4 copies items 0 to 3, and
		/// range 5 copies all five.
		/// </summary>
		public FacetCollection(string name, ref FacetCollection coll, int range) {
			if(coll == null || range > coll.Count)
				return;
			for(int i = 0; i < range; i++) {
				Add(coll[i]);
			}
		}


		//*************************
		//public methods
		//*************************
		public override bool Equals(object obj) {
			// Equality is by order and content: both collections must have the same count, and
			// each facet must equal the facet at the same index under Facet.Equals.
			if((obj == null) || !(obj is FacetCollection))
				return false;
      
			FacetCollection src = obj as FacetCollection;
      
			if(src.Count != Count)
				return false;

			for(int i = 0; i < Count; i++)
				if(!src[i].Equals((object)this[i])) 
					return false;

			return true;
		}

		public override int GetHashCode() {
			return base.GetHashCode ();
		}

		//***********************************
		//internal methods
		//***********************************
		internal void Add(Facet f) { List.Add(f); }
		/// <summary>
		/// List.Insert throws when index is below zero or above Count. Inserting at Count appends.
		/// </summary>
		internal void Add(Facet f, int index) { List.Insert(index, f); }
		internal void Remove(Facet f) { List.Remove(f); }
		internal int IndexOf(Facet f) {return List.IndexOf(f); }

		internal Facet this[int index] { get { return (Facet)List[index];} }

		/// <summary>
		/// Deep copy: each facet is cloned, so editing the result leaves this collection's facets
		/// untouched.
		/// </summary>
		public FacetCollection Clone() {
			FacetCollection result = new FacetCollection();
      
			foreach(Facet f in List) {
				result.Add(f.Clone());
			}
			return result;
		}

		/// <summary>
		/// Gives the grid one descriptor per facet, built from this collection and the facet's
		/// index, so each facet appears as its own row.
		/// </summary>
		public PropertyDescriptorCollection GetProperties() {
			PropertyDescriptorCollection propCol = new PropertyDescriptorCollection(null);

			for(int i = 0; i < List.Count; i++) {
				GlobalizedFacetCollectionPropertyDescriptor descriptor = new GlobalizedFacetCollectionPropertyDescriptor(this, i);
				propCol.Add(descriptor);
			}
			return propCol;
		}

		/// <summary>
		/// CollectionBase calls this after both Add and Insert. Each inserted facet sets up its own
		/// browsable properties before the grid can show it.
		/// </summary>
		protected override void OnInsertComplete(int index, Object value) {
			if(value is Facet) {
				Facet f = value as Facet;
				f.ManageBrowsableProps(new LECPropertyEventArgs(new object[]{f}, null, String.Empty));
			}
			base.OnInsertComplete(index, value);
		}
		#region ICustomTypeDescriptor Members

		public System.ComponentModel.EventDescriptorCollection GetEvents(System.Attribute[] attributes) {
			// Passing true skips the custom type descriptor, so these lookups do not call back
			// into this class and recurse.
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Every descriptor returned by GetProperties is owned by this collection.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) {
			return this;
		}

		public System.ComponentModel.AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes(this, true);
		}

		public System.ComponentModel.TypeConverter GetConverter() {
			return TypeDescriptor.GetConverter(this, true);
		}

		public object GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public string GetClassName() {
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// The attribute filter is ignored, and the same per-facet descriptors are returned.
		/// </summary>
		public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) {
			return GetProperties();
		}

		#endregion
	} // FacetCollection

	[DefaultProperty("ObjectName")] 
	public sealed class LECDrill:LECMark {

		private int numRows = 10;
		private int numColumns = 10;
		private int numPoints = 1;

		public LECDrill(LECJob owner) : base(owner) {
		} 

		public override String GetTypeName() { return LocStr.GetLocStr(115);}

		[Browsable(false)]
		public override String ImageKey {
			get { 
				return "pointimage"; 
			}
		}

		[GlobalizedCategoryAttribute("CAT1,230")]
		public override String ObjectName {
			get { return objName;}
			set { objName = value;}
		}

		[GlobalizedCategoryAttribute("CAT1,230")]
		[ReadOnly(false)]
		[DisplayName("234")]
		[Description("234")]
		[Browsable(true)]
		public int NumRows {
			get { return numRows;}
			set {
				// Values outside 1 to 100 are dropped silently, leaving the old value. A valid
				// change recalculates numPoints; for example, 4 rows by 10 columns gives 40
				// points.
				if (value < 1 || value > 100)
					return;
				numRows = value;
				numPoints = numRows * numColumns;
				InvalidFlags |= ObjInvalidFlags.INVALIDDATA;
			}
		}

		[Description("233")]
		[GlobalizedCategoryAttribute("CAT1,230")]
		[DisplayName("233")]
		[Browsable(true)]
		[ReadOnly(false)]
		public int NumColumns {
			get { return numColumns;}
			set {
				// The same range rule applies as for NumRows. At the limit, 100 by 100 gives
				// 10000, the highest value NumPoints accepts.
				if (value < 1 || value > 100)
					return;

				numColumns = value;
				numPoints = numRows * numColumns;
				InvalidFlags |= ObjInvalidFlags.INVALIDDATA;
			}
		}

		[GlobalizedCategoryAttribute("CAT1,230")]
		[Description("235")]
		[ReadOnly(true)]
		[DisplayName("235")]
		[Browsable(true)]
		public int NumPoints {
			// Read-only in the grid, but still settable from code and during deserialization. It
			// accepts 1 to 10000 and otherwise keeps the old value.
			get { return numPoints;}
			set {
				if (value < 1 || value > 10000)
					return;
				numPoints = value;
				InvalidFlags |= ObjInvalidFlags.INVALIDDATA;
			}
		}


		[GlobalizedCategoryAttribute("CAT1,230")]
		public override String Notes {
			get { return objNotes;}
			set { objNotes = value;}
		}

		/// <summary>
		/// Adds one for each drill property written in PropertiesToBytes; the count must stay in
		/// step with those writes.
		/// </summary>
		protected override int NumProperties(int ACount) {     
			// specific
			ACount++; // NumRows
			ACount++; // NumColumns
			ACount++; // NumPoints
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Values read back go through the setters, so an out-of-range integer keeps the current
		/// value. A NumPoints record overwrites the product derived from rows and columns.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord) {
			if (propRecord.propertyName.Equals("NumRows")) {
				NumRows = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("NumColumns")) {
				NumColumns = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			if (propRecord.propertyName.Equals("NumPoints")) {
				NumPoints = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}


		/// <summary>
		/// Writes rows, columns and points as four-byte integers ahead of the base properties. The
		/// ref counters advance with each header.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties) {
			byte[] propBytes = null;
        
			// drill-specific properties
			propBytes = BitConverter.GetBytes(NumRows);
			objutils.GetPropertyHeaders(ref byteArray, globalizedName, "NumRows",
				ref propBytes, 0, // simple integer copy
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			propBytes = BitConverter.GetBytes(NumColumns);
			objutils.GetPropertyHeaders(ref byteArray, globalizedName, "NumColumns",
				ref propBytes, 0, // simple integer copy
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			propBytes = BitConverter.GetBytes(NumPoints);
			objutils.GetPropertyHeaders(ref byteArray, globalizedName, "NumPoints",
				ref propBytes, 0, // simple integer copy
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}

		internal override bool HitTest(PointF p) {
			// some special cases here too
			// only want to deal with them as if they were lines if they are not
			// a full grid.
			if (NumColumns > 1 && NumRows > 1) {
				// just use the base class
				return base.HitTest(p);
			}
			// Only single rows, single columns and single points reach here. Their clip rectangle
			// can have zero width or height.
			RectangleF r = new RectangleF(
				ClipRectangle.Location,
				ClipRectangle.Size
				);
			// need to substantially increase the clip rectangle because it is too small
			if (ClipRectangle.Width == 0 && ClipRectangle.Height == 0) {
				// Inflate adds the amount on each side, so a zero-size rectangle becomes 4000 by
				// 4000 around its location.
				r.Inflate(2000, 2000);
			} else if (ClipRectangle.Width == 0) {
				r.Inflate(2000, 0);
			} else if (ClipRectangle.Height == 0) {
				r.Inflate(0, 2000);
			}
			if (r.Contains(p) == false) {
				return false;
			}
			// The point must also fall inside the bounding rectangle grown by 1000 on every side,
			// after passing the clip-rectangle check.
			LECCommonLib.BoundingRectF boundRect = BoundingRectangle.Clone();
			boundRect.Inflate(1000, 1000);
			return boundRect.Contains(p);
		}

		internal override void GetType(ref LECDefinitions.NativeObjID objType) {
			// A drill always reports MARKRECTOBJ, whatever its grid size.
			objType = LECDefinitions.NativeObjID.MARKRECTOBJ;  //default
		}

		/// <summary>
		/// Only the parent job is set. Rows, columns and points keep their field defaults instead
		/// of this drill's values.
		/// </summary>
		public override LECBase ShallowClone(LECJob parentJob) {
			return new LECDrill(parentJob);
		}


		public override LECBase CloneAsDefault() {
			LECBase result = new LECDrill(ParentJob);
			result.CopyAsDefault(this);
			return result;
		}

		public override void CopyAsDefault(LECBase obj) {
			// For null or a non-drill source, nothing is copied, including the base-class
			// properties.
			LECDrill o = obj as LECDrill;
			if (o == null) {
				return;
			}
			NumRows = o.NumRows;		// refreshes point count after setting both
			NumColumns = o.NumColumns;
			// Copied last, so the source's explicit point count replaces the product computed by
			// the two lines above.
			NumPoints = o.NumPoints;
			base.CopyAsDefault(obj);
		}

		internal override LECMark.ShowSizeMode GetSizeMode() {
			// A 1 by 1 grid has no size to show. A single row or single column (for example, 1 by
			// 5) shows a length, and a full grid shows width and height.
			if (NumRows == 1 && NumColumns == 1) {
				return ShowSizeMode.None;
			}
			if (NumRows == 1 || NumColumns == 1) {
				return ShowSizeMode.Length;
			}
			return ShowSizeMode.Size;
		}

		internal override LECMark.LocationOriginMode GetLocationOriginMode() {
			// Mirrors GetSizeMode: center only for a single point, the left, center and right
			// origins for a single row or column, and all origins for a full grid.
			if (NumRows == 1 && NumColumns == 1) {
				return LocationOriginMode.Center;
			}
			if (NumRows == 1 || NumColumns == 1) {
				return LocationOriginMode.LeftCenterRight;
			}
			return LocationOriginMode.All;
		}

		internal override LECCommonLib.WLMatrix LegacyMatrix() {
			LECCommonLib.WLMatrix wlMatrix = new LECCommonLib.WLMatrix();
			// notice that this is a 20/1 magnification.
			wlMatrix.SetMatrix(20, 0, 0, 20, 0, 0);
			return wlMatrix;
		}

		// notice that drills are not inherited from a laser cutted object so they cannot share the ExecuteTime parts of LECCut
		internal override void GetExecuteTime() {
			double delay = 0;
			double jump = 0;
			double mark = 0;
			int jumps = 0;
			int marks = 0;
			int delays = 0;
			// Totals are zeroed first. With no outline passes, or with MarkOutline off, all times
			// and counts stay zero.
			delayTime = 0;
			jumpTime = 0;
			markTime = 0;
			delayCount = 0;
			jumpCount = 0;
			markCount = 0;
			if (outlinePassCollection.Count > 0 && MarkOutline) {
				foreach (OutlinePass pass in outlinePassCollection) {
					// objutils fills the per-pass values through the ref arguments. Each is
					// multiplied by the pass's repetitions, so 3 marks with 2 repetitions add 6.
					objutils.GetExecuteTime(OutlineDisplayList, pass.MarkingParameters, ref delay, ref delays, ref jump, ref jumps, ref mark, ref marks);
					DelayCount += (delays * pass.Repetitions);
					JumpCount += (jumps * pass.Repetitions);
					MarkCount += (marks * pass.Repetitions);
					delayTime += delay * pass.Repetitions;
					jumpTime += jump * pass.Repetitions;
					markTime += mark * pass.Repetitions;
				}
			}
		} // GetExecuteTime
	} // LECDrill
} // CalriNo.MarkerLib.NET
