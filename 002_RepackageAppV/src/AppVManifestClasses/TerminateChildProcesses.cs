namespace AppVManifestClasses {
    using System.Xml;
    using System;
    using RepackageAppV;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TerminateChildProcesses {
        private CT_ApplicationPath[] applicationField;

        public string UnknownStuff;

        [System.Xml.Serialization.XmlElementAttribute("Application")]
        public CT_ApplicationPath[] Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }

        public bool ReadXml(XmlReader xR)
        {
            bool result = true;

            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (Added_Package.ElementStripAndUpper(xR.Name))
                            {
                                case "TERMINATECHILDPROCESSES":
                                    break;

                                case "APPLICATION":
                                    try
                                    {
                                        CT_ApplicationPath temp = new CT_ApplicationPath();
                                        if (!temp.ReadXml(xR.ReadSubtree()))
                                        {
                                            result = false;
                                        }
                                        else
                                        {
                                            int size = 1;
                                            if (Application != null) size = Application.Length + 1;
                                            CT_ApplicationPath[] newArray = new CT_ApplicationPath[size];
                                            int i = 0;
                                            if (Application != null)
                                            {
                                                for (int j = 0; j < Application.Length; j++) newArray[i++] = Application[j];
                                            }
                                            newArray[i] = temp;
                                            Application = newArray;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of TerminateChildProcesses element: " + e.Message, 1001);
                                        result = false;
                                    }
                                    break;

                                default:
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    result = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of TerminateChildProcesses element: " + xR.Name, 1003);
                                    Added_Package.ManifestDebugToLog(1, "TerminateChildProcesses:ReadXml: Unknown element=" + xR.Name);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Whitespace:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
            }
            return result;
        }
        public bool WriteXml(XmlWriter xW)
        {
            bool result = true;

            if (Application != null && Application.Length > 0)
            {
                int count = 0;

                foreach (CT_ApplicationPath curPath in Application)
                {
                    if (curPath.UIEditing_IsEnabled) count++;
                }

                if (count > 0)
                {
                    xW.WriteStartElement("", "TerminateChildProcesses", Added_Package.namespacevalappv);

                    foreach (CT_ApplicationPath curPath in Application)
                    {
                        if ((curPath.UIEditing_IsEnabled) && (!curPath.WriteXml(xW))) result = false;
                    }
                    xW.WriteEndElement();
                }
            }
            return result;
        }
    }
}
