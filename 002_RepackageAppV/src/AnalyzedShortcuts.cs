/*
 * Records shortcut problems found in a package. It has one flag for each kind of problem, and five
 * of those kinds also have a list of the affected shortcuts. A further flag marks folders holding
 * more than six shortcuts, and a total count is kept. The constructor sets every flag false and
 * the count to zero, and every list starts empty.
 */
using System.Collections.Generic;

namespace RepackageAppV
{
    public class AnalyzedShortcuts
    {
        public bool HasABadShortcut_Space { get; set; }
        public bool HasABadShortcut_Pct { get; set; }
        public bool HasABadShortcut_CmdBat { get; set; }
        public bool HasABadShortcut_Reg { get; set; }
        public bool HasABadShortcut_SingleSlash { get; set; }
        /// <summary>
        /// Unlike the other flags, this one has no list of its own, so only the fact is kept and
        /// not which folders.
        /// </summary>
        public bool HasMoreThan6ShortcutsPerFolder { get; set; }


        public int CountShortcuts { get; set; }
        public List<string> _ShortcutsIssues_Space = new List<string>();
        public List<string> _ShortcutsIssues_Pct = new List<string>();
        public List<string> _ShortcutsIssues_CmdBat = new List<string>();
        public List<string> _ShortcutsIssues_Reg = new List<string>();
        public List<string> _ShortcutsIssues_SingleSlash = new List<string>();

        public AnalyzedShortcuts()
        {
            this.HasABadShortcut_Space = false;
            this.HasABadShortcut_Pct = false;
            this.HasABadShortcut_CmdBat = false;
            this.HasABadShortcut_Reg = false;
            this.HasABadShortcut_SingleSlash = false;
            CountShortcuts = 0;
        }
        
    }

}
