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
    public class CT_ContentTypes
    {

        private CT_ContentType[] contentTypeField;
        
        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;
        
        [System.Xml.Serialization.XmlElementAttribute("ContentType")]
        public CT_ContentType[] ContentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                this.contentTypeField = value;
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

							if (upper_element_name == "CONTENTTYPES")
							{}
							else if (upper_element_name == "CONTENTTYPE")
							{
                                try
                                {
                                    CT_ContentType obj = new CT_ContentType();
                                    if (!obj.ReadXml(xR.ReadSubtree()))
                                    {
                                        Local_ReturnValue = false;
                                    }
                                    else
                                    {
                                        int c_size = 1;
                                        if (this.ContentType != null)
                                            c_size = this.ContentType.Length + 1;

                                        CT_ContentType[] c = new CT_ContentType[c_size];
                                        int i = 0;

                                        if (this.ContentType != null)
                                            for (int x = 0; x < this.ContentType.Length; x++)
                                                c[i++] = this.ContentType[x];

                                        c[i] = obj;
                                        this.ContentType = c;
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes extension: " + e.Message, 1001);
                                    Local_ReturnValue = false;
                                }
                            }
                            else
                            {
								this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
								Local_ReturnValue = false;
								RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes extension: " + xR.Name, 1003);
								Added_Package.ManifestDebugToLog(1, "CT_ContentTypes:ReadXml: Unknown element=" + xR.Name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes extension: " + e.Message, 1001);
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

			xW.WriteStartElement("appv", "ContentTypes", null);
			if (this.ContentType != null && this.ContentType.Length > 0)//One or more occurrences.
			{
				foreach (CT_ContentType c in this.ContentType)
				{
					if (!c.WriteXml(xW))
					{
						Local_RV = false;
					}
				}
			}
			xW.WriteEndElement();

			return Local_RV;
		}
	}
}
