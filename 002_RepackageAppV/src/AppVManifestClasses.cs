using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace AppVManifestClasses
{
  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_ExtConf_COM
  {
    private CT_ExtConf_COMIntegratedCOMAttributes integratedCOMAttributesField;
    private ST_ComIntegrationState modeField;
    private bool modeFieldSpecified;
    public string UnknownStuff;

    public CT_ExtConf_COM() => this.modeFieldSpecified = false;

    public CT_ExtConf_COMIntegratedCOMAttributes IntegratedCOMAttributes
    {
      get => this.integratedCOMAttributesField;
      set => this.integratedCOMAttributesField = value;
    }

    [XmlAttribute]
    public ST_ComIntegrationState Mode
    {
      get => this.modeField;
      set => this.modeField = value;
    }

    [XmlIgnore]
    public bool ModeSpecified
    {
      get => this.modeFieldSpecified;
      set => this.modeFieldSpecified = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        this.ModeSpecified = false;
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "COM":
                  if (!xR.HasAttributes)
                    break;
                  try
                  {
                    string str = xR.GetAttribute("Mode").ToUpper();
                    switch (str)
                    {
                      case "OFF":
                        this.Mode = ST_ComIntegrationState.Off;
                        this.ModeSpecified = true;
                        break;
                      case "ISOLATED":
                        this.Mode = ST_ComIntegrationState.Isolated;
                        this.ModeSpecified = true;
                        break;
                      case "INTEGRATED":
                        this.Mode = ST_ComIntegrationState.Integrated;
                        this.ModeSpecified = true;
                        break;
                      default:
                        retval = true;
                        break;
                    }
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + "Mode" + " attribute of ExtensionsConfiguration/COM element: " + ex.Message, 1002);
                    retval = false;
                  }
                  break;
                case "INTEGRATEDCOMATTRIBUTES":
                  try
                  {
                    this.IntegratedCOMAttributes = new CT_ExtConf_COMIntegratedCOMAttributes();
                    if (!this.IntegratedCOMAttributes.ReadXml(xR.ReadSubtree()))
                      retval = false;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading attributes of ExtensionsConfiguration/COM/IntegratedCOMAttributes element: " + ex.Message, 1002);
                    retval = false;
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ExtensionsConfiguration/COM element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_ExtConf_COM:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ExtensionsConfiguration/COM element: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      bool retval = true;
      if (this.ModeSpecified)
      {
        xW.WriteStartElement("appv", "COM", null);
        if (this.ModeSpecified)
          xW.WriteAttributeString("", "Mode", null, this.Mode.ToString());
        if (this.IntegratedCOMAttributes != null && !this.IntegratedCOMAttributes.WriteXml(xW))
          retval = false;
        xW.WriteEndElement();
      }
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest", AnonymousType = true)]
  public class CT_ExtConf_COMIntegratedCOMAttributes
  {
    private bool outOfProcessEnabledField;
    private bool outOfProcessEnabledFieldSpecified;
    private bool inProcessEnabledField;
    private bool inProcessEnabledFieldSpecified;
    public string UnknownStuff;

    [XmlAttribute]
    public bool OutOfProcessEnabled
    {
      get => this.outOfProcessEnabledField;
      set => this.outOfProcessEnabledField = value;
    }

    [XmlIgnore]
    public bool OutOfProcessEnabledSpecified
    {
      get => this.outOfProcessEnabledFieldSpecified;
      set => this.outOfProcessEnabledFieldSpecified = value;
    }

    [XmlAttribute]
    public bool InProcessEnabled
    {
      get => this.inProcessEnabledField;
      set => this.inProcessEnabledField = value;
    }

    [XmlIgnore]
    public bool InProcessEnabledSpecified
    {
      get => this.inProcessEnabledFieldSpecified;
      set => this.inProcessEnabledFieldSpecified = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        this.OutOfProcessEnabledSpecified = false;
        this.InProcessEnabledSpecified = false;
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              if (Added_Package.ElementStripAndUpper(xR.Name) == "INTEGRATEDCOMATTRIBUTES")
              {
                if (!xR.HasAttributes)
                  break;
                try
                {
                  string str = xR.GetAttribute("OutOfProcessEnabled").ToUpper();
                  switch (str)
                  {
                    case "FALSE":
                    case "0":
                      this.OutOfProcessEnabled = false;
                      this.OutOfProcessEnabledSpecified = true;
                      break;
                    case "TRUE":
                    case "1":
                      this.OutOfProcessEnabled = true;
                      this.OutOfProcessEnabledSpecified = true;
                      break;
                    default:
                      retval = false;
                      break;
                  }
                }
                catch (Exception ex)
                {
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + "OutOfProcessEnabled" + " attribute of ExtensionsConfiguration/COM/IntegratedAttributes element: " + ex.Message, 1002);
                  retval = false;
                }
                try
                {
                  string str = xR.GetAttribute("InProcessEnabled").ToUpper();
                  switch (str)
                  {
                    case "FALSE":
                    case "0":
                      this.InProcessEnabled = false;
                      this.InProcessEnabledSpecified = true;
                      break;
                    case "TRUE":
                    case "1":
                      this.InProcessEnabled = true;
                      this.InProcessEnabledSpecified = true;
                      break;
                    default:
                      retval = false;
                      break;
                  }
                }
                catch (Exception ex)
                {
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + "InProcessEnabled" + " attribute of ExtensionsConfiguration/COM/IntegratedAttributes element: " + ex.Message, 1002);
                  retval = false;
                }
                break;
              }
              this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
              retval = false;
              RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ExtensionsConfiguration/COM/IntegratedAttributes element: " + xR.Name, 1001);
              Added_Package.ManifestDebugToLog(1, "CT_ExtConf_COMIntegratedCOMAttributes:ReadXml: Unknown element=" + xR.Name);
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ExtensionsConfiguration/COM/" + "IntegratedAttributes" + " element: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      bool retval = true;
      xW.WriteStartElement("appv", "IntegratedCOMAttributes", null);
      if (this.InProcessEnabledSpecified)
        xW.WriteAttributeString("InProcessEnabled", this.InProcessEnabled.ToString().ToLower());
      if (this.OutOfProcessEnabledSpecified)
        xW.WriteAttributeString("OutOfProcessEnabled", this.OutOfProcessEnabled.ToString().ToLower());
      xW.WriteEndElement();
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_LowRightsElevationPolicy
  {
    private uint policyField;
    private bool policyFieldSpecified;
    private string appNameField;
    private string appPathField;
    private string cOMCLSIDField;
    public string UnknownStuff;

    public uint Policy
    {
      get => this.policyField;
      set => this.policyField = value;
    }

    [XmlIgnore]
    public bool PolicySpecified
    {
      get => this.policyFieldSpecified;
      set => this.policyFieldSpecified = value;
    }

    public string AppName
    {
      get => this.appNameField;
      set => this.appNameField = value;
    }

    public string AppPath
    {
      get => this.appPathField;
      set => this.appPathField = value;
    }

    public string COMCLSID
    {
      get => this.cOMCLSIDField;
      set => this.cOMCLSIDField = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "LOWRIGHTSELEVATIONPOLICY":
                  break;
                case "POLICY":
                  try
                  {
                    this.Policy = (uint) System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                    this.PolicySpecified = true;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/LowRightsElevationPolicy extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "APPNAME":
                  try
                  {
                    this.AppName = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/LowRightsElevationPolicy extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "APPPATH":
                  try
                  {
                    this.AppPath = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/LowRightsElevationPolicy extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "COMCLSID":
                  try
                  {
                    this.COMCLSID = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/LowRightsElevationPolicy extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/LowRightsElevationPolicy extension: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_LowRightsElevationPolicy:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + "ActiveX/Registration/Location/XItem/LowRightsElevationPolicy" + " extension: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      string prefix = "appv";
      bool retval = true;
      xW.WriteStartElement(prefix, "LowRightsElevationPolicy", null);
      if (this.PolicySpecified)
        xW.WriteElementString(prefix, "Policy", null, this.Policy.ToString());
      if (this.AppPath != null)
        xW.WriteElementString(prefix, "AppPath", null, this.AppPath);
      if (this.AppName != null)
        xW.WriteElementString(prefix, "AppName", null, this.AppName);
      if (this.COMCLSID != null)
        xW.WriteElementString(prefix, "COMCLSID", null, this.COMCLSID);
      xW.WriteEndElement();
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_CompatibilityClass
  {
    private string classIdField;
    private string alternateClassIdField;
    private uint compatibilityFlagsField;
    private bool compatibilityFlagsFieldSpecified;
    public string UnknownStuff;

    public string ClassId
    {
      get => this.classIdField;
      set => this.classIdField = value;
    }

    public string AlternateClassId
    {
      get => this.alternateClassIdField;
      set => this.alternateClassIdField = value;
    }

    public uint CompatibilityFlags
    {
      get => this.compatibilityFlagsField;
      set => this.compatibilityFlagsField = value;
    }

    [XmlIgnore]
    public bool CompatibilityFlagsSpecified
    {
      get => this.compatibilityFlagsFieldSpecified;
      set => this.compatibilityFlagsFieldSpecified = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "CLASS":
                  break;
                case "CLASSID":
                  try
                  {
                    this.ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility/Class extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "ALTERNATECLASSID":
                  try
                  {
                    this.AlternateClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility/Class extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "COMPATIBILITYFLAGS":
                  try
                  {
                    this.CompatibilityFlags = (uint) System.Xml.XmlConvert.ToInt32(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                    this.CompatibilityFlagsSpecified = true;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility/Class extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility/Class extension: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_CompatibilityClass:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + "ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility/Class" + " extension: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      string prefix = "appv";
      bool retval = true;
      xW.WriteStartElement(prefix, "Class", null);
      if (this.ClassId != null)
        xW.WriteElementString(prefix, "ClassId", null, this.ClassId);
      if (this.AlternateClassId != null)
        xW.WriteElementString(prefix, "AlternateClassId", null, this.AlternateClassId);
      if (this.CompatibilityFlagsSpecified)
        xW.WriteElementString(prefix, "CompatibilityFlags", null, this.CompatibilityFlags.ToString());
      xW.WriteEndElement();
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_ActiveXCompatibility
  {
    private CT_CompatibilityClass classField;
    public string UnknownStuff;

    public CT_CompatibilityClass Class
    {
      get => this.classField;
      set => this.classField = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "ACTIVEXCOMPATIBILITY":
                  break;
                case "CLASS":
                  try
                  {
                    this.Class = new CT_CompatibilityClass();
                    if (!this.Class.ReadXml(xR.ReadSubtree()))
                    {
                      retval = false;
                      break;
                    }
                    else
                      break;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility extension: " + ex.Message, 1001);
                    retval = false;
                    break;
                  }
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility extension: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_ActiveXCompatibility:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + "ActiveX/Registration/Location/XItem/InternetExplorer/AxCompatibility" + " extension: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      bool retval = true;
      xW.WriteStartElement("appv", "ActiveXCompatibility", null);
      if (this.Class != null && !this.Class.WriteXml(xW))
        retval = false;
      xW.WriteEndElement();
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_InternetExplorer
  {
    private CT_ActiveXCompatibility activeXCompatibilityField;
    private CT_LowRightsElevationPolicy lowRightsElevationPolicyField;
    public string UnknownStuff;

    public CT_ActiveXCompatibility ActiveXCompatibility
    {
      get => this.activeXCompatibilityField;
      set => this.activeXCompatibilityField = value;
    }

    public CT_LowRightsElevationPolicy LowRightsElevationPolicy
    {
      get => this.lowRightsElevationPolicyField;
      set => this.lowRightsElevationPolicyField = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "INTERNETEXPLORER":
                  break;
                case "ACTIVEXCOMPATIBILITY":
                  try
                  {
                    this.ActiveXCompatibility = new CT_ActiveXCompatibility();
                    if (!this.ActiveXCompatibility.ReadXml(xR.ReadSubtree()))
                      retval = false;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                case "LOWRIGHTSELEVATIONPOLICY":
                  try
                  {
                    this.LowRightsElevationPolicy = new CT_LowRightsElevationPolicy();
                    if (!this.LowRightsElevationPolicy.ReadXml(xR.ReadSubtree()))
                      retval = false;
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/InternetExplorer extension: " + ex.Message, 1001);
                    retval = false;
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/InternetExplorer extension: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_InternetExplorer:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + "ActiveX/Registration/Location/XItem/InternetExplorer" + " extension: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      string prefix = "appv";
      bool retval = true;
      xW.WriteStartElement(prefix, "InternetExplorer", null);
      if (this.ActiveXCompatibility != null && !this.ActiveXCompatibility.WriteXml(xW))
        retval = false;
      if (this.LowRightsElevationPolicy != null && !this.LowRightsElevationPolicy.WriteXml(xW))
        retval = false;
      xW.WriteEndElement();
      return retval;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.33440")]
  [Serializable]
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_FileExtensions
  {
    private CT_FileExtension[] fileExtensionField;
    public string UnknownStuff;

    [XmlElement("FileExtension")]
    public CT_FileExtension[] FileExtension
    {
      get => this.fileExtensionField;
      set => this.fileExtensionField = value;
    }

    public bool ReadXml(XmlReader xR)
    {
      bool retval = true;
      try
      {
        while (xR.Read())
        {
          switch (xR.NodeType)
          {
            case XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name))
              {
                case "FILEEXTENSIONS":
                  break;
                case "FILEEXTENSION":
                  try
                  {
                    CT_FileExtension newExtension = new CT_FileExtension();
                    if (!newExtension.ReadXml(xR.ReadSubtree()))
                    {
                      retval = false;
                      break;
                    }
                    else
                    {
                      int newSize = 1;
                      if (this.FileExtension != null)
                        newSize = this.FileExtension.Length + 1;
                      CT_FileExtension[] ctFileExtensionArray = new CT_FileExtension[newSize];
                      int next = 0;
                      if (this.FileExtension != null)
                      {
                        for (int index = 0; index < this.FileExtension.Length; ++index)
                          ctFileExtensionArray[next++] = this.FileExtension[index];
                      }
                      ctFileExtensionArray[next] = newExtension;
                      this.FileExtension = ctFileExtensionArray;
                      break;
                    }
                  }
                  catch (Exception ex)
                  {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX/Registration/Location/XItem/FileExtensions extension: " + ex.Message, 1001);
                    retval = false;
                    break;
                  }
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX/Registration/Location/XItem/FileExtensions extension: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_FileExtensions:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case XmlNodeType.Attribute:
            case XmlNodeType.Whitespace:
            case XmlNodeType.EndElement:
              break;
            default:
              retval = false;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading " + "ActiveX/Registration/Location/XItem/FileExtensions" + " extension: " + ex.Message, 1001);
        retval = false;
      }
      return retval;
    }

    public bool WriteXml(XmlWriter xW)
    {
      bool retval = true;
      xW.WriteStartElement("appv", "FileExtensions", null);
      if (this.FileExtension != null && this.FileExtension.Length != 0)
      {
        foreach (CT_FileExtension ctFileExtension in this.FileExtension)
        {
          if (!ctFileExtension.WriteXml(xW))
            retval = false;
        }
      }
      xW.WriteEndElement();
      return retval;
    }
  }
}
