using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RepackageAppV;
using static AppVManifestClasses.Added_Package;

namespace AppVManifestClasses
{
	#pragma warning disable 1591
	#region AppV Manifest COM
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassDataFormat {
		
		private string defaultField;
		
		private CT_ComClassDataFormatList formatsField;
		
		/// <remarks/>
		public string UnknownStuff;

		/// <remarks/>
		public string Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
		
		/// <remarks/>
		public CT_ComClassDataFormatList Formats {
			get {
				return this.formatsField;
			}
			set {
				this.formatsField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "DATAFORMAT": continue; // Skip entry element
                                case "DEFAULT":
                                    try
                                    {
                                        this.Default = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/DataFormat extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                case "FORMATS":
                                    try
                                    {
                                        this.Formats = new CT_ComClassDataFormatList();
                                        if (!this.Formats.ReadXml(xR.ReadSubtree())) retVal = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/DataFormat extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/DataFormat extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassDataFormat:ReadXml: Unknown element=" + unknownName_One);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute: continue; // Skip attributes
                        case XmlNodeType.Whitespace: continue; // Skip white space
                        case XmlNodeType.EndElement: continue; // Skip end element mark - we should stop when we read this
                        default:
                            retVal = false;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/DataFormat extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "DataFormat", null);
            if (this.Default != null)
            {
                xW.WriteElementString("appv", "Default", null, this.Default);
            }
            if (this.Formats != null && !this.Formats.WriteXml(xW))
            {
                retVal = false;
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassDataFormatList {
		
		private CT_ComClassDataFormatListEntry[] formatField;
		
		/// <remarks/>
		public string UnknownStuff;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Format")]
		public CT_ComClassDataFormatListEntry[] Format {
			get {
				return this.formatField;
			}
			set {
				this.formatField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "FORMATS": break; // Skip entry element
                                case "FORMAT":
                                    try
                                    {
                                        var tmpDataFormatListEntry = new CT_ComClassDataFormatListEntry();
                                        if (!tmpDataFormatListEntry.ReadXml(xR.ReadSubtree()))
                                        {
                                            retVal = false;
                                        }
                                        else
                                        {
                                            int i = 1;
                                            if (this.Format != null) i = this.Format.Length + 1;
                                            var temp = new CT_ComClassDataFormatListEntry[i];
                                            int j = 0;
                                            if (this.Format != null)
                                            {
                                                for (int ii = 0; ii < this.Format.Length; ii++)
                                                {
                                                    temp[j++] = this.Format[ii];
                                                }
                                            }
                                            temp[j] = tmpDataFormatListEntry;
                                            this.Format = temp;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/DataFormatsList extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/DataFormatsList extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassDataFormatList:ReadXml: Unknown element=" + unknownName_One);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute: break; // Skip attributes
                        case XmlNodeType.Whitespace: break; // Skip white space
                        case XmlNodeType.EndElement: break; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/DataFormatsList extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            if (this.Format != null)
            {
                xW.WriteStartElement("appv", "Formats", null);
                foreach (CT_ComClassDataFormatListEntry format in this.Format)
                {
                    if (!format.WriteXml(xW))
                    {
                        retVal = false;
                    }
                }
                xW.WriteEndElement();
            }
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassDataFormatListEntry {
		
		private string indexField;
		
		private CT_RegistryValueStringWithEncoding valueField;
		
		/// <remarks/>
		public string UnknownStuff;

		/// <remarks/>
		public string Index {
			get {
				return this.indexField;
			}
			set {
				this.indexField = value;
			}
		}
		
		/// <remarks/>
		public CT_RegistryValueStringWithEncoding Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "FORMAT": continue; // Skip entry element
                                case "INDEX":
                                    try
                                    {
                                        this.Index = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/DataFormatsListEntry extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                case "VALUE":
                                    try
                                    {
                                        this.Value = new CT_RegistryValueStringWithEncoding();
                                        if (!this.Value.ReadXml(xR.ReadSubtree())) retVal = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/DataFormatsListEntry extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/DataFormatsListEntry extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassDataFormatListEntry:ReadXml: Unknown element=" + unknownName_One);
                                    break;

                            }
                            break;
                        case XmlNodeType.Attribute: continue; // Skip attributes
                        case XmlNodeType.Whitespace: continue; // Skip white space
                        case XmlNodeType.EndElement: continue; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/DataFormatsListEntry extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "Format", null);
            if (this.Index != null)
            {
                xW.WriteElementString("appv", "Index", null, this.Index);
            }
            if (this.Value != null && !this.Value.WriteXml(xW, "appv", "Value"))
            {
                retVal = false;
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassInterfaces {
		
		private CT_ComClassInterface[] interfaceField;
		
		/// <remarks/>
		public string UnknownStuff;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Interface")]
		public CT_ComClassInterface[] Interface {
			get {
				return this.interfaceField;
			}
			set {
				this.interfaceField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "INTERFACES": break; // Skip entry element
                                case "INTERFACE":
                                    try
                                    {
                                        var tmpInterface = new CT_ComClassInterface();
                                        if (!tmpInterface.ReadXml(xR.ReadSubtree()))
                                        {
                                            retVal = false;
                                        }
                                        else
                                        {
                                            int i = 1;
                                            if (this.Interface != null) i = this.Interface.Length + 1;
                                            var temp = new CT_ComClassInterface[i];
                                            int j = 0;
                                            if (this.Interface != null)
                                            {
                                                for (int ii = 0; ii < this.Interface.Length; ii++)
                                                {
                                                    temp[j++] = this.Interface[ii];
                                                }
                                            }
                                            temp[j] = tmpInterface;
                                            this.Interface = temp;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/Interfaces extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassInterfaces:ReadXml: Unknown element=" + unknownName_One);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute: break; // Skip attributes
                        case XmlNodeType.Whitespace: break; // Skip white space
                        case XmlNodeType.EndElement: break; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/Interfaces extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            if (this.Interface != null)
            {
                foreach (CT_ComClassInterface intf in this.Interface)
                {
                    if (!intf.WriteXml(xW)) retVal = false;
                }
            }
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassInterface {
		
		private string interfaceIdField;
		
		private string nameField;
		
		/// <remarks/>
		public string UnknownStuff;

		/// <remarks/>
		public string InterfaceId {
			get {
				return this.interfaceIdField;
			}
			set {
				this.interfaceIdField = value;
			}
		}
		
		/// <remarks/>
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "INTERFACE": continue; // Skip entry element
                                case "INTERFACEID":
                                    try
                                    {
                                        this.InterfaceId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                case "NAME":
                                    try
                                    {
                                        this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Interfaces/Interface extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/Interfaces/Interface extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassInterface:ReadXml: Unknown element=" + unknownName_One);
                                    break;

                            }
                            break;
                        case XmlNodeType.Attribute: continue; // Skip attributes
                        case XmlNodeType.Whitespace: continue; // Skip white space
                        case XmlNodeType.EndElement: continue; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/Interfaces/Interface extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "Interface", null);
            if (this.InterfaceId != null)
            {
                xW.WriteElementString("appv", "InterfaceId", null, this.InterfaceId);
            }
            if (this.Name != null)
            {
                xW.WriteElementString("appv", "Name", null, this.Name);
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassMiscStatus {
		
		private string defaultField;

		private CT_ComClassAspectList aspectListField;
		
		/// <remarks/>
		public string UnknownStuff;

		/// <remarks/>
		public string Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
		
		/// <remarks/>
		public CT_ComClassAspectList AspectList {
			get {
				return this.aspectListField;
			}
			set {
				this.aspectListField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "MISCSTATUS": continue; // Skip entry element
                                case "DEFAULT":
                                    try
                                    {
                                        this.Default = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/MiscStatus extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                case "ASPECTLIST":
                                    try
                                    {
                                        this.AspectList = new CT_ComClassAspectList();
                                        if (!this.AspectList.ReadXml(xR.ReadSubtree())) retVal = false;
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/MiscStatus extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/MiscStatus extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassMiscStatus:ReadXml: Unknown element=" + unknownName_One);
                                    break;

                            }
                            break;
                        case XmlNodeType.Attribute: continue; // Skip attributes
                        case XmlNodeType.Whitespace: continue; // Skip white space
                        case XmlNodeType.EndElement: continue; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/MiscStatus extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "MiscStatus", null);
            if (this.Default != null)
            {
                xW.WriteElementString("appv", "Default", null, this.Default);
            }
            if (this.AspectList != null && !this.AspectList.WriteXml(xW))
            {
                retVal = false;
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassAspectList {
		
		private CT_ComClassAspectListEntry[] aspectField;
		
		/// <remarks/>
		public string UnknownStuff;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Aspect")]
		public CT_ComClassAspectListEntry[] Aspect {
			get {
				return this.aspectField;
			}
			set {
				this.aspectField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "ASPECTLIST": break; // Skip entry element
                                case "ASPECT":
                                    try
                                    {
                                        var tmpAspectListEntry = new CT_ComClassAspectListEntry();
                                        if (!tmpAspectListEntry.ReadXml(xR.ReadSubtree()))
                                        {
                                            retVal = false;
                                        }
                                        else
                                        {
                                            int i = 1;
                                            if (this.Aspect != null) i = this.Aspect.Length + 1;
                                            var temp = new CT_ComClassAspectListEntry[i];
                                            int j = 0;
                                            if (this.Aspect != null)
                                            {
                                                for (int ii = 0; ii < this.Aspect.Length; ii++)
                                                {
                                                    temp[j++] = this.Aspect[ii];
                                                }
                                            }
                                            temp[j] = tmpAspectListEntry;
                                            this.Aspect = temp;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AspectList extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/AspectList extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassAspectList:ReadXml: Unknown element=" + unknownName_One);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute: break; // Skip attributes
                        case XmlNodeType.Whitespace: break; // Skip white space
                        case XmlNodeType.EndElement: break; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/AspectList extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "AspectList", null);
            if (this.Aspect != null)
            {
                foreach (CT_ComClassAspectListEntry aspect in this.Aspect)
                {
                    if (!aspect.WriteXml(xW))
                    {
                        retVal = false;
                    }
                }
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ComClassAspectListEntry {
		
		private string aspectValueField;
		
		private string oleMiscField;
		
		/// <remarks/>
		public string UnknownStuff;

		/// <remarks/>
		public string AspectValue {
			get {
				return this.aspectValueField;
			}
			set {
				this.aspectValueField = value;
			}
		}
		
		/// <remarks/>
		public string OleMisc {
			get {
				return this.oleMiscField;
			}
			set {
				this.oleMiscField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "ASPECT": continue; // Skip entry element
                                case "ASPECTVALUE":
                                    try
                                    {
                                        this.AspectValue = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AspectListEntry extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                case "OLEMISC":
                                    try
                                    {
                                        this.OleMisc = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/AspectListEntry extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/AspectListEntry extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_ComClassAspectListEntry:ReadXml: Unknown element=" + unknownName_One);
                                    break;

                            }
                            break;
                        case XmlNodeType.Attribute: continue; // Skip attributes
                        case XmlNodeType.Whitespace: continue; // Skip white space
                        case XmlNodeType.EndElement: continue; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/AspectListEntry extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "Aspect", null);
            if (this.AspectValue != null)
            {
                xW.WriteElementString("appv", "AspectValue", null, this.AspectValue);
            }
            if (this.OleMisc != null)
            {
                xW.WriteElementString("appv", "OleMisc", null, this.OleMisc);
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_Verbs {
		
		private CT_Verb[] verbField;
		
		/// <remarks/>
		public string UnknownStuff;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Verb")]
		public CT_Verb[] Verb {
			get {
				return this.verbField;
			}
			set {
				this.verbField = value;
			}
		}

        public bool ReadXml(XmlReader xR)
        {
            bool retVal = true;
            try
            {
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (ElementStripAndUpper(xR.Name))
                            {
                                case "VERBS": break; // Skip entry element
                                case "VERB":
                                    try
                                    {
                                        var tmpVerb = new CT_Verb();
                                        if (!tmpVerb.ReadXml(xR.ReadSubtree()))
                                        {
                                            retVal = false;
                                        }
                                        else
                                        {
                                            int i = 1;
                                            if (this.Verb != null) i = this.Verb.Length + 1;
                                            var temp = new CT_Verb[i];
                                            int j = 0;
                                            if (this.Verb != null)
                                            {
                                                for (int ii = 0; ii < this.Verb.Length; ii++)
                                                {
                                                    temp[j++] = this.Verb[ii];
                                                }
                                            }
                                            temp[j] = tmpVerb;
                                            this.Verb = temp;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/Verbs extension: " + e.Message, 1001);
                                        retVal = false;
                                    }
                                    break;
                                default:
                                    var unknownName_One = xR.Name;
                                    this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    retVal = false;
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/Verbs extension: " + unknownName_One, 1003);
                                    ManifestDebugToLog(1, "CT_Verbs:ReadXml: Unknown element=" + unknownName_One);
                                    break;
                            }
                            break;
                        case XmlNodeType.Attribute: break; // Skip attributes
                        case XmlNodeType.Whitespace: break; // Skip white space
                        case XmlNodeType.EndElement: break; // Skip end element mark - we should stop when we read this
                        default: retVal = false; break;
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/Verbs extension: " + e.Message, 1001);
                retVal = false;
            }
            return retVal;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool retVal = true;
            xW.WriteStartElement("appv", "Verbs", null);
            if (this.Verb != null)
            {
                foreach (CT_Verb verb in this.Verb)
                {
                    if (!verb.WriteXml(xW)) retVal = false;
                }
            }
            xW.WriteEndElement();
            return retVal;
        }
    }
	#endregion
}
#pragma warning restore 1591
