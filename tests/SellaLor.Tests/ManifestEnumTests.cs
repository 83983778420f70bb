/*
 * Tests round trips of manifest classes: each test parses a small XML fragment with a class's
 * ReadXml, checks the resulting properties, then serializes the object with WriteXml and searches
 * the output text for an expected piece. Reading goes through Reader, which wraps a string, and
 * writing goes through Write, which supplies a root element that declares the appv prefix. The
 * tests share no state, since each one builds its own objects.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using AppVManifestClasses;
using Xunit;

namespace SellaLor.Tests
{
    // Manifest values are read and written by the enum member names, and elements back as the manifest has them.
    public class ManifestEnumTests
    {
        /// <summary>
        /// The fragments have no namespace declarations, so reading works on the plain element and
        /// attribute names.
        /// </summary>
        private static XmlReader Reader(string xml)
        {
            return XmlReader.Create(new StringReader(xml));
        }

        /// <summary>
        /// The callback's output is nested inside an appv Package root, so elements written in that
        /// namespace carry the "appv:" prefix the assertions look for. Omitting the declaration
        /// keeps the returned text starting at the root, and disposing the writer at the end of the
        /// using block flushes it into the StringBuilder before ToString runs.
        /// </summary>
        private static string Write(System.Action<XmlWriter> write)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter xW = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                xW.WriteStartElement("appv", "Package", "http://schemas.microsoft.com/appv/2010/manifest");
                write(xW);
                xW.WriteEndElement();
            }
            return sb.ToString();
        }

        [Fact]
        public void ComModeIsReadAndWrittenByName()
        {
            CT_ExtConf_COM com = new CT_ExtConf_COM();

            Assert.True(com.ReadXml(Reader("<COM Mode=\"Isolated\"/>")));
            Assert.True(com.ModeSpecified);
            Assert.Equal(ST_ComIntegrationState.Isolated, com.Mode);
            // Contains rather than Equal, because the output also holds the wrapping Package
            // element and its namespace declaration.
            Assert.Contains("<appv:COM Mode=\"Isolated\" />", Write(xW => com.WriteXml(xW)));
        }

        [Fact]
        public void ExtensionCategoryIsReadAndWrittenBackAsAppVDotName()
        {
            Extensions exts = new Extensions();

            // In the C# literal "\\a" is a single backslash, so the attribute text has one
            // backslash and must come back unchanged.
            exts.ReadXml(Reader("<Extensions><Extension Category=\"AppV.Fonts\"><Fonts><Font Path=\"[{Fonts}]\\a.ttf\" /></Fonts></Extension></Extensions>"));

            CT_Extension ext = Assert.Single(exts.ExtensionList);
            Assert.Equal(ST_ExtensionCategory.AppVFonts, ext.Category);
            string written = Write(xW => ext.WriteXml(xW));
            Assert.Contains("Category=\"AppV.Fonts\"", written);
            Assert.Contains("Path=\"[{Fonts}]\\a.ttf\"", written);
        }

        [Fact]
        public void InsertableObjectIsReadAndWrittenByItsManifestValue()
        {
            CT_ComClass cls = new CT_ComClass();

            // The manifest value "0" maps to the enum member Item0, since a C# identifier cannot
            // begin with a digit.
            cls.ReadXml(Reader("<Class><ClassId>{5E2E3F1A-7B6C-4D8E-9F0A-1B2C3D4E5F60}</ClassId><InsertableObject>0</InsertableObject></Class>"));

            Assert.Equal(ST_BoolOrEmpty.Item0, cls.InsertableObject);
            Assert.Contains("<appv:InsertableObject>0</appv:InsertableObject>", Write(xW => cls.WriteXml(xW, false)));
        }

        [Fact]
        public void ServiceKeepsEachOfItsDependentServices()
        {
            CT_Service svc = new CT_Service();

            svc.ReadXml(Reader("<Service Name=\"WidgetSvc\" StartType=\"Automatic\" ServiceType=\"16\"><DependentServices><DependentService Name=\"RpcSs\" /><DependentService Name=\"Tcpip\" /></DependentServices></Service>"));

            // Sequence equality checks both the count and the document order of the dependent
            // services.
            Assert.Equal(new[] { "RpcSs", "Tcpip" }, svc.DependentServices.Select(d => d.Name));
            Assert.Contains("<appv:DependentServices><appv:DependentService Name=\"RpcSs\" /><appv:DependentService Name=\"Tcpip\" /></appv:DependentServices>", Write(xW => svc.WriteXml(xW)));
        }

        // A manifest written without whitespace: an unknown element directly followed by the one after it.
        [Fact]
        public void ElementRightAfterAnUnknownOneIsRead()
        {
            Extensions exts = new Extensions();

            exts.ReadXml(Reader("<Extensions><Extension Category=\"AppV.Fonts\"><Unknown /><Fonts><Unknown /><Font Path=\"[{Fonts}]\\a.ttf\" /></Fonts></Extension></Extensions>"));

            // Each Unknown element sits directly before a wanted sibling with no whitespace
            // between them, once inside Extension and once inside Fonts. The assertions show that
            // the sibling is still read in both places.
            CT_Fonts fonts = Assert.IsType<CT_Fonts>(Assert.Single(exts.ExtensionList).Item);
            Assert.Equal("[{Fonts}]\\a.ttf", Assert.Single(fonts.Font).Path);
            CT_ComClass cls = new CT_ComClass();
            // The same check on a COM class, where the unknown element is the first child.
            cls.ReadXml(Reader("<Class><Unknown /><ClassId>{5E2E3F1A-7B6C-4D8E-9F0A-1B2C3D4E5F60}</ClassId></Class>"));
            Assert.Equal("{5E2E3F1A-7B6C-4D8E-9F0A-1B2C3D4E5F60}", cls.ClassId);
        }

        [Fact]
        public void FileExtensionWritesContentTypeBeforePerceivedType()
        {
            CT_FileExtension fe = new CT_FileExtension { Name = ".tny", ContentType = "text/plain", PerceivedType = "text" };

            // Matching one concatenated string proves that the two elements are adjacent and in
            // this order.
            Assert.Contains("<appv:ContentType>text/plain</appv:ContentType><appv:PerceivedType>text</appv:PerceivedType>", Write(xW => fe.WriteXml(xW)));
        }
    }
}
