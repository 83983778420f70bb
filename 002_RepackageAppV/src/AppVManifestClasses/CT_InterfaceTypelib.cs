using System;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_InterfaceTypelib
    {

        private string typeLibraryIdField;

        private string versionNumberField;
        public string UnknownStuff;  //for debugging help really

        public string TypeLibraryId
        {
            get
            {
                return this.typeLibraryIdField;
            }
            set
            {
                this.typeLibraryIdField = value;
            }
        }

        public string VersionNumber
        {
            get
            {
                return this.versionNumberField;
            }
            set
            {
                this.versionNumberField = value;
            }
        }
        //-----------------
        //non XSD Stuff
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bRet = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "TYPELIBRARY":
                                    break;
                                case "TYPELIBRARYID":
                                    try
                                    {
                                        TypeLibraryId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface/TypeLibrary extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "VERSIONNUMBER":
                                    try
                                    {
                                        VersionNumber = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface/TypeLibrary extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/Interfaces/Interface/TypeLibrary extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_InterfaceTypelib:ReadXml: Unknown element=" + sTmpName);
                                    }
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            break;
                        default:
                            bRet = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                global::RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/Interfaces/Interface/TypeLibrary extension: " +  ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            xW.WriteStartElement("appv", "TypeLibrary", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (TypeLibraryId != null)
            {
                xW.WriteElementString("appv", "TypeLibraryId", null, TypeLibraryId);
            }
            if (VersionNumber != null)
            {
                xW.WriteElementString("appv", "VersionNumber", null, VersionNumber);
            }
            xW.WriteEndElement();
            return bRet;
        }
    }
}
