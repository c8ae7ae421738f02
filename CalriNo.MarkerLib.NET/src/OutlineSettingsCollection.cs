/*
 * Keeps an ordered list of OutlineSettings on top of CollectionBase and attaches a custom
 * converter and editor through attributes. Through ICustomTypeDescriptor, GetProperties reports
 * one GlobalizedOutlineSettingsCollectionPropertyDescriptor per item, built from the collection
 * and that item's index. The remaining descriptor queries forward to TypeDescriptor's default
 * answers for this object.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Reflection;

namespace CalriNo.MarkerLib.NET
{
	#region Collection Class

	/// <summary>
	/// A typed collection of outline settings
	/// </summary>
	[TypeConverter(typeof(OutlineSettingsCollectionConverter))]
	[Editor(typeof(OutlineSettingsCollectionEditor), typeof(UITypeEditor))] 
	public sealed class OutlineSettingsCollection : CollectionBase, ICustomTypeDescriptor
	{
		#region Constructors

		public OutlineSettingsCollection()
		{
		}

		/// <summary>
		/// Copies the first range items of coll in index order. If coll is null or range exceeds
		/// its count, the collection stays empty: with three items, range 2 copies items 0 and 1,
		/// while range 4, or a negative range, copies none.
		/// </summary>
		public OutlineSettingsCollection(ref OutlineSettingsCollection coll, int range)
		{
            if (coll == null || range > coll.Count)
                return;

            for (int i = 0; i < range; i++)
                this.Add(coll[i]);
		}

		#endregion


		#region Methods

		public void Add(OutlineSettings obj)
		{
			this.List.Add(obj);
		}

		#endregion


		#region Properties
		/// <summary>
		/// Read-only typed access; an index outside 0 to Count-1 throws from the underlying list.
		/// </summary>
		public OutlineSettings this[int index]
		{
			get {return (OutlineSettings)List[index];}
		}
		#endregion

		#region ICustomTypeDescriptor interface definitions
		public PropertyDescriptorCollection GetProperties()
		{
			// Create a new collection object PropertyDescriptorCollection
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
       
			// Iterate the list of items
			for (int i = 0; i < this.List.Count; i++)
			{     
				// For each item in the collection, create a property descriptor
				// and add it to the PropertyDescriptorCollection instance
				GlobalizedOutlineSettingsCollectionPropertyDescriptor pd = 
					new GlobalizedOutlineSettingsCollectionPropertyDescriptor(this, i);
				pds.Add(pd);      
			}      
			// return the property descriptor
			return pds;
		}
		/// <summary>
		/// Passing true ignores custom type descriptors, which keeps TypeDescriptor from calling
		/// back into these same methods and recursing.
		/// </summary>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

        /// <summary>
        /// Makes the collection itself the owner of every item descriptor.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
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

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		/// <summary>
		/// Ignores the filter attributes and returns the same per-item descriptors as
		/// GetProperties().
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return this.GetProperties();
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}
		#endregion
	}
	#endregion
}
