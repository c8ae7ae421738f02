namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Names of object properties, which LECGraphic imports as "props". Each name is the name of the .NET property
    /// it stands for: the same string is the property's key in the engine's property records
    /// (PropertiesToBytes/PropertyFromBytes) and in the property grid
    /// (GlobalizedPropertyDescriptor.SetPropertyIsBrowsable).
    /// </summary>
    public static class LECCommonPropNames
    {
        public const string SOURCEFILENAME = "SourceFileName";
        public const string NEXTIMAGESOURCE = "NextImageSource";
        public const string IMAGEJUSTIFY = "ImageJustify";
        public const string MERGEFILENAME = "MergeFileName";
        public const string WIDTHCONSTRAINT = "WidthConstraint";
        public const string HEIGHTCONSTRAINT = "HeightConstraint";
    }
}
