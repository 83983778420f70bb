#pragma warning disable 1591

namespace AppVManifestClasses {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientInstallationInfo {
        
        private CT_SoftwareClientRegistrationCommands registrationCommandsField;
        
        private uint iconsVisibleField;
        
        private bool iconsVisibleFieldSpecified;
        
        private CT_SoftwareClientOEMSettings oEMSettingsField;

        private string UnknownStuff = null;

        public CT_SoftwareClientRegistrationCommands RegistrationCommands {
            get {
                return this.registrationCommandsField;
            }
            set {
                this.registrationCommandsField = value;
            }
        }
        
        public uint IconsVisible {
            get {
                return this.iconsVisibleField;
            }
            set {
                this.iconsVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IconsVisibleSpecified {
            get {
                return this.iconsVisibleFieldSpecified;
            }
            set {
                this.iconsVisibleFieldSpecified = value;
            }
        }
        
        public CT_SoftwareClientOEMSettings OEMSettings {
            get {
                return this.oEMSettingsField;
            }
            set {
                this.oEMSettingsField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {

                                case "INSTALLATIONINFORMATION":
                                    // The enclosing element itself; skip it.
                                    continue;

                                case "REGISTRATIONCOMMANDS":
                                    try
                                    {
                                        this.RegistrationCommands = new CT_SoftwareClientRegistrationCommands();
                                        if (!this.RegistrationCommands.ReadXml(xR.ReadSubtree())) { retVal = false; }

                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in RegistrationCommands sub-element of SoftwareClients/InstallationInfo extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "ICONSVISIBLE":
                                    try
                                    {
                                        this.IconsVisible = (System.UInt32)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.IconsVisibleSpecified = true;
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in IconVisible sub-element of SoftwareClients/InstallationInfo extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "OEMSETTINGS":
                                    try
                                    {
                                        this.OEMSettings = new CT_SoftwareClientOEMSettings();
                                        if (!this.OEMSettings.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in OEMSettings sub-element of SoftwareClients/InstallationInfo extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/InstallationInfo extension element: " + UnknownName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientInstallationInfo:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients/InstallationInfo extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }


        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;

            xW.WriteStartElement("appv", "InstallationInformation", null);

            if (RegistrationCommands != null)
            {
                if (!RegistrationCommands.WriteXml(xW))
                {
                    retVal = false;
                }
            }


            if (IconsVisibleSpecified) { xW.WriteElementString("appv", "IconsVisible", null, IconsVisible.ToString()); }


            if (OEMSettings != null)
            {
                if (!OEMSettings.WriteXml(xW))
                {
                    retVal = false;
                }
            }


            xW.WriteEndElement();

            return retVal;
        }
    }



    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientRegistrationCommands {
        
        private string reinstallField;
        
        private string hideIconsField;
        
        private string showIconsField;

        private string UnknownStuff = null;

        public string Reinstall {
            get {
                return this.reinstallField;
            }
            set {
                this.reinstallField = value;
            }
        }
        
        public string HideIcons {
            get {
                return this.hideIconsField;
            }
            set {
                this.hideIconsField = value;
            }
        }
        
        public string ShowIcons {
            get {
                return this.showIconsField;
            }
            set {
                this.showIconsField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {

                                case "REGISTRATIONCOMMANDS": continue;

                                case "REINSTALL":
                                    try
                                    {
                                        this.Reinstall = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in Reinstall sub-element of SoftwareClients/RegistrationCommands extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "HIDEICONS":
                                    try
                                    {
                                        this.HideIcons = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in HideIcons sub-element of SoftwareClients/RegistrationCommands extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "SHOWICONS":
                                    try
                                    {
                                        this.ShowIcons = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in ShowIcons sub-element of SoftwareClients/RegistrationCommands extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/RegistrationCommands extension element: " + UnknownName, 1003);

                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientRegistrationCommands:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients/RegistrationCommands extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }


        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;

            xW.WriteStartElement("appv", "RegistrationCommands", null);

            if (Reinstall != null) { xW.WriteElementString("appv", "Reinstall", null, Reinstall); }
            if (HideIcons != null) { xW.WriteElementString("appv", "HideIcons", null, HideIcons); }
            if (ShowIcons != null) { xW.WriteElementString("appv", "ShowIcons", null, ShowIcons); }



            xW.WriteEndElement();
            return retVal;
        }



    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientOEMSettings {
        
        private uint showIconsField;
        
        private bool showIconsFieldSpecified;
        
        private uint defaultClientField;
        
        private bool defaultClientFieldSpecified;

        private string UnknownStuff = null;

        public uint ShowIcons {
            get {
                return this.showIconsField;
            }
            set {
                this.showIconsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowIconsSpecified {
            get {
                return this.showIconsFieldSpecified;
            }
            set {
                this.showIconsFieldSpecified = value;
            }
        }
        
        public uint DefaultClient {
            get {
                return this.defaultClientField;
            }
            set {
                this.defaultClientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultClientSpecified {
            get {
                return this.defaultClientFieldSpecified;
            }
            set {
                this.defaultClientFieldSpecified = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {

                                case "OEMSETTINGS": continue;

                                case "SHOWICONS":
                                    try
                                    {
                                        this.ShowIcons = (System.UInt32)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.ShowIconsSpecified = true;
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in ShowIcons sub-element of SoftwareClients/OEMSettings extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "DEFAULTCLIENT":
                                    try
                                    {
                                        this.DefaultClient = (System.UInt32)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.DefaultClientSpecified = true;
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in DefaultClient sub-element of SoftwareClients/OEMSettings extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/OEMSettings extension element: " + UnknownName, 1003);

                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientOEMSettings:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients/OEMSettings extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }


        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "OEMSettings", null);

            if (this.ShowIconsSpecified) { xW.WriteElementString("appv", "ShowIcons", null, this.ShowIcons.ToString()); }
            if (this.DefaultClientSpecified) { xW.WriteElementString("appv", "DefaultClient", null, this.DefaultClient.ToString()); }



            xW.WriteEndElement();
            return retVal;
        }



    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientMailToProtocol {
        
        private string descriptionField;
        
        private uint editFlagsField;
        
        private bool editFlagsFieldSpecified;
        
        private string defaultIconField;
        
        private CT_SoftwareClientShellCommands shellCommandsField;

        private string UnknownStuff = null;

        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public uint EditFlags {
            get {
                return this.editFlagsField;
            }
            set {
                this.editFlagsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EditFlagsSpecified {
            get {
                return this.editFlagsFieldSpecified;
            }
            set {
                this.editFlagsFieldSpecified = value;
            }
        }
        
        public string DefaultIcon {
            get {
                return this.defaultIconField;
            }
            set {
                this.defaultIconField = value;
            }
        }
        
        public CT_SoftwareClientShellCommands ShellCommands {
            get {
                return this.shellCommandsField;
            }
            set {
                this.shellCommandsField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {

                                case "MAILTOPROTOCOL": continue;

                                case "DESCRIPTION":
                                    try
                                    {
                                        this.Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in Description sub-element of SoftwareClients/MailToProtocol extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "EDITFLAGS":
                                    try
                                    {
                                        this.EditFlags = (System.UInt32)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.EditFlagsSpecified = true;
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in EditFlags sub-element of SoftwareClients/MailToProtocol extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "DEFAULTICON":
                                    try
                                    {
                                        this.DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in DefaultIcon sub-element of SoftwareClients/MailToProtocol extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "SHELLCOMMANDS":
                                    try
                                    {
                                        this.ShellCommands = new CT_SoftwareClientShellCommands();
                                        if (!this.ShellCommands.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in ShellCommands sub-element of SoftwareClients/MailToProtocol extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/MailToProtocol extension element: " + UnknownName, 1003);

                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientMailToProtocol:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients/MailToProtocol extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }


        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;

            xW.WriteStartElement("appv", "MailToProtocol", null);

            if (Description != null) { xW.WriteElementString("appv", "Description", null, Description); }
            if (this.EditFlagsSpecified) { xW.WriteElementString("appv", "EditFlags", null, this.EditFlags.ToString()); }
            if (DefaultIcon != null) { xW.WriteElementString("appv", "DefaultIcon", null, DefaultIcon); }
            if (ShellCommands != null)
            {
                if (!ShellCommands.WriteXml(xW))
                {
                    retVal = false;
                }
            }


            xW.WriteEndElement();
            return retVal;
        }



    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientShellCommands {
        
        private string applicationIdField;
        
        private string openField;

        private string UnknownStuff = null;

        public string ApplicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }
        
        public string Open {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {

                                case "SHELLCOMMANDS": continue;

                                case "APPLICATIONID":
                                    try
                                    {
                                        this.ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in ApplicationId sub-element of SoftwareClients/ShellCommands extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "OPEN":
                                    try
                                    {
                                        this.Open = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in Open sub-element of SoftwareClients/ShellCommands extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/ShellCommands extension element: " + UnknownName, 1003);

                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientShellCommands:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients/ShellCommands extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }


        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;

            xW.WriteStartElement("appv", "ShellCommands", null);

            if (ApplicationId != null) { xW.WriteElementString("appv", "ApplicationId", null, ApplicationId); }
            if (Open != null) { xW.WriteElementString("appv", "Open", null, Open); }



            xW.WriteEndElement();
            return retVal;
        }



    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClients { 
        private CT_SoftwareClientBrowser browserField;
        private CT_SoftwareClientsEMail eMailField; 
        private CT_SoftwareClient mediaPlayerField; 
        private CT_SoftwareClient instantMessagingField; 
        private CT_SoftwareClient javaVirtualMachineField;

        private string UnknownStuff = null;

        public CT_SoftwareClientBrowser Browser {
            get {
                return this.browserField;
            }
            set {
                this.browserField = value;
            }
        }

        public CT_SoftwareClientsEMail EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }

        public CT_SoftwareClient MediaPlayer {
            get {
                return this.mediaPlayerField;
            }
            set {
                this.mediaPlayerField = value;
            }
        }

        public CT_SoftwareClient InstantMessaging {
            get {
                return this.instantMessagingField;
            }
            set {
                this.instantMessagingField = value;
            }
        }

        public CT_SoftwareClient JavaVirtualMachine {
            get {
                return this.javaVirtualMachineField;
            }
            set {
                this.javaVirtualMachineField = value;
            }
        }






        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool retVal = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {


                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXTENSION":
                                    // An enclosing element; skip it.
                                    continue;

                                case "SOFTWARECLIENTS":
                                    // The enclosing element itself; skip it.
                                    continue;

                                case "BROWSER":
                                    try
                                    {
                                        this.Browser = new CT_SoftwareClientBrowser();
                                        if (!this.Browser.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in Browser sub-element of SoftwareClients extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "EMAIL":
                                    try
                                    {
                                        this.EMail = new CT_SoftwareClientsEMail();
                                        if (!this.EMail.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in Email sub-element of SoftwareClients extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "MEDIAPLAYER":
                                    try
                                    {
                                        this.MediaPlayer = new CT_SoftwareClient();
                                        if (!this.MediaPlayer.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in MediaPlayer sub-element of SoftwareClients extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "INSTANTMESSAGING":
                                    try
                                    {
                                        this.InstantMessaging = new CT_SoftwareClient();
                                        if (!this.InstantMessaging.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in InstantMessaging sub-element of SoftwareClients extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                case "JAVAVIRTUALMACHINE":
                                    try
                                    {
                                        this.JavaVirtualMachine = new CT_SoftwareClient();
                                        if (!this.JavaVirtualMachine.ReadXml(xR.ReadSubtree())) { retVal = false; }
                                        continue;
                                    }
                                    catch (System.Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Exception in JavaVirtualMachine sub-element of SoftwareClients extension element: " + e.Message, 1001);
                                        retVal = false;
                                        continue;
                                    }

                                default:
                                    string UnknownName = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR); retVal = false; RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Error, "AppVManifest Parsing:Unknown sub-element of SoftwareClients extension element: " + UnknownName, 1003);

                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClients:ReadXml: Unknown element=" + UnknownName);
                                    continue;
                            }

                            break;

                        case System.Xml.XmlNodeType.Attribute:
                            continue;

                        case System.Xml.XmlNodeType.Whitespace:
                            // Just skip whitespace
                            continue;



                        case System.Xml.XmlNodeType.EndElement:
                            // This means you're out of subelements
                            continue;

                        default:
                            // This means something is wrong with the manifest
                            // or with your parsing of it.
                            // You really should never hit this.
                            retVal = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(RepackageAppV.RepackAppLogSeverity.Fatal, "AppVManifest Parsing:Exception in SoftwareClients extension element: " + e.Message, 1001);
                retVal = false;
            }

            return retVal;
        }



        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool retVal = true;

            xW.WriteStartElement("appv", "SoftwareClients", null);

            if (Browser != null)
            {
                if (!Browser.WriteXml(xW))
                {
                    retVal = false;
                }
            }

            if (EMail != null)
            {
                if (!EMail.WriteXml(xW))
                {
                    retVal = false;
                }
            }

            if (MediaPlayer != null)
            {
                if (!MediaPlayer.WriteXml(xW, "MediaPlayer"))
                {
                    retVal = false;
                }
            }

            if (InstantMessaging != null)
            {
                if (!InstantMessaging.WriteXml(xW, "InstantMessaging"))
                {
                    retVal = false;
                }
            }

            if (JavaVirtualMachine != null)
            {
                if (!JavaVirtualMachine.WriteXml(xW, "JavaVirtualMachine"))
                {
                    retVal = false;
                }
            }



            xW.WriteEndElement();
            return retVal;
        }
    }
}

#pragma warning restore 1591
