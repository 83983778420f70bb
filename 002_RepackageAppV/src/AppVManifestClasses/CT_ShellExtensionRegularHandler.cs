namespace AppVManifestClasses {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ShellExtensionRegularHandler {
        
        private string classIdField;
        
        private CT_ShellExtensionRegularClasses classesField;

        /// <summary>
        /// This is for logging Unknown XML elements
        /// </summary>
        public string UnknownStuff;
        
        /// <remarks/>
        public string ClassId {
            get {
                return this.classIdField;
            }
            set {
                this.classIdField = value;
            }
        }
        
        /// <remarks/>
        public CT_ShellExtensionRegularClasses Classes {
            get {
                return this.classesField;
            }
            set {
                this.classesField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool rc = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "SHELLEXTENSIONHANDLER":
                                    break;
                                case "CLASSID":
                                    try
                                    {
                                        this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/ShellExHandler extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "CLASSES":
                                    try
                                    {
                                        this.Classes = new CT_ShellExtensionRegularClasses();
                                        if (this.Classes.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/ShellExHandler extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of ShellExension/ShellExHandler extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_ShellExtensionRegularHandler:ReadXml: Unknown element=" + unknownName);
                                    break;
                            }//switch element name
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            break;
                        default:
                            rc = false;
                            break;
                    }//switch
                }//while
            }//try
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Warning,
                    "AppVManifest Parsing: Exception reading ShellExension/ShellExHandler extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml
        /// <summary>
        /// Write this object to Xml
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;

            xW.WriteStartElement("appv", "ShellExtensionHandler", null);

            if (this.ClassId != null)
            {
                xW.WriteElementString("appv", "ClassId", null, ClassId);
            }//if

            if (this.Classes != null)
            {
                if (!this.Classes.WriteXml(xW))
                {
                    theResult = false;
                }//if
            }//if classes

            xW.WriteEndElement();

            return theResult;
        }//WriteXml
    }//class
}//namespace
