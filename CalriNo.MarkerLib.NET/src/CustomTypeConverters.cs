/*
 * Provides the PropertyGrid type converters for the marker geometry value types, and a network
 * share object that is edited through the same grid. Each converter turns a value into one line of
 * text and parses that text back. Lengths pass through UnitsConverter in both directions, while
 * scale and skew values are shown and parsed as plain numbers. Most converters also report
 * CreateInstance support, so the grid can rebuild an immutable value from its edited child
 * properties. LECNetworkShare keeps the property descriptors it obtained at construction and
 * changes which of them are browsable according to whether a remote name is set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Xml.Serialization;
using System.Reflection;   
using System.Drawing;
using System.Collections;
using CalriNo.LECDefinitions;

using System.Windows.Forms.Design;
using CalriNo.MarkerLib;
using CalriNo.LocalizedStrings;
using System.Windows.Forms;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Shows an AxisLocation on one line as its origin alone, while the base
    /// ExpandableObjectConverter still lets the grid expand its child properties.
    /// </summary>
    sealed class AxisLocationConverter : ExpandableObjectConverter 
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
        {
            return true;
        }

        /// <summary>
        /// The grid calls this with the child values after one of them is edited. The entries
        /// Origin, Max and Min go to the constructor in that order. A missing entry, or one that is
        /// not a boxed double, makes its cast throw.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
        {
            return new AxisLocation((double)propertyValues["Origin"],(double)propertyValues["Max"],(double)propertyValues["Min"]);
        }

        // Uses the custom Unit conversion.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Anything that is not an AxisLocation, null included, is shown as empty text.
            if (!(value is AxisLocation))
                return "";

            return UnitsConverter.ConvertTo( (value as AxisLocation).Origin );
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        // Uses the custom Unit conversion.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text is split on commas, and the first piece becomes the origin. double.Parse reads
            // it with the current culture and accepts surrounding spaces. For example, "12.5"
            // gives an origin of 12.5 before unit conversion.
            if (value is string) 
            {
                try 
                {
                    string v = value as string;

                    string[] values = v.Split(new char[] { ',' });
                    double origin = 0.0;

                    if (values.Length == 1)
                    {
                        origin = double.Parse((values[0]));
                    }
                    else
                    {
                        origin = double.Parse((values[0]));
                        double.Parse((values[1]));
                    }

                    // Only the converted origin goes to the single-argument constructor, so any
                    // other fields take whatever that constructor gives them.
                    return new AxisLocation( (double)UnitsConverter.ConvertFrom(origin, typeof(double)) );
                }
                catch (Exception) 
                {
                    // Any parse or conversion failure, including a FormatException or an
                    // OverflowException from double.Parse, reaches the grid as one
                    // ArgumentException that quotes the input.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type AxisLocation");
                }
            }
            // Values that are not strings go to the base converter, which throws
            // NotSupportedException for sources it cannot handle.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Shows and edits an ObjLocation as X and Y, joined by the current culture's list separator
    /// instead of a fixed comma.
    /// </summary>
    sealed class ObjLocationConverter : ExpandableObjectConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Rebuilds the location from the grid's X and Y child values. Both entries must be
            // boxed doubles, or the cast throws.
            return new ObjLocation((double)propertyValues["X"], (double)propertyValues["Y"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is ObjLocation))
                return "";

            // With X=1, Y=2 and a list separator of ";", the text is "1; 2", with each number as
            // returned by UnitsConverter.ConvertTo. The space after the separator is kept when the
            // text is split, and double.Parse accepts it as leading whitespace.
            return UnitsConverter.ConvertTo( (value as ObjLocation).X ) 
                + CultureInfo.CurrentCulture.TextInfo.ListSeparator + " " + UnitsConverter.ConvertTo( (value as ObjLocation).Y );
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                //
                // Special case for copy/paste functionality
                //  TF729, TF741
                //
                // If the context for this is a LayoutObject[], and all the layouts
                // have the same coordinate system, then we will allow running ConvertFrom
                // on this string so that layouts can be copy/pasted even when their location
                // refers to another layout
                //
                if ( context != null && context.Instance is LECBase[] )
                {
                    // Only LECMark entries in the selection are compared, and entries of any other
                    // kind are skipped. The first mark sets the reference origin, and any later
                    // mark with a different origin refuses conversion. A selection with no marks,
                    // or a context whose instance is not an array, falls through to true.
                    LECBase[] l = context.Instance as LECBase[];
                    // This starting value is never compared, because the first flag makes the
                    // first mark overwrite it before any comparison is made.
                    LocationOrigin2D lastOrigin = LocationOrigin2D.UserDefined;
                    bool first = true;
                    foreach ( LECBase a in l )
                    {
                        LECMark b = a as LECMark;
                        if ( b != null )
                        {
                            if ( first )
                            {
                                first = false;
                                lastOrigin = b.LocationOrigin;
                            }
                            else if ( b.LocationOrigin != lastOrigin )
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
             return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) 
            {
                try 
                {
                    string v = value as string;
    
                    // The split uses a string separator because a list separator can be longer
                    // than one character. StringSplitOptions.None keeps empty pieces, so "1;"
                    // yields an empty second piece that fails to parse.
                    string[] values = v.Split(new string[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
                    double x = 0.0, y = 0.0;

                    // A single number applies to both axes, so "3" gives X=3 and Y=3 before unit
                    // conversion.
                    if (values.Length == 1)
                    {
                        x = double.Parse((values[0]));
                        y = x;
                    }
                    else
                    {
                        x = double.Parse((values[0]));
                        y = double.Parse((values[1]));
                    }
                    // Each coordinate is converted on its own, and the result must unbox to a
                    // double. Otherwise the cast throws inside the try block and becomes the
                    // ArgumentException below.
                    return new ObjLocation((double)UnitsConverter.ConvertFrom(x, typeof(double)), (double)UnitsConverter.ConvertFrom(y, typeof(double)));
                }
                catch (Exception) 
                {
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjLocation");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Shows and edits an ObjOffset as X, Y and Z separated by ", ".
    /// </summary>
    sealed class ObjOffsetConverter : ExpandableObjectConverter 
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
        {
            // Rebuilds the offset from the grid's X, Y and Z child values, in that order.
            return new ObjOffset((double)propertyValues["X"],(double)propertyValues["Y"],(double)propertyValues["Z"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!(value is ObjOffset))
                return "";

            // The fixed ", " separator matches the comma split in ConvertFrom, so the displayed
            // text can be parsed back.
            return UnitsConverter.ConvertTo((value as ObjOffset).X) + ", "
                + UnitsConverter.ConvertTo((value as ObjOffset).Y) + ", "
                + UnitsConverter.ConvertTo((value as ObjOffset).Z);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) 
            {
                try 
                {
                    string v = value as string;

                    string[] values = v.Split(new char[] { ',' });
                    double x = 0.0, y = 0.0, z = 0.0;

                    // A single number is applied to all three axes, and three numbers set X, Y and
                    // Z in order. Any other count is refused. For example, "2" gives 2, 2, 2, and
                    // "1, 2" is an error.
                    if (values.Length == 1)
                    {
                        x = double.Parse((values[0]));
                        y = x;
                        z = x;
                    }
                    else if (values.Length == 3)
                    {
                        x = double.Parse((values[0]));
                        y = double.Parse((values[1]));
                        z = double.Parse((values[2]));
                    }
                    else
                    {
                        // Throwing here sends a wrong count into the same catch block, so the
                        // caller sees the usual ArgumentException rather than a separate error.
                        throw new FormatException();
                    }
                    // Each axis passes through UnitsConverter.ConvertFrom separately, as the axes
                    // do in ConvertTo.
                    return new ObjOffset((double)UnitsConverter.ConvertFrom(x, typeof(double)), (double)UnitsConverter.ConvertFrom(y, typeof(double)),
                        (double)UnitsConverter.ConvertFrom(z,typeof(double)));
                }
                catch (Exception) 
                {
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ObjOffset");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Used for Size.
    /// </summary>  
    public sealed class ObjSizeConverter : ExpandableObjectConverter 
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
        {
            // The child entries Width and Height must both be present as boxed doubles.
            return new ObjSize((double)propertyValues["Width"], (double)propertyValues["Height"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!(value is ObjSize))
                return "";

            // The text is "width, height", each value in display units from
            // UnitsConverter.ConvertTo.
            return UnitsConverter.ConvertTo((value as ObjSize).Width) + ", " + UnitsConverter.ConvertTo((value as ObjSize).Height);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
        {
            if (value is string) 
            {
                try 
                {
                    string v = value as string;
    
                    string[] values = v.Split(new char[] { ',' });
                    double width = 0.0, height = 0.0;

                    // A single number gives a square size, so "5" gives 5 by 5 before unit
                    // conversion.
                    if (values.Length == 1)
                    {
                        width = double.Parse((values[0]));
                        height = width;
                    }
                    else
                    {
                        width = double.Parse((values[0]));
                        height = double.Parse((values[1]));
                    }

                    return new ObjSize((double)UnitsConverter.ConvertFrom(width, typeof(double)), (double)UnitsConverter.ConvertFrom(height, typeof(double)));
                }
                catch 
                {
                    // The bare catch wraps every failure, so the caller only sees this
                    // ArgumentException with the raw input appended.
                    throw new ArgumentException("The following value cannot be converted to Size:  " + value);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// No longer used, but retaining it for backwards compatibility.  (moved under NET because it is removed from common namespace)
    /// We have FieldSize now instead.
    /// </summary>
    public sealed class FieldSizeConverter : TypeConverter
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // The four bounds go to the constructor in the order XMin, XMax, YMin, YMax.
            return new FieldSize((double)propertyValues["XMin"],(double)propertyValues["XMax"],
                (double)propertyValues["YMin"],(double)propertyValues["YMax"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!(value is FieldSize))
                return "";

            // The text shows the Width and Height that FieldSize exposes, joined by "  x ", rather
            // than the four bounds that CreateInstance receives.
            return UnitsConverter.ConvertTo((value as FieldSize).Width) + "  x " + UnitsConverter.ConvertTo((value as FieldSize).Height);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Returning false for every source type means typed text is never parsed. This is a
            // plain TypeConverter with no child properties, so the value is display-only in the
            // grid.
            return false;
        }
    }

    /// <summary>
    /// Used for ModelSize.
    /// </summary>  
    public sealed class ModelSizeConverter : ExpandableObjectConverter 
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
        {
            // Returning false stops the grid from rebuilding a ModelSize from edited child values.
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!(value is ModelSize))
                return "";

            return UnitsConverter.ConvertTo((value as ModelSize).X) + ", " + UnitsConverter.ConvertTo((value as ModelSize).Y) + ", " +
                UnitsConverter.ConvertTo((value as ModelSize).Z);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
        {
            // No source type is accepted, so the one-line ModelSize text cannot be edited. The
            // ExpandableObjectConverter base can still list its child properties.
            return false;
        }
    }

    /// <summary>
    /// Used for ApplyScale.
    /// </summary>
    public sealed class ObjScaleConverter : ExpandableObjectConverter {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) {
            return new ObjScale((double)propertyValues["X"], (double)propertyValues["Y"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (value is ObjScale) {
                // Scale factors skip UnitsConverter and are formatted by Convert.ToString with the
                // current culture, so "2, 0.5" means factors rather than lengths.
                return (Convert.ToString((value as ObjScale).X) + ", " + Convert.ToString((value as ObjScale).Y));
            }
            else {
                return "";
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) {
                try {
                    string v = value as string;
    
                    string[] values = v.Split(new char[] { ',' });
                    double x = 0.0, y = 0.0;

                    // A single number scales both axes equally, so "2" gives X=2 and Y=2.
                    if (values.Length == 1)
                    {
                        x = double.Parse((values[0]));
                        y = x;
                    }
                    else
                    {
                        x = double.Parse((values[0]));
                        y = double.Parse((values[1]));
                    }

                    // The parsed numbers go in unchanged, matching ConvertTo, which also leaves
                    // out unit conversion.
                    return new ObjScale( x, y );
                }                
                catch {
                    throw new ArgumentException("The following value cannot be converted to ApplyScale:  " + value);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Handles ApplySkew the same way ObjScaleConverter handles scale: two plain numbers with no
    /// unit conversion.
    /// </summary>
    sealed class ApplySkewConverter : ExpandableObjectConverter 
    {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) {
            return new ApplySkew((double)propertyValues["X"], (double)propertyValues["Y"]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) {
            if (!(value is ApplySkew)) {
                return "";
            }
            // Skew values are shown without UnitsConverter, so the text reads back exactly as
            // ConvertFrom parses it.
            return (Convert.ToString((value as ApplySkew).X) + ", " + Convert.ToString((value as ApplySkew).Y));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) 
            {
                try 
                {
                    string v = value as string;

                    string[] values = v.Split(new char[] { ',' });
                    double x = 0.0, y = 0.0;

                    // A single number sets the same skew on both axes, so "4" gives X=4 and Y=4.
                    if (values.Length == 1)
                    {
                        x = double.Parse((values[0]));
                        y = x;
                    }
                    else
                    {
                        x = double.Parse((values[0]));
                        y = double.Parse((values[1]));
                    }
                    return new ApplySkew(x, y);
                }
                catch (Exception) {
                    // Any failure, including an empty string that double.Parse rejects, becomes an
                    // ArgumentException that quotes the input.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ApplySkew");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Holds a share's friendly, local and remote names, its connection flags, logon credentials,
    /// an image with its key, and the property descriptors used to show or hide grid rows.
    /// </summary>
    [TypeConverter(typeof(LECNetworkShareConverter))]
    sealed class LECNetworkShare:GlobalizedObject 
    {
        #region fields
        private string friendlyName = string.Empty;
        private string localName = string.Empty;
        private string remoteName = string.Empty;
        private bool autoConnect;
        private bool connected;
        private LogonCredentials credentials = new LogonCredentials();
        private Bitmap displayImage;
        /// <summary>
        /// The parameterless constructor leaves "Default" here, while the five-argument constructor
        /// sets it to empty.
        /// </summary>
        private string imageKey = "Default";
        /// <summary>
        /// Taken once in each constructor and altered later by ManageBrowsableProps, so visibility
        /// changes act on this collection.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        #endregion

        #region ctors
        public LECNetworkShare()
            :base()
        {
            // Fetching the descriptors here gives ManageBrowsableProps a collection to change even
            // on an instance that Clone creates.
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        public LECNetworkShare(string friendlyName, string localName, string remoteName, bool connected, bool autoConnect, Bitmap image, string key)
            : base()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
            this.friendlyName = friendlyName;
            this.localName = localName;
            this.remoteName = remoteName;
            this.connected = connected;
            this.autoConnect = autoConnect;
            this.displayImage = image;
            this.imageKey = key;
        }

        /// <summary>
        /// Builds a share with no image and an empty image key.
        /// </summary>
        public LECNetworkShare(string friendlyName, string localName, string remoteName, bool connected, bool autoConnect)
            : base()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
            this.friendlyName = friendlyName;
            this.localName = localName;
            this.remoteName = remoteName;
            this.connected = connected;
            this.autoConnect = autoConnect;
            this.displayImage = null;
            this.imageKey = string.Empty;
        }
        #endregion

        #region overrides
        /// <summary>
        /// With friendly name "A" and remote name "R" the result is "A : R". An empty remote name
        /// leaves "A : " with the trailing space.
        /// </summary>
        public override string ToString()
        {
            if (remoteName.Equals(string.Empty))
                return FriendlyName + " : ";
            else
                return FriendlyName + " : " + remoteName;
        }

        /// <summary>
        /// Compares the friendly, local and remote names case-sensitively, plus the two flags.
        /// Credentials, image and key are ignored, so shares that differ only in those count as
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LECNetworkShare))
                return false;

            LECNetworkShare nShare = obj as LECNetworkShare;
            if (!friendlyName.Equals(nShare.FriendlyName))
                return false;
            if (!localName.Equals(nShare.localName))
                return false;
            if (!remoteName.Equals(nShare.remoteName))
                return false;
            if (connected != nShare.connected)
                return false;
            if (autoConnect != nShare.autoConnect)
                return false;

            return true;
        }

        /// <summary>
        /// Both names used here are also compared in Equals, so equal shares get equal hashes. The
        /// sum wraps on overflow in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return remoteName.GetHashCode() + localName.GetHashCode();
        }
        #endregion

        #region properties
        /// <summary>
        /// Kept out of the grid, yet still used by ToString and Equals.
        /// </summary>
        [Browsable(false)]
        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            set
            {
                friendlyName = value;
            }
        }

        [DefaultValue("")]
        [GlobalizedCategory("CAT1,4291")]
        [DisplayName("4209")]
        [Description("4209")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        public string LocalName
        {
            // Has no setter, so the local name changes only through a constructor or Copy.
            get
            {
                return localName;
            }
        }

        [DefaultValue("")]
        [GlobalizedCategory("CAT1,4291")]
        [DisplayName("4210")]
        [Description("4210")]
        [Browsable(true)]
        [ReadOnly(false)]
        [Editor(typeof(NetworkSharePathEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MergableProperty(false)]
        public string RemoteName
        {
            get
            {
                return remoteName;
            }
            set
            {
                // Assigning an equal value changes nothing and returns early. A null value would
                // make Equals return false and be stored.
                if (remoteName.Equals(value))
                    return;

                remoteName = value;
            }
        }

        [DefaultValue("")]
        [GlobalizedCategory("CAT1,4291")]
        [DisplayName("3280")]
        [Description("3280")]
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        public LogonCredentials Credentials
        {
            get
            {
                return credentials;
            }
            set
            {
                credentials = value;
            }
        }

        [DefaultValue("")]
        [GlobalizedCategory("CAT1,4291")]
        [DisplayName("4211")]
        [Description("4211")]        
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool AutoConnect
        {
            get
            {
                return autoConnect;
            }
            set
            {
                autoConnect = value;
            }
        }

        [DefaultValue("")]
        [GlobalizedCategory("CAT1,4291")]
        [DisplayName("2017")]
        [Description("2017")]   // connected
        [Browsable(true)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool Connected
        {
            get
            {
                // Read-only here; only a constructor or Copy sets the connected flag.
                return connected;
            }
        }

        [Browsable(false)]
        public Bitmap Image
        {
            get
            {
                return displayImage;
            }
        }

        [Browsable(false)]
        public string Key
        {
            get
            {
                return imageKey;
            }
        }
        #endregion

        #region routines
        /// <summary>
        /// This copies every field except the property descriptors. If the source
        /// has no image, this share keeps its current image.
        /// </summary>
        internal void Copy(LECNetworkShare obj)
        {
            // The credentials are taken from Clone on the source rather than by sharing its
            // reference. string.Copy gives each name its own string instance.
            credentials = obj.credentials.Clone();
            friendlyName = string.Copy(obj.friendlyName);
            localName = string.Copy(obj.localName);
            remoteName = string.Copy(obj.remoteName);
            connected = obj.connected;
            autoConnect = obj.autoConnect;
            if (obj.displayImage != null)
                displayImage = (Bitmap)obj.displayImage.Clone();

            imageKey = string.Copy(obj.imageKey);
        }

        internal LECNetworkShare Clone()
        {
            // A fresh default instance gets its own property descriptors before Copy fills it. Its
            // "Default" key is replaced by the source key, and its image stays null when the
            // source has none.
            LECNetworkShare clone = new LECNetworkShare();
            clone.Copy(this);
            return clone;
        }

        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Credentials, AutoConnect and Connected are browsable only while a remote name is
            // set. With an empty remote name all three are hidden. The collection is passed by ref
            // so the helper can replace it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Credentials", !remoteName.Equals(string.Empty), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AutoConnect", !remoteName.Equals(string.Empty), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Connected", !remoteName.Equals(string.Empty), ref instanceProperties);

            // Both the first selected object and this share are refreshed, so the grid discards
            // cached descriptors and reads the new browsable flags. The event must carry at least
            // one selected object.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
        #endregion
    }
}
