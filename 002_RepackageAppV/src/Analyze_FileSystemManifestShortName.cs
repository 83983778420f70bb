/*
 * Holds the manifest short names found to need replacing, each with its suggested replacement and
 * a flag for whether the replacement has been made, plus counts of total and still-unfixed
 * entries.
 */
using System.Collections.Generic;

namespace RepackageAppV
{
    public class Analyze_FileSystemManifestShortName
    {
        public string OriginalShortName { get; set; }
        public string ReplacementShortName { get; set; }
        public bool FixApplied{ get; set; }

        /// <summary>
        /// New entries always start unfixed.
        /// </summary>
        public Analyze_FileSystemManifestShortName(string orig, string replace)
        {
            OriginalShortName = orig;
            ReplacementShortName = replace;
            FixApplied = false;
        }
    }

    public class Analyze_FileSystemManifestShortNames
    {
        public List<Analyze_FileSystemManifestShortName> BadShortNames = new List<Analyze_FileSystemManifestShortName>();

        public int CountTotalItems
        {
            get
            {
                int r = BadShortNames.Count;
                return r;
            }
        }

        /// <summary>
        /// Counts entries whose FixApplied is still false, so it drops to 0 once every replacement
        /// is marked done.
        /// </summary>
        public int GetRemainingItems
        {
            get
            {
                int r = 0;


                foreach (Analyze_FileSystemManifestShortName i in this.BadShortNames)
                {
                    if (i.FixApplied == false)
                    {
                        ++r;
                    }
                }
                return r;
            }
        }

        public void ClearResults()
        {
            this.BadShortNames.Clear();
        }
    }
}
