using System;
using System.ComponentModel;
using System.Collections;

namespace CalriNo.MarkerLib.NET {
	/// <summary>
	/// The fonts installed in the engine, as LECLibrary reads them (LECLibrary.FontCollection), for
	/// LECLibrary, the font converters, the string editor and its property descriptor.
	/// </summary>
	public sealed class AllFontsCollection : CollectionBase, ICustomTypeDescriptor {
		public void Add(InstalledFont font) {
			List.Add(font);
		}

		public InstalledFont this[int index] {
			get { return (InstalledFont)List[index]; }
		}

		/// <summary>
		/// One descriptor per font, built from the count at call time, so the grid lists each font
		/// as its own entry.
		/// </summary>
		public PropertyDescriptorCollection GetProperties() {
			PropertyDescriptorCollection props = new PropertyDescriptorCollection(null);
			for (int i = 0; i < this.List.Count; i++) {
				props.Add(new GlobalizedAllFontsCollectionPropertyDescriptor(this, i));
			}
			return props;
		}

		#region ICustomTypeDescriptor Members

		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			// Passing true makes TypeDescriptor skip this ICustomTypeDescriptor; without it these
			// calls would come back here and recurse.
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Descriptors report the collection itself as the owner.
		/// </summary>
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

		/// <summary>
		/// The attribute filter is ignored; every font is returned whatever is asked.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			return GetProperties();
		}

		#endregion
	}
}
