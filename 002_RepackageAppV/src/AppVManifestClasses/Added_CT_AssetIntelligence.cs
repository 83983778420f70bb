/*
 * Reads and writes the asset-intelligence part of an App-V manifest. AssetIntelligenceGroups walks
 * an XML reader and hands each AssetIntelligenceProperties element to a new AssetIntelligence
 * object. It later writes those objects back inside one wrapper element that uses the appv prefix.
 * AssetIntelligencePair is a property/value record that writes itself as a single prefixed element
 * and carries a flag for UI editing. Reading and writing report problems through a bool result
 * instead of throwing, and reading also logs them through RepackageAppv.DumpToEventlog.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using RepackageAppV;
using System.Windows.Documents;


namespace AppVManifestClasses
{
    /// <summary>
    /// Holds the AssetIntelligence records parsed from one manifest section; a record is added only
    /// if its own ReadXml returned true.
    /// </summary>
    public class AssetIntelligenceGroups
    {

        public List<AssetIntelligence> AssetIntelligenceGroupList = new List<AssetIntelligence>();
        /// <summary>
        /// Outer XML of an unrecognized child element; each new unknown element overwrites it, so
        /// only the last one is kept.
        /// </summary>
        public string UnknownStuff = null;

        /// <summary>
        /// Consumes the reader to its end and dispatches on element names. It returns false if a
        /// child failed to parse, an unknown element was met, or a node other than an element,
        /// attribute, whitespace or end element appeared (a comment or text node, for example). It
        /// keeps reading after any of these, so later siblings are still loaded.
        /// </summary>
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
                            // Names are matched by the key that Added_Package.ElementStripAndUpper
                            // returns, compared with upper-case constants.
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "ASSETINTELLIGENCE":
                                    //Stripped level ignore
                                    break;

                                case "ASSETINTELLIGENCEPROPERTIES":
                                    {
                                        try
                                        {
                                            AssetIntelligence ait = new AssetIntelligence();

                                            // ReadSubtree confines the child parser to this
                                            // element; it shares this reader, so consuming it
                                            // moves this loop past the element's content.
                                            if (ait.ReadXml(xR.ReadSubtree()) == false)
                                            {
                                                success = false;
                                            }
                                            else
                                            {
                                                AssetIntelligenceGroupList.Add(ait);
                                            }
                                        }
                                        catch (System.Exception xcp)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name +
                                                " sub-element of AssetIntelligence element: " + xcp.Message, 1001);
                                            success = false;
                                        }
                                    }
                                    break;

                                default:
                                    string SaveName = xR.Name;
                                    // Capturing the outer XML also carries the reader over the
                                    // unknown element, so its children are not visited again by
                                    // this loop.
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of AssetIntelligence element: " + SaveName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "AssetIntelligence:ReadXml: Unknown element=" + SaveName);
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
            catch (System.Exception x)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading AssetIntelligence element: " + x.Message, 1001);
                success = false;
            }
            return success;
        }


        /// <summary>
        /// Writes the records wrapped in an appv:AssetIntelligenceProperties element. Because the
        /// namespace argument is null, the writer looks up "appv" among prefixes already in scope,
        /// so an enclosing element must have declared it.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;

            // The first record alone decides whether anything is written. If its
            // AssetIntelligenceProperties array is empty, or its first entry has zero AI_Pairs, no
            // wrapper is emitted and the method returns true.
            if (this.AssetIntelligenceGroupList != null && this.AssetIntelligenceGroupList.Count > 0 &&
                this.AssetIntelligenceGroupList[0].AssetIntelligenceProperties != null &&
                this.AssetIntelligenceGroupList[0].AssetIntelligenceProperties.Length > 0 &&
                this.AssetIntelligenceGroupList[0].AssetIntelligenceProperties[0].AI_Pairs.Count > 0)
            {
                //Add Namespace prefix if have stuff to write
                xW.WriteStartElement("appv", "AssetIntelligenceProperties", null);
                // All records are written inside the same wrapper; a record that fails clears
                // success but does not stop the ones after it.
                foreach (AssetIntelligence ait in this.AssetIntelligenceGroupList)
                {
                    if (!ait.WriteXml(xW))
                    {
                        success = false;
                    }
                }
                //end assetintelligenceproperties
                xW.WriteEndElement();
            }
            return success;
        }
    }



    //One to many relationship for each assetintelligence element record versus multiple data elements
    public class AssetIntelligencePair
    {
        /// <summary>
        /// Used as the local name of the written element, so it must be a valid XML name or the
        /// writer throws.
        /// </summary>
        public string Property { get; set; }
        public string Value { get; set; }
        //UI Stuff to control if checkbox is enabled for editing individual items.  Always Start with it enabled
        public bool UIEditing_IsEnabled { get; set; }

        public AssetIntelligencePair(string property, string value)
        {
            this.Property = property;
            this.Value = value;
            //the fields are always present in this class from the xml file -set true here and assess disabledness by null or white-spaceness
            this.UIEditing_IsEnabled = true;
        }

        /// <summary>
        /// Emits one element named after Property, with Value as its text. It always returns true,
        /// so a failure shows up only as an exception from the writer.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;

            //Already writing namespace as prefix from parent class tostart.
            xW.WriteElementString("appv", this.Property, null, this.Value);
            return success;
        }
    }


}
