namespace AppVManifestClasses {
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ApplicationCapabilitiesCapabilities {
        
        private CT_RegistryValueStringWithEncoding nameField;
        
        private CT_RegistryValueStringWithEncoding descriptionField;
        
        private uint hiddenField;

        private bool hiddenFieldSpecified;
        
        private string eMailSoftwareClientField;
        
        private CT_ApplicationCapabilitiesFileAssociation[] fileAssociationListField;
        
        private ST_ApplicationCapabilitiesMIMEAssociation[] mIMEAssociationListField;
        
        private ST_ApplicationCapabilitiesUrlAssociation[] uRLAssociationListField;

        private string UnknownStuff;

        //These readonly IsHidden properties are just to make the property names more understandable
        public string IsHidden_NotSpecified { get { return "Not Specified"; } }

        //This is an additive property that simplifies assigning the Hidden element and the HiddenSpecified property
        public int IsHidden {
            get {
                if (this.hiddenFieldSpecified) return (int)this.hiddenField;
                return -1;
            }
            set {
                switch (value) {
                    case -1:
                        this.hiddenFieldSpecified = false;
                        break;
                    default:
                        this.hiddenFieldSpecified = true;
                        this.hiddenField = (uint)value;
                        break;
                }
            }
        }

        //This is an additive property that prevents each caller from having to construct the if statement themselves
        public string NameOrDesc {
            get {
                if (this.nameField != null && this.nameField.Value.Length > 0) return nameField.Value;
                if (this.descriptionField != null && this.descriptionField.Value.Length > 0) return descriptionField.Value;
                return null;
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
        public CT_RegistryValueStringWithEncoding Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public uint Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified {
            get {
                return this.hiddenFieldSpecified;
            }
            set {
                this.hiddenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string EMailSoftwareClient {
            get {
                return this.eMailSoftwareClientField;
            }
            set {
                this.eMailSoftwareClientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("FileAssociation", IsNullable=false)]
        public CT_ApplicationCapabilitiesFileAssociation[] FileAssociationList {
            get {
                return this.fileAssociationListField;
            }
            set {
                this.fileAssociationListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("MIMEAssociation", IsNullable=false)]
        public ST_ApplicationCapabilitiesMIMEAssociation[] MIMEAssociationList {
            get {
                return this.mIMEAssociationListField;
            }
            set {
                this.mIMEAssociationListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("URLAssociation", IsNullable=false)]
        public ST_ApplicationCapabilitiesUrlAssociation[] URLAssociationList {
            get {
                return this.uRLAssociationListField;
            }
            set {
                this.uRLAssociationListField = value;
            }
        }


        #region Hand-Edits follow:


        public bool ReadXml(XmlReader xR) {
            bool rValue = true;
            string temp_FullName;
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "CAPABILITIES":  //this element
                                    // do nothing
                                    break;
                                case "CAPABILITIESWOW64":  //this element
                                    // do nothing
                                    break;
                                case "NAME":
                                    try {
                                        this.Name = new CT_RegistryValueStringWithEncoding();
                                        if (!this.Name.ReadXml(xR.ReadSubtree())) rValue = false;
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Name sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "DESCRIPTION":
                                    try {
                                        this.Description = new CT_RegistryValueStringWithEncoding();
                                        if (!this.Description.ReadXml(xR.ReadSubtree())) rValue = false;
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Description sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "HIDDEN":
                                    try {
                                        this.Hidden = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                        this.HiddenSpecified = true;
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in HIdden sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "EMAILSOFTWARECLIENT":
                                    try {
                                        this.EMailSoftwareClient = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in EmailSoftwareClient sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "FILEASSOCIATIONLIST":
                                    try {
                                        this.FileAssociationList = ReadFileAssociationList(xR.ReadSubtree());
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in FileAssociationList sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "MIMEASSOCIATIONLIST":
                                    try {
                                        this.MIMEAssociationList = ReadMIMEAssociationList(xR.ReadSubtree());
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in NMimeAssociationListame sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                case "URLASSOCIATIONLIST":
                                    try {
                                        this.URLAssociationList = ReadUrlAssociationList(xR.ReadSubtree());
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in URLAssociationList sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex3.Message, 1001);
                                        rValue = false;
                                    }
                                    break;
                                default:
                                    temp_FullName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rValue = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + temp_FullName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadXml: Unknown element=" + temp_FullName);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                        default:
                            rValue = false;
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in the ApplicationCapabilities/CapabilityGroup/Capabilities element: " + ex.Message, 1001);
                rValue = false;
            }
            return rValue;
        }



        private CT_ApplicationCapabilitiesFileAssociation[] ReadFileAssociationList(XmlReader xR) {
            CT_ApplicationCapabilitiesFileAssociation[] rValue = null;
            List<CT_ApplicationCapabilitiesFileAssociation> FileAssociations = new List<CT_ApplicationCapabilitiesFileAssociation>();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "FILEASSOCIATIONLIST":  //this element
                                    // do nothing
                                    break;
                                case "FILEASSOCIATION":  //foreach child element
                                    try {
                                        CT_ApplicationCapabilitiesFileAssociation foo = ReadCT_ApplicationCapabilitiesFileAssociation(xR.ReadSubtree());
                                        FileAssociations.Add(foo);
                                    } catch (Exception ex2) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in FileAssociation sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + ex2.Message, 1001);
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadFileAssociationList: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in the ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + ex.Message, 1001);
            }
            rValue = new CT_ApplicationCapabilitiesFileAssociation[FileAssociations.Count];
            for (int i = 0; i < FileAssociations.Count; i++) {
                rValue[i] = FileAssociations[i];
            }
            return rValue;
        }
        private CT_ApplicationCapabilitiesFileAssociation ReadCT_ApplicationCapabilitiesFileAssociation(XmlReader xR) {
            CT_ApplicationCapabilitiesFileAssociation rValue = new CT_ApplicationCapabilitiesFileAssociation();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "FILEASSOCIATION":  //this element
                                    try {  //Attribute
                                        rValue.Extension = xR.GetAttribute("Extension");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Extension attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadCT_ApplicationCapabilitiesFileAssociation: missing required attribute=extension");
                                    }
                                    try {  //Attribute
                                        rValue.ProgID = xR.GetAttribute("ProgID");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ProgID attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadCT_ApplicationCapabilitiesFileAssociation: missing required attribute=ProgID");
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadCT_ApplicationCapabilitiesFileAssociation: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ApplicationCapabilities/CapabilityGroup/Capabilities/FileAssociationList element: " + ex.Message, 1001);
            }
            return rValue;
        }


        private ST_ApplicationCapabilitiesMIMEAssociation[] ReadMIMEAssociationList(XmlReader xR) {
            ST_ApplicationCapabilitiesMIMEAssociation[] rValue = null;
            List<ST_ApplicationCapabilitiesMIMEAssociation> MimeAssociations = new List<ST_ApplicationCapabilitiesMIMEAssociation>();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "MIMEASSOCIATIONLIST":  //this element
                                    // do nothing
                                    break;
                                case "MIMEASSOCIATION":  //foreach child element
                                    try {
                                        ST_ApplicationCapabilitiesMIMEAssociation foo = ReadST_ApplicationCapabilitiesMIMEAssociation(xR.ReadSubtree());
                                        MimeAssociations.Add(foo);
                                    } catch (Exception ex2) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in MimeAssociation sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + ex2.Message, 1001);
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadMIMEAssociationList: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in the ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + ex.Message, 1001);
            }
            rValue = new ST_ApplicationCapabilitiesMIMEAssociation[MimeAssociations.Count];
            for (int i = 0; i < MimeAssociations.Count; i++) {
                rValue[i] = MimeAssociations[i];
            }
            return rValue;
        }
        private ST_ApplicationCapabilitiesMIMEAssociation ReadST_ApplicationCapabilitiesMIMEAssociation(XmlReader xR) {
            ST_ApplicationCapabilitiesMIMEAssociation rValue = new ST_ApplicationCapabilitiesMIMEAssociation();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "MIMEASSOCIATION":  //this element
                                    try {  //Attribute
                                        rValue.Type = xR.GetAttribute("Type");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Type attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesMIMEAssociation: missing required attribute=Type");
                                    }
                                    try {  //Attribute
                                        rValue.ProgID = xR.GetAttribute("ProgID");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ProgID attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesMIMEAssociation: missing required attribute=ProgID");
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesMIMEAssociation: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ApplicationCapabilities/CapabilityGroup/Capabilities/MimeAssociationList element: " + ex.Message, 1001);
            }
            return rValue;
        }


        private ST_ApplicationCapabilitiesUrlAssociation[] ReadUrlAssociationList(XmlReader xR) {
            ST_ApplicationCapabilitiesUrlAssociation[] rValue = null;
            List<ST_ApplicationCapabilitiesUrlAssociation> UrlAssociations = new List<ST_ApplicationCapabilitiesUrlAssociation>();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "URLASSOCIATIONLIST":  //this element
                                    // do nothing
                                    break;
                                case "URLASSOCIATION":  //foreach child element
                                    try {
                                        ST_ApplicationCapabilitiesUrlAssociation foo = ReadST_ApplicationCapabilitiesUrlAssociation(xR.ReadSubtree());
                                        UrlAssociations.Add(foo);
                                    } catch (Exception ex2) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in URLAssociation sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + ex2.Message, 1001);
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadUrlAssociationList: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in  the ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + ex.Message, 1001);
            }
            rValue = new ST_ApplicationCapabilitiesUrlAssociation[UrlAssociations.Count];
            for (int i = 0; i < UrlAssociations.Count; i++) {
                rValue[i] = UrlAssociations[i];
            }
            return rValue;
        }
        private ST_ApplicationCapabilitiesUrlAssociation ReadST_ApplicationCapabilitiesUrlAssociation(XmlReader xR) {
            ST_ApplicationCapabilitiesUrlAssociation rValue = new ST_ApplicationCapabilitiesUrlAssociation();
            try {
                while (xR.Read()) {
                    switch (xR.NodeType) {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                                case "URLASSOCIATION":  //this element
                                    try {  //Attribute
                                        rValue.Scheme = xR.GetAttribute("Scheme");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Scheme attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesUrlAssociation: missing required attribute=Scheme");
                                    }
                                    try {  //Attribute
                                        rValue.ProgID = xR.GetAttribute("ProgID");
                                    } catch (Exception ex3) {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ProgID attribute of ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + ex3.Message, 1001);
                                        Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesUrlAssociation: missing required attribute=ProgID");
                                    }
                                    break;
                                default:
                                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element in ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilitiesCapabilities:ReadST_ApplicationCapabilitiesUrlAssociation: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            //do nothing
                            break;
                        case XmlNodeType.Whitespace:
                            // do nothing
                            break;
                        case XmlNodeType.EndElement:
                            // do nothing
                            break;
                    }
                }
            } catch (Exception ex) {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ApplicationCapabilities/CapabilityGroup/Capabilities/URLAssociationList element: " + ex.Message, 1001);
            }
            return rValue;
        }

        public bool WriteXml(XmlWriter xW, string parent, string prefix = "appv") {
            bool rValue = true;
            if (prefix.Length > 0) {
                xW.WriteStartElement(prefix, parent, null);
            } else {
                xW.WriteStartElement(parent, null);
            }

            if (this.Name != null) if (!this.Name.WriteXml(xW, prefix, "Name")) rValue = false;
            if (this.Description != null) if (!this.Description.WriteXml(xW, prefix, "Description")) rValue = false;
            if (this.HiddenSpecified) {
                if (prefix.Length > 0) {
                    xW.WriteElementString(prefix, "Hidden", null, this.Hidden.ToString());
                } else {
                    xW.WriteElementString("Hidden", null, this.Hidden.ToString());
                }
            }
            if (this.EMailSoftwareClient != null) {
                if (prefix.Length > 0) {
                    xW.WriteElementString(prefix, "EMailSoftwareClient", null, this.EMailSoftwareClient);
                } else {
                    xW.WriteElementString("EMailSoftwareClient", null, this.EMailSoftwareClient);
                }
            }
            if (this.FileAssociationList != null && this.FileAssociationList.Length > 0) {
                if (prefix.Length > 0) {
                    xW.WriteStartElement(prefix, "FileAssociationList", null);
                } else {
                    xW.WriteStartElement("FileAssociationList", null);
                }
                foreach (CT_ApplicationCapabilitiesFileAssociation FileAssociation in this.FileAssociationList) {
                    if (!FileAssociation.WriteXml(xW, prefix)) rValue = false;
                }
                xW.WriteEndElement();
            }
            if (this.MIMEAssociationList != null && this.MIMEAssociationList.Length > 0) {
                if (prefix.Length > 0) {
                    xW.WriteStartElement(prefix, "MIMEAssociationList", null);
                } else {
                    xW.WriteStartElement("MIMEAssociationList", null);
                }
                foreach (ST_ApplicationCapabilitiesMIMEAssociation MIMEAssociation in this.MIMEAssociationList) {
                    if (!MIMEAssociation.WriteXml(xW, prefix)) rValue = false;
                }
                xW.WriteEndElement();
            }
            if (this.URLAssociationList != null && this.URLAssociationList.Length > 0) {
                if (prefix.Length > 0) {
                    xW.WriteStartElement(prefix, "URLAssociationList", null);
                } else {
                    xW.WriteStartElement("URLAssociationList", null);
                }
                foreach (ST_ApplicationCapabilitiesUrlAssociation URLAssociation in this.URLAssociationList) {
                    if (!URLAssociation.WriteXml(xW, prefix)) rValue = false;
                }
                xW.WriteEndElement();
            }
            xW.WriteEndElement();
            return rValue;
        }


        #endregion Hand-Edits are above
    }

}
