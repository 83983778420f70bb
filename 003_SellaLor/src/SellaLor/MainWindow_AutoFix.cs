/*
 * Repairs problems that package analysis found in the App-V package loaded in
 * Current_RepackageAppV. These cover PATH environment entries, policy registry values,
 * unreferenced installer-cache files, vulnerable VC runtime side-by-side assemblies and key
 * override/merge settings. The button handlers set a wait cursor, run a Detail method or change
 * the package directly, redraw the affected tabs, then relabel and disable the clicked button.
 * Detail methods catch every exception, log it through SELLALOR_PROVIDER.EventWriteFixupError and
 * return false, and handlers that test the result then skip the tab refresh. Changes land in the
 * in-memory manifest, iapp, virtual registry, ingredient list and file system metadata, and the
 * installer-cache and VC runtime paths also delete files on disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Fix for App Path issues
        /// <summary>
        /// Strips PATH environment entries from four places: Include lists of
        /// AppVEnvironmentVariables manifest extensions, the iapp include items, and the Path
        /// values of the machine and per-user Environment keys in the virtual registry. Names are
        /// compared upper-cased, so Path and PATH both match. Returns true once all four steps run,
        /// and any exception is logged and gives false.
        /// </summary>
        private Boolean But_AppPathIssueFixDuplicatedPathDetail()
        {
            Boolean rc = false;
            try
            {
                // Remove the Path variable wherever it's not allowed
                AppVManifestClasses.CT_Extension extRemove = null;
                foreach (AppVManifestClasses.CT_Extension curEx in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                {
                    if (curEx.Category == AppVManifestClasses.ST_ExtensionCategory.AppVEnvironmentVariables)
                    {
                        AppVManifestClasses.CT_EnvironmentVariables envvars = curEx.Item as AppVManifestClasses.CT_EnvironmentVariables;
                        // Extensions without an Include list are left alone, and Delete lists are
                        // never edited here.
                        if (envvars.Include != null)
                        {
                            // Builds a new Include array without PATH entries instead of editing
                            // the old one. For example, Include {PATH, TEMP} becomes {TEMP}, and
                            // Include {PATH} leaves an empty list.
                            List<AppVManifestClasses.CT_EnvVarIncludeVariable> newlist = new List<AppVManifestClasses.CT_EnvVarIncludeVariable>();
                            foreach (AppVManifestClasses.CT_EnvVarIncludeVariable curV in envvars.Include)
                            {
                                if (!curV.Name.ToUpper().Equals("PATH"))
                                {
                                    newlist.Add(curV);
                                }
                            }
                            // With nothing left, Include becomes null. The whole extension is
                            // dropped only when it also has no Delete list, because it would then
                            // carry no variables at all.
                            if (newlist.Count == 0)
                            {
                                envvars.Include = null;
                                if (envvars.Delete == null)
                                {
                                    extRemove = curEx;
                                }
                            }
                            else
                            {
                                envvars.Include = newlist.ToArray();
                            }
                        }
                    }
                }
                // The extension is removed only after the loop ends, so the list is not changed
                // while it is being enumerated.
                if (extRemove != null)
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Remove(extRemove);
                }

                // Remove the Path variable where manifest allows
                RepackageAppV.IAPP.IAPP_EnvironmentVariableIncludeItem remitem = null;
                // The loop breaks on the first match, so only the first PATH include item in iapp
                // is removed.
                foreach (RepackageAppV.IAPP.IAPP_EnvironmentVariableIncludeItem curIP in Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems)
                {
                    if (curIP.CtItem.Name.ToUpper().Equals("PATH"))
                    {
                        remitem = curIP;
                        break;
                    }
                }
                if (remitem != null)
                {
                    Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems.Remove(remitem);
                }

                // Remove the Path variable from machine and user environment variables
                RepackageAppV.VRegKey systemEnvironment = Current_RepackageAppV.virtualregistry.FindKey("REGISTRY\\MACHINE\\SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Environment");
                // Both checks matter: the Environment key may be missing from the virtual
                // registry, or present with no values.
                if ((systemEnvironment != null) && (systemEnvironment.SubItems != null))
                {
                    RepackageAppV.VRegItem remPathItem = null;
                    foreach (RepackageAppV.VRegItem curItem in systemEnvironment.SubItems)
                    {
                        if (curItem.Name.ToUpper().Equals("PATH"))
                        {
                            remPathItem = curItem;
                            break;
                        }
                    }
                    if (remPathItem != null)
                    {
                        // The value is deleted through the virtual registry's M_DeleteItem after
                        // the search loop has exited, not by editing SubItems directly.
                        Current_RepackageAppV.virtualregistry.M_DeleteItem(remPathItem);
                    }
                }

                // The same search-then-delete is done for the per-user Environment key.
                RepackageAppV.VRegKey userEnvironment = Current_RepackageAppV.virtualregistry.FindKey("REGISTRY\\USER\\[{AppVCurrentUserSID}]\\Environment");
                if ((userEnvironment != null) && (userEnvironment.SubItems != null))
                {
                    RepackageAppV.VRegItem remPathItem = null;
                    foreach (RepackageAppV.VRegItem curItem in userEnvironment.SubItems)
                    {
                        if (curItem.Name.ToUpper().Equals("PATH"))
                        {
                            remPathItem = curItem;
                            break;
                        }
                    }
                    if (remPathItem != null)
                    {
                        Current_RepackageAppV.virtualregistry.M_DeleteItem(remPathItem);
                    }
                }

                rc = true;
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_AppPathIssueFixDuplicatedPath", _e.Message);
            }
            return rc;
        }

        #endregion

        #region Fix for Policies

        /// <summary>
        /// Removes every analyzed policy at once. The policies and virtual registry tabs are
        /// redrawn only when the detail step returns true, but the button is disabled either way.
        /// </summary>
        private void But_PoliciesAllIssuesFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            if (But_PoliciesAllIssuesFixDetail())
            {
                Display_Tab_Improvement_Policies(false);
                Display_Tab_VRegistry();
            }

            but.Content = "Removed";
            but.IsEnabled = false;
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// Removes each analyzed policy value through RemovePolicy, then deletes the enclosing
        /// Policies keys. Parent keys are kept as path strings, not key objects, because
        /// RemovePolicy restructures the registry, so each key is looked up again afterwards.
        /// </summary>
        private Boolean But_PoliciesAllIssuesFixDetail()
        {
            Boolean rc = false;
            try
            {
                // During the removal of all Policies, we'll keep a list of all the parent keys that might be empty after the fix.
                // In this way we can delete the empty (Policies) keys.
                List<string> parentKeys = new List<string>();

                foreach (RepackageAppV.AnalyzedPolicy curPol in _PackageAnalysis.AnalyzedPolicies.analyzedpolicies)
                {
                    // Cuts the value path just after the first POLICIES segment, searched
                    // upper-cased but keeping the original casing. For example, for
                    // REGISTRY\MACHINE\SOFTWARE\Policies\App\Val, IndexOf gives 26, plus 8 is 34,
                    // which yields REGISTRY\MACHINE\SOFTWARE\Policies.
                    string parentKey = curPol.vRegItem.FullValueName.Substring(0, curPol.vRegItem.FullValueName.ToUpper().IndexOf("POLICIES") + 8);

                    // A linear duplicate check keeps each prefix once, so a Policies key shared by
                    // several values is deleted a single time.
                    Boolean alreadyknownn = false;
                    foreach (string curP in parentKeys)
                    {
                        if (parentKey.Equals(curP))
                        {
                            alreadyknownn = true;
                        }
                    }
                    if (!alreadyknownn)
                    {
                        parentKeys.Add(parentKey);
                    }

                    RemovePolicy(curPol.vRegItem);
                }

                // Delete the used Policies keys
                foreach (string curP in parentKeys)
                {
                    // We have to re-get the key, because it's been restructured in the process
                    RepackageAppV.VRegKey _key = Current_RepackageAppV.virtualregistry.FindKey(curP);
                    // FindKey can return null for a prefix that no longer exists, and such
                    // prefixes are skipped.
                    if (_key != null)
                    {
                        Current_RepackageAppV.virtualregistry.M_DeleteKey(_key);
                    }
                }
                rc = true;
            }
            catch (Exception _e)
            { 
                SELLALOR_PROVIDER.EventWriteFixupError("But_PoliciesAllIssuesFix", _e.Message);
            }
            return rc;
        }


        /// <summary>
        /// Removes the single policy bound to the clicked row through its DataContext and redraws
        /// only the virtual registry tab. Errors are logged, and the button is disabled either way.
        /// </summary>
        private void But_PoliciesAllIssuesOne(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.VRegItem curPolicy = (but.DataContext as RepackageAppV.AnalyzedPolicy).vRegItem;

                RemovePolicy(curPolicy);

                Display_Tab_VRegistry();

            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_PoliciesAllIssuesOne", _e.Message);
            }

            but.Content = "Removed";
            but.IsEnabled = false;

            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// Every policy removal in this window is routed through
        /// Current_RepackageAppV.AutoFix_RemovePolicy.
        /// </summary>
        internal void RemovePolicy(RepackageAppV.VRegItem item)
        {
            Current_RepackageAppV.AutoFix_RemovePolicy(item);
        }

        #endregion


        #region Fix for Installer Cache issues

        /// <summary>
        /// Removes unreferenced installer-cache files. Tabs are redrawn only on success, while the
        /// button is disabled in every case.
        /// </summary>
        private void But_InstallerCacheAllIssuesFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            if (But_InstallerCacheAllIssuesFixDetail())
            {
                Display_Tab_Improvement_InstallerCache(false);
                Display_Tab_VFiles();
            }

            but.Content = "Removed";
            but.IsEnabled = false;
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// For each cached file that nothing references, finds the ingredient whose package name
        /// matches the cached path, deletes its file on disk and drops it from the ingredient list
        /// and the file system metadata. Referenced files are skipped. FixesApplied is set only
        /// when the whole loop completes without an exception.
        /// </summary>
        private Boolean But_InstallerCacheAllIssuesFixDetail()
        {
            Boolean rc = false;
            try
            {
                // Remove files
                foreach (RepackageAppV.Analyzed_InstallerCacheFile curAICF in this._PackageAnalysis.AnalyzedInstallerCache.Items)
                {
                    if (!curAICF.ReferencedBySomething)
                    {
                        RepackageAppV.Ingredient foundIngredient = null;
                        // Normalizes by dropping the {[ ]} [{ }] brackets and double quotes and
                        // upper-casing, and applies the same steps to the ingredient name below.
                        // For example, "[{A}]\b.msi" becomes A\B.MSI.
                        string tomatch = curAICF.Path.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();

                        foreach (RepackageAppV.Ingredient curIngredient in Current_RepackageAppV.ingredients.IngredientList)
                        {
                            if (curIngredient.PackageName.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper().Equals(tomatch))
                            {
                                foundIngredient = curIngredient;
                                break;
                            }
                        }

                        // When no ingredient matches, the cache entry is left in place without any
                        // message.
                        if (foundIngredient != null)
                        {
                            // The disk file is deleted only if it exists, and a missing file does
                            // not stop the list and metadata removal.
                            if (File.Exists(foundIngredient.SourceName))
                            {
                                File.Delete(foundIngredient.SourceName);
                            }
                            Current_RepackageAppV.ingredients.IngredientList.Remove(foundIngredient);
                            Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(foundIngredient.PackageName, true);
                        }
                    }
                }
                rc = true;
                _PackageAnalysis.AnalyzedInstallerCache.FixesApplied = true;
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_InstallerCacheAllIssuesFix", _e.Message);
            }
            return rc;
        }

        #endregion


        #region Helper for File remove issues

        /// <summary>
        /// Walks the file system metadata tree below fse along the backslash-separated segments of
        /// icmatch, starting at segment checkindex, and removes the entry named by the last
        /// segment. Returns true when something was removed at this level. Directories that become
        /// empty through the recursive removal are pruned on the way back up. For example,
        /// WINDOWS\WINSXS\DIR\F.DLL with checkindex 2 looks for DIR under fse, recurses with index
        /// 3 to remove F.DLL, then removes DIR if it has no children left.
        /// </summary>
        private Boolean RemoveFSE(RepackageAppV.FileSystemMetaData_Entry4FS fse, string icmatch, int checkindex)
        {
            Boolean rc = false;
            string[] icms = icmatch.Split('\\');
            // An index past the last segment means there is nothing to match, so false is
            // returned.
            if (icms.Length > checkindex)
            {
                RepackageAppV.FileSystemMetaData_Entry4FS foundItem = null;
                // Find name in sub items
                foreach (RepackageAppV.FileSystemMetaData_Entry4FS curFSE in fse.ChildEntries.ToList())
                {
                    // Names compare upper-cased. A match with segments still left is descended
                    // into, and a match on the last segment is the target itself.
                    if (icms[checkindex].ToUpper().Equals(curFSE.LongName.ToUpper()))
                    {
                        // The child is removed here only if the recursion removed something and
                        // left it with no entries. Removing it inside the loop does not disturb
                        // enumeration, because the loop runs over a ToList snapshot of
                        // ChildEntries.
                        if (icms.Length > (checkindex + 1))
                        {
                            // Go deeper
                            if ((RemoveFSE(curFSE, icmatch, checkindex + 1) == true) && (curFSE.ChildEntries.Count == 0))
                            {
                                // remove item with no sub items
                                fse.ChildEntries.Remove(curFSE);
                                rc = true;
                            }
                        }
                        else
                        {
                            // remove selected item later
                            foundItem = curFSE;
                        }
                    }
                }
                // The leaf entry is removed once the loop has finished.
                if (foundItem != null)
                {
                    // remove the item here
                    fse.ChildEntries.Remove(foundItem);
                    rc = true;
                }
            }
            return rc;
        }

        #endregion


        #region Fix for VC Runtimes Issues


        /// <summary>
        /// Disables every side-by-side assembly without removing any files. It then hands the
        /// updated list to the SxS editor control and redraws the VC runtime tab. The detail result
        /// is ignored, so the button is disabled even when nothing changed.
        /// </summary>
        private void But_VCRuntimesIssuesDisableAll(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            But_VCRuntimesIssuesDisableAllDetail();
            T_Ext2_SxSAssemblies.SetSxSList(Current_RepackageAppV.iapp.SxSAssemblies.Items);

            Display_Tab_Improvement_VCRuntimes();

            but.Content = "Disabled";
            but.IsEnabled = false;

            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// Clears UIEditing_IsEnabled on each SxS assembly. Returns true only if at least one
        /// assembly existed, so an empty list gives false.
        /// </summary>
        private Boolean But_VCRuntimesIssuesDisableAllDetail()
        {
            Boolean rc = false;
            try
            {
                // Disable all SxSAssemblies
                foreach (RepackageAppV.IAPP.IAPP_SxSAssembly curAssembly in Current_RepackageAppV.iapp.SxSAssemblies.Items)
                {
                    curAssembly.CtItem.UIEditing_IsEnabled = false;
                    rc = true;
                }
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_VCRuntimesIssuesDisableAll", _e.Message);
            }
            return rc;
        }


        /// <summary>
        /// Removes the flagged SxS assemblies. It then refreshes the SxS editor, the VC runtime tab
        /// and the virtual files tab, since payload files are deleted.
        /// </summary>
        private void But_VCRuntimesIssuesRemoveAll(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            But_VCRuntimesIssuesRemoveAllDetail();
            this.T_Ext2_SxSAssemblies.SetSxSList(Current_RepackageAppV.iapp.SxSAssemblies.Items);

            Display_Tab_Improvement_VCRuntimes();
            Display_Tab_VFiles();

            but.Content = "Removed";
            but.IsEnabled = false;

            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// For each SxS assembly matched by a vulnerable analyzed VC runtime, it marks the assembly
        /// disabled and removed, collects the ingredients for its payload and manifest files, and
        /// prunes those files from the ROOT\VFS\WINDOWS\WINSXS branch of the metadata through
        /// RemoveFSE. Last, it deletes the disk files and removes the ingredients. Assemblies with
        /// no vulnerable match are skipped untouched.
        /// </summary>
        private Boolean But_VCRuntimesIssuesRemoveAllDetail()
        {
            Boolean rc = false;
            try
            {
                foreach (RepackageAppV.IAPP.IAPP_SxSAssembly curAssembly in Current_RepackageAppV.iapp.SxSAssemblies.Items)
                {
                    Boolean toRemove = false;
                    // Step 1: Disable the VCRun in the manifest when it is to be removed
                    foreach (RepackageAppV.AnalyzedVCRuntime curAVcr in _PackageAnalysis.AnalyzedVCRuntimes.Items)
                    {
                        // Matching is by reference: the analyzed runtime must point at this very
                        // CtItem object.
                        if (curAVcr.KnownVulnerability)
                        {
                            if (curAVcr.SxsAssembly == curAssembly.CtItem)
                            {
                                curAssembly.CtItem.UIEditing_IsEnabled = false;
                                curAssembly.CtItem.WasRemoved = true;
                                toRemove = true;
                            }
                        }
                    }

                    if (!toRemove)
                    {
                        continue;
                    }

                    // Step 2: Make a list of files to remove
                    List<RepackageAppV.Ingredient> selectedIngredients = new List<RepackageAppV.Ingredient>();

                    // Add payload items to list
                    foreach (string curPI in curAssembly.CtItem.PayloadFiles)
                    {
                        // Payload paths are normalized like installer-cache paths and compared
                        // with upper-cased ingredient names, with ROOT\VFS\ put in front. For
                        // example, a payload that reduces to WINDOWS\WINSXS\DIR\F.DLL matches the
                        // ingredient ROOT\VFS\WINDOWS\WINSXS\DIR\F.DLL.
                        string curPIMatch = curPI.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();

                        foreach (RepackageAppV.Ingredient curIng in Current_RepackageAppV.ingredients.IngredientList)
                        {
                            if (curIng.PackageName.ToUpper().Equals("ROOT\\VFS\\" + curPIMatch))
                            {
                                selectedIngredients.Add(curIng);
                            }
                        }

                        // Descends each file system root by the fixed names ROOT, VFS, WINDOWS and
                        // WINSXS, compared upper-cased, to reach the WinSxS node. RemoveFSE's
                        // segment index assumes this starting point.
                        foreach (RepackageAppV.FileSystemMetaData_FileSystem curItm in Current_RepackageAppV.filesystemmetadata.Contents.FileSystem_List)
                        {
                            foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm2 in curItm.ChildEntries)
                            {
                                if (curItm2.LongName.ToUpper().Equals("ROOT"))
                                {
                                    foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm3 in curItm2.ChildEntries)
                                    {
                                        if (curItm3.LongName.ToUpper().Equals("VFS"))
                                        {
                                            foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm4 in curItm3.ChildEntries)
                                            {
                                                if (curItm4.LongName.ToUpper().Equals("WINDOWS"))
                                                {
                                                    foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm5 in curItm4.ChildEntries)
                                                    {
                                                        if (curItm5.LongName.ToUpper().Equals("WINSXS"))
                                                        {
                                                            // Catalog and manifest files sit one level deeper,
                                                            // under CATALOGS or MANIFESTS, so matching starts at
                                                            // segment 3 there. Other payload files start at
                                                            // segment 2, the directory directly under WINSXS.
                                                            // For example, in
                                                            // WINDOWS\WINSXS\MANIFESTS\X.MANIFEST, segment 3 is
                                                            // X.MANIFEST.
                                                            if (curPIMatch.EndsWith(".CAT") || curPIMatch.EndsWith(".MANIFEST"))
                                                            {
                                                                foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm6 in curItm5.ChildEntries)
                                                                {
                                                                    if (curItm6.LongName.ToUpper().Equals("CATALOGS") ||
                                                                        curItm6.LongName.ToUpper().Equals("MANIFESTS"))
                                                                    {
                                                                        RemoveFSE(curItm6, curPIMatch, 3);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                RemoveFSE(curItm5, curPIMatch, 2);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Add manifest file to list
                    if ((curAssembly.CtItem.ManifestFile != null) && (curAssembly.CtItem.ManifestFile.Length > 0))
                    {
                        // The assembly's own manifest file is handled like a payload file, but
                        // only the MANIFESTS folder is searched. A name without a .CAT or
                        // .MANIFEST ending is only collected as an ingredient and is not pruned
                        // from the metadata.
                        string manifest = curAssembly.CtItem.ManifestFile.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();

                        foreach (RepackageAppV.Ingredient curIng in Current_RepackageAppV.ingredients.IngredientList)
                        {
                            if (curIng.PackageName.ToUpper().Equals("ROOT\\VFS\\" + manifest))
                            {
                                selectedIngredients.Add(curIng);
                            }
                        }

                        foreach (RepackageAppV.FileSystemMetaData_FileSystem curItm in Current_RepackageAppV.filesystemmetadata.Contents.FileSystem_List)
                        {
                            foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm2 in curItm.ChildEntries)
                            {
                                if (curItm2.LongName.ToUpper().Equals("ROOT"))
                                {
                                    foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm3 in curItm2.ChildEntries)
                                    {
                                        if (curItm3.LongName.ToUpper().Equals("VFS"))
                                        {
                                            foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm4 in curItm3.ChildEntries)
                                            {
                                                if (curItm4.LongName.ToUpper().Equals("WINDOWS"))
                                                {
                                                    foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm5 in curItm4.ChildEntries)
                                                    {
                                                        if (curItm5.LongName.ToUpper().Equals("WINSXS"))
                                                        {
                                                            if (manifest.EndsWith(".CAT") || manifest.EndsWith(".MANIFEST"))
                                                            {
                                                                foreach (RepackageAppV.FileSystemMetaData_Entry4FS curItm6 in curItm5.ChildEntries)
                                                                {
                                                                    if (curItm6.LongName.ToUpper().Equals("MANIFESTS"))
                                                                    {
                                                                        RemoveFSE(curItm6, manifest, 3);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Step 3: Delete the files
                    foreach (RepackageAppV.Ingredient curI in selectedIngredients)
                    {
                        // physical file
                        if (File.Exists(curI.SourceName))
                        {
                            File.Delete(curI.SourceName);
                        }
                        // in ing list
                        Current_RepackageAppV.ingredients.IngredientList.Remove(curI);
                    }
                }

                // rc becomes true once every assembly has been processed, even when none was
                // flagged.
                rc = true;
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_VCRuntimesIssuesRemoveAll", _e.Message);
            }
            return rc;
        }

        #endregion


        #region Fix for Registry issues KAF

        /// <summary>
        /// Deletes the detected key of the clicked row from the virtual registry. The button is
        /// relabelled only after the delete and the refreshes succeed, so after an exception it
        /// stays enabled.
        /// </summary>
        private void But_KeyIsDeleteIssuesFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                Current_RepackageAppV.virtualregistry.M_DeleteKey(curRK.Found4Key.DetectedKey);
                Display_Tab_VRegistry();
                but.Content = "Removed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsDeleteIssuesFix", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// When the detected key's parent is not an override, writes a default value named @ to the
        /// detected key, copying any existing @ data with bit 0x40000 cleared. When the parent is
        /// an override nothing is written, but the tabs still refresh and the button changes.
        /// </summary>
        private void But_KeyIsOverrideIssuesFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                if (!curRK.Found4Key.DetectedKey.ParentKey.IsOverride)
                {
                    // No default value, otherwise MERGE
                    byte[] defvalue = new byte[4];
                    // If the key has no @ value, the written item is four zero bytes typed
                    // REG_NONE.
                    uint defvaluelen = 4;
                    uint defvaluetype = RepackageAppV.StaticClass.REG_NONE;
                    // Copy from detected key
                    RepackageAppV.VRegItem defValue = curRK.Found4Key.DetectedKey.FindSubItem("@");
                    if (defValue != null)
                    {
                        defvalue = defValue.Data;
                        defvaluelen = defValue.DataLen;
                        // Masks off only bit 0x40000 and keeps the rest of the type. For example,
                        // a stored type of 0x40001 is written as 0x1, and 0x1 stays 0x1.
                        defvaluetype = defValue.DataType & 0xFFFBFFFFu;
                    }
                    Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(curRK.Found4Key.DetectedKey, "@", defvaluetype, defvalue, defvaluelen);
                }
                Display_Tab_VRegistry();
                but.Content = "Changed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch(Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsOverrideIssuesFix", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// When every subkey of the detected key is an override, writes its default value with bit
        /// 0x40000 set. A key with no subkeys also passes, since the flag starts true and the loop
        /// never runs.
        /// </summary>
        private void But_KeyIsMergeIssuesFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                Boolean subKeysOverride = true;
                foreach(RepackageAppV.VRegKey subkey in curRK.Found4Key.DetectedKey.SubKeys)
                {
                    if (!subkey.IsOverride)
                    {
                        subKeysOverride = false;
                        break;
                    }
                }
                if (subKeysOverride)
                {
                    // No default value means OVERRIDE
                    byte[] defvalue = new byte[4];
                    uint defvaluelen = 4;
                    // Without an @ value, the written item is four zero bytes whose type is just
                    // bit 0x40000.
                    uint defvaluetype = 0x40000u;
                    // Copy from detected key
                    RepackageAppV.VRegItem defValue = curRK.Found4Key.DetectedKey.FindSubItem("@");
                    if (defValue != null)
                    {
                        defvalue = defValue.Data;
                        defvaluelen = defValue.DataLen;
                        // For example, a stored type of 0x1 becomes 0x40001, and a type that
                        // already has the bit is unchanged.
                        defvaluetype = defValue.DataType | 0x40000u;
                    }
                    Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(curRK.Found4Key.DetectedKey, "", defvaluetype, defvalue, defvaluelen);
                }
                Display_Tab_VRegistry();
                but.Content = "Changed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsMergeIssuesFix", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// The remove button on an override row deletes the detected key outright, just as
        /// But_KeyIsDeleteIssuesFix does.
        /// </summary>
        private void But_KeyIsOverrideIssuesFixRemove(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                Current_RepackageAppV.virtualregistry.M_DeleteKey(curRK.Found4Key.DetectedKey);
                Display_Tab_VRegistry();
                but.Content = "Removed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsOverrideIssuesFixRemove", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// The change button on an override row does the same parent check and bit-clearing copy of
        /// @ as But_KeyIsOverrideIssuesFix, writing under an empty value name.
        /// </summary>
        private void But_KeyIsOverrideIssuesFixChange(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;
                if (!curRK.Found4Key.DetectedKey.ParentKey.IsOverride)
                {
                    // No default value, otherwise MERGE
                    byte[] defvalue = new byte[4];
                    uint defvaluelen = 4;
                    uint defvaluetype = RepackageAppV.StaticClass.REG_NONE;
                    // Copy from detected key
                    RepackageAppV.VRegItem defValue = curRK.Found4Key.DetectedKey.FindSubItem("@");
                    if (defValue != null)
                    {
                        defvalue = defValue.Data;
                        defvaluelen = defValue.DataLen;
                        defvaluetype = defValue.DataType & 0xFFFBFFFFu;
                    }
                    Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(curRK.Found4Key.DetectedKey, "", defvaluetype, defvalue, defvaluelen);
                }
                Display_Tab_VRegistry();
                but.Content = "Changed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsOverrideIssuesFixChange", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// The remove button on a merge row deletes the detected key outright.
        /// </summary>
        private void But_KeyIsMergeIssuesFixRemove(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                Current_RepackageAppV.virtualregistry.M_DeleteKey(curRK.Found4Key.DetectedKey);
                Display_Tab_VRegistry();
                but.Content = "Removed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsMergeIssuesFixRemove", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// The change button on a merge row does the same all-subkeys-override check and
        /// bit-setting copy of @ as But_KeyIsMergeIssuesFix.
        /// </summary>
        private void But_KeyIsMergeIssuesFixChange(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                RepackageAppV.Analyzed_KAF_RegKey curRK = but.DataContext as RepackageAppV.Analyzed_KAF_RegKey;

                Boolean subKeysOverride = true;
                foreach (RepackageAppV.VRegKey subkey in curRK.Found4Key.DetectedKey.SubKeys)
                {
                    if (!subkey.IsOverride)
                    {
                        subKeysOverride = false;
                        break;
                    }
                }
                if (subKeysOverride)
                {
                    // No default value means OVERRIDE
                    byte[] defvalue = new byte[4];
                    uint defvaluelen = 4;
                    uint defvaluetype = 0x40000u;
                    // Copy from detected key
                    RepackageAppV.VRegItem defValue = curRK.Found4Key.DetectedKey.FindSubItem("@");
                    if (defValue != null)
                    {
                        defvalue = defValue.Data;
                        defvaluelen = defValue.DataLen;
                        defvaluetype = defValue.DataType | 0x40000u;
                    }
                    Current_RepackageAppV.virtualregistry.M_AddOrUpdateItem(curRK.Found4Key.DetectedKey, "", defvaluetype, defvalue, defvaluelen);
                }
                Display_Tab_VRegistry();
                but.Content = "Changed";
                but.IsEnabled = false;
                Display_Tab_Improvement_Policies(false);
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsMergeIssuesFixChange", _e.Message);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
