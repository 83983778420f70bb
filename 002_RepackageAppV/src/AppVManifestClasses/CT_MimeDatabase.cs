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
    public class CT_MimeDatabase
    {

        private CT_ContentTypes contentTypesField;
        
        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;
        
        public CT_ContentTypes ContentTypes
        {
            get
            {
                return this.contentTypesField;
            }
            set
            {
                this.contentTypesField = value;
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

							if (upper_element_name == "MIMEDATABASE")
							{}
							else if (upper_element_name == "CONTENTTYPES")
							{
								try
								{
									this.ContentTypes = new CT_ContentTypes();
									if (!this.ContentTypes.ReadXml(xR.ReadSubtree()))
									{
                                        Local_ReturnValue = false;
									}
								}
								catch (System.Exception e)
								{
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/MimeDatabase extension: " + e.Message, 1001);
									Local_ReturnValue = false;
								}
							}
							else
							{
								this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
								Local_ReturnValue = false;
								RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/MimeDatabase extension: " + xR.Name, 1003);
								Added_Package.ManifestDebugToLog(1, "CT_MimeDatabase:ReadXml: Unknown element=" + xR.Name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX/Registration/Location/XItem/MimeDatabase extension: " + e.Message, 1001);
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

			xW.WriteStartElement("appv", "MimeDatabase", null);
            if (this.ContentTypes != null)
				if (!this.ContentTypes.WriteXml(xW))
				{
					Local_RV = false;
				}
			xW.WriteEndElement();

			return Local_RV;
		}
	}
}
