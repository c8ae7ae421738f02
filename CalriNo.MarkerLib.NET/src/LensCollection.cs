/*
 * Holds LensConfig items in a list-backed collection and shows each one to a property grid as its
 * own property. GetProperties builds one descriptor per index, and the remaining
 * ICustomTypeDescriptor members return the default TypeDescriptor answers for this object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CalriNo.MarkerLib.NET
{
    public sealed class LensCollection : CollectionBase, ICustomTypeDescriptor
    {
        public LensCollection() { }

        /// <summary>
        /// Copies the first range lenses as shared references. Copying happens only when range is
        /// not above Count: with Count 3, range 3 copies all lenses and range 4 copies none.
        /// </summary>
        public LensCollection(ref LensCollection coll, int range)
        {
            if (coll == null || range > coll.Count)
                return;
            for (int i = 0; i < range; i++)
                Add(coll[i]);
        }

        public void Add(LensConfig obj)
        {
            List.Add(obj);
        }

        /// <summary>
        /// Read-only access by index; an index outside 0 to Count-1 throws from the underlying
        /// list.
        /// </summary>
        public LensConfig this[int index]
        {
            get { return (LensConfig)List[index]; }
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// Descriptors are rebuilt on every call, so the grid always sees the current count: with
        /// three lenses it gets descriptors for indexes 0, 1 and 2.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection columns = new PropertyDescriptorCollection(null);
            for (int i = 0; i < List.Count; i++)
            {
                GlobalizedLensCollectionPropertyDescriptor pd = new GlobalizedLensCollectionPropertyDescriptor(this, i);
                columns.Add(pd);
            }
            return columns;
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Passing true skips custom type descriptors, so TypeDescriptor does not call back into
        /// this class's own ICustomTypeDescriptor methods and loop.
        /// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// The collection itself is the owner, so the per-index descriptors receive it as their
        /// component.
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

        /// <summary>
        /// The attribute filter is ignored; filtered and unfiltered requests get the same per-index
        /// descriptors.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
        #endregion

        #endregion
    }
}
