namespace AppVManifestClasses
{
    using System.Xml;
    using System.Xml.Serialization;
    using RepackageAppV;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ActiveXRegistration
    {

        private string classIdField;
        
        private CT_ActiveXArchitecture x86Field;
        
        private CT_ActiveXArchitecture x64Field;

        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;
        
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
        
        public CT_ActiveXArchitecture x86
        {
            get
            {
                return this.x86Field;
            }
            set
            {
                this.x86Field = value;
            }
        }
        
        public CT_ActiveXArchitecture x64
        {
            get
            {
                return this.x64Field;
            }
            set
            {
                this.x64Field = value;
            }
        }

		/// <summary>
		/// user written initializer
		/// </summary>
		public bool ReadXml(XmlReader xR)
		{
            bool Local_ReturnValue = true;

			try
			{
                while (xR.Read())
				{
					switch (xR.NodeType)
					{
						case XmlNodeType.Element:
						{
							string upper_element_name = Added_Package.ElementStripAndUpper(xR.Name);

							switch (upper_element_name)
							{
								case "REGISTRATION": case "LOCATION":
								{
									break;
								}
								case "CLASSID":
								{
									try
									{
										this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "X86":
								{
									try
									{
										this.x86 = new CT_ActiveXArchitecture();
										if (!this.x86.ReadXml(xR.ReadSubtree()))
										{
											Local_ReturnValue = false;
										}
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "X64":
								{
									try
									{
										this.x64 = new CT_ActiveXArchitecture();
										if (!this.x64.ReadXml(xR.ReadSubtree()))
										{
											Local_ReturnValue = false;
										}
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								default:
								{
									string element_name = xR.Name;
									this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									Local_ReturnValue = false;
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location extension: " + element_name, 1003);
									Added_Package.ManifestDebugToLog(1, "CT_ActiveXRegistration:ReadXml: Unknown element=" + element_name);
									break;
								}
							}
							break;
						}
						case XmlNodeType.Attribute:
						{
							break;
						}
						case XmlNodeType.Whitespace:
						{
							break;
						}
						case XmlNodeType.EndElement:
						{
							break;
						}
						default:
						{
                            Local_ReturnValue = false;
							break;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX/Registration/Location extension: " + e.Message, 1001);
                Local_ReturnValue = false;
			}
			
			return Local_ReturnValue;
		}

        /// <summary>
        /// write back xml
        /// </summary>
        /// <param name="xW">xmlwriter</param>
        /// <returns>Success/Fail</returns>
        public bool WriteXml(XmlWriter xW)
		{
            bool Local_RV = true;

			xW.WriteStartElement("appv", "Registration", null);

			if (this.ClassId != null)
			    xW.WriteElementString("appv", "ClassId", null, this.ClassId);

			if (this.x86 != null)
				if (!this.x86.WriteXml(xW, "x86"))
				{
                    Local_RV = false;
				}

			if (this.x64 != null)
				if (!this.x64.WriteXml(xW, "x64"))
				{
                    Local_RV = false;
				}

            xW.WriteEndElement();

            return Local_RV;
		}
	}
}
