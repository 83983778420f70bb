using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using RepackageAppV;
using Xunit;

namespace SellaLor.Tests
{
    // Opening and saving a package through RepackageAppv.UnPack and Pack, as the programs call them.
    public class PackageRoundTripTests : IDisposable
    {
        private const string WidgetKey = @"REGISTRY\MACHINE\SOFTWARE\Contoso\Widget";

        private const string Manifest =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Package IgnorableNamespaces=""appv"" xmlns=""http://schemas.microsoft.com/appx/2010/manifest"" xmlns:appv=""http://schemas.microsoft.com/appv/2010/manifest"">
  <Identity Name=""Contoso-Widget"" Publisher=""CN=Reserved"" Version=""1.0.0.1"" appv:PackageId=""0b7f6c2e-3d4a-4d58-9a51-3f0e2a6b8c11"" appv:VersionId=""5c1e9d70-8b2f-4e36-a4d9-7f2b0c6e1a22"" />
  <Properties>
    <DisplayName>Contoso Widget</DisplayName>
    <PublisherDisplayName>Reserved</PublisherDisplayName>
    <Description>Reserved</Description>
    <Logo>Reserved.jpeg</Logo>
    <appv:AppVPackageDescription>No description entered</appv:AppVPackageDescription>
  </Properties>
  <Resources>
    <Resource Language=""en-us"" />
  </Resources>
  <Prerequisites>
    <OSMinVersion>6.1</OSMinVersion>
    <OSMaxVersionTested>6.1</OSMaxVersionTested>
    <appv:TargetOSes SequencingStationProcessorArchitecture=""x64"" />
  </Prerequisites>
</Package>";

        private const string Metadata =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Metadata xmlns=""http://schemas.microsoft.com/appv/2010/FilesystemMetadata"">
  <Filesystem Root=""C:\Program Files\Contoso Widget"" Short=""C:\PROGRA~1\CONTOS~1"">
    <Entry Long=""Root"">
      <Entry Long=""Contoso Widget"">
        <Entry Long=""readme.txt"" Short=""readme.txt"" />
        <Entry Long=""widget settings.ini"" Short=""WIDGET~1.INI"" />
      </Entry>
    </Entry>
  </Filesystem>
</Metadata>";

        private const string StreamMap =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<StreamMap xmlns=""http://schemas.microsoft.com/appv/2010/streammap"">
  <FeatureBlock Id=""PrimaryFeatureBlock"" />
  <FeatureBlock Id=""PublishingFeatureBlock"" />
</StreamMap>";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "SellaLor.Tests." + Guid.NewGuid().ToString("N"));

        public PackageRoundTripTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // A small .appv as the sequencer writes it: escaped part names, a hive, the XML parts.
        private string MakePackage(bool withFiles)
        {
            string path = Path.Combine(_dir, withFiles ? "Widget.appv" : "Empty.appv");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                if (withFiles)
                {
                    AddPart(zip, "Root/Contoso%20Widget/readme.txt", Encoding.ASCII.GetBytes("Read me first."));
                    AddPart(zip, "Root/Contoso%20Widget/widget%20settings.ini", Encoding.ASCII.GetBytes("[Widget]\r\nSize=3\r\n"));
                    AddPart(zip, "Registry.dat", ReadResource("Registry.dat"));
                    AddPart(zip, "FilesystemMetadata.xml", Encoding.UTF8.GetBytes(Metadata));
                    AddPart(zip, "StreamMap.xml", Encoding.UTF8.GetBytes(StreamMap));
                    AddPart(zip, "AppxManifest.xml", Encoding.UTF8.GetBytes(Manifest));
                    AddPart(zip, "AppxBlockMap.xml", Encoding.UTF8.GetBytes("<BlockMap xmlns=\"http://schemas.microsoft.com/appx/2010/blockmap\" />"));
                    AddPart(zip, "[Content_Types].xml", Encoding.UTF8.GetBytes("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\" />"));
                }
            }
            return path;
        }

        private static void AddPart(ZipArchive zip, string name, byte[] data)
        {
            using (Stream s = zip.CreateEntry(name).Open())
                s.Write(data, 0, data.Length);
        }

        private static byte[] ReadResource(string name)
        {
            using (Stream s = typeof(PackageRoundTripTests).Assembly.GetManifestResourceStream(name))
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        private static RepackageAppv Open(string path)
        {
            RepackageAppv package = new RepackageAppv(0);
            package.UnPack(path);
            return package;
        }

        private static void Remove(RepackageAppv package)
        {
            if (package.ingredients != null)
                Directory.Delete(package.ingredients.BaseLocalTempFolder, true);
        }

        [Fact]
        public void UnPack_ReadsFilesManifestMetadataAndRegistry()
        {
            RepackageAppv package = Open(MakePackage(true));
            try
            {
                Assert.True(package.bIsUnpacked);
                Ingredient readme = package.ingredients.FindIngredientByPackageName(@"Root\Contoso Widget\readme.txt");
                Assert.Equal("Read me first.", File.ReadAllText(readme.SourceName));
                Assert.Equal("WIDGET~1.INI", package.ingredients.FindIngredientByPackageName(@"Root\Contoso Widget\widget settings.ini").ShortName);
                Assert.Equal(2, package.ingredients.NonBlockMapIngredientList.Count);

                Assert.Equal("Contoso-Widget", package.appxmanifest.MemoryManifest.Identity.Name);
                Assert.Equal("Contoso Widget", package.appxmanifest.MemoryManifest.Properties.DisplayName);
                Assert.Equal(@"C:\Program Files\Contoso Widget", package.filesystemmetadata.Contents.FileSystem_List[0].Root);

                Assert.Equal("1.0", package.virtualregistry.FindItem(WidgetKey, "Version").GetSzValue);
                Assert.True(package.virtualregistry.FindKey(WidgetKey).IsOverride);
                Assert.True(package.virtualregistry.FindItem(WidgetKey, "Stale").IsDelete);
                Assert.Equal(new byte[] { 5, 0, 0, 0 }, package.virtualregistry.FindItem(WidgetKey, "Count").Data);
                Assert.NotNull(package.virtualregistry.FindKey(@"REGISTRY\USER\[{AppVCurrentUserSID}]\Software\Contoso"));
            }
            finally
            {
                Remove(package);
            }
        }

        [Fact]
        public void Pack_KeepsRegistryEditsAndAddedFileForTheNextUnPack()
        {
            RepackageAppv package = Open(MakePackage(true));
            VRegClass registry = package.virtualregistry;
            VRegKey settings = registry.M_AddOrReturnKey(WidgetKey + @"\Settings", false, false);
            registry.M_AddOrUpdateItem(settings, "Color", "Blue");
            registry.M_DeleteItem(registry.FindItem(WidgetKey, "Version"));

            string source = Path.Combine(_dir, "notes.txt");
            File.WriteAllText(source, "Added later.");
            package.AddAFileToPackage2(source, @"Root\Contoso Widget", "added notes.txt");

            string saved = Path.Combine(_dir, "Saved.appv");
            package.Pack(saved, 0, false);
            Remove(package);

            RepackageAppv reopened = Open(saved);
            try
            {
                Assert.True(reopened.bIsUnpacked);
                Assert.Equal("Blue", reopened.virtualregistry.FindItem(WidgetKey + @"\Settings", "Color").GetSzValue);
                Assert.Null(reopened.virtualregistry.FindItem(WidgetKey, "Version"));
                Assert.NotNull(reopened.virtualregistry.FindItem(WidgetKey, "InstallDir"));

                Ingredient added = reopened.ingredients.FindIngredientByPackageName(@"Root\Contoso Widget\added notes.txt");
                Assert.Equal("Added later.", File.ReadAllText(added.SourceName));
                Assert.Equal("ADDEDN~1.TXT", added.ShortName);
            }
            finally
            {
                Remove(reopened);
            }
        }

        [Fact]
        public void Pack_WritesBlockMapWithTheHashOfEachBlock()
        {
            RepackageAppv package = Open(MakePackage(true));
            string saved = Path.Combine(_dir, "Saved.appv");
            package.Pack(saved, 1, false);
            Remove(package);

            using (ZipArchive zip = ZipFile.OpenRead(saved))
            {
                XNamespace ns = "http://schemas.microsoft.com/appx/2010/blockmap";
                XDocument map;
                using (Stream s = zip.GetEntry("AppxBlockMap.xml").Open())
                    map = XDocument.Load(s);
                var files = map.Root.Elements(ns + "File").ToList();

                Assert.NotNull(zip.GetEntry("[Content_Types].xml"));
                Assert.Equal(zip.Entries.Count - 2, files.Count);
                foreach (XElement file in files)
                {
                    ZipArchiveEntry entry = zip.Entries.Single(e => Uri.UnescapeDataString(e.FullName).Replace('/', '\\') == (string)file.Attribute("Name"));
                    byte[] data;
                    using (Stream s = entry.Open())
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        data = m.ToArray();
                    }
                    string[] expected = Enumerable.Range(0, (data.Length + 65535) / 65536)
                        .Select(b => Convert.ToBase64String(SHA256.Create().ComputeHash(data, b * 65536, Math.Min(65536, data.Length - b * 65536))))
                        .ToArray();
                    Assert.Equal(expected, file.Elements(ns + "Block").Select(b => (string)b.Attribute("Hash")).ToArray());
                }
            }
        }

        [Fact]
        public void UnPack_OfAPackageWithNoFilesStopsAtTheOpeningError()
        {
            RepackageAppv package = Open(MakePackage(false));
            try
            {
                Assert.False(package.bIsUnpacked);
                Assert.Empty(package.ingredients.IngredientList);
                Assert.Null(package.appxmanifest.MemoryManifest);
            }
            finally
            {
                Remove(package);
            }
        }
    }
}
