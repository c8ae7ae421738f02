/*
 * Holds an ordered list of ShiftCode items and presents them to a property grid, which shows each
 * item as its own property instead of one opaque collection value. Every insert goes through
 * CollectionBase, so OnInsertComplete runs ManageBrowsableProps on each new item, whether it came
 * from either Add overload or the range constructor. GetProperties makes one
 * GlobalizedShiftCodeCollectionPropertyDescriptor per position, and the other
 * ICustomTypeDescriptor members hand off to the default TypeDescriptor lookup. Clone copies each
 * item against the same ParentObject.
 */
using System;
using System.ComponentModel;
using ww = WW;

using System.Xml.Serialization;
using CalriNo.LocalizedStrings;

using System.Drawing.Design;
using lib = CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;
using common = CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using CalriNo.NativeMethods;
using CalriNo.DashboardReport;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for ShiftcodeCollection.
	/// </summary>
	[TypeConverter(typeof(ShiftCodeCollectionConverter))]
	public sealed class ShiftCodeCollection : System.Collections.CollectionBase, System.ComponentModel.ICustomTypeDescriptor
	{
		/// <summary>
		/// Set only by the single-argument constructor; collections built by the range constructor
		/// keep it null, and Clone passes this value on to the new collection and to every copied
		/// item.
		/// </summary>
		private LECBase parentObject;

		/// <param name="parentObject"></param>
		public ShiftCodeCollection( LECBase parentObject )
		{
			this.parentObject = parentObject;
		}

		/// <param name="coll"></param>
		/// <param name="range"></param>
		public ShiftCodeCollection(ref ShiftCodeCollection coll, int range)
		{
			// Copies the first range items. If range is above coll.Count, nothing is copied
			// and ParentObject stays null, even when a source collection exists.
			if(coll == null || range > coll.Count)
				return;
			
			// The same item instances are added, not copies, so the new collection and the source
			// share them.
			for(int i = 0; i < range; i++)
				Add(coll[i]);
		}

		/// <summary>
		/// The parentObject that is the structured reportItem
		/// </summary>
		[Browsable(false)]
		public LECBase ParentObject
		{
			get
			{
				return parentObject;
			}
		}

		

		/// <param name="shift"></param>
		public void Add(ShiftCode shift)
		{
			// Going through List rather than InnerList makes CollectionBase raise its insert
			// hooks, including OnInsertComplete below.
			List.Add(shift);
		}

		/// <param name="obj"></param>
		/// <param name="index"></param>
		public void Add(ShiftCode obj,int index)
		{
			// Inserts at the given position, shifting later items up; an index outside 0 to Count
			// is rejected by the underlying list with an exception.
			List.Insert(index,obj);
		}
		/// <param name="obj"></param>
		public void Remove(ShiftCode obj)
		{
			List.Remove(obj);
		}

		/// <param name="obj"></param>
		/// <returns></returns>
		public int IndexOf(ShiftCode obj)
		{
			return List.IndexOf(obj);
		}

		public ShiftCode this[int index]
		{	
			// Read-only; items are replaced only by removing and inserting, so each new item
			// always passes through OnInsertComplete.
			get{ return (ShiftCode) List[index]; } 
		}

		/// <summary>
		/// Create a deep copy of the shift collection.
		/// </summary>
		public ShiftCodeCollection Clone()
		{
			// Items are copied one by one with their own Clone, so editing a copy leaves the
			// source items unchanged.
			ShiftCodeCollection shiftClone = new ShiftCodeCollection(ParentObject);
			foreach (ShiftCode shift in List)
				shiftClone.Add(shift.Clone(ParentObject));
			return shiftClone;
		}

		/// <returns></returns>
		public System.ComponentModel.PropertyDescriptorCollection GetProperties()
		{
			// Built fresh on each call, so each descriptor's index matches the item's position at
			// the time of the call; an empty collection gives an empty descriptor set.
			System.ComponentModel.PropertyDescriptorCollection pdcoll = new System.ComponentModel.PropertyDescriptorCollection(null);

			for (int i=0; i < List.Count; i++) 
			{
				// The descriptor gets the collection and a position; for three items this makes
				// descriptors for positions 0, 1 and 2.
				GlobalizedShiftCodeCollectionPropertyDescriptor pd = new GlobalizedShiftCodeCollectionPropertyDescriptor(this, i);
				pdcoll.Add(pd);
			}

			return pdcoll;
		}


		/// <summary>
		/// Manage our browsable props as objects are created.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete( int index, Object value )
		{
			if( value is ShiftCode )
			{
				ShiftCode locShift = value as ShiftCode;
				// Passes the item as the only selected object, with null and an empty string for
				// the other two arguments.
				locShift.ManageBrowsableProps( new LECPropertyEventArgs(new object[] {locShift}, null, string.Empty) );
			}

			base.OnInsertComplete (index, value);
		}
		#region TypeDescriptor Methods
		/// <summary>
		/// The true argument makes TypeDescriptor skip this custom descriptor, so the lookup cannot
		/// call back into these methods and recurse.
		/// </summary>
		public System.ComponentModel.EventDescriptorCollection GetEvents(System.Attribute[] attributes) 
		{
			return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
		}

		System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents() 
		{
			return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName() 
		{
			return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Returns the collection itself, so each per-item descriptor receives the collection as
		/// its component.
		/// </summary>
		public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd) 
		{
			return this;
		}

		public System.ComponentModel.AttributeCollection GetAttributes() 
		{
			return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
		}

		public System.ComponentModel.TypeConverter GetConverter() 
		{
			return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
		}

		public object GetEditor(Type editorBaseType) 
		{
			return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public System.ComponentModel.PropertyDescriptor GetDefaultProperty() 
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
		}

		public System.ComponentModel.EventDescriptor GetDefaultEvent() 
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
		}

		public string GetClassName() 
		{
			return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// The attribute filter is ignored; the grid gets the same per-item descriptors in every
		/// case.
		/// </summary>
		public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) 
		{
			return GetProperties();
		}
		#endregion
	} // of class
}
