using System.Xml.Serialization;

namespace AppVManifestClasses
{
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.ComponentModel;

	/// <remarks/>
	[XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_ApplicationCapabilities
	{

		private string applicationIdField;

		private CT_ApplicationCapabilitiesReference referenceField;

		private CT_ApplicationCapabilitiesCapabilityGroup capabilityGroupField;
		string UnknownStuff = null;
		public string UniqueIdentiyingString = null;
		bool _UIEditing_IsEnabled = true;
		public bool UIEditing_IsEnabled { get => _UIEditing_IsEnabled; set => _UIEditing_IsEnabled = value; }
		public bool HasEmailClients
		{
			get
			{
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.EMailSoftwareClient != null && CapabilityGroup.Capabilities.EMailSoftwareClient.Length > 0 ) return ( true );
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.EMailSoftwareClient != null && CapabilityGroup.CapabilitiesWow64.EMailSoftwareClient.Length > 0 ) return ( true );
				}
				return ( false );
			}
		}
		public bool HasFTAs
		{
			get
			{
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.FileAssociationList != null ) return ( true );
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.FileAssociationList != null ) return ( true );
				}
				return ( false );
			}
		}
		public bool HasMIMEs
		{
			get
			{
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.MIMEAssociationList != null ) return ( true );
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.MIMEAssociationList != null ) return ( true );
				}
				return ( false );
			}
		}
		public bool HasURLs
		{
			get
			{
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.URLAssociationList != null ) return ( true );
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.URLAssociationList != null ) return ( true );
				}
				return ( false );
			}
		}
		public string GetEmailClientsToolTip
		{
			get
			{
				string result = "Capability EMailSoftwareClients:\n";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.EMailSoftwareClient != null && CapabilityGroup.Capabilities.EMailSoftwareClient.Length > 0 )
					{
						result += "    " + CapabilityGroup.Capabilities.EMailSoftwareClient + "\n";
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.EMailSoftwareClient != null && CapabilityGroup.CapabilitiesWow64.EMailSoftwareClient.Length > 0 )
					{
						result += "    " + CapabilityGroup.CapabilitiesWow64.EMailSoftwareClient + " [wow64]\n";
					}
				}
				return ( result );
			}
		}
		public string GetFtasToolTip
		{
			get
			{
				string result = "Capability FTAs:\n";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.FileAssociationList != null )
					{
						foreach ( CT_ApplicationCapabilitiesFileAssociation FTA in CapabilityGroup.Capabilities.FileAssociationList )
						{
							result += "    Extension=";
							if ( FTA.Extension != null ) result += FTA.Extension;
							result += " ProgID=";
							if ( FTA.ProgID != null ) result += FTA.ProgID;
							result += "\n";
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.FileAssociationList != null )
					{
						foreach ( CT_ApplicationCapabilitiesFileAssociation FTA in CapabilityGroup.CapabilitiesWow64.FileAssociationList )
						{
							result += "    Extension=";
							if ( FTA.Extension != null ) result += FTA.Extension;
							result += " ProgID=";
							if ( FTA.ProgID != null ) result += FTA.ProgID;
							result += " [wow64]\n";
						}
					}
				}
				return ( result );
			}
		}
		public string GetFtasMultilineStringList
		{
			get
			{
				string result = "";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.FileAssociationList != null )
					{
						foreach ( CT_ApplicationCapabilitiesFileAssociation FTA in CapabilityGroup.Capabilities.FileAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Extension=";
							if ( FTA.Extension != null ) result += FTA.Extension;
							result += "    ProgID=";
							if ( FTA.ProgID != null ) result += FTA.ProgID;
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.FileAssociationList != null )
					{
						foreach ( CT_ApplicationCapabilitiesFileAssociation FTA in CapabilityGroup.CapabilitiesWow64.FileAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Extension=";
							if ( FTA.Extension != null ) result += FTA.Extension;
							result += "    ProgID=";
							if ( FTA.ProgID != null ) result += FTA.ProgID;
							result += " [wow64]";
						}
					}
				}
				if ( result.Length == 0 ) result = "None.";
				return ( result );
			}
		}
		public string GetMIMEsToolTip
		{
			get
			{
				string result = "Capability MIMEs:\n";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.MIMEAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesMIMEAssociation MIME in CapabilityGroup.Capabilities.MIMEAssociationList )
						{
							result += "    Type=";
							if ( MIME.Type != null ) result += MIME.Type;
							result += " ProgID=";
							if ( MIME.ProgID != null ) result += MIME.ProgID;
							result += "\n";
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.MIMEAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesMIMEAssociation MIME in CapabilityGroup.CapabilitiesWow64.MIMEAssociationList )
						{
							result += "    Type=";
							if ( MIME.Type != null ) result += MIME.Type;
							result += " ProgID=";
							if ( MIME.ProgID != null ) result += MIME.ProgID;
							result += " [wow64]\n";
						}
					}
				}
				return ( result );
			}
		}
		public string GetMIMEsMultilineStringList
		{
			get
			{
				string result = "";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.MIMEAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesMIMEAssociation MIME in CapabilityGroup.Capabilities.MIMEAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Type=";
							if ( MIME.Type != null ) result += MIME.Type;
							result += "    ProgID=";
							if ( MIME.ProgID != null ) result += MIME.ProgID;
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.MIMEAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesMIMEAssociation MIME in CapabilityGroup.CapabilitiesWow64.MIMEAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Type=";
							if ( MIME.Type != null ) result += MIME.Type;
							result += "    ProgID=";
							if ( MIME.ProgID != null ) result += MIME.ProgID;
							result += " [wow64]";
						}
					}
				}
				if ( result.Length == 0 ) result = "None.";
				return ( result );
			}
		}
		public string GetUrlsToolTip
		{
			get
			{
				string result = "Capability URLs:\n";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.URLAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesUrlAssociation URL in CapabilityGroup.Capabilities.URLAssociationList )
						{
							result += "    Scheme=";
							if ( URL.Scheme != null ) result += URL.Scheme;
							result += " ProgID=";
							if ( URL.ProgID != null ) result += URL.ProgID;
							result += "\n";
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.URLAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesUrlAssociation URL in CapabilityGroup.CapabilitiesWow64.URLAssociationList )
						{
							result += "    Scheme=";
							if ( URL.Scheme != null ) result += URL.Scheme;
							result += " ProgID=";
							if ( URL.ProgID != null ) result += URL.ProgID;
							result += " [wow64]\n";
						}
					}
				}
				return ( result );
			}
		}
		public string GetUrlsMultilineStringList
		{
			get
			{
				string result = "";
				if ( CapabilityGroup != null )
				{
					if ( CapabilityGroup.Capabilities != null && CapabilityGroup.Capabilities.URLAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesUrlAssociation URL in CapabilityGroup.Capabilities.URLAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Scheme=";
							if ( URL.Scheme != null ) result += URL.Scheme;
							result += "    ProgID=";
							if ( URL.ProgID != null ) result += URL.ProgID;
						}
					}
					if ( CapabilityGroup.CapabilitiesWow64 != null && CapabilityGroup.CapabilitiesWow64.URLAssociationList != null )
					{
						foreach ( ST_ApplicationCapabilitiesUrlAssociation URL in CapabilityGroup.CapabilitiesWow64.URLAssociationList )
						{
							if ( result.Length > 0 ) result += "\n";
							result += "Scheme=";
							if ( URL.Scheme != null ) result += URL.Scheme;
							result += "    ProgID=";
							if ( URL.ProgID != null ) result += URL.ProgID;
							result += " [wow64]";
						}
					}
				}
				if ( result.Length == 0 ) result = "None.";
				return ( result );
			}
		}
		/// <remarks/>
		public string ApplicationId
		{
			get
			{
				return this.applicationIdField;
			}
			set
			{
				this.applicationIdField = value;
			}
		}

		/// <remarks/>
		public CT_ApplicationCapabilitiesReference Reference
		{
			get
			{
				return this.referenceField;
			}
			set
			{
				this.referenceField = value;
			}
		}

		/// <remarks/>
		public CT_ApplicationCapabilitiesCapabilityGroup CapabilityGroup
		{
			get
			{
				return this.capabilityGroupField;
			}
			set
			{
				this.capabilityGroupField = value;
			}
		}
		public bool ReadXml(System.Xml.XmlReader xR)
		{
			bool success = true;
			try
			{
				UIEditing_IsEnabled = true;		// Until we learn otherwise...
				UniqueIdentiyingString = Guid.NewGuid().ToString(); // generates unique identifier to help tie in selected_capability list.
				while (xR.Read())
				{
					switch (xR.NodeType)
					{
						case System.Xml.XmlNodeType.Element:
							switch (Added_Package.ElementStripAndUpper(xR.Name))
							{
								case "EXTENSION":
									{
										// Just ignore it and leave UIEditing_IsEnabled untouched...
										break;
									}
								case "APPLICATIONCAPABILITIES":
									break;
								case "APPLICATIONID":
									try
									{
										ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ApplicationId sub-element of the ApplicationCapabilities element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "REFERENCE":
									try
									{
										Reference = new CT_ApplicationCapabilitiesReference();
										if (!Reference.ReadXml(xR.ReadSubtree()))
										{
											success = false;
										}
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Reference sub-element of the ApplicationCapabilities element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "CAPABILITYGROUP":
									try
									{
										CapabilityGroup = new CT_ApplicationCapabilitiesCapabilityGroup();
										if (!CapabilityGroup.ReadXml(xR.ReadSubtree()))
										{
											success = false;
										}
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in CapabilityGroup sub-element of the ApplicationCapabilities element: " + ex.Message, 1001);
										success = false;
									}
									break;
								default:
									{
										string name = xR.Name;
										UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
										success = false;
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of the ApplicationCapabilities element: " + name, 1003);
										Added_Package.ManifestDebugToLog(1, "CT_ApplicationCapabilities:ReadXml: Unknown element=" + name);
										break;
									}
							}
							break;
						case System.Xml.XmlNodeType.Attribute:
							break;
						case System.Xml.XmlNodeType.Whitespace:
							break;
						case System.Xml.XmlNodeType.EndElement:
							break;
						default:
							success = false;
							break;
					}
				}
			}
			catch (Exception ex)
			{
				RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ApplicationCapabilities element: " + ex.Message, 1001);
				success = false;
			}
			return ( success );
		}
		public bool WriteXml(System.Xml.XmlWriter xW)
		{
			bool success = true;
			xW.WriteStartElement("appv", "ApplicationCapabilities", null);
			if ( ApplicationId != null )
			{
				xW.WriteElementString("appv", "ApplicationId", null, ApplicationId);
			}
			if ( Reference != null )
			{
				if ( false == Reference.WriteXml( xW ) ) success = false;
			}
			if ( CapabilityGroup != null )
			{
				if ( false == CapabilityGroup.WriteXml( xW ) ) success = false;
			}
			xW.WriteEndElement();
			return ( success );
		}
	}
}
