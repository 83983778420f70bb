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
    public class ST_ApplicationCapabilitiesMIMEAssociation
    {

        private string typeField;

        private string progIDField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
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
                xW.WriteStartElement(prefix, "MIMEAssociation", null);
            }
            else
            {
                xW.WriteStartElement("MIMEAssociation", null);
            }

            //--Type 
            if (Type != null)
            {
                if (prefix.Length > 0)
                {
                    xW.WriteAttributeString("", "Type", null, Type);
                }
                else
                {
                    xW.WriteAttributeString("Type", Type);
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


            xW.WriteEndElement();        // MIMEAssociation
            return retValue;
        }

    }
}
