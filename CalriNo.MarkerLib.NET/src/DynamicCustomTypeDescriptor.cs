using System;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Type descriptor of one object, installed by ProviderInstaller.Install: it wraps the
    /// object's own descriptor and lists its properties as CustomPropertyDescriptors, whose
    /// attributes can be changed for this object alone.
    /// </summary>
    public class DynamicCustomTypeDescriptor : CustomTypeDescriptor
    {
        private readonly object instance;
        private readonly PropertyDescriptorList propertyList = new PropertyDescriptorList();

        public DynamicCustomTypeDescriptor(ICustomTypeDescriptor parent, object instance)
            : base(parent)
        {
            this.instance = instance;
            foreach (PropertyDescriptor pd in parent.GetProperties())
                propertyList.Add(new CustomPropertyDescriptor(pd));
        }

        /// <summary>
        /// The object this descriptor describes.
        /// </summary>
        public object Instance
        {
            get { return instance; }
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(propertyList.ToArray(), true);
        }

        /// <summary>
        /// The properties that carry every attribute of the filter.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
            foreach (CustomPropertyDescriptor cpd in propertyList)
            {
                if (attributes == null || cpd.Attributes.Contains(attributes))
                    result.Add(cpd);
            }
            return result;
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return instance;
        }
    }

    /// <summary>
    /// Property descriptor that hands every value access to the descriptor it wraps and keeps
    /// its own list of attributes, taken from the wrapped one.
    /// </summary>
    internal class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor basePropertyDescriptor;
        private readonly AttributeList attributeList;

        internal CustomPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
            this.attributeList = new AttributeList(basePropertyDescriptor.Attributes);
        }

        /// <summary>
        /// The attributes of this property; changed entries show from the next
        /// TypeDescriptor.Refresh on.
        /// </summary>
        internal AttributeList AttributeList
        {
            get { return attributeList; }
        }

        public override AttributeCollection Attributes
        {
            get { return new AttributeCollection(attributeList.ToArray()); }
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get
            {
                ReadOnlyAttribute readOnly = Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                return (readOnly != null && readOnly.IsReadOnly) || basePropertyDescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }
    }
}
