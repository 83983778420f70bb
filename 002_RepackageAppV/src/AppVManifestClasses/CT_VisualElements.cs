namespace AppVManifestClasses {
    using System.Xml;
    using System;
    using RepackageAppV;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_VisualElements {
        
        private string nameField;
        
        private string versionField;
        
        private string iconField;
        
        private string descriptionField;

        public string UnknownStuff;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool result = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "VISUALELEMENTS":
                                    break;
                                case "NAME":
                                    try
                                    {
                                        Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application/VisualElements element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                case "VERSION":
                                    try
                                    {
                                        Version = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application/VisualElements element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                case "ICON":
                                    try
                                    {
                                        Icon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application/VisualElements element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                case "DESCRIPTION":
                                    try
                                    {
                                        Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application/VisualElements element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                default:
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of Applications/Application/VisualElements element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_VisualElements:ReadXml: Unknown element=" + xR.Name);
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
                            result = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Applications/Application/VisualElements element: " + e.Message, 1001);
                result = false;
            }

            return result;
        }
        public bool WriteXml(XmlWriter xW)
        {
            bool result = true;

            xW.WriteStartElement("VisualElements", null);

            if (Name != null)
                xW.WriteElementString("Name", null, Name);
            if (Version != null)
                xW.WriteElementString("Version", null, Version);
            if (Icon != null)
                xW.WriteElementString("Icon", null, Icon);
            if (Description != null)
                xW.WriteElementString("Description", null, Description);

            xW.WriteEndElement();

            return result;
        }
    }
}
