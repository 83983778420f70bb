#pragma warning disable 1591

using RepackageAppV;

namespace AppVManifestClasses {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_BrowserPluginBrowserExtensionLocationItem {
      private string nameField;

      private string classIdField;

      private string classIdExtensionField;

      private string bandClassIdField;

      private string execField;

      private string scriptField;

      private string buttonTextField;

      private string defaultVisibleField;

      private string iconField;

      private string hotIconField;

      private string toolTipField;

      private string menuTextField;

      private string menuStatusBarField;

      private string menuCustomizeField;

      private bool registerField;
      public string UnknownStuff;

      public System.Windows.Visibility VisibilityHasExec {
        get { if (execField != null && execField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else {
            return System.Windows.Visibility.Collapsed;
          }
        }
      }

      public System.Windows.Visibility VisibilityHasScript {
        get { if (scriptField != null && scriptField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else {
            return System.Windows.Visibility.Collapsed;
          }
        }
      }

      public System.Windows.Visibility VisibilityHasButton {
        get { if (buttonTextField != null && buttonTextField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else {
            return System.Windows.Visibility.Collapsed;
          }
        }
      }

      public System.Windows.Visibility VisibilityHasMenu {
        get { if (menuTextField != null && menuTextField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else {
            return System.Windows.Visibility.Collapsed;
          }
        }
      }

      public System.Windows.Visibility VisibilityHasToolTip {
        get { if (toolTipField != null && toolTipField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else if (buttonTextField != null && buttonTextField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else if (menuTextField != null && menuTextField.Length > 0) {
            return System.Windows.Visibility.Visible;
          } else {
            return System.Windows.Visibility.Collapsed;
          }
        }
      }

      public System.Windows.Media.ImageSource IconSource {
        get { try { if (iconField != null && iconField.Length > 0) {
              return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder + @"\Root\VFS\" + iconField.Replace("[{", "").Replace("}]", "").Replace("\"", ""));
            }
          }
          catch (System.Exception ex) { RepackageAppv.DumpToEventlog(1, "Analyzer (BrowserPlugin-1) exception: " + ex.Message, 1); }
          return null;
        }
      }

      public System.Windows.Media.ImageSource HotIconSource
      {
        get
        {
          try {
            if (hotIconField != null && hotIconField.Length > 0) {
              return ManifestStatics.GetIconFromSource(RememberingIngredientTempFolder.IngredientTempFolder + @"\Root\VFS\" + hotIconField.Replace("[{", "").Replace("}]", "").Replace("\"", ""));
            }
          }
          catch (System.Exception ex) { RepackageAppv.DumpToEventlog(1, "Analyzer (BrowserPlugin-2) exception: " + ex.Message, 1); }
          return null;
        }
      }

      public CT_BrowserPluginBrowserExtensionLocationItem() {
        registerField = true;
      }
      
      public string Name {
        get {
          return this.nameField;
        }
        set {
          this.nameField = value;
        }
      }
      
      public string ClassId {
        get {
          return this.classIdField;
        }
        set {
          this.classIdField = value;
        }
      }
      
      public string ClassIdExtension {
        get {
          return this.classIdExtensionField;
        }
        set {
          this.classIdExtensionField = value;
        }
      }
      
      public string BandClassId {
        get {
          return this.bandClassIdField;
        }
        set {
          this.bandClassIdField = value;
        }
      }
      
      public string Exec {
        get {
          return this.execField;
        }
        set {
          this.execField = value;
        }
      }
      
      public string Script {
        get {
          return this.scriptField;
        }
        set {
          this.scriptField = value;
        }
      }
      
      public string ButtonText {
        get {
          return this.buttonTextField;
        }
        set {
          this.buttonTextField = value;
        }
      }

      public string DefaultVisible
      {
        get
        {
          return this.defaultVisibleField;
        }
        set
        {
          this.defaultVisibleField = value;
        }
      }

      public string Icon {
        get {
          return this.iconField;
        }
        set {
          this.iconField = value;
        }
      }
      
      public string HotIcon {
        get {
          return this.hotIconField;
        }
        set {
          this.hotIconField = value;
        }
      }
      
      public string ToolTip {
        get {
          return this.toolTipField;
        }
        set {
          this.toolTipField = value;
        }
      }
      
      public string MenuText {
        get {
          return this.menuTextField;
        }
        set {
          this.menuTextField = value;
        }
      }
      
      public string MenuStatusBar {
        get {
          return this.menuStatusBarField;
        }
        set {
          this.menuStatusBarField = value;
        }
      }
      
      public string MenuCustomize {
        get {
          return this.menuCustomizeField;
        }
        set {
          this.menuCustomizeField = value;
        }
      }
      
      [System.Xml.Serialization.XmlAttributeAttribute()]
      [System.ComponentModel.DefaultValueAttribute(true)]
      public bool Register {
        get {
          return this.registerField;
        }
        set {
          this.registerField = value;
        }
      }

      public bool ReadXml(System.Xml.XmlReader xR) {
        bool retVal = true;
        try {
          while (xR.Read()) {
            switch (xR.NodeType) {
            case System.Xml.XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
              case "X86":
              case "X64":
                if (xR.HasAttributes) {
                  try {
                    switch (xR.GetAttribute("Register").ToUpper()) {
                    case "TRUE":
                    case "1":
                      Register = true;
                      break;
                    case "FALSE":
                    case "0":
                      Register = false;
                      break;
                    default:
                      break;
                    }
                  }
                  catch (System.Exception ex)
                  { 
                    RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Register Attribute of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001);
                    retVal = false;
                  }
                }
                break;

              case "NAME":
                try {
                  Name = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                } catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "CLASSID":
                try {
                  ClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "CLASSIDEXTENSION":
                try {
                  ClassIdExtension = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "BANDCLASSID":
                try {
                  BandClassId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "EXEC":
                try {
                  Exec = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "SCRIPT":
                try {
                  Script = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "BUTTONTEXT":
                try {
                  ButtonText = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "DEFAULTVISIBLE":
                try {
                  DefaultVisible = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "ICON":
                try {
                  Icon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "HOTICON":
                try {
                  HotIcon = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "TOOLTIP":
                try {
                  ToolTip = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "MENUTEXT":
                try {
                  MenuText = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch { retVal = true; }  // Testing showed that the test exe had empty MenuText rather than missing MenuText, so this exception wasn't really worth the effort.
                break;

              case "MENUSTATUSBAR":
                try {
                  MenuStatusBar = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              case "MENUCUSTOMIZE":
                try {
                  MenuCustomize = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;

              default:
                  string unk = xR.Name;
                  UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                  retVal = false;
                  RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + unk, 1003);
                  Added_Package.ManifestDebugToLog(1, "CT_BrowserPluginBrowserExtensionLocationItem:ReadXml: Unknown element=" + unk);
                  break;
              }
              break;

            case System.Xml.XmlNodeType.Attribute:
                break;

            case System.Xml.XmlNodeType.Whitespace:
                break;

            case System.Xml.XmlNodeType.EndElement:
              break;

            default:
              retVal = false;
              break;
            }
        }  }
        catch (System.Exception ex)
        {
          RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExtension/Location/XItem extension: " + ex.Message, 1001);
          retVal = false;
        }
        return retVal;
      }

      public bool WriteXml(System.Xml.XmlWriter xW, string parent) {
        bool retVal = true;
        xW.WriteStartElement("appv", parent, null);
          xW.WriteAttributeString("Register", Register.ToString().ToLower());
          if (Name != null) { xW.WriteElementString("appv", "Name", null, Name); }
          if (ClassId != null) { xW.WriteElementString("appv", "ClassId", null, ClassId); }
          if (ClassIdExtension != null) { xW.WriteElementString("appv", "ClassIdExtension", null, ClassIdExtension); }
          if (BandClassId != null) { xW.WriteElementString("appv", "BandClassId", null, BandClassId); }
          if (Exec != null) { xW.WriteElementString("appv", "Exec", null, Exec); }
          if (Script != null) { xW.WriteElementString("appv", "Script", null, Script); }
          if (ButtonText != null) { xW.WriteElementString("appv", "ButtonText", null, ButtonText); }
          if (DefaultVisible != null) { xW.WriteElementString("appv", "DefaultVisible", null, DefaultVisible); }
          if (Icon != null) { xW.WriteElementString("appv", "Icon", null, Icon); }
          if (HotIcon != null) { xW.WriteElementString("appv", "HotIcon", null, HotIcon); }
          if (ToolTip != null) { xW.WriteElementString("appv", "ToolTip", null, ToolTip); }
          if (MenuText != null) { xW.WriteElementString("appv", "MenuText", null, MenuText); }
          if (MenuStatusBar != null) { xW.WriteElementString("appv", "MenuStatusBar", null, MenuStatusBar); }
          if (MenuCustomize != null) { xW.WriteElementString("appv", "MenuCustomize", null, MenuCustomize); }
        xW.WriteEndElement();

        return retVal;
      }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_BrowserPluginExplorerBarLocationItem {
      
      private byte[] barSizeField;
      
      private bool registerField;
      public string UnknownStuff;

      public string BarSizeAsHexString {
        get { string retVal = "";
          if (barSizeField != null) {
            foreach (byte b in barSizeField) {
              retVal += b.ToString("X2") + " ";
            }
          }
          return retVal;
        }
        set { bool problem = false;
          if (value != null && value.Length > 0) {
            System.Collections.Generic.List<byte> l = new System.Collections.Generic.List<byte>();
            string[] bs = value.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach(string b in bs) {
              try { byte bb = System.Convert.ToByte(b, 16);
                    l.Add(bb);
              }
              catch (System.Exception ex) { RepackageAppv.DumpToEventlog(1, "Analyzer (BrowserPlugin-3) exception: " + ex.Message, 1);  problem = true; break; }
            }
            barSizeField = l.ToArray();
          } else {
            problem = true;
          }
          if (problem) { barSizeField = null; }
        }
      }

      public CT_BrowserPluginExplorerBarLocationItem() {
        registerField = true;
      }

      [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary")]
      public byte[] BarSize {
        get {
          return this.barSizeField;
        }
        set {
          this.barSizeField = value;
        }
      }
      
      [System.Xml.Serialization.XmlAttributeAttribute()]
      [System.ComponentModel.DefaultValueAttribute(true)]
      public bool Register {
        get {
          return this.registerField;
        }
        set {
          this.registerField = value;
        }
      }

      public bool ReadXml(System.Xml.XmlReader xR) {
        bool retVal = true;
        try {
          while(xR.Read()) {
            switch (xR.NodeType) {
            case System.Xml.XmlNodeType.Element:
              switch (Added_Package.ElementStripAndUpper(xR.Name)) {
              case "X86":
              case "X64":
                if (xR.HasAttributes) {
                  try {
                    switch (xR.GetAttribute("Register").ToUpper()) {
                    case "TRUE":
                    case "1":
                      Register = true;
                      break;
                    case "FALSE":
                    case "0":
                      Register = false;
                      break;
                    default:
                      break;
                    }
                  }
                  catch (System.Exception ex)
                  { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading Register attribute of BrowserPlugin/Registration/BrowserExplorerBar/Location/XItem extension: " + ex.Message, 1002);
                    retVal = false;
                  }
                }
                break;


              case "BARSIZE":
                try {
                  string hexValInBinHex = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                  BarSize = new byte[hexValInBinHex.Length/2];
                  int i = 0;
                  for(int j=0; j<hexValInBinHex.Length; j+=2) {
                    BarSize[i++] = System.Convert.ToByte(hexValInBinHex.Substring(j, 2), 16);
                  }
                }
                catch (System.Exception ex) { RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of BrowserPlugin/Registration/BrowserExplorerBar/Location/XItem extension: " + ex.Message, 1001); retVal = false; }
                break;


              default:
                string unk = xR.Name;
                UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                retVal = false;
                RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of BrowserPlugin/Registration/BrowserExplorerBar/Location/XItem extension: " + unk, 1003);
                Added_Package.ManifestDebugToLog(1, "CT_BrowserPluginExplorerBarLocationItem:ReadXml: Unknown element=" + unk);
                break;
              }
              break;

            case System.Xml.XmlNodeType.Attribute:
                break;

            case System.Xml.XmlNodeType.Whitespace:
                break;

            case System.Xml.XmlNodeType.EndElement:
              break;

            default:
              retVal = false;
              break;
            }
        }  }
        catch (System.Exception ex)
        { RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading BrowserPlugin/Registration/BrowserExplorerBar/Location/XItem extension: " + ex.Message, 1001);
          retVal = false;
        }
        return retVal;
      }

      public bool WriteXml(System.Xml.XmlWriter xW, string parent) {
        bool retVal = true;
        xW.WriteStartElement("appv", parent, null);
          xW.WriteAttributeString("Register", Register.ToString().ToLower());
          if (BarSize != null) {
            string hex = "";
            foreach (byte b in BarSize) {
              hex += b.ToString("x2");  // Whilst the strings The Help gives are uppercase hex no letters, Windows seems to accept lowercase and lowercase with letters (but not no letters).  So just go with two-digit lowercase ToString.
            }
            xW.WriteElementString("appv", "BarSize", null, hex);
          }
        xW.WriteEndElement();
        return retVal;
      }
    }
}

#pragma warning restore 1591
