using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// A list of facets shown in the grid with one property row per facet, through the custom type
	/// descriptor.
	/// </summary>
	[TypeConverter(typeof(FacetCollectionConverter))]
	[Editor(typeof(FacetCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public sealed class FacetCollection : CollectionBase, ICustomTypeDescriptor
	{

		#region Object override and internal/private functions

		public FacetCollection() : base()
		{
		}

		/// <summary>
		/// Copies the first range items of coll, sharing the facets rather than copying them.
		/// Nothing is copied when coll is null or range &gt; coll.Count.
		/// </summary>
		public FacetCollection(string name, ref FacetCollection coll, int range) :base()
		{
			if(coll == null || range > coll.Count)
				return;

			for(int i=0; i<range; i++)
				Add(coll[i]);
			return;
		}

		/// <summary>
		/// Two collections are equal when they hold the same number of facets and each pair of
		/// facets is equal under Facet.Equals, in order.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is FacetCollection))
				return false;

			FacetCollection testColl = obj as FacetCollection;
			if(testColl.Count != this.Count)
				return false;

			for(int i=0; i<this.Count; i++)
			{
				if( !testColl[i].Equals(this[i]) )
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		internal void Add(Facet f)
		{
			List.Add(f);
			return;
		}
		internal void Add(Facet f, int index)
		{
			List.Insert(index,f);
			return;
		}
		internal void Remove(Facet f)
		{
			List.Remove(f);
			return;
		}
		internal int IndexOf(Facet f)
		{
			return List.IndexOf(f);
		}
		internal Facet this[int index]
		{
			get { return (Facet)List[index]; }
		}
		/// <summary>
		/// Each facet is cloned, so edits to the copy do not reach the source facets.
		/// </summary>
		public FacetCollection Clone()
		{
			FacetCollection newColl = new FacetCollection();
			foreach(Facet f in List)
				newColl.Add(f.Clone());
			return newColl;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Create a new collection object PropertyDescriptorCollection
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

			// Iterate the list of facets
			for (int i = 0; i < List.Count; i++)
			{
				// For each facet create a property descriptor and 
				// add it to the PropertyDescriptorCollection instance
				GlobalizedFacetCollectionPropertyDescriptor pd = 
					new GlobalizedFacetCollectionPropertyDescriptor(this, i);
				// Each descriptor holds the index i, so its row follows whatever facet sits at
				// that position.
				pds.Add(pd);
			}

			// return the property descriptor collection
			return pds;
		}


		/// <summary>
		/// Every inserted facet updates its visible properties straight away, whether it came from
		/// Add or from an insert at an index.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (value is Facet)
			{
				Facet aFacet = value as Facet;
				aFacet.ManageBrowsableProps(new LECPropertyEventArgs(new object[] {aFacet}, null, string.Empty));
			}
			base.OnInsertComplete (index, value);
		}
		#endregion


		#region custom type descriptor implementation

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			// Returns the events for this instance of a component using the attribute array as a filter
			return TypeDescriptor.GetEvents(this, attributes, true);
		}


		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			// Returns the events for this instance of a component
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName()
		{
			//Returns the class name of this instance of a component
			return TypeDescriptor.GetComponentName(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Return the entity owning this descriptor
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			// Returns the class attributes for this instance of a component
			return TypeDescriptor.GetAttributes(this, true);
		}
		public TypeConverter GetConverter()
		{
			// Returns a type converter for this instance of a component
			return TypeDescriptor.GetConverter(this, true);

		}

		public object GetEditor(Type editorBaseType)
		{
			// Returns an editor of the specified type for this instance of a component    
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		public PropertyDescriptor GetDefaultProperty()
		{
			//Returns the default property for this instance of a component
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			//Returns the default event for this instance of a component
			return TypeDescriptor.GetDefaultEvent(this, true);
		}
		public string GetClassName()
		{
			//Returns the fully qualified name of the class that is represented by this instance of a component
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// The attribute filter is ignored, so the grid always gets one row per facet.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			//Returns the properties for this instance of a component using the attribute array as a filter
			return this.GetProperties();
		}

		#endregion
	}
}
