/*
 * Drives the AutoUpdatePackage command-line program against packages built with
 * AnalysisTests.MakePackage, capturing its console output. Run goes through Main, licence check
 * included, while Apply calls ApplyFixes directly with TestDefinitions read from the Fixups.xml
 * path in args[1]. Console.SetOut is process-wide, so the class sits in the "Console" collection,
 * which xUnit does not run in parallel with other members of that collection. Each test reopens
 * the written package and checks its manifest, registry and files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppVManifestClasses;
using RepackageAppV;
using Xunit;

namespace SellaLor.Tests
{
    // AutoUpdatePackage run as a user runs it: a package and a Fixups.xml on its command line.
    [Collection("Console")]
    public class AutoUpdatePackageTests : IDisposable
    {
        /// <summary>
        /// The installer cache and ngen log are payload files the cleanup fixups should remove.
        /// </summary>
        const string InstallerCache = @"Root\VFS\Windows\Installer\{8C2F1B7A-5D44-4E0B-9C3A-1E2D3F4A5B6C}\Widget.msi";
        const string NgenLog = @"Root\VFS\Windows\Microsoft.NET\Framework\v4.0.30319\ngen.log";
        /// <summary>
        /// A group policy key the policy fixup should remove.
        /// </summary>
        const string Policy = @"REGISTRY\MACHINE\SOFTWARE\Policies\Contoso\Widget";
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sellalor-autoupdate-" + Guid.NewGuid().ToString("N"));

        public AutoUpdatePackageTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        static RepackageAppv Open(string appv)
        {
            RepackageAppv pkg = new RepackageAppv(2);
            pkg.UnPack(appv);
            Assert.True(pkg.bIsUnpacked, pkg.DebugOpenLog);
            return pkg;
        }

        /// <summary>
        /// The previous writer is restored in finally, so a failing run does not leave the console
        /// redirected for later tests.
        /// </summary>
        static int Capture(out string console, Func<int> run)
        {
            StringWriter output = new StringWriter();
            TextWriter previous = Console.Out;
            Console.SetOut(output);
            try { return run(); }
            finally { Console.SetOut(previous); console = output.ToString(); }
        }

        static int Run(out string console, params string[] args)
        {
            return Capture(out console, () => AutoUpdatePackage.Program.Main(args));
        }

        // What Main runs behind the licence check.
        static int Apply(out string console, params string[] args)
        {
            // args[0] is the package, args[1] the Fixups.xml path and an optional args[2] the
            // output package.
            return Capture(out console, () => AutoUpdatePackage.Program.ApplyFixes(args, new AutoUpdatePackage.TestDefinitions(args[1])));
        }

        // A package with a shortcut, isolated COM and a group policy value, saved by the library.
        string MakePackage()
        {
            // The COM configuration starts isolated, with out-of-process on and in-process off, so
            // FixCOM can be seen switching each setting.
            string made = AnalysisTests.MakePackage(_dir, "widget",
                AnalysisTests.ShortcutXml(@"[{Common Programs}]\Contoso\Widget.lnk", AnalysisTests.Widget),
                "<appv:ExtensionsConfiguration><appv:COM Mode=\"Isolated\"><appv:IntegratedCOMAttributes OutOfProcessEnabled=\"true\" InProcessEnabled=\"false\" /></appv:COM></appv:ExtensionsConfiguration>",
                new Dictionary<string, byte[]>
                {
                    { @"Root\VFS\ProgramFilesX86\Contoso\Widget.exe", new byte[] { 1, 2, 3 } },
                    { InstallerCache, new byte[] { 4 } },
                    { NgenLog, new byte[] { 5 } },
                });
            RepackageAppv pkg = Open(made);
            // Added after opening and then packed, so the saved package carries the policy value.
            pkg.virtualregistry.M_AddOrUpdateItem(pkg.virtualregistry.M_AddOrReturnKey(Policy, false, false), "DisableUpdates", "1");
            string saved = Path.Combine(_dir, "widget-policy.appv");
            pkg.Pack(saved, 0, false);
            return saved;
        }

        [Fact]
        public void FixupsAreAppliedAndThePackageSaved()
        {
            string fixups = Path.Combine(_dir, "Fixups.xml");
            // FixURLs Remove="perhaps" is not a boolean: a warning is expected and the attribute
            // ignored while the other fixes still apply.
            File.WriteAllText(fixups,
                "<FixUps>" +
                "<FixShortcuts Remove=\"true\" />" +
                "<FixPolicies Remove=\"true\" />" +
                "<FixCOM DoFix=\"true\" Mode=\"INTEGRATED\" InProcess=\"true\" OutOfProcess=\"false\" />" +
                "<FixVFS DoFix=\"true\" Allow=\"true\" />" +
                "<FixObjects DoFix=\"true\"><Object Value=\"Global\\WidgetMutex\" /></FixObjects>" +
                "<FixURLs Remove=\"perhaps\" />" +
                "<FixCleanupInstallerCache DoFix=\"true\" />" +
                "<FixCleanupLogs DoFix=\"true\" />" +
                "</FixUps>");
            string output = Path.Combine(_dir, "widget-fixed.appv");
            // With a third argument the fixed package is written to that path.
            int exit = Apply(out string console, MakePackage(), fixups, output);

            Assert.Equal(0, exit);
            Assert.Contains("WARNING: Expected boolean attribute value for element FixURLs and attribute Remove. Value ignored.", console);
            RepackageAppv fixedPkg = Open(output);
            Added_Package manifest = fixedPkg.appxmanifest.MemoryManifest;
            Assert.Empty(fixedPkg.iapp.Shortcuts.Items);
            Assert.Null(fixedPkg.virtualregistry.FindKey(Policy));
            // A value outside the Policies key is expected to still read 1.0, so only the policy
            // key went.
            Assert.Equal("1.0", fixedPkg.virtualregistry.FindItem(@"REGISTRY\MACHINE\SOFTWARE\Contoso\Widget", "Version").GetSzValue);
            Assert.Equal(ST_ComIntegrationState.Integrated, manifest.AppV_ExtensionsConfiguration.COM.Mode);
            Assert.True(manifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled);
            Assert.False(manifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled);
            // FixVFS with Allow="true" shows up as full VFS write mode in the manifest properties.
            Assert.True(manifest.Properties.AppV12_FullVFSWriteMode);
            CT_Objects objects = (CT_Objects)manifest.Extensions.ExtensionList.Single(x => x.Category == ST_ExtensionCategory.AppVObjects).Item;
            // The FixObjects value ends up as the one name in the objects extension's NotIsolate
            // list.
            Assert.Equal(new[] { @"Global\WidgetMutex" }, objects.NotIsolate.Object.Select(o => o.Name).ToArray());
            // Widget.exe stays while the installer cache and ngen log are gone.
            Assert.NotNull(fixedPkg.ingredients.FindIngredientByPackageName(@"Root\VFS\ProgramFilesX86\Contoso\Widget.exe"));
            Assert.Null(fixedPkg.ingredients.FindIngredientByPackageName(InstallerCache));
            Assert.Null(fixedPkg.ingredients.FindIngredientByPackageName(NgenLog));
        }

        [Fact]
        public void WithoutAnOutputThePackageIsSavedOverItselfAsANewVersion()
        {
            // No extensions and a PackageHistory.xml at the package root.
            string appv = AnalysisTests.MakePackage(_dir, "history", "", "", new Dictionary<string, byte[]>
            {
                { "PackageHistory.xml", System.Text.Encoding.UTF8.GetBytes("<PackageHistory xmlns=\"http://schemas.microsoft.com/appv/2010/PackageHistory\" />") },
            });
            string fixups = Path.Combine(_dir, "Fixups.xml");
            File.WriteAllText(fixups, "<FixUps><FixVFS DoFix=\"false\" /></FixUps>");
            // The history record names the sequencing station, which Windows always sets.
            Environment.SetEnvironmentVariable("Computername", "STATION");

            // Only two arguments, so the package is saved over its input file.
            Assert.Equal(0, Apply(out string console, appv, fixups));

            RepackageAppv saved = Open(appv);
            Assert.Equal("0.0.0.2", saved.appxmanifest.MemoryManifest.Identity.Version);
            Assert.NotEqual("6f1d7c2e-8b3a-4d5e-9f10-2a3b4c5d6e7f", saved.appxmanifest.MemoryManifest.Identity.AppV_VersionId);
            // SourceName is the file on disk holding the entry's contents.
            string history = File.ReadAllText(saved.ingredients.FindIngredientByPackageName("PackageHistory.xml").SourceName);
            Assert.Contains("PackageHistoryItem", history);
        }

        [Fact]
        public void WithoutALicenceTheFixupsAreReadAndNoFixIsApplied()
        {
            string appv = MakePackage();
            byte[] before = File.ReadAllBytes(appv);
            string fixups = Path.Combine(_dir, "Fixups.xml");
            File.WriteAllText(fixups, "<FixUps><FixPolicies Remove=\"true\" /><FixURLs Remove=\"perhaps\" /></FixUps>");

            // Through Main, so the licence check runs.
            int exit = Run(out string console, appv, fixups);

            // Exit code 3 with the fixups already parsed: the warning still appears, and the
            // package file is byte for byte unchanged.
            Assert.Equal(3, exit);
            Assert.Contains("WARNING: Expected boolean attribute value for element FixURLs and attribute Remove. Value ignored.", console);
            Assert.Contains("ERROR: Applying fixes requires a licensed product.", console);
            Assert.Equal(before, File.ReadAllBytes(appv));
        }

        [Fact]
        public void MissingFileGetsTheUsageLine()
        {
            // Neither file exists; Main is expected to fail with a nonzero exit and print the
            // usage line first.
            int exit = Run(out string console, Path.Combine(_dir, "none.appv"), Path.Combine(_dir, "none.xml"));

            Assert.NotEqual(0, exit);
            Assert.StartsWith("Usage: AutoUpdatePackage", console);
        }
    }
}
