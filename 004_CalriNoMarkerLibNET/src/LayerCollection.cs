namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using WW.Cad.Model;
    using CalriNo.LocalizedStrings;
    using WW.Cad.Drawing;
    using CalriNo.MarkerLib.NET.Printing_Types;
    using CalriNo.MarkerLib.NET.Properties;
    using CalriNo.MarkerLib.NET.Collection_Types;
    /// <summary>
    /// This is the generic collection type (only dealing with layer objects)
    /// </summary>
    [TypeConverter(typeof(LayerCollectionConverter))]
    public sealed class LayerCollection : System.Collections.CollectionBase, ICustomTypeDescriptor
    {
        #region Class Implementation...

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public LayerCollection() { }

        /// <summary>
        /// Creates a subset collection of layers from another collection
        /// </summary>
        /// <param name="coll">The collection to copy</param>
        /// <param name="range">The subset collection to copy</param>
        public LayerCollection(string name, ref LayerCollection coll, int range)
        {
            // A range that goes past the count leaves the new collection empty. For example, with
            // 3 layers, range 2 copies two layers, range 3 copies all, while range 4 copies none.
            // The name argument is never used.
            if (coll == null || range > coll.Count)
                return;

            for (int index = 0; index < range; index++)
            {
                // Layers are added by reference and not cloned, so both collections share the same
                // Layer objects. Each added layer is also passed through OnInsertComplete.
                this.Add(coll[index]);
            }
        }

        /// <summary>
        /// Adds the specified <see cref="Layer"/> to this collection
        /// </summary>
        /// <param name="layer">The <see cref="Layer"/> to add</param>
        public void Add(Layer layer)
        {
            base.List.Add(layer);
        }

        /// <summary>
        /// Inserts the specified <see cref="Layer"/> into this collection
        /// </summary>
        /// <param name="obj">The <see cref="Layer"/> to insert</param>
        public void Add(Layer obj, int index)
        {
            // The argument order is reversed from IList.Insert: the layer comes first and the
            // index second.
            base.List.Insert(index, obj);
        }

        /// <summary>
        /// Removes the specified <see cref="Layer"/> object
        /// </summary>
        /// <param name="obj"></param>
        public void Remove(Layer obj)
        {
            base.List.Remove(obj);
        }

        /// <summary>
        /// Retrieves the index of the layer object
        /// </summary>
        /// <param name="obj">The Layer object</param>
        /// <returns></returns>
        public int IndexOf(Layer obj)
        {
            return base.List.IndexOf(obj);
        }

        /// <summary>
        /// Provides indexing access to this collection
        /// </summary>
        public Layer this[int index]
        {
            get
            {
                // The cast assumes only Layer objects were stored. Anything put in through the
                // untyped IList would throw here.
                return ((Layer)base.List[index]);
            }
        }
        #endregion

        #region Helper Methods...
        /// <summary>
        /// Clones this object and returns the buddy copy
        /// </summary>
        /// <returns>New copy of this class</returns>
        public LayerCollection Clone()
        {
            LayerCollection buddy = new LayerCollection();

            foreach (Layer item in base.List)
            {
                // Each layer is cloned, so edits to the copy do not change the original.
                // OnInsertComplete runs again for each clone.
                buddy.Add(item.Clone());
            }
            return buddy;
        }

        /// <summary>
        /// Returns collection of pointers to the object's properties
        /// </summary>
        /// <returns>Collection of pointers to the object's properties</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // One descriptor is made per layer at its index, so the grid shows each layer as a
            // child property. The descriptors hold indexes, so a later insert or remove makes them
            // point at different layers.
            PropertyDescriptorCollection newProps = new PropertyDescriptorCollection(null);
            for (int i = 0; i < base.List.Count; i++)
            {
                GlobalizedLayerCollectionPropertyDescriptor pd = new GlobalizedLayerCollectionPropertyDescriptor(this, i);
                newProps.Add(pd);
            }
            return newProps;
        }

        /// <summary>
        /// This overridden method updates each newly added layer's list of browsable layer object properties
        /// </summary>
        /// <param name="index">Contains the index pointing to the newly added layer object</param>
        /// <param name="value">Points to the new layer object that has been added</param>
        protected override void OnInsertComplete(int index, object value)
        {
            Layer addedLayer;

            if (value is Layer)
            {
                addedLayer = value as Layer;
                if (addedLayer != null)
                {
                    // Browsable properties are refreshed for every layer added, whether by Add or
                    // by the indexed insert. This happens after the item is already in the list.
                    addedLayer.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { addedLayer }, null, string.Empty));
                }
            }
            base.OnInsertComplete(index, value);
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
            // Attribute filters are ignored. Every layer is always returned.
            return this.GetProperties();
        }
        #endregion
    }
}
