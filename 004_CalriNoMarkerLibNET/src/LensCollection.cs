using CalriNo.LocalizedStrings;
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents a collection of LensConfig objects.
	/// </summary>
	public sealed class LensCollection : CollectionBase, ICustomTypeDescriptor
	{		
		/// <summary>
		/// Constructor for LensCollection
		/// </summary>
		public LensCollection()
		{
		}

		/// <summary>
		/// Constructor for the LensCollection
		/// </summary>
		/// <param name="coll"></param>
		/// <param name="range"></param>
		public LensCollection(ref LensCollection coll, int range)
		{
			if(coll == null || range > coll.Count)
				return;
			for(int i = 0; i < range; i++)
				this.Add(coll[i]);
		}
		
		/// <summary>
		/// Adds a LensConfig to the collection
		/// </summary>
		/// <param name="obj"></param>
		public void Add(LensConfig obj)
		{
			// Unlike the other collections, no insert hook runs here, so lens entries get no
			// browsable setup on add.
			List.Add(obj as System.Object);
		}

		/// <summary>
		/// Gets a LensConfig from the collection at a particular index
		/// </summary>
		public LensConfig this[int index] 
		{
			// The cast throws if a different type was stored through the IList interface.
			get {return (LensConfig)this.List[index];}
		}
		
		#region ICustomTypeDescriptor
		/// <summary>
		/// Gets the properties for a lens collection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
				// One descriptor per lens, keyed by its index.
				PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
				for (int i = 0; i < this.List.Count; i++)
						
				{
								GlobalizedLensCollectionPropertyDescriptor pd = new GlobalizedLensCollectionPropertyDescriptor(this,i);
								pdc.Add(pd);
				}
				return pdc;
		}

		/// <summary>
		/// Gets the event descriptors for the lens collection with particular attributes
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Gets the event descriptors for the lens collection
		/// </summary>
		/// <returns></returns>
		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents() 
		{ 
			return TypeDescriptor.GetEvents(this, true); 
		}

		/// <summary>
		/// Gets the component name for the lens collection
		/// </summary>
		/// <returns></returns>
		public String GetComponentName() 
		{ 
			return TypeDescriptor.GetComponentName(this, true); 
		}

		/// <summary>
		/// Gets the property owner for a particular PropertyDescriptor
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		public Object GetPropertyOwner(PropertyDescriptor pd) 
		{ 
			// Descriptors resolve values through this collection, so it is the owner for all of
			// them.
			return this; 
		}

		/// <summary>
		/// Gets the attribute collection for the lens collection
		/// </summary>
		/// <returns></returns>
		public AttributeCollection GetAttributes() 
		{ 
			return TypeDescriptor.GetAttributes(this, true); 
		}

		/// <summary>
		/// Gets the type converter for the lens collection
		/// </summary>
		/// <returns></returns>
		public TypeConverter GetConverter()
		{ 
			return TypeDescriptor.GetConverter(this, true); 
		}

		/// <summary>
		/// Gets the editor for the lens collection
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public Object GetEditor(Type editorBaseType) 
		{ 
			return TypeDescriptor.GetEditor(this, editorBaseType, true); 
		}

		/// <summary>
		/// Gets the default property for the lens collection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptor GetDefaultProperty()
		{ 
			return TypeDescriptor.GetDefaultProperty(this, true); 
		}

		/// <summary>
		/// Gets the default event for the lens collection
		/// </summary>
		/// <returns></returns>
		public EventDescriptor GetDefaultEvent() 
		{ 
			return TypeDescriptor.GetDefaultEvent(this, true); 
		}

		/// <summary>
		/// Gets the class name for the lens collection
		/// </summary>
		/// <returns></returns>
		public String GetClassName() 
		{ 
			return TypeDescriptor.GetClassName(this, true); 
		}

		/// <summary>
		/// Gets the properties for the lens collection with a given set of attributes
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ 
			return GetProperties();
		}
		#endregion

	}
}
