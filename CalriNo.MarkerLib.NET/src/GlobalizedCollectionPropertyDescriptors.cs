using System;
using System.Collections.Generic;

using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Provides a localized property descriptor for one item of a collection, as the
	/// Globalized*CollectionPropertyDescriptor classes beside it do: the entry is read-only, named
	/// "#index", and shows the item itself.
	/// </summary>
    public abstract class GlobalizedCollectionItemPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private readonly object collection;
		private readonly Func<int, GlobalizedObject> item;
		protected readonly int index = -1;
		protected string localizedName = "";
		private string localizedDescription = "";

		protected GlobalizedCollectionItemPropertyDescriptor(object collection, int index, Func<int, GlobalizedObject> item)
			: base("#" + index.ToString(), null)
		{
			this.collection = collection;
			this.index = index;
			this.item = item;
		}

		protected GlobalizedObject Item
		{
			get { return this.item(this.index); }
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
					string tmpCollection = this.Item.GetComponentName() + ".Comment";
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

		// An empty attribute set is returned on each call, so no attributes apply to the entry.
		public override System.ComponentModel.AttributeCollection Attributes
		{
			get { return new System.ComponentModel.AttributeCollection(null); }
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override Type ComponentType
		{
			get { return this.collection.GetType(); }
		}

		// The component argument is ignored.
		public override object GetValue(object component)
		{
			return this.Item;
		}

		// The entry is read-only, so the grid offers no editing; SetValue is empty in any case.
		public override bool IsReadOnly
		{
			get { return true; }
		}

		public override string Name
		{
			get { return "#" + this.index.ToString(); }
		}

		public override Type PropertyType
		{
			get { return this.Item.GetType(); }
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

		// The label: the localized item type name followed by a 1-based number, looked up once.
		protected string NumberedLabel(int stringId)
		{
			if (this.localizedName == "")
				this.localizedName = LocStr.GetLocStr(stringId);
			return this.localizedName + " " + (this.index + 1).ToString();
		}
	}

	/// <summary>Provides a localized property descriptor for the MarkParametersCollection class</summary>
    public sealed class GlobalizedMarkParametersCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		public GlobalizedMarkParametersCollectionPropertyDescriptor(MarkParametersCollection collection, int index)
			: base(collection, index, i => collection[i]) { }

		public override string DisplayName { get { return NumberedLabel(3202); } }
	}

	/// <summary>Provides a localized property descriptor for the JobSelectionCollection class</summary>
    internal sealed class GlobalizedJobSelectionCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		public GlobalizedJobSelectionCollectionPropertyDescriptor(JobSelectionCollection collection, int index)
			: base(collection, index, i => collection[i]) { }

		public override string DisplayName { get { return NumberedLabel(489); } }
	}

	/// <summary>Provides a localized property descriptor for the LensCollection class</summary>
    public sealed class GlobalizedLensCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		public GlobalizedLensCollectionPropertyDescriptor(LensCollection collection, int index)
			: base(collection, index, i => collection[i]) { }

		public override string DisplayName { get { return NumberedLabel(3559); } }
	}

	/// <summary>Provides a localized property descriptor for the OutlinePassCollection class</summary>
    public sealed class GlobalizedOutlinePassCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		private readonly OutlinePassCollection collection;

		public GlobalizedOutlinePassCollectionPropertyDescriptor(OutlinePassCollection collection, int index)
			: base(collection, index, i => collection[i]) { this.collection = collection; }

		// Each pass has a name of its own: "n: Name", as the fill passes are shown.
		public override string DisplayName
		{
			get
			{
				if (this.localizedName == "")
					this.localizedName = this.collection[this.index].Name;
				return (this.index + 1).ToString() + ": " + this.localizedName;
			}
		}
	}

	/// <summary>Provides a localized property descriptor for the ShiftCodeCollection class</summary>
    public sealed class GlobalizedShiftCodeCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		private readonly ShiftCodeCollection collection;

		public GlobalizedShiftCodeCollectionPropertyDescriptor(ShiftCodeCollection collection, int index)
			: base(collection, index, i => collection[i]) { this.collection = collection; }

		// Each shift code has a name of its own: "n: Name".
		public override string DisplayName
		{
			get
			{
				if (this.localizedName == "")
					this.localizedName = this.collection[this.index].Name;
				return (this.index + 1).ToString() + ": " + this.localizedName;
			}
		}
	}

	/// <summary>Provides a localized property descriptor for the NetworkShareCollection class</summary>
    internal sealed class GlobalizedNetworkShareCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		public GlobalizedNetworkShareCollectionPropertyDescriptor(NetworkShareCollection collection, int index)
			: base(collection, index, i => collection[i]) { }

		public override string DisplayName { get { return NumberedLabel(4291); } }
	}

	/// <summary>Provides a localized property descriptor for the OutlineSettingsCollection class</summary>
    public sealed class GlobalizedOutlineSettingsCollectionPropertyDescriptor : GlobalizedCollectionItemPropertyDescriptor
	{
		public GlobalizedOutlineSettingsCollectionPropertyDescriptor(OutlineSettingsCollection collection, int index)
			: base(collection, index, i => collection[i]) { }

		public override string DisplayName { get { return NumberedLabel(3531); } }
	}
}
