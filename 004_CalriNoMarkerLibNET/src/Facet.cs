/*
 * Describes one facet as a display name and a vertical offset, and reads and writes both through
 * the library's property-header byte format. Equality and hashing use only the offset, so two
 * facets with different names but the same offset compare equal. The Name setter keeps at most 255
 * characters, and the YOffset setter drops values outside ±30000. Deserialization goes through
 * these setters, so stored data gets the same limits as user edits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(FacetConverter))]
    internal sealed class Facet : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;

        /// <summary>
        /// Default name is a localized string, so new facets show translated text until renamed.
        /// </summary>
        private string name = LocStr.GetLocStr(4258);
        private double yOffset;

        #region Constructors & public methods
        public Facet()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        public Facet(double yOffset)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
            YOffset = yOffset;
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            // Only the offset is compared; the name plays no part in equality.
            if (obj == null || !(obj is Facet))
            {
                return false;
            }

            Facet f = obj as Facet;
            return f.YOffset == this.YOffset;
        }

        public override int GetHashCode()
        {
            // Truncates toward zero, so 2.2 and 2.7 share hash 2 while staying unequal. Equal
            // offsets always hash alike.
            return (int)yOffset;
        }
        #endregion

        #region Public Instance Properties
        [Browsable(false), ReadOnly(false), DisplayName("219"), Description("219")]
        [GlobalizedCategory("CAT1,4258")]
        public string Name
        {
            get { return name; }
            set
            {
                if (value.Length > 255)
                {
                    // Longer input is cut to its first 255 characters, for example a 300-character
                    // name keeps 255.
                    value = value.Remove(255);
                }
                name = value;
            }
        }

        [Browsable(true), ReadOnly(false), DisplayName("4260"), Description("4260")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [GlobalizedCategory("CAT1,4258")]
        public double YOffset
        {
            get { return yOffset; }
            set 
            {
                // Values outside the range are ignored without error and the previous offset
                // stays, so 40000 leaves YOffset unchanged.
                if (value < -30000d || value > 30000d)
                {
                    return;
                }
                yOffset = value; 
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Must match the number of headers PropertiesToBytes writes, which is two.
        /// </summary>
        public static int NumProperties()
        {
            int numProps = 0;
            numProps++; //Name
            numProps++; //YOffset

            return numProps;
        }

        #region Serialization
        static internal LECResponse PropertyFromBytes(ref Facet f, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // The stored key for the name is "FacetName", not the property name. Text is UTF-16LE
            // with size in bytes.
            if (propRecord.propertyName.Equals("FacetName", StringComparison.Ordinal))
            {
                f.Name = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("YOffset", StringComparison.Ordinal))
            {
                f.YOffset = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }

            // Unknown property names are ignored and still report OK.
            return LECResponse.OK;
        }

        static internal int PropertiesToBytes(ref Facet f, ref byte[] byteArray, string structName, 
                                            int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propData = null;
            propData = System.Text.Encoding.Unicode.GetBytes(f.Name);
            // objutils advances jumpTableStart, propertiesStart and numProperties for each header.
            // The final propertiesStart is what this method returns.
            objutils.GetPropertyHeaders(ref byteArray, structName, "FacetName", ref propData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propData = BitConverter.GetBytes(f.YOffset);
            objutils.GetPropertyHeaders(ref byteArray, structName, "YOffset", ref propData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return (propertiesStart);
        }
        #endregion
        #endregion

        #region Copy Methods
        internal void Copy(Facet f)
        {
            // Assigns the fields directly, bypassing the setters' length and range checks.
            this.name = string.Copy(f.Name);
            this.yOffset = f.yOffset;
        }

        internal Facet Clone()
        {
            Facet retVal = new Facet();
            retVal.Copy(this);
            return retVal;
        }
        #endregion


		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// Nothing is refreshed when there is no selection or its first entry is null.
			if (e.selectedObjects == null || e.selectedObjects[0] == null)
			{
				return;
			}

			// Clearing the TypeDescriptor cache for both the selected object and this facet makes
			// the grid read descriptors and visibility again.
			TypeDescriptor.Refresh(e.selectedObjects[0]);
			TypeDescriptor.Refresh(this);
		}
    }
}
