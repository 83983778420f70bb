/*
 * Tests how IAPP.Populate builds its item model and how other code uses that model. Each test
 * writes the manifest into its own temp directory, reads it with AppxManifest and makes
 * Ingredients from small zero-filled files. The tests then populate the model with a virtual
 * registry. The first test checks the links between application ids, shortcuts, file type
 * associations, executables and foreground apps. The second adds services through the registry and
 * checks that PackageAnalysis reports one as bad. The third runs the AutoFix removals twice, to
 * check that they disable the manifest items and then find nothing more to do.
 */
using System;
using System.IO;
using System.Linq;
using AppVManifestClasses;
using RepackageAppV;
using RepackageAppV.IAPP;
using Xunit;

namespace SellaLor.Tests
{
    // IAPP.Populate builds the item model from the manifest, the package's files and its registry.
    public class IappModelTests : IDisposable
    {
        /// <summary>
        /// The path lies under ProgramFilesX86, matching the ingredient
        /// Root\VFS\ProgramFilesX86\Tiny\tiny.exe, which the first test expects to be linked to
        /// this id.
        /// </summary>
        const string App = @"[{ProgramFilesX86}]\Tiny\tiny.exe";

        /// <summary>
        /// Has two shortcuts: one to the application, with an ApplicationId, and one to notepad
        /// outside the package, with none. It also has one file type association whose open command
        /// runs the application, and one service.
        /// </summary>
        const string Manifest =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Package xmlns=""http://schemas.microsoft.com/appx/2010/manifest"" xmlns:appv=""http://schemas.microsoft.com/appv/2010/manifest"">
  <Applications>
    <Application Id=""" + App + @""" appv:Origin=""Application"">
      <appv:Target>" + App + @"</appv:Target>
    </Application>
  </Applications>
  <appv:Extensions>
    <appv:Extension Category=""AppV.Shortcut"">
      <appv:Shortcut>
        <appv:File>[{Common Programs}]\Tiny.lnk</appv:File>
        <appv:Target>" + App + @"</appv:Target>
        <appv:ApplicationId>" + App + @"</appv:ApplicationId>
      </appv:Shortcut>
    </appv:Extension>
    <appv:Extension Category=""AppV.Shortcut"">
      <appv:Shortcut>
        <appv:File>[{Common Programs}]\Notes.lnk</appv:File>
        <appv:Target>[{Windows}]\notepad.exe</appv:Target>
      </appv:Shortcut>
    </appv:Extension>
    <appv:Extension Category=""AppV.FileTypeAssociation"">
      <appv:FileTypeAssociation>
        <appv:FileExtension>
          <appv:Name>.tny</appv:Name>
          <appv:ProgId>Tiny.Doc</appv:ProgId>
        </appv:FileExtension>
        <appv:ProgId>
          <appv:Name>Tiny.Doc</appv:Name>
          <appv:ShellCommands>
            <appv:DefaultCommand>open</appv:DefaultCommand>
            <appv:ShellCommand>
              <appv:ApplicationId>" + App + @"</appv:ApplicationId>
              <appv:Name>open</appv:Name>
              <appv:CommandLine>""" + App + @""" ""%1""</appv:CommandLine>
            </appv:ShellCommand>
          </appv:ShellCommands>
        </appv:ProgId>
      </appv:FileTypeAssociation>
    </appv:Extension>
    <appv:Extension Category=""AppV.Service"">
      <appv:Service Name=""TinySvc"" DisplayName=""Tiny Service"" StartType=""Manual"" ImagePath=""" + App + @" /service"" />
    </appv:Extension>
  </appv:Extensions>
</Package>";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own directory; Dispose
        /// deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "IappModelTests_" + Guid.NewGuid().ToString("N"));

        public IappModelTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        AppxManifest ReadManifest()
        {
            string file = dir + "\\AppxManifest.xml";   // the library names files with \ (MONO_IOMAP off Windows)
            File.WriteAllText(file, Manifest);
            AppxManifest manifest = new AppxManifest();
            Assert.True(manifest.ReadInManifest(file));
            return manifest;
        }

        /// <summary>
        /// Each package name gets a source file named after its last segment and filled with as
        /// many zero bytes as the name has characters. For example,
        /// Root\VFS\ProgramFilesX86\Tiny\tiny.exe gives 38 bytes, which the first test reads back
        /// as UncompressedFileSize. Called with no names, it returns an empty Ingredients.
        /// </summary>
        Ingredients MakeIngredients(params string[] packageNames)
        {
            Ingredients ingredients = new Ingredients(dir);
            foreach (string name in packageNames)
            {
                string source = Path.Combine(dir, Path.GetFileName(name));
                File.WriteAllBytes(source, new byte[name.Length]);
                ingredients.AddToList(new Ingredient(source, name));
            }
            return ingredients;
        }

        [Fact]
        public void Populate_ModelsShortcutsFtasAndServicesWithTheirApplications()
        {
            AppxManifest manifest = ReadManifest();
            Ingredients ingredients = MakeIngredients(@"Root\VFS\ProgramFilesX86\Tiny\tiny.exe", @"Root\VFS\ProgramFilesX86\Tiny\setup.exe", @"Root\VFS\ProgramFilesX86\Tiny\tiny.dll");

            IAPP iapp = new IAPP();
            iapp.Populate(ingredients, manifest, new VRegClass(), null, 0, 1);

            // The manifest has one Application, so there must be exactly one application id.
            IAPP_AppId appId = Assert.Single(iapp.AppIds.Items);
            Assert.Equal(App, appId.CTAppId.Id);

            // Both shortcuts are modelled, including the one whose target lies outside the
            // package.
            Assert.Equal(2, iapp.Shortcuts.Items.Count);
            IAPP_Shortcut tinyLnk = iapp.Shortcuts.Items.Single(s => s.File.EndsWith("Tiny.lnk"));
            Assert.Same(appId, Assert.Single(tinyLnk.References2AppIds));
            Assert.Same(tinyLnk, Assert.Single(appId.References2Shortcuts));
            // Notes.lnk has no ApplicationId and targets a file outside the package, so it links
            // to no application id.
            Assert.Empty(iapp.Shortcuts.Items.Single(s => s.File.EndsWith("Notes.lnk")).References2AppIds);

            IAPP_FTA fta = Assert.Single(iapp.FTAs.Items);
            Assert.Equal(".tny", fta.CtItem.FileExtension.Name);
            // The file type association and the application id must each point to the other.
            Assert.Same(appId, Assert.Single(fta.References2AppIds));
            Assert.Same(fta, Assert.Single(appId.References2FTAs));

            VService service = Assert.Single(iapp.VServices.Items);
            Assert.Equal("TinySvc", service.Name);
            Assert.Equal("Tiny Service", service.DisplayName);
            // OriginalImagePath keeps the manifest's image path, arguments included.
            Assert.Equal(App + " /service", service.OriginalImagePath);

            // the executables of the package, and the applications the shortcuts and the FTA start
            IAPP_ExecutableFile tinyExe = iapp.ExecutableFiles.Items.Single(e => e.DisplayName == "tiny.exe");
            Assert.Same(appId, Assert.Single(tinyExe.References2AppIds));
            Assert.Same(tinyLnk, Assert.Single(tinyExe.References2Shortcuts));
            // No shortcut, association or application points at setup.exe, so it is not
            // referenced.
            Assert.False(iapp.ExecutableFiles.Items.Single(e => e.DisplayName == "setup.exe").IsReferenced);

            // Foreground apps fall into three lists: referenced and inside the package, referenced
            // but outside it, and unreferenced. tiny.dll appears in none of them.
            ForegroundApp internalApp = Assert.Single(iapp.ForegroundApps.ReferencedInternals.Items);
            Assert.Equal(App, internalApp.FullName);
            Assert.Equal(@"Root\VFS\ProgramFilesX86\Tiny\tiny.exe".Length, internalApp.UncompressedFileSize);
            Assert.Same(tinyLnk, Assert.Single(internalApp.References2Shortcuts));
            ForegroundApp externalApp = Assert.Single(iapp.ForegroundApps.ReferencedExternals.Items);
            Assert.Equal(@"[{Windows}]\notepad.exe", externalApp.FullName);
            // notepad.exe has no ingredient, so its size is -1 rather than a file length.
            Assert.Equal(-1, externalApp.UncompressedFileSize);
            Assert.Equal("setup.exe", Assert.Single(iapp.ForegroundApps.UnReferenceds.Items).DisplayName);
        }
        [Fact]
        public void ServiceOnlyInTheVirtualRegistry_IsModelledUnvalidated_AndAnalysisListsItAsBad()
        {
            VRegClass vreg = new VRegClass();
            // The top key is set first, and the service keys are then added under it.
            vreg.TopKey = new VRegKey("REGISTRY", 0, null);
            VRegKey legacy = vreg.AddOrReturnKey(@"REGISTRY\MACHINE\System\CurrentControlSet\Services\LegacySvc", false, false);
            legacy.AddOrUpdateSubItem("ImagePath", @"[{ProgramFilesX86}]\Tiny\legacy.exe");
            legacy.AddOrUpdateSubItem("DisplayName", "Legacy Service");
            VRegKey driver = vreg.AddOrReturnKey(@"REGISTRY\MACHINE\System\CurrentControlSet\Services\TinyDrv", false, false);
            // This driver's ImagePath is a relative system path; the assertion below expects only
            // TinySvc and LegacySvc, so this key must not become a service.
            driver.AddOrUpdateSubItem("ImagePath", @"System32\drivers\tiny.sys");
            driver.AddOrUpdateSubItem("DisplayName", "Tiny Driver");

            RepackageAppv package = new RepackageAppv(0);
            package.iapp = new IAPP();
            package.iapp.Populate(MakeIngredients(), ReadManifest(), vreg, null, 0, 1);

            // The manifest's service comes first and the service found only in the registry is
            // appended after it.
            Assert.Equal(new[] { "TinySvc", "LegacySvc" }, package.iapp.VServices.Items.Select(v => v.Name));
            VService fromRegistry = package.iapp.VServices.Items[1];
            Assert.Equal("Legacy Service", fromRegistry.DisplayName);
            // A service found only in the registry has no OriginalImagePath and cannot be edited
            // in the UI.
            Assert.Null(fromRegistry.OriginalImagePath);
            Assert.False(fromRegistry.CtItem.UIEditing_IsEnabled);

            PackageAnalysis analysis = new PackageAnalysis(package, null, null, false);
            analysis.Analyze_Services(null, 0, 0);
            // Exactly one service is reported as bad, and it is the same object the model holds.
            Assert.Same(fromRegistry, Assert.Single(analysis.BadServices));
        }

        [Fact]
        public void RemoveShortcutsAndFtas_DisableTheManifestItemsThroughTheModel_Once()
        {
            AppxManifest manifest = ReadManifest();
            RepackageAppv package = new RepackageAppv(0);
            package.iapp = new IAPP();
            package.iapp.Populate(MakeIngredients(), manifest, new VRegClass(), null, 0, 1);

            // Returns the number of items disabled: both shortcuts, then the one file type
            // association.
            Assert.Equal(2, package.AutoFix_RemoveShortcuts());
            Assert.Equal(1, package.AutoFix_RemoveFTAs(false));
            // The flags are read from manifest.MemoryManifest, so the model's removals must change
            // those same manifest objects.
            Assert.All(manifest.MemoryManifest.Extensions.ExtensionList.Where(e => e.Item is CT_Shortcut), e => Assert.False(((CT_Shortcut)e.Item).UIEditing_IsEnabled));
            Assert.False(((CT_FileTypeAssociation)manifest.MemoryManifest.Extensions.ExtensionList.Single(e => e.Item is CT_FileTypeAssociation).Item).UIEditing_IsEnabled);

            // A second run finds every item already disabled and counts none.
            Assert.Equal(0, package.AutoFix_RemoveShortcuts());
            Assert.Equal(0, package.AutoFix_RemoveFTAs(false));
        }
    }
}
