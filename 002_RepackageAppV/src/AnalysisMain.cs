/*
 * Runs a fixed series of checks over an App-V package already loaded into a RepackageAppv object
 * and keeps each check's findings in a public result object on PackageAnalysis. The package
 * supplies the inputs: its manifest, virtual registry, file-system metadata, ingredient list and
 * IAPP views. RunAllAnalyzers, or Analyze_DoWork when used as a BackgroundWorker handler, calls
 * every analyzer in a fixed order. Each call sits in its own try block, so a failure is logged and
 * the next analyzer still runs, and progress advances on a 0–10000 scale. The flotsam and
 * short-name analyzers clear their results first, and the shortcut and registered-application
 * analyzers build fresh result objects; the others append to lists that persist across calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using RepackageAppV.IAPP;
using static RepackageAppV.RepackageAppv;
using static RepackageAppV.VRegClass;
using AppVManifestClasses;

namespace RepackageAppV
{
    /// <summary>
    /// Holds one result object per analyzer and the methods that fill them. The instance is bound
    /// to a single package at construction, so results always describe that package. Callers read
    /// the public fields and properties after RunAllAnalyzers has returned.
    /// </summary>
    public class PackageAnalysis
    {
        /// <summary>
        /// The package every analyzer reads. It is set once in the constructor and never replaced.
        /// </summary>
        private RepackageAppv _repackageAppV;
        private bool _ReportProgress;

        /// <summary>
        /// Stores the package and the caller's exclusion lists. RunAllAnalyzers later passes those
        /// lists to Analyze_RegistryFlotsam and Analyze_FileSystemFlotsam, where a null or empty
        /// list means the built-in default scan list is used.
        /// </summary>
        public PackageAnalysis(RepackageAppv package, List<ExclusionList4LV> fileSystemAnalExclusions, List<ExclusionList4LV> registryAnalExclusions, bool ReportProgress)
        {
            _repackageAppV = package;
            _ReportProgress = ReportProgress;
            _FileSystemAnalExclusions = fileSystemAnalExclusions;
            _RegistryAnalExclusions = registryAnalExclusions;
        }

        /// <summary>
        /// Created together with the instance and filled in place by Analyze_4MSIX, so a second run
        /// writes into the same object again.
        /// </summary>
        Analyzed4MSIX _Analyzed_4MSIX = new Analyzed4MSIX();
        public Analyzed4MSIX Analyzed_4MSIX { get { return _Analyzed_4MSIX; } }

        /// <summary>
        /// Runs every MSIX-compatibility check in sequence with no try block of its own. An
        /// exception in one check skips the checks after it and is logged by RunAllAnalyzers as the
        /// MSIX analyzer's failure. The worker, current and delta_per parameters are not read here;
        /// RunAllAnalyzers reports progress after this method returns.
        /// </summary>
        public void Analyze_4MSIX(BackgroundWorker worker, double current, double delta_per)
        {
            // Each check receives only the package parts it reads. Most of the shortcut,
            // registration and extension checks need just the manifest.
            _Analyzed_4MSIX.ShortcutsHaveArguments.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ShortcutsSetsCWD.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ShortcutsDefaultsCWDWithDlls.RunAnalysis(_repackageAppV.appxmanifest, _repackageAppV.ingredients);
            _Analyzed_4MSIX.ShortcutToNativeExe.RunAnalysis(_repackageAppV.appxmanifest, _repackageAppV.ingredients);
            _Analyzed_4MSIX.ShortcutInStartupFolder.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ShortcutsHaveSameTarget.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ShortcutsMissing.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ShortcutToFile.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.FTAHasShellExtension.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasAppPath4Dlls.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasAppPath4Exes.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasAppCapabilitiesRegistration.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasService.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasFonts.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasActiveX.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasBrowserPlugin.RunAnalysis(_repackageAppV.appxmanifest);
            // The Office plugin, ETW formatter, scheduled task and Run/RunOnce checks read the
            // virtual registry rather than the manifest.
            _Analyzed_4MSIX.HasOfficePlugin.RunAnalysis(_repackageAppV.virtualregistry);
            _Analyzed_4MSIX.HasEnvVars.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.HasEtwFormatter.RunAnalysis(_repackageAppV.virtualregistry);
            _Analyzed_4MSIX.HasWmiProvider.RunAnalysis(_repackageAppV.ingredients);
            _Analyzed_4MSIX.HasScheduledTask.RunAnalysis(_repackageAppV.virtualregistry);
            _Analyzed_4MSIX.HasRunKey.RunAnalysis(_repackageAppV.virtualregistry);
            _Analyzed_4MSIX.HasRunOnceKey.RunAnalysis(_repackageAppV.virtualregistry);
            _Analyzed_4MSIX.HasSoftwareClient.RunAnalysis(_repackageAppV.appxmanifest);
            _Analyzed_4MSIX.ExposesCOM.RunAnalysis(_repackageAppV.appxmanifest);
            // Deletion markers are checked twice: once for files and folders through the
            // file-system metadata, and once for keys through the virtual registry.
            _Analyzed_4MSIX.DeletionMarkersFilesFolders.RunAnalysis(_repackageAppV.filesystemmetadata);
            _Analyzed_4MSIX.DeletionMarkersRegistry.RunAnalysis(_repackageAppV.virtualregistry);
            // The driver check is the only one here that reads both the virtual registry and the
            // ingredient list.
            _Analyzed_4MSIX.Drivers.RunAnalysis(_repackageAppV.virtualregistry, _repackageAppV.ingredients);
            _Analyzed_4MSIX.HasScripts.RunAnalysis(_repackageAppV.appxmanifest);
            // The four AppData checks each scan the ingredient list on their own.
            _Analyzed_4MSIX.AppDataLocal.RunAnalysis(_repackageAppV.ingredients);
            _Analyzed_4MSIX.AppDataRoaming.RunAnalysis(_repackageAppV.ingredients);
            _Analyzed_4MSIX.AppDataCommon1.RunAnalysis(_repackageAppV.ingredients);
            _Analyzed_4MSIX.AppDataCommon2.RunAnalysis(_repackageAppV.ingredients);
            _Analyzed_4MSIX.VFSWrites.RunAnalysis(_repackageAppV.appxmanifest);
        }
        /// <summary>
        /// Caller-supplied scan lists from the constructor. They are handed to the flotsam
        /// analyzers, which fall back to their built-in lists when a list is null or empty.
        /// </summary>
        private List<ExclusionList4LV> _FileSystemAnalExclusions;
        private List<ExclusionList4LV> _RegistryAnalExclusions;
        
        public Analyze_DotNetFiles AnalyzedDotNetFiles = new Analyze_DotNetFiles();
        /// <summary>
        /// Delegates all work, including progress reporting, to AnalyzedDotNetFiles.
        /// RunAllAnalyzers calls this last and gives it the whole remaining progress range.
        /// </summary>
        public void Analyze_DotNetFiles(BackgroundWorker worker, double current, double delta_per, Ingredients ings)
        {
            AnalyzedDotNetFiles.RunAnalyze_DotNetFiles(worker, current, delta_per, ings);
        }

        public AnalyzedAppPaths AnalyzedAppPaths = new AnalyzedAppPaths();
        /// <summary>
        /// Collects App Path registrations and any PATH environment-variable change from the
        /// manifest extensions. It then asks AnalyzedAppPaths to decide, per application, whether
        /// an App Path search or slash fix is needed. Results are appended, so a second call on the
        /// same instance adds the same entries again.
        /// </summary>
        public void Analyze_AppPaths(BackgroundWorker worker, double current, double delta_per)
        {
            if (worker!= null)
            {
                worker.ReportProgress((int)current);
            }

            // A single pass over all extensions handles both categories. The order of extensions
            // does not matter, except that the last PATH variable seen wins.
            foreach (CT_Extension extn in _repackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extn.Category == ST_ExtensionCategory.AppVAppPath)
                {
                    // The item is cast with "as", so an extension whose item is not a CT_AppPath
                    // gives null here. The next line then throws, and RunAllAnalyzers logs the
                    // exception and ends this analyzer.
                    CT_AppPath apppath = extn.Item as CT_AppPath;
                    AnalyzedAppPath aap = new AnalyzedAppPath();
                    aap.ProgramName = apppath.Name;
                    aap.PrePendPath = apppath.PATHEnvironmentVariablePrefix;
                    AnalyzedAppPaths.AppPathList.Add(aap);
                }
                else if (extn.Category == ST_ExtensionCategory.AppVEnvironmentVariables)
                {
                    CT_EnvironmentVariables ctev = extn.Item as CT_EnvironmentVariables;
                    if (ctev.Include != null && ctev.Include != null)
                    {
                        foreach(CT_EnvVarIncludeVariable ctvar in ctev.Include)
                        {
                            // Compared in upper case, so "Path", "PATH" and "path" all match. Each
                            // match replaces PathChange with a new object, so only the last PATH
                            // value is kept.
                            if (ctvar.Name.ToUpper().Equals("PATH"))
                            {
                                AnalyzedAppPaths.PathChange = new AnalyzedPathChange();
                                AnalyzedAppPaths.PathChange.FullySpecifiedPath = ctvar.Value;
                            }
                        }
                    }
                }
            }

            // Both follow-up analyses run only after the full extension pass, because they depend
            // on AppPathList and PathChange being complete.
            AnalyzedAppPaths.Analyze_IfAppPathSearchIsNeeded(_repackageAppV.appxmanifest.MemoryManifest.Applications);
            AnalyzedAppPaths.Analyze_IfAppPathSlashFixIsNeeded(_repackageAppV.appxmanifest.MemoryManifest.Applications);

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }

        public Analyze_DotNetLogs AnalyzedDotNetLogs = new Analyze_DotNetLogs();
        /// <summary>
        /// Finds ngen.log files that were captured under the .NET Framework folders and records one
        /// Analyzed_DotNet_Log per match. The fsmd parameter is not read. Results are appended
        /// without clearing first.
        /// </summary>
        public void Analyze_DotNetLogs(BackgroundWorker worker, double current, double delta_per, Ingredients ingredients, FileSystemMetaData fsmd)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            foreach (Ingredient ingredient in ingredients.IngredientList)
            {
                // These StartsWith and EndsWith checks are case-sensitive, so package names must
                // use this exact casing to be found.
                if (ingredient.PackageName.StartsWith("Root\\VFS\\Windows\\Microsoft.NET"))
                {
                    // "Framework" is a prefix test, so Framework64 folders match as well. For
                    // example, Root\VFS\Windows\Microsoft.NET\Framework64\v4.0.30319\ngen.log is
                    // recorded by the second EndsWith test.
                    if (ingredient.PackageName.StartsWith("Root\\VFS\\Windows\\Microsoft.NET\\Framework"))
                    {
                        if (ingredient.PackageName.EndsWith("\\v2.0.50727\\ngen.log"))
                        {
                            this.AnalyzedDotNetLogs.DotNetLogs.Add(new Analyzed_DotNet_Log(ingredient));
                        }
                        else if (ingredient.PackageName.EndsWith("\\v4.0.30319\\ngen.log"))
                        {
                            this.AnalyzedDotNetLogs.DotNetLogs.Add(new Analyzed_DotNet_Log(ingredient));
                        }
                    }
                }
            }

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }
        
        Analyzed_FileSystemFlotsam _Analyzed_FileSystemFlotsam = new Analyzed_FileSystemFlotsam();
        public Analyzed_FileSystemFlotsam Analyzed_FileSystemFlotsam { get { return _Analyzed_FileSystemFlotsam; } }
        /// <summary>
        /// Built-in scan list used when the caller supplies no file-system exclusions. The shape of
        /// each entry decides how it is matched. A trailing backslash marks a folder scan, a "*" or
        /// "?" marks a wildcard match against ingredients, and anything else is one exact package
        /// file name.
        /// </summary>
        List<ExclusionList4LV> filesystemscans = new List<ExclusionList4LV>()
        {
            new ExclusionList4LV(true,"Root\\VFS\\AppData\\Microsoft\\Windows\\Themes\\"),
            new ExclusionList4LV(true,"Root\\VFS\\AppVSystem32LogFiles\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\Microsoft\\DiagnosticLogCSP\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\Microsoft\\Windows\\Power Efficiency Diagnostics\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\Microsoft\\Windows\\WER\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\Microsoft\\Windows Security Health\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\USOShared\\Logs\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common AppData\\USOPrivate\\UpdatedStore\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Common Documents\\SequencedPackage\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Local AppData\\Microsoft\\CLR_v4.0\\UsageLogs\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Local AppData\\Microsoft\\CLR_v4.0_32\\UsageLogs\\"),
            new ExclusionList4LV(true,"Root\\VFS\\System\\config\\"),
            new ExclusionList4LV(true,"Root\\VFS\\System\\spp\\store\\"),
            new ExclusionList4LV(true,"Root\\VFS\\SystemX86\\spp\\store\\"),
            new ExclusionList4LV(true,"Root\\VFS\\UserProfiles\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Microsoft.NET\\Framework\\v2.0.50727\\ngen.log"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\ngen.log"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Microsoft.NET\\Framework64\\v2.0.50727\\ngen.log"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Microsoft.NET\\Framework64\\v4.0.30319\\ngen.log"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Logs\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Panther\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\Security\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\ServiceProfiles\\NetworkService\\AppData\\Local\\Microsoft\\Windows\\DeliveryOptimization\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\ServiceProfiles\\NetworkService\\AppData\\Local\\Temp\\"),
            new ExclusionList4LV(true,"Root\\VFS\\Windows\\servicing\\"),
            new ExclusionList4LV(true,"Root\\VFS\\ProgramFilesx64\\WindowsApps\\"),
            new ExclusionList4LV(true,"*\\Desktop.ini")
        };
        /// <summary>
        /// Gathers files and folders that match the scan list so they can be offered for removal.
        /// Results are cleared first, so repeated calls do not pile up. Each enabled scan is
        /// handled inside its own try block with an empty catch. An exception ends only that scan,
        /// and entries it already added stay in the results.
        /// </summary>
        public void Analyze_FileSystemFlotsam(BackgroundWorker worker, double current, double delta_per, List<ExclusionList4LV> FileSystemAnalExclusions, Ingredients ingredients, FileSystemMetaData fsmd)
        {
            _Analyzed_FileSystemFlotsam.ClearResults();

            // A non-empty caller list replaces the field itself, not just a local copy. Every
            // later call on this instance then uses the caller's list, even when it passes null.
            if (FileSystemAnalExclusions != null && FileSystemAnalExclusions.Count > 0)
            {
                filesystemscans = FileSystemAnalExclusions;
            }

            // isreferenced starts false for each scan. It only controls the implied-folder step of
            // the folder branch.
            foreach (ExclusionList4LV scan in filesystemscans)
            {
                bool isreferenced = false;
                if (scan.Enabled)
                {
                    try
                    {
                        // Wildcards are tested first, so a pattern that also ends in a backslash
                        // is still matched by MatchIngredients rather than treated as a folder.
                        if (scan.Exclusion.Contains("*") || scan.Exclusion.Contains('?'))
                        {
                            // Every matching ingredient is added with no duplicate check, so two
                            // overlapping patterns can list the same file twice.
                            List<Ingredient> irs = ingredients.MatchIngredients(scan.Exclusion);
                            foreach (Ingredient ir in irs)
                            {
                                _Analyzed_FileSystemFlotsam.IngredientsForRemoval.Add(new Analyzed_FileSystemFlotsamIngredient(ir));
                            }
                        }
                        else if (scan.Exclusion.EndsWith("\\"))
                        {
                            // Marked folders are gathered in this local list first, because the
                            // opaque pass below may need to flag an entry made by the empty-folder
                            // pass rather than add a second one.
                            List<Analyzed_FileSystemFlotsamMarkedFolder> lastfmr = new List<Analyzed_FileSystemFlotsamMarkedFolder>();

                            #region Marked folders that are not overridden
                            //  see if marked as deleted in an empty folder
                            foreach (FileSystemMetaData_Empty fsme in fsmd.Contents.Empty_List)
                            {
                                foreach (FileSystemMetaData_Entry4Empty item in fsme.ChildEntries)
                                {
                                    // The trailing backslash is cut off before the
                                    // case-insensitive prefix test, so the folder itself matches.
                                    // Names that merely start with it match as well. For example,
                                    // "Root\VFS\Windows\Logs\" becomes "ROOT\VFS\WINDOWS\LOGS",
                                    // which matches "Root\VFS\Windows\Logs\x" and also
                                    // "Root\VFS\Windows\LogsOld".
                                    if (item.LongName.ToUpper().StartsWith(scan.Exclusion.Substring(0, scan.Exclusion.Length - 1).ToUpper()))
                                    {
                                        lastfmr.Add(new Analyzed_FileSystemFlotsamMarkedFolder(item.LongName, true, false));
                                        isreferenced = true;
                                    }
                                }
                            }
                            // see if opaque and not part of the base image - note need to check the override list below
                            foreach (FileSystemMetaData_Opaque fsmo in fsmd.Contents.Opaque_List)
                            {
                                foreach (FileSystemMetaData_Entry4Opaque item in fsmo.ChildEntries)
                                {
                                    // The prefix rule here is the same as in the empty-folder
                                    // pass, so both passes consider the same set of names.
                                    if (item.LongName.ToUpper().StartsWith(scan.Exclusion.Substring(0, scan.Exclusion.Length - 1).ToUpper()))
                                    {
                                        bool found = false;
                                        foreach (Analyzed_FileSystemFlotsamMarkedFolder markedFolder in lastfmr)
                                        {
                                            // If the empty-folder pass already recorded the same
                                            // name, that entry is flagged as overridden instead of
                                            // being added again. Each name therefore appears at
                                            // most once in lastfmr for a given scan.
                                            if (markedFolder.FolderIngredient.ToUpper().Equals(item.LongName.ToUpper()))
                                            {
                                                markedFolder.IsMarkedOverride = true;
                                                found = true;
                                                break;
                                            }
                                        }
                                        if (!found)
                                        {
                                            // An opaque entry with no empty-folder counterpart is
                                            // recorded with the opposite flag pair from the
                                            // empty-folder entries.
                                            lastfmr.Add(new Analyzed_FileSystemFlotsamMarkedFolder(item.LongName, false, true));
                                        }
                                    }
                                }
                            }
                            // solid add
                            foreach (Analyzed_FileSystemFlotsamMarkedFolder markedFolder in lastfmr)
                            {
                                // The whole local list is moved into the results. Any marked
                                // folder also counts as a reference for the implied-folder step.
                                _Analyzed_FileSystemFlotsam.MarkedFoldersForRemoval.Add(markedFolder);
                                isreferenced = true;
                            }
                            #endregion

                            #region ingredients referenced by scanpath
                            // Ingredients that FindIngredientsWithPackageFolderName matches for
                            // the folder are listed for removal as well.
                            List<Ingredient> items = ingredients.FindIngredientsWithPackageFolderName(scan.Exclusion);
                            foreach (Ingredient item in items)
                            {
                                _Analyzed_FileSystemFlotsam.IngredientsForRemoval.Add(new Analyzed_FileSystemFlotsamIngredient(item));
                                isreferenced = true;
                            }
                            #endregion

                            #region other implied folders
                            // The folder itself is only considered once something in it was found.
                            // An unreferenced scan folder is never reported.
                            if (isreferenced)
                            {
                                int cnt = 0;
                                foreach (FileSystemMetaData_Opaque fsmo in fsmd.Contents.Opaque_List)
                                {
                                    foreach (FileSystemMetaData_Entry4Opaque item in fsmo.ChildEntries)
                                    {
                                        // This count uses the full scan path including the
                                        // trailing backslash, so it only counts entries inside the
                                        // folder, not the folder itself. When nothing opaque or in
                                        // the file-system list lies inside, the folder is added as
                                        // a marked folder with both flags false.
                                        if (item.LongName.ToUpper().StartsWith(scan.Exclusion.ToUpper()))
                                        {
                                            cnt++;
                                        }
                                    }
                                }
                                foreach (FileSystemMetaData_FileSystem fsmo in fsmd.Contents.FileSystem_List)
                                {
                                    foreach (FileSystemMetaData_Entry4FS item in fsmo.ChildEntries)
                                    {
                                        if (item.LongName.ToUpper().StartsWith(scan.Exclusion.ToUpper()))
                                        {
                                            cnt++;
                                        }
                                    }
                                }
                                if (cnt == 0)
                                {
                                    _Analyzed_FileSystemFlotsam.MarkedFoldersForRemoval.Add(new Analyzed_FileSystemFlotsamMarkedFolder(scan.Exclusion, false, false));
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // Exact-name scan: at most one ingredient is added. A scan that names
                            // no ingredient adds nothing.
                            Ingredient ir = ingredients.FindIngredientByPackageName(scan.Exclusion);
                            if (ir != null)
                            {
                                _Analyzed_FileSystemFlotsam.IngredientsForRemoval.Add(new Analyzed_FileSystemFlotsamIngredient(ir));
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        Analyze_FileSystemManifestShortNames _Analyzed_FileSystemManifestShortNames = new Analyze_FileSystemManifestShortNames();
        public Analyze_FileSystemManifestShortNames Analyzed_FileSystemManifestShortNames { get { return _Analyzed_FileSystemManifestShortNames; } }
        /// <summary>
        /// Finds short names in the file-system metadata that break the 8.3 rule and pairs each
        /// with a generated replacement. The same check runs over the FileSystem, Empty and Opaque
        /// lists in turn, and results are cleared first. Duplicate short names across or within the
        /// lists are each reported.
        /// </summary>
        public void Analyze_FileSystemManifestShortNames(BackgroundWorker worker, double current, double delta_per, FileSystemMetaData fsmd)
        {
            _Analyzed_FileSystemManifestShortNames.ClearResults();

            #region fs metadata
            foreach (var fs in fsmd.Contents.FileSystem_List)
            {
                foreach (var item in fs.ChildEntries)
                {
                    // Not8Dot3 returns false for a null short name, so entries without a short
                    // name are skipped and Make8Dot3 is never called with null.
                    if (Not8Dot3(item.ShortName))
                    {
                        string fixedShortName = Make8Dot3(item.ShortName);
                        Analyze_FileSystemManifestShortName x = new Analyze_FileSystemManifestShortName(item.ShortName,fixedShortName);
                        _Analyzed_FileSystemManifestShortNames.BadShortNames.Add(x);
                    }
                }
            }
            foreach (var fs in fsmd.Contents.Empty_List)
            {
                foreach (var item in fs.ChildEntries)
                {
                    if (Not8Dot3(item.ShortName))
                    {
                        string fixedShortName = Make8Dot3(item.ShortName);
                        Analyze_FileSystemManifestShortName x = new Analyze_FileSystemManifestShortName(item.ShortName, fixedShortName);
                        _Analyzed_FileSystemManifestShortNames.BadShortNames.Add(x);
                    }
                }
            }
            foreach (var fs in fsmd.Contents.Opaque_List)
            {
                foreach (var item in fs.ChildEntries)
                {
                    if (Not8Dot3(item.ShortName))
                    {
                        string fixedShortName = Make8Dot3(item.ShortName);
                        Analyze_FileSystemManifestShortName x = new Analyze_FileSystemManifestShortName(item.ShortName, fixedShortName);
                        _Analyzed_FileSystemManifestShortNames.BadShortNames.Add(x);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Returns true when any backslash-separated segment breaks the 8.3 shape: a base name over
        /// 8 characters, an extension over 3, or more than one dot. For example, "Program Files"
        /// gives true because its base is 13 characters, "README.TXT" gives false, and "a.b.c"
        /// gives true. Null returns false.
        /// </summary>
        private bool Not8Dot3(string inp)
        {
            if (inp == null)
                return false;

            string[] aprts = inp.Split(new char[] { '\\' });
            foreach(string apart in aprts)
            {
                string[] parts = apart.Split(new char[] { '.' });
                // The segment's dot count selects the case: one part means no dot, two parts means
                // one dot, and more parts means two or more dots.
                switch (parts.Length)
                {
                    case 0:
                        return false;
                    case 1:
                        if (parts[0].Length > 8)
                            return true;
                        break;
                    case 2:
                        if (parts[0].Length > 8)
                            return true;
                        else if (parts[1].Length > 3)
                            return true;
                        break;
                    default:
                        // A segment with two or more dots always fails, whatever the part lengths.
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds a replacement by shortening each failing segment. Segments are rejoined with
        /// backslashes. A long base keeps its first 6 characters plus "~T". A long extension keeps
        /// its first character plus "~T". For example, "Program Files\readme.html" becomes
        /// "Progra~T\readme.h~T". Null is returned unchanged.
        /// </summary>
        private string Make8Dot3(string inp)
        {
            if (inp == null)
                return inp;

            string outp = "";

            string[] aprts = inp.Split(new char[] { '\\' });
            foreach (string apart in aprts)
            {
                // A separator is only added once output exists. An empty first segment, as from a
                // leading backslash, therefore does not produce a leading separator.
                if (outp.Length > 0)
                {
                    outp += "\\";
                }

                string[] parts = apart.Split(new char[] { '.' });
                switch (parts.Length)
                {
                    case 0:
                        return outp;
                    case 1:
                        // Base names of 8 characters or fewer are kept as they are. Only longer
                        // ones are cut, so Substring(0, 6) always has enough characters.
                        if (parts[0].Length > 8)
                            outp += parts[0].Substring(0, 6) + "~T";
                        else
                            outp += parts[0];
                        break;
                    case 2:
                        if (parts[0].Length > 8)
                            outp += parts[0].Substring(0, 6) + "~T";
                        else
                            outp += parts[0];
                        outp += ".";
                        // The extension is shortened on its own. "data.json" becomes "data.j~T"
                        // while its 4-character base is kept.
                        if (parts[1].Length > 3)
                            outp += parts[1].Substring(0, 1) + "~T";
                        else
                            outp += parts[1];
                        break;
                    default:
                        if (parts[0].Length > 8)
                            outp += parts[0].Substring(0, 6) + "~T";
                        else
                            outp += parts[0];
                        outp += ".";
                        // With two or more dots, everything after the second part is dropped and
                        // "~T" is always appended. For example, "a.b.c" becomes "a.b~T", and
                        // "x..y" becomes "x.~T" because the empty middle part contributes nothing.
                        outp += (parts[1].Length > 0 ? parts[1].Substring(0, 1) : "") + "~T";
                        break;
                }
            }

            return outp;
        }

        public Analyze_InstallerCache AnalyzedInstallerCache = new Analyze_InstallerCache();
        /// <summary>
        /// Lists files captured under the Windows Installer folder and marks whether anything in
        /// the package still points at them. A file counts as referenced if a shortcut, font, URL
        /// icon or browser plugin icon names it, or if it contains a referenced path. Items are
        /// appended without clearing first.
        /// </summary>
        public void Analyze_InstallerCache(BackgroundWorker worker, double current, double delta_toend)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            foreach (Ingredient ingredient in _repackageAppV.ingredients.IngredientList)
            {
                // Bracket tokens and quotes are stripped and the name is upper-cased before the
                // prefix test, so casing and token wrapping do not matter. The prefix has no
                // trailing separator, so any folder name that starts with "Installer" matches too.
                // The original PackageName is what gets stored.
                if (ingredient.PackageName.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper().StartsWith("ROOT\\VFS\\WINDOWS\\INSTALLER"))
                {
                    // CheckIfReferenced returns at the first match, so each file costs at most one
                    // full pass over the four reference lists.
                    bool isref = CheckIfReferenced(ingredient.PackageName,
                        this._repackageAppV.iapp.Shortcuts,
                        this._repackageAppV.iapp.Fonts,
                        this._repackageAppV.iapp.URLs,
                        this._repackageAppV.iapp.BrowserPlugins);
                    AnalyzedInstallerCache.Items.Add(new Analyzed_InstallerCacheFile(ingredient.PackageName, isref));
                }
            }

            // Second pass: an unreferenced entry becomes referenced when a longer, referenced
            // entry's path contains its path. For example, an entry for a folder is marked when an
            // icon file inside it was referenced. Entries flagged during this pass can in turn
            // mark later entries in the list.
            foreach (Analyzed_InstallerCacheFile itemin in AnalyzedInstallerCache.Items)
            {
                if (!itemin.ReferencedBySomething)
                {
                    foreach (Analyzed_InstallerCacheFile itemout in AnalyzedInstallerCache.Items)
                    {
                        // The length test stops an entry from marking itself, because a path
                        // always contains itself.
                        if (itemout.ReferencedBySomething &&
                            itemout.Path.Length > itemin.Path.Length &&
                            itemout.Path.Contains(itemin.Path))
                        {
                            itemin.ReferencedBySomething = true;
                        }
                    }
                }
            }
            // Runs only after both passes, so it sees the final per-item flags.
            AnalyzedInstallerCache.CheckOverallReferences();
            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_toend));
            }
        }
        /// <summary>
        /// Returns true as soon as one reference matches the normalized name, checking shortcuts,
        /// fonts, URL protocol icons and browser plugin icons in that order. Any null or empty list
        /// is skipped. Each side is upper-cased with bracket tokens and quotes removed before
        /// comparing. For example, ingredient "Root\VFS\Windows\Installer\x.msi" matches shortcut
        /// target "[{Windows}]\Installer\x.msi" after NormalizeName.
        /// </summary>
        public bool CheckIfReferenced(string name, IAPP_Shortcuts iashortcuts, IAPP_Fonts iafonts, IAPP_URLs iaurls, IAPP_BrowserPlugins iabpls)
        {
            bool foundref = false;

            // shellshortcuts:File
            // shellshortcuts:Icon
            string normalizedName = name.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();
            // Icon and Target are tested in separate try blocks. A failure on a shortcut's Icon,
            // such as a null Icon reaching NormalizeName, is logged and its Target is still
            // checked.
            if (iashortcuts != null && iashortcuts.Items.Count > 0)
            {
                foreach (IAPP_Shortcut ls in iashortcuts.Items)
                {
                    try
                    {
                        string target = NormalizeName(ls.CTShortcut.Icon);
                        if (target.Equals(normalizedName))
                        {
                            foundref = true;
                            return foundref;
                        }
                        else if (target.Length > 7)
                        {
                            // Covers icon paths that carry a 6-character suffix such as ".0.ICO"
                            // after the file name. For example, "...\APP.EXE.0.ICO" with the last
                            // 6 characters removed gives "...\APP.EXE", which matches when the
                            // name ends in ".ICO". The length test guards the Substring.
                            if (target.Substring(0, target.Length - 6).Equals(normalizedName))
                            {
                                if (target.EndsWith(".ICO"))
                                {
                                    foundref = true;
                                    return foundref;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged and the loop moves on to the next shortcut. One bad
                        // shortcut does not stop the search.
                        DumpToEventlog(1, "Analyze_InstallerCache CheckIfReferenced: " + ex.Message, 20);
                    }
                    try
                    {
                        if (NormalizeName(ls.CTShortcut.Target).Equals(normalizedName))
                        {
                            foundref = true;
                            return foundref;
                        }
                    }
                    catch (Exception ex)
                    {
                        DumpToEventlog(1, "Analyze_InstallerCache CheckIfReferenced Normalization: " + ex.Message, 20);
                    }
                }
            }

            // fontregistrations:path
            if (iafonts != null && iafonts.Items.Count > 0)
            {
                // A null font path throws inside NormalizeName. The exception is logged under a
                // message that names icons, and the next font is tried.
                foreach (IAPP_Font ls in iafonts.Items)
                {
                    try
                    {
                        string target = NormalizeName(ls.CtItem.Path);
                        if (normalizedName.Equals(target))
                        {
                            foundref = true;
                            return foundref;
                        }
                    }
                    catch (Exception ex)
                    {
                        DumpToEventlog(1, "Analyze_InstallerCache CheckIfReferenced Icons: " + ex.Message, 20);
                    }
                }
            }

            // urlinformation:applicationurlprotocoldefaulticon
            if (iaurls != null && iaurls.Items.Count > 0)
            {
                foreach (IAPP_URL ls in iaurls.Items)
                {
                    // URL entries are guarded by null and empty checks instead of a try block, so
                    // NormalizeName is only reached with a non-empty icon.
                    if (ls.CtItem.ApplicationURLProtocol != null &&
                        ls.CtItem.ApplicationURLProtocol.DefaultIcon != null &&
                        ls.CtItem.ApplicationURLProtocol.DefaultIcon.Length > 0)
                    {
                        string target = NormalizeName(ls.CtItem.ApplicationURLProtocol.DefaultIcon);
                        if (normalizedName.Equals(target))
                        {
                            foundref = true;
                            return foundref;
                        }
                    }
                }
            }

            // Icon and HotIcon are checked for both the x86 and x64 locations. Each of the four is
            // guarded separately, so a missing x86 location does not skip the x64 ones.
            if (iabpls != null && iabpls.Items_BrowserExtension.Count > 0)
            {
                string target;
                foreach (IAPP_BrowserPlugin ls in iabpls.Items_BrowserExtension)
                {
                    if (ls.CtItem.Registration.BrowserExtension != null &&
                        ls.CtItem.Registration.BrowserExtension.Location != null)
                    {
                        if (ls.CtItem.Registration.BrowserExtension.Location.x86 != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x86.Icon != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x86.Icon.Length > 0)
                        {
                            target = NormalizeName(ls.CtItem.Registration.BrowserExtension.Location.x86.Icon);
                            if (normalizedName.Equals(target))
                            {
                                foundref = true;
                                return foundref;
                            }
                        }

                        if (ls.CtItem.Registration.BrowserExtension.Location.x86 != null &&
                                ls.CtItem.Registration.BrowserExtension.Location.x86.HotIcon != null &&
                                ls.CtItem.Registration.BrowserExtension.Location.x86.HotIcon.Length > 0)
                        {
                            // Unlike the other three icons, the x86 HotIcon is cleaned inline
                            // rather than by NormalizeName. Only "{[", "]}" and quotes are
                            // removed, so no "Root\VFS\" prefix is added and "[{" or "}]" tokens
                            // stay in place.
                            target = ls.CtItem.Registration.BrowserExtension.Location.x86.HotIcon.
                                Replace("{[", "").Replace("]}", "").Replace("\"", "").ToUpper();
                            if (normalizedName.Equals(target))
                            {
                                foundref = true;
                                return foundref;
                            }
                        }

                        if (ls.CtItem.Registration.BrowserExtension.Location.x64 != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x64.Icon != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x64.Icon.Length > 0)
                        {
                            target = NormalizeName(ls.CtItem.Registration.BrowserExtension.Location.x64.Icon);
                            if (normalizedName.Equals(target))
                            {
                                foundref = true;
                                return foundref;
                            }
                        }

                        if (ls.CtItem.Registration.BrowserExtension.Location.x64 != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x64.HotIcon != null &&
                            ls.CtItem.Registration.BrowserExtension.Location.x64.HotIcon.Length > 0)
                        {
                            target = NormalizeName(ls.CtItem.Registration.BrowserExtension.Location.x64.HotIcon);
                            if (normalizedName.Equals(target))
                            {
                                foundref = true;
                                return foundref;
                            }
                        }
                    }
                }
            }

            return foundref;
        }
        /// <summary>
        /// Turns a manifest path into the form used by ingredient package names: upper case, with
        /// "[{", "}]" and quotes removed. A null name throws at StartsWith, and the callers either
        /// guard against that or catch it.
        /// </summary>
        private string NormalizeName(string name)
        {
            string normED = name;
            if (normED.StartsWith("[{"))
            {
                // A path that begins with a folder token gets the package's VFS root in front
                // before the token brackets are removed. For example, "[{Windows}]\x.ico" becomes
                // "ROOT\VFS\WINDOWS\X.ICO", matching the ingredient naming.
                normED = "Root\\VFS\\" + normED;
            }
            normED = normED.Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();
            return normED;
        }

        public AnalyzedKeysAndFolders AnalyzedKeysAndFolders = new AnalyzedKeysAndFolders();
        /// <summary>
        /// Wraps AnalyzedKeysAndFolders.DoAnalyze with start and end progress reports. DoAnalyze
        /// receives the virtual registry and file-system metadata passed in, not the fields of the
        /// stored package.
        /// </summary>
        public void Analyze_KeysAndFolders(BackgroundWorker worker, double current, double delta_per, VRegClass vreg, FileSystemMetaData fs)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            AnalyzedKeysAndFolders.DoAnalyze(vreg, fs);

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }

        public AnalyzedPlugins Analyzed_Plugins = new AnalyzedPlugins();
        /// <summary>
        /// Same wrapper pattern as Analyze_KeysAndFolders. Only the virtual registry is handed to
        /// the plugin analysis.
        /// </summary>
        public void Analyze_Plugins(BackgroundWorker worker, double current, double delta_per, VRegClass vreg)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            Analyzed_Plugins.DoAnalyze(vreg);

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }

        public AnalyzedPolicies AnalyzedPolicies = new AnalyzedPolicies();
        /// <summary>
        /// Records every named value found anywhere below the Policies keys of the machine,
        /// default-user and current-user hives, including their Wow6432Node forms. A root that is
        /// missing or has no subkeys is skipped. Results are appended without clearing first.
        /// </summary>
        public void Analyze_Policies(BackgroundWorker worker, double current, double delta_per)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }
            // Only subkeys of these roots are walked. Values stored directly on a Policies key
            // itself are not recorded.
            string[] keystocheck = new string[]
            {
                "Registry\\MACHINE\\Software\\Policies",
                "Registry\\MACHINE\\Software\\Wow6432Node\\Policies",
                "Registry\\USER\\.DEFAULT\\Software\\Policies",
                "Registry\\USER\\.DEFAULT\\Software\\Wow6432Node\\Policies",
                "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Policies",
                "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Policies"
            };
            foreach (string keytocheck in keystocheck)
            {
                VRegKey vrk = this._repackageAppV.virtualregistry.FindKey(keytocheck);
                if (vrk != null && vrk.SubKeys != null)
                {
                    foreach (VRegKey vrksub in vrk.SubKeys)
                    {
                        RecursiveProcessPolicyKey(vrksub);
                    }
                }
            }
            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }
        /// <summary>
        /// Depth-first walk: child keys are processed before the key's own values, so deeper
        /// policies are listed before their parents. Null SubKeys or SubItems lists are skipped.
        /// </summary>
        internal void RecursiveProcessPolicyKey(VRegKey keyitem)
        {
            if (keyitem.SubKeys != null)
            {
                foreach (VRegKey sk in keyitem.SubKeys)
                {
                    RecursiveProcessPolicyKey(sk);
                }
            }
            if (keyitem.SubItems != null)
            {
                foreach (VRegItem vri in keyitem.SubItems)
                {
                    // Values with a null name and values named "@" are skipped. Every other value
                    // becomes one AnalyzedPolicy.
                    if (vri.Name != null && !vri.Name.Equals("@"))
                    {
                        this.AnalyzedPolicies.analyzedpolicies.Add(new AnalyzedPolicy(vri));
                    }
                }
            }
        }

        AnalyzedRegisteredApplications _Analyzed_registeredapplications;
        public AnalyzedRegisteredApplications Analyzed_registeredapplications { get { return _Analyzed_registeredapplications; } }

        /// <summary>
        /// Compares the file type associations declared by the manifest with those listed under its
        /// application capabilities. Each association is sorted into registered, deletion-only or
        /// unregistered. A new result object is created on each call, so earlier results are
        /// discarded.
        /// </summary>
        public void Analyze_RegisteredApplications(BackgroundWorker worker, double current, double delta_per)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            #region ApplicationCapabilities check
            _Analyzed_registeredapplications = new AnalyzedRegisteredApplications();

            // First pass: collects every file extension named in the capabilities, from both the
            // native and the Wow64 capability sets. This pass must finish before the second pass
            // can test any association against Ftas.
            foreach (CT_Extension extn in _repackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extn.Category == ST_ExtensionCategory.AppVApplicationCapabilities)
                {
                    CT_ApplicationCapabilities mseAppCaps = extn.Item as CT_ApplicationCapabilities;
                    if (mseAppCaps != null)
                    {
                        // If several capability extensions exist, each one overwrites
                        // ManifestCapabilities, and the last one is kept. RegisteredCount and Ftas
                        // keep accumulating across all of them.
                        _Analyzed_registeredapplications.ManifestCapabilities = mseAppCaps;
                        if (mseAppCaps.HasFTAs)
                        {
                            this._Analyzed_registeredapplications.HasRegistrations = true;
                            if (mseAppCaps.CapabilityGroup != null)
                            {
                                if (mseAppCaps.CapabilityGroup.Capabilities != null)
                                {
                                    if (mseAppCaps.CapabilityGroup.Capabilities.FileAssociationList != null)
                                    {
                                        // RegisteredCount adds the raw array lengths, so an
                                        // extension listed in both sets, or listed twice, is
                                        // counted each time. For example, 3 native and 2 Wow64
                                        // entries give 5.
                                        this._Analyzed_registeredapplications.RegisteredCount += mseAppCaps.CapabilityGroup.Capabilities.FileAssociationList.Length;
                                        foreach(CT_ApplicationCapabilitiesFileAssociation item in mseAppCaps.CapabilityGroup.Capabilities.FileAssociationList)
                                        {
                                            _Analyzed_registeredapplications.Ftas.Add(item.Extension);
                                        }
                                    }
                                }
                                if (mseAppCaps.CapabilityGroup.CapabilitiesWow64 != null)
                                {
                                    if (mseAppCaps.CapabilityGroup.CapabilitiesWow64.FileAssociationList != null)
                                    {
                                        this._Analyzed_registeredapplications.RegisteredCount += mseAppCaps.CapabilityGroup.CapabilitiesWow64.FileAssociationList.Length;
                                        foreach (CT_ApplicationCapabilitiesFileAssociation item in mseAppCaps.CapabilityGroup.CapabilitiesWow64.FileAssociationList)
                                        {
                                            _Analyzed_registeredapplications.Ftas.Add(item.Extension);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // now check FTAs to see if they are registered
            foreach (CT_Extension extn in _repackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extn.Category == ST_ExtensionCategory.AppVFileTypeAssociation)
                {
                    // Cast with "as". An extension item that is not a CT_FileTypeAssociation gives
                    // null and throws on the next line, which ends this analyzer through
                    // RunAllAnalyzers' catch.
                    CT_FileTypeAssociation ctft = extn.Item as CT_FileTypeAssociation;
                    if (ctft.FileExtension != null)
                    {
                        bool isregd = false;
                        foreach (string fregd in _Analyzed_registeredapplications.Ftas)
                        {
                            // Case-insensitive comparison, so ".TXT" in the capabilities matches
                            // ".txt" here. The loop keeps running after a match, but the result is
                            // the same.
                            if (ctft.FileExtension.Name.ToUpper().Equals(fregd.ToUpper()))
                            {
                                isregd = true;
                            }
                        }
                        if (isregd)
                        {
                            _Analyzed_registeredapplications.RegisteredFTAs.Add(ctft.FileExtension.Name);
                        }
                        else // not in the registrations, so it should be unregistered
                        {
                            // An unregistered extension is looked up under both the machine and
                            // the current-user Classes keys of the virtual registry.
                            VRegKey vrkHKCR = this._repackageAppV.virtualregistry.FindKey("REGISTRY\\MACHINE\\SOFTWARE\\CLASSES\\" + ctft.FileExtension.Name);
                            VRegKey vrkHKCU = this._repackageAppV.virtualregistry.FindKey("REGISTRY\\USER\\[{AppVCurrentUserSID}]\\Software\\Classes\\" + ctft.FileExtension.Name);
                            // The association is reported as deletion-only when either key exists
                            // and is marked deleted. A missing key, or one that exists without the
                            // delete mark, leaves it unregistered.
                            bool DeletionsOnly = false;
                            if (vrkHKCR != null)
                            {
                                if (vrkHKCR.IsDelete)
                                {
                                    DeletionsOnly = true;
                                }
                            }
                            if (vrkHKCU != null)
                            {
                                if (vrkHKCU.IsDelete)
                                {
                                    DeletionsOnly = true;
                                }
                            }
                            if (DeletionsOnly)
                            {
                                _Analyzed_registeredapplications.DeletionFTAs.Add(new DeletionFTA(ctft.FileExtension.Name));
                            }
                            else
                            {
                                _Analyzed_registeredapplications.UnRegisteredFTAs.Add(new UnregisteredFTA(ctft.FileExtension.Name));
                            }
                        }
                    }
                }
            }
            #endregion
        }

        Analyzed_RegistryFlotsam _AnalyzedRegistryFlotsam = new Analyzed_RegistryFlotsam();
        public Analyzed_RegistryFlotsam AnalyzedRegistryFlotsam { get { return _AnalyzedRegistryFlotsam; } }
        /// <summary>
        /// Built-in registry scan list, relative to the REGISTRY root, used when the caller
        /// supplies no registry exclusions. Each enabled entry names one key to look up exactly.
        /// </summary>
        List<ExclusionList4LV> hkscans = new List<ExclusionList4LV>()
        {
            new ExclusionList4LV(true,"A"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Cryptography"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Microsoft Antimalware"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Microsoft Antimalware Setup"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Security Center"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\WBEM"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\AUTHENTICATION"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Census"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\COMPONENT BASED SERVICING"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\OneSettings"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Setup"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\WindowsUpdate"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Wosc"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows Defender"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Notifications"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Perflib"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows NT\\CurrentVersion\\SoftwareProtectionPlatform"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\Windows NT\\CurrentVersion\\SystemRestore"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Microsoft\\WindowsUpdate"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Wow6432Node\\Microsoft\\DownloadManager"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Policies\\Microsoft\\Microsoft Antimalware"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Policies\\Microsoft\\Windows Defender"),
            new ExclusionList4LV(true,"MACHINE\\Software\\Wow6432Node\\Microsoft\\Cryptography"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Control\\CloudDomainJoin"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Control\\Session Manager"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Control\\WMI"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Services\\bam"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Services\\BITS"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Services\\VSS"),
            new ExclusionList4LV(true,"MACHINE\\System\\CurrentControlSet\\Services\\WmiApRpl"),
            new ExclusionList4LV(true,"MACHINE\\System\\WaaS"),
            new ExclusionList4LV(true,"USER\\.Default\\Software\\Microsoft\\IdentityCRL"),
            new ExclusionList4LV(true,"USER\\.Default\\Software\\Microsoft\\Windows\\CurrentVersion\\Themes"),
            new ExclusionList4LV(true,"USER\\.Default\\Software\\Microsoft\\Windows\\DWM"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\CTF"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\OneDrive"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Speech_OneCore"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\CloudStore"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\ContentDeliveryManager"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\5.0\\Cache"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Search"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Security And Maintenance"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Shell Extensions\\Cached"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\UFH"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]_Classes\\Local Settings\\Software\\Microsoft\\Windows\\Shell\\BagMRU"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]_Classes\\Local Settings\\Software\\Microsoft\\Windows\\Shell\\Bags"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]_Classes\\Local Settings\\Software\\Microsoft\\Windows\\CurrentVersion\\AppContainer"),
            new ExclusionList4LV(true,"USER\\[{AppVCurrentUserSID}]_Classes\\Local Settings\\Software\\Microsoft\\Windows\\CurrentVersion\\AppModel"),
            new ExclusionList4LV(true,"USER\\S-1-5-20\\Software\\Microsoft\\Speech_OneCore"),
            new ExclusionList4LV(true,"USER\\S-1-5-20\\Software\\Microsoft\\Windows\\CurrentVersion\\DeliveryOptimization")
        };
        /// <summary>
        /// Adds one removal entry for each enabled scan whose key exists in the virtual registry.
        /// Results are cleared first. The worker, current and delta_per parameters are not read.
        /// </summary>
        public void Analyze_RegistryFlotsam(BackgroundWorker worker, double current, double delta_per, List<ExclusionList4LV> RegistryAnalExclusions)
        {
            // Every scan path is joined to this root. For example, "MACHINE\System\WaaS" is looked
            // up as "REGISTRY\MACHINE\System\WaaS".
            string keyname = "REGISTRY";

            _AnalyzedRegistryFlotsam.ClearResults();

            // As with the file-system list, a non-empty caller list replaces the field for all
            // later calls on this instance.
            if (RegistryAnalExclusions != null && RegistryAnalExclusions.Count > 0)
            {
                hkscans = RegistryAnalExclusions;
            }

            foreach (ExclusionList4LV scan in hkscans)
            {
                if (scan.Enabled)
                {
                    // Only the named key itself is looked up. Subkeys are not searched separately,
                    // and a missing key adds nothing.
                    VRegKey vrk = _repackageAppV.virtualregistry.FindKey(keyname + "\\" + scan.Exclusion);
                    if (vrk != null)
                    {
                        _AnalyzedRegistryFlotsam.KeysForRemoval.Add(new Analyzed_RegistryFlotsamKey(vrk));
                    }
                }
            }
        }

        List<VService> _BadServices = new List<VService>();
        public List<VService> BadServices { get { return _BadServices; } }
        /// <summary>
        /// Collects services from the IAPP view whose OriginalImagePath is null. The list is never
        /// cleared, so running the analysis twice lists each such service twice.
        /// </summary>
        public void Analyze_Services(BackgroundWorker worker, double current, double delta_toend)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            foreach (VService vs in this._repackageAppV.iapp.VServices.Items)
            {
                if (vs.OriginalImagePath == null)
                {
                    _BadServices.Add(vs);
                }
            }

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_toend));
            }
        }


        public AnalyzedShexInShellClothing AnalyzedShexInShellClothings = new AnalyzedShexInShellClothing();
        /// <summary>
        /// Wraps AnalyzedShexInShellClothings.DoAnalyze, giving it the virtual registry and the
        /// package's shell extension list, with start and end progress reports.
        /// </summary>
        public void Analyze_ShexInShellClothings(BackgroundWorker worker, double current, double delta_per, VRegClass vreg, IAPP_ShellExtensions shexs)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            AnalyzedShexInShellClothings.DoAnalyze(vreg, shexs);

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }

        public AnalyzedUnsupportedAPIs AnalyzedUnsupportedAPIs = new AnalyzedUnsupportedAPIs();
        /// <summary>
        /// Looks for package content that needs system-level APIs, all appended to
        /// AnalyzedUnsupportedAPIs.UnsupportedAPis without clearing first. It checks driver files,
        /// printer instances, driver services, event-log formatters, MOF files, WMI COM providers,
        /// scheduled tasks and Run and RunOnce values, in that order.
        /// </summary>
        public void Analyze_UnsupportedAPIs(BackgroundWorker worker, double current, double delta_per, Ingredients ingredients, VRegClass vreg)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }
            #region Check For Printers (APPVSUBSYSTEMDRIVER), Drivers (APPVDRIVER), WMI/MOF (REGISTRYKEY, SYSTEMXDRIVERS), Services (SERVICE)

            #region drivers
            // Driver files are found by folder prefix and extension, all compared in upper case.
            // Under the driver folders, .SYS and .DLL files count. Under Windows\inf, only .INF
            // and .PNF files count.
            foreach (Ingredient fsmdRes in ingredients.IngredientList)
            {
                if (
                    fsmdRes.PackageName.ToUpper().StartsWith(@"Root\VFS\SystemX86\Drivers".ToUpper()) ||
                    fsmdRes.PackageName.ToUpper().StartsWith(@"Root\VFS\SysWOW64\Drivers".ToUpper()) ||
                    fsmdRes.PackageName.ToUpper().StartsWith(@"Root\VFS\AppVSystem32DriverStore".ToUpper()) ||
                    fsmdRes.PackageName.ToUpper().StartsWith(@"Root\VFS\AppVSystem32Spool\DRIVERS".ToUpper())
                    )
                {
                    // The .SYS and .DLL tests are separate ifs, but one name cannot end with both,
                    // so each file is added at most once.
                    if (fsmdRes.PackageName.ToUpper().EndsWith(@".SYS"))
                    {
                        AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Driver_File, fsmdRes.PackageName, null));
                    }
                    if (fsmdRes.PackageName.ToUpper().EndsWith(@".DLL"))
                    {
                        AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Driver_File, fsmdRes.PackageName, null));
                    }
                }
                else if (fsmdRes.PackageName.ToUpper().StartsWith(@"Root\VFS\Windows\inf".ToUpper()))
                {
                    // Only files under the inf folder reach this test, because the else-if above
                    // skips anything that matched a driver folder.
                    if (fsmdRes.PackageName.ToUpper().EndsWith(@".INF") ||
                        fsmdRes.PackageName.ToUpper().EndsWith(@".PNF"))
                    {
                        AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Driver_File, fsmdRes.PackageName, null));
                    }
                }
            }
            #endregion

            #region printers
            // Every subkey of either Printers key counts as one printer instance, recorded by its
            // full key path.
            VRegKey PrintersCu = vreg.FindKey("Registry\\Machine\\System\\CurrentControlSet\\Control\\Print\\Printers");
            if (PrintersCu != null && PrintersCu.SubKeys.Count > 0)
            {
                foreach (VRegKey prnter in PrintersCu.SubKeys)
                {
                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Printer_Instance, prnter.FullKeyPath, null));
                }
            }
            VRegKey PrintersSw = vreg.FindKey("Registry\\Machine\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Print\\Printers");
            if (PrintersSw != null && PrintersSw.SubKeys.Count > 0)
            {
                foreach (VRegKey prnter in PrintersSw.SubKeys)
                {
                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Printer_Instance, prnter.FullKeyPath, null));
                }
            }

            #endregion

            #region WMI Providers/MOF/Driver/Services/EventLogs
            // The Services key is walked twice: first for driver services, then for the EventLog
            // subtree. Each subkey has its own empty catch, so one malformed entry does not stop
            // the walk.
            VRegKey Services = vreg.FindKey(@"Registry\MACHINE\SYSTEM\CurrentControlSet\Services");
            if (Services != null && Services.SubKeys.Count > 0)
            {
                foreach (VRegKey ss in Services.SubKeys)
                {
                    try
                    {
                        // Only service keys holding more than one value are examined. A key with
                        // only a single value is ignored even if that value is ImagePath.
                        if (ss.SubItems.Count > 1)
                        {
                            VRegItem imgpth = ss.FindSubItem(@"ImagePath");
                            if (imgpth != null)
                            {
                                string ImageP = StaticClass.Reg_DataArrayToString(imgpth.Data);
                                // The suffix test is case-sensitive, so only a lowercase ".sys"
                                // ending is recorded as a driver service. The ImagePath text is
                                // stored alongside the key path.
                                if (ImageP.EndsWith(".sys"))
                                {
                                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Driver_Service, ss.FullKeyPath, ImageP));
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            if (Services != null && Services.SubKeys.Count > 0)
            {
                foreach (VRegKey svc in Services.SubKeys)
                {
                    try
                    {
                        if (svc.SubItems.Count > 1)
                        {
                            // The EventLog key is recognized by name in upper case and must itself
                            // hold more than one value before its subtree is walked.
                            if (svc.KeyName.ToUpper().Equals("EVENTLOG"))
                            {
                                ProcessEventLogNode(svc);
                            }
                        }
                    }
                    catch { }
                }
            }


            // Any ingredient ending in ".MOF", in any folder and any casing, is recorded as a WMI
            // MOF file.
            foreach (Ingredient fsmdRes in ingredients.IngredientList)
            {
                if (fsmdRes.PackageName.ToUpper().EndsWith(@".MOF"))
                {
                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.WMI_MOF, fsmdRes.PackageName, null));
                }
            }

            // A CLSID subkey counts as a managed WMI provider when its unnamed value starts with
            // the System.Management.Instrumentation common provider class name, compared in upper
            // case.
            VRegKey Classes = vreg.FindKey(@"Registry\MACHINE\SOFTWARE\Classes\CLSID");
            if (Classes != null && Classes.SubKeys.Count > 0)
            {
                foreach (VRegKey ss in Classes.SubKeys)
                {
                    try
                    {
                        if (ss.SubItems.Count > 0)
                        {
                            // The empty name selects the key's unnamed value. Keys without it are
                            // skipped.
                            VRegItem imgpth = ss.FindSubItem("");
                            if (imgpth != null)
                            {
                                string ImageP = StaticClass.Reg_DataArrayToString(imgpth.Data);
                                if (ImageP != null && ImageP.ToUpper().StartsWith("SYSTEM.MANAGEMENT.INSTRUMENTATION.MANAGEDCOMMONPROVIDER"))
                                {
                                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.WMI_COM, ss.FullKeyPath, ImageP));
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

            #endregion

            #region Scheduled Tasks
            VRegKey Schedule32 = vreg.FindKey(@"Registry\Machine\Software\Microsoft\Windows NT\CurrentVersion\Schedule");
            VRegKey T32 = vreg.FindKey(@"Registry\Machine\Software\Microsoft\Windows NT\CurrentVersion\Schedule\TaskCache\Tasks");
            // Each pair is a Schedule key and its TaskCache\Tasks key. ProcessScheduledTaskNode
            // only looks at tasks when both keys exist and have subkeys.
            ProcessScheduledTaskNode(Schedule32, T32);

            VRegKey Schedule32_32 = vreg.FindKey(@"Registry\Machine\Software\Wow3264Node\Microsoft\Windows NT\CurrentVersion\Schedule");
            VRegKey T32_32 = vreg.FindKey(@"Registry\Machine\Software\Wow3264Node\Microsoft\Windows NT\CurrentVersion\Schedule\TaskCache\Tasks");
            ProcessScheduledTaskNode(Schedule32_32, T32_32);

            VRegKey Schedule_U = vreg.FindKey(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows NT\CurrentVersion\Schedule");
            VRegKey T_U = vreg.FindKey(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows NT\CurrentVersion\Schedule\TaskCache\Tasks");
            ProcessScheduledTaskNode(Schedule_U, T_U);

            VRegKey Schedule_U_32 = vreg.FindKey(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow3264Node\Microsoft\Windows NT\CurrentVersion\Schedule");
            VRegKey T_U_32 = vreg.FindKey(@"Registry\User\Software\[{AppVCurrentUserSID}]\Wow3264Node\Microsoft\Windows NT\CurrentVersion\Schedule\TaskCache\Tasks");
            ProcessScheduledTaskNode(Schedule_U_32, T_U_32);
            #endregion

            #region Run
            // Run values are checked in the machine and current-user hives, each with and without
            // Wow6432Node. A missing key is skipped inside Check4Run.
            string HKLM_Run = "Registry\\MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            string HKLM64_Run = "Registry\\MACHINE\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
            string HKU_Run = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            string HKU64_Run = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
            Check4Run(vreg, HKLM_Run);
            Check4Run(vreg, HKLM64_Run);
            Check4Run(vreg, HKU_Run);
            Check4Run(vreg, HKU64_Run);
            #endregion

            #region RunOnce
            string HKLM_RunOnce = "Registry\\MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string HKLM64_RunOnce = "Registry\\MACHINE\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string HKU_RunOnce = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
            string HKU64_RunOnce = "Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\RunOnce"; 
            Check4RunOnce(vreg, HKLM_RunOnce);
            Check4RunOnce(vreg, HKLM64_RunOnce);
            Check4RunOnce(vreg, HKU_RunOnce);
            Check4RunOnce(vreg, HKU64_RunOnce);
            #endregion

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
            #endregion
        }
        /// <summary>
        /// Walks an EventLog subtree depth-first, child keys before the key itself. Each key
        /// holding more than one value is recorded with its EventMessageFile text.
        /// </summary>
        private void ProcessEventLogNode(VRegKey Key)
        {
            if (Key.SubKeys.Count > 0)
            {
                foreach (VRegKey subkey in Key.SubKeys)
                {
                    ProcessEventLogNode(subkey);
                }
            }
            if (Key.SubItems.Count > 1)
            {
                try
                {
                    // eventmessagefile
                    string msgfile = StaticClass.Reg_DataArrayToString(Key.FindSubItem("EventMessageFile").Data);
                    // If FindSubItem finds no EventMessageFile, reading .Data throws. The empty
                    // catch then skips only this key, and the rest of the walk continues.
                    AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.EventLog_Formatter, Key.FullKeyPath, msgfile));
                }
                catch { }
            }
        }
        /// <summary>
        /// Records each task subkey under Tasks that has a Path value, storing the task key and its
        /// path text. Nothing is recorded unless both the Schedule key and the Tasks key exist and
        /// have subkeys.
        /// </summary>
        private void ProcessScheduledTaskNode(VRegKey schedule, VRegKey Tasks)
        {
            // The Schedule key is checked only for existence and subkeys. The tasks themselves are
            // read from Tasks.
            if (schedule != null && schedule.SubKeys.Count > 0 && Tasks != null && Tasks.SubKeys.Count > 0)
            {
                foreach (VRegKey ss in Tasks.SubKeys)
                {
                    try
                    {
                        VRegItem Path = ss.FindSubItem("Path");
                        if (Path != null)
                        {
                            string path = StaticClass.Reg_DataArrayToString(Path.Data);
                            if (path != null)
                            {
                                AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.Scheduled_Task, ss.FullKeyPath, path));
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Adds one RunTask entry per value of the given key, identified by its full value name.
        /// Values marked deleted and values whose data converts to null are skipped. A missing key
        /// or a null vreg adds nothing, and each value has its own empty catch.
        /// </summary>
        private void Check4Run(VRegClass vreg, string sKeyname)
        {
            try
            {
                if (vreg != null)
                {
                    VRegKey Run = vreg.FindKey(sKeyname);
                    if (Run != null)
                    {
                        if (Run.SubItems.Count > 0)
                        {
                            foreach (VRegItem vi in Run.SubItems)
                            {
                                try
                                {
                                    // A deletion marker means the value is removed, not launched,
                                    // so it is not reported.
                                    if (!vi.IsDelete)
                                    {
                                        string run = StaticClass.Reg_DataArrayToString(vi.Data);
                                        if (run != null)
                                        {
                                            AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.RunTask, vi.FullValueName, run));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same logic as Check4Run. Entries are tagged RunOnceTask instead of RunTask.
        /// </summary>
        private void Check4RunOnce(VRegClass vreg, string sKeyname)
        {
            try
            {
                if (vreg != null)
                {
                    VRegKey Run = vreg.FindKey(sKeyname);
                    if (Run != null)
                    {
                        if (Run.SubItems.Count > 0)
                        {
                            foreach (VRegItem vi in Run.SubItems)
                            {
                                try
                                {
                                    if (!vi.IsDelete)
                                    {
                                        string run = StaticClass.Reg_DataArrayToString(vi.Data);
                                        if (run != null)
                                        {
                                            AnalyzedUnsupportedAPIs.UnsupportedAPis.Add(new AnalyzedUnsupportedAPI(UnsupportedAPITypes.RunOnceTask, vi.FullValueName, run));
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public AnalyzedVCRuntimes _AnalyzedVCRuntimes = new AnalyzedVCRuntimes();
        public AnalyzedVCRuntimes AnalyzedVCRuntimes { get { return _AnalyzedVCRuntimes; } }
        /// <summary>
        /// Adds one entry per side-by-side assembly, flagged with the VC runtime updates that its
        /// version would need. Only the 8.0.50727 and 9.0.30729 families get update suggestions.
        /// Every other version is recorded with false and an empty suggestion. The fsd parameter is
        /// not read, and entries are appended without clearing.
        /// </summary>
        public void Analyze_VCRuntimes(BackgroundWorker worker, double current, double delta_toend, IAPP_SxSAssemblies iasxss, FileSystemMetaData fsd)
        {
            //VC80 -> 8.0.50727.762 + 8.0.50727.4053 + 8.0.50727.6195
            //VC90 -> 9.0.30729.4148 + 9.0.30729.6161 + 9.0.21022.8
            foreach (IAPP_SxSAssembly ia in iasxss.Items)
            {
                if (ia.CtItem.Version.StartsWith("8."))
                {
                    if (ia.CtItem.Version.StartsWith("8.0.50727"))
                    {
                        // "8.0.50727.".Length is 10, so the revision is the text after the fourth
                        // dot: "8.0.50727.762" gives 762. A version with no numeric fourth part
                        // throws here. The exception ends the loop, the assemblies already added
                        // stay, and RunAllAnalyzers logs the failure.
                        int Rev = Convert.ToInt32(ia.CtItem.Version.Substring("8.0.50727.".Length));
                        // The branches are checked top-down, so each one catches the range the
                        // earlier ones missed. Rev 42 or 500 takes the first branch. Rev 762 or
                        // 3000 takes the second. Rev 4053 or 5000 takes the third. Rev 6195 or
                        // 7000 needs no update.
                        if (Rev == 42 || Rev < 762)
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, true, "8.0.50527.762 + 8.0.50527.4053"));
                        }
                        else if (Rev == 762 || Rev < 4053)
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, true, "8.0.50527.4053 + 8.0.50527.6195"));
                        }
                        else if (Rev == 4053 || Rev < 6195)
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, true, "8.0.50527.6195"));
                        }
                        else
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                        }
                    }
                    else
                    {
                        _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                    }
                }
                else
                {
                    if (ia.CtItem.Version.StartsWith("9."))
                    {
                        // Versions starting with 9.0.21002 are recorded as needing no update.
                        if (ia.CtItem.Version.StartsWith("9.0.21002"))
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                        }
                        else if (ia.CtItem.Version.StartsWith("9.0.30729"))
                        {
                            // Same revision parse as the 8.0 branch, using the 10-character prefix
                            // "9.0.30729.". Rev 1000 needs both updates, Rev 5000 needs only 6161,
                            // and Rev 6161 or more needs none.
                            int Rev = Convert.ToInt32(ia.CtItem.Version.Substring("9.0.30729.".Length));
                            if (Rev < 4148)
                            {
                                _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, true, "9.0.30729.4148 + 9.0.30729.6161"));
                            }
                            else if (Rev < 6161)
                            {
                                _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, true, "9.0.30729.6161"));
                            }
                            else 
                            {
                                _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                            }
                        }
                        else
                        {
                            _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                        }
                    }
                    else
                    {
                        _AnalyzedVCRuntimes.Items.Add(new AnalyzedVCRuntime(ia.CtItem, false, ""));
                    }
                }
            }
        }

        public Analyzed_WmiPerfFlotsam AnalyzedWmiFlotsam = new Analyzed_WmiPerfFlotsam();
        /// <summary>
        /// Fixed list of WMI and performance-counter files and folders. Entries ending in a
        /// backslash are folder scans and the rest are exact file names. This list has no caller
        /// override.
        /// </summary>
        List<string> scans = new List<string>()
        {
            @"Root\VFS\System\perfc009.dat",
            @"Root\VFS\System\perfh009.dat",
            @"Root\VFS\System\PerfStringBackup.ini",
            @"Root\VFS\System\wbem\Performance\WmiApRpl.h",
            @"Root\VFS\System\wbem\Performance\WmiApRpl.ini",
            @"Root\VFS\Windows\inf\WmiApRpl\",
            "Root\\VFS\\System\\config\\"
        };
        /// <summary>
        /// Collects leftover WMI and perf files and folders, with the same marked-folder logic as
        /// Analyze_FileSystemFlotsam. There are no enable flags, no wildcard branch, no
        /// implied-folder step and no per-scan try block, so an exception stops every scan after
        /// it. Results are cleared first.
        /// </summary>
        public void Analyze_WmiFlotsam(BackgroundWorker worker, double current, double delta_per, Ingredients ingredients, FileSystemMetaData fsmd)
        {
            AnalyzedWmiFlotsam.ClearResults();

            foreach (string scan in this.scans)
            {
                // Folder scans gather marked folders from the empty and opaque metadata plus
                // matching ingredients. File scans look up one ingredient.
                if (scan.EndsWith("\\"))
                {
                    List<Analyzed_WmiPerfFlotsamMarkedFolder> lastfmr = new List<Analyzed_WmiPerfFlotsamMarkedFolder>();

                    #region Marked folders that are not overridden
                    //  see if marked as deleted in an empty folder
                    foreach (FileSystemMetaData_Empty fsme in fsmd.Contents.Empty_List)
                    {
                        foreach (FileSystemMetaData_Entry4Empty item in fsme.ChildEntries)
                        {
                            // The trailing backslash is cut before the prefix test, as in the
                            // file-system flotsam scan. "Root\VFS\System\config\" therefore
                            // matches "Root\VFS\System\config" and any name beginning with it.
                            if (item.LongName.ToUpper().StartsWith(scan.Substring(0, scan.Length - 1).ToUpper()))
                            {
                                lastfmr.Add(new Analyzed_WmiPerfFlotsamMarkedFolder(item.LongName, true, false));
                            }
                        }
                    }
                    // see if opaque and not part of the base image - note need to check the override list below
                    foreach (FileSystemMetaData_Opaque fsmo in fsmd.Contents.Opaque_List)
                    {
                        foreach (FileSystemMetaData_Entry4Opaque item in fsmo.ChildEntries)
                        {
                            if (item.LongName.ToUpper().StartsWith(scan.Substring(0, scan.Length - 1).ToUpper()))
                            {
                                bool found = false;
                                foreach (Analyzed_WmiPerfFlotsamMarkedFolder markedFolder in lastfmr)
                                {
                                    if (markedFolder.FolderName.ToUpper().Equals(item.LongName.ToUpper()))
                                    {
                                        markedFolder.IsMarkedOverride = true;
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    lastfmr.Add(new Analyzed_WmiPerfFlotsamMarkedFolder(item.LongName, false, true));
                                }
                            }
                        }
                    }
                    // solid add
                    foreach (Analyzed_WmiPerfFlotsamMarkedFolder markedFolder in lastfmr)
                    {
                        AnalyzedWmiFlotsam.FlotsamMarkedFolders.Add(markedFolder);
                    }
                    #endregion

                    #region ingredients referenced by scanpath
                    // Raw Ingredient objects are stored here, not wrapper results as in
                    // Analyze_FileSystemFlotsam.
                    List<Ingredient> items = ingredients.FindIngredientsWithPackageFolderName(scan);
                    foreach (Ingredient item in items)
                    {
                        AnalyzedWmiFlotsam.FlotsamIngredients.Add(item);
                    }
                    #endregion
                }
                else
                {
                    // A file that is not in the package is simply not reported.
                    Ingredient ir = ingredients.FindIngredientByPackageName(scan);
                    if (ir != null)
                    {
                        AnalyzedWmiFlotsam.FlotsamIngredients.Add(ir);
                    }
                }
            }
        }

        AnalyzedShortcuts _Analyzed_shortcuts;
        public AnalyzedShortcuts Analyzed_shortcuts { get { return _Analyzed_shortcuts; } }
        /// <summary>
        /// Counts the manifest's shortcut extensions and, for each problem flag that CT_Shortcut
        /// computes, sets the matching summary flag and records the shortcut's File. A new result
        /// object is made on each call.
        /// </summary>
        public void Analyze_Shortcuts(BackgroundWorker worker, double current, double delta_per)
        {
            if (worker != null)
            {
                worker.ReportProgress((int)current);
            }

            // Replacing the object discards results from any earlier run.
            _Analyzed_shortcuts = new AnalyzedShortcuts();

            // from Manifest
            foreach (CT_Extension extn in _repackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (extn.Category == ST_ExtensionCategory.AppVShortcut)
                {
                    // Every shortcut extension is counted, whether or not it has problems.
                    _Analyzed_shortcuts.CountShortcuts++;
                    CT_Shortcut ctShortcut = extn.Item as CT_Shortcut;
                    // The flags are independent, so one shortcut can appear in several issue lists
                    // at once.
                    if (ctShortcut.HasABadShortcut_Space)
                    {
                        _Analyzed_shortcuts.HasABadShortcut_Space = true;
                        _Analyzed_shortcuts._ShortcutsIssues_Space.Add(ctShortcut.File);
                    }
                    if (ctShortcut.HasABadShortcut_Pct)
                    {
                        _Analyzed_shortcuts.HasABadShortcut_Pct = true;
                        _Analyzed_shortcuts._ShortcutsIssues_Pct.Add(ctShortcut.File);
                    }
                    if (ctShortcut.HasABadShortcut_CmdBat)
                    {
                        _Analyzed_shortcuts.HasABadShortcut_CmdBat = true;
                        _Analyzed_shortcuts._ShortcutsIssues_CmdBat.Add(ctShortcut.File);
                    }
                    if (ctShortcut.HasABadShortcut_Reg)
                    {
                        _Analyzed_shortcuts.HasABadShortcut_Reg = true;
                        _Analyzed_shortcuts._ShortcutsIssues_Reg.Add(ctShortcut.File);
                    }
                    if (ctShortcut.HasABadShortcut_SingleSlash)
                    {
                        _Analyzed_shortcuts.HasABadShortcut_SingleSlash = true;
                        _Analyzed_shortcuts._ShortcutsIssues_SingleSlash.Add(ctShortcut.File);
                    }
                }
            }

            if (worker != null)
            {
                worker.ReportProgress((int)(current + delta_per));
            }
        }

        #region Perform Analysis
        /// <summary>
        /// BackgroundWorker DoWork handler. The sender is cast with "as", so a non-worker sender
        /// gives null, and RunAllAnalyzers then runs without progress reports.
        /// </summary>
        public void Analyze_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            // A thread's name can be set only once, and .NET throws if it is set again. The null
            // check keeps a reused or already-named thread from failing here.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "Analyzer";
            RunAllAnalyzers(worker);
        }

        /// <summary>
        /// Runs every analyzer in a fixed order, each inside its own try block. A failure is
        /// written to the event log and the next analyzer still runs. Before each step,
        /// LastAnalyzeProcessedFile is set to a label for that step, and progress is reported after
        /// each one.
        /// </summary>
        public void RunAllAnalyzers(BackgroundWorker worker)
        {
            // The first 17 analyzers share 5000 of the 10000 progress units, so range is about
            // 294.1. Each ReportProgress truncates with an int cast, so after the 17th step
            // current is about 5000.
            int jobcount = 17;
            double range = 5000.0 / jobcount;
            double current = 0;
            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Shortcuts";
                Analyze_Shortcuts(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Shortcuts exception: " + ex.Message, 1); }
            // Progress is reported again after each step, even if the analyzer threw or already
            // reported its own end value.
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Registered Applications";
                Analyze_RegisteredApplications(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer RegisteredApplications exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "App Path Registrations";
                Analyze_AppPaths(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer AppPaths exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Policies";
                Analyze_Policies(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Policies exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Installer Cache";
                Analyze_InstallerCache(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Installer Cache exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Services";
                Analyze_Services(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Services exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Files";
                // The label reads "Files", and the log message below names drivers, but this step
                // runs the VC runtime analysis.
                Analyze_VCRuntimes(worker, current, range, this._repackageAppV.iapp.SxSAssemblies, this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Drivers exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Plugins";
                Analyze_Plugins(worker, current, range, this._repackageAppV.virtualregistry);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer Plugins exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Registry office plugins";
                Analyze_KeysAndFolders(worker, current, range, this._repackageAppV.virtualregistry, this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer KeysAndFolders exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }
            
            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Registry Shell Extensions";
                Analyze_ShexInShellClothings(
                    worker,
                    current,
                    range,
                    this._repackageAppV.virtualregistry,
                    this._repackageAppV.iapp.ShellExtensions);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer ShexInShellClothings exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "DotNet logs";
                Analyze_DotNetLogs(worker, current, range, this._repackageAppV.ingredients, this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer DotNetLogs exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "WMI Flotsam";
                Analyze_WmiFlotsam(
                    worker,
                    current,
                    range,
                    this._repackageAppV.ingredients,
                    this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer UnsupportedAPIs exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Unsuported APIS";
                Analyze_UnsupportedAPIs(
                    worker,
                    current,
                    range,
                    this._repackageAppV.ingredients,
                    this._repackageAppV.virtualregistry);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer UnsupportedAPIs exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Registry Flotsam";
                Analyze_RegistryFlotsam(
                    worker,
                    current,
                    range,
                    _RegistryAnalExclusions);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer RegistryFlotsam exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "File Flotsam";
                Analyze_FileSystemFlotsam(
                    worker,
                    current,
                    range,
                    _FileSystemAnalExclusions,
                    this._repackageAppV.ingredients,
                    this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer FileSystemFlotsam exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "Short Names";
                Analyze_FileSystemManifestShortNames(
                    worker,
                    current,
                    range,
                    this._repackageAppV.filesystemmetadata);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer FileSystemManifestShortNames exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = "MSIX Compatibility";
                Analyze_4MSIX(worker, current, range);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer for MSIX exception: " + ex.Message, 1); }
            current += range; if (worker != null) { worker.ReportProgress((int)current); }

            try
            {
                _repackageAppV.LastAnalyzeProcessedFile = ".net Files";
                // The .NET file analysis gets whatever remains of the 10000 scale, about 5000
                // after the 17 earlier steps, as its own progress range.
                Analyze_DotNetFiles(worker, current, 10000 - current, this._repackageAppV.ingredients);
            }
            catch (Exception ex) { DumpToEventlog(1, "Analyzer DotNetFiles exception: " + ex.Message, 1); }
            // current is forced to exactly 10000, so the final report reaches the full scale
            // whatever rounding or failures came earlier.
            current = 10000; if (worker != null) { worker.ReportProgress((int)current); }
        }
        #endregion
    }
}
