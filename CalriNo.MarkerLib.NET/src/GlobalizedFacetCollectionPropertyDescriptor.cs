using System;
using System.Collections.Generic;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the FacetCollection class
	/// </summary>
	internal sealed class GlobalizedFacetCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private FacetCollection collection;
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";
		public GlobalizedFacetCollectionPropertyDescriptor(FacetCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				if (this.localizedName == string.Empty)
				{
					// This lookup has no try/catch, unlike the other descriptors, so a failed
					// lookup throws straight out of DisplayName.
					this.localizedName = LocStr.GetLocStr(4258);
				}
				return this.localizedName + " " + (this.index + 1).ToString();
			}
		}
		// Return the localized string that get displayed in the bottom portion of the PropertyGrid control
		public override string Description
		{
			get
			{
				if (this.localizedDescription == string.Empty)
				{
					// The ".Comment" suffix makes the integer conversion fail, so the key itself
					// becomes the description.
					string tmpCollection = this.collection[this.index].GetComponentName() + ".Comment";
					string tmpDescription;
					try
					{
						tmpDescription = LocStr.GetLocStr(System.Convert.ToInt32(tmpCollection));
					}
					catch (Exception)
					{
						tmpDescription = tmpCollection;
					}
					this.localizedDescription = tmpDescription;
				}
				return this.localizedDescription;
			}
		}
		// List of attributes for attributing this sub-class of FacetCollection
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get
			{
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
		// Functions for collection
		public override bool CanResetValue(object component)
		{
			return true;
		}
		public override Type ComponentType
		{
			get
			{
				return this.collection.GetType();
			}
		}
        ///<summary>
        /// Returns the FacetCollection object.
        ///</summary>
        /// <param name="component">Object that we need information about.(not used)</param>
		public override object GetValue(object component)
		{
			return this.collection[this.index];
		}
		// Is the collection read only?
		public override bool IsReadOnly
		{
			get
			{
				// This descriptor reports itself as writable, but SetValue discards any value, so
				// an edit made in the grid is dropped.
				return false;
			}
		}
		public override string Name
		{
			get
			{
				return "#" + this.index.ToString();
			}
		}
		public override Type PropertyType
		{
			get
			{
				// The type is read from the item on each call, so an index past the end throws
				// here.
				return this.collection[index].GetType();
			}
		}
		public override void ResetValue(object component)
		{
		}
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
		public override void SetValue(object component, object value)
		{
		}
	}
}
