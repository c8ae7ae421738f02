using System;
using System.ComponentModel;
using System.Collections;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LaserCollection.
	/// </summary>
	public sealed class LaserCollection : CollectionBase, ICustomTypeDescriptor
	{
		#region Constructor
		/// <summary>
		/// 
		/// </summary>
		public LaserCollection()
		{
			// Empty Constructor
		}
		/// <summary>
		/// Ctor used to copy.
		/// </summary>
		/// <param name="coll">collection to copy</param>
		/// <param name="range"> count of collection</param>
		public LaserCollection(ref  LaserCollection coll, int range)
		{
			
			// Nothing is copied when range is bigger than coll.Count; with 5 items,
			// range 4 copies items 0 to 3, and range 5 copies all of them.
			if(coll == null || range > coll.Count )
				return;
			for(int i = 0; i < range; i++)
			{
				// Items are shared with the source list, not cloned.
				Add(coll[i]);
			}
		}
		#endregion constructor
		#region CollectionBase
		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="obj">A laser configuration object.</param>
		public void Add(LaserConfig obj)
		{
			this.List.Add(obj);
		}

		/// <summary>
		/// Gets an item from the collection.
		/// </summary>
		
		public LaserConfig this[int index]
		{
			// The cast fails for any item not added through Add.
			get {return (LaserConfig)this.List[index];}
		}
		#endregion CollectionBase
		#region CusromTypeDescriptor
		/// <summary>
		/// Implements GetProperties method of the ICustomTypeDescriptor interface.
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// Each entry becomes its own property, so a property grid lists the lasers by
			// position.
			PropertyDescriptorCollection pdc = 
				new PropertyDescriptorCollection(null);
			// iterate through the List and make a PropertyDescriptor out of each object
			for(int i = 0; i < this.List.Count; i++)
			{
				GlobalizedLaserCollectionPropertyDescriptor pd = new
					GlobalizedLaserCollectionPropertyDescriptor(this, i);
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
			return TypeDescriptor.GetConverter(this,true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public object GetEditor(Type editorBaseType)
		{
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
			// The attribute filter is ignored; every laser is always returned.
			return GetProperties();
		}
		#endregion unused
		#endregion CustomTypeDescriptor
		
		

	}
   

	

	
}
