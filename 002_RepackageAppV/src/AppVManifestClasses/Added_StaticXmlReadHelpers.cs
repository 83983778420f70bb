/*
 * Static reader helpers: a name normalizer, a routine that pulls a named element's text out of the
 * current element, and one that captures an element's raw markup. The last two work through
 * ReadSubtree readers, which share the caller's reader, so the caller's position moves as they
 * read.
 */
using System;
using System.Xml;
using RepackageAppV;

namespace AppVManifestClasses
{
    public static class StaticXmlReadHelpers
    {
        /// <summary>
        /// Drops everything up to the first colon and upper-cases the rest. "appv:OSMinVersion"
        /// gives "OSMINVERSION", "a:b:c" gives "B:C", and null gives null.
        /// </summary>
        public static string ElementStripAndUpper(string name)
        {
            string ret = null;
            if (name != null)
            {
                ret = name;
                if (name.Contains(":"))
                {
                    ret = name.Substring(name.IndexOf(':') + 1);
                }
                ret = ret.ToUpper();
            }
            return ret;
        }

        /// <summary>
        /// Walks the current element's subtree and returns the text of the last element whose
        /// normalized name matches ElementName. It returns null if nothing matches, if ElementName
        /// is null, or if the first read fails. Exceptions are logged rather than thrown, and a
        /// value read before a failure is still returned.
        /// </summary>
        public static string ReadElementAsString_Fixed(System.Xml.XmlReader xR, string ElementName)
        {

            string ret = null;

            System.Xml.XmlReader xR_Inner = xR.ReadSubtree();
            if (ElementName == null)
            {
                return ret;
            }

            try
            {
                while (xR_Inner.Read())
                {
                    switch (xR_Inner.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (ElementStripAndUpper(ElementName).Equals(ElementStripAndUpper(xR_Inner.Name)))
                            {
                                // ReadElementContentAsString throws if the element has child
                                // elements, and the catch below then ends the walk.
                                ret = xR_Inner.ReadElementContentAsString();
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                    }
                }
            }
            catch (System.Exception xcp)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading "+ ElementName + " as sub-element of some parent element: " + xcp.Message, 1001);
            }
            return ret;
        }

        // the element's outer XML, leaving the reader on its end tag so that the caller's Read() reaches the next sibling
        public static string ReadOuterXml_Fixed(System.Xml.XmlReader xR)
        {
            using (System.Xml.XmlReader xR_Inner = xR.ReadSubtree())
            {
                // A new subtree reader starts before its first node; without this Read,
                // ReadOuterXml would return an empty string.
                xR_Inner.Read();
                return xR_Inner.ReadOuterXml();
            }
        }
    }
}
