/*
 * Lists installer cache files with a flag for whether anything references each one. It also keeps
 * summary flags for whether any referenced or unreferenced files exist. CheckOverallReferences
 * must be called after Items is filled, since those flags are not updated when items are added.
 */
using System.Collections.Generic;
using System.Windows;


using System.IO;



namespace RepackageAppV
{
    public class Analyzed_InstallerCacheFile
    {
        public Analyzed_InstallerCacheFile(string path)
        {
            Path = path;
        }

        public Analyzed_InstallerCacheFile(string path, bool referenced)
        {
            Path = path;
            _ReferencedBySomething = referenced;
        }

        public string Path { get; set; }

        private bool _ReferencedBySomething = false;
        public bool ReferencedBySomething
        {
            get { return _ReferencedBySomething; }
            set { _ReferencedBySomething = value; }
        }

    }

    public class Analyze_InstallerCache
    {
        private List<Analyzed_InstallerCacheFile> _Items = new List<Analyzed_InstallerCacheFile>();
        public List<Analyzed_InstallerCacheFile> Items { get { return _Items; } }

        private bool _AnyReferenced = false;
        private bool _AnyUnReferenced = false;

        public bool FixesApplied = false;

        public bool AnyReferenced { get { return _AnyReferenced; } }
        public bool AnyUnReferenced { get { return _AnyUnReferenced; } }
        /// <summary>
        /// Unlike the summary flags, this count is recomputed from the current items on every read.
        /// </summary>
        public int CountUnreferenced
        {
            get
            {
                int r = 0;
                foreach (Analyzed_InstallerCacheFile f in _Items)
                {
                    if(!f.ReferencedBySomething)
                    {
                        ++r;
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Only ever sets the two flags to true; they are never cleared, so calling again after
        /// removing items keeps the old results.
        /// </summary>
        public void CheckOverallReferences()
        {
            foreach (Analyzed_InstallerCacheFile f in _Items)
            {
                if (f.ReferencedBySomething)
                    _AnyReferenced = true;
                else
                    _AnyUnReferenced = true;
            }

            
        }


    }

}
