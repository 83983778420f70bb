namespace AppVManifestClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Serialization;
    using RepackageAppV;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ApplicationCapabilitiesCapabilityGroup
    {

        private CT_ApplicationCapabilitiesCapabilities capabilitiesField;

        private CT_ApplicationCapabilitiesCapabilities capabilitiesWow64Field;
        private string UnknownStuff;

        /// <remarks/>
        public CT_ApplicationCapabilitiesCapabilities Capabilities
        {
            get
            {
                return this.capabilitiesField;
            }
            set
            {
                this.capabilitiesField = value;
            }
        }

        /// <remarks/>
        public CT_ApplicationCapabilitiesCapabilities CapabilitiesWow64
        {
            get
            {
                return this.capabilitiesWow64Field;
            }
            set
            {
                this.capabilitiesWow64Field = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retValue = true;

            try                                                                 //Blanket Exception catch 
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "CAPABILITYGROUP":
                                    break;

                                case "CAPABILITIES":
                                    {
                                        try
                                        {
                                            Capabilities = new CT_ApplicationCapabilitiesCapabilities();
                                            if (!Capabilities.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Capabilities sub-element of the ApplicationCapabilities/CapabilityGroup element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "CAPABILITIESWOW64":
                                    {
                                        try
                                        {
                                            CapabilitiesWow64 = new CT_ApplicationCapabilitiesCapabilities();
                                            if (!CapabilitiesWow64.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in CapabilitiesWOW64 sub-element of the ApplicationCapabilities/CapabilityGroup element: " + myE.Message, (int)EventID.ParsingFailure);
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
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/CapabilityGroup element: " + badName, (int)EventID.ParseManifestXMLWarning);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilityGroup:ReadXml: Unknown element=" + badName);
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
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in  the ApplicationCapabilities/CapabilityGroup element: " + myE.Message, (int)EventID.ParsingFailure);
                retValue = false;
            }   //End of blanket Exception catch

            return retValue;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retValue = true;

            xW.WriteStartElement("appv", "CapabilityGroup", null);

            if ((Capabilities != null) && (!Capabilities.WriteXml(xW, "Capabilities", "appv")))
            {
                retValue = false;
            }



            if ((CapabilitiesWow64 != null) && (!CapabilitiesWow64.WriteXml(xW, "CapabilitiesWow64", "appv")))
            {
                retValue = false;
            }



            xW.WriteEndElement();        // CapabilityGroup
            return retValue;
        }
    }
}
