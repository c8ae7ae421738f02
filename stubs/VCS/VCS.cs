// Stand-in for VCS, the XML data helper of the outside 3D projection suite, as
// FThetaDeflectionSystemLib calls it: reads an object of a given type from an XML file.
// Own code on System.Xml.Serialization.
using System;
using System.IO;
using System.Xml.Serialization;

namespace VCS
{
    public static class UXmlData
    {
        /// <summary>Reads the file as an XML-serialized object of type t and returns it.</summary>
        public static object read(string fileName, Type t)
        {
            XmlSerializer xs = new XmlSerializer(t);
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                return xs.Deserialize(fs);
        }
    }
}
