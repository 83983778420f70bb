/*
 * Writes the URL protocol and COM extensions of an in-memory AppV package manifest as sections of
 * a config XML file, through an XmlWriter shared by all calls. WriteConfig_URLProtocols walks the
 * manifest's extension list and writes each enabled URL protocol, passing its
 * ApplicationURLProtocol and AsyncPluggableProtocol parts to the two helper writers below it.
 * WriteConfig_COMExtentionObjects walks the same list for enabled COM extensions and passes each
 * x86 and x64 block to WriteConfig_COMExtentionObjects_ComSpecific. Each method writes at the
 * writer's current position and takes a nesting level, and calls XmlWriteWhiteSpace with a depth
 * before every start and end tag, so callers must pass the depth that matches the element that is
 * open. Optional values are written only when they are non-null or their Specified flag is set,
 * and exceptions are passed to DumpToEventlog instead of being rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq; // for sequence checking
using System.Xml.Serialization; // XmlSerializer
using System.Linq; // .Sum extension
using System.IO.Compression;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Security.Authentication;
using System.Windows.Markup;

using System.Net.NetworkInformation;
using System.Net.Security;
using System.Diagnostics.Eventing.Reader;

using System.Security.AccessControl;  // to set file ownership
using System.Security.Principal; //for managepermissions to NTAccount

namespace RepackageAppV
{
    public partial class RepackageAppv
    {
        /// <summary>
        /// Appends URLProtocol config.xml file section from the manifest
        /// </summary>
        private void WriteConfig_URLProtocols(AppVManifestClasses.Added_Package MemoryManifest, XmlWriter xW, uint level) {
            // <URLProtocols Enabled="true" />

            XmlWriteWhiteSpace(xW, true, (level + 1));
            // The <URLProtocols> wrapper is opened here with Enabled="true" whatever the manifest
            // holds, so it appears even when the package has no URL protocols; its children sit
            // one to four levels deeper than the level passed in.
            xW.WriteStartElement("URLProtocols");
            xW.WriteAttributeString("Enabled", "true");

            // Tracks whether <Extensions> has been opened. The wrapper is opened on the first
            // enabled URL protocol, so zero matches leave this false and the sample comment below
            // is written in its place.
            bool need_to_write_urlprotocol_element = false;

            // Any exception inside the loop is logged, and the remaining extensions are then
            // skipped. The closing steps after the catch still run, so <URLProtocols> is still
            // ended.
            try
            {
                // The manifest can hold extensions of any category in this one list. The loop
                // keeps only URL protocol entries, in list order, so the output order follows the
                // manifest.
                foreach (AppVManifestClasses.CT_Extension extension in MemoryManifest.Extensions.ExtensionList)
                {
                    // The category is checked before the cast below. Item is cast to
                    // CT_UrlProtocol only for entries tagged as URL protocols.
                    if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVURLProtocol)
                    {
                        // UIEditing_IsEnabled is a per-extension switch on the in-memory object.
                        // Disabled URL protocols are left out of the config entirely, not written
                        // in a disabled state.
                        if (((AppVManifestClasses.CT_UrlProtocol)(extension.Item)).UIEditing_IsEnabled)
                        {
                            // Opening <Extensions> inside the loop, only once, keeps the element
                            // from being emitted empty. Every later match goes straight into the
                            // already open wrapper.
                            if (need_to_write_urlprotocol_element == false)
                            {
                                need_to_write_urlprotocol_element = true;

                                // <Extensions> sits two levels below the level passed in, one
                                // deeper than <URLProtocols>.
                                XmlWriteWhiteSpace(xW, true, (level + 2));
                                xW.WriteStartElement("Extensions");
                            }

                            // The second cast repeats the one in the condition above. It keeps a
                            // typed reference for reading Name and the two protocol parts.
                            AppVManifestClasses.CT_UrlProtocol u = ((AppVManifestClasses.CT_UrlProtocol)(extension.Item));

                            // Each URL protocol becomes an <Extension Category="AppV.URLProtocol">
                            // holding one <URLProtocol>, nested at level+3 and level+4.
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteStartElement("Extension");
                            xW.WriteAttributeString("Category", "AppV.URLProtocol");

                            // The null namespace argument writes <URLProtocol> in whatever default
                            // namespace is in scope on the writer, with no prefix.
                            XmlWriteWhiteSpace(xW, true, (level + 4));
                            xW.WriteStartElement("URLProtocol", null);

                            // Name is an optional plain string. A null Name writes no <Name>
                            // element, but an empty string still writes an empty one.
                            if (u.Name != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                xW.WriteElementString("Name", null, u.Name);
                            }

                            // The ApplicationURLProtocol block, when present, is written at
                            // level+5 by WriteConfig_ApplicationUrlProtocol. That method opens and
                            // closes its own element, so the open-element stack is unchanged when
                            // it returns.
                            if (u.ApplicationURLProtocol != null) {
                                WriteConfig_ApplicationUrlProtocol(xW, u.ApplicationURLProtocol, (level + 5));
                            }

                            // The asynchronous pluggable protocol block comes after the
                            // application block. A URL protocol may carry both, one, or neither.
                            if (u.AsyncPluggableProtocol != null)
                            {
                                WriteConfig_AsynchPlugableUrlProtocol(xW, u.AsyncPluggableProtocol, (level + 5));
                            }

                            // Each XmlWriteWhiteSpace before an end tag uses the same depth as its
                            // matching start tag, so the closing tag lines up with its opening
                            // one.
                            XmlWriteWhiteSpace(xW, true, (level + 4));
                            xW.WriteEndElement(); // closes <URLProtocol>

                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteEndElement(); // closes <Extension>
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The logged message carries only e.Message, not the stack trace. Elements opened
                // inside the loop before the failure are not closed here.
                DumpToEventlog(1, "Config/UrlProtocol write exception: " + e.Message, 1);
            }

            // If at least one URL protocol was written, only the wrapper needs closing. Otherwise
            // a commented-out sample is written at the same depth, so an empty section still shows
            // the expected layout.
            if (need_to_write_urlprotocol_element == true)
            {
                XmlWriteWhiteSpace(xW, true, (level + 2));
                xW.WriteEndElement(); // closes <Extensions>
            }
            else
            {
                // Commented out example so users here how to specify urlprotocol behavior
                XmlWriteWhiteSpace(xW, true, (level + 2));
                // NLTabs is given depths from level+3 to level+10, matching the depths the real
                // writer would use. The commented example is therefore laid out like real output.
                // The final "End_Of_Commented Sample." marks where the sample stops.
                string commentText = "Sample URLProtocol" +
                    NLTabs(level + 3) + "<Extensions>" +
                    NLTabs(level + 4) + "<Extension Category=\"AppV.URLProtocol\">" +
                    NLTabs(level + 5) + "<URLProtocol>" +
                    NLTabs(level + 6) + "<Name>mailto</Name>" +
                    NLTabs(level + 6) + "<ApplicationURLProtocol>" +
                    NLTabs(level + 7) + "<DefaultIcon>[{ProgramFilesX86}]\\Microsoft Contoso\\Contoso\\contosomail.EXE,-9403</DefaultIcon>" +
                    NLTabs(level + 7) + "<EditFlags>2</EditFlags>" +
                    NLTabs(level + 7) + "<Description/>" +
                    NLTabs(level + 7) + "<AppUserModelId/>" +
                    NLTabs(level + 7) + "<FriendlyTypeName/>" +
                    NLTabs(level + 7) + "<InfoTip/>" +
                    NLTabs(level + 7) + "<SourceFilter />" +
                    NLTabs(level + 7) + "<ShellFolder />" +
                    NLTabs(level + 7) + "<WebNavigableCLSID />" +
                    NLTabs(level + 7) + "<ExplorerFlags>2</ExplorerFlags>" +
                    NLTabs(level + 7) + "<CLSID />" +
                    NLTabs(level + 7) + "<ShellCommands>" +
                    NLTabs(level + 8) + "<DefaultCommand>open</DefaultCommand>" +
                    NLTabs(level + 8) + "<ShellCommand>" +
                    NLTabs(level + 9) + "<ApplicationId>[{ProgramFilesX86}]\\Microsoft Contoso\\Contoso\\contosomail.EXE</ApplicationId>" +
                    NLTabs(level + 9) + "<Name>open</Name>" +
                    NLTabs(level + 9) + "<CommandLine>\"[{ProgramFilesX86}\\Microsoft Contoso\\Contoso\\contosomail.EXE\" -c OEP.Note /m \"% 1\"</CommandLine>" +
                    NLTabs(level + 9) + "<DropTargetClassId />" +
                    NLTabs(level + 9) + "<FriendlyName />" +
                    NLTabs(level + 9) + "<Extended>0</Extended>" +
                    NLTabs(level + 9) + "<LegacyDisable>0</LegacyDisable>" +
                    NLTabs(level + 9) + "<SuppressionPolicy>2</SuppressionPolicy>" +
                    NLTabs(level + 9) + "<DdeExec>" +
                    NLTabs(level + 10) + "<NoActivateHandler />" +
                    NLTabs(level + 10) + "<Application>contosomail</Application>" +
                    NLTabs(level + 10) + "<Topic>ShellSystem</Topic>" +
                    NLTabs(level + 10) + "<IfExec>[SHELLNOOP]</IfExec>" +
                    NLTabs(level + 10) + "<DdeCommand>[SetForeground][ShellNewDatabase \"%1\"]</DdeCommand>" +
                    NLTabs(level + 9) + "</DdeExec>" +
                    NLTabs(level + 8) + "</ShellCommand>" +
                    NLTabs(level + 7) + "</ShellCommands>" +
                    NLTabs(level + 6) + "</ApplicationURLProtocol>" +
                    NLTabs(level + 5) + "</URLProtocol>" +
                    NLTabs(level + 4) + "</Extension>" +
                    NLTabs(level + 3) + "</Extensions>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. ";
                // XmlWriter.WriteComment throws ArgumentException if the text contains "--" or
                // ends with "-". Any edit to the sample text must avoid both, or this call fails
                // outside the try block.
                xW.WriteComment(commentText);
            }

            // <URLProtocols> is closed at level+1 on both paths, after the real or sample content
            // has been written.
            XmlWriteWhiteSpace(xW, true, (level + 1));
            xW.WriteEndElement(); // closes <URLProtocols>
        }

        /// <summary>
        /// Writes one &lt;ApplicationURLProtocol&gt; element and its optional children at the given
        /// level, and closes it before returning. The children are written in a fixed order:
        /// Description, AppUserModelId, DefaultIcon, FriendlyTypeName, InfoTip, EditFlags,
        /// SourceFilter, ShellFolder, WebNavigableCLSID, ExplorerFlags, UseOriginalUrlEncoding,
        /// CLSID, ShellCommands. Reordering the blocks changes the element order in the written
        /// XML.
        /// </summary>
        public void WriteConfig_ApplicationUrlProtocol(XmlWriter xW, AppVManifestClasses.CT_ApplicationURLProtocol aup, uint level) {

            // Unlike the caller, this method puts its own element at the level passed in, not
            // level+1, so the caller passes the child depth directly.
            XmlWriteWhiteSpace(xW, true, (level));
            xW.WriteStartElement("ApplicationURLProtocol", null);

            // Description, FriendlyTypeName and InfoTip are objects with their own WriteXml,
            // called with an empty namespace and the element name to use. Plain string fields are
            // written with WriteElementString instead.
            if (aup.Description != null) {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                aup.Description.WriteXml(xW, "", "Description");
            }

            if (aup.AppUserModelId != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("AppUserModelId", null, aup.AppUserModelId);
            }

            if (aup.DefaultIcon != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("DefaultIcon", null, aup.DefaultIcon);
            }

            if (aup.FriendlyTypeName != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                aup.FriendlyTypeName.WriteXml(xW, "", "FriendlyTypeName");
            }

            if (aup.InfoTip != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                aup.InfoTip.WriteXml(xW, "", "InfoTip");
            }

            // Numeric fields such as EditFlags have no null state. The generated Specified flag
            // decides whether they are written, so a value of zero is still written when its flag
            // is set.
            if (aup.EditFlagsSpecified == true)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("EditFlags", null, aup.EditFlags.ToString());
            }

            if (aup.SourceFilter != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("SourceFilter", null, aup.SourceFilter);
            }

            if (aup.ShellFolder != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("ShellFolder", null, aup.ShellFolder);
            }

            if (aup.WebNavigableCLSID != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("WebNavigableCLSID", null, aup.WebNavigableCLSID);
            }

            if (aup.ExplorerFlagsSpecified == true)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("ExplorerFlags", null, aup.ExplorerFlags.ToString());
            }

            if (aup.UseOriginalUrlEncodingSpecified == true)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("UseOriginalUrlEncoding", null, aup.UseOriginalUrlEncoding.ToString());
            }

            if (aup.CLSID != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("CLSID", null, aup.CLSID);
            }

            // <ShellCommands> is written whenever the object exists, even if it has no
            // DefaultCommand and no commands, which gives an empty element.
            if (aup.ShellCommands != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteStartElement("ShellCommands", null);

                if (aup.ShellCommands.DefaultCommand != null)
                {
                    XmlWriteWhiteSpace(xW, true, (level + 2));
                    xW.WriteElementString("DefaultCommand", null, aup.ShellCommands.DefaultCommand);
                }

                // <ShellCommand> is an array
                if (aup.ShellCommands.ShellCommand != null && aup.ShellCommands.ShellCommand.Length != 0)  {
                    // The guard above skips both a null and a zero-length ShellCommand array. The
                    // <ShellCommands> wrapper stays open and is closed after this block either
                    // way.
                    foreach (AppVManifestClasses.CT_UrlProtocolShellCommand shellcommand in aup.ShellCommands.ShellCommand) {

                        XmlWriteWhiteSpace(xW, true, (level + 2));
                        xW.WriteStartElement("ShellCommand", null);

                        // Each shell command writes ApplicationId, Name, FriendlyName,
                        // CommandLine, DropTargetClassId, Extended, LegacyDisable,
                        // SuppressionPolicy and DdeExec in that order, each one only if present or
                        // specified.
                        if (shellcommand.ApplicationId != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("ApplicationId", null, shellcommand.ApplicationId);
                        }

                        // CT_LocalizableText
                        if (shellcommand.Name != null)
                        {
                            // Name and FriendlyName are localizable text and use their own
                            // WriteXml, while CommandLine and the other string fields are written
                            // verbatim.
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            shellcommand.Name.WriteXml(xW, "", "Name");
                        }

                        // CT_LocalizableText
                        if (shellcommand.FriendlyName != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            shellcommand.FriendlyName.WriteXml(xW, "", "FriendlyName");
                        }

                        if (shellcommand.CommandLine != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("CommandLine", null, shellcommand.CommandLine);
                        }

                        if (shellcommand.DropTargetClassId != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("DropTargetClassId", null, shellcommand.DropTargetClassId);
                        }

                        // Extended and LegacyDisable are written only when their Specified flags
                        // are set, since the value types cannot be null.
                        if (shellcommand.ExtendedSpecified)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            // ToLower turns a value whose ToString gives "True" or "False" into
                            // "true" or "false". Text that is already lowercase or numeric passes
                            // through unchanged.
                            xW.WriteElementString("Extended", null, shellcommand.Extended.ToString().ToLower());
                        }

                        if (shellcommand.LegacyDisableSpecified)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("LegacyDisable", null, shellcommand.LegacyDisable.ToString().ToLower());
                        }

                        if (shellcommand.SuppressionPolicySpecified)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("SuppressionPolicy", null, shellcommand.SuppressionPolicy.ToString());
                        }

                        // <DdeExec> is written only when the object exists, and its five optional
                        // string children follow the order NoActivateHandler, Application, Topic,
                        // DdeCommand, IfExec.
                        if (shellcommand.DdeExec != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteStartElement("DdeExec", null);

                            // The DdeExec children sit at level+4, two below <ShellCommand> at
                            // level+2, with <DdeExec> itself at level+3 in between.
                            if (shellcommand.DdeExec.NoActivateHandler != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("NoActivateHandler", null, shellcommand.DdeExec.NoActivateHandler);
                            }

                            if (shellcommand.DdeExec.Application != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("Application", null, shellcommand.DdeExec.Application);
                            }

                            if (shellcommand.DdeExec.Topic != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("Topic", null, shellcommand.DdeExec.Topic);
                            }

                            if (shellcommand.DdeExec.DdeCommand != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("DdeCommand", null, shellcommand.DdeExec.DdeCommand);
                            }

                            if (shellcommand.DdeExec.IfExec != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("IfExec", null, shellcommand.DdeExec.IfExec);
                            }

                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteEndElement(); // closes <DdeExec>
                        }

                        XmlWriteWhiteSpace(xW, true, (level + 2));
                        xW.WriteEndElement(); // closes <ShellCommand>

                    } // foreach ShellCommand
                } // if (ShellCommand != null)

                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteEndElement(); // closes <ShellCommands>
            } // end of if (aup.ShellCommands != null)

            // Closing at the same level the method opened with keeps the caller's indentation in
            // step after the call returns.
            XmlWriteWhiteSpace(xW, true, (level));
            xW.WriteEndElement(); // closes <ApplicationURLProtocol>
        }


        /// <summary>
        /// Writes the asynchronous pluggable protocol part of a URL protocol as an element with an
        /// optional CLSID and Description. Both are plain strings here, unlike the localizable
        /// Description in the application block.
        /// </summary>
        public void WriteConfig_AsynchPlugableUrlProtocol(XmlWriter xW, AppVManifestClasses.CT_AsyncPluggableProtocol app, uint level) {
            XmlWriteWhiteSpace(xW, true, (level));
            // The element name is written exactly as "AsynchPluggableProtocol", so anything that
            // reads the config must look for that spelling.
            xW.WriteStartElement("AsynchPluggableProtocol", null);

            if (app.CLSID != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("CLSID", null, app.CLSID);
            }

            if (app.Description != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteElementString("Description", null, app.Description);
            }

            XmlWriteWhiteSpace(xW, true, (level));
            xW.WriteEndElement(); // closes <AsynchPluggableProtocol>
        }

        /// <summary>
        /// Appends com config.xml file section from the manifest
        /// </summary>
        public void WriteConfig_COMExtentionObjects(AppVManifestClasses.Added_Package MemoryManifest, XmlWriter xW, uint level) {
            // Like the URL protocol flag, this delays opening <Extensions> until the first enabled
            // COM extension. With none, this method writes nothing at all, not even a sample
            // comment.
            bool need_to_write_com_element = false;

            // The outer try catches failures while walking the extension list. Failures while
            // writing a single COM extension are caught by the inner try, so one bad entry does
            // not stop the rest.
            try
            {
                // This walks the same ExtensionList as the URL protocol writer but keeps only COM
                // entries. The two methods can therefore run one after the other on one manifest.
                foreach (AppVManifestClasses.CT_Extension extension_tag in MemoryManifest.Extensions.ExtensionList)
                {
                    // The category check guards the cast to CT_Com below. An entry of any other
                    // category is never cast.
                    if (extension_tag.Category == AppVManifestClasses.ST_ExtensionCategory.AppVCOM)
                    {
                        // COM extensions whose UIEditing_IsEnabled is false are left out and do
                        // not trigger opening <Extensions>.
                        if (((AppVManifestClasses.CT_Com)(extension_tag.Item)).UIEditing_IsEnabled) {
                            // The wrapper is opened at the level passed in, not level+1, so the
                            // caller must pass the depth of <Extensions> itself. This method
                            // writes no enclosing element above it.
                            if (need_to_write_com_element == false)
                            {
                                // The depth for <Extensions> is level, and each <Extension>, <COM>
                                // and architecture element goes one level deeper in turn.
                                XmlWriteWhiteSpace(xW, true, (level));
                                xW.WriteStartElement("Extensions");

                                need_to_write_com_element = true;
                            } // need_to_write_com_element
                            // If writing one COM extension throws, the elements it has opened are
                            // not closed. The loop then moves on to the next entry inside the same
                            // open <Extensions>.
                            try
                            {
                                // The typed reference gives access to the x86, x64, ProgIds,
                                // TypeLibraries and AppIds parts, written in that order under one
                                // <COM> element.
                                AppVManifestClasses.CT_Com com_ext = ((AppVManifestClasses.CT_Com)(extension_tag.Item));

                                XmlWriteWhiteSpace(xW, true, (level + 1));
                                xW.WriteStartElement("Extension");
                                xW.WriteAttributeString("Category", "AppV.COM");

                                // The flag is set to true and passed by value to both architecture
                                // calls, so nothing the x86 call does with it can change what the
                                // x64 call receives.
                                bool implemented_categories_needs_xmlns_attribute = true;

                                XmlWriteWhiteSpace(xW, true, (level + 2));
                                // The null namespace writes <COM> without a prefix, in the default
                                // namespace in scope.
                                xW.WriteStartElement("COM", null);

                                /////////////// 1 of 3: x86
                                if (com_ext.x86 != null)
                                {
                                    // The string "x86" becomes the element name inside the helper,
                                    // so the architecture label passed here is what appears in the
                                    // XML.
                                    WriteConfig_COMExtentionObjects_ComSpecific(com_ext.x86, xW, "x86", implemented_categories_needs_xmlns_attribute, level + 3);
                                }

                                /////////////// 2 of 3: x64
                                if (com_ext.x64 != null)
                                {
                                    // The x64 block follows the x86 block when both exist. Either
                                    // may be missing, and then no element is written for that
                                    // architecture.
                                    WriteConfig_COMExtentionObjects_ComSpecific(com_ext.x64, xW, "x64", implemented_categories_needs_xmlns_attribute, level + 3);
                                }

                                /////////////// CT_ComProgId, etc
                                if (com_ext.ProgIds != null)
                                {
                                    // <ProgIds> is written when the container exists, even if its
                                    // ProgId array is null, which gives an empty element.
                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteStartElement("ProgIds", null);

                                    // Each ProgId writes Name, Description, ClassId,
                                    // InsertableObject, StdFileEditingProtocol and
                                    // CurrentVersionProgId in that order, each one only when
                                    // present.
                                    if (com_ext.ProgIds.ProgId != null)
                                    {
                                        foreach (AppVManifestClasses.CT_ComProgId prog_id in com_ext.ProgIds.ProgId)
                                        {
                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteStartElement("ProgId", null);

                                            if (prog_id.Name != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("Name", null, prog_id.Name);
                                            }


                                            if (prog_id.Description != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                prog_id.Description.WriteXml(xW, "", "Description");
                                            }

                                            if (prog_id.ClassId != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("ClassId", null, prog_id.ClassId);
                                            }

                                            // InsertableObject is an enum and cannot be null, so
                                            // its Specified flag decides whether it is written at
                                            // all.
                                            if (prog_id.InsertableObjectSpecified)
                                            {
                                                // The switch maps each listed enum member to its
                                                // literal text. For example, Item1 writes "1" and
                                                // Item writes an empty <InsertableObject/>. A value
                                                // not listed in the switch writes nothing.
                                                switch (prog_id.InsertableObject)
                                                {
                                                    case AppVManifestClasses.ST_BoolOrEmpty.@true:
                                                        XmlWriteWhiteSpace(xW, true, (level + 5));
                                                        xW.WriteElementString("InsertableObject", null, "true");
                                                        break;
                                                    case AppVManifestClasses.ST_BoolOrEmpty.@false:
                                                        XmlWriteWhiteSpace(xW, true, (level + 5));
                                                        xW.WriteElementString("InsertableObject", null, "false");
                                                        break;
                                                    case AppVManifestClasses.ST_BoolOrEmpty.Item1:
                                                        XmlWriteWhiteSpace(xW, true, (level + 5));
                                                        xW.WriteElementString("InsertableObject", null, "1");
                                                        break;
                                                    case AppVManifestClasses.ST_BoolOrEmpty.Item0:
                                                        XmlWriteWhiteSpace(xW, true, (level + 5));
                                                        xW.WriteElementString("InsertableObject", null, "0");
                                                        break;
                                                    // The member named Item stands for an empty value,
                                                    // and WriteElementString with an empty string still
                                                    // produces the element, with no content.
                                                    case AppVManifestClasses.ST_BoolOrEmpty.Item:
                                                        XmlWriteWhiteSpace(xW, true, (level + 5));
                                                        xW.WriteElementString("InsertableObject", null, "");
                                                        break;
                                                } // switch
                                            } // if there is a prog_id.InsertableObject attribute specified

                                            // StdFileEditingProtocol nests Server and a Verbs list
                                            // two levels further in, with each Verb at level+7 and
                                            // its fields at level+8.
                                            if (prog_id.StdFileEditingProtocol != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteStartElement("StdFileEditingProtocol", null);

                                                if (prog_id.StdFileEditingProtocol.Server != null)
                                                {
                                                    XmlWriteWhiteSpace(xW, true, (level + 6));
                                                    xW.WriteElementString("Server", null, prog_id.StdFileEditingProtocol.Server);
                                                }

                                                // <Verbs> is written even when its Verb array is
                                                // null, and the inner guard only skips the loop.
                                                if (prog_id.StdFileEditingProtocol.Verbs != null)
                                                {
                                                    XmlWriteWhiteSpace(xW, true, (level + 6));
                                                    xW.WriteStartElement("Verbs", null);

                                                    if (prog_id.StdFileEditingProtocol.Verbs.Verb != null)
                                                    {
                                                        foreach (AppVManifestClasses.CT_Verb verb in prog_id.StdFileEditingProtocol.Verbs.Verb)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteStartElement("Verb", null);

                                                            // Index is a plain string and Value is localizable
                                                            // text with its own WriteXml, so the two are written
                                                            // in different ways.
                                                            if (verb.Index != null)
                                                            {
                                                                XmlWriteWhiteSpace(xW, true, (level + 8));
                                                                xW.WriteElementString("Index", null, verb.Index);
                                                            }

                                                            if (verb.Value != null)
                                                            {
                                                                XmlWriteWhiteSpace(xW, true, (level + 8));
                                                                verb.Value.WriteXml(xW, "", "Value");
                                                            }

                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteEndElement(); // closes <Verb>
                                                        }
                                                    }

                                                    XmlWriteWhiteSpace(xW, true, (level + 6));
                                                    xW.WriteEndElement(); // closes <Verbs>
                                                }

                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteEndElement(); // closes <StdFileEditingProtocol>
                                            }

                                            // CurrentVersionProgId is the last child of each
                                            // ProgId, written after the StdFileEditingProtocol
                                            // block when present.
                                            if (prog_id.CurrentVersionProgId != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("CurrentVersionProgId", null, prog_id.CurrentVersionProgId);
                                            }

                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteEndElement(); // closes ProgId

                                        } // foreach ProgId
                                    } // if ProgId != null

                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteEndElement(); // closes <ProgIds>
                                } // if COM_Extension.ProgIds != null


                                /////////////// CT_TypeLibrary, etc
                                if (com_ext.TypeLibraries != null)
                                {
                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteStartElement("TypeLibraries", null);

                                    // The same pattern as ProgIds applies: a non-null
                                    // TypeLibraries container always writes its wrapper, and the
                                    // inner array guard only controls whether entries are added.
                                    if (com_ext.TypeLibraries.TypeLibrary != null)
                                    {
                                        foreach (AppVManifestClasses.CT_TypeLibrary type_lib in com_ext.TypeLibraries.TypeLibrary)
                                        {
                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteStartElement("TypeLibrary", null);

                                            if (type_lib.TypeLibraryId != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("TypeLibraryId", null, type_lib.TypeLibraryId);
                                            }

                                            // Type libraries nest the deepest in this method:
                                            // TypeLibrary, Versions, Version, Libraries, Library.
                                            // Each Library's Index, Win32 and Win64 fields end up
                                            // at level+9.
                                            if (type_lib.Versions != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteStartElement("Versions", null);

                                                if (type_lib.Versions.Version != null)
                                                {
                                                    foreach (AppVManifestClasses.CT_TypeLibraryVersion tl_version in type_lib.Versions.Version)
                                                    {
                                                        XmlWriteWhiteSpace(xW, true, (level + 6));
                                                        xW.WriteStartElement("Version", null);

                                                        if (tl_version.VersionNumber != null)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteElementString("VersionNumber", null, tl_version.VersionNumber);
                                                        }


                                                        if (tl_version.Name != null)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteElementString("Name", null, tl_version.Name);
                                                        }

                                                        if (tl_version.Flags != null)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteElementString("Flags", null, tl_version.Flags);
                                                        }

                                                        if (tl_version.HelpDirectory != null)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteElementString("HelpDirectory", null, tl_version.HelpDirectory);
                                                        }

                                                        // <Libraries> follows VersionNumber, Name, Flags and
                                                        // HelpDirectory inside each <Version>, and is
                                                        // written only when the object exists.
                                                        if (tl_version.Libraries != null)
                                                        {
                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteStartElement("Libraries", null);

                                                            // Each Library entry may hold Index, Win32 and Win64
                                                            // paths. Any null entry is skipped without affecting
                                                            // the others.
                                                            if (tl_version.Libraries.Library != null)
                                                            {
                                                                foreach (AppVManifestClasses.CT_TypeLibraryVersionListEntry list_entry in tl_version.Libraries.Library)
                                                                {
                                                                    XmlWriteWhiteSpace(xW, true, (level + 8));
                                                                    xW.WriteStartElement("Library", null);

                                                                    if (list_entry.Index != null)
                                                                    {
                                                                        XmlWriteWhiteSpace(xW, true, (level + 9));
                                                                        xW.WriteElementString("Index", null, list_entry.Index);
                                                                    }

                                                                    if (list_entry.Win32 != null)
                                                                    {
                                                                        XmlWriteWhiteSpace(xW, true, (level + 9));
                                                                        xW.WriteElementString("Win32", null, list_entry.Win32);
                                                                    }

                                                                    if (list_entry.Win64 != null)
                                                                    {
                                                                        XmlWriteWhiteSpace(xW, true, (level + 9));
                                                                        xW.WriteElementString("Win64", null, list_entry.Win64);
                                                                    }

                                                                    XmlWriteWhiteSpace(xW, true, (level + 8));
                                                                    xW.WriteEndElement(); // closes <Library>
                                                                }
                                                            }

                                                            XmlWriteWhiteSpace(xW, true, (level + 7));
                                                            xW.WriteEndElement(); // closes <Libraries>
                                                        }

                                                        XmlWriteWhiteSpace(xW, true, (level + 6));
                                                        xW.WriteEndElement(); // closes <Version>
                                                    }
                                                }

                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteEndElement(); // closes <Versions>
                                            }

                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteEndElement(); // closes <TypeLibrary>
                                        }
                                    }

                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteEndElement(); // closes <TypeLibraries>
                                }


                                /////////////// CT_AppId, etc
                                if (com_ext.AppIds != null)
                                {
                                    // AppIds is the last part of the COM block, after the
                                    // architecture, ProgId and type library parts. Each AppId
                                    // writes Name, AppId and RunAs when present.
                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteStartElement("AppIds", null);

                                    if (com_ext.AppIds.AppId != null)
                                    {
                                        foreach (AppVManifestClasses.CT_AppId app_id in com_ext.AppIds.AppId)
                                        {
                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteStartElement("AppId", null);

                                            if (app_id.Name != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("Name", null, app_id.Name);
                                            }

                                            if (app_id.AppId != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("AppId", null, app_id.AppId);
                                            }

                                            if (app_id.RunAs != null)
                                            {
                                                XmlWriteWhiteSpace(xW, true, (level + 5));
                                                xW.WriteElementString("RunAs", null, app_id.RunAs);
                                            }

                                            XmlWriteWhiteSpace(xW, true, (level + 4));
                                            xW.WriteEndElement(); // closes <AppId>
                                        }
                                    }

                                    XmlWriteWhiteSpace(xW, true, (level + 3));
                                    xW.WriteEndElement(); // closes <AppIds>
                                } // if AppIds != null


                                // <COM> and then <Extension> are closed at their opening depths on
                                // success. Only then does the loop move on to the next COM
                                // extension.
                                XmlWriteWhiteSpace(xW, true, (level + 2));
                                xW.WriteEndElement(); // closes <COM>

                                XmlWriteWhiteSpace(xW, true, (level + 1));
                                xW.WriteEndElement(); // closes <Extension>
                            }
                            catch (Exception e)
                            {
                                // This catch covers one COM extension. After logging, the loop
                                // continues with the next entry, not leaving the method.
                                DumpToEventlog(1, "DeploymentConfig write exception: " + e.Message, 1);
                            }
                        } // if (AppVManifestClasses.CT_Com)(extension.Item)).UIEditing_IsEnabled
                    } // if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVCOM)
                } // foreach (AppVManifestClasses.CT_Extension extension...
            }
            catch (Exception e)
            {
                // Reached only when walking the list itself fails. The <Extensions> wrapper is
                // still closed below if it was opened before the failure.
                DumpToEventlog(1, "Config/COM write exception: " + e.Message, 1);
            }

            // The wrapper is closed at the same level it was opened with. With no enabled COM
            // extensions nothing was opened, so nothing is closed.
            if (need_to_write_com_element == true)
            {
                XmlWriteWhiteSpace(xW, true, (level));
                xW.WriteEndElement(); // closes <Extensions>
            }
        } // end of WriteConfig_COMExtentionObjects

        /// <summary>
        /// Writes one architecture block of a COM extension, using the specific string as the
        /// element name, with a Class part and an Interfaces list below it. It is called once each
        /// for x86 and x64 and passes the xmlns flag through to the class writer.
        /// </summary>
        public void WriteConfig_COMExtentionObjects_ComSpecific(AppVManifestClasses.CT_ComArchSpecific item, XmlWriter xW, string specific, bool ImplementedCategoriesNeedsXmlnsAttribute, uint level)
        {
            XmlWriteWhiteSpace(xW, true, (level));
            // The element name comes from the caller, so "x86" or "x64" appears exactly as the
            // caller passes it.
            xW.WriteStartElement(specific, null);

            // The class data is written by WriteConfig_COMExtentionObjects_ComClass at level+1,
            // with the flag passed through unchanged.
            if (item.Class != null)
            {
                WriteConfig_COMExtentionObjects_ComClass(item.Class, xW, ImplementedCategoriesNeedsXmlnsAttribute, level + 1);
            }

            // <Interfaces> is written when the container exists. Each Interface in it writes
            // InterfaceId, Description, BaseInterface, NumMethods, ProxyStubClassId and
            // TypeLibrary in that order.
            if (item.Interfaces != null)
            {
                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteStartElement("Interfaces", null);

                if (item.Interfaces.Interface != null)
                {
                    foreach (AppVManifestClasses.CT_Interface the_interface in item.Interfaces.Interface)
                    {
                        XmlWriteWhiteSpace(xW, true, (level + 2));
                        xW.WriteStartElement("Interface", null);

                        if (the_interface.InterfaceId != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("InterfaceId", null, the_interface.InterfaceId);
                        }


                        if (the_interface.Description != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            the_interface.Description.WriteXml(xW, "", "Description");
                        }

                        if (the_interface.BaseInterface != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("BaseInterface", null, the_interface.BaseInterface);
                        }

                        // NumMethods has no null state and is written only when its Specified flag
                        // is set, using its ToString text. A count of zero is still written when
                        // flagged.
                        if (the_interface.NumMethodsSpecified)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("NumMethods", null, the_interface.NumMethods.ToString());
                        }

                        if (the_interface.ProxyStubClassId != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteElementString("ProxyStubClassId", null, the_interface.ProxyStubClassId);
                        }

                        // An interface's TypeLibrary reference holds only an id and a version
                        // number. The full type library definitions are written separately by the
                        // COM extension writer.
                        if (the_interface.TypeLibrary != null)
                        {
                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteStartElement("TypeLibrary", null);

                            if (the_interface.TypeLibrary.TypeLibraryId != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("TypeLibraryId", null, the_interface.TypeLibrary.TypeLibraryId);
                            }

                            if (the_interface.TypeLibrary.VersionNumber != null)
                            {
                                XmlWriteWhiteSpace(xW, true, (level + 4));
                                xW.WriteElementString("VersionNumber", null, the_interface.TypeLibrary.VersionNumber);
                            }

                            XmlWriteWhiteSpace(xW, true, (level + 3));
                            xW.WriteEndElement(); // closes <TypeLibrary>
                        }

                        XmlWriteWhiteSpace(xW, true, (level + 2));
                        xW.WriteEndElement(); // closes <Interface>
                    }
                }

                XmlWriteWhiteSpace(xW, true, (level + 1));
                xW.WriteEndElement(); // closes <Interfaces>
            }

            // Closing at the opening level keeps the caller's depths correct for the next
            // architecture block or the ProgIds part.
            XmlWriteWhiteSpace(xW, true, (level));
            xW.WriteEndElement(); // closes <x86> or <x64>
        }
    }
}
