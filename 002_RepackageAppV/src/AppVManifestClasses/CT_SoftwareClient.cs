using System.Xml.Serialization;

namespace AppVManifestClasses
{
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.ComponentModel;
	using System.Windows.Media;

	/// <remarks/>
	[XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CT_SoftwareClient
	{

		private string nameField;

		private string localizedDescriptionField;

		private string descriptionField;

		private string defaultIconField;

		private CT_SoftwareClientInstallationInfo installationInformationField;

		private bool makeDefaultField;
		public bool MakeDefaultSpecified;	// Allows differentiating between false and unspecified
		string UnknownStuff = null;

		bool _UIEditing_IsEnabled = true;
		public bool UIEditing_IsEnabled { get => _UIEditing_IsEnabled; set => _UIEditing_IsEnabled = value; }

		public CT_SoftwareClient()
		{
			this.makeDefaultField = false;
		}

		public ImageSource IconSource
		{
			get
			{
				try
				{
					if (defaultIconField != null && defaultIconField.Length > 0)
					{
						return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder + @"\Root\VFS\" + defaultIconField.Replace("[{", "").Replace("}]", ""));
					}
				}
				catch { }
				return null;
			}
		}
		public string GetInstallationInfo
		{
			get
			{
				string result = "";
				if ( installationInformationField != null )
				{
					if ( installationInformationField.IconsVisibleSpecified )
					{
						result += "IconVisible: " + installationInformationField.IconsVisible.ToString() + "\n";
					}
					if ( installationInformationField.RegistrationCommands != null )
					{
						result += "Registration Commands:\n";
						if ( installationInformationField.RegistrationCommands.Reinstall != null )
						{
							result += "    Reinstall: " + installationInformationField.RegistrationCommands.Reinstall + "\n";
						}
						if ( installationInformationField.RegistrationCommands.ShowIcons != null )
						{
							result += "     ShowIcons: " + installationInformationField.RegistrationCommands.ShowIcons + "\n";
						}
						if ( installationInformationField.RegistrationCommands.HideIcons != null )
						{
							result += "    HideIcons: " + installationInformationField.RegistrationCommands.HideIcons + "\n";
						}
					}
					if ( installationInformationField.OEMSettings != null )
					{
						if ( installationInformationField.OEMSettings.DefaultClientSpecified )
						{
							result += "    DefaultClient: " + installationInformationField.OEMSettings.DefaultClient.ToString() + "\n";
						}
						if ( installationInformationField.OEMSettings.ShowIconsSpecified )
						{
							result += "    ShowIcons: " + installationInformationField.OEMSettings.ShowIcons.ToString() + "\n";
						}
					}
				}
				return result;
			}
		}
		/// <remarks/>
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		/// <remarks/>
		public string LocalizedDescription
		{
			get
			{
				return this.localizedDescriptionField;
			}
			set
			{
				this.localizedDescriptionField = value;
			}
		}

		/// <remarks/>
		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}

		/// <remarks/>
		public string DefaultIcon
		{
			get
			{
				return this.defaultIconField;
			}
			set
			{
				this.defaultIconField = value;
			}
		}

		/// <remarks/>
		public CT_SoftwareClientInstallationInfo InstallationInformation
		{
			get
			{
				return this.installationInformationField;
			}
			set
			{
				this.installationInformationField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool MakeDefault
		{
			get
			{
				return this.makeDefaultField;
			}
			set
			{
				this.makeDefaultField = value;
			}
		}
		public bool ReadXml(System.Xml.XmlReader xR)
		{
			bool success = true;
			try
			{
				while (xR.Read())
				{
					switch (xR.NodeType)
					{
						case System.Xml.XmlNodeType.Element:
							switch (Added_Package.ElementStripAndUpper(xR.Name))
							{
								case "MEDIAPLAYER":		// all from list of possible SoftwareClient extension elements
								case "INSTANTMESSAGING":
								case "JAVAVIRTUALMACHINE":
									if (xR.HasAttributes)
									{
										try
										{
											string s = xR.GetAttribute("MakeDefault");
											this.MakeDefault = Convert.ToBoolean(s);
											MakeDefaultSpecified = true;
										}
										catch (Exception ex)
										{
											RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in " + xR.Name + " sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1002);
											success = false;
										}
									}
									break;
								case "NAME":
									try
									{
										this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Name sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "LOCALIZEDDESCRIPTION":
									try
									{
										this.LocalizedDescription = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in LocalizedDescription sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "DESCRIPTION":
									try
									{
										this.Description = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Description sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "DEFAULTICON":
									try
									{
										this.DefaultIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in DefaultIcon sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1001);
										success = false;
									}
									break;
								case "INSTALLATIONINFORMATION":
									try
									{
										this.InstallationInformation = new CT_SoftwareClientInstallationInfo();
										if (!this.InstallationInformation.ReadXml(xR.ReadSubtree()))
										{
											success = false;
										}
									}
									catch (Exception ex)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in InstallationInformation sub-element of SoftwareClients/xxx extension element: " + ex.Message, 1001);
										success = false;
									}
									break;
								default:
									{
										string name = xR.Name;
										UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
										success = false;
										RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of SoftwareClients/xxx extension element: " + name, 1003);
										Added_Package.ManifestDebugToLog(1, "CT_SoftwareClient:ReadXml: Unknown element=" + name);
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
				RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in SoftwareClients/xxx extension element: " + ex.Message, 1001);
				success = false;
			}
			return (success);
		}
		public bool WriteXml(System.Xml.XmlWriter xW, string parent)
		{
			bool success = true;
			xW.WriteStartElement("appv", parent, null);
			if (MakeDefaultSpecified)
			{
				xW.WriteAttributeString("MakeDefault", MakeDefault.ToString().ToLower());
			}
			if (Name != null)
			{
				xW.WriteElementString("appv", "Name", null, Name);
			}
			if (LocalizedDescription != null)
			{
				xW.WriteElementString("appv", "LocalizedDescription", null, LocalizedDescription);
			}
			if (Description != null)
			{
				xW.WriteElementString("appv", "Description", null, Description);
			}
			if (DefaultIcon != null)
			{
				xW.WriteElementString("appv", "DefaultIcon", null, DefaultIcon);
			}
			if (null != InstallationInformation)
			{
				if (false == InstallationInformation.WriteXml( xW ))
				{
					success = false;
				}
            }
			xW.WriteEndElement();
			return (success);
		}
	}
}
