using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the MotionConfigCollection class
	/// </summary>
    public sealed class GlobalizedMotionConfigCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private MotionConfigCollection collection;
		internal List<Attribute> attributeList = new List<Attribute>();
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";

		#region Constructors
        ///<summary>
        /// Creates an instance of this class
        ///</summary>
		public GlobalizedMotionConfigCollectionPropertyDescriptor(MotionConfigCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		#endregion

		#region Override functions for MotionConfigCollection objects
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				// The first lookup result is cached; if the lookup throws, the English fallback is
				// cached and not retried.
				if (this.localizedName == "")
				{
					string tmpLocalizedName;
					try
					{
						tmpLocalizedName = LocStr.GetLocStr(3315);
					}
					catch (Exception)
					{
						tmpLocalizedName = "Motion";
					}
					this.localizedName = tmpLocalizedName;
				}
				// The number shown is the index plus one, so index 0 shows as "Motion 1".
				return this.localizedName + " " + (this.index + 1).ToString();
			}
		}
		// Return the localized string that get displayed in the bottom portion of the PropertyGrid control
		public override string Description
		{
			get
			{
				if (this.localizedDescription == "")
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
		// List of attributes for attributing this sub-class of MotionConfigCollection
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get 
			{
				// An empty attribute set is returned, so no attributes are exposed for the entry.
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
		// Functions for collection

        ///<summary>
        /// overrides setting the value of the MotionConfigCollection object to its default value
        ///</summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}
        ///<summary>
        /// gets the Type of the component this GlobalizedMotionConfigCollectionPropertyDescriptor refers to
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
			// The component argument is ignored, and the value is read from the stored collection
			// and index. An out-of-range index throws.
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
        /// overrides setting the value for the the MotionConfigCollection object
        ///</summary>
		public override void SetValue(object component, object value)
		{
		}
		#endregion
	}
}
