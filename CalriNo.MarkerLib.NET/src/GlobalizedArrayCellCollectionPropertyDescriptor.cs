using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the ArrayCellCollection class
	/// </summary>
	public sealed class GlobalizedArrayCellCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private ArrayCellCollection collection;
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";

		#region Constructors
        ///<summary>
        /// Creates an instance of GlobalizedArrayCellCollectionPropertyDescriptor class
        ///</summary>
		public GlobalizedArrayCellCollectionPropertyDescriptor(ArrayCellCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		#endregion

		#region Override functions for GlobalizedArrayCellCollectionPropertyDescriptor objects
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				// The name is read from the item once and cached, so renaming the item later does
				// not change the label.
				if (this.localizedName == string.Empty)
				{
					this.localizedName = this.collection[this.index].Name;
				}
				// Numbering starts at 2 here, unlike the other descriptors, so index 0 shows as
				// "2: name".
				return (this.index + 2).ToString() + ": " + this.localizedName;
			}
		}
		// Return the localized string that get displayed in the bottom portion of the PropertyGrid control
		public override string Description
		{
			get
			{
				if (this.localizedDescription == string.Empty)
				{
					// The key always ends in ".Comment", so the integer conversion fails and the
					// key itself becomes the description.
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
        /// <summary>
        /// List of attributes for attributing this sub-class of ArrayCellCollection
        /// </summary>
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get 
			{
				// An empty attribute set means no category or editor attributes reach the grid.
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
        ///<summary>
        /// overrides setting the value of the ArrayCellCollection object to its default value
        ///</summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}

        ///<summary>
        /// Returns the Type of the ArrayCell the GlobalizedArrayCellCollectionPropertyDescriptor points to 
        ///</summary>
		public override Type ComponentType
		{
			get 
			{
				return this.collection.GetType();
			}
		}
        ///<summary>
        /// Returns the ArrayCellCollection object.
        ///</summary>
        /// <param name="component">Object that we need information about.(not used)</param>
		public override object GetValue(object component)
		{
			// The component argument is ignored, and the value comes from the stored collection
			// and index. An index past the end throws.
			return this.collection[this.index];
		}
		// Is the collection read only?
		public override bool IsReadOnly
		{
			get 
			{ 
				// The entry is read-only, which matches SetValue and ResetValue doing nothing.
				return true;
			}
		}
        ///<summary>
        /// overrides retrieving the index for the collection object
        ///</summary>
		public override string Name
		{
			get 
			{
				return "#" + this.index.ToString();
			}
		}

        ///<summary>
        /// overrides retrieving the Type for the ArrayCellCollection object
        ///</summary>
		public override Type PropertyType
		{
			get 
			{
				return this.collection[index].GetType();
			}
		}

        ///<summary>
        /// overrides resetting the value of the ArrayCellCollection object to a default value
        ///</summary>
		public override void ResetValue(object component)
		{
		}
        ///<summary>
        /// overrides determining if a value needs to be serialized
        ///</summary>
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
        ///<summary>
        /// overrides setting the value for the the ArrayCellCollection object
        ///</summary>
		public override void SetValue(object component, object value)
		{
		}
		#endregion
	}
}
