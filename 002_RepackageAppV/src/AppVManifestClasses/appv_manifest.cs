using System;

namespace AppVManifestClasses {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class Applications {
        private CT_Application[] applicationField;
        public String UnknownStuff;
        public String ExtraAttributeName;
        public String ExtraAttributeValue;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Application")]
        public CT_Application[] Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }

#region XmlMethod
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ReturnValue = true;
            try {
                // loop thru all nodes
                while (xR.Read()) {
                    // process the nodes at this depth
                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "APPLICATIONS":
                                    // get the attribute (if any)
                                    if (xR.HasAttributes) {
                                        // Main one is xmlns
                                        try {
                                            String AttrXmlns = xR.GetAttribute("xmlns");
                                            if (null != AttrXmlns) {
                                                this.ExtraAttributeName = "xmlns";
                                                this.ExtraAttributeValue = AttrXmlns;
                                            }
                                        } catch { }
                                    }
                                    break;
                                case "APPLICATION":
                                    try {
                                        CT_Application CTAppTemp = new CT_Application();
                                        // get the attribute (if any)
                                        if (xR.HasAttributes) {
                                            // Id (UniqueIdentifier)
                                            try {
                                                CTAppTemp.Id = xR.GetAttribute("Id");
                                            } catch (Exception exc) {
                                                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Id attribute of Applications/Application element: " + exc.Message, 1002);
                                                ReturnValue = false;
                                            }
                                            // Origin (ST_ApplicationOrigin)
                                            try {
                                                String AttCOrigin = xR.GetAttribute("Origin");
                                                if (null != AttCOrigin) {
                                                    switch (AttCOrigin.ToUpper()) {
                                                        case "APPLICATION":
                                                            CTAppTemp.Origin = AppVManifestClasses.ST_ApplicationOrigin.Application;
                                                            CTAppTemp.Origin_HasValue = true;
                                                            break;
                                                        case "USER":
                                                            CTAppTemp.Origin = AppVManifestClasses.ST_ApplicationOrigin.User;
                                                            CTAppTemp.Origin_HasValue = true;
                                                            break;
                                                        default:
                                                            ReturnValue = false;
                                                            break;
                                                    }
                                                }
                                            } catch (Exception exc) {
                                                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Origin attribute of Applications/Application element: " + exc.Message, 1002);
                                                ReturnValue = false;
                                            }
                                            // TargetInPackage (xs:boolean)
                                            try {
                                                String AttTargetInPackage = xR.GetAttribute("TargetInPackage");
                                                if (null != AttTargetInPackage) {
                                                    CTAppTemp.TargetInPackage = System.Convert.ToBoolean(AttTargetInPackage);
                                                    CTAppTemp.TargetInPackage_HasValue = true;
                                                }
                                            } catch (Exception exc) {
                                                RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading TargetInPackage attribute of Applications/Application element: " + exc.Message, 1002);
                                                ReturnValue = false;
                                            }
                                        }
                                        // and sub-items that make up the MAIN app
                                        if (CTAppTemp.ReadXml(xR.ReadSubtree())) {
                                            // Add CT_Application to list
                                            this.AddToList(CTAppTemp);
                                        } else {
                                            ReturnValue = false;
                                        }
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Applications//Application element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                default:
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ReturnValue = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of Applications//Application element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "Applications:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            // ignore Attributes read at the Element level
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // ignore blank stuff
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // ignore blank stuff
                            break;
                        default:
                            // something weird
                            ReturnValue = false;
                            break;
                    }
                }
            } catch (Exception exc) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Applications element: " + exc.Message, 1001);
                ReturnValue = false;
            }
            return ReturnValue;
        }   //ReadXml
        public void AddToList(AppVManifestClasses.CT_Application ApplicationNew)
        {
            int ArryCnt;
            int ArryUB = -1;
            // verify we have data
            if (null != this.Application) {
                ArryUB = this.Application.GetUpperBound(0);
            }
            ArryCnt = ArryUB + 1;
            AppVManifestClasses.CT_Application[] tempArry = new AppVManifestClasses.CT_Application[ArryCnt + 1];	// +1 our new entry
            int iNew = 0;
            for (int i = 0; i < ArryCnt; i++) {
                tempArry[iNew++] = this.Application[i];
            }
            tempArry[iNew++] = ApplicationNew;
            this.Application = tempArry;
        }   //AddToList
        public void RemoveFromList(AppVManifestClasses.CT_Application ApplicationOld)
        {
            int ArryCnt;
            int ArryUB = 0;
            // verify we have data
            if (null != this.Application) {
                ArryUB = this.Application.GetUpperBound(0);
            }
            ArryCnt = ArryUB + 1;
            if (1 >= ArryCnt) {
                this.Application = null;
                return;
            }
            AppVManifestClasses.CT_Application[] tempArry = new AppVManifestClasses.CT_Application[ArryCnt - 1];    // -1 for less old one removed
            int iNew = 0;
            for (int i = 0; i < ArryCnt; i++) {
                if (!this.Application[i].Id.Equals(ApplicationOld.Id)) {
                    tempArry[iNew] = this.Application[i];
                    iNew++;
                }
            }
            this.Application = tempArry;
        }   //RemoveFromList
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ReturnValue = true;
            // set xmlns default if needed
            if (null == this.ExtraAttributeName) {
                this.ExtraAttributeName = "xmlns";
            }
            if (null != this.ExtraAttributeName)
                xW.WriteStartElement("", "Applications", Added_Package.namespacevalappv);
            else
                xW.WriteStartElement("Applications");
            if (null != this.ExtraAttributeName && null != this.ExtraAttributeValue) {
                xW.WriteAttributeString(this.ExtraAttributeName, this.ExtraAttributeValue);
            }
            if (null != this.Application) {
                foreach (CT_Application application in this.Application) {
                    if (!application.WriteXml(xW))
                        ReturnValue = false;
                }
            }
            xW.WriteEndElement();
            return ReturnValue;
        }   //WriteXml
#endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class Extensions {
        private CT_Extension[] extensionField;
        public String UnknownStuff = null;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public CT_Extension[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

#region XmlMethod
        public System.Collections.Generic.List<CT_Extension> ExtensionList = new System.Collections.Generic.List<CT_Extension>();
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ReturnValue = true;
            try {
                // loop thru all nodes
                while (xR.Read()) {
                    // process the nodes at this depth
                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "EXTENSIONS":
                                    break;
                                case "EXTENSION":
                                    try {
                                        CT_Extension CTExtTemp = new CT_Extension();
                                        // get the attribute (if any)
                                        if (xR.HasAttributes) {
                                            // Category (ExtensionCategory)
                                            try {
                                                String AttCategory = xR.GetAttribute("Category");
                                                if (null != AttCategory) {
                                                    switch (AttCategory.ToUpper()) {
                                                        case "APPV.SHORTCUT":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVShortcut;
                                                            break;
                                                        case "APPV.FILETYPEASSOCIATION":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVFileTypeAssociation;
                                                            break;
                                                        case "APPV.URLPROTOCOL":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVURLProtocol;
                                                            break;
                                                        case "APPV.SOFTWARECLIENT":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVSoftwareClient;
                                                            break;
                                                        case "APPV.APPLICATIONCAPABILITIES":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVApplicationCapabilities;
                                                            break;
                                                        case "APPV.APPPATH":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVAppPath;
                                                            break;
                                                        case "APPV.COM":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVCOM;
                                                            break;
                                                        case "APPV.FONTS":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVFonts;
                                                            break;
                                                        case "APPV.OBJECTS":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVObjects;
                                                            break;
                                                        case "APPV.SERVICE":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVService;
                                                            break;
                                                        case "APPV.ENVIRONMENTVARIABLES":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVEnvironmentVariables;
                                                            break;
                                                        case "APPV.SXSASSEMBLY":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVSxSAssembly;
                                                            break;
                                                        case "APPV.SHELLEXTENSION":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVShellExtension;
                                                            break;
                                                        case "APPV.BROWSERPLUGIN":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVBrowserPlugin;
                                                            break;
                                                        case "APPV.ACTIVEX":
                                                            CTExtTemp.Category = AppVManifestClasses.ST_ExtensionCategory.AppVActiveX;
                                                            break;
                                                        default:
                                                            String NodeName = xR.Name;
                                                            this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                                            ReturnValue = false;
                                                            Added_Package.ManifestDebugToLog(1, "CT_Extension:ReadXml: Unknown attribute value=" + NodeName);
                                                            break;
                                                    }
                                                }
                                            } catch { }
                                        }
                                        // and sub-items that make up the MAIN extension
                                        if (CTExtTemp.ReadXml(xR.ReadSubtree())) {
                                            // Add CT_Apps to list
                                            this.ExtensionList.Add(CTExtTemp);
                                        } else {
                                            ReturnValue = false;
                                        }
                                    } catch {
                                        ReturnValue = false;
                                    }
                                    break;
                                default:
                                    String Outer = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ReturnValue = false;
                                    Added_Package.ManifestDebugToLog(1, "Extensions:ReadXml: Unknown element=" + Outer);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            // ignore Attributes read at the Element level
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // ignore blank stuff
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // ignore blank stuff
                            break;
                        default:
                            // something weird
                            RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown element in Extensions element: " + xR.Name, 1003);
                            ReturnValue = false;
                            break;
                    }
                }
            } catch (Exception exc) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Extensions element: " + exc.Message, 1001);
                ReturnValue = false;
            }
            return ReturnValue;
        }   //ReadXml
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ReturnValue = true;
            // write my element
            xW.WriteStartElement("appv", "Extensions", null);
            // Write all sub-children In this file in order as defined in xsd, not by required-ness or optionality
            //    Exension
            foreach (CT_Extension extension in this.ExtensionList) {
                extension.WriteXml(xW);
            }
            // end my element
            xW.WriteEndElement();
            return ReturnValue;
        }   //WriteXml
#endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class ExtensionsConfiguration {
        private CT_ExtConf_COM cOMField;
        private CT_ExtConf_VObjects objectsField;
        private CT_ExtConf_SoftwareClients softwareClientsField;
        public String UnknownStuff;

        /// <remarks/>
        public CT_ExtConf_COM COM {
            get {
                return this.cOMField;
            }
            set {
                this.cOMField = value;
            }
        }

        /// <remarks/>
        public CT_ExtConf_VObjects Objects {
            get {
                return this.objectsField;
            }
            set {
                this.objectsField = value;
            }
        }

        /// <remarks/>
        public CT_ExtConf_SoftwareClients SoftwareClients {
            get {
                return this.softwareClientsField;
            }
            set {
                this.softwareClientsField = value;
            }
        }

#region XmlMethod
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ReturnValue = true;
            try {
                // loop thru all nodes
                while (xR.Read()) {
                    // process the nodes at this depth
                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "EXTENSIONSCONFIGURATION":
                                    // nothing
                                    break;
                                case "COM":
                                    try {
                                        this.COM = new CT_ExtConf_COM();
                                        if (!this.COM.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ExtensionsConfiguration element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "OBJECTS":
                                    try {
                                        this.Objects = new CT_ExtConf_VObjects();
                                        if (!this.Objects.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ExtensionsConfiguration element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "SOFTWARECLIENTS":
                                    try {
                                        this.SoftwareClients = new CT_ExtConf_SoftwareClients();
                                        if (!this.SoftwareClients.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ExtensionsConfiguration element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                default:
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ReturnValue = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ExtensionsConfiguration element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "ExtensionsConfiguration:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            // ignore Attributes read at the Element level
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // ignore blank stuff
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // ignore blank stuff
                            break;
                        default:
                            // something weird
                            ReturnValue = false;
                            break;
                    }
                }
            } catch (Exception exc) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ExtensionsConfiguration element: " + exc.Message, 1001);
                ReturnValue = false;
            }
            return ReturnValue;
        }   //ReadXml
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ReturnValue = true;
            // write my element
            xW.WriteStartElement("appv", "ExtensionsConfiguration", null);
            // Write all sub-children In this file in order as defined in xsd, not by required-ness or optionality
            //    COM
            if ((null != this.COM)
            && (this.COM.ModeSpecified)
            && !this.COM.WriteXml(xW))
                ReturnValue = false;
            //    Objects
            if ((null != this.Objects)
            && (this.Objects.EnabledSpecified)
            && !this.Objects.WriteXml(xW))
                ReturnValue = false;
            //    SoftwareClients
            if ( (null != this.SoftwareClients)
            && (this.SoftwareClients.EnabledSpecified)
            && !this.SoftwareClients.WriteXml(xW))
                ReturnValue = false;
            // end my element
            xW.WriteEndElement();
            return ReturnValue;
        }   //WriteXml
#endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class UserScripts {
        private CT_CommandBaseTypeWithRunInVEAndAppID startProcessField;
        private CT_CommandBaseTypeAndAppID exitProcessField;
        private CT_CommandBaseType publishPackageField;
        private CT_CommandBaseTypeWithRunInVE startVirtualEnvironmentField;
        private CT_CommandBaseType terminateVirtualEnvironmentField;
        private CT_CommandBaseType unpublishPackageField;
        public String UnknownStuff;

        /// <remarks/>
        public CT_CommandBaseTypeWithRunInVEAndAppID StartProcess {
            get {
                return this.startProcessField;
            }
            set {
                this.startProcessField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseTypeAndAppID ExitProcess {
            get {
                return this.exitProcessField;
            }
            set {
                this.exitProcessField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType PublishPackage {
            get {
                return this.publishPackageField;
            }
            set {
                this.publishPackageField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseTypeWithRunInVE StartVirtualEnvironment {
            get {
                return this.startVirtualEnvironmentField;
            }
            set {
                this.startVirtualEnvironmentField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType TerminateVirtualEnvironment {
            get {
                return this.terminateVirtualEnvironmentField;
            }
            set {
                this.terminateVirtualEnvironmentField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType UnpublishPackage {
            get {
                return this.unpublishPackageField;
            }
            set {
                this.unpublishPackageField = value;
            }
        }

#region XmlMethod
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ReturnValue = true;
            try {
                // loop thru all nodes
                while (xR.Read()) {
                    // process the nodes at this depth
                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "USERSCRIPTS":
                                    // nothing
                                    break;
                                case "STARTPROCESS":
                                    try {
                                        this.StartProcess = new CT_CommandBaseTypeWithRunInVEAndAppID();
                                        if (!this.StartProcess.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "EXITPROCESS":
                                    try {
                                        this.ExitProcess = new CT_CommandBaseTypeAndAppID();
                                        if (!this.ExitProcess.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "PUBLISHPACKAGE":
                                    try {
                                        this.PublishPackage = new CT_CommandBaseType();
                                        if (!this.PublishPackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "STARTVIRTUALENVIRONMENT":
                                    try {
                                        this.StartVirtualEnvironment = new CT_CommandBaseTypeWithRunInVE();
                                        if (!this.StartVirtualEnvironment.ReadXmlInVE(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "TERMINATEVIRTUALENVIRONMENT":
                                    try {
                                        this.TerminateVirtualEnvironment = new CT_CommandBaseType();
                                        if (!this.TerminateVirtualEnvironment.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "UNPUBLISHPACKAGE":
                                    try {
                                        this.UnpublishPackage = new CT_CommandBaseType();
                                        if (!this.UnpublishPackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of UserScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                default:
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ReturnValue = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of UserScripts element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "UserScripts:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            // ignore Attributes read at the Element level
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // ignore blank stuff
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // ignore blank stuff
                            break;
                        default:
                            // something weird
                            ReturnValue = false;
                            break;
                    }
                }
            } catch (Exception exc) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading UserScripts element: " + exc.Message, 1001);
                ReturnValue = false;
            }
            return ReturnValue;
        }   //ReadXml
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ReturnValue = true;
            // write my element
            xW.WriteStartElement("appv", "UserScripts", null);
            // Write all sub-children In this file in order as defined in xsd, not by required-ness or optionality
            //    StartProcess
            if (null != this.StartProcess && !this.StartProcess.WriteXml(xW, "StartProcess"))
                ReturnValue = false;
            //    ExitProcess
            if (null != this.ExitProcess && !this.ExitProcess.WriteXml(xW, "ExitProcess"))
                ReturnValue = false;
            //    PublishPackage
            if (null != this.PublishPackage && !this.PublishPackage.WriteXml(xW, "PublishPackage"))
                ReturnValue = false;
            //    UnpublishPackage
            if (null != this.UnpublishPackage && !this.UnpublishPackage.WriteXml(xW, "UnpublishPackage"))
                ReturnValue = false;
            //    StartVirtualEnvironment
            if (null != this.StartVirtualEnvironment && !this.StartVirtualEnvironment.WriteXmlWithRunInVE(xW, "StartVirtualEnvironment"))
                ReturnValue = false;
            //    TerminateVirtualEnvironment
            if (null != this.TerminateVirtualEnvironment && !this.TerminateVirtualEnvironment.WriteXml(xW, "TerminateVirtualEnvironment"))
                ReturnValue = false;
            // end my element
            xW.WriteEndElement();
            return ReturnValue;
        }   //WriteXml
#endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class MachineScripts {
        private CT_CommandBaseType publishPackageField;
        private CT_CommandBaseType unpublishPackageField;
        private CT_CommandBaseType addPackageField;
        private CT_CommandBaseType removePackageField;

        /// <remarks/>
        public CT_CommandBaseType PublishPackage {
            get {
                return this.publishPackageField;
            }
            set {
                this.publishPackageField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType UnpublishPackage {
            get {
                return this.unpublishPackageField;
            }
            set {
                this.unpublishPackageField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType AddPackage {
            get {
                return this.addPackageField;
            }
            set {
                this.addPackageField = value;
            }
        }

        /// <remarks/>
        public CT_CommandBaseType RemovePackage {
            get {
                return this.removePackageField;
            }
            set {
                this.removePackageField = value;
            }
        }
        public String UnknownStuff;

#region XmlMethod
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ReturnValue = true;
            try {
                // loop thru all nodes
                while (xR.Read()) {
                    // process the nodes at this depth
                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "MACHINESCRIPTS":
                                    // nothing
                                    break;
                                case "PUBLISHPACKAGE":
                                    try {
                                        this.PublishPackage = new CT_CommandBaseType();
                                        if (!this.PublishPackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of MachineScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "UNPUBLISHPACKAGE":
                                    try {
                                        this.UnpublishPackage = new CT_CommandBaseType();
                                        if (!this.UnpublishPackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of MachineScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "ADDPACKAGE":
                                    try {
                                        this.AddPackage = new CT_CommandBaseType();
                                        if (!this.AddPackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of MachineScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                case "REMOVEPACKAGE":
                                    try {
                                        this.RemovePackage = new CT_CommandBaseType();
                                        if (!this.RemovePackage.ReadXml(xR.ReadSubtree()))
                                            ReturnValue = false;
                                    } catch (Exception exc) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of MachineScripts element: " + exc.Message, 1001);
                                        ReturnValue = false;
                                    }
                                    break;
                                default:
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ReturnValue = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of MachineScripts element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "MachineScripts:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            // ignore Attributes read at the Element level
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // ignore blank stuff
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            // ignore blank stuff
                            break;
                        default:
                            // something weird
                            ReturnValue = false;
                            break;
                    }
                }
            } catch (Exception exc) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading MachineScripts element: " + exc.Message, 1001);
                ReturnValue = false;
            }
            return ReturnValue;
        }   //ReadXml
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ReturnValue = true;
            // write my element
            xW.WriteStartElement("appv", "MachineScripts", null);
            // Write all sub-children In this file in order as defined in xsd, not by required-ness or optionality
            //    AddPackage
            if (null != this.AddPackage && !this.AddPackage.WriteXml(xW, "AddPackage"))
                ReturnValue = false;
            //    RemovePackage
            if (null != this.RemovePackage && !this.RemovePackage.WriteXml(xW, "RemovePackage"))
                ReturnValue = false;
            //    PublishPackage
            if (null != this.PublishPackage && !this.PublishPackage.WriteXml(xW, "PublishPackage"))
                ReturnValue = false;
            //    UnpublishPackage
            if (null != this.UnpublishPackage && !this.UnpublishPackage.WriteXml(xW, "UnpublishPackage"))
                ReturnValue = false;
            // end my element
            xW.WriteEndElement();
            return ReturnValue;
        }   //WriteXml
#endregion
    }
}
