/*
 * Checks whether a package's in-package EXE applications need App Paths work. A search is needed
 * if an EXE target has no App Paths entry with the same file name. A slash fix is needed if any
 * prepended path segment ends in a backslash. AnalyzedPathChange pulls out the directories a PATH
 * value adds around its %PATH% token.
 */
using System;
using System.Collections.Generic;

using System.Windows;





namespace RepackageAppV
{
    public class AnalyzedAppPath
    {
        public string ProgramName { get; set; }
        public string PrePendPath { get; set; }

        private string _PathChange = "";
        public string PathChange { get { return _PathChange; } }

    }

    public class AnalyzedPathChange
    {
        public string FullySpecifiedPath { get; set; }

        /// <summary>
        /// Returns only the directories around the first %PATH% token, matched case-insensitively.
        /// "C:\A;%PATH%;C:\B" gives "C:\A;C:\B", and "C:\A;%PATH%" gives "C:\A;" with the separator
        /// kept. A value with no %PATH% token gives "", as does a null value.
        /// </summary>
        public string AddedPaths
        {
            get
            {
                if (FullySpecifiedPath != null)
                {
                    string stringToFind = "%PATH%";
                    int index = FullySpecifiedPath.ToUpper().IndexOf(stringToFind);

                    string before_path = "";
                    string after_path = "";

                    // index > 0 skips the prefix when the token is at the start or absent (-1).
                    if (index > 0)
                    {
                        before_path = FullySpecifiedPath.Substring(0, index);
                        if (!before_path.EndsWith(";"))
                            before_path = before_path + ";";
                    }

                    // The length test skips the suffix when the token ends the string, so
                    // Substring is never called past the end.
                    if ((index >= 0) &&
                        (index + stringToFind.Length < FullySpecifiedPath.Length))
                    {
                        after_path = FullySpecifiedPath.Substring(index + stringToFind.Length);
                        if (after_path.StartsWith(";"))
                            after_path = after_path.Substring(1);

                    }

                    return before_path + after_path;
                }
                return "";
            }
        }


    }

    public class AnalyzedAppPaths
    {
        public List<AnalyzedAppPath> AppPathList = new List<AnalyzedAppPath>();
        private bool _NeedsSearch = false;
        private bool _NeedsSlashFix = false;
        public AnalyzedPathChange PathChange;

        public bool NeedsSearch{ get { return _NeedsSearch; } }
        public bool NeedsSlashFix { get { return _NeedsSlashFix; } }

        /// <summary>
        /// Only ever sets _NeedsSearch to true; nothing clears it, so one call that finds a match
        /// keeps it true for the life of this object.
        /// </summary>
        public void Analyze_IfAppPathSearchIsNeeded(AppVManifestClasses.Applications apps)
        {
            if (apps.Application != null)
            {
                foreach (AppVManifestClasses.CT_Application app in apps.Application)
                {
                    bool needs_checking = false;

                    // Only applications whose target is inside the package and ends in .EXE
                    // (case-insensitive) are considered.
                    if (app.TargetInPackage_HasValue && app.TargetInPackage && app.Target.ToUpper().EndsWith(".EXE"))
                    {
                        needs_checking = true;
                        if (AppPathList != null)
                        {
                            bool exe_already_done = false;
                            // Compares bare file names only, so "C:\x\App.exe" matches an entry
                            // for "D:\y\App.exe"; the final Equals is case-sensitive.
                            string exe_name = app.Target;
                            if (exe_name.Contains("\\"))
                                exe_name = exe_name.Substring(exe_name.LastIndexOf('\\') + 1);
                            foreach (AnalyzedAppPath ap in AppPathList)
                            {
                                string test_name = ap.ProgramName;
                                if (test_name != null)
                                {
                                    if (test_name.Contains("\\"))
                                        test_name = test_name.Substring(test_name.LastIndexOf('\\') + 1);

                                    if (test_name.Equals(exe_name))
                                        exe_already_done = true;
                                }
                            }

                            if (exe_already_done)
                                needs_checking = false;

                        }
                    }

                    if(needs_checking)
                    {
                        _NeedsSearch = true;
                    }
                }
            }

        }

        /// <summary>
        /// Looks at every App Paths entry, not just the one for the current application. For
        /// "C:\Tools\;D:\Bin" the first segment ends in "\", so the flag is set and the method
        /// returns at once.
        /// </summary>
        public void Analyze_IfAppPathSlashFixIsNeeded(AppVManifestClasses.Applications apps)
        {
            if (apps.Application != null)
            {
                foreach (AppVManifestClasses.CT_Application app  in apps.Application)
                {
                    if (app.TargetInPackage_HasValue && app.TargetInPackage && app.Target.ToUpper().EndsWith(".EXE"))
                    {
                        if (AppPathList != null)
                        {
                            foreach (AnalyzedAppPath ap in AppPathList)
                            {
                                if(ap.PrePendPath != null && ap.PrePendPath.Length > 0)
                                {
                                    string[] dirs = ap.PrePendPath.Split(new char[]{';'});
                                    foreach (string dir in dirs)
                                        if (dir.EndsWith("\\"))
                                        {
                                            _NeedsSlashFix = true;
                                            return;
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
