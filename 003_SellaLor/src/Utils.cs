/*
 * Helper types for a repackaging UI. NgenComp notes the size of ngen.log in a directory when it is
 * built, writes one ngen install command per listed file, and later returns only the log text
 * added since it was built. For that reason it must be constructed before ngen runs. ScriptPath
 * pairs a display name with a stored path. UserControl_ExecutableFiles binds a list of executables
 * to a view and keeps its column sized to the view. FilesSystemItemToDisplay holds one file or
 * folder entry for display.
 */
using Microsoft.Win32;
using RepackageAppV;
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace SellaLor
{
    /// <summary>
    /// Helps with Ngen compiling
    /// </summary>
    public class NgenComp
    {
        public List<FileNameAndResult> FileNamesAndResults = new List<FileNameAndResult>();
        public string Directory;
        public string Output = string.Empty;
        /// <summary>
        /// Byte length of ngen.log when this object was built. It stays 0 if the log did not exist
        /// then, so the whole log later counts as new.
        /// </summary>
        private long origloglen;
        public NgenComp(string directory)
        {
            Directory = directory;
            GetOriginalLogLength();
        }

        private void GetOriginalLogLength()
        {
            if (File.Exists(Directory + "\\ngen.log"))
            {
                origloglen = new FileInfo(Directory + "\\ngen.log").Length;
            }
        }
        public string GetCompileScript()
        {
            string text = string.Empty;
            foreach (FileNameAndResult fileNamesAndResult in FileNamesAndResults)
            {
                // Each line quotes both the ngen.exe path in Directory and the target file, and
                // ends with a newline. An empty list gives an empty script.
                text += "\"" + Directory + "\\ngen.exe\" install \"" + fileNamesAndResult.Filename + "\" /NoDependencies\n";
            }
            return text;
        }

        public string GetLogChanges()
        {
            string text = string.Empty;
            if (File.Exists(Directory + "\\ngen.log"))
            {
                FileStream fileStream = new FileStream(Directory + "\\ngen.log", FileMode.Open, FileAccess.Read);
                Encoding encoding = Encoding.Unicode;
                // The log is decoded as UTF-16 unless the directory path contains "\v4", in which
                // case it is decoded as UTF-8.
                if (Directory.Contains("\\v4"))
                {
                    encoding = Encoding.UTF8;
                }
                if (fileStream != null)
                {
                    // A log that is the same size or smaller than at construction yields an empty
                    // string.
                    if (fileStream.Length > origloglen)
                    {
                        using (StreamReader streamReader = new StreamReader(fileStream, encoding))
                        {
                            // Seeks to the recorded byte offset so only appended text is read. For
                            // example, a log that grew from 1,000 to 1,400 bytes returns its last
                            // 400 bytes, decoded.
                            streamReader.BaseStream.Position = origloglen;
                            text = streamReader.ReadToEnd();
                        }
                    }
                    fileStream.Close();
                }
            }
            return text;
        }
    }

    public class ScriptPath
    {
        public ScriptPath(string display, string store = null)
        {
            DisplayName = display;
            // When no store path is given, StorePath falls back to the display name.
            if (store != null)
            {
                StorePath = store; return;
            }
            else StorePath = display;
        }
        public string DisplayName { get; set; }
        public string StorePath { get; set; }
    }

    public partial class UserControl_ExecutableFiles : UserControl
    {

        public UserControl_ExecutableFiles(List<IAPP_ExecutableFile> exelist)
        {
            InitializeComponent();
            T_ExecutableFileList.ItemsSource = exelist;
        }

        private void T_ExecutableFileList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is kept 2 units narrower than the control. A failure is logged to the
                // event log with level 3 rather than rethrown.
                T_ExecutableFileList_Column.Width = e.NewSize.Width - 2;
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_ExecutableFileList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }

    }

    public class FilesSystemItemToDisplay
    {
        /// <summary>
        /// The file form of the constructor, where the folder, opaque and empty flags are always
        /// false.
        /// </summary>
        public FilesSystemItemToDisplay(string fullname, string name, long length, bool isDeletion, string shortName)
        {
            FullName = fullname;
            Name = name;
            IsFolder = false;
            IsOpaque = false;
            IsEmpty = false;
            Size = length;
            IsDeletion = isDeletion;
            ShortName = shortName;
        }

        public FilesSystemItemToDisplay(string fullname, string name, bool isFolder, bool isEmpty, bool isOpaque, string shortName)
        {
            FullName = fullname;
            Name = name;
            IsFolder = isFolder;
            IsEmpty = isEmpty;
            IsOpaque = isOpaque;
            // For folders, IsDeletion mirrors isEmpty, and Size is left at 0.
            IsDeletion = isEmpty;
            ShortName = shortName;
        }

        public string FullName { get; set; }
        public string Name { get; set; }
        public bool IsFolder { get; set; }
        public bool IsOpaque { get; set; }
        public bool IsEmpty { get; set; }
        public long Size { get; set; }
        public bool IsDeletion { get; set; }
        public string ShortName { get; set; }
    }
}
