/*
 * Each help button here opens a read-only rich text window showing an embedded XAML document, and
 * one handler keeps the MSIX analysis list sized to its container. The help handlers all share one
 * pattern: style a new RichTextBox with the shared Improvements font, size and color, load a
 * document with FD_FromEmbedded, and show it without blocking in an AboutIssueType window. Apply
 * All Fixes runs each fix group only when its improvement is both possible for the package and
 * enabled in the active policies. It records which tabs need refreshing, refreshes each of those
 * once at the end, and then re-runs the analysis.
 */
#pragma warning disable 0067

using System.Management.Automation;
using System.Management.Automation.Host;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using RichTextBox = System.Windows.Controls.RichTextBox;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        #region Improvements - Flotsam - Help/About

        #region Keys and Folders

        /// <summary>
        /// Each click builds a new RichTextBox and a new dialog, and Show does not block, so
        /// repeated clicks open separate windows at once.
        /// </summary>
        private void But_KeysAndFoldersAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            // These settings make the box display-only, so the user cannot edit the help text or
            // drop content into it.
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            // FD_FromEmbedded reads the document from the assembly named by assname, so this path
            // must match an embedded resource name exactly.
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementKeysAndFolders.xaml");
            rtb.Document = ds;
            // AboutIssueType takes the window title, a heading line and the element to host as its
            // content.
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Keys and Folders", rtb);
            // Show is used rather than ShowDialog, so the main window stays usable while the help
            // is open.
            newdialog.Show();
        }

        //-----------------------------------------------------------------------Missing Shell Extension Registration

        private void But_MissingShexAbout_Click(object sender, RoutedEventArgs e)
        {
            // This follows the same steps as the keys and folders help; only the resource path and
            // the heading differ.
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementMissingShellExtensions.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Missing Shell Extensions", rtb);
            newdialog.Show();
        }

        #endregion Keys and Folders

        #region Microsoft.Net Native Interface files Compilation

        /// <summary>
        /// This is the help for the NGEN compilation improvement; it uses the same display steps
        /// with its own document.
        /// </summary>
        private void But_DotNetCompileAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementDotNetCompile.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Microsoft.Net NGEN Compilation", rtb);
            newdialog.Show();
        }

        /// <summary>
        /// This is the help for removing native image files, loaded from its own embedded document.
        /// </summary>
        private void But_DotNetRemoveAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementDotNetRemove.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Microsoft.Net Native Interface files", rtb);
            newdialog.Show();
        }

        /// <summary>
        /// This is the help for the .NET log cleanup improvement.
        /// </summary>
        private void But_DotNetLogsAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementDotNetLogs.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Microsoft.Net logs", rtb);
            newdialog.Show();
        }

        #endregion Microsoft.Net Native Interface files Compilation

        #region WMI Flotsam

        /// <summary>
        /// This is the help for WMI leftovers, displayed with the shared Improvements styling.
        /// </summary>
        private void But_WmiFlotsamAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementWmiFlotsam.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding WMI related flotsam", rtb);
            newdialog.Show();
        }

        #endregion WMI Flotsam

        #region Registry Flotsam

        /// <summary>
        /// This is the help for registry bloat cleanup.
        /// </summary>
        private void But_RegistryFlotsamAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementRegistryFlotsam.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding Registry bloat", rtb);
            newdialog.Show();
        }

        #endregion Registry Flotsam

        #region Filesystem Flotsam

        /// <summary>
        /// This is the help for file system bloat cleanup.
        /// </summary>
        private void But_FileSystemFlotsamAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementFileSystemFlotsam.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding FileSystem bloat", rtb);
            newdialog.Show();
        }

        #endregion Filesystem Flotsam

        #region FileSystemMetadata Manifest ShortNames

        /// <summary>
        /// This is the help for short name errors in the file system metadata manifest.
        /// </summary>
        private void But_FileSystemManifestShortNamesAbout_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementFileSystemManifestShortNames.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About Improvements", "Regarding FileSystemMetadata ShortName Errors", rtb);
            newdialog.Show();
        }

        #endregion FileSystemMetadata Manifest ShortNames

        #endregion Improvements - Flotsam - Help/About

        #region Improvements - Plugin Detection - Help/About

        /// <summary>
        /// The plugin detection help uses its own window title but the same styling and
        /// non-blocking display as the other help windows.
        /// </summary>
        private void Improvements_Plugins_Info_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            FlowDocument ds = FD_FromEmbedded(assname, "rtf/AboutImprovementPlugins.xaml");
            rtb.Document = ds;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About plugin Detection", "Regarding Office plugin Detection Analysis", rtb);
            newdialog.Show();
        }

        /// <summary>
        /// This keeps the inner MSIX list 10 units narrower than its control; for example, a new
        /// width of 400 sets the list width to 390.
        /// </summary>
        private void T_UC_MSIX_Anal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double elementoffset = 10;
            // Widths of 10 or less are skipped, so the list width is never set to zero or to a
            // negative value.
            if (e.NewSize.Width > elementoffset)
            {
                // Any exception raised while setting the width is discarded, so a resize never
                // interrupts layout.
                try
                {
                    if (e.NewSize.Width > elementoffset)
                    {
                        T_UC_MSIX_Anal.T_MSIX_Anal_List.Width = e.NewSize.Width - elementoffset;
                    }
                }
                catch { }
            }
        }
        #endregion Improvements - Plugin Detection - Help/About

        #region Apply All Fixes button

        /// <summary>
        /// The wait cursor is set, all enabled fixes are applied, this button is marked done and
        /// disabled, the cursor is restored, and the analysis is re-run.
        /// </summary>
        private void Apply_All_Fixes_Click(object sender, RoutedEventArgs e)
        {
            // The event must come from a Button, because but is used after the fixes run.
            Button but = sender as Button;

            // OverrideCursor applies to the whole application until it is set back to null below.
            Mouse.OverrideCursor = Cursors.Wait;
            Apply_All_Fixes_ClickDetail();
            but.Content = "All Fixes Applied";
            // Disabling the button stops the same set of fixes from being applied twice from it.
            but.IsEnabled = false;
            Mouse.OverrideCursor = null;
            // The analysis is re-run with Button_ReRunAnalysis as the sender, so the improvement
            // lists reflect the package as changed by the fixes.
            Run_Analysis_Click(Button_ReRunAnalysis, null);
        }

        /// <summary>
        /// Each fix group runs only when the same flag is set in both _PossibleImprovements and
        /// _ActiveImprovementPolicies. The fixes change Current_RepackageAppV and set flags, and
        /// the tab displays are rebuilt once after all groups have run. For example, the app paths
        /// and registry leftovers fixes both set bVRegUpdated, yet Display_Tab_VRegistry runs only
        /// once.
        /// </summary>
        private void Apply_All_Fixes_ClickDetail()
        {
            // This is set by the application capabilities, app paths, policies and registry
            // leftovers fixes, and it triggers a virtual registry refresh.
            bool bVRegUpdated = false;
            // Only the policies fix sets this, and it triggers the policies tab refresh.
            bool bAppPoliciesUpdated = false;
            // Only the VC runtimes fix sets this.
            bool bSxSAssemblyUpdated = false;
            // This is set by the VC runtimes, .NET compile, .NET remove, .NET logs, installer
            // cache, WMI and file system fixes, and it triggers the virtual files refresh.
            bool bChangesMade = false;

            // before doing any work, see what options are turned off.
            // and do not process those.

            // fix shortnames in the local manifest automatically no box
            if(_PossibleImprovements.Fix_ShortNames && _ActiveImprovementPolicies.Fix_ShortNames)
            {
                // The short name fix works directly on the analysis and sets no refresh flag.
                Current_RepackageAppV.AutoFix_FileSystemManifestShortNames(_PackageAnalysis);
            }

            if (_PossibleImprovements.Fix_Shortcuts && _ActiveImprovementPolicies.Fix_Shortcuts)
            {
                // Shortcuts -----------------------------
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space.Count > 0)
                {
                    // Each shortcut issue category passes its entries one at a time to the
                    // matching single-item fix, which is the same fix its per-item button uses.
                    foreach (string entry in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space)
                    {
                        But_ShortcutIssuesFixSpaceItemDetail(entry);
                    }
                }
                // These are shortcuts that target cmd or bat files.
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_CmdBat.Count > 0)
                {
                    foreach (string entry in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_CmdBat)
                    {
                        But_ShortcutIssuesFixCmdBatItemDetail(entry);
                    }
                }
                // These are shortcuts with percent-sign issues.
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Pct.Count > 0)
                {
                    foreach (string entry in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Pct)
                    {
                        But_ShortcutIssuesFixPctItemDetail(entry);
                    }
                }
                // These are shortcuts with registry-related issues.
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Reg.Count > 0)
                {
                    foreach (string entry in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Reg)
                    {
                        But_ShortcutIssuesFixRegItemDetail(entry);
                    }
                }
                // These are shortcuts with single-slash path issues.
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash.Count > 0)
                {
                    foreach (string entry in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash)
                    {
                        But_ShortcutIssuesFixSingleSlashItemDetail(entry);
                    }
                }
            }

            // do this before SxSAssemblies so migration assist takes place here
            if (_PossibleImprovements.Fix_ApplicationCapabilities && _ActiveImprovementPolicies.Fix_ApplicationCapabilities)
            {
                // AppCapabilities -----------------------------
                But_ApplicationCapabilitiesRegistrationIssueAllDetail();
                // The file type association and capability lists are bound again from iapp, so the
                // extension views show the items as changed by the fix.
                T_Ext2_FileTypeAssociationList.SetFtaList(Current_RepackageAppV.iapp.FTAs.Items);
                T_Ext2_ApplicationCapabilitiesList.SetACList(Current_RepackageAppV.iapp.ApplicationCapabilities.Items);
                bVRegUpdated = true;
            }

            if (_PossibleImprovements.Fix_AppPaths && _ActiveImprovementPolicies.Fix_AppPaths)
            {
                // AppPaths -----------------------------
                But_AppPathIssueFixEndSlashDetail();
                // The app path fixes run in this order: trailing slash, search, path, then
                // duplicated paths. Afterward the app path and environment include views are
                // reloaded.
                But_AppPathIssueFixSearchDetail();
                But_AppPathIssueFixPathDetail();
                But_AppPathIssueFixDuplicatedPathDetail();
                T_Ext2_AppPathList.SetAppPathList(Current_RepackageAppV.iapp.AppPaths.Items);
                T_Ext2_EnvironmentVariablesIncludeList.SetEnvList(Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems);
                bVRegUpdated = true;
            }

            // also do this before SxSAssemblies so SxS can be disabled
            if (_PossibleImprovements.Fix_GroupPolicies && _ActiveImprovementPolicies.Fix_GroupPolicies)
            {
                // Policies -----------------------------
                But_PoliciesAllIssuesFixDetail();
                // The policies fix sets both flags, so the policies tab and the virtual registry
                // are both refreshed.
                bAppPoliciesUpdated = true;
                bVRegUpdated = true;
            }

            // This runs after the policies fix, as the earlier comment requires. Removal runs
            // before disabling, and then the side-by-side list view is reloaded.
            if (_PossibleImprovements.Fix_VCRuntimes && _ActiveImprovementPolicies.Fix_VCRuntimes)
            {
                // SxS Assemblies -----------------------------
                But_VCRuntimesIssuesRemoveAllDetail();
                But_VCRuntimesIssuesDisableAllDetail();
                T_Ext2_SxSAssemblies.SetSxSList(Current_RepackageAppV.iapp.SxSAssemblies.Items);
                bSxSAssemblyUpdated = true;
                bChangesMade = true;
            }

            if (_PossibleImprovements.Fix_MissingShellExtensions && _ActiveImprovementPolicies.Fix_MissingShellExtensions)
            {
            // missing shell extensions -------------------
            foreach (RepackageAppV.Analyzed_ShexInShellClothing shexverify in _PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList)
                {
                    // Each shell extension in the missing context menu list is fixed separately.
                    // The extensions tab is redrawn right away rather than through a flag.
                    But_MissingShexFixDetail(shexverify);
                }
                Display_Tab_Extensions();
            }

            if (_PossibleImprovements.Fix_DotNetFiles4Compile && _ActiveImprovementPolicies.Fix_DotNetFiles4Compile)
            {
                // Make default DotNet selections -----------------------------
                But_DotNetFileCompileAllIssueFixDetail();
                bChangesMade = true;
                // The .NET compile tab is redrawn here, and the virtual files view is refreshed
                // later through bChangesMade.
                Display_Tab_Improvement_DotNetFiles4Compile();
            }

            if (_PossibleImprovements.Fix_DotNetFiles4Remove && _ActiveImprovementPolicies.Fix_DotNetFiles4Remove)
            {
                // .Net Ni Defaults -----------------------------
                But_DotNetFileRemoveAllNiIssueFixDetail();
                bChangesMade = true;
                // The native image removal tab is redrawn after the default removal selections are
                // made.
                Display_Tab_Improvement_DotNetFiles4Remove();
            }

            if (_PossibleImprovements.Fix_DotNetLogs && _ActiveImprovementPolicies.Fix_DotNetLogs)
            {
                // DotNetLogs -----------------------------
                But_DotNetFileRemoveAllLogsIssueFixDetail();
                bChangesMade = true;
                // The .NET logs tab is redrawn after the log files are removed.
                Display_Tab_Improvement_DotNetLogs();
            }

            if (_PossibleImprovements.Fix_InstallerCache && _ActiveImprovementPolicies.Fix_InstallerCache)
            {
                // Msi Cache -----------------------------
                But_InstallerCacheAllIssuesFixDetail();
                // The installer cache tab is redrawn after the cache fix; false is passed to
                // Display_Tab_Improvement_InstallerCache.
                Display_Tab_Improvement_InstallerCache(false);
                bChangesMade = true;
            }

            if (_PossibleImprovements.Fix_WmiFlotsam && _ActiveImprovementPolicies.Fix_WmiFlotsam)
            {
                // WMI Flotsam -----------------------------
                But_WmiFlotsamCleanupAllDetail();
                bChangesMade = true;
                // The WMI leftovers tab is redrawn after cleanup.
                Display_Tab_Improvement_WmiFlotsam();
            }

            if (_PossibleImprovements.Fix_RegistryFlotsam && _ActiveImprovementPolicies.Fix_RegistryFlotsam)
            {
                // Registry Flotsam -----------------------------
                But_RegistryFlotsamCleanupAllDetail();
                bVRegUpdated = true;
                // Registry leftovers change the virtual registry rather than files, so this sets
                // bVRegUpdated instead of bChangesMade.
                Display_Tab_Improvement_RegistryFlotsam();
            }

            if (_PossibleImprovements.Fix_FileSystemFlotsam && _ActiveImprovementPolicies.Fix_FileSystemFlotsam)
            {
                // FileSystem Flotsam -----------------------------
                But_FileSystemFlotsamCleanupAllDetail();
                bChangesMade = true;
                // The file system leftovers tab is redrawn after cleanup.
                Display_Tab_Improvement_FileSystemFlotsam();
            }
            // The refresh phase starts here; each view needed by any fix is rebuilt once.
            if (bVRegUpdated)
            {
                Display_Tab_VRegistry();
            }
            if (bAppPoliciesUpdated)
            {
                Display_Tab_Improvement_Policies(false);
            }
            if (bSxSAssemblyUpdated)
            {
                Display_Tab_Improvement_VCRuntimes();
            }
            if (bChangesMade)
            {
                Display_Tab_VFiles();
            }
            // The Improvements tab is drawn last, so it reflects every change made above.
            Display_Tab_Improvements();
        }

        #endregion Apply All Fixes button
    }
}
