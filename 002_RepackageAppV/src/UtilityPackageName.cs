using System;


namespace RepackageAppV
{
    /// <summary>
    /// Path and name helpers over one stored full filename. Splitting uses the last backslash, dot
    /// or underscore. Most helpers return "" or the input instead of throwing.
    /// </summary>
    public class UtilityPackageName
    {
        private string _fullpackagefilename;

        public UtilityPackageName( string FullPackageFilename)
        {
            _fullpackagefilename = FullPackageFilename;
        }


        /**************************
         * Given something like UISYB1.19880_1.appv,
         * returns appv, which just means characters after the final "."  (note - normally you'd use .IndexOf instead of .LastIndexOf, however, there are some exceptions)
         ********************/
        public string FileExtension
        {
            get {
                try
                {
                    int index = _fullpackagefilename.LastIndexOf('.');
                    int length = _fullpackagefilename.Length;
                    // index > 0 rejects a leading dot (".appv" gives ""), and index + 1 < length
                    // rejects a trailing dot ("name." gives "").
                    if (index > 0 && (index + 1) < length)
                    {
                        return _fullpackagefilename.Substring(index + 1);
                    }
                }
                catch { }
                return "";
            }
        }

        /**************************
        * Given something like UISYB1.19880_1.appv,
        * returns UISYB1.19880_1, which means everyting up to the final "." ( note - normally you'd use .IndexOf instead of .LastIndexOf, however, there are some exceptions)
        ********************/
        public string FileWithoutExtension
        {
            get {
                try
                {
                    int index = _fullpackagefilename.LastIndexOf('.');
                    // Works on the whole stored string, folder included. "path\to\x_2.appv" gives
                    // "path\to\x_2", and "C:\a.b\file" gives "C:\a".
                    if (index > 0)
                    {
                        return _fullpackagefilename.Substring(0, index);
                    }
                }
                catch { }
                return "";
            }
        }


        /***********************
         * If the filename is UISYB1.19880_1.appv, call function then UISYB1.19880_1 is passed in,
         * and the value 1 is returned
         * if the _ format and number don't exist, it returns 1.
         *******************/
        public int GetFilenameVersionOrOne()
        {
            int retval = 1;
            try
            {
                // "pkg_12.appv" gives 12 and "pkg.appv" gives 1. "pkg_v2.appv" makes Convert
                // throw, which is caught, so it also gives 1.
                string s = FileWithoutExtension;
                int ix = s.LastIndexOf('_');
                if (ix > 0 && ix < (s.Length-1))
                {
                    return Convert.ToInt32(s.Substring(ix+1));
                }
            }
            catch { }
            return retval;
        }

        /******************
         * Given path\to\UISYB1.19880_1.appv
         * Returns UISYB1.19880_1.appv
         * 
         * (note - normally you'd use .IndexOf instead of .LastIndexOf, however, there are some exceptions)
         ***********************/
         public string GetFilenameWithoutFolder()
        {
            try
            {
                int index = _fullpackagefilename.LastIndexOf('\\');
                // A name with no backslash, or only a leading one, is returned unchanged.
                if (index > 0)
                {
                    return _fullpackagefilename.Substring(index + 1);
                }
            }
            catch { }
            return _fullpackagefilename;
        }

        public string GetFilenameWithoutFolderOrExtension()
        {
            string filename = GetFilenameWithoutFolder();
            // With no '.' in the name, LastIndexOf gives -1 and Substring throws, so the name must
            // have an extension.
            return filename.Substring(0, filename.LastIndexOf('.'));
        }

        public string GetFilenameWithoutFolderOrExtensionOrUnderscore()
        {
            string filename = GetFilenameWithoutFolderOrExtension();
            return RemoveUnderNumber(filename);

        }

        /*********************
         * Given path\to\UISYB1.19880_1.appv,
         * Returns just the "path\to\"
         * 
         * (note - normally you'd use .IndexOf instead of .LastIndexOf, however, there are some exceptions)
         *********************/
        public string GetFullFolder()
        {
            try
            {
                int index = _fullpackagefilename.LastIndexOf('\\');
                if (index > 0)
                {
                    // The result has no trailing backslash: "path\to\x.appv" gives "path\to".
                    return _fullpackagefilename.Substring(0, index);
                }
            }
            catch { }
            return "";
        }

        public string GetLastFolder()
        {
            try
            {
                int index = _fullpackagefilename.LastIndexOf('\\');
                if (index > 0)
                {
                    // "a\b\c.appv" gives index 3 and index2 1, so Substring(2, 1) returns "b". A
                    // single folder such as "dir\x.appv" gives "".
                    int index2 = _fullpackagefilename.Substring(0, index).LastIndexOf('\\');
                    if (index2 > 0)
                    {
                        return _fullpackagefilename.Substring(index2+1, index - index2 - 1);
                    }
                }
            }
            catch { }
            return "";
        }

        public string GetParentFolder()
        {
            try
            {
                int index = _fullpackagefilename.LastIndexOf('\\');
                if (index > 0)
                {
                    int index2 = _fullpackagefilename.Substring(0, index).LastIndexOf('\\');
                    if (index2 > 0)
                    {
                        // "a\b\c.appv" gives "a". Fewer than two backslashes past position 0 gives
                        // "".
                        return _fullpackagefilename.Substring(0, index2);
                    }
                }
            }
            catch { }
            return "";
        }


        /****************************
         * If the input is UISYB1.19880_1.appv, or UISYB1.19880_1,
         * where _1 might be another number,
         * it returns UISYB1.19880
         * 
         **********************/
        public string RemoveUnderNumber(string input)
        {
            try
            {
                int index = input.LastIndexOf('_');
                if (index > 0 && index < (input.Length-1))
                {
                    // If this doesn't throw an exception, it is a number.
                    int i = Convert.ToInt32(input.Substring(index + 1));
                    // "x_2" gives "x". "x_v2" and "x_" come back unchanged.
                    return input.Substring(0, index);
                }
            }
            catch { }
            return input;
        }
    }
}
