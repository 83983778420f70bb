using System;
using System.Xml.Serialization;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public partial class CT_EnvVarDeleteVariable {
        public string UnknownStuff; //For elements in the file that we don't have a handler for
        public bool UIEditing_IsEnabled { get { return _UIEditing_IsEnabled; } set { _UIEditing_IsEnabled = value; } }
        bool _UIEditing_IsEnabled = true;
        public bool HasPathVariable
        {
            get
            {
                if (nameField != null && nameField.ToUpper().Equals("PATH"))
                    return true;
                return false;
            }
        }
        private string nameField;

        private string valueField;

        /// <remarks/>
        [XmlAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ret = true;

            try
            {
                UIEditing_IsEnabled = true;
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "DELETE":
                                    break;
                                case "VARIABLE":
                                    if (xR.HasAttributes == true)
                                    {
                                        try
                                        {
                                            Name = xR.GetAttribute("Name");
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading Name attribute of EnvironmentVariables/Delete/Variable extension: " + e.Message, RepackageAppV.RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                                            ret = false;
                                        }
                                        try
                                        {
                                            Value = xR.GetAttribute("Value");
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading Value attribute of EnvironmentVariables/Delete/Variable extension: " + e.Message, RepackageAppV.RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                                            ret = false;
                                        }
                                    }
                                    break;
                                default:
                                    string e_name = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Unknown sub-element of EnvironmentVariables/Include/Variable extension: " + e_name, RepackageAppV.RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR_UNKNOWN);
                                    Added_Package.ManifestDebugToLog(1, "CT_EnvVarDeleteVariable:ReadXml: Unknown element=" + e_name);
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
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackageAppv.EVENT_FATAL_ERROR, "AppVManifest Parsing: Exception reading EnvironmentVariables/Include/Variable extension: " + e.Message, RepackageAppV.RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                ret = false;
            }
            return ret;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ret = true;
            xW.WriteStartElement(prefix: "appv", localName: "Variable", ns: null);

            if (Name != null)
                xW.WriteAttributeString(localName: "Name", value: Name);
            else
                ret = false;

            if (Value != null)
                xW.WriteAttributeString(localName: "Value", value: Value);

            xW.WriteEndElement();
            return ret;
        }
    }
}
