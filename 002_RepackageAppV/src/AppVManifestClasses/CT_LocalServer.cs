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
    public class CT_LocalServer
    {

        private string commandLineField;
        
        private string serverExecutableField;

        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;
        
        public string CommandLine
        {
            get
            {
                return this.commandLineField;
            }
            set
            {
                this.commandLineField = value;
            }
        }
        
        public string ServerExecutable
        {
            get
            {
                return this.serverExecutableField;
            }
            set
            {
                this.serverExecutableField = value;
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
								case "LOCALSERVER":
								{
									break;
								}
								case "COMMANDLINE":
								{
									try
									{
										this.CommandLine = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/LocalServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "SERVEREXECUTABLE":
								{
									try
									{
										this.ServerExecutable = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/LocalServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								default:
								{
									string element_name = xR.Name;
									this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									Local_ReturnValue = false;
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of COM/LocalServer extension: " + element_name, 1003);
									Added_Package.ManifestDebugToLog(1, "CT_LocalServer:ReadXml: Unknown element=" + element_name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/LocalServer extension: " + e.Message, 1001);
                Local_ReturnValue = false;
			}
			
			return Local_ReturnValue;
		}
		
		/// <summary>
		/// user written WriteXml function
		/// </summary>
		public bool WriteXml(XmlWriter xW)
		{
            bool Local_RV = true;

			xW.WriteStartElement("appv", "LocalServer", null);
            if (this.CommandLine != null)
                xW.WriteElementString("appv", "CommandLine", null, this.CommandLine);

			if (this.ServerExecutable != null)
				xW.WriteElementString("appv", "ServerExecutable", null, this.ServerExecutable);

            xW.WriteEndElement();

            return Local_RV;
		}
	}
}
