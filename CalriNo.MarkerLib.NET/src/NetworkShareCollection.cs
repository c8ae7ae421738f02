using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	#region "NetworkShareCollection"

	/// <summary>
	/// NetworkShareCollection contains a collection of LECNetworkShare objects
	/// </summary>
	[TypeConverter(typeof(NetworkShareCollectionConverter))]
	sealed internal class NetworkShareCollection : CollectionBase, ICustomTypeDescriptor
	{
		#region "CTORs"

		public NetworkShareCollection() : base()
		{
		}
		#endregion

		#region "Mandatory Members"

		/// <summary>
		/// Need this to set the current dirty flag correctly
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// If the other is not the same type...
			if(!(obj is NetworkShareCollection))
				return false;
			
			// Typecast to NetworkShareCollection
			NetworkShareCollection other = obj as NetworkShareCollection;
			
			// If the collection count is not the same, then changes...
			if(this.Count != other.Count)
				return false;

			// Loop trough the list to check if there's any different between
			// both objects
			for(int i = 0; i < this.Count; i++)
			{
				// Items are compared in order by their own Equals, so the same shares in a
				// different order count as not equal.
				if(!(this.List[i]).Equals(other[i]))
					return false;	// Different objects... return false
			}
			
			// There's no difference... all objects are equal to each other
			return true;
		}
		
		/// <summary>
		/// Just need to call the base object
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Uses reference hashing. Two collections with equal contents can still give different
			// hash codes.
			return base.GetHashCode();
		}

		#endregion

		#region "Network share collection methods"

		/// <summary>
		/// Add network share object to collection
		/// </summary>
		/// <param name="obj"></param>
		public void Add(LECNetworkShare obj)
		{
			List.Add(obj);
		}

		/// <summary>
		/// Find index of object passed as parameter
		/// </summary>
		/// <param name="obj">Object to find</param>
		/// <returns>-1 if there's no such object, or the index of the fount element</returns>
		public int IndexOf(LECNetworkShare obj)
		{
			return List.IndexOf(obj);
		}

		/// <summary>
		/// Get item from collection internal list by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public LECNetworkShare this[int index]
		{
			get
			{
				return (LECNetworkShare)List[index];
			}
		}

		#endregion

		#region "Clone collection"

		/// <summary>
		/// Clone object
		/// </summary>
		/// <returns></returns>
		public NetworkShareCollection Clone()
		{
			NetworkShareCollection network = new NetworkShareCollection();

			// Clones each item, so changing the copy does not change the original.
			foreach(LECNetworkShare item in this.List)
			network.Add(item.Clone());

			return network;
		}
		#endregion

		#region "ICustomTypeDescriptor Members"

		/// <summary>
		/// Get properties
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// Create a new collection object PropertyDescriptorCollection
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

			// Iterate the list
			for( int i = 0; i < this.List.Count; i++ )
			{
				// For each network share, create a property descriptor and add it
				// to the property descriptor collection
				GlobalizedNetworkShareCollectionPropertyDescriptor pd = new GlobalizedNetworkShareCollectionPropertyDescriptor(this, i);
				pds.Add(pd);
			}

			// Return the collection
			return pds;
		}

        /// <summary>
        /// Manage properties messages
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            // Called after every insert, so a new share has its browsable properties set up before
            // anything reads it.
            if (value is LECNetworkShare)
            {
                LECNetworkShare itemToAdd = value as LECNetworkShare;
                itemToAdd.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { itemToAdd }, null, string.Empty));
            }
            base.OnInsertComplete(index, value);
        }

		/// <summary>
		/// Get events
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// Bypasses the per-item descriptors and returns the class's ordinary properties.
			return TypeDescriptor.GetProperties(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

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

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Attributes are ignored. Filtered calls get the same per-share properties as
			// unfiltered ones.
			return this.GetProperties();
		}
		#endregion
	}
	#endregion
}
