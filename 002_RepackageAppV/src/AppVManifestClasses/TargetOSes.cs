using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using static System.Net.Mime.MediaTypeNames;
using RepackageAppV;
using ValidationResult = System.Windows.Controls.ValidationResult;

namespace AppVManifestClasses
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest", IsNullable = false)]
    public class TargetOSes
    {
        private string[] targetOSField;

        private ST_PackageArchitecture sequencingStationProcessorArchitectureField;

        private bool sequencingStationProcessorArchitectureFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TargetOS")]
        public string[] TargetOS
        {
            get
            {
                return this.targetOSField;
            }
            set
            {
                this.targetOSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_PackageArchitecture SequencingStationProcessorArchitecture
        {
            get
            {
                return this.sequencingStationProcessorArchitectureField;
            }
            set
            {
                this.sequencingStationProcessorArchitectureField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SequencingStationProcessorArchitectureSpecified
        {
            get
            {
                return this.sequencingStationProcessorArchitectureFieldSpecified;
            }
            set
            {
                this.sequencingStationProcessorArchitectureFieldSpecified = value;
            }
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retval = true;

            xW.WriteStartElement("appv", "TargetOSes", null);
            if (this.SequencingStationProcessorArchitectureSpecified)
                xW.WriteAttributeString("SequencingStationProcessorArchitecture", this.SequencingStationProcessorArchitecture.ToString());
            if (targetOSField != null)
            {
                foreach (string ss in this.TargetOS)
                    xW.WriteElementString("appv", "TargetOS", null, ss);
            }
            xW.WriteEndElement();

            return retval;
        }
    }
}
