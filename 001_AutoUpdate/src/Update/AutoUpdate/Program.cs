/*
 * Reads a fixups file and, if the licence flag allows, applies the requested fixes to a package,
 * printing one line per fix. Main checks the arguments, reads the fix switches and prints how many
 * were requested before the licence check. ApplyFixes then unpacks the package and runs one
 * analysis. It calls each enabled AutoFix step in a fixed order and packs the result. The exit
 * code gives the outcome: 1 for bad arguments, 3 when unlicensed, 2 when the package cannot be
 * opened, 0 once saved.
 */
namespace AutoUpdatePackage
{
	public static class Program
	{
		// No licence component exists in this code: nothing sets this.
		private static readonly bool IsProductLicensed = false;

		// AutoUpdatePackage <package.appv> <Fixups.xml> [<output.appv>]
		public static int Main(string[] args)
		{
			// Both input paths must exist, but the optional output path need not; for example, a
			// package path plus a missing fixups path prints the usage and returns 1.
			if (args.Length < 2 || args.Length > 3 || !System.IO.File.Exists(args[0]) || !System.IO.File.Exists(args[1]))
			{
				System.Console.WriteLine("Usage: AutoUpdatePackage <package.appv> <Fixups.xml> [<output.appv>]");
				return 1;
			}
			// The fixups file is read before the licence check, so the requested count is printed
			// even when no fix is applied.
			TestDefinitions definitions = new TestDefinitions(args[1]);
			System.Console.WriteLine("Fixes requested: " + definitions.CountFixes);
			if (!IsProductLicensed)
			{
				System.Console.WriteLine("ERROR: Applying fixes requires a licensed product.");
				return 3;
			}
			return ApplyFixes(args, definitions);
		}

		// Opens the package, runs each enabled fix and saves it: only behind the licence check.
		public static int ApplyFixes(string[] args, TestDefinitions definitions)
		{
			TestsToRun Tests = definitions.Tests;
			RepackageAppV.RepackageAppv pkg = new RepackageAppV.RepackageAppv(2);
			// A failed unpack shows up in bIsUnpacked rather than as an exception; the method then
			// returns 2 and writes nothing.
			pkg.UnPack(args[0]);
			if (!pkg.bIsUnpacked)
			{
				System.Console.WriteLine("ERROR: Unable to open package " + args[0]);
				return 2;
			}
			// The analysis uses two empty exclusion lists and runs once, before any fix, because
			// the short-name, cleanup and missing-shell-extension fixes below are passed its
			// result.
			RepackageAppV.PackageAnalysis analysis = new RepackageAppV.PackageAnalysis(pkg, new System.Collections.Generic.List<RepackageAppV.ExclusionList4LV>(), new System.Collections.Generic.List<RepackageAppV.ExclusionList4LV>(), false);
			analysis.RunAllAnalyzers(null);

			// Each enabled fix runs in the order written here, whatever the fixups file holds, and
			// the count of changes it returns is printed.
			if (Tests.RemoveFTAs) Report("RemoveFTAs", pkg.AutoFix_RemoveFTAs(true));
			if (Tests.RemoveOSTags) Report("RemoveOSTags", pkg.AutoFix_RemoveOSTags());
			if (Tests.RemoveShortcuts) Report("RemoveShortcuts", pkg.AutoFix_RemoveShortcuts());
			if (Tests.RemoveURLs) Report("RemoveURLs", pkg.AutoFix_RemoveURLs());
			if (Tests.RemoveShellExtensions) Report("RemoveShellExtensions", pkg.AutoFix_RemoveShellExs(true));
			if (Tests.RemovePolicies) Report("RemovePolicies", pkg.AutoFix_RemovePolicies());
			if (Tests.RemoveBHOs) Report("RemoveBHOs", pkg.AutoFix_RemoveBHOs());
			if (Tests.RemoveSXSs) Report("RemoveSXSs", pkg.AutoFix_RemoveSXSs());
			if (Tests.ObjectsDoFix) Report("Objects", pkg.AutoFix_UpdateObjects(Tests.ObjectsList));
			if (Tests.ComDoFix) Report("COM", pkg.AutoFix_UpdateCOMPublishing(Tests.ComState, Tests.ComInProcess, Tests.ComOutOfProcess, true));
			if (Tests.VFSDoFix) Report("VFS", pkg.AutoFix_UpdateVFSWrite(Tests.VFSAllow));
			if (Tests.SHORTNAMESDoFix) Report("ShortNames", pkg.AutoFix_FileSystemManifestShortNames(analysis));
			if (Tests.CleanupFiles) Report("CleanupFiles", pkg.AutoFix_CleanupFiles(analysis));
			if (Tests.CleanupInstallerCache) Report("CleanupInstallerCache", pkg.AutoFix_CleanupInstallerCache(analysis));
			if (Tests.CleanupLogs) Report("CleanupLogs", pkg.AutoFix_CleanupLogs(analysis));
			if (Tests.CleanupRegistry) Report("CleanupRegistry", pkg.AutoFix_CleanupRegistry(analysis));
			if (Tests.CleanupWMI) Report("CleanupWMI", pkg.AutoFix_CleanupWMI(analysis));
			if (Tests.FixMissingShellExtensions) Report("MissingShellExtensions", pkg.AutoFix_MissingShellExtensions(analysis));

			// Without a third argument the package is saved over the input path, and the last Pack
			// argument is true in exactly that case.
			string output = args.Length == 3 ? args[2] : args[0];
			pkg.Pack(output, 0, args.Length < 3);
			System.Console.WriteLine("Saved " + output);
			return 0;
		}

		/// <summary>
		/// Prints one line per fix, for example "RemoveURLs: 3 change(s)".
		/// </summary>
		private static void Report(string fix, int changes)
		{
			System.Console.WriteLine(fix + ": " + changes + " change(s)");
		}
	}
}
