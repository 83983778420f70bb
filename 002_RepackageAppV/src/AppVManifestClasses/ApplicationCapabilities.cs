namespace AppVManifestClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    using RepackageAppV;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ApplicationURLProtocol
    {

        private CT_RegistryValueStringWithEncoding descriptionField;

        private string appUserModelIdField;

        private string defaultIconField;

        private CT_LongPathAsRegValueWithEncoding friendlyTypeNameField;

        private CT_LongPathAsRegValueWithEncoding infoTipField;

        private uint editFlagsField;

        private bool editFlagsFieldSpecified;

        private string sourceFilterField;

        private string shellFolderField;

        private string webNavigableCLSIDField;

        private uint explorerFlagsField;

        private bool explorerFlagsFieldSpecified;

        private uint useOriginalUrlEncodingField;

        private bool useOriginalUrlEncodingFieldSpecified;

        private string cLSIDField;

        private CT_UrlProtocolShellCommands shellCommandsField;
        /// <remarks/>
        public string UnknownStuff;         //If we come across unknown stuff in the XML, stash it here to use when writing out the new manifest.

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
        public CT_LongPathAsRegValueWithEncoding FriendlyTypeName
        {
            get
            {
                return this.friendlyTypeNameField;
            }
            set
            {
                this.friendlyTypeNameField = value;
            }
        }

        /// <remarks/>
        public CT_LongPathAsRegValueWithEncoding InfoTip
        {
            get
            {
                return this.infoTipField;
            }
            set
            {
                this.infoTipField = value;
            }
        }

        /// <remarks/>
        public uint EditFlags
        {
            get
            {
                return this.editFlagsField;
            }
            set
            {
                this.editFlagsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool EditFlagsSpecified
        {
            get
            {
                return this.editFlagsFieldSpecified;
            }
            set
            {
                this.editFlagsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string SourceFilter
        {
            get
            {
                return this.sourceFilterField;
            }
            set
            {
                this.sourceFilterField = value;
            }
        }

        /// <remarks/>
        public string ShellFolder
        {
            get
            {
                return this.shellFolderField;
            }
            set
            {
                this.shellFolderField = value;
            }
        }

        /// <remarks/>
        public string WebNavigableCLSID
        {
            get
            {
                return this.webNavigableCLSIDField;
            }
            set
            {
                this.webNavigableCLSIDField = value;
            }
        }

        /// <remarks/>
        public uint ExplorerFlags
        {
            get
            {
                return this.explorerFlagsField;
            }
            set
            {
                this.explorerFlagsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ExplorerFlagsSpecified
        {
            get
            {
                return this.explorerFlagsFieldSpecified;
            }
            set
            {
                this.explorerFlagsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public uint UseOriginalUrlEncoding
        {
            get
            {
                return this.useOriginalUrlEncodingField;
            }
            set
            {
                this.useOriginalUrlEncodingField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool UseOriginalUrlEncodingSpecified
        {
            get
            {
                return this.useOriginalUrlEncodingFieldSpecified;
            }
            set
            {
                this.useOriginalUrlEncodingFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string CLSID
        {
            get
            {
                return this.cLSIDField;
            }
            set
            {
                this.cLSIDField = value;
            }
        }

        /// <remarks/>
        public CT_UrlProtocolShellCommands ShellCommands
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

        public bool ReadXml(XmlReader xR)
        {
            bool retValue = true;

            try                                                                      //Blanket Exception catch 
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "APPLICATIONURLPROTOCOL":
                                    break;

                                case "DESCRIPTION":
                                    {
                                        try
                                        {
                                            Description = new CT_RegistryValueStringWithEncoding();
                                            if (!Description.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Description sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "APPUSERMODELID":
                                    {
                                        try
                                        {
                                            AppUserModelId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in AppUserModelId sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "DEFAULTICON":
                                    {
                                        try
                                        {
                                            DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in DefaultIcon sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }

                                        break;
                                    }
                                case "FRIENDLYTYPENAME":
                                    {
                                        try
                                        {
                                            FriendlyTypeName = new CT_LongPathAsRegValueWithEncoding();
                                            if (!FriendlyTypeName.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in FriendlyTypeName sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "INFOTIP":
                                    {
                                        try
                                        {
                                            InfoTip = new CT_LongPathAsRegValueWithEncoding();
                                            if (!InfoTip.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in InfoTip sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "EDITFLAGS":
                                    {
                                        try
                                        {
                                            EditFlags = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                            EditFlagsSpecified = true;
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in EditFlags sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "SOURCEFILTER":
                                    {
                                        try
                                        {
                                            SourceFilter = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in SourceFilter sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }

                                        break;
                                    }
                                case "SHELLFOLDER":
                                    {
                                        try
                                        {
                                            ShellFolder = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ShellFolder sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }

                                        break;
                                    }
                                case "WEBNAVIGABLECLSID":
                                    {
                                        try
                                        {
                                            WebNavigableCLSID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in WebNavigableCLSID sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "EXPLORERFLAGS":
                                    {
                                        try
                                        {
                                            ExplorerFlags = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                            ExplorerFlagsSpecified = true;
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ExplorerFlags sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "USEORIGINALURLENCODING":
                                    {
                                        try
                                        {
                                            UseOriginalUrlEncoding = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                            UseOriginalUrlEncodingSpecified = true;
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in UserOriginalUrlEncoding sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "CLSID":
                                    {
                                        try
                                        {
                                            CLSID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in CLSID sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }
                                        break;
                                    }
                                case "SHELLCOMMANDS":
                                    {
                                        try
                                        {
                                            ShellCommands = new CT_UrlProtocolShellCommands();
                                            if (!ShellCommands.ReadXml(xR.ReadSubtree()))
                                            {
                                                retValue = false;
                                            }
                                        }
                                        catch (Exception myE)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ShellCommands sub-element of ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                                            retValue = false;
                                        }

                                        break;
                                    }
                                default:
                                    {
                                        //Unknown element
                                        string badName = xR.Name;                               //Save the name of the unknown element before reading it.
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);           //Should position the pointer at the end of the empty element.
                                        retValue = false;
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of ApplicationUrlProtocol extension element: " + badName, (int)EventID.ParseManifestXMLWarning);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationURLProtocol:ReadXml: Unknown element=" + badName);
                                    }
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
                            retValue = false;
                            break;
                    }

                }
            }
            catch (Exception myE)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ApplicationUrlProtocol extension element: " + myE.Message, (int)EventID.ParsingFailure);
                retValue = false;
            }   //End of blanket Exception catch

            return retValue;
        }

        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool retValue = true;

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "ApplicationURLProtocol", null);
            }
            else
            {
                xW.WriteStartElement("ApplicationURLProtocol", null);
            }

            //CT_RegistryValueStringWithEncoding Description
            if (Description != null)
            {
                Description.WriteXml(xW, prefix, "Description");
            }

            //string AppUserModelId 
            if (AppUserModelId != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "AppUserModelId", null, AppUserModelId);
                }
                else
                {
                    xW.WriteElementString("AppUserModelId", null, AppUserModelId);
                }

            }

            //string DefaultIcon 
            if (DefaultIcon != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "DefaultIcon", null, DefaultIcon);
                }
                else
                {
                    xW.WriteElementString("DefaultIcon", null, DefaultIcon);
                }

            }

            // CT_LongPathAsRegValueWithEncoding FriendlyTypeName 
            if ((FriendlyTypeName != null) && (!FriendlyTypeName.WriteXml(xW, prefix, "FriendlyTypeName")))
            {
                retValue = false;
            }



            //CT_LongPathAsRegValueWithEncoding InfoTip 
            if ((InfoTip != null) && (!InfoTip.WriteXml(xW, prefix, "InfoTip")))
            {
                retValue = false;
            }



            // uint EditFlags 
            if (EditFlagsSpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "EditFlags", null, EditFlags.ToString());
                }
                else
                {
                    xW.WriteElementString("EditFlags", null, EditFlags.ToString());
                }

            }

            //  string SourceFilter 
            if (SourceFilter != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "SourceFilter", null, SourceFilter);
                }
                else
                {
                    xW.WriteElementString("SourceFilter", null, SourceFilter);
                }

            }

            //  string ShellFolder 
            if (ShellFolder != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "ShellFolder", null, ShellFolder);
                }
                else
                {
                    xW.WriteElementString("ShellFolder", null, ShellFolder);
                }

            }

            //  string WebNavigableCLSID 
            if (WebNavigableCLSID != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "WebNavigableCLSID", null, WebNavigableCLSID);
                }
                else
                {
                    xW.WriteElementString("WebNavigableCLSID", null, WebNavigableCLSID);
                }

            }

            // uint ExplorerFlags 
            if (ExplorerFlagsSpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "ExplorerFlags", null, ExplorerFlags.ToString());
                }
                else
                {
                    xW.WriteElementString("ExplorerFlags", null, ExplorerFlags.ToString());
                }

            }

            //  uint UseOriginalUrlEncoding 
            if (UseOriginalUrlEncodingSpecified)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteElementString(prefix, "UseOriginalUrlEncoding", null, UseOriginalUrlEncoding.ToString());
                }
                else
                {
                    xW.WriteElementString("UseOriginalUrlEncoding", null, UseOriginalUrlEncoding.ToString());
                }

            }

            //  string CLSID 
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

            // CT_UrlProtocolShellCommands ShellCommands 
            if (ShellCommands != null)
            {
                ShellCommands.WriteXml(xW, prefix);
            }



            xW.WriteEndElement();        // ApplicationURLProtocol
            return retValue;
        }

    }
}
