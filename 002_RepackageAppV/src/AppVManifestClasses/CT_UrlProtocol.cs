using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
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
    public class CT_UrlProtocol {
        
        private string nameField;
        
        private CT_ApplicationURLProtocol applicationURLProtocolField;
        
        private CT_AsyncPluggableProtocol asyncPluggableProtocolField;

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

        public string GetUrlToolTip
        {
            get
            {
                string ret = "URL Protocol Handler:\n";
                if (Name != null)
                {
                    ret += "    Name=" + Name + "\n";
                }
                if (ApplicationURLProtocol != null)
                {
                    ret += "    ApplicationUrlProtocol:\n";
                    if (ApplicationURLProtocol.CLSID != null)
                    {
                        ret += "        CLSID=" + ApplicationURLProtocol.CLSID + "\n";
                    }
                    if (ApplicationURLProtocol.AppUserModelId != null)
                    {
                        ret += "        AppUserModelId=" + ApplicationURLProtocol.AppUserModelId + "\n";
                    }
                    if (ApplicationURLProtocol.DefaultIcon != null)
                    {
                        ret += "        DefaultIcon=" + ApplicationURLProtocol.DefaultIcon + "\n";
                    }
                    if ((ApplicationURLProtocol.Description != null) && (ApplicationURLProtocol.Description.Value != null))
                    {
                        ret += "        Description=" + ApplicationURLProtocol.Description.Value + "\n";
                    }
                    if (ApplicationURLProtocol.EditFlagsSpecified)
                    {
                        ret += "        EditFlags=" + ApplicationURLProtocol.EditFlags.ToString() + "\n";
                    }
                    if (ApplicationURLProtocol.ExplorerFlagsSpecified)
                    {
                        ret += "        ExplorerFlags=" + ApplicationURLProtocol.ExplorerFlags.ToString() + "\n";
                    }
                    if ((ApplicationURLProtocol.FriendlyTypeName != null) && (ApplicationURLProtocol.FriendlyTypeName.Value != null))
                    {
                        ret += "        FriendlyTypeName=" + ApplicationURLProtocol.FriendlyTypeName.Value + "\n";
                    }
                    if ((ApplicationURLProtocol.InfoTip != null) && (ApplicationURLProtocol.InfoTip.Value != null))
                    {
                        ret += "        InfoTip=" + ApplicationURLProtocol.InfoTip.Value + "\n";
                    }
                    if (ApplicationURLProtocol.ShellCommands != null)
                    {
                        ret += "        ShellCommands:";
                        if (ApplicationURLProtocol.ShellCommands.DefaultCommand != null)
                        {
                            ret += " DefaultCommand=" + ApplicationURLProtocol.ShellCommands.DefaultCommand;
                        }
                        ret += "\n";
                        foreach (CT_UrlProtocolShellCommand sc in ApplicationURLProtocol.ShellCommands.ShellCommand)
                        {
                            ret += "            ShellCommand:\n";
                            if ((sc.Name != null) && (sc.Name.Value != null))
                            {
                                ret += "                Name=" + sc.Name.Value + "\n";
                            }
                            if ((sc.FriendlyName != null) && (sc.FriendlyName.Value != null))
                            {
                                ret += "                FriendlyName=" + sc.FriendlyName.Value + "\n";
                            }
                            if (sc.ApplicationId != null)
                            {
                                ret += "                ApplicationId=" + sc.ApplicationId + "\n";
                            }
                            if (sc.CommandLine != null)
                            {
                                ret += "                CommandLine=" + sc.CommandLine + "\n";
                            }
                            if (sc.DdeExec != null)
                            {
                                ret += "                DdeExec:\n";
                                if (sc.DdeExec.Application != null)
                                {
                                    ret += "                    Application=" + sc.DdeExec.Application + "\n";
                                }
                                if (sc.DdeExec.DdeCommand != null)
                                {
                                    ret += "                    DdeCommand=" + sc.DdeExec.DdeCommand + "\n";
                                }
                                if (sc.DdeExec.IfExec != null)
                                {
                                    ret += "                    IfExec=" + sc.DdeExec.IfExec + "\n";
                                }
                                if (sc.DdeExec.NoActivateHandler != null)
                                {
                                    ret += "                    NoActivateHandler=" + sc.DdeExec.NoActivateHandler + "\n";
                                }
                                if (sc.DdeExec.Topic != null)
                                {
                                    ret += "                    Topic=" + sc.DdeExec.Topic + "\n";
                                }
                            }
                            if (sc.DropTargetClassId != null)
                            {
                                ret += "                DropTargetClassId=" + sc.DropTargetClassId + "\n";
                            }
                            if (sc.ExtendedSpecified)
                            {
                                ret += "                Extended=" + sc.Extended.ToString() + "\n";
                            }
                            if (sc.LegacyDisableSpecified)
                            {
                                ret += "                LegacyDisable=" + sc.LegacyDisable.ToString() + "\n";
                            }
                            if (sc.SuppressionPolicySpecified)
                            {
                                ret += "                SuppressionPolicy=" + sc.SuppressionPolicy.ToString() + "\n";
                            }
                        }
                    }
                    if (ApplicationURLProtocol.ShellFolder != null)
                    {
                        ret += "        ShellFolder=" + ApplicationURLProtocol.ShellFolder + "\n";
                    }
                    if (ApplicationURLProtocol.SourceFilter != null)
                    {
                        ret += "        SourceFilter=" + ApplicationURLProtocol.SourceFilter + "\n";
                    }
                    if (ApplicationURLProtocol.UseOriginalUrlEncodingSpecified)
                    {
                        ret += "        UseOriginalUrlEncoding=" + ApplicationURLProtocol.UseOriginalUrlEncoding.ToString() + "\n";
                    }
                    if (ApplicationURLProtocol.WebNavigableCLSID != null)
                    {
                        ret += "        WebNavigableCLSID=" + ApplicationURLProtocol.WebNavigableCLSID + "\n";
                    }
                }
                if (AsyncPluggableProtocol != null)
                {
                    ret += "    AsyncPluggableProtocol:\n";
                    if (AsyncPluggableProtocol.CLSID != null)
                    {
                        ret += "        CLSID=" + AsyncPluggableProtocol.CLSID + "\n";
                    }
                    if (AsyncPluggableProtocol.Description != null)
                    {
                        ret += "        Description=" + AsyncPluggableProtocol.Description + "\n";
                    }
                }
                return ret;
            }
        }


        public ImageSource IconSource
        {
            get
            {
                try
                {
                    string IconFileToGet = null;
                    if (ApplicationURLProtocol != null)
                    {
                        if (ApplicationURLProtocol.DefaultIcon != null)
                        {
                            if (ApplicationURLProtocol.DefaultIcon.Length > 0)
                            {
                                IconFileToGet = ApplicationURLProtocol.DefaultIcon;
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
                                    break; // <Extension xmlns and attributes Category=MicrosoftWindowsAppV
                                case "URLPROTOCOL":
                                    break; // main element already handled
                                case "NAME":
                                    try
                                    {
                                        Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Name sub-element of UrlProtocol extension element: " + ex.Message, 1001);
                                        rc = false;
                                    }
                                    
                                    break;
                                case "APPLICATIONURLPROTOCOL":
                                    try
                                    {
                                        ApplicationURLProtocol = new CT_ApplicationURLProtocol();
                                        if (!ApplicationURLProtocol.ReadXml(xR.ReadSubtree()))
                                        {
                                            rc = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ApplicationUrlProtocol sub-element of UrlProtocol extension element: " + ex.Message, 1001);
                                        rc = false;
                                    }
                                    break;
                                case "ASYNCHPLUGGABLEPROTOCOL":
                                    try
                                    {
                                        AsyncPluggableProtocol = new CT_AsyncPluggableProtocol();
                                        if (!AsyncPluggableProtocol.ReadXml(xR.ReadSubtree()))
                                        {
                                            rc = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in AsynchPluggableProtocol sub-element of UrlProtocol extension element: " + ex.Message, 1001);
                                        rc = false;
                                    }
                                    break;
                                default:
                                   
                                    string xmlName = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of UrlProtocol extension element: " + xmlName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_UrlProtocol:ReadXml: Unknown element=" + xmlName);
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
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in UrlProtocol extension element: " + ex.Message, 1001);
                rc = false;
            }
            return rc;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool rc = true;

            xW.WriteStartElement("appv", "URLProtocol", null);
            if (Name != null)
            {
                xW.WriteElementString("appv", "Name", null, Name);
            }
            if (ApplicationURLProtocol != null)
            {
                if (!ApplicationURLProtocol.WriteXml(xW, "appv"))
                {
                    rc = false;
                }
            }
            if (AsyncPluggableProtocol != null)
            {
                if (!AsyncPluggableProtocol.WriteXml(xW, "appv"))
                {
                    rc = false;
                }
            }


            xW.WriteEndElement();

            return rc;
        }

        public string UnknownStuff;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public CT_ApplicationURLProtocol ApplicationURLProtocol {
            get {
                return this.applicationURLProtocolField;
            }
            set {
                this.applicationURLProtocolField = value;
            }
        }
        
        public CT_AsyncPluggableProtocol AsyncPluggableProtocol {
            get {
                return this.asyncPluggableProtocolField;
            }
            set {
                this.asyncPluggableProtocolField = value;
            }
        }
       
        private bool _UIEditing_IsEnabled = true;
}
}
