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
    public class CT_ComClassConversion
    {
        
        private string readableField;
        
        private string readWritableField;

        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;
        
        public string Readable
        {
            get
            {
                return this.readableField;
            }
            set
            {
                this.readableField = value;
            }
        }
        
        public string ReadWritable
        {
            get
            {
                return this.readWritableField;
            }
            set
            {
                this.readWritableField = value;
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
								case "CONVERSION":
								{
									break;
								}
								case "READABLE":
								{
									try
									{
										this.Readable = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ClassConversion extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "READWRITEABLE": case "READWRITABLE":
								{
									try
									{
										this.ReadWritable = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/ClassConversion extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								default:
								{
									string element_name = xR.Name;
									this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									Local_ReturnValue = false;
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/ClassConversion extension: " + element_name, 1003);
									Added_Package.ManifestDebugToLog(1, "CT_ComClassConversion:ReadXml: Unknown element=" + element_name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/ClassConversion extension: " + e.Message, 1001);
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

			xW.WriteStartElement("appv", "Conversion", null);
            if (this.Readable != null)
                xW.WriteElementString("appv", "Readable", null, this.Readable);

			if (this.ReadWritable != null)
				xW.WriteElementString("appv", "ReadWritable", null, this.ReadWritable);

            xW.WriteEndElement();

            return Local_RV;
		}
	}
}
