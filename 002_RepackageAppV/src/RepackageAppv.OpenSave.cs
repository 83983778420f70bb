/*
 * Manages an App-V package on disk for the editor. UnPack uses a native reader handle to extract
 * every entry into a fresh folder under the local Temp directory. It sorts the entries into two
 * ingredient lists and parses the manifest, filesystem metadata and virtual registry into
 * in-memory objects. Pack writes those objects back into their extracted files and streams the
 * main ingredient list into a new package, with the manifest added last. In between, the editing
 * methods add, remove or reconfigure entries and must keep the ingredient list, the filesystem
 * metadata and the stream map in step. Diagnostics go to string logs and, filtered by a
 * process-wide level, to an event log source that is registered once on first use.
 */
using System;
using System.Xml;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;

using System.IO;
using System.Windows.Media.Effects;
using System.Reflection;
using System.Linq;
 
namespace RepackageAppV
{
    public partial class RepackageAppv
    {
        // Debug section
        //
        public string DebugOpenLog = "";
        /// <summary>
        /// Pack replaces this at the end of each call with the error text it gathered, so anything
        /// appended to it during that call is not kept.
        /// </summary>
        public string DebugSaveLog = "";
        public string DebugTestLog = "";

        // Constants for filenames not stored in Ingredient list.
        //
        private string s_registry = "Registry.dat";
        /// <summary>
        /// Package-relative names are matched against Ingredient.PackageName. UnPack compares them
        /// with case-sensitive Equals, while FindIngredient_ByPackageName and AddHistory compare
        /// them case-insensitively.
        /// </summary>
        public string s_filesystemmetadata = "FilesystemMetadata.xml";
        private string s_contenttypes = "[Content_Types].xml";
        private string s_blockmap = "AppxBlockMap.xml";
        public string s_appxmanifest = "AppxManifest.xml";
        private string s_packagehistory = "PackageHistory.xml";
        private string s_streammap = "StreamMap.xml";

        // Namespaces for the configuration files.
        //
        public static string deploymentxmlns = "http://schemas.microsoft.com/appv/2010/deploymentconfiguration";
        /// <summary>
        /// XML namespaces for the deployment and user configuration documents.
        /// </summary>
        public static string userxmlns = "http://schemas.microsoft.com/appv/2010/userconfiguration";
 
        // Static settings for the EventLog to write to.
        //
        private static bool EventLogCreationState = false;
        /// <summary>
        /// eSource is the event source name that every DumpToEventlog entry is written under, and
        /// eLog is the custom log that InitializeEventLogs registers it in.
        /// </summary>
        private static string eSource = "RepackageAppV";
        private static string eLog = "LorroTia";
        /// <summary>
        /// Process-wide filter for DumpToEventlog: a message is written only when its level is at
        /// or below this value. Because it is static, each new RepackageAppv instance overwrites it
        /// for all instances.
        /// </summary>
        private static int TC_DebugLevel = 2;

        // Event Log TimeMachine Event IDs.
        //
        public enum TMEventIDs
        {
            /// <summary>
            /// These numbers are passed unchanged as the event ID argument of EventLog.WriteEntry,
            /// so they are what appears as the Event ID in the log.
            /// </summary>
            GeneralError = 1,
            GeneralInfo = 2,
            UI_Resizing = 3,
            Licensing = 10,
            Analyzer = 20,
            Fixups = 21,
            RegistryEditing = 22,
            XMLParsingElements = 1001,
            XMLParsingAttributes = 1002,
            XMLParsingUnknownElement = 1003
        };

        /// <summary>
        /// Takes the debug threshold for event logging. The per-package state is created later by
        /// UnPack, not here.
        /// </summary>
        public RepackageAppv(int debuglevel)
        {
            // With debuglevel 1 only error-level messages (level 1 or below) reach the event log;
            // with 2, informational level-2 messages are written as well.
            TC_DebugLevel = debuglevel;
        }

        public void Clear()
        {
            // Each component is emptied through its own Clear before its reference is dropped.
            // Callers must run UnPack again before using any method that needs these objects.
            if (iapp != null)
            {
                iapp.Clear();
                iapp = null;
            }

            if (filesystemmetadata != null)
            {
                filesystemmetadata.Contents = null;
                filesystemmetadata = null;

            }

            if (ingredients != null)
            {
                // Both lists are emptied: the main list and the one that holds the block map and
                // content-types entries.
                ingredients.IngredientList.Clear();
                ingredients.NonBlockMapIngredientList.Clear();
                ingredients = null;
            }

            if (appxmanifest != null)
            {
                appxmanifest.Clear();
                appxmanifest = null;
            }

            if (virtualregistry != null)
            {
                virtualregistry.Clear();
                virtualregistry = null;
            }
        }

        // Functions for creating config.xml files.
        private void WriteConfig_EnvironmentVariables(AppVManifestClasses.Added_Package MemoryManifest, XmlWriter xW, UInt32 level)
        {
            // Whitespace is written explicitly so the generated config file is indented with tabs,
            // one level deeper than the caller's element.
            XmlWriteWhiteSpace(xW, true, level + 1);

            xW.WriteStartElement("EnvironmentVariables");
            xW.WriteAttributeString("Enabled", "true");

            // haswritten records whether any real Include or Delete record was emitted. If none
            // was, a combined sample comment is written at the end so the section is never empty.
            bool haswritten = false;
            bool hasIncRecords = false;
            bool hasDelRecords = false;

            try
            {

                // Only extensions of the environment-variable category are read. Every other
                // extension in the manifest is skipped.
                foreach (AppVManifestClasses.CT_Extension Extn in MemoryManifest.Extensions.ExtensionList)
                {
                    // App Extension Section
                    //
                    if (Extn.Category == AppVManifestClasses.ST_ExtensionCategory.AppVEnvironmentVariables)
                    {

                        // The `as` cast yields null if the Item is of another type, so the
                        // category and Item type must agree for the following lines to work.
                        AppVManifestClasses.CT_EnvironmentVariables EnvVars = Extn.Item as AppVManifestClasses.CT_EnvironmentVariables;

                        // Include Section
                        //
                        if (EnvVars.Include != null)
                        {
                            // Only variables with UIEditing_IsEnabled set are written. The Include
                            // element is opened lazily on the first such variable, so no empty
                            // Include element is produced.
                            foreach (AppVManifestClasses.CT_EnvVarIncludeVariable incv in EnvVars.Include)
                            {
                                if (incv.UIEditing_IsEnabled == true)
                                {
                                    if (hasIncRecords == false)
                                    {
                                        hasIncRecords = true;
                                        haswritten = true;
                                        // hasIncRecords is declared outside the extension loop, so
                                        // if a later extension also has enabled variables, no
                                        // second Include element is opened for it.
                                        XmlWriteWhiteSpace(xW, true, level + 2);
                                        xW.WriteStartElement("Include");
                                    }

                                    XmlWriteWhiteSpace(xW, true, level + 3);
                                    xW.WriteStartElement("Variable");
                                    xW.WriteAttributeString("Name", incv.Name);
                                    xW.WriteAttributeString("Value", incv.Value);
                                    xW.WriteEndElement();
                                }
                            }
                            // If no variable was enabled, a commented-out example takes the place
                            // of the Include element so the user can see the expected shape.
                            if (hasIncRecords == true)
                            {
                                XmlWriteWhiteSpace(xW, true, level + 2);
                                xW.WriteEndElement();
                            }
                            else
                            {
                                XmlWriteWhiteSpace(xW, true, level + 2);
                                // NLTabs puts each line of the sample on its own indented line
                                // inside the XML comment. For example, with level 1 the Variable
                                // line gets "\n" plus five tabs.
                                string SampleSection = "Sample Include EnvironmentVariables" +
                                    NLTabs(level + 3) + "<Include>" +
                                    NLTabs(level + 4) + "<Variable Name=\"VarNameToAdd\" Value=\"SettingValue\" />" +
                                    NLTabs(level + 3) + "</Include>" +
                                    NLTabs(level + 2) + "End_Of_Commented Sample. ";
                                xW.WriteComment(SampleSection);
                            }
                        }
                        else
                        {
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            string SampleSection = "Sample Include EnvironmentVariables" +
                                NLTabs(level + 3) + "<Include>" +
                                NLTabs(level + 4) + "<Variable Name=\"VarNameToAdd\" Value=\"SettingValue\" />" +
                                NLTabs(level + 3) + "</Include>" +
                                NLTabs(level + 2) + "End_Of_Commented Sample. ";
                            xW.WriteComment(SampleSection);

                        }

                        // Delete Section
                        //

                        if (EnvVars.Delete != null)
                        {
                            // Delete entries carry only a Name, because removing a variable needs
                            // no value.
                            foreach (AppVManifestClasses.CT_EnvVarDeleteVariable dev in EnvVars.Delete)
                            {
                                if (dev.UIEditing_IsEnabled == true)
                                {
                                    if (hasDelRecords == false)
                                    {
                                        hasDelRecords = true;
                                        haswritten = true;
                                        XmlWriteWhiteSpace(xW, true, level + 2);
                                        xW.WriteStartElement("Delete");
                                    }
                                    XmlWriteWhiteSpace(xW, true, level + 3);
                                    xW.WriteStartElement("Variable");
                                    xW.WriteAttributeString("Name", dev.Name);
                                    xW.WriteEndElement();
                                }
                            }
                            if (hasDelRecords == true)
                            {
                                XmlWriteWhiteSpace(xW, true, level + 2);
                                xW.WriteEndElement();
                            }
                            else
                            {
                                XmlWriteWhiteSpace(xW, true, level + 2);
                                string SampleSection = "Sample Delete EnvironmentVariables" +
                                    NLTabs(level + 3) + "<Delete>" +
                                    NLTabs(level + 4) + "<Variable Name=\"VarNameToDelete\" />" +
                                    NLTabs(level + 3) + "</Delete>" +
                                    NLTabs(level + 2) + "End_Of_Commented Sample. ";
                                xW.WriteComment(SampleSection);
                            }
                        }
                        else
                        {
                            XmlWriteWhiteSpace(xW, true, level + 2);
                            string SampleSection = "Sample Delete EnvironmentVariables" +
                                NLTabs(level + 3) + "<Delete>" +
                                NLTabs(level + 4) + "<Variable Name=\"VarNameToDelete\" />" +
                                NLTabs(level + 3) + "</Delete>" +
                                NLTabs(level + 2) + "End_Of_Commented Sample. ";
                            xW.WriteComment(SampleSection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DumpToEventlog(1, "Config/EnvironmentVariables write exception: " + ex.Message, (int)TMEventIDs.GeneralError);
            }

            // This fallback runs both when no extension matched and when a write failed in the try
            // block, because haswritten stays false until the first real record is written.
            if (haswritten == false)
            {
                XmlWriteWhiteSpace(xW, true, level + 2);
                string SampleSection = "Sample URLEnvironmentVariables" +
                    NLTabs(level + 3) + "<Include>" +
                    NLTabs(level + 4) + "<Variable Name=\"VarNameToAdd\" Value=\"SettingValue\" />" +
                    NLTabs(level + 3) + "</Include>" +
                    NLTabs(level + 3) + "<Delete>" +
                    NLTabs(level + 4) + "<Variable Name=\"VarNameToDelete\" />" +
                    NLTabs(level + 3) + "</Delete>" +
                    NLTabs(level + 2) + "End_Of_Commented Sample. ";
                xW.WriteComment(SampleSection);
            }

            XmlWriteWhiteSpace(xW, true, level + 1);
            // Closes EnvironmentVariables. This runs even after an exception has been logged in
            // the catch block.
            xW.WriteEndElement();

        }

        // Creating some real white space...
        //
        static private void XmlWriteWhiteSpace(XmlWriter xW, bool CR, UInt32 tabs)
        {
            // For example, CR true and tabs 3 give "\n\t\t\t". WriteWhitespace accepts only
            // whitespace characters, so the string holds nothing else.
            String sb = "";
            if (CR)
                sb += "\n";
            for (UInt32 i = 0; i < tabs; i++)
                sb += "\t";
            xW.WriteWhitespace(sb);
        }

        // String for nls and tabs.
        //
        string NLTabs(UInt32 n)
        {
            // Builds the same newline-plus-tabs text as XmlWriteWhiteSpace, but as a plain string
            // for embedding in comment text. NLTabs(2) returns "\n\t\t".
            string s = "\n";
            for (uint i = 0; i < n; i++)
                s += "\t";
            return s;
        }

        // Process Editing Actions from the Editor object.
        //
        public bool EditorAction_RemoveItem(string PackagePath)
        {
            // Remove from Application, Extends and File Allow Lists
            //
            if (appxmanifest != null)
            {
                // The check walks every Application and refuses the removal when one whose
                // TargetInPackage is set and true points at this path.
                if (appxmanifest.MemoryManifest != null)
                {
                    // First test if package has Applications Node
                    //
                    if (appxmanifest.MemoryManifest.Applications != null)
                    {
                        // Do another iteration for all Applications
                        //
                        foreach (AppVManifestClasses.CT_Application app in appxmanifest.MemoryManifest.Applications.Application)
                        {
                            // If this is a Target element, Check for application ref.
                            //
                            if ((app.TargetInPackage_HasValue == true) && (app.TargetInPackage))
                            {
                                // The comparison is case-insensitive: the Target is first
                                // rewritten into the Root\VFS form so it can be compared with the
                                // package path.
                                if (TranslateBracketToRootForm(app.Target).ToUpper().Equals(PackagePath.ToUpper()))
                                {
                                    // Cannot Remove objects with Target=true because another dependency exists.
                                    //
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            // Remove from Ingredients List and package it references.
            //
            if (ingredients != null)
            {
                // The entry is removed only from the main ingredient list. The extracted file in
                // the temp folder is left in place.
                Ingredient existingIngredient = ingredients.FindIngredientByPackageName(PackagePath);
                if (existingIngredient != null)
                {
                    ingredients.IngredientList.Remove(existingIngredient);
                }
            }

            // Remove from File List XML.
            //
            if (filesystemmetadata != null)
            {
                // The entry is also removed from the filesystem metadata, so the next Pack neither
                // lists it nor copies it.
                filesystemmetadata.RemoveFromAllListsEntryFor(PackagePath, false);
            }

            // The result is true whenever no Target application blocked the removal, even if no
            // ingredient or metadata entry matched.
            return true;
        }

        // Translate bracket references from .Target to Root/VFS Form.
        //
        string TranslateBracketToRootForm(string targetstring)
        {
            // For example, "[{Token}]\dir\a.exe": the '}' is at index 7, Substring(2, 5) gives
            // "Token", and Substring(9) gives "\dir\a.exe", so the result is
            // "Root\VFS\Token\dir\a.exe". The input must contain a '}' at index 2 or later, or
            // Substring throws.
            int finalbracketlocation = targetstring.IndexOf('}');
            return "Root\\VFS\\" + targetstring.Substring(2, (finalbracketlocation - 2)) + targetstring.Substring(finalbracketlocation + 2);
        }


        // Process AutoFix actions from the Editor Page.
        //
        public int AutoFix_UpdateObjects(List<string> ExcludeList)
        {
            // The result counts the changes made: 1 or 0 when the Objects extension is removed, or
            // the number of excluded names when the list is rebuilt.
            int TotalChangesMade = 0;

            // A null or empty list means the Objects extension is deleted outright rather than
            // saved with an empty exclusion list.
            if ((ExcludeList == null) || (ExcludeList.Count == 0))
            {
                // No list means remove the current Extension.
                //
                foreach (AppVManifestClasses.CT_Extension Extn in appxmanifest.MemoryManifest.Extensions.ExtensionList)
                {
                    // break is required right after Remove: continuing the foreach over a modified
                    // List would throw InvalidOperationException. This also means only the first
                    // Objects extension is removed.
                    if (Extn.Category == AppVManifestClasses.ST_ExtensionCategory.AppVObjects)
                    {
                        appxmanifest.MemoryManifest.Extensions.ExtensionList.Remove(Extn);
                        TotalChangesMade++;
                        break;
                    }
                }
            }
            else
            {
                // Start by finding the Extension.
                //
                AppVManifestClasses.CT_Extension newMComObjects = null;
                // isNewExtension records whether the extension was created here, so it is appended
                // to the manifest only once, after it has been filled in.
                bool isNewExtension = false;

                foreach (AppVManifestClasses.CT_Extension Extn in appxmanifest.MemoryManifest.Extensions.ExtensionList)
                {
                    if (Extn.Category == AppVManifestClasses.ST_ExtensionCategory.AppVObjects)
                    {
                        newMComObjects = Extn;
                        break;
                    }
                }

                if (newMComObjects == null)  // Didn't find the objects list, so must add it...
                {
                    newMComObjects = new AppVManifestClasses.CT_Extension();
                    isNewExtension = true;
                }

                newMComObjects.Category = AppVManifestClasses.ST_ExtensionCategory.AppVObjects;

                // The existing Item is replaced with a fresh CT_Objects, so any earlier exclusions
                // or settings for this extension are discarded rather than merged.
                AppVManifestClasses.CT_Objects ComObjectSettings = new AppVManifestClasses.CT_Objects();
                newMComObjects.Item = ComObjectSettings;

                ComObjectSettings.UIEditing_IsEnabled = true;  // Indicate to UI that it's already enabled.
                ComObjectSettings.IsolateLegacyListOfObjectsSpecified = true;
                ComObjectSettings.IsolateLegacyListOfObjects = true;
                ComObjectSettings.NotIsolate = new AppVManifestClasses.CT_NotIsolate();
                // The array is sized exactly to the list. For example, ["A","B"] fills Object[0]
                // and Object[1] and returns 2.
                ComObjectSettings.NotIsolate.Object = new AppVManifestClasses.CT_ObjectsObject[ExcludeList.Count];

                int myCnt = 0;
                foreach (string NotIsolated in ExcludeList)
                {
                    AppVManifestClasses.CT_ObjectsObject obj = new AppVManifestClasses.CT_ObjectsObject();
                    obj.Name = NotIsolated;

                    ComObjectSettings.NotIsolate.Object[myCnt++] = obj;

                    TotalChangesMade++;
                }

                if (isNewExtension)
                    appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(newMComObjects);
            }


            return TotalChangesMade;
        }


        // Get TempFolder Location - Used by ViewModel/MainWindow for access
        // but must not be allowed to be changed.
        //
        public string GetTempFolder()
        {
            // There is no setter; the folder is chosen only by UnPack.
            return _TempFolder;
        }


        /***************************************************************************************************
         * 
         *  EventLog Section
         * 
         ***************************************************************************************************/

        // Function: Create and set static EventLog instance.
        //
        public static void InitializeEventLogs()
        {
            // This method runs at most once per process, because EventLogCreationState stays true
            // even when creating the source failed.
            try
            {
                if (EventLogCreationState == false)
                {
                    // mySourceData is a static field, so every instance shares the same event
                    // source definition.
                    mySourceData = new EventSourceCreationData(eSource, eLog);

                    try
                    {
                        // Both SourceExists and CreateEventSource can fail without administrative
                        // rights. That failure is caught and written to the Application log, and
                        // the source is not retried.
                        if (!EventLog.SourceExists(mySourceData.Source))
                            EventLog.CreateEventSource(mySourceData);
                    }
                    catch (System.Exception ex)
                    {
                        EventLog.WriteEntry("Application", "CREATE EVENTLOG ERROR: " + ex.Message, EventLogEntryType.Error);
                    }

                    EventLogCreationState = true;
                }
            }
            catch (System.Exception exo)
            {
                // The Application log is used because the custom source may not exist at this
                // point.
                EventLog.WriteEntry("Application", "OPEN EVENTLOG ERROR: " + exo.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Writes to the event log only when DebugLevel is at or below TC_DebugLevel. With the
        /// default of 2, levels 1 and 2 are written and 3 is dropped. Any failure is swallowed so
        /// that logging never interrupts the caller.
        /// </summary>
        public static void DumpToEventlog(int DebugLevel, string msg, int EventID)
        {
            if (DebugLevel <= TC_DebugLevel)
            {
                try
                {
                    // Initializes on first use, so callers do not need to call InitializeEventLogs
                    // themselves.
                    if (EventLogCreationState == false)
                    {
                        InitializeEventLogs();

                        EventLogCreationState = true;
                    }

                    // Level 1 or below is logged as an Error entry; anything higher is logged as
                    // Information.
                    if (DebugLevel <= 1)
                        EventLog.WriteEntry(eSource, msg, EventLogEntryType.Error, EventID);
                    else
                        EventLog.WriteEntry(eSource, msg, EventLogEntryType.Information, EventID);

                }
                catch (System.Exception)
                {
                }
            }
        }


        /***************************************************************************************************
         * 
         *  Main Section, UnPack, Pack, Fix Version Info, Set and Save Config
         * 
         ***************************************************************************************************/

        public void UnPack(String filename, BackgroundWorker worker = null)
        {
            // bIsUnpacked starts out false and is set to true only after every stage succeeds. An
            // early return or an exception therefore leaves it false.
            bIsUnpacked = false;
            SourceAppVPackageFilePath = filename;
            // The path is passed in a StringBuilder because the native reader takes it as a
            // mutable character buffer.
            StringBuilder SourceFile = new StringBuilder(filename);

            DebugOpenLog = "";
            StringBuilder err = new StringBuilder(64000);

            try
            {
                const int MAX_PATH = 2048;

                Random randomFileNumber = new Random();
                // Path.GetRandomFileName gives each UnPack its own folder under
                // LocalApplicationData\Temp, so two opened packages do not overwrite each other's
                // extracted files.
                _TempFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Temp\" + Path.GetRandomFileName();
 
                DebugOpenLog += "\n\tTemp Folder is " + _TempFolder;

                // All five components are created anew, discarding whatever an earlier UnPack
                // loaded.
                ingredients = new Ingredients(_TempFolder);
                iapp = new IAPP.IAPP();
                filesystemmetadata = new FileSystemMetaData();
                appxmanifest = new AppxManifest();
                virtualregistry = new VRegClass();

                DirectoryInfo di = Directory.CreateDirectory(_TempFolder);
                StringBuilder ExtractBuffer = new StringBuilder(_TempFolder);
                DebugOpenLog += "\n\t" + di.FullName + " Exists=" + di.Exists + " Att=" + di.Attributes;

                // The returned handle is needed by every later reader call and is released by
                // CloseReader only on the success path. err gathers the native error text, which
                // is added to DebugOpenLog.
                IntPtr Reader = CreateUnPackageClass(SourceFile,
                    ExtractBuffer,
                    err);
                DebugOpenLog += err;
 
                // The file count drives both the extraction loop and the size of each progress
                // step.
                int FilesCount = GetFileCount(Reader);
                DebugOpenLog += "\n\tTotal Files in package=0x" + FilesCount.ToString("x");
                int LongestPath = GetLongestPath(Reader);
                DebugOpenLog += "\n\tLongest Path=0x" + LongestPath.ToString("x");

                int Count = 0;
                double Tstep = 0;

                if (FilesCount > 0)
                {
                    // Dividing by FilesCount + 1 leaves room for one more step after the loop. For
                    // example, 9 files give Tstep 10.
                    Tstep = 100.0 / ((FilesCount + 1));
                }
                else
                {
                    // A count of zero or less is treated as an unreadable package: the user is
                    // told and UnPack returns with bIsUnpacked still false.
                    MessageBox.Show("Error in Opening the App-V File.", "SellaLor Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                int LongestTemplistPath = 0;

                // Each iteration extracts exactly one entry through the reader handle, whose
                // position advances on each call.
                for (int i = 0; i < FilesCount; i++)
                {
                    StringBuilder packagepath = new StringBuilder(1024);
                    packagepath.Clear();
                    StringBuilder UnpackedFileDT = new StringBuilder(128);
                    UnpackedFileDT.Clear();
                    UInt64 FileSize = 0;

                    err.Clear();

                    // The 1024 and 128 arguments match the capacities of the packagepath and
                    // UnpackedFileDT buffers created just above.
                    ProcessReadNextIngredientW(Reader, packagepath, 1024, UnpackedFileDT, 128, ref FileSize, err, 62976);

                    // An empty name means nothing was extracted on this call. The iteration still
                    // counts toward progress.
                    if (packagepath.Length > 0)
                    {
                        LastExtractProcessedFile = "Extracted: " + packagepath;

                        // Each ingredient pairs the extracted local path, which is the temp folder
                        // plus the package path, with its package-relative name.
                        Ingredient tIngredient = new Ingredient(_TempFolder + @"\" + packagepath, packagepath.ToString());
                        // The block map and the content-types file go into a separate list, which
                        // Pack's ingredient loop never writes back.
                        if ((tIngredient.PackageName.Equals(s_blockmap) || tIngredient.PackageName.Equals(s_contenttypes)))
                        {
                            ingredients.NonBlockMapIngredientList.Add(tIngredient);

                        }
                        else
                        {
                            ingredients.AddToList(tIngredient);
                        }

                        // The longest local path is kept only for the debug log, written after
                        // extraction finishes.
                        if (tIngredient.SourceName.Length > LongestTemplistPath)
                        {
                            LongestTemplistPath = tIngredient.SourceName.Length;
                        }
                    }

                    Count++;
                    if (worker != null)
                    {
                        // Progress is reported in hundredths of a percent. With Tstep 10, the
                        // third file reports 3 * 10 * 100 = 3000.
                        worker.ReportProgress((int)(Count * Tstep * 100));
                    }
                }


                // The manifest is fetched by a separate reader call after the loop and then added
                // to the main list, so Pack can find it under s_appxmanifest.
                StringBuilder appxmanifestpackage = new StringBuilder(MAX_PATH);
                appxmanifestpackage.Clear();
                err.Clear();

                // 64000 matches the capacity given to err when it was created.
                if (GetAppxManifestFile(Reader,
                    appxmanifestpackage,
                    MAX_PATH,
                    err,
                    64000)
                    )
                {
                    // The ingredient is created before the manifest is parsed, so it is listed
                    // even if parsing it fails.
                    Ingredient tIngredient = new Ingredient(_TempFolder + @"\" + appxmanifestpackage.ToString(), appxmanifestpackage.ToString());
                    ingredients.AddToList(tIngredient);

                    // Special Processing for AppxManifest.
                    //
                    appxmanifest.ReadInManifest(tIngredient.SourceName);

                    DebugOpenLog += "\n\tUNPACKED: " + tIngredient.SourceName;
                }

                // Later stages report fixed marks (11000, 12000, 15000, 16000) on the same
                // hundredths scale, after the per-file values.
                if (worker != null)
                    worker.ReportProgress(11000);  // < 0.1% to go from prev. progress level...

                // Special Processing for Filesystemmetadata.
                //
                Ingredient filesystemIngredient = ingredients.FindIngredientByPackageName(s_filesystemmetadata);

                // The metadata stage is skipped when the package has no filesystem metadata entry,
                // which leaves no short names set on the ingredients.
                if (filesystemIngredient != null)
                {
                    double steps = 0;
                    double startsub = 10;  // percent

                    // UI calculations.
                    //
                    if (filesystemmetadata.Contents.FileSystem_List.Count > 0)
                    {
                        // Integer division: with 4 entries, steps is 250. It is computed from
                        // Contents before ReadInExistingFile fills in the list.
                        steps = (1000 / (filesystemmetadata.Contents.FileSystem_List.Count));
                    }

                    // The parser's result text is added to the open log, padded with blank lines.
                    string result = filesystemmetadata.ReadInExistingFile(filesystemIngredient.SourceName);
                    DebugOpenLog = DebugOpenLog + "\n\n" + result + "\n\n";

                    foreach (FileSystemMetaData_FileSystem elem in filesystemmetadata.Contents.FileSystem_List)
                    {
                        // Each filesystem element's walk starts from an empty path, so its
                        // top-level entries become the first path segment.
                        string currentpath = "";
                        foreach (FileSystemMetaData_Entry4FS next in elem.ChildEntries)
                        {
                            // Short names recorded in the metadata are copied onto the matching
                            // ingredients, see FindAndSetShortName.
                            FindAndSetShortName(next, currentpath);
                        }

                        // UI update
                        if (worker != null)
                            worker.ReportProgress((int)(100 + startsub) * 100);

                        // The next report moves up by steps percentage points, because the value
                        // reported is (100 + startsub) * 100.
                        startsub += steps;
                    }
                }

                if (worker != null)
                    worker.ReportProgress(12000);

                // Special Processing for Virtual Registry
                //
                Ingredient RegistryIngredient = ingredients.FindIngredientByPackageName(s_registry);

                // A registry read failure is logged but does not abort UnPack. The package still
                // opens without the virtual registry contents.
                if (RegistryIngredient != null)
                {
                    try
                    {
                        // The in-memory registry is loaded from the extracted file; Pack later
                        // writes it back to the same path.
                        virtualregistry.ReadFile(RegistryIngredient.SourceName);
                    }
                    catch (System.Exception ex)
                    {
                        DumpToEventlog(1, "Unpacking: Unexpected exception occurred in Registry processing: " + ex.Message, (int)TMEventIDs.GeneralError);
                    }
                }

                if (worker != null)
                    worker.ReportProgress(15000);

                try
                {
                    // The IAPP object is built from the three parsed components, so it must run
                    // after they are loaded. A failure here is logged and UnPack continues.
                    iapp.Populate(ingredients, appxmanifest, virtualregistry, worker, 150, 160);

                }
                catch (System.Exception ex)
                {
                    DumpToEventlog(1, "Unpacking: Unexpected exception occurred in IAPP processing: " + ex.Message, (int)TMEventIDs.GeneralError);
                }

                if (worker != null)
                    worker.ReportProgress(16000);

                // Everything went Ok
                //
                bIsUnpacked = true;
                // Done, for now...
                CloseReader(Reader);

                // Written after the reader is closed; it records the longest local path seen
                // during extraction.
                DebugOpenLog += "\nLongest temp path=" + LongestTemplistPath.ToString();

            }
            catch (System.Exception ex)
            {
                // Any other exception ends UnPack with bIsUnpacked false. The message goes both to
                // the event log and to DebugOpenLog.
                DumpToEventlog(1, "Unpacking: Unexpected exception occurred: " + ex.Message, (int)TMEventIDs.GeneralError);
                DebugOpenLog += "\nEXCEPTION: " + ex.Message;

                return;
            }

            return;
        }


        /// <summary>
        /// Walks the metadata tree depth-first, joining LongName values with backslashes into a
        /// package path. For example, under parent "Docs", an entry "Long Name" with short name
        /// "LONGNA~1" sets that short name on ingredient "Docs\Long Name". An entry with a short
        /// name ends its branch: its children are not visited.
        /// </summary>
        private void FindAndSetShortName(FileSystemMetaData_Entry4FS efs, string pathsofar)
        {
            // Start w/ root...
            if (pathsofar.Length > 0)
            {
                // The separator is added only between segments, so a top-level entry has no
                // leading backslash.
                pathsofar += @"\";
            }

            pathsofar += efs.LongName;
 
            // ShortName needs setting...
            if ((efs.ShortName != null) && (efs.ShortName.Length > 0))
            {
                // The lookup uses the path built from long names, so it matches only when that
                // path equals the ingredient's PackageName.
                ingredients.SetShortNameByPackageName(pathsofar, efs.ShortName);
            }
            else  // Search through the childlisting
            {
                // An entry without a short name, such as a folder, passes its accumulated path
                // down to each of its children.
                foreach (FileSystemMetaData_Entry4FS childefs in efs.ChildEntries)
                {
                    FindAndSetShortName(childefs, pathsofar);
                }
            }
        }


        /***************************************************************************************************
         * 
         *  Main Section, SAVE
         * 
         ***************************************************************************************************/

        public void Pack(string appvfilename, int compressiontype, bool UpdateVersion, BackgroundWorker worker = null, int startpct = 0, int endpct = 100)
        {
            // err collects the native error text and exception messages and finally becomes
            // DebugSaveLog.
            string err = "";
            // A single buffer is reused for each native call and cleared before each reuse.
            StringBuilder sberr = new StringBuilder(64000);
            try
            {
                // Step 1: Create a package
                IntPtr Writer = CreatePackageClass(new StringBuilder(appvfilename),
                    compressiontype,
                    sberr);
                // The writer handle must stay open for every ProcessWriteIngredient and
                // SaveWithManifest call and is released by CloseWriter at the end.
                err += sberr.ToString();
 
                // Finalize Inplace
                //
                TimeStamp4Write = DateTime.Now;

                // Step 2: Ingredient dat files of set
                Ingredient win = ingredients.FindIngredientByPackageName(s_registry);
                // The virtual registry is written back over its extracted file before packaging,
                // so registry edits are included.
                if (win != null)
                {
                    win.SourceName = win.SourceName;
                    // The target is the extracted file's local path, which Step 3 then copies into
                    // the package.
                    virtualregistry.WriteFile(win.SourceName);
                }

                // wim must be found for the non-update branch, which writes to wim.SourceName.
                // Without it, the exception handler below is reached.
                Ingredient wim = ingredients.FindIngredientByPackageName(s_appxmanifest);
                // With UpdateVersion, the manifest gets a new version GUID and the package history
                // gets a matching entry with the shared timestamp.
                if (UpdateVersion)
                {
                    // The same GUID goes to both the manifest and the history, so the two record
                    // the same version.
                    string newGuid = Guid.NewGuid().ToString();

                    // What is the update process to use if the AppxManifest is not set?
                    //
                    DebugSaveLog += UpdateSaveManifest_Version(newGuid);
                    DebugSaveLog += AddHistory(newGuid, TimeStamp4Write);
                }
                else
                {
                    // Write Manifst back into memory...
                    // Special Debug Processing for AppxManifest
                    //
                    DebugSaveLog += appxmanifest.WriteOutManifest(wim.SourceName);
                }
                // Also, cannot write out FileSystemMetadata and checkpoint values until we sort them out in the Ingredient list
                filesystemmetadata.WriteOutFile(ingredients.FindIngredientByPackageName(s_filesystemmetadata).SourceName);

                // Processing step reporting logic
                // startpct - endpct. 
                //
                int transferredProgress = startpct;
                // packageProgress is the share of the startpct to endpct range given to each
                // ingredient, leaving one share for the manifest.
                double packageProgress = 0;
                if (ingredients.IngredientList.Count > 0)
                {
                    // For example, 0 to 100 with 9 ingredients gives 100 / 10 = 10 per file.
                    packageProgress = (double)(endpct - startpct) / ((double)ingredients.IngredientList.Count+1);
                }

                // Step 3: Add rest of Ingredients
                //
                if (wim != null)
                {
                    // The ingredient copy runs only when a manifest ingredient exists, which keeps
                    // a package from being written without one.
                    foreach (Ingredient ing in ingredients.IngredientList)
                    {
                        // The manifest is skipped here because Step 4 writes it separately through
                        // SaveWithManifest.
                        if (!ing.PackageName.Equals(s_appxmanifest))
                        {
                            StringBuilder from = new StringBuilder(ing.SourceName);
                            StringBuilder to = new StringBuilder(ing.PackageName);
                            // Every ingredient is written with the same "appv/vfs-file" type
                            // string, whatever its kind.
                            StringBuilder fAndMType = new StringBuilder("appv/vfs-file");

                            sberr.Clear();
                            // A negative result is written into err as a hex banner, but the loop
                            // keeps writing the remaining ingredients.
                            Int64 thisresult = ProcessWriteIngredient(Writer,
                                from,
                                to,
                                fAndMType,
                                sberr);
                            err += sberr.ToString();
                        
                            if (thisresult < 0)
                            {
                                err += "\n****************************************  " + thisresult.ToString("x") + "  *************************************************";
                            }


                            // transferredProgress begins at startpct. With startpct 0 and 10 per
                            // file, the third file reports 3 * 10 * 100 = 3000.
                            transferredProgress++;
                            if (worker != null)
                            {
                                worker.ReportProgress((int)(transferredProgress * packageProgress * 100));
                            }
                        }
                    }
                }

                // Step 4: Add AppxManifest.xml
                //
                if (wim != null)
                {
                    // The manifest is added after every other ingredient, using its local path.
                    StringBuilder from = new StringBuilder(wim.SourceName);

                    sberr.Clear();
                    SaveWithManifest(Writer,
                        from,
                        sberr);
                    err += sberr.ToString();

                    // The end of the range is reported only after the manifest is written.
                    if (worker != null)
                        worker.ReportProgress(endpct * 100);
                }
                else
                {
                    // Without a manifest ingredient, the failure is logged and noted in err, and
                    // the writer is still closed below.
                    DumpToEventlog(1, "Missing AppxManifest.xml in ingredients", (int)TMEventIDs.GeneralError);
                    err += "\nABORT: Missing AppxManifest.xml in ingredients.";
                }

                // Step 5: Close Dumpfile
                CloseWriter(Writer);
            }
            catch (System.Exception ex)
            {
                // Any exception in the steps above reaches here. The user sees a generic error
                // message, the detail goes to err, and CloseWriter is not called for that handle.
                MessageBox.Show("Error saving file.", "SellaLor Error", MessageBoxButton.OK, MessageBoxImage.Error);
                err += "\nUnexpected packaging exception = " + ex.Message;
            }
            
            // DebugSaveLog is replaced by err here, so this call's earlier appends to it are lost.
            DebugSaveLog = err;
        }


        /// <summary>
        /// Case-insensitive linear search of the main list only. The first match wins, and null is
        /// returned when nothing matches. Block map and content-types entries are never found here.
        /// </summary>
        public Ingredient FindIngredient_ByPackageName(string packagename)
        {
            foreach (Ingredient ingredienttest in ingredients.IngredientList)
            {
                if (ingredienttest.PackageName.ToUpper().Equals(packagename.ToUpper()))
                {
                    return ingredienttest;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over the list holding the block map and content-types entries.
        /// </summary>
        private Ingredient FindNonBlockIngredient_ByPackageName(string packagename)
        {
            foreach (Ingredient ingredienttest in ingredients.NonBlockMapIngredientList)
            {
                if (ingredienttest.PackageName.ToUpper().Equals(packagename.ToUpper()))
                {
                    return ingredienttest;
                }
            }
            return null;
        }

       
        /// <summary>
        /// Changes the parsed manifest first and then saves it over the extracted file, so Pack
        /// packages the updated version. If there is no manifest ingredient, only the in-memory
        /// copy changes.
        /// </summary>
        public string UpdateSaveManifest_Version(string NewPackageVersionGuid)
        {
            // The returned text only marks the start and end of the update; it carries no result
            // from the manifest calls.
            string ReturnDebugMsg = "\n\tStart UpdateManifest_Version";

            if (appxmanifest != null)
            {
                appxmanifest.UpdateManifest_VersionInfo(NewPackageVersionGuid);

                // Now write it back to the Ingredient File...
                //
                Ingredient ingredient = FindIngredient_ByPackageName(s_appxmanifest);

                if (ingredient != null)
                {
                    appxmanifest.WriteOutManifest(ingredient.SourceName);
                }
            }

            return ReturnDebugMsg + "\n\tEnd UpdateManifest_Version";
        }

        /// <summary>
        /// Adds an entry with this GUID and timestamp to each ingredient named PackageHistory.xml,
        /// ignoring case. If there is none, nothing changes. An exception stops the loop, is logged
        /// at level 1, and its message is added to the returned text.
        /// </summary>
        public string AddHistory(string NewPackageVersionGuid, DateTime Timestamp)
        {
            string DebugMsg = "\nStart AddHistory";

            try
            {
                foreach (Ingredient ingredient in ingredients.IngredientList)
                {
                    if (ingredient.PackageName.ToUpper().Equals(s_packagehistory.ToUpper()))
                    {
                        DebugMsg += "\n\tFile found.";
                        PackageHistory History = new PackageHistory();
                        // Each PackageHistory instance handles one file and returns its own debug
                        // text.
                        DebugMsg += History.AddToHistoryFile(ingredient.SourceName, NewPackageVersionGuid, Timestamp);
                    }
                }
            }
            catch (System.Exception ex)
            {
                DumpToEventlog(1, "Packing: Unexpected exception occurred in HIstory processing: " + ex.Message, (int)TMEventIDs.GeneralError);
                DebugMsg += "\n\tERROR " + ex.Message;
            }

            DebugMsg += "\nEnd AddHistory";
            
            return DebugMsg;

        }

        /// <summary>
        /// Writes the in-memory filesystem metadata over each ingredient named
        /// FilesystemMetadata.xml, ignoring case, and returns the gathered debug text. Exceptions
        /// are logged and reported in that text.
        /// </summary>
        public string UpdateMetaDataFile()
        {
            string DebugMsg = "\nStart UpdateFileSystemMetaDataFile";

            try
            {
                foreach (Ingredient ingredient in ingredients.IngredientList)
                {
                    // Special Processing for FileSystemMetaData.xml
                    //
                    if (ingredient.PackageName.ToUpper().Equals(s_filesystemmetadata.ToUpper()))
                    {
                        DebugMsg += filesystemmetadata.WriteOutFile(ingredient.SourceName);
                        DebugMsg += "\n\tWrite completed.";

                    }
                }
            }
            catch (System.Exception ex)
            {
                DumpToEventlog(1, "Packing: Unexpected exception occurred in FileSystemMetaData processing: " + ex.Message, (int)TMEventIDs.GeneralError);
                DebugMsg += "\n\tERROR " + ex.Message;
            }

            DebugMsg += "\nEnd UpdateFileSystemMetaDataFile";
            
            return DebugMsg;
        }


        // Functions Add/Delete Files - Must be updated together.
        //
        public Ingredient AddAFileToPackage2(string source, string relativedestinationfolder, string destinationfilename)
        {
            // Adding a File:  
            //      Append a file into the Temp Folder;
            //      Add an Ingredient entry into the ingredient list;
            //      Add path/file name into (Filesystemmetadata.xml) data;
            //      If the destination file for the ingredient is stream map, then place it into Stream Map list
            //          and add to publishing...
            //
            Ingredient NewIngredient = null;

            // First check that source file exists
            FileInfo src = new FileInfo(source);
            // A missing source is not an error: nothing is copied and null is returned.
            if (src.Exists)
            {
                // The destination folder must already exist or CopyTo throws; CreateFoldersFor can
                // create the folders under the temp base.
                string fulldestination = ingredients.BaseLocalTempFolder + @"\" + relativedestinationfolder + @"\" + destinationfilename;

                // See if target file exists
                bool ShouldOverWrite = false;

                // Overwriting is allowed only when the destination already exists; otherwise
                // CopyTo creates the file.
                FileInfo existing = new FileInfo(fulldestination);
                if (existing.Exists)
                {
                    ShouldOverWrite = true;
                }

                // don't copy file to itself.
                if (!(src.FullName.Equals(existing.FullName)))
                {
                    // Skipped when the source already is the destination, because copying a file
                    // onto itself would fail.
                    src.CopyTo(fulldestination, ShouldOverWrite);
                }

                // Try to find an ingredient in the list already, via packagename
                // If one Exists, no need to addto ingredients list, otherwise add it, and add to metadata file.
                //
                NewIngredient = ingredients.FindIngredientByPackageName(relativedestinationfolder + @"\" + destinationfilename);

                // Replacing a file that is already an ingredient only updates its recorded size.
                // The method then returns null, because no new ingredient was created.
                if (ShouldOverWrite && (NewIngredient != null))
                {
                    // Resync info in ingredient...
                    if (NewIngredient != null)
                    {
                        NewIngredient.UncompressedSize = src.Length;
                        NewIngredient = null;
                    }
                }
                else
                {
                    // In every other case a new ingredient is appended directly to IngredientList,
                    // bypassing AddToList. This includes a destination file that exists but has no
                    // ingredient.
                    NewIngredient = new Ingredient(fulldestination, relativedestinationfolder + @"\" + destinationfilename);
                    NewIngredient.UncompressedSize = src.Length;

                    ingredients.IngredientList.Add(NewIngredient);

                    string destinationtype = NewIngredient.PackageName;

                    // Package names starting with "Root" are file-system content and are listed in
                    // the filesystem metadata. All others are added to the stream map's publishing
                    // list.
                    if (destinationtype.StartsWith("Root"))  // goes into filesystemmetadata.xml
                    {
                        // The short name is the text after the last backslash of the path that
                        // StaticClass.GetShortPath returns. For example, "C:\T\Root\LONGFI~1.TXT"
                        // gives "LONGFI~1.TXT".
                        string shortPath = StaticClass.GetShortPath(fulldestination);
                        int result = shortPath.LastIndexOf(@"\") + 1;
                        filesystemmetadata.AddFileToFileSystemMetaData(NewIngredient.PackageName, shortPath.Substring(result));
                    }
                    else
                    {
                        // Must go into Stream Map Publishing, one of the other variants...
                        Ingredient streammapIngredient = FindIngredient_ByPackageName(s_streammap);
                        // The stream map is read from its extracted file, changed and written back
                        // over it, so Pack packages the new entry. This requires a stream map
                        // ingredient to exist.
                        StreamMap streammap = new StreamMap(streammapIngredient.SourceName);  // Read the file
                        streammap.AddToPublishing(NewIngredient.PackageName);
                        streammap.WriteFile(streammapIngredient.SourceName);
                    }
                }
            }
            // The result is null when the source is missing or an existing ingredient was
            // resynced, and the new ingredient otherwise.
            return NewIngredient;
        }
       
        // Function appear to be old fixup routine.
        //
        public void AddAFileToPackage(string source, string fulldestination)
        {
            // Unlike AddAFileToPackage2, this method takes a full local destination and reports
            // problems to DebugOpenLog and the event log instead of through a return value.
            try
            {
                // Adding a File:  
                //      Append a file into the Temp Folder.
                //      Add an Ingredient entry into the ingredient list.
                //      Add path/file name into (Filesystemmetadata.xml) data.
                //      If the destination file for the ingredient is stream map, then place it into Stream Map list
                //          and add to publishing...
                //

                FileInfo src = new FileInfo(source);
                if (src.Exists)
                {
                    // Destinations outside the current temp folder are ignored without any
                    // message.
                    if (fulldestination.Contains(_TempFolder))
                    {
                        // The + 1 drops the backslash after the temp folder. For example, temp
                        // "C:\T\abc" and destination "C:\T\abc\Root\x.dll" give "Root\x.dll".
                        string relativedestination = fulldestination.Substring(_TempFolder.Length + 1);

                        // See if target file exists
                        bool ShouldOverWrite = false;

                        FileInfo existing = new FileInfo(fulldestination);
                        if (existing.Exists)
                        {
                            ShouldOverWrite = true;
                        }
                        // The file is always copied, so an existing destination is overwritten.
                        src.CopyTo(fulldestination, ShouldOverWrite);

                        // Only a file that did not exist before is registered. Overwriting an
                        // existing file leaves the ingredient list, metadata and stream map
                        // unchanged.
                        if (!ShouldOverWrite)
                        {
                            string PackagePath = relativedestination;
                            // This goes through AddToList, whereas AddAFileToPackage2 appends to
                            // IngredientList directly.
                            Ingredient NewIngredient = new Ingredient(fulldestination, PackagePath);
                            ingredients.AddToList(NewIngredient);

                            string destinationtype = NewIngredient.PackageName;

                            if (destinationtype.StartsWith("Root"))  // goes into filesystemmetadata.xml
                            {
                                string shortPath = StaticClass.GetShortPath(fulldestination);
                                int result = shortPath.LastIndexOf(@"\") + 1;

                                // Looked up before the metadata null check, because it is needed
                                // only to load the metadata when it is missing.
                                Ingredient filesystemmetadataIngredient = FindIngredient_ByPackageName(s_filesystemmetadata);

                                // Read it in from file
                                if (filesystemmetadata == null)
                                {
                                    // Lazy load: if filesystemmetadata has been cleared, it is
                                    // rebuilt from the extracted file before the new entry is
                                    // added.
                                    filesystemmetadata = new FileSystemMetaData();
                                    filesystemmetadata.ReadInExistingFile(filesystemmetadataIngredient.SourceName);
                                }

                                filesystemmetadata.AddFileToFileSystemMetaData(NewIngredient.PackageName, shortPath.Substring(result));
                            }
                            else
                            {
                                // Must go into Stream Map Publishing, one of the other variants...
                                Ingredient streammapIngredient = FindIngredient_ByPackageName(s_streammap);
                                // Non-Root destinations are added to the stream map's publishing
                                // list, read from and written back to the extracted stream map
                                // file.
                                StreamMap streammap = new StreamMap(streammapIngredient.SourceName);  // Read the file
                                streammap.AddToPublishing(NewIngredient.PackageName);
                                streammap.WriteFile(streammapIngredient.SourceName);
                            }
                        }
                    }
                }
                else
                {
                    // A missing source is only informational (level 2), so it reaches the event
                    // log only when the threshold is 2 or higher.
                    DumpToEventlog(2, "Packing: File \"" + source + "\" does not exist.", (int)TMEventIDs.GeneralInfo);
                    DebugOpenLog += "\n\tERROR: File \"" + source + "\" does not exist.";
                }

            }
            catch (System.Exception ex)
            {
                // Exceptions from copying or from the metadata and stream map updates are reported
                // but not rethrown.
                DumpToEventlog(1, "Packing: Unexpected exception occurred in Adding a file processing: " + ex.Message, (int)TMEventIDs.GeneralError);
                DebugOpenLog += "\n\tERROR: " + ex.Message;
            }

        }

        // Function: CreateFoldersFor 
        //      - Create a folder local to the _TempFolder if app needs a named folder
        //        in order to prevent a exception for a path not found in the Add prototypes 
        //
        // Inputs: 
        //    BaseFolder... the path to the _TempFolder
        //    Filename... The Root\VFS\folder1\folder2\file.txt filename (translated)
        //
        // Outputs:
        //      - return a string of Folders Created
        //
        private string CreateFoldersFor(string BaseFolder, string Filename)
        {
            // For example, base "C:\T" and "Root\VFS\a\b.txt" ensure that "C:\T\Root",
            // "C:\T\Root\VFS" and "C:\T\Root\VFS\a" exist.
            string ReturnString = "";

            // The last segment is the file name, which is why the loop stops one segment short.
            string[] foldersandfile = Filename.Split(new char[] { '\\' });

            string FullPath = BaseFolder;
            // Don't want to create files/folders...
            for (int i = 0; i < (foldersandfile.Length - 1); i++)
            {
                // The path is built up one segment at a time, so each parent is checked before its
                // child.
                FullPath += @"\" + foldersandfile[i];

                // Only create if does not exist...
                DirectoryInfo di = null;
                try
                {
                    di = new DirectoryInfo(FullPath);
                }
                catch
                {
                }

                // A DirectoryInfo that could not be built is treated the same as a missing folder,
                // and creating it is attempted.
                if ((di == null) || (!di.Exists))
                {
                    ReturnString += "\n\tCreating temp folder " + FullPath;

                    Directory.CreateDirectory(FullPath);
                }
            }

            return ReturnString;
        }

        // Translate with contents, Package to Local
        //
        private string TranslatePkgStringToLocal(string packagename)
        {
            // Decodes only %20, %7B and %7D and turns forward slashes into backslashes. For
            // example, "Root/VFS/My%20App" becomes "Root\VFS\My App". Other percent sequences are
            // left as they are.
            return packagename.Replace("%20", " ").Replace("%7B", "{").Replace("%7D", "}").Replace('/','\\');
        }

        // Translate with contents, Local to Package
        //
        private string TranslateLocalStringToPkg(string localname)
        {
            // The exact inverse of TranslatePkgStringToLocal for spaces, braces and backslashes.
            // For example, "Root\VFS\My App" becomes "Root/VFS/My%20App".
            return localname.Replace(" ", "%20").Replace("{", "%7B").Replace("}", "%7D").Replace('\\','/');
        }
    } ;


    // Content-Types Section
    //

    public class CT_Default
    {
        /// <summary>
        /// Holds the ContentType and Extension pair of a Default entry in the Open Packaging
        /// Conventions content-types part.
        /// </summary>
        public string ContentType {get;set;}
    	public string  Extension {get;set;}
    }

    /// <summary>
    /// Holds the ContentType and PartName pair of an Override entry in the content-types part. Such
    /// an entry applies to a single named part rather than to an extension.
    /// </summary>
    public class CT_Override
    {
        public string ContentType {get;set;}
    	public string  PartName {get;set;}
    }


}
