namespace AppVManifestClasses {
    using RepackageAppV;
    using System.Xml;
    using System;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_Extension {
        
        private object itemField;
        
        private ST_ExtensionCategory categoryField;

        public string UnknownStuff;

        [System.Xml.Serialization.XmlElementAttribute("ActiveX", typeof(CT_ActiveX))]
        [System.Xml.Serialization.XmlElementAttribute("AppPath", typeof(CT_AppPath))]
        [System.Xml.Serialization.XmlElementAttribute("ApplicationCapabilities", typeof(CT_ApplicationCapabilities))]
        [System.Xml.Serialization.XmlElementAttribute("BrowserPlugin", typeof(CT_BrowserPlugin))]
        [System.Xml.Serialization.XmlElementAttribute("COM", typeof(CT_Com))]
        [System.Xml.Serialization.XmlElementAttribute("EnvironmentVariables", typeof(CT_EnvironmentVariables))]
        [System.Xml.Serialization.XmlElementAttribute("FileTypeAssociation", typeof(CT_FileTypeAssociation))]
        [System.Xml.Serialization.XmlElementAttribute("Fonts", typeof(CT_Fonts))]
        [System.Xml.Serialization.XmlElementAttribute("Objects", typeof(CT_Objects))]
        [System.Xml.Serialization.XmlElementAttribute("Service", typeof(CT_Service))]
        [System.Xml.Serialization.XmlElementAttribute("ShellExtension", typeof(CT_ShellExtension))]
        [System.Xml.Serialization.XmlElementAttribute("Shortcut", typeof(CT_Shortcut))]
        [System.Xml.Serialization.XmlElementAttribute("SoftwareClients", typeof(CT_SoftwareClients))]
        [System.Xml.Serialization.XmlElementAttribute("SxSAssembly", typeof(CT_SxSAssembly))]
        [System.Xml.Serialization.XmlElementAttribute("URLProtocol", typeof(CT_UrlProtocol))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_ExtensionCategory Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        public bool ReadXml(XmlReader xR) {
            bool result = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXTENSION":
                                    try
                                    {
                                        switch (Category)
                                        {
                                            case ST_ExtensionCategory.AppVShortcut:
                                                CT_Shortcut tempShortcut = new CT_Shortcut();
                                                tempShortcut.ReadXml(xR.ReadSubtree());
                                                Item = tempShortcut;
                                                break;
                                            case ST_ExtensionCategory.AppVFileTypeAssociation:
                                                CT_FileTypeAssociation tempFta = new CT_FileTypeAssociation();
                                                tempFta.ReadXml(xR.ReadSubtree());
                                                Item = tempFta;
                                                break;
                                            case ST_ExtensionCategory.AppVURLProtocol:
                                                CT_UrlProtocol tempUrl = new CT_UrlProtocol();
                                                tempUrl.ReadXml(xR.ReadSubtree());
                                                Item = tempUrl;
                                                break;
                                            case ST_ExtensionCategory.AppVSoftwareClient:
                                                CT_SoftwareClients tempClients = new CT_SoftwareClients();
                                                tempClients.ReadXml(xR.ReadSubtree());
                                                Item = tempClients;
                                                break;
                                            case ST_ExtensionCategory.AppVApplicationCapabilities:
                                                CT_ApplicationCapabilities tempCapabilities = new CT_ApplicationCapabilities();
                                                tempCapabilities.ReadXml(xR.ReadSubtree());
                                                Item = tempCapabilities;
                                                break;
                                            case ST_ExtensionCategory.AppVAppPath:
                                                CT_AppPath tempAppPath = new CT_AppPath();
                                                tempAppPath.ReadXml(xR.ReadSubtree());
                                                Item = tempAppPath;
                                                break;
                                            case ST_ExtensionCategory.AppVCOM:
                                                CT_Com tempCom = new CT_Com();
                                                tempCom.ReadXml(xR.ReadSubtree());
                                                Item = tempCom;
                                                break;
                                            case ST_ExtensionCategory.AppVFonts:
                                                CT_Fonts tempFontsRead = new CT_Fonts();
                                                tempFontsRead.ReadXml(xR.ReadSubtree());
                                                Item = tempFontsRead;
                                                break;
                                            case ST_ExtensionCategory.AppVObjects:
                                                CT_Objects tempObjects = new CT_Objects();
                                                tempObjects.ReadXml(xR.ReadSubtree());
                                                Item = tempObjects;
                                                break;
                                            case ST_ExtensionCategory.AppVService:
                                                CT_Service tempService = new CT_Service();
                                                tempService.ReadXml(xR);
                                                Item = tempService;
                                                break;
                                            case ST_ExtensionCategory.AppVEnvironmentVariables:
                                                CT_EnvironmentVariables tempEnvRead = new CT_EnvironmentVariables();
                                                tempEnvRead.ReadXml(xR.ReadSubtree());
                                                Item = tempEnvRead;
                                                break;
                                            case ST_ExtensionCategory.AppVSxSAssembly:
                                                CT_SxSAssembly tempSxS = new CT_SxSAssembly();
                                                tempSxS.ReadXml(xR.ReadSubtree());
                                                Item = tempSxS;
                                                break;
                                            case ST_ExtensionCategory.AppVShellExtension:
                                                CT_ShellExtension tempShell = new CT_ShellExtension();
                                                tempShell.ReadXml(xR.ReadSubtree());
                                                Item = tempShell;
                                                break;
                                            case ST_ExtensionCategory.AppVBrowserPlugin:
                                                CT_BrowserPlugin tempPlugin = new CT_BrowserPlugin();
                                                tempPlugin.ReadXml(xR.ReadSubtree());
                                                Item = tempPlugin;
                                                break;
                                            case ST_ExtensionCategory.AppVActiveX:
                                                CT_ActiveX tempActiveX = new CT_ActiveX();
                                                tempActiveX.ReadXml(xR.ReadSubtree());
                                                Item = tempActiveX;
                                                break;
                                            default:
                                                RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown Category in Extension element: " + Category.ToString(), 1003);
                                                result = true;
                                                break;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Extension element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown element in Extension element: " + unknownName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_Extension:ReadXml: Unknown element=" + unknownName);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                             break;
                        default:
                            result = false;
                            break;                           
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception error reading Extension element: " + e.Message, 1001);
                result = false;
            }

            return result;
        }

        public bool WriteXml(XmlWriter xW) {
            bool result = true;

            switch(Category)
            {
                case ST_ExtensionCategory.AppVShortcut:
                    if (!(Item as CT_Shortcut).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVFileTypeAssociation:
                    if (!(Item as CT_FileTypeAssociation).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVURLProtocol:
                    if (!(Item as CT_UrlProtocol).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVSoftwareClient:
                    bool containsValidCategory = false;
                    CT_SoftwareClients tempItem = Item as CT_SoftwareClients;
                    if ((tempItem.EMail != null) && (tempItem.EMail.UIEditing_IsEnabled)) containsValidCategory = true;
                    if ((tempItem.Browser != null) && (tempItem.Browser.UIEditing_IsEnabled)) containsValidCategory = true;
                    if ((tempItem.MediaPlayer != null) && (tempItem.MediaPlayer.UIEditing_IsEnabled)) containsValidCategory = true;
                    if ((tempItem.InstantMessaging != null) && (tempItem.InstantMessaging.UIEditing_IsEnabled)) containsValidCategory = true;
                    if ((tempItem.JavaVirtualMachine != null) && (tempItem.JavaVirtualMachine.UIEditing_IsEnabled)) containsValidCategory = true;
                    if (!containsValidCategory) return result;
                    break;
                case ST_ExtensionCategory.AppVApplicationCapabilities:
                    if (!(Item as CT_ApplicationCapabilities).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVAppPath:
                    if (!(Item as CT_AppPath).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVCOM:
                    if (!(Item as CT_Com).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVFonts:
                    CT_Fonts tempFonts = Item as CT_Fonts;
                    bool uiValid = false;
                    if ((tempFonts != null) && (tempFonts.Font != null))
                    {
                        foreach (CT_Font curFont in tempFonts.Font) { if (curFont.UIEditing_IsEnabled) uiValid = true; }
                    }
                    if (!uiValid) return result;
                    break;
                case ST_ExtensionCategory.AppVObjects:
                    if (!(Item as CT_Objects).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVService:
                    if (!(Item as CT_Service).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVEnvironmentVariables:
                    CT_EnvironmentVariables tempENV = Item as CT_EnvironmentVariables;
                    bool uiValidEnv = false;
                    if (tempENV.Include != null)
                    {
                        foreach (CT_EnvVarIncludeVariable curVar in tempENV.Include) { if (curVar.UIEditing_IsEnabled) uiValidEnv = true; }
                    }
                    if (tempENV.Delete != null)
                    {
                        foreach (CT_EnvVarDeleteVariable curVar in tempENV.Delete) { if (curVar.UIEditing_IsEnabled) uiValidEnv = true; }
                    }
                    if (!uiValidEnv) return result;
                    break;
                case ST_ExtensionCategory.AppVSxSAssembly:
                    if (!(Item as CT_SxSAssembly).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVShellExtension:
                    if (!(Item as CT_ShellExtension).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVBrowserPlugin:
                    if (!(Item as CT_BrowserPlugin).UIEditing_IsEnabled) return result;
                    break;
                case ST_ExtensionCategory.AppVActiveX:
                    if (!(Item as CT_ActiveX).UIEditing_IsEnabled) return result;
                    break;
            }

            if (Category == ST_ExtensionCategory.AppVSxSAssembly) {
                xW.WriteStartElement("appv1.1","Extension", null);
            } else if (Category == ST_ExtensionCategory.AppVActiveX ||
                       Category == ST_ExtensionCategory.AppVBrowserPlugin ||
                       Category == ST_ExtensionCategory.AppVShellExtension)
            {
                xW.WriteStartElement("appv","Extension", Added_Package.namespacevalappv11);
            } else
            {
                // no namespace for 2014...
                xW.WriteStartElement("appv","Extension", null);
            }

            xW.WriteAttributeString("Category", "AppV." + Category.ToString().Substring(4));
            if (Category == ST_ExtensionCategory.AppVActiveX || Category == ST_ExtensionCategory.AppVBrowserPlugin) 
                xW.WriteAttributeString("xmlns", "appv", null, Added_Package.namespacevalappv11);

            if (Item != null)
            {
                switch (Category)
                {
                    case ST_ExtensionCategory.AppVActiveX: (Item as CT_ActiveX).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVAppPath: (Item as CT_AppPath).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVApplicationCapabilities: (Item as CT_ApplicationCapabilities).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVBrowserPlugin: (Item as CT_BrowserPlugin).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVCOM: (Item as CT_Com).WriteXml(xW, true); break;
                    case ST_ExtensionCategory.AppVEnvironmentVariables: (Item as CT_EnvironmentVariables).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVFileTypeAssociation: (Item as CT_FileTypeAssociation).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVFonts: (Item as CT_Fonts).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVObjects: (Item as CT_Objects).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVService: (Item as CT_Service).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVShellExtension: (Item as CT_ShellExtension).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVShortcut: (Item as CT_Shortcut).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVSoftwareClient: (Item as CT_SoftwareClients).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVSxSAssembly: (Item as CT_SxSAssembly).WriteXml(xW); break;
                    case ST_ExtensionCategory.AppVURLProtocol: (Item as CT_UrlProtocol).WriteXml(xW); break;
                }
            }

            xW.WriteEndElement();

            return result;
        }

    }
}
