namespace AppVManifestClasses
{
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_EnvironmentVariables {
        
        private CT_EnvVarIncludeVariable[] includeField;
        
        private CT_EnvVarDeleteVariable[] deleteField;

        /// <summary>
        /// This is for logging Unknown XML elements
        /// </summary>
        public string UnknownStuff;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Variable", IsNullable=false)]
        public CT_EnvVarIncludeVariable[] Include {
            get {
                return this.includeField;
            }
            set {
                this.includeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Variable", IsNullable=false)]
        public CT_EnvVarDeleteVariable[] Delete {
            get {
                return this.deleteField;
            }
            set {
                this.deleteField = value;
            }
        }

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
                                case "EXTENSION":
                                case "ENVIRONMENTVARIABLES":
                                break;
                                case "INCLUDE":
                                    try
                                    {
                                        rc = ProcessEnvIncludes(xR.ReadSubtree());
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of EnvironmentVariables extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    break;
                                case "DELETE":
                                    #region ReadDeleteVar
                                    try
                                    {
                                        rc = ProcessEnvDeletes(xR.ReadSubtree());
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of EnvironmentVariables extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    #endregion ReadDeleteVar
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of EnvironmentVariables extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_EnvironmentVariables:ReadXml: Unknown element=" + unknownName);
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
                    "AppVManifest Parsing: Exception reading EnvironmentVariables extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ReadXml

        private bool ProcessEnvIncludes(System.Xml.XmlReader xR)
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
                                case "INCLUDE":
                                    break;
                                case "VARIABLE":
                                    #region ReadIncludeVar
                                    try
                                    {
                                        AppVManifestClasses.CT_EnvVarIncludeVariable tempClass;
                                        tempClass = new CT_EnvVarIncludeVariable();
                                        if (tempClass.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                        else
                                        {
                                            int arraySize = 1;

                                            if (this.Include != null)
                                            {
                                                arraySize = this.Include.Length + 1;
                                            }

                                            CT_EnvVarIncludeVariable[] tempClassArray =
                                                new CT_EnvVarIncludeVariable[arraySize];

                                            int i = 0;
                                            if (this.Include != null)
                                            {
                                                for (; i < this.Include.Length; i++)
                                                {
                                                    tempClassArray[i] = this.Include[i];
                                                }
                                            }

                                            tempClassArray[i] = tempClass;
                                            this.Include = tempClassArray;
                                        }
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of EnvironmentVariables/Include extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    #endregion ReadIncludeVar
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of EnvironmentVariables/Include extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_EnvVarIncludese:EnvVarIncludes: Unknown element=" + unknownName);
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
                    "AppVManifest Parsing: Exception reading EnvironmentVariables/Include extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ProcessEnvIncludes

        private bool ProcessEnvDeletes(System.Xml.XmlReader xR)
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
                                case "DELETE":
                                    break;
                                case "VARIABLE":
                                    #region ReadDeleteVar
                                    try
                                    {
                                        AppVManifestClasses.CT_EnvVarDeleteVariable tempClass;
                                        tempClass = new CT_EnvVarDeleteVariable();
                                        if (tempClass.ReadXml(xR.ReadSubtree()) == false)
                                        {
                                            rc = false;
                                        }//if
                                        else
                                        {
                                            int arraySize = 1;

                                            if (this.Delete != null)
                                            {
                                                arraySize = this.Delete.Length + 1;
                                            }

                                            CT_EnvVarDeleteVariable[] tempClassArray =
                                                new CT_EnvVarDeleteVariable[arraySize];

                                            int i = 0;
                                            if (this.Delete != null)
                                            {
                                                for (; i < this.Delete.Length; i++)
                                                {
                                                    tempClassArray[i] = this.Delete[i];
                                                }
                                            }

                                            tempClassArray[i] = tempClass;
                                            this.Delete = tempClassArray;
                                        }
                                    }//try
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                            "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of EnvironmentVariables/Delete extension: " + e.Message,
                                            (int)RepackageAppV.DumpEventIds.ManifestError);
                                        rc = false;
                                    }//catch
                                    #endregion ReadDeleteVar
                                    break;
                                default:
                                    string unknownName = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    rc = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog((int)RepackageAppV.DumpEventIds.Error,
                                        "AppVManifest Parsing: Unknown sub-element of EnvironmentVariables/Delete extension: " + unknownName,
                                        (int)RepackageAppV.DumpEventIds.UnknownManifestElement);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.DumpEventIds.ManifestDebug,
                                        "CT_EnvVarDeleteVariable:ReadXml: Unknown element=" + unknownName);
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
                    "AppVManifest Parsing: Exception readingEnvironmentVariables/Delete extension: " + e.Message,
                    (int)RepackageAppV.DumpEventIds.ManifestError);
                rc = false;
            }//catch

            return rc;
        }//ProcessEnvDeletes

        /// <summary>
        /// Write any non-null and enabld child elements or write nothing
        /// </summary>
        /// <param name="xW"></param>
        /// <returns></returns>
        public bool WriteXml(System.Xml.XmlWriter xW)
        {
            bool theResult = true;
            //control writes at this level rather than in child since we need
            //to write the top element.
            int varsToWriteInclude = 0;
            int varsToWriteDelete = 0;

            if (this.Include != null && this.Include.Length > 0)
            {
                foreach (CT_EnvVarIncludeVariable var in this.Include)
                {//foreach do we need to include var?
                    if (var.UIEditing_IsEnabled)
                    {
                        varsToWriteInclude++;
                    }//if variable to be written
                }//foreach variable
            }//if we have an include element

            if (this.Delete != null && this.Delete.Length > 0)
            {
                foreach (CT_EnvVarDeleteVariable var in this.Delete)
                {//foreach do we need to delete var?
                    if (var.UIEditing_IsEnabled)
                    {
                        varsToWriteDelete++;
                    }//if variable to be deleted.
                }//foreach variable
            }//if we have a delete element

            if (varsToWriteInclude > 0 || varsToWriteDelete > 0)
            {
                xW.WriteStartElement("appv", "EnvironmentVariables", null);

                if (this.Include != null && this.Include.Length > 0)
                {
                    xW.WriteStartElement("appv", "Include", null);

                    foreach (CT_EnvVarIncludeVariable var in this.Include)
                    {//foreach include variable
                        if (var.UIEditing_IsEnabled)
                        {
                            if (!var.WriteXml(xW))
                            {
                                theResult = false;
                            }//if
                        }
                    }//foreach variable include

                    xW.WriteEndElement();
                }//if we have an include element

                if (this.Delete != null && this.Delete.Length > 0)
                {
                    xW.WriteStartElement("appv", "Delete", null);

                    foreach (CT_EnvVarDeleteVariable var in this.Delete)
                    {//foreach delete variable
                        if (var.UIEditing_IsEnabled)
                        {
                            if (!var.WriteXml(xW))
                            {
                                theResult = false;
                            }//if
                        }
                    }//foreach variable delete

                    xW.WriteEndElement();
                }//if we have a delete element

                xW.WriteEndElement();
            }//if writing at least one variable

            return theResult;
        }//WriteXml
    }//class
}//namespace
