/*
 * Applies the fixes offered on the Improvements tab and shows that tab's help dialogs. Each fix
 * handler reads the analysis record bound to the clicked button. It then edits the shared package
 * model: ingredient list, file-system metadata or virtual registry. Finally it marks the record
 * FixApplied, disables the button and redraws the affected views. "All" handlers put the work in a
 * Detail method that catches and logs its own errors and returns true only on success; most of
 * their callers redraw only on true. Compiling .NET files locates the produced native-image and
 * .aux files under the Windows assembly folder, copies them into the package and feeds them back
 * into the analysis.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using RepackageAppV;

namespace SellaLor
{
    public partial class MainWindow
    {
        /// <summary>
        /// Removes the ingredient named by a .NET log entry from the package's ingredient list and
        /// all file-system metadata lists, then refreshes the file view and the .NET log
        /// improvements list.
        /// </summary>
        private void But_DotNetLogDeleteIssuesFix(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the row's log entry. A missing entry makes the first
            // member access throw NullReferenceException, which the catch below logs.
            Button button = sender as Button;
            Analyzed_DotNet_Log logEntry = button.DataContext as Analyzed_DotNet_Log;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // The FixApplied check stops a second click from removing the same ingredient
                // twice. The entry is still marked fixed when it has no ingredient, so it is
                // treated as handled.
                if (logEntry.ing != null && !logEntry.FixApplied)
                {
                    Current_RepackageAppV.ingredients.IngredientList.Remove(logEntry.ing);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(logEntry.ing.PackageName, true);
                }
                logEntry.FixApplied = true;
                Display_Tab_VFiles();
                button.Content = "Removed";
                button.IsEnabled = false;
                Display_Tab_Improvement_DotNetLogs();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetLogsCleanupChange", ex.Message);
            }
            // Reset after the try/catch so the wait cursor is cleared whether the fix succeeded or
            // was logged as failed.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Compiles every pending .NET file in one batch, then redraws the file view and the
        /// compile list. The Detail result is not checked, so the button is disabled even if the
        /// batch was logged as a failure.
        /// </summary>
        private void But_DotNetFileCompileAllIssueFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            But_DotNetFileCompileAllIssueFixDetail();
            Display_Tab_VFiles();
            button.Content = "All Compiled";
            button.IsEnabled = false;
            Display_Tab_Improvement_DotNetFiles4Compile();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Works in three passes over the same list. The first pass queues the source path and
        /// runtime version of each file that has no associated native image and is not yet fixed,
        /// and runs the queue once. The second pass injects the produced files for those same
        /// entries. The third pass marks any file still without a native image as fixed, so it no
        /// longer shows as pending.
        /// </summary>
        private bool But_DotNetFileCompileAllIssueFixDetail()
        {
            bool result = false;
            try
            {
                NgenComps ngen = new NgenComps();
                foreach (Analyze_DotNetFile dotNetFile in _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles)
                {
                    if (dotNetFile.AssociatedNI == null && !dotNetFile.FixApplied)
                    {
                        ngen.AddFileToList(dotNetFile.ingredient.SourceName, dotNetFile.ImageRuntimeVersion);
                    }
                }
                // One call runs every queued file. Its text output is logged only when
                // TC_DebugLevel is above 2.
                string output = ngen.RunNgensNow();
                if (TC_DebugLevel > 2)
                {
                    SELLALOR_PROVIDER.EventWriteOtherInfo("But_DotNetFileNICompileAllFix", output);
                }
                // The filter is repeated here rather than saved from the first pass. It therefore
                // selects the files that still lack a native image after the batch has run.
                foreach (Analyze_DotNetFile dotNetFile in _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles)
                {
                    if (dotNetFile.AssociatedNI == null && !dotNetFile.FixApplied)
                    {
                        // FindAndInjectNIFiles can call RunMatchups, which may fill in
                        // AssociatedNI for entries that are visited later in this loop.
                        FindAndInjectNIFiles(dotNetFile);
                        dotNetFile.FixApplied = true;
                    }
                }
                foreach (Analyze_DotNetFile dotNetFile in _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles)
                {
                    if (dotNetFile.AssociatedNI == null)
                    {
                        dotNetFile.FixApplied = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileNICompileAllFix", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Compiles the single .NET file bound to the clicked button through its own NgenComps
        /// queue. It then injects the resulting native-image files and marks the file fixed, even
        /// when none were found.
        /// </summary>
        private void But_DotNetFileCompileIssueFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Analyze_DotNetFile dotNetFile = button.DataContext as Analyze_DotNetFile;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                NgenComps ngen = new NgenComps();
                ngen.AddFileToList(dotNetFile.ingredient.SourceName, dotNetFile.ImageRuntimeVersion);
                string output = ngen.RunNgensNow();
                if (TC_DebugLevel > 2)
                {
                    // Unlike the batch path, the output is written through EventWriteCompileNGen
                    // rather than EventWriteOtherInfo.
                    SELLALOR_PROVIDER.EventWriteCompileNGen(output);
                }
                FindAndInjectNIFiles(dotNetFile);
                dotNetFile.FixApplied = true;
                Display_Tab_VFiles();
                button.Content = "Compiled";
                button.IsEnabled = false;
                Display_Tab_Improvement_DotNetFiles4Compile();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileCompileIssueFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Recursively collects every file under basedir whose full path ends with either given
        /// name, visiting subfolders before the files of the current folder. A basedir that does
        /// not exist yields an empty list instead of an exception. The EndsWith test is a plain
        /// suffix match on the whole path, so any file name that ends with the target text also
        /// matches.
        /// </summary>
        private List<string> findfiles(string basedir, string nifilename, string auxfilename)
        {
            List<string> found = new List<string>();
            if (Directory.Exists(basedir))
            {
                foreach (string subDirectory in Directory.EnumerateDirectories(basedir))
                {
                    foreach (string file in findfiles(subDirectory, nifilename, auxfilename))
                    {
                        found.Add(file);
                    }
                }
                // Each file is added at most once: the else-if means a path that matches both
                // names is listed only once.
                foreach (string file in Directory.EnumerateFiles(basedir))
                {
                    if (file.EndsWith(nifilename))
                    {
                        found.Add(file);
                    }
                    else if (file.EndsWith(auxfilename))
                    {
                        found.Add(file);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Finds the native image and .aux files made for one .NET file under %windir%\assembly.
        /// Each one not already in the package is copied into the local temp folder under
        /// Root\VFS\Windows\assembly, with any missing folders created and registered. The copied
        /// file becomes a new ingredient with file-system metadata, and a new NI or AUX analysis
        /// entry.
        /// </summary>
        private void FindAndInjectNIFiles(Analyze_DotNetFile fentry)
        {
            string packageName = fentry.ingredient.PackageName;
            // The extension is taken from the package name. For example, InternalRootAssemblyName
            // "Foo" with package name "Root\VFS\ProgramFilesX86\App\Foo.dll" gives "Foo.ni.dll"
            // and "Foo.ni.dll.aux". A package name without a dot gives LastIndexOf -1, so
            // Substring throws.
            string niFileName = fentry.InternalRootAssemblyName + ".ni" + packageName.Substring(packageName.LastIndexOf("."));
            string auxFileName = niFileName + ".aux";
            List<string> foundFiles = findfiles(Environment.GetEnvironmentVariable("windir") + "\\assembly", niFileName, auxFileName);
            string baseFolder = Current_RepackageAppV.ingredients.BaseLocalTempFolder;
            // The count of path segments in the base folder. It is used below to walk only the
            // segments that lie beneath the base folder. For example, "C:\Temp\Pkg" gives 3.
            int baseDepth = baseFolder.Split('\\').Length;
            foreach (string foundFile in foundFiles)
            {
                // Everything from the NativeImages_v folder onward is kept and placed under the
                // package's VFS assembly folder. For example,
                // "C:\Windows\assembly\NativeImages_v4.0_32\Foo\ab12\Foo.ni.dll" becomes
                // "Root\VFS\Windows\assembly\NativeImages_v4.0_32\Foo\ab12\Foo.ni.dll". A match
                // outside such a folder gives IndexOf -1, so Substring throws.
                int nativeIndex = foundFile.IndexOf("\\NativeImages_v");
                string relativeName = "Root\\VFS\\Windows\\assembly" + foundFile.Substring(nativeIndex);
                string targetPath = baseFolder + "\\" + relativeName;
                // Files whose package name is already an ingredient are skipped. This makes
                // repeated compiles of the same assembly add nothing new.
                if (Current_RepackageAppV.ingredients.FindIngredientByPackageName(relativeName) == null)
                {
                    string[] parts = targetPath.Split('\\');
                    string currentFolder = baseFolder;
                    string relativeFolder = "";
                    // Walks each folder segment between the base folder and the file name,
                    // excluding the file name itself. It builds both the absolute folder and its
                    // path relative to the base. With base "C:\Temp\Pkg" the loop starts at index
                    // 3, which is "Root", and stops before "Foo.ni.dll".
                    for (int index = baseDepth; index < parts.Length - 1; index++)
                    {
                        currentFolder = currentFolder + "\\" + parts[index];
                        if (relativeFolder.Length > 0)
                        {
                            relativeFolder += "\\";
                        }
                        relativeFolder += parts[index];
                        // Only folders that this call creates are registered in the metadata.
                        // Folders already on disk are assumed to be registered already.
                        if (!Directory.Exists(currentFolder))
                        {
                            Directory.CreateDirectory(currentFolder);
                            string shortFolder = StaticClass.GetShortPath(currentFolder);
                            // The metadata name runs from the first "Root" in the folder path. It
                            // is paired with the last segment of the path that
                            // StaticClass.GetShortPath returns.
                            int rootIndex = currentFolder.IndexOf("Root");
                            int shortNameStart = shortFolder.LastIndexOf("\\") + 1;
                            Current_RepackageAppV.filesystemmetadata.AddFileToFileSystemMetaData(currentFolder.Substring(rootIndex), shortFolder.Substring(shortNameStart));
                            // An offset above 4 from the base means a folder below the
                            // NativeImages_v folder, for example "Foo" (offset 5) and "ab12"
                            // (offset 6) in the path above. Only those new folders are also added
                            // as opaque folders.
                            if (index - baseDepth > 4)
                            {
                                Current_RepackageAppV.filesystemmetadata.AddOpaqueFolderToFileSystemMetaData(relativeFolder, currentFolder);
                            }
                        }
                    }
                    // File.Copy without overwrite throws if the target file already exists on
                    // disk. This happens even when no ingredient for it was found above.
                    File.Copy(foundFile, targetPath);
                    Ingredient newIngredient = new Ingredient(targetPath, relativeName);
                    Current_RepackageAppV.ingredients.IngredientList.Add(newIngredient);
                    string shortPath = StaticClass.GetShortPath(targetPath);
                    int shortStart = shortPath.LastIndexOf("\\") + 1;
                    Current_RepackageAppV.filesystemmetadata.AddFileToFileSystemMetaData(newIngredient.PackageName, shortPath.Substring(shortStart));
                    // The file's suffix decides which analysis list it joins: .aux files become
                    // AUX entries, and every other match becomes a native-image entry.
                    if (foundFile.EndsWith(".aux"))
                    {
                        Analyze_DotNetAUX aux = new Analyze_DotNetAUX(newIngredient);
                        _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Add(aux);
                    }
                    else
                    {
                        Analyze_DotNetNI nativeImage = new Analyze_DotNetNI(newIngredient);
                        _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Add(nativeImage);
                    }
                }
            }
            // Matchups are rerun whenever any file was found, even if all of them were skipped as
            // already present. This lets the new NI and AUX entries be paired with their .NET
            // files.
            if (foundFiles.Count > 0)
            {
                _PackageAnalysis.AnalyzedDotNetFiles.RunMatchups();
            }
        }

        /// <summary>
        /// Removes every orphaned native image and .aux file, then redraws the views only if the
        /// Detail step finished without an exception.
        /// </summary>
        private void But_DotNetFileRemoveAllNiIssueFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_DotNetFileRemoveAllNiIssueFixDetail())
            {
                Display_Tab_VFiles();
                button.Content = "All Removed";
                button.IsEnabled = false;
                Display_Tab_Improvement_DotNetFiles4Remove();
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Orphans are entries whose AssociatedFile is null. Each one's ingredient is dropped from
        /// the ingredient list and from all metadata lists, and the entry is marked fixed. Entries
        /// that still have a file are left untouched. Returns false if any step threw; removals
        /// made before the failure remain in place.
        /// </summary>
        private bool But_DotNetFileRemoveAllNiIssueFixDetail()
        {
            bool result = false;
            try
            {
                foreach (Analyze_DotNetNI nativeImage in _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs)
                {
                    if (nativeImage.AssociatedFile == null)
                    {
                        Current_RepackageAppV.ingredients.IngredientList.Remove(nativeImage.ingredient);
                        Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(nativeImage.ingredient.PackageName, true);
                        nativeImage.FixApplied = true;
                    }
                }
                foreach (Analyze_DotNetAUX aux in _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs)
                {
                    if (aux.AssociatedFile == null)
                    {
                        Current_RepackageAppV.ingredients.IngredientList.Remove(aux.ingredient);
                        Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(aux.ingredient.PackageName, true);
                        aux.FixApplied = true;
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileNIRemoveAllFix", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Removes the single native-image entry bound to the button. The entry is marked fixed
        /// even when it carries no ingredient, so the row stops being offered.
        /// </summary>
        private void But_DotNetFileNIRemoveIssueFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Analyze_DotNetNI nativeImage = button.DataContext as Analyze_DotNetNI;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                if (nativeImage.ingredient != null)
                {
                    Current_RepackageAppV.ingredients.IngredientList.Remove(nativeImage.ingredient);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(nativeImage.ingredient.PackageName, true);
                }
                nativeImage.FixApplied = true;
                Display_Tab_VFiles();
                button.Content = "Removed";
                button.IsEnabled = false;
                Display_Tab_Improvement_DotNetFiles4Remove();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileNIRemoveFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Same pattern as the native-image removal, applied to the .aux entry bound to the clicked
        /// button.
        /// </summary>
        private void But_DotNetFileAUXRemoveIssueFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Analyze_DotNetAUX aux = button.DataContext as Analyze_DotNetAUX;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                if (aux.ingredient != null)
                {
                    Current_RepackageAppV.ingredients.IngredientList.Remove(aux.ingredient);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(aux.ingredient.PackageName, true);
                }
                aux.FixApplied = true;
                Display_Tab_VFiles();
                button.Content = "Removed";
                button.IsEnabled = false;
                Display_Tab_Improvement_DotNetFiles4Remove();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileAuxRemoveFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Runs the WMI flotsam cleanup and redraws the file view and the WMI flotsam list only
        /// when it succeeded.
        /// </summary>
        private void But_WmiFlotsamCleanupAll(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_WmiFlotsamCleanupAllDetail())
            {
                Display_Tab_VFiles();
                button.Content = "Cleaned All";
                button.IsEnabled = false;
                Display_Tab_Improvement_WmiFlotsam();
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Flotsam ingredients are removed from both the ingredient list and the metadata. Marked
        /// folders are not ingredients, so they are removed from the metadata only, by folder name.
        /// Only the aggregate analysis gets FixApplied here, not the individual items.
        /// </summary>
        private bool But_WmiFlotsamCleanupAllDetail()
        {
            bool result = false;
            try
            {
                foreach (Ingredient ingredient in _PackageAnalysis.AnalyzedWmiFlotsam.FlotsamIngredients)
                {
                    Current_RepackageAppV.ingredients.IngredientList.Remove(ingredient);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(ingredient.PackageName, true);
                }
                foreach (Analyzed_WmiPerfFlotsamMarkedFolder folder in _PackageAnalysis.AnalyzedWmiFlotsam.FlotsamMarkedFolders)
                {
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(folder.FolderName, true);
                }
                _PackageAnalysis.AnalyzedWmiFlotsam.FixApplied = true;
                result = true;
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_WmiFlotsamCleanupAll", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Deletes the single registry item bound to the button from the virtual registry, then
        /// refreshes the registry view and the registry flotsam list.
        /// </summary>
        private void But_ItemIsRegistryFlotsamIssuesFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Analyzed_RegistryFlotsamItem flotsamItem = button.DataContext as Analyzed_RegistryFlotsamItem;
                Current_RepackageAppV.virtualregistry.M_DeleteItem(flotsamItem.item);
                flotsamItem.FixApplied = true;
                Display_Tab_VRegistry();
                button.Content = "Item has been removed.";
                button.IsEnabled = false;
                Display_Tab_Improvement_RegistryFlotsam();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_ItemIsRegistryFlotsamIssuesFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Deletes the whole registry key bound to the button from the virtual registry, then
        /// refreshes the same views as the item handler.
        /// </summary>
        private void But_KeyIsRegistryFlotsamIssuesFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Analyzed_RegistryFlotsamKey flotsamKey = button.DataContext as Analyzed_RegistryFlotsamKey;
                Current_RepackageAppV.virtualregistry.M_DeleteKey(flotsamKey.key);
                flotsamKey.FixApplied = true;
                Display_Tab_VRegistry();
                button.Content = "Key has been removed.";
                button.IsEnabled = false;
                Display_Tab_Improvement_RegistryFlotsam();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_KeyIsRegistryFlotsamIssuesFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Runs the full registry flotsam cleanup and refreshes the registry views only when every
        /// deletion finished without an exception.
        /// </summary>
        private void But_RegistryFlotsamCleanupAll(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_RegistryFlotsamCleanupAllDetail())
            {
                Display_Tab_VRegistry();
                button.Content = "Cleaned All";
                button.IsEnabled = false;
                Display_Tab_Improvement_RegistryFlotsam();
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Deletes every flagged item first and then every flagged key, marking each entry fixed as
        /// it goes. The aggregate FixesApplied flag is set only after both loops finish. An
        /// exception leaves the earlier deletions applied and returns false.
        /// </summary>
        private bool But_RegistryFlotsamCleanupAllDetail()
        {
            bool result = false;
            try
            {
                foreach (Analyzed_RegistryFlotsamItem flotsamItem in _PackageAnalysis.AnalyzedRegistryFlotsam.ItemsForRemoval)
                {
                    Current_RepackageAppV.virtualregistry.M_DeleteItem(flotsamItem.item);
                    flotsamItem.FixApplied = true;
                }
                foreach (Analyzed_RegistryFlotsamKey flotsamKey in _PackageAnalysis.AnalyzedRegistryFlotsam.KeysForRemoval)
                {
                    Current_RepackageAppV.virtualregistry.M_DeleteKey(flotsamKey.key);
                    flotsamKey.FixApplied = true;
                }
                _PackageAnalysis.AnalyzedRegistryFlotsam.FixesApplied = true;
                result = true;
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_RegistryFlotsamCleanupAll", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Runs the full file-system flotsam cleanup and refreshes the file view and the flotsam
        /// list only on success.
        /// </summary>
        private void But_FileSystemFlotsamCleanupAll(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_FileSystemFlotsamCleanupAllDetail())
            {
                Display_Tab_VFiles();
                button.Content = "Cleaned All";
                button.IsEnabled = false;
                Display_Tab_Improvement_FileSystemFlotsam();
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Ingredients are removed from the ingredient list and the metadata by package name.
        /// Marked folders are removed from the metadata only, using their FolderIngredient value as
        /// the name. Each entry is flagged as it is processed, and the aggregate flag is set last.
        /// </summary>
        private bool But_FileSystemFlotsamCleanupAllDetail()
        {
            bool result = false;
            try
            {
                foreach (Analyzed_FileSystemFlotsamIngredient flotsam in _PackageAnalysis.Analyzed_FileSystemFlotsam.IngredientsForRemoval)
                {
                    Current_RepackageAppV.ingredients.IngredientList.Remove(flotsam.FlotsamIngredient);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(flotsam.FlotsamIngredient.PackageName, true);
                    flotsam.FixApplied = true;
                }
                foreach (Analyzed_FileSystemFlotsamMarkedFolder folder in _PackageAnalysis.Analyzed_FileSystemFlotsam.MarkedFoldersForRemoval)
                {
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(folder.FolderIngredient, true);
                    folder.FixApplied = true;
                }
                _PackageAnalysis.Analyzed_FileSystemFlotsam.FixesApplied = true;
                result = true;
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_FileSystemFlotsamCleanupAll", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// One handler serves both row types of the file-system flotsam list and branches on the
        /// runtime type of the DataContext.
        /// </summary>
        private void But_ItemIsFileSystemFlotsamIssuesFix(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // GetType() == typeof is an exact match, so a subclass of either type falls
                // through to the "unknown data type" log. A null DataContext throws here and is
                // logged by the catch.
                if (button.DataContext.GetType() == typeof(Analyzed_FileSystemFlotsamIngredient))
                {
                    Analyzed_FileSystemFlotsamIngredient flotsam = button.DataContext as Analyzed_FileSystemFlotsamIngredient;
                    Current_RepackageAppV.ingredients.IngredientList.Remove(flotsam.FlotsamIngredient);
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(flotsam.FlotsamIngredient.PackageName, true);
                    flotsam.FixApplied = true;
                    Display_Tab_VFiles();
                    button.Content = "Item removed.";
                    button.IsEnabled = false;
                    Display_Tab_Improvement_FileSystemFlotsam();
                }
                else if (button.DataContext.GetType() == typeof(Analyzed_FileSystemFlotsamMarkedFolder))
                {
                    Analyzed_FileSystemFlotsamMarkedFolder folder = button.DataContext as Analyzed_FileSystemFlotsamMarkedFolder;
                    Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(folder.FolderIngredient, true);
                    folder.FixApplied = true;
                    Display_Tab_VFiles();
                    button.Content = "Item removed.";
                    button.IsEnabled = false;
                    Display_Tab_Improvement_FileSystemFlotsam();
                }
                else
                {
                    SELLALOR_PROVIDER.EventWriteFixupError("But_ItemIsFileSystemFlotsamIssuesFix", "unknown data type");
                }
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_ItemIsFileSystemFlotsamIssuesFix", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Hands the whole short-name fix to the package model. Only the short-names list is
        /// redrawn afterwards; the file view is not refreshed here.
        /// </summary>
        private void But_FileSystemManifestShortNamesCleanupAll(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Current_RepackageAppV.AutoFix_FileSystemManifestShortNames(_PackageAnalysis);
                button.Content = "Fixed All";
                button.IsEnabled = false;
                Display_Tab_Improvement_FileSystemManifestShortNames();
            }
            catch (Exception ex)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_FileSystemManifestShortNamesCleanupAll", ex.Message);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Builds a read-only help box in the Improvements font, size and colour, loading a
        /// FlowDocument from an embedded resource of the assembly named by assname. Return, tab and
        /// drag-drop input are turned off so the text cannot be changed.
        /// </summary>
        private RichTextBox CreateImprovementsTextBox(string resourcePath)
        {
            RichTextBox textBox = new RichTextBox();
            textBox.FontFamily = ImprovementsFontFamily;
            textBox.FontSize = ImprovementsFontSize;
            textBox.Foreground = ImprovementsColor;
            textBox.AcceptsReturn = false;
            textBox.AcceptsTab = false;
            textBox.AllowDrop = false;
            textBox.IsReadOnly = true;
            FlowDocument document = FD_FromEmbedded(assname, resourcePath);
            textBox.Document = document;
            return textBox;
        }

        /// <summary>
        /// The general Improvements help opens modally with ShowDialog. The topic help handlers
        /// below use Show, so those windows stay open alongside the main window.
        /// </summary>
        private void Improvements_Info_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/About_Improvements.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Package Analysis and Improvements", textBox);
            about.ShowDialog();
        }

        /// <summary>
        /// Each About handler below builds a fresh box from its own embedded XAML page and opens it
        /// in a new modeless AboutIssueType window. Repeated clicks therefore open more windows.
        /// </summary>
        private void But_ShortcutIssuesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementShortcut.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Shortcut Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_ApplciationCapabilitiesRegistrationIssuesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementApplicationCapabilities.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding application capabilities registration analysis and improvements", textBox);
            about.Show();
        }

        private void But_AppPathIssuesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementAppPath.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding AppPath Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_PoliciesIssuesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementPolicies.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Group Policy Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_InstallerCacheIssuesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementInstallerCache.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Windows Installer Cache Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_VCRuntimesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementVCRuntime.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding VC Runtime Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_Office_KeyAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementKAF_Office.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Office Registry Plugin Key Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_Browsers_KeyAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementKAF_Browsers.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Browser Registry Plugin Key Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_Installers_KeyAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementKAF_Installers.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding Installer Registry Plugin Key Analysis and Improvements", textBox);
            about.Show();
        }

        private void But_ODBC_KeyAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox textBox = CreateImprovementsTextBox("rtf/AboutImprovementKAF_ODBC.xaml");
            AboutIssueType about = new AboutIssueType("SellaLor: About Improvements", "Regarding ODBC Registry Plugin Key Analysis and Improvements", textBox);
            about.Show();
        }
    }
}
