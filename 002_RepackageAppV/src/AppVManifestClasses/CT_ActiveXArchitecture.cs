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
    public class CT_ActiveXArchitecture
    {

        private CT_MimeDatabase mimeDatabaseField;
        
        private CT_FileExtensions fileExtensionsField;
        
        private CT_InternetExplorer internetExplorerField;
        
        private bool preApprovedField;

        public bool PreApprovedSpecified;

        /// <summary>
        /// Used to Save any unknown_XML found
        /// </summary>
        public string UnknownStuff;

        public CT_ActiveXArchitecture()
        {
            this.preApprovedField = false;
        }

        public CT_MimeDatabase MimeDatabase
        {
            get
            {
                return this.mimeDatabaseField;
            }
            set
            {
                this.mimeDatabaseField = value;
            }
        }
        
        public CT_FileExtensions FileExtensions
        {
            get
            {
                return this.fileExtensionsField;
            }
            set
            {
                this.fileExtensionsField = value;
            }
        }
        
        public CT_InternetExplorer InternetExplorer
        {
            get
            {
                return this.internetExplorerField;
            }
            set
            {
                this.internetExplorerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PreApproved
        {
            get
            {
                return this.preApprovedField;
            }
            set
            {
                this.preApprovedField = value;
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
								case "X86": case "X64":
								{
									if (xR.HasAttributes)
										try
										{
											switch (xR.GetAttribute("PreApproved").ToUpper())
											{
												case "TRUE": case "1":
												{
													this.PreApproved = true;
													this.PreApprovedSpecified = true;
													break;
												}
												case "FALSE": case "0":
												{
													this.PreApproved = false;
													this.PreApprovedSpecified = true;
													break;
												}
												default:
												{
													this.PreApprovedSpecified = false;
													break;
												}
											}
										}
										catch (System.Exception e)
										{
											RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem extension: " + e.Message, 1001);
											Local_ReturnValue = false;
											this.PreApprovedSpecified = false;
										}
									break;
								}
								case "MIMEDATABASE":
								{
									try
									{
										this.MimeDatabase = new CT_MimeDatabase();
										if (!this.MimeDatabase.ReadXml(xR.ReadSubtree()))
										{
											Local_ReturnValue = false;
										}
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "FILEEXTENSIONS":
								{
									try
									{
										this.FileExtensions = new CT_FileExtensions();
										if (!this.FileExtensions.ReadXml(xR.ReadSubtree()))
										{
											Local_ReturnValue = false;
										}
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								case "INTERNETEXPLORER":
								{
									try
									{
										this.InternetExplorer = new CT_InternetExplorer();
										if (!this.InternetExplorer.ReadXml(xR.ReadSubtree()))
										{
											Local_ReturnValue = false;
										}
									}
									catch (System.Exception e)
									{
										RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem extension: " + e.Message, 1001);
										Local_ReturnValue = false;
									}
									break;
								}
								default:
								{
									this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									Local_ReturnValue = false;
									RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem extension: " + xR.Name, 1003);
									Added_Package.ManifestDebugToLog(1, "CT_ActiveXArchitecture:ReadXml: Unknown element=" + xR.Name);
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
				RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX/Registration/Location/XItem extension: " + e.Message, 1001);
                Local_ReturnValue = false;
			}
			
			return Local_ReturnValue;
		}

        /// <summary>
        /// write back xml
        /// </summary>
        /// <param name="xW">xmlwriter</param>
        /// <param name="parent">parent element name</param>
        /// <returns>Success/Fail</returns>
        public bool WriteXml(XmlWriter xW, string parent)
		{
            bool Local_RV = true;
            xW.WriteStartElement("appv", parent, null);
			
            if (this.PreApprovedSpecified)
            {
                xW.WriteAttributeString("PreApproved", this.PreApproved.ToString().ToLower());
			}

			if (this.MimeDatabase != null)
				if (!this.MimeDatabase.WriteXml(xW))
				{
                    Local_RV = false;
				}

			if (this.FileExtensions != null)
				if (!this.FileExtensions.WriteXml(xW))
				{
                    Local_RV = false;
				}

			if (this.InternetExplorer != null)
				if (!this.InternetExplorer.WriteXml(xW))
				{
                    Local_RV = false;
				}

            xW.WriteEndElement();

            return Local_RV;
		}
	}
}
