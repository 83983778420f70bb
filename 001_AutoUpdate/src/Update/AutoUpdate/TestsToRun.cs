/*
 * Holds the fix switches that ApplyFixes reads: one flag per removal or cleanup fix, and for the
 * object, COM and VFS fixes a DoFix flag plus the values passed to that fix.
 */
namespace AutoUpdatePackage
{
	// The fixes a Fixups.xml asks for, as read by TestDefinitions.
	public class TestsToRun
	{
		public bool RemoveFTAs;
		public bool RemoveOSTags;
		public bool RemoveShortcuts;
		public bool RemoveURLs;
		public bool RemoveShellExtensions;
		public bool RemovePolicies;
		public bool RemoveBHOs;
		public bool RemoveSXSs;

		public bool ObjectsDoFix;
		/// <summary>
		/// Starts as an empty list, so the Objects fix gets a list rather than null unless this
		/// field is replaced.
		/// </summary>
		public System.Collections.Generic.List<string> ObjectsList = new System.Collections.Generic.List<string>();

		public bool ComDoFix;
		public AppVManifestClasses.ST_ComIntegrationState ComState;
		public bool ComInProcess;
		public bool ComOutOfProcess;

		public bool VFSDoFix;
		public bool VFSAllow;
		public bool SHORTNAMESDoFix;
		public bool SHORTNAMESAllow;

		public bool FixMissingShellExtensions;
		public bool CleanupFiles;
		public bool CleanupInstallerCache;
		public bool CleanupLogs;
		public bool CleanupRegistry;
		public bool CleanupWMI;
	}
}
