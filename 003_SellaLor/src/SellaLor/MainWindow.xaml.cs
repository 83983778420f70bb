/*
 * Drives the main window's handling of a loaded App-V package and of the tool's own settings. The
 * Clearout_ methods hide the progress rows and empty per-tab state. Display_PackageUI fills each
 * tab in a fixed order and reports a percentage after each one, either through a BackgroundWorker
 * or by pumping the dispatcher directly. CopyFromUI_PackageUI walks the same tabs in the same
 * order to write edits back before a save. Tool settings move between HKCU registry values, TC_
 * fields and controls: ReadToolConfigurationFromRegistry loads them and pushes them into the UI,
 * and WriteToolConfigurationToRegistry writes the controls, exclusion lists and policy flags back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.IO.Compression;
using System.Net.Cache;
using System.Net.Http;
using System.Runtime;
using System.Security.Cryptography;
using System.Windows.Forms;   
using System.Windows.Threading;
using System.Xml.Serialization;
using SellaLor;
using Xceed.Wpf.Toolkit;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using System.Runtime.InteropServices.ComTypes;
using RepackageAppV;
using IAPP = RepackageAppV.IAPP;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        //---------------------------------------------------------------------------------------------
        //
        // A handful of things are handled first directly to handle any initialization on the first or 
        // only time there is a .AppvPackage file to be worked with.
        //
        //---------------------------------------------------------------------------------------------
        #region AppV Repackage
        /// <summary>
        /// This is run once at the start.  It initialize the user area common 
        /// to all Appv Packages.
        /// </summary>
        /// 
        public void Clearout_PackageUI_General()
        {
            // Resets only the package name and the progress rows. Each tab's own Clearout_ method
            // is responsible for emptying that tab's data.
            TB_PackageName.Text = "";

            // Collapsed rather than Hidden, so the layout reserves no space for these rows until
            // they are made visible again.
            Label_Progress_Read.Visibility = Visibility.Collapsed;
            Progress_Read.Visibility = Visibility.Collapsed;
            Text_Progress_Read.Visibility = Visibility.Collapsed;

            Label_Progress_Analyze.Visibility = Visibility.Collapsed;
            Progress_Analyze.Visibility = Visibility.Collapsed;
            Text_Progress_Analyze.Visibility = Visibility.Collapsed;

            Label_Progress_Display.Visibility = Visibility.Collapsed;
            Progress_Display.Visibility = Visibility.Collapsed;
            Text_Progress_Display.Visibility = Visibility.Collapsed;

            Label_Progress_SaveAppV.Visibility = Visibility.Collapsed;
            Progress_SaveAppV.Visibility = Visibility.Collapsed;
            Label_Progress_SaveAppV.Visibility = Visibility.Collapsed;

            Progress_SaveCfg.Visibility = Visibility.Collapsed;
            Text_Progress_SaveCfg.Visibility = Visibility.Collapsed;
            Text_Progress_SaveCfg.Visibility = Visibility.Collapsed;

            Label_Progress_SaveCI.Visibility = Visibility.Collapsed;
            Progress_SaveCI.Visibility = Visibility.Collapsed;
            Text_Progress_SaveCI.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This displays everything needed when loading the .AppvPackage file.  It 
        /// uses private routines to do the real work separate for example from analyzing 
        /// the .appxmanifest when it is saved.
        /// </summary>
        /// 
        public void Display_PackageUI(BackgroundWorker worker)
        {
            // Current_RepackageAppV must already be set before this runs, because its temp folder
            // is read for the status text before anything else.
            State.Text = "Displaying: \"" + Current_RepackageAppV.GetTempFolder() + "\"...";
            // Progress jumps by 5 after most tabs, but by 25 after the virtual registry and by 30
            // after the virtual files, so the bar reads 0, 5, 10, 15, 40, 70, 75, 80, 85, 90, 95
            // and ends at exactly 100.
            DisplayerProgress(worker,  0);

            // Display_General runs first so that the title and the state text reflect whether
            // unpacking succeeded before the other tabs are filled.
            Display_General();
            DisplayerProgress(worker, 5);

            Display_Tab_Properties();
            DisplayerProgress(worker, 10);

            Display_Tab_Settings();
            DisplayerProgress(worker, 15);

            Display_Tab_VRegistry();
            DisplayerProgress(worker, 40);

            Display_Tab_VFiles();
            DisplayerProgress(worker, 70);

            Display_Tab_Applications();
            DisplayerProgress(worker, 75);

            Display_Tab_Extensions();
            DisplayerProgress(worker, 80);

            Display_Tab_TerminateChildProcesses();
            DisplayerProgress(worker, 85);

            Display_Tab_Scripts();
            DisplayerProgress(worker, 90);

            Display_Tab_AssetIntell();
            DisplayerProgress(worker, 95);

            Display_Tab_Improvements();
            DisplayerProgress(worker, 100);
        }

        /// <summary>
        /// Routes a percentage either to the worker or, when there is no worker, straight into the
        /// display progress bar and its text; for example, a pct of 40 shows 40%. ReportProgress
        /// requires the worker's WorkerReportsProgress to be true, and its ProgressChanged handler
        /// is what updates the UI in that case.
        /// </summary>
        private void DisplayerProgress(BackgroundWorker worker, int pct)
        {
            if(worker == null)
            {
                Progress_Display.Value = pct;
                Text_Progress_Display.Text = pct.ToString() + "%";
                // Without a worker, the caller writes to controls directly and so is on the UI
                // thread. The bar would not repaint until the whole display finished, so the
                // dispatcher is pumped after each step to let each percentage show.
                AllowUIToUpdate();
            }
            else
            {
                worker.ReportProgress(pct);
            }
        }

        /// <summary>
        /// Runs a nested dispatcher loop until a callback queued at Render priority clears
        /// frame.Continue. Items already queued at Render priority or higher, such as pending
        /// layout and render passes, are processed before it, and then PushFrame returns.
        /// </summary>
        private void AllowUIToUpdate()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Dispatcher.CurrentDispatcher is the calling thread's dispatcher, so this pumps the
            // UI only when it is called on the UI thread.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new DispatcherOperationCallback(delegate (object parameter)
            {
                frame.Continue = false;
                return null;
            }), null);

            // Blocks here while processing messages, until the callback sets Continue to false.
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// This displays the General Tab.
        /// </summary>
        /// 
        public void Display_General() { 
            // Shows the source package path, not the unpacked temp folder shown in the state text.
            TB_PackageName.Text = Current_RepackageAppV.SourceAppVPackageFilePath;

            // Constructing a FileInfo throws on a null or empty path, so SourceAppVPackageFilePath
            // must be set before display.
            FileInfo fi = new FileInfo(Current_RepackageAppV.SourceAppVPackageFilePath);

            // When unpacking failed, the title is left unchanged and only the status text reports
            // the failure. When unpacking succeeded but the manifest has no display name, the
            // title is also left as it was.
            if(Current_RepackageAppV.bIsUnpacked)
            { 
                // Each link of the chain is checked because a manifest may lack its in-memory
                // form, a Properties element or a DisplayName.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest != null &&
                    Current_RepackageAppV.appxmanifest.MemoryManifest.Properties != null &&
                    Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName != null)
                {
                    Title = "SellaLor - The Ultimate App-V Package Editor: " + Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.DisplayName;
                }
            }
            else
            {
                State.Text = "App-V file failed to unpack successfully.";
            }
        }

        /// <summary>
        /// This copies UI to their corresponding data structures to be
        /// ready to save to . 
        /// </summary>
        /// 
        public void CopyFromUI_PackageUI()
        {
            // Follows the same tab order as Display_PackageUI, so every tab writes its edits back
            // into the package data before a save.
            CopyFromUI_General();
            CopyFromUI_Tab_Properties();
            CopyFromUI_Tab_Settings();
            CopyFromUI_Tab_VRegistry();
            CopyFromUI_Tab_VFiles();
            CopyFromUI_Tab_Applications();
            CopyFromUI_Tab_Extensions();            
            CopyFromUI_Tab_TerminateChildProcessess();
            CopyFromUI_Tab_Scripts();
            CopyFromUI_Tab_Improvements();            
        }

        public void CopyFromUI_General()
        {
        }

        /// <summary>
        /// Formats a count in groups of three by peeling off billions, millions and thousands in
        /// turn. Once a leading group exists, later groups are zero-padded to three digits. For
        /// example, 1002003045 yields 1, then 002, then 003, then 045, giving 1,002,003,045, and
        /// 999 stays 999. Values of a trillion or more keep the billions group unsplit, so
        /// 1234000000000 gives 1234,000,000,000. Negative values skip every branch and come back
        /// without separators.
        /// </summary>
        private String DisplayWithCommas(long value)
        {
            string vwc = "";

            long bil = 1000000000;
            long mil = 1000000;
            long k =   1000;

            long remainder = value;

            long tmp;

            // The billions group is never padded because, when present, it is always the leading
            // group.
            if (remainder >= bil)
            {
                tmp = (remainder / bil);
                vwc = vwc + tmp.ToString() + ",";
                remainder = remainder - (tmp * bil);
            }

            if (remainder >= mil)
            {
                tmp = (remainder / mil);

                if (vwc.Length > 0)
                {
                    vwc = vwc + tmp.ToString("D3") + ",";
                }
                else
                {
                    vwc = vwc + tmp.ToString() + ",";
                }

                remainder = remainder - (tmp * mil);
            }
            else
            {
                // A zero millions group that follows a billions group still needs its 000
                // placeholder. For example, 1000000500 gives 1, then 000, then 000, then 500,
                // giving 1,000,000,500.
                if (vwc.Length > 0)
                    vwc = vwc + "000,";
            }

            if (remainder >= k)
            {
                tmp = remainder / k;

                if (vwc.Length > 0)
                {
                    vwc = vwc + tmp.ToString("D3") + ",";
                }
                else
                {
                    vwc = vwc + tmp.ToString() + ",";
                }

                remainder = remainder - (tmp * k);
            }
            else
            {
                if (vwc.Length > 0)
                    vwc = vwc + "000,";
            }

            // The last group is padded only when something precedes it, so 45 alone stays 45,
            // while 3045 ends in 045 and gives 3,045.
            if (vwc.Length > 0)
            {
                vwc = vwc + remainder.ToString("D3");
            }
            else
            {
                vwc = remainder.ToString();
            }

            return vwc;
        }

        #endregion
        //---------------------------------------------------------------------------------------------
        //
        // The Tool Configuration is stored in the registry and is maintained each time an
        // App-V Package is loaded and the configuration is read and changed and when a new
        // App-V Package is loaded the UI is repopulated with the latest configuration.
        //
        //---------------------------------------------------------------------------------------------
        #region Tool Misc Configuration

        /// <summary>
        /// Reads the Tool Configuration from the registry and initializes the GUI.
        /// </summary>
        /// 
        private void ReadToolConfigurationFromRegistry()
        {
            // Reads from HKCU\Software and then the tool's nested subkeys. When either nested key
            // is absent, the TC_ fields keep their current values, and only the UI sync at the end
            // of the method runs.
            RegistryKey rkey1 = Registry.CurrentUser.OpenSubKey("Software");
            RegistryKey rkey2 = rkey1.OpenSubKey("LorroTia", true);

            if (rkey2 != null)
            {
                RegistryKey rkey3 = rkey2.OpenSubKey("SellaLor", false);

                if (rkey3 != null)
                {
                    // Each value is read in its own try, so a malformed value leaves just that
                    // field as it was. Convert.ToBoolean of a missing (null) value returns false
                    // rather than throwing, so an absent entry sets the field to false.
                    try { TC_ClearTempOnExit = System.Convert.ToBoolean(rkey3.GetValue("ClearTempOnExit")); }
                    catch { }

                    // A missing DefaultCompression value converts to 0, which selects the first
                    // compression entry.
                    try { TC_DefaultCompressionIndex = System.Convert.ToInt32(rkey3.GetValue("DefaultCompression")); }
                    catch { }
                    try {
                        TC_DefaultAsNewVersion = System.Convert.ToBoolean(rkey3.GetValue("SaveAsNewVersion"));
                    } catch {  }
                    try
                    {
                        TC_DefaultGenerateCiOnSave = System.Convert.ToBoolean(rkey3.GetValue("GenerateCiOnSave"));
                    } catch {  }
                    try { TC_DefaultAutoFolder = System.Convert.ToBoolean(rkey3.GetValue("DefaultSaveToParalellFolder")); }
                    catch { }

                    // Only positive debug levels are taken, so a missing value (converted to 0) or
                    // a negative one keeps the current TC_DebugLevel.
                    try { int val = System.Convert.ToInt32(rkey3.GetValue("DebugLevel"));
                        if (val > 0)
                        {
                            TC_DebugLevel = val;
                        }
                    } catch { }

                    try {
                        // Convert.ToString of a missing value gives an empty string instead of
                        // throwing. In that case the length checks below, not the catch blocks,
                        // supply the defaults.
                        TC_CIPolicyPrimaryLevel = System.Convert.ToString(rkey3.GetValue(sReg_CIPolicyPrimaryLevel));
                    } catch { TC_CIPolicyPrimaryLevel = "PcaCertificate"; }

                    try {
                        TC_CIPolicyFallbackLevel = System.Convert.ToString(rkey3.GetValue(sReg_CIPolicyFallbackLevel));
                    } catch { TC_CIPolicyFallbackLevel = "Hash"; }
                    
                    try {
                        TC_CIPolicyDenyAudit = System.Convert.ToString(rkey3.GetValue(sReg_CIPolicyDenyAudit));
                    } catch { TC_CIPolicyDenyAudit = "None"; }

                    // Empty strings fall back to the same defaults the catch blocks use, so the
                    // three CI policy fields are never left empty after this point.
                    if (TC_CIPolicyPrimaryLevel.Length == 0) TC_CIPolicyPrimaryLevel = "PcaCertificate";
                    if (TC_CIPolicyFallbackLevel.Length == 0) TC_CIPolicyFallbackLevel = "Hash";
                    if (TC_CIPolicyDenyAudit.Length == 0) TC_CIPolicyDenyAudit = "None";

                    try {
                        // Exclusions are stored as a string array. An entry starting with a dash
                        // is a disabled exclusion with the dash stripped, and anything else is
                        // enabled; for example, -abc loads as a disabled abc. If the value is not
                        // a string array, the cast throws and the catch leaves the list unchanged.
                        String[] Exclusions = (String[])rkey3.GetValue("FileSystemAnalExclusions2");
                        // The list is cleared only when the value exists, so a missing value keeps
                        // any exclusions already held in memory.
                        if (Exclusions != null)
                        {
                            TC_FileSystemAnalExclusions2.Clear();

                            foreach (String exc in Exclusions)
                            {
                                if (exc.StartsWith("-"))
                                {
                                    TC_FileSystemAnalExclusions2.Add(new ExclusionList4LV(false, exc.Substring(1)));
                                }
                                else
                                {
                                    TC_FileSystemAnalExclusions2.Add(new ExclusionList4LV(true, exc));
                                }
                            }
                        }
                    } catch { }
                    // The label count reflects whichever list is now held, whether freshly loaded
                    // or kept from before.
                    Label_Exclusions_FS.Text = "FileSystem Analysis Exclusions (" + TC_FileSystemAnalExclusions2.Count().ToString() + ")";

                    try
                    {
                        // Uses the same dash-prefix encoding as the file system exclusions.
                        String[] Exclusions = (String[])rkey3.GetValue("RegistryAnalExclusions2");
                        if (Exclusions != null)
                        {
                            TC_RegistryAnalExclusions2.Clear();

                            foreach (String exc in Exclusions)
                            {
                                if (exc.StartsWith("-"))
                                {
                                    TC_RegistryAnalExclusions2.Add(new ExclusionList4LV(false, exc.Substring(1)));
                                }
                                else
                                {
                                    TC_RegistryAnalExclusions2.Add(new ExclusionList4LV(true, exc));
                                }
                            }
                        }
                    }
                    catch { }
                    Label_Exclusions_Reg.Text = "Registry Analysis Exclusions (" + TC_RegistryAnalExclusions2.Count().ToString() + ")";

                    try
                    {
                        // Improvement policies live in a Policies subkey. Each flag is read
                        // separately, so one bad value leaves the others intact, and a missing
                        // flag reads as false.
                        RegistryKey rkey4 = rkey3.OpenSubKey("Policies", false);
                        if (rkey4 != null)
                        {
                            try
                            {
                                _SettingsImprovementPolicies.Fix_ShortNames = System.Convert.ToBoolean(rkey4.GetValue("Fix_ShortNames"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_Shortcuts = System.Convert.ToBoolean(rkey4.GetValue("Fix_Shortcuts"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_ApplicationCapabilities = System.Convert.ToBoolean(rkey4.GetValue("Fix_ApplicationCapabilities"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_AppPaths = System.Convert.ToBoolean(rkey4.GetValue("Fix_AppPaths"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_GroupPolicies = System.Convert.ToBoolean(rkey4.GetValue("Fix_GroupPolicies"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_VCRuntimes = System.Convert.ToBoolean(rkey4.GetValue("Fix_VCRuntimes"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_KeysAndFolders = System.Convert.ToBoolean(rkey4.GetValue("Fix_KeysAndFolders"));
                            }
                            catch { }
                            
                            try
                            {
                                _SettingsImprovementPolicies.Fix_MissingShellExtensions = System.Convert.ToBoolean(rkey4.GetValue("Fix_MissingShellExtensions"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_DotNetFiles4Compile = System.Convert.ToBoolean(rkey4.GetValue("Fix_DotNetFiles4Compile"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_DotNetFiles4Remove = System.Convert.ToBoolean(rkey4.GetValue("Fix_DotNetFiles4Remove"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_DotNetLogs = System.Convert.ToBoolean(rkey4.GetValue("Fix_DotNetLogs"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_InstallerCache = System.Convert.ToBoolean(rkey4.GetValue("Fix_InstallerCache"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_WmiFlotsam = System.Convert.ToBoolean(rkey4.GetValue("Fix_WmiFlotsam"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_RegistryFlotsam = System.Convert.ToBoolean(rkey4.GetValue("Fix_RegistryFlotsam"));
                            }
                            catch { }

                            try
                            {
                                _SettingsImprovementPolicies.Fix_FileSystemFlotsam = System.Convert.ToBoolean(rkey4.GetValue("Fix_FileSystemFlotsam"));
                            }
                            catch { }

                            rkey4.Dispose();

                            // The active policies are reset from the settings only when the
                            // Policies subkey exists. Otherwise they keep whatever they held
                            // before.
                            _ActiveImprovementPolicies = _SettingsImprovementPolicies.Clone();
                        }
                    } catch { }

                    rkey3.Dispose();
                }

                rkey2.Dispose();
            }

            rkey1.Dispose();

            // From here on, controls are filled from the fields whether or not the registry keys
            // existed, so the values already in the fields show when nothing is stored.
            AutoClearOnExit.IsChecked = TC_ClearTempOnExit;

            L_DefaultCompType.SelectedIndex = TC_DefaultCompressionIndex;

            CB_DefaultAsNewVersion.IsChecked = TC_DefaultAsNewVersion;            
            CB_DefaultAutoFolder.IsChecked = TC_DefaultAutoFolder;
            CB_DefaultGenerateCiOnSave.IsChecked = TC_DefaultGenerateCiOnSave;

            // The CI policy controls are filled by a separate method, after the three TC_CIPolicy
            // fields have been given non-empty values above.
            Set_CI_Values_From_ToolConfig(true);

            DebugLevelUpDown.Value = TC_DebugLevel;

            // The lists are bound as ItemsSource, so the controls show the same collection objects
            // that WriteToolConfigurationToRegistry later reads back.
            LV_FileSystemAnalExclusions.ItemsSource = TC_FileSystemAnalExclusions2;
            LV_FileSystemAnalExclusions.InvalidateVisual();               

            LV_RegistryAnalExclusions.ItemsSource = TC_RegistryAnalExclusions2;
            LV_RegistryAnalExclusions.InvalidateVisual();

            // Each policy has an opt-in and an opt-out control set to opposite values, so exactly
            // one control of each pair starts checked.
            OptIn_ShortNames.IsChecked = _SettingsImprovementPolicies.Fix_ShortNames;
            OptOut_ShortNames.IsChecked = !_SettingsImprovementPolicies.Fix_ShortNames;

            OptIn_Shortcuts.IsChecked = _SettingsImprovementPolicies.Fix_Shortcuts;
            OptOut_Shortcuts.IsChecked = !_SettingsImprovementPolicies.Fix_Shortcuts;

            OptIn_ApplicationCapabilities.IsChecked = _SettingsImprovementPolicies.Fix_ApplicationCapabilities;
            OptOut_ApplicationCapabilities.IsChecked = !_SettingsImprovementPolicies.Fix_ApplicationCapabilities;

            OptIn_AppPaths.IsChecked = _SettingsImprovementPolicies.Fix_AppPaths;
            OptOut_AppPaths.IsChecked =!_SettingsImprovementPolicies.Fix_AppPaths;

            OptIn_GroupPolicies.IsChecked = _SettingsImprovementPolicies.Fix_GroupPolicies;
            OptOut_GroupPolicies.IsChecked = !_SettingsImprovementPolicies.Fix_GroupPolicies;

            OptIn_VCRuntimes.IsChecked = _SettingsImprovementPolicies.Fix_VCRuntimes;
            OptOut_VCRuntimes.IsChecked = !_SettingsImprovementPolicies.Fix_VCRuntimes;

            OptIn_KeysAndFolders.IsChecked = _SettingsImprovementPolicies.Fix_KeysAndFolders;
            OptOut_KeysAndFolders.IsChecked = !_SettingsImprovementPolicies.Fix_KeysAndFolders;

            OptIn_MissingShex.IsChecked = _SettingsImprovementPolicies.Fix_MissingShellExtensions;
            OptOut_MissingShex.IsChecked = !_SettingsImprovementPolicies.Fix_MissingShellExtensions;

            OptIn_DotNetFilesCompile.IsChecked = _SettingsImprovementPolicies.Fix_DotNetFiles4Compile;
            OptOut_DotNetFilesCompile.IsChecked = !_SettingsImprovementPolicies.Fix_DotNetFiles4Compile;

            OptIn_DotNetFilesRemove.IsChecked = _SettingsImprovementPolicies.Fix_DotNetFiles4Remove;
            OptOut_DotNetFilesRemove.IsChecked = !_SettingsImprovementPolicies.Fix_DotNetFiles4Remove;

            OptIn_DotNetLogs.IsChecked = _SettingsImprovementPolicies.Fix_DotNetLogs;
            OptOut_DotNetLogs.IsChecked = !_SettingsImprovementPolicies.Fix_DotNetLogs;

            OptIn_InstallerCache.IsChecked = _SettingsImprovementPolicies.Fix_InstallerCache;
            OptOut_InstallerCache.IsChecked = !_SettingsImprovementPolicies.Fix_InstallerCache;

            OptIn_WmiFlotsam.IsChecked = _SettingsImprovementPolicies.Fix_WmiFlotsam;
            OptOut_WmiFlotsam.IsChecked = !_SettingsImprovementPolicies.Fix_WmiFlotsam;

            OptIn_RegistryFlotsam.IsChecked = _SettingsImprovementPolicies.Fix_RegistryFlotsam;
            OptOut_RegistryFlotsam.IsChecked = !_SettingsImprovementPolicies.Fix_RegistryFlotsam;

            OptIn_FileSystemFlotsam.IsChecked = _SettingsImprovementPolicies.Fix_FileSystemFlotsam;
            OptOut_FileSystemFlotsam.IsChecked = !_SettingsImprovementPolicies.Fix_FileSystemFlotsam;
        }

        /// <summary>
        /// Writes the Tool Configuration to the registry.
        /// It is the same Tool Configuration so it is stored in HKeyCurrent User.
        /// </summary>
        /// 
        private void WriteToolConfigurationToRegistry()
        {
            // Opens HKCU\Software as writable and creates the tool's nested keys on the first
            // save, so later reads find them.
            var t = Registry.CurrentUser.OpenSubKey("Software", true);
            var t2 = t.OpenSubKey("LorroTia", true);
            if (t2 == null)
            {                
                t2 = t.CreateSubKey("LorroTia", true);
            }

            var t3 = t2.OpenSubKey("SellaLor", true);
            if (t3 == null)
            {
                t3 = t2.CreateSubKey("SellaLor", true);
            }

            // IsChecked is a nullable bool, so SetValue stores its text form, True or False.
            // Convert.ToBoolean reads that text back when the configuration is loaded.
            t3.SetValue("ClearTempOnExit", AutoClearOnExit.IsChecked);

            // A negative index means no selection, in which case the stored compression value is
            // left as it was. An int is stored as a DWORD, which Convert.ToInt32 reads back.
            if (L_DefaultCompType.SelectedIndex >= 0) t3.SetValue("DefaultCompression", L_DefaultCompType.SelectedIndex);

            t3.SetValue("SaveAsNewVersion", CB_DefaultAsNewVersion.IsChecked);
            t3.SetValue("DefaultSaveToParalellFolder", CB_DefaultAutoFolder.IsChecked);
            t3.SetValue("GenerateCiOnSave", CB_DefaultGenerateCiOnSave.IsChecked);

            // Value is nullable; a null leaves the stored debug level unchanged.
            if (DebugLevelUpDown.Value != null) t3.SetValue("DebugLevel", DebugLevelUpDown.Value);

            // The array is sized to the list count and every entry is written. Disabled entries
            // get a leading dash, matching how the read method decodes them, and an empty list
            // stores an empty array.
            string[] ExclusionsFS = new String[TC_FileSystemAnalExclusions2.Count];
            int i = 0;
            foreach (ExclusionList4LV exc in TC_FileSystemAnalExclusions2)
            {
                if (exc.Enabled)
                {
                    ExclusionsFS[i++] = exc.Exclusion;
                }
                else
                {
                    ExclusionsFS[i++] = "-" + exc.Exclusion;
                }
            }

            // A string array is stored as a multi-string value, which the read method casts back
            // to String[].
            t3.SetValue("FileSystemAnalExclusions2", ExclusionsFS);
            
            string[] ExclusionsReg = new String[TC_RegistryAnalExclusions2.Count];
            i = 0;
            foreach (ExclusionList4LV exc in TC_RegistryAnalExclusions2)
            {
                if (exc.Enabled)
                {
                    ExclusionsReg[i++] = exc.Exclusion;
                }
                else
                {
                    ExclusionsReg[i++] = "-" + exc.Exclusion;
                }
            }

            t3.SetValue("RegistryAnalExclusions2", ExclusionsReg);

            //-----------------------------------------------------
            //Write Policies n Configuration into the Registry
            //Written everytime so new Settings appear in Registry
            //-----------------------------------------------------
            
            RegistryKey rkey4 = t3.CreateSubKey("Policies", true);
            // CreateSubKey on the line above opens Policies if it exists or creates it. Every flag
            // is then rewritten from the settings copy, not from the active copy, so edits only to
            // the active policies are not saved.
            rkey4.SetValue("Fix_ShortNames", _SettingsImprovementPolicies.Fix_ShortNames);
            rkey4.SetValue("Fix_Shortcuts", _SettingsImprovementPolicies.Fix_Shortcuts);
            rkey4.SetValue("Fix_ApplicationCapabilities", _SettingsImprovementPolicies.Fix_ApplicationCapabilities);
            rkey4.SetValue("Fix_AppPaths", _SettingsImprovementPolicies.Fix_AppPaths);
            rkey4.SetValue("Fix_GroupPolicies", _SettingsImprovementPolicies.Fix_GroupPolicies);
            rkey4.SetValue("Fix_VCRuntimes", _SettingsImprovementPolicies.Fix_VCRuntimes);
            rkey4.SetValue("Fix_KeysAndFolders", _SettingsImprovementPolicies.Fix_KeysAndFolders);
            rkey4.SetValue("Fix_MissingShellExtensions", _SettingsImprovementPolicies.Fix_MissingShellExtensions);
            rkey4.SetValue("Fix_DotNetFiles4Compile", _SettingsImprovementPolicies.Fix_DotNetFiles4Compile);
            rkey4.SetValue("Fix_DotNetFiles4Remove", _SettingsImprovementPolicies.Fix_DotNetFiles4Remove);
            rkey4.SetValue("Fix_DotNetLogs", _SettingsImprovementPolicies.Fix_DotNetLogs);
            rkey4.SetValue("Fix_InstallerCache", _SettingsImprovementPolicies.Fix_InstallerCache);
            rkey4.SetValue("Fix_WmiFlotsam", _SettingsImprovementPolicies.Fix_WmiFlotsam);
            rkey4.SetValue("Fix_RegistryFlotsam", _SettingsImprovementPolicies.Fix_RegistryFlotsam);
            rkey4.SetValue("Fix_FileSystemFlotsam", _SettingsImprovementPolicies.Fix_FileSystemFlotsam);

            // The keys are disposed from the innermost outward, once all values have been written.
            rkey4.Dispose();
            t3.Dispose();
            t2.Dispose();
            t.Dispose();
        }
        #endregion
        //---------------------------------------------------------------------------------------------
        //
        // The tab for the applications  handles the inputs as well as saving back
        // any changes for the user to the "DOM" for the .appxmanifest
        //
        //---------------------------------------------------------------------------------------------
        #region VApps Element
        public void OneTimeInitialization_Tab_VApps()
        {
            // The about document is loaded once via FD_FromEmbedded and kept in FD_AboutVApps,
            // which VApps_Info_Click reuses on each click.
            FD_AboutVApps = FD_FromEmbedded(assname, "rtf/About_VApps.xaml");

            // The info button's content is replaced with an image, so this must run after the
            // window's controls exist and after ImageSourceInfo24 is set.
            var icon = new System.Windows.Controls.Image();
            icon.Source = ImageSourceInfo24;
            VApps_Info.Content = icon;
        }

        public void Clearout_PackageUI_Tab_Applications()
        {
            // Emptying both the application list and the viewer holder keeps a second package
            // display from stacking a new viewer on top of the previous one.
            ApplicationList.Clear();

            VIAPPHolder.Children.Clear();
        }
        public void Display_Tab_Applications()
        {
            // Clears first because this runs for each package displayed, not just once.
            Clearout_PackageUI_Tab_Applications();

            // A new viewer is built from the package's iapp data and placed in row 0 of the holder
            // grid.
            IAPP_Viewer iappUC = new IAPP_Viewer(Current_RepackageAppV.iapp);
            Grid.SetRow(iappUC, 0);
            VIAPPHolder.Children.Add(iappUC);

            // Applications are copied in manifest order. A manifest without an Applications
            // element leaves the list empty rather than throwing.
            if (Current_RepackageAppV.appxmanifest.MemoryManifest != null &&
                Current_RepackageAppV.appxmanifest.MemoryManifest.Applications != null &&
                Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application != null)
            {
                foreach (var val in Current_RepackageAppV.appxmanifest.MemoryManifest.Applications.Application)
                {
                    ApplicationList.Add(val);
                }
            }
        }
        private void VApps_Info_Click(object sender, RoutedEventArgs e)
        {
            // A new read-only RichTextBox is built on each click, styled with the improvements
            // font, size and color, and given the shared about document.
            System.Windows.Controls.RichTextBox rtb = new System.Windows.Controls.RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false;
            rtb.AcceptsTab = false;
            rtb.AllowDrop = false;
            rtb.IsReadOnly = true;
            rtb.Document = FD_AboutVApps;
            AboutIssueType vfiles = new AboutIssueType("SellaLor: About SellaLor", 
                "Regarding Package Application Elements.",
                rtb);
            // ShowDialog blocks until the about dialog is closed.
            vfiles.ShowDialog();
        }
        public void CopyFromUI_Tab_Applications()
        {
        }
        #endregion
        #region Asset Intel
        public void OneTimeInitialization_Tab_AssetIntel()
        {
            // Each button gets its own Image instance, because a WPF element can have only one
            // visual parent.
            var icon1 = new System.Windows.Controls.Image();
            icon1.Source = ImageSourceInfo24;
            AssetIntel_Info.Content = icon1;

            var icon2 = new System.Windows.Controls.Image();
            icon2.Source = ImageSourcePlus24;
            AssetIntel_Plus.Content = icon2;
        }

        public void Clearout_PackageUI_Tab_AssetIntel()
        {
            // Hidden rather than Collapsed, so the list keeps its space in the layout while no
            // package is shown.
            T_Ext2_AssetIntelList.Visibility = Visibility.Hidden;
            AssetIntel_Plus.Visibility = Visibility.Hidden;

            // The item list is cleared only when one has been assigned.
            if (T_Ext2_AssetIntelList.IaItemList != null)
            {
                T_Ext2_AssetIntelList.IaItemList.Clear();
            }
        }
        public void Display_Tab_AssetIntell()
        {
            // The controls are made visible before any null checks, so they show even when the
            // package has no asset intelligence data.
            T_Ext2_AssetIntelList.Visibility = Visibility.Visible;
            AssetIntel_Plus.Visibility = Visibility.Visible;
            AssetIntel_Info.Visibility = Visibility.Visible;

            // The list is filled from iapp.AssetIntels, not from the manifest groups. The manifest
            // checks only decide whether it is filled at all.
            if (Current_RepackageAppV.appxmanifest != null && Current_RepackageAppV.appxmanifest.MemoryManifest != null &&
                  Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups != null &&
                  Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList != null &&
                  Current_RepackageAppV.iapp != null)
            {
                T_Ext2_AssetIntelList.SetAssetIntelList(Current_RepackageAppV.iapp.AssetIntels.Items);
            }
        }
        public void AssetIntel_Plus_Click(object sender, RoutedEventArgs e)
        {
            // Creates the groups container on demand, so a package that had no asset intelligence
            // groups can gain an entry.
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups == null)
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups = new AppVManifestClasses.AssetIntelligenceGroups();
            // Each new entry carries exactly one properties object, and that same object is handed
            // to both the manifest entry and the new iapp item.
            AppVManifestClasses.AssetIntelligence a = new AppVManifestClasses.AssetIntelligence();
            a.AssetIntelligenceProperties = new AppVManifestClasses.CT_AssetIntelligencePropertiesType[1];
            a.AssetIntelligenceProperties[0] = new AppVManifestClasses.CT_AssetIntelligencePropertiesType();
            Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList.Add(a);
            Current_RepackageAppV.iapp.AssetIntels.Items.Add(new IAPP.IAPP_AssetIntel(a.AssetIntelligenceProperties[0]));
            // The list is reset with the updated items so that the new entry appears.
            T_Ext2_AssetIntelList.SetAssetIntelList(Current_RepackageAppV.iapp.AssetIntels.Items);
        }
        private void AssetIntel_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.RichTextBox rtb = new System.Windows.Controls.RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false;
            rtb.AcceptsTab = false;
            rtb.AllowDrop = false;
            rtb.IsReadOnly = true;
            // Unlike the applications tab, this document is loaded afresh on every click instead
            // of being kept in a field.
            FlowDocument fdi = FD_FromEmbedded(assname, "rtf/About_AssetIntel.xaml");
            rtb.Document = fdi;
            AboutIssueType ast = new AboutIssueType("SellaLor: About SellaLor",
                "Regarding configuring SellaLor.",
                rtb);
            ast.ShowDialog();
        }
        #endregion 
        #region Extensions
        /// <summary>
        /// Each extension area gets its icons and initial visibility from its own setup method,
        /// called here in a fixed order.
        /// </summary>
        public void OneTimeInitialization_Tab_Extensions()
        {
            OneTimeInitialization_ExtShortcuts();
            OneTimeInitialization_ExtFileTypeAssociations();
            OneTimeInitialization_ExtURLProtocols();
            OneTimeInitialization_ExtSoftwareClients();
            OneTimeInitialization_ExtApplicationCapabilities();
            OneTimeInitialization_ExtAppPaths();
            OneTimeInitialization_ExtCOMs();
            OneTimeInitialization_ExtFonts();
            OneTimeInitialization_ExtServices();
            OneTimeInitialization_ExtEnvironmentVariables();
            OneTimeInitialization_ExtSxSAssemblies();
            OneTimeInitialization_ExtShellExtensions();
            OneTimeInitialization_ExtBrowserPlugins();
            OneTimeInitialization_ExtActiveXs();

        }
        // Shortcuts
        internal void OneTimeInitialization_ExtShortcuts()
        {
            // As with the asset intelligence buttons, each button needs its own Image instance,
            // since one element cannot have two parents.
            var icon1 = new System.Windows.Controls.Image();
            icon1.Source = ImageSourceInfo24;
            ExtShortcuts_Info.Content = icon1;

            var icon2 = new System.Windows.Controls.Image();
            icon2.Source = ImageSourcePlus24;
            ExtShortcuts_Plus.Content = icon2;

            // The shortcut list and its add and disable buttons start hidden until something makes
            // them visible.
            T_Ext2_ShortcutList.Visibility = Visibility.Hidden;
            ExtShortcuts_Plus.Visibility = Visibility.Hidden;
            ExtShortcuts_Disable.Visibility = Visibility.Hidden;
        }

        // File Type Associations
        internal void OneTimeInitialization_ExtFileTypeAssociations()
        {
            // The info and add buttons each get a separate image, for the same single-parent
            // reason.
            var icon1 = new System.Windows.Controls.Image();
            icon1.Source = ImageSourceInfo24;
            ExtFileTypeAssociations_Info.Content = icon1;

            var icon2 = new System.Windows.Controls.Image();
            icon2.Source = ImageSourcePlus24;
            ExtFileTypeAssocations_Plus.Content = icon2;

            // The file type association list and its buttons start hidden, like the shortcut
            // controls.
            T_Ext2_FileTypeAssociationList.Visibility = Visibility.Hidden;
            ExtFileTypeAssocations_Plus.Visibility = Visibility.Hidden;
            ExtFileTypeAssocations_Disable.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
