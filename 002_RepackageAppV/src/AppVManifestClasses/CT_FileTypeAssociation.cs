using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using RepackageAppV;


namespace AppVManifestClasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_FileTypeAssociation {
        
        private CT_FileExtension fileExtensionField;
        
        private CT_FtaProgId progIdField;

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

        public ImageSource ProgIdIconSource
        {
            get {
                try
                {
                    string IconFileToGet = null;
                    if (ProgId != null)
                    {
                        if (ProgId.DefaultIcon != null)
                        {
                            if (ProgId.DefaultIcon.Length > 0)
                            {
                                IconFileToGet = ProgId.DefaultIcon;
                            }
                        }
                    }
                    if (IconFileToGet != null)
                    {
                        return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder + @"\Root\VFS\" + IconFileToGet.Replace("[{", "").Replace("}]", ""));
                    }
                }
                catch
                {

                }
                return null;
            }
        }


        public bool IsFext
        {
            get
            {
                if (FileExtension != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsProgId
        {
            get
            {
                if (ProgId != null)
                {
                    return true;
                }
                return false;
            }
        }

        public string GetFextToolTip
        {
            get
            {
                string ret;


                ret = "FileExtension Full Detail:";
                if (FileExtension != null && FileExtension.MimeAssociationSpecified)
                {
                    ret += " MimeAssociation=" + FileExtension.MimeAssociation.ToString();
                }
                ret += "\n";
                if (FileExtension != null)
                {

                    if (FileExtension.Name != null)
                    {
                        ret += "    Name=" + FileExtension.Name + "\n";
                    }
                    if (FileExtension.ContentType != null)
                    {
                        ret += "    ContentType=" + FileExtension.ContentType + "\n";
                    }
                    if (FileExtension.PerceivedType != null)
                    {
                        ret += "    PerceivedType=" + FileExtension.PerceivedType + "\n";
                    }
                    if (FileExtension.OpenWithList != null)
                    {
                        ret += "    OpenWith:\n";
                        foreach (string owString in FileExtension.OpenWithList)
                        {
                            ret += "        " + owString + "\n";
                        }
                    }
                    if (FileExtension.OpenWithProgIds != null)
                    {
                        ret += "    OpenWithProgIds:\n";
                        foreach (string pString in FileExtension.OpenWithProgIds)
                        {
                            ret += "        " + pString + "\n";
                        }
                    }
                    if (FileExtension.PreviewHandler != null)
                    {
                        if (FileExtension.PreviewHandler.ClassId != null)
                        {
                            ret += "    PreviewHandler=" + FileExtension.PreviewHandler.ClassId + "\n";
                        }
                    }
                    if (FileExtension.ProgId != null)
                    {
                        ret += "    ProgId=" + FileExtension.ProgId + "\n";
                    }
                    if (FileExtension.ProgIdShellNew != null)
                    {
                        ret += "    ProgIdShellNew:\n";
                        if (FileExtension.ProgIdShellNew.Command != null)
                        {
                            ret += "        Command=" + FileExtension.ProgIdShellNew.Command + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.DataBinary != null)
                        {
                            ret += "        DataBinary=[" + FileExtension.ProgIdShellNew.DataBinary.Length.ToString() + " bytes long]\n";
                        }
                        if (FileExtension.ProgIdShellNew.DataText != null)
                        {
                            ret += "        DataText=" + FileExtension.ProgIdShellNew.DataText + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.FileName != null)
                        {
                            ret += "        FileName=" + FileExtension.ProgIdShellNew.FileName + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.Handler != null)
                        {
                            ret += "        Handler=" + FileExtension.ProgIdShellNew.Handler + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.IconPath != null)
                        {
                            ret += "        IconPath=" + FileExtension.ProgIdShellNew.IconPath + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.ItemName != null)
                        {
                            ret += "        ItemName=" + FileExtension.ProgIdShellNew.ItemName + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.MenuText != null)
                        {
                            ret += "        MenuText=" + FileExtension.ProgIdShellNew.MenuText + "\n";
                        }
                        if (FileExtension.ProgIdShellNew.NullFileSpecified)
                        {
                            ret += "        NullFile=" + FileExtension.ProgIdShellNew.NullFile.ToString() + "\n";
                        }
                    }
                    if (FileExtension.ShellNew != null)
                    {
                        ret += "    ShellNew:\n";
                        if (FileExtension.ShellNew.Command != null)
                        {
                            ret += "        Command=" + FileExtension.ShellNew.Command + "\n";
                        }
                        if (FileExtension.ShellNew.DataBinary != null)
                        {
                            ret += "        DataBinary=[" + FileExtension.ShellNew.DataBinary.Length.ToString() + " bytes long]\n";
                        }
                        if (FileExtension.ShellNew.DataText != null)
                        {
                            ret += "        DataText=" + FileExtension.ShellNew.DataText + "\n";
                        }
                        if (FileExtension.ShellNew.FileName != null)
                        {
                            ret += "        FileName=" + FileExtension.ShellNew.FileName + "\n";
                        }
                        if (FileExtension.ShellNew.Handler != null)
                        {
                            ret += "        Handler=" + FileExtension.ShellNew.Handler + "\n";
                        }
                        if (FileExtension.ShellNew.IconPath != null)
                        {
                            ret += "        IconPath=" + FileExtension.ShellNew.IconPath + "\n";
                        }
                        if (FileExtension.ShellNew.ItemName != null)
                        {
                            ret += "        ItemName=" + FileExtension.ShellNew.ItemName + "\n";
                        }
                        if (FileExtension.ShellNew.MenuText != null)
                        {
                            ret += "        MenuText=" + FileExtension.ShellNew.MenuText + "\n";
                        }
                        if (FileExtension.ShellNew.NullFileSpecified)
                        {
                            ret += "        NullFile=" + FileExtension.ShellNew.NullFile.ToString() + "\n";
                        }
                    }
                }
                return ret;
            }
        }

        public string GetProgIdToolTip
        {
            get
            {
                string ret = "";

                if (ProgId != null)
                {
                    if (ProgId.CurrentVersionProgId != null)
                    {
                        ret += "CurrentVersionProgId=" + ProgId.CurrentVersionProgId + "\n";
                    }
                    if (ProgId.AppUserModelId != null)
                    {
                        ret += "AppUserModelId=" + ProgId.AppUserModelId + "\n";
                    }
                    if (ProgId.BrowserFlagsSpecified)
                    {
                        ret += "BrowserFlags=" + ProgId.BrowserFlags.ToString() + "\n";
                    }
                    if (ProgId.DefaultIcon != null)
                    {
                        ret += "DefaultIcon=" + ProgId.DefaultIcon + "\n";
                    }
                    if (ProgId.EditFlagsSpecified)
                    {
                        ret += "EditFlags=" + ProgId.EditFlags.ToString() + "\n";
                    }
                    if (ProgId.ShellCommands != null)
                    {
                        ret += "ShellCommands ";
                        if (ProgId.ShellCommands.DefaultCommand != null)
                        {
                            ret += "DefaultCommand=" + ProgId.ShellCommands.DefaultCommand;
                        }
                        ret += "\n";
                        foreach (CT_ShellCommand sc in ProgId.ShellCommands.ShellCommand)
                        {
                            ret += "    ShellCommand:\n";
                            if ((sc.Name != null) && (sc.Name.Value != null))
                            {
                                ret += "        Name=" + sc.Name.Value + "\n";
                            }
                            if (sc.ApplicationId != null)
                            {
                                ret += "        ApplicationId=" + sc.ApplicationId + "\n";
                            }
                            if (sc.CommandLine != null)
                            {
                                ret += "        CommandLine=" + sc.CommandLine + "\n";
                            }
                            if (sc.DdeExec != null)
                            {
                                ret += "        DdeExec:\n";
                                if (sc.DdeExec.Application != null)
                                {
                                    ret += "            Application=" + sc.DdeExec.Application + "\n";
                                }
                                if (sc.DdeExec.DdeCommand != null)
                                {
                                    ret += "            DdeCommand=" + sc.DdeExec.DdeCommand + "\n";
                                }
                                if (sc.DdeExec.IfExec != null)
                                {
                                    ret += "            IfExec=" + sc.DdeExec.IfExec + "\n";
                                }
                                if (sc.DdeExec.Topic != null)
                                {
                                    ret += "            Topic=" + sc.DdeExec.Topic + "\n";
                                }
                            }
                            if (sc.DropTargetClassId != null)
                            {
                                ret += "        DropTargetClassId=" + sc.DropTargetClassId + "\n";
                            }
                            if (sc.ExtendedSpecified)
                            {
                                ret += "        Extended=" + sc.Extended.ToString() + "\n";
                            }
                            if ((sc.FriendlyName != null) && (sc.FriendlyName.Value != null))
                            {
                                ret += "        FriendlyName=" + sc.FriendlyName.Value + "\n";
                            }
                            if (sc.LegacyDisableSpecified)
                            {
                                ret += "        LegacyDisable=" + sc.LegacyDisable.ToString() + "\n";
                            }
                            if (sc.SuppressionPolicySpecified)
                            {
                                ret += "        SuppressionPolicy=" + sc.SuppressionPolicy.ToString() + "\n";
                            }
                        }
                    }
                }


                return ret;
            }
        }

        public string DisplayFileExtension
        {
            get
            {
                string ret = "Extention: ";
                if (FileExtension != null)
                {
                    if (FileExtension.Name != null)
                    {
                        return ret + FileExtension.Name;
                    }
                }
                ret = "[No Extension]";
                return ret;
            }
        }
        public string DisplayProgIdElementName
        {
            get
            {
                string ret = "ProgId: ";
                if (ProgId != null)
                {
                    if (ProgId.Name != null)
                    {
                        return ret + ProgId.Name;
                    }
                }
                return ret + "[No ProgId]";
            }
        }

        public bool ReadXml(XmlReader xR)
        {

            // Go through the child elements finding all those relevant to this element
            bool rc = true;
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
                                    break; // <Extension xmlns and attributes Category=MicrosoftWindowsAppV and Name=AppV.FileTypeAssociation
                                case "FILETYPEASSOCIATION":
                                    break; // the main element already processed
                                case "FILEEXTENSION":
                                    try
                                    {
                                        FileExtension = new CT_FileExtension();
                                        if (!FileExtension.ReadXml(xR.ReadSubtree()))
                                        {
                                            rc = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in FileExtension sub-element of FileTypeAssociation element: " + ex.Message, 1001);
                                        rc = false;
                                    }
                                    break;
                                case "PROGID":
                                    try
                                    {
                                        ProgId = new CT_FtaProgId();
                                        if (!ProgId.ReadXml(xR.ReadSubtree()))
                                        {
                                            rc = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ProgId sub-element of FileTypeAssociation element: " + ex.Message, 1001);
                                        rc = false;
                                    }
                                    break;
                                default:
                               
                                    string xmlName = xR.Name;
        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:unexpected sub-element of FileTypeAssociation element: " + xmlName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_FileTypeAssociation:ReadXml: Unknown element=" + xmlName);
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
                            rc = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception  in FileTypeAssociation element: " + ex.Message, 1001);
                rc = false;
            }
            return rc;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool rc = true;

            xW.WriteStartElement("appv", "FileTypeAssociation", null);
            if (FileExtension != null)
            {
                if (!FileExtension.WriteXml(xW))
                {
                    rc = false;
                }
            }
            if (ProgId != null)
            {
                if (!ProgId.WriteXml(xW))
                {
                    rc = false;
                }
            }


            xW.WriteEndElement();

            return rc;
        }

        public string UnknownStuff;

        public CT_FileExtension FileExtension {
            get {
                return this.fileExtensionField;
            }
            set {
                this.fileExtensionField = value;
            }
        }
        
        public CT_FtaProgId ProgId {
            get {
                return this.progIdField;
            }
            set {
                this.progIdField = value;
            }
        }
      
        private bool _UIEditing_IsEnabled = true;
}
}
