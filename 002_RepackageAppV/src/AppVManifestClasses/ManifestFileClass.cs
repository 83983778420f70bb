using System;
using System.Xml;
using System.Windows.Media;
using System.ComponentModel;
using static RepackageAppV.RepackageAppv;

namespace AppVManifestClasses
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientsEMail
    {
        private string nameField;

        private string localizedDescriptionField;

        private string descriptionField;

        private string defaultIconField;

        private CT_SoftwareClientInstallationInfo installationInformationField;

        private CT_SoftwareClientShellCommands shellCommandsField;

        private string mAPILibraryField;

        private string extendedMAPILibraryField;

        private CT_SoftwareClientMailToProtocol mailToProtocolField;

        private bool _UIEditing_IsEnabled = true;

        private bool makeDefaultField;

        private string UnknownStuff;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string LocalizedDescription
        {
            get
            {
                return this.localizedDescriptionField;
            }
            set
            {
                this.localizedDescriptionField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        public string DefaultIcon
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
        public bool UIEditing_IsEnabled
        {
            get => _UIEditing_IsEnabled;
            set => _UIEditing_IsEnabled = value;
        }
        public System.Windows.Media.ImageSource IconSource
        {
            get
            {
                try
                {
                    if (defaultIconField != null && defaultIconField.Length > 0)
                    {
                        return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder
                            + @"\Root\VFS\" + defaultIconField.Replace("[{", "").Replace("}]", ""));
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        public CT_SoftwareClientInstallationInfo InstallationInformation
        {
            get
            {
                return this.installationInformationField;
            }
            set
            {
                this.installationInformationField = value;
            }
        }

        public CT_SoftwareClientShellCommands ShellCommands
        {
            get
            {
                return this.shellCommandsField;
            }
            set
            {
                this.shellCommandsField = value;
            }
        }

        public string MAPILibrary
        {
            get
            {
                return this.mAPILibraryField;
            }
            set
            {
                this.mAPILibraryField = value;
            }
        }

        public string ExtendedMAPILibrary
        {
            get
            {
                return this.extendedMAPILibraryField;
            }
            set
            {
                this.extendedMAPILibraryField = value;
            }
        }

        public CT_SoftwareClientMailToProtocol MailToProtocol
        {
            get
            {
                return this.mailToProtocolField;
            }
            set
            {
                this.mailToProtocolField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MakeDefault
        {
            get
            {
                return this.makeDefaultField;
            }
            set
            {
                this.makeDefaultField = value;
            }
        }
        public bool MakeDefaultSpecified;

        public CT_SoftwareClientsEMail()
        {
            this.makeDefaultField = false;
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool finalSuccess = true;   // be optimistic, but set to false if any sub-elem parse is not successful
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case @"EMAIL":
                                    #region Email Element
                                    if (xR.HasAttributes)  // there is supposed to be a single attribute "MakeDefault", which
                                    {                       // might not come out in the attributes sequence
                                        try
                                        {
                                            String sAttrXX = xR.GetAttribute("MakeDefault");
                                            this.MakeDefault = System.Convert.ToBoolean(sAttrXX);
                                            this.MakeDefaultSpecified = true;
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Email sub-element of SoftwareClients/Email extension element: " + e.Message, 1002);
                                            finalSuccess = false;
                                        }
                                    }
                                    break;
                                #endregion

                                case @"NAME":
                                    #region Sub-element Name
                                    try
                                    {
                                        this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Name sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"LOCALIZEDDESCRIPTION":
                                    #region Sub-element LOCALIZEDDESCRIPTION
                                    try
                                    {
                                        this.LocalizedDescription = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in LocalizedDescription sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"DESCRIPTION":
                                    #region Sub-element DESCRIPTION
                                    try
                                    {
                                        this.Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Description sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"DEFAULTICON":
                                    #region Sub-element DEFAULTICON
                                    try
                                    {
                                        this.DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in DefaultIcon sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"INSTALLATIONINFORMATION":
                                    #region Sub-element InstallationInformation
                                    try
                                    {
                                        this.InstallationInformation = new CT_SoftwareClientInstallationInfo();
                                        if (!(this.InstallationInformation.ReadXml(xR.ReadSubtree())))
                                            finalSuccess = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in InstallationInformation sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"SHELLCOMMANDS":
                                    #region Sub-element ShellCommands
                                    try
                                    {
                                        this.ShellCommands = new CT_SoftwareClientShellCommands();
                                        if (!(this.ShellCommands.ReadXml(xR.ReadSubtree())))
                                            finalSuccess = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in ShellCommands sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"MAPILIBRARY":
                                    #region Sub-element MapiLibrary
                                    try
                                    {
                                        this.MAPILibrary = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in MapiLibrary sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"EXTENDEDMAPILIBRARY":
                                    #region Sub-element ExtendedMAPILibrary
                                    try
                                    {
                                        this.ExtendedMAPILibrary = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in ExtendedMapiLibrary sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"MAILTOPROTOCOL":
                                    #region Sub-element MailToProtocol
                                    try
                                    {
                                        this.MailToProtocol = new CT_SoftwareClientMailToProtocol();
                                        if (!(this.MailToProtocol.ReadXml(xR.ReadSubtree())))
                                            finalSuccess = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in MailToProtocol sub-element of SoftwareClients/Email extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                default:
                                    String unknownE = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    finalSuccess = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/Email extension element: " + unknownE, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientsEMail:ReadXml: Unknown element=" + unknownE);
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
                            finalSuccess = false;
                            break;
                    }
                }   // while (xR.Read());
            }
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, @"AppVManifest Parsing:Exception in SoftwareClients/Email extension element: " + e.Message, 1001);
                finalSuccess = false;
            }
            return finalSuccess;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool finalSuccess = true;
            xW.WriteStartElement("appv", "EMail", null);

            if (this.MakeDefaultSpecified)
                xW.WriteAttributeString("MakeDefault", this.MakeDefault.ToString().ToLower());

            if (this.Name != null)
                xW.WriteElementString("appv", "Name", null, this.Name);

            if (this.LocalizedDescription != null)
                xW.WriteElementString("appv", "LocalizedDescription", null, this.LocalizedDescription);

            if (this.Description != null)
                xW.WriteElementString("appv", "Description", null, this.Description);

            if (this.DefaultIcon != null)
                xW.WriteElementString("appv", "DefaultIcon", null, this.DefaultIcon);

            if (this.InstallationInformation != null)
                if (!(this.InstallationInformation.WriteXml(xW)))
                    finalSuccess = false;

            if (this.ShellCommands != null)
                if (!(this.ShellCommands.WriteXml(xW)))
                    finalSuccess = false;

            if (this.MAPILibrary != null)
                xW.WriteElementString("appv", "MAPILibrary", null, this.MAPILibrary);

            if (this.ExtendedMAPILibrary != null)
                xW.WriteElementString("appv", "ExtendedMAPILibrary", null, this.ExtendedMAPILibrary);

            if (this.MailToProtocol != null)
                if (!(this.MailToProtocol.WriteXml(xW)))
                    finalSuccess = false;

            xW.WriteEndElement();
            return finalSuccess;
        }

        public string GetMailToProtocol
        {
            get
            {
                string s = "";
                if (this.mailToProtocolField != null)
                {
                    if (this.mailToProtocolField.Description != null)
                        s += "Description: " + this.mailToProtocolField.Description + "\n";
                    if (this.mailToProtocolField.DefaultIcon != null)
                        s += "DefaultIcon: " + this.mailToProtocolField.DefaultIcon + "\n";
                    if (this.mailToProtocolField.EditFlagsSpecified)
                        s += "EditFlags: " + this.mailToProtocolField.EditFlags.ToString() + "\n";
                    if (this.mailToProtocolField.ShellCommands != null)
                    {
                        s += "ShellCommands:\n";
                        if (this.mailToProtocolField.ShellCommands.ApplicationId != null)
                            s += "    ApplicationId: " + this.mailToProtocolField.ShellCommands.ApplicationId + "\n";
                        if (this.mailToProtocolField.ShellCommands.Open != null)
                            s += "    Open: " + this.mailToProtocolField.ShellCommands.Open + "\n";
                    }
                }
                return s;
            }
        }

        public string GetInstallationInfo
        {
            get
            {
                string s = "";
                if (this.installationInformationField != null)
                {
                    if (this.installationInformationField.IconsVisibleSpecified)
                        s += "IconVisible: " + this.installationInformationField.IconsVisible.ToString() + "\n";
                    if (this.installationInformationField.RegistrationCommands != null)
                    {
                        s += "Registration Commands:\n";
                        if (this.installationInformationField.RegistrationCommands.Reinstall != null)
                            s += "    Reinstall: " + this.installationInformationField.RegistrationCommands.Reinstall + "\n";
                        if (this.installationInformationField.RegistrationCommands.ShowIcons != null)
                            s += "     ShowIcons: " + this.installationInformationField.RegistrationCommands.ShowIcons + "\n";
                        if (this.installationInformationField.RegistrationCommands.HideIcons != null)
                            s += "    HideIcons: " + this.installationInformationField.RegistrationCommands.HideIcons + "\n";
                    }
                    if (this.installationInformationField.OEMSettings != null)
                    {
                        if (this.installationInformationField.OEMSettings.DefaultClientSpecified)
                            s += "    DefaultClient: " + this.installationInformationField.OEMSettings.DefaultClient.ToString() + "\n";
                        if (this.installationInformationField.OEMSettings.ShowIconsSpecified)
                            s += "    ShowIcons: " + this.installationInformationField.OEMSettings.ShowIcons.ToString() + "\n";
                    }
                }
                return s;
            }
        }

        public string GetShellCommands
        {
            get
            {
                string s = "";
                if (this.shellCommandsField != null)
                {
                    if (this.shellCommandsField.ApplicationId != null)
                        s += "ApplicationId: " + this.shellCommandsField.ApplicationId + "\n";
                    if (this.shellCommandsField.Open != null)
                        s += "Open: " + this.shellCommandsField.Open + "\n";
                }
                return s;
            }
        }
    }


    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_SoftwareClientBrowser
    {
        private string nameField;

        private string localizedDescriptionField;

        private string descriptionField;

        private string defaultIconField;

        private CT_SoftwareClientInstallationInfo installationInformationField;

        private CT_SoftwareClientShellCommands shellCommandsField;

        private bool makeDefaultField;

        private bool _UIEditing_IsEnabled = true;

        private string UnknownStuff;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string LocalizedDescription
        {
            get
            {
                return this.localizedDescriptionField;
            }
            set
            {
                this.localizedDescriptionField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string DefaultIcon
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

        public CT_SoftwareClientInstallationInfo InstallationInformation
        {
            get
            {
                return this.installationInformationField;
            }
            set
            {
                this.installationInformationField = value;
            }
        }

        public CT_SoftwareClientShellCommands ShellCommands
        {
            get
            {
                return this.shellCommandsField;
            }
            set
            {
                this.shellCommandsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MakeDefault
        {
            get
            {
                return this.makeDefaultField;
            }
            set
            {
                this.makeDefaultField = value;
            }
        }
        public bool MakeDefaultSpecified;

        public bool UIEditing_IsEnabled
        {
            get => _UIEditing_IsEnabled;
            set => _UIEditing_IsEnabled = value;
        }
        public System.Windows.Media.ImageSource IconSource
        {
            get
            {
                try
                {
                    if (defaultIconField != null && defaultIconField.Length > 0)
                    {
                        return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder
                            + @"\Root\VFS\" + defaultIconField.Replace("[{", "").Replace("}]", ""));
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        public CT_SoftwareClientBrowser()
        {
            this.makeDefaultField = false;
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool finalSuccess = true;   // be optimistic, but set to false if any sub-elem parse is not successful
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case @"BROWSER":
                                    #region Browser Element
                                    if (xR.HasAttributes)  // there is supposed to be a single attribute "MakeDefault", which
                                    {                       // might not come out in the attributes sequence
                                        try
                                        {
                                            String sAttrXX = xR.GetAttribute("MakeDefault");
                                            this.MakeDefault = System.Convert.ToBoolean(sAttrXX);
                                            this.MakeDefaultSpecified = true;
                                        }
                                        catch (Exception e)
                                        {
                                            RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Browser sub-element of SoftwareClients/Browser extension element: " + e.Message, 1002);
                                            finalSuccess = false;
                                        }
                                    }
                                    break;
                                #endregion

                                case @"NAME":
                                    #region Sub-element Name
                                    try
                                    {
                                        this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Name sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"LOCALIZEDDESCRIPTION":
                                    #region Sub-element LOCALIZEDDESCRIPTION
                                    try
                                    {
                                        this.LocalizedDescription = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in LocalizedDescription sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"DESCRIPTION":
                                    #region Sub-element DESCRIPTION
                                    try
                                    {
                                        this.Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in Description sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"DEFAULTICON":
                                    #region Sub-element DEFAULTICON
                                    try
                                    {
                                        this.DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in DefaultIcon sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"INSTALLATIONINFORMATION":
                                    #region Sub-element InstallationInformation
                                    try
                                    {
                                        this.InstallationInformation = new CT_SoftwareClientInstallationInfo();
                                        if (!(this.InstallationInformation.ReadXml(xR.ReadSubtree())))
                                            finalSuccess = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in InstallationInformation sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                case @"SHELLCOMMANDS":
                                    #region Sub-element ShellCommands
                                    try
                                    {
                                        this.ShellCommands = new CT_SoftwareClientShellCommands();
                                        if (!(this.ShellCommands.ReadXml(xR.ReadSubtree())))
                                            finalSuccess = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, @"AppVManifest Parsing:Exception in ShellCommands sub-element of SoftwareClients/Browser extension element: " + e.Message, 1001);
                                        finalSuccess = false;
                                    }
                                    break;
                                #endregion

                                default:
                                    String unknownE = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    finalSuccess = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/Browser extension element: " + unknownE, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_SoftwareClientBrowser:ReadXml: Unknown element=" + unknownE);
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
                            finalSuccess = false;
                            break;
                    }
                }   // while (xR.Read());
            }
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, @"AppVManifest Parsing:Exception in SoftwareClients/Browser extension element: " + e.Message, 1001);
                finalSuccess = false;
            }
            return finalSuccess;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool finalSuccess = true;
            xW.WriteStartElement("appv", "Browser", null);

            if (this.MakeDefaultSpecified)
                xW.WriteAttributeString("MakeDefault", this.MakeDefault.ToString().ToLower());

            if (this.Name != null)
                xW.WriteElementString("appv", "Name", null, this.Name);

            if (this.LocalizedDescription != null)
                xW.WriteElementString("appv", "LocalizedDescription", null, this.LocalizedDescription);

            if (this.Description != null)
                xW.WriteElementString("appv", "Description", null, this.Description);

            if (this.DefaultIcon != null)
                xW.WriteElementString("appv", "DefaultIcon", null, this.DefaultIcon);

            if (this.InstallationInformation != null)
                if (!(this.InstallationInformation.WriteXml(xW)))
                    finalSuccess = false;

            if (this.ShellCommands != null)
                if (!(this.ShellCommands.WriteXml(xW)))
                    finalSuccess = false;

            xW.WriteEndElement();
            return finalSuccess;
        }

        public string GetInstallationInfo
        {
            get
            {
                string s = "";
                if (this.installationInformationField != null)
                {
                    if (this.installationInformationField.IconsVisibleSpecified)
                        s += "IconVisible: " + this.installationInformationField.IconsVisible.ToString() + "\n";
                    if (this.installationInformationField.RegistrationCommands != null)
                    {
                        s += "Registration Commands:\n";
                        if (this.installationInformationField.RegistrationCommands.Reinstall != null)
                            s += "    Reinstall: " + this.installationInformationField.RegistrationCommands.Reinstall + "\n";
                        if (this.installationInformationField.RegistrationCommands.ShowIcons != null)
                            s += "     ShowIcons: " + this.installationInformationField.RegistrationCommands.ShowIcons + "\n";
                        if (this.installationInformationField.RegistrationCommands.HideIcons != null)
                            s += "    HideIcons: " + this.installationInformationField.RegistrationCommands.HideIcons + "\n";
                    }
                    if (this.installationInformationField.OEMSettings != null)
                    {
                        if (this.installationInformationField.OEMSettings.DefaultClientSpecified)
                            s += "    DefaultClient: " + this.installationInformationField.OEMSettings.DefaultClient.ToString() + "\n";
                        if (this.installationInformationField.OEMSettings.ShowIconsSpecified)
                            s += "    ShowIcons: " + this.installationInformationField.OEMSettings.ShowIcons.ToString() + "\n";
                    }
                }
                return s;
            }
        }

        public string GetShellCommands
        {
            get
            {
                string s = "";
                if (this.shellCommandsField != null)
                {
                    if (this.shellCommandsField.ApplicationId != null)
                        s += "ApplicationId: " + this.shellCommandsField.ApplicationId + "\n";
                    if (this.shellCommandsField.Open != null)
                        s += "Open: " + this.shellCommandsField.Open + "\n";
                }
                return s;
            }
        }
    }
}
