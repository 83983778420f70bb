/*
 * Holds one on/off switch per cleanup category, and every switch starts enabled. Clone copies each
 * switch into a new instance, so a caller can change its copy while the source keeps its settings.
 */
namespace SellaLor
{
    public class ActiveImprovementPolicies
    {
        /// <summary>
        /// All fifteen flags default to true, so a newly constructed policy set has every category
        /// switched on until a caller clears some of them.
        /// </summary>
        public bool Fix_ShortNames = true;
        public bool Fix_Shortcuts = true;
        public bool Fix_ApplicationCapabilities = true;
        public bool Fix_AppPaths = true;
        public bool Fix_GroupPolicies = true;
        public bool Fix_VCRuntimes = true;
        public bool Fix_KeysAndFolders = true;
        public bool Fix_MissingShellExtensions = true;
        public bool Fix_DotNetFiles4Compile = true;
        public bool Fix_DotNetFiles4Remove = true;
        public bool Fix_DotNetLogs = true;
        public bool Fix_InstallerCache = true;
        public bool Fix_WmiFlotsam = true;
        public bool Fix_RegistryFlotsam = true;
        public bool Fix_FileSystemFlotsam = true;

        // a clone function is required to create a new object instead of a new reference
        public ActiveImprovementPolicies Clone()
        {
            // Each of the fifteen flags is copied here by name. A flag added to the class must
            // also be added to this initializer, or the copy keeps that flag's default of true
            // whatever the source holds.
            return new ActiveImprovementPolicies
            {
                Fix_ShortNames = this.Fix_ShortNames,
                Fix_Shortcuts = this.Fix_Shortcuts,
                Fix_ApplicationCapabilities = this.Fix_ApplicationCapabilities,
                Fix_AppPaths = this.Fix_AppPaths,
                Fix_GroupPolicies = this.Fix_GroupPolicies,
                Fix_VCRuntimes = this.Fix_VCRuntimes,
                Fix_KeysAndFolders = this.Fix_KeysAndFolders,
                Fix_MissingShellExtensions = this.Fix_MissingShellExtensions,
                Fix_DotNetFiles4Compile = this.Fix_DotNetFiles4Compile,
                Fix_DotNetFiles4Remove = this.Fix_DotNetFiles4Remove,
                Fix_DotNetLogs = this.Fix_DotNetLogs,
                Fix_InstallerCache = this.Fix_InstallerCache,
                Fix_WmiFlotsam = this.Fix_WmiFlotsam,
                Fix_RegistryFlotsam = this.Fix_RegistryFlotsam,
                Fix_FileSystemFlotsam = this.Fix_FileSystemFlotsam
            };
        }
    }
}
