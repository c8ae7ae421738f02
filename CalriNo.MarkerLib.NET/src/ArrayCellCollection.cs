using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// The cells of a mark's array: each cell marks the object again at its offset. Used by
	/// LECMark, the array cell editor and its property descriptor, like ShiftCodeCollection.
	/// </summary>
	public sealed class ArrayCellCollection : CollectionBase, ICustomTypeDescriptor {
		private LECBase parentObject;

		public ArrayCellCollection(LECBase parentObject) {
			this.parentObject = parentObject;
		}

		[Browsable(false)]
		public LECBase ParentObject {
			get { return this.parentObject; }
		}

		public void Add(ArrayCell cell) {
			List.Add(cell);
		}

		/// <summary>
		/// Inserts before index. An index less than zero or greater than Count throws.
		/// </summary>
		public void Add(ArrayCell cell, int index) {
			List.Insert(index, cell);
		}

		public void Remove(ArrayCell cell) {
			List.Remove(cell);
		}

		public int IndexOf(ArrayCell cell) {
			return List.IndexOf(cell);
		}

		public ArrayCell this[int index] {
			get { return (ArrayCell)List[index]; }
		}

		/// <summary>
		/// Enumerates the cells as ArrayCell, so a foreach over the collection gets typed items.
		/// </summary>
		public new IEnumerator<ArrayCell> GetEnumerator() {
			foreach (ArrayCell cell in List)
				yield return cell;
		}

		/// <summary>
		/// Each cell is cloned against the same parent, so the copy shares the parent but no cells.
		/// </summary>
		public ArrayCellCollection Clone() {
			ArrayCellCollection cells = new ArrayCellCollection(this.ParentObject);
			foreach (ArrayCell cell in this.List) {
				cells.Add(cell.Clone(ParentObject));
			}
			return cells;
		}

		/// <summary>
		/// Widens the given extents (left/right on X, top/bottom on Y) by every cell's offset, so
		/// they span all the places the array marks the object. The extents come in as the caller's
		/// starting values (the object itself at offset 0) and only grow.
		/// </summary>
		public void GetArrayMinMax(ref double left, ref double right, ref double top, ref double bottom) {
			foreach (ArrayCell cell in this.List) {
				left = Math.Min(left, cell.CellXOffset);
				right = Math.Max(right, cell.CellXOffset);
				top = Math.Min(top, cell.CellYOffset);
				bottom = Math.Max(bottom, cell.CellYOffset);
			}
		}

		public PropertyDescriptorCollection GetProperties() {
			PropertyDescriptorCollection props = new PropertyDescriptorCollection(null);
			for (int i = 0; i < this.List.Count; i++) {
				props.Add(new GlobalizedArrayCellCollectionPropertyDescriptor(this, i));
			}
			return props;
		}

		/// <summary>
		/// Each new cell sets which of its properties are browsable as soon as it joins the list.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			ArrayCell cell = value as ArrayCell;
			if (cell != null) {
				cell.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { cell }, null, String.Empty));
			}
			base.OnInsertComplete(index, value);
		}

		#region ICustomTypeDescriptor Members

		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd) {
			return this;
		}

		public AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes(this, true);
		}

		public TypeConverter GetConverter() {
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

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			return GetProperties();
		}

		#endregion
	}
}
