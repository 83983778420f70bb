namespace AppVManifestClasses {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_TypeLibraryVersion {
        
        private string versionNumberField;
        
        private string nameField;

        private string flagsField;
        
        private string helpDirectoryField;

        private CT_TypeLibraryVersionList librariesField;

        public string UnknownStuff;
        
        public string VersionNumber {
            get {
                return this.versionNumberField;
            }
            set {
                this.versionNumberField = value;
            }
        }

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string Flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }

        public string HelpDirectory {
            get {
                return this.helpDirectoryField;
            }
            set {
                this.helpDirectoryField = value;
            }
        }

        public CT_TypeLibraryVersionList Libraries {
            get {
                return this.librariesField;
            }
            set {
                this.librariesField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            {
                                switch (Added_Package.ElementStripAndUpper(xR.Name))
                                {
                                    case "VERSION":  // outer element - ignore
                                        break;

                                    case "VERSIONNUMBER":
                                        try { VersionNumber = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                        catch (System.Exception ex)
                                        { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                        break;
                                    case "NAME":
                                        try { Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                        catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                        break;
                                    case "FLAGS":
                                        try { Flags = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                        catch { retval = false; }
                                        break;
                                    case "HELPDIRECTORY":
                                        try { HelpDirectory = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                        catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                        break;
                                    case "LIBRARIES":
                                        try
                                        {
                                            Libraries = new CT_TypeLibraryVersionList();
                                            if (!Libraries.ReadXml(xR.ReadSubtree())) retval = false;
                                        }
                                        catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                        break;
                                    default:
                                        string unknownElement = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        retval = false;
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                        Added_Package.ManifestDebugToLog(1, "CT_TypeLibraryVersion:ReadXml: Unknown element=" + unknownElement);
                                        break;
                                }
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/TypeLibraries/TypeLIbrary/Versions/Version extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "Version", null);
            if (VersionNumber != null) { xW.WriteElementString("appv", "VersionNumber", null, VersionNumber); }
            if (Name != null) { xW.WriteElementString("appv", "Name", null, Name); }
            if (Flags != null) { xW.WriteElementString("appv", "Flags", null, Flags); }
            if (HelpDirectory != null) { xW.WriteElementString("appv", "HelpDirectory", null, HelpDirectory); }
            if (Libraries != null && !Libraries.WriteXml(xW)) { retval = false; }

            xW.WriteEndElement();

            return retval;
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_TypeLibraryVersionList {
        
        private CT_TypeLibraryVersionListEntry[] libraryField;

        private string UnknownStuff;

        [System.Xml.Serialization.XmlElementAttribute("Library")]
        public CT_TypeLibraryVersionListEntry[] Library {
            get {
                return this.libraryField;
            }
            set {
                this.libraryField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            string s = Added_Package.ElementStripAndUpper(xR.Name);
                            if (s == "LIBRARIES") { break; }
                            else if (s == "LIBRARY")
                            {
                                try
                                {
                                    CT_TypeLibraryVersionListEntry temp = new CT_TypeLibraryVersionListEntry();
                                    if (!temp.ReadXml(xR.ReadSubtree())) { retval = false; }
                                    else
                                    {
                                        int newIndex = 1;
                                        if (Library != null) { newIndex = Library.Length + 1; }
                                        CT_TypeLibraryVersionListEntry[] tempEntry = new CT_TypeLibraryVersionListEntry[newIndex];
                                        int newCount = 0;
                                        if (Library != null)
                                        {
                                            for (int i = 0; i < Library.Length; i++)
                                            {
                                                tempEntry[newCount++] = Library[i];
                                            }
                                        }
                                        tempEntry[newCount] = temp;
                                        Library = tempEntry;
                                    }
                                }
                                catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbraryVersionList extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                            }
                            else
                            {
                                string unknownElement = xR.Name;
                                UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                retval = false;
                                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries/TypeLIbraryVersionList extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                Added_Package.ManifestDebugToLog(1, "CT_TypeLibraryVersionList:ReadXml: Unknown element=" + unknownElement);
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/TypeLibraries/TypeLIbraryVersionList extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "Libraries", null);
            if (Library != null)
            {
                foreach (CT_TypeLibraryVersionListEntry temp in Library)
                {
                    if (!temp.WriteXml(xW)) { retval = false; }
                }
            }

            xW.WriteEndElement();

            return retval;
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_TypeLibraryVersionListEntry {
        
        private string indexField;

        private string win32Field;

        private string win64Field;

        public string UnknownStuff;

        public string Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        public string Win32 {
            get {
                return this.win32Field;
            }
            set {
                this.win32Field = value;
            }
        }

        public string Win64 {
            get {
                return this.win64Field;
            }
            set {
                this.win64Field = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "LIBRARY":  // parent - ignore
                                    break;

                                case "INDEX":
                                    try { Index = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbraryVersionList/Entry extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "WIN32":
                                    try { Win32 = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbraryVersionList/Entry extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "WIN64":
                                    try { Win64 = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries/TypeLIbraryVersionList/Entry extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                default:
                                    string unknownElement = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries/TypeLIbraryVersionList/Entry extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                    Added_Package.ManifestDebugToLog(1, "CT_TypeLibraryVersionListEntry:ReadXml: Unknown element=" + unknownElement);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/TypeLibraries/TypeLIbraryVersionList/Entry extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "Library", null);
            if (Index != null) { xW.WriteElementString("appv", "Index", null, Index); }
            if (Win32 != null) { xW.WriteElementString("appv", "Win32", null, Win32); }
            if (Win64 != null) { xW.WriteElementString("appv", "Win64", null, Win64); }

            xW.WriteEndElement();

            return retval;
        }
    }
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_AppId {
        
        private string nameField;

        private string appIdField;

        private string runAsField;

        public string UnknownStuff;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
            }
        }

        public string RunAs {
            get {
                return this.runAsField;
            }
            set {
                this.runAsField = value;
            }
        }

        private bool processingsubelements;
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "APPID":
                                    if (processingsubelements) // Parent element is same name
                                    {
                                        try { AppId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                        catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AppIDs/AppID extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    }
                                    processingsubelements = true;
                                    break;
                                case "NAME":
                                    processingsubelements = true;
                                    try { Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AppIDs/AppID extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "RUNAS":
                                    try { RunAs = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AppIDs/AppID extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                default:
                                    string unknownElement = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/AppIDs/AppID extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                    Added_Package.ManifestDebugToLog(1, "CT_AppId:ReadXml: Unknown element=" + unknownElement);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading COM/AppIDs/AppID extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "AppId", null);
            if (Name != null) { xW.WriteElementString("appv", "Name", null, Name); }
            if (AppId != null) { xW.WriteElementString("appv", "AppId", null, AppId); }
            if (RunAs != null) { xW.WriteElementString("appv", "RunAs", null, RunAs); }

            xW.WriteEndElement();

            return retval;
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginBrowserContextMenuLocationItem {
        
        private string targetField;
        
        private uint contextsField;
        
        private bool contextsFieldSpecified;
        
        private uint flagsField;
        
        private bool flagsFieldSpecified;
        
        private bool registerField;

        public string UnknownStuff;

        public CT_BrowserPluginBrowserContextMenuLocationItem() {
            this.registerField = true;
        }
        
        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        public uint Contexts {
            get {
                return this.contextsField;
            }
            set {
                this.contextsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextsSpecified {
            get {
                return this.contextsFieldSpecified;
            }
            set {
                this.contextsFieldSpecified = value;
            }
        }
        
        public uint Flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlagsSpecified {
            get {
                return this.flagsFieldSpecified;
            }
            set {
                this.flagsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Register {
            get {
                return this.registerField;
            }
            set {
                this.registerField = value;
            }
        }
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "X86":
                                case "X64":
                                    if (!xR.HasAttributes) { break; }
                                    try
                                    {
                                        switch (xR.GetAttribute("Register").ToUpper())
                                        {
                                            case "TRUE":
                                            case "1":
                                                Register = true;
                                                break;
                                            case "FALSE":
                                            case "0":
                                                Register = false;
                                                break;
                                        }
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;

                                case "TARGET":
                                    try { Target = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "CONTEXTS":
                                    try
                                    {
                                        Contexts = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        ContextsSpecified = true;
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "FLAGS":
                                    try
                                    {
                                        Flags = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        FlagsSpecified = true;
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                default:
                                    string unknownElement = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                    Added_Package.ManifestDebugToLog(1, "CT_BrowserPluginBrowserContextMenuLocationItem:ReadXml: Unknown element=" + unknownElement);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserContextMenu/Location/XItem extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW, string parent)
        {
            bool ret = true;

            xW.WriteStartElement("appv", parent, null);

            xW.WriteAttributeString("Register", this.Register.ToString().ToLower());
            if (this.Target != null) { xW.WriteElementString("appv", "Target", null, this.Target); }
            if (this.ContextsSpecified) { xW.WriteElementString("appv", "Contexts", null, this.Contexts.ToString()); }
            if (this.FlagsSpecified) { xW.WriteElementString("appv", "Flags", null, this.Flags.ToString()); }

            xW.WriteEndElement();

            return ret;
        }
    }
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginBrowserContextMenuLocation {
        
        private CT_BrowserPluginBrowserContextMenuLocationItem x86Field;

        private CT_BrowserPluginBrowserContextMenuLocationItem x64Field;

        public string UnknownStuff;

        public CT_BrowserPluginBrowserContextMenuLocationItem x86 {
            get {
                return this.x86Field;
            }
            set {
                this.x86Field = value;
            }
        }

        public CT_BrowserPluginBrowserContextMenuLocationItem x64 {
            get {
                return this.x64Field;
            }
            set {
                this.x64Field = value;
            }
        }
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "LOCATION":  // outer element - ignore
                                    break;

                                case "X86":
                                    try
                                    {
                                        x86 = new CT_BrowserPluginBrowserContextMenuLocationItem();
                                        if (!x86.ReadXml(xR.ReadSubtree())) retval = false;
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "X64":
                                    try
                                    {
                                        x64 = new CT_BrowserPluginBrowserContextMenuLocationItem();
                                        if (!x64.ReadXml(xR.ReadSubtree())) retval = false;
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                default:
                                    string unknownElement = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserContextMenu/Location extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                    Added_Package.ManifestDebugToLog(1, "CT_BrowserPluginBrowserContextMenuLocation:ReadXml: Unknown element=" + unknownElement);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserContextMenu/Location extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "Location", null);

            if (this.x86 != null && !this.x86.WriteXml(xW, "x86")) { retval = false; }
            if (this.x64 != null && !this.x64.WriteXml(xW, "x64")) { retval = false; }

            xW.WriteEndElement();

            return retval;
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_BrowserPluginBrowserContextMenu {
        
        private string idField;

        private CT_BrowserPluginBrowserContextMenuLocation locationField;

        public string UnknownStuff;

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public CT_BrowserPluginBrowserContextMenuLocation Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retval = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "BROWSERCONTEXTMENU":  // outer element - ignore
                                    break;

                                case "ID":
                                    try { Id = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name); }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                case "LOCATION":
                                    try
                                    {
                                        Location = new CT_BrowserPluginBrowserContextMenuLocation();
                                        if (!Location.ReadXml(xR.ReadSubtree())) retval = false;
                                    }
                                    catch (System.Exception ex) { RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserContextMenu extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing); retval = false; }
                                    break;
                                default:
                                    string unknownElement = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserContextMenu extension: " + unknownElement, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParseUnknownElement);
                                    Added_Package.ManifestDebugToLog(1, "CT_BrowserPluginBrowserContextMenu:ReadXml: Unknown element=" + unknownElement);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute: break;
                        case System.Xml.XmlNodeType.Whitespace: break;
                        case System.Xml.XmlNodeType.EndElement: break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading sub-element of BrowserPlugin/Registration/BrowserContextMenu extension: " + ex.Message, (int)RepackageAppV.RepackageAppv.EventIDs.AppvManifestParsing);
                retval = false;
            }

            return retval;
        }
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "BrowserContextMenu", null);

            if (this.Id != null) { xW.WriteElementString("appv", "Id", null, this.Id); }
            if (this.Location != null && !this.Location.WriteXml(xW)) { retval = false; }

            xW.WriteEndElement();

            return retval;
        }
    }
}
