/*
 * Lets one object instance report a replacement type descriptor. ProviderInstaller asks the
 * component model for the instance's current provider and descriptor, wraps that descriptor in a
 * DynamicCustomTypeDescriptor, and registers a CustomTypeDescriptionProvider for that instance
 * that hands back the wrapper. The two list classes are plain List subclasses, and AttributeList
 * can copy attributes from an AttributeCollection or an array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    internal class PropertyDescriptorList : List<CustomPropertyDescriptor>
    {
        public PropertyDescriptorList()
        {

        } 
    }
    internal class AttributeList : List<Attribute>
    {
        public AttributeList()
        {
        }

        public AttributeList(AttributeCollection ac)
        {
            foreach (Attribute a in ac)
                Add(a);
        }

        public AttributeList(Attribute[] aa)
        {
            foreach (Attribute a in aa)
                Add(a);
        }
    }
    internal class CustomTypeDescriptionProvider : TypeDescriptionProvider
    {
        TypeDescriptionProvider m_parent;

        ICustomTypeDescriptor m_ctd;

        public CustomTypeDescriptionProvider()
        {
        }

        public CustomTypeDescriptionProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
            m_parent = parent;
        }

        public CustomTypeDescriptionProvider(TypeDescriptionProvider parent,
                                             ICustomTypeDescriptor ctd)
            : base(parent)
        {
            m_parent = parent;
            m_ctd = ctd;
        }

        /// <summary>
        /// Ignores both arguments and returns the stored descriptor, which is null unless the
        /// three-argument constructor supplied one.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType,
                                                                object instance)
        {
            return m_ctd;
        }
    }

    public static class ProviderInstaller
    {
        public static DynamicCustomTypeDescriptor Install(object instance)
        {
            TypeDescriptionProvider tdp = TypeDescriptor.GetProvider(instance);
            ICustomTypeDescriptor ictd = tdp.GetTypeDescriptor(instance);

            DynamicCustomTypeDescriptor dctd = null;
            dctd = new DynamicCustomTypeDescriptor(ictd, instance);

            CustomTypeDescriptionProvider ctdp =
                new CustomTypeDescriptionProvider(tdp, dctd);

            // Registration is per instance, so other objects of the same type keep their existing
            // provider.
            TypeDescriptor.AddProvider(ctdp, instance);
            return dctd;
        }
    }

}
