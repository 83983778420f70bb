/*
 * Repairs problems that package analysis found in the App-V package held in Current_RepackageAppV.
 * The fixes edit the in-memory manifest (appxmanifest.MemoryManifest), the iapp model and the
 * virtual registry together, so the three agree. Each click handler takes its Button, shows a wait
 * cursor and calls a matching worker method. It then refreshes the affected lists or tabs and
 * turns the button into a disabled "Fixed" button. Each worker wraps its edits in try/catch, logs
 * any exception through EventWriteFixupError under its fixup name and then returns false. Shortcut
 * fixes route a shortcut through cmd.exe or reg.exe, or adjust backslashes in its arguments.
 * Capability fixes replay per-FTA auto fixes, and App Path fixes add App Paths entries, trim their
 * Path lists, or move PATH additions out of environment variables into App Paths.
 */
using Microsoft.Win32;
using RepackageAppV;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static SellaLor.SELLALOR_PROVIDER;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region ShortcutIssues

        /// <summary>
        /// Makes the shortcut whose File equals the given value launch through "[{System}]\cmd.exe
        /// /c", and makes both the manifest application list and the iapp AppIds list hold a
        /// cmd.exe entry. It first notes whether cmd.exe is already present in each list. If it is,
        /// the shortcut's old application entry is dropped; if not, that old entry is renamed in
        /// place to cmd.exe. A brand-new cmd.exe entry is built only where neither case applied.
        /// The method returns true whenever no exception occurred, even when no shortcut matched.
        /// </summary>
        private bool But_ShortcutIssuesFixCmdBatItemDetail(string shortcut)
        {
            bool ret = false;
            try
            {
                // Becomes true when the manifest already has an application with Id
                // "[{System}]\cmd.exe", or once the shortcut's own application entry has been
                // renamed to that Id. While it is true, no new manifest entry is created below.
                bool add_sysCMD_if_Not_Exists = false;
                // Plays the same role for the iapp AppIds list; appid_sysCMD keeps the existing
                // cmd.exe AppId so the shortcut can be linked to it.
                bool add_sysCMD_AppId_if_Not_Exists = false;

                RepackageAppV.IAPP.IAPP_AppId appid_sysCMD = null;

                // The scan does not break, so it always covers the whole list; the flag only
                // records that cmd.exe is present.
                foreach (AppVManifestClasses.CT_Application currect_app in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    if (currect_app.Id.Equals("[{System}]\\cmd.exe"))
                    {
                        add_sysCMD_if_Not_Exists = true;
                    }
                }
                // If several AppIds carry the cmd.exe Id, appid_sysCMD ends up holding the last
                // one found.
                foreach (RepackageAppV.IAPP.IAPP_AppId currect_app in Current_RepackageAppV.iapp.AppIds.Items)
                {
                    if (currect_app.CTAppId.Id.Equals("[{System}]\\cmd.exe"))
                    {
                        add_sysCMD_AppId_if_Not_Exists = true;
                        appid_sysCMD = currect_app;
                    }
                }

                foreach (RepackageAppV.IAPP.IAPP_Shortcut currect_shortcut in Current_RepackageAppV.iapp.Shortcuts.Items)
                {
                    // Uses an exact, case-sensitive comparison. Every path through this block ends
                    // in break, so at most the first matching shortcut is changed.
                    if (currect_shortcut.File.Equals(shortcut))
                    {
                        // The old target becomes the quoted first argument of /c, placed before
                        // the old arguments. For example, Target C:\App\run.bat with Arguments -x
                        // gives Arguments /c "C:\App\run.bat" -x. This must run before Target is
                        // overwritten below.
                        currect_shortcut.Arguments = "/c \"" + currect_shortcut.Target + "\" " + currect_shortcut.Arguments;
                        // An empty or null working directory is set to the folder of the old
                        // target, e.g. C:\App for C:\App\run.bat. The old Target must contain a
                        // backslash; otherwise LastIndexOf returns -1, Substring throws, and the
                        // catch logs the exception.
                        if (currect_shortcut.WorkingDirectory == null || currect_shortcut.WorkingDirectory.Length == 0)
                        {
                            currect_shortcut.WorkingDirectory = currect_shortcut.Target.Substring(0, currect_shortcut.Target.LastIndexOf('\\'));
                        }
                        currect_shortcut.Target = "[{System}]\\cmd.exe";
                        AppVManifestClasses.CT_Application current_user_AppId = null;
                        RepackageAppV.IAPP.IAPP_AppId current_system_AppId = null;

                        // Finds the manifest application the shortcut pointed to, matched by Id
                        // against the shortcut's ApplicationId. This must happen before that
                        // ApplicationId is changed further down.
                        foreach (AppVManifestClasses.CT_Application current_app in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                        {
                            if (current_app.Id.Equals(currect_shortcut.CTShortcut.ApplicationId))
                            {
                                // When cmd.exe already exists in the manifest, the old entry is
                                // only remembered here. It is removed after the loop, because
                                // removing it while enumerating the same list would break the
                                // foreach.
                                if (add_sysCMD_if_Not_Exists)
                                {
                                    current_user_AppId = current_app;
                                    break;
                                }
                                //it doesn't exist, so we add it from here.
                                current_app.Id = "[{System}]\\cmd.exe";
                                // Otherwise the old entry is reused: besides the new Id, its
                                // Target now points to cmd.exe and TargetInPackage is set to false
                                // with its HasValue flag. Setting the cmd.exe flag stops a second
                                // cmd.exe entry from being added below.
                                current_app.Target = "[{System}]\\cmd.exe";
                                current_app.TargetInPackage_HasValue = true;
                                current_app.TargetInPackage = false;
                                add_sysCMD_if_Not_Exists = true;
                                break;
                            }
                        }
                        // Repeats the lookup in the iapp AppIds list, again matching on the
                        // shortcut's still-unchanged ApplicationId.
                        foreach (RepackageAppV.IAPP.IAPP_AppId currect_app in Current_RepackageAppV.iapp.AppIds.Items)
                        {
                            if (currect_app.CTAppId.Id.Equals(currect_shortcut.CTShortcut.ApplicationId))
                            {
                                // When a cmd.exe AppId already exists, the shortcut is added to
                                // that AppId's References2Shortcuts. The old AppId is kept for
                                // removal after the loop.
                                if (add_sysCMD_AppId_if_Not_Exists)
                                {
                                    current_system_AppId = currect_app;
                                    appid_sysCMD.References2Shortcuts.Add(currect_shortcut);
                                    break;
                                }
                                //it doesn't exist, so we add it from here.
                                currect_app.CTAppId.Id = "[{System}]\\cmd.exe";
                                // Mirrors, on the iapp side, the in-place rename done on the
                                // manifest entry above.
                                currect_app.CTAppId.Target = "[{System}]\\cmd.exe";
                                currect_app.CTAppId.TargetInPackage_HasValue = true;
                                currect_app.CTAppId.TargetInPackage = false;
                                add_sysCMD_AppId_if_Not_Exists = true;
                                break;
                            }
                        }
                        // The shortcut's application reference is changed only after both lookups,
                        // because both loops match on the old ApplicationId.
                        currect_shortcut.CTShortcut.ApplicationId = "[{System}]\\cmd.exe";
                        // The removal happens here, outside the foreach over the manifest
                        // applications, through RemoveFromList.
                        if (current_user_AppId != null)
                        {
                            Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.RemoveFromList(current_user_AppId);
                            current_user_AppId = null;
                        }
                        // Removing from AppIds.Items inside the outer loop does not disturb it,
                        // because that loop enumerates Shortcuts.Items.
                        if (current_system_AppId != null)
                        {
                            Current_RepackageAppV.iapp.AppIds.Items.Remove(current_system_AppId);
                        }

                        //we still have to add cmd.exe as a user AppId
                        if (!add_sysCMD_if_Not_Exists)
                        {
                            // This runs only when the shortcut's old application was missing from
                            // the manifest. A new cmd.exe entry is then created with origin
                            // FilesystemOnly and display name "Cmd".
                            AppVManifestClasses.CT_Application newApp = new AppVManifestClasses.CT_Application();
                            newApp.Id = "[{System}]\\cmd.exe";
                            newApp.Target = "[{System}]\\cmd.exe";
                            newApp.TargetInPackage_HasValue = true;
                            newApp.TargetInPackage = false;
                            newApp.Origin_HasValue = true;
                            newApp.Origin = AppVManifestClasses.ST_ApplicationOrigin.FilesystemOnly;
                            newApp.VisualElements = new AppVManifestClasses.CT_VisualElements();
                            newApp.VisualElements.Name = "Cmd";
                            Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.AddToList(newApp);
                        }
                        // When an iapp cmd.exe AppId existed, or was just made by renaming,
                        // nothing more is needed; break ends the shortcut loop.
                        if (add_sysCMD_AppId_if_Not_Exists)
                        {
                            break;
                        }
                        // Otherwise a new iapp AppId for cmd.exe is built with the same settings
                        // as the manifest entry and linked to the shortcut through
                        // References2Shortcuts.
                        RepackageAppV.IAPP.IAPP_AppId sysApp = new RepackageAppV.IAPP.IAPP_AppId(new AppVManifestClasses.CT_Application());
                        sysApp.CTAppId.Id = "[{System}]\\cmd.exe";
                        sysApp.CTAppId.Target = "[{System}]\\cmd.exe";
                        sysApp.CTAppId.TargetInPackage_HasValue = true;
                        sysApp.CTAppId.TargetInPackage = false;
                        sysApp.CTAppId.Origin_HasValue = true;
                        sysApp.CTAppId.Origin = AppVManifestClasses.ST_ApplicationOrigin.FilesystemOnly;
                        sysApp.CTAppId.VisualElements = new AppVManifestClasses.CT_VisualElements();
                        sysApp.CTAppId.VisualElements.Name = "Cmd";
                        sysApp.References2Shortcuts.Add(currect_shortcut);
                        Current_RepackageAppV.iapp.AppIds.Items.Add(sysApp);
                        // Adding to AppIds.Items does not disturb the enumeration of
                        // Shortcuts.Items, and break stops after this first matching shortcut.
                        break;
                    }
                }
                // Also reached when no shortcut matched, so true only means that no exception was
                // thrown.
                ret = true;
            }
            catch (Exception ex)
            {
                // After an exception the method returns false, but any edits made before the
                // failure stay in place.
                EventWriteFixupError("But_ShortcutIssuesFixCmdBat", ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Click handler for the reg.exe shortcut fix; the shortcut's File value comes from the
        /// button's DataContext. The button becomes a disabled "Fixed" button only when the worker
        /// reports success. The wait cursor is reset in both cases, because the worker catches its
        /// own exceptions.
        /// </summary>
        private void But_ShortcutIssuesFixReg(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            string shortcut = But.DataContext as string;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ShortcutIssuesFixRegItemDetail(shortcut))
            {
                But.Content = "Fixed";
                But.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Follows the same flow as the cmd.exe fix, but routes the shortcut through
        /// "[{System}]\reg.exe" with IMPORT and the old target as the file to import. The working
        /// directory is left untouched.
        /// </summary>
        private bool But_ShortcutIssuesFixRegItemDetail(string shortcut)
        {
            bool ret = false;
            try
            {
                // Becomes true when reg.exe is already in the manifest, or after the shortcut's
                // old entry has been renamed to it; the next flag does the same for the iapp
                // AppIds.
                bool add_sysReg_if_Not_Exists = false;
                bool add_sysReg_AppId_if_Not_Exists = false;

                RepackageAppV.IAPP.IAPP_AppId appid_sysReg = null;

                // Like the cmd.exe scan, this scan has no break, so it only records whether
                // reg.exe is present.
                foreach (AppVManifestClasses.CT_Application currect_app in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    if (currect_app.Id.Equals("[{System}]\\reg.exe"))
                    {
                        add_sysReg_if_Not_Exists = true;
                    }
                }
                foreach (RepackageAppV.IAPP.IAPP_AppId currect_app in Current_RepackageAppV.iapp.AppIds.Items)
                {
                    if (currect_app.CTAppId.Id.Equals("[{System}]\\reg.exe"))
                    {
                        add_sysReg_AppId_if_Not_Exists = true;
                        appid_sysReg = currect_app;
                    }
                }

                foreach (RepackageAppV.IAPP.IAPP_Shortcut currect_shortcut in Current_RepackageAppV.iapp.Shortcuts.Items)
                {
                    // Only the first shortcut whose File matches exactly is changed; every path
                    // below ends in break.
                    if (currect_shortcut.File.Equals(shortcut))
                    {
                        // For example, Target C:\App\set.reg with empty Arguments gives Arguments
                        // ' IMPORT "C:\App\set.reg" ', including the leading and trailing spaces.
                        // The old Target is read here, before the next line replaces it.
                        currect_shortcut.Arguments = " IMPORT \"" + currect_shortcut.Target + "\" " + currect_shortcut.Arguments;
                        currect_shortcut.Target = "[{System}]\\reg.exe";
                        AppVManifestClasses.CT_Application current_user_AppId = null;
                        RepackageAppV.IAPP.IAPP_AppId current_system_AppId = null;

                        // Matches on the shortcut's old ApplicationId. An existing reg.exe entry
                        // makes the old entry a removal candidate; otherwise the old entry is
                        // renamed in place.
                        foreach (AppVManifestClasses.CT_Application current_app in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                        {
                            if (current_app.Id.Equals(currect_shortcut.CTShortcut.ApplicationId))
                            {
                                if (add_sysReg_if_Not_Exists)
                                {
                                    current_user_AppId = current_app;
                                    break;
                                }
                                //it doesn't exist, so we add it from here.
                                current_app.Id = "[{System}]\\reg.exe";
                                current_app.Target = "[{System}]\\reg.exe";
                                current_app.TargetInPackage_HasValue = true;
                                current_app.TargetInPackage = false;
                                add_sysReg_if_Not_Exists = true;
                                break;
                            }
                        }
                        // Same decision for the iapp AppIds. The shortcut is attached to
                        // appid_sysReg only when a reg.exe AppId already existed.
                        foreach (RepackageAppV.IAPP.IAPP_AppId currect_app in Current_RepackageAppV.iapp.AppIds.Items)
                        {
                            if (currect_app.CTAppId.Id.Equals(currect_shortcut.CTShortcut.ApplicationId))
                            {
                                if (add_sysReg_AppId_if_Not_Exists)
                                {
                                    current_system_AppId = currect_app;
                                    appid_sysReg.References2Shortcuts.Add(currect_shortcut);
                                    break;
                                }
                                //it doesn't exist, so we add it from here.
                                currect_app.CTAppId.Id = "[{System}]\\reg.exe";
                                currect_app.CTAppId.Target = "[{System}]\\reg.exe";
                                currect_app.CTAppId.TargetInPackage_HasValue = true;
                                currect_app.CTAppId.TargetInPackage = false;
                                add_sysReg_AppId_if_Not_Exists = true;
                                break;
                            }
                        }
                        // Set after both loops, because both loops compare against the old
                        // ApplicationId.
                        currect_shortcut.CTShortcut.ApplicationId = "[{System}]\\reg.exe";
                        // Removals happen outside the loops that enumerate these lists.
                        if (current_user_AppId != null)
                        {
                            Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.RemoveFromList(current_user_AppId);
                            current_user_AppId = null;
                        }
                        if (current_system_AppId != null)
                        {
                            Current_RepackageAppV.iapp.AppIds.Items.Remove(current_system_AppId);
                        }

                        //we still have to add reg.exe as a user AppId
                        if (!add_sysReg_if_Not_Exists)
                        {
                            // Created only when neither an existing nor a renamed reg.exe entry is
                            // in the manifest.
                            AppVManifestClasses.CT_Application newApp = new AppVManifestClasses.CT_Application();
                            newApp.Id = "[{System}]\\reg.exe";
                            newApp.Target = "[{System}]\\reg.exe";
                            newApp.TargetInPackage_HasValue = true;
                            newApp.TargetInPackage = false;
                            newApp.Origin_HasValue = true;
                            newApp.Origin = AppVManifestClasses.ST_ApplicationOrigin.FilesystemOnly;
                            newApp.VisualElements = new AppVManifestClasses.CT_VisualElements();
                            newApp.VisualElements.Name = "Reg";
                            Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.AddToList(newApp);
                        }
                        // Stops when the iapp already has a reg.exe AppId, either found at the
                        // start or renamed above.
                        if (add_sysReg_AppId_if_Not_Exists)
                        {
                            break;
                        }
                        //we still have to add reg.exe as a system AppId
                        RepackageAppV.IAPP.IAPP_AppId sysApp = new RepackageAppV.IAPP.IAPP_AppId(new AppVManifestClasses.CT_Application());
                        sysApp.CTAppId.Id = "[{System}]\\reg.exe";
                        sysApp.CTAppId.Target = "[{System}]\\reg.exe";
                        sysApp.CTAppId.TargetInPackage_HasValue = true;
                        sysApp.CTAppId.TargetInPackage = false;
                        sysApp.CTAppId.Origin_HasValue = true;
                        sysApp.CTAppId.Origin = AppVManifestClasses.ST_ApplicationOrigin.FilesystemOnly;
                        sysApp.CTAppId.VisualElements = new AppVManifestClasses.CT_VisualElements();
                        sysApp.CTAppId.VisualElements.Name = "Reg";
                        sysApp.References2Shortcuts.Add(currect_shortcut);
                        Current_RepackageAppV.iapp.AppIds.Items.Add(sysApp);
                        break;
                    }
                }
                // True whenever no exception was thrown, whether or not a shortcut matched.
                ret = true;
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_ShortcutIssuesFixReg", ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Click handler for the backslash fix on a shortcut's arguments. The button is marked
        /// "Fixed" and disabled only when the worker returns true.
        /// </summary>
        private void But_ShortcutIssuesFixSingleSlash(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            string shortcut = But.DataContext as string;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ShortcutIssuesFixSingleSlashItemDetail(shortcut))
            {
                But.Content = "Fixed";
                But.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Doubles the single leading backslash of each space-separated argument of the first
        /// shortcut whose File matches.
        /// </summary>
        private bool But_ShortcutIssuesFixSingleSlashItemDetail(string shortcut)
        {
            bool ret = false;
            try
            {
                foreach (RepackageAppV.IAPP.IAPP_Shortcut current_shortcut in Current_RepackageAppV.iapp.Shortcuts.Items)
                {
                    if (current_shortcut.File.Equals(shortcut))
                    {
                        // Splitting on single spaces turns runs of spaces into empty tokens, which
                        // are rejoined with spaces, so inner spacing survives. Leading empty
                        // tokens add nothing, because a separator is written only once
                        // joinedParameters is non-empty; null Arguments throws and is caught
                        // below.
                        string[] Parameters = current_shortcut.Arguments.Split(' ');
                        string joinedParameters = "";
                        foreach (string parameter in Parameters)
                        {
                            if (joinedParameters.Length > 0) joinedParameters += " ";
                            // Only a token with exactly one leading backslash changes: \temp
                            // becomes \\temp, while \\server stays as it is.
                            if (parameter.StartsWith("\\") && !parameter.StartsWith("\\\\"))
                            {
                                joinedParameters = joinedParameters + "\\" + parameter;
                            }
                            else
                            {
                                joinedParameters += parameter;
                            }
                        }
                        current_shortcut.Arguments = joinedParameters;
                        break;
                    }
                }
                ret = false;
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_ShortcutIssuesFixSingleSlash", ex.Message);
            }
            return ret;
        }

        #endregion ShortcutIssues

        #region Application Capabilities Registration Issues

        /// <summary>
        /// The caption is set to "Fixed" before the work starts. The FTA list, the application
        /// capability list and the virtual registry tab are refreshed only when the worker
        /// succeeds.
        /// </summary>
        private void But_ApplicationCapabilitiesRegistrationIssueAll(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            But.Content = "Fixed";
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ApplicationCapabilitiesRegistrationIssueAllDetail())
            {
                T_Ext2_FileTypeAssociationList.SetFtaList(Current_RepackageAppV.iapp.FTAs.Items);
                T_Ext2_ApplicationCapabilitiesList.SetACList(Current_RepackageAppV.iapp.ApplicationCapabilities.Items);
                Display_Tab_VRegistry();
                But.Content = "Fixed";
                But.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Runs the auto fix for every FTA in the analysis's DeletionFTAs list, then for every one
        /// in UnRegisteredFTAs. Each item is flagged FixApplied after its fix call returns. An
        /// exception stops the run, leaving earlier items fixed and flagged.
        /// </summary>
        private bool But_ApplicationCapabilitiesRegistrationIssueAllDetail()
        {
            bool ret = false;
            try
            {

                foreach (DeletionFTA fta in _PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs)
                {
                    Current_RepackageAppV.AutoFix_DeletionFTA(fta.Fta);
                    fta.FixApplied = true;
                }
                foreach (UnregisteredFTA fta in _PackageAnalysis.Analyzed_registeredapplications.UnRegisteredFTAs)
                {
                    Current_RepackageAppV.AutoFix_AppCapabilitiesRegistration(fta.Fta);
                    fta.FixApplied = true;
                }
                ret = true;
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_ApplicationCapabilitiesRegistrationIssueAll", ex.Message);
            }
            return ret;
        }

        #endregion Application Capabilities Registration Issues

        #region AppPath Issues

        /// <summary>
        /// When new App Paths entries were added, refreshes the virtual registry tab, the App Path
        /// list and the improvement policies tab. The button is set to "Fixed" and disabled
        /// whatever the worker returns.
        /// </summary>
        private void But_AppPathIssueFixSearch(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_AppPathIssueFixSearchDetail()) 
            {
                Display_Tab_VRegistry();
                T_Ext2_AppPathList.SetAppPathList(Current_RepackageAppV.iapp.AppPaths.Items);
                Display_Tab_Improvement_Policies(false);
            }

            But.Content = "Fixed";
            But.IsEnabled = false;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Adds an App Paths entry for each manifest application whose target is an .exe inside the
        /// package and whose file name is known neither to the analysis's AppPathList nor to an
        /// existing AppVAppPath extension. Each new entry goes to three places: a manifest
        /// extension, the default value of the virtual key App Paths\&lt;name&gt;, and
        /// iapp.AppPaths. Returns true only if at least one entry was added.
        /// </summary>
        private bool But_AppPathIssueFixSearchDetail()
        {
            bool ret = false;
            try
            {
                bool found_new_apppath_entry = false;
                foreach (AppVManifestClasses.CT_Application currentapp in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    // The .EXE test ignores case because the target is upper-cased first.
                    if (currentapp.TargetInPackage_HasValue && currentapp.TargetInPackage_HasValue &&  currentapp.TargetInPackage && currentapp.Target.ToUpper().EndsWith(".EXE"))
                    {
                        // Takes the file name after the last backslash, e.g. tool.exe from
                        // C:\Tool\tool.exe. With no backslash, LastIndexOf gives -1 and the whole
                        // Target is used.
                        string name = currentapp.Target.Substring(currentapp.Target.LastIndexOf("\\") + 1);
                        bool exists = false;
                        // The comparison with the analysis's program names is case-sensitive.
                        foreach (AnalyzedAppPath current_appPath in _PackageAnalysis.AnalyzedAppPaths.AppPathList)
                        {
                            if (current_appPath.ProgramName.Equals(name))
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            AppVManifestClasses.CT_AppPath ct_appPath = new AppVManifestClasses.CT_AppPath();
                            ct_appPath.ApplicationPath = currentapp.Target;
                            ct_appPath.Name = name;

                            bool exists_ct_item = false;
                            // A second check against the AppVAppPath extensions already in the
                            // manifest, also case-sensitive, by Name.
                            foreach (AppVManifestClasses.CT_Extension currentct in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                            {
                                if (currentct.Category == AppVManifestClasses.ST_ExtensionCategory.AppVAppPath)
                                {
                                    // The cast expects each AppVAppPath extension to carry a
                                    // CT_AppPath item; any other type throws InvalidCastException,
                                    // which the catch below logs.
                                    AppVManifestClasses.CT_AppPath current_ctitem = (AppVManifestClasses.CT_AppPath)currentct.Item;
                                    if (current_ctitem.Name.Equals(name))
                                    {
                                        exists_ct_item = true;
                                        break;
                                    }
                                }
                            }
                            if (!exists_ct_item)
                            {
                                found_new_apppath_entry = true;

                                AppVManifestClasses.CT_Extension Extension = new AppVManifestClasses.CT_Extension();
                                Extension.Category = AppVManifestClasses.ST_ExtensionCategory.AppVAppPath;
                                Extension.Item = ct_appPath;
                                // Adding to ExtensionList is allowed here, because the foreach
                                // over that list has already finished and the outer loop
                                // enumerates Applications.
                                Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(Extension);
                                //And now we also have to add it to the IAPP XML
                                RepackageAppV.VRegKey apppathkey = Current_RepackageAppV.virtualregistry.M_AddOrReturnKey(@"REGISTRY\MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + name, false, false);
                                // Writes the application's Target under the value name "@" of the
                                // App Paths key, creating the key through M_AddOrReturnKey if
                                // needed.
                                Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(apppathkey, "@", currentapp.Target);
                                Current_RepackageAppV.iapp.AppPaths.Add(ct_appPath);
                            }
                        }
                    }
                }
                if (found_new_apppath_entry)
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_AppPathIssueFixSearch", ex.Message);
            }
            return ret;
        }


        /// <summary>
        /// Refreshes the registry, App Path and policy views only when a trailing backslash was
        /// removed, but marks the button "Fixed" and disabled in either case.
        /// </summary>
        private void But_AppPathIssueFixEndSlash(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_AppPathIssueFixEndSlashDetail())
            {
                Display_Tab_VRegistry();
                T_Ext2_AppPathList.SetAppPathList(Current_RepackageAppV.iapp.AppPaths.Items);
                Display_Tab_Improvement_Policies(false);
            }

            But.Content = "Fixed";
            But.IsEnabled = false;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// For each application whose target is inside the package or not specified, finds
        /// AppVAppPath extensions whose ApplicationPath ends in the same file name. It then strips
        /// a trailing backslash from each entry in their PATHEnvironmentVariablePrefix. Returns
        /// true only when at least one entry changed.
        /// </summary>
        private bool But_AppPathIssueFixEndSlashDetail()
        {
            bool ret = false;
            try
            {
                bool removed_a_slash = false;

                foreach (AppVManifestClasses.CT_Application currentapp in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    // True when TargetInPackage has no value or is true, so only an explicit false
                    // is skipped.
                    if (!currentapp.TargetInPackage_HasValue || (currentapp.TargetInPackage_HasValue && currentapp.TargetInPackage))
                    {
                        string name = currentapp.Target.Substring(currentapp.Target.LastIndexOf("\\") + 1);
                        foreach (AppVManifestClasses.CT_Extension currentct in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                        {
                            if (currentct.Category == AppVManifestClasses.ST_ExtensionCategory.AppVAppPath)
                            {
                                AppVManifestClasses.CT_AppPath current_ctitem = (AppVManifestClasses.CT_AppPath)currentct.Item;
                                // Extensions without an ApplicationPath or a Path prefix are
                                // skipped. The match uses the file name of ApplicationPath,
                                // ignoring case, not the extension's Name.
                                if (current_ctitem.ApplicationPath != null && 
                                    current_ctitem.ApplicationPath.Length >0 && 
                                    current_ctitem.PATHEnvironmentVariablePrefix != null &&
                                    name.ToUpper().Equals((current_ctitem.ApplicationPath.Substring(current_ctitem.ApplicationPath.LastIndexOf("\\") + 1)).ToUpper()))
                                {
                                    bool used_slash = false;
                                    // For example, "C:\A\;C:\B;C:\C\\" becomes "C:\A;C:\B;C:\C\".
                                    // Only one trailing backslash is removed per entry, and empty
                                    // entries are kept.
                                    string[] paths = current_ctitem.PATHEnvironmentVariablePrefix.Split(';');
                                    string[] newpaths = new string[paths.Length];
                                    for (int i_= 0;i_ < paths.Length;i_++)
                                    {
                                        if (paths[i_].EndsWith("\\"))
                                        {
                                            used_slash = true;
                                            newpaths[i_] = paths[i_].Substring(0, paths[i_].Length -1);
                                        }
                                        else
                                        {
                                            newpaths[i_] = paths[i_];
                                        }
                                    }
                                    // The prefix is rebuilt even when nothing changed. Inner empty
                                    // entries survive, but leading empty ones are dropped, because
                                    // ';' is added only once the string is non-empty; e.g. ";C:\A"
                                    // becomes "C:\A".
                                    current_ctitem.PATHEnvironmentVariablePrefix = "";
                                    for (int i_ = 0; i_ < paths.Length; i_++)
                                    {
                                        if (current_ctitem.PATHEnvironmentVariablePrefix.Length > 0)
                                        {
                                            current_ctitem.PATHEnvironmentVariablePrefix += ";";
                                        }
                                        current_ctitem.PATHEnvironmentVariablePrefix += newpaths[i_];
                                    }
                                    // The registry Path value and the iapp copy are updated only
                                    // when a backslash was actually removed.
                                    if (used_slash)
                                    {
                                        removed_a_slash = true;
                                        //And now we also have to modify in the IAPP XML the value PATH
                                        RepackageAppV.VRegKey apppathkey = Current_RepackageAppV.virtualregistry.M_AddOrReturnKey(@"REGISTRY\MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + name, false, false);
                                        Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(apppathkey, "Path", current_ctitem.PATHEnvironmentVariablePrefix);
                                        // iapp entries are matched by Name, ignoring case, and
                                        // every match is updated because the loop does not break.
                                        foreach (RepackageAppV.IAPP.IAPP_AppPath iapp_AppPath in Current_RepackageAppV.iapp.AppPaths.Items)
                                        {
                                            if (iapp_AppPath.CtItem.Name.ToUpper().Equals(name.ToUpper()))
                                            {
                                                iapp_AppPath.CtItem.PATHEnvironmentVariablePrefix = current_ctitem.PATHEnvironmentVariablePrefix;
                                            }
                                        }
                                    }       
                                }
                            }
                        }
                    }
                }
                if(removed_a_slash)
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_AppPathIssueFixPathEndSlash", ex.Message);
            }
            return ret;
        }



        /// <summary>
        /// On success, also refreshes the environment variable include list, since the worker
        /// removes PATH from it.
        /// </summary>
        private void But_AppPathIssueFixPath(object sender, RoutedEventArgs e)
        { 
            Button But = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_AppPathIssueFixPathDetail())
            {
                Display_Tab_VRegistry();
                T_Ext2_AppPathList.SetAppPathList(Current_RepackageAppV.iapp.AppPaths.Items);
                T_Ext2_EnvironmentVariablesIncludeList.SetEnvList(Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems);
                Display_Tab_Improvement_Policies(false);
            }

            But.Content = "Fixed";
            But.IsEnabled = false;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Works in three stages. First, it gives each in-package application an App Paths entry
        /// and appends the analysis's added PATH folders to that entry and to its registry Path
        /// value. Second, it removes PATH from the environment variable extensions and from the
        /// iapp include items. Third, it deletes PATH values from the machine and per-user
        /// Environment keys of the virtual registry. Returns true when all stages finish without an
        /// exception.
        /// </summary>
        private bool But_AppPathIssueFixPathDetail()
        {
            bool ret = false;
            try
            {
                #region ADD APPPath Extensions

                foreach (AppVManifestClasses.CT_Application currentapp in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    // Uses the same target filter as the trailing-slash fix: TargetInPackage unset
                    // or true.
                    if (!currentapp.TargetInPackage_HasValue || (currentapp.TargetInPackage_HasValue && currentapp.TargetInPackage))
                    {
                        string name = currentapp.Target.Substring(currentapp.Target.LastIndexOf("\\") + 1);
                        bool exists = false;
                        foreach (AppVManifestClasses.CT_Extension currentct in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                        {
                            if (currentct.Category == AppVManifestClasses.ST_ExtensionCategory.AppVAppPath)
                            {
                                AppVManifestClasses.CT_AppPath current_ctitem = (AppVManifestClasses.CT_AppPath)currentct.Item;
                                // The Name match ignores case here, unlike in the search fix, and
                                // only the first matching extension is handled.
                                if (current_ctitem.Name.ToUpper().Equals(name.ToUpper()))
                                {
                                    exists = true;
                                    // Without a PathChange from the analysis, the entry only
                                    // counts as existing and nothing is appended.
                                    if (_PackageAnalysis.AnalyzedAppPaths.PathChange == null)
                                    {
                                        break;
                                    }
                                    // A null prefix simply takes AddedPaths. Otherwise a missing
                                    // ';' is added first, e.g. "C:\A" plus "C:\B" gives
                                    // "C:\A;C:\B".
                                    if (current_ctitem.PATHEnvironmentVariablePrefix == null)
                                    {
                                        current_ctitem.PATHEnvironmentVariablePrefix = _PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths;
                                        break;
                                    }
                                    if (!current_ctitem.PATHEnvironmentVariablePrefix.EndsWith(";"))
                                    {
                                        current_ctitem.PATHEnvironmentVariablePrefix += ";";
                                    }
                                    current_ctitem.PATHEnvironmentVariablePrefix += _PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths;
                                    break;
                                }
                            }
                        }
                        if (!exists)
                        {
                            // The new entry also records the application's Id as ApplicationId,
                            // which the search fix does not set.
                            AppVManifestClasses.CT_AppPath ct_appPath = new AppVManifestClasses.CT_AppPath();
                            ct_appPath.Name = name;
                            ct_appPath.ApplicationPath = currentapp.Target;
                            if (_PackageAnalysis.AnalyzedAppPaths.PathChange != null)
                            {
                                ct_appPath.PATHEnvironmentVariablePrefix = _PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths;
                            }
                            ct_appPath.ApplicationId = currentapp.Id;

                            AppVManifestClasses.CT_Extension Extension = new AppVManifestClasses.CT_Extension();
                            Extension.Category = AppVManifestClasses.ST_ExtensionCategory.AppVAppPath;
                            Extension.Item = ct_appPath;
                            Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(Extension);
                            //And now we also have to add it to the IAPP XML
                            Current_RepackageAppV.iapp.AppPaths.Add(ct_appPath);
                        }
                        //Add a Path registry key.
                        RepackageAppV.VRegKey apppathkey = Current_RepackageAppV.virtualregistry.M_AddOrReturnKey(@"REGISTRY\MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + name, false, false);
                        // The App Paths key and its "@" value are written for every processed
                        // application, whether or not the extension already existed.
                        Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(apppathkey, "@", currentapp.Target);
                        bool existspathitem = false;
                        // Looks for a value named PATH, ignoring case. Only REG_SZ or
                        // REG_EXPAND_SZ data are extended; any other type leaves existspathitem
                        // false.
                        foreach (RepackageAppV.VRegItem currentvreg in apppathkey.SubItems)
                        {
                            if (currentvreg.Name.ToUpper().Equals("PATH"))
                            {
                                if (currentvreg.DataType == RepackageAppV.StaticClass.REG_SZ || currentvreg.DataType == RepackageAppV.StaticClass.REG_EXPAND_SZ)
                                {
                                    // Null decoded data counts as empty. A ';' is added only to a
                                    // non-empty value that lacks one, so "C:\A" becomes
                                    // "C:\A;C:\B" and an empty value becomes "C:\B".
                                    string datavalue = RepackageAppV.StaticClass.Reg_DataArrayToString(currentvreg.Data);
                                    if (datavalue == null)
                                    {
                                        datavalue = "";
                                    }
                                    if (datavalue.Length > 0 && !datavalue.EndsWith(";"))
                                    {
                                        datavalue += ";";
                                    }
                                    if (_PackageAnalysis.AnalyzedAppPaths.PathChange != null)
                                    {
                                        datavalue += _PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths;
                                    }
                                    // Writes the value back under the same parent key, name and
                                    // data type.
                                    Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(currentvreg.ParentKey, currentvreg.Name, currentvreg.DataType, RepackageAppV.StaticClass.Reg_StringToDataArray(datavalue), (uint)currentvreg.Data.Length);
                                    existspathitem = true;
                                    break;
                                }
                            }
                        }
                        // When no string Path value was found, "Path" is written only if the
                        // analysis recorded a PathChange.
                        if (!existspathitem)
                        {
                            if (_PackageAnalysis.AnalyzedAppPaths.PathChange != null)
                                Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(apppathkey, "Path", _PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths);
                        }
                    }
                }

                #endregion ADD APPPath Extensions


                #region REMOVE Environment Variable PATH

                // Only one extension reference is kept. The removal waits until after the loop,
                // because removing from ExtensionList while enumerating it would throw.
                AppVManifestClasses.CT_Extension ctexttoremove = null;
                
                foreach (AppVManifestClasses.CT_Extension currentct in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                {
                    if (currentct.Category == AppVManifestClasses.ST_ExtensionCategory.AppVEnvironmentVariables)
                    {
                        AppVManifestClasses.CT_EnvironmentVariables current_ctitem = (AppVManifestClasses.CT_EnvironmentVariables)currentct.Item;
                        if (current_ctitem.Include != null)
                        {
                            List<AppVManifestClasses.CT_EnvVarIncludeVariable> newitems = new List<AppVManifestClasses.CT_EnvVarIncludeVariable>();
                            foreach (AppVManifestClasses.CT_EnvVarIncludeVariable currentinclude in current_ctitem.Include)
                            {
                                // Compares names ignoring case; all other include entries are kept
                                // in their original order.
                                if (!currentinclude.Name.ToUpper().Equals("PATH"))
                                {
                                    newitems.Add(currentinclude);
                                }
                            }
                            // An extension left with no includes and no Delete part becomes the
                            // removal candidate; if it has a Delete part, only its Include is
                            // cleared.
                            if (newitems.Count == 0)
                            {
                                current_ctitem.Include = null;
                                if (current_ctitem.Delete == null)
                                {
                                    ctexttoremove = currentct;
                                }
                            }
                            else
                            {
                                current_ctitem.Include = newitems.ToArray();
                            }
                        }
                    }
                }
                if (ctexttoremove != null)
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Remove(ctexttoremove);
                }

                //And now we also have to remove it from the IAPP XML
                RepackageAppV.IAPP.IAPP_EnvironmentVariableIncludeItem ieviitemtoremove = null;
                // Removes only the first PATH include item. The break also ensures the list is not
                // changed during enumeration.
                foreach (RepackageAppV.IAPP.IAPP_EnvironmentVariableIncludeItem ieviitem in Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems)
                {
                    if (ieviitem.CtItem.Name.ToUpper().Equals("PATH"))
                    {
                        ieviitemtoremove = ieviitem;
                        break;
                    }
                }
                if (ieviitemtoremove != null)
                {
                    Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems.Remove(ieviitemtoremove);
                }
                #endregion REMOVE Environment Variable PATH


                #region REMOVE Registry PATH variables
                // FindKey may return null when the key is absent, so both the key and its SubItems
                // are checked before searching.
                VRegKey vk = Current_RepackageAppV.virtualregistry.FindKey(@"REGISTRY\MACHINE\SYSTEM\CurrentControlSet\Control\Session Manager\Environment");
                if (vk != null && vk.SubItems != null)
                {
                    RepackageAppV.VRegItem versionitem_ = null;
                    // The first value named PATH, ignoring case, is deleted after the loop ends.
                    foreach (RepackageAppV.VRegItem vi_ in vk.SubItems)
                    {
                        if (vi_.Name.ToUpper().Equals("PATH"))
                        {
                            versionitem_ = vi_;
                            break;
                        }
                    }
                    if (versionitem_ != null)
                    {
                        Current_RepackageAppV.virtualregistry.M_DeleteItem(versionitem_);
                    }
                }
                // Repeats the search-and-delete for the per-user Environment key, addressed
                // through the App-V current-user SID token.
                vk = Current_RepackageAppV.virtualregistry.FindKey(@"REGISTRY\USER\[{AppVCurrentUserSID}]\Environment");
                if (vk != null && vk.SubItems != null)
                {
                    RepackageAppV.VRegItem versionitem_ = null;
                    foreach (RepackageAppV.VRegItem vi_ in vk.SubItems)
                    {
                        if (vi_.Name.ToUpper().Equals("PATH"))
                        {
                            versionitem_ = vi_;
                            break;
                        }
                    }
                    if (versionitem_ != null)
                    {
                        Current_RepackageAppV.virtualregistry.M_DeleteItem(versionitem_);
                    }
                }
                #endregion REMOVE Registry PATH variables
                // True even when none of the three stages found anything to change.
                ret = true;
            }
            catch (Exception ex)
            {
                EventWriteFixupError("But_AppPathIssueFixPath", ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// On success, refreshes the virtual registry, the environment variable include list and
        /// the policies tab. The button is marked "Fixed" and disabled in either case.
        /// </summary>
        private void But_AppPathIssueFixDuplicatedPath(object sender, RoutedEventArgs e)
        {
            Button But = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_AppPathIssueFixDuplicatedPathDetail())
            {
                Display_Tab_VRegistry();
                T_Ext2_EnvironmentVariablesIncludeList.SetEnvList(Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems);
                Display_Tab_Improvement_Policies(false);
            }

            But.Content = "Fixed";
            But.IsEnabled = false;

            Mouse.OverrideCursor = null;
        }

        #endregion AppPath Issues
    }
}
