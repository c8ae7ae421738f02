/*
 * Facet holds a display name and a vertical offset for one facet. Attributes and a TypeConverter
 * expose both to a property grid. Equality and hashing use only the offset. The static methods
 * write the two values to named byte records through objutils and read them back. Copy and Clone
 * duplicate a facet field by field.
 */
using System;
using System.ComponentModel;


using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(FacetConverter))]
    internal sealed class Facet: GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;
        
        private double yOffset;
        private string name = LocStr.GetLocStr(4258);

        public Facet()
        {
            this.instanceProperties = TypeDescriptor.GetProperties(this);
        }

        public Facet(double yOffset) 
        {
            this.instanceProperties = TypeDescriptor.GetProperties(this);
            // The value goes through the setter, so an out-of-range offset is dropped and the
            // field stays 0.
            this.YOffset = yOffset;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Facet))
                return false;

            Facet r = obj as Facet;
            // Facets with different names but the same YOffset count as equal.
            return (r.YOffset == this.YOffset);
        }

        public override int GetHashCode()
        {
            // The cast truncates toward zero, so 2.7 and 2.2 both hash to 2. Equal offsets always
            // give equal hashes.
            return (int)YOffset;
        }

        [GlobalizedCategory("CAT1," + "4258")]
        [DisplayName("219")]
        [Description("219")]
        [ReadOnly(false)]
        [Browsable(false)]
        public string Name
        {
            // Names longer than 255 characters keep only their first 255. A null value throws on
            // Length.
            set { if (value.Length > 255) value = value.Remove(255); this.name = value; }

            get { return this.name; }
        }
        
        [GlobalizedCategory("CAT1," + "4258")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [DisplayName("4260")]
        [Description("4260")]
        [Browsable(true)]
        [ReadOnly(false)]
        public double YOffset
        {
            // Values outside -30000..30000 are ignored and the old offset stays. For example,
            // 30001 leaves it unchanged. NaN also fails both comparisons and is ignored.
            set { if (value >= -30000 && value <= 30000) this.yOffset = value; }
            get { return this.yOffset; }
        }

        #region Serializing
        /// <summary>
        /// Returns 2, matching the two records that PropertiesToBytes writes.
        /// </summary>
        public static int NumProperties()
        {
            int ret = 0;
            ret += 1;
            ret += 1;
            return ret;
        }

        internal static LECResponse PropertyFromBytes(ref Facet f, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Records are matched by name. Unknown names are skipped and still return LEC_OK.
            if (propRecord.propertyName.Equals("FacetName"))
            {
                System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding();
                // Decodes the name as UTF-16 from dataOffset over size bytes, then passes it
                // through the 255-character limit.
                f.Name = enc.GetString(
                    byteArray,
                    propRecord.dataOffset,
                    propRecord.size);
            }
            else if (propRecord.propertyName.Equals("YOffset"))
            {
                // Reads 8 bytes at dataOffset in machine byte order. The setter then applies the
                // range check.
                f.YOffset = System.BitConverter.ToDouble(
                    byteArray,
                    propRecord.dataOffset);
            } 
            return LECResponse.LEC_OK;
        }

        internal static int PropertiesToBytes(
            ref Facet f,
            ref byte[] byteArray,
            string structName,
            int arrayRank,  // 0 = scalar, 
            // 1+ = 1-dimensional array
            ref int jumpTableStart,
            ref int propertiesStart,
            ref int numProperties)
        {
            byte[] propBytes = null;

            // The name is written as UTF-16 bytes, then YOffset as 8 bytes. objutils advances the
            // ref offsets and count after each record.
            propBytes = System.Text.Encoding.Unicode.GetBytes(f.Name);
            objutils.GetPropertyHeaders(
                ref byteArray,
                structName,
                "FacetName",
                ref propBytes,
                arrayRank,
                ref jumpTableStart,
                ref propertiesStart,
                ref numProperties);


            propBytes = System.BitConverter.GetBytes(f.YOffset);
            objutils.GetPropertyHeaders(
                ref byteArray,
                structName,
                "YOffset",
                ref propBytes,
                arrayRank,
                ref jumpTableStart,
                ref propertiesStart,
                ref numProperties);

            return propertiesStart;
        }
        #endregion Serializing

        #region Copy
        internal void Copy(Facet f1)
        {
            // Copy assigns the fields directly, so the setters' checks are not run again.
            this.name = String.Copy(f1.Name);
            this.yOffset = f1.yOffset;
        }

        internal Facet Clone()
        {
            Facet f1 = new Facet();
            f1.Copy(this);
            return f1;
        }
        #endregion Copy

        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            if (e.selectedObjects != null && e.selectedObjects[0] != null)
            {
                // Refreshes the first selected object and this facet, so the grid rereads their
                // properties.
                TypeDescriptor.Refresh(e.selectedObjects[0]);
                TypeDescriptor.Refresh(this);
            }
        }
    }
}
