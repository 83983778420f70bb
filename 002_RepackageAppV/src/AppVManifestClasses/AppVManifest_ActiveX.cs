using System;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows;
using RepackageAppV;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace AppVManifestClasses
{
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ActiveX
    {
        private bool _UIEditing_IsEnabled = true;

        public bool UIEditing_IsEnabled
        {
            get
            {
                return _UIEditing_IsEnabled;
            }
            set
            {
                _UIEditing_IsEnabled = value;
            }
        }

        public string GetClassIds
        {
            get
            {
                string s = "";
                if ((this.Registration != null) && (this.Registration.ClassId != null))
                {
                    s = "Registration: " + this.Registration.ClassId;
                }

                if (this.COM != null)
                {
                    if ((this.COM.x86 != null) && (this.COM.x86.Class != null) && (this.COM.x86.Class.ClassId != null))
                    {
                        if (s.Length > 0) s += "\n";
                        s = s + "ComX86: " + this.COM.x86.Class.ClassId;
                    }

                    if ((this.COM.x64 != null) && (this.COM.x64.Class != null) && (this.COM.x64.Class.ClassId != null))
                    {
                        if (s.Length > 0) s += "\n";
                        s = s + "Comx64: " + this.COM.x64.Class.ClassId;
                    }
                }

                s = s.TrimEnd('\n');
                return s;
            }
        }

        public string GetActiveXRegistrationArchitectures
        {
            get
            {
                string s = "";
                if (Registration != null)
                {
                    if (Registration.x86 != null)
                    {
                        s += GetActiveXRegistrationArchitecture("x86: ", Registration.x86);
                    }

                    if (Registration.x64 != null)
                    {
                        s += GetActiveXRegistrationArchitecture("x64: ", Registration.x64);
                    }
                }

                s = s.TrimEnd('\n');
                return s;
            }
        }


        private string GetActiveXRegistrationArchitecture(string fore, CT_ActiveXArchitecture axa)
        {
            string s = fore + "\n";
            try
            {
                if (axa.FileExtensions != null)
                {
                    if (axa.FileExtensions.FileExtension != null)
                    {
                        s += "      FileExtensions:\n";
                        foreach (var fe in axa.FileExtensions.FileExtension)
                        {
                            s = s + "            Name=" + fe.Name + "\n";
                            if (fe.ContentType != null)
                            {
                                s = s + "            ContentType=" + fe.ContentType + "\n";
                            }

                            if (fe.PerceivedType != null)
                            {
                                s = s + "            PerceivedType=" + fe.PerceivedType + "\n";
                            }

                            if (fe.OpenWithList != null)
                            {
                                s += "            OpenWithList:\n";
                                foreach (string s1 in fe.OpenWithList)
                                {
                                    s = s + "                  " + s1 + "\n";
                                }
                            }

                            if (fe.OpenWithProgIds != null)
                            {
                                s += "            OpenWithProgIds:\n";
                                foreach (string s1 in fe.OpenWithProgIds)
                                {
                                    s = s + "                  " + s1 + "\n";
                                }
                            }

                            if (fe.PreviewHandler != null)
                            {
                                if (fe.PreviewHandler.ClassId != null)
                                {
                                    s = s + "            PreviewHandler ClassId=" + fe.PreviewHandler.ClassId + "\n";
                                }
                            }

                            if (fe.ProgId != null)
                            {
                                s = s + "            ProgId=" + fe.ProgId + "\n";
                            }

                            if (fe.ProgIdShellNew != null)
                            {
                                s += "            ProgIdShellNew:\n";
                                if (fe.ProgIdShellNew.ItemName != null)
                                {
                                    s = s + "                  ItemName=" + fe.ProgIdShellNew.ItemName + "\n";
                                }

                                if (fe.ProgIdShellNew.Command != null)
                                {
                                    s = s + "                  Command=" + fe.ProgIdShellNew.Command + "\n";
                                }

                                if (fe.ProgIdShellNew.DataBinary != null)
                                {
                                    s = s + "                  DataBinary=[" + fe.ProgIdShellNew.DataBinary.Length + " bytes long]\n";
                                }

                                if (fe.ProgIdShellNew.DataText != null)
                                {
                                    s = s + "                  DataText=" + fe.ProgIdShellNew.DataText + "\n";
                                }

                                if (fe.ProgIdShellNew.FileName != null)
                                {
                                    s = s + "                  FileName=" + fe.ProgIdShellNew.FileName + "\n";
                                }

                                if (fe.ProgIdShellNew.Handler != null)
                                {
                                    s = s + "                  Handler=" + fe.ProgIdShellNew.Handler + "\n";
                                }

                                if (fe.ProgIdShellNew.IconPath != null)
                                {
                                    s = s + "                  IconPath=" + fe.ProgIdShellNew.IconPath + "\n";
                                }

                                if (fe.ProgIdShellNew.MenuText != null)
                                {
                                    s = s + "                  MenuText=" + fe.ProgIdShellNew.MenuText + "\n";
                                }

                                if (fe.ProgIdShellNew.NullFileSpecified == true)
                                {
                                    s = s + "                  NullFile=" + fe.ProgIdShellNew.NullFile + "\n";
                                }
                            }

                            if (fe.ShellNew != null)
                            {
                                s += "            ShellNew:\n";
                                if (fe.ShellNew.ItemName != null)
                                {
                                    s = s + "                  ItemName=" + fe.ShellNew.ItemName + "\n";
                                }

                                if (fe.ShellNew.Command != null)
                                {
                                    s = s + "                  Command=" + fe.ShellNew.Command + "\n";
                                }

                                if (fe.ShellNew.DataBinary != null)
                                {
                                    s = s + "                  DataBinary=[" + fe.ShellNew.DataBinary.Length + " bytes long]\n";
                                }

                                if (fe.ShellNew.DataText != null)
                                {
                                    s = s + "                  DataText=" + fe.ShellNew.DataText + "\n";
                                }

                                if (fe.ShellNew.FileName != null)
                                {
                                    s = s + "                  FileName=" + fe.ShellNew.FileName + "\n";
                                }

                                if (fe.ShellNew.Handler != null)
                                {
                                    s = s + "                  Handler=" + fe.ShellNew.Handler + "\n";
                                }

                                if (fe.ShellNew.IconPath != null)
                                {
                                    s = s + "                  IconPath=" + fe.ShellNew.IconPath + "\n";
                                }

                                if (fe.ShellNew.MenuText != null)
                                {
                                    s = s + "                  MenuText=" + fe.ShellNew.MenuText + "\n";
                                }

                                if (fe.ShellNew.NullFileSpecified == true)
                                {
                                    s = s + "                  NullFile=" + fe.ShellNew.NullFile + "\n";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception eee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "Analyzer (ActiveX-1) exception: " + eee.Message, 1);
            }

            try
            {
                if (axa.InternetExplorer != null)
                {
                    s += "      InternetExplorer:\n";
                    if (axa.InternetExplorer.ActiveXCompatibility != null)
                    {
                        s += "            ActiveXCompatibility:\n";
                        if (axa.InternetExplorer.ActiveXCompatibility.Class != null)
                        {
                            s += "                  Class:\n";
                            if (axa.InternetExplorer.ActiveXCompatibility.Class.ClassId != null)
                            {
                                s = s + "                      ClassId=" + axa.InternetExplorer.ActiveXCompatibility.Class.ClassId + "\n";
                            }

                            if (axa.InternetExplorer.ActiveXCompatibility.Class.AlternateClassId != null)
                            {
                                s = s + "                      AlternateClassId=" + axa.InternetExplorer.ActiveXCompatibility.Class.AlternateClassId + "\n";
                            }

                            if (axa.InternetExplorer.ActiveXCompatibility.Class.CompatibilityFlagsSpecified == true)
                            {
                                s = s + "                      CompatibilityFlags=" + axa.InternetExplorer.ActiveXCompatibility.Class.CompatibilityFlags + "\n";
                            }
                        }
                    }

                    if (axa.InternetExplorer.LowRightsElevationPolicy != null)
                    {
                        s += "            LowRightsElevationPolicy:\n";
                        if (axa.InternetExplorer.LowRightsElevationPolicy.AppName != null)
                        {
                            s = s + "                  AppName=" + axa.InternetExplorer.LowRightsElevationPolicy.AppName + "\n";
                        }

                        if (axa.InternetExplorer.LowRightsElevationPolicy.AppPath != null)
                        {
                            s = s + "                  AppPath=" + axa.InternetExplorer.LowRightsElevationPolicy.AppPath + "\n";
                        }

                        if (axa.InternetExplorer.LowRightsElevationPolicy.COMCLSID != null)
                        {
                            s = s + "                  COMCLSID=" + axa.InternetExplorer.LowRightsElevationPolicy.COMCLSID + "\n";
                        }

                        if (axa.InternetExplorer.LowRightsElevationPolicy.PolicySpecified == true)
                        {
                            s = s + "                  Policy=" + axa.InternetExplorer.LowRightsElevationPolicy.Policy + "\n";
                        }
                    }
                }
            }
            catch (Exception eee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "Analyzer (ActiveX-2) exception: " + eee.Message, 1);
            }

            try
            {
                if (axa.MimeDatabase != null)
                {
                    s += "      MimeDatabase:\n";
                    if (axa.MimeDatabase.ContentTypes != null)
                    {
                        if (axa.MimeDatabase.ContentTypes.ContentType != null)
                        {
                            foreach (var ct in axa.MimeDatabase.ContentTypes.ContentType)
                            {
                                s += "            ContentType:\n";
                                if (ct.Name != null)
                                {
                                    s = s + "                  Name=" + ct.Name + "\n";
                                }

                                if (ct.ClassId != null)
                                {
                                    s = s + "                  ClassId=" + ct.ClassId + "\n";
                                }

                                if (ct.Extension != null)
                                {
                                    s = s + "                  Extension=" + ct.Extension + "\n";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception eee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "Analyzer (ActiveX-3) exception: " + eee.Message, 1);
            }

            try
            {
                if (axa.PreApprovedSpecified == true)
                {
                    s = s + "      PreApproved=" + axa.PreApproved + "\n";
                }
            }
            catch (Exception eee)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(1, "Analyzer (ActiveX-4) exception: " + eee.Message, 1);
            }
            return s;
        }

        public string GetActiveXCom
        {
            get
            {
                string s = "";
                try
                {

                    if (COM != null)
                    {
                        if (COM.ApplicationId != null)
                        {
                            s = s + "ApplicationId=" + COM.ApplicationId + "\n";
                        }

                        if (COM.x86 != null)
                        {
                            s += Indent4(COM.GetX86ToolTip);
                        }

                        if (COM.x64 != null)
                        {
                            s += Indent4(COM.GetX64ToolTip);
                        }

                        if (COM.ProgIds != null)
                        {
                            s += Indent4(COM.GetProgIdsToolTip);
                        }

                        if (COM.TypeLibraries != null)
                        {
                            s += Indent4(COM.GetTypeLibrariesToolTip);
                        }

                        if (COM.AppIds != null)
                        {
                            s += Indent4(COM.GetAppIdsToolTip);
                        }
                    }
                }
                catch (Exception eee)
                {
                    RepackageAppV.RepackageAppv.DumpToEventlog(1, "Analyzer (ActiveX-5) exception: " + eee.Message, 1);
                }

                s = s.TrimEnd('\n');
                return s;
            }
        }

        private string Indent4(string s)
        {
            return ("    " + s.Replace("\n ", "\n     "));
        }

        private CT_ActiveXRegistration registrationField;

        private CT_Com cOMField;

        private string applicationIdField;

        public string UnknownStuff;

        /// <remarks/>
        public CT_ActiveXRegistration Registration
        {
            get
            {
                return this.registrationField;
            }
            set
            {
                this.registrationField = value;
            }
        }

        /// <remarks/>
        public CT_Com COM
        {
            get
            {
                return this.cOMField;
            }
            set
            {
                this.cOMField = value;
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

        public bool ReadXml(XmlReader xR)
        {
            bool parsedok = true;
            try
            {
                UIEditing_IsEnabled = true;
                while (xR.Read())
                {
                    switch (xR.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                switch (Added_Package.ElementStripAndUpper(xR.Name))
                                {
                                    case "EXTENSION":
                                        break;

                                    case "ACTIVEX":
                                        break;

                                    case "REGISTRATION":
                                        try
                                        {
                                            Registration = new CT_ActiveXRegistration();
                                            if (Registration.ReadXml(xR.ReadSubtree()) == false)
                                                parsedok = false;
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    case "COM":
                                        try
                                        {
                                            COM = new CT_Com();
                                            if (COM.ReadXml(xR.ReadSubtree()) == false)
                                                parsedok = false;
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    case "APPLICATIONID":
                                        try
                                        {
                                            ApplicationId = StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name);
                                        }
                                        catch (Exception eee)
                                        {
                                            RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of ActiveX extension: " + eee.Message, 1001);
                                            parsedok = false;
                                        }
                                        break;

                                    default:
                                        // unknown element
                                        var name = xR.Name;
                                        UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                        parsedok = false;
                                        RepackageAppv.DumpToEventlog(2, "AppVManifest Parsing: Unknown sub-element of ActiveX extension: " + name, 1003);
                                        Added_Package.ManifestDebugToLog(1, "CT_ActiveX:ReadXml: Unknown element=" + name);
                                        break;
                                }
                            }
                            break;
                        case XmlNodeType.Attribute: // these are handled by explicit GetAttribute
                        case XmlNodeType.Whitespace: // ignore
                        case XmlNodeType.EndElement: //ignore
                            break;
                        default:
                            {
                                parsedok = false;
                            }
                            break;
                    }
                }
            }
            catch (Exception eee)
            {
                RepackageAppv.DumpToEventlog(1, "AppVManifest Parsing: Exception reading ActiveX extension: " + eee.Message, 1001);
                parsedok = false;
            }

            return parsedok;
        }

        public bool WriteXml(XmlWriter xW)
        {
            bool result = true;

            xW.WriteStartElement("appv", "ActiveX", null);

            if (Registration != null)
            {
                if (Registration.WriteXml(xW) == false)
                    result = false;
            }

            if (COM != null)
            {
                if (COM.WriteXml(xW, false) == false)
                    result = false;
            }

            if (ApplicationId != null)
            {
                xW.WriteElementString("appv", "ApplicationId", null, ApplicationId);
            }

            xW.WriteEndElement();
            return result;
        }
    }
}
