using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for the AllFontsCollection class
	/// </summary>
	public sealed class GlobalizedAllFontsCollectionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private AllFontsCollection collection;
		internal List<Attribute> attributeList = new List<Attribute>();
		private int index = -1;
		private string localizedName = "";
		private string localizedDescription = "";

		#region Constructors
        ///<summary>
        /// Create an instance of GlobalizedAllFontsCollectionPropertyDescriptor
        ///</summary>
		public GlobalizedAllFontsCollectionPropertyDescriptor(AllFontsCollection collection, int index)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
		}
		#endregion

		#region Override functions for AllFontsCollection objects
		// Return the localized string that get displayed in the PropertyGrid 
		public override string DisplayName
		{
			get
			{
				// The name is cached after the first read. If the lookup fails, the English
				// fallback is cached in its place and is not retried.
				if (this.localizedName == "")
				{
					string tmpLocalizedName;
					try
					{
						tmpLocalizedName = LocStr.GetLocStr(96);
					}
					catch (Exception)
					{
						tmpLocalizedName = "Font";
					}
					this.localizedName = tmpLocalizedName;
				}
				// Shows as the localized word followed by a 1-based number, for example "Font 3"
				// for index 2.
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
                    // The key built here ends in ".Comment", so converting it to an int always
                    // fails. The catch then returns the key itself as the description.
                    string tmpCollection = this.collection[this.index].GetComponentName() + ".Comment";
                    string tmpDescription;
                    try
                    {
                        tmpDescription = LocStr.GetLocStr(System.Convert.ToInt32(tmpCollection));
                    }
                    catch (Exception)
                    {
                        // The raw key is cached, so later reads skip the lookup.
                        tmpDescription = tmpCollection;
                    }
                    this.localizedDescription = tmpDescription;
                }
                return this.localizedDescription;
            }
        }
		// List of attributes for attributing this sub-class of AllFontsCollection
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get 
			{
				// An empty attribute set hides any attributes the base class would have reported.
				return new System.ComponentModel.AttributeCollection(null);
			}
		}
		// Functions for collection

        ///<summary>
        /// overrides setting the value of the AllFontsCollection object to its default value
        ///</summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}
        ///<summary>
        /// gets the Type of the component this GlobalizedAllFontsCollection refers to
        ///</summary>
		public override Type ComponentType
		{
			get 
			{
				return this.collection.GetType();
			}
		}

        ///<summary>
        /// overrides retrieving the AllFontsCollection object
        ///</summary>
		public override object GetValue(object component)
		{
			// The component argument is ignored, and the value always comes from the captured
			// collection and index. An index beyond the collection throws here and in
			// PropertyType.
			return this.collection[this.index];
		}
		// Is the collection read only?
		public override bool IsReadOnly
		{
			get 
			{ 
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
        /// overrides retrieving the Type for the AllFontsCollection object
        ///</summary>
		public override Type PropertyType
		{
			get 
			{
				return this.collection[index].GetType();
			}
		}

        ///<summary>
        /// overrides resetting the value of the AllFontsCollection object to a default value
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
        /// overrides setting the value for the the AllFontsCollection object
        ///</summary>
		public override void SetValue(object component, object value)
		{
		}
		#endregion
	}
}
