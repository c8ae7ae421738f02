using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;

using CalriNo.Devices;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents a collection of BaseMotionDevices
	/// </summary>
	[TypeConverter(typeof(MotionDeviceCollectionConverter))]
	public sealed class MotionDeviceCollection : CollectionBase, ICustomTypeDescriptor
	{		
		/// <summary>
		/// Constructor for MotionDeviceCollection
		/// </summary>
		public MotionDeviceCollection()
		{
		}

		/// <summary>
		/// Constructor for MotionDeviceCollection
		/// </summary>
		/// <param name="name"></param>
		/// <param name="coll"></param>
		/// <param name="range"></param>
		public MotionDeviceCollection(string name, ref MotionDeviceCollection coll, int range)
		{
			if(coll == null || range > coll.Count)
				return;
			for(int i = 0; i < range; i++)
				this.Add(coll[i]);
		}

		/// <summary>
		/// Adds a BaseMotionDevice to the collection
		/// </summary>
		/// <param name="axis"></param>
		public void Add(BaseMotionDevice axis)
		{
			// Triggers OnInsertComplete, which sets the device's browsable properties.
			List.Add(axis as System.Object);
		}

		/// <summary>
		/// Adds a BaseMotionDevice to the collection at a particular index
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="index"></param>
		public void Add(BaseMotionDevice obj, int index)
		{
			// An index outside 0..Count throws.
			this.List.Insert(index, obj as System.Object);
		}

		/// <summary>
		/// Removes a BaseMotionDevice from the collection
		/// </summary>
		/// <param name="obj"></param>
		public void Remove(BaseMotionDevice obj)
		{
			List.Remove(obj);
		}

		/// <summary>
		/// Gets the index of a given BaseMotionDevice
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int IndexOf(BaseMotionDevice obj)
		{
			return List.IndexOf(obj as System.Object);
		}
		
		/// <summary>
		/// Gets a BaseMotionDevice a particular index
		/// </summary>
		public BaseMotionDevice this[int index] 
		{
			// The cast throws if a different type was stored through the IList interface.
			get {return (BaseMotionDevice)this.List[index];}
		}
		
		/// <summary>
		/// Makes a copy of a MotionDeviceCollection
		/// </summary>
		/// <returns></returns>
		public MotionDeviceCollection Clone()
		{
			MotionDeviceCollection newColl = new MotionDeviceCollection();
			foreach(BaseMotionDevice axis in this.List)
			{
				newColl.Add(axis.Clone());
			}
			return newColl;
		}

		/// <summary>
		/// Get the properties for the MotionDeviceCollection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
				// One descriptor per device, keyed by its index in the list.
				PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
				for (int i = 0; i < this.List.Count; i++)
						
				{
								GlobalizedMotionDeviceCollectionPropertyDescriptor pd = new GlobalizedMotionDeviceCollectionPropertyDescriptor(this,i);
								pdc.Add(pd);
				}
				return pdc;
		}

		/// <summary>
		/// Handles the addition of a BaseMotionDevice to the collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index,Object value)
		{
			
			if(value is BaseMotionDevice)
			{
				BaseMotionDevice outDev = value as BaseMotionDevice;
				outDev.ManageBrowsableProps();
			}
			base.OnInsertComplete (index, value);
		}

		#region ICustomTypeDescriptor
		
		/// <summary>
		/// Get the EventDescriptors for the collection
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Gets the EventDescriptors for the collection
		/// </summary>
		/// <returns></returns>
		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents() 
		{ 
			return TypeDescriptor.GetEvents(this, true); 
		}

		/// <summary>
		/// Gets the component name of the collection
		/// </summary>
		/// <returns></returns>
		public String GetComponentName() 
		{ 
			return TypeDescriptor.GetComponentName(this, true); 
		}

		/// <summary>
		/// Gets the property owner for a PropertyDescriptor
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		public Object GetPropertyOwner(PropertyDescriptor pd) 
		{ 
			// Every descriptor reads from this collection, so the collection is the owner.
			return this; 
		}

		/// <summary>
		/// Gets the AttributeCollection for the collection.
		/// </summary>
		/// <returns></returns>
		public AttributeCollection GetAttributes() 
		{ 
			return TypeDescriptor.GetAttributes(this, true); 
		}

		/// <summary>
		/// Gets the TypeConverter for the collection.
		/// </summary>
		/// <returns></returns>
		public TypeConverter GetConverter()
		{ 
			return TypeDescriptor.GetConverter(this, true); 
		}

		/// <summary>
		/// Gets the editor type for the collection
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public Object GetEditor(Type editorBaseType) 
		{ 
			return TypeDescriptor.GetEditor(this, editorBaseType, true); 
		}

		/// <summary>
		/// Gets the default PropertyDescriptor for the collection.
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptor GetDefaultProperty()
		{ 
			return TypeDescriptor.GetDefaultProperty(this, true); 
		}

		/// <summary>
		/// Gets the default EventDescriptor for the collection.
		/// </summary>
		/// <returns></returns>
		public EventDescriptor GetDefaultEvent() 
		{ 
			return TypeDescriptor.GetDefaultEvent(this, true); 
		}

		/// <summary>
		/// Gets the class name for the collection.
		/// </summary>
		/// <returns></returns>
		public String GetClassName() 
		{ 
			return TypeDescriptor.GetClassName(this, true); 
		}

		/// <summary>
		/// Gets the properties for the collection.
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
