using System;

namespace AppVManifestClasses
{






    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_TypeLibrary
    {

        private string typeLibraryIdField;

        private CT_TypeLibraryVersions versionsField;
        public string UnknownStuff; //only used by readxml as saved stuff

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

        public CT_TypeLibraryVersions Versions
        {
            get
            {
                return this.versionsField;
            }
            set
            {
                this.versionsField = value;
            }
        }
        //-------------------------------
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
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "VERSIONS":
                                    try
                                    {
                                        Versions = new CT_TypeLibraryVersions();
                                        if (Versions.ReadXml(xR.ReadSubtree()) == false)
                                        { bRet = false; }
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries/TypeLIbrary extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_TypeLibrary:ReadXml: Unknown element=" + sTmpName);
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
                global::RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/TypeLibraries/TypeLIbrary extension: " + ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            xW.WriteStartElement("appv", "TypeLibrary", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (TypeLibraryId != null) //required
            {
                xW.WriteElementString("appv", "TypeLibraryId", null, TypeLibraryId);
            }
            if (Versions != null) //optional
            {
                if (Versions.WriteXml(xW) == false)
                { bRet = false; }

            }




            xW.WriteEndElement();
            return bRet;
        }
    }
}
