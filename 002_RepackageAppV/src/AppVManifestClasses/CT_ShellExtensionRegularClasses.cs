namespace AppVManifestClasses {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ShellExtensionRegularClasses {
        
        private CT_ShellExtensionRegularClass[] classField;
        private string UnknownStuff;

        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Class")]
        public CT_ShellExtensionRegularClass[] Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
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
                                case "CLASSES":
                                    break;
                                case "CLASS":
                                    try
                                    {
                                        AppVManifestClasses.CT_ShellExtensionRegularClass tempClass;
                                        tempClass = new CT_ShellExtensionRegularClass();
                                        if (tempClass.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }
                                        else
                                        {
                                            int arraySize = 1;

                                            if (this.Class != null)
                                            {
                                                arraySize = this.Class.Length + 1;
                                            }

                                            AppVManifestClasses.CT_ShellExtensionRegularClass[] tempClassArray =
                                                new AppVManifestClasses.CT_ShellExtensionRegularClass[arraySize];

                                            int i = 0;
                                            if (this.Class != null)
                                            {
                                                for (; i < this.Class.Length; i++)
                                                {
                                                    tempClassArray[i] = this.Class[i];
                                                }
                                            }

                                            tempClassArray[i] = tempClass;
                                            this.Class = tempClassArray;
                                        }
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/ShellExClasses extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of ShellExension/ShellExClasses extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_ShellExtensionRegularClasses:ReadXml: Unknown element=" + unknownName);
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
                RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                    "AppVManifest Parsing: Exception reading ShellExension/ShellExClasses extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml
        /// <summary>
        /// Wrirte Classes xml element and all child classes
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;

            xW.WriteStartElement("appv", "Classes", null);

            if (this.Class != null && this.Class.Length > 0)
            {
                foreach (CT_ShellExtensionRegularClass aClass in this.Class)
                {
                    if (!aClass.WriteXml(xW))
                    {
                        theResult = false;
                    }//if
                }//foreach Class
            }//if we have classes

            xW.WriteEndElement();

            return theResult;
        }//WriteXml
    }//class
}//namespace
