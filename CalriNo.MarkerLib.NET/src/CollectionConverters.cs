using System;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    // Converters for the collection properties. The entry text is the framework's collection
    // text, and the entry expands into one row per item, using the descriptors the collection
    // itself builds in GetProperties (the Globalized*CollectionPropertyDescriptor classes).

    sealed class JobSelectionCollectionConverter : CollectionConverter
    {
        /// <summary>
        /// CollectionConverter answers false here by default, and then the grid shows the entry as
        /// plain text with no expand box.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Lists the rows shown under the collection entry.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // TypeDescriptor hands the request to the collection instance, so the rows are the
            // descriptors it builds itself, one per item. The grid's attribute filter is passed on
            // unchanged.
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same as JobSelectionCollectionConverter: expands the entry through the collection's own
    /// descriptors.
    /// </summary>
    sealed class ArrayCellCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above; only the collection type it is attached to differs.
    /// </summary>
    sealed class LayerCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class MotionDeviceCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class OutlinePassCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class ShiftCodeCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class FacetCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class NetworkShareCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class OutlineSettingsCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class FillSettingsCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }

    /// <summary>
    /// Same delegation as the converters above.
    /// </summary>
    sealed class FillPassCollectionConverter : CollectionConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
    }
}
