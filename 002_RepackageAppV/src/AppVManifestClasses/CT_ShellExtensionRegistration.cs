namespace AppVManifestClasses
{
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ShellExtensionRegistration {
        private CT_ShellExtensionRegularHandler ShellExtensionHandlerField;
        private CT_ShellExtensionIconOverlayHandler IconOverlayHandlerField;
        private CT_ShellExtensionStaticSearchHandler StaticSearchHandlerField;
        private CT_ShellExtensiontSearchHandler SearchHandlerField;
        /// <summary>
        /// This is for logging Unknown XML elements
        /// </summary>
        public string UnknownStuff;
        
        /// <remarks/>
        public CT_ShellExtensionRegularHandler ShellExtensionHandler {
            get {
                return this.ShellExtensionHandlerField;
            }
            set {
                this.ShellExtensionHandlerField = value;
            }
        }
        
        /// <remarks/>
        public CT_ShellExtensionIconOverlayHandler IconOverlayHandler {
            get {
                return this.IconOverlayHandlerField;
            }
            set {
                this.IconOverlayHandlerField = value;
            }
        }
        
        /// <remarks/>
        public CT_ShellExtensionStaticSearchHandler StaticSearchHandler {
            get {
                return this.StaticSearchHandlerField;
            }
            set {
                this.StaticSearchHandlerField = value;
            }
        }
        
        /// <remarks/>
        public CT_ShellExtensiontSearchHandler SearchHandler {
            get {
                return this.SearchHandlerField;
            }
            set {
                this.SearchHandlerField = value;
            }
        }

        /// <summary>
        /// Return the file types associated with classes in a shell
        /// extension registration handler. Assumes that the passed in
        /// 'this' is fully populated.
        /// 
        /// NOTE: The caller needs to know what it is doing, the important file
        /// types are byte code files. Other file types are so variable they are not worth
        /// enumerating.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetShexAssociatedFileTypes()
        {
            System.Collections.Generic.List<string> returnFileTypes = new System.Collections.Generic.List<string>();

            if ((this.ShellExtensionHandler != null) && (this.ShellExtensionHandler.Classes != null)
                && (this.ShellExtensionHandler.Classes.Class != null))
            {//test for shell entension handler and classes
                //foreach class, find the target file type
                foreach (AppVManifestClasses.CT_ShellExtensionRegularClass shexClass in this.ShellExtensionHandler.Classes.Class)
                {//foreach Class element
                    string fileType = null;
                    if (shexClass.Value != null)
                    {
                        fileType = shexClass.Value;
                    }//if value file type
                    else if (shexClass.InnerContent != null)
                    {
                        fileType = shexClass.InnerContent;
                    }//elseif innerContent file type
                    if (fileType != null)
                    {
                        //See if we already have the file type
                        bool alreadyListed = false;
                        foreach (string aFileType in returnFileTypes)
                        {//foreach already known file type
                            if (aFileType.Equals(fileType))
                            {
                                alreadyListed = true;
                                break;
                            }//if already know file type
                        }//foreach already know file type

                        if (!alreadyListed)
                        {
                            returnFileTypes.Add(fileType);
                        }//if not already in list
                    }//if not file type
                }//forach ShellExtensionClass
            }//if not null

            return returnFileTypes;
        }//GetShexAssociatedFileTypes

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
                                case "REGISTRATION":
                                    break;
                                case "SHELLEXTENSIONHANDLER":
                                    try
                                    {
                                        this.ShellExtensionHandler = new CT_ShellExtensionRegularHandler();
                                        if (this.ShellExtensionHandler.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/Registration extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "ICONOVERLAYHANDLER":
                                    try
                                    {
                                        this.IconOverlayHandler = new CT_ShellExtensionIconOverlayHandler();
                                        if (this.IconOverlayHandler.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/Registration extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "STATICSEARCHHANDLER":
                                    try
                                    {
                                        this.StaticSearchHandler = new CT_ShellExtensionStaticSearchHandler();
                                        if (this.StaticSearchHandler.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/Registration extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "SEARCHHANDLER":
                                    try
                                    {
                                        this.SearchHandler = new CT_ShellExtensiontSearchHandler();
                                        if (this.SearchHandler.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ShellExension/Registration extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of ShellExension/Registration extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_ShellExtensionRegistration:ReadXml: Unknown element=" + unknownName);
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
                    "AppVManifest Parsing: Exception reading ShellExension/Registration extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml
        /// <summary>
        /// Write this object and any non-null child elements to the XML stream.
        /// Implies that you have populated the tree correctly
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;

            xW.WriteStartElement("appv", "Registration", null);

            if (this.ShellExtensionHandler != null)
            {
                if (!this.ShellExtensionHandler.WriteXml(xW))
                {
                    theResult = false;
                }//if
            }//if

            //The icon Overlay Handler consists of data only, or nothing.
            //Ignore writing if we have nothing.
            if (this.IconOverlayHandler != null)
            {
                if (!this.IconOverlayHandler.WriteXml(xW))
                {
                    theResult = false;
                }//if
            }//if

            if (this.StaticSearchHandler != null)
            {
                if (!this.StaticSearchHandler.WriteXml(xW))
                {
                    theResult = false;
                }//if
            }//if

            if (this.SearchHandler != null)
            {
                if (!this.SearchHandler.WriteXml(xW))
                {
                    theResult = false;
                }//if
            }//if
            
            xW.WriteEndElement();
            //</appv:Registration>
            return theResult;
        }//WriteXml
    }//class
}//namespace
