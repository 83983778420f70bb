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
    public class ST_ApplicationCapabilitiesUrlAssociation
    {

        private string schemeField;

        private string progIDField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Scheme
        {
            get
            {
                return this.schemeField;
            }
            set
            {
                this.schemeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string ProgID
        {
            get
            {
                return this.progIDField;
            }
            set
            {
                this.progIDField = value;
            }
        }

        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool retValue = true;

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "URLAssociation", null);
            }
            else
            {
                xW.WriteStartElement("URLAssociation", null);
            }



            //--Scheme attribute
            if (Scheme != null)
            {
                xW.WriteAttributeString("", "Scheme", null, Scheme);
            }

            //--ProgID attribute
            if (ProgID != null)
            {
                xW.WriteAttributeString("", "ProgID", null, ProgID);
            }


            xW.WriteEndElement();        // URLAssociation
            return retValue;
        }


    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ApplicationCapabilitiesFileAssociation
    {

        private string extensionField;

        private string progIDField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string ProgID
        {
            get
            {
                return this.progIDField;
            }
            set
            {
                this.progIDField = value;
            }
        }

        public bool WriteXml(System.Xml.XmlWriter xW, string prefix = "appv")
        {
            bool retValue = true;

            if (prefix.Length > 0)
            {
                xW.WriteStartElement(prefix, "FileAssociation", null);
            }
            else
            {
                xW.WriteStartElement("FileAssociation", null);
            }

            //--Extension 
            if (Extension != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteAttributeString("", "Extension", null, Extension);
                }
                else
                {
                    xW.WriteAttributeString("Extension", Extension);
                }

            }


            //--ProgID 
            if (ProgID != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteAttributeString("", "ProgID", null, ProgID);
                }
                else
                {
                    xW.WriteAttributeString("ProgID", ProgID);
                }

            }


            xW.WriteEndElement();        // FileAssociation
            return retValue;
        }

    }
}
