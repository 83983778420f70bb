namespace AppVManifestClasses {
    using RepackageAppV;
    using System.Xml;
    using System.ComponentModel;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_Application {
        
        private string targetField;
        
        private CT_VisualElements visualElementsField;
        
        private string idField;
        
        private ST_ApplicationOrigin originField;
        
        private bool targetInPackageField;

        public string UnknownStuff;

        public bool TargetInPackage_HasValue;
        public bool Origin_HasValue;
        public CT_Application()
        {
            this.originField = ST_ApplicationOrigin.Application;
            this.targetInPackageField = true;
        }

        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        public CT_VisualElements VisualElements {
            get {
                return this.visualElementsField;
            }
            set {
                this.visualElementsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ST_ApplicationOrigin.Application)]
        public ST_ApplicationOrigin Origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool TargetInPackage {
            get {
                return this.targetInPackageField;
            }
            set {
                this.targetInPackageField = value;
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
                                case "APPLICATION":
                                    break;
                                case "TARGET":
                                    try
                                    {
                                        Target = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                case "VISUALELEMENTS":
                                    try
                                    {
                                        VisualElements = new CT_VisualElements();
                                        if (!VisualElements.ReadXml(xR.ReadSubtree())) result = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of Applications/Application element: " + unknownName, 1001);
                                    Added_Package.ManifestDebugToLog(1, "CT_Application:ReadXml: Unknown element=" + unknownName);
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
                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications/Application element: " + e.Message, 1001);
                result = false;
            }

            return result;
        }
        public bool WriteXml(XmlWriter xW)
        {
            bool result = true;

            xW.WriteStartElement("Application", null);

            if (Id != null)
            {
                xW.WriteAttributeString("Id", Id);
            }

            if (Origin_HasValue)
            {
                xW.WriteAttributeString("Origin", Origin.ToString());
            };

            if (TargetInPackage_HasValue)
            {
                xW.WriteAttributeString("TargetInPackage", TargetInPackage.ToString().ToLower());
            };
            if (Target != null)
            {
                xW.WriteElementString("Target", null, Target);
            }
            if ((VisualElements != null) && (!VisualElements.WriteXml(xW))) result = false;

            xW.WriteEndElement();

            return result;
        }
        public string ManagedIdToString
        {
            get
            {
                string fileName = Id.Substring(Id.LastIndexOf("\\") + 1);
                if ((fileName != null) && (fileName.Length > 0)) return "(" + fileName + ")  " + Id;
                return Id;
            }
        }

    }
}
