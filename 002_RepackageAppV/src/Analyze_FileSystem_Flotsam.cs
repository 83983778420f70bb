/*
 * Tracks the leftovers picked for removal from the package file system: ingredients and folders
 * carrying empty or override marks. Each item has its own fix flag. A collection-wide FixesApplied
 * flag overrides them when counting what remains, and ClearResults resets both lists and that
 * flag.
 */
using System.Collections.Generic;

using System.Windows;





namespace RepackageAppV
{
    public class Analyzed_FileSystemFlotsamIngredient
    {
        public Analyzed_FileSystemFlotsamIngredient(Ingredient Ingredient)
        {
            FlotsamIngredient = Ingredient;
            FixApplied = false;
        }
       
        public Ingredient FlotsamIngredient = null;
        public bool FixApplied;
    }

    /// <summary>
    /// isMarkedEmpty and isMarkedOverride record the marks the folder carried when it was picked
    /// out.
    /// </summary>
    public class Analyzed_FileSystemFlotsamMarkedFolder
    {
        public Analyzed_FileSystemFlotsamMarkedFolder(string folder, bool isMarkedEmpty, bool isMarkedOverride)
        {
            FolderIngredient = folder;
            IsMarkedEmpty = isMarkedEmpty;
            IsMarkedOverride = isMarkedOverride;
            FixApplied = false;
        }

        public string FolderIngredient = null;
        public bool IsMarkedEmpty;
        public bool IsMarkedOverride;
        public bool FixApplied;
    }


    public class Analyzed_FileSystemFlotsam
    {
        public List<Analyzed_FileSystemFlotsamIngredient> IngredientsForRemoval = new List<Analyzed_FileSystemFlotsamIngredient>();
        public List<Analyzed_FileSystemFlotsamMarkedFolder> MarkedFoldersForRemoval = new List<Analyzed_FileSystemFlotsamMarkedFolder>();
        public bool FixesApplied = false;

        public int CountTotalItems
        {
            get
            {
                int r = IngredientsForRemoval.Count + MarkedFoldersForRemoval.Count;
                return r;
            }
        }

        /// <summary>
        /// Returns 0 as soon as FixesApplied is set, whatever the items' own flags say; otherwise
        /// counts the unfixed ingredients and folders together.
        /// </summary>
        public int CountRemainingItems
        {
            get
            {
                int r = 0;
                if (FixesApplied)
                    return 0;

                
                foreach(Analyzed_FileSystemFlotsamIngredient i in this.IngredientsForRemoval)
                {
                    if(i.FixApplied == false)
                    {
                        ++r;
                    }
                }

                foreach (Analyzed_FileSystemFlotsamMarkedFolder m in this.MarkedFoldersForRemoval)
                {
                    if (m.FixApplied == false)
                    {
                        ++r;
                    }
                }

                return r;
            }
        }

        /// <summary>
        /// Also clears FixesApplied, so a fresh analysis counts its items again.
        /// </summary>
        public void ClearResults()
        {
            this.IngredientsForRemoval.Clear();
            this.MarkedFoldersForRemoval.Clear();
            FixesApplied = false;
        }

        
    }

}
