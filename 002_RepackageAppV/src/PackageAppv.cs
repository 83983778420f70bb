/*
 * Writes the Shortcuts and FileTypeAssociations sections of a configuration XML document from an
 * in-memory package manifest, one method per section. Each method walks the manifest's extension
 * list, keeps only entries of its own category whose UIEditing_IsEnabled flag is set, and writes
 * each as an Extension element whose nested children mirror the manifest object's fields.
 * Indentation comes from XmlWriteWhiteSpace, called before each tag with the caller's level plus a
 * fixed offset per nesting depth. The Extensions wrapper is opened only when the first match is
 * found; if nothing matches, an XML comment holding a sample is written in its place. Exceptions
 * raised while walking the list are caught and logged, and the section's own element is then
 * closed.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Windows;
using Microsoft.Win32;
using System.Security;
using System.Drawing;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Media3D;
using AppVManifestClasses;

namespace RepackageAppV {
    public partial class RepackageAppv {
        /// <summary>
        /// Emits &lt;Shortcuts Enabled="true"&gt; holding one Extension per enabled AppVShortcut
        /// entry, and writes a commented sample instead when no such entry exists. The caller must
        /// have the writer positioned where a child element may start. Level offsets run from +1
        /// for Shortcuts down to +5 for the fields inside each Shortcut.
        /// </summary>
        private void WriteConfig_Shortcuts(Added_Package MemoryManifest, XmlWriter xW, uint level) {
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("Shortcuts");
            // The attribute is fixed to "true" whether or not any shortcut entry is found.
            xW.WriteAttributeString("Enabled", "true");

            // Tracks whether <Extensions> has been opened, so that it is opened at most once,
            // closed after the loop only if it was opened, and replaced by the sample comment when
            // it was not.
            bool wroteExtensions = false;
            try {
                // If MemoryManifest.Extensions or its list is null, the resulting exception is
                // caught below, so wroteExtensions stays false and the sample comment is written.
                foreach (CT_Extension extension in MemoryManifest.Extensions.ExtensionList) {
                    // The cast runs only after the category test succeeds, because &&
                    // short-circuits, so entries of other categories never reach it. A null Item,
                    // or one that is not a CT_Shortcut, throws here and ends the loop through the
                    // catch. Matching entries with UIEditing_IsEnabled false are skipped.
                    if (extension.Category == ST_ExtensionCategory.AppVShortcut && ((CT_Shortcut)extension.Item).UIEditing_IsEnabled) {
                        // The first matching entry opens the wrapper; later matches only add
                        // Extension children to it.
                        if (!wroteExtensions) {
                            wroteExtensions = true;
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            xW.WriteStartElement("Extensions");
                        }
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteStartElement("Extension");
                        xW.WriteAttributeString("Category", "AppV.Shortcut");

                        // Binds the typed shortcut for reading its fields. The Extension element
                        // opened above is closed after this block whether or not the pattern
                        // matches.
                        if (extension.Item is CT_Shortcut shortcut) {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteStartElement("Shortcut", null);

                            // Each optional string field becomes a child element only when
                            // non-null. An empty string still produces an empty element. The child
                            // order is fixed by the order of these statements.
                            if (shortcut.File != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("File", null, shortcut.File);
                            }
                            if (shortcut.Target != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("Target", null, shortcut.Target);
                            }
                            if (shortcut.Icon != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("Icon", null, shortcut.Icon);
                            }
                            if (shortcut.Arguments != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("Arguments", null, shortcut.Arguments);
                            }
                            if (shortcut.WorkingDirectory != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("WorkingDirectory", null, shortcut.WorkingDirectory);
                            }
                            if (shortcut.AppUserModelId != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("AppUserModelId", null, shortcut.AppUserModelId);
                            }
                            if (shortcut.Description != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                // Description serialises itself through its own WriteXml, with
                                // "Description" passed as the element name.
                                shortcut.Description.WriteXml(xW, "", "Description");
                            }
                            // Value-type fields come with a *Specified flag, and an element is
                            // written only when that flag is set, so a default value is not
                            // mistaken for an explicit one. The value's ToString is lowercased, so
                            // a bool true becomes "true" rather than "True".
                            if (shortcut.AppUserModelStartPinOptionSpecified) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("AppUserModelStartPinOption", null, shortcut.AppUserModelStartPinOption.ToString().ToLower(CultureInfo.CurrentCulture));
                            }
                            if (shortcut.AppUserModelExcludeFromShowInNewInstallSpecified) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("AppUserModelExcludeFromShowInNewInstall", null, shortcut.AppUserModelExcludeFromShowInNewInstall.ToString().ToLower(CultureInfo.CurrentCulture));
                            }
                            if (shortcut.HotkeySpecified) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                // Hotkey is also lowercased, so any uppercase letters in its
                                // ToString form are written in lower case.
                                xW.WriteElementString("Hotkey", null, shortcut.Hotkey.ToString().ToLower(CultureInfo.CurrentCulture));
                            }
                            if (shortcut.ShowCommandSpecified) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                // ShowCommand is written with its plain ToString and, unlike the
                                // fields above, is not lowercased.
                                xW.WriteElementString("ShowCommand", null, shortcut.ShowCommand.ToString());
                            }
                            if (shortcut.ApplicationId != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteElementString("ApplicationId", null, shortcut.ApplicationId);
                            }
                            // Closes <Shortcut>, one indent step shallower than its fields.
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteEndElement();
                        }
                        // Closes <Extension>; this runs for every matched entry, including one
                        // whose Item failed the pattern test above.
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteEndElement();
                    }
                }
            }
            catch (Exception e) {
                // Logs only the exception message. Entries written before the failure stay in the
                // output, and later entries are not visited.
                DumpToEventlog(1, "Config/Shortcut write exception: " + e.Message, 1);
            }

            //Closing Tags
            if (wroteExtensions) {
                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteEndElement();//</Extensions>
            }
            else { //Write sample
                // With no enabled shortcuts, a commented example is written in place of
                // <Extensions>. Inside an XML comment, '<' and '&' are plain text, so the markup
                // needs no escaping. The text must not contain "--" or end with '-', or
                // WriteComment throws.
                XmlWriteWhiteSpace(xW, true, level + 2);
                // NLTabs depth offsets grow by one per nesting step of the sample, starting at
                // level + 3 for <Extensions>.
                string XmlExtensionSample = "Sample Shortcut" +
                    NLTabs(level + 3) + "\u003CExtensions>" +
                    NLTabs(level + 4) + "\u003CExtension Category=\"AppV.Shortcut\">" +
                    NLTabs(level + 5) + "\u003CShortcut>" +
                    NLTabs(level + 6) + "\u003CFile>[{Common Programs}]\\Vendor\\ShortcutName.lnk\u003C/File>" +
                    NLTabs(level + 6) + "\u003CTarget>[{ProgramFilesX86}]\\Vendor\\Product\\Program.exe</Target >" +
                    NLTabs(level + 6) + "\u003CIcon>[{Windows}]\\Installer\\{ABCDEF01-2345-6789-0123-456789ABCDEF}\\Program.exe.0.ico </Icon>" +
                    NLTabs(level + 6) + "\u003CArguments/>" +
                    NLTabs(level + 6) + "\u003CWorkingDirectory>[{ProgramFilesX86}]\\Vendor\\Product\\</WorkingDirectory>" +
                    NLTabs(level + 6) + "\u003CDescription> Program Description</Description>" +
                    NLTabs(level + 6) + "\u003CShowCommand>1</ShowCommand>" +
                    NLTabs(level + 6) + "\u003CApplicationId>[{ProgramFilesX86}]\\Vendor\\Product\\Program.exe</ApplicationId>" +
                    NLTabs(level + 5) + "\u003C/Shortcut>" +
                    NLTabs(level + 4) + "\u003C/Extension>" +
                    NLTabs(level + 3) + "\u003C/Extensions>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. ";
                // WriteComment wraps the built string in <!-- and -->.
                xW.WriteComment(XmlExtensionSample);
            }
            // Closes <Shortcuts> at the same indent used to open it, after either the real entries
            // or the sample.
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();//Shortcuts
        }
        /// <summary>
        /// Emits &lt;FileTypeAssociations Enabled="true"&gt; holding one Extension per enabled
        /// AppVFileTypeAssociation entry. Each FileTypeAssociation element gets an optional
        /// FileExtension child and an optional ProgId child. The filtering, lazy &lt;Extensions&gt;
        /// wrapper, error logging and sample fallback work the same way as in
        /// WriteConfig_Shortcuts, but the nesting is deeper, reaching level + 8 for DdeExec fields.
        /// </summary>
        private void WriteConfig_FileTypeAssociations(Added_Package MemoryManifest, XmlWriter xW, uint level) {
            //FTA entries are:
            //Extension
            //->FileTypeAssociation
            //   ->FileExtension
            //      ->OpenWithList\ApplicationName
            //      ->OpenWithProgIds\ProgId
            //      ->ShellNew
            //         ->Command
            //         ->DataBinary
            //         ->DataText
            //         ->FileName
            //         ->NullFile
            //         ->ItemName
            //         ->IconPath
            //         ->MenuText
            //         ->Handler
            //   ->ProgId
            //      ->ShellCommands
            //         ->ShellCommand
            //            ->DdeExec
            //         ->DefaultCommand

            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteStartElement("FileTypeAssociations");
            // Fixed to "true" whether or not any entry is found.
            xW.WriteAttributeString("Enabled", "true");

            // Set on the first match; after the loop it decides between closing <Extensions> and
            // writing the sample comment.
            bool wroteExtensions = false;
            try {
                foreach (CT_Extension extension in MemoryManifest.Extensions.ExtensionList) {
                    // The cast is evaluated only for this category. An Item of another type, or a
                    // null Item, throws and stops the loop through the catch below.
                    if (extension.Category == ST_ExtensionCategory.AppVFileTypeAssociation && ((CT_FileTypeAssociation)extension.Item).UIEditing_IsEnabled) {
                        if (!wroteExtensions) {
                            wroteExtensions = true;
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            xW.WriteStartElement("Extensions");
                        }
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteStartElement("Extension");
                        xW.WriteAttributeString("Category", "AppV.FileTypeAssociation");
                        // Binds the typed association; the Extension element is closed below
                        // whether or not this test succeeds.
                        if (extension.Item is CT_FileTypeAssociation fta) {
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteStartElement("FileTypeAssociation", null);
                            // FileExtension and ProgId are siblings inside FileTypeAssociation,
                            // and either can be absent.
                            if (fta.FileExtension != null) {
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteStartElement("FileExtension", null);
                                // The attribute has to be written right after WriteStartElement
                                // and before any whitespace or child, because XmlWriter rejects
                                // attributes once element content has begun. That is why no
                                // XmlWriteWhiteSpace call precedes it. The value is lowercased, so
                                // true becomes "true".
                                if (fta.FileExtension.MimeAssociationSpecified) {
                                    xW.WriteAttributeString("MimeAssociation", fta.FileExtension.MimeAssociation.ToString().ToLower(CultureInfo.CurrentCulture));
                                }
                                if (fta.FileExtension.Name != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("Name", null, fta.FileExtension.Name);
                                }
                                if (fta.FileExtension.ProgId != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("ProgId", null, fta.FileExtension.ProgId);
                                }
                                if (fta.FileExtension.ProgIdShellNew != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    // ProgIdShellNew serialises itself; here the element name is
                                    // passed as the first string argument, unlike the Description
                                    // calls, which pass it second.
                                    fta.FileExtension.ProgIdShellNew.WriteXml(xW, "ProgIdShellNew", "");
                                }
                                if (fta.FileExtension.PerceivedType != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("PerceivedType", null, fta.FileExtension.PerceivedType);
                                }
                                if (fta.FileExtension.ContentType != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteElementString("ContentType", null, fta.FileExtension.ContentType);
                                }
                                // Skipped both when null and when empty, so no empty
                                // <OpenWithList/> is written. Each string becomes one
                                // ApplicationName child, so ["a.exe","b.exe"] yields two children
                                // at level + 7.
                                if (fta.FileExtension.OpenWithList != null && fta.FileExtension.OpenWithList.Length != 0) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteStartElement("OpenWithList", null);
                                    foreach (String applicationName in fta.FileExtension.OpenWithList) {
                                        XmlWriteWhiteSpace(xW, true, level + 7);
                                        xW.WriteElementString("ApplicationName", null, applicationName);
                                    }
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteEndElement();
                                }
                                // Same rule as OpenWithList: a null or empty array writes nothing,
                                // and each entry becomes one ProgId child.
                                if (fta.FileExtension.OpenWithProgIds != null && fta.FileExtension.OpenWithProgIds.Length > 0) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteStartElement("OpenWithProgIds", null);
                                    foreach (String ProgId in fta.FileExtension.OpenWithProgIds) {
                                        XmlWriteWhiteSpace(xW, true, level + 7);
                                        xW.WriteElementString("ProgId", null, ProgId);
                                    }
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    xW.WriteEndElement();
                                }
                                if (fta.FileExtension.ShellNew != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    // ShellNew serialises its own child elements through its
                                    // WriteXml, with "ShellNew" as the element name.
                                    fta.FileExtension.ShellNew.WriteXml(xW, "ShellNew", "");
                                }
                                if (fta.FileExtension.PreviewHandler != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 6);
                                    // PreviewHandler's WriteXml takes a single string argument,
                                    // unlike the other nested objects.
                                    fta.FileExtension.PreviewHandler.WriteXml(xW, "");
                                }
                                // Closes <FileExtension>, returning to its opening indent of level
                                // + 5.
                                XmlWriteWhiteSpace(xW, true, level + 5);
                                xW.WriteEndElement();
                            }
                            // This ProgId element sits at level + 4, the same depth as
                            // FileTypeAssociation's own tags, although it is written as a child of
                            // FileTypeAssociation.
                            if (fta.ProgId != null) {
                                XmlWriteWhiteSpace(xW, true, level + 4);
                                xW.WriteStartElement("ProgId", null);
                                if (fta.ProgId.Name != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("Name", null, fta.ProgId.Name);
                                }
                                if (fta.ProgId.Description != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    fta.ProgId.Description.WriteXml(xW, "", "Description");
                                }
                                if (fta.ProgId.FriendlyTypeName != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    fta.ProgId.FriendlyTypeName.WriteXml(xW, "", "FriendlyTypeName");
                                }
                                // EditFlags and BrowserFlags are written only when their Specified
                                // flag is set, using plain ToString with no lowercasing.
                                if (fta.ProgId.EditFlagsSpecified) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("EditFlags", null, fta.ProgId.EditFlags.ToString());
                                }
                                if (fta.ProgId.DefaultIcon != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("DefaultIcon", null, fta.ProgId.DefaultIcon);
                                }
                                if (fta.ProgId.AppUserModelId != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("AppUserModelId", null, fta.ProgId.AppUserModelId);
                                }
                                if (fta.ProgId.InfoTip != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("InfoTip", null, fta.ProgId.InfoTip);
                                }
                                if (fta.ProgId.BrowserFlagsSpecified) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("BrowserFlags", null, fta.ProgId.BrowserFlags.ToString());
                                }
                                if (fta.ProgId.CurrentVersionProgId != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteElementString("CurrentVersionProgId", null, fta.ProgId.CurrentVersionProgId);
                                }
                                // A non-null ShellCommands object always yields the wrapper
                                // element, even if it has neither DefaultCommand nor any
                                // ShellCommand, in which case the element is empty.
                                if (fta.ProgId.ShellCommands != null) {
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteStartElement("ShellCommands");
                                    if (fta.ProgId.ShellCommands.DefaultCommand != null) {
                                        XmlWriteWhiteSpace(xW, true, level + 6);
                                        xW.WriteElementString("DefaultCommand", null, fta.ProgId.ShellCommands.DefaultCommand);
                                    }
                                    // A null or empty command array writes no ShellCommand
                                    // elements. Each entry becomes one ShellCommand at level + 6,
                                    // with its fields at level + 7.
                                    if (fta.ProgId.ShellCommands.ShellCommand != null && fta.ProgId.ShellCommands.ShellCommand.Length != 0) {
                                        foreach (CT_ShellCommand shellCommand in fta.ProgId.ShellCommands.ShellCommand) {
                                            XmlWriteWhiteSpace(xW, true, level + 6);
                                            xW.WriteStartElement("ShellCommand", null);
                                            if (shellCommand.ApplicationId != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("ApplicationId", null, shellCommand.ApplicationId);
                                            }
                                            if (shellCommand.Name != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                // Name and FriendlyName are objects that write
                                                // themselves, with the element name passed as the
                                                // second argument.
                                                shellCommand.Name.WriteXml(xW, "", "Name");
                                            }
                                            if (shellCommand.FriendlyName != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                shellCommand.FriendlyName.WriteXml(xW, "", "FriendlyName");
                                            }
                                            if (shellCommand.CommandLine != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("CommandLine", null, shellCommand.CommandLine);
                                            }
                                            if (shellCommand.DropTargetClassId != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("DropTargetClassId", null, shellCommand.DropTargetClassId);
                                            }
                                            // Extended and LegacyDisable are lowercased like the
                                            // other flag-guarded values, while SuppressionPolicy
                                            // below keeps its plain ToString.
                                            if (shellCommand.ExtendedSpecified) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("Extended", null, shellCommand.Extended.ToString().ToLower(CultureInfo.CurrentCulture));
                                            }
                                            if (shellCommand.LegacyDisableSpecified) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("LegacyDisable", null, shellCommand.LegacyDisable.ToString().ToLower(CultureInfo.CurrentCulture));
                                            }
                                            if (shellCommand.SuppressionPolicySpecified) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteElementString("SuppressionPolicy", null, shellCommand.SuppressionPolicy.ToString());
                                            }
                                            // DdeExec gets a nested element whose four optional
                                            // strings are each written at level + 8 only when
                                            // non-null.
                                            if (shellCommand.DdeExec != null) {
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteStartElement("DdeExec");
                                                if (shellCommand.DdeExec.DdeCommand != null) {
                                                    XmlWriteWhiteSpace(xW, true, level + 8);
                                                    xW.WriteElementString("DdeCommand", null, shellCommand.DdeExec.DdeCommand);
                                                }
                                                if (shellCommand.DdeExec.Application != null) {
                                                    XmlWriteWhiteSpace(xW, true, level + 8);
                                                    xW.WriteElementString("Application", null, shellCommand.DdeExec.Application);
                                                }
                                                if (shellCommand.DdeExec.IfExec != null) {
                                                    XmlWriteWhiteSpace(xW, true, level + 8);
                                                    xW.WriteElementString("IfExec", null, shellCommand.DdeExec.IfExec);
                                                }
                                                if (shellCommand.DdeExec.Topic != null) {
                                                    XmlWriteWhiteSpace(xW, true, level + 8);
                                                    xW.WriteElementString("Topic", null, shellCommand.DdeExec.Topic);
                                                }
                                                // Closes <DdeExec>, then the next end call closes
                                                // the current <ShellCommand>.
                                                XmlWriteWhiteSpace(xW, true, level + 7);
                                                xW.WriteEndElement();
                                            }
                                            XmlWriteWhiteSpace(xW, true, level + 6);
                                            xW.WriteEndElement();
                                        }
                                    }
                                    // Closes <ShellCommands> after all commands have been written.
                                    XmlWriteWhiteSpace(xW, true, level + 5);
                                    xW.WriteEndElement();
                                }
                                // Closes <ProgId> at the indent it was opened with.
                                XmlWriteWhiteSpace(xW, true, level + 4);
                                xW.WriteEndElement();
                            }
                            // Closes <FileTypeAssociation>; this runs whether FileExtension,
                            // ProgId, both or neither were written.
                            XmlWriteWhiteSpace(xW, true, level + 4);
                            xW.WriteEndElement();
                        }
                        // Closes <Extension> for every matched entry, including one whose Item
                        // failed the pattern test.
                        XmlWriteWhiteSpace(xW, true, level + 3);
                        xW.WriteEndElement();
                    }
                }
            }
            catch (Exception e) {
                // Logs the exception message. Whatever was written before the failure stays in the
                // output, and no further entries are processed.
                DumpToEventlog(1, "Config/FileTypeAssociation write exception: " + e.Message, 1);
            }

            // Closes the wrapper only when the loop opened it; otherwise this WriteEndElement
            // would close <FileTypeAssociations> instead.
            if (wroteExtensions) {
                XmlWriteWhiteSpace(xW, true, level + 2);
                xW.WriteEndElement();//</Extensions>
            }
            else { //Write sample
                // The fallback sample contains '&' and '<' characters, which an XML comment keeps
                // as literal text. Its hyphens are spaced ("vnd.ms - ", "Read - Only"), so no "--"
                // appears and WriteComment accepts the text.
                XmlWriteWhiteSpace(xW, true, level + 2);
                string XmlExtensionSample = "Sample FileTypeAssociation" +
                    NLTabs(level + 3) + "\u003CExtensions>" +
                    NLTabs(level + 4) + "\u003CExtension Category=\"AppV.FileTypeAssociation\">" +
                    NLTabs(level + 5) + "\u003CFileTypeAssociation MimeAssociation = \"true\">" +
                    NLTabs(level + 6) + "\u003CFileExtension>" +
                    NLTabs(level + 7) + "\u003CName>.docm\u003C/Name>" +
                    NLTabs(level + 7) + "\u003CProgId>contosowordpad.DocumentMacroEnabled.12\u003C/ProgId>" +
                    NLTabs(level + 7) + "\u003CPerceivedType>document\u003C/PerceivedType>" +
                    NLTabs(level + 7) + "\u003CContentType>application/vnd.ms - contosowordpad.document.macroEnabled.12\u003C/ContentType>" +
                    NLTabs(level + 7) + "\u003COpenWithList>" +
                    NLTabs(level + 8) + "\u003CApplicationName>wincontosowordpad.exe\u003C/ApplicationName>" +
                    NLTabs(level + 7) + "\u003C/OpenWithList>" +
                    NLTabs(level + 7) + "\u003COpenWithProgIds>" +
                    NLTabs(level + 8) + "\u003CProgId>contosowordpad.8\u003C/ProgId>" +
                    NLTabs(level + 7) + "\u003C/OpenWithProgIds>" +
                    NLTabs(level + 7) + "\u003CShellNew>" +
                    NLTabs(level + 8) + "<Command />" +
                    NLTabs(level + 8) + "<DataBinary />" +
                    NLTabs(level + 8) + "<DataText />" +
                    NLTabs(level + 8) + "<FileName />" +
                    NLTabs(level + 8) + "<NullFile> true </NullFile>" +
                    NLTabs(level + 8) + "<ItemName />" +
                    NLTabs(level + 8) + "<IconPath />" +
                    NLTabs(level + 8) + "<MenuText />" +
                    NLTabs(level + 8) + "<Handler />" +
                    NLTabs(level + 7) + "\u003C/ShellNew>" +
                    NLTabs(level + 6) + "\u003C/FileExtension>" +
                    NLTabs(level + 6) + "\u003CProgId>" +
                    NLTabs(level + 7) + "\u003CName>contosowordpad.DocumentMacroEnabled.12</Name >" +
                    NLTabs(level + 7) + "\u003CDefaultIcon>[{Windows}]\\Installer\\{90140000-0011-0000-0000-0000000FF1CE}\\contosowordpadicon.exe,15</DefaultIcon>" +
                    NLTabs(level + 7) + "\u003CDescription>Blah Blah Blah</Description>" +
                    NLTabs(level + 7) + "\u003CFriendlyTypeName>[{ProgramFilesX86}]\\Microsoft Contoso 14\\res.dll,9182</FriendlyTypeName>" +
                    NLTabs(level + 7) + "\u003CInfoTip>[{ProgramFilesX86}]\\Microsoft Contoso 14\\res.dll,1424</InfoTip>" +
                    NLTabs(level + 7) + "\u003CEditFlags> 0 </EditFlags >" +
                    NLTabs(level + 7) + "\u003CShellCommands>" +
                    NLTabs(level + 8) + "\u003CDefaultCommand>Open</DefaultCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>Edit</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName> &Edit </FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /vu \"%1\"</CommandLine>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE </ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>New</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>&New</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /n /f \"%1\" </CommandLine>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>OnenotePrintto</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>&Print</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /j \"%1\" \"%2\"</CommandLine>" +
                    NLTabs(level + 9) + "\u003CExtended>1</Extended>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand >" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>Open</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>&Open</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /n \"%1\"</CommandLine>" +
                    NLTabs(level + 9) + "\u003CDropTargetClassId />" +
                    NLTabs(level + 9) + "\u003CDdeExec>" +
                    NLTabs(level + 10) + "\u003CApplication>mscontosowordpad\u003C/Application>" +
                    NLTabs(level + 10) + "\u003CTopic>ShellSystem\u003C/Topic>" +
                    NLTabs(level + 10) + "\u003CIfExec>[SHELLNOOP]\u003C/IfExec>" +
                    NLTabs(level + 10) + "\u003CDdeCommand>[SetForeground][ShellNewDatabase \"%1\"]\u003C/DdeCommand>" +
                    NLTabs(level + 9) + "\u003C/DdeExec>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>OpenAsReadOnly</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>Open as Read - Only</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /h /n \"%1\"</CommandLine>" +
                    NLTabs(level + 9) + "\u003CExtended>1</Extended>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>Print</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>&Print</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /i \"%1\"</CommandLine>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>Printto</Name>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" / j \"%1\" \"%2\"</CommandLine>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>ViewProtected</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>Open in Protected & View</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /vp \"%1\"</CommandLine>" +
                    NLTabs(level + 9) + "\u003CExtended>1</Extended>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 8) + "\u003CShellCommand>" +
                    NLTabs(level + 9) + "\u003CApplicationId>Microsoft.Contoso.contosowordpad.2010</ApplicationId>" +
                    NLTabs(level + 9) + "\u003CName>OldContosoCommand</Name>" +
                    NLTabs(level + 9) + "\u003CFriendlyName>Legacy Command Example View</FriendlyName>" +
                    NLTabs(level + 9) + "\u003CCommandLine>\"[{AppVPackageRoot}]\\Contoso\\WINcontosowordpad.EXE\" /lc \"%1\"</CommandLine>" +
                    NLTabs(level + 9) + "<Extended>1</Extended>" +
                    NLTabs(level + 9) + "<LegacyDisable>1</LegacyDisable>" +
                    NLTabs(level + 9) + "<SuppressionPolicy>2</SuppressionPolicy>" +
                    NLTabs(level + 8) + "\u003C/ShellCommand>" +
                    NLTabs(level + 7) + "\u003C/ShellCommands>" +
                    NLTabs(level + 6) + "\u003C/ProgId>" +
                    NLTabs(level + 5) + "\u003C/FileTypeAssociation>" +
                    NLTabs(level + 4) + "\u003C/Extension>" +
                    NLTabs(level + 3) + "\u003C/Extensions>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. "; ;
                // Writes the sample as a single comment, with <!-- and --> added around the
                // string.
                xW.WriteComment(XmlExtensionSample);
            }
            // Closes <FileTypeAssociations> at level + 1, after either the real entries or the
            // sample comment.
            XmlWriteWhiteSpace(xW, true, level + 1);
            xW.WriteEndElement();//FileTypeAssociations
        }
    }
}
