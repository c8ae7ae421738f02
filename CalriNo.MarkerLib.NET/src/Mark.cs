using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Reflection;
using System.Drawing.Drawing2D;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Collection of fill passes owned by an object.
	/// </summary>
	[Editor(typeof(FillPassCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(FillPassCollectionConverter))]
	public sealed class FillPassCollection : CollectionBase, ICustomTypeDescriptor
	{
		private LECBase parentObject;

		public FillPassCollection(LECBase parentObject)
		{
			this.parentObject = parentObject;
		}
		/// <summary>
		/// Construct this collection as a clone of the passed collection but limited to the set range.
		/// </summary>
		public FillPassCollection(ref FillPassCollection coll, int range)
		{
			// A null source, or a range above Count, leaves this collection empty and without
			// a parent object. Otherwise the first range passes are added by reference, not
			// cloned. For example, with 5 passes and range 3, passes 0 to 2 are shared with the
			// source.
			if (coll == null || range > coll.Count)
				return;
			for (int index = 0; index < range; index++)
				this.Add(coll[index]);
		}
		[Browsable(false)]
		public LECBase ParentObject
		{
			get { return parentObject; }
		}
		public void Add(FillPass obj)
		{
			List.Add(obj);
		}
		/// <summary>
		/// Inserts the given object at the set index
		/// </summary>
		public void Add(FillPass obj, int index)
		{
			List.Insert(index, obj);
		}

		public void Remove(FillPass obj)
		{
			List.Remove(obj);
		}

		public int IndexOf(FillPass obj)
		{
			return List.IndexOf(obj);
		}
		public FillPass this[int index]
		{
			get
			{
				return (FillPass)List[index];
			}
		}
		/// <summary>
		/// Enumerates the passes as FillPass, so a foreach over the collection gets typed items.
		/// </summary>
		public new System.Collections.Generic.IEnumerator<FillPass> GetEnumerator()
		{
			foreach (FillPass pass in List)
				yield return pass;
		}
		/// <summary>
		/// Create a deep copy of this collection
		/// </summary>
		public FillPassCollection Clone()
		{
			// Each pass is cloned with this collection's parent object, so the copy keeps the same
			// owner as the original.
			FillPassCollection clone = new FillPassCollection(parentObject);
			foreach (FillPass obj in List)
				clone.Add(obj.Clone(parentObject));
			return clone;
		}

		#region ICustomTypeDescriptor Members
		public PropertyDescriptorCollection GetProperties()
		{
			// The grid shows one descriptor per pass, keyed by index. Removing or inserting a pass
			// shifts which pass each row shows.
			PropertyDescriptorCollection allProps = new PropertyDescriptorCollection(null);
			for (int index = 0; index < List.Count; index++)
			{
				GlobalizedFillPassCollectionPropertyDescriptor lec = new GlobalizedFillPassCollectionPropertyDescriptor(this, index);
				allProps.Add(lec);
			}
			return allProps;
		}
		protected override void OnInsertComplete(int index, object value)
		{
			// Both Add overloads go through List, so every insert reaches this hook. Only FillPass
			// values get their browsable properties set here.
			if (value is FillPass)
			{
				FillPass fp = value as FillPass;
				// Make sure that our newly inserted fillpass has the proper browsable
				// properties set
				fp.ManageBrowsableProps(new LECPropertyEventArgs(new object[] {fp}, null, string.Empty));
			}
			// The base call runs after the pass is prepared, so the pass is set up before the
			// insert completes.
			base.OnInsertComplete (index, value);
		}
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Every per-pass descriptor is owned by the collection itself, not by the pass it shows.
		/// </summary>
		public Object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public Object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Attribute filters are ignored, so the grid gets the same per-index list whatever it
			// asks for.
			return GetProperties();
		}
		#endregion
	}

	/// <summary>
	/// UI object class.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECUI: LECBase
	{
		private string windowTitle = "WinLase", windowMessage = "Default message";

		public LECUI(LECJob owner): base(owner)
		{
		}

		/// <summary>
		/// Get the name of an instance of this type of objecect.
		/// </summary>
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3180);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get { return "showmsgimage"; }
		}

		/// <summary>
		/// The name of the object.
		/// </summary>
		[GlobalizedCategory("CAT1,3428")]
		public override string ObjectName
		{
			get
			{
				return objName;
			}
			set
			{
				objName = value; 
			}
		}

		[Browsable(true),Description("455")]
		[GlobalizedCategory("CAT1,3428")]
		[ReadOnly(false)]
		[DisplayName("455")]
		public string WindowTitle
		{
			get
			{
				return windowTitle;
			}
			set
			{
				windowTitle = value;
			}
		}

		[Description("452")]
		[DisplayName("452")]
		[GlobalizedCategory("CAT1,3428")]
		[Browsable(true)]
		[ReadOnly(false)]
		public string WindowMessage
		{
			get
			{
				return windowMessage;
			}
			set
			{
				windowMessage = value;
			}
		}

		/// <summary>
		/// Notes or remarks about this job
		/// </summary>
		[GlobalizedCategory("CAT1,3428")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		#region Serialization

		protected override int NumProperties(int ACount)
		{
			// This count must match the number of GetPropertyHeaders calls in PropertiesToBytes.
			// If they differ, the jump table is sized for the wrong number of entries.
			ACount++; // WindowTitle
			ACount++; // WindowMessage
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Deserialize the next property from the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to retrieve data from.</param>
		/// <param name="propRecord">Struct of property data.</param>
		/// <returns>Status of action.</returns>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Names are compared case-sensitively, and they must match the strings written in
			// PropertiesToBytes. Unmatched names pass to the base class.
			if (propRecord.propertyName.Equals("WindowTitle"))
			{
				// Strings are stored as UTF-16 with no terminator. The header's size gives the
				// byte count, so 10 bytes decode to 5 characters.
				WindowTitle = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("WindowMessage"))
			{
				WindowMessage = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.LEC_NOERR;
			}

			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}
		
		/// <summary>
		/// Serialize this object into the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to store data in.</param>
		/// <param name="jumpTableStart">Offset to start of jump table.</param>
		/// <param name="propertiesStart">Offset to start of properties.</param>
		/// <param name="numProperties">Number of properties.</param>
		/// <returns>Length of serialized data in bytes.</returns>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] mbyte = null;

			// The byte count is taken from the encoded string, which is what the loader passes
			// back as propRecord.size.
			mbyte = new System.Text.UnicodeEncoding().GetBytes(WindowTitle);
			objutils.GetPropertyHeaders(ref byteArray, "", "WindowTitle", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = new System.Text.UnicodeEncoding().GetBytes(WindowMessage);
			objutils.GetPropertyHeaders(ref byteArray, "", "WindowMessage", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion
		#region overridden methods
		/// <summary>
		/// Returns the type of object.
		/// </summary>
		/// <param name="objType">Object with type transportable by message queue.</param>
		internal override void GetType(ref NativeObjID objType) { objType = NativeObjID.LEC_OID_UI; }
		#endregion

		#region LECBase Members
		/// <summary>
		/// Makes a semblance of a clone; the cloned item is of the same type, 
		/// and its properties reference the same properties as the original object.
		/// </summary>
		/// <param name="parentJob">The parent job to add the clone to, if this is not null.</param>
		/// <returns>The cloned base</returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			// Only the type and parent job carry over. All other values are the constructor
			// defaults.
			return new LECUI(parentJob);
		}

		/// <summary>
		/// Clone this Mark as a default object.
		/// </summary>
		/// <returns>LECMark</returns>
		public override LECBase CloneAsDefault()
		{
			// The clone belongs to this object's job, and its type-specific values are copied
			// through the setters.
			LECBase clone = new LECUI(this.ParentJob);
			clone.CopyAsDefault(this);
			return clone;					   
		}

		/// <summary>
		/// Sets current local properties from the reference object as this type would as a default instance.
		/// </summary>
		/// <param name="obj">Object to copy local properties from.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			LECUI copyFromMark = obj as LECUI;
			if (copyFromMark == null)
				return;

			// A null title or message would make GetBytes throw during saving.
			WindowTitle = copyFromMark.WindowTitle;
			WindowMessage = copyFromMark.WindowMessage;

			base.CopyAsDefault (obj);
		}
		#endregion
	}

	/// <summary>
	/// Rectangle subclass.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECRect: LECMark
	{
		/// <summary>
		/// The range is 0 to 100, enforced by the setter.
		/// </summary>
		int radiusPercent = 0;	// Rounding (0=sharp corners, 100=circle).
		/// <summary>
		/// The range is 2 to 1000, enforced by the setter.
		/// </summary>
		int segmentCount = 5;	// Segment (10=10 segments).

		public LECRect(LECJob owner): base(owner)
		{
		}

		/// <summary>
		/// Get the name of an instance of this type of objecect.
		/// </summary>
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(111);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get { return "rectangleimage"; }
		}

		/// <summary>
		/// The name of the object.
		/// </summary>
		[GlobalizedCategory("CAT1,920")]
		public override string ObjectName
		{
			get
			{
				return objName;
			}
			set
			{
				objName = value; 
			}
		}

		[GlobalizedCategory("CAT1,920"), DisplayName("2337")]
		[ReadOnly(false), Description("2337"), Browsable(true)]
		public int RadiusPercent
		{
			get { return radiusPercent; }
			set
			{
				// An out-of-range value is ignored rather than clamped or rejected, so the grid
				// keeps showing the old value.
				if (value < 0 || value > 100)
					return;

				radiusPercent = value;
				// Only an accepted change marks the object for marker recalculation.
				this.InvalidFlags |= ObjInvalidFlags.Marker;
			}
		}

		[DisplayName("2338"), Browsable(true)]
		[GlobalizedCategory("CAT1,920"), Description("2338"), ReadOnly(false)]
		public int SegmentCount
		{
			get { return segmentCount; }
			set
			{
				// Values below 2 or above 1000 are ignored without an error.
				if (value < 2 || value > 1000)
					return;

				segmentCount = value;
				this.InvalidFlags |= ObjInvalidFlags.Marker;
			}
		}

		/// <summary>
		/// Notes or remarks about this job
		/// </summary>
		[GlobalizedCategory("CAT1,920")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		#region Serialization

		protected override int NumProperties(int ACount)
		{
			// These two counts must stay in step with the two headers written below.
			ACount++; // radiusPercent
			ACount++; // segmentCount
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Deserialize the next property from the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to retrieve data from.</param>
		/// <param name="propRecord">Struct of property data.</param>
		/// <returns>Status of action.</returns>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("RadiusPercent"))
			{
				// The value goes through the RadiusPercent setter, so a stored value outside 0 to
				// 100 is dropped silently. The object then keeps its current value.
				RadiusPercent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("SegmentCount"))
			{
				// The same applies here. A stored count outside 2 to 1000 leaves the previous
				// count in place.
				SegmentCount = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		
		/// <summary>
		/// Serialize this object into the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to store data in.</param>
		/// <param name="jumpTableStart">Offset to start of jump table.</param>
		/// <param name="propertiesStart">Offset to start of properties.</param>
		/// <param name="numProperties">Number of properties.</param>
		/// <returns>Length of serialized data in bytes.</returns>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] mbyte = null;

			// Each value is written as 4 bytes in the machine's byte order, which is what the
			// loader reads with ToInt32.
			mbyte = BitConverter.GetBytes(RadiusPercent);
			objutils.GetPropertyHeaders(ref byteArray, "", "RadiusPercent", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(SegmentCount);
			objutils.GetPropertyHeaders(ref byteArray, "", "SegmentCount", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion
		#region Overridables

		/// <summary>
		/// managebrowsable property manages what properties should be browsable
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// The segment count only shows in the grid when corners are rounded. With
			// RadiusPercent at 0 it is hidden, but it is still saved.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SegmentCount", (RadiusPercent > 0), ref instanceProperties);
			base.ManageBrowsableProps (e);
		}
		#endregion
		#region overridden methods
		/// <summary>
		/// Returns the type of object.
		/// </summary>
		/// <param name="objType">Object with type transportable by message queue.</param>
		internal override void GetType(ref NativeObjID objType) { objType = NativeObjID.LEC_OID_RECTANGLE; }
		#endregion

		#region LECBase Members
		/// <summary>
		/// Makes a semblance of a clone; the cloned item is of the same type, 
		/// and its properties reference the same properties as the original object.
		/// </summary>
		/// <param name="parentJob">The parent job to add the clone to, if this is not null.</param>
		/// <returns>The cloned base</returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECRect(parentJob);
		}

		/// <summary>
		/// Clone this Mark as a default object.
		/// </summary>
		/// <returns>LECMark</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase clone = new LECRect(this.ParentJob);
			clone.CopyAsDefault(this);
			return clone;					   
		}

		/// <summary>
		/// Sets current local properties from the reference object as this type would as a default instance.
		/// </summary>
		/// <param name="obj">Object to copy local properties from.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			LECRect copyFromMark = obj as LECRect;
			// A source of any other type leaves this object unchanged, and the base properties are
			// not copied either.
			if (copyFromMark == null)
				return;

			// This goes through the setters, so the copied values are range-checked again.
			RadiusPercent = copyFromMark.RadiusPercent;
			SegmentCount = copyFromMark.SegmentCount;
			
			base.CopyAsDefault (obj);
		}
		#endregion
	}

	/// <summary>
	/// Line object subclass.
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECLine: LECMark
	{
		public LECLine(LECJob owner): base(owner)
		{
		}

		/// <summary>
		/// Get the name of an instance of this type of objecect.
		/// </summary>
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(110);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get { return "lineimage"; }
		}

		/// <summary>
		/// The name of the object.
		/// </summary>
		[GlobalizedCategory("CAT1,919")]
		public override string ObjectName
		{
			get
			{
				return objName;
			}
			set
			{
				objName = value; 
			}
		}

		/// <summary>
		/// Notes or remarks about this job
		/// </summary>
		[GlobalizedCategory("CAT1,919")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		#region Serialization

		protected override int NumProperties(int ACount)
		{
			// A line adds no properties of its own, so the count and both byte methods defer to
			// the base class.
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Deserialize the next property from the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to retrieve data from.</param>
		/// <param name="propRecord">Struct of property data.</param>
		/// <returns>Status of action.</returns>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{	
			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		
		/// <summary>
		/// Serialize this object into the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to store data in.</param>
		/// <param name="jumpTableStart">Offset to start of jump table.</param>
		/// <param name="propertiesStart">Offset to start of properties.</param>
		/// <param name="numProperties">Number of properties.</param>
		/// <returns>Length of serialized data in bytes.</returns>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion

		/// <summary>
		/// HitTest for this object
		/// </summary>
		internal override bool HitTest(PointF p)
		{
			// A horizontal or vertical line has a zero-height or zero-width clip rectangle.
			// Contains would then reject every point, so the flat side is widened before testing.
			RectangleF hitRect = new RectangleF(ClipRectangle.Location, ClipRectangle.Size);
			if (ClipRectangle.Width == 0)
			{
				// The rectangle grows by 1000 on each side, so the zero-width box becomes 2000
				// wide. The point must then lie within the line's vertical extent.
				hitRect.Inflate(1000, 0);
			}
			else if (ClipRectangle.Height == 0)
			{
				hitRect.Inflate(0, 1000);
			}
			if ( !hitRect.Contains(p) )
				return false;
			// The bounding rectangle is cloned so that inflating it leaves the stored bounds
			// unchanged.
			BoundingRectF hitBoundingRect = BoundingRectangle.Clone();
			// The second test needs the point within 1000 of the bounding rectangle on both axes.
			hitBoundingRect.Inflate(1000, 1000);
			return hitBoundingRect.Contains(p);
		}

		#region overridden methods
		/// <summary>
		/// Returns the type of object.
		/// </summary>
		/// <param name="objType">Object with type transportable by message queue.</param>
		internal override void GetType(ref NativeObjID objType) { objType = NativeObjID.LEC_OID_LINE; }
		#endregion

		#region LECBase Members
		/// <summary>
		/// Makes a semblance of a clone; the cloned item is of the same type, 
		/// and its properties reference the same properties as the original object.
		/// </summary>
		/// <param name="parentJob">The parent job to add the clone to, if this is not null.</param>
		/// <returns>The cloned base</returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECLine(parentJob);
		}

		/// <summary>
		/// Clone this Mark as a default object.
		/// </summary>
		/// <returns>LECMark</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase clone = new LECLine(this.ParentJob);
			clone.CopyAsDefault(this);
			return clone;					   
		}

		/// <summary>
		/// Sets current local properties from the reference object as this type would as a default instance.
		/// </summary>
		/// <param name="obj">Object to copy local properties from.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			base.CopyAsDefault (obj);
		}
		#endregion

		#region LECMark Methods
		/// <summary>
		/// Get size mode setting
		/// </summary>
		internal override ShowSizeMode GetSizeMode()
		{
			return ShowSizeMode.Length;
		}

		/// <summary>
		/// Gets the origin representation of the location for this mark.
		/// </summary>
		/// <returns>LocationOriginMode which tells this mark how to store and retrieve its location.</returns>
		internal override LocationOriginMode GetLocationOriginMode()
		{
			return LocationOriginMode.LeftCenterRight;
		}
		#endregion
	}

	/// <summary>
	/// LaserControl object
	/// </summary>
	[DefaultProperty("ObjectName")]
	public sealed class LECLaserControl : LECBaseFPGA
	{
		#region local data

		bool turnOn = false;
		double power = 50.0;
		double frequency = 5.0;
		int pulseWidth = 100;
		int duration = 1;
		int eightBitWord = 0;

		#endregion

		public LECLaserControl(LECJob owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Get the name of an instance of this type of objecect.
		/// </summary>
		public override string GetTypeName()
		{
			return LocStr.GetLocStr(3184);
		}

		[Browsable(false)]
		public override string ImageKey
		{
			get { return "lasercontrolimage"; }
		}

		/// <summary>
		/// The name of the object.
		/// </summary>
		[GlobalizedCategory("CAT1,2561")]
		public override string ObjectName
		{
			get
			{
				return objName;
			}
			set
			{
				objName = value; 
			}
		}

		[GlobalizedCategory("CAT1,2561"), ReadOnly(false), Browsable(true), DisplayName("356"), Description("356")]
		public double Power
		{
			get { return power; }
			set
			{
				// Values outside 0 to 100 are ignored. The default is 50.
				if (value < 0.0 || value > 100.0)
					return;

				power = value;
			}
		}

		[GlobalizedCategory("CAT1,2561"), ReadOnly(false), Browsable(true), DisplayName("357"), Description("357")]
		public double Frequency
		{
			get { return frequency; }
			set
			{
				// The accepted range is 0.02 to 1000, in the units of the display frequency
				// suffix. The default is 5.
				if (value < 0.02 || value > 1000)
					return;

				frequency = value;
			}
		}

		[GlobalizedCategory("CAT1,2561"), ReadOnly(false), Browsable(true), DisplayName("362"), Description("362")]
		public int PulseWidth
		{
			get { return pulseWidth; }
			set
			{
				// The accepted range is 1 to 65535. Zero is rejected.
				if (value < 1 || value > 65535)
					return;

				pulseWidth = value;
			}
		}

		[GlobalizedCategory("CAT1,2561"), ReadOnly(false), Browsable(true), DisplayName("236"), Description("236")]
		public int Duration
		{
			get { return duration; }
			set
			{
				// The accepted range is 0 to 40000000. The display name carries the milliseconds
				// suffix.
				if (value < 0 || value > 40000000)
					return;

				duration = value;
			}
		}

		[GlobalizedCategory("CAT1,2561"), ReadOnly(false), Browsable(true), DisplayName("1672"), Description("1672"), 
		TypeConverter(typeof(BooleanYesNoConverter))]
		public bool TurnOn
		{
			get { return turnOn; }
			set { turnOn = value; }
		}

		/// <summary>
		/// This property is hidden and read-only in the grid, but it is still saved, loaded and
		/// copied.
		/// </summary>
		[GlobalizedCategory("CAT1,2561"), ReadOnly(true), Browsable(false), DisplayName("3733"), Description("3733")]
		public int EightBitWord
		{
			get { return eightBitWord; }
			set 
			{
				if (value < 0 || value > 64)
					return;

				eightBitWord = value; 
			}
		}

		/// <summary>
		/// Notes or remarks about this job
		/// </summary>
		[GlobalizedCategory("CAT1,2561")]
		public override string Notes
		{
			get { return objNotes; }
			set { objNotes = value; }
		}

		#region Serialization

		protected override int NumProperties(int ACount)
		{
			// There are six counts here, one for each of the six headers in PropertiesToBytes.
			ACount++; // power
			ACount++; // frequency
			ACount++; // pulseWidth
			ACount++; // duration
			ACount++; // turnOn
			ACount++; // eightBitWord

			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Deserialize the next property from the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to retrieve data from.</param>
		/// <param name="propRecord">Struct of property data.</param>
		/// <returns>Status of action.</returns>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			if (propRecord.propertyName.Equals("Power"))
			{
				// Power and Frequency are stored as 8-byte doubles. PulseWidth, Duration and
				// EightBitWord are stored as 4-byte ints.
				Power = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("Frequency"))
			{
				Frequency = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("PulseWidth"))
			{
				PulseWidth = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("Duration"))
			{
				Duration = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("TurnOn"))
			{
				// TurnOn is read from a single byte, and any non-zero value means true.
				TurnOn = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			if (propRecord.propertyName.Equals("EightBitWord"))
			{
				// The EightBitWord setter accepts only 0 to 64. Other stored values leave the
				// current value as it is.
				EightBitWord = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.LEC_NOERR;
			}

			return base.PropertyFromBytes(ref byteArray, ref propRecord);
		}

		
		/// <summary>
		/// Serialize this object into the passed memory space.
		/// </summary>
		/// <param name="byteArray">Buffer to store data in.</param>
		/// <param name="jumpTableStart">Offset to start of jump table.</param>
		/// <param name="propertiesStart">Offset to start of properties.</param>
		/// <param name="numProperties">Number of properties.</param>
		/// <returns>Length of serialized data in bytes.</returns>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] mbyte = null;

			mbyte = BitConverter.GetBytes(Power);
			objutils.GetPropertyHeaders(ref byteArray, "", "Power", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(Frequency);
			objutils.GetPropertyHeaders(ref byteArray, "", "Frequency", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(PulseWidth);
			objutils.GetPropertyHeaders(ref byteArray, "", "PulseWidth", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(Duration);
			objutils.GetPropertyHeaders(ref byteArray, "", "Duration", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(TurnOn);
			objutils.GetPropertyHeaders(ref byteArray, "", "TurnOn", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			mbyte = BitConverter.GetBytes(EightBitWord);
			objutils.GetPropertyHeaders(ref byteArray, "", "EightBitWord", ref mbyte, 0, ref jumpTableStart, ref propertiesStart,ref numProperties);

			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion

		#region Overridables

		/// <summary>
		/// managebrowsable property manages what properties should be browsable
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// Display names are rebuilt with the current unit suffixes each time browsable
			// properties are managed. The suffixes come from LECLibrary and are not kept in the
			// attributes.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Power", LocStr.GetLocStr(356) + LECLibrary.DisplayPercentString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Frequency", LocStr.GetLocStr(357) + LECLibrary.DisplayFrequencyString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PulseWidth", LocStr.GetLocStr(362) + LECLibrary.DisplayMicrosecondsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("Duration", LocStr.GetLocStr(236) + LECLibrary.DisplayMillisecondsString, ref instanceProperties);
			base.ManageBrowsableProps (e);
		}
		#endregion

		#region overridden methods
		/// <summary>
		/// Returns the type of object.
		/// </summary>
		/// <param name="objType">Object with type transportable by message queue.</param>
		internal override void GetType(ref NativeObjID objType) { objType = NativeObjID.LEC_OID_LASERCONTROL; }
		#endregion

		#region LECBase Members
		/// <summary>
		/// Makes a semblance of a clone; the cloned item is of the same type, 
		/// and its properties reference the same properties as the original object.
		/// </summary>
		/// <param name="parentJob">The parent job to add the clone to, if this is not null.</param>
		/// <returns>The cloned base</returns>
		public override LECBase ShallowClone(LECJob parentJob)
		{
			return new LECLaserControl(parentJob);
		}

		/// <summary>
		/// Clone this Mark as a default object.
		/// </summary>
		/// <returns>LECMark</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase clone = new LECLaserControl(this.ParentJob);
			clone.CopyAsDefault(this);
			return clone;					   
		}

		/// <summary>
		/// Sets current local properties from the reference object as this type would as a default instance.
		/// </summary>
		/// <param name="obj">Object to copy local properties from.</param>
		public override void CopyAsDefault(LECBase obj)
		{
			LECLaserControl laserControl = obj as LECLaserControl;
			if (laserControl == null)
				return;

			// Each value passes through its setter, so the usual range checks apply to the copy.
			Power = laserControl.Power;
			Frequency = laserControl.Frequency;
			PulseWidth = laserControl.PulseWidth;
			Duration = laserControl.Duration;
			TurnOn = laserControl.TurnOn;
			EightBitWord = laserControl.EightBitWord;
			
			base.CopyAsDefault (obj);
		}
		#endregion
	}

	/// <summary>
	/// NumberDisplayAttributes singleton acts as "every fixed point" proeprty holder to leverage TypeDescriptor API
	/// </summary>
	public sealed class NumberDisplayAttributes
	{
		/// <summary>
		/// The instance is created when the type is initialized. All state lives in
		/// Settings.Default, so the object holds no data of its own.
		/// </summary>
		private static readonly NumberDisplayAttributes instanceMgr = new NumberDisplayAttributes();

		/// <summary>
		/// static constructor is lazy as compared to standard singleton java-way
		/// </summary>
		static NumberDisplayAttributes() {}

		/// <summary>
		/// private constructor to force all access via instance member
		/// </summary>
		private NumberDisplayAttributes() {}

		/// <summary>
		/// the single shared instance
		/// </summary>
		public static NumberDisplayAttributes Instance
		{
			get { return instanceMgr; }
		}

		/// <summary>
		/// current dimension units reference 
		/// </summary>
		public DisplayUnits CurrentDimensionUnits
		{
			// Reads and writes go straight to the application settings. Nothing here saves them to
			// disk.
			get { return Settings.Default.CurrentUnits; }
			set { Settings.Default.CurrentUnits = value; }
		}

		/// <summary>
		/// should dimensions show with display format?
		/// </summary>
		public bool DimensionFixedPoint
		{
			get { return Settings.Default.MarkFieldFixedPoint; }
			set { Settings.Default.MarkFieldFixedPoint = value; }
		}

		/// <summary>
		/// MIL display formatting reference
		/// </summary>
		public int MILSignificantDigits
		{
			get { return Settings.Default.MILSignificantDigits; }
			set
			{
				// The value is clamped to 0 to 5, so -2 becomes 0 and 9 becomes 5. The setting is
				// written twice, and the first write can hold the unclamped upper value.
				Settings.Default.MILSignificantDigits = Math.Max(0, value);
				Settings.Default.MILSignificantDigits = Math.Min(5, Settings.Default.MILSignificantDigits);
			}
		}

		/// <summary>
		/// MM display formatting reference
		/// </summary>
		public int MMSignificantDigits
		{
			get { return Settings.Default.MMSignificantDigits; }
			set
			{
				// This uses the same 0 to 5 clamp as MILSignificantDigits.
				Settings.Default.MMSignificantDigits = Math.Max(0, value);
				Settings.Default.MMSignificantDigits = Math.Min(5, Settings.Default.MMSignificantDigits);
			}
		}

		/// <summary>
		/// CM display formatting reference
		/// </summary>
		public int CMSignificantDigits
		{
			get { return Settings.Default.CMSignificantDigits; }
			set
			{
				// This uses the same 0 to 5 clamp as MILSignificantDigits.
				Settings.Default.CMSignificantDigits = Math.Max(0, value);
				Settings.Default.CMSignificantDigits = Math.Min(5, Settings.Default.CMSignificantDigits);
			}
		}

		/// <summary>
		/// IN display formatting reference
		/// </summary>
		public int INSignificantDigits
		{
			get { return Settings.Default.INSignificantDigits; }
			set
			{
				// This uses the same 0 to 5 clamp as MILSignificantDigits.
				Settings.Default.INSignificantDigits = Math.Max(0, value);
				Settings.Default.INSignificantDigits = Math.Min(5, Settings.Default.INSignificantDigits);
			}
		}
	}
}
