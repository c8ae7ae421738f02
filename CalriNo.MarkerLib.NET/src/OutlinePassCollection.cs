/*
 * Keeps the outline passes of one parent object in order, exposes each to a property grid as its
 * own property, and reports the largest inflation among them. Every insertion passes through
 * OnInsertComplete, which calls ManageBrowsableProps on the added pass. Clone copies each pass for
 * the same parent, whereas the copying constructor shares the pass objects and leaves the parent
 * unset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(OutlinePassCollectionConverter))]
    [Editor(typeof(OutlinePassCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public sealed class OutlinePassCollection : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Set only by the owner constructor; Clone hands it both to the new collection and to
        /// every copied pass.
        /// </summary>
        private LECBase parentObject;
        public OutlinePassCollection(LECBase parentObject)
        {
            this.parentObject = parentObject;
        }

        /// <summary>
        /// Copies the first range passes as shared references, not clones, and leaves ParentObject
        /// null. Copying happens only when range is at most Count: with Count 3, range 2 copies two
        /// passes and range 3 copies all three.
        /// </summary>
        public OutlinePassCollection(ref OutlinePassCollection coll, int range)
        {
            if (coll == null || range > coll.Count)
                return;
            for (int i = 0; i < range; i++)
                Add(coll[i]);
        }

        [Browsable(false)]
        public LECBase ParentObject { get { return parentObject; } }

        [Browsable(false)]
        public float ElementInflation
        {
            get 
            { 
                // The maximum starts at 0, so an empty collection reports 0 and negative
                // inflations never lower it; passes with 0.2, 0.5 and 0.1 give 0.5.
                float maxInflation = 0;
                foreach (OutlinePass outlinePass in this.List)
                {
                    maxInflation = Math.Max(maxInflation, outlinePass.OutliningSettings.Inflation);
                }
                return maxInflation;
            }
        }
        public void Add(OutlinePass obj)
        {
            List.Add(obj);
        }

        /// <summary>
        /// Inserts at index and shifts later passes up; an index equal to Count appends.
        /// </summary>
        public void Add(OutlinePass obj, int index)
        {
            List.Insert(index, obj);
        }

        public void Remove(OutlinePass obj)
        {
            List.Remove(obj);
        }

        /// <summary>
        /// Returns -1 when the pass is absent.
        /// </summary>
        public int IndexOf(OutlinePass obj)
        {
            return List.IndexOf(obj);
        }

        public OutlinePass this[int index]
        {
            get { return (OutlinePass)List[index]; }
        }

        /// <summary>
        /// Enumerates the passes as OutlinePass, so a foreach over the collection gets typed items.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<OutlinePass> GetEnumerator()
        {
            // Because this hides CollectionBase.GetEnumerator with new, only code that holds the
            // collection as OutlinePassCollection gets this typed enumerator; use through
            // IEnumerable gets the base one.
            foreach (OutlinePass pass in List)
                yield return pass;
        }

        public OutlinePassCollection Clone()
        {
            OutlinePassCollection coll = new OutlinePassCollection(this.parentObject);
            foreach (OutlinePass op in this.List)
            {
                // Each pass's Clone receives this collection's parent, the same one the new
                // collection holds.
                coll.Add(op.Clone(this.parentObject));
            }

            return coll;
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// One descriptor per index, rebuilt on each call so the grid follows the current count.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection columns = new PropertyDescriptorCollection(null);
            for (int i = 0; i < List.Count; i++)
            {
                GlobalizedOutlinePassCollectionPropertyDescriptor pd = new GlobalizedOutlinePassCollectionPropertyDescriptor(this, i);
                columns.Add(pd);
            }
            return columns;
        }

        /// <summary>
        /// CollectionBase runs this after each successful insert; the event arguments list the new
        /// pass as their only object, with null and an empty string for the other two values.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            if (value is OutlinePass)
            {
                OutlinePass pass = value as OutlinePass;
                pass.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { pass }, null, string.Empty));
            }
            base.OnInsertComplete(index, value);
        }

        #region ICustomTypeDescriptor Members


        /// <summary>
        /// Passing true keeps TypeDescriptor from calling back into these descriptor methods.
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
        /// Per-index descriptors receive the collection itself as their component.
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
        /// The attribute filter is ignored, and the same per-index descriptors come back.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }
        #endregion

        #endregion
    }
}
