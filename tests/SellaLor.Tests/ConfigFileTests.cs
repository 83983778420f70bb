/*
 * Checks that the two config files written beside a saved package mirror the package's manifest.
 * WriteConfigFiles makes a package with PackageRoundTripTests, unpacks it, packs it under a new
 * name and calls WriteDummyConfigFiles. It then loads the deployment file and the user file, whose
 * names are built from the saved path. One test uses a manifest with every extension category and
 * checks that each section reaches both files. The other uses a manifest with no extensions and
 * checks that each section holds only a sample comment. The opened package is kept in a field so
 * that Dispose can delete its unpacked folder before the maker deletes its directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RepackageAppV;
using Xunit;

namespace SellaLor.Tests
{
    // WriteDummyConfigFiles writes <package>_DeploymentConfig.xml and <package>_UserConfig.xml beside a saved package.
    public class ConfigFileTests : IDisposable
    {
        /// <summary>
        /// The same application id is used as the Id, the targets, the shortcut's ApplicationId,
        /// the icon path, the service image path and the termination path, so each of these can be
        /// compared with this one constant.
        /// </summary>
        const string App = @"[{AppVPackageRoot}]\tiny.exe";

        /// <summary>
        /// Holds one extension of each category the first test reads, plus COM configuration, one
        /// user script and one termination entry; the Service element has no Enabled attribute.
        /// </summary>
        internal const string Manifest =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Package xmlns=""http://schemas.microsoft.com/appx/2010/manifest"" xmlns:appv=""http://schemas.microsoft.com/appv/2010/manifest"">
  <Identity Name=""Reserved"" Publisher=""CN=Reserved"" Version=""0.0.0.1"" appv:PackageId=""11111111-2222-3333-4444-555555555555"" appv:VersionId=""66666666-7777-8888-9999-000000000000"" />
  <Properties>
    <DisplayName>Tiny</DisplayName>
  </Properties>
  <Applications>
    <Application Id=""" + App + @""" appv:Origin=""Application"">
      <appv:Target>" + App + @"</appv:Target>
      <appv:VisualElements><appv:Name>Tiny App</appv:Name></appv:VisualElements>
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
    <appv:Extension Category=""AppV.FileTypeAssociation"">
      <appv:FileTypeAssociation>
        <appv:FileExtension>
          <appv:Name>.tny</appv:Name>
          <appv:ProgId>Tiny.Doc</appv:ProgId>
        </appv:FileExtension>
        <appv:ProgId>
          <appv:Name>Tiny.Doc</appv:Name>
        </appv:ProgId>
      </appv:FileTypeAssociation>
    </appv:Extension>
    <appv:Extension Category=""AppV.URLProtocol"">
      <appv:URLProtocol>
        <appv:Name>tiny</appv:Name>
        <appv:ApplicationURLProtocol>
          <appv:DefaultIcon>" + App + @",0</appv:DefaultIcon>
        </appv:ApplicationURLProtocol>
      </appv:URLProtocol>
    </appv:Extension>
    <appv:Extension Category=""AppV.COM"">
      <appv:COM>
        <appv:x64>
          <appv:Class>
            <appv:ClassId>{12345678-1234-1234-1234-123456789ABC}</appv:ClassId>
            <appv:InprocServer><appv:Library>[{AppVPackageRoot}]\tiny.dll</appv:Library></appv:InprocServer>
          </appv:Class>
        </appv:x64>
      </appv:COM>
    </appv:Extension>
    <appv:Extension Category=""AppV.EnvironmentVariables"">
      <appv:EnvironmentVariables>
        <appv:Include><appv:Variable Name=""TINYHOME"" Value=""[{AppVPackageRoot}]"" /></appv:Include>
      </appv:EnvironmentVariables>
    </appv:Extension>
    <appv:Extension Category=""AppV.Service"">
      <appv:Service Name=""TinySvc"" DisplayName=""Tiny Service"" StartType=""Manual"" ImagePath=""" + App + @" /service"" />
    </appv:Extension>
    <appv:Extension Category=""AppV.SoftwareClient"">
      <appv:SoftwareClients>
        <appv:MediaPlayer><appv:Name>TinyPlayer</appv:Name></appv:MediaPlayer>
        <appv:InstantMessaging><appv:Name>TinyChat</appv:Name></appv:InstantMessaging>
        <appv:JavaVirtualMachine><appv:Name>TinyJava</appv:Name></appv:JavaVirtualMachine>
      </appv:SoftwareClients>
    </appv:Extension>
  </appv:Extensions>
  <appv:ExtensionsConfiguration>
    <appv:COM Mode=""Integrated""><appv:IntegratedCOMAttributes OutOfProcessEnabled=""true"" InProcessEnabled=""false"" /></appv:COM>
  </appv:ExtensionsConfiguration>
  <appv:UserScripts>
    <appv:StartProcess RunInVirtualEnvironment=""true""><appv:Path>tiny.exe</appv:Path><appv:Arguments>/setup</appv:Arguments><appv:Wait RollbackOnError=""true"" /></appv:StartProcess>
  </appv:UserScripts>
  <appv:TerminateChildProcesses>
    <appv:Application Path=""" + App + @""" />
  </appv:TerminateChildProcesses>
</Package>";

        /// <summary>
        /// Has one application, an empty Extensions element and COM mode Isolated, so every
        /// subsystem section in both files has no package data to show.
        /// </summary>
        const string LeanManifest =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Package xmlns=""http://schemas.microsoft.com/appx/2010/manifest"" xmlns:appv=""http://schemas.microsoft.com/appv/2010/manifest"">
  <Identity Name=""Reserved"" Publisher=""CN=Reserved"" Version=""0.0.0.1"" appv:PackageId=""11111111-2222-3333-4444-555555555555"" appv:VersionId=""66666666-7777-8888-9999-000000000000"" />
  <Properties>
    <DisplayName>Lean</DisplayName>
  </Properties>
  <Applications>
    <Application Id=""" + App + @""" appv:Origin=""Application"">
      <appv:Target>" + App + @"</appv:Target>
    </Application>
  </Applications>
  <appv:Extensions />
  <appv:ExtensionsConfiguration>
    <appv:COM Mode=""Isolated"" />
  </appv:ExtensionsConfiguration>
</Package>";

        /// <summary>
        /// The namespaces come from the library itself; the Assert.All checks require every element
        /// of the deployment file to use D and every element of the user file to use U.
        /// </summary>
        static readonly XNamespace D = RepackageAppv.deploymentxmlns, U = RepackageAppv.userxmlns;

        /// <summary>
        /// Supplies MakePackage and owns the temp directory that holds the made package, the saved
        /// package and both config files.
        /// </summary>
        readonly PackageRoundTripTests maker = new PackageRoundTripTests();
        /// <summary>
        /// Set by WriteConfigFiles and read by Dispose to find the unpacked folder.
        /// </summary>
        RepackageAppv package;

        public void Dispose()
        {
            // The package's unpacked folder is deleted first; the maker then deletes its whole
            // directory, including the saved package and the config files.
            PackageRoundTripTests.Remove(package);
            maker.Dispose();
        }

        // a made package, opened and saved as the programs do it, then its config files written beside the saved package
        (XElement deployment, XElement user) WriteConfigFiles(string manifest)
        {
            // Passing true gives a zip with all the parts, so the unpack can succeed; the manifest
            // argument replaces the maker's default one.
            string made = maker.MakePackage(true, manifest);
            package = PackageRoundTripTests.Open(made);
            // A failed unpack would leave appxmanifest.MemoryManifest empty, so the test stops
            // here instead of failing later inside WriteDummyConfigFiles.
            Assert.True(package.bIsUnpacked);
            // For example, ...\Widget.appv becomes ...\Widget_2.appv. Both config file names are
            // then built from this path, giving Widget_2_DeploymentConfig.xml and
            // Widget_2_UserConfig.xml.
            string saved = made.Replace(".appv", "_2.appv");
            package.Pack(saved, 0, false);
            package.WriteDummyConfigFiles(package.appxmanifest.MemoryManifest, saved, null, 0, 100);
            return (XDocument.Load(saved.Replace(".appv", "_DeploymentConfig.xml")).Root, XDocument.Load(saved.Replace(".appv", "_UserConfig.xml")).Root);
        }

        // each element's path and text, so that the user file's subsystems can be set against the deployment file's
        static string Outline(XElement e) => string.Join("\n", e.DescendantsAndSelf().Select(x => new string(' ', x.AncestorsAndSelf().TakeWhile(a => a != e).Count()) + x.Name.LocalName + string.Concat(x.Attributes().Select(a => " " + a.Name.LocalName + "=" + a.Value)) + (x.HasElements ? "" : " " + x.Value)));

        /// <summary>
        /// Joins only the direct child comments of e; a sample comment nested deeper inside e is
        /// not found.
        /// </summary>
        static string Comment(XElement e) => string.Concat(e.Nodes().OfType<XComment>().Select(c => c.Value));

        [Fact]
        public void ConfigFiles_CarryEachSectionOfThePackage_InTheConfigNamespaces()
        {
            var (deployment, user) = WriteConfigFiles(Manifest);

            Assert.Equal(D + "DeploymentConfiguration", deployment.Name);
            // PackageId and DisplayName are copied from the manifest's Identity and Properties
            // onto the root element.
            Assert.Equal("11111111-2222-3333-4444-555555555555", (string)deployment.Attribute("PackageId"));
            Assert.Equal("Tiny", (string)deployment.Attribute("DisplayName"));
            Assert.All(deployment.DescendantsAndSelf(), e => Assert.Equal(D, e.Name.Namespace));
            // These are the per-user subsystems; the later checks read each section from this
            // element.
            XElement subsystems = deployment.Element(D + "UserConfiguration").Element(D + "Subsystems");

            Assert.Equal(@"[{Common Programs}]\Tiny.lnk", (string)subsystems.Element(D + "Shortcuts").Descendants(D + "File").Single());
            XElement fta = subsystems.Element(D + "FileTypeAssociations").Descendants(D + "FileTypeAssociation").Single();
            Assert.Equal(".tny", (string)fta.Element(D + "FileExtension").Element(D + "Name"));
            Assert.Equal("Tiny.Doc", (string)fta.Element(D + "ProgId").Element(D + "Name"));
            Assert.Equal("tiny", (string)subsystems.Element(D + "URLProtocols").Descendants(D + "URLProtocol").Single().Element(D + "Name"));
            XElement com = subsystems.Element(D + "COM");
            // The mode and the InProcessEnabled flag come from ExtensionsConfiguration, while the
            // class id comes from the COM extension, so both sources end up in one COM section.
            Assert.Equal("Integrated", (string)com.Attribute("Mode"));
            Assert.Equal("false", (string)com.Element(D + "IntegratedCOMAttributes").Attribute("InProcessEnabled"));
            Assert.Equal("{12345678-1234-1234-1234-123456789ABC}", (string)com.Descendants(D + "x64").Single().Element(D + "Class").Element(D + "ClassId"));
            XElement variable = subsystems.Element(D + "EnvironmentVariables").Element(D + "Include").Element(D + "Variable");
            Assert.Equal("TINYHOME", (string)variable.Attribute("Name"));
            Assert.Equal("[{AppVPackageRoot}]", (string)variable.Attribute("Value"));
            // The manifest's Service element gives no Enabled value, yet the Services section must
            // carry Enabled="true".
            Assert.Equal("true", (string)subsystems.Element(D + "Services").Attribute("Enabled"));
            // Inside the SoftwareClients section is a nested element with the same local name, and
            // that nested element holds the clients.
            XElement clients = subsystems.Element(D + "SoftwareClients").Descendants(D + "SoftwareClients").Single();
            Assert.Equal("TinyPlayer", (string)clients.Element(D + "MediaPlayer").Element(D + "Name"));
            Assert.Equal("TinyChat", (string)clients.Element(D + "InstantMessaging").Element(D + "Name"));
            Assert.Equal("TinyJava", (string)clients.Element(D + "JavaVirtualMachine").Element(D + "Name"));
            Assert.Equal(App, (string)deployment.Element(D + "UserConfiguration").Element(D + "Applications").Element(D + "Application").Attribute("Id"));
            // The termination entry moves to MachineConfiguration, which only the deployment file
            // has.
            Assert.Equal(App, (string)deployment.Element(D + "MachineConfiguration").Element(D + "TerminateChildProcesses").Element(D + "Application").Attribute("Path"));
            // the package's scripts are not carried over: both files offer the sample only
            Assert.Contains("<UserScripts>", Comment(deployment.Element(D + "UserConfiguration")));

            Assert.Equal(U + "UserConfiguration", user.Name);
            Assert.Equal("Tiny", (string)user.Attribute("DisplayName"));
            Assert.All(user.DescendantsAndSelf(), e => Assert.Equal(U, e.Name.Namespace));
            // The user file's Subsystems must match the deployment file's user Subsystems element
            // for element, by local name, attributes and text.
            Assert.Equal(Outline(subsystems), Outline(user.Element(U + "Subsystems")));
            Assert.Equal(Outline(deployment.Element(D + "UserConfiguration").Element(D + "Applications")), Outline(user.Element(U + "Applications")));
        }

        [Fact]
        public void ConfigFiles_OfferSamplesForTheSectionsThePackageLacks()
        {
            var (deployment, user) = WriteConfigFiles(LeanManifest);

            // The same checks run on the deployment file's user subsystems and on the user file's
            // subsystems.
            foreach (XElement subsystems in new[] { deployment.Element(D + "UserConfiguration").Element(D + "Subsystems"), user.Element(U + "Subsystems") })
            {
                // The namespace is taken from the element itself, so the same lookups work in
                // either file.
                XNamespace ns = subsystems.Name.Namespace;
                // Each pair gives a section name and a text that must appear in that section's
                // direct comments; the texts are matched exactly as the library writes them.
                foreach (var (section, sample) in new[] { ("Shortcuts", "Sample Shortcut"), ("FileTypeAssociations", "Sample FileTypeAssociation"), ("URLProtocols", "Sample URLProtocol"),
                    ("SoftwareClients", "Sample SoftwareClient"), ("AppPaths", "Sample AppPaths Registration"), ("EnvironmentVariables", "Sample URLEnvironmentVariables"), ("Registry", "Sample Registry(User)") })
                {
                    XElement e = subsystems.Element(ns + section);
                    // The section must have no elements at all, only its comment.
                    Assert.Empty(e.Elements());
                    Assert.Contains(sample, Comment(e));
                }
                // Isolated is copied from ExtensionsConfiguration, and with no COM classes there
                // is no Extensions element.
                Assert.Equal("Isolated", (string)subsystems.Element(ns + "COM").Attribute("Mode"));
                Assert.Empty(subsystems.Element(ns + "COM").Elements(ns + "Extensions"));
            }
            // The machine-level sections exist only in the deployment file, so they are checked
            // once, outside the loop.
            XElement machine = deployment.Element(D + "MachineConfiguration");
            Assert.Contains("Sample ApplicationCapabilities Registration", Comment(machine.Element(D + "Subsystems").Element(D + "ApplicationCapabilities")));
            Assert.Contains("Sample Registry(Machine)", Comment(machine.Element(D + "Subsystems").Element(D + "Registry")));
            // the model offers the application for termination, unchecked, so the section shows the sample only
            Assert.Empty(machine.Element(D + "TerminateChildProcesses").Elements());
            // The termination sample names an application that is not the package's own.
            Assert.Contains("ContosoApp.EXE", Comment(machine.Element(D + "TerminateChildProcesses")));
            // The machine scripts sample is a direct comment of MachineConfiguration, not of one
            // of its sections.
            Assert.Contains("<MachineScripts>", Comment(machine));
        }
    }
}
