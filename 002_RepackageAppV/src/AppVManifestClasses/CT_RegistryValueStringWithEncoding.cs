namespace AppVManifestClasses
{
    using System.Xml;
    using System.Xml.Serialization;
    using RepackageAppV;

    /// <summary>
    /// base class for registrykey values
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_RegistryValueStringWithEncoding
    {

        // No unknown_XML varible as base class should not have any!!!

        private ST_StringEncoding encodingField;
        
        private bool encodingFieldSpecified;
                
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_StringEncoding Encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncodingSpecified
        {
            get
            {
                return this.encodingFieldSpecified;
            }
            set
            {
                this.encodingFieldSpecified = value;
            }
        }

		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		public CT_RegistryValueStringWithEncoding() { }

		public CT_RegistryValueStringWithEncoding(string value)
		{
			this.Value = value;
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
						case XmlNodeType.Attribute:
						{
							try
							{
								switch (xR.GetAttribute("Encoding").ToUpper())
								{
									case "DEFAULT":
									{
										this.Encoding = ST_StringEncoding.@default;
										break;
									}
									case "BASE64":
									{
										this.Encoding = ST_StringEncoding.base64;
										break;
									}
									default:
									{
										Local_ReturnValue = true;
										break;
									}
								}
							}
							catch (System.Exception e)
							{
								RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading Encoding attribute of Value with encoding: " + xR.Name + ": " + e.Message, 1002);
							}
							break;
						}
						case XmlNodeType.Element:
						{
							try
							{
								string encodingAttr = xR.GetAttribute("Encoding");
								if (encodingAttr != null && encodingAttr.ToUpper() == "DEFAULT")
								{
									this.Encoding = ST_StringEncoding.@default;
									this.EncodingSpecified = true;
								}
								else if (encodingAttr != null && encodingAttr.ToUpper() == "BASE64")
								{
									this.Encoding = ST_StringEncoding.base64;
									this.EncodingSpecified = true;
								}
								this.Value = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
							}
							catch (System.Exception e)
							{
								RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + xR.Name + " of Value element with encoding: " + e.Message, 1001);
								Local_ReturnValue = false;
							}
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + xR.Name + " of Value with encoding: " + e.Message, 1001);
                Local_ReturnValue = false;
			}
			return Local_ReturnValue;
		}
		
		/// <summary>
		/// user written WriteXml function
		/// </summary>
		public bool WriteXml(XmlWriter xW, string prefix, string localname) {
            bool Local_RV = true;

			// check to see if prefix exists
            if (prefix.Length > 0)
                xW.WriteStartElement(prefix, localname, null);
			else
				xW.WriteStartElement(localname);

			if (this.EncodingSpecified)
			{
				xW.WriteAttributeString("Encoding", this.Encoding.ToString());
			}
			if (this.Value != null)
			{
				if (this.Value.Length > 0)
					xW.WriteString(this.Value);
			}
            xW.WriteEndElement();

            return Local_RV;
		}
	}
}
