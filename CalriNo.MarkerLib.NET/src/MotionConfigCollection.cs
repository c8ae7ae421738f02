using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
#pragma warning disable 1591
    /// <summary>
    /// This class serves as a container for objects of the MotionConfig class.
    /// </summary>
    /// <seealso cref="T:CalriNo.MarkerLib.NET.MotionConfig"/>
    /// <remarks>This class is, in essence, a shell that provides little functionality over
    /// an ArrayList. It is taken advantage of by the MarkerLibTxt and its support libraries
    /// and otherwise serves no purpose.</remarks>
    public sealed class MotionConfigCollection : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Constructs a new MotionConfigCollection instance.
        /// </summary>
        public MotionConfigCollection()
        {
        }


        /// <summary>
        /// Constructor which will copy the first <i>range</i> number of objects
        /// from a MotionConfigCollection instance to a new MotionConfigCollection instance.
        /// </summary>
        /// <param name="coll">The source collection to copy from.</param>
        /// <param name="range">The number of objects from the beginning of the list to copy.</param>
        /// <remarks>This constructor is taken advantage of by the MarkerLibTxt and its support libraries.</remarks>        
        /// <seealso cref="Add"/>
        public MotionConfigCollection(ref MotionConfigCollection coll, int range)
        {            
            // A null source leaves the new collection empty and does not throw.
            if(coll == null)            
                return;

            // When range exceeds the source count, nothing is copied and the collection stays
            // empty. For example, with 3 items, range 2 copies items 0 and 1, range 3 copies all,
            // but range 4 copies nothing.
            if (range > coll.Count)
                return;

            // Items are added by reference, so the new collection shares MotionConfig instances
            // with the source.
            for (int i = 0; i < range; i ++)
            {
                this.Add(coll[i]);        
            }
        }

        /// <summary>
        /// Embeds a MotionConfig instance into the collection.
        /// </summary>
        /// <param name="obj">The MotionConfig instance that is to be copied into the collection.</param>
        public void Add(MotionConfig obj)
        {
            List.Add(obj);
        }
        
        /// <summary>
        /// The indexer that allows member objects to be retrieved by their index.
        /// </summary>
        /// <param name="index">The zero-based index of the contained object to obtain.</param>
        /// <value>The MotionConfig object at the specified index.</value>
        public MotionConfig this[int index]
        {
            // The cast throws if a non-MotionConfig item was placed in the list through the IList
            // interface of CollectionBase.
            get { return (MotionConfig)List[index]; }                
        }

        #region ICustomTypeDescriptor Members
        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to provide expansion in the 
        /// PropertyGrid Control.
        /// </summary>
        /// <returns>A collection of properties that represent the contents of the MotionConfigCollection instance.
        /// </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // One descriptor is created per item, so the property grid shows each element as its
            // own expandable row.
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

            for (int i = 0; i < this.List.Count; i++)
            {
                GlobalizedMotionConfigCollectionPropertyDescriptor pd = new GlobalizedMotionConfigCollectionPropertyDescriptor(this, i);
                properties.Add(pd);
            }

            return properties;
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the type of attributes to look for within the target property grid control.
        /// </summary>
        /// <param name="attributes">The desired attributes to search for within the property grid.</param>
        /// <returns>An EventDescriptor collection with only the attributes specified passed to the method.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            // Passing true skips the custom descriptor, which avoids recursing back into this
            // implementation.
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the events to search for within the target property grid control.
        /// </summary>
        /// <returns>An EventDescriptor collection with all events.</returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);                
        }

        /// <summary>
        /// This method automatically returns the name of the collection.  Without
        /// this method the property grid control would recognize the collection as a simple object.
        /// </summary>
        /// <returns>Text that represents the custom type that this object represents.</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the contents to search for expansion within the target property grid control.
        /// </summary>
        /// <param name="pd">The property descriptor container that library has already deemed
        /// as possible to use and pass for data conversions.</param>
        /// <returns>The object that is to provide expansion within the property grid.</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor is owned by the collection itself; the item is reached through the
            // index that each descriptor holds.
            return this;
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the attributes to search for within the target property grid control.
        /// </summary>
        /// <returns>A collection of attributes used for display formatting within the property grid.</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// This method automatically returns the name of the collection.  Without
        /// this method the property grid control would recognize the collection as a simple object.
        /// </summary>
        /// <returns>Text that represents the custom type that this object represents.</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the type of editor to look for to handle the type of item as returned through expansion
        /// within the target property grid control.
        /// </summary>
        /// <param name="editorBaseType">The type of editor to search for to help handle changes and 
        /// loading.</param>
        /// <returns>The type of editor that will be used within the property grid.</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the default field to show initially within the target property grid control.
        /// </summary>
        /// <returns>The default property to start display with within the property grid.</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the default event to load when the target object selected is initalized.
        /// </summary>
        /// <returns>The default event to begin working with within the property grid.</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the class type during data gathering operations with the target property grid control.
        /// </summary>
        /// <returns>The class of the object to work with obtained through reflection.</returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the properties to search for within the target property grid control with attribute consideration.
        /// </summary>
        /// <param name="attributes">The desired attributes to search for within the property grid.</param>
        /// <returns>A collection of properties that represent the contents of the MotionConfigCollection instance.
        /// Attributes are ignored.</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so the grid always receives every item.
            return this.GetProperties(); // No filtering
        }
        #endregion                

    }
#pragma warning restore 1591
}
