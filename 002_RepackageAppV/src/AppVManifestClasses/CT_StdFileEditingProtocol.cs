using System;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_StdFileEditingProtocol
    {

        private string serverField;

        private CT_Verbs verbsField;
        public string UnknownStuff;


        public string Server
        {
            get
            {
                return this.serverField;
            }
            set
            {
                this.serverField = value;
            }
        }

        public CT_Verbs Verbs
        {
            get
            {
                return this.verbsField;
            }
            set
            {
                this.verbsField = value;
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
                                case "STDFILEEDITINGPROTOCOL":
                                    break;
                                case "SERVER":
                                    try
                                    {
                                        Server = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/StdEditingProtocol extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "VERBS":
                                    try
                                    {
                                        Verbs = new CT_Verbs();
                                        if (Verbs.ReadXml(xR.ReadSubtree()) == false)
                                        { bRet = false; }
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/StdEditingProtocol extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/StdEditingProtocol extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_StdFileEditingProtocol:ReadXml: Unknown element=" + sTmpName);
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
                global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading COM/StdEditingProtocol extension: " + ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            xW.WriteStartElement("appv", "StdFileEditingProtocol", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (Server != null) //required
            {
                xW.WriteElementString("appv", "Server", null, Server);
            }
            if (Verbs != null) //optional
            {
                if (Verbs.WriteXml(xW) == false)
                { bRet = false; }

            }




            xW.WriteEndElement();
            return bRet;
        }
    }
}
