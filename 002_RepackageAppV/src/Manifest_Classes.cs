using RepackageAppV;
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using static System.Net.Mime.MediaTypeNames;
using System.Drawing.Imaging;
using static System.Net.WebRequestMethods;

namespace AppVManifestClasses
{
    internal static class ManifestStatics
    {
        public static ImageSource GetIconFromSource(string filename)
        {
            try
            {
                FileInfo di = new FileInfo(filename);
                if (di.Exists)
                {
                    try
                    {
                        Stream stream = di.OpenRead();
                        try
                        {
                            IconBitmapDecoder decoder = new IconBitmapDecoder(
                                stream,
                                BitmapCreateOptions.PreservePixelFormat,
                                BitmapCacheOption.OnLoad);

                            // will be 0, 0 (same as ImageSource behavior)
                            int largestFrameIndex = 0;
                            double largestFrameHeight = 0;

                            for (int ii = 0; ii < decoder.Frames.Count; ++ii)
                            {
                                double currentFrameHeight = decoder.Frames[ii].Height;
                                if (currentFrameHeight > largestFrameHeight)
                                {
                                    largestFrameHeight = currentFrameHeight;
                                    largestFrameIndex = ii;
                                }
                            }
                            var retval = decoder.Frames[largestFrameIndex];
                            stream.Close();
                            return retval;
                        }
                        catch
                        {
                        }
                        stream.Close();
                    }
                    catch (System.Exception ex)
                    {
                        RepackageAppv.DumpToEventlog(1, "Analyzer (Stats-1) exception: " + ex.Message, 1);
                    }
                    try
                    {
                        var ico = System.Drawing.Icon.ExtractAssociatedIcon(filename);
                        var bitmapSource =
                System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    ico.Handle,
                    new System.Windows.Int32Rect(0, 0, 0, 0),
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                        ico.Dispose();
                        return (bitmapSource);
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "Analyzer (Stats-2) exception: " + ex.Message, 1);
            }
            return null;
        }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CT_TypeLibraries
    {
        private CT_TypeLibrary[] typeLibraryField;
        private String UnknownStuff;

        public string GetExpanderHeaderWithCount
        {
            get
            {
                string retval = "TypeLibraries Count =";
                if (typeLibraryField != null)
                {
                    retval += typeLibraryField.Length.ToString();
                }
                else
                {
                    retval += "0";
                }
                return retval;
            }
        }

        /// <remarks/>
        [XmlElement("TypeLibrary")]
        public CT_TypeLibrary[] TypeLibrary
        {
            get
            {
                return this.typeLibraryField;
            }
            set
            {
                this.typeLibraryField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retval = true;

            //  NOTE:  ReadSubtree starts with this node on the subtree part.
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            string tempStr;
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case ("TYPELIBRARIES"):
                                    {
                                        //  TYPELIBRARIES  is just a container of TYPELIBRARY elements (0..n);  no other immediate subelement
                                        break;
                                    }
                                case ("TYPELIBRARY"):
                                    try
                                    {
                                        CT_TypeLibrary tlb = new CT_TypeLibrary();
                                        if (!tlb.ReadXml(xR.ReadSubtree()))
                                        {
                                            retval = false;  //  With Problems
                                        }
                                        else
                                        {
                                            int newsize = 1;
                                            if (TypeLibrary != null)
                                            {
                                                newsize = TypeLibrary.Length + 1;
                                            }
                                            CT_TypeLibrary[] temp = new CT_TypeLibrary[newsize];

                                            int subitem = 0;
                                            if (TypeLibrary != null)
                                            {
                                                for (int ii = 0; ii < TypeLibrary.Length; ++ii)
                                                {
                                                    temp[subitem++] = TypeLibrary[ii];
                                                }
                                            }

                                            temp[subitem] = tlb;
                                            TypeLibrary = temp;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/TypeLibraries extension: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                default:
                                    tempStr = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;  //  With Problems
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/TypeLibraries extension: " + tempStr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_TypeLibraries:ReadXml: Unknown element=" + tempStr);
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
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception readingCOM/TypeLibraries extension: " + ex.Message, 1001);
                retval = false;  //  With Problems
            }

            return retval;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retval = true;
            xW.WriteStartElement("appv", "TypeLibraries", null);
            if (TypeLibrary != null)
            {
                foreach (CT_TypeLibrary ct in TypeLibrary)
                {
                    if (!ct.WriteXml(xW))
                        retval = false;
                }
            }
            xW.WriteEndElement();

            return retval;
        }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CT_AppIds
    {
        private CT_AppId[] appIdField;
        public String UnknownStuff;

        public string GetExpanderHeaderWithCount
        {
            get
            {
                string retval = "AppIDs Count =";
                if (appIdField != null)
                {
                    retval += appIdField.Length.ToString();
                }
                else
                {
                    retval += "0";
                }
                return retval;
            }
        }

        /// <remarks/>
        [XmlElement("AppId")]
        public CT_AppId[] AppId
        {
            get
            {
                return this.appIdField;
            }
            set
            {
                this.appIdField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retval = true;

            //  NOTE:  ReadSubtree starts with this node on the subtree part.
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            string tempStr;
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case ("APPIDS"):
                                    {
                                        //  APPIDS  is just a container of APPID elements (0..n);  no other immediate subelement
                                        break;
                                    }
                                case ("APPID"):
                                    try
                                    {
                                        CT_AppId appid = new CT_AppId();
                                        if (!appid.ReadXml(xR.ReadSubtree()))
                                        {
                                            retval = false;  //  With Problems
                                        }
                                        else
                                        {
                                            int newsize = 1;
                                            if (AppId != null)
                                            {
                                                newsize = AppId.Length + 1;
                                            }
                                            CT_AppId[] temp = new CT_AppId[newsize];

                                            int subitem = 0;
                                            if (AppId != null)
                                            {
                                                for (int ii = 0; ii < AppId.Length; ++ii)
                                                {
                                                    temp[subitem++] = AppId[ii];
                                                }
                                            }

                                            temp[subitem] = appid;
                                            AppId = temp;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AppIDs extension: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                default:
                                    tempStr = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;  //  With Problems
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/AppIDs extension: " + tempStr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_AppIds:ReadXml: Unknown element=" + tempStr);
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
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/AppIDs extension: " + ex.Message, 1001);
                retval = false;  //  With Problems
            }

            return retval;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retval = true;
            xW.WriteStartElement("appv", "AppIds", null);
            if (AppId != null)
            {
                foreach (CT_AppId ct in AppId)
                {
                    if (!ct.WriteXml(xW))
                        retval = false;
                }
            }
            xW.WriteEndElement();

            return retval;
        }

    }

    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CT_ApplicationPath
    {
        private string pathField;
        public String UnknownStuff;
        public bool UIEditing_IsEnabled { get { return _UIEditing_IsEnabled; } set { _UIEditing_IsEnabled = value; } }
        private bool _UIEditing_IsEnabled = true;

        /// <remarks/>
        [XmlAttribute]
        public string Path
        {
            get
            {
                return this.pathField;
            }
            set
            {
                this.pathField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retval = true;

            //  NOTE:  ReadSubtree starts with this node on the subtree part.
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Attribute:
                            if (xR.HasAttributes)
                            {
                                try
                                {
                                    pathField = xR.GetAttribute("Path");
                                }
                                catch (System.Exception ex)
                                {
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Path Attribute of TerminateChildProcesses/Application element: " + ex.Message, 1002);
                                    retval = false;  //  With Problems
                                }
                            }
                            break;
                        case XmlNodeType.Element:
                            string tempStr;

                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case ("APPLICATION"):
                                    if (xR.HasAttributes)
                                    {
                                        try
                                        {
                                            pathField = xR.GetAttribute("Path");
                                        }
                                        catch (System.Exception ex)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of TerminateChildProcesses/Application element: " + ex.Message, 1001);
                                            retval = false;  //  With Problems
                                        }
                                    }
                                    break;
                                default:
                                    tempStr = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;  //  With Problems
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of TerminateChildProcesses/Application element: " + tempStr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_ApplicationPath:ReadXml: Unknown element=" + tempStr);
                                    break;
                            }
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        default:
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading TerminateChildProcesses/Application element: " + ex.Message, 1001);
                retval = false;  //  With Problems
            }

            return retval;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("", "Application", null);
            xW.WriteAttributeString("Path", Path);
            xW.WriteEndElement();

            return retval;
        }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CT_AssetIntelligencePropertiesType
    {
        public ObservableCollection<AssetIntelligencePair> AI_Pairs = new ObservableCollection<AssetIntelligencePair>();
        private string softwareCodeField;
        private string productNameField;
        private string productVersionField;
        private string publisherField;
        private string productIDField;
        private string languageField;
        private string channelCodeField;
        private string installDateField;
        private string registeredUserField;
        private string installedLocationField;
        /// <remarks/>
        private string cM_DSLIDField;

        /// <remarks/>
        private string versionMajorField;

        /// <remarks/>
        private string versionMinorField;

        /// <remarks/>
        private string servicePackField;

        /// <remarks/>
        private string upgradeCodeField;
        /// <remarks/>
        private string osComponentField;
        public String UnknownStuff;
        public bool UIEditing_IsEnabled { get { return _UIEditing_IsEnabled; } set { _UIEditing_IsEnabled = value; } }
        private bool _UIEditing_IsEnabled = true;

        /// <remarks/>
        public string SoftwareCode
        {
            get
            {
                return this.softwareCodeField;
            }
            set
            {
                this.softwareCodeField = value;
            }
        }

        /// <remarks/>
        public string ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }

        /// <remarks/>
        public string ProductVersion
        {
            get
            {
                return this.productVersionField;
            }
            set
            {
                this.productVersionField = value;
            }
        }

        /// <remarks/>
        public string Publisher
        {
            get
            {
                return this.publisherField;
            }
            set
            {
                this.publisherField = value;
            }
        }

        /// <remarks/>
        public string ProductID
        {
            get
            {
                return this.productIDField;
            }
            set
            {
                this.productIDField = value;
            }
        }

        /// <remarks/>
        public string Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }

        /// <remarks/>
        public string ChannelCode
        {
            get
            {
                return this.channelCodeField;
            }
            set
            {
                this.channelCodeField = value;
            }
        }

        /// <remarks/>
        public string InstallDate
        {
            get
            {
                return this.installDateField;
            }
            set
            {
                this.installDateField = value;
            }
        }

        /// <remarks/>
        public string RegisteredUser
        {
            get
            {
                return this.registeredUserField;
            }
            set
            {
                this.registeredUserField = value;
            }
        }

        /// <remarks/>
        public string InstalledLocation
        {
            get
            {
                return this.installedLocationField;
            }
            set
            {
                this.installedLocationField = value;
            }
        }

        /// <remarks/>
        public string CM_DSLID
        {
            get
            {
                return this.cM_DSLIDField;
            }
            set
            {
                this.cM_DSLIDField = value;
            }
        }

        /// <remarks/>
        public string VersionMajor
        {
            get
            {
                return this.versionMajorField;
            }
            set
            {
                this.versionMajorField = value;
            }
        }

        /// <remarks/>
        public string VersionMinor
        {
            get
            {
                return this.versionMinorField;
            }
            set
            {
                this.versionMinorField = value;
            }
        }

        /// <remarks/>
        public string ServicePack
        {
            get
            {
                return this.servicePackField;
            }
            set
            {
                this.servicePackField = value;
            }
        }

        /// <remarks/>
        public string UpgradeCode
        {
            get
            {
                return this.upgradeCodeField;
            }
            set
            {
                this.upgradeCodeField = value;
            }
        }

        /// <remarks/>
        public string OsComponent
        {
            get
            {
                return this.osComponentField;
            }
            set
            {
                this.osComponentField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool retval = true;

            //  NOTE:  ReadSubtree starts with this node on the subtree part.
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case ("ASSETINTELLIGENCEPROPERTIES"):
                                    break;
                                case "SOFTWARECODE":
                                    try
                                    {
                                        SoftwareCode = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("SoftwareCode", SoftwareCode));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "PRODUCTNAME":
                                    try
                                    {
                                        ProductName = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("ProductName", ProductName));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "PRODUCTVERSION":
                                    try
                                    {
                                        ProductVersion = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("ProductVersion", ProductVersion));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "PUBLISHER":
                                    try
                                    {
                                        Publisher = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("Publisher", Publisher));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "PRODUCTID":
                                    try
                                    {
                                        ProductID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("ProductID", ProductID));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "LANGUAGE":
                                    try
                                    {
                                        Language = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("Language", Language));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "CHANNELCODE":
                                    try
                                    {
                                        ChannelCode = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("ChannelCode", ChannelCode));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "INSTALLDATE":
                                    try
                                    {
                                        InstallDate = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("InstallDate", InstallDate));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "REGISTEREDUSER":
                                    try
                                    {
                                        RegisteredUser = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("RegisteredUser", RegisteredUser));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "INSTALLEDLOCATION":
                                    try
                                    {
                                        InstalledLocation = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("InstalledLocation", InstalledLocation));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "CM_DSLID":
                                    try
                                    {
                                        CM_DSLID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("CM_DSLID", CM_DSLID));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "VERSIONMAJOR":
                                    try
                                    {
                                        VersionMajor = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("VersionMajor", VersionMajor));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "VERSIONMINOR":
                                    try
                                    {
                                        VersionMinor = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("VersionMinor", VersionMinor));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "SERVICEPACK":
                                    try
                                    {
                                        ServicePack = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("ServicePack", ServicePack));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "UPGRADECODE":
                                    try
                                    {
                                        UpgradeCode = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("UpgradeCode", UpgradeCode));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                case "OSCOMPONENT":
                                    try
                                    {
                                        OsComponent = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        AI_Pairs.Add(new AssetIntelligencePair("OsComponent", OsComponent));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                                        retval = false;  //  With Problems
                                    }
                                    break;
                                default:
                                    string tempStr = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retval = false;  //  With Problems
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of AssetIntelligence/AIProperties element: " + tempStr, 1003);
                                    Added_Package.ManifestDebugToLog(1, "CT_AssetIntelligencePropertiesType:ReadXml: Unknown element=" + tempStr);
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
                            retval = false;
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading the AssetIntelligence/AIProperties element: " + ex.Message, 1001);
                retval = false;  //  With Problems
            }

            return retval;
        }
    }
}
