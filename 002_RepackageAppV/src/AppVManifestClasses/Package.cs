/*
 * Parses a package manifest from an XmlReader into one object per top-level section, and writes
 * the whole package back out through an XmlWriter. Added_Package.ReadXML walks the reader and
 * picks a handler by each element's local name, with the prefix stripped and the name upper-cased.
 * The Package and Identity handlers read attributes at the reader's current position. The other
 * sections each get a ReadSubtree reader bounded by their own element. A failing section or an
 * unknown element clears a shared success flag, but reading goes on. WriteXml first rebuilds the
 * root namespace declarations that the section writers rely on, then emits each present section in
 * a fixed order and closes the writer.
 */
namespace AppVManifestClasses
{
    using System.Xml.Serialization;
    using RepackageAppV;
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using System.Diagnostics.Eventing.Reader;

    /// <summary>
    /// Each section field stays null until its element is read, and WriteXml skips null sections,
    /// so a manifest with missing sections round-trips without them.
    /// </summary>
    public class Added_Package
    {
        /// <summary>
        /// Filled from the root Package element's attributes. WriteXml overwrites its namespace
        /// settings and dereferences it before any null check, so it must have been read with
        /// attributes first; otherwise the exception is caught there and WriteXml returns false.
        /// </summary>
        public Added_PackageAttributes PackageAttributes;

        /// <remarks/>
        public Added_ST_Identity Identity;

        /// <remarks/>
        public Added_CT_Properties Properties;

        /// <remarks/>
        public Added_CT_Resources Resources;

        /// <remarks/>
        public Added_CT_Prerequisites Prerequisites;

        /// <remarks/>
        public Extensions Extensions;

        /// <summary>
        /// Written back only when at least one of COM.ModeSpecified, Objects.EnabledSpecified or
        /// SoftwareClients.EnabledSpecified is true; otherwise the section is dropped on write.
        /// </summary>
        public ExtensionsConfiguration AppV_ExtensionsConfiguration;

        /// <summary>
        /// Created on the first successfully read AssetIntelligence element and then appended to,
        /// so several such elements in the input are all kept in read order.
        /// </summary>
        public AssetIntelligenceGroups AppV_AssetIntelligenceGroups; 

        public Applications Applications;

        public UserScripts AppV_UserScripts;

        public MachineScripts AppV_MachineScripts;

        public TerminateChildProcesses TerminateChildProcesses;

        /// <summary>
        /// namespaceval becomes the default namespace of the written Package element, and
        /// namespacevalappv is the namespace given for the appv:IgnorableNamespaces attribute.
        /// </summary>
        static public string namespaceval = "http://schemas.microsoft.com/appx/2010/manifest";
        static public string namespacevalappv = "http://schemas.microsoft.com/appv/2010/manifest";
        static public string namespacevalappv11 = "http://schemas.microsoft.com/appv/2013/manifest";
        static public string namespacevalappv12 = "http://schemas.microsoft.com/appv/2014/manifest";
        
        /// <summary>
        /// Result of the most recent ReadXML call, kept on the object so it can be checked after
        /// reading as well as from the return value.
        /// </summary>
        public bool bFileReadOK;
        /// <summary>
        /// Reads a sequentially according to AppV manifest elements
        /// </summary>
        /// <param name="xR"></param>
        /// <returns></returns>
        public bool ReadXML(System.Xml.XmlReader xR)
        {
            // Reset at the start so that re-reading with the same object does not carry over a
            // failure from an earlier call.
            bFileReadOK = true;
            try
            {
                // Lets iterate through the XML file
                while (xR.Read())
                {
                   // Only Element nodes do work; every other node type falls into a no-op case
                   // below.
                   switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:

                            // Matching ignores prefix, case and namespace URI, so
                            // "appv:Extensions" and "EXTENSIONS" reach the same case. A repeated
                            // section element creates a fresh object and replaces the earlier one,
                            // so the last occurrence wins, except for AssetIntelligence, which
                            // appends.
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "PACKAGE":
                                    // The Package handler receives the reader itself, not a
                                    // subtree, and only reads attributes. The reader therefore
                                    // stays on the Package start tag, and this loop goes on to see
                                    // its children.
                                    this.PackageAttributes = new Added_PackageAttributes();
                                    if (this.PackageAttributes.ReadXml(xR) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "IDENTITY":
                                    // Like Package, Identity is read from the live reader without
                                    // advancing it. Its attributes are consumed here, and any
                                    // child nodes would then be seen by this loop.
                                    this.Identity = new Added_ST_Identity();
                                    if (this.Identity.ReadXml(xR) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "PROPERTIES":
                                    this.Properties = new Added_CT_Properties();
                                    // ReadSubtree hands the section a reader bounded by this
                                    // element, so the section's own Read loop ends at this
                                    // element's end instead of consuming the rest of the document.
                                    if (this.Properties.ReadXml((xR.ReadSubtree())) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "RESOURCES":
                                    this.Resources = new Added_CT_Resources();
                                    if (this.Resources.ReadXml((xR.ReadSubtree())) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "PREREQUISITES":
                                    this.Prerequisites = new Added_CT_Prerequisites();
                                    if (this.Prerequisites.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "EXTENSIONS":
                                    this.Extensions = new Extensions();
                                    if (this.Extensions.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "APPLICATIONS":
                                    this.Applications = new Applications();
                                    if (this.Applications.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "EXTENSIONSCONFIGURATION":
                                    AppV_ExtensionsConfiguration  =new ExtensionsConfiguration();
                                    if (AppV_ExtensionsConfiguration.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;
                                
                                case "ASSETINTELLIGENCE":
                                    {
                                        // Parsed into a temporary first, so a block whose ReadXml
                                        // reports failure is not added to the group list at all,
                                        // while a successful one is appended.
                                        AssetIntelligence p_assetIntelligence = new AssetIntelligence();
                                        if (p_assetIntelligence.ReadXml(xR.ReadSubtree()) == false)
                                            bFileReadOK = false;
                                        else
                                        {
                                            if(AppV_AssetIntelligenceGroups == null)
                                                AppV_AssetIntelligenceGroups= new AssetIntelligenceGroups();
                                            AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList.Add(p_assetIntelligence);
                                        }
                                        break;
                                    }

                                case "USERSCRIPTS":
                                    this.AppV_UserScripts = new UserScripts();
                                    if (this.AppV_UserScripts.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "MACHINESCRIPTS":
                                    this.AppV_MachineScripts = new MachineScripts();
                                    if (this.AppV_MachineScripts.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                case "TERMINATECHILDPROCESSES":
                                    this.TerminateChildProcesses = new TerminateChildProcesses();
                                    if (this.TerminateChildProcesses.ReadXml(xR.ReadSubtree()) == false)
                                    {
                                        bFileReadOK = false;
                                    }
                                    break;

                                default:
                                    // The unknown element is not skipped. The next Read enters its
                                    // children, so each of them is also dispatched here:
                                    // unrecognised ones also land in this default case, and
                                    // children whose names match a case above are parsed as if
                                    // they were top-level sections.
                                    bFileReadOK = false;
                                    ManifestDebugToLog(1, "Added_Package:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;

                        // Non-element nodes, including stray text and CDATA at this level, are
                        // ignored rather than counted as failures. AssetIntelligence.ReadXml, by
                        // contrast, fails on node types it does not list.
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        case XmlNodeType.CDATA:
                            break;
                        case XmlNodeType.XmlDeclaration:
                            break;
                        case XmlNodeType.EntityReference:
                            break;
                        case XmlNodeType.Entity:
                            break;
                        case XmlNodeType.SignificantWhitespace:
                            break;
                        case XmlNodeType.Text:
                            break;
                        case XmlNodeType.ProcessingInstruction:
                            break;
                        case XmlNodeType.EndEntity:
                            break;

                        default:
                            break;
                    }
                }
            }
            catch
            {
                // An exception from the reader, such as malformed XML, stops the loop and returns
                // false. Sections parsed before the exception stay assigned on the object.
                bFileReadOK = false;
            }

            return (bFileReadOK);
        }

        /// <summary>
        /// Returns the local part of a possibly prefixed name, upper-cased; for example
        /// "appv:AssetIntelligence" gives "ASSETINTELLIGENCE", "Identity" gives "IDENTITY", and
        /// null gives null. It is shared by the section readers in this file for their own
        /// switches.
        /// </summary>
        public static string ElementStripAndUpper(string name)
        {
            string name2 = null;

            if (name != null)
            {
                name2 = name;

                // chop namespace prefix e.g. zzz out of zzz:name
                if (name.Contains(":"))
                {
                    // Splits at the first colon only, so "a:b:c" becomes "B:C" after upper-casing.
                    name2 = name.Substring(name.IndexOf(':') + 1);
                }

                // Convert up Case
                name2 = name2.ToUpper();
            }
            
            return (name2);
        }

        public static void ManifestDebugToLog(int level, string msg)
        {
        }

        /// <summary>
        /// Produces a complete document and closes the writer, so the caller cannot append to it
        /// afterwards. The result is false if any section writer reports failure or any exception
        /// occurs; in the latter case the output stops where the exception arose.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bOK = true;
            try
            {
                xW.WriteStartDocument();
                // A bare newline after the XML declaration, since XmlWriteWhiteSpace with zero
                // tabs adds no indentation.
                XmlWriteWhiteSpace(xW, true, 0);
                // Whatever ignorable-namespace values were read are replaced with fixed ones, so
                // the output declares the same set regardless of input.
                this.PackageAttributes.IgnorableNamespaces = "appv appv1.1 appv1.2";
                this.PackageAttributes.AppV_IgnorableNamespaces = "appv1.1 appv1.2";

                // xmlns and xmlnsvalue are parallel lists: entry n of one pairs with entry n of
                // the other. Both are rebuilt from scratch here with four fixed entries,
                // discarding what Added_PackageAttributes.ReadXml collected.
                this.PackageAttributes.xmlns.Clear();
                this.PackageAttributes.xmlns.Add("xmlns");
                this.PackageAttributes.xmlns.Add("xmlns:appv");
                this.PackageAttributes.xmlns.Add("xmlns:appv1.1");
                this.PackageAttributes.xmlns.Add("xmlns:appv1.2");

                this.PackageAttributes.xmlnsvalue.Clear();
                this.PackageAttributes.xmlnsvalue.Add("http://schemas.microsoft.com/appx/2010/manifest");
                this.PackageAttributes.xmlnsvalue.Add("http://schemas.microsoft.com/appv/2010/manifest");
                this.PackageAttributes.xmlnsvalue.Add("http://schemas.microsoft.com/appv/2013/manifest");
                this.PackageAttributes.xmlnsvalue.Add("http://schemas.microsoft.com/appv/2014/manifest");

                // The root element is opened in the default namespace before any attribute is
                // written, so the namespace declarations below belong to Package.
                xW.WriteStartElement("Package", namespaceval); // default namespace
                
                if (this.PackageAttributes != null)
                {
                    if (this.PackageAttributes.xmlns != null)
                    {
                        if (this.PackageAttributes.IgnorableNamespaces != null)
                            xW.WriteAttributeString("IgnorableNamespaces", this.PackageAttributes.IgnorableNamespaces);

                        if (this.PackageAttributes.AppV_IgnorableNamespaces != null)
                            xW.WriteAttributeString("appv", "IgnorableNamespaces", namespacevalappv, this.PackageAttributes.AppV_IgnorableNamespaces);

                        // Declares the prefixes the section writers later use with a null
                        // namespace, such as "appv" and "appv1.2". Those calls resolve the prefix
                        // from these declarations, so they must be written before any section.
                        // Index 0 gives an empty local name for the default declaration, index 1
                        // gives "appv", and later entries drop the six-character "xmlns:" lead, so
                        // "xmlns:appv1.1" gives "appv1.1".
                        for (int n = 0; n < this.PackageAttributes.xmlns.Count; n++)
                        { 
                            string xmlns;
                            if(n == 0)
                                xmlns = "";
                            else if(n==1)
                                xmlns = "appv";
                            else
                                 xmlns = this.PackageAttributes.xmlns[n].Substring(6);
                            xW.WriteAttributeString("xmlns", xmlns, null, this.PackageAttributes.xmlnsvalue[n]);
                        }
                    }
                }

                // Sections are emitted in this fixed order whatever their order in the input. The
                // && short-circuit skips null sections without touching bOK, and a section's false
                // result lowers bOK without stopping the remaining sections.
                if (this.Identity != null && (this.Identity.WriteXml(xW) == false))
                    bOK = false;

                if (this.Properties != null && (this.Properties.WriteXml(xW) == false))
                    bOK = false;

                if (this.Resources != null && (this.Resources.WriteXml(xW) == false))
                    bOK = false;

                if (this.Prerequisites != null && (this.Prerequisites.WriteXml(xW) == false))
                    bOK = false;

                if (this.Extensions != null && (this.Extensions.WriteXml(xW) == false))
                    bOK = false;

                // All stored groups go into one shared appv:AssetIntelligence wrapper. Each
                // group's WriteXml adds only its enabled property entries, not a wrapper of its
                // own. For example, two groups read from two separate AssetIntelligence elements
                // come out merged under a single element, and the wrapper is empty if no entry is
                // enabled.
                if (AppV_AssetIntelligenceGroups != null)
                {
                    if (AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList != null)
                    {
                        if (AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList.Count > 0)
                        {
                            xW.WriteStartElement("appv", "AssetIntelligence", null);
                            foreach (AssetIntelligence assetIntel in AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList)
                            {
                                if (assetIntel.WriteXml(xW) == false)
                                    bOK = false;
                            }
                            xW.WriteEndElement();

                        }
                    }
                }

                if (this.Applications != null && (this.Applications.WriteXml(xW) == false))
                    bOK = false;

                if (AppV_MachineScripts != null && (AppV_MachineScripts.WriteXml(xW) == false))
                    bOK = false;

                if (AppV_UserScripts != null && (AppV_UserScripts.WriteXml(xW) == false))
                    bOK = false;

                if (AppV_ExtensionsConfiguration != null)
                {
                    // The Specified flags act as the test for whether the configuration carries
                    // any real setting; if none of the three is set, the whole section is left
                    // out.
                    if ((AppV_ExtensionsConfiguration.COM != null && AppV_ExtensionsConfiguration.COM.ModeSpecified == true)
                        ||
                        (AppV_ExtensionsConfiguration.Objects != null && AppV_ExtensionsConfiguration.Objects.EnabledSpecified == true)
                        ||
                        (AppV_ExtensionsConfiguration.SoftwareClients != null && AppV_ExtensionsConfiguration.SoftwareClients.EnabledSpecified == true)
                        )
                    {
                        if (AppV_ExtensionsConfiguration.WriteXml(xW) == false)
                            bOK = false;
                    }
                }

                if (this.TerminateChildProcesses != null && (this.TerminateChildProcesses.WriteXml(xW) == false))
                    bOK = false;

                // The root end tag, the document end and Close must run in this order. Once the
                // writer is closed, no further writes are possible.
                xW.WriteEndElement();
                xW.WriteEndDocument();
                xW.Close();
            }
            catch (Exception e)
            {
                // The exception is logged with the event level and id passed here, and bOK turns
                // false. Close is skipped on this path because it sits inside the try.
                RepackageAppv.DumpToEventlog(1, "AppVManifest Writer exception: " + e.Message, 1);
                bOK = false;
            }
            return (bOK);
        }

        /// <summary>
        /// Builds an optional newline followed by the given number of tabs and writes it as
        /// whitespace; for example (true, 2) writes "\n\t\t", and (false, 0) writes an empty
        /// string.
        /// </summary>
        public static void XmlWriteWhiteSpace(XmlWriter xW, bool CR, uint tabs)
        {
            string strLine = "";

            if (CR)
                strLine = strLine + "\n";

            for (uint i = 0; i < tabs; i++)
                strLine = strLine + "\t";

            xW.WriteWhitespace(strLine);
        }
    }

    /// <summary>
    /// Holds the root element's attributes. The two lists stay null until ReadXml finds attributes
    /// on the Package element.
    /// </summary>
    public class Added_PackageAttributes
    {
        /// <remarks/>
        public string IgnorableNamespaces = null;

        /// <remarks/>
        public string AppV_IgnorableNamespaces = null;

        public List<string> xmlns = null;

        public List<string> xmlnsvalue = null;

        /// <summary>
        /// Must be called with the reader on the Package start tag, because it reads attributes
        /// from the current node and does not move. If there are no attributes it returns false and
        /// leaves both lists null.
        /// </summary>
        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bParseSuccessful = true;
            try
            {
                        if (xR.HasAttributes)
                        {
                            xmlns = new List<string>();
                            xmlnsvalue = new List<string>();

                            try
                            {
                                // GetAttribute returns null for an absent attribute rather than
                                // throwing, so a missing IgnorableNamespaces leaves the field
                                // null.
                                IgnorableNamespaces = xR.GetAttribute("IgnorableNamespaces");
                            }
                            catch { }

                            try
                            {
                                // The lookup is by qualified name as written in the document, so
                                // it finds the attribute only when the prefix is literally "appv".
                                AppV_IgnorableNamespaces = xR.GetAttribute("appv:IgnorableNamespaces");
                            }
                            catch { }

                            try
                            {
                                // Each namespace attribute found appends one pair to the two
                                // lists, so list positions depend on which declarations the input
                                // contains.
                                string xmlAttr = xR.GetAttribute("xmlns");
                                if (xmlAttr != null)
                                {
                                    xmlns.Add("xmlns");
                                    xmlnsvalue.Add(xmlAttr);
                                }
                            }
                            catch { }

                            try
                            {
                                string xmlAttr = xR.GetAttribute("xmlns:appv");
                                if (xmlAttr != null)
                                {
                                    xmlns.Add("xmlns");
                                    xmlnsvalue.Add(xmlAttr);
                                }
                            }
                            catch { }

                            try
                            {
                                string xmlAttr = xR.GetAttribute("xmlns:appv1.1");
                                if (xmlAttr != null)
                                {
                                    xmlns.Add("xmlns:appv1.1");
                                    xmlnsvalue.Add(xmlAttr);
                                }
                            }
                            catch { }

                            try
                            {
                                string xmlAttr = xR.GetAttribute("xmlns:appv1.2");
                                if (xmlAttr != null)
                                {
                                    xmlns.Add("xmlns:appv1.2");
                                    xmlnsvalue.Add(xmlAttr);
                                }
                            }
                            catch { }

                            try
                            {
                                // An appv1.3 declaration is captured here, but
                                // Added_Package.WriteXml clears and rebuilds both lists, so it
                                // does not reach the output.
                                string xmlAttr = xR.GetAttribute("xmlns:appv1.3");
                                if (xmlAttr != null)
                                {
                                    xmlns.Add("xmlns:appv1.3");
                                    xmlnsvalue.Add(xmlAttr);
                                }
                            }
                            catch { }
                        }
                        else
                            bParseSuccessful = false;
            }
            catch
            {
                bParseSuccessful = false;
            }
            return (bParseSuccessful);
        }
    }

    /// <summary>
    /// Reads Identity attributes from the live reader without advancing it, and writes them back as
    /// one Identity element.
    /// </summary>
    public  class Added_ST_Identity
    {
        public string Name = null;

        public string Publisher= null;

        public string Version = null;

        public string AppV_PackageId = null;
        public string AppV_VersionId = null;

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool bParseSuccessful = true;
            
            // Without any attributes, every field stays null and the result is false.
            if (xR.HasAttributes)
            {
                try
                {
                    // An absent attribute gives null without an exception, so the field stays null
                    // and the success flag is unaffected. The catch paths run only if the reader
                    // itself throws.
                    this.Name = xR.GetAttribute("Name");
                }
                catch
                {
                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Name' Attribute in Identity element.", 1002);
                    bParseSuccessful = false;
                }

                try
                {
                    this.Publisher = xR.GetAttribute("Publisher");
                }
                catch
                {
                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Publisher' Attribute in Identity element.", 1002);
                    bParseSuccessful = false;
                }
                try
                {
                    this.Version = xR.GetAttribute("Version");
                }
                catch
                {
                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Version' Attribute in Identity element.", 1002);
                    bParseSuccessful = false;
                }

                try
                {
                    AppV_PackageId = xR.GetAttribute("appv:PackageId");
                }
                catch { }

                // If no usable "appv:"-prefixed PackageId was found, it looks for the same
                // attribute under the "auto-ns1" prefix; an empty value counts as not found.
                if (AppV_PackageId == null || AppV_PackageId.Length == 0)
                {
                    try
                    {
                        AppV_PackageId = xR.GetAttribute("auto-ns1:PackageId");
                    }
                    catch
                    {
                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'PackageId' Attribute in Identity element.", 1002);
                        bParseSuccessful = false;
                    }
                }

                try
                {
                    AppV_VersionId = xR.GetAttribute("appv:VersionId");
                }
                catch { }

                // VersionId uses the same fallback from the "appv" prefix to the "auto-ns1" prefix
                // as PackageId.
                if (AppV_VersionId == null || AppV_VersionId.Length == 0)
                {
                    try
                    {
                        AppV_VersionId = xR.GetAttribute("auto-ns1:VersionId");
                    }
                    catch
                    {
                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'VersionId' Attribute in Identity element.", 1002);
                        bParseSuccessful = false;
                    }
                }
            }
            else
                bParseSuccessful = false;
               

            return (bParseSuccessful);
        }

        /// <summary>
        /// Attributes whose value is null are omitted. The appv-prefixed attributes rely on the
        /// appv declaration written on the Package element earlier in Added_Package.WriteXml.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bOK = true;

            xW.WriteStartElement("Identity");

            if(this.Name != null)
                xW.WriteAttributeString("Name", this.Name);

            if(this.Publisher != null)
                xW.WriteAttributeString("Publisher", this.Publisher);

            if(this.Version != null)
                xW.WriteAttributeString("Version", this.Version);

            if(this.AppV_PackageId != null)
                xW.WriteAttributeString("appv", "PackageId", null, this.AppV_PackageId);

            if(this.AppV_VersionId != null) 
                xW.WriteAttributeString("appv", "VersionId", null, this.AppV_VersionId);

            xW.WriteEndElement();

            return (bOK);
        }
    }

    /// <summary>
    /// Holds the Properties section. Each boolean has a companion Specified flag that separates
    /// "absent" from "false", and only specified booleans are written back.
    /// </summary>
    public class Added_CT_Properties
    {

        private string DisplayNameField;

        private string PublisherDisplayNameField;

        private string DescriptionField;

        /// <remarks/>
        private string LogoField;

        private string AppV_PackageDescriptionField;

        private bool AppV_InProcExtField;

        private bool AppV_InProcExtFieldSpecified;

        private bool AppV12_FullVFSWriteModeField;

        private bool AppV12_FullVFSWriteModeFieldSpecified;

        /// <summary>
        /// Keeps the outer XML of an unknown child element. A later unknown element overwrites it,
        /// so only the last one survives.
        /// </summary>
        public string UnknownStuff = null;

        /// <remarks/>
        public string DisplayName
        {
            get
            {
                return this.DisplayNameField;
            }
            set
            {
                this.DisplayNameField = value;
            }
        }

        /// <remarks/>
        public string PublisherDisplayName
        {
            get
            {
                return this.PublisherDisplayNameField;
            }
            set
            {
                this.PublisherDisplayNameField = value;
            }
        }

        /// <remarks/>
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }

        /// <remarks/>
        public string Logo
        {
            get
            {
                return this.LogoField;
            }
            set
            {
                this.LogoField = value;
            }
        }

        /// <remarks/>
        public string AppV_PackageDescription
        {
            get
            {
                return this.AppV_PackageDescriptionField;
            }
            set
            {
                this.AppV_PackageDescriptionField = value;
            }
        }

        /// <remarks/>
        public bool AppV12_FullVFSWriteMode
        {
            get
            {
                return this.AppV12_FullVFSWriteModeField;
            }
            set
            {
                this.AppV12_FullVFSWriteModeField = value;
            }
        }

        /// <remarks/>
        public bool AppV12_FullVFSWriteModeSpecified
        {
            get
            {
                return this.AppV12_FullVFSWriteModeFieldSpecified;
            }
            set
            {
                this.AppV12_FullVFSWriteModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool AppV_InProcExt
        {
            get
            {
                return this.AppV_InProcExtField;
            }
            set
            {
                this.AppV_InProcExtField = value;
            }
        }

        /// <remarks/>
        public bool AppV_InProcExtSpecified
        {
            get
            {
                return this.AppV_InProcExtFieldSpecified;
            }
            set
            {
                this.AppV_InProcExtFieldSpecified = value;
            }
        }

        /// <summary>
        /// Both Specified flags start false, so a Properties element without those children writes
        /// neither boolean back.
        /// </summary>
        public Added_CT_Properties()
        {
            this.AppV12_FullVFSWriteModeFieldSpecified = false;
            this.AppV_InProcExtFieldSpecified = false;
        }

        /// <summary>
        /// Reads Properties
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
                            // Uses the local name only, so "appv:AppVPackageDescription" matches
                            // the APPVPACKAGEDESCRIPTION case below.
                            string strElem = Added_Package.ElementStripAndUpper(xR.Name); // may have namespace prefix

                            switch (strElem)
                            {
                                case "PROPERTIES":
                                    // The continue statements go straight to the next Read of the
                                    // while loop, skipping the break that follows the inner
                                    // switch.
                                    continue;

                                case "DISPLAYNAME":
                                    try
                                    {
                                        this.DisplayName = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Display' Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                case "PUBLISHERDISPLAYNAME":
                                    try
                                    {
                                        this.PublisherDisplayName = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'PublisherDisplayName' Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                case "DESCRIPTION":
                                    try
                                    {
                                        this.Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Description' Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                case "LOGO":
                                    try
                                    {
                                        this.Logo = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'Logo' Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                case "APPVPACKAGEDESCRIPTION":
                                    try
                                    {
                                        this.AppV_PackageDescription = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'AppVPackageDescription Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                case "FULLVFSWRITEMODE":
                                    try
                                    {
                                        // The text is upper-cased before comparison. For example
                                        // "True" or "1" gives true, "false" or "0" gives false,
                                        // and "yes" sets the failure flag while Specified stays
                                        // false, so nothing is written back.
                                        string pDum = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name).ToUpper();
                                        switch (pDum)
                                        {
                                            case ("TRUE"):
                                            case ("1"):
                                                this.AppV12_FullVFSWriteMode = true;
                                                this.AppV12_FullVFSWriteModeSpecified = true;
                                                break;
                                            case ("FALSE"):
                                            case ("0"):
                                                this.AppV12_FullVFSWriteMode = false;
                                                this.AppV12_FullVFSWriteModeSpecified = true;
                                                break;
                                            default:
                                                bParseSucessful = false;
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: No 'FullVFSWriteMode' Element in Properties element.", 1001); // error
                                        bParseSucessful = false;
                                    }
                                    continue;

                                // Both the prefixed-style name and the plain one are accepted for
                                // the same setting.
                                case "APPVINPROCEXT":
                                case "INPROCEXT":
                                    try 
                                    {
                                        string pDum = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name).ToUpper();
                                        switch (pDum)
                                        {
                                            case ("TRUE"):
                                            case ("1"):
                                                // With any valid input value, Specified becomes true
                                                // and the stored value is false, so WriteXml emits
                                                // "false".
                                                this.AppV_InProcExt = false; // AppVManifest true does not work so hard code it to false
                                                this.AppV_InProcExtSpecified = true;
                                                break;
                                            case ("FALSE"):
                                            case ("0"):
                                                this.AppV_InProcExt = false;
                                                this.AppV_InProcExtSpecified = true;
                                                break;
                                            default:
                                                bParseSucessful = false;
                                                break;
                                        }
                                    }
                                    catch 
                                    {
                                        bParseSucessful = false;
                                    }
                                    continue;
                                default:
                                   // The name is captured before the helper reads the element, so
                                   // the log message uses this element's name.
                                   string strElem1 = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    // An unknown child makes the whole Properties read report
                                    // failure, but the loop goes on to read the remaining
                                    // children.
                                    bParseSucessful = false;
                                    {
                                        string pDum = "AppVManifest Parsing: Unknown' Element in Properties element: " + strElem1;
                                        RepackageAppv.DumpToEventlog(2, pDum, 1003); // error
                                        Added_Package.ManifestDebugToLog(1, "Added_CT_Properties:ReadXml: Unknown element=" + strElem1);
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
                    }
                }
            }
            catch
            {
                bParseSucessful = false;
            }

            return (bParseSucessful);
        }

        /// <summary>
        /// Writes children in a fixed order whatever the input order. String children that are null
        /// are omitted, while empty strings are still written.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool bOK = true;

            xW.WriteStartElement("Properties");

            if(this.DisplayName != null)
                xW.WriteElementString("DisplayName", this.DisplayName);

            if (this.PublisherDisplayName != null)
                xW.WriteElementString("PublisherDisplayName", this.PublisherDisplayName);

            if(this.Description != null)
                xW.WriteElementString("Description", this.Description);

            if(this.Logo != null)
                xW.WriteElementString("Logo", this.Logo);

            if (this.AppV_PackageDescription != null)
                xW.WriteElementString("appv", "AppVPackageDescription", null, this.AppV_PackageDescription);

            // bool.ToString gives "True" or "False", which is lower-cased to "true" or "false" for
            // the XML text.
            if (this.AppV_InProcExtSpecified == true)
                xW.WriteElementString("appv", "InProcExt", null, this.AppV_InProcExt.ToString().ToLower());

            // The appv1.2 prefix must already be declared on the root element, which
            // Added_Package.WriteXml does before writing any section.
            if (this.AppV12_FullVFSWriteModeSpecified == true)
                xW.WriteElementString("appv1.2", "FullVFSWriteMode", null, this.AppV12_FullVFSWriteMode.ToString().ToLower());

            xW.WriteEndElement();

            return (bOK);
        }
    }
}
