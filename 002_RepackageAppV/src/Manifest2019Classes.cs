namespace AppVManifestClasses {
  using System.Xml.Serialization;


  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_Wait {
  
    private bool rollbackOnErrorField;
  
    private bool rollbackOnErrorFieldSpecified;
  
    private ulong timeoutField;
  
    private bool timeoutFieldSpecified;

    public string UnknownStuff;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RollbackOnError {
        get {
        return this.rollbackOnErrorField;
      }
      set {
        this.rollbackOnErrorField = value;
      }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RollbackOnErrorSpecified {
        get {
        return this.rollbackOnErrorFieldSpecified;
      }
      set {
        this.rollbackOnErrorFieldSpecified = value;
      }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ulong Timeout {
        get {
        return this.timeoutField;
      }
      set {
        this.timeoutField = value;
      }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TimeoutSpecified {
        get {
        return this.timeoutFieldSpecified;
      }
      set {
        this.timeoutFieldSpecified = value;
      }
    }

    public bool ReadXml(System.Xml.XmlReader xR) {
      this.RollbackOnErrorSpecified = false;
      this.TimeoutSpecified = false;
      bool bRetval = true;

      try {
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "WAIT":
                  if (xR.HasAttributes) {
                    try {
                      string rollbackText = xR.GetAttribute("RollbackOnError");
                      if (rollbackText != null) switch (rollbackText.ToUpper()) {
                        case "TRUE":
                        case "1":
                          this.RollbackOnError = true;
                          this.RollbackOnErrorSpecified = true;
                          break;
                        case "FALSE":
                        case "0":
                          this.RollbackOnError = false;
                          this.RollbackOnErrorSpecified = true;
                          break;
                        default:
                          bRetval = false;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading RollbackOnError attribute of XScripts/Wait element: " + ex.Message, 1002);
                      bRetval = false;
                    }

                    try {
                      string timeoutText = xR.GetAttribute("Timeout");
                      if(timeoutText != null) {
                        this.Timeout = System.Convert.ToUInt32(timeoutText);
                        this.TimeoutSpecified = true;
                      }
                      break;
                    }
                    catch {
                      break;
                    }
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of XScripts/Wait element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_Wait:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading XScripts/Wait element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }

  public bool WriteXml(System.Xml.XmlWriter xW) {
      bool bRetval = true;
      xW.WriteStartElement("appv", "Wait", null);
      if(this.RollbackOnErrorSpecified)
        xW.WriteAttributeString("RollbackOnError", this.RollbackOnError.ToString().ToLower());
      if(this.TimeoutSpecified)
        xW.WriteAttributeString("Timeout", this.Timeout.ToString());
      xW.WriteEndElement();

      return bRetval;
    }


  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_CommandBaseTypeWithRunInVE:CT_CommandBaseType {
  
    private bool runInVirtualEnvironmentField;
  
    private bool runInVirtualEnvironmentFieldSpecified;
   
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RunInVirtualEnvironment {
        get {
        return this.runInVirtualEnvironmentField;
      }
      set {
        this.runInVirtualEnvironmentField = value;
      }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RunInVirtualEnvironmentSpecified {
        get {
        return this.runInVirtualEnvironmentFieldSpecified;
      }
      set {
        this.runInVirtualEnvironmentFieldSpecified = value;
      }
    }
    public bool ReadXmlInVE(System.Xml.XmlReader xR) {
      this.RunInVirtualEnvironmentSpecified = false;
      bool bRetval = true;

      try {
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "STARTVIRTUALENVIRONMENT":
                  if (xR.HasAttributes) {
                    try {
                      switch (xR.GetAttribute("RunInVirtualEnvironment").ToUpper()) {
                        case "TRUE":
                        case "1":
                          this.RunInVirtualEnvironment = true;
                          this.RunInVirtualEnvironmentSpecified = true;
                          break;
                        case "FALSE":
                        case "0":
                          this.RunInVirtualEnvironment = false;
                          this.RunInVirtualEnvironmentSpecified = true;
                          break;
                        default:
                          bRetval = false;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading RunInVirtualEnvironment attribute of XScripts element: " + ex.Message, 1002);
                      bRetval = false;
                    }
                  }
                  break;
                case "PATH":
                  try {
                    this.Path = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "ARGUMENTS":
                  try {
                    this.Arguments = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "WAIT":
                  try {
                    this.Wait = new CT_Wait();
                    if(!this.Wait.ReadXml(xR.ReadSubtree())) {
                      bRetval = false;
                    }
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of XScripts element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_CommandBaseTypeWithRunInVE:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading XScripts element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }
    public bool WriteXmlWithRunInVE(System.Xml.XmlWriter xW, string parent) {
      bool bRetval = true;
      xW.WriteStartElement("appv", parent, null);
      if(this.RunInVirtualEnvironmentSpecified)
        xW.WriteAttributeString("RunInVirtualEnvironment", this.RunInVirtualEnvironment.ToString().ToLower());
      if(this.Path != null)
        xW.WriteElementString("appv", "Path", null, this.Path);
      if(this.Arguments != null)
        xW.WriteElementString("appv", "Arguments", null, this.Arguments);
      if(this.Wait != null) {
        if(!this.Wait.WriteXml(xW))
          bRetval = false;
      }
      xW.WriteEndElement();

      return bRetval;
    }


  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_CommandBaseTypeAndAppID {
  
    private string pathField;
    
    private string argumentsField;
    
    private CT_Wait waitField;
    
    private string applicationIdField;

    public string UnknownStuff;

    public string Path {
        get {
        return this.pathField;
      }
      set {
        this.pathField = value;
      }
    }
    
    public string Arguments {
        get {
        return this.argumentsField;
      }
      set {
        this.argumentsField = value;
      }
    }
    
    public CT_Wait Wait {
        get {
        return this.waitField;
      }
      set {
        this.waitField = value;
      }
    }
    
    public string ApplicationId {
        get {
        return this.applicationIdField;
      }
      set {
        this.applicationIdField = value;
      }
    }
    public bool ReadXml(System.Xml.XmlReader xR) {
      bool bRetval = true;

      try {
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "EXITPROCESS":
                  break;
                case "PATH":
                  try {
                    this.Path = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "ARGUMENTS":
                  try {
                    this.Arguments = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "WAIT":
                  try {
                    this.Wait = new CT_Wait();
                    if(!this.Wait.ReadXml(xR.ReadSubtree())) {
                      bRetval = false;
                    }
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "APPLICATIONID":
                  try {
                    this.ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of XScripts element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_CommandBaseTypeAndAppID:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading XScripts element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }

  public bool WriteXml(System.Xml.XmlWriter xW, string parent) {
      bool bRetval = true;
      xW.WriteStartElement("appv", parent, null);
      if(this.Path != null)
        xW.WriteElementString("appv", "Path", null, this.Path);
      if(this.Arguments != null)
        xW.WriteElementString("appv", "Arguments", null, this.Arguments);
      if(this.ApplicationId != null)
        xW.WriteElementString("appv", "ApplicationId", null, this.ApplicationId);
      if(Wait != null) {
        if(!this.Wait.WriteXml(xW))
          bRetval = false;
      }
      xW.WriteEndElement();

      return bRetval;
    }


  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_CommandBaseTypeWithRunInVEAndAppID {
  
    private string pathField;
    
    private string argumentsField;
    
    private CT_Wait waitField;
    
    private string applicationIdField;
    
    private bool runInVirtualEnvironmentField;
    
    private bool runInVirtualEnvironmentFieldSpecified;

    public string UnknownStuff;

    public string Path {
        get {
        return this.pathField;
      }
      set {
        this.pathField = value;
      }
    }
    
    public string Arguments {
        get {
        return this.argumentsField;
      }
      set {
        this.argumentsField = value;
      }
    }
    
    public CT_Wait Wait {
        get {
        return this.waitField;
      }
      set {
        this.waitField = value;
      }
    }
    
    public string ApplicationId {
        get {
        return this.applicationIdField;
      }
      set {
        this.applicationIdField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RunInVirtualEnvironment {
        get {
        return this.runInVirtualEnvironmentField;
      }
      set {
        this.runInVirtualEnvironmentField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RunInVirtualEnvironmentSpecified {
        get {
        return this.runInVirtualEnvironmentFieldSpecified;
      }
      set {
        this.runInVirtualEnvironmentFieldSpecified = value;
      }
    }
    public bool ReadXml(System.Xml.XmlReader xR) {
      this.RunInVirtualEnvironmentSpecified = false;
      bool bRetval = true;

      try {
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "STARTPROCESS":
                  if (xR.HasAttributes) {
                    try {
                      switch (xR.GetAttribute("RunInVirtualEnvironment").ToUpper()) {
                        case "TRUE":
                        case "1":
                          this.RunInVirtualEnvironment = true;
                          this.RunInVirtualEnvironmentSpecified = true;
                          break;
                        case "FALSE":
                        case "0":
                          this.RunInVirtualEnvironment = false;
                          this.RunInVirtualEnvironmentSpecified = true;
                          break;
                        default:
                          bRetval = false;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading RunInVirtualEnvironment attribute of XScripts element: " + ex.Message, 1001);
                      bRetval = false;
                    }
                  }
                  break;
                case "PATH":
                  try {
                    this.Path = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "ARGUMENTS":
                  try {
                    this.Arguments = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "WAIT":
                  try {
                    this.Wait = new CT_Wait();
                    if(!this.Wait.ReadXml(xR.ReadSubtree())) {
                      bRetval = false;
                    }
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                case "APPLICATIONID":
                  try {
                    this.ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of XScripts element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of XScripts element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_CommandBaseTypeWithRunInVEAndAppID:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading XScripts element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }

  public bool WriteXml(System.Xml.XmlWriter xW, string parent) {
      bool bRetval = true;
      xW.WriteStartElement("appv", parent, null);
      if(this.RunInVirtualEnvironmentSpecified)
        xW.WriteAttributeString("RunInVirtualEnvironment", this.RunInVirtualEnvironment.ToString().ToLower());
      if(this.Path != null)
        xW.WriteElementString("appv", "Path", null, this.Path);
      if(this.Arguments != null)
        xW.WriteElementString("appv", "Arguments", null, this.Arguments);
      if(this.ApplicationId != null)
        xW.WriteElementString("appv", "ApplicationId", null, this.ApplicationId);
      if(Wait != null) {
        if(!this.Wait.WriteXml(xW))
          bRetval = false;
      }
      xW.WriteEndElement();

      return bRetval;
    }


  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_ExtConf_SoftwareClients {
  
    private CT_ExtConf_SoftwareClientsClientConfiguration clientConfigurationField;
    
    private bool enabledField;
    
    private bool enabledFieldSpecified;

    public string UnknownStuff;

    public CT_ExtConf_SoftwareClients() {
      this.enabledFieldSpecified = false;
    }
    
    public CT_ExtConf_SoftwareClientsClientConfiguration ClientConfiguration {
        get {
        return this.clientConfigurationField;
      }
      set {
        this.clientConfigurationField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Enabled {
        get {
        return this.enabledField;
      }
      set {
        this.enabledField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnabledSpecified {
        get {
        return this.enabledFieldSpecified;
      }
      set {
        this.enabledFieldSpecified = value;
      }
    }
    public bool ReadXml(System.Xml.XmlReader xR) {
      bool bRetval = true;

      try {
        this.EnabledSpecified = false;
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "SOFTWARECLIENTS":
                  if (xR.HasAttributes) {
                    try {
                      switch (xR.GetAttribute("Enabled").ToUpper()) {
                        case "FALSE":
                        case "0":
                          this.Enabled = false;
                          this.EnabledSpecified = true;
                          break;
                        case "TRUE":
                        case "1":
                          this.Enabled = true;
                          this.EnabledSpecified = true;
                          break;
                        default:
                          bRetval = true;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Enabled attribute of ExtensionsConfiguration/SoftwareClients element: " + ex.Message, 1002);
                      bRetval = false;
                    }
                  }
                  break;
                case "CLIENTCONFIGURATION":
                  try {
                    this.ClientConfiguration = new CT_ExtConf_SoftwareClientsClientConfiguration();
                    if(!this.ClientConfiguration.ReadXml(xR.ReadSubtree())) {
                      bRetval = false;
                    }
                    break;
                  }
                  catch (System.Exception ex) {
                    RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ExtensionsConfiguration/SoftwareClients element: " + ex.Message, 1001);
                    bRetval = false;
                  }

                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ExtensionsConfiguration/SoftwareClients element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_ExtConf_SoftwareClients:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(12, "AppVManifest Parsing: Exception reading ExtensionsConfiguration/SoftwareClients element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }

    public bool WriteXml(System.Xml.XmlWriter xW) {
      bool bRetval = true;
      xW.WriteStartElement("appv", "SoftwareClients", null);
      if(EnabledSpecified)
        xW.WriteAttributeString("appv", "Enabled", null, Enabled.ToString().ToLower());

      if(ClientConfiguration != null) {
        if(!ClientConfiguration.WriteXml(xW))
          bRetval = false;
      }
      xW.WriteEndElement();

      return bRetval;
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_ExtConf_SoftwareClientsClientConfiguration {
  
    private bool emailEnabledField;
    
    private bool emailEnabledFieldSpecified;

    public string UnknownStuff;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool EmailEnabled {
        get {
        return this.emailEnabledField;
      }
      set {
        this.emailEnabledField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EmailEnabledSpecified {
        get {
        return this.emailEnabledFieldSpecified;
      }
      set {
        this.emailEnabledFieldSpecified = value;
      }
    }

    public bool ReadXml(System.Xml.XmlReader xR) {
      bool bRetval = true;

      try {
        this.EmailEnabledSpecified = false;
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "CLIENTCONFIGURATION":
                  if (xR.HasAttributes) {
                    try {
                      switch (xR.GetAttribute("EmailEnabled").ToUpper()) {
                        case "FALSE":
                        case "0":
                          this.EmailEnabled = false;
                          this.EmailEnabledSpecified = true;
                          break;
                        case "TRUE":
                        case "1":
                          this.EmailEnabled = true;
                          this.EmailEnabledSpecified = true;
                          break;
                        default:
                          bRetval = true;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ExtensionsConfiguration/SoftwareClients/ClientConfiguration element: " + ex.Message, 1001);
                      bRetval = false;
                    }
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ExtensionsConfiguration/SoftwareClients/ClientConfiguration element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_ExtConf_SoftwareClientsClientConfiguration:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ExtensionsConfiguration/SoftwareClients/ClientConfiguration element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }

    public bool WriteXml(System.Xml.XmlWriter xW) {
      bool bRetval=true;

      xW.WriteStartElement("appv", "ClientConfiguration", null);
      if(EmailEnabledSpecified)
        xW.WriteAttributeString("appv", "EmailEnabled",null, EmailEnabled.ToString().ToLower());
      xW.WriteEndElement();
      return bRetval;
    }
  }
   
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
  public class CT_ExtConf_VObjects {
  
    private bool enabledField;
    
    private bool enabledFieldSpecified;

    public string UnknownStuff;

    public CT_ExtConf_VObjects() {
      this.enabledFieldSpecified = false;
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Enabled {
        get {
        return this.enabledField;
      }
      set {
        this.enabledField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnabledSpecified {
        get {
        return this.enabledFieldSpecified;
      }
      set {
        this.enabledFieldSpecified = value;
      }
    }

    public bool ReadXml(System.Xml.XmlReader xR) {
      bool bRetval = true;

      try {
        this.EnabledSpecified = false;
        while(xR.Read()) {
          switch(xR.NodeType) {
            case System.Xml.XmlNodeType.Element: 
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
                case "OBJECTS":
                  if (xR.HasAttributes) {
                    try {
                      switch (xR.GetAttribute("Enabled").ToUpper()) {
                        case "FALSE":
                        case "0":
                          this.Enabled = false;
                          this.EnabledSpecified = true;
                          break;
                        case "TRUE":
                        case "1":
                          this.Enabled = true;
                          this.EnabledSpecified = true;
                          break;
                        default:
                          bRetval = false;
                          break;
                      }
                    }
                    catch (System.Exception ex) {
                      RepackageAppV.RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Enabled attribute of ExtensionsConfiguration/Objects element: " + ex.Message, 1002);
                      bRetval = false;
                    }
                  }
                  break;
                default:
                  this.UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  bRetval = false;
                  RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Unknown sub-element in ExtensionsConfiguration/VObjects element: " + xR.Name, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_ExtConf_VObjects:ReadXml: Unknown element=" + xR.Name);
                  break;
              }
              break;
            case System.Xml.XmlNodeType.Attribute: {
                break;
              }
            case System.Xml.XmlNodeType.Whitespace: {
                break;
              }
            case System.Xml.XmlNodeType.EndElement: {
                break;
              }
            default: 
              bRetval = false;
              break;
          }
        }
      }
      catch (System.Exception ex) {
        RepackageAppV.RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ExtensionsConfiguration/VObjects element: " + ex.Message, 1001);
        bRetval = false;
      }
      return bRetval;
    }
    public bool WriteXml(System.Xml.XmlWriter xW) {
      bool bRetval=true;

      xW.WriteStartElement("appv", "Objects", null);

      if(EnabledSpecified)
        xW.WriteAttributeString("", "Enabled",null, Enabled.ToString().ToLower());
      xW.WriteEndElement();
      return bRetval;
    }
  }
}
