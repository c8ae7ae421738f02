using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for FillSettingsCollection.
	/// </summary>
	[TypeConverter(typeof(FillSettingsCollectionConverter)), Editor(typeof(FillSettingsCollectionEditor), typeof(UITypeEditor))]
	public sealed class FillSettingsCollection : CollectionBase, ICustomTypeDescriptor
	{
		#region Constructor
		/// <summary>
		/// 
		/// </summary>
		public FillSettingsCollection()
		{
			// Empty Constructor
		}
		/// <summary>
		/// Ctor used to copy.
		/// </summary>
		/// <param name="coll">collection to copy</param>
		/// <param name="range"> count of collection</param>
		public FillSettingsCollection(ref  FillSettingsCollection coll, int range)
		{
			
			// Nothing is copied when range is bigger than coll.Count; with 3 items,
			// range 2 copies items 0 and 1, and range 3 copies all three.
			if(coll == null || range > coll.Count )
				return;
			for(int i = 0; i < range; i++)
			{
				// References are shared, so editing a copied item also changes the source.
				Add(coll[i]);
			}
		}
		#endregion constructor
		#region CollectionBase
		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="obj">A fill settings object.</param>
		public void Add(FillSettings obj)
		{
			this.List.Add(obj);
		}

		/// <summary>
		/// Gets an item from the collection.
		/// </summary>
		
		public FillSettings this[int index]
		{
			// The cast fails for any item not added through Add.
			get {return (FillSettings)this.List[index];}
		}
		#endregion CollectionBase
		#region CusromTypeDescriptor
		/// <summary>
		/// Implements GetProperties method of the ICustomTypeDescriptor interface.
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// Each entry becomes its own property, so a property grid lists the fill settings by
			// position.
			PropertyDescriptorCollection pdc = 
				new PropertyDescriptorCollection(null);
			// iterate through the List and make a PropertyDescriptor out of each object
			for(int i = 0; i < this.List.Count; i++)
			{
				GlobalizedFillSettingsCollectionPropertyDescriptor pd = new
					GlobalizedFillSettingsCollectionPropertyDescriptor(this, i);
				pdc.Add(pd);
			}
			return pdc;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			// Events are not handled by this wrapper.
			return TypeDescriptor.GetEvents(this,attributes,true);
		}
		/// <summary>
		/// Implemented explicitly, so the no-argument form is reached only through the interface.
		/// </summary>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public String GetComponentName()
		{
			// For the rest of the descriptor members, true skips this custom descriptor and uses
			// the default type information, which avoids calling back into this class.
			return TypeDescriptor.GetComponentName(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// "this" is tye owner of the property
			return this;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public TypeConverter  GetConverter()
		{
			// The default lookup means the TypeConverter attribute on this class is what the grid
			// uses.
			return TypeDescriptor.GetConverter(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public object GetEditor(Type editorBaseType)
		{
			// The default lookup means the Editor attribute on this class is what the grid uses.
			return TypeDescriptor.GetEditor(this,editorBaseType,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this,true);
		}

		#region Unused
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this,true);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored; every entry is always returned.
			return GetProperties();
		}
		#endregion unused
		#endregion CustomTypeDescriptor
		
		

	}
   

	

	
}
