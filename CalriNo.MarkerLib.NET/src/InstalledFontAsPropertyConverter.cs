/*
 * Feeds a property grid drop-down with the names of all fonts in
 * LECLibrary.Instance.FontCollection, read anew on each call and kept in collection order.
 */
using System.Configuration;
using System.ComponentModel;
using System.ComponentModel.Design;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public sealed class InstalledFontAsPropertyConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning false keeps the list open-ended, so a typed name that is not in the font list
        /// is still accepted.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            AllFontsCollection collFonts = LECLibrary.Instance.FontCollection;

            // Setting the FontNames
            string[] arrFontNames = new string[collFonts.Count];
            // An empty font collection gives an empty drop-down.
            for (int i = 0; i < collFonts.Count; i++)
            {
                arrFontNames[i] = collFonts[i].Name;
            }
            return new StandardValuesCollection(arrFontNames);
        }
    }
}
