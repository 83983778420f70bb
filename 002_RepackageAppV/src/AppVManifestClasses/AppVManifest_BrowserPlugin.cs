using System;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows;
using RepackageAppV;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace AppVManifestClasses
{
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_BrowserPlugin
    {
        private bool _UIEditing_IsEnabled = true;

        public bool UIEditing_IsEnabled
        {
            get
            {
                return _UIEditing_IsEnabled;
            }
            set
            {
                _UIEditing_IsEnabled = value;
            }
        }

        public Visibility hasCOM
        {
            get
            {
                if (COM != null) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility GetVisibilityRegistrationx86
        {
            get
            {
                if (this.registrationField != null)
                {
                    if ((this.registrationField.BrowserContextMenu != null) && (this.registrationField.BrowserContextMenu.Location != null) && (this.registrationField.BrowserContextMenu.Location.x86 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.BrowserExtension != null) && (this.registrationField.BrowserExtension.Location != null) && (this.registrationField.BrowserExtension.Location.x86 != null) &&
                        (this.registrationField.BrowserExtension.Location.x86.ClassId != null) && (this.registrationField.BrowserExtension.Location.x86.ClassId.Length > 0))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.BrowserHelperObject != null) && (this.registrationField.BrowserHelperObject.Location != null) && (this.registrationField.BrowserHelperObject.Location.x86 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.ExplorerBar != null) && (this.registrationField.ExplorerBar.Location != null) && (this.registrationField.ExplorerBar.Location.x86 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.ToolBand != null) && (this.registrationField.ToolBand.Location != null) && (this.registrationField.ToolBand.Location.x86 != null))
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility GetVisibilityRegistrationx64
        {
            get
            {
                if (this.registrationField != null)
                {
                    if ((this.registrationField.BrowserContextMenu != null) && (this.registrationField.BrowserContextMenu.Location != null) && (this.registrationField.BrowserContextMenu.Location.x64 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.BrowserExtension != null) && (this.registrationField.BrowserExtension.Location != null) && (this.registrationField.BrowserExtension.Location.x64 != null) &&
                        (this.registrationField.BrowserExtension.Location.x64.ClassId != null) && (this.registrationField.BrowserExtension.Location.x64.ClassId.Length > 0))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.BrowserHelperObject != null) && (this.registrationField.BrowserHelperObject.Location != null) && (this.registrationField.BrowserHelperObject.Location.x64 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.ExplorerBar != null) && (this.registrationField.ExplorerBar.Location != null) && (this.registrationField.ExplorerBar.Location.x64 != null))
                    {
                        return Visibility.Visible;
                    }
                    else if ((this.registrationField.ToolBand != null) && (this.registrationField.ToolBand.Location != null) && (this.registrationField.ToolBand.Location.x64 != null))
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility GetVisibilityCOMx86
        {
            get
            {
                if (this.cOMField != null && this.cOMField.x86 != null && this.cOMField.x86.Class != null && this.cOMField.x86.Class.ClassId != null && this.cOMField.x86.Class.ClassId.Length > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility GetVisibilityCOMx64
        {
            get
            {
                if (this.cOMField != null && this.cOMField.x64 != null && this.cOMField.x64.Class != null && this.cOMField.x64.Class.ClassId != null && this.cOMField.x64.Class.ClassId.Length > 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        private CT_BrowserPluginRegistration registrationField;

        private CT_Com cOMField;

        private string applicationIdField;

        private CT_BrowserPluginSubcategory subcategoryField;

        private bool subcategoryFieldSpecified;

        public string UnknownStuff;

        /// <remarks/>
        public CT_BrowserPluginRegistration Registration
        {
            get
            {
                return this.registrationField;
            }
            set
            {
                this.registrationField = value;
            }
        }

        /// <remarks/>
        public CT_Com COM
        {
            get
            {
                return this.cOMField;
            }
            set
            {
                this.cOMField = value;
            }
        }

        /// <remarks/>
        public string ApplicationId
        {
            get
            {
                return this.applicationIdField;
            }
            set
            {
                this.applicationIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CT_BrowserPluginSubcategory Subcategory
        {
            get
            {
                return this.subcategoryField;
            }
            set
            {
                this.subcategoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubcategorySpecified
        {
            get
            {
                return this.subcategoryFieldSpecified;
            }
            set
            {
                this.subcategoryFieldSpecified = value;
            }
        }

        public string UniqueIdentiyingString { get; set; }

        public bool ReadXml(XmlReader xR)
        {
            bool parsedok = true;
            try
            {
                UIEditing_IsEnabled = true;
                UniqueIdentiyingString = Guid.NewGuid().ToString();

                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                switch (Added_Package.ElementStripAndUpper(xR.Name))
                                {
                                    case "EXTENSION":
                                        break;

                                    case "BROWSERPLUGIN":
                                        if (xR.HasAttributes == false)
                                            break;
                                        try
                                        {
                                            var attr = xR.GetAttribute("Subcategory");
                                            if (attr != null)
                                            {
                                                switch (attr)
                                                {
                                                    case "BrowserContextMenu":
                                                        Subcategory = CT_BrowserPluginSubcategory.BrowserContextMenu; break;
                                                    case "BrowserExtension":
                                                        Subcategory = CT_BrowserPluginSubcategory.BrowserExtension; break;
                                                    case "BrowserHelperObject":
                                                        Subcategory = CT_BrowserPluginSubcategory.BrowserHelperObject; break;
                                                    case "ExplorerBar":
                                                        Subcategory = CT_BrowserPluginSubcategory.ExplorerBar; break;
                                                    case "ToolBand":
                                                        Subcategory = CT_BrowserPluginSubcategory.ToolBand; break;
                                                    default:
                                                        parsedok = false;
                                                        break;
                                                }
                                                SubcategorySpecified = true;
                                            }
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Subcategory attribute of BrowserPlugin extension: " + eee.Message, 1002);
                                            parsedok = false;
                                        }
                                        break;

                                    case "REGISTRATION":
                                        try
                                        {
                                            Registration = new CT_BrowserPluginRegistration();
                                            if (Registration.ReadXml(xR.ReadSubtree()) == false)
                                                parsedok = false;
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    case "COM":
                                        try
                                        {
                                            COM = new CT_Com();
                                            if (COM.ReadXml(xR.ReadSubtree()) == false)
                                                parsedok = false;
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    case "APPLICATIONID":
                                        try
                                        {
                                            ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    default:
                                        // unknown element
                                        var name = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        parsedok = false;
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin extension: " + name, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_BrowserPlugin:ReadXml: Unknown element=" + name);
                                        break;
                                }
                            }
                            break;
                        case XmlNodeType.Attribute:					// these are handled by explicit GetAttribute
                            break;
                        case XmlNodeType.Whitespace:				// ignore
                            break;
                        case XmlNodeType.EndElement:				//ignore
                            break;
                        default:
                            {
                                parsedok = false;
                            }
                            break;
                    }
                }
            }
            catch (Exception eee)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin extension: " + eee.Message, 1001);
                parsedok = false;
            }
            return parsedok;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool result = true;

            xW.WriteStartElement("appv", "BrowserPlugin", null);

            if (SubcategorySpecified)
            {
                xW.WriteAttributeString("Subcategory", Subcategory.ToString());
            }

            if (ApplicationId != null)
            {
                xW.WriteElementString("appv", "ApplicationId", null, ApplicationId);
            }

            if (Registration != null)
            {
                if (Registration.WriteXml(xW) == false)
                    result = false;
            }

            if (COM != null)
            {
                if (COM.WriteXml(xW, false) == false)
                    result = false;
            }

            xW.WriteEndElement();
            return result;
        }
    }
}
