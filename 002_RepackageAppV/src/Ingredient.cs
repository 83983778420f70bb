/*
 * Pairs a source file path with its path inside a package, records the source file's byte size
 * once at construction, and holds a short name that starts as "".
 */
using System;

namespace RepackageAppV
{
    public class Ingredient
    {
        private long _UncompressedSize;
        private string _SourceName;
        private string _PackageName;
        public string SourceName
        {
            get { return _SourceName; }
            set { _SourceName = value; }
        }
        public string PackageName
        {
            get { return _PackageName; }
            // Forward slashes become backslashes, so package paths use the backslash-separated
            // form. A null value throws.
            set { _PackageName = value.Replace("/", @"\"); }
        }
        public long UncompressedSize
        {
            get { return _UncompressedSize; }
            set { _UncompressedSize = value; }
        }
        public string ShortName
        {
            get { return _Shortname; }
            set { _Shortname = value; }
        }
        private string _Shortname = "";
        public Ingredient(string source, string package)
        {
            this.SourceName = source;
            this.PackageName = package;
            // If the source file is missing, reading Length throws. The exception is logged to the
            // event log and UncompressedSize stays 0.
            try
            {
                System.IO.FileInfo finfo = new System.IO.FileInfo(source);
                if (finfo != null)
                {
                    _UncompressedSize = finfo.Length;
                }
            }
            catch (Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "Ingredients write exception: " + ex.Message, 1);
            }
        }

    }
}
