using System;
using System.Xml;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// This interface is used to support the ability to write data to the
    /// XML format.
    /// </summary>
    public interface IBaseXmlWriter
    {

        /// <summary>
        /// This method returns the class data as a string value in XML format.
        /// </summary>
        /// <returns>String containing the data.</returns>
        string ToXML();

        /// <summary>
        /// This method returns the class data as a string value in XML format.
        /// The given integer value is the number of tabs to use in indenting
        /// the subobjects.  This is what causes the various levels to be indented.
        /// </summary>
        /// <param name="puiTabIndent">Number of tabs to use for indenting.</param>
        /// <returns>String containing the data.</returns>
        string ToXML( uint puiTabIndent );

        /// <summary>
        /// This method returns the object header as a string value in XML format.
        /// </summary>
        /// <returns>String containing the data.</returns>
        string ToXMLHeader();

        /// <summary>
        /// This method returns the object footer as a string value in XML format.
        /// </summary>
        /// <returns>String containing the data.</returns>
        string ToXMLFooter();

        /// <summary>
        /// This method returns the class data as a string value in XML format.
        /// The given integer value is the number of tabs to use in indenting
        /// the subobjects.  This is what causes the various levels to be indented.
        /// Data is written to the given writer.
        /// </summary>
        /// <param name="poWrite">XML Writer to which we write data.</param>
        /// <param name="puiTabIndent">Number of tabs to use for indenting.</param>
        void ToXML( XmlTextWriter poWrite, uint puiTabIndent );

        /// <summary>
        /// This method returns the object header as a string value in XML format.
        /// Data is written to the given writer.
        /// </summary>
        /// <param name="poWrite">XML Writer to which we write data.</param>
        void ToXMLHeader( XmlTextWriter poWrite );

        /// <summary>
        /// This method returns the object footer as a string value in XML format.
        /// Data is written to the given writer.
        /// </summary>
        /// <param name="poWrite">XML Writer to which we write data.</param>
        void ToXMLFooter( XmlTextWriter poWrite );

    }

}
