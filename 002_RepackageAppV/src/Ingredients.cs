/*
 * Keeps an in-memory catalogue of package contents and answers lookups over it. Each Ingredient
 * has a source path on disk and a path name inside the package. Callers fill IngredientList
 * through AddToList, then query it by exact source name, by case-insensitive package name, by
 * wildcard pattern or by folder prefix. SetShortNameByPackageName edits a found entry in place.
 * GetListOfSiblings gathers the leaf names, and optionally the short names, of entries under the
 * same parent folder, and logs rather than throws on failure. Lookups scan the list in insertion
 * order, so when names repeat the first match wins.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RepackageAppV
{
    public class Ingredients
    {
        /// <summary>
        /// Ingredients (Contents) of the App-V Package
        /// </summary>
        /// 


        public string BaseLocalTempFolder;


        public List<Ingredient> IngredientList = new List<Ingredient>();


        public List<Ingredient> NonBlockMapIngredientList = new List<Ingredient>();



        public Ingredients( string baselocaltempfolder)
        {
            BaseLocalTempFolder = baselocaltempfolder;

        }

        public void AddToList(Ingredient ing)
        {
            IngredientList.Add(ing);
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, unlike the package-name lookup below; null
        /// comes back when nothing matches.
        /// </summary>
        public Ingredient FindIngredientBySourceName(string SourceName)
        {
            foreach (Ingredient ing in IngredientList)
            {
                if (ing.SourceName.Equals(SourceName))
                {
                    return ing;
                }
            }
            return null;
        }


        /// <summary>
        /// Both sides are upper-cased before comparing, so "Root\a.dll" finds an entry stored as
        /// "ROOT\A.DLL"; null comes back when nothing matches.
        /// </summary>
        public Ingredient FindIngredientByPackageName(string PackageName)
        {
            foreach (Ingredient ing in IngredientList)
            {
                if (ing.PackageName.ToUpper().Equals(PackageName.ToUpper()))
                {
                    return ing;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns a new list that is empty when nothing matches; the ? and * wildcards are
        /// interpreted by MatchIngredient.
        /// </summary>
        public List<Ingredient> MatchIngredients(string PackagePattern)
        {
            List<Ingredient> MatchingList = new List<Ingredient>();
            foreach (Ingredient ing in IngredientList)
            {
                if (MatchIngredient(ing.PackageName, PackagePattern))
                {
                    MatchingList.Add(ing);
                }
            }
            return MatchingList;
        }

        private bool MatchIngredient(string name, string inPattern, bool caseSensitive = false)
        {
            // A null name or pattern, or any regex failure, ends in false rather than an
            // exception.
            try
            {
                if (name != null && inPattern != null)
                {
                    // Escape first, then turn the escaped wildcards back into regex:
                    // "Root\VFS\*.dll" becomes ^Root\\VFS\\.*?\.dll$. The anchors force a
                    // whole-name match, * may span backslashes so deeper files match too, ? stands
                    // for one character, and a space matches any whitespace.
                    string pattern = "^" + Regex.Escape(inPattern).Replace(@"\?", ".").Replace(@"\*", ".*?").Replace(@"\ ", @"\s") + "$";
                    return new System.Text.RegularExpressions.Regex(pattern,
                        caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase).IsMatch(name);
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// This is a case-insensitive prefix test on the raw text, so "Root\VFS\Prog" also matches
        /// "Root\VFS\ProgramFilesX64\a.dll", because no separator is required after the prefix.
        /// </summary>
        public List<Ingredient> FindIngredientsWithPackageFolderName( string PackageFolderName)
        { 
            List<Ingredient> Siblings = new List<Ingredient>();
            foreach (Ingredient ing in IngredientList)
            {
                if (ing.PackageName.ToUpper().StartsWith(PackageFolderName.ToUpper()))
                {
                    Siblings.Add(ing);
                }
            }
            return Siblings;
        }

        /// <summary>
        /// Does nothing when no entry has that package name; only the first matching entry is
        /// changed.
        /// </summary>
        public void SetShortNameByPackageName(string packagename, string shortname)
        {
            Ingredient ing = FindIngredientByPackageName(packagename); 
            if (ing != null)
            {
                ing.ShortName = shortname;
            }
        }

        public List<string> GetListOfSiblings(string fullpackagename, bool IncludeShortNames)
        {
            List<string> Siblings = new List<string>();
            // A name with no backslash makes LastIndexOf return -1, the Substring call throws, and
            // the catch below logs it and returns the empty list.
            try
            {
                // Cut of everything past separator, now I have parent folder
                string parentfolder = fullpackagename.Substring(0, fullpackagename.LastIndexOf('\\'));
                // For "Root\VFS\A\x.dll" the parent is "Root\VFS\A", so "Root\VFS\A\y.dll" yields
                // "y.dll". The prefix test is case-sensitive and also takes deeper entries, which
                // contribute only their leaf name.
                foreach (Ingredient ing in IngredientList)
                {
                    if (ing.PackageName.StartsWith(parentfolder) && (!ing.PackageName.Equals(fullpackagename)))
                    {
                        Siblings.Add(ing.PackageName.Substring(ing.PackageName.LastIndexOf('\\') + 1));
                        if (IncludeShortNames && ing.ShortName != null && ing.ShortName.Length > 0)
                        {
                            Siblings.Add(ing.ShortName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "Ingredients GetListOfSiblings exception: " + e.Message, 1);
            }
            return Siblings;
        }
    }
}
