using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
#pragma warning disable 1591
    /// <summary>
    /// Class designed to hold a collection of Layer instances for the BitmapData class.
    /// </summary>    
    [TypeConverter(typeof(LayerCollectionConverter))]
    [System.ComponentModel.Editor(typeof(LayerCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public sealed class LayerCollection : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public LayerCollection()
        {
        }

        /// <summary>
        /// Constructor which will copy the first <i>range</i> number of objects
        /// from a LayerCollection instance to a new LayerCollection instance.
        /// </summary>
        /// <param name="coll">The source collection to copy from.</param>
        /// <param name="range">The number of objects from the beginning of the list to copy.</param>        
        /// <seealso cref="Add"/>        
        public LayerCollection(string name, ref LayerCollection coll, int range)
        {            
            // A null source leaves the collection empty. The name parameter is not used.
            if(coll == null)            
                return;

            // When range exceeds the source count, nothing is copied. For example, a 4-item
            // source with range 5 yields an empty collection.
            if (range > coll.Count)
                return;

            for (int i = 0; i < range; i ++)
            {
                // Layers are shared by reference with the source. Each add runs OnInsertComplete,
                // which updates the browsable properties of that Layer.
                this.Add(coll[i]);
            }            
        }

        /// <summary>
        /// This method will add a Layer to the end of the collection.
        /// </summary>
        /// <param name="layer">The Layer instance to be added.</param>
        /// <remarks>This method is intended for use by the application developer and is not part of the Marking Engine API.</remarks>
        public void Add(Layer layer)
        {
            List.Add(layer);
        }

        /// <summary>
        /// This method will add a Layer instance to a particular spot within the collection.
        /// </summary>
        /// <param name="obj">The Layer instance to be added.</param>
        /// <param name="index">The index at which the Layer should be embedded at.</param>
        /// <remarks>This method is intended for use by the application developer and is not part of the Marking Engine API.</remarks>
        public void Add(Layer obj, int index)
        {
            // Inserting at Count appends, and an index beyond Count throws
            // ArgumentOutOfRangeException.
            List.Insert(index, obj);            
        }
        
        /// <summary>
        /// This method will remove a Layer instance from the collection.
        /// </summary>
        /// <param name="obj">The Layer instance to be removed.</param>
        /// <remarks>This method is intended for use by the application developer and is not part of the Marking Engine API.</remarks>
        public void Remove(Layer obj)
        {                        
            // This goes through CollectionBase, which throws if the layer is not present.
            List.Remove(obj);                        
        }

        /// <summary>
        /// This method will retrieve the index of a Layer instance within the collection.
        /// </summary>
        /// <param name="obj">The Layer instance to be searched for.</param>
        /// <returns>The index of the instance or -1 if not found.</returns>
        /// <remarks>This method is intended for use by the application developer and is not part of the Marking Engine API.</remarks>
        public int IndexOf(Layer obj)
        {                        
            return List.IndexOf(obj);
        }

        /// <summary>
        /// Indexer that allows the user to retrieve a Layer from the collection
        /// by its index.
        /// </summary>
        /// <param name="index">The index at which the createLayer should be taken from.</param>
        public Layer this[int index]
        {            
            get
            {
                return (Layer)List[index];                                
            }            
        }

        /// <summary>
        /// This method creates a duplicate LayerCollection instance and copies
        /// all the Layers within this instance to the other one.
        /// </summary>
        /// <returns>An exact replica of this LayerCollection</returns>
        public LayerCollection Clone()
        {
            // Unlike the range constructor, Clone gives every layer its own copy through
            // Layer.Clone.
            LayerCollection coll = new LayerCollection();

            foreach (Layer obj in this.List)
            {
                coll.Add(obj.Clone());
            }

            return coll;
        }

        #region ICustomTypeDescriptor Members


        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to provide expansion in the 
        /// PropertyGrid Control.
        /// </summary>
        /// <returns>A collection of properties that represent the contents of the LayerCollection instance.
        /// </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

            for (int i = 0; i < this.List.Count; i++)
            {
                // Each layer appears as a separate grid row reached by its index.
                GlobalizedLayerCollectionPropertyDescriptor pd = 
                    new GlobalizedLayerCollectionPropertyDescriptor(this, i);
                properties.Add(pd);
            }

            return properties;
        }

        /// <summary>
        /// Overrides the underlying method to invoke the ManageBrowsableProps
        /// method on Layers housed within the LayerCollection. This manages the browsability of
        /// properties which change dynamically based on the current contents and state of the
        /// collection.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            // The layer's browsable properties are refreshed every time it is inserted, including
            // inserts from Add and from the copy constructor.
            if (value is Layer)
            {
                Layer layer = value as Layer;
                layer.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { layer }, null, String.Empty));
            }

            // The base call runs last, after the layer has been adjusted.
            base.OnInsertComplete(index, value);
        }

        /// <summary>
        /// This method is an implementation of ICustomTypeDescriptor to help specify
        /// the type of attributes to look for within the target property grid control.
        /// </summary>
        /// <param name="attributes">The desired attributes to search for within the property grid.</param>
        /// <returns>An EventDescriptor collection with only the attributes specified passed to the method.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            // Passing true skips the custom descriptor and avoids recursion.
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
            // Descriptors resolve layers through the collection, which owns them.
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
        /// {ms-help://MS.VSCC.2003/MS.MSDNQTR.2003FEB.1033/cpref/html/frlrfsystemcomponentmodelicustomtypedescriptorclassgetconvertertopic.htm}
        /// </summary>
        /// <returns></returns>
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
        /// <returns>A collection of properties that represent the contents of the LayerCollection instance.
        /// Attributes are ignored.</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so every layer is always listed.
            return this.GetProperties(); // No filtering
        }

        #endregion
    }
#pragma warning restore 1591
}
