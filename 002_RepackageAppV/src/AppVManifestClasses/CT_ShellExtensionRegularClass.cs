namespace AppVManifestClasses {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ShellExtensionRegularClass {
        private ulong bitnessField;
        private string nameField;
        private string valueField;
        /// <summary>
        /// This is for logging Unknown XML elements
        /// </summary>
        public string UnknownStuff;

        /// <summary>
        /// Content of Class as inner XML, e.g. <![CDATA[
        /// <Class Bitness="32">668D04D1-A1D4-4352-A641-0026ABB8DD84</Class>
        /// ]]>
        /// </summary>
        public string InnerContent;


        /// <remarks/>
        public CT_ShellExtensionRegularClass() {
            this.bitnessField = ((ulong)(32));
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(ulong), "32")]
        public ulong Bitness {
            get {
                return this.bitnessField;
            }
            set {
                this.bitnessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }//Value

        public bool ReadXml(System.Xml.XmlReader xR)
        {
            bool rc = true;

            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            //All Class elements ...
                            if (Added_Package.ElementStripAndUpper(xR.Name) == "CLASS")
                            {
                                //First set attribute values
                                if (xR.HasAttributes)
                                {
                                    try
                                    {
                                        this.Bitness = Convert.ToUInt64(xR.GetAttribute("Bitness"));
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading Bitness attribute of ShellExension/ShellExClasses/Class extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestAttributeError);
                                        rc = false;
                                    }//catch

                                    try
                                    {
                                        this.Name = xR.GetAttribute("Name");
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading Name attribute of ShellExension/ShellExClasses/Class extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestAttributeError);
                                        rc = false;
                                    }//catch

                                    try
                                    {
                                        this.Value = xR.GetAttribute("Value");
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading Value attribute of ShellExension/ShellExClasses/Class extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestAttributeError);
                                        rc = false;
                                    }//catch
                                }//if has attributes
                                //Now we need to get the inner XML...
                                try
                                {
                                    this.InnerContent = xR.ReadInnerXml();
                                }//try
                                catch (Exception e)
                                {
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/ShellExClasses/Class extension: " + e.Message,
                                        (int)RepackageAppV.DumpEventIds.ManifestError);
                                    rc = false;
                                }//catch
                                //and that's it for this element...
                            }//if element is Class
                            else
                            {
                                string unknownName = xR.Name;
                                this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                rc = false;
                                RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                    "AppVManifest Parsing: Unknown sub-element of ShellExension/ShellExClasses/Class extension: " + unknownName,
                                    (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                    "CT_ShellExtensionRegularClass:ReadXml: Unknown element=" + unknownName);
                            }//else unknown element
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            break;
                        default:
                            rc = false;
                            break;
                    }//switch
                }//while not EOF
            }//try
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Warning,
                    "AppVManifest Parsing: Exception reading ShellExension/ShellExClasses/Class extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml
        /// <summary>
        /// Write this Class to XML.
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;

            xW.WriteStartElement("appv", "Class", null);

            if ((this.Bitness == 32) || (this.Bitness == 64))
            {
                //AppVManifest 2.0.3.0
                //appv:Bitness="64" should be lower case
                xW.WriteAttributeString("Bitness", this.Bitness.ToString().ToLower());
            }//if

            if (this.Name != null)
            {
                xW.WriteAttributeString("Name", this.Name);
            }//if

            if (this.Value != null)
            {
                xW.WriteAttributeString("Value", this.Value);
            }//if

            if ((this.InnerContent != null) && (this.InnerContent.Length > 0))
            {
                xW.WriteChars(this.InnerContent.ToCharArray(), 0, this.InnerContent.Length);
            }//if there is an inner XML string

            xW.WriteEndElement();

            return theResult;
        }//WriteXml
    }//class
}//namespace
