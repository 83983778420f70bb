using System;

namespace AppVManifestClasses
{
	using System.Xml.Serialization;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginBrowserExtensionLocation
	{
		private CT_BrowserPluginBrowserExtensionLocationItem x86Field;

		private CT_BrowserPluginBrowserExtensionLocationItem x64Field;

		public string UnknownStuff;

		/// <remarks/>
		public CT_BrowserPluginBrowserExtensionLocationItem x86
		{
			get {
				return this.x86Field;
			}
			set {
				this.x86Field = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginBrowserExtensionLocationItem x64
		{
			get {
				return this.x64Field;
			}
			set {
				this.x64Field = value;
			}
		}

		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "LOCATION":
								// ignore start element <Location>
								break;
							case "X86":
								try {
									// dig into <x86>
									this.x86 = new AppVManifestClasses.CT_BrowserPluginBrowserExtensionLocationItem( );
									if( this.x86.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "X64":
								try {
									// dig into <x64>
									this.x64 = new AppVManifestClasses.CT_BrowserPluginBrowserExtensionLocationItem( );
									if( this.x64.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExtension/Location extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginBrowserExtensionLocation:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			} catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExtension/Location extension: " + ex.Message, 1001 );
				rc = false;
			}
			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "Location", null );
			if( this.x86 != null ) {
				if( this.x86.WriteXml( xW, "x86" ) == false ) {
					rc = false;
				}
			}
			if( this.x64 != null ) {
				if( this.x64.WriteXml( xW, "x64" ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginBrowserExtension
	{
		private string idField;

		private CT_BrowserPluginBrowserExtensionLocation locationField;

		public string UnknownStuff;

		/// <remarks/>
		public string Id
		{
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginBrowserExtensionLocation Location
		{
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
			}
		}

		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "BROWSEREXTENSION":
								// ignore start element <BrowserExtension>
								break;
							case "ID":
								try {
									this.Id = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "LOCATION":
								try {
									// dig into <Location>
									this.Location = new AppVManifestClasses.CT_BrowserPluginBrowserExtensionLocation( );
									if( this.Location.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExtension extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginBrowserExtension:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExtension extension: " + ex.Message, 1001 );
				rc = false;
			}

			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "BrowserExtension", null );
			if( this.Id != null ) {
				xW.WriteElementString( "appv", "Id", null, this.Id );
			}
			if( this.Location != null ) {
				if( this.Location.WriteXml( xW ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginBrowserHelperObjectLocationItem
	{
		private string nameField;

		private string noExplorerStrField;

		private uint noExplorerDwordField;

		private bool noExplorerDwordFieldSpecified;

		private bool registerField;

		public string UnknownStuff;
		public CT_BrowserPluginBrowserHelperObjectLocationItem() {
			this.registerField = true;
		}

		/// <remarks/>
		public string Name
		{
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		/// <remarks/>
		public string NoExplorerStr
		{
			get {
				return this.noExplorerStrField;
			}
			set {
				this.noExplorerStrField = value;
			}
		}

		/// <remarks/>
		public uint NoExplorerDword
		{
			get {
				return this.noExplorerDwordField;
			}
			set {
				this.noExplorerDwordField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NoExplorerDwordSpecified
		{
			get {
				return this.noExplorerDwordFieldSpecified;
			}
			set {
				this.noExplorerDwordFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool Register
		{
			get {
				return this.registerField;
			}
			set {
				this.registerField = value;
			}
		}
		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "X86":
							case "X64":
								if( xR.HasAttributes == false ) {
									break; // break out of switch - go get next item
								}
								try {
									// a missing attribute is treated as ""
									switch( ( xR.GetAttribute( "Register" ) ?? "" ).ToUpper( ) ) {
										case "TRUE":
										case "1":
											this.Register = true;
											break;
										case "FALSE":
										case "0":
											this.Register = false;
											break;
										default:
											// probably "", but could also be, like, "Foo" - Register is left unchanged
											break;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading Register Attribute of BrowserPlugin/Registration/BHO/Location/XItem extension: " + ex.Message, 1002 );
									rc = false;
								}
								break;
							case "NAME":
								try {
									this.Name = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO/Location/XItem extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "NOEXPLORERSTR":
								try {
									this.NoExplorerStr = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO/Location/XItem extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "NOEXPLORERDWORD":
								try {
									// Terribly simple and I question this as an Int in some places
									// and a string of "1" in others.
									this.NoExplorerDword = (uint)System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
									this.NoExplorerDwordSpecified = true;
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO/Location/XItem extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BHO/Location/XItem extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginBrowserHelperObjectLocationItem:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						// Failure
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BHO/Location/XItem extension: " + ex.Message, 1001 );
				rc = false;
			}
			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW, string parent )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", parent, null );
			xW.WriteAttributeString( "Register", this.Register.ToString( ).ToLower( ) );
			if( this.Name != null ) {
				xW.WriteElementString( "appv", "Name", null, this.Name );
			}
			if( this.NoExplorerStr != null ) {
				xW.WriteElementString( "appv", "NoExplorerStr", null, this.NoExplorerStr );
			}
			if( this.NoExplorerDwordSpecified == true ) {
				xW.WriteElementString( "appv", "NoExplorerDword", null, this.NoExplorerDword.ToString( ) );
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginBrowserHelperObjectLocation
	{
		private CT_BrowserPluginBrowserHelperObjectLocationItem x86Field;

		private CT_BrowserPluginBrowserHelperObjectLocationItem x64Field;

		public string UnknownStuff;

		/// <remarks/>
		public CT_BrowserPluginBrowserHelperObjectLocationItem x86
		{
			get {
				return this.x86Field;
			}
			set {
				this.x86Field = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginBrowserHelperObjectLocationItem x64
		{
			get {
				return this.x64Field;
			}
			set {
				this.x64Field = value;
			}
		}
		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "LOCATION":
								// ignore start element <Location>
								break;
							case "X86":
								try {
									// dig into <x86>
									this.x86 = new AppVManifestClasses.CT_BrowserPluginBrowserHelperObjectLocationItem( );
									if( this.x86.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "X64":
								try {
									// dig into <x64>
									this.x64 = new AppVManifestClasses.CT_BrowserPluginBrowserHelperObjectLocationItem( );
									if( this.x64.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BHO/Location extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_CT_BrowserPluginBrowserHelperObjectLocation:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			} catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BHO/Location extension: " + ex.Message, 1001 );
				rc = false;
			}
			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "Location", null );
			if( this.x86 != null ) {
				if( this.x86.WriteXml( xW, "x86" ) == false ) {
					rc = false;
				}
			}
			if( this.x64 != null ) {
				if( this.x64.WriteXml( xW, "x64" ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginBrowserHelperObject
	{
		private string idField;

		private CT_BrowserPluginBrowserHelperObjectLocation locationField;

		public string UnknownStuff;

		/// <remarks/>
		public string Id
		{
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginBrowserHelperObjectLocation Location
		{
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
			}
		}

		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "BROWSERHELPEROBJECT":
								// ignore start element <BrowserHelperObject>
								break;
							case "ID":
								try {
									this.Id = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "LOCATION":
								try {
									// dig into <Location>
									this.Location = new AppVManifestClasses.CT_BrowserPluginBrowserHelperObjectLocation( );
									if( this.Location.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BHO extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BHO extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginBrowserHelperObject:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BHO extension: " + ex.Message, 1001 );
				rc = false;
			}

			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "BrowserHelperObject", null );
			if( this.Id != null ) {
				xW.WriteElementString( "appv", "Id", null, this.Id );
			}
			if( this.Location != null ) {
				if( this.Location.WriteXml( xW ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginToolBandLocationItem
	{
		private string nameField;

		private bool registerField;

		public string UnknownStuff;
		public CT_BrowserPluginToolBandLocationItem() {
			this.registerField = true;
		}

		/// <remarks/>
		public string Name
		{
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool Register
		{
			get {
				return this.registerField;
			}
			set {
				this.registerField = value;
			}
		}
		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "X86":
							case "X64":
								if( xR.HasAttributes == false ) {
									break; // break out of switch - go get next item
								}
								try {
									// a missing attribute is treated as ""
									switch( ( xR.GetAttribute( "Register" ) ?? "" ).ToUpper( ) ) {
										case "TRUE":
										case "1":
											this.Register = true;
											break;
										case "FALSE":
										case "0":
											this.Register = false;
											break;
										default:
											// probably "", but could also be, like, "Foo" - Register is left unchanged
											break;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading Register attribute of BrowserPlugin/Registration/ToolBand/Location/XItem extension: " + ex.Message, 1002 );
									rc = false;
								}
								break;
							case "NAME":
								try {
									this.Name = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/ToolBand/Location/XItem extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/ToolBand/Location/XItem extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginToolBandLocationItem:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/ToolBand/Location/XItem extension: " + ex.Message, 1001 );
				rc = false;
			}
			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW, string parent )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", parent, null );
			xW.WriteAttributeString( "Register", this.Register.ToString( ).ToLower( ) );
			if( this.Name != null ) {
				xW.WriteElementString( "appv", "Name", null, this.Name );
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginToolBandLocation
	{
		private CT_BrowserPluginToolBandLocationItem x86Field;

		private CT_BrowserPluginToolBandLocationItem x64Field;

		public string UnknownStuff;

		/// <remarks/>
		public CT_BrowserPluginToolBandLocationItem x86
		{
			get {
				return this.x86Field;
			}
			set {
				this.x86Field = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginToolBandLocationItem x64
		{
			get {
				return this.x64Field;
			}
			set {
				this.x64Field = value;
			}
		}
		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "LOCATION":
								// ignore start element <Location>
								break;
							case "X86":
								try {
									// dig into <x86>
									this.x86 = new AppVManifestClasses.CT_BrowserPluginToolBandLocationItem( );
									if( this.x86.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/ToolBand/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "X64":
								try {
									// dig into <x64>
									this.x64 = new AppVManifestClasses.CT_BrowserPluginToolBandLocationItem( );
									if( this.x64.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/ToolBand/Location extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/ToolBand/Location extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginToolBandLocation:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/ToolBand/Location extension: " + ex.Message, 1001 );
				rc = false;
			}

			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "Location", null );
			if( this.x86 != null ) {
				if( this.x86.WriteXml( xW, "x86" ) == false ) {
					rc = false;
				}
			}
			if( this.x64 != null ) {
				if( this.x64.WriteXml( xW, "x64" ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_BrowserPluginToolBand
	{
		private string idField;

		private CT_BrowserPluginToolBandLocation locationField;

		public string UnknownStuff;

		/// <remarks/>
		public string Id
		{
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		/// <remarks/>
		public CT_BrowserPluginToolBandLocation Location
		{
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
			}
		}
		public bool ReadXml( System.Xml.XmlReader xR )
		{
			bool rc = true;

			try {
				while( xR.Read( ) ) {
					if( System.Xml.XmlNodeType.Element == xR.NodeType ) {
						switch( Added_Package.ElementStripAndUpper( xR.Name ) ) {
							case "TOOLBAND":
								// ignore start element <ToolBand>
								break;
							case "ID":
								try {
									this.Id = AppVManifestClasses.StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/ToolBand extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							case "LOCATION":
								try {
									// dig into <Location>
									this.Location = new AppVManifestClasses.CT_BrowserPluginToolBandLocation( );
									if( this.Location.ReadXml( xR.ReadSubtree( ) ) == false ) {
										rc = false;
									}
								} catch( Exception ex ) {
									RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/ToolBand extension: " + ex.Message, 1001 );
									rc = false;
								}
								break;
							default:
								string xRname = xR.Name;
								this.UnknownStuff = xR.ReadOuterXml( );
								rc = false;
								RepackageAppV.RepackageAppv.DumpToEventlog( 2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/ToolBand extension: " + xRname, 1003 );
								Added_Package.ManifestDebugToLog( 1, "CT_BrowserPluginToolBand:ReadXml: Unknown element=" + xRname );
								break;
						}
					} else if( System.Xml.XmlNodeType.Attribute == xR.NodeType ) {
					} else if( System.Xml.XmlNodeType.Whitespace == xR.NodeType ) {
						continue;
					} else if( System.Xml.XmlNodeType.EndElement == xR.NodeType ) {
					} else {
						rc = false;
					}
				}
			}
			catch( Exception ex ) {
				RepackageAppV.RepackageAppv.DumpToEventlog( 1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/ToolBand extension: " + ex.Message, 1001 );
				rc = false;
			}

			return rc;
		}
		public bool WriteXml( System.Xml.XmlWriter xW )
		{
			bool rc = true; // returns false if any value missing that MUST be in output
			xW.WriteStartElement( "appv", "ToolBand", null );
			if( this.Id != null ) {
				xW.WriteElementString( "appv", "Id", null, this.Id );
			}
			if( this.Location != null ) {
				if( this.Location.WriteXml( xW ) == false ) {
					rc = false;
				}
			}
			xW.WriteEndElement( );
			return rc;
		}
	}
}
