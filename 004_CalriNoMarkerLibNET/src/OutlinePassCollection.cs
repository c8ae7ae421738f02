using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents a collection of OutlinePass objects.
	/// </summary>
	[TypeConverter(typeof(OutlinePassCollectionConverter))]
	public sealed class OutlinePassCollection : CollectionBase, ICustomTypeDescriptor
	{		
		/// <summary>
		/// Owner passed on to cloned passes. The range constructor leaves it null.
		/// </summary>
		private LECBase parentObject;

		/// <summary>
		/// Constructor for OutlinePassCollection.
		/// </summary>
		/// <param name="parentObject"></param>
		public OutlinePassCollection(LECBase parentObject)
		{
			this.parentObject = parentObject;
		}

		/// <summary>
		/// Constructor for OutlinePassCollection
		/// </summary>
		/// <param name="coll"></param>
		/// <param name="range"></param>
		public OutlinePassCollection(ref OutlinePassCollection coll, int range)
		{
			if(coll == null || range > coll.Count)
				return;
			for(int i = 0; i < range; i++)
				this.Add(coll[i]);
		}

		/// <summary>
		/// Gets the object in which OutlinePasses are being used.
		/// </summary>
		[Browsable(false)]
		public LECBase ParentObject
		{
			get {return this.parentObject;}
		}

		/// <summary>
		/// Gets the largest inflation amount of all of the OutlinePasses.  This is
		/// used for anti aliased jump speed calculations.
		/// </summary>
		[Browsable(false)]
		public float ElementInflation
		{
			// Starts at 0, so an empty collection, or passes whose inflations are all negative,
			// yields 0.
			get 
			{
				float res = 0; 
				foreach(OutlinePass aPass in this.List)
				{
						res = Math.Max(res, aPass.OutliningSettings.Inflation);
				}
				return res;
			}
		}
		
		/// <summary>
		/// Adds an OutlinePass to the collection.
		/// </summary>
		/// <param name="obj"></param>
		public void Add(OutlinePass obj)
		{
			// Runs OnInsertComplete, so the pass gets its read-only states set.
			List.Add(obj as System.Object);
		}

		/// <summary>
		/// Adds an OutlinePass to the collection at a particular index
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="index"></param>
		public void Add(OutlinePass obj, int index)
		{
			// Insert also raises OnInsertComplete. An index outside 0..Count throws.
			this.List.Insert(index, obj as System.Object);
		}

		/// <summary>
		/// Removes an OutlinePass from the collection
		/// </summary>
		/// <param name="obj"></param>
		public void Remove(OutlinePass obj)
		{
			List.Remove(obj);
		}

		/// <summary>
		/// Gets the index of an OutlinePass object
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int IndexOf(OutlinePass obj)
		{
			return List.IndexOf(obj as System.Object);
		}
		
		/// <summary>
		/// Gets an OutlinePass at a particular index
		/// </summary>
		public OutlinePass this[int index] 
		{
			// The cast throws if a non-OutlinePass was stored through the IList interface.
			get {return (OutlinePass)this.List[index];}
		}
		
		/// <summary>
		/// Creates a copy of an OutlinePassCollection
		/// </summary>
		/// <returns></returns>
		public OutlinePassCollection Clone()
		{
			OutlinePassCollection newColl = new OutlinePassCollection(parentObject);
			foreach(OutlinePass aPass in this.List)
			{
				newColl.Add(aPass.Clone(this.parentObject));
			}
			return newColl;
		}

		/// <summary>
		/// Gets the properties for the OutlinePassCollection
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties()
		{
						// One descriptor per item, keyed by position, so the grid shows items in
						// list order.
						PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
						for (int i = 0; i < this.List.Count; i++)
									
						{
										GlobalizedOutlinePassCollectionPropertyDescriptor pd = new GlobalizedOutlinePassCollectionPropertyDescriptor(this,i);
										pdc.Add(pd);
						}
						return pdc;
		}

		/// <summary>
		/// Handles the adding of OutlinePasses to the collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index,Object value)
		{
			
			if(value is OutlinePass)
			{
				OutlinePass pass = value as OutlinePass;
				pass.ManageBrowsableProps(new LECPropertyEventArgs(new object[]{pass},null,String.Empty));
			}
			base.OnInsertComplete (index, value);
		}

		/// <summary>
		/// Gets the property events for the OutlinePassCollection.
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Gets the property events for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents() 
		{ 
			return TypeDescriptor.GetEvents(this, true); 
		}

		/// <summary>
		/// Gets the component name for the object.
		/// </summary>
		/// <returns></returns>
		public String GetComponentName() 
		{ 
			return TypeDescriptor.GetComponentName(this, true); 
		}

		/// <summary>
		/// Gets the property owner for a PropertyDescriptor.
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		public Object GetPropertyOwner(PropertyDescriptor pd) 
		{ 
			// All descriptors come from GetProperties and read items from this collection, so the
			// collection is the owner.
			return this; 
		}

		/// <summary>
		/// Gets the custom attributes for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		public AttributeCollection GetAttributes() 
		{ 
			return TypeDescriptor.GetAttributes(this, true); 
		}

		/// <summary>
		/// Gets the TypeConverter for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		public TypeConverter GetConverter()
		{ 
			return TypeDescriptor.GetConverter(this, true); 
		}

		/// <summary>
		/// Gets the editor for the OutlinePassCollection that match the specified base type.
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		public Object GetEditor(Type editorBaseType) 
		{ 
			return TypeDescriptor.GetEditor(this, editorBaseType, true); 
		}

		/// <summary>
		/// Gets the property descriptor for the default property for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		public PropertyDescriptor GetDefaultProperty()
		{ 
			return TypeDescriptor.GetDefaultProperty(this, true); 
		}

		/// <summary>
		/// Gets the event descriptor for the default event for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		public EventDescriptor GetDefaultEvent() 
		{ 
			return TypeDescriptor.GetDefaultEvent(this, true); 
		}

		/// <summary>
		/// Gets the class name for the OutlinePassCollection.
		/// </summary>
		/// <returns></returns>
		public String GetClassName() 
		{ 
			return TypeDescriptor.GetClassName(this, true); 
		}

		/// <summary>
		/// Gets the property descriptors for the OutlinePassCollection that match the specified attributes.
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{ 
			return GetProperties();
		}	
	}
}
