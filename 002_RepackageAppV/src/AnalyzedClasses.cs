/*
 * Runs a set of independent MSIX compatibility checks against an App-V package and collects their
 * results. Each check class defined here sets a fixed issue record (ID, explanation, workaround,
 * Detected = false) in its constructor. Its RunAnalysis then inspects one kind of input: the
 * virtual registry, the in-memory App-V manifest, or the package's ingredient list. On the first
 * match it sets Detected to true and returns, and nothing here sets the flag back to false.
 * Analyzed4MSIX creates one instance of every check as fields, and CountIssues tallies their
 * Detected flags each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RepackageAppV
{
    /// <summary>
    /// Flags packages that register Office add-ins under any of four Office registry roots. A hit
    /// is a non-empty, non-default entry below an Addins\&lt;Office application&gt; key.
    /// </summary>
    public class MSIX_HasOfficePlugin
    {
        #region Analysis

        /// <summary>
        /// Because this is a field holding a struct, not a property, assignments such as
        /// CommonData.Detected = true change the stored value in place. A caller that copies
        /// CommonData into a local gets a snapshot, which later RunAnalysis calls will not update.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        /// <summary>
        /// Fills the issue record. Detected starts false, so an instance whose RunAnalysis is never
        /// called reports no issue.
        /// </summary>
        public MSIX_HasOfficePlugin()
        {
            CommonData.IssueID = "PLG_003";
            CommonData.Explain = "Traditional Office Plugin/addin components in the package may not be supported by Office when in MSIX format.";
            CommonData.Workaround = "Determine if required.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Walks root, then Addins, then each Office application subkey, then that subkey's items.
        /// It stops at the first qualifying item, and a missing key at any level skips only that
        /// branch. The vreg argument is used without a null check.
        /// </summary>
        public void RunAnalysis(VRegClass vreg)
        {
            // Covers the machine and user hives, each in both the native and the Wow6432Node view.
            // For example, a package with only
            // Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Excel\<item> is still
            // detected through the second entry.
            List<string> lstSoftwareKeys = new List<string>() {
                "Registry\\Machine\\Software\\Microsoft\\Office",
                "Registry\\Machine\\Software\\Wow6432Node\\Microsoft\\Office",
                "Registry\\User\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Office",
                "Registry\\User\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Office",
            };

            string addins_folder = "Addins";

            // Only these application subfolders of Addins are examined. An add-in under any other
            // subfolder name is not counted.
            List<string> lstOfcFolders = new List<string>() {
                "Word", 
                "Excel", 
                "PowerPoint", 
                "InfoPath", 
                "Outlook", 
                "Visio",
                "Project" 
            };

            foreach (string software_key in lstSoftwareKeys) 
            {
                VRegKey vreg_sw_root = vreg.FindKey(software_key);
                if (vreg_sw_root != null)
                {
                    VRegKey vreg_addins2 = vreg_sw_root.FindSubkey(addins_folder);
                    if (vreg_addins2 != null)
                    {
                        foreach (string ofc_key in lstOfcFolders)
                        {
                            VRegKey vreg_ofc_folder = vreg_addins2.FindSubkey(ofc_key);
                            if (vreg_ofc_folder != null)
                            {
                                // Counts sub-items directly under the application folder, not
                                // deeper descendants.
                                foreach (VRegItem addins in vreg_ofc_folder.SubItems)
                                {
                                    // Entries named "" or "@" are skipped, so a folder holding
                                    // nothing else does not trigger detection. An entry named, for
                                    // example, "MyAddin.Connect" does.
                                    if (!addins.Name.Equals("") && !addins.Name.Equals("@"))
                                    {
                                        CommonData.Detected = true;
                                        // Returning here ends the whole analysis, so the remaining
                                        // roots and applications are not scanned once one add-in
                                        // is found.
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages whose Run keys hold at least one live, non-empty entry, checked in the
    /// machine and user hives in native and Wow6432Node views.
    /// </summary>
    public class MSIX_HasRunKey
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasRunKey()
        {
            CommonData.IssueID = "RUN_001";
            CommonData.Explain = "Run Keys may not be supported by MSIX version. These are used to run or configure package components prior to the user running the application. In Affected MSIX packages, a loss of functionality may occur.";
            CommonData.Workaround = "Determine if required. App-V would also ignore these.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Calls Check4Run for all four keys unconditionally. A return inside Check4Run leaves only
        /// that call, so later keys are still scanned even after Detected is already true. That is
        /// harmless, because the flag is never cleared.
        /// </summary>
        public void RunAnalysis(VRegClass vreg)
        {
            string strKeyname_Mach_Run1 = "Registry\\MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            string strKeyname_Mach_Run2 = "Registry\\MACHINE\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
            string strKeyname_User_Run1 = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            string strKeyname_User_Run2 = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";

            Check4Run(vreg, strKeyname_Mach_Run1);
            Check4Run(vreg, strKeyname_Mach_Run2);
            Check4Run(vreg, strKeyname_User_Run1);
            Check4Run(vreg, strKeyname_User_Run2);
        }
        /// <summary>
        /// Inspects one key path. Every failure is swallowed, and then Detected simply stays as it
        /// was. The outer try covers lookup errors, and the inner try lets a single unreadable item
        /// be skipped while the loop moves on to the next one.
        /// </summary>
        private void Check4Run(VRegClass vreg, string sKeyname)
        {
            try
            {
                // A null registry model produces no detection rather than an exception.
                if (vreg != null)
                {
                    VRegKey vreg_key = vreg.FindKey(sKeyname);
                    // A key that exists but has no sub-items counts as no Run entry.
                    if (vreg_key != null && vreg_key.SubItems.Count > 0)
                    {
                        foreach (VRegItem run_item in vreg_key.SubItems)
                        {
                            try
                            {
                                // Items marked as deleted are ignored, so a package that only
                                // removes Run entries is not flagged.
                                if (!run_item.IsDelete)
                                {
                                    // Converts the item's raw data to text. The item qualifies
                                    // only when that text is non-null and has at least one
                                    // character. For example, data that converts to
                                    // "C:\App\tray.exe" triggers detection, while an empty value
                                    // does not.
                                    string item = StaticClass.Reg_DataArrayToString(run_item.Data);
                                    if (item != null && item.Length > 0)
                                    {
                                        CommonData.Detected = true;
                                        return;
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages with live, non-empty RunOnce entries, using the same four-view scan as the
    /// Run key check.
    /// </summary>
    public class MSIX_HasRunOnceKey
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasRunOnceKey()
        {
            CommonData.IssueID = "RUN_002";
            CommonData.Explain = "RunOnce Keys may not be supported by MSIX. These typically indicate that a reboot was needed during installation and not performed. Since some installation activities are lost, a loss of functionality may occur.";
            CommonData.Workaround = "This indicates an issue with the App-V package. It might be possible to repackage with App-V allowing the reboot, and then convert the package.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Calls Check4RunOnce for each of the four paths in turn. An early return inside a call
        /// does not stop the later calls.
        /// </summary>
        public void RunAnalysis(VRegClass vreg)
        {
            string strKeyname_Mach_Run1 = "Registry\\MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string strKeyname_Mach_Run2 = "Registry\\MACHINE\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string strKeyname_User_Run1 = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string strKeyname_User_Run2 = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\RunOnce";

            Check4RunOnce(vreg, strKeyname_Mach_Run1);
            Check4RunOnce(vreg, strKeyname_Mach_Run2);
            Check4RunOnce(vreg, strKeyname_User_Run1);
            Check4RunOnce(vreg, strKeyname_User_Run2);
        }
        /// <summary>
        /// Has the same logic and exception handling as Check4Run: skip deleted items, convert the
        /// data to a string, and detect on the first non-empty result. Only the key paths passed in
        /// differ.
        /// </summary>
        private void Check4RunOnce(VRegClass vreg, string sKeyname)
        {
            try
            {
                if (vreg != null)
                {
                    VRegKey vreg_key = vreg.FindKey(sKeyname);
                    if (vreg_key != null && vreg_key.SubItems.Count > 0)
                    {
                        foreach (VRegItem runonce_item in vreg_key.SubItems)
                        {
                            try
                            {
                                if (!runonce_item.IsDelete)
                                {
                                    string item = StaticClass.Reg_DataArrayToString(runonce_item.Data);
                                    if (item != null && item.Length > 0)
                                    {
                                        CommonData.Detected = true;
                                        return;
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages that carry a scheduled-task cache key in the virtual registry.
    /// </summary>
    public class MSIX_HasScheduledTask
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasScheduledTask()
        {
            CommonData.IssueID = "SCH_001";
            CommonData.Explain = "Windows Scheduled Tasks may not be supported by MSIX.In affected MSIX versions, the functionality provided will be missing. Often, the task is intended to provide update functionality, so you might not want the task anyway.";
            CommonData.Workaround = "Determine if required. The App-V package ignored these also.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Mere existence of the Tasks key is enough; its contents are never inspected. The four
        /// lookups run in order and the first one found ends the method. The vreg argument is used
        /// without a null check.
        /// </summary>
        public void RunAnalysis(VRegClass vreg)
        {
            if (vreg.FindKey("Registry\\Machine\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Schedule\\TaskCache\\Tasks") != null)
            {
                CommonData.Detected = true;
                return;
            }

            if (vreg.FindKey("Registry\\Machine\\Software\\Wow3264Node\\Microsoft\\Windows NT\\CurrentVersion\\Schedule\\TaskCache\\Tasks") != null)
            {
                CommonData.Detected = true;
                return;
            }

            if (vreg.FindKey("Registry\\User\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Schedule\\TaskCache\\Tasks") != null)
            {
                CommonData.Detected = true;
                return;
            }

            if (vreg.FindKey("Registry\\User\\Software\\[{AppVCurrentUserSID}]\\Wow3264Node\\Microsoft\\Windows NT\\CurrentVersion\\Schedule\\TaskCache\\Tasks") != null)
            {
                CommonData.Detected = true;
                return;
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages whose App-V manifest declares any machine-level or user-level script.
    /// </summary>
    public class MSIX_HasScripts
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasScripts()
        {
            CommonData.IssueID = "SCR_001";
            CommonData.Explain = "Scripts may not be supported by MSIX version. This App-V package has scripts used to affect the application. In MSIX, this functionality is partially available usig the PSF.";
            CommonData.Workaround = "PSF supports start/end application scripts with a run only once feature if needed. Add/Publish does not exist, but a start of applicatio with run once will usually suffice. Unlike App-V, MSIX scripts run in the user context so this does not work for installing dependencies.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// The else-if chains act as one OR per group. A script slot counts only when it exists and
        /// its Path is non-empty, and a slot with an empty Path is treated as absent. The machine
        /// group is tested first; the user group is reached only if the machine group finds
        /// nothing.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            // were any scripts used?
            if (appxmanifest.MemoryManifest.AppV_MachineScripts != null)
            {
                // The machine group has four slots: AddPackage, PublishPackage, RemovePackage and
                // UnpublishPackage. For example, a RemovePackage script with Path "cleanup.cmd" is
                // enough by itself to set Detected.
                if (appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
            }

            // The user group has six slots: ExitProcess, PublishPackage, StartProcess,
            // StartVirtualEnvironment, TerminateVirtualEnvironment and UnpublishPackage. A null
            // AppV_UserScripts skips them all.
            if (appxmanifest.MemoryManifest.AppV_UserScripts != null)
            {
                if (appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
                else if (appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Path != null
                    && appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Path.Length > 0)
                {
                    CommonData.Detected = true;
                    return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages whose manifest has any extension in the App-V service category.
    /// </summary>
    public class MSIX_HasService
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record; CountIssues reads the flag from
        /// here.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        /// <summary>
        /// Returns fixed text that differs from the CommonData.Explain set in the constructor. The
        /// two are not linked, so changing one does not change the other.
        /// </summary>
        public string Explain
        {
            get
            {
                return "Windows Services are supported by MSIX, but differently. In MSIX, the services are published externally. The MMPT will miss command line arguments to services that are exe format.";
            }
        }
        public string Workaround
        {
            get
            {
                return "SellaLorX will detect and fix the arguments for services that use them.";
            }
        }
        /// <summary>
        /// Separate auto-property. It starts false and is set true alongside CommonData.Detected.
        /// CountIssues in Analyzed4MSIX reads only CommonData.Detected.
        /// </summary>
        public bool Detected { get; set; }

        public MSIX_HasService()
        {
            CommonData.IssueID = "SVC_001";
            CommonData.Explain = "Windows Services inside the package will be supported by MSIX externally. In MSIX, the services are published externally. The MMPT will miss command line arguments to services that are exe format.";
            CommonData.Workaround = "SellaLorX will detect and fix the arguments for services that use them. Unlike other MSIX packages, the MSIX package with services requires elevation to install.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Scans the extension list and stops at the first service extension. An empty list leaves
        /// both flags false.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVService)
                {
                    Detected = true;
                    CommonData.Detected = true;
                    return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages with at least one shortcut extension that passes command-line arguments.
    /// </summary>
    public class MSIX_ShortcutsHaveArguments
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutsHaveArguments()
        {
            CommonData.IssueID = "SHC_001";
            CommonData.Explain = "Shortcut arguments may not be supported by MMPT, or may be incorrectly supported. This package contains at least one shortcut with arguments for the command line. In versions where MSIX does not support these arguments, they will be ignored.";
            CommonData.Workaround = "The PsfLauncher is the common fix for the MSIX package. SellaLorX will detect and fix accordingly.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Each shortcut-category extension's Item is cast to CT_Shortcut. The first shortcut with
        /// a non-empty Arguments string sets Detected and ends the scan.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            // any shortcut with arguments?

            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    AppVManifestClasses.CT_Shortcut itemShortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                    // For example, Arguments "/safe" triggers detection, while null or "" does
                    // not.
                    if (itemShortcut.Arguments != null && itemShortcut.Arguments.Length > 0)
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags shortcuts that set a working directory and whose application is treated as inside the
    /// package.
    /// </summary>
    public class MSIX_ShortcutsSetsCWD
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutsSetsCWD()
        {
            CommonData.IssueID = "SHC_002";
            CommonData.Explain = "Shortcuts explicitly setting working directory may not be supported by MSIX version without help. When the MMPT processes these shortcuts, they will launch applications with the working directory set to the System32 folder. Operations dependent on the working directory may fail.";
            CommonData.Workaround = "The PsfLauncher is the common fix for the MSIX package. SellaLorX will detect and fix accordingly.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// For every shortcut extension, searches the manifest's application list for the entry
        /// whose Id equals the shortcut's ApplicationId.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    // Any exception while handling one shortcut, such as a failed cast or a null
                    // Id, is swallowed, and the scan moves on to the next extension.
                    try
                    {
                        AppVManifestClasses.CT_Shortcut ext_shortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                        // This inner loop runs once per shortcut, so the cost grows as shortcuts ×
                        // applications.
                        foreach (AppVManifestClasses.CT_Application an_application in
                                appxmanifest.MemoryManifest.Applications.Application)
                        {
                            // An application with no TargetInPackage value counts as in-package
                            // here. For example, Id "App1" with TargetInPackage unset, matched by
                            // a shortcut with ApplicationId "App1" and WorkingDirectory "C:\App",
                            // is detected. The same application with TargetInPackage explicitly
                            // false is not.
                            if ((!an_application.TargetInPackage_HasValue || an_application.TargetInPackage) &&
                                (ext_shortcut.WorkingDirectory != null && ext_shortcut.WorkingDirectory.Length > 0) &&
                                (an_application.Id.Equals(ext_shortcut.ApplicationId)))
                            {
                                CommonData.Detected = true;
                                return;
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags shortcuts whose working directory is the folder of their own target when the package
    /// also holds a DLL in that same folder.
    /// </summary>
    public class MSIX_ShortcutsDefaultsCWDWithDlls
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutsDefaultsCWDWithDlls()
        {
            CommonData.IssueID = "SHC_003";
            CommonData.Explain = "Shortcuts expecting a defaulted working directory to find dlls may not be supported by MSIX without help. When the MMPT processes shortcuts that do not explicitly set the working directory get the System32 folder for the working directory instead of the expected folder containing the target applications. Operations dependent on the working directory may fail.";
            CommonData.Workaround = "The PsfLauncher is the common fix for the MSIX package. SellaLorX will detect and fix accordingly.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Compares each shortcut against the whole ingredient list, so the cost grows as shortcuts
        /// × ingredients. All path comparisons use upper-cased text, so differences in letter case
        /// do not matter.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest, Ingredients ingredients)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    // A failure on one shortcut, including a target with no backslash, is
                    // swallowed and only that shortcut is skipped.
                    try
                    {
                        AppVManifestClasses.CT_Shortcut ext_shortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                        // Shortcuts with no working directory set are skipped entirely by this
                        // check.
                        if (ext_shortcut.WorkingDirectory != null && ext_shortcut.WorkingDirectory.Length > 0)
                        {
                            // Takes everything before the last backslash of Target. For example,
                            // "C:\App\bin\app.exe" gives "C:\App\bin". A target with no backslash
                            // makes LastIndexOf return -1, and Substring(0, -1) throws, which the
                            // catch below absorbs.
                            string other = ext_shortcut.Target.Substring(0, ext_shortcut.Target.LastIndexOf('\\'));
                            // Case-insensitive match. Working directory "c:\app\BIN" equals
                            // "C:\App\bin". A trailing backslash on the working directory, such as
                            // "C:\App\bin\", makes the comparison fail.
                            if (other.ToUpper().Equals(ext_shortcut.WorkingDirectory.ToUpper()))
                            {
                                // look for dlls in package
                                foreach (Ingredient ingredient in ingredients.IngredientList)
                                {
                                    // is there a dll in this folder?
                                    if (ingredient.SourceName.ToUpper().EndsWith(".DLL")
                                         && ingredient.SourceName.LastIndexOf('\\') >= 0
                                         && ingredient.SourceName.Substring(0, ingredient.SourceName.LastIndexOf('\\')).ToUpper().Equals(other.ToUpper()))
                                    {
                                        // Reached when an ingredient such as
                                        // "C:\App\bin\helper.dll" sits directly in the target
                                        // folder. A DLL in a subfolder such as
                                        // "C:\App\bin\x64\helper.dll" does not match. The
                                        // LastIndexOf >= 0 test guards the Substring call on the
                                        // ingredient name.
                                        CommonData.Detected = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags shortcuts whose application is explicitly marked as not targeting a file inside the
    /// package.
    /// </summary>
    public class MSIX_ShortcutToNativeExe
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutToNativeExe()
        {
            CommonData.IssueID = "SHC_004";
            CommonData.Explain = "Shortcuts to native applications may not be supported by MSIX without help. The MMPT will ignore such shortcuts.";
            CommonData.Workaround = "The PsfLauncher is the common fix for the MSIX package when the native application is part of the OS. SellaLorX will detect and fix accordingly.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// The ingredients parameter is not read; detection depends only on the manifest.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest, Ingredients ingredients)
        {
            // Is there at least one shortcut to a native application
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    try
                    {
                        AppVManifestClasses.CT_Shortcut ext_shortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                        // Unlike the working-directory check, an unset TargetInPackage does not
                        // count here. The flag must be present and false, on an application whose
                        // Id equals the shortcut's ApplicationId. Exceptions on one shortcut are
                        // swallowed and the scan continues.
                        foreach (AppVManifestClasses.CT_Application an_application in
                                appxmanifest.MemoryManifest.Applications.Application)
                        {
                            // shortcut target in package must be false for this to be native
                            if ((an_application.Id.Equals(ext_shortcut.ApplicationId)) &&
                                (an_application.TargetInPackage_HasValue) &&
                                (!an_application.TargetInPackage))
                            {
                                CommonData.Detected = true;
                                return;
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags shortcut extensions whose link file lies in a Startup folder.
    /// </summary>
    public class MSIX_ShortcutInStartupFolder
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutInStartupFolder()
        {
            CommonData.IssueID = "SHC_005";
            CommonData.Explain = "Shortcuts placed in Startup Folder may not be supported by MMPT and are ignored.";
            CommonData.Workaround = "SellaLorX can detect and fix these.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// There is no try block here, so an extension whose Item is not a CT_Shortcut would
        /// propagate an exception to the caller.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    AppVManifestClasses.CT_Shortcut itemShortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                    // Case-insensitive substring test on the link's File path.
                    // "...\Programs\Startup\App.lnk" upper-cases to contain "STARTUP\" and
                    // matches. A path without a backslash right after "Startup" does not.
                    if (itemShortcut.File != null && itemShortcut.File.Length > 0
                        && itemShortcut.File.ToUpper().Contains("STARTUP\\"))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages where two or more shortcut extensions point at exactly the same target
    /// string.
    /// </summary>
    public class MSIX_ShortcutsHaveSameTarget
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutsHaveSameTarget()
        {
            CommonData.IssueID = "SHC_006";
            CommonData.Explain = "Two shortcuts with same target may not be supported by MSIX. The MMPT will only support the first one.";
            CommonData.Workaround = "The PsfLauncher can be used to solve this.  SellaLorX will detect if different arguments are used in the shortcuts and support all instances with unique arguments.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Compares every shortcut against every shortcut, so the work grows with the square of the
        /// shortcut count. It stops at the first target seen more than once.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    AppVManifestClasses.CT_Shortcut itemShortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                    // Shortcuts with a null or empty target are never used as the reference value.
                    if (itemShortcut.Target != null && itemShortcut.Target.Length > 0)
                    {
                        // The inner loop also visits the outer shortcut itself, so a unique target
                        // always counts 1. That is why the test below is > 1, not > 0.
                        int instances = 0;
                        foreach (AppVManifestClasses.CT_Extension extension2 in appxmanifest.MemoryManifest.Extensions.ExtensionList)
                        {
                            if (extension2.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                            {
                                AppVManifestClasses.CT_Shortcut itemShortcut2 = ((AppVManifestClasses.CT_Shortcut)extension2.Item);

                                // String.Equals here is case-sensitive. For example,
                                // "C:\App\app.exe" and "C:\App\App.exe" count as different
                                // targets, while two shortcuts both targeting "C:\App\app.exe"
                                // give instances = 2 and are detected.
                                if (itemShortcut2.Target != null
                                    && itemShortcut.Target.Equals(itemShortcut2.Target))
                                {
                                    ++instances;
                                }
                            }
                        }
                        if (instances > 1)
                        {
                            CommonData.Detected = true;
                            return;
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Reports the inverse of the other shortcut checks: it is detected when the manifest has no
    /// shortcut extension at all.
    /// </summary>
    public class MSIX_ShortcutsMissing
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutsMissing()
        {
            CommonData.IssueID = "SHC_007";
            CommonData.Explain = "MSIX packages (other than addons) generally require a shortcut. This can be ignored if the application uses a FTA or URL Protocol handler to launch.";
            CommonData.Workaround = "Fix the package to have a shortcut, or possibly use as an MSIX addon package.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// An empty extension list, or one with only non-shortcut categories, falls through the
        /// loop and sets Detected.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    // Finding any single shortcut is enough to leave Detected false, so the rest
                    // of the list is not examined.
                    return;
                }
            }
            CommonData.Detected = true;
        }
        #endregion
    }

    /// <summary>
    /// Flags shortcuts whose target is a file other than an .exe.
    /// </summary>
    public class MSIX_ShortcutToFile
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_ShortcutToFile()
        {
            CommonData.IssueID = "SHC_008";
            CommonData.Explain = "Shortcuts that point to non-executable files as the target may not be supported by MSIX. The MMPT will ignore them.";
            CommonData.Workaround = "The PsfLauncher may be used.  SellaLorX will detect these and support as a shell launch, involking the current FTA default command against this file by file type.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Stops at the first shortcut with a non-.exe target. Shortcuts with null or empty targets
        /// are ignored rather than flagged.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVShortcut)
                {
                    AppVManifestClasses.CT_Shortcut itemShortcut = ((AppVManifestClasses.CT_Shortcut)extension.Item);
                    // The extension test is case-insensitive. For example, "C:\App\Readme.txt" is
                    // detected, "C:\App\APP.EXE" is not, and "C:\App\app.exe.lnk" is detected
                    // because only the final suffix counts.
                    if (itemShortcut.Target != null
                        && itemShortcut.Target.Length > 0
                        && !itemShortcut.Target.ToUpper().EndsWith(".EXE"))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages declaring any software-client extension.
    /// </summary>
    public class MSIX_HasSoftwareClient
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasSoftwareClient()
        {
            CommonData.IssueID = "SWC_001";
            CommonData.Explain = "Software Client Registrations may not be supported by MMPT. The OS has vendor replaceable functionality for a few things supported by this registration.  Email client and Internet Browser are the most important of these. In MSIX versions affected by this, the application in this package might not become the default application for the intended functionality.";
            CommonData.Workaround = "Test and determine if required.  Browsers often register this way, but have other means of becomming the default.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Only the category is checked; the extension's content is not inspected.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVSoftwareClient)
                {
                    CommonData.Detected = true;
                    return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages whose App-V manifest properties turn on full VFS write mode.
    /// </summary>
    public class MSIX_VFSWrites
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_VFSWrites()
        {
            CommonData.IssueID = "VFS_001";
            CommonData.Explain = "The package contains a setting to allow VFS writes. This may not be available by default in via the MMPT.";
            CommonData.Workaround = "SellaLorX can usually detect the need based on file types in the package and fix. Shimming, such as by the PSF FileRedirectionFixup or MfrFixup, and/or the InstalledLocationVirtualization extension, may be necessary for copy on write functionality.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// The property test sits inside the loop over extensions, so it runs only when the
        /// extension list has at least one entry. With an empty list, Detected stays false whatever
        /// the property holds.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                // Any exception while reading the properties, for example a null Properties
                // object, is swallowed, and the next iteration tries again.
                try
                {
                    // Both conditions must hold: the value must be specified, and it must be true.
                    // A specified false or an unspecified value does not count.
                    if ((appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteModeSpecified)
                        && (appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteMode))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
                catch { }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flags packages that contain MOF files, found from the ingredient list.
    /// </summary>
    public class MSIX_HasWmiProvider
    {
        #region Analysis

        /// <summary>
        /// Mutable struct field holding this check's issue record.
        /// </summary>
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasWmiProvider()
        {
            CommonData.IssueID = "SWC_001";
            CommonData.Explain = "WMI Providers may not be supported by MSIX. The WMI service has no visibility to the provider running inside the container. A loss of functionality is possible.";
            CommonData.Workaround = "Determine if required. No workaround is known.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Stops at the first ingredient whose package name ends in .MOF, compared
        /// case-insensitively, so "Schema.mof" matches. Nothing here catches exceptions, so a null
        /// PackageName would reach the caller.
        /// </summary>
        public void RunAnalysis(Ingredients ingredients)
        {
            // any MOF files in package
            foreach (Ingredient ing in ingredients.IngredientList)
            {
                // This check uses PackageName, whereas the DLL check above uses SourceName.
                if (ing.PackageName.ToUpper().EndsWith(".MOF"))
                {
                    CommonData.Detected = true;
                    return;
                }
            }
        }
        #endregion
    }

    // ================ Main Collector Class Definition ================

    public struct MSIX_AnalCommonData
    {
        /// <summary>
        /// IssueID is a short code such as "PLG_003", assigned by each check's constructor. Explain
        /// and Workaround hold the user-facing text for that issue.
        /// </summary>
        public string IssueID { get; set; }
        public string Explain { get; set; }
        public string Workaround { get; set; }
        /// <summary>
        /// Each check class defined here sets Detected to false in its constructor and only ever
        /// sets it to true inside RunAnalysis.
        /// </summary>
        public bool Detected { get; set; }
    }

    /// <summary>
    /// Holds one instance of each MSIX check, created together with this object. The checks'
    /// RunAnalysis methods are invoked from elsewhere, and this class only reports the combined
    /// result.
    /// </summary>
    public class Analyzed4MSIX
    {
        /// <summary>
        /// Recomputed on every read by testing each check's CommonData.Detected, with no caching.
        /// The result ranges from 0 to the 34 checks listed, and reflects only the analyses run so
        /// far.
        /// </summary>
        public int CountIssues
        {
            get
            {
                // Each true flag adds exactly one. A check that found several matching items still
                // counts once, because its RunAnalysis stops at the first match.
                Int32 detected = 0;
                if (ShortcutsHaveArguments.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutsSetsCWD.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutsDefaultsCWDWithDlls.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutToNativeExe.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutInStartupFolder.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutsHaveSameTarget.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutsMissing.CommonData.Detected)
                {
                    ++detected;
                }
                if (ShortcutToFile.CommonData.Detected)
                {
                    ++detected;
                }
                if (FTAHasShellExtension.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasAppPath4Dlls.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasAppPath4Exes.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasAppCapabilitiesRegistration.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasService.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasFonts.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasActiveX.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasBrowserPlugin.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasOfficePlugin.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasEnvVars.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasEtwFormatter.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasWmiProvider.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasScheduledTask.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasRunKey.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasRunOnceKey.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasSoftwareClient.CommonData.Detected)
                {
                    ++detected;
                }
                if (ExposesCOM.CommonData.Detected)
                {
                    ++detected;
                }
                if (DeletionMarkersFilesFolders.CommonData.Detected)
                {
                    ++detected;
                }
                if (DeletionMarkersRegistry.CommonData.Detected)
                {
                    ++detected;
                }
                if (Drivers.CommonData.Detected)
                {
                    ++detected;
                }
                if (HasScripts.CommonData.Detected)
                {
                    ++detected;
                }
                if (AppDataLocal.CommonData.Detected)
                {
                    ++detected;
                }
                if (AppDataRoaming.CommonData.Detected)
                {
                    ++detected;
                }
                if (AppDataCommon1.CommonData.Detected)
                {
                    ++detected;
                }
                if (AppDataCommon2.CommonData.Detected)
                {
                    ++detected;
                }
                if (VFSWrites.CommonData.Detected)
                {
                    ++detected;
                }

                // For example, if only ShortcutsMissing and HasRunKey were detected, this returns
                // 2.
                return detected;
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body of this class, so every check's issue
        /// record is filled in as soon as Analyzed4MSIX exists. Adding a new check requires both a
        /// field here and a matching test in CountIssues; otherwise it will not be counted.
        /// </summary>
        public MSIX_ShortcutsHaveArguments ShortcutsHaveArguments = new MSIX_ShortcutsHaveArguments();
        public MSIX_ShortcutsSetsCWD ShortcutsSetsCWD = new MSIX_ShortcutsSetsCWD();
        public MSIX_ShortcutsDefaultsCWDWithDlls ShortcutsDefaultsCWDWithDlls = new MSIX_ShortcutsDefaultsCWDWithDlls();
        public MSIX_ShortcutToNativeExe ShortcutToNativeExe = new MSIX_ShortcutToNativeExe();
        public MSIX_ShortcutInStartupFolder ShortcutInStartupFolder = new MSIX_ShortcutInStartupFolder();
        public MSIX_ShortcutsHaveSameTarget ShortcutsHaveSameTarget = new MSIX_ShortcutsHaveSameTarget();
        public MSIX_ShortcutsMissing ShortcutsMissing = new MSIX_ShortcutsMissing();
        public MSIX_ShortcutToFile ShortcutToFile = new MSIX_ShortcutToFile();
        public MSIX_FTAHasShellExtension FTAHasShellExtension = new MSIX_FTAHasShellExtension();
        public MSIX_HasAppPath4Dlls HasAppPath4Dlls = new MSIX_HasAppPath4Dlls();
        public MSIX_HasAppPath4Exes HasAppPath4Exes = new MSIX_HasAppPath4Exes();
        public MSIX_HasAppCapabilitiesRegistration HasAppCapabilitiesRegistration = new MSIX_HasAppCapabilitiesRegistration();
        public MSIX_HasService HasService = new MSIX_HasService();
        public MSIX_HasFonts HasFonts = new MSIX_HasFonts();
        public MSIX_HasActiveX HasActiveX = new MSIX_HasActiveX();
        public MSIX_HasBrowserPlugin HasBrowserPlugin = new MSIX_HasBrowserPlugin();
        public MSIX_HasOfficePlugin HasOfficePlugin = new MSIX_HasOfficePlugin();
        public MSIX_HasEnvVars HasEnvVars = new MSIX_HasEnvVars();
        public MSIX_HasEtwFormatter HasEtwFormatter = new MSIX_HasEtwFormatter();
        public MSIX_HasWmiProvider HasWmiProvider = new MSIX_HasWmiProvider();
        public MSIX_HasScheduledTask HasScheduledTask = new MSIX_HasScheduledTask();
        public MSIX_HasRunKey HasRunKey = new MSIX_HasRunKey();
        public MSIX_HasRunOnceKey HasRunOnceKey = new MSIX_HasRunOnceKey();
        public MSIX_HasSoftwareClient HasSoftwareClient = new MSIX_HasSoftwareClient();
        public MSIX_ExposesCOM ExposesCOM = new MSIX_ExposesCOM();
        public MSIX_DeletionMarkersFilesFolders DeletionMarkersFilesFolders = new MSIX_DeletionMarkersFilesFolders();
        public MSIX_DeletionMarkersRegistry DeletionMarkersRegistry = new MSIX_DeletionMarkersRegistry();
        public MSIX_Drivers Drivers = new MSIX_Drivers();
        public MSIX_HasScripts HasScripts = new MSIX_HasScripts();
        public MSIX_AppDataLocal AppDataLocal = new MSIX_AppDataLocal();
        public MSIX_AppDataRoaming AppDataRoaming = new MSIX_AppDataRoaming();
        public MSIX_AppDataCommon1 AppDataCommon1 = new MSIX_AppDataCommon1();
        public MSIX_AppDataCommon2 AppDataCommon2 = new MSIX_AppDataCommon2();
        public MSIX_VFSWrites VFSWrites = new MSIX_VFSWrites();
    }
}
