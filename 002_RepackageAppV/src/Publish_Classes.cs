using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using static System.Net.Mime.MediaTypeNames;
using System.Runtime.CompilerServices;
using RepackageAppV;
using AppVManifestClasses;

namespace AppVManifestClasses
{
    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [XmlInclude(typeof(CT_CommandBaseTypeWithRunInVE))]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class CT_CommandBaseType
    {

        private string pathField;

        private string argumentsField;

        private CT_Wait waitField;

        public string UnknownStuff;

        /// <remarks/>
        public string Path
        {
            get
            {
                return this.pathField;
            }
            set
            {
                this.pathField = value;
            }
        }

        /// <remarks/>
        public string Arguments
        {
            get
            {
                return this.argumentsField;
            }
            set
            {
                this.argumentsField = value;
            }
        }

        /// <remarks/>
        public CT_Wait Wait
        {
            get
            {
                return this.waitField;
            }
            set
            {
                this.waitField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retval = true;

            //  NOTE:  ReadSubtree starts with this node on the subtree part.
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case ("PUBLISHPACKAGE"):
                                    break;
                                case ("TERMINATEVIRTUALENVIRONMENT"):
                                    break;
                                case ("UNPUBLISHPACKAGE"):
                                    break;
                                case ("ADDPACKAGE"):
                                    break;
                                case ("REMOVEPACKAGE"):
                                    break;
                                case ("PATH"):
                                    try
                                    {
                                        Path = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case ("ARGUMENTS"):
                                    try
                                    {
                                        Arguments = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case ("WAIT"):
                                    try
                                    {
                                        Wait = new CT_Wait();
                                        if (!Wait.ReadXml(xR.ReadSubtree()))
                                            retval = false;  //  With Problems
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                default:
                                    string tempStr = xR.Name;
                                    UnknownStuff += StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;  //  With Problems
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of XScripts element: " + tempStr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_CommandBaseType:ReadXml: Unknown element=" + tempStr);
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
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading XScripts element: " + ex.Message, 1001);
                retval = false;  //  With Problems
            }

            return retval;
        }

        public bool WriteXml(XmlWriter xW, string parent)
        {
            bool retval = true;

            xW.WriteStartElement("appv", parent, null);
            if (Path != null)
                xW.WriteElementString("appv", "Path", null, Path);
            if (Arguments != null)
                xW.WriteElementString("appv", "Arguments", null, Arguments);
            if (Wait != null)
                if (!Wait.WriteXml(xW))
                    retval = false;
            xW.WriteEndElement();

            return retval;
        }
    }
}
