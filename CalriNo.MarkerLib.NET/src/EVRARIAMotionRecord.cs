/*
 * Holds one device's motion settings (enabled, radius, width, height) for editing, keeping the
 * constructor values as originals. Each setter stores the value and sets a public flag to whether
 * it now differs from the original; radius, width and height ignore values below 1.
 * ManageBrowsableProps adds display units to the three size labels and shows the sizes only while
 * motion is enabled; Height also depends on the product code. It then refreshes the type
 * descriptor so a grid picks up the changes.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// This record type is used to maintain the original and invalid state of all
    /// evraria motion settings.
    /// </summary>
    internal sealed class EVRARIAMotionRecord : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;

        internal string deviceName;

        internal bool originalEnabled;

        internal double originalRadius;

        internal double originalWidth;

        internal double originalHeight;

        /// <summary>
        /// Change flags, each true while its property differs from the original; only the setters
        /// write them, so all start false.
        /// </summary>
        public bool enabledInvalid;

        public bool radiusInvalid;

        public bool widthInvalid;

        public bool heightInvalid;

        private object owner;

        private bool enabled;

        /// <summary>
        /// These defaults are always replaced by the constructor arguments.
        /// </summary>
        private double radius = 1000;

        private double width = 1000;

        private double height = 1000;

        public EVRARIAMotionRecord(string deviceName,
                                    bool enabled,
                                    double radius,
                                    double width,
                                    double height)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.deviceName = deviceName;
            this.enabled = enabled;
            this.radius = radius;
            this.width = width;
            this.height = height;
            // Originals equal the starting values, so a setter that restores a starting value
            // clears its flag again.
            this.originalEnabled = enabled;
            this.originalRadius = radius;
            this.originalWidth = width;
            this.originalHeight = height;
        }

        public override string ToString()
        {
            return this.deviceName;
        }

        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        
        [GlobalizedCategory("CAT1,2651"),
        DisplayName("1672"),
        Description("1672"),        
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(BooleanYesNoConverter))]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;

                enabledInvalid = !enabled.Equals(originalEnabled);
            }
        }

        [GlobalizedCategory("CAT1,2651"),
        DisplayName("1590"),
        Description("1590"),
        Browsable(true),
        TypeConverter(typeof(DoubleDimensionConverter)),
        ReadOnly(false)]
        public double Radius
        {
            get
            {
                return radius;
            }
            set
            {
                // Values below 1 are dropped without notice: 0.5 leaves radius and radiusInvalid
                // unchanged, while 1 is stored. There is no upper limit.
                if (value < 1)
                {
                    return;
                }

                radius = value;

                radiusInvalid = !(radius.Equals(originalRadius));
            }
        }

        [GlobalizedCategory("CAT1,2651"),
        DisplayName("1650"),
        Description("1650"),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter))]
        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                // Same lower bound of 1 as Radius.
                if (value < 1)
                {
                    return;
                }

                width = value;

                widthInvalid = !(width.Equals(originalWidth));
            }
        }

        /// <summary>
        /// Declared hidden here, but ManageBrowsableProps sets visibility on the instance
        /// descriptors, so Height appears when the condition there holds.
        /// </summary>
        [GlobalizedCategory("CAT1,2651"),
        DisplayName("1651"),
        Description("1651"),
        Browsable(false),
        ReadOnly(false),
        TypeConverter(typeof(DoubleDimensionConverter))]
        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                if (value < 1)
                {
                    return;
                }

                height = value;
                heightInvalid = !height.Equals(originalHeight);
            }
        }

        /// <summary>
        /// The copy takes current values as its originals, so its flags start false; Owner is
        /// copied separately.
        /// </summary>
        public EVRARIAMotionRecord Clone()
        {
            EVRARIAMotionRecord src =
                new EVRARIAMotionRecord(deviceName,
                                        enabled,
                                        radius,
                                        width,
                                        height);

            src.Owner = this.Owner;

            return src;
        }

        /// <summary>
        /// Reads src's private fields directly and compares Owner by reference plus the four
        /// current values exactly; deviceName, the originals and the flags are not compared.
        /// </summary>
        public bool Equals(EVRARIAMotionRecord src)
        {
            if (src.Owner != Owner)
            {
                return false;
            }

            if (src.enabled != this.enabled)
            {
                return false;
            }

            if (src.radius != this.radius)
            {
                return false;
            }

            if (src.width != this.width)
            {
                return false;
            }

            if (src.height != this.height)
            {
                return false;
            }

            return true;
        }

        public void ManageBrowsableProps()
        {
            // Each label is the localized text followed by the current display-units string, so
            // running this again after a unit change relabels all three.
            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
               "Radius",
               LocStr.GetLocStr(1590) + LECLibrary.DisplayUnitsString,
               ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
               "Width",
               LocStr.GetLocStr(1650) + LECLibrary.DisplayUnitsString,
               ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName(
               "Height",
               LocStr.GetLocStr(1651) + LECLibrary.DisplayUnitsString,
               ref instanceProperties);

            // Visibility follows Enabled at call time, so this method must run again after Enabled
            // changes for the grid to show or hide these fields.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Radius", this.Enabled, ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Width", this.Enabled, ref instanceProperties);

            // Height is shown only while motion is enabled and the product code is AGS or EVRARIA.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable(
                                            "Height",
                                                this.Enabled &&
                                            (LECLibrary.ProductCode == WinLaseProductCode.AGS_PRODUCT_CODE ||
                                            LECLibrary.ProductCode == WinLaseProductCode.EVRARIA_PRODUCT_CODE), ref instanceProperties);

            // Makes the component model drop cached property information, so a bound grid applies
            // the new labels and visibility.
            TypeDescriptor.Refresh(this);
        }
    }
}
