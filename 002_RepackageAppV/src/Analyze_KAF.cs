

/*
 * Describes virtual registry keys and folders to look for. Look4Key says which of three conditions
 * (deletion marker, override, merge) to check. AnalyzeFoundKey then records the key found at
 * FullPath and reports whether any requested condition held.
 */
namespace RepackageAppV
{
    public class Analyzed_KAF_RegKey
    {              
        public Look4Key Found4Key = null;

        public Analyzed_KAF_RegKey(
            Look4Key look4)
        {
            Found4Key = look4;
        }
    }

    public class Analyzed_KAF_Folder
    {
        public string Path { get; set; }

        public bool IsOverride { get; set; }
        public bool IsDelete { get; set; }

    }

    public class Look4Key
    {
        public Look4Key(string fullpath,
            bool detect_deletionmarker,
            bool detect_override,
            bool detect_merge)
        {
            FullPath = fullpath;
            DetectDeletionMarker = detect_deletionmarker;
            DetectOverride = detect_override;
            DetectMerge = detect_merge;
        }

        public string FullPath;

        public bool DetectDeletionMarker = false;
        public bool DetectOverride = false;
        public bool DetectMerge = false;

        public VRegKey DetectedKey = null;
        public bool Detected_DeletionMarker = false;
        public bool Detected_Override = false;
        public bool Detected_Merge = false;

        /// <summary>
        /// Detected flags are only ever set, never cleared, so with repeated calls the result is
        /// true if any call so far found a requested condition. Merge is taken to be any key that
        /// is not an override.
        /// </summary>
        public bool AnalyzeFoundKey(VRegKey key)
        {
            DetectedKey = key;
            if(DetectDeletionMarker)
                if (key.IsDelete == true)
                    Detected_DeletionMarker = true;

            if (DetectOverride)
                if (key.IsOverride == true)
                    Detected_Override = true;

            if (DetectMerge)
                if (key.IsOverride == false)
                    Detected_Merge = true;

            if (Detected_DeletionMarker || Detected_Override || Detected_Merge)
                return true;

            return false;
        }
    }
}
