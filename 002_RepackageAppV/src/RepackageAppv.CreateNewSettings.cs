/*
 * Writes sections of a package configuration XML document from an in-memory manifest
 * (Added_Package) through a caller-supplied XmlWriter. Each section method opens its element one
 * depth below the level it is given, writes child elements only for values that are non-null or
 * marked Specified, and closes the element, so the writer ends at the depth it started.
 * XmlWriteWhiteSpace is called with the element's depth before each start tag and each end tag
 * that has children, and NLTabs lays out the multi-line XML samples written as comments. Sections
 * with no manifest data, and the script and registry sections, get a commented sample for the user
 * to edit. The Applications, ApplicationCapabilities and AppPaths writers log exceptions raised
 * while walking the manifest to the event log instead of letting them propagate.
 */
using AppVManifestClasses;
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Windows;
using System.Xml.Linq;
using System.Net.Configuration;
using System.Xml.Schema;
using System.Security.Cryptography;
namespace RepackageAppV
{
    public partial class RepackageAppv
    {
        /// <summary>
        /// Writes one software client as an element named by parent, at exactly the given level,
        /// with children one level deeper and nested groups two and three levels deeper. Children
        /// go out in a fixed order: Name, LocalizedDescription, Description, DefaultIcon, then
        /// InstallationInformation, and a null member is simply left out. The caller picks the
        /// element name, so the same method can serve several client kinds that share
        /// CT_SoftwareClient.
        /// </summary>
        public void WriteConfig_SoftwareClients_Generic(XmlWriter xW, CT_SoftwareClient item, string parent, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level);
            xW.WriteStartElement(parent);
            // The attribute has to be written right after WriteStartElement and before any
            // whitespace or child, because XmlWriter raises an error for attributes once element
            // content has started. The value is lowercased, so a value whose ToString gives True
            // is written as true.
            if (item.MakeDefaultSpecified)
            {
               xW.WriteAttributeString("MakeDefault", item.MakeDefault.ToString().ToLower());
            }
            if (item.Name != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("Name", null, item.Name);
            }
            if (item.LocalizedDescription != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("LocalizedDescription", null, item.LocalizedDescription);
            }
            if (item.Description != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("Description", null, item.Description);
            }
            if (item.DefaultIcon != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("DefaultIcon", null, item.DefaultIcon);
            }
            // InstallationInformation is a three-level group: RegistrationCommands and OEMSettings
            // are wrappers at level + 2, and their leaves sit at level + 3.
            if (item.InstallationInformation != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteStartElement("InstallationInformation");
                // RegistrationCommands is written once the object exists, even if Reinstall,
                // HideIcons and ShowIcons are all null; in that case the element holds only
                // whitespace.
                if (item.InstallationInformation.RegistrationCommands != null)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteStartElement("RegistrationCommands");
                    if (item.InstallationInformation.RegistrationCommands.Reinstall != null)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteElementString("Reinstall", null, item.InstallationInformation.RegistrationCommands.Reinstall);
                    }
                    if (item.InstallationInformation.RegistrationCommands.HideIcons != null)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteElementString("HideIcons", null, item.InstallationInformation.RegistrationCommands.HideIcons);
                    }
                    if (item.InstallationInformation.RegistrationCommands.ShowIcons != null)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteElementString("ShowIcons", null, item.InstallationInformation.RegistrationCommands.ShowIcons);
                    }
                    // Whitespace goes at the wrapper's own depth, level + 2, before its end tag,
                    // so the closing tag lines up with the opening tag and not with the children.
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteEndElement();
                }
                // IconsVisible depends on its Specified flag, not on a null check, and is written
                // with ToString as it is, not lowercased.
                if (item.InstallationInformation.IconsVisibleSpecified)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteElementString("IconsVisible", null, item.InstallationInformation.IconsVisible.ToString());
                }
                if (item.InstallationInformation.OEMSettings != null)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteStartElement("OEMSettings");
                    // OEMSettings children also depend on their Specified flags, so an OEMSettings
                    // with neither flag set comes out as an element with no children.
                    if (item.InstallationInformation.OEMSettings.ShowIconsSpecified)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteElementString("ShowIcons", null, item.InstallationInformation.OEMSettings.ShowIcons.ToString());
                    }
                    if (item.InstallationInformation.OEMSettings.DefaultClientSpecified)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteElementString("DefaultClient", null, item.InstallationInformation.OEMSettings.DefaultClient.ToString());
                    }
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteEndElement();
                }
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteEndElement();
            }
            // Closing whitespace uses the same level as the opening call, which keeps the start
            // and end tags of the client element aligned.
            XmlWriteWhiteSpace(xW, true, level);
            xW.WriteEndElement();
        }

        /// <summary>
        /// Writes the user registry section as a Registry element with Enabled="true" and nothing
        /// inside it except two explanatory comments, one of them a multi-line sample of Include
        /// and Delete keys under the current-user SID token. MemoryManifest is accepted but nothing
        /// is read from it.
        /// </summary>
        private void WriteConfig_Registry_HKCU(Added_Package MemoryManifest, XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("Registry");
            xW.WriteAttributeString("Enabled", "true");

            XmlWriteWhiteSpace(xW, true, level + 2);
            // The text passed to WriteComment must not contain a double hyphen or end with a
            // hyphen, or XmlWriter throws an ArgumentException, so any edit to these notes or
            // samples has to keep to that rule.
            xW.WriteComment("NOTE: Registry does not use the <Extensions> element, any items here are overlayed on the virtual registry."); 
            XmlWriteWhiteSpace(xW, true, level + 2);
            // The sample is one concatenated string. Each NLTabs call begins a new line of the
            // sample at the given depth, so Include and Delete sit at level + 3, Key at level + 4
            // and Value at level + 5. The doubled NLTabs(level + 3) leaves a blank line between
            // the two blocks.
            xW.WriteComment("Sample Registry(User) - NOTE: Only User hive keys allows here." +
                NLTabs(level + 3) + "<Include>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\USER\\[{AppVCurrentUserSID}]\\Software\\Foo\">" +
                NLTabs(level + 5) + "<Value Type=\"REG_SZ\" Name=\"Bar\" Data=\"NewValue\"/>" +
                NLTabs(level + 4) + "</Key>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\USER\\[{AppVCurrentUserSID}]\\Software\\EmptyKey\"/>" +
                NLTabs(level + 3) + "</Include>" +
                NLTabs(level + 3) + NLTabs(level + 3) +
                 "<Delete>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\USER\\[{AppVCurrentUserSID}]\\Software\\Foo\\BarDelete\"/>" +
                NLTabs(level + 3) + "</Delete>" +
                NLTabs(level + 2) + "End_Of_Commented Sample. "); 


            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();
        }
        /// <summary>
        /// Machine counterpart of the user registry writer, with MACHINE hive paths in the sample.
        /// Unlike the user version it writes no Enabled attribute on Registry.
        /// </summary>
        private void WriteConfig_Registry_HKLM(Added_Package MemoryManifest, XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("Registry");

            XmlWriteWhiteSpace(xW, true, level + 2);
            xW.WriteComment("NOTE: Registry does not use the <Extensions> element, any items here are overlayed on the virtual registry."); 
            XmlWriteWhiteSpace(xW, true, level + 2);
            // The sample follows the same layout as the user sample, Include at level + 3 and Key
            // at level + 4, so the two sections read alike in the output file.
            xW.WriteComment("Sample Registry(Machine) - NOTE: Only Machine hive keys allows here." +
                NLTabs(level + 3) + "<Include>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\MACHINE\\Software\\Foo\">" +
                NLTabs(level + 5) + "<Value Type=\"REG_SZ\" Name=\"Bar\" Data=\"NewValue\"/>" +
                NLTabs(level + 4) + "</Key>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\MACHINE\\Software\\EmptyKey\"/>" +
                NLTabs(level + 3) + "</Include>" +
                NLTabs(level + 3) + NLTabs(level + 3) +
                "<Delete>" +
                NLTabs(level + 4) + "<Key Path=\"\\REGISTRY\\MACHINE\\Software\\Foo\\BarDelete\"/>" +
                NLTabs(level + 3) + "</Delete>" +
                NLTabs(level + 2) + "End_Of_Commented Sample. "); 

            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();
        }
        /// <summary>
        /// Writes an Applications element with one Application child for each entry in
        /// MemoryManifest.Applications.Application. Each child carries the manifest Id and
        /// Enabled="true". The walk sits inside a try block, so if the collection is missing the
        /// failure is logged and Applications is still followed by its end tag.
        /// </summary>
        private void WriteConfig_Applications(Added_Package MemoryManifest, XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("Applications");
            try
            {
                // For example, two manifest applications with Ids A and B give two Application
                // elements, each with Enabled="true", at level + 2 under Applications at level +
                // 1.
                foreach (CT_Application item in MemoryManifest.Applications.Application)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteStartElement("Application");
                    xW.WriteAttributeString("Id", item.Id);
                    xW.WriteAttributeString("Enabled", "true");

                    // VisualElements is written only when the manifest has it. Name is then
                    // optional, but Icon and Description are always present.
                    if (item.VisualElements!=null)
                    {
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteStartElement("VisualElements");
                        if (item.VisualElements.Name != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteElementString("Name", null, item.VisualElements.Name);
                        }
                        if (item.VisualElements.Icon != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteElementString("Icon", null, item.VisualElements.Icon);
                        }
                        else
                        {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteStartElement("Icon");
                            xW.WriteEndElement();
                        }
                        if (item.VisualElements.Description != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteElementString("Description", null, item.VisualElements.Description);
                        }
                        else
                        {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteStartElement("Description");
                            xW.WriteEndElement();
                        }
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteEndElement();
                    }
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteEndElement();
                }
            }
            catch (Exception EX)
            {
                // Only the message text is logged. Nothing is rethrown, so the caller goes on to
                // write the rest of the document.
                DumpToEventlog(LogID.Normal, "Config/Application write exception: " + EX.Message, LogID.Normal);
            }
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();
        }
        /// <summary>
        /// Writes no element. It puts out a heading comment and one large commented UserScripts
        /// sample covering StartProcess, ExitProcess, StartVirtualEnvironment,
        /// TerminateVirtualEnvironment, PublishPackage and UnpublishPackage, all at the caller's
        /// level + 1.
        /// </summary>
        private void WriteConfig_UserScripts(XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteComment("User Scripts Example - customize and uncomment to use user scripts");
            XmlWriteWhiteSpace(xW, true, level + 1);
            // Script blocks sit at level + 3 and their Path, Arguments, Wait and ApplicationId
            // children at level + 4. The trailing NLTabs(level + 1) inside the text places the
            // comment's closing marker back at the section's own depth.
            xW.WriteComment("Sample Scripts(User)" +
                NLTabs(level + 2) + "<UserScripts>" +
                NLTabs(level + 3) + "<StartProcess RunInVirtualEnvironment=\"true\" >" +
                NLTabs(level + 4) + "<Path>VFS\\ProgramFilesX86\\App\\dosomething.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"true\" />" +
                NLTabs(level + 4) + "<ApplicationId>[{AppVPackageRoot}]\\Contoso\\ContosoApp.EXE</ApplicationId>" +
                NLTabs(level + 3) + "</StartProcess>" +
                NLTabs(level + 3) + "<ExitProcess>" +
                NLTabs(level + 4) + "<Path>VFS\\ProgramFilesX86\\App\\UnDoSomething.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"false\" />" +
                NLTabs(level + 4) + "<ApplicationId>[{AppVPackageRoot}]\\Contoso\\ContosoApp.EXE</ApplicationId>" +
                NLTabs(level + 3) + "</ExitProcess>" +
                NLTabs(level + 3) + "<StartVirtualEnvironment  RunInVirtualEnvironment=\"true\" >" +
                NLTabs(level + 4) + "<Path>[{AppVPackageRoot}]\\VFS\\ProgramFilesX86\\App\\DoSomething.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"true\" />" +
                NLTabs(level + 3) + "</StartVirtualEnvironment >" +
                NLTabs(level + 3) + "<TerminateVirtualEnvironment>" +
                NLTabs(level + 4) + "<Path>[{AppVPackageRoot}]\\VFS\\ProgramFilesX86\\App\\UnDoSomething.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"false\" />" +
                NLTabs(level + 3) + "</TerminateVirtualEnvironment>" +
                NLTabs(level + 3) + "<PublishPackage>" +
                NLTabs(level + 4) + "<Path>\\\\server\\share\\foobar.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"true\" Timeout=\"30\" />" +
                NLTabs(level + 3) + "</PublishPackage>" +
                NLTabs(level + 3) + "<UnpublishPackage>" +
                NLTabs(level + 4) + "<Path>\\\\server\\share\\barfoo.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"false\" Timeout=\"30\" />" +
                NLTabs(level + 3) + "</UnpublishPackage>" +
                NLTabs(level + 2) + "</UserScripts>" +
                NLTabs(level + 2) + "End_Of_Commented Sample. " +
                NLTabs(level + 1)); 
            // The final whitespace call leaves the writer at level + 1 for whatever element the
            // caller writes next, because this method opens nothing of its own.
            XmlWriteWhiteSpace(xW, true, level + 1);
        }
        /// <summary>
        /// Machine-wide counterpart of WriteConfig_UserScripts. It writes only comments: a heading
        /// and a MachineScripts sample with PublishPackage, UnpublishPackage, AddPackage and
        /// RemovePackage blocks, each with Path, Arguments and a Wait that has a timeout.
        /// </summary>
        private void WriteConfig_MachineScripts(XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteComment("Machine Scripts Example - customize and uncomment to use user scripts");
            XmlWriteWhiteSpace(xW, true, level + 1);
            // Layout matches the user sample: MachineScripts at level + 2, each script block at
            // level + 3, its children at level + 4, and a closing NLTabs(level + 1) so the comment
            // end lines up with the section.
            xW.WriteComment("Sample Scripts(Machine/Global)" +
                NLTabs(level + 2) + "<MachineScripts>" +
                NLTabs(level + 3) + "<PublishPackage>" +
                NLTabs(level + 4) + "<Path>\\\\server\\share\\foobar.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"true\" Timeout=\"30\" />" +
                NLTabs(level + 3) + "</PublishPackage>" +
                NLTabs(level + 3) + "<UnpublishPackage>" +
                NLTabs(level + 4) + "<Path>\\\\server\\share\\barfoo.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-WithArgs</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"false\" Timeout=\"30\" />" +
                NLTabs(level + 3) + "</UnpublishPackage>" +
                NLTabs(level + 3) + "<AddPackage>" +
                NLTabs(level + 4) + "<Path>[{PackageRoot}]\\VFS\\ProgramFilesX86\\App\\InstallDriver.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-DriverName Printer-Visibility Northamerica</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"true\" Timeout=\"30\" />" +
                NLTabs(level + 3) + "</AddPackage>" +
                NLTabs(level + 3) + "<RemovePackage>" +
                NLTabs(level + 4) + "<Path>[{PackageRoot}]\\VFS\\ProgramFilesX86\\App\\InstallDriver.exe</Path>" +
                NLTabs(level + 4) + "<Arguments>-Uninstall</Arguments>" +
                NLTabs(level + 4) + "<Wait RollbackOnError=\"false\" Timeout=\"60\" />" +
                NLTabs(level + 3) + "</RemovePackage>" +
                NLTabs(level + 2) + "</MachineScripts>" +
                NLTabs(level + 2) + "End_Of_Commented Sample. " +
                NLTabs(level + 1)); 
            // As in the user version, this trailing whitespace only sets the depth for the next
            // sibling the caller writes.
            XmlWriteWhiteSpace(xW, true, level + 1);
        }
        /// <summary>
        /// Writes an ApplicationCapabilities element with Enabled="true". It holds one Extension
        /// for each manifest extension in the ApplicationCapabilities category whose
        /// UIEditing_IsEnabled flag is set. If no extension qualifies, a commented sample takes the
        /// place of the Extensions wrapper.
        /// </summary>
        private void WriteConfig_ApplicationCapabilities(Added_Package MemoryManifest, XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("ApplicationCapabilities");
            xW.WriteAttributeString("Enabled", "true");

            // HasContent records whether the Extensions wrapper has been opened. It is set on the
            // first matching extension, so Extensions is written at most once and never written
            // empty. After the loop it decides between closing the wrapper and writing the sample.
            bool HasContent = false;
            try
            {
                foreach (CT_Extension item in MemoryManifest.Extensions.ExtensionList)
                {
                    // The category test comes first. Because && short-circuits, the cast of Item
                    // to CT_ApplicationCapabilities runs only for extensions of that category, and
                    // extensions of other categories never reach the cast.
                    if ((item.Category == ST_ExtensionCategory.AppVApplicationCapabilities) && (((CT_ApplicationCapabilities)item.Item).UIEditing_IsEnabled))
                    {
                        // Lazy opening. For example, with three extensions where only the second
                        // matches, Extensions is opened just before that second one and its
                        // Extension is the only child.
                        if (HasContent == false)
                        {
                            HasContent = true;
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            xW.WriteStartElement("Extensions");
                        }

                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteStartElement("Extension");
                        // The category is written as a fixed string and not taken from the enum,
                        // so the attribute text does not depend on how the enum value prints.
                        xW.WriteAttributeString("Category", "AppV.ApplicationCapabilities");
                        if (item.Item!=null)
                        {
                            CT_ApplicationCapabilities cap = item.Item as CT_ApplicationCapabilities;
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteStartElement("ApplicationCapabilities");
                            // Reference and CapabilityGroup are both optional. A Reference is
                            // written with whichever of Name and Path exist, so it can end up as a
                            // wrapper with no children.
                            if (cap.ApplicationId!=null)
                            {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("ApplicationId", null, cap.ApplicationId);
                            }
                            if (cap.Reference != null)
                            {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteStartElement("Reference");
                                if (cap.Reference.Name != null)
                                {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("Name", null, cap.Reference.Name);
                                }
                                if (cap.Reference.Path != null)
                                {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("Path", null, cap.Reference.Path);
                                }
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteEndElement();
                            }
                            if (cap.CapabilityGroup!=null)
                            {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteStartElement("CapabilityGroup");
                                // Capabilities and CapabilitiesWow64 go through the same helper
                                // with different element names. They are passed level + 6 because
                                // the helper writes its own element at the level it is given and
                                // its children one deeper.
                                if (cap.CapabilityGroup.Capabilities != null)
                                {
                                    WriteConfig_CapabilitiesGroup(xW, cap.CapabilityGroup.Capabilities, "Capabilities", level + 6);
                                }
                                if (cap.CapabilityGroup.CapabilitiesWow64 != null)
                                {
                                    WriteConfig_CapabilitiesGroup(xW, cap.CapabilityGroup.CapabilitiesWow64, "CapabilitiesWow64", level + 6);
                                }
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteEndElement();
                            }
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteEndElement();
                        }
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteEndElement();


                    }
                }
            }
            catch (Exception EX)
            {
                // Same logging pattern as the Applications writer: the message goes to the event
                // log and the method continues, so HasContent still decides below how the section
                // is finished.
                DumpToEventlog(LogID.Normal, "Config/ApplicationCapabilities write exception: " + EX.Message, LogID.Normal);
            }
            // The end tag here closes Extensions and is written only when Extensions was actually
            // opened. Writing it on the other path would close ApplicationCapabilities early and
            // leave the end tag at the bottom without an element to close.
            if (HasContent == true)
            {

                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteEndElement();

            }
            else
            {
                // With no enabled capability extensions the section is kept as Enabled="true" with
                // just this commented template inside, indented to match where real Extensions
                // content would sit.
                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteComment("Sample ApplicationCapabilities Registration" +
                    NLTabs(level + 3) + "<Extensions>" +
                    NLTabs(level + 4) + "<Extension Category=\"AppV.ApplicationCapabilities\">" +
                    NLTabs(level + 5) + "<ApplicationCapabilities>" +
                    NLTabs(level + 6) + "<Reference>" +
                    NLTabs(level + 7) + "<Name>AppName</Name>" +
                    NLTabs(level + 7) + "<Path>SOFTWARE\\Vendor]\\App\\Capabilities</Path>" +
                    NLTabs(level + 6) + "</ Reference>" +
                    NLTabs(level + 6) + "<CapabilityGroup>" +
                    NLTabs(level + 7) + "<Capabilities>" +
                    NLTabs(level + 8) + "<Name>AppName</Name>" +
                    NLTabs(level + 8) + "<Description>Description</Description>" +
                    NLTabs(level + 7) + "</Capabilities>" +
                    NLTabs(level + 6) + "</CapabilityGroup>" +
                    NLTabs(level + 5) + "</ApplicationCapabilities>" +
                    NLTabs(level + 4) + "</Extension>" +
                    NLTabs(level + 3) + "</Extensions>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. " ); 
            }

            // Closes ApplicationCapabilities at level + 1, the depth it was opened at, whichever
            // branch ran above.
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();
        }
        /// <summary>
        /// Writes one capabilities group as an element named by parent, at the given level, with
        /// children at level + 1 and list entries at level + 2. Name and Description are written by
        /// their own WriteXml methods, which receive the element name. File and MIME associations
        /// also serialise themselves, while URL associations are written inline.
        /// </summary>
        public void WriteConfig_CapabilitiesGroup(XmlWriter xW, CT_ApplicationCapabilitiesCapabilities caps, string parent, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level);
            xW.WriteStartElement(parent);
            if (caps.Name != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                caps.Name.WriteXml(xW, "", "Name");
            }
            if (caps.Description != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                caps.Description.WriteXml(xW, "", "Description");
            }
            // Hidden depends on its Specified flag and is written with ToString as it is.
            if (caps.HiddenSpecified)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("Hidden", null, caps.Hidden.ToString());
            }
            if (caps.EMailSoftwareClient != null)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteElementString("EMailSoftwareClient", null, caps.EMailSoftwareClient);
            }
            // Each association list is written only when it is non-null and has at least one
            // entry, so a zero-length array produces no empty list element.
            if (caps.FileAssociationList != null && caps.FileAssociationList.Length > 0)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteStartElement("FileAssociationList");
                // Each file association gets only its indentation here. The element itself, with
                // its name and content, comes from the entry's WriteXml.
                foreach (CT_ApplicationCapabilitiesFileAssociation X in caps.FileAssociationList)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    X.WriteXml(xW, "");
                }
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteEndElement();
            }
            if (caps.MIMEAssociationList != null && caps.MIMEAssociationList.Length > 0)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteStartElement("MIMEAssociationList");
                foreach (ST_ApplicationCapabilitiesMIMEAssociation X in caps.MIMEAssociationList)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    X.WriteXml(xW, "");
                }
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteEndElement();
            }
            if (caps.URLAssociationList != null && caps.URLAssociationList.Length > 0)
            {
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteStartElement("URLAssociationList");
                // URL associations are attribute-only elements. Scheme and ProgID are each written
                // only when non-null, so an entry with both null becomes a bare URLAssociation
                // element.
                foreach (ST_ApplicationCapabilitiesUrlAssociation X in caps.URLAssociationList)
                {
                    XmlWriteWhiteSpace(xW, true, level + 2);
                    xW.WriteStartElement("URLAssociation");
                    if (X.Scheme!=null)
                    {
                       xW.WriteAttributeString("Scheme",X.Scheme);
                    }
                    if (X.ProgID!=null)
                    {
                        xW.WriteAttributeString("ProgID", X.ProgID);
                    }
                    // No whitespace is written before this end tag, so the element has no content
                    // and XmlWriter emits it self-closing on one line.
                    xW.WriteEndElement();
                }
                XmlWriteWhiteSpace(xW, true, level + 1);
                xW.WriteEndElement();
            }
            // Closes the group element at its own level, matching the whitespace call made before
            // the start tag.
            XmlWriteWhiteSpace(xW, true, level);
            xW.WriteEndElement();
        }
        /// <summary>
        /// Writes an AppPaths element with Enabled="true". It holds one Extension for each manifest
        /// extension in the AppPath category whose UIEditing_IsEnabled flag is set, and a commented
        /// sample takes its place when none qualify, using the same lazy Extensions wrapper pattern
        /// as the capabilities writer.
        /// </summary>
        private void WriteConfig_AppPaths(Added_Package MemoryManifest, XmlWriter xW, uint level)
        {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("AppPaths");
            xW.WriteAttributeString("Enabled", "true");
            bool HasContent = false;
            try
            {
                foreach (CT_Extension item in MemoryManifest.Extensions.ExtensionList)
                {
                    // The category check comes before the cast to CT_AppPath, so extensions of
                    // other categories never reach the cast. The flag lets entries be excluded
                    // from output without removing them from the manifest.
                    if ((item.Category == ST_ExtensionCategory.AppVAppPath) && (((CT_AppPath)item.Item).UIEditing_IsEnabled))
                    {
                        // Opens Extensions only on the first matching entry, and HasContent then
                        // decides after the loop whether to close it or write the sample.
                        if (HasContent == false)
                        {
                            HasContent = true;
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            xW.WriteStartElement("Extensions");
                        }
                        // The item is cast once more into a local so the fields below can be read
                        // without repeating the cast.
                        CT_AppPath testitem = (CT_AppPath)item.Item;

                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteStartElement("Extension");
                        xW.WriteAttributeString("Category", "AppV.AppPath");

                        XmlWriteWhiteSpace(xW, true, level + 4);
                        xW.WriteStartElement("AppPath");
                        // Fields go out in this fixed order: Name, ApplicationPath,
                        // PATHEnvironmentVariablePrefix, CanAcceptUrl, SaveUrl, ApplicationId.
                        // Null strings are left out, and CanAcceptUrl appears only when its
                        // Specified flag is set.
                        if (testitem.Name != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 5);
                            xW.WriteElementString("Name", null, testitem.Name);
                        }
                        if (testitem.ApplicationPath != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 5);
                            xW.WriteElementString("ApplicationPath", null, testitem.ApplicationPath);
                        }
                        if (testitem.PATHEnvironmentVariablePrefix!=null)
                        {
                           XmlWriteWhiteSpace(xW, true, level + 5);
                           xW.WriteElementString("PATHEnvironmentVariablePrefix", null, testitem.PATHEnvironmentVariablePrefix);
                        }
                        if (testitem.CanAcceptUrlSpecified)
                        {
                           XmlWriteWhiteSpace(xW, true, level + 5);
                           // CanAcceptUrl is lowercased, so a value that prints as True is written
                           // as true.
                           xW.WriteElementString("CanAcceptUrl", null, testitem.CanAcceptUrl.ToString().ToLower());
                        }
                        if (testitem.SaveUrl!=null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 5);
                            xW.WriteElementString("SaveUrl", null, testitem.SaveUrl);
                        }
                        if (testitem.ApplicationId != null)
                        {
                            XmlWriteWhiteSpace(xW, true, level + 5);
                            xW.WriteElementString("ApplicationId", null, testitem.ApplicationId);
                        }

                        // Two end tags follow: AppPath at level + 4, then Extension at level + 3,
                        // each preceded by whitespace at the depth where it was opened.
                        XmlWriteWhiteSpace(xW, true, level + 4);
                        xW.WriteEndElement();

                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteEndElement();
                    }
                }
            }
            catch (Exception EX)
            {
                // The exception message is written to the event log and nothing is rethrown, so
                // the caller still gets a closed AppPaths element.
                DumpToEventlog(LogID.Normal, "Config/ApplicationCapabilities write exception: " + EX.Message, LogID.Normal);
            }
            // The Extensions end tag is written only when the wrapper was opened. Otherwise it
            // would close AppPaths too early.
            if (HasContent == true)
            {

                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteEndElement();

            }
            else
            {
                // The commented sample shows a complete AppPath registration at the same depths
                // real entries would use, with Name, ApplicationPath,
                // PATHEnvironmentVariablePrefix and ApplicationId filled in with ProgramFilesX64
                // token paths.
                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteComment("Sample AppPaths Registration" +
                    NLTabs(level + 3) + "<Extensions>" +
                    NLTabs(level + 4) + "<Extension Category=\"AppV.AppPath\">" +
                    NLTabs(level + 5) + "<AppPath>" +
                    NLTabs(level + 6) + "<Name>7zFM.exe</Name>" +
                    NLTabs(level + 6) + "<ApplicationPath>[{ProgramFilesX64}]\\7-Zip\\7zFM.exe</ApplicationPath>" +
                    NLTabs(level + 6) + "<PATHEnvironmentVariablePrefix>[{ProgramFilesX64}]\\7-Zip\\</PATHEnvironmentVariablePrefix>" +
                    NLTabs(level + 6) + "<ApplicationId>[{ProgramFilesX64}]\\7-Zip\\7zFM.exe</ApplicationId>" +
                    NLTabs(level + 5) + "</AppPath>" +
                    NLTabs(level + 4) + "</Extension>" +
                    NLTabs(level + 3) + "</Extensions>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. "); 
            }

            // Closes AppPaths at level + 1, matching the depth at which it was opened.
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();
        }
    }
}
