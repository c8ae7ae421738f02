using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the FillPassCollection class
	/// </summary>
    public sealed class GlobalizedFillPassCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private FillPassCollection collection;
		internal List<Attribute> attributeList = new List<Attribute>();
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";

		#region Constructors
        ///<summary>
        /// Creates an instance of this class
        ///</summary>
		public GlobalizedFillPassCollectionPropertyDescriptor(FillPassCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		#endregion

		#region Override functions for FillPassCollection objects
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				// The name is taken from the item on first use and then cached, so a later rename
				// is not reflected.
				if (this.localizedName == "")
				{
					this.localizedName = this.collection[this.index].Name;
				}
				// Shows a 1-based number, for example index 0 as "1: name".
				return (this.index + 1).ToString() + ": " + this.localizedName;
			}
		}
		// Return the localized string that get displayed in the bottom portion of the PropertyGrid control
		public override string Description
		{
			get
			{
				if (this.localizedDescription == "")
				{
					// The ".Comment" suffix makes the integer conversion throw, so the key text
					// itself is used as the description.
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
		// List of attributes for attributing this sub-class of FillPassCollection
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get 
			{
				// An empty attribute set is returned on each call, so no attributes apply to the
				// entry.
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
		// Functions for collection
        
        ///<summary>
        /// returns whether or not the value of this object can be resetted to default
        ///</summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}
        ///<summary>
        /// gets the Type of the component this GlobalizedFillPassCollectionPropertyDescriptor refers to
        ///</summary>
		public override Type ComponentType
		{
			get 
			{
				return this.collection.GetType();
			}
		}

        ///<summary>
        /// overrides retrieving the getting the value of the this object
        ///</summary>
		public override object GetValue(object component)
		{
			// The component argument is ignored. An index past the end of the collection throws
			// here and in PropertyType.
			return this.collection[this.index];
		}
		// Is the collection read only?
		public override bool IsReadOnly
		{
			get 
			{ 
				// The entry is read-only, so the grid offers no editing; SetValue is empty in any
				// case.
				return true;
			}
		}

        ///<summary>
        /// overrides retrieving the getting the index of this object
        ///</summary>
		public override string Name
		{
			get 
			{
				return "#" + this.index.ToString();
			}
		}

        ///<summary>
        /// overrides retrieving the Type of this object
        ///</summary>
		public override Type PropertyType
		{
			get 
			{
				return this.collection[index].GetType();
			}
		}

        ///<summary>
        /// overrides resetting the value of this object to default value
        ///</summary>
		public override void ResetValue(object component)
		{
		}

        ///<summary>
        /// override tying to set whether or not the value of this object should be serialized
        ///</summary>
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

        ///<summary>
        /// overrides setting the value for the the value of this object
        ///</summary>
		public override void SetValue(object component, object value)
		{
		}
		#endregion
	}
}
