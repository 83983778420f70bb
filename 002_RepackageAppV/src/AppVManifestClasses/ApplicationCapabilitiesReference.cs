namespace AppVManifestClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    using RepackageAppV;


    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ApplicationCapabilitiesReference
    {

        private string nameField;

        private string pathField;
        private string UnknownStuff;         //If we come across unknown stuff in the XML, stash it here to use when writing out the new manifest.

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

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

        public bool ReadXml(XmlReader xR)
        {
            bool retValue = true;

            try                                                                //Blanket Exception catch 
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "REFERENCE":
                                    break;

                                case "NAME":
                                    {
                                        try
                                        {
                                            Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Name sub-element of the ApplicationCapabilities/Reference element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "PATH":
                                    {
                                        try
                                        {
                                            Path = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Path sub-element of the ApplicationCapabilities/Reference element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        //Unknown element
                                        string badName = xR.Name;                               //Save the name of the unknown element before reading it.
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);           //Should position the pointer at the end of the empty element.
                                        retValue = false;
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/Reference element: " + badName, (int)EventID.ParseManifestXMLWarning);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesReference:ReadXml: Unknown element=" + badName);

                                    }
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
                            retValue = false;
                            break;
                    }

                }

            }
            catch (Exception myE)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in the ApplicationCapabilities/Reference element: " + myE.Message, (int)EventID.ParsingFailure);
                retValue = false;
            }   //End of blanket Exception catch

            return retValue;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retValue = true;

            xW.WriteStartElement("appv", "Reference", null);
            if (Name != null)
            {
                xW.WriteElementString("appv", "Name", null, Name);
            }
            if (Path != null)
            {
                xW.WriteElementString("appv", "Path", null, Path);
            }


            xW.WriteEndElement();        // Reference
            return retValue;
        }

    }
}
