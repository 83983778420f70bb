/*
 * Loads a package manifest XML file into an Added_Package object, lets callers change identity and
 * version fields, and writes the object back to a file after first copying the existing file to a
 * backup. ReadInManifest must succeed before the update methods are used, since most of them
 * dereference MemoryManifest without checks. Clear drops the loaded object and the debug log so
 * that another file can be read. ManifestImportants is a plain holder of package settings with
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows;

using AppVManifestClasses;
using System.Windows.Controls;

namespace RepackageAppV
{
    public class ManifestImportants
    {
        public string PackageName = "";
        public string PackageID_Guid = "";
        public string PackageVersionID_Guid = "";
        public string PackageVersion_String ="";
        public bool FullVFSMode = false;
        public string COMMode = "";
        public bool ComInProc = false;
        /// <summary>
        /// Out-of-process COM defaults to true while in-process defaults to false; Object stays
        /// null until set.
        /// </summary>
        public bool ComOutOfProc = true;
        public bool? Object = null;
        public List<string> NotIsolated = new List<string>();

    }
    public class AppxManifest
    {
        public Added_Package MemoryManifest;

        public string DebugTestLog = "";

        /// <summary>
        /// Empties nested lists and nulls sections before dropping the reference. Any exception on
        /// the way is swallowed, so DebugTestLog is still reset.
        /// </summary>
        public void Clear()
        {
            try
            {
                if (MemoryManifest != null)
                {
                    if (MemoryManifest.Applications != null)
                        MemoryManifest.Applications.Application = null;
                    if (MemoryManifest.AppV_AssetIntelligenceGroups != null && MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList != null)
                        MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList.Clear();
                    MemoryManifest.AppV_ExtensionsConfiguration = null;
                    MemoryManifest.AppV_MachineScripts = null;
                    MemoryManifest.AppV_UserScripts = null;
                    if (MemoryManifest.Extensions != null)
                    {
                        MemoryManifest.Extensions.ExtensionList.Clear();
                        MemoryManifest.Extensions.Extension = null; 
                    }
                    MemoryManifest.Identity = null;
                    MemoryManifest.PackageAttributes = null;
                    MemoryManifest.Prerequisites = null;
                    MemoryManifest.Properties = null;
                    MemoryManifest.Resources = null;
                    MemoryManifest.TerminateChildProcesses = null;
                    MemoryManifest = null;
                }


            }
            catch { }

            DebugTestLog = "";
        }
        public bool ReadInManifest(string Filename)
        {
            bool r = true;
            try
            {
                // Records the folder holding the manifest for the manifest classes' ingredient
                // lookups. A name with no backslash makes LastIndexOf return -1 and Substring
                // throw, which is caught and reported as a read failure.
                AppVManifestClasses.RememberingIngredientTempFolder.SetIngredientTempFolder(Filename.Substring(0, Filename.LastIndexOf('\\')));
                using (XmlReader reader = XmlReader.Create(Filename))
                {
                    // A fresh object replaces any earlier one before parsing; on failure it is set
                    // back to null so callers never see a half-read manifest.
                    MemoryManifest = new Added_Package();
                    MemoryManifest.ReadXML(reader);
                }
            }
            catch (Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "AppxManifest read exception: " + ex.Message, 1);
                MemoryManifest = null;
                r = false;
            }
            return r;
        }
        /// <summary>
        /// Returns false without touching the file when nothing is loaded.
        /// </summary>
        public bool WriteOutManifest(string Filename)
        {
            bool r = false;
            if (MemoryManifest != null)
            {
                try
                {
                    // The backup name replaces every ".xml" in the path, so C:\p\AppxManifest.xml
                    // becomes C:\p\AppxManifest.bak.xml. CopyTo does not overwrite, so if a backup
                    // already exists the copy fails, is logged, and the write still goes ahead.
                    FileInfo bak = new FileInfo(Filename);
                    bak.CopyTo(Filename.Replace(".xml", ".bak.xml"));
                }
                catch (Exception e)
                {
                    RepackageAppv.DumpToEventlog(3, "AppxManifest backup exception: " + e.Message, 2);
                }
                try
                {
                    // Output is UTF-8, indented with tabs, with attributes kept on their element's
                    // line.
                    XmlWriterSettings writingsettings = new XmlWriterSettings();
                    writingsettings.Encoding = System.Text.Encoding.UTF8;
                    writingsettings.Indent = true;
                    writingsettings.IndentChars = "\t";
                    writingsettings.NewLineOnAttributes = false;

                    using (XmlWriter writer = XmlWriter.Create(Filename, writingsettings))
                    {
                        MemoryManifest.WriteXml(writer);
                        // Set only after WriteXml returns, so any exception during writing leaves
                        // the result false.
                        r = true;
                    }
                }
                catch (Exception ex)
                {
                    RepackageAppv.DumpToEventlog(1, "AppxManifest write exception: " + ex.Message, 1);
                }
            }

            return r;
        }
        /// <summary>
        /// Requires a loaded manifest with Properties and Identity. An empty or placeholder
        /// description is replaced with a note naming the old display name and version, which are
        /// read before they change. The package then gets the new name, new package and version
        /// ids, and version 0.0.0.1.
        /// </summary>
        public void UpdateManifest_NewPackageName(string NewPackageName)
        {
            if (MemoryManifest.Properties.Description == null ||
                MemoryManifest.Properties.Description.Length == 0 ||
                    MemoryManifest.Properties.Description.Equals("Reserved") ||
                    MemoryManifest.Properties.Description.Equals("No Description Entered"))
                MemoryManifest.Properties.Description = "Branched copy from " + MemoryManifest.Properties.DisplayName + " version " + MemoryManifest.Identity.Version;

            MemoryManifest.Properties.DisplayName = NewPackageName;
            MemoryManifest.Identity.AppV_PackageId = Guid.NewGuid().ToString();
            MemoryManifest.Identity.AppV_VersionId = Guid.NewGuid().ToString();
            MemoryManifest.Identity.Version = "0.0.0.1";
        }
        /// <summary>
        /// Does nothing when no manifest is loaded; otherwise it stores the given version id and
        /// bumps the last part of the version string.
        /// </summary>
        public void UpdateManifest_VersionInfo(string NewPackageVersionGuid)
        {
            if (MemoryManifest != null)
            {
                MemoryManifest.Identity.AppV_VersionId = NewPackageVersionGuid;
                MemoryManifest.Identity.Version = UpdateVersionString(MemoryManifest.Identity.Version);
            }
        }
        /// <summary>
        /// True only when every section down to the target OS data is present, the architecture was
        /// specified and it is x64; anything missing counts as not 64-bit.
        /// </summary>
        public bool Is64BitPackage()
        {

            if (MemoryManifest!= null &&
                    MemoryManifest.Prerequisites!= null &&
                    MemoryManifest.Prerequisites.APPV_TargetOSes!=null &&
                    MemoryManifest.Prerequisites.APPV_TargetOSes.SequencingStationProcessorArchitectureSpecified && 
                    MemoryManifest.Prerequisites.APPV_TargetOSes.SequencingStationProcessorArchitecture == ST_PackageArchitecture.x64)
                return true;
            return false;
        }
        private string UpdateVersionString(string att)
        {
            string ret = "";
            string[] bits = att.Split(new char[] { '.' });
            bits[bits.Length - 1] = (Convert.ToInt32(bits[bits.Length - 1]) + 1).ToString();
            foreach (string bit in bits)
            {
                if (ret.Length > 0)
                    ret += ".";
                ret += bit;
            }
            return ret;
        }

        public string GetManifest_VersionString()
        {
            if (MemoryManifest != null)
                return MemoryManifest.Identity.Version;
            return "0.0.0.1";
        }
    }
}
