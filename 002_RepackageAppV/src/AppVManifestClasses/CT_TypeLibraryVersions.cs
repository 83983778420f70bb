using System;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_TypeLibraryVersions
    {

        private CT_TypeLibraryVersion[] versionField;
        public string UnknownStuff;

        [System.Xml.Serialization.XmlElementAttribute("Version")]
        public CT_TypeLibraryVersion[] Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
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
                                case "VERSIONS":
                                    break;
                                case "VERSION":
                                    try
                                    {
                                        CT_TypeLibraryVersion t = new CT_TypeLibraryVersion();
                                        if (t.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            bRet = false;
                                        }
                                        else
                                        {
                                            //we want all to succeed before adding it to the collection
                                            int iLen = 1;
                                            if (Version != null)
                                            {
                                                iLen = Version.Length + 1;
                                            }
                                            CT_TypeLibraryVersion[] grownVersions = new CT_TypeLibraryVersion[iLen];
                                            int j = 0;
                                            if (Version != null)
                                            {
                                                for (int i = 0; i < Version.Length; i++)
                                                {
                                                    grownVersions[j++] = Version[i];//copy existing
                                                }
                                            }
                                            grownVersions[j] = t; //add new last element, whatever it was                                                                 
                                            Version = grownVersions;//Do last - success!
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary/Versions extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); //this is a one-off unknown element for this class. 
                                                                          //if I don't read it, the readsubtree() will fail
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries/TypeLIbrary/Versions extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_TypeLibraryVersions:ReadXml: Unknown element=" + sTmpName);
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
                global::RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/TypeLibraries/TypeLIbrary/Versions extension: " + ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            xW.WriteStartElement("appv", "Versions", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (Version != null) //unbound, 1 or more
            {
                foreach (CT_TypeLibraryVersion t in Version)
                {
                    if (t.WriteXml(xW) == false)
                    {
                        bRet = false;
                    }
                }
            }

            xW.WriteEndElement();
            return bRet;
        }
    }
}
