/*
 * Handles the File tab of the main window. It opens an App-V package, shows and edits its identity
 * properties, saves it under a computed name and folder, clears the unpacked working copy, and
 * shows help windows for the file and virtual-extension topics. Opening closes any current
 * package, unpacks the chosen file and resets the save options from their defaults. Saving builds
 * a default target from the source path and the new-version, branch and auto-folder flags, then
 * copies UI edits into the in-memory manifest before packing. Current_RepackageAppV is the state
 * that the open, display, save and clear steps share.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Security;
using System.Windows;
using SellaLor;

namespace SellaLor
{
    public partial class MainWindow
    {
        // see Tab_Improvements.cs
        /////////////////////////////////////////////////////////////////////////////// ABOUT OPEN
        private void ExtSxSAssemblies_Info_Click(object sender, RoutedEventArgs e)
        {
            // Each of these four handlers loads a help document compiled into the assembly and
            // passes it to Ext_Info with a topic line.
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_ExtSxSAssemblies.xaml");
            Ext_Info(about_docs, "Regarding virtual sis-by-side assemblies.");
        }

        private void ExtShellExtensions_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_ExtShellExtensions.xaml");
            Ext_Info(about_docs, "Regarding virtual shell extensions.");
        }

        private void ExtBrowserPlugins_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_ExtBrowserPlugins.xaml");
            Ext_Info(about_docs, "Regarding virtual browser plugins.");
        }
        private void ExtActiveXs_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_ExtActiveXs.xaml");
            Ext_Info(about_docs, "Regarding virtual ActiveX.");
        }

        /// <summary>
        /// Wraps a help document in a read-only, non-editable RichTextBox styled with the shared
        /// Improvements font and color, and shows it in an AboutIssueType window.
        /// </summary>
        internal void Ext_Info(System.Windows.Documents.FlowDocument about_docs, string line1)
        {
            System.Windows.Controls.RichTextBox UCReadMeTextBox = new System.Windows.Controls.RichTextBox();
            UCReadMeTextBox.FontFamily = ImprovementsFontFamily;
            UCReadMeTextBox.FontSize = ImprovementsFontSize;
            UCReadMeTextBox.Foreground = ImprovementsColor;
            UCReadMeTextBox.AcceptsReturn = false;
            UCReadMeTextBox.AcceptsTab = false;
            UCReadMeTextBox.AllowDrop = false;
            UCReadMeTextBox.IsReadOnly = true;
            UCReadMeTextBox.Document = about_docs;

            AboutIssueType win = new AboutIssueType("SellaLor: About SellaLor", line1, UCReadMeTextBox);
            // Show opens the window modelessly, so the main window stays usable. File_Info_Click
            // uses ShowDialog instead, which blocks until the help window closes.
            win.Show();
        }

        private void Tab_Ext_BrowserPlugin_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the scroll viewer inside the tab with fixed margins: 10 units of width and 40
            // of height.
            if (e.WidthChanged)
            {
                // A size is applied only when the result is above 64. For example, a new width of
                // 500 gives 490, which is applied, but a width of 70 gives 60, and the viewer
                // keeps its previous width.
                double w = e.NewSize.Width - 10.0;
                if (w > 64.0)
                    SV_Ext_BrowserPlugin.Width = w;
            }
            if (e.HeightChanged)
            {
                double h = e.NewSize.Height - 40.0;
                if (h > 64.0)
                    SV_Ext_BrowserPlugin.Height = h;
            }
        }


        /////////////////////////////////////////////////////////////////////////////// CLEAROUT and DISPLAY
        public void OneTimeInitialization_Tab_File()
        {
            // Puts the shared 24-pixel info icon on the File tab's help button. If
            // ImageSourceInfo24 is null at this point, the button shows an empty image.
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageSourceInfo24;
            File_Info.Content = img;
        }
        /// <summary>
        /// Empties every property field, disables Save and hides the clear-temp controls, so no
        /// stale data from a previous package stays visible.
        /// </summary>
        public void Clearout_PackageUI_Tab_Properties()
        {
            TBK_PackageName.Text = "";
            TBK_PackageIdGuid.Text = "";
            TBK_PackageVersionIdGuid.Text = "";
            TBK_PackageVersionString.Text = "";
            TBK_Publisher.Text = "";
            TBK_PackageDescription.Text = "";
            ButtonSave.IsEnabled = false;

            ClearUI_Button.Visibility = Visibility.Hidden;
            ClearUI_Text.Visibility = Visibility.Hidden;
        }

        public void Display_Tab_Properties()
        {
            // Clearing first means the fields stay blank when no manifest is loaded, rather than
            // keeping the old values.
            Clearout_PackageUI_Tab_Properties();

            // All three links in the chain must be present before any field is read. The
            // MemoryManifest's Properties and Identity are then read without further checks.
            if ((Current_RepackageAppV != null) &&
                (Current_RepackageAppV.appxmanifest != null) &&
                (Current_RepackageAppV.appxmanifest.MemoryManifest != null)
                    )
            {
                TBK_PackageName.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName;
                TBK_PackageIdGuid.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_PackageId;
                TBK_PackageVersionIdGuid.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_VersionId;
                TBK_PackageVersionString.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.Version;
                TBK_Publisher.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.PublisherDisplayName;
                TBK_PackageDescription.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.AppV_PackageDescription;
            }
            // Save is enabled even when the null check above failed and the fields are blank.
            ButtonSave.IsEnabled = true;
        }

        /// <summary>
        /// Writes the edited text boxes back into the in-memory manifest, one field each, the
        /// reverse of Display_Tab_Properties. It performs no null checks, so a package with a
        /// loaded manifest must be open when it is called.
        /// </summary>
        public void CopyFromUI_Tab_Properties()
        {
            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName = TBK_PackageName.Text;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_PackageId = TBK_PackageIdGuid.Text;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_VersionId = TBK_PackageVersionIdGuid.Text;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.Version = TBK_PackageVersionString.Text;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.PublisherDisplayName = TBK_Publisher.Text;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.AppV_PackageDescription = TBK_PackageDescription.Text;
        }


        /////////////////////////////////////////////////////////////////////////////// OPEN
        private void But_OpenEdit_Click(object sender, RoutedEventArgs e)
        {
            // Lets the user pick a single file, with .appv files offered first in the filter.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "Select the AppV package file to edit.";
            openFileDialog1.Filter = "All AppV Files|*.appv|All Files|*.*";    
            openFileDialog1.Multiselect = false;
            // ShowDialog returns a nullable bool; the cast treats only an OK result as true.
            if ((bool)openFileDialog1.ShowDialog())
            {
                Savings_Text.Visibility = Visibility.Hidden;

                string FileName = openFileDialog1.FileName;
                FileInfo file = new FileInfo(FileName);
                // Opening the file for read/write tests whether it is usable. A file that cannot
                // be opened, whether held by another process, denied, or missing, is reported as
                // locked, and nothing is opened.
                if (FileIsLocked(FileName, FileAccess.ReadWrite))
                {
                    MessageBox.Show("Package is locked.", "SellaLor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                OpenPackageFilename(FileName);
            }
        }

        private void OpenPackageFilename(string FileName)
        {
            // Any exception from closing the old package or unpacking the new one is logged, and
            // the exception goes no further.
            try
            {
                // are we current open
                if (Current_RepackageAppV != null)
                {
                    // The currently open package is fully released, its UI cleared, its data
                    // cleared and its reference dropped, before the new file is unpacked. This
                    // keeps the two packages' state from mixing.
                    Clearout_PackageUI();
                    Current_RepackageAppV.Clear();
                    Current_RepackageAppV = null;
                }

                TB_PackageName.Text = FileName;
                TryUnPack(FileName);
                // Each newly opened file starts from the default compression level, new-version
                // and auto-folder settings, not from whatever was used for the previous package.
                L_CompType.SelectedIndex = L_DefaultCompType.SelectedIndex;
                CB_AsNewVersion.IsChecked = CB_DefaultAsNewVersion.IsChecked;
                CB_AutoFolder.IsChecked = CB_DefaultAutoFolder.IsChecked;
            }
            catch (Exception ex)
            {
                // Other Error
                SELLALOR_PROVIDER.EventWriteOtherError("OpenPackageFilename: Unexpected exception occurred in FileSystemMetaData processing", ex.Message);
            }
        }


        /////////////////////////////////////////////////////////////////////////////// SAVE
        private void But_Save_Click(object sender, RoutedEventArgs e)
        {
            // Interactive save: the checkbox values drive the naming, and the null folder selects
            // the dialog path in But_AutoSaveDetail.
            But_AutoSaveDetail(CB_AsBranch.IsChecked.Value, CB_AsNewVersion.IsChecked.Value, CB_AutoFolder.IsChecked.Value, null);
        }

        /// <summary>
        /// Saves the open package. The flags pick a default target path. With folder null, the
        /// target is confirmed by a dialog, or accepted as is in command-line auto-save mode. With
        /// a folder, the package is packed straight into it with no dialog, no directory creation
        /// and no overwrite check. Nothing happens when no package is open.
        /// </summary>
        private void But_AutoSaveDetail(bool AsBranch, bool AsNewVersion, bool AutoFolder, string folder)
        {
            if (Current_RepackageAppV != null)
            {
                // All three progress bars are reset before packing so that they show only this
                // save's progress.
                Progress_SaveAppV.Value = 0;
                Text_Progress_SaveAppV.Text = "0%";

                Progress_SaveCfg.Value = 0;
                Text_Progress_SaveCfg.Text = "0%";

                Progress_SaveCI.Value = 0;
                Text_Progress_SaveCI.Text = "0%";

                // hide-show tab's left tabs
                TopLevelMenuTabs.SelectedIndex = 0;
                File_TabControlLeft.SelectedIndex = 2;

                // ask for the new package name when branching
                if (AsBranch)
                {
                    // Branching asks for a new display name. Only an OK result changes the
                    // manifest, through UpdateManifest_NewPackageName, and the refreshed identity
                    // fields are shown before the file name is built.
                    NewPackageName newPackageName = new NewPackageName(Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName);
                    newPackageName.ShowDialog();
                    if (newPackageName.finalActionIsOK)
                    {
                        Current_RepackageAppV.appxmanifest.UpdateManifest_NewPackageName(newPackageName.newName);
                        TBK_PackageName.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName;
                        TBK_PackageIdGuid.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_PackageId;
                        TBK_PackageVersionIdGuid.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.AppV_VersionId;
                        TBK_PackageVersionString.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Identity.Version;
                        TBK_PackageDescription.Text = Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.Description;
                    }
                }
                
                // build new name, folder, and package name
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "All AppV|*.appv|All Files|*.*";
                if (AsBranch)
                    saveFileDialog1.Title = "Select the new name/location for the branched AppV file.";
                else
                    saveFileDialog1.Title = "Select the new name/location for the updated AppV file.";

                // Every default path is derived from the source package path, split into parent
                // folder, full folder, base name and version suffix by UtilityPackageName.
                RepackageAppV.UtilityPackageName up = new RepackageAppV.UtilityPackageName(Current_RepackageAppV.SourceAppVPackageFilePath);
                string folderDefault = Current_RepackageAppV.SourceAppVPackageFilePath;
                string initialDirectory;

                // AsNewVersion is tested before AsBranch. If both flags arrive set, as a caller
                // other than the UI checkboxes could pass them, the new-version naming wins.
                if (AsNewVersion)
                {
                    // The file name's version is bumped by one. For example, if
                    // GetFilenameVersionOrOne returns 3 for a base name "Tool", AutoFolder gives
                    // the folder <parent>\Tool_4 and the file <parent>\Tool_4\Tool_4.appv.
                    int versionupOrOne = up.GetFilenameVersionOrOne() + 1;
                    if (AutoFolder)
                    {
                        initialDirectory = up.GetParentFolder() + "\\" + up.GetFilenameWithoutFolderOrExtensionOrUnderscore() + "_" + versionupOrOne;
                        folderDefault = initialDirectory + "\\" + up.GetFilenameWithoutFolderOrExtensionOrUnderscore() + "_" + versionupOrOne + ".appv";
                    }
                    else
                    {
                        initialDirectory = up.GetFullFolder();
                        if (folder == null)
                            folderDefault = initialDirectory + "\\" + up.GetFilenameWithoutFolderOrExtensionOrUnderscore() + "_" + versionupOrOne + ".appv";
                        else
                            folderDefault = folder + "\\" + up.GetFilenameWithoutFolderOrExtensionOrUnderscore() + "_" + versionupOrOne + ".appv";
                    }
                }
                else if (!AsBranch)
                {
                    // A plain update (neither new version nor branch) keeps the original file
                    // name. With AutoFolder, it still places the file in a new versioned sibling
                    // folder, such as <parent>\Tool_4\<original file name>.
                    int versionupOrOne = up.GetFilenameVersionOrOne() + 1;
                    if (AutoFolder)
                    {
                        initialDirectory = up.GetParentFolder() + "\\" + up.GetFilenameWithoutFolderOrExtensionOrUnderscore() + "_" + versionupOrOne;
                        folderDefault = initialDirectory + "\\" + up.GetFilenameWithoutFolder();
                    }
                    else
                    {
                        initialDirectory = up.GetFullFolder();
                        if (folder == null)
                            folderDefault = initialDirectory + "\\" + up.GetFilenameWithoutFolder();
                        else
                            folderDefault = folder + "\\" + up.GetFilenameWithoutFolder();
                    }
                }
                else
                {
                    // A branch with AutoFolder names both the folder and the file after the
                    // display name, which may just have been changed by the NewPackageName dialog
                    // above. For example, a display name of "App2" gives <parent>\App2\App2.appv.
                    if (AutoFolder)
                    {
                        initialDirectory = up.GetParentFolder() + "\\" + Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName;
                        folderDefault = initialDirectory + "\\" + Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName + ".appv";
                    }
                    else
                    {
                        initialDirectory = up.GetFullFolder();
                        if (folder == null)
                            folderDefault = initialDirectory + "\\" + up.GetFilenameWithoutFolder();
                        else
                            folderDefault = folder + "\\" + up.GetFilenameWithoutFolder();
                    }
                }

                if (folder == null)
                {
                    // The default folder is created ahead of time so that the dialog can open
                    // inside it.
                    System.IO.DirectoryInfo dirCheck = new System.IO.DirectoryInfo(initialDirectory);
                    if ((dirCheck == null) || (!dirCheck.Exists))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(initialDirectory);
                        }
                        catch (Exception ex)
                        {
                            // Other Error
                            SELLALOR_PROVIDER.EventWriteOtherError("File Save", "Exception creating default folder: " + ex.Message);
                            // If the folder cannot be created, the dialog opens in the parent
                            // folder instead. The suggested file name still points into the folder
                            // that could not be made.
                            initialDirectory = up.GetParentFolder();    // try to set to something more friendly
                        }
                    }

                    saveFileDialog1.InitialDirectory = initialDirectory;
                    saveFileDialog1.FileName = folderDefault;

                    bool save_fileok = false;
                    // In command-line auto-save, the computed path is used without asking. Its
                    // directory, the part before the last backslash, is created if missing, and
                    // the save stops if that fails.
                    if (CommandLine_AutoSave)
                    {
                        save_fileok = true;

                        // make sure folder exists
                        if (!System.IO.Directory.Exists(saveFileDialog1.FileName.Substring(0, saveFileDialog1.FileName.LastIndexOf('\\'))))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(saveFileDialog1.FileName.Substring(0, saveFileDialog1.FileName.LastIndexOf('\\')));
                            }
                            catch
                            {
                                // Other Error
                                SELLALOR_PROVIDER.EventWriteOtherError("Create Directory", "Unable to create directory " + saveFileDialog1.FileName.Substring(0, saveFileDialog1.FileName.LastIndexOf('\\')));
                                return;
                            }
                        }
                        saveFileDialog1.FileName = folderDefault;
                    }
                    else
                    {
                        if ((bool)saveFileDialog1.ShowDialog())
                        {
                            save_fileok = true;
                        }
                    }

                    if (save_fileok)
                    {
                        // try to delete the file if in use
                        if (File.Exists(saveFileDialog1.FileName))
                        {
                            try
                            {
                                File.Delete(saveFileDialog1.FileName);
                            }
                            catch
                            {
                                if (!CommandLine_AutoSave)
                                {
                                    MessageBox.Show("Unable to overwrite file, file is in use.", "SellaLor: Save Error", MessageBoxButton.OK);
                                }
                                // Other Error
                                SELLALOR_PROVIDER.EventWriteOtherError("Save Package", "Unable to overwrite package " + saveFileDialog1.FileName);
                                return;
                            }
                        }

                        if (save_fileok)
                        {
                            Constants.EnumOpcCompressionOption enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast;
                            // The list position maps to a level as follows: 0 SuperFast, 1 Fast, 2
                            // Maximum, 3 Normal. Any other index, including -1 for no selection,
                            // falls back to SuperFast. The items in L_CompType must stay in this
                            // order.
                            switch (L_CompType.SelectedIndex)
                            {
                                case 0: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast; break;
                                case 1: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Fast; break;
                                case 2: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Maximum; break;
                                case 3: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Normal; break;
                                default: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast; break;
                            }

                            // update manifest UI from UI
                            CopyFromUI_PackageUI();

                            // The UI edits were copied into the manifest just before this call, so
                            // the packed file reflects what is on screen.
                            TryPack(saveFileDialog1.FileName, enumOpcCompressionOpt, AsNewVersion, true, TC_DefaultGenerateCiOnSave);
                        }
                    }
                }
                else
                {
                    // The explicit-folder path uses the same compression mapping as the dialog
                    // path, then packs to folderDefault directly.
                    Constants.EnumOpcCompressionOption enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast;
                    switch (L_CompType.SelectedIndex)
                    {
                        case 0: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast; break;
                        case 1: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Fast; break;
                        case 2: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Maximum; break;
                        case 3: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.Normal; break;
                        default: enumOpcCompressionOpt = Constants.EnumOpcCompressionOption.SuperFast; break;
                    }

                    // update manifest UI from UI
                    CopyFromUI_PackageUI();

                    TryPack(folderDefault, enumOpcCompressionOpt, AsNewVersion, true, TC_DefaultGenerateCiOnSave);
                }
            }
        }


        /////////////////////////////////////////////////////////////////////////////// CLEAR
        private void But_ClearTemp_Click(object sender, RoutedEventArgs e)
        {
            // The clear-temp controls and the savings text are hidden after clearing, whether or
            // not a package was actually released.
            TestAndClear();
            ClearUI_Button.Visibility = Visibility.Hidden;
            ClearUI_Text.Visibility = Visibility.Hidden;
            Savings_Text.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Releases the open package only when it has been unpacked. If AutoClearOnExit is checked,
        /// it first deletes the package's local temp folder and its sibling ".Backup" folder from
        /// disk.
        /// </summary>
        private void TestAndClear()
        {
            if (Current_RepackageAppV != null)
            {
                if (Current_RepackageAppV.bIsUnpacked)
                {
                    if ((bool)AutoClearOnExit.IsChecked)
                    {
                        try
                        {
                            // Both folders are deleted recursively, and each only if it exists. A
                            // failure in either is logged, and the in-memory clear below still
                            // runs.
                            System.IO.DirectoryInfo dirCheck = new System.IO.DirectoryInfo(Current_RepackageAppV.ingredients.BaseLocalTempFolder);
                            if (dirCheck.Exists) dirCheck.Delete(true);

                            dirCheck = new System.IO.DirectoryInfo(Current_RepackageAppV.ingredients.BaseLocalTempFolder + ".Backup");
                            if (dirCheck != null)
                                if (dirCheck.Exists) dirCheck.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            // Other Error
                            SELLALOR_PROVIDER.EventWriteOtherError("Exception performing TestAndClear on temp cache", ex.Message);
                        }
                    }
                }

                // A package that was never unpacked is left open. Only an unpacked one is cleared,
                // has its reference dropped and has its UI emptied, and any exception during this
                // is logged.
                if (Current_RepackageAppV.bIsUnpacked)
                {
                    try
                    {
                        Current_RepackageAppV.Clear();
                        Current_RepackageAppV = null;
                        Clearout_PackageUI();
                    }
                    catch (Exception ex)
                    {
                        // Other Error
                        SELLALOR_PROVIDER.EventWriteOtherError("Exception performing TestAndClear on UI", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// New version and branch are mutually exclusive: checking new version unchecks and locks
        /// the branch box. The null test guards against the other checkbox not yet being assigned
        /// while the window's XAML is still loading.
        /// </summary>
        private void CB_AsNewVersion_Checked(object sender, RoutedEventArgs e)
        {
            if (CB_AsBranch != null)
            {
                CB_AsBranch.IsEnabled = false;
                CB_AsBranch.IsChecked = false;
            }
        }

        /// <summary>
        /// Unchecking new version only re-enables branch; it does not re-check it.
        /// </summary>
        private void CB_AsNewVersion_Unchecked(object sender, RoutedEventArgs e)
        {
            if (CB_AsBranch != null)
                CB_AsBranch.IsEnabled = true;
        }

        /// <summary>
        /// Checking branch locks the new-version box. That box needs no unchecking, because branch
        /// can only be checked while new version is unchecked.
        /// </summary>
        private void CB_AsBranch_Checked(object sender, RoutedEventArgs e)
        {
            if (CB_AsNewVersion != null)
                CB_AsNewVersion.IsEnabled = false;
        }

        private void CB_AsBranch_Unchecked(object sender, RoutedEventArgs e)
        {
            if (CB_AsNewVersion != null)
                CB_AsNewVersion.IsEnabled = true;
        }

        /// <summary>
        /// Same help-window construction as Ext_Info, but for the File topic. It is shown modally
        /// with ShowDialog, so the main window waits until the help is closed.
        /// </summary>
        private void File_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.RichTextBox UCReadMeTextBox = new System.Windows.Controls.RichTextBox();
            UCReadMeTextBox.FontFamily = ImprovementsFontFamily;
            UCReadMeTextBox.FontSize = ImprovementsFontSize;
            UCReadMeTextBox.Foreground = ImprovementsColor;
            UCReadMeTextBox.AcceptsReturn = false;
            UCReadMeTextBox.AcceptsTab = false;
            UCReadMeTextBox.AllowDrop = false;
            UCReadMeTextBox.IsReadOnly = true;
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_File.xaml");
            UCReadMeTextBox.Document = about_docs;

            AboutIssueType win = new AboutIssueType("SellaLor: About SellaLor", "Regarding opening/saving the App-V file.", UCReadMeTextBox);
            win.ShowDialog();
        }


        /////////////////////////////////////////////////////////////////////////////// PVT
        private bool FileIsLocked(string filename, FileAccess file_access)
        {
            try
            {
                // Opens and closes the file at once with the requested access, only to test
                // whether it can be opened.
                new FileStream(filename, FileMode.Open, file_access).Close();
                return false;
            }
            catch (System.IO.IOException)
            {
                // Any IOException counts as locked. FileNotFoundException and sharing violations
                // both derive from IOException, so a missing file also returns true, as does a
                // denied file in the next branch. Other exceptions, such as a malformed path, are
                // rethrown to the caller.
                return true;
            }
            catch (System.UnauthorizedAccessException)
            {
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
