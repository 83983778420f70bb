using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;

namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_Shortcut
    {
        public enum ShowCommands
        {
            // Internal lie - if it's not specified,
            NOT_SPECIFIED = 0,
            // This is an explicit specification of the default
            SW_SHOWNORMAL = 1,
            SW_SHOWMAXIMIZED = 3,
            SW_SHOWMINNOACTIVE = 7,
        }

        private string applicationIdField;
        private string fileField;
        private string targetField;
        private string argumentsField;
        private string iconField;
        private string appUserModelIdField;
        private uint appUserModelStartPinOptionField;
        private bool appUserModelStartPinOptionFieldSpecified;
        private bool appUserModelExcludeFromShowInNewInstallField;
        private bool appUserModelExcludeFromShowInNewInstallFieldSpecified;
        private string workingDirectoryField;
        private uint showCommandField;
        private bool showCommandFieldSpecified;
        private ushort hotkeyField;
        private bool hotkeyFieldSpecified;
        private CT_RegistryValueStringWithEncoding descriptionField;

        bool _UIEditing_IsEnabled = true;
        
        public CT_Shortcut DeepClone()
        {
            // A shallow clone is adequate
            return (CT_Shortcut)this.MemberwiseClone();
        }

        public bool UIEditing_IsEnabled
        {
            set { _UIEditing_IsEnabled = value; }
            get { return _UIEditing_IsEnabled; }
        }

        public System.Windows.Media.ImageSource IconSource
        {
            get
            {
                try
                {

                    if (this.iconField != null && this.iconField.Length > 0)
                    {
                        return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder + @"\Root\VFS\"+this.iconField.Replace("[{","").Replace("}]",""));
                    }

                }
                catch { }
                return null;
            }
        }

        public bool HasABadShortcut_Space
        {
            get
            {
                if (this.fileField.ToLower().EndsWith(" .lnk"))
                {
                    return true;
                }
                return false;
            }
        }

        public bool HasABadShortcut_Pct
        {
            get
            {
                if (this.targetField.Contains("%"))
                    return true;
                else
                    return false;
            }
        }

        public bool HasABadShortcut_CmdBat
        {
            get
            {
                if (this.targetField.ToLower().EndsWith(".cmd")  || this.targetField.ToLower().EndsWith(".bat"))
                    return true;
                else
                    return false;
            }
        }

        public bool HasABadShortcut_Reg
        {
            get
            {
                if (this.targetField.ToLower().EndsWith(".reg"))
                    return true;
                else
                    return false;
            }
        }

        public bool HasABadShortcut_SingleSlash
        {
            get
            {
                if (this.argumentsField == null)
                    return false;
                foreach (string arg in this.argumentsField.Split(new char[] { ' ' }))
                {
                    if ((arg.StartsWith(@"\") && !arg.StartsWith(@"\\")) || (arg.StartsWith("\"\\") && !arg.StartsWith("\"\\\\")))
                        return true;
                }
                return false;
            }
        }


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

        public string File
        {
            get
            {
                return this.fileField;
            }
            set
            {
                this.fileField = value;
            }
        }

        public string Target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
            }
        }

        public string Arguments
        {
            get
            {
                return this.argumentsField;
            }
            set
            {
                this.argumentsField = value;
            }
        }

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

        public string AppUserModelId
        {
            get
            {
                return this.appUserModelIdField;
            }
            set
            {
                this.appUserModelIdField = value;
            }
        }

        public System.Nullable<uint> AppUserModelStartPinOption
        {
            get
            {
                if (this.appUserModelStartPinOptionFieldSpecified)
                    return this.appUserModelStartPinOptionField;
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    this.appUserModelStartPinOptionFieldSpecified = true;
                    this.appUserModelStartPinOptionField = (uint)value;
                }
                else
                    this.appUserModelStartPinOptionFieldSpecified = false;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppUserModelStartPinOptionSpecified
        {
            get
            {
                return this.appUserModelStartPinOptionFieldSpecified;
            }
            set
            {
                this.appUserModelStartPinOptionFieldSpecified = value;
            }
        }

        public System.Nullable<bool> AppUserModelExcludeFromShowInNewInstall
        {
            get
            {
                if (this.AppUserModelExcludeFromShowInNewInstallSpecified)
                    return this.appUserModelExcludeFromShowInNewInstallField;
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    this.appUserModelExcludeFromShowInNewInstallField = (bool)value;
                    this.appUserModelExcludeFromShowInNewInstallFieldSpecified = true;
                }
                else
                    this.appUserModelExcludeFromShowInNewInstallFieldSpecified = false;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppUserModelExcludeFromShowInNewInstallSpecified
        {
            get
            {
                return this.appUserModelExcludeFromShowInNewInstallFieldSpecified;
            }
            set
            {
                this.appUserModelExcludeFromShowInNewInstallFieldSpecified = value;
            }
        }

        public string AppUserModelExcludeFromShowInNewInstallAsText
        {
            get
            {
                if (this.appUserModelExcludeFromShowInNewInstallFieldSpecified)
                {
                    if (this.appUserModelExcludeFromShowInNewInstallField == false)
                        return "False";
                    else
                        return "True";
                }
                else
                    return "Not Specified";
            }
            set
            {
                if (value.Equals("False"))
                {
                    this.appUserModelExcludeFromShowInNewInstallFieldSpecified = true;
                    this.appUserModelExcludeFromShowInNewInstallField = false;
                }
                else if (value.Equals("True"))
                {
                    this.appUserModelExcludeFromShowInNewInstallFieldSpecified = true;
                    this.appUserModelExcludeFromShowInNewInstallField = true;
                }
                else
                    this.appUserModelExcludeFromShowInNewInstallFieldSpecified = false;
            }
        }


        public string WorkingDirectory
        {
            get
            {
                return this.workingDirectoryField;
            }
            set
            {
                this.workingDirectoryField = value;
            }
        }

        public uint ShowCommand
        {
            get
            {
                if (this.ShowCommandSpecified)
                    return this.showCommandField;
                else
                    return (uint)ShowCommands.NOT_SPECIFIED;
            }
            set
            {
                switch (value)
                {
                    case (uint)ShowCommands.NOT_SPECIFIED:
                        this.showCommandField = value;
                        this.showCommandFieldSpecified = false; break;
                    case (uint)ShowCommands.SW_SHOWMAXIMIZED:
                        this.showCommandField = value;
                        this.showCommandFieldSpecified = true; break;
                    case (uint)ShowCommands.SW_SHOWMINNOACTIVE:
                        this.showCommandField = value;
                        this.showCommandFieldSpecified = true; break;
                    default:
                        this.showCommandField = (uint)ShowCommands.SW_SHOWNORMAL;
                        this.showCommandFieldSpecified = true; break;
                }
            }
        }

        public string ShowCommandAsText
        {
            get
            {
                if (this.showCommandFieldSpecified)
                {
                    switch (this.showCommandField)
                    {
                        case (uint)ShowCommands.SW_SHOWMAXIMIZED:
                            return ShowCommands.SW_SHOWMAXIMIZED.ToString(); 
                        case (uint)ShowCommands.SW_SHOWMINNOACTIVE:
                            return ShowCommands.SW_SHOWMINNOACTIVE.ToString(); 
                        case (uint)ShowCommands.SW_SHOWNORMAL:
                        default:
                            return ShowCommands.SW_SHOWNORMAL.ToString();
                    }
                }
                else
                    return ShowCommands.NOT_SPECIFIED.ToString();
            }
            set
            {
                if (value.Equals(ShowCommands.SW_SHOWMAXIMIZED.ToString()))
                {
                    this.showCommandFieldSpecified = true;
                    this.showCommandField = (uint)ShowCommands.SW_SHOWMAXIMIZED;
                }
                else if (value.Equals(ShowCommands.SW_SHOWMINNOACTIVE.ToString()))
                {
                    this.showCommandFieldSpecified = true;
                    this.showCommandField = (uint)ShowCommands.SW_SHOWMINNOACTIVE;
                }
                else if (value.Equals(ShowCommands.SW_SHOWNORMAL.ToString()))
                {
                    this.showCommandFieldSpecified = true;
                    this.showCommandField = (uint)ShowCommands.SW_SHOWNORMAL;
                }
                else
                {
                    this.showCommandFieldSpecified = false;
                    this.showCommandField = (uint)ShowCommands.NOT_SPECIFIED;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowCommandSpecified
        {
            get
            {
                return this.showCommandFieldSpecified;
            }
            set
            {
                this.showCommandFieldSpecified = value;
            }
        }

        public System.Nullable<ushort> Hotkey
        {
            get
            {
                if (this.hotkeyFieldSpecified)
                    return this.hotkeyField;
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    this.hotkeyField = (ushort)value;
                    this.hotkeyFieldSpecified = true;
                }
                else
                    this.hotkeyFieldSpecified = false;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HotkeySpecified
        {
            get
            {
                return this.hotkeyFieldSpecified;
            }
            set
            {
                this.hotkeyFieldSpecified = value;
            }
        }

        public CT_RegistryValueStringWithEncoding Description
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

        public string UnknownStuff;

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool success = true;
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
                                    break;
                                case "SHORTCUT":
                                    break;
                                case "FILE":
                                    try
                                    {
                                        this.File = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in File sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "TARGET":
                                    try
                                    {
                                        this.Target = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Target sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "APPUSERMODELID":
                                    try
                                    {
                                        this.AppUserModelId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in AppUserModeID sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "APPUSERMODELSTARTPINOPTION":
                                    try
                                    {
                                        this.AppUserModelStartPinOption = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.AppUserModelStartPinOptionSpecified = true;
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in AppUserModelStartPinNoOption sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "APPUSERMODELEXCLUDEFROMSHOWINNEWINSTALL":
                                    try
                                    {
                                        this.AppUserModelExcludeFromShowInNewInstall = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.AppUserModelExcludeFromShowInNewInstallSpecified = true;
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in AppUserModelExcludeFromShowInNewInstall sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "HOTKEY":
                                    try
                                    {
                                        this.Hotkey = (ushort)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.HotkeySpecified = true;
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Hotkey sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "ICON":
                                    try
                                    {
                                        this.Icon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Icon sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "ARGUMENTS":
                                    try
                                    {
                                        this.Arguments = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Arguments sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "WORKINGDIRECTORY":
                                    try
                                    {
                                        this.WorkingDirectory = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in WorkingDirectory sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "DESCRIPTION":
                                    try
                                    {
                                        this.Description = new CT_RegistryValueStringWithEncoding();
                                        this.Description.Value = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Description sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "SHOWCOMMAND":
                                    try
                                    {
                                        this.ShowCommand = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.ShowCommandSpecified = true;
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ShowCommand sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                case "APPLICATIONID":
                                    try
                                    {
                                        this.ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception exS)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ApplicationId sub-element of Shortcut element: " + exS.Message, 1001);
                                        success = false;
                                    }
                                    break;
                                default:
                                    string uKS = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of Shortcut element: " + uKS, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_Shortcut:ReadXml: Unknown element=" + uKS);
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
                            success = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception  in Shortcut element: " + ex.Message, 1001);
                success = false;
            }
            return success;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;

            {
                xW.WriteStartElement("appv", "Shortcut", null);

                if (File != null)
                {
                    xW.WriteElementString("appv", "File", null, File);
                }
                if (Target != null)
                {
                    xW.WriteElementString("appv", "Target", null, Target);
                }
                if (Icon != null)
                {
                    xW.WriteElementString("appv", "Icon", null, Icon);
                }
                if (Arguments != null)
                {
                    xW.WriteElementString("appv", "Arguments", null, Arguments);
                }
                if (WorkingDirectory != null)
                {
                    xW.WriteElementString("appv", "WorkingDirectory", null, WorkingDirectory);
                }
                if (AppUserModelId != null)
                {
                    xW.WriteElementString("appv", "AppUserModelId", null, AppUserModelId);
                }
                if (Description != null)
                {
                    if (!Description.WriteXml(xW,"appv", "Description"))
                    {
                        success = false;
                    }                
                }
                if (this.AppUserModelStartPinOptionSpecified)
                {
                    xW.WriteElementString("appv", "AppUserModelStartPinOption", null, AppUserModelStartPinOption.ToString().ToLower());
                }
                if (this.AppUserModelExcludeFromShowInNewInstallSpecified)
                {
                    xW.WriteElementString("appv", "AppUserModelExcludeFromShowInNewInstall", null, AppUserModelExcludeFromShowInNewInstall.ToString().ToLower());
                }
                if (this.HotkeySpecified)
                {
                    xW.WriteElementString("appv", "Hotkey", null, Hotkey.ToString().ToLower());
                }
                if (this.ShowCommandSpecified)
                {
                    xW.WriteElementString("appv", "ShowCommand", null, ShowCommand.ToString());
                }
                if (ApplicationId != null)
                {
                    xW.WriteElementString("appv", "ApplicationId", null, ApplicationId);
                }
                xW.WriteEndElement();
            }

            return success;
        }

    }
}
