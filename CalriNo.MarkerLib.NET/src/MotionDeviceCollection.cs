/*
 * Keeps motion devices in order, exposes each to a property grid as its own property, and uses the
 * named converter and editor for display and editing in the grid. Every insertion, through either
 * Add overload or the copying constructor, passes through OnInsertComplete, which calls
 * ManageBrowsableProps on the new device. The copying constructor shares device objects with the
 * source collection, while Clone puts each device's own Clone in their place.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(MotionDeviceCollectionConverter))]
    [Editor(typeof(MotionDeviceCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public sealed class MotionDeviceCollection : CollectionBase, ICustomTypeDescriptor
    {
        public MotionDeviceCollection() { }

        /// <summary>
        /// Copies the first range devices as shared references. Copying happens only when range is
        /// at most Count: with Count 3, range 2 copies two devices and range 3 copies all three.
        /// </summary>
        public MotionDeviceCollection(String name, ref MotionDeviceCollection coll, int range)
        {
            if (coll == null || range > coll.Count)
                return;
            for (int i = 0; i < range; i++)
                Add(coll[i]);
        }

        public void Add(BaseMotionDevice axis)
        {
            List.Add(axis);
        }

        /// <summary>
        /// Inserts at index and shifts later devices up by one; an index equal to Count appends.
        /// </summary>
        public void Add(BaseMotionDevice obj, int index)
        {
            List.Insert(index, obj);
        }

        public void Remove(BaseMotionDevice obj)
        {
            List.Remove(obj);
        }

        /// <summary>
        /// Returns -1 when the device is not in the collection.
        /// </summary>
        public int IndexOf(BaseMotionDevice obj)
        {
            return List.IndexOf(obj);
        }

        public BaseMotionDevice this[int index]
        {
            get { return (BaseMotionDevice)List[index]; }
        }

        /// <summary>
        /// Each device is replaced by its own Clone instead of being shared as in the copying
        /// constructor; the new items also pass through OnInsertComplete.
        /// </summary>
        public MotionDeviceCollection Clone()
        {
            MotionDeviceCollection coll = new MotionDeviceCollection();

            foreach (BaseMotionDevice bmd in this.List)
            {
                coll.Add(bmd.Clone());
            }

            return coll;
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// One descriptor per index, rebuilt on every call so the grid matches the current count.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection columns = new PropertyDescriptorCollection(null);
            for (int i = 0; i < List.Count; i++)
            {
                GlobalizedMotionDeviceCollectionPropertyDescriptor pd = new GlobalizedMotionDeviceCollectionPropertyDescriptor(this, i);
                columns.Add(pd);
            }
            return columns;
        }

        /// <summary>
        /// CollectionBase calls this after each successful insert, so every device added here gets
        /// ManageBrowsableProps before the base hook runs.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            if (value is BaseMotionDevice)
            {
                BaseMotionDevice vector = value as BaseMotionDevice;
                vector.ManageBrowsableProps();
            }
            base.OnInsertComplete(index, value);
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Passing true keeps TypeDescriptor from calling back into this class's own descriptor
        /// methods.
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
        /// The grid's per-index descriptors get the collection itself as their component.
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
        /// Ignores the attribute filter and returns the same per-index descriptors.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
        #endregion

        #endregion
    }
}
