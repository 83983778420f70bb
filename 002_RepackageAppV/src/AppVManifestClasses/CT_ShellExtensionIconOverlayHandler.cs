namespace AppVManifestClasses
{
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ShellExtensionIconOverlayHandler
    {
        
        private string classIdField;
        
        private string nameField;
        
        private ulong bitnessField;
        
        /// <summary>
        /// This is for logging Unknown XML elements
        /// </summary>
        public string UnknownStuff;
        
        /// <remarks/>
        public CT_ShellExtensionIconOverlayHandler()
        {
            bitnessField = ((ulong)(32));
        }

        /// <remarks/>
        public string ClassId
        {
            get
            {
                return this.classIdField;
            }
            set
            {
                this.classIdField = value;
            }
        }

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(ulong), "32")]
        public ulong Bitness
        {
            get
            {
                return this.bitnessField;
            }
            set
            {
                this.bitnessField = value;
            }
        }//Bitness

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
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "ICONOVERLAYHANDLER":
                                    try
                                    {
                                        //is there an attribute to read
                                        ulong temp = Convert.ToUInt64(xR.GetAttribute("Bitness"));
                                        this.Bitness = temp;
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading Bitness attribute of ShellExension/IconOverlay extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "CLASSID":
                                    try
                                    {
                                        this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/IconOverlay extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "NAME":
                                    try
                                    {
                                        this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/IconOverlay extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "BITTNESS":
                                    try
                                    {
                                        this.Bitness = Convert.ToUInt64(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/IconOverlay extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of ShellExension/IconOverlay extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_ShellExtensionIconOverlayHandler:ReadXml: Unknown element=" + unknownName);
                                    break;
                            }//switch element name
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
                }//while
            }//try
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Warning,
                    "AppVManifest Parsing: Exception reading ShellExension/IconOverlay extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml
        /// <summary>
        /// This writes the Icon Overlay Handler element, with the Bitness attribute if Bitness is valid
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;

            xW.WriteStartElement("appv", "IconOverlayHandler", null);

            if ((this.Bitness == 32) || (this.Bitness == 64))
            {
                xW.WriteAttributeString("Bitness", this.Bitness.ToString());
            }//if bitness

            if (ClassId != null)
            {
                xW.WriteElementString("appv", "ClassId", null, this.ClassId);
            }//if ClassId

            if (this.Name != null)
            {
                xW.WriteElementString("appv", "Name", null, this.Name);
            }//if Name

            xW.WriteEndElement();


            return theResult;
        }//Write Xml
    }//class
}//namespace
