/*
 * Adjusts the in-memory package manifest held in appxmanifest.MemoryManifest and writes two
 * external configuration XML files next to a package. The two AutoFix methods change the COM
 * integration mode and the full VFS write mode and return how many edits they made; the COM one
 * can also clear UIEditing_IsEnabled on entries in iapp.COMs that the new mode would no longer
 * publish. WriteDummyConfigFiles builds both file names from the package path and calls
 * WriteDummyDeploymentConfig and then WriteDummyUserConfig, giving them two thirds and one third
 * of the BackgroundWorker progress range. Each writer deletes any existing file, streams elements
 * through an XmlWriter, hands most subsystem sections to shared WriteConfig_ helpers, and logs any
 * exception instead of rethrowing it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using RepackageAppV.IAPP;

using System.Xml.Linq;


#pragma warning disable CS1591  // Warning CS1591 is for missing XML comments on publicly visible types and members

namespace RepackageAppV
{
    #region public class Repackage   

    public partial class RepackageAppv
    {
        //----------------------------------------------------------------------------------------
        /// <summary>
        /// Update AppVManifest COM integration setting
        /// </summary>
        /// <param name="newstate"></param>
        /// <param name="InProcess"></param>
        /// <param name="OutOfProcess"></param>
        /// <param name="UncheckPublishWhenAppropriate"></param>
        /// <returns></returns>
        public int AutoFix_UpdateCOMPublishing(AppVManifestClasses.ST_ComIntegrationState newstate, bool InProcess, bool OutOfProcess, bool UncheckPublishWhenAppropriate)
        {
            // Number of edits made, returned to the caller. A mode change counts one, and so does
            // each COM entry whose UIEditing_IsEnabled flag gets cleared.
            int count = 0;

            // Nothing changes and 0 is returned unless the manifest already has an extensions COM
            // element with an explicit Mode. This method never creates a COM mode from scratch.
            if (appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration != null
                && appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM != null
                && appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.ModeSpecified)
            {
                AppVManifestClasses.ST_ComIntegrationState prevstate = appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode;
                // The nested switches form a small state table keyed on (current mode, requested
                // mode). A request for the mode already set is a no-op, except Integrated to
                // Integrated, which still rewrites the in/out-of-process attributes.
                switch (prevstate)
                {
                    case AppVManifestClasses.ST_ComIntegrationState.Off:
                        switch (newstate)
                        {
                            // Off to Off makes no change and adds nothing to the count.
                            case AppVManifestClasses.ST_ComIntegrationState.Off:
                                break;
                            case AppVManifestClasses.ST_ComIntegrationState.Isolated:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                break;
                            // Moving into Integrated also needs the IntegratedCOMAttributes child,
                            // so it is created when missing before the two flags are written.
                            case AppVManifestClasses.ST_ComIntegrationState.Integrated:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                if (appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes == null)
                                {
                                    appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes = new AppVManifestClasses.CT_ExtConf_COMIntegratedCOMAttributes();
                                }
                                // Each Specified flag is set to true together with its value.
                                // Without it the serializer would leave the attribute out and the
                                // value set here would be lost.
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled = InProcess;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled = OutOfProcess;
                                break;
                        }
                        break;
                    // From Isolated, the transitions match the Off branch, with Isolated to
                    // Isolated as the no-op.
                    case AppVManifestClasses.ST_ComIntegrationState.Isolated:
                        switch (newstate)
                        {
                            case AppVManifestClasses.ST_ComIntegrationState.Isolated:
                                break;
                            case AppVManifestClasses.ST_ComIntegrationState.Off:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                break;
                            case AppVManifestClasses.ST_ComIntegrationState.Integrated:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                if (appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes == null)
                                {
                                    appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes = new AppVManifestClasses.CT_ExtConf_COMIntegratedCOMAttributes();
                                }
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled = InProcess;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled = OutOfProcess;
                                break;
                        }
                        break;
                    case AppVManifestClasses.ST_ComIntegrationState.Integrated:
                        switch (newstate)
                        {
                            // Isolated and Off share one branch. Leaving Integrated means no COM
                            // entry is published any more.
                            case AppVManifestClasses.ST_ComIntegrationState.Isolated:
                            case AppVManifestClasses.ST_ComIntegrationState.Off:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                // With UncheckPublishWhenAppropriate set, every COM entry still
                                // enabled is unchecked and counted. For example, three enabled
                                // entries plus the mode change give a count of 4.
                                if (UncheckPublishWhenAppropriate
                                    && iapp.COMs != null)
                                {
                                    foreach (IAPP_COM iappcom in iapp.COMs.Items)
                                    {
                                        if (iappcom.CtItem.UIEditing_IsEnabled)
                                        {
                                            count++;
                                            iappcom.CtItem.UIEditing_IsEnabled = false;
                                        }
                                    }
                                }
                                break;
                            // Staying Integrated counts one edit even though Mode does not change,
                            // because the attributes are rewritten from InProcess and
                            // OutOfProcess.
                            case AppVManifestClasses.ST_ComIntegrationState.Integrated:
                                count++;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = newstate;
                                if (appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes == null)
                                {
                                    appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes = new AppVManifestClasses.CT_ExtConf_COMIntegratedCOMAttributes();
                                }
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled = InProcess;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified = true;
                                appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled = OutOfProcess;

                                // Only entries whose server type is now switched off are
                                // unchecked. Entries with no matching in-process or local-server
                                // class stay enabled.
                                if (UncheckPublishWhenAppropriate
                                    && iapp.COMs != null)
                                {
                                    foreach (IAPP_COM iappcom in iapp.COMs.Items)
                                    {
                                        // With in-process COM off, an entry is unchecked if either
                                        // architecture has an in-process handler (non-empty) or an
                                        // in-process server (any non-null value).
                                        if (!InProcess)
                                        {
                                            if (iappcom.CtItem.HasX86)
                                            {
                                                // Every test also requires UIEditing_IsEnabled, so
                                                // after the first match clears the flag, later tests
                                                // for the same entry fail. Each entry therefore adds
                                                // at most one to the count, even if it has both x86
                                                // and x64 classes.
                                                if (iappcom.CtItem.x86.Class.InprocHandler != null
                                                    && iappcom.CtItem.x86.Class.InprocHandler.Length > 0
                                                    && iappcom.CtItem.UIEditing_IsEnabled)
                                                {
                                                    count++;
                                                    iappcom.CtItem.UIEditing_IsEnabled = false;
                                                }
                                                // Unlike the handler test above, the server test
                                                // checks only for null, so an empty InprocServer
                                                // string still counts as present.
                                                if (iappcom.CtItem.x86.Class.InprocServer != null
                                                    && iappcom.CtItem.UIEditing_IsEnabled)
                                                {
                                                    count++;
                                                    iappcom.CtItem.UIEditing_IsEnabled = false;
                                                }
                                            }
                                            if (iappcom.CtItem.HasX64)
                                            {
                                                if (iappcom.CtItem.x64.Class.InprocHandler != null
                                                    && iappcom.CtItem.x64.Class.InprocHandler.Length > 0
                                                    && iappcom.CtItem.UIEditing_IsEnabled)
                                                {
                                                    count++;
                                                    iappcom.CtItem.UIEditing_IsEnabled = false;
                                                }
                                                if (iappcom.CtItem.x64.Class.InprocServer != null
                                                    && iappcom.CtItem.UIEditing_IsEnabled)
                                                {
                                                    count++;
                                                    iappcom.CtItem.UIEditing_IsEnabled = false;
                                                }
                                            }
                                        }
                                        // With out-of-process COM off, a LocalServer on either
                                        // architecture causes the entry to be unchecked. If the
                                        // in-process test already cleared it, the flag check skips
                                        // it here.
                                        if (!OutOfProcess)
                                        {
                                            if (iappcom.CtItem.HasX86
                                                && iappcom.CtItem.x86.Class.LocalServer != null
                                                && iappcom.CtItem.UIEditing_IsEnabled)
                                            {
                                                count++;
                                                iappcom.CtItem.UIEditing_IsEnabled = false;
                                            }
                                            if (iappcom.CtItem.HasX64
                                                && iappcom.CtItem.x64.Class.LocalServer != null
                                                && iappcom.CtItem.UIEditing_IsEnabled)
                                            {
                                                count++;
                                                iappcom.CtItem.UIEditing_IsEnabled = false;
                                            }

                                        }
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
            // Returns 0 when no guard or branch made a change, so callers can tell whether the
            // manifest was touched.
            return count;
        }


        /// <summary>
        /// Auto fix VFS write mode
        /// </summary>
        /// <param name="VFSAllow">VFS write mode</param>
        /// <returns>count of fixes</returns>
        public int AutoFix_UpdateVFSWrite(bool VFSAllow)
        {
            // Either 0 or 1 is returned, because only a single manifest property is checked.
            int count = 0;

            // This condition amounts to "not specified, or specified with a different value". A
            // manifest with no explicit setting is always given one, even when VFSAllow is false.
            if (!appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteModeSpecified
                || (appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteModeSpecified
                    && VFSAllow != appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteMode))
            {
                // either VFS write mode not specified in manifest or it is specified and does not align with checkboxes
                // set VFS write mode in manifest to checkbox setting
                appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteMode = VFSAllow;
                // Setting Specified makes the serializer emit the attribute, so an explicit false
                // still reaches the manifest.
                appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteModeSpecified = true;
                count++;
            }



            // Reports 1 when the property was written and 0 when it already matched VFSAllow.
            return count;
        }


        /// <summary>
        /// Writes the internal AppXManifest and configuration xml files contained within the package root
        /// </summary>
        /// <param name="MemoryManifest"></param>
        /// <param name="FilePath"></param>
        public void WriteDummyConfigFiles(AppVManifestClasses.Added_Package MemoryManifest, string FilePath, BackgroundWorker worker, int start, int end)
        {
            // Drops the last five characters of the package path, for example "D:\out\App.appv"
            // becomes "D:\out\App". A path shorter than five characters throws
            // ArgumentOutOfRangeException here, before either file is written.
            string filename = FilePath.Substring(0, FilePath.Length - 5);

            // The deployment file gets the first two thirds of the progress range. With start 0
            // and end 90 it covers 0 to 60, using integer division.
            WriteDummyDeploymentConfig(MemoryManifest, filename + "_DeploymentConfig.xml", worker, start, start + ((end - start) * 2 / 3));
            worker?.ReportProgress(start + ((end - start) * 2 / 3));

            // The user file continues from the same two-thirds mark to end, so with start 0 and
            // end 90 it covers 60 to 90. The split point is computed the same way on both calls so
            // the two ranges meet exactly.
            WriteDummyUserConfig(MemoryManifest, filename + "_UserConfig.xml", worker, start + ((end - start) * 2 / 3), end);
            worker?.ReportProgress(end);

        }





        /// <summary>
        /// Writes the dummy DeploymentConfiguration file
        /// </summary>
        /// <param name="MemoryManifest"></param>
        /// <param name="FileNamePath"></param>
        /// <param name="worker"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void WriteDummyDeploymentConfig(AppVManifestClasses.Added_Package MemoryManifest, string FileNamePath, BackgroundWorker worker, int start, int end)
        {
            try
            {

                // Display name and package id become attributes of the root element. A missing
                // Properties or Identity throws, and the catch below logs it.
                string PackageDisplayName = MemoryManifest.Properties.DisplayName;
                string PackageId = MemoryManifest.Identity.AppV_PackageId;

                // The COM element is read without a null check. A manifest without an extensions
                // COM section makes the write fail inside the try and produces only a log entry.
                string ComMode = MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode.ToString();
                // Attribute defaults used when the manifest gives no explicit value: in-process
                // off, out-of-process on. These same defaults are repeated in
                // WriteDummyUserConfig.
                bool inprocenabled = false;
                bool outprocenabled = true;
                if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes != null)
                {
                    if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified)
                    {
                        inprocenabled = MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled;
                    }
                    if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified)
                    {
                        outprocenabled = MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled;
                    }
                }
                // An existing file at the target path is deleted first, so each run replaces the
                // previous output instead of appending to it.
                FileInfo file = new FileInfo(FileNamePath);
                if (file != null && file.Exists)
                    file.Delete();
                file = null;


                // UTF-8 with tab indentation. NewLineOnAttributes false keeps each element's
                // attributes on one line.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = System.Text.Encoding.UTF8,
                    Indent = true,
                    IndentChars = "\t",
                    NewLineOnAttributes = false
                };
                // The using block disposes the writer even when a helper throws, which releases
                // the file handle before the catch logs the error.
                using (XmlWriter w = XmlWriter.Create(FileNamePath, settings))
                {
                    w.WriteStartDocument();
                    XmlWriteWhiteSpace(w, true, 0);
                    // The header comment includes the running assembly version, read through
                    // reflection at write time.
                    w.WriteComment("  DeploymentConfigation.xml file created by SellaLor " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "  ");
                    XmlWriteWhiteSpace(w, true, 0);
                    // Explanatory comment placed at the top of the output, built with NLTabs for
                    // the line breaks and indentation inside the comment text.
                    string note = " OVERRIDE BEHAVIOR OF MANIFEST AND CONFIGURATION FILES" +
                        NLTabs(1) + "When this file is applied during package add, it enables the ability to override settings in the internal AppXManifest.xml file." +
                        NLTabs(1) + "Integration Subsystems can be enabled and disabled independently of this content." +
                        NLTabs(2) + "Thus if the Shortcuts element has parameter Enabled set to false, all shortcuts are ignored." +
                        NLTabs(2) + "If the Shortcuts element is missing, or is present with Enabled set to true with no <Extensions> sub-elements, the shortcuts of the internal file are used." +
                        NLTabs(2) + "Otherwise (if there is an <Extensions> child element), the shortcuts in this file override the publishing, for example:" +
                        NLTabs(3) + "<Shortcuts Enabled=\"true\"><Extensions></Extensions></Shortcuts>" +
                        NLTabs(2) + "will cause no shortcut publishing." +
                        NLTabs(1) + "This behavior applies to all subsystem elements that may contain an <Extensions> element." +
                        NLTabs(0);
                    w.WriteComment(note);
                    XmlWriteWhiteSpace(w, true, 0);
                    XmlWriteWhiteSpace(w, true, 0);
                    // Root element in the deploymentxmlns namespace. It holds a UserConfiguration
                    // section followed by a MachineConfiguration section.
                    w.WriteStartElement("DeploymentConfiguration", deploymentxmlns);
                    w.WriteAttributeString("PackageId", PackageId);
                    w.WriteAttributeString("DisplayName", PackageDisplayName);
                    // IgnorableNamespaces is written empty.
                    w.WriteAttributeString("IgnorableNamespaces", "");
                    XmlWriteWhiteSpace(w, true, 1);
                    // In this file the user section is nested one level deeper than in the
                    // standalone user file. That is why the depth values passed to the helpers
                    // here are one higher than in WriteDummyUserConfig.
                    w.WriteStartElement("UserConfiguration");

                    // The first two thirds of this method's own range are split into 12 steps.
                    // With start 0 and end 60: 60*2/3 = 40, and 40/12 = 3, so the reports are 3,
                    // 6, … 36, then 40 once UserConfiguration is closed.
                    int workerstep = (end - start) * 2 / 3 / 12;  // 12 elements in block below, these statements are time consuming, we will not report on every step

                    XmlWriteWhiteSpace(w, true, 2);
                    // Subsystems are written in a fixed order. Some come from the manifest through
                    // WriteConfig_ helpers, and the others are written inline as empty elements
                    // with Enabled="true".
                    w.WriteStartElement("Subsystems");
                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_Shortcuts(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_FileTypeAssociations(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 2));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_URLProtocols(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 3));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_SoftwareClients(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 4));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_AppPaths(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 5));

                    XmlWriteWhiteSpace(w, true, 3);
                    XmlWriteWhiteSpace(w, true, 3);
                    // COM is written inline rather than through a helper, so the mode and the two
                    // attributes computed above can be used.
                    w.WriteStartElement("COM", null);
                    w.WriteAttributeString("Mode", ComMode);
                    XmlWriteWhiteSpace(w, true, 4);
                    w.WriteStartElement("IntegratedCOMAttributes", null);
                    // bool.ToString gives "True" or "False", which is lowercased here to the
                    // "true" or "false" form of XML schema booleans.
                    w.WriteAttributeString("OutOfProcessEnabled", outprocenabled.ToString().ToLower());
                    w.WriteAttributeString("InProcessEnabled", inprocenabled.ToString().ToLower());
                    w.WriteEndElement();
                    // Any COM extension entries from the manifest are written inside the open COM
                    // element, after IntegratedCOMAttributes and before the element is closed.
                    WriteConfig_COMExtentionObjects(MemoryManifest, w, 4);
                    XmlWriteWhiteSpace(w, true, 3);
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 6));

                    XmlWriteWhiteSpace(w, true, 3);
                    XmlWriteWhiteSpace(w, true, 3);
                    // Objects, FileSystem, Fonts and Services carry no manifest data here. Each is
                    // always written as an enabled element with no children.
                    w.WriteStartElement("Objects");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 7));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_Registry_HKCU(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 8));

                    XmlWriteWhiteSpace(w, true, 3);
                    XmlWriteWhiteSpace(w, true, 3);
                    w.WriteStartElement("FileSystem");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 9));

                    XmlWriteWhiteSpace(w, true, 3);
                    XmlWriteWhiteSpace(w, true, 3);
                    w.WriteStartElement("Fonts");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 10));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_EnvironmentVariables(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 11));

                    XmlWriteWhiteSpace(w, true, 3);
                    XmlWriteWhiteSpace(w, true, 3);
                    w.WriteStartElement("Services");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 12));

                    // Closes Subsystems. Applications and user scripts follow as siblings of
                    // Subsystems inside UserConfiguration.
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteEndElement();

                    // Applications use the manifest passed in. User scripts take only the writer,
                    // so their content does not depend on the manifest.
                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_Applications(MemoryManifest, w, 1);

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_UserScripts(w, 1);


                    XmlWriteWhiteSpace(w, true, 1);
                    // Closes UserConfiguration, which marks the two-thirds point of this method's
                    // progress range.
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + ((end - start) * 2 / 3));

                    XmlWriteWhiteSpace(w, true, 1);





                    XmlWriteWhiteSpace(w, true, 1);
                    // Machine-wide section. Only the deployment file has it.
                    w.WriteStartElement("MachineConfiguration");

                    // The remaining third is split into 5 steps counted from start. With start 0
                    // and end 60: 60/3/5 = 4, so the values reported below are 4, 20, 12, 16 and
                    // 20, and then 60 at the end.
                    workerstep = (end - start) / 3 / 5;   // 5 element, these statements are time consuming, we will not report on every step

                    XmlWriteWhiteSpace(w, true, 2);
                    // Always written as enabled, with no manifest input.
                    w.WriteStartElement("ProductSourceURLOptOut");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + workerstep);

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteStartElement("Subsystems");
                    XmlWriteWhiteSpace(w, true, 3);
                    // Machine subsystems cover application capabilities and then the HKLM
                    // registry. HKCU registry was written earlier, in the user section.
                    WriteConfig_ApplicationCapabilities(MemoryManifest, w, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 5));

                    XmlWriteWhiteSpace(w, true, 3);
                    WriteConfig_Registry_HKLM(MemoryManifest, w, 2);

                    XmlWriteWhiteSpace(w, true, 2);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 3));

                    w.WriteEndElement();

                    XmlWriteWhiteSpace(w, true, 2);
                    // Machine scripts, like user scripts, are written from the writer alone.
                    WriteConfig_MachineScripts(w, 1);

                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 4));


                    XmlWriteWhiteSpace(w, true, 2);
                    // Child-process termination entries come from the class's appxmanifest instead
                    // of the MemoryManifest parameter. Only paths whose UIEditing_IsEnabled is
                    // true are written.
                    w.WriteStartElement("TerminateChildProcesses");
                    if (appxmanifest.MemoryManifest.TerminateChildProcesses.Application != null)
                    {
                        bool childenabled = false;
                        foreach (AppVManifestClasses.CT_ApplicationPath path in appxmanifest.MemoryManifest.TerminateChildProcesses.Application)
                        {
                            if (path.UIEditing_IsEnabled)
                            {
                                childenabled = true;
                                XmlWriteWhiteSpace(w, true, 3);
                                w.WriteStartElement("Application");
                                w.WriteAttributeString("Path", path.Path);
                                w.WriteEndElement();
                            }
                        }
                        // childenabled only controls the closing whitespace and the sample. If no
                        // path is enabled, a commented-out example Application line is written so
                        // the element is not left silently empty.
                        if (childenabled)
                        {
                            XmlWriteWhiteSpace(w, true, 2);
                        }
                        else
                        {
                            // When the Application collection is null, the element is written with
                            // no children and no sample comment.
                            XmlWriteWhiteSpace(w, true, 3);
                            w.WriteComment("<Application Path=\"[{AppVPackageRoot}]\\Contoso\\ContosoApp.EXE\" />");
                            XmlWriteWhiteSpace(w, true, 2);
                        }
                    }
                    w.WriteEndElement();

                    XmlWriteWhiteSpace(w, true, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 5));


                    // Closes MachineConfiguration. The next WriteEndElement closes the
                    // DeploymentConfiguration root.
                    w.WriteEndElement();


                    XmlWriteWhiteSpace(w, true, 0);

                    w.WriteEndElement();

                    XmlWriteWhiteSpace(w, true, 0);
                    // WriteEndDocument closes any element still open. Close flushes the file
                    // before the final progress report.
                    w.WriteEndDocument();
                    w.Close();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(end);
                }
            }
            catch (Exception ex)
            {
                // Every failure, from a missing manifest part to a file access error, ends here.
                // It is logged with DumpToEventlog and not rethrown, so WriteDummyConfigFiles goes
                // on to the user file anyway.
                DumpToEventlog(1, "DeploymentConfig write exception: " + ex.Message, 1);
            }
        }


        /// <summary>
        /// Writes the dummy user config file
        /// </summary>
        /// <param name="MemoryManifest"></param>
        /// <param name="FileNamePath"></param>
        /// <param name="worker"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void WriteDummyUserConfig(AppVManifestClasses.Added_Package MemoryManifest, string FileNamePath, BackgroundWorker worker, int start, int end)
        {
            try
            {

                string PackageDisplayName = MemoryManifest.Properties.DisplayName;
                string PackageId = MemoryManifest.Identity.AppV_PackageId;

                // Same COM mode and attribute defaults as the deployment writer: in-process false
                // and out-of-process true unless the manifest says otherwise. A missing COM
                // section throws and is logged below.
                string ComMode = MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode.ToString();
                bool inprocenabled = false;
                bool outprocenabled = true;
                if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes != null)
                {
                    if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified)
                    {
                        inprocenabled = MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled;
                    }
                    if (MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified)
                    {
                        outprocenabled = MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled;
                    }
                }
                // A previous user config file at this path is removed before it is rewritten.
                FileInfo file = new FileInfo(FileNamePath);
                if (file != null && file.Exists)
                    file.Delete();
                file = null;

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = System.Text.Encoding.UTF8,
                    Indent = true,
                    IndentChars = "\t",
                    NewLineOnAttributes = false
                };
                using (XmlWriter w = XmlWriter.Create(FileNamePath, settings))
                {
                    w.WriteStartDocument();
                    XmlWriteWhiteSpace(w, true, 0);
                    w.WriteComment("UserConfigation.xml file created by SellaLor " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    XmlWriteWhiteSpace(w, true, 0);
                    string note = " OVERRIDE BEHAVIOR OF MANIFEST AND CONFIGURATION FILES" +
                        NLTabs(1) + "When this file is applied during package publishing, it enables the ability to override settings in the internal AppXManifest.xml and DeploymentConfig.xml files." +
                        NLTabs(1) + "Integration Subsystems can be enabled and disabled independently of this content." +
                        NLTabs(2) + "Thus if the Shortcuts element has parameter Enabled set to false, all shortcuts are ignored." +
                        NLTabs(2) + "If the Shortcuts element is missing, or is present with Enabled set to true with no <Extensions> sub-element, the shortcuts of the internal file are used." +
                        NLTabs(2) + "Otherwise (if there is an <Extensions> child element), the shortcuts in this file override the publishing, for example:" +
                        NLTabs(3) + "<Shortcuts Enabled=\"true\"><Extensions></Extensions></Shortcuts>" +
                        NLTabs(2) + "will cause no shortcut publishing." +
                        NLTabs(1) + "This behavior applies to all subsystem elements that may contain an <Extensions> element." +
                        NLTabs(0);
                    w.WriteComment(note);
                    XmlWriteWhiteSpace(w, true, 0);
                    XmlWriteWhiteSpace(w, true, 0);
                    // Here UserConfiguration is the root, in the userxmlns namespace, and has no
                    // MachineConfiguration section. Every subsystem depth is one lower than in the
                    // deployment file.
                    w.WriteStartElement("UserConfiguration", userxmlns);

                    // there are 15 worker reports in this block
                    int workerstep = (end - start) / 14;  // these statements are time consuming, we will not report on every step
                    // This method's whole range is split into 14 steps. With start 60 and end 90,
                    // step = 30/14 = 2, so the reports run 62, 64, … 88 and then 90 at the end.
                    w.WriteAttributeString("PackageId", PackageId);
                    w.WriteAttributeString("DisplayName", PackageDisplayName);
                    w.WriteAttributeString("IgnorableNamespaces", "");
                    XmlWriteWhiteSpace(w, true, 1);
                    // The subsystems are listed in the same order as in the deployment file's user
                    // section, so the two files line up element by element.
                    w.WriteStartElement("Subsystems");
                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_Shortcuts(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep));

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_FileTypeAssociations(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 2));

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_URLProtocols(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 3));

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_SoftwareClients(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 4));

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_AppPaths(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 5));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    // The COM element is written inline, exactly as in the deployment writer, with
                    // lowercased boolean attributes followed by the COM extension objects.
                    w.WriteStartElement("COM", null);
                    w.WriteAttributeString("Mode", ComMode);
                    XmlWriteWhiteSpace(w, true, 3);
                    w.WriteStartElement("IntegratedCOMAttributes", null);
                    w.WriteAttributeString("OutOfProcessEnabled", outprocenabled.ToString().ToLower());
                    w.WriteAttributeString("InProcessEnabled", inprocenabled.ToString().ToLower());
                    w.WriteEndElement();
                    WriteConfig_COMExtentionObjects(MemoryManifest, w, 3);
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 6));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteStartElement("Objects");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 7));

                    XmlWriteWhiteSpace(w, true, 2);
                    WriteConfig_Registry_HKCU(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 8));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    // FileSystem, Fonts, Objects and Services are again always written as enabled
                    // with no manifest content.
                    w.WriteStartElement("FileSystem");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 9));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteStartElement("Fonts");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 10));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    // Environment variables come from the manifest through the shared helper, at
                    // the same relative position as in the deployment file.
                    WriteConfig_EnvironmentVariables(MemoryManifest, w, 1);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 11));

                    XmlWriteWhiteSpace(w, true, 2);
                    XmlWriteWhiteSpace(w, true, 2);
                    w.WriteStartElement("Services");
                    w.WriteAttributeString("Enabled", "true");
                    w.WriteEndElement();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 12));

                    XmlWriteWhiteSpace(w, true, 1);
                    // Closes Subsystems. Applications and user scripts follow directly under the
                    // root.
                    w.WriteEndElement();

                    XmlWriteWhiteSpace(w, true, 1);
                    // Depth 0 here matches depth 1 in the deployment file, since this file has one
                    // less level of nesting.
                    WriteConfig_Applications(MemoryManifest, w, 0);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 13));


                    XmlWriteWhiteSpace(w, true, 1);
                    WriteConfig_UserScripts(w, 0);
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(start + (workerstep * 14));

                    XmlWriteWhiteSpace(w, true, 0);


                    // Closes the UserConfiguration root. Nothing follows it except closing
                    // whitespace.
                    w.WriteEndElement();

                    XmlWriteWhiteSpace(w, true, 0);
                    w.WriteEndDocument();
                    w.Close();
                    // update the percent complete
                    if (worker != null)
                        worker.ReportProgress(end);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the caller still reports the end of the
                // progress range even if the file was not completed.
                DumpToEventlog(1, "UserConfig write exception: " + ex.Message, 1);
            }
        }
    }
    #endregion
}


#pragma warning restore CS1591
