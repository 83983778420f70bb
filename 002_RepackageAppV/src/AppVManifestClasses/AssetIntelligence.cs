namespace AppVManifestClasses
{
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using RepackageAppV;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    public class AssetIntelligence {
        
        private CT_AssetIntelligencePropertiesType[] assetIntelligencePropertiesField;

        public string UnknownStuff = null;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssetIntelligenceProperties")]
        public CT_AssetIntelligencePropertiesType[] AssetIntelligenceProperties {
            get {
                return this.assetIntelligencePropertiesField;
            }
            set {
                this.assetIntelligencePropertiesField = value;
            }
        }

        /// <summary>
        /// Reader for AssetIntelligence element
        /// </summary>
        /// <param name="xR"></param>
        /// <returns></returns>
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bParseSucessful = true;

            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {
                        case (XmlNodeType.Element):
                            string strElem = Added_Package.ElementStripAndUpper(xR.Name); // may have namespace prefix

                            switch (strElem)
                            {
                                case "ASSETINTELLIGENCE":
                                {
                                        break; 
                                }

                                case "ASSETINTELLIGENCEPROPERTIES":
                                    {
                                        try
                                        {
                                            CT_AssetIntelligencePropertiesType pl = new CT_AssetIntelligencePropertiesType();
                                            if (!pl.ReadXml(xR.ReadSubtree()))
                                                bParseSucessful = false;
                                            else
                                            {
                                                int posl;
                                                if (AssetIntelligenceProperties == null)
                                                    posl = 1;
                                                else
                                                    posl = AssetIntelligenceProperties.Length + 1;
                                                CT_AssetIntelligencePropertiesType[] lAssetIntelligencePropertiesType = new CT_AssetIntelligencePropertiesType[posl]; // new list
                                                int pos = 0;
                                                if (AssetIntelligenceProperties != null)
                                                {
                                                    for (int i = 0; i < AssetIntelligenceProperties.Length; i++)
                                                    {
                                                        lAssetIntelligencePropertiesType[pos++] = AssetIntelligenceProperties[i];
                                                    }
                                                }
                                                lAssetIntelligencePropertiesType[pos] = pl; // append the new entry
                                                this.AssetIntelligenceProperties = lAssetIntelligencePropertiesType;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            string sDum = "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + e.Message;
                                            RepackageAppv.DumpToEventlog(2, sDum, 1001); // error
                                            bParseSucessful = false;
                                        }
                                        break;
                                    }

                                default:
                                    string strElemName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    bParseSucessful = false;
                                    {
                                        string sDum = "AppVManifest Parsing: Unknown sub-element of AssetIntelligence/AIProperties element: " + strElemName;
                                        RepackageAppv.DumpToEventlog(2, sDum, 1003); // error
                                        Added_Package.ManifestDebugToLog(1, "AssetIntelligence:ReadXml: Unknown element=" + strElemName);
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
                            bParseSucessful = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                string sDum = "AppVManifest Parsing: Exception reading AssetIntelligence/AIProperties element: " + e.Message;
                RepackageAppv.DumpToEventlog(1, sDum, 1001); // error
                bParseSucessful = false;
            }

            return bParseSucessful;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bOK = true;
            if (AssetIntelligenceProperties != null && AssetIntelligenceProperties.Length > 0)
            {
                foreach (CT_AssetIntelligencePropertiesType pl in AssetIntelligenceProperties)
                {
                    if (pl.UIEditing_IsEnabled)
                    {
                        xW.WriteStartElement("appv", "AssetIntelligenceProperties", null);

                        if (pl.SoftwareCode != null && pl.SoftwareCode.Length > 0) xW.WriteElementString("appv", "SoftwareCode", null, pl.SoftwareCode); else xW.WriteElementString("appv", "SoftwareCode", null, "");
                        if (pl.ProductName != null && pl.ProductName.Length > 0) xW.WriteElementString("appv", "ProductName", null, pl.ProductName);  else xW.WriteElementString("appv", "ProductName", null, "");
                        if (pl.ProductVersion != null && pl.ProductVersion.Length > 0) xW.WriteElementString("appv", "ProductVersion", null, pl.ProductVersion); else xW.WriteElementString("appv", "ProductVersion", null, "");
                        if (pl.Publisher != null && pl.Publisher.Length > 0) xW.WriteElementString("appv", "Publisher", null, pl.Publisher); else xW.WriteElementString("appv", "Publisher", null, "");
                        if (pl.ProductID != null && pl.ProductID.Length > 0) xW.WriteElementString("appv", "ProductID", null, pl.ProductID);  else xW.WriteElementString("appv", "ProductID", null, "");
                        if (pl.Language != null && pl.Language.Length > 0) xW.WriteElementString("appv", "Language", null, pl.Language);  else xW.WriteElementString("appv", "Language", null, "");
                        if (pl.ChannelCode != null && pl.ChannelCode.Length > 0) xW.WriteElementString("appv", "ChannelCode", null, pl.ChannelCode); else xW.WriteElementString("appv", "ChannelCode", null, "");
                        if (pl.InstallDate != null && pl.InstallDate.Length > 0) xW.WriteElementString("appv", "InstallDate", null, pl.InstallDate); else xW.WriteElementString("appv", "InstallDate", null, "");
                        if (pl.RegisteredUser != null && pl.RegisteredUser.Length > 0) xW.WriteElementString("appv", "RegisteredUser", null, pl.RegisteredUser); else xW.WriteElementString("appv", "RegisteredUser", null, "");
                        if (pl.InstalledLocation != null && pl.InstalledLocation.Length > 0) xW.WriteElementString("appv", "InstalledLocation", null, pl.InstalledLocation); else xW.WriteElementString("appv", "InstalledLocation", null, "");
                        if (pl.CM_DSLID != null && pl.CM_DSLID.Length > 0) xW.WriteElementString("appv", "CM_DSLID", null, pl.CM_DSLID); else xW.WriteElementString("appv", "CM_DSLID", null, "");
                        if (pl.VersionMajor != null && pl.VersionMajor.Length > 0) xW.WriteElementString("appv", "VersionMajor", null, pl.VersionMajor); else xW.WriteElementString("appv", "VersionMajor", null, "");
                        if (pl.VersionMinor != null && pl.VersionMinor.Length > 0) xW.WriteElementString("appv", "VersionMinor", null, pl.VersionMinor); else xW.WriteElementString("appv", "VersionMinor", null, "");
                        if (pl.ServicePack != null && pl.ServicePack.Length > 0) xW.WriteElementString("appv", "ServicePack", null, pl.ServicePack); else xW.WriteElementString("appv", "ServicePack", null, "");
                        if (pl.UpgradeCode != null && pl.UpgradeCode.Length > 0) xW.WriteElementString("appv", "UpgradeCode", null, pl.UpgradeCode); else xW.WriteElementString("appv", "UpgradeCode", null, "");
                        if (pl.OsComponent != null && pl.OsComponent.Length > 0) xW.WriteElementString("appv", "OsComponent", null, pl.OsComponent); else xW.WriteElementString("appv", "OsComponent", null, "");

                        xW.WriteEndElement(); // AssetIntelligenceProperties
                    }
                }
            }

            return bOK;
        }

    }
}
