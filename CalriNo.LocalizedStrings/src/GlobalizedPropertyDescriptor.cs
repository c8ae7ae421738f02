using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// Wraps the descriptor of a property of a GlobalizedObject. Its name, description and category
	/// are the texts of the ids that the property's DisplayName, Description and GlobalizedCategory
	/// attributes give; the owner can change its name, visibility and read-only state for this
	/// instance alone.
	/// </summary>
	public class GlobalizedPropertyDescriptor : LocalizedMemberDescriptor
	{
		private readonly PropertyDescriptor basePropertyDescriptor;
		private bool isBrowsable;
		private bool isReadOnly;
		private string displayName;

		public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
			: base(basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
			this.isBrowsable = basePropertyDescriptor.IsBrowsable;
			this.isReadOnly = basePropertyDescriptor.IsReadOnly;
		}

		#region Set and read by the owner
		/// <summary>
		/// Shows or hides the named property of the set.
		/// </summary>
		public static void SetPropertyIsBrowsable(string propName, bool browsable, ref PropertyDescriptorCollection pdc)
		{
			GlobalizedPropertyDescriptor gpd = pdc[propName] as GlobalizedPropertyDescriptor;
			if (gpd != null)
				gpd.IsBrowsable = browsable;
		}

		/// <summary>
		/// Gives the named property of the set the text as its name.
		/// </summary>
		public static void SetPropertyDisplayName(string propName, string text, ref PropertyDescriptorCollection pdc)
		{
			GlobalizedPropertyDescriptor gpd = pdc[propName] as GlobalizedPropertyDescriptor;
			if (gpd != null)
				gpd.DisplayName = text;
		}

		/// <summary>
		/// Makes the named property of the set read-only or editable.
		/// </summary>
		public static void SetPropertyIsReadOnly(string propName, bool readOnly, ref PropertyDescriptorCollection pdc)
		{
			GlobalizedPropertyDescriptor gpd = pdc[propName] as GlobalizedPropertyDescriptor;
			if (gpd != null)
				gpd.isReadOnly = readOnly;
		}

		public static string GetPropertyDisplayName(string propName, ref PropertyDescriptorCollection pdc)
		{
			return pdc[propName].DisplayName;
		}

		public static string GetPropertyDescription(string propName, ref PropertyDescriptorCollection pdc)
		{
			return pdc[propName].Description;
		}

		/// <summary>
		/// The named descriptor of the set the component hands out.
		/// </summary>
		public static PropertyDescriptor GetInstanceProperty(object component, string propName)
		{
			return TypeDescriptor.GetProperties(component)[propName];
		}

		public new bool IsBrowsable
		{
			get { return this.isBrowsable; }
			set { this.isBrowsable = value; }
		}

		/// <summary>
		/// Once set, the text replaces the name from the DisplayName attribute.
		/// </summary>
		public new string DisplayName
		{
			get { return this.GetDisplayName(); }
			set { this.displayName = value; }
		}
		#endregion

		protected override bool GetIsBrowsable()
		{
			return this.isBrowsable;
		}

		protected override string GetDisplayName()
		{
			if (this.displayName != null)
				return this.displayName;
			DisplayNameAttribute attribute = this.basePropertyDescriptor.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
			if (attribute == null || attribute.IsDefaultAttribute())
				return this.basePropertyDescriptor.Name;
			return Localize(attribute.DisplayName);
		}

		/// <summary>
		/// The text of an attribute's id, or the attribute's value when it is no id.
		/// </summary>
		internal static string Localize(string value)
		{
			int id;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
				return LocStr.GetLocStr(id);
			return value;
		}

		public override string Description
		{
			get { return Localize(this.basePropertyDescriptor.Description); }
		}

		public override string Category
		{
			get
			{
				GlobalizedCategoryAttribute attribute = this.basePropertyDescriptor.Attributes[typeof(CategoryAttribute)] as GlobalizedCategoryAttribute;
				if (attribute != null)
					return attribute.LocalizedCategory;
				return this.basePropertyDescriptor.Category;
			}
		}

		/// <summary>
		/// The property's attributes, with the visibility and read-only state set for this instance.
		/// </summary>
		public override AttributeCollection Attributes
		{
			get
			{
				List<Attribute> attributes = new List<Attribute>();
				foreach (Attribute attribute in this.basePropertyDescriptor.Attributes)
				{
					if (!(attribute is BrowsableAttribute) && !(attribute is ReadOnlyAttribute))
						attributes.Add(attribute);
				}
				attributes.Add(this.isBrowsable ? BrowsableAttribute.Yes : BrowsableAttribute.No);
				attributes.Add(this.isReadOnly ? ReadOnlyAttribute.Yes : ReadOnlyAttribute.No);
				return new AttributeCollection(attributes.ToArray());
			}
		}

		public override bool IsReadOnly
		{
			get { return this.isReadOnly; }
		}

		public override Type ComponentType
		{
			get { return this.basePropertyDescriptor.ComponentType; }
		}

		public override Type PropertyType
		{
			get { return this.basePropertyDescriptor.PropertyType; }
		}

		public override TypeConverter Converter
		{
			get { return this.basePropertyDescriptor.Converter; }
		}

		public override object GetEditor(Type editorBaseType)
		{
			return this.basePropertyDescriptor.GetEditor(editorBaseType);
		}

		public override bool CanResetValue(object component)
		{
			return this.basePropertyDescriptor.CanResetValue(component);
		}

		public override object GetValue(object component)
		{
			return this.basePropertyDescriptor.GetValue(component);
		}

		public override void ResetValue(object component)
		{
			this.basePropertyDescriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			this.basePropertyDescriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return this.basePropertyDescriptor.ShouldSerializeValue(component);
		}
	}

	/// <summary>
	/// Lets GlobalizedPropertyDescriptor answer the grid's IsBrowsable and DisplayName through its
	/// own state while it offers setters of the same names.
	/// </summary>
	public abstract class LocalizedMemberDescriptor : PropertyDescriptor
	{
		protected LocalizedMemberDescriptor(MemberDescriptor descr)
			: base(descr)
		{
		}

		public override bool IsBrowsable
		{
			get { return this.GetIsBrowsable(); }
		}

		public override string DisplayName
		{
			get { return this.GetDisplayName(); }
		}

		protected abstract bool GetIsBrowsable();

		protected abstract string GetDisplayName();
	}
}
