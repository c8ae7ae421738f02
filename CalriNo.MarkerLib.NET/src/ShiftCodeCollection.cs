using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
	/// </summary>
	[Editor(typeof(ShiftCodeCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(ShiftCodeCollectionConverter))]
	public sealed class ShiftCodeCollection : CollectionBase, ICustomTypeDescriptor {
		private LECBase parentObject;

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public ShiftCodeCollection(LECBase parentObject) {
			this.parentObject = parentObject;
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public ShiftCodeCollection(ref ShiftCodeCollection coll, int range) {
			// Copies only when range is at most Count, so every item may be taken.
			// Example: with 3 items, range 2 copies two and range 3 copies all three. A null source, or
			// a range that is too large, leaves the collection empty.
			if (coll == null || range > coll.Count) return;
			// Items are shared with the source, not cloned. The parent object is never set here,
			// so ParentObject stays null.
			for (int i = 0; i < range; i++)
				Add(coll[i]);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		[Browsable(false)]
		public LECBase ParentObject {
			get { return this.parentObject; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public void Add(ShiftCode shift) {
			// Goes through CollectionBase.List, so OnInsertComplete runs for each added item.
			List.Add(shift);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public void Add(ShiftCode obj, int index) {
			// Inserts before index. An index less than zero or greater than Count throws.
			List.Insert(index, obj);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public void Remove(ShiftCode obj) {
			// Does nothing when the item is absent.
			List.Remove(obj);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public int IndexOf(ShiftCode obj) {
			return List.IndexOf(obj);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public ShiftCode this[int index] {
			get { return (ShiftCode)List[index]; }
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public ShiftCodeCollection Clone() {
			ShiftCodeCollection shifts = new ShiftCodeCollection(this.ParentObject);
			foreach (ShiftCode shift in this.List) {
				// Each item is cloned against the same parent, so the copy and the original share
				// the parent but no items.
				shifts.Add(shift.Clone(ParentObject));
			}
			return shifts;
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public PropertyDescriptorCollection GetProperties() {
			// One descriptor per item, bound by position. The descriptors no longer line up with
			// the items once the list is reordered or shrunk, so they must be fetched again.
			PropertyDescriptorCollection props = new PropertyDescriptorCollection(null);
			for (int i = 0; i < this.List.Count; i++) {
				GlobalizedShiftCodeCollectionPropertyDescriptor gpd = new GlobalizedShiftCodeCollectionPropertyDescriptor(this, i);
				props.Add(gpd);
			}
			return props;
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			// Runs after every insert, including Add, so each new shift code sets which of its
			// properties are browsable as soon as it joins the list.
			if ((value is ShiftCode)) {
				ShiftCode ts = value as ShiftCode;
				ts.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { ts }, null, String.Empty));
			}
			base.OnInsertComplete(index, value);
		}

		#region ICustomTypeDescriptor Members

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) {
			// Property descriptors are evaluated against the collection itself, not against an
			// item.
			return this;
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public TypeConverter GetConverter() {
			return TypeDescriptor.GetConverter(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public object GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public string GetClassName() {
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// THIS IS REQURIED FOR AutoMark VS.2005 Control compatibility
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			// Ignores the attribute filter, so a property grid always gets every item.
			return GetProperties();
		}

		#endregion
	}
}
