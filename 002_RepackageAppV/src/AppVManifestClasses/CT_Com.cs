namespace AppVManifestClasses {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_Com {
        
        private CT_ComArchSpecific x86Field;
        
        private CT_ComArchSpecific x64Field;
        
        private CT_ComProgIds progIdsField;
        
        private CT_TypeLibraries typeLibrariesField;
        
        private CT_AppIds appIdsField;

        private string applicationIdField;
        
        private string UnknownStuff;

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
        public System.Windows.Visibility GetVisibilityX86
        {
            get
            {
                if (this.x86Field != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public System.Windows.Visibility GetVisibilityX64
        {
            get
            {
                if (this.x64Field != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public System.Windows.Visibility GetVisibilityProgIds
        {
            get
            {
                if (this.progIdsField != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public System.Windows.Visibility GetVisibilityTypeLibraries
        {
            get
            {
                if (this.typeLibrariesField != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public System.Windows.Visibility GetVisibilityAppIds
        {
            get
            {
                if (this.appIdsField != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        public bool HasX86
        {
            get { return (this.x86 != null); }

        }
        public bool HasX64
        {
            get { return (this.x64 != null); }

        }
        public bool HasProgIds
        {
            get { return (this.ProgIds != null); }

        }
        public bool HasTypeLibraries
        {
            get { return (this.TypeLibraries != null); }

        }
        public bool HasAppIds
        {
            get { return (this.AppIds != null); }

        }

        public string UniqueIdentiyingString { get; set; }

        public string GetX86ToolTip
        {
            get
            {
                string instr = "    COM X86:\n";

                try {
                    if (x86 != null)
                    {
                        if (x86.Class != null)
                        {
                            instr += GetComClassToolTip(x86.Class);
                        }
                        if (x86.Interfaces != null && x86.Interfaces.Interface != null)
                        {
                            instr += "        Interfaces:\n";
                            foreach (CT_Interface iF in x86.Interfaces.Interface)
                            {
                                instr += GetComInterfaceToolTip(iF);
                            }
                        }
                    }
                }
                catch  {  }

                return instr;
            }
        }

        public string GetX64ToolTip
        {
            get
            {
                string instr = "    COM X64:\n";

                try
                {
                    if (x64 != null)
                    {
                        if (x64.Class != null)
                        {
                            instr += GetComClassToolTip(x64.Class);
                        }
                        if (x64.Interfaces != null && x64.Interfaces.Interface != null)
                        {
                            instr += "        Interfaces:\n";
                            foreach (CT_Interface iF in x64.Interfaces.Interface)
                            {
                                instr += GetComInterfaceToolTip(iF);
                            }
                        }
                    }
                }
                catch (System.Exception ee)
                {
                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-1) exception: " + ee.Message, 1);
                }

                return instr;
            }
        }

        private string GetComClassToolTip(CT_ComClass Class)
        {
            string instr = "";

            try {
                instr += "        Class:\n";
                if (Class.ClassId != null) { instr += "            ClassId=" + Class.ClassId + "\n"; }
                if (Class.AppId != null)
                {
                    instr += "            AppId=" + Class.AppId + "\n";
                }
                if (Class.ActiveXControlSpecified)
                {
                    instr += "            ActiveXControl=" + Class.ActiveXControl.ToString() + "\n";
                }
                if (Class.ApplicationName != null && Class.ApplicationName.Value != null)
                {
                    instr += "            ApplicationName=" + Class.ApplicationName.Value + "\n";
                }
                if (Class.AutoConvertTo != null)
                {
                    instr += "            AutoConvertTo=" + Class.AutoConvertTo + "\n";
                }
                if (Class.AutoTreatAs != null)
                {
                    instr += "            AutoTreatAs=" + Class.AutoTreatAs + "\n";
                }
                if (Class.Conversion != null)
                {
                    instr += "            Conversion ";
                    if (Class.Conversion.Readable != null) { instr += " Readable=" + Class.Conversion.Readable; }
                    if (Class.Conversion.ReadWritable != null) { instr += " ReadWritable=" + Class.Conversion.ReadWritable; }
                    instr += "\n";
                }
                if (Class.DataFormat != null)
                {
                    instr += "            DataFormat ";
                    if (Class.DataFormat.Default != null) { instr += " Default=" + Class.DataFormat.Default; }
                    if (Class.DataFormat.Formats != null && Class.DataFormat.Formats.Format != null) {
                        instr += " [" + Class.DataFormat.Formats.Format.Length.ToString() + " Formats were specified]";
                    }
                    instr += "\n";

                }
                if (Class.DefaultExtension != null)
                {
                    instr += "            DefaultExtension=" + Class.DefaultExtension + "\n";
                }
                if (Class.DefaultIcon != null)
                {
                    instr += "            DefaultIcon=" + Class.DefaultIcon + "\n";
                }
                if (Class.DisableLowIlProcessIsolationSpecified)
                {
                    instr += "            DisableLowIlProcessIsolation=" + Class.DisableLowIlProcessIsolation.ToString() + "\n";
                }
                if (Class.DisplayName != null) { if (Class.EnableFullPage != null && Class.EnableFullPage.Extension != null) {
                        instr += "            EnableFullPage [" + Class.EnableFullPage.Extension.Length.ToString() + " Extensions were specified]\n";
                    } }
                if (Class.ImplementedCategories != null)
                {
                    if (Class.ImplementedCategories.Category != null)
                    {
                        instr += "            ImplementedCategories [" + Class.ImplementedCategories.Category.Length.ToString() + " Categories were specified]\n";
                    }
                }
                if (Class.InprocHandler != null)
                {
                    instr += "            InprocHandler=" + Class.InprocHandler + "\n";
                }
                if (Class.InprocServer != null)
                {
                    instr += "            InprocServer:\n";
                    if (Class.InprocServer.Class != null)
                    {
                        instr += "                Class=" + Class.InprocServer.Class + "\n";
                    }
                    if (Class.InprocServer.Assembly != null)
                    {
                        instr += "                Assembly=" + Class.InprocServer.Assembly + "\n";
                    }
                    if (Class.InprocServer.Library != null)
                    {
                        instr += "                Library=" + Class.InprocServer.Library + "\n";
                    }
                    if (Class.InprocServer.RuntimeVersion != null)
                    {
                        instr += "                RuntimeVersion=" + Class.InprocServer.RuntimeVersion + "\n";
                    }
                    if (Class.InprocServer.ThreadingModel != null)
                    {
                        instr += "                ThreadingModel=" + Class.InprocServer.ThreadingModel + "\n";
                    }

                }
                if (Class.InsertableObjectSpecified)
                {
                    instr += "            InsertableObject=" + Class.InsertableObject.ToString() + "\n";
                }
                if (Class.Instance != null)
                {
                    instr += "            Instance:\n";
                    if (Class.Instance.ClassId != null)
                    {
                        instr += "                ClassId=" + Class.Instance.ClassId + "\n";
                    }
                    if (Class.Instance.InitPropertyBag != null && Class.Instance.InitPropertyBag.Url != null)
                    {
                        instr += "                InitPropertyBag URL=" + Class.Instance.InitPropertyBag.Url + "\n";
                    }
                }
                if (Class.Interfaces != null) { if (Class.Interfaces.Interface != null)
                    {
                        instr += "            Interfaces [" + Class.Interfaces.Interface.Length.ToString() + " Interfaces were specified]\n";
                    }
                }
                if (Class.IPersistStorageType != null)
                {
                    instr += "            IPersistStorageType=" + Class.IPersistStorageType + "\n";
                }
                if (Class.LocalServer != null)
                {
                    instr += "            LocalServer:\n";
                    if (Class.LocalServer.CommandLine != null)
                    {
                        instr += "                CommandLine=" + Class.LocalServer.CommandLine + "\n";
                    }
                    if (Class.LocalServer.ServerExecutable != null)
                    {
                        instr += "                ServerExecutable=" + Class.LocalServer.ServerExecutable + "\n";
                    }

                }
                if (Class.MainPartContentType != null)
                {
                    instr += "            MainPartContentType=" + Class.MainPartContentType + "\n";
                }
                if (Class.MiscStatus != null)
                {
                    instr += "            MiscStatus ";
                    if (Class.MiscStatus.Default != null) { instr += "Default=" + Class.MiscStatus.Default; }
                    instr += "\n";
                    if (Class.MiscStatus.AspectList != null) { if (Class.MiscStatus.AspectList.Aspect != null) {
                            instr += "            AspectList [" + Class.MiscStatus.AspectList.Aspect.Length.ToString() + " Aspects were specified]\n";
                        } }
                }
                if (Class.Name != null) { if (Class.Name.Value != null) {
                        instr += "            Name=" + Class.Name.Value + "\n"; } }
                if (Class.ProgId != null)
                {
                    instr += "            ProgId=" + Class.ProgId + "\n";
                }
                if (Class.ShortDisplayName != null)
                {
                    if (Class.ShortDisplayName.Value != null) {
                        instr += "            ShortDisplayName=" + Class.ShortDisplayName.Value + "\n";
                    }
                }
                if (Class.ToolboxBitmap32 != null)
                {
                    instr += "            ToolboxBitmap32=" + Class.ToolboxBitmap32 + "\n";
                }
                if (Class.TreatAs != null)
                {
                    instr += "            TreatAs=" + Class.TreatAs + "\n";
                }
                if (Class.TypeLibraryId != null)
                {
                    instr += "            TypeLibraryId=" + Class.TypeLibraryId + "\n";
                }
                if (Class.Verbs != null) { if (Class.Verbs.Verb != null) {
                        instr += "            Verbs [" + Class.Verbs.Verb.Length.ToString() + " Verbs were specified]\n";
                    } }
                if (Class.Version != null)
                {
                    instr += "            Version=" + Class.Version + "\n";
                }
                if (Class.VersionIndependentProgId != null)
                {
                    instr += "            VersionIndependentProgId=" + Class.VersionIndependentProgId + "\n";
                }

            }
            catch (System.Exception ee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-2) exception: " + ee.Message, 1);
            }

            return instr;
        }

        private string GetComInterfaceToolTip(CT_Interface intf)
        {
            string instr = "";

            try
            {
                    instr += "            Interface:\n";
                    if (intf.BaseInterface != null) { instr += "                BaseInterface=" + intf.BaseInterface + "\n"; }
                    if (intf.Description != null) { if (intf.Description.Value != null) {
                        instr += "                Description=" + intf.Description.Value + "\n"; } }
                    if (intf.InterfaceId != null) { instr += "                InterfaceId=" + intf.InterfaceId + "\n"; }
                    if (intf.NumMethodsSpecified) { instr += "                NumMethods=" + intf.NumMethods.ToString() + "\n"; }
                    if (intf.ProxyStubClassId != null) { instr += "                ProxyStubClassId=" + intf.ProxyStubClassId + "\n"; }
                    if (intf.TypeLibrary != null)
                    {
                        instr += "                TypeLibrary";
                        if (intf.TypeLibrary.TypeLibraryId != null) { instr += " TypeLibraryId=" + intf.TypeLibrary.TypeLibraryId; }
                        if (intf.TypeLibrary.VersionNumber != null) { instr += " VersionNumber=" + intf.TypeLibrary.VersionNumber; }
                        instr += "\n";
                    }
            }
            catch (System.Exception ee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-3) exception: " + ee.Message, 1);
            }

            return instr;
        }

        public string GetProgIdsToolTip
        {
            get
            {
                string instr = "    ProgIds:\n";

                try
                {
                    if (ProgIds != null)
                    {
                        if (ProgIds.ProgId != null) {
                            foreach (CT_ComProgId prog in ProgIds.ProgId)
                            {
                                instr += "        ProgID:\n";
                                if (prog.Name != null) { instr += "            Name=" + prog.Name + "\n"; }
                                if (prog.Description != null) {
                                    if (prog.Description.Value != null) {
                                        instr += "            Description=" + prog.Description.Value + "\n"; }
                                }
                                if (prog.ClassId != null) { instr += "            ClassId=" + prog.ClassId + "\n"; }
                                if (prog.CurrentVersionProgId != null) { instr += "            CurrentVersionProgId=" + prog.CurrentVersionProgId + "\n"; }
                                if (prog.InsertableObjectSpecified )
                                {
                                    instr += "            InsertableObject=" + prog.InsertableObject.ToString() + "\n";
                                }
                                if (prog.StdFileEditingProtocol != null) {
                                    instr += "            StdFileEditingProtocol:\n";
                                    if (prog.StdFileEditingProtocol.Server != null) { instr += "                Server=" + prog.StdFileEditingProtocol.Server + "\n"; }
                                    if (prog.StdFileEditingProtocol.Verbs != null) {
                                        if (prog.StdFileEditingProtocol.Verbs.Verb != null)
                                        {
                                            instr += "                Verbs:\n";
                                            foreach (CT_Verb v in prog.StdFileEditingProtocol.Verbs.Verb)
                                            {
                                                instr += "                    Verb:";
                                                if (v.Index != null) {instr += " Index=" + v.Index;}
                                                if (v.Value != null) {
                                                    if (v.Value.Value != null) {
                                                        instr += " Value=" + v.Value.Value; }
                                                }
                                                instr += "\n";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (System.Exception ee)
                {
                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-4) exception: " + ee.Message, 1);
                }

                return instr;
            }
        }

        public string GetTypeLibrariesToolTip
        {
            get
            {
                string instr = "    TypeLibraries:\n";

                try
                {
                    if (TypeLibraries != null)
                    {
                        if (TypeLibraries.TypeLibrary != null) {
                            foreach (CT_TypeLibrary typeLib in TypeLibraries.TypeLibrary)
                            {
                                instr += "        TypeLibrary:\n";
                                if (typeLib.TypeLibraryId != null) { instr += "            TypeLibraryId=" + typeLib.TypeLibraryId + "\n"; }
                                if (typeLib.Versions != null) {
                                    if (typeLib.Versions.Version != null) {
                                        instr += "            Versions:\n";
                                        foreach (CT_TypeLibraryVersion ver in typeLib.Versions.Version)
                                        {
                                            if (ver.Name != null) { instr += "                Name=" + ver.Name + "\n"; }
                                            if (ver.Flags != null)
                                            {
                                                instr += "                Flags=" + ver.Flags + "\n";
                                            }
                                            if (ver.HelpDirectory != null) { instr += "                HelpDirectory=" + ver.HelpDirectory + "\n"; }
                                            if (ver.Libraries != null) {
                                                if (ver.Libraries.Library != null) {
                                                    instr += "                Libraries:\n";
                                                    foreach (CT_TypeLibraryVersionListEntry lib in ver.Libraries.Library)
                                                    {
                                                        instr += "                    Library:\n";
                                                        if (lib.Index != null)
                                                        {
                                                            instr += "                        Index=" + lib.Index + "\n";
                                                        }
                                                        if (lib.Win32 != null) { instr += "                        Win32=" + lib.Win32 + "\n"; }
                                                        if (lib.Win64 != null) { instr += "                        Win64=" + lib.Win64 + "\n"; }
                                                    }
                                                }
                                            }
                                            if (ver.VersionNumber != null) { instr += "                VersionNumber=" + ver.VersionNumber + "\n"; }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (System.Exception ee)
                {
                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-5) exception: " + ee.Message, 1);
                }

                return instr;
            }
        }

        public string GetAppIdsToolTip
        {
            get
            {
                string instr = "    AppIDs:\n";

                try
                {
                    if (AppIds != null)
                    {
                        if (AppIds.AppId != null) {
                            foreach (CT_AppId id in AppIds.AppId)
                            {
                                instr += "        AppId:\n";
                                if (id.AppId != null) { instr += "            AppId=" + id.AppId + "\n"; }
                                if (id.Name != null) { instr += "            Name=" + id.Name + "\n"; }
                                if (id.RunAs != null) { instr += "            RunAs=" + id.RunAs + "\n"; }
                            }
                        }
                    }

                }
                catch (System.Exception ee)
                {
                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "Analyzer (COM-6) exception: " + ee.Message, 1);
                }

                return instr;
            }
        }

        public CT_ComArchSpecific x86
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
        
        public CT_ComArchSpecific x64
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
        
        public CT_ComProgIds ProgIds {
            get {
                return this.progIdsField;
            }
            set {
                this.progIdsField = value;
            }
        }
        
        public CT_TypeLibraries TypeLibraries {
            get {
                return this.typeLibrariesField;
            }
            set {
                this.typeLibrariesField = value;
            }
        }
        
        public CT_AppIds AppIds {
            get {
                return this.appIdsField;
            }
            set {
                this.appIdsField = value;
            }
        }

        public string ApplicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }


        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool result = true;

            try
            {
                UIEditing_IsEnabled = true;
                UniqueIdentiyingString = System.Guid.NewGuid().ToString();

                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXTENSION":
                                    break;
                                case "COM":
                                    break;
                                case "X86":
                                    try
                                    {
                                        this.x86 = new CT_ComArchSpecific();
                                        if (this.x86.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading X86 element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "X64":
                                    try
                                    {
                                        this.x64 = new CT_ComArchSpecific();
                                        if (this.x64.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading X64 element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "PROGIDS":
                                    try
                                    {
                                        this.ProgIds = new CT_ComProgIds();
                                        if (this.ProgIds.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ProgIDs element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "TYPELIBRARIES":
                                    try
                                    {
                                        this.TypeLibraries = new CT_TypeLibraries();
                                        if (this.TypeLibraries.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading TypeLibraries element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "APPIDS":
                                    try
                                    {
                                        this.AppIds = new CT_AppIds();
                                        if (this.AppIds.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading AppIDs element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "APPLICATIONID":
                                    try
                                    {
                                        this.ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ApplicationID element of COM extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                default:
                                    string instr = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of COM extension: " + instr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_Com:ReadXml: Unknown element=" + instr);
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
                            result = false;
                            break;
                    }
                }
            }
            catch (System.Exception ee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "AppVManifest Parsing: Exception COM extension: " + ee.Message, 1001);
                result = false;
            }

            return result;
        }

        public bool WriteXml(System.Xml.XmlWriter xW, bool ImplementedCategoriesNeedsXmlnsAttribute)
        {
            bool result = true;

            xW.WriteStartElement("appv", "COM", null);
 
            if (this.x86 != null)
            {
                if (!this.x86.WriteXml(xW, "x86" , ImplementedCategoriesNeedsXmlnsAttribute))
                {
                    result = false;
                }
            }
            if (this.x64 != null)
            {
                if (!this.x64.WriteXml(xW, "x64", ImplementedCategoriesNeedsXmlnsAttribute))
                {
                    result = false;
                }
            }
            if (this.ProgIds != null)
            {
                if (!this.ProgIds.WriteXml(xW))
                {
                    result = false;
                }
            }
            if (this.TypeLibraries != null)
            {
                if (!this.TypeLibraries.WriteXml(xW))
                {
                    result = false;
                }
            }
            if (this.AppIds != null)
            {
                if (!this.AppIds.WriteXml(xW))
                {
                    result = false;
                }
            }
            if (this.ApplicationId != null)
            {
                xW.WriteElementString("appv", "ApplicationId", null, this.ApplicationId);
            }

            xW.WriteEndElement(); // COM

            return result;
        }

    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ComArchSpecific {
        
        private CT_ComClass classField;
        
        private CT_Interfaces interfacesField;

        private string UnknownStuff;

        public System.Windows.Visibility GetVisibilityClass
        {
            get
            {
                if (this.classField != null)
                {
                    if (this.classField.ClassId != null && this.classField.ClassId.Length > 0)
                    {
                        return System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        return System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public System.Windows.Visibility GetVisibilityInterfaces
        {
            get
            {
                if (this.interfacesField != null)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public string GetInterfacesCount
        {
            get
            {
                string instr = "Count=";

                if (this.interfacesField != null) {
                    if (this.interfacesField.Interface != null)
                    {
                        return instr + this.interfacesField.Interface.Length.ToString();
                    }
                    else
                    {
                        return instr + "0";
                    }
                }
                else
                {
                    return instr + "0";
                }
            }
        }

        public CT_ComClass Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        public CT_Interfaces Interfaces {
            get {
                return this.interfacesField;
            }
            set {
                this.interfacesField = value;
            }
        }


        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool result = true;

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
                                    break;
                                case "X64":
                                    break;
                                case "CLASS":
                                    try
                                    {
                                        this.Class = new CT_ComClass();
                                        if (this.Class.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Class sub-element of COM/x* extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                case "INTERFACES":
                                    try
                                    {
                                        this.Interfaces = new CT_Interfaces();
                                        if (this.Interfaces.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Interfaces sub-element of COM/x* extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                default:
                                    string instr = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of COM/x* extension: " + instr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ComArchSpecific:ReadXml: Unknown element=" + instr);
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
                            result = false;
                            break;
                    }
                }
            }
            catch (System.Exception ee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "AppVManifest Parsing: Exception COM/x* extension: " + ee.Message, 1001);
                result = false;
            }

            return result;
        }

        public bool WriteXml(System.Xml.XmlWriter xW, string specific, bool ImplementedCategoriesNeedsXmlnsAttribute)
        {
            bool result = true;

            xW.WriteStartElement("appv", specific, null);

            if (this.Class != null)
            {
                if (!this.Class.WriteXml(xW, ImplementedCategoriesNeedsXmlnsAttribute))
                {
                    result = false;
                }
            }
            if (this.Interfaces != null)
            {
                if (!this.Interfaces.WriteXml(xW))
                {
                    result = false;
                }
            }
            xW.WriteEndElement(); // x86, x64 etc.

            return result;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ComProgIds {
        
        private CT_ComProgId[] progIdField;

        public string UnknownStuff;

        public string GetExpanderHeaderWithCount
        {
            get
            {
                string instr = "ProgIDs Count =";
                if (this.progIdField != null)
                {
                    instr += this.progIdField.Length.ToString();
                }
                else
                {
                    instr += "0";
                }
                return instr;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ProgId")]
        public CT_ComProgId[] ProgId {
            get {
                return this.progIdField;
            }
            set {
                this.progIdField = value;
            }
        }


        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool result = true;

            try {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "PROGIDS":
                                    break;
                                case "PROGID":
                                    try
                                    {
                                        CT_ComProgId instance = new CT_ComProgId();
                                        if (instance.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            result = false;
                                        }
                                        else
                                        {
                                            int newLength = 1;
                                            if (this.ProgId != null)
                                            {
                                                newLength = this.ProgId.Length + 1;
                                            }
                                            CT_ComProgId[] orig = new CT_ComProgId[newLength];
                                            int i = 0;
                                            if (this.ProgId != null)
                                            {
                                                for (int ii = 0; ii < this.ProgId.Length; ii++)
                                                {
                                                    orig[i++] = this.ProgId[ii];
                                                }
                                            }
                                            orig[i] = instance;
                                            this.ProgId = orig;
                                        }

                                    }
                                    catch (System.Exception ee)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ProgIDs extension: " + ee.Message, 1001);
                                        result = false;
                                    }
                                    break;
                                default:
                                    string instr = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of COM/ProgIDs extension: " + instr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ComProgIds:ReadXml: Unknown element=" + instr);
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
                            result = false;
                            break;
                    }
                }
            }
            catch (System.Exception ee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(System.Diagnostics.EventLogEntryType.Error, "AppVManifest Parsing: Exception reading COM/ProgIDs extension: " + ee.Message, 1001);
                result = false;
            }

            return result;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool result = true;

            xW.WriteStartElement("appv", "ProgIds", null);

            if (this.ProgId != null)
            {
                foreach (CT_ComProgId instance in this.ProgId)
                {
                    if (!instance.WriteXml(xW))
                    {
                        result = false;
                    }
                }
            }

            xW.WriteEndElement(); // ProgIds

            return result;
        }
    }
}
