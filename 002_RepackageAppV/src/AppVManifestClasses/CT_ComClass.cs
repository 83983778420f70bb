using System;
using System.Diagnostics;

namespace AppVManifestClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ComClass {
        private string classIdField;

        private CT_RegistryValueStringWithEncoding nameField;

        private string progIdField;

        private string versionIndependentProgIdField;

        private string typeLibraryIdField;

        private string appIdField;

        private string inprocHandlerField;

        private CT_InprocServer inprocServerField;

        private CT_LocalServer localServerField;

        private string autoConvertToField;

        private string autoTreatAsField;

        private CT_RegistryValueStringWithEncoding shortDisplayNameField;

        private CT_RegistryValueStringWithEncoding applicationNameField;

        private bool activeXControlField;

        private bool activeXControlFieldSpecified;

        private CT_ComClassConversion conversionField;

        private CT_ComClassDataFormat dataFormatField;

        private string defaultIconField;

        private ST_BoolOrEmpty insertableObjectField;

        private bool insertableObjectFieldSpecified;

        private CT_ComClassInterfaces interfacesField;

        private CT_ComClassMiscStatus miscStatusField;

        private string toolboxBitmap32Field;

        private string treatAsField;

        private CT_Verbs verbsField;

        private string versionField;

        private string iPersistStorageTypeField;

        private string mainPartContentTypeField;

        private string defaultExtensionField;

        private CT_RegistryValueStringWithEncoding displayNameField;

        private uint disableLowIlProcessIsolationField;

        private bool disableLowIlProcessIsolationFieldSpecified;

        private CT_ComImplementedCategories implementedCategoriesField;

        private CT_ComInstance instanceField;

        private CT_ComEnableFullPage enableFullPageField;
        private string UnknownStuff;


        /// <summary>
        /// Derives a Visibility condition for InprocServer
        /// </summary>
        /// <returns></returns>
        public System.Windows.Visibility VisibilityInprocServer {
            get {
                if (inprocServerField != null) {
                    if (
                        (inprocServerField.Assembly != null && inprocServerField.Assembly.Length > 0)
                        ||
                        (inprocServerField.Library != null  && inprocServerField.Library.Length > 0) )
                    { return System.Windows.Visibility.Visible; }
                    }

                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Derives a Visibility condition for InprocHandler
        /// </summary>
        public System.Windows.Visibility VisibilityInprocHandler {
            get {
                if (this.inprocHandlerField != null &&  inprocHandlerField.Length > 0) {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Derives a Visibility condition for LocalServer
        /// </summary>
        /// <returns></returns>
        public System.Windows.Visibility VisibilityLocalServer {
            get {
                if (this.localServerField != null &&
                        (localServerField.CommandLine != null && localServerField.CommandLine.Length>0)) { return System.Windows.Visibility.Visible; }

                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Exposes the ActiveXControlSpecified and ActiveXControl values as an int.
        /// </summary>
        public int ActiveXControlAsInt {
            get {
                if (activeXControlFieldSpecified) {
                    if (activeXControlField) {
                        return 1;
                    } else {
                        return 0;
                    }
                }
                return -1;  // => "None"
            }

            set {
                switch (value) {
                    case 0:  // "No" - 0
                        activeXControlField = false;
                        activeXControlFieldSpecified = true;
                        break;
                    case 1:  // "Yes" - 1
                        activeXControlField = true;
                        activeXControlFieldSpecified = true;
                        break;
                    default: // "None" - -1
                        activeXControlFieldSpecified = false;
                        break;

                }
            }
        }


        /// <remarks/>
        public string ClassId {
            get {
                return this.classIdField;
            }
            set {
                this.classIdField = value;
            }
        }

        /// <remarks/>
        public CT_RegistryValueStringWithEncoding Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string ProgId {
            get {
                return this.progIdField;
            }
            set {
                this.progIdField = value;
            }
        }

        /// <remarks/>
        public string VersionIndependentProgId {
            get {
                return this.versionIndependentProgIdField;
            }
            set {
                this.versionIndependentProgIdField = value;
            }
        }

        /// <remarks/>
        public string TypeLibraryId {
            get {
                return this.typeLibraryIdField;
            }
            set {
                this.typeLibraryIdField = value;
            }
        }

        /// <remarks/>
        public string AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
            }
        }

        /// <remarks/>
        public string InprocHandler {
            get {
                return this.inprocHandlerField;
            }
            set {
                this.inprocHandlerField = value;
            }
        }

        /// <remarks/>
        public CT_InprocServer InprocServer {
            get {
                return this.inprocServerField;
            }
            set {
                this.inprocServerField = value;
            }
        }

        /// <remarks/>
        public CT_LocalServer LocalServer {
            get {
                return this.localServerField;
            }
            set {
                this.localServerField = value;
            }
        }

        /// <remarks/>
        public string AutoConvertTo {
            get {
                return this.autoConvertToField;
            }
            set {
                this.autoConvertToField = value;
            }
        }

        /// <remarks/>
        public string AutoTreatAs {
            get {
                return this.autoTreatAsField;
            }
            set {
                this.autoTreatAsField = value;
            }
        }

        /// <remarks/>
        public CT_RegistryValueStringWithEncoding ShortDisplayName {
            get {
                return this.shortDisplayNameField;
            }
            set {
                this.shortDisplayNameField = value;
            }
        }

        /// <remarks/>
        public CT_RegistryValueStringWithEncoding ApplicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }

        /// <remarks/>
        public bool ActiveXControl {
            get {
                return this.activeXControlField;
            }
            set {
                this.activeXControlField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveXControlSpecified {
            get {
                return this.activeXControlFieldSpecified;
            }
            set {
                this.activeXControlFieldSpecified = value;
            }
        }

        /// <remarks/>
        public CT_ComClassConversion Conversion {
            get {
                return this.conversionField;
            }
            set {
                this.conversionField = value;
            }
        }

        /// <remarks/>
        public CT_ComClassDataFormat DataFormat {
            get {
                return this.dataFormatField;
            }
            set {
                this.dataFormatField = value;
            }
        }

        /// <remarks/>
        public string DefaultIcon {
            get {
                return this.defaultIconField;
            }
            set {
                this.defaultIconField = value;
            }
        }

        /// <remarks/>
        public ST_BoolOrEmpty InsertableObject {
            get {
                return this.insertableObjectField;
            }
            set {
                this.insertableObjectField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsertableObjectSpecified {
            get {
                return this.insertableObjectFieldSpecified;
            }
            set {
                this.insertableObjectFieldSpecified = value;
            }
        }

        /// <remarks/>
        public CT_ComClassInterfaces Interfaces {
            get {
                return this.interfacesField;
            }
            set {
                this.interfacesField = value;
            }
        }

        /// <remarks/>
        public CT_ComClassMiscStatus MiscStatus {
            get {
                return this.miscStatusField;
            }
            set {
                this.miscStatusField = value;
            }
        }

        /// <remarks/>
        public string ToolboxBitmap32 {
            get {
                return this.toolboxBitmap32Field;
            }
            set {
                this.toolboxBitmap32Field = value;
            }
        }

        /// <remarks/>
        public string TreatAs {
            get {
                return this.treatAsField;
            }
            set {
                this.treatAsField = value;
            }
        }

        /// <remarks/>
        public CT_Verbs Verbs {
            get {
                return this.verbsField;
            }
            set {
                this.verbsField = value;
            }
        }

        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        /// <remarks/>
        public string IPersistStorageType {
            get {
                return this.iPersistStorageTypeField;
            }
            set {
                this.iPersistStorageTypeField = value;
            }
        }

        /// <remarks/>
        public string MainPartContentType {
            get {
                return this.mainPartContentTypeField;
            }
            set {
                this.mainPartContentTypeField = value;
            }
        }

        /// <remarks/>
        public string DefaultExtension {
            get {
                return this.defaultExtensionField;
            }
            set {
                this.defaultExtensionField = value;
            }
        }

        /// <remarks/>
        public CT_RegistryValueStringWithEncoding DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        /// <remarks/>
        public uint DisableLowIlProcessIsolation {
            get {
                return this.disableLowIlProcessIsolationField;
            }
            set {
                this.disableLowIlProcessIsolationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableLowIlProcessIsolationSpecified {
            get {
                return this.disableLowIlProcessIsolationFieldSpecified;
            }
            set {
                this.disableLowIlProcessIsolationFieldSpecified = value;
            }
        }

        /// <remarks/>
        public CT_ComImplementedCategories ImplementedCategories {
            get {
                return this.implementedCategoriesField;
            }
            set {
                this.implementedCategoriesField = value;
            }
        }

        /// <remarks/>
        public CT_ComInstance Instance {
            get {
                return this.instanceField;
            }
            set {
                this.instanceField = value;
            }
        }

        /// <remarks/>
        public CT_ComEnableFullPage EnableFullPage {
            get {
                return this.enableFullPageField;
            }
            set {
                this.enableFullPageField = value;
            }
        }

        /// <summary>
        /// This function travels xR's XmlReader.
        /// It should have recursed into the element as the current node.
        /// It will return with xR.Read() advanced to the next start element node at this same level.
        /// </summary>
        /// <param name="xR">XmlReader for the appv/class info</param>
        /// <returns></returns>
        public bool ReadXml(System.Xml.XmlReader xR) {
            bool        retVal = true;     // The return value of this function

            try {
                while (xR.Read()) {

                    switch (xR.NodeType) {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {

                                case "CLASS":     // Advance to next node
                                    break;
                                case "CLASSID":
                                    try {
                                        this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ClassID sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "NAME":
                                    try {
                                        this.Name = new CT_RegistryValueStringWithEncoding();
                                        if (!this.Name.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Name sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "PROGID":
                                    try {
                                        this.ProgId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ProgId sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "VERSIONINDEPENDENTPROGID":
                                    try {
                                        this.VersionIndependentProgId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading VersionIndependentProgId sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "TYPELIBRARYID":
                                    try {
                                        this.TypeLibraryId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading TypeLibraryId sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "APPID":
                                    try {
                                        this.AppId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading AppId sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "INPROCHANDLER":
                                    try {
                                        this.InprocHandler = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading InprocHandler sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "INPROCSERVER":
                                    try {
                                        this.InprocServer = new CT_InprocServer();
                                        if (!this.InprocServer.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading InprocServer sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "LOCALSERVER":
                                    try {
                                        this.LocalServer = new CT_LocalServer();
                                        if (!this.LocalServer.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading LocalServer sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "AUTOCONVERTTO":
                                    try {
                                        this.AutoConvertTo = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading AutoConvertTo sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "AUTOTREATAS":
                                    try {
                                        this.AutoTreatAs = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading AutoTreatAs sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "SHORTDISPLAYNAME":
                                    try {
                                        this.ShortDisplayName = new CT_RegistryValueStringWithEncoding();
                                        if (!this.ShortDisplayName.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ShortDisplayName sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "APPLICATIONNAME":
                                    try {
                                        this.ApplicationName = new CT_RegistryValueStringWithEncoding();
                                        if (!this.ApplicationName.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ApplicationName sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "ACTIVEXCONTROL":
                                    try {
                                        this.ActiveXControl = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.ActiveXControlSpecified = true;
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ActiveXControl sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "CONVERSION":     // No documented child for this
                                    try {
                                        this.Conversion = new CT_ComClassConversion();
                                        if (!this.Conversion.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Conversion sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "DATAFORMAT":     // No documented child for this
                                    try {
                                        this.DataFormat = new CT_ComClassDataFormat();
                                        if (!this.DataFormat.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DataFormat sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "DEFAULTICON":
                                    try {
                                        this.DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DefaultIcon sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "INSERTABLEOBJECT":
                                    try {
                                        this.InsertableObject = ST_BoolOrEmpty.@true; // Default of InsertableObject is true if coclass can be embedded (OLE).
                                        string ioValue = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        switch (ioValue) {
                                            case "false":
                                                this.InsertableObject = ST_BoolOrEmpty.@false;
                                                break;
                                            case "true":
                                                this.InsertableObject = ST_BoolOrEmpty.@true;
                                                break;
                                            case "":
                                                this.InsertableObject = ST_BoolOrEmpty.Item;
                                                break;
                                            case "0":
                                                this.InsertableObject = ST_BoolOrEmpty.Item0;
                                                break;
                                            case "1":
                                                this.InsertableObject = ST_BoolOrEmpty.Item1;
                                                break;
                                        }
                                        this.InsertableObjectSpecified = true;
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading InsertableObject sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "INTERFACES":
                                    try {
                                        this.Interfaces = new CT_ComClassInterfaces();
                                        if (!this.Interfaces.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Interfaces sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "MISCSTATUS":     // No documented child for this
                                    try {
                                        this.MiscStatus = new CT_ComClassMiscStatus();
                                        if (!this.MiscStatus.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading MiscStatus sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "TOOLBOXBITMAP32":
                                    try {
                                        this.ToolboxBitmap32 = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ToolboxBitmap32 sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "TREATAS":
                                    try {
                                        this.TreatAs = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading TreatAs sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "VERBS":
                                    try {
                                        this.Verbs = new CT_Verbs();
                                        if (!this.Verbs.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Verbs sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "VERSION":
                                    try {
                                        this.Version = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Version sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "IPERSISTSTORAGETYPE":
                                    try {
                                        this.IPersistStorageType = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading IPersistStorageType sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;


                                case "MAINPARTCONTENTTYPE":
                                    try {
                                        this.MainPartContentType = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading MainPartContentType sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "DEFAULTEXTENSION":
                                    try {
                                        this.DefaultExtension = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DefaultExtension sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "DISPLAYNAME":
                                    try {
                                        this.DisplayName = new CT_RegistryValueStringWithEncoding();
                                        if (!this.DisplayName.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DisplayName sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "DISABLELOWILPROCESSISOLATION":
                                    try {
                                        this.DisableLowIlProcessIsolation = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.DisableLowIlProcessIsolationSpecified = true;
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DisableLowProcessIsolation sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "IMPLEMENTEDCATEGORIES":
                                    try {
                                        this.ImplementedCategories = new CT_ComImplementedCategories();
                                        if (!this.ImplementedCategories.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ImplementedCategories sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "INSTANCE":
                                    try {
                                        this.Instance = new CT_ComInstance();
                                        if (!this.Instance.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Instance sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;

                                case "ENABLEFULLPAGE":
                                    try {
                                        this.EnableFullPage = new CT_ComEnableFullPage();
                                        if (!this.EnableFullPage.ReadXml(xR.ReadSubtree())) { retVal = false; };
                                    } catch (Exception e) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading EnableFullPage sub-element of COM/x* extension: " + e.Message, 1001);
                                        retVal = false;
                                    }

                                    break;

                                default:
                                    string unkElemName = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of COM/x* extension: " + unkElemName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ComClass:ReadXml: Unknown element=" + unkElemName);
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
                            retVal = false;   // Something serious was missed, probably a namespace issue
                            break;

                    }       // End of node type switch
                }           // End of while xR.Read()
            } catch (Exception e) {
                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception on COM/x* extension: " + e.Message, 1001 );
                retVal = false;
            }
            return retVal;
        }

        
        /// <summary>
        /// Writes out this object as "appv:Class" XML (as a child element)
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW, bool ImplementedCategoriesNeedsXmlnsAttribute) {
            bool retVal = true;   // return value

            // Start the appv:Class element
            xW.WriteStartElement("appv", "Class", null);

            if (this.ClassId != null) {
                xW.WriteElementString("appv", "ClassId", null, ClassId);
            }
            if (this.Name != null) {
                if (!this.Name.WriteXml(xW, "appv", "Name")) {   // Name can appear in multiple name spaces.
                    retVal = false;
                };
            }
            if (this.ProgId != null) {
                xW.WriteElementString("appv", "ProgId", null, ProgId);
            }
            if (this.VersionIndependentProgId != null) {
                xW.WriteElementString("appv", "VersionIndependentProgId", null, VersionIndependentProgId);
            }
            if (this.TypeLibraryId != null) {
                xW.WriteElementString("appv", "TypeLibraryId", null, TypeLibraryId);
            }
            if (this.InprocHandler != null) {
                xW.WriteElementString("appv", "InprocHandler", null, InprocHandler);
            }
            if (this.InprocServer != null) {
                if (!this.InprocServer.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.LocalServer != null) {
                if (!this.LocalServer.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.AutoConvertTo != null) {
                xW.WriteElementString("appv", "AutoConvertTo", null, AutoConvertTo);
            }
            if (this.AutoTreatAs != null) {
                xW.WriteElementString("appv", "AutoTreatAs", null, AutoTreatAs);
            }
            if (this.ShortDisplayName != null) {
                if (!this.ShortDisplayName.WriteXml(xW, "appv", "ShortDisplayName")) {   // Name can appear in multiple name spaces.
                    retVal = false;
                };
            }
            if (this.ApplicationName != null) {
                if (!this.ApplicationName.WriteXml(xW, "appv", "ApplicationName")) {   // Name can appear in multiple name spaces.
                    retVal = false;
                };
            }
            if (this.ActiveXControlSpecified) {
                xW.WriteElementString("appv", "ActiveXControl", null, ActiveXControl.ToString().ToLower());
            }
            if (this.Conversion != null) {
                if (!this.Conversion.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.DataFormat != null) {
                if (!this.DataFormat.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.DefaultIcon != null) {
                xW.WriteElementString("appv", "DefaultIcon", null, DefaultIcon);
            }
            if (this.InsertableObjectSpecified) {
                xW.WriteElementString("appv", "InsertableObject", null, InsertableObject.ToString().ToLower().Replace("item", ""));
            }
            if (this.Interfaces != null) {
                if (!this.Interfaces.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.MiscStatus != null) {
                if (!this.MiscStatus.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.ToolboxBitmap32 != null) {
                xW.WriteElementString("appv", "ToolboxBitmap32", null, ToolboxBitmap32);
            }
            if (this.TreatAs != null) {
                xW.WriteElementString("appv", "TreatAs", null, TreatAs);
            }
            if (this.Verbs != null) {
                if (!this.Verbs.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.Version != null) {
                xW.WriteElementString("appv", "Version", null, Version);
            }
            if (this.IPersistStorageType != null) {
                xW.WriteElementString("appv", "IPersistStorageType", null, IPersistStorageType);
            }
            if (this.MainPartContentType != null) {
                xW.WriteElementString("appv", "MainPartContentType", null, MainPartContentType);
            }
            if (this.DefaultExtension != null) {
                xW.WriteElementString("appv", "DefaultExtension", null, DefaultExtension);
            }
            if (this.AppId != null) {
                xW.WriteElementString("appv", "AppId", null, AppId);
            }
            if (this.DisplayName != null) {
                if (!this.DisplayName.WriteXml(xW, "appv", "DisplayName")) {   // Name can appear in multiple name spaces.
                    retVal = false;
                };
            }
            if (this.DisableLowIlProcessIsolationSpecified) {
                xW.WriteElementString("appv", "DisableLowIlProcessIsolation", null, DisableLowIlProcessIsolation.ToString());
            }
            if (this.ImplementedCategories != null) {
                if (!this.ImplementedCategories.WriteXml(xW, ImplementedCategoriesNeedsXmlnsAttribute)) {
                    retVal = false;
                };
            }
            if (this.Instance != null) {
                if (!this.Instance.WriteXml(xW)) {
                    retVal = false;
                };
            }
            if (this.EnableFullPage != null) {
                if (!this.EnableFullPage.WriteXml(xW)) {
                    retVal = false;
                };
            }

            // End the appv:Class element
            xW.WriteEndElement();   // appv:Class element

            return retVal;
        }

    }
}
