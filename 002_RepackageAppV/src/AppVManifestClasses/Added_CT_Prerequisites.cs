/*
 * Parses and writes the Prerequisites section of an App-V manifest. That section holds a minimum
 * OS version, a maximum tested OS version, and a TargetOSes object that collects target OS strings
 * and the sequencing station's processor architecture. ReadXml handles the section as a flat
 * stream of elements, so TargetOS entries that follow a TargetOSes element are appended to the
 * object that element created. WriteXml emits only the parts that are non-null. Reading errors are
 * logged and folded into a bool result rather than thrown.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using RepackageAppV;

namespace AppVManifestClasses
{
    /// <summary>
    /// The three values are stored properties; null means the element was absent and makes WriteXml
    /// leave it out.
    /// </summary>
    public class Added_CT_Prerequisites
    {
        public string OSMinVersion
        {
            get
            {
                return this.OSMinVersionField;
            }
            set
            {
                this.OSMinVersionField = value;
            }
        }

        public string OSMaxVersionTested
        {
            get
            {
                return this.OSMaxVersionTestedField;
            }
            set
            {
                this.OSMaxVersionTestedField = value;
            }
        }

        public TargetOSes APPV_TargetOSes
        {
            get
            {
                return this.APPV_TargetOSesField;
            }
            set
            {
                this.APPV_TargetOSesField = value;
            }
        }
        private string OSMinVersionField;

        private string OSMaxVersionTestedField;

        private TargetOSes APPV_TargetOSesField;

        /// <summary>
        /// Outer XML of the last unrecognized child; each unknown element overwrites the one
        /// before.
        /// </summary>
        public string UnknownStuff = null;

        /// <summary>
        /// Reads to the end of the reader. Any failure or unknown element clears the result, but
        /// parsing continues so later siblings are still loaded.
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
                                case "PREREQUISITES":
                                    //Just ignore, we're already in one of them
                                    break;

                                case "OSMINVERSION":
                                    try
                                    {
                                        // ReadElementAsString_Fixed catches and logs its own read
                                        // errors and returns null or the text read so far, so this
                                        // catch only sees failures outside that loop. A null
                                        // result simply leaves OSMinVersion null.
                                        OSMinVersion = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception xcp)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Error reading OSMinVersion element of Prerequisites element: " + xcp.Message, 1001);
                                        success = false;
                                    }
                                    break;

                                case "OSMAXVERSIONTESTED":
                                    try
                                    {
                                        // Same handling as OSMinVersion: no matching text leaves
                                        // the property null, and nothing is written for it later.
                                        OSMaxVersionTested = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (System.Exception xcp)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Error reading OSMaxVersionTested element of Prerequisites element: " + xcp.Message, 1001);
                                        success = false;
                                    }
                                    break;

                                case "TARGETOSES":
                                    // A new TargetOSes replaces any earlier one and drops the
                                    // TargetOS strings it had collected. The element itself is not
                                    // consumed here, so its TargetOS children reach this loop as
                                    // the elements that follow.
                                    APPV_TargetOSes = new TargetOSes();
                                    try
                                    {
                                        // Matching is case-insensitive through ToUpper, so "x64"
                                        // and "X64" both map to x64. If the attribute is missing,
                                        // GetAttribute returns null and ToUpper throws, and the
                                        // catch below marks the architecture unspecified.
                                        switch (xR.GetAttribute("SequencingStationProcessorArchitecture").ToUpper())
                                        {
                                            case "X86":
                                                APPV_TargetOSes.SequencingStationProcessorArchitecture = ST_PackageArchitecture.x86;
                                                APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified = true;
                                                break;
                                            case "X64":
                                                APPV_TargetOSes.SequencingStationProcessorArchitecture = ST_PackageArchitecture.x64;
                                                APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified = true;
                                                break;
                                            case "X86X64COMBINED":
                                                APPV_TargetOSes.SequencingStationProcessorArchitecture = ST_PackageArchitecture.x86x64combined;
                                                APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified = true;
                                                break;
                                            // Any unrecognized value leaves the architecture field
                                            // at its default and marks it unspecified.
                                            default:
                                                APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified = false;
                                                break;


                                        }
                                    }
                                    catch
                                    {
                                        APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified = false;
                                    }
                                    break;

                                case "TARGETOS":

                                    // If no TargetOSes element came before this one,
                                    // APPV_TargetOSes is null. The access then throws, and the
                                    // catch drops the value without changing the result.
                                    try
                                    {
                                        string spar = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        if (spar != null)
                                        {

                                            {
                                                // Grows the array by one, copying the existing
                                                // entries. With TargetOS ["A","B"] and spar "C", cnt
                                                // is 3 and the result is ["A","B","C"]; with
                                                // TargetOS null the result is just ["C"].
                                                int cnt = 1;
                                                if (APPV_TargetOSes.TargetOS != null)
                                                    cnt += APPV_TargetOSes.TargetOS.Length;

                                                string[] new_targets = new string[cnt];
                                                int ind = 0;
                                                if (APPV_TargetOSes.TargetOS != null)
                                                {
                                                    foreach (string s in APPV_TargetOSes.TargetOS)
                                                    {
                                                        new_targets[ind++] = s;
                                                    }
                                                }
                                                new_targets[ind] = spar;
                                                this.APPV_TargetOSes.TargetOS = new_targets;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        //Not critical
                                    }
                                    break;

                                default:
                                    string SaveName = xR.Name;
                                    // Capturing the outer XML carries the reader over the unknown
                                    // element and all of its children.
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown element of Prerequisites element: " + SaveName, 1003);
                                    Added_Package.ManifestDebugToLog(1, "Added_CT_Prerequisites:ReadXml: Unknown element=" + SaveName);
                                    break;
                            }

                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        // Comments, text and other node types mark the parse as failed but do not
                        // stop it.
                        default:
                            success = false;
                            break;
                    }
                }
            }
            catch (System.Exception xcp)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Prerequisites element: " + xcp.Message, 1001);
                success = false;
            }
            return success;
        }



        /// <summary>
        /// Always writes a Prerequisites element, even if every part is null, which gives an empty
        /// element. It returns true whenever it completes.
        /// </summary>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool success = true;
            xW.WriteStartElement("Prerequisites");


            // Only null is tested, so an empty string still writes an empty OSMinVersion element.
            if (OSMinVersion != null)
            {
                xW.WriteElementString("OSMinVersion", OSMinVersion);
            }

            if (OSMaxVersionTested != null)
            {
                xW.WriteElementString("OSMaxVersionTested", OSMaxVersionTested);
            }



            // Children are written in a fixed order: OSMinVersion, OSMaxVersionTested, then
            // TargetOSes.
            if (APPV_TargetOSes != null)
            {
                APPV_TargetOSes.WriteXml(xW);
            }

            xW.WriteEndElement();
            return success;
        }
    }
}
