namespace AppVManifestClasses
{
    using System.Xml;
    using System.Xml.Serialization;
    using RepackageAppV;

    /// <summary>
    /// 	<para>InprocServer represents the COM/InprocServer element in the App-V manifest.</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_InprocServer
    {

        private string libraryField;
        
        private string threadingModelField;
        
        private string classField;
        
        private string assemblyField;
        
        private string runtimeVersionField;

		/// <summary>
		/// Used to Save any unknown_XML found
		/// </summary>
		public string UnknownStuff;

        public string Library
        {
            get
            {
                return this.libraryField;
            }
            set
            {
                this.libraryField = value;
            }
        }
		
        public string ThreadingModel
        {
            get
            {
                return this.threadingModelField;
            }
            set
            {
                this.threadingModelField = value;
            }
        }
		
		public string Class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }
		
		public string Assembly
        {
            get
            {
                return this.assemblyField;
            }
            set
            {
                this.assemblyField = value;
            }
        }
        
        public string RuntimeVersion
        {
            get
            {
                return this.runtimeVersionField;
            }
            set
            {
                this.runtimeVersionField = value;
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
								case "INPROCSERVER":
								{
									break;
								}
								case "LIBRARY":
								{
									try
									{
										this.Library = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Library sub-element of COM/InProcServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "THREADINGMODEL":
								{
									try
									{
										this.ThreadingModel = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading ThreadingModel sub-element of COM/InProcServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "CLASS":
								{
									try
									{
										this.Class = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Class sub-element of COM/InProcServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "ASSEMBLY":
								{
									try
									{
										this.Assembly = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/InProcServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "RUNTIMEVERSION":
								{
									try
									{
										this.RuntimeVersion = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of COM/InProcServer extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								default:
								{
									string element_name = xR.Name;
									this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									Local_ReturnValue = false;
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknon sub-element of COM/InProcServer extension: " + element_name, 1003);
									Added_Package.ManifestDebugToLog(1, "CT_InprocServer:ReadXml: Unknown element=" + element_name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading COM/InProcServer extension: " + e.Message, 1001);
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

			xW.WriteStartElement("appv", "InprocServer", null);
			if (this.Library != null)
				xW.WriteElementString("appv", "Library", null, this.Library);

			if (this.ThreadingModel != null)
				xW.WriteElementString("appv", "ThreadingModel", null, this.ThreadingModel);

			if (this.Class != null)
				xW.WriteElementString("appv", "Class", null, this.Class);

			if (this.Assembly != null)
				xW.WriteElementString("appv", "Assembly", null, this.Assembly);

			if (this.RuntimeVersion != null)
				xW.WriteElementString("appv", "RuntimeVersion", null, this.RuntimeVersion);

            xW.WriteEndElement();

            return Local_RV;
		}
    }
}
