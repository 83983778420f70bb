using System;
using System.Xml;
using System.Xml.Serialization;
using RepackageAppV;

namespace AppVManifestClasses
{ 
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginRegistration
    {
        
        private CT_BrowserPluginBrowserContextMenu BrowserContextMenuField;
        
        private CT_BrowserPluginBrowserExtension BrowserExtensionField;
        
        private CT_BrowserPluginBrowserHelperObject BrowserHelperObjectField;
        
        private CT_BrowserPluginExplorerBar ExplorerBarField;
        
        private CT_BrowserPluginToolBand ToolBandField;
        public String UnknownStuff; // contains any unknown XML we encounter

        public CT_BrowserPluginBrowserContextMenu BrowserContextMenu
        {
            get
            {
                return this.BrowserContextMenuField;
            }
            set
            {
                this.BrowserContextMenuField = value;
            }
        }
        
        public CT_BrowserPluginBrowserExtension BrowserExtension
        {
            get
            {
                return this.BrowserExtensionField;
            }
            set
            {
                this.BrowserExtensionField = value;
            }
        }
        
        public CT_BrowserPluginBrowserHelperObject BrowserHelperObject
        {
            get
            {
                return this.BrowserHelperObjectField;
            }
            set
            {
                this.BrowserHelperObjectField = value;
            }
        }
        
        public CT_BrowserPluginExplorerBar ExplorerBar
        {
            get
            {
                return this.ExplorerBarField;
            }
            set
            {
                this.ExplorerBarField = value;
            }
        }
        
        public CT_BrowserPluginToolBand ToolBand
        {
            get
            {
                return this.ToolBandField;
            }
            set
            {
                this.ToolBandField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {

                while (xR.Read()) { // read attribute/element within the subtree
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "REGISTRATION":   // this is us, just eat it silently
                                    break;
                                case "BROWSERCONTEXTMENU":
                                    try
                                    {
                                        BrowserContextMenu = new CT_BrowserPluginBrowserContextMenu();
                                        if (!BrowserContextMenu.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "BROWSEREXTENSION":
                                    try
                                    {
                                        BrowserExtension = new CT_BrowserPluginBrowserExtension();
                                        if (!BrowserExtension.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "BROWSERHELPEROBJECT":
                                    try
                                    {
                                        BrowserHelperObject = new CT_BrowserPluginBrowserHelperObject();
                                        if (!BrowserHelperObject.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                 case "EXPLORERBAR":
                                    try
                                    {
                                        ExplorerBar = new CT_BrowserPluginExplorerBar();
                                        if (!ExplorerBar.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "TOOLBAND":
                                    try
                                    {
                                        ToolBand = new CT_BrowserPluginToolBand();
                                        if (!ToolBand.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return  ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue
 
            xW.WriteStartElement("appv", "Registration", null);  

            if (BrowserContextMenu != null)
            {
                if (!BrowserContextMenu.WriteXml(xW))
                { ret = false; }
            }
        
            if (BrowserExtension != null)
            {
                if (!BrowserExtension.WriteXml(xW))
                { ret = false; }
            }
        
            if (BrowserHelperObject != null)
            {
                if (!BrowserHelperObject.WriteXml(xW))
                { ret = false; }
            }
    
            if (ExplorerBar != null)
            {
                if (!ExplorerBar.WriteXml(xW))
                { ret = false; }
            }
        
            if (ToolBand != null)
            {
                if (!ToolBand.WriteXml(xW))
                { ret = false; }
            }

            xW.WriteEndElement();
            return ret;
        }
  }


    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginExplorerBar
    {
        
        private string idField;
        
        private CT_BrowserPluginExplorerBarLocation locationField;
        public String UnknownStuff; // contains any unknown XML we encounter

        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        public CT_BrowserPluginExplorerBarLocation Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {

                while (xR.Read()) { // read attribute/element within the subtree
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXPLORERBAR":   // this is us, just eat it silently
                                    break;
                                case "ID":
                                    try
                                    {
                                        Id = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExplorerBar extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "LOCATION":
                                    try
                                    {
                                        Location = new CT_BrowserPluginExplorerBarLocation();
                                        if (!Location.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExplorerBar extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExplorerBar extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExplorerBar extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return  ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue
 
            xW.WriteStartElement("appv", "ExplorerBar", null);  

            if (Id != null)
            {
                xW.WriteElementString("appv", "Id", null, Id);
            }

            if (Location != null)
            {
                if (!Location.WriteXml(xW))
                { ret = false; }
            }

            xW.WriteEndElement();
            return ret;
        }
  }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginExplorerBarLocation
    {
        
        private CT_BrowserPluginExplorerBarLocationItem x86Field;
        
        private CT_BrowserPluginExplorerBarLocationItem x64Field;
        public String UnknownStuff; // contains any unknown XML we encounter

        public CT_BrowserPluginExplorerBarLocationItem x86
        {
            get
            {
                return this.x86Field;
            }
            set
            {
                this.x86Field = value;
            }
        }
        
        public CT_BrowserPluginExplorerBarLocationItem x64
        {
            get
            {
                return this.x64Field;
            }
            set
            {
                this.x64Field = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {

                while (xR.Read()) { // read attribute/element within the subtree
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "LOCATION":   // this is us, just eat it silently
                                    break;
                                case "X86":
                                    try
                                    {
                                        x86 = new CT_BrowserPluginExplorerBarLocationItem();
                                        if (!x86.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExplorerBar/Location extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "X64":
                                    try
                                    {
                                        x64 = new CT_BrowserPluginExplorerBarLocationItem();
                                        if (!x64.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExplorerBar/Location extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExplorerBar/Location extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExplorerBar/Location extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return  ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue
 
            xW.WriteStartElement("appv", "Location", null);  

            if (x86 != null)
            {
                if (!x86.WriteXml(xW,"x86"))
                { ret = false; }
            }

            if (x64 != null)
            {
                if (!x64.WriteXml(xW, "x64"))
                { ret = false; }
            }

            xW.WriteEndElement();
            return ret;
        }
  }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_ShellExtensiontSearchHandlerIndexes
    {
        
        private CT_ShellExtensiontSearchHandlerIndex[] indexField;
        public String UnknownStuff; // contains any unknown XML we encounter

        [System.Xml.Serialization.XmlElementAttribute("Index")]
        public CT_ShellExtensiontSearchHandlerIndex[] Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "INDEXES":   // this is us, just eat it silently
                                    break;
                                case "INDEX":
                                    try
                                    {
                                        CT_ShellExtensiontSearchHandlerIndex temp = new CT_ShellExtensiontSearchHandlerIndex();
                                        if (!temp.ReadXml(xR.ReadSubtree()))
                                        { 
                                            ret = false; 
                                        }else{
                                            // Successfully read
                                            // Expand the array
                                            int n = 1;
                                            if (this.Index != null)
                                            {
                                                n = this.Index.Length + 1;
                                            }
                                            CT_ShellExtensiontSearchHandlerIndex[] newIndex = new CT_ShellExtensiontSearchHandlerIndex[n];
                                            int n2 = 0;
                                            if (this.Index != null)
                                            {
                                                // add the old stuff
                                                for (int i = 0; i < this.Index.Length; i++)
                                                {
                                                    newIndex[n2++] = this.Index[i];
                                                }
                                            }
                                            // append the new value
                                            newIndex[n2] = temp;
                                            this.Index = newIndex;
                                        }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/SearchHandler/Indexes extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ShellExension/SearchHandler/Indexes extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ShellExension/SearchHandler/Indexes extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue

            xW.WriteStartElement("appv", "Indexes", null);

            if (Index != null && Index.Length >0)
            {
                foreach (CT_ShellExtensiontSearchHandlerIndex temp in Index)
                { 
                    if (!temp.WriteXml(xW))
                    { ret = false; }
                }
            }

            xW.WriteEndElement();
            return ret;
        }
   }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_ShellExtensiontSearchHandlerIndex
    {
        
        private string valueField;
        
        private string localizedStringField;
        
        private string runInProcessField;
        
        private CT_ShellExtensionStaticSearchHandlerDefaultIcon defaultIconField;
        public String UnknownStuff; // contains any unknown XML we encounter

        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        public string LocalizedString
        {
            get
            {
                return this.localizedStringField;
            }
            set
            {
                this.localizedStringField = value;
            }
        }
        
        public string RunInProcess
        {
            get
            {
                return this.runInProcessField;
            }
            set
            {
                this.runInProcessField = value;
            }
        }
        
        public CT_ShellExtensionStaticSearchHandlerDefaultIcon DefaultIcon
        {
            get
            {
                return this.defaultIconField;
            }
            set
            {
                this.defaultIconField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "INDEX":   // this is us, just eat it silently
                                    break;
                                case "VALUE":
                                    try
                                    {
                                        Value = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/SearchHandler/Indexes/Index extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "LOCALIZEDSTRING":
                                    try
                                    {
                                        LocalizedString = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/SearchHandler/Indexes/Index extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "RUNINPROCESS":
                                    try
                                    {
                                        RunInProcess = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/SearchHandler/Indexes/Index extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "DEFAULTICON":
                                    try
                                    {
                                        DefaultIcon = new CT_ShellExtensionStaticSearchHandlerDefaultIcon();
                                        if (!DefaultIcon.ReadXml(xR.ReadSubtree()))
                                        { ret = false; }
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/SearchHandler/Indexes/Index extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ShellExension/SearchHandler/Indexes/Index extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ShellExension/SearchHandler/Indexes/Index extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue

            xW.WriteStartElement("appv", "Index", null);

            if (Value != null)
            {
                xW.WriteElementString("appv", "Value", null, Value);
            }
            if (LocalizedString != null)
            {
                xW.WriteElementString("appv", "LocalizedString", null, LocalizedString);
            }
            if (RunInProcess != null)
            {
                xW.WriteElementString("appv", "RunInProcess", null, RunInProcess);
            }

            if (DefaultIcon != null)
            {
                if (!DefaultIcon.WriteXml(xW))
                { ret = false; }
            }

            xW.WriteEndElement();
            return ret;
        }
   }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_ShellExtensionStaticSearchHandlerDefaultIcon
    {
        
        private string iconField;
        
        private string grayIconField;
        
        private string hotIconField;
        public String UnknownStuff; // contains any unknown XML we encounter

        public string Icon
        {
            get
            {
                return this.iconField;
            }
            set
            {
                this.iconField = value;
            }
        }
        
        public string GrayIcon
        {
            get
            {
                return this.grayIconField;
            }
            set
            {
                this.grayIconField = value;
            }
        }
        
        public string HotIcon
        {
            get
            {
                return this.hotIconField;
            }
            set
            {
                this.hotIconField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            // returns TRUE if it succeeded, FALSE if it hit errors (which it will write to the event log) 
            bool ret = true;    // always return true unless we hit an issue
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "DEFAULTICON":   // this is us, just eat it silently
                                    break;
                                case "ICON":
                                    try
                                    {
                                        Icon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of  ShellExension/StaticSearchHandler/DeafultIcon extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "GRAYICON":
                                    try
                                    {
                                        GrayIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of  ShellExension/StaticSearchHandler/DeafultIcon extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                case "HOTICON":
                                    try
                                    {
                                        HotIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of  ShellExension/StaticSearchHandler/DeafultIcon extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    String unexpected = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of  ShellExension/StaticSearchHandler/DeafultIcon extension: " + unexpected, (int)RepackageAppv.LOGEVENTS.MANIFEST_UNKNOWNEXTENSION);
                                    Added_Package.ManifestDebugToLog(1, this.GetType().Name + ":ReadXml: Unknown element=" + unexpected);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.EndElement:
                            break;
                        default:    // unexpected node, skip it
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ShellExension/StaticSearchHandler/DeafultIcon extension: " + e.Message, (int)RepackageAppv.LOGEVENTS.MANIFEST_PARSE_EXCEPTION);
                ret = false;
            }
            return ret;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool ret = true;    // always return true unless we hit an issue

            xW.WriteStartElement("appv", "DefaultIcon", null);

            if (Icon != null)
            {
                xW.WriteElementString("appv", "Icon", null, Icon);
            }
            if (GrayIcon != null)
            {
                xW.WriteElementString("appv", "GrayIcon", null, GrayIcon);
            }
            if (HotIcon != null)
            {
                xW.WriteElementString("appv", "HotIcon", null, HotIcon);
            }

            xW.WriteEndElement();
            return ret;
        }

   }

}
