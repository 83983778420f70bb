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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public partial class CT_Fonts {
        public string UnknownStuff; //For elements in the file that we don't have a handler for

        private CT_Font[] fontField;


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Font")]
        public CT_Font[] Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool ret = true;

            try
            {
                string e_name = "";
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "EXTENSION":
                                    break;
                                case "FONTS":
                                    break;
                                case "FONT":
                                    try
                                    {
                                        CT_Font f = new CT_Font();
                                        if(f.ReadXml(xR.ReadSubtree()) != true)
                                        {
                                            ret = false;
                                        }
                                        {
                                            int f_length = 1;
                                            if(Font != null) f_length = Font.Length+1;
                                            CT_Font[] n_f = new CT_Font[f_length];
                                            int f_i = 0;
                                            if (Font != null)
                                            {
                                                for (int fxx = 0; fxx < Font.Length; fxx++)
                                                    n_f[f_i++] = Font[fxx];
                                            }
                                            n_f[f_i] = f;
                                            Font = n_f;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of FONTs extension: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                                        ret = false;
                                    }
                                    break;
                                default:
                                    e_name = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    ret = false;
                                    RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Unknown sub-element of FONTs extension: " + e_name, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR_UNKNOWN);
                                    Added_Package.ManifestDebugToLog (1, "CT_Fonts:ReadXml: Unknown element=" + e_name);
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
                            ret = false;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RepackageAppv.DumpToEventlog(RepackageAppv.EVENT_NONFATAL_ERROR, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of FONTs extension: " + e.Message, RepackageAppv.EVENTID_APPVMANIFEST_PARSING_ERROR);
                ret = false;
            }

            return ret;
        }

        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool ret = true;
            xW.WriteStartElement(prefix: "appv", localName: "Fonts", ns: null);
            if (Font != null)
            {
                if (Font.Length > 0)
                {
                    foreach (var aF in Font)
                    {
                        if (aF.UIEditing_IsEnabled == true)
                        {
                            if (aF.WriteXml(xW) != true)
                                ret = false;
                        }
                    }
                }
            }
            xW.WriteEndElement();
            return ret;
        }
    }
}
