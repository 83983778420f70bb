using RepackageAppV;

namespace AppVManifestClasses
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_AsyncPluggableProtocol {
    private string cLSIDField;

    private string descriptionField;

    public string UnknownStuff;

    /// <remarks/>
    public string CLSID {
      get {
        return this.cLSIDField;
      }
      set {
        this.cLSIDField = value;
      }
    }

    /// <remarks/>
    public string Description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
      }
    }
        //
        // -- Reading an XML snippet containing just the protocol part of the manifest (which we designed for this library).
        //
        public bool ReadXml( System.Xml.XmlReader xR)
        {
            bool bRet = true;
            try
            {
                while (xR.Read())
                {
                    string name;

                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "ASYNCHPLUGGABLEPROTOCOL": // no attributes for this element it turns out
                                    break;

                                case "CLSID":
                                    try
                                    {
                                        CLSID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in CLSID sub-element of AsynchPluggableProtocol extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "DESCRIPTION":
                                    try
                                    {
                                        Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in Description sub-element of AsynchPluggableProtocol extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                default:
                                    name = xR.Name;
                                    // don't expect this one to ever have children.
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    bRet = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Unknown sub-element of AsynchPluggableProtocol extension element: " + name, RepackageAppv.ANALYSIS_ID_UNKNOWN_MANIFEST_ITEM);
                                    Added_Package.ManifestDebugToLog(1, "CT_AsyncPluggableProtocol:ReadXml: Unknown element=" + name);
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
                            bRet = false;
                            break;
                    }
                }
            }

            catch (System.Exception ex)   // totally unexpected, I really don't think I should get here because I try to catch everything in all the places that should catch it.
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing:Exception in AsynchPluggableProtocol extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Write the XML for the snippet of the extension
        /// </summary>
        /// <param name="xW">XMLWriter for generating it</param>
        /// <param name="prefix">Defaults to "appv" on a (pacakge subtree) call</param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool bRet = true;   // assume success

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "AsynchPluggableProtocol", null);// e.g. <appv:AsynchPluggableProtocol ...
            }
            else
            {
                xW.WriteStartElement("AsynchPluggableProtocol", null); // e.g. <AsynchPluggableProtocol ...
            }

            if (CLSID != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "CLSID", null, CLSID);
                }
                else
                {
                    xW.WriteElementString("CLSID", null, CLSID);
                }
            }

            if (Description != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "Description", null, Description);
                }
                else
                {
                    xW.WriteElementString("Description", null, Description);
                }
            }

            xW.WriteEndElement();

            return bRet;
        }
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_UrlProtocolDdeExec {

        private string noActivateHandlerField;

        private string applicationField;

        private string topicField;

        private string ddeCommandField;

        private string ifExecField;

        public string UnknownStuff;

        /// <remarks/>
        public string NoActivateHandler
        {
            get
            {
                return this.noActivateHandlerField;
            }
            set
            {
                this.noActivateHandlerField = value;
            }
        }

        /// <remarks/>
        public string Application
        {
            get
            {
                return this.applicationField;
            }
            set
            {
                this.applicationField = value;
            }
        }

        /// <remarks/>
        public string Topic
        {
            get
            {
                return this.topicField;
            }
            set
            {
                this.topicField = value;
            }
        }

        /// <remarks/>
        public string DdeCommand
        {
            get
            {
                return this.ddeCommandField;
            }
            set
            {
                this.ddeCommandField = value;
            }
        }

        /// <remarks/>
        public string IfExec
        {
            get
            {
                return ifExecField;
            }
            set
            {
                ifExecField = value;
            }
        }
        //
        // -- Reading an XML snippet containing just the protocol part of the manifest (which we designed for this library).
        //
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bRet = true;
            try
            {
                while (xR.Read())
                {
                    string name;

                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "DDEEXEC": // no attributes for this element it turns out
                                    break;

                                case "NOACTIVATEHANDLER":
                                    try
                                    {
                                        NoActivateHandler = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in NoActivateHandler sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "APPLICATION":
                                    try
                                    {
                                        Application = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in Application sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "TOPIC":
                                    try
                                    {
                                        Topic = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in Topic sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "DDECOMMAND":
                                    try
                                    {
                                        DdeCommand = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in DdeCommand sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "IFEXEC":
                                    try
                                    {
                                        IfExec = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in IfExec sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                default:
                                    name = xR.Name;
                                    // don't expect this one to ever have children.
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    bRet = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Unknown sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + name, RepackageAppv.ANALYSIS_ID_UNKNOWN_MANIFEST_ITEM);
                                    Added_Package.ManifestDebugToLog(1, "CT_UrlProtocolDdeExec:ReadXml: Unknown element=" + name);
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
                            bRet = false;
                            break;
                    }
                }
            }

            catch (System.Exception ex)   // totally unexpected, I really don't think I should get here because I try to catch everything in all the places that should catch it.
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing:Exception in ApplicationUrlProtocol/ShellCommands/ShellCommand/DdeExec extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Write the XML for the snippet of the extension
        /// </summary>
        /// <param name="xW">XMLWriter for generating it</param>
        /// <param name="prefix">Defaults to "appv" on a (pacakge subtree) call</param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool bRet = true;   // assume success

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "DdeExec", null);// e.g. <appv:DdeExec ...
            }
            else
            {
                xW.WriteStartElement("DdeExec", null); // e.g. <DdeExec ...
            }

            if (NoActivateHandler != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "NoActivateHandler", null, NoActivateHandler);
                }
                else
                {
                    xW.WriteElementString("NoActivateHandler", null, NoActivateHandler);
                }
            }

            if (Application != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "Application", null, Application);
                }
                else
                {
                    xW.WriteElementString("Application", null, Application);
                }
            }

            if (Topic != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "Topic", null, Topic);
                }
                else
                {
                    xW.WriteElementString("Topic", null, Topic);
                }
            }

            if (DdeCommand != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "DdeCommand", null, DdeCommand);
                }
                else
                {
                    xW.WriteElementString("DdeCommand", null, DdeCommand);
                }
            }

            if (IfExec != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "IfExec", null, IfExec);
                }
                else
                {
                    xW.WriteElementString("IfExec", null, IfExec);
                }
            }

            xW.WriteEndElement();

            return bRet;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_UrlProtocolShellCommand {

        private string applicationIdField;

        private CT_RegistryKeyNameWithEncoding nameField;

        private CT_RegistryValueStringWithEncoding friendlyNameField;

        private string commandLineField;

        private string dropTargetClassIdField;

        private bool extendedField;

        private bool extendedFieldSpecified;

        private bool legacyDisableField;

        private bool legacyDisableFieldSpecified;

        private uint suppressionPolicyField;

        private bool suppressionPolicyFieldSpecified;

        private CT_UrlProtocolDdeExec ddeExecField;

        public string UnknownStuff;

        /// <remarks/>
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

        /// <remarks/>
        public CT_RegistryKeyNameWithEncoding Name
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

        /// <remarks/>
        public CT_RegistryValueStringWithEncoding FriendlyName
        {
            get
            {
                return this.friendlyNameField;
            }
            set
            {
                this.friendlyNameField = value;
            }
        }

        /// <remarks/>
        public string CommandLine
        {
            get
            {
                return this.commandLineField;
            }
            set
            {
                this.commandLineField = value;
            }
        }

        /// <remarks/>
        public string DropTargetClassId
        {
            get
            {
                return this.dropTargetClassIdField;
            }
            set
            {
                this.dropTargetClassIdField = value;
            }
        }

        /// <remarks/>
        public bool Extended
        {
            get
            {
                return this.extendedField;
            }
            set
            {
                this.extendedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExtendedSpecified
        {
            get
            {
                return this.extendedFieldSpecified;
            }
            set
            {
                this.extendedFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool LegacyDisable
        {
            get
            {
                return this.legacyDisableField;
            }
            set
            {
                this.legacyDisableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LegacyDisableSpecified
        {
            get
            {
                return this.legacyDisableFieldSpecified;
            }
            set
            {
                this.legacyDisableFieldSpecified = value;
            }
        }

        /// <remarks/>
        public uint SuppressionPolicy
        {
            get
            {
                return this.suppressionPolicyField;
            }
            set
            {
                this.suppressionPolicyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SuppressionPolicySpecified
        {
            get
            {
                return this.suppressionPolicyFieldSpecified;
            }
            set
            {
                this.suppressionPolicyFieldSpecified = value;
            }
        }

        /// <remarks/>
        public CT_UrlProtocolDdeExec DdeExec
        {
            get
            {
                return this.ddeExecField;
            }
            set
            {
                this.ddeExecField = value;
            }
        }
        //
        // -- Reading an XML snippet containing just the protocol part of the manifest (which we designed for this library).
        //
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bRet = true;
            try
            {
                while (xR.Read())
                {
                    string name;

                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "SHELLCOMMAND": // no attributes for this element it turns out
                                    break;

                                case "APPLICATIONID":
                                    try
                                    {
                                        ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in ApplicationId sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "NAME":
                                    try
                                    {
                                        Name = new CT_RegistryKeyNameWithEncoding();
                                        if (!Name.ReadXml(xR.ReadSubtree()))    // try to read just the subtree.
                                        {
                                            bRet = false;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in Name sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "FRIENDLYNAME":
                                    try
                                    {
                                        FriendlyName = new CT_RegistryValueStringWithEncoding();
                                        if (!FriendlyName.ReadXml(xR.ReadSubtree()))    // try to read just the subtree.
                                        {
                                            bRet = false;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in FriendlyName sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "COMMANDLINE":
                                    try
                                    {
                                        CommandLine = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in CommandLine sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "DROPTARGETCLASSID":
                                    try
                                    {
                                        DropTargetClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in DropTargetClassId sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "EXTENDED":
                                    try
                                    {
                                        Extended = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        ExtendedSpecified = true;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in Extended sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "LEGACYDISABLE":
                                    try
                                    {
                                        LegacyDisable = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        LegacyDisableSpecified = true;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in LegacyDisable sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "SUPPRESSIONPOLICY":
                                    try
                                    {
                                        SuppressionPolicy = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        SuppressionPolicySpecified = true;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in SuppressionPolicy sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "DDEEXEC":
                                    try
                                    {
                                        DdeExec = new CT_UrlProtocolDdeExec();
                                        if (!DdeExec.ReadXml(xR.ReadSubtree()))    // try to read just the subtree.
                                        {
                                            bRet = false;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in DDExec sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                default:
                                    name = xR.Name;
                                    // don't expect this one to ever have children.
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    bRet = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Unknown sub-element of ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + name, RepackageAppv.ANALYSIS_ID_UNKNOWN_MANIFEST_ITEM);
                                    Added_Package.ManifestDebugToLog(1, "CT_UrlProtocolShellCommand:ReadXml: Unknown element=" + name);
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
                            bRet = false;
                            break;
                    }
                }
            }

            catch (System.Exception ex)   // totally unexpected, I really don't think I should get here because I try to catch everything in all the places that should catch it.
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing:Exception in ApplicationUrlProtocol/ShellCommands/ShellCommand extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Write the XML for the snippet of the extension
        /// </summary>
        /// <param name="xW">XMLWriter for generating it</param>
        /// <param name="prefix">Defaults to "appv" on a (pacakge subtree) call</param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool bRet = true;   // assume success

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "ShellCommand", null);// e.g. <appv:ShellCommand ...
            }
            else
            {
                xW.WriteStartElement("ShellCommand", null); // e.g. <ShellCommand ...
            }

            if (ApplicationId != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "ApplicationId", null, ApplicationId);
                }
                else
                {
                    xW.WriteElementString("ApplicationId", null, ApplicationId);
                }
            }

            if (Name != null)
            {
                Name.WriteXml(xW, prefix, "Name");
            }

            if (FriendlyName != null)
            {
                FriendlyName.WriteXml(xW, prefix, "FriendlyName");
            }

            if (CommandLine != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "CommandLine", null, CommandLine);
                }
                else
                {
                    xW.WriteElementString("CommandLine", null, CommandLine);
                }
            }

            if (DropTargetClassId != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "DropTargetClassId", null, DropTargetClassId);
                }
                else
                {
                    xW.WriteElementString("DropTargetClassId", null, DropTargetClassId);
                }
            }

            if (ExtendedSpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "Extended", null, Extended.ToString().ToLower());
                }
                else
                {
                    xW.WriteElementString("Extended", null, Extended.ToString().ToLower());
                }
            }

            if (LegacyDisableSpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "LegacyDisable", null, LegacyDisable.ToString().ToLower());
                }
                else
                {
                    xW.WriteElementString("LegacyDisable", null, LegacyDisable.ToString().ToLower());
                }
            }

            if (SuppressionPolicySpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "SuppressionPolicy", null, SuppressionPolicy.ToString());
                }
                else
                {
                    xW.WriteElementString("SuppressionPolicy", null, SuppressionPolicy.ToString());
                }
            }

            if (DdeExec != null)
            {
                bool bXmlRet = false;
                if (prefix.Length > 0)
                {
                    bXmlRet = DdeExec.WriteXml(xW, prefix);
                }
                else
                {
                    bXmlRet = DdeExec.WriteXml(xW, "");
                }

                if (!bXmlRet)
                {
                    bRet = false;
                }
            }

            xW.WriteEndElement();

            return bRet;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_RegistryKeyNameWithEncoding {

        private ST_StringEncoding encodingField;

        private bool encodingFieldSpecified;

        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_StringEncoding Encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncodingSpecified
        {
            get
            {
                return this.encodingFieldSpecified;
            }
            set
            {
                this.encodingFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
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

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            // assume everything will go fine until something clearly goes wrong
            bool bRet = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Attribute:
                            try
                            {
                                switch (xR.GetAttribute("Encoding").ToUpper())
                                {
                                    case "DEFAULT":
                                        Encoding = ST_StringEncoding.@default;
                                        EncodingSpecified = true;
                                        break;

                                    case "BASE64":
                                        Encoding = ST_StringEncoding.base64;
                                        EncodingSpecified = true;
                                        break;

                                    default:
                                        // Ignoring option of no encoding, all the ones that have to be encoded are now
                                        bRet = true;
                                        break;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing: Exception reading Encoding attribute of KeyName: " + xR.Name + ": " + ex.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR);
                            }

                            break;

                        case System.Xml.XmlNodeType.Element:
                            try
                            {
                                string encodingAttr = xR.GetAttribute("Encoding");
                                if (encodingAttr != null)
                                {
                                    if (encodingAttr.ToUpper() == "DEFAULT")
                                    {
                                        Encoding = ST_StringEncoding.@default;
                                        EncodingSpecified = true;
                                    }
                                    else if (encodingAttr.ToUpper() == "BASE64")
                                    {
                                        Encoding = ST_StringEncoding.base64;
                                        EncodingSpecified = true;
                                    }
                                }
                                Value = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                            }
                            catch (System.Exception ex) // We assume things are organized in this file correctly, if that is not true we return false.
                            {
                                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing: Exception reading " + xR.Name + " of KeyName element with encoding: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                bRet = false;
                            }

                            break;

                        case System.Xml.XmlNodeType.Whitespace:
                            break;

                        case System.Xml.XmlNodeType.EndElement:
                            break;

                        default:
                            bRet = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)   // Something unexpected went wrong; escalate the error to the caller, we probably shouldn't have gotten this far anyway.
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing: Exception reading " + xR.Name + " of KeyName with encoding: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                bRet = false;
            }

            return bRet;
        }

        public bool WriteXml(System.Xml.XmlWriter xW, string prefix, string localname)
        {
            bool bRet = true;

            xW.WriteStartElement(prefix, localname, null);

            if (EncodingSpecified)
            {
                xW.WriteAttributeString("Encoding", Encoding.ToString());
            }

            xW.WriteString(Value);

            xW.WriteEndElement();

            return bRet;
        }
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CT_UrlProtocolShellCommands {

        private string defaultCommandField;

        private CT_UrlProtocolShellCommand[] shellCommandField;

        public string UnknownStuff;

        /// <remarks/>
        public string DefaultCommand
        {
            get
            {
                return this.defaultCommandField;
            }
            set
            {
                this.defaultCommandField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ShellCommand")]
        public CT_UrlProtocolShellCommand[] ShellCommand
        {
            get
            {
                return this.shellCommandField;
            }
            set
            {
                this.shellCommandField = value;
            }
        }
        public bool ReadXml( System.Xml.XmlReader xR)
        {
            bool bRet = true;
            try
            {
                while (xR.Read())
                {
                    string name;

                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "SHELLCOMMANDS": 
                                    break;

                                case "DEFAULTCOMMAND":
                                    try
                                    {
                                        DefaultCommand = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in DefaultCommand sub-element of ApplicationUrlProtocol/ShellCommands extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                case "SHELLCOMMAND":
                                    try
                                    {
                                        System.Collections.Generic.List<CT_UrlProtocolShellCommand> shellCommandList = new System.Collections.Generic.List<CT_UrlProtocolShellCommand>();
                                        CT_UrlProtocolShellCommand shellCommand;
                                        if (ShellCommand != null)
                                        {
                                            foreach (CT_UrlProtocolShellCommand c in ShellCommand)
                                            {
                                              shellCommandList.Add(c);
                                            }
                                        }                                            
                                        shellCommand = new CT_UrlProtocolShellCommand();
                                        bool bNew = shellCommand.ReadXml(xR.ReadSubtree());
                                        shellCommandList.Add(shellCommand);
                                        if (!bNew)
                                        {
                                            bRet = false;
                                        }
                                        ShellCommand = new CT_UrlProtocolShellCommand[shellCommandList.Count];
                                        for (int i = 0; i < shellCommandList.Count; i++)
                                        {
                                            ShellCommand[i] = shellCommandList[i];
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Exception in ShellCommand sub-element of ApplicationUrlProtocol/ShellCommands extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                                        bRet = false;
                                    }
                                    break;

                                default:
                                    name = xR.Name;
                                    // don't expect this one to ever have children.
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    bRet = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.warn, "AppVManifest Parsing:Unknown sub-element of ApplicationUrlProtocol/ShellCommands extension element: " + name, RepackageAppv.ANALYSIS_ID_UNKNOWN_MANIFEST_ITEM);
                                    Added_Package.ManifestDebugToLog(1, "CT_UrlProtocolShellCommands:ReadXml: Unknown element=" + name);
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
                            bRet = false;
                            break;
                    }
                }
            }

            catch (System.Exception ex)   // totally unexpected, I really don't think I should get here because I try to catch everything in all the places that should catch it.
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.errLevel.error, "AppVManifest Parsing:Exception in ApplicationUrlProtocol/ShellCommands extension element: " + ex.Message, RepackageAppv.ANALYSIS_ID_MANIFEST_ERROR);
                bRet = false;
            }

            return bRet;
        }
        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool bRet = true;   // assume success

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "ShellCommands", null);// e.g. <appv:ShellCommands ...
            }
            else
            {
                xW.WriteStartElement("ShellCommands", null); // e.g. <ShellCommands ...
            }

            if (this.defaultCommandField != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "DefaultCommand", null, this.defaultCommandField);
                }
                else
                {
                    xW.WriteElementString("DefaultCommand", null, this.defaultCommandField);
                }
            }

            if (ShellCommand != null && ShellCommand.Length > 0)
            {
                bool bScRet = false;
                foreach( CT_UrlProtocolShellCommand sc in ShellCommand)
                {
                    if (prefix.Length > 0)
                    {
                        bScRet = sc.WriteXml(xW, prefix);
                    }
                    else
                    {
                        bScRet = sc.WriteXml(xW, "");
                    }

                    if (!bScRet)
                    {
                        bRet = false;
                    }
                }
            }

            xW.WriteEndElement();

            return bRet;
        }
    }
}
