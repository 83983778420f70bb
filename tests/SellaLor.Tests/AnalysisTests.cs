/*
 * Builds small App-V packages as zip archives in a per-instance temp folder, opens them with
 * RepackageAppv.UnPack and runs PackageAnalysis.Analyze_DoWork on a BackgroundWorker, then checks
 * what each analyzer reports. MakePackage writes the manifest, filesystem metadata, an embedded
 * registry hive and the payload files. MakeDirtyPackage also adds registry values through the
 * virtual registry, saves with Pack and reopens, so analysis sees a package the library wrote
 * itself. Every opened package is recorded so Dispose can delete its temp folder along with the
 * test folder. Widget, ShortcutXml and the static MakePackage are internal so
 * AutoUpdatePackageTests reuse them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using RepackageAppV;
using Xunit;

namespace SellaLor.Tests
{
    // Analyze a package: the package is made here, opened with UnPack and analyzed
    // the way the window does it (PackageAnalysis, then Analyze_DoWork on a BackgroundWorker).
    public class AnalysisTests : IDisposable
    {
        /// <summary>
        /// Used as the application id, the main shortcut's target and the base of each shortcut's
        /// icon path.
        /// </summary>
        internal const string Widget = @"[{ProgramFilesX86}]\Contoso\Widget.exe";
        /// <summary>
        /// A new Guid per test instance keeps tests from sharing or deleting each other's files.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sellalor-analysis-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every package Open unpacks, so Dispose can remove the temp folders they unpacked into.
        /// </summary>
        readonly List<RepackageAppv> _opened = new List<RepackageAppv>();

        public AnalysisTests() { Directory.CreateDirectory(_dir); }

        public void Dispose()
        {
            // Backslashes become slashes so the path also resolves where '/' is the only
            // separator; errors are ignored so one undeletable folder does not fail the test.
            foreach (RepackageAppv p in _opened)
                try { Directory.Delete(p.GetTempFolder().Replace('\\', '/'), true); } catch { }
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>
        /// The icon path is Widget plus ".0.ico" and ApplicationId is always Widget, so each
        /// shortcut belongs to the single application the manifest declares, whatever its target.
        /// </summary>
        internal static string ShortcutXml(string file, string target) =>
            "<appv:Extension Category=\"AppV.Shortcut\"><appv:Shortcut>" +
            "<appv:File>" + file + "</appv:File><appv:Target>" + target + "</appv:Target>" +
            "<appv:Icon>" + Widget + ".0.ico</appv:Icon><appv:ShowCommand>1</appv:ShowCommand>" +
            "<appv:ApplicationId>" + Widget + "</appv:ApplicationId></appv:Shortcut></appv:Extension>";

        /// <summary>
        /// Declares exactly one application, Widget; extensions go inside appv:Extensions and
        /// configuration is placed just before the closing Package tag, e.g. an
        /// ExtensionsConfiguration element. The identity version starts at 0.0.0.1.
        /// </summary>
        static string Manifest(string extensions, string configuration) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Package xmlns=\"http://schemas.microsoft.com/appx/2010/manifest\" xmlns:appv=\"http://schemas.microsoft.com/appv/2010/manifest\" IgnorableNamespaces=\"appv\">" +
            "<Identity Name=\"reserved\" Publisher=\"CN=Reserved\" Version=\"0.0.0.1\" appv:PackageId=\"0b4c5b1e-2a51-4c1e-9a1c-3f0f4f6a1b01\" appv:VersionId=\"6f1d7c2e-8b3a-4d5e-9f10-2a3b4c5d6e7f\" />" +
            "<Properties><DisplayName>Widget</DisplayName><PublisherDisplayName>Reserved</PublisherDisplayName><Description>Reserved</Description><Logo>Reserved.jpeg</Logo></Properties>" +
            "<Resources><Resource Language=\"en-us\" /></Resources>" +
            "<Prerequisites><OSMinVersion>6.1</OSMinVersion><OSMaxVersionTested>6.1</OSMaxVersionTested></Prerequisites>" +
            "<appv:Extensions>" + extensions + "</appv:Extensions>" +
            "<Applications><Application Id=\"" + Widget + "\" appv:Origin=\"Application\" appv:TargetInPackage=\"true\">" +
            "<appv:Target>" + Widget + "</appv:Target><appv:VisualElements><appv:Name>Widget</appv:Name><appv:Version>1.0</appv:Version></appv:VisualElements>" +
            "</Application></Applications>" + configuration + "</Package>";

        /// <summary>
        /// One filesystem root with a single Root entry.
        /// </summary>
        const string Metadata =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><Metadata xmlns=\"http://schemas.microsoft.com/appv/2010/FilesystemMetadata\">" +
            "<Filesystem Root=\"[{AppVPackageRoot}]\" Short=\"Root\"><Entry Long=\"Root\" Short=\"Root\" /></Filesystem></Metadata>";

        // A .appv: manifest, metadata, the test hive (Data/Registry.dat) and the given payload files (package name, bytes).
        string MakePackage(string name, string extensions, Dictionary<string, byte[]> files) => MakePackage(_dir, name, extensions, "", files);

        /// <summary>
        /// Returns dir\name.appv; ZipArchiveMode.Create refuses an existing file, so each name is
        /// used only once per folder.
        /// </summary>
        internal static string MakePackage(string dir, string name, string extensions, string configuration, Dictionary<string, byte[]> files)
        {
            string path = Path.Combine(dir, name + ".appv");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                void Add(string part, byte[] data)
                {
                    // Each call creates a new entry and writes all of data into it.
                    using (Stream s = zip.CreateEntry(part).Open()) s.Write(data, 0, data.Length);
                }
                Add("AppxManifest.xml", Encoding.UTF8.GetBytes(Manifest(extensions, configuration)));
                Add("FilesystemMetadata.xml", Encoding.UTF8.GetBytes(Metadata));
                // The hive comes from the test assembly's embedded resource named Registry.dat and
                // is stored at the archive root.
                using (Stream hive = typeof(AnalysisTests).Assembly.GetManifestResourceStream("Registry.dat"))
                using (Stream s = zip.CreateEntry("Registry.dat").Open()) hive.CopyTo(s);
                foreach (var f in files)
                    Add(string.Join("/", f.Key.Split('\\').Select(Uri.EscapeDataString)), f.Value);
            }
            return path;
        }

        RepackageAppv Open(string appv)
        {
            RepackageAppv pkg = new RepackageAppv(2);
            // Recorded before UnPack so the temp folder is still cleaned up when the assertion
            // below fails.
            _opened.Add(pkg);
            pkg.UnPack(appv);
            // The open log becomes the failure message, so a failed unpack shows why.
            Assert.True(pkg.bIsUnpacked, pkg.DebugOpenLog);
            return pkg;
        }

        // As the window does it: Analyze_DoWork on a BackgroundWorker, waited for.
        static PackageAnalysis Analyze(RepackageAppv pkg)
        {
            PackageAnalysis analysis = new PackageAnalysis(pkg, new List<ExclusionList4LV>(), new List<ExclusionList4LV>(), true);
            // BackgroundWorker.ReportProgress throws on a worker without this flag, so progress
            // reporting is enabled as for the window.
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += analysis.Analyze_DoWork;
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // An exception thrown in DoWork arrives here in e.Error rather than on the test
            // thread, so it is kept and asserted after the wait.
            worker.RunWorkerCompleted += (s, e) => { error = e.Error; done.Set(); };
            worker.RunWorkerAsync();
            // Fails the test if analysis takes longer than 60 seconds.
            Assert.True(done.WaitOne(60000));
            Assert.Null(error);
            return analysis;
        }

        /// <summary>
        /// Placeholder file contents; none of these files is a real program.
        /// </summary>
        static byte[] Text(string s) => Encoding.ASCII.GetBytes(s);

        // A package with the usual leftovers of a sequencing, saved by the library and opened again.
        RepackageAppv MakeDirtyPackage()
        {
            // Payload: Widget.exe is plain text, Contoso.Core.dll is the test assembly's own bytes
            // and so a real .NET assembly, plus a cached installer, an ngen log and a file under
            // Local AppData. The second shortcut targets a .cmd file.
            string first = MakePackage("dirty", ShortcutXml(@"[{Common Programs}]\Contoso\Widget.lnk", Widget) +
                                                ShortcutXml(@"[{Common Programs}]\Contoso\Setup.lnk", @"[{ProgramFilesX86}]\Contoso\Setup.cmd"),
                new Dictionary<string, byte[]>
                {
                    { @"Root\VFS\ProgramFilesX86\Contoso\Widget.exe", Text("not a program") },
                    { @"Root\VFS\ProgramFilesX86\Contoso\Contoso.Core.dll", File.ReadAllBytes(typeof(AnalysisTests).Assembly.Location) },
                    { @"Root\VFS\Windows\Installer\{8C2F1B7A-5D44-4E0B-9C3A-1E2D3F4A5B6C}\Widget.msi", Text("cached installer") },
                    { @"Root\VFS\Windows\Microsoft.NET\Framework\v4.0.30319\ngen.log", Text("ngen log") },
                    { @"Root\VFS\Local AppData\Contoso\cache.dat", Text("cache") },
                });
            RepackageAppv pkg = Open(first);
            VRegClass vreg = pkg.virtualregistry;
            // Registry leftovers: a policy value, a txtfile shell verb whose
            // ExplorerCommandHandler names a CLSID, that CLSID's default value, and user Run and
            // RunOnce entries.
            vreg.M_AddOrUpdateItem(vreg.M_AddOrReturnKey(@"REGISTRY\MACHINE\SOFTWARE\Policies\Contoso\Widget", false, false), "DisableUpdates", "1");
            vreg.M_AddOrUpdateItem(vreg.M_AddOrReturnKey(@"REGISTRY\USER\[{AppVCurrentUserSID}]_Classes\txtfile\shell\Widget", false, false), "ExplorerCommandHandler", "{5E2E3F1A-7B6C-4D8E-9F0A-1B2C3D4E5F60}");
            vreg.M_AddOrUpdateItem(vreg.M_AddOrReturnKey(@"REGISTRY\USER\[{AppVCurrentUserSID}]_Classes\CLSID\{5E2E3F1A-7B6C-4D8E-9F0A-1B2C3D4E5F60}", false, false), "@", "Widget command");
            string user = @"REGISTRY\USER\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\";
            vreg.M_AddOrUpdateItem(vreg.M_AddOrReturnKey(user + "Run", false, false), "Widget", "Widget.exe /tray");
            vreg.M_AddOrUpdateItem(vreg.M_AddOrReturnKey(user + "RunOnce", false, false), "WidgetSetup", "Setup.cmd");
            string saved = Path.Combine(_dir, "dirty-saved.appv");
            // Saved and reopened so the registry edits are part of the package that gets analyzed.
            pkg.Pack(saved, 0, false);
            return Open(saved);
        }

        [Fact]
        public void AnalysisReportsEachLeftoverByItsAnalyzer()
        {
            // Each assertion ties one leftover of MakeDirtyPackage to the analyzer expected to
            // report it.
            PackageAnalysis a = Analyze(MakeDirtyPackage());

            Assert.Equal(@"Root\VFS\Windows\Installer\{8C2F1B7A-5D44-4E0B-9C3A-1E2D3F4A5B6C}\Widget.msi",
                Assert.Single(a.AnalyzedInstallerCache.Items).Path);
            Assert.Equal(1, a.AnalyzedInstallerCache.CountUnreferenced);
            Assert.EndsWith(@"v4.0.30319\ngen.log", Assert.Single(a.AnalyzedDotNetLogs.DotNetLogs).ing.PackageName);
            Analyze_DotNetFile dotnet = Assert.Single(a.AnalyzedDotNetFiles.DotNetFiles);
            // The dll is the test assembly, so its root assembly name is SellaLor.Tests.
            Assert.Equal("SellaLor.Tests", dotnet.InternalRootAssemblyName);
            Assert.Equal("v4.0.30319", dotnet.ImageRuntimeVersion);
            Assert.Equal(1, a.AnalyzedDotNetFiles.CountMissingNI);
            AnalyzedPolicy policy = Assert.Single(a.AnalyzedPolicies.analyzedpolicies);
            Assert.Equal(@"REGISTRY\MACHINE\SOFTWARE\Policies\Contoso\Widget\DisableUpdates", policy.vRegItem.FullValueName, ignoreCase: true);
            Assert.Equal(2, a.Analyzed_shortcuts.CountShortcuts);
            Assert.True(a.Analyzed_shortcuts.HasABadShortcut_CmdBat);
            // Only Setup.lnk, whose target is a .cmd file, is flagged; Widget.lnk is counted but
            // not reported.
            Assert.Equal(@"[{Common Programs}]\Contoso\Setup.lnk", Assert.Single(a.Analyzed_shortcuts._ShortcutsIssues_CmdBat));
            Analyzed_ShexInShellClothing shex = Assert.Single(a.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList);
            Assert.Equal("txtfile", shex.fta);
            Assert.Equal("Widget", shex.Name);
            // Run is reported before RunOnce.
            Assert.Equal(new[] { UnsupportedAPITypes.RunTask, UnsupportedAPITypes.RunOnceTask }, a.AnalyzedUnsupportedAPIs.UnsupportedAPis.Select(u => u.UnsupportedAPIType).ToArray());
        }

        [Fact]
        public void CleanPackageGetsNoReport()
        {
            // Only a shortcut to Widget.exe and the file itself: every analyzer is expected to
            // come back empty, with the one shortcut counted.
            PackageAnalysis a = Analyze(Open(MakePackage("clean", ShortcutXml(@"[{Common Programs}]\Contoso\Widget.lnk", Widget),
                new Dictionary<string, byte[]> { { @"Root\VFS\ProgramFilesX86\Contoso\Widget.exe", Text("not a program") } })));

            Assert.Empty(a.AnalyzedInstallerCache.Items);
            Assert.Empty(a.AnalyzedDotNetLogs.DotNetLogs);
            Assert.Empty(a.AnalyzedDotNetFiles.DotNetFiles);
            Assert.Empty(a.AnalyzedPolicies.analyzedpolicies);
            Assert.Equal(1, a.Analyzed_shortcuts.CountShortcuts);
            Assert.False(a.Analyzed_shortcuts.HasABadShortcut_CmdBat || a.Analyzed_shortcuts.HasABadShortcut_Pct || a.Analyzed_shortcuts.HasABadShortcut_Reg ||
                         a.Analyzed_shortcuts.HasABadShortcut_Space || a.Analyzed_shortcuts.HasABadShortcut_SingleSlash);
            Assert.Empty(a.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList);
            Assert.Empty(a.AnalyzedUnsupportedAPIs.UnsupportedAPis);
            Assert.Equal(0, a.Analyzed_FileSystemFlotsam.CountTotalItems);
        }

        // Re-run analysis, here on one thread as on a reused pool thread.
        [Fact]
        public void AnalysisRunsAgainOnTheSameThread()
        {
            // Analyze_DoWork is called directly, with null sender and arguments, so no
            // BackgroundWorker is involved.
            PackageAnalysis a = new PackageAnalysis(Open(MakePackage("rerun", ShortcutXml(@"[{Common Programs}]\Contoso\Widget.lnk", Widget),
                new Dictionary<string, byte[]> { { @"Root\VFS\ProgramFilesX86\Contoso\Widget.exe", Text("not a program") } })), new List<ExclusionList4LV>(), new List<ExclusionList4LV>(), true);
            Exception error = null;
            // Two runs back to back on one thread; an exception from either run is caught and
            // checked after Join.
            Thread thread = new Thread(() => { try { a.Analyze_DoWork(null, null); a.Analyze_DoWork(null, null); } catch (Exception e) { error = e; } });
            thread.Start();
            thread.Join();

            Assert.Null(error);
        }

        // The list the MSIX analysis view shows: every readiness test whose result is Detected.
        [Fact]
        public void MsixReadinessListCarriesTheDetectedTests()
        {
            Analyzed4MSIX msix = Analyze(MakeDirtyPackage()).Analyzed_4MSIX;

            // Each public field of Analyzed4MSIX is read through its CommonData field; the
            // IssueIDs of those marked Detected are collected in the order reflection returns the
            // fields.
            List<string> listed = typeof(Analyzed4MSIX).GetFields()
                .Select(f => (MSIX_AnalCommonData)f.FieldType.GetField("CommonData").GetValue(f.GetValue(msix)))
                .Where(c => c.Detected).Select(c => c.IssueID).ToList();
            // .cmd shortcut target, the user's Run and RunOnce values, the hive's deletion marker, a file under Local AppData
            Assert.Equal(new[] { "SHC_008", "RUN_001", "RUN_002", "DEL_002", "APD_001" }, listed);
            // CountIssues must match the number of detected tests.
            Assert.Equal(listed.Count, msix.CountIssues);
        }
    }
}
