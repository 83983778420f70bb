/*
 * Reads and writes the Resources section of an App-V manifest, modelled as one Resource that
 * carries a Language attribute. Added_CT_Resources.ReadXml builds an Added_ST_Resource from the
 * Resource element. On output each class writes its own element, and the container delegates to
 * the resource.
 */
using System;
using System.Xml;
using RepackageAppV;

namespace AppVManifestClasses
{
    public class Added_CT_Resources
    {
        public Added_ST_Resource Resource
        {
            get { return ResourceField; }
            set { ResourceField = value; }
        }
        private Added_ST_Resource ResourceField;
        /// <summary>
        /// Outer XML of the last unrecognized child; each unknown element overwrites the one
        /// before.
        /// </summary>
        public string UnknownStuff = null;

        /// <summary>
        /// Reads to the end of the reader. Unknown elements, unexpected node types and errors clear
        /// the result, but parsing continues.
        /// </summary>
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool success = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "RESOURCES":
                                    //ignore - we're in it
                                    break;
                                case "RESOURCE":
                                    // A later Resource element replaces the earlier object, so
                                    // only the last one read is kept.
                                    Resource = new Added_ST_Resource();
                                    // In all known examples on a given package, there is only a single instance of Resource element, which has only a language attribute.
                                    if (xR.HasAttributes == true)
                                    {
                                        try
                                        {
                                            string spar;
                                            // GetAttribute returns null when the attribute is
                                            // absent, which leaves Language null so it is omitted
                                            // on write.
                                            spar = xR.GetAttribute("Language");
                                            Resource.Language = spar;
                                        }
                                        catch
                                        {
                                            //Not Critical
                                            success = false;
                                        }
                                    }
                                    break;

                                default:
                                    string SaveName = xR.Name;
                                    // Capturing the outer XML carries the reader past the unknown
                                    // element, so its children are not processed here.
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown element in Resources element: " + SaveName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "Added_CT_Resources:ReadXml: Unknown element=" + SaveName);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        default:
                            success = false;
                            break;
                    }
                }
            }
            catch (System.Exception xcp)
            {

                RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Error in Resources element: " + xcp.Message, 1001);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Always writes a Resources element, which is empty if no resource was read, and returns
        /// true whenever it completes.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;
            xW.WriteStartElement("Resources");


            if (Resource != null)
            {
                Resource.WriteXml(xW);
            }


            xW.WriteEndElement();
            return success;
        }

    }

    /// <summary>
    /// Only the Language attribute is modelled; other attributes of a Resource element that was
    /// read are not kept.
    /// </summary>
    public class Added_ST_Resource
    {
        public string Language;

        /// <summary>
        /// Writes an empty Resource element and adds Language only when it is non-null; an empty
        /// string still writes Language="".
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;
            xW.WriteStartElement("Resource");


            if (Language != null)
            {
                xW.WriteAttributeString("Language", Language);
            }


            xW.WriteEndElement();
            return success;
        }


    }
}
