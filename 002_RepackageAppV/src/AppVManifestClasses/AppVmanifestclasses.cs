using System;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_Interface
    {
        private string interfaceIdField;

        private CT_RegistryValueStringWithEncoding descriptionField;

        private string baseInterfaceField;

        private ulong numMethodsField;

        private bool numMethodsFieldSpecified;

        private string proxyStubClassIdField;

        private CT_InterfaceTypelib typeLibraryField;
        public string UnknownStuff;


        public string InterfaceId
        {
            get
            {
                return this.interfaceIdField;
            }
            set
            {
                this.interfaceIdField = value;
            }
        }

        public CT_RegistryValueStringWithEncoding Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string BaseInterface
        {
            get
            {
                return this.baseInterfaceField;
            }
            set
            {
                this.baseInterfaceField = value;
            }
        }

        public ulong NumMethods
        {
            get
            {
                return this.numMethodsField;
            }
            set
            {
                this.numMethodsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumMethodsSpecified
        {
            get
            {
                return this.numMethodsFieldSpecified;
            }
            set
            {
                this.numMethodsFieldSpecified = value;
            }
        }

        public string ProxyStubClassId
        {
            get
            {
                return this.proxyStubClassIdField;
            }
            set
            {
                this.proxyStubClassIdField = value;
            }
        }

        public CT_InterfaceTypelib TypeLibrary
        {
            get
            {
                return this.typeLibraryField;
            }
            set
            {
                this.typeLibraryField = value;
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
                                case "INTERFACE":
                                    break;
                                case "INTERFACEID":
                                    try
                                    {
                                        InterfaceId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "DESCRIPTION":
                                    try
                                    {
                                        Description = new CT_RegistryValueStringWithEncoding();
                                        if (Description.ReadXml(xR.ReadSubtree()) == false)
                                        { bRet = false; }
                                    }

                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "BASEINTERFACE":
                                    try
                                    {
                                        BaseInterface = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "NUMMETHODS":
                                    try
                                    {
                                        NumMethods = (ulong)System.Xml.XmlConvert.ToInt64(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        NumMethodsSpecified = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "PROXYSTUBCLASSID":
                                    try
                                    {
                                        ProxyStubClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "TYPELIBRARY":
                                    try
                                    {
                                        TypeLibrary = new CT_InterfaceTypelib();
                                        if (TypeLibrary.ReadXml(xR.ReadSubtree()) == false)
                                        { bRet = false; }
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/Interfaces/Interface extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_Interface:ReadXml: Unknown element=" + sTmpName);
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
                global::RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/Interfaces/Interface extension: " + ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            xW.WriteStartElement("appv", "Interface", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (InterfaceId != null) //required
            {
                xW.WriteElementString("appv", "InterfaceId", null, InterfaceId);
            }
            if (Description != null) //optional
            {
                if (Description.WriteXml(xW, "appv", "Description") == false)
                { bRet = false; }

            }
            if (BaseInterface != null) //optional
            {
                xW.WriteElementString("appv", "BaseInterface", null, BaseInterface);
            }
            if (NumMethodsSpecified) //optional. ulong
            {
                xW.WriteElementString("appv", "NumMethods", null, NumMethods.ToString());
            }
            if (ProxyStubClassId != null) //optional
            {
                xW.WriteElementString("appv", "ProxyStubClassId", null, ProxyStubClassId);
            }
            if (TypeLibrary != null) //optional
            {
                if (TypeLibrary.WriteXml(xW) == false)
                { bRet = false; }

            }





            xW.WriteEndElement();
            return bRet;
        }
    }
}
