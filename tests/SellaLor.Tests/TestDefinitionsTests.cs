/*
 * Checks how TestDefinitions reads a FixUps XML file into its TestsToRun flags and fix count, and
 * what warnings it prints. Each test passes XML to a helper that writes it to a temporary file and
 * captures the console while the constructor runs, so both the parsed values and the exact warning
 * text can be asserted.
 */
using System;
using System.IO;
using AppVManifestClasses;
using AutoUpdatePackage;
using Xunit;

namespace SellaLor.Tests
{
    // TestDefinitions writes its warnings to the console, so these tests do not run in parallel with others.
    [Collection("Console")]
    public class TestDefinitionsTests
    {
        /// <summary>
        /// Runs the constructor with Console.Out swapped for a StringWriter, so its warnings come
        /// back through the out parameter instead of the test log.
        /// </summary>
        private static TestDefinitions Read(string xml, out string console)
        {
            // The "N" format gives 32 hex digits without hyphens, so every call gets its own file
            // name.
            string file = Path.Combine(Path.GetTempPath(), "Fixups_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, xml);
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return new TestDefinitions(file);
            }
            finally
            {
                // Restoring in finally keeps a throwing constructor from leaving the console
                // redirected for later tests.
                Console.SetOut(saved);
                File.Delete(file);
                console = output.ToString();
            }
        }

        [Fact]
        public void FixupsFileIsReadIntoTestsToRun()
        {
            // DoFix="True" with a capital T still reads as true, and FixShortcuts is read as
            // false.
            TestDefinitions defs = Read(
                "<FixUps>" +
                "<FixOSTags Remove=\"true\"/>" +
                "<FixShortcuts Remove=\"false\"/>" +
                "<FixObjects DoFix=\"True\"><Object Value=\"Global\\MyMutex\"/><Object Value=\"MySection\"/></FixObjects>" +
                "<FixCOM DoFix=\"true\" Mode=\"Integrated\" InProcess=\"true\" OutOfProcess=\"false\"/>" +
                "<FixVFS DoFix=\"true\" Allow=\"true\"/>" +
                "<FixCleanupLogs DoFix=\"true\"/>" +
                "</FixUps>", out string console);

            TestsToRun t = defs.Tests;
            Assert.True(t.RemoveOSTags);
            Assert.False(t.RemoveShortcuts);
            Assert.True(t.ObjectsDoFix);
            Assert.Equal(new[] { "Global\\MyMutex", "MySection" }, t.ObjectsList);
            Assert.True(t.ComDoFix);
            Assert.Equal(ST_ComIntegrationState.Integrated, t.ComState);
            Assert.True(t.ComInProcess);
            Assert.False(t.ComOutOfProcess);
            Assert.True(t.VFSDoFix);
            Assert.True(t.VFSAllow);
            Assert.True(t.CleanupLogs);
            Assert.False(t.CleanupWMI);
            // OSTags, Objects, COM and VFS; the cleanups are not counted.
            Assert.Equal(4, defs.CountFixes);
            Assert.Equal("", console);
        }

        [Fact]
        public void NonBooleanValueIsWarnedAndReadAsFalse()
        {
            // The bad value on FixFTAs does not stop the FixURLs element after it from being read.
            TestDefinitions defs = Read("<FixUps><FixFTAs Remove=\"yes\"/><FixURLs Remove=\"true\"/></FixUps>", out string console);

            Assert.False(defs.Tests.RemoveFTAs);
            Assert.True(defs.Tests.RemoveURLs);
            Assert.Contains("WARNING: Expected boolean attribute value for element FixFTAs and attribute Remove. Value ignored.", console);
        }

        [Fact]
        public void UnknownEntryIsWarnedAndIgnored()
        {
            // The XML comment node draws no warning, because the console must hold exactly one
            // line.
            TestDefinitions defs = Read("<FixUps><!-- note --><FixEverything DoFix=\"true\"/></FixUps>", out string console);

            // An ignored entry adds nothing to the count.
            Assert.Equal(0, defs.CountFixes);
            Assert.Equal("WARNING: Fixups.XML bad entry FixEverything IGNORED." + Environment.NewLine, console);
        }
    }
}
