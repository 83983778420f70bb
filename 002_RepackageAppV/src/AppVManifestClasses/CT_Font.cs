namespace AppVManifestClasses
{
    using System;
    using RepackageAppV;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public partial class CT_Font {
        public string UnknownStuff; //For elements in the file that we don't have a handler for
        public bool UIEditing_IsEnabled { get { return _UIEditing_IsEnabled; } set { _UIEditing_IsEnabled = value; } }
        bool _UIEditing_IsEnabled = true;

        public string DelayLoad_NotSpecified { get { return "Not Specified"; } }
        public string DelayLoad_True { get { return "True"; } }
        public string DelayLoad_False { get { return "False"; } }
        public uint DelayLoadAsUint
        {
            get
            {
                if( delayLoadFieldSpecified )
                {
                    if( delayLoadField ) return 1;
                    else return 2;
                }
                else return 0;
            }
            set
            {
                switch( value )
                {
                    case 0:
                        delayLoadFieldSpecified = false;
                        break;
                    case 1:
                        delayLoadFieldSpecified = true;
                        delayLoadField = true;
                        break;
                    case 2:
                        delayLoadFieldSpecified = true;
                        delayLoadField = false;
                        break;
                    default:
                        break;
                }
            }
        }

        private string pathField;

        private bool delayLoadField;

        private bool delayLoadFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DelayLoad {
            get {
                return this.delayLoadField;
            }
            set {
                this.delayLoadField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DelayLoadSpecified {
            get {
                return this.delayLoadFieldSpecified;
            }
            set {
                this.delayLoadFieldSpecified = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ret = true;
            
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "FONT":
                                    if (xR.HasAttributes == true)
                                    {
                                        try
                                        {
                                            Path = xR.GetAttribute("Path");
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading Path Attribute of FONTs/Font extension: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                                            ret = false;
                                        }
                                        try
                                        {
                                            String DelayLoadStr = xR.GetAttribute("DelayLoad");
                                            if (DelayLoadStr != null)
                                            {
                                                DelayLoad = System.Convert.ToBoolean(DelayLoadStr);
                                                DelayLoadSpecified = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading DelayLoad attribute of FONTs/Font extension: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                                            ret = false;
                                        }
                                    }
                                    break;
                                default:
                                    string e_name = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Unknown sub-element in FONTs/Font extension: " + e_name, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR_UNKNOWN);
                                    Added_Package.ManifestDebugToLog (1, "CT_Font:ReadXml: Unknown element=" + e_name);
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
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_FATAL_ERROR, "AppVManifest Parsing: Exception reading FONTs/Font extension: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                ret = false;
            }
            return ret;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ret = true;
            xW.WriteStartElement(prefix: "appv", localName: "Font", ns: null);
            if(Path!=null)
                xW.WriteAttributeString(localName: "Path", value: Path);
            if(DelayLoadSpecified)
                xW.WriteAttributeString(localName: "DelayLoad", value: DelayLoad.ToString().ToLower());
            xW.WriteEndElement();
            return ret;
        }
    }
}
