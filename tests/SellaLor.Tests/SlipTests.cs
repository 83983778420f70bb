using System;
using System.IO;
using System.Linq;
using AppVManifestClasses;
using RepackageAppV;
using Xunit;

namespace SellaLor.Tests
{
    // Edit job: the fixes and editor calls that gave a wrong result before their mend.
    public class SlipTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "SlipTests_" + Guid.NewGuid().ToString("N"));

        public SlipTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void DeletionFta_RemovesTheFtaOfThatExtension_AndKeepsTheOthers()
        {
            string file = dir + "\\AppxManifest.xml";
            File.WriteAllText(file, ConfigFileTests.Manifest);
            RepackageAppv package = new RepackageAppv(0);
            package.appxmanifest = new AppxManifest();
            Assert.True(package.appxmanifest.ReadInManifest(file));
            int count = package.appxmanifest.MemoryManifest.Extensions.ExtensionList.Count;

            package.AutoFix_DeletionFTA(".tny");

            Assert.DoesNotContain(package.appxmanifest.MemoryManifest.Extensions.ExtensionList, e => e.Item is CT_FileTypeAssociation);
            Assert.Equal(count - 1, package.appxmanifest.MemoryManifest.Extensions.ExtensionList.Count);
        }
    }
}
