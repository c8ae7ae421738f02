using System;
using System.ComponentModel;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// Base of the objects shown in a property grid. Each instance hands out one set of
	/// GlobalizedPropertyDescriptors and keeps it, so what GlobalizedPropertyDescriptor.SetPropertyIsBrowsable,
	/// SetPropertyDisplayName and SetPropertyIsReadOnly change on the set an instance took with
	/// TypeDescriptor.GetProperties(this) is what the grid shows for that instance.
	/// </summary>
	public class GlobalizedObject : ICustomTypeDescriptor
	{
		private PropertyDescriptorCollection globalizedProps;

		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// The instance's descriptors that match every attribute given (a grid asks for the
		/// browsable ones).
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			if (this.globalizedProps == null)
			{
				// Every property of the class is wrapped, the ones marked Browsable(false) too, so
				// that SetPropertyIsBrowsable can show them.
				PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
				PropertyDescriptor[] wrapped = new PropertyDescriptor[baseProps.Count];
				for (int i = 0; i < baseProps.Count; i++)
					wrapped[i] = new GlobalizedPropertyDescriptor(baseProps[i]);
				this.globalizedProps = new PropertyDescriptorCollection(wrapped, true);
			}
			if (attributes == null || attributes.Length == 0)
				return this.globalizedProps;

			PropertyDescriptorCollection matching = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor pd in this.globalizedProps)
			{
				bool match = true;
				foreach (Attribute attribute in attributes)
				{
					if (!pd.Attributes.Matches(attribute) && !pd.Attributes.Contains(attribute))
					{
						match = false;
						break;
					}
				}
				if (match)
					matching.Add(pd);
			}
			return matching;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return this.GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
	}
}
