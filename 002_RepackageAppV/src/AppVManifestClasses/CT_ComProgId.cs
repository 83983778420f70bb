using System;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ComProgId
    {

        private string nameField;

        private CT_RegistryValueStringWithEncoding descriptionField;

        private string classIdField;

        private ST_BoolOrEmpty insertableObjectField;

        private bool insertableObjectFieldSpecified;

        private CT_StdFileEditingProtocol stdFileEditingProtocolField;

        private string currentVersionProgIdField;
        public string UnknownStuff;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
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

        public string ClassId
        {
            get
            {
                return this.classIdField;
            }
            set
            {
                this.classIdField = value;
            }
        }

        public ST_BoolOrEmpty InsertableObject
        {
            get
            {
                return this.insertableObjectField;
            }
            set
            {
                this.insertableObjectField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsertableObjectSpecified
        {
            get
            {
                return this.insertableObjectFieldSpecified;
            }
            set
            {
                this.insertableObjectFieldSpecified = value;
            }
        }

        public CT_StdFileEditingProtocol StdFileEditingProtocol
        {
            get
            {
                return this.stdFileEditingProtocolField;
            }
            set
            {
                this.stdFileEditingProtocolField = value;
            }
        }

        public string CurrentVersionProgId
        {
            get
            {
                return this.currentVersionProgIdField;
            }
            set
            {
                this.currentVersionProgIdField = value;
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
                                case "PROGID":
                                    break;
                                case "NAME":
                                    try
                                    {
                                        Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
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
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "CLASSID":
                                    try
                                    {
                                        ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "INSERTABLEOBJECT":
                                    try
                                    {
                                        InsertableObject = ST_BoolOrEmpty.@true;
                                        switch (StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name).ToUpper())
                                        {
                                            case "FALSE":
                                                InsertableObject = ST_BoolOrEmpty.@false;
                                                break;
                                            case "TRUE":
                                                InsertableObject = ST_BoolOrEmpty.@true;
                                                break;
                                            case "ITEM":
                                            case "":
                                                InsertableObject = ST_BoolOrEmpty.Item;
                                                break;
                                            case "ITEM0":
                                            case "0":
                                                InsertableObject = ST_BoolOrEmpty.Item0;
                                                break;
                                            case "ITEM1":
                                            case "1":
                                                InsertableObject = ST_BoolOrEmpty.Item1;
                                                break;
                                        }
                                        InsertableObjectSpecified = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "STDFILEEDITINGPROTOCOL":
                                    try
                                    {
                                        StdFileEditingProtocol = new CT_StdFileEditingProtocol();
                                        if (StdFileEditingProtocol.ReadXml(xR.ReadSubtree()) == false)
                                        { bRet = false; }
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                case "CURRENTVERSIONPROGID":
                                    try
                                    {
                                        CurrentVersionProgId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                                        bRet = false;
                                    }
                                    break;
                                default:
                                    {
                                        string sTmpName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        bRet = false;
                                        global::RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/ProgIDs/ProgID extension: " + sTmpName, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_ComProgId:ReadXml: Unknown element=" + sTmpName);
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
                global::RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/ProgIDs/ProgID extension: " + ex.Message, 1001);
                bRet = false;
            }
            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bRet = true;
            bool bTmp = true; //for inner error possibilities
            xW.WriteStartElement("appv", "ProgId", null);//Have to write name, because .net doesn't know about the "literal" declaration here. (used in appxmanifest versus appvmanifest xsds)
            if (Name != null) //required
            {
                xW.WriteElementString("appv", "Name", null, Name);
            }
            if (Description != null) //optional
            {
                bTmp = Description.WriteXml(xW, "appv", "Description");
                if (bTmp == false)
                {
                    bRet = false;
                }
            }

            if (ClassId != null) //required
            {
                xW.WriteElementString("appv", "ClassId", null, ClassId);
            }

            if (InsertableObjectSpecified) //optional
            {
                switch (InsertableObject)
                {
                    case ST_BoolOrEmpty.@true:
                        xW.WriteElementString("appv", "InsertableObject", null, "true");
                        bTmp = true;
                        break;
                    case ST_BoolOrEmpty.@false:
                        xW.WriteElementString("appv", "InsertableObject", null, "false");
                        bTmp = true;
                        break;
                    case ST_BoolOrEmpty.Item1:
                        xW.WriteElementString("appv", "InsertableObject", null, "1");
                        break;
                    case ST_BoolOrEmpty.Item0:
                        xW.WriteElementString("appv", "InsertableObject", null, "0");
                        break;
                    case ST_BoolOrEmpty.Item:
                        xW.WriteElementString("appv", "InsertableObject", null, "");
                        break;
                    default:
                        bTmp = false;
                        break;
                }
                if (bTmp == false)
                {
                    bRet = false;
                }
            }
            if (StdFileEditingProtocol != null) //optional
            {
                bTmp = StdFileEditingProtocol.WriteXml(xW);
                if (bTmp == false)
                {
                    bRet = false;
                }
            }
            if (CurrentVersionProgId != null) //optional
            {
                xW.WriteElementString("appv", "CurrentVersionProgId", null, CurrentVersionProgId);
            }




            xW.WriteEndElement();
            return bRet;
        }
    }
}
