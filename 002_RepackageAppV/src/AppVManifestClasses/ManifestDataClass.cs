using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace AppVManifestClasses
{
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_FileExtension
	{
		#region available child elements

		private string nameField;

		private string progIdField;

		private CT_ShellNew progIdShellNewField;

		private string contentTypeField;

		private string perceivedTypeField;

		private string[] openWithListField;

		private string[] openWithProgIdsField;

		private CT_ShellNew shellNewField;

		private CT_PreviewHandler previewHandlerField;

		private Boolean mimeAssociationField;

		public Boolean MimeAssociationSpecified;	// Indicates whether this attribute was in the manifest or not.
		#endregion

		#region Extensions for unknown/unhandled child elements
		public string UnknownStuff;		// For holding unknown XML
		#endregion

		#region available atttributes
		public CT_FileExtension()
		{
			this.mimeAssociationField = Boolean.Parse("false");
		}
		#endregion

        public string Name
        {
            get
            {
                if (this.nameField != null)
                {
                    return this.nameField;
                }
                return "";
            }
            set
            {
                this.nameField = value;
            }
        }

		public string ProgId
		{
			get
			{
				return this.progIdField;
			}
			set
			{
				this.progIdField = value;
			}
		}

		public CT_ShellNew ProgIdShellNew
		{
			get
			{
				return this.progIdShellNewField;
			}
			set
			{
				this.progIdShellNewField = value;
			}
		}

		public string ContentType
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

		public string PerceivedType
		{
			get
			{
				return this.perceivedTypeField;
			}
			set
			{
				this.perceivedTypeField = value;
			}
		}

		[XmlArrayItemAttribute("ApplicationName", IsNullable=false)]
		public string[] OpenWithList
		{
			get
			{
				return this.openWithListField;
			}
			set
			{
				this.openWithListField = value;
			}
		}

		[XmlArrayItemAttribute("ProgId", IsNullable=false)]
		public string[] OpenWithProgIds
		{
			get
			{
				return this.openWithProgIdsField;
			}
			set
			{
				this.openWithProgIdsField = value;
			}
		}

		public CT_ShellNew ShellNew
		{
			get
			{
				return this.shellNewField;
			}
			set
			{
				this.shellNewField = value;
			}
		}

		public CT_PreviewHandler PreviewHandler
		{
			get
			{
				return this.previewHandlerField;
			}
			set
			{
				this.previewHandlerField = value;
			}
		}

		[XmlAttribute]
		[DefaultValue( false )]
		public Boolean MimeAssociation
		{
			get
			{
				return this.mimeAssociationField;
			}
			set
			{
				this.mimeAssociationField = value;
			}
		}
		public string GetProgIdToolTip
		{ 
			get
			{
				return "ProgID:\n"+
						"    When ProgId is defined, this FTA will default to this application.\n"+
						"    When ProgId is not defined, this application is not the default association for this file type.\n"+
						"    However, it might still be available to the user through application capabilities registration.\n";
			}
		}
// Read/write XML

// Reader
public bool ReadXml(XmlReader xR)
{ bool rval = true;
  string toString, toStringUC;
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					toStringUC = Added_Package.ElementStripAndUpper(xR.Name);
					switch (toStringUC)
					{case "FILEEXTENSION": // Main XML? (FileExtension element)
							  if (xR.HasAttributes) {
								try {
									toString = xR.GetAttribute("MimeAssociation");
									this.MimeAssociation = Convert.ToBoolean( toString );
									this.MimeAssociationSpecified = true;

								} catch { rval = false; this.MimeAssociationSpecified = false; }
                              }
							  ;break;
					case "NAME": // FileExtension element / Name element
							try { this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name ); ;
							 }catch (Exception fuss){ RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in Name sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; } break;
					case "PROGID": // FileExtension element / ProgId element
							try { this.ProgId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name ); ;
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ProgId sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ;  } break;
					case "PROGIDSHELLNEW": // FileExtension element / ProgIdShellNew element (subtree)
							try {this.ProgIdShellNew = new CT_ShellNew();
								if (!this.ProgIdShellNew.ReadXml( xR.ReadSubtree() ))
								{ rval = false;
								} ;
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ProgIdShellNew sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "CONTENTTYPE": // FileExtension element / ContentType element
							try {this.ContentType = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ContentType sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "PERCEIVEDTYPE": // FileExtension element / PerceivedType element
							try { this.PerceivedType = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name );
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in PerceivedType sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "OPENWITHLIST": // FileExtension element / OpenWithList element (Array of strings)
							try { this.OpenWithList = ReadOpenWithList( xR.ReadSubtree() );
							}catch(Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in OpenWithList sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "OPENWITHPROGIDS": // FileExtension element / OpenWithProgIDs element (array of strings)
							try { this.OpenWithProgIds = ReadOpenWithProgIds( xR.ReadSubtree() );
							}catch(Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in OpenWithProgIDs sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "SHELLNEW": // FileExtension / ShellNew element
							try {this.ShellNew = new CT_ShellNew();
								if (!this.ShellNew.ReadXml( xR.ReadSubtree() ))
								{ rval = false;
								} ;
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in ShellNew sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "PREVIEWHANDLER": // FileExtension element / PreviewHanlder element
							try {this.PreviewHandler = new CT_PreviewHandler();
								if (!this.PreviewHandler.ReadXml( xR.ReadSubtree() ))
								{ rval = false;
								} ;
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception  in PreviewHandler sub-element of FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
						default:
						toString = xR.Name;
						UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
						rval = false;
						RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of FileExtension element: "+toString, RepackageAppV.EventDescription.UnexpectedElement);
						Added_Package.ManifestDebugToLog(1,"CT_FileExtension:ReadXml: Unknown element="+toString);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				default: rval = false;
				break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
	{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in FileExtension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false;
	};

    return rval;
 }
private string[] ReadOpenWithList(XmlReader xR)
{ // Construct a string array to be returned
  string[] returnArray = null;
  List<string> foundMembers = new List<string>();
  // Process the XML
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					switch ( Added_Package.ElementStripAndUpper(xR.Name) )
					{ 
					case "OPENWITHLIST": // XML ? (OpenWithList element) DO NOTHING with it.
							  ;break;
					case "APPLICATIONNAME": // FileExtension element / OpenWithList sub-element /ApplicationName element
							try { string approx = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							  foundMembers.Add(approx); // Add approx string to list
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Application sub-element of FileExtension/OpenWithList element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); } break;
					default: RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of FileExtension/OpenWithList element: "+xR.Name, RepackageAppV.EventDescription.UnexpectedElement);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
	{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in FileExtension/OpenWithList element: "+fuss.Message, RepackageAppV.EventDescription.CodeError);
	};
  // Convert list to string array
  returnArray = new string[foundMembers.Count];
  for (int i = 0; i < foundMembers.Count; i++)
  { returnArray[i] = foundMembers[i];
  }
  return returnArray;
}

private string[] ReadOpenWithProgIds(XmlReader xR)
{ // Construct a string array to be returned
  string[] returnArray = null;
  List<string> foundMembers = new List<string>();
  // Processt he XML
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					switch ( Added_Package.ElementStripAndUpper(xR.Name) )
					{
					case "OPENWITHPROGIDS": // XML? (OpenWithProgIds element) - DO NOTHING with it.
							  ;break;
					case "PROGID": // FileExtension element / OpenWithProgIds sub-element /ProgId element
							try { string approx = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name );
							  foundMembers.Add(approx); // Add approx string to list
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ProgID sub-element of FileExtension/OpenWithProgIDs element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); } break;
					default: RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of FileExtension/OpenWithProgIDselement: "+xR.Name, RepackageAppV.EventDescription.UnexpectedElement);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in FileExtension/OpenWIthProgIDs element: "+fuss.Message, RepackageAppV.EventDescription.CodeError);
}; // Convert list to string array
  returnArray = new string[foundMembers.Count];
  for (int i = 0; i < foundMembers.Count; i++)
  { returnArray[i] = foundMembers[i];
  }
  return returnArray;
}

// Writer
public bool WriteXml(XmlWriter xW)
{ bool rval = true;
  xW.WriteStartElement("appv","FileExtension",null);
  if (this.MimeAssociationSpecified)
  { xW.WriteAttributeString("MimeAssociation", MimeAssociation.ToString().ToLower() );
  }
  // Write the required strings
  if (this.Name != null) { xW.WriteElementString("appv","Name",null, this.Name );}
  if (this.ProgId != null) { xW.WriteElementString("appv","ProgId",null, this.ProgId);}
  // CT_Shell elements
  if (this.ProgIdShellNew != null)
  { if (!this.ProgIdShellNew.WriteXml( xW, "ProgIdShellNew", "appv"))
    { rval = false;
    }
  }
  // Strings
  if (this.ContentType != null) { xW.WriteElementString("appv","ContentType",null, this.ContentType ); }
  if (this.PerceivedType != null) { xW.WriteElementString("appv","PerceivedType",null, this.PerceivedType ); }
  // String array
  if (this.OpenWithList != null)
  { if (this.OpenWithList.Length > 0)
    { xW.WriteStartElement("appv","OpenWithList",null);
      foreach (string application in this.OpenWithList)
      { xW.WriteElementString("appv","ApplicationName",null, application);
      }
      xW.WriteEndElement();
    }
  }
  // string array
  if (this.OpenWithProgIds != null)
  { if (this.OpenWithProgIds.Length > 0)
    { xW.WriteStartElement("appv", "OpenWithProgIds", null);
      foreach (string progid in this.OpenWithProgIds)
      { xW.WriteElementString("appv","ProgId",null, progid);
      }
      xW.WriteEndElement();
    }
  }
  // CT_Shell elements
  if (this.ShellNew != null)
  { if (!this.ShellNew.WriteXml( xW, "ShellNew", "appv"))
    { rval = false;
    }
  }
  // CT_PreviewHandler element
  if (this.PreviewHandler != null)
  { if (!this.PreviewHandler.WriteXml( xW, "appv" ))
    { rval = false;
    }
  }

  // End of FileExtension
  xW.WriteEndElement();
  return rval;
}
}


	[GeneratedCode("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_ShellNew
	{
		#region available child elements (2.2.28) - Only 1 element is allowed out of this group
		private string commandField;

		private byte[] dataBinaryField;

		private string dataTextField;

		private string fileNameField;

		private bool nullFileField;

		/// Not an element
		private bool nullFileFieldSpecified;

		private string itemNameField;

		private string iconPathField;

		private string menuTextField;

		private string handlerField;
		#endregion

		#region Extensions for unknown/unhandled child elements
		public string UnknownStuff;		// For holding unknown XML
		#endregion

		#region available atttributes
		#endregion

		public string Command
		{
			get
			{
				return this.commandField;
			}
			set
			{
				this.commandField = value;
			}
		}

		[XmlElement(DataType="base64Binary")]
		public byte[] DataBinary
		{
			get
			{
				return this.dataBinaryField;
			}
			set
			{
				this.dataBinaryField = value;
			}
		}

		public string DataText
		{
			get
			{
				return this.dataTextField;
			}
			set
			{
				this.dataTextField = value;
			}
		}

		public string FileName
		{
			get
			{
				return this.fileNameField;
			}
			set
			{
				this.fileNameField = value;
			}
		}

		public bool NullFile
		{
			get
			{
				return this.nullFileField;
			}
			set
			{
				this.nullFileField = value;
			}
		}

		[XmlIgnore()]
		public bool NullFileSpecified
		{
			get
			{
				return this.nullFileFieldSpecified;
			}
			set
			{
				this.nullFileFieldSpecified = value;
			}
		}

		public string ItemName
		{
			get
			{
				return this.itemNameField;
			}
			set
			{
				this.itemNameField = value;
			}
		}

		public string IconPath
		{
			get
			{
				return this.iconPathField;
			}
			set
			{
				this.iconPathField = value;
			}
		}

		public string MenuText
		{
			get
			{
				return this.menuTextField;
			}
			set
			{
				this.menuTextField = value;
			}
		}

		public string Handler
		{
			get
			{
				return this.handlerField;
			}
			set
			{
				this.handlerField = value;
			}
		}
// Read/write XML

// Reader
public bool ReadXml(XmlReader xR)
{ bool rval = true;
  string toString, toStringUC;
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					toStringUC = Added_Package.ElementStripAndUpper(xR.Name);
					switch (toStringUC)
					{case "PROGIDSHELLNEW": // Main XML? (ProgIdShellNew element) - DO NOTHING WITH IT.
						  ;break;
						case "SHELLNEW" : // Main XML? (ShellNew element) - DO NOTHING WITH IT
							;break;
					case "COMMAND": // ProgIdShellNew element / Command element
							try { this.Command = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Command sub-element of ShellNew element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "DATABINARY": // ProgIdShellNew element / DataBinary element
							try { byte[] approx = new byte[4096];
								  int BytesUsed = xR.ReadElementContentAsBase64( approx, 0, 4096 );
								  this.DataBinary = new byte[BytesUsed];
								  for (int i = 0; i < BytesUsed; i++)
								  { this.DataBinary[i] = approx[i];
								  }
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in DataBinary sub-element of ShellNew element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; } break;
					case "DATATEXT": // ProgIdShellNew element / DataText element
							try { this.DataText = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in DataText sub-element of ShellNew element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "FILENAME": // ProgIdShellNew element / FileName element
							try { this.FileName = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in FileName sub-element of ShellNew element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "NULLFILE": // ProgIdShellNew element / NullFile element
							try { this.NullFile = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
								this.NullFileSpecified = true;
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in NullFile sub-element of ShellNew element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "ITEMNAME": // ProgIdShellNew element /  ItemName element
							try { this.ItemName = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							 }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ItemName sub-element of ShellNew extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "ICONPATH": // ProgIdShellNew element / IconPath element
							try {this.IconPath = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							  }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in IconPath sub-element of ShellNew extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; } break;
					case "MENUTEXT": // ProgIdShellNew element /  MenuText element
							try {this.MenuText = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							  }catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in MenuText sub-element of ShellNew extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; } break;
					case "HANDLER": // ProgIdShellNew element / Handler element
							try { this.Handler = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in Handler sub-element of ShellNew extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
						default:
						 toString = xR.Name;
						 UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
						rval = false;
						RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element in ShellNew extension element: "+toString, RepackageAppV.EventDescription.UnexpectedElement);
						Added_Package.ManifestDebugToLog(1,"CT_ShellNew:ReadXml: Unknown element="+toString);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				default: rval = false;
				break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in ShellNew extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; };

    return rval;
 }

// Writer
public bool WriteXml(XmlWriter xW, string parent, string prefix="appv")
{ bool rval = true;
  if (prefix.Length > 0) {xW.WriteStartElement(prefix,parent,null);} else {xW.WriteStartElement(parent,null);}
  if (this.Command != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"Command",null, this.Command );} else {xW.WriteElementString("Command",null, this.Command );}}
  if (this.DataBinary != null)   { if (this.DataBinary.Length > 0)
								{  if (prefix.Length > 0) { xW.WriteStartElement( prefix,"DataBinary",null);} else {xW.WriteStartElement("DataBinary",null);}
								   xW.WriteBase64( this.DataBinary, 0, this.DataBinary.Length );
								   xW.WriteEndElement();
				  }      }
  if (this.DataText != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"DataText",null, this.DataText );}else{ xW.WriteElementString("DataText",null, this.DataText );}}
  if (this.FileName != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"FileName",null, this.FileName );}else{ xW.WriteElementString("FileName",null, this.FileName );}}
  if (this.NullFileSpecified) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"NullFile",null, this.NullFile.ToString().ToLower() );}else{ xW.WriteElementString("NullFile",null, this.NullFile.ToString().ToLower() );}}
  if (this.ItemName != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"ItemName",null, this.ItemName );}else{ xW.WriteElementString("ItemName",null, this.ItemName );}}
  if (this.IconPath != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"IconPath",null, this.IconPath );}else{ xW.WriteElementString("IconPath",null, this.IconPath );}}
  if (this.MenuText != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"MenuText",null, this.MenuText );}else{ xW.WriteElementString("MenuText",null, this.MenuText );}}
  if (this.Handler != null) { if (prefix.Length > 0) { xW.WriteElementString( prefix,"Handler",null, this.Handler );}else{ xW.WriteElementString("Handler",null, this.Handler );}}
  // End of ProgIdShellNew or ShellNew element
  xW.WriteEndElement();
  return rval;
}
}


	[GeneratedCode("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_PreviewHandler
	{
		#region available child elements

		private string classIdField;
		#endregion

		#region Extensions for unknown/unhandled child elements
		public string UnknownStuff;		// For holding unknown XML
		#endregion

		#region available atttributes
		#endregion


		public string ClassId
		{
			get
			{
				return this.classIdField;
			}
			set
			{
				this.classIdField = value;
			}
		}
// Read/write XML

// Reader
public bool ReadXml(XmlReader xR)
{ bool rval = true;
  string toString, toStringUC;
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					toStringUC = Added_Package.ElementStripAndUpper(xR.Name);
					switch (toStringUC)
					{case "PREVIEWHANDLER": // Main XML? (PreviewHandler element) - DO NOTHING WITH IT.
						  ;break;
						case "CLASSID": // PreviewHandler element / ClassId element
							try {this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Exception in ClassId sub-element of PreviewHandler extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
						default:
						 toString = xR.Name;
						 UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
						rval = false;
						RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing:Unknown sub-element of PreviewHandler extension element: "+toString, RepackageAppV.EventDescription.UnexpectedElement);
						Added_Package.ManifestDebugToLog(1,"CT_PreviewHandler:ReadXml: Unknown element="+toString);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				default: rval = false;
				break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing:Exception in PreviewHandler extension element: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; };

    return rval;
 }

// Writer
public bool WriteXml(XmlWriter xW, string prefix="appv")
{ bool rval=true;
  if (prefix.Length > 0) {xW.WriteStartElement(prefix, "PreviewHandler", null);} else {xW.WriteStartElement("PreviewHandler", null);}
  if (this.ClassId != null) { if (prefix.Length > 0) { xW.WriteElementString(prefix,"ClassId",null, this.ClassId );}else{ xW.WriteElementString("ClassId",null, this.ClassId );}}
  // End of PreviewHandler
  xW.WriteEndElement();
  return rval;
}
}


	[GeneratedCode("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_ContentType
	{
		#region available child elements
		private string nameField;

		private string extensionField;

		private string classIdField;

		#endregion

		#region Extensions for unknown/unhandled child elements
		public string UnknownStuff;		// For holding unknown XML
		#endregion

		#region available atttributes
		#endregion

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

		public string Extension
		{
			get
			{
				return this.extensionField;
			}
			set
			{
				this.extensionField = value;
			}
		}

		public string ClassId
		{
			get
			{
				return this.classIdField;
			}
			set
			{
				this.classIdField = value;
			}
		}

// Read/write XML

// Reader
public bool ReadXml(XmlReader xR)
{ bool rval = true;
  string toString, toStringUC;
	try {
        while( xR.Read() )
	      { // Read each line
	       switch (xR.NodeType )
	       {
			   case XmlNodeType.Element:
					toStringUC = Added_Package.ElementStripAndUpper(xR.Name);
					switch (toStringUC)
					{case "CONTENTTYPE": // Main XML? (ContentType element)
							 ;break;
					case "NAME": // ContentType element / Name element
							try { this.Name = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){ RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading "+xR.Name+" sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes/ContentType extension: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "EXTENSION": // ContentType element / Extension element
							try { this.Extension = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){ RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading "+xR.Name+" sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes/ContentType extension: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
					case "CLASSID": // ContentType element / ClassId element
							try { this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed( xR, xR.Name );
							}catch (Exception fuss){ RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading "+xR.Name+" sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes/ContentType extension: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; ; }break;
						default:
						toString = xR.Name;
						UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
						rval = false;
						RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes/ContentType extension: "+toString, RepackageAppV.EventDescription.UnexpectedElement);
						Added_Package.ManifestDebugToLog(1,"CT_ContentType:ReadXml: Unknown element="+toString);
					break; // Of element type swtich
					}; // endof node name switch
					break; // of xmlnodetype element case
				case XmlNodeType.Attribute: break;
				case XmlNodeType.Whitespace: break;
				case XmlNodeType.EndElement: break;
				default: rval = false;
				break;
				}; // Of node switch
	  }; // Of read loop
    } catch(Exception fuss)
{ RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX/Registration/Location/XItem/MimeDatabase/ContentTypes/ContentType extension: "+fuss.Message, RepackageAppV.EventDescription.CodeError); rval = false; };

    return rval;
 }

// Writer
public bool WriteXml(XmlWriter xW)
{ bool rval = true;
  xW.WriteStartElement("appv","ContentType",null);
  if (this.Name != null) { xW.WriteElementString("appv","Name",null, this.Name );}
  if (this.Extension != null) { xW.WriteElementString("appv","Extension",null, this.Extension );}
  if (this.ClassId != null) { xW.WriteElementString("appv","ClassId",null, this.ClassId );}
  // End of ContentType
  xW.WriteEndElement();
  return rval;
}
} // Of class definition
}
