/*
 * Collects leftovers of one kind found in a package: ingredients to drop, and folders with their
 * empty and override marks. A flag records whether the fix was applied. The counts derive from the
 * two lists, and ClearResults resets the lists and the flag together before a new analysis.
 */
using System.Collections.Generic;

namespace RepackageAppV
{
    public class Analyzed_WmiPerfFlotsamMarkedFolder
    {
        public string FolderName;
        public bool IsMarkedEmpty;
        public bool IsMarkedOverride;
        public Analyzed_WmiPerfFlotsamMarkedFolder(string foldername, bool isMarkedEmpty, bool isMarkedOverride)
        {
            FolderName = foldername;
            IsMarkedEmpty = isMarkedEmpty;
            IsMarkedOverride = isMarkedOverride;
        }
    }
    public class Analyzed_WmiPerfFlotsam
    {
        public List<Ingredient> FlotsamIngredients = new List<Ingredient>();
        public List<Analyzed_WmiPerfFlotsamMarkedFolder> FlotsamMarkedFolders = new List<Analyzed_WmiPerfFlotsamMarkedFolder>();
        public bool FixApplied;
        public Analyzed_WmiPerfFlotsam()
        {

        }
        /// <summary>
        /// Example: two ingredients and three marked folders give 5, with CountIngredients 2 and
        /// CountEmpties 3.
        /// </summary>
        public int CountTotalItems
        {
            get
            {
                return FlotsamIngredients.Count + FlotsamMarkedFolders.Count;
            }
        }
        public int CountIngredients
        {
            get
            {
                return FlotsamIngredients.Count;
            }
        }
        public int CountEmpties
        {
            get
            {
                return FlotsamMarkedFolders.Count;
            }
        }
        public void ClearResults()
        {
            FlotsamIngredients.Clear();
            FlotsamMarkedFolders.Clear();
            FixApplied = false;
        }

    }
}
