/*
 * Has the same fifteen category flags as the policy set but no initializers, so every flag starts
 * false until a caller sets it.
 */
namespace SellaLor
{
    public class PossibleImprovements
    {
        public bool Fix_ShortNames;
        public bool Fix_Shortcuts;
        public bool Fix_ApplicationCapabilities;
        public bool Fix_AppPaths;

        public bool Fix_GroupPolicies;

        public bool Fix_VCRuntimes;

        public bool Fix_KeysAndFolders;

        public bool Fix_MissingShellExtensions;

        public bool Fix_DotNetFiles4Compile;
        public bool Fix_DotNetFiles4Remove;
        public bool Fix_DotNetLogs;

        public bool Fix_InstallerCache;

        public bool Fix_WmiFlotsam;
        public bool Fix_RegistryFlotsam;
        public bool Fix_FileSystemFlotsam;
    }
}
