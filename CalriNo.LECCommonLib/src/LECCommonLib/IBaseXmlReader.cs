using System;
using System.IO;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This interface is used to support reading data from XML.
    /// </summary>
    public interface IBaseXmlReader
    {

        /// <summary>
        /// This read-only property returns the object type.
        /// </summary>
        /// <value>String value containing the object type.</value>
        string Type
        {
            // Only a getter is declared, so callers holding the interface can read the type but
            // never change it.
            get;
        }

        /// <summary>
        /// This method initializes the class using the given
        /// string.  This method can throw an exception.
        /// </summary>
        /// <param name="pstrData">String containing 
        /// the XML data.</param>
        void FromXML(string pstrData);

        /// <summary>
        /// This method initializes the class using the given
        /// reader object.  This method can throw an exception.
        /// </summary>
        /// <param name="poData">StreamReader object that contains 
        /// the data to be read.</param>
        void FromXML(StreamReader poData);

    }

}
