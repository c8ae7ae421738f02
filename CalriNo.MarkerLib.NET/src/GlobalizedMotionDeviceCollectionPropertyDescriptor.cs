using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the MotionDeviceCollection class
	/// </summary>
    public sealed class GlobalizedMotionDeviceCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private MotionDeviceCollection collection;
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";

		#region Constructors
        ///<summary>
        /// Creates an instance of this class
        ///</summary>
		public GlobalizedMotionDeviceCollectionPropertyDescriptor(MotionDeviceCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		#endregion

		#region Override functions for MotionDeviceCollection objects
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				// The device name is read once and cached, so a later rename does not update the
				// label.
				if (this.localizedName == string.Empty)
				{
					this.localizedName = this.collection[this.index].Name;
				}
				// The number shown is 1-based, so index 0 shows as "1: name".
				return (this.index + 1).ToString() + ": " + this.localizedName;
			}
		}
		// Return the localized string that get displayed in the bottom portion of the PropertyGrid control
		public override string Description
		{
			get
			{
				if (this.localizedDescription == string.Empty)
				{
					// The key always ends in ".Comment", so the integer conversion throws and the
					// key text is used as the description.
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
		// List of attributes for attributing this sub-class of MotionDeviceCollection
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get 
			{
				// An empty attribute set is returned on every call, so the entry carries no
				// attributes.
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
		// Functions for collection

        ///<summary>
        /// overrides setting the value of the MotionDeviceCollection object to its default value
        ///</summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}
        ///<summary>
        /// gets the Type of the component this GlobalizedMotionDeviceCollectionPropertyDescriptor refers to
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
			// The component argument is ignored. An out-of-range index throws here and in
			// PropertyType.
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
        /// overrides setting the value for the the MotionDeviceCollection object
        ///</summary>
		public override void SetValue(object component, object value)
		{
		}
		#endregion
	}
}
