namespace AppVManifestClasses
{
    using System.Xml.Serialization;
    using System;
    using RepackageAppV;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public partial class CT_AppPath {
        public string UnknownStuff; //For elements in the file that we don't have a handler for

        private string applicationIdField;

        private string nameField;

        private string applicationPathField;

        private string pATHEnvironmentVariablePrefixField;

        private bool canAcceptUrlField;

        private bool canAcceptUrlFieldSpecified;

        private string saveUrlField;
        public bool UIEditing_IsEnabled { get { return _UIEditing_IsEnabled; } set { _UIEditing_IsEnabled = value; } }
        bool _UIEditing_IsEnabled = true;

        public string AcceptsUrl_NotSpecified { get { return "Not Specified"; } }
        public string AcceptsUrl_True { get { return "True"; } }
        public string AcceptsUrl_False { get { return "False"; } }
        public uint AcceptsUrl
        {
            get
            {
                if( canAcceptUrlFieldSpecified )
                {
                    if( canAcceptUrlField ) return 1;
                    else return 2;
                }
                else return 0;
            }
            set
            {
                switch( value )
                {
                    case 0:
                        CanAcceptUrlSpecified = false;
                        break;
                    case 1:
                        CanAcceptUrlSpecified = true;
                        canAcceptUrlField = true;
                        break;
                    case 2:
                        CanAcceptUrlSpecified = true;
                        canAcceptUrlField = false;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <remarks/>
        public string ApplicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string ApplicationPath {
            get {
                return this.applicationPathField;
            }
            set {
                this.applicationPathField = value;
            }
        }

        /// <remarks/>
        public string PATHEnvironmentVariablePrefix {
            get {
                return this.pATHEnvironmentVariablePrefixField;
            }
            set {
                this.pATHEnvironmentVariablePrefixField = value;
            }
        }

        /// <remarks/>
        public bool CanAcceptUrl {
            get {
                return this.canAcceptUrlField;
            }
            set {
                this.canAcceptUrlField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanAcceptUrlSpecified {
            get {
                return this.canAcceptUrlFieldSpecified;
            }
            set {
                this.canAcceptUrlFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string SaveUrl {
            get {
                return this.saveUrlField;
            }
            set {
                this.saveUrlField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ret = true;
            
            try
            {
                UIEditing_IsEnabled = true;
                String e_name;
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXTENSION":
                                    break;
                                case "APPPATH":
                                    break;
                                case "APPLICATIONID":
                                    try
                                    {
                                        ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed (xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the ApplicationID sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                case "NAME":
                                    try
                                    {
                                        Name = StaticXmlReadHelpers.ReadElementAsString_Fixed (xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the Name sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                case "APPLICATIONPATH":
                                    try
                                    {
                                        ApplicationPath = StaticXmlReadHelpers.ReadElementAsString_Fixed (xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the ApplicationPath sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                case "PATHENVIRONMENTVARIABLEPREFIX":
                                    try
                                    {
                                        PATHEnvironmentVariablePrefix = StaticXmlReadHelpers.ReadElementAsString_Fixed (xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the PathEnvironmentVariablePrefix sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                case "CANACCEPTURL":
                                    try
                                    {
                                        CanAcceptUrl = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        CanAcceptUrlSpecified = true;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the CanAcceptURL sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                case "SAVEURL":
                                    try
                                    {
                                        SaveUrl = StaticXmlReadHelpers.ReadElementAsString_Fixed (xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Exception in the SaveURL sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    e_name = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing:Unknown sub-element of the AppPath element: " + e_name, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR_UNKNOWN);
                                    Added_Package.ManifestDebugToLog (1, "CT_AppPath:ReadXml: Unknown element="+e_name);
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
                            ret = false;
                            break;
                    }
                }
            }
            catch( System.Exception e)
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_FATAL_ERROR, "AppVManifest Parsing:Exception in sub-element of the AppPath element: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                ret=false;
            }
            return ret;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ret = true;
            xW.WriteStartElement(prefix:"appv", localName:"AppPath", ns:null);
            if(Name!=null)
                xW.WriteElementString(prefix:"appv", localName:"Name", ns:null, value: Name);
            if (ApplicationPath != null)
                xW.WriteElementString(prefix: "appv", localName: "ApplicationPath", ns: null, value: ApplicationPath);
            if (PATHEnvironmentVariablePrefix != null)
                xW.WriteElementString(prefix: "appv", localName: "PATHEnvironmentVariablePrefix", ns: null, value: PATHEnvironmentVariablePrefix);
            if (CanAcceptUrlSpecified)
                xW.WriteElementString(prefix: "appv", localName: "CanAcceptUrl", ns: null, value: CanAcceptUrl.ToString().ToLower());
            if (SaveUrl != null)
                xW.WriteElementString(prefix: "appv", localName: "SaveUrl", ns: null, value: SaveUrl);
            if (ApplicationId != null)
                xW.WriteElementString(prefix: "appv", localName: "ApplicationId", ns: null, value: ApplicationId);
            xW.WriteEndElement();
            return ret;
        }
    }
}
