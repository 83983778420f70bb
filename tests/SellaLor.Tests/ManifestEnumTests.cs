using System.IO;
using System.Text;
using System.Xml;
using AppVManifestClasses;
using Xunit;

namespace SellaLor.Tests
{
    // Manifest values are read and written by the enum member names.
    public class ManifestEnumTests
    {
        private static XmlReader Reader(string xml)
        {
            return XmlReader.Create(new StringReader(xml));
        }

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
            Assert.Contains("<appv:COM Mode=\"Isolated\" />", Write(xW => com.WriteXml(xW)));
        }

        [Fact]
        public void ExtensionCategoryIsReadAndWrittenBackAsAppVDotName()
        {
            Extensions exts = new Extensions();

            exts.ReadXml(Reader("<Extensions><Extension Category=\"AppV.Fonts\"><Fonts><Font Path=\"[{Fonts}]\\a.ttf\" /></Fonts></Extension></Extensions>"));

            CT_Extension ext = Assert.Single(exts.ExtensionList);
            Assert.Equal(ST_ExtensionCategory.AppVFonts, ext.Category);
            string written = Write(xW => ext.WriteXml(xW));
            Assert.Contains("Category=\"AppV.Fonts\"", written);
            Assert.Contains("Path=\"[{Fonts}]\\a.ttf\"", written);
        }
    }
}
