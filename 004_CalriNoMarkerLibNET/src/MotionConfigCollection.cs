namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections.Generic;
    using WW.Cad.Model;
    using CalriNo.MarkerLib.NET.Collection_Types;
    using System.Reflection;
    using System.ComponentModel;
    using CalriNo.MarkerLib.NET.Printing_Types;

    /// <summary>
    /// This is a generic collection type (only dealing with motion profile objects)
    /// </summary>
    public sealed class MotionConfigCollection : System.Collections.CollectionBase, ICustomTypeDescriptor
    {
        #region Class Implementation...

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public MotionConfigCollection() { }

        /// <summary>
        /// Insert's a duplicate of the range of the specified collection
        /// </summary>
        /// <param name="coll">The collection to retrieve a range of</param>
        public MotionConfigCollection(ref MotionConfigCollection coll, int range)
        {
            // The same bound rule applies as for layers: range must not exceed Count, and the
            // first range profiles are shared by reference.
            if (coll == null || range > coll.Count)
                return;

            for (int index = 0; index < range; index++)
            {
                this.Add(coll[index]);
            }
        }

        /// <summary>
        /// Adds a new motion profile to this collection
        /// </summary>
        /// <param name="obj">The <see cref="MotionConfig"/> to add</param>
        public void Add(MotionConfig obj)
        {
            base.List.Add(obj);
        }

        /// <summary>
        /// Provides indexing access to this collection
        /// </summary>
        public MotionConfig this[int index]
        {
            get
            {
                return ((MotionConfig)base.List[index]);
            }
        }

        /// <summary>
        /// This method returns a collection of pointers to the properties of this object.
        /// </summary>
        /// <returns>the collection of pointers</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection propsColl = new PropertyDescriptorCollection(null);
            // Each profile is shown by its index. The collection must not change while the
            // descriptors are in use.
            for (int index = 0; index < base.List.Count; index++)
            {
                GlobalizedMotionConfigCollectionPropertyDescriptor pdColl = new GlobalizedMotionConfigCollectionPropertyDescriptor(this, index);
                propsColl.Add(pdColl);
            }
            return propsColl;
        }
        #endregion

        #region ICustomTypeDescriptor explicit interface implementation

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        #endregion

        #region ICustomTypeDescriptor Members

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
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
            return (this.GetProperties());
        }
        #endregion
    }
}
