using System;
using System.Xml.Serialization;
using System.Xml;
using RepackageAppV;

namespace AppVManifestClasses
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_LongPathAsRegValueWithEncoding
    {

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

        public bool ReadXml(XmlReader xR)
        {
            bool retValue = true;

            try                                                                  //Blanket Exception catch 
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Attribute:
                            {
                                try
                                {
                                    //READ ATTRIBUTES OF ELEMENT - Not really sure that this part of code would matter except maybe for ordering of the elements.
                                    if (xR.GetAttribute("Encoding") != null)      //Normal xR.NodeType == XmlNodeType.Attribute
                                    {
                                        switch (xR.GetAttribute("Encoding").ToUpper())    //Note: Adding ToUpper and try/catch removed exception errors.
                                        {
                                            case "DEFAULT":
                                                {
                                                    Encoding = ST_StringEncoding.@default;
                                                    break;
                                                }
                                            case "BASE64":
                                                {
                                                    Encoding = ST_StringEncoding.base64;
                                                    break;
                                                }
                                            default:
                                                {
                                                    retValue = true;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                }
                                catch (Exception myE)
                                {
                                    RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Encoding attribute of LongPath: " + xR.Name + ": " + myE.Message, (int)EventID.ParsingWarning);
                                    break;
                                }
                            }

                        case XmlNodeType.Element:
                            {
                                try
                                {
                                    ST_StringEncoding enc;
                                    if (Enum.TryParse(xR.GetAttribute("Encoding"), true, out enc))
                                    {
                                        Encoding = enc;
                                        EncodingSpecified = true;
                                    }
                                    Value = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    break;
                                }

                                catch (Exception myE)
                                {
                                    RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + xR.Name + " of LongPath element with encoding: " + myE.Message, (int)EventID.ParsingFailure);
                                    retValue = false;
                                    break;
                                }
                            }

                        case XmlNodeType.Whitespace: break;
                        case XmlNodeType.EndElement: break;
                        default:
                            retValue = false;
                            break;
                    }
                }


            }
            catch (Exception myE)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + xR.Name + " of LongPath with encoding: " + myE.Message, (int)EventID.ParsingFailure);
                retValue = false;
            }   //End of blanket Exception catch

            return retValue;
        }

        public bool WriteXml(XmlWriter xW, string prefix, string localname)
        {
            bool retValue = true;
            xW.WriteStartElement(prefix, localname, null);
            if (EncodingSpecified)
            {
                xW.WriteAttributeString("Encoding", Encoding.ToString());
            }
            xW.WriteString(Value);

            xW.WriteEndElement();           //localname
            return retValue;
        }

    }
}
