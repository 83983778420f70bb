/*
 * Builds the improvement sections of the main window from the results already held in
 * _PackageAnalysis. Each Display_Tab_Improvement_* method fills an expander's Header with a status
 * icon and a summary sentence, and its Content with a vertical list of issue lines made by
 * Create_SP_Hor_IssueContentLine. The plugins method instead rebuilds a plain list of text lines.
 * Four of the five methods also set a flag on _PossibleImprovements saying whether a fix is
 * offered for that category, so analysis must be finished before they run, and each flag reflects
 * only the latest call. Fix and About actions are wired by passing the existing click handlers
 * into the line builder; the code shown only reads the analysis and never changes the package
 * itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Security.Principal;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Microsoft.Win32;
using static System.Collections.Specialized.BitVector32;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using RepackageAppV;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the installer cache expander. When FixButtonsEnabled is false, the Remove
        /// buttons are disabled. The same flag is also passed inverted in the argument slot where
        /// the VCRuntimes listing passes an item's WasRemoved value, so with fixes disabled these
        /// lines are drawn the way removed items are.
        /// </summary>
        private void Display_Tab_Improvement_InstallerCache(bool FixButtonsEnabled = true)
        {
            StackPanel SP_Hor = new StackPanel();
            SP_Hor.Orientation = Orientation.Horizontal;
            Image Img = new Image();
            // The cleanup icon needs both conditions to hold. For example, 3 unreferenced files
            // with FixesApplied true still show the OK icon, because the analysis keeps its
            // unreferenced items after fixing.
            if ((_PackageAnalysis.AnalyzedInstallerCache.AnyUnReferenced == true)
                && (_PackageAnalysis.AnalyzedInstallerCache.FixesApplied == false))
            {
                Img.Source = ImageSourceIssueCleanup;
            }
            else
            {
                Img.Source = ImageSourceIssueOK;
            }
            SP_Hor.Children.Add(Img);
            TextBlock TB = new TextBlock();
            String HeadString = "Installer Cache Intelligent Cleanup: ";
            // Unlike the icon, the header text checks only AnyUnReferenced. After fixes are
            // applied it therefore still reports CountUnreferenced, for example "3 Unreferenced
            // files/folders are in the package."
            if (_PackageAnalysis.AnalyzedInstallerCache.AnyUnReferenced == true)
            {
                HeadString = HeadString + _PackageAnalysis.AnalyzedInstallerCache.CountUnreferenced.ToString() + " Unreferenced files/folders are in the package."
                    +" Removal saves space and prevents self-repair attempts that may fail due to immutable App-V cache files. ";
            }
            else
            {
                HeadString = HeadString + "No unreferenced files detected in the Windows Installer Cache.";
            }
            TB.Text = HeadString;
            TB.Margin = new Thickness(2, 0, 0, 0);
            TB.FontSize = ImprovementsFontSize;
            TB.FontFamily = ImprovementsFontFamily;
            TB.Foreground = ImprovementsColor;
            SP_Hor.Children.Add(TB);
            // The header and content are replaced on every call, so calling this again after a fix
            // redraws the section from the current analysis without stacking duplicates.
            Expander_Fix_InstallerCache.Header = SP_Hor;
            // Every issue line below is added to this vertical panel, which becomes the expander's
            // Content at the end of the method.
            StackPanel SP_Ver = Create_Issue_CSP();
            if (_PackageAnalysis.AnalyzedInstallerCache.AnyUnReferenced == true)
            {
                // The "Remove All" line is a 100-wide button bound to
                // But_InstallerCacheAllIssuesFix. Fix_InstallerCache is set true whenever
                // unreferenced items exist, even if FixesApplied is already true.
                StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove All", 100, null, FixButtonsEnabled, But_InstallerCacheAllIssuesFix, "Remove all of the unreferenced files/folders in the Windows installer cache.", false, !FixButtonsEnabled, But_InstallerCacheIssuesAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
                _PossibleImprovements.Fix_InstallerCache = true;
            }
            else
            {
                String ResultString = "No issues were detected with the Windows installer cache.  For more info click: ";
                // This call has no button and uses a shorter argument list. The About handler is
                // still passed, so the user can open the explanation even when nothing is wrong.
                StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine(null, 0, null, false, null, ResultString, false, But_InstallerCacheIssuesAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
                _PossibleImprovements.Fix_InstallerCache = false;
            }
            // Only unreferenced items get a line, indented 10 units under the Remove All line.
            // Each line carries the item itself and shows its path as text, with a 60-wide button
            // slot that has no caption.
            foreach (Analyzed_InstallerCacheFile item in _PackageAnalysis.AnalyzedInstallerCache.Items)
            {
                if (item.ReferencedBySomething == false)
                {
                    StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine(null, 60, item, FixButtonsEnabled, But_PoliciesAllIssuesOne, item.Path, false, !FixButtonsEnabled, null);
                    SP_Issue_Fix.Margin = new Thickness(10, 0, 0, 0);
                    SP_Ver.Children.Add(SP_Issue_Fix);
                }
            }
            Expander_Fix_InstallerCache.Content = SP_Ver;

        }

        /// <summary>
        /// Rebuilds the VCRuntimes expander. The header counts all captured runtimes, the enabled
        /// ones and the insecure ones. The content holds an optional security block followed by a
        /// list of every runtime with a Disable All action.
        /// </summary>
        private void Display_Tab_Improvement_VCRuntimes()
        {
            StackPanel SP_Hor = new StackPanel();
            SP_Hor.Orientation = Orientation.Horizontal;
            Image Img = new Image();
            // Icon priority is: OK when none are enabled, then error when any are insecure, then
            // caution. For example, EnabledCount 0 with Insecurecount 2 gives OK. The security
            // block further down can also reset the icon to OK.
            if (_PackageAnalysis.AnalyzedVCRuntimes.EnabledCount==0)
            {
                Img.Source = ImageSourceIssueOK;
            }
            else if (_PackageAnalysis.AnalyzedVCRuntimes.Insecurecount>0)
            {
                Img.Source = ImageSourceIssueError;
            }
            else
            {
                Img.Source = ImageSourceIssueCaution;
            }
            SP_Hor.Children.Add(Img);
            TextBlock TB = new TextBlock();
            TB.Text = "Publishable VCRuntimes: ";
            // Count picks the wording: 0 gives a single short sentence, 1 uses the singular, and
            // anything else uses the plural. The 1 and many branches both add a second line
            // reporting EnabledCount.
            if (_PackageAnalysis.AnalyzedVCRuntimes.Count == 0)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedVCRuntimes.Count.ToString() + " VCRuntime were captured for publishing installation.";
            }
            else if (_PackageAnalysis.AnalyzedVCRuntimes.Count == 1)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedVCRuntimes.Count.ToString() + " VCRuntime captured";
                // CountNotRemoved tells apart runtimes still inside the package from ones already
                // removed. The enabled count is reported separately because a runtime can be
                // removed and still be published.
                if (_PackageAnalysis.AnalyzedVCRuntimes.CountNotRemoved > 0)
                {
                    TB.Text = TB.Text + " and still present in the package.";
                }
                else
                {
                    TB.Text = TB.Text + " but have been removed from the package.";
                }
                TB.Text = TB.Text + "\nOf these " + _PackageAnalysis.AnalyzedVCRuntimes.EnabledCount.ToString() + " will be installed externally when the package is published";
            }
            else
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedVCRuntimes.Count.ToString() + " VCRuntimes captured";
                if (_PackageAnalysis.AnalyzedVCRuntimes.CountNotRemoved > 0)
                {
                    TB.Text = TB.Text + " with " + _PackageAnalysis.AnalyzedVCRuntimes.CountNotRemoved.ToString() + " still present in the package.";
                }
                else
                {
                    TB.Text = TB.Text + " but all have been removed from the package.";
                }
                TB.Text = TB.Text + "\nOf these, " + _PackageAnalysis.AnalyzedVCRuntimes.EnabledCount.ToString() + " will be installed externally when the package is published";

            }

            // For example, Insecurecount 2 with InsecureRemainingCount 1 appends "2 have known
            // security vulnerabilities and 1 remaining in the package."
            if (_PackageAnalysis.AnalyzedVCRuntimes.Insecurecount > 0)
            {
                TB.Text = TB.Text + "\n" + _PackageAnalysis.AnalyzedVCRuntimes.Insecurecount.ToString()+ " have known security vulnerabilities and "
                    + _PackageAnalysis.AnalyzedVCRuntimes.InsecureRemainingCount.ToString() + " remaining in the package.";                    
            }
            else
            {
                TB.Text = TB.Text + "";
            }
            TB.Margin = new Thickness(2, 0, 0, 0);
            TB.FontSize = ImprovementsFontSize;
            TB.FontFamily = ImprovementsFontFamily;
            TB.Foreground = ImprovementsColor;
            // Wrapping is turned on because this header can span up to three lines joined with \n,
            // unlike the single-line headers elsewhere.
            TB.TextWrapping = TextWrapping.Wrap;
            SP_Hor.Children.Add(TB);
            Expander_Fix_VCRuntimes.Header = SP_Hor;
            StackPanel SP_Ver = Create_Issue_CSP();
            // The security block is added before the general list, so vulnerable runtimes appear
            // at the top of the expander.
            if (_PackageAnalysis.AnalyzedVCRuntimes.Insecurecount > 0)
            {
                StackPanel SP_Issue_Fix;
                // The button is enabled only while insecure runtimes remain. Otherwise a disabled
                // "Removed" button is shown and the icon is reset to OK. For example,
                // Insecurecount 1, InsecureRemainingCount 0 and EnabledCount 1 first chose the
                // error icon, then end up with OK here.
                if (_PackageAnalysis.AnalyzedVCRuntimes.InsecureRemainingCount > 0)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove/Unpublish All", 140, null, true, But_VCRuntimesIssuesRemoveAll, "Security Issue: Disable Publishing and Remove this list from package.", false, But_VCRuntimesAbout_Click);
                }
                else
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Removed", 140, null, false, But_VCRuntimesIssuesRemoveAll, "Security Issue: Disable Publishing and Remove this list from package.", false, But_VCRuntimesAbout_Click);
                    Img.Source = ImageSourceIssueOK;
                }
                SP_Ver.Children.Add(SP_Issue_Fix);
                foreach (AnalyzedVCRuntime item in _PackageAnalysis.AnalyzedVCRuntimes.Items)
                {
                    // Only runtimes flagged KnownVulnerability are listed in this block. They are
                    // listed again in the full list below.
                    if (item.KnownVulnerability == true)
                    {
                        String ResultString = item.SxsAssembly.Name + " ";
                        // Calling Equals on the literal keeps a null architecture from throwing.
                        // Any value other than "amd64", null included, is labelled x86.
                        if ("amd64".Equals(item.SxsAssembly.ProcessorArchitecture) == true)
                        {
                            ResultString = ResultString + "x64 ";
                        }
                        else
                        {
                            ResultString = ResultString + "x86 ";
                        }
                        ResultString = ResultString + item.Version;
                        // item.WasRemoved goes into the same argument slot used for the
                        // enabled/disabled state below, so removed vulnerable runtimes are drawn
                        // in that alternate state.
                        StackPanel SP_Issue_Fix2 = Create_SP_Hor_IssueContentLine(null, 60, item, false, null, ResultString, false, item.WasRemoved, null);
                        SP_Issue_Fix2.Margin = new Thickness(10, 0, 0, 0);
                        SP_Ver.Children.Add(SP_Issue_Fix2);
                    }
                }
            }
            // The Disable All action depends on HaveAny, not on Insecurecount. Fix_VCRuntimes is
            // true only while at least one runtime is still enabled for publishing.
            if (_PackageAnalysis.AnalyzedVCRuntimes.HaveAny == true)
            {
                StackPanel SP_Issue_Fix;
                if (_PackageAnalysis.AnalyzedVCRuntimes.EnabledCount > 0)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Disable All", 100, null, true, But_VCRuntimesIssuesDisableAll, "Potential Issue: Disable publishing of these VCRuntimes", false, But_VCRuntimesAbout_Click);
                    _PossibleImprovements.Fix_VCRuntimes = true;
                }
                else
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Disabled", 100, null, false, But_VCRuntimesIssuesDisableAll, "Potential Issue: Disable publishing of these VCRuntimes", false, But_VCRuntimesAbout_Click);
                    _PossibleImprovements.Fix_VCRuntimes = false;
                }

                SP_Ver.Children.Add(SP_Issue_Fix);
                // Every captured runtime is listed here, including ones already shown in the
                // security block. The architecture labels are stricter than above: null adds no
                // label, and any unrecognised value is shown raw after "Unknown=".
                foreach (AnalyzedVCRuntime item in _PackageAnalysis.AnalyzedVCRuntimes.Items)
                {
                    String ResultString = item.SxsAssembly.Name + " ";
                    if (item.SxsAssembly.ProcessorArchitecture != null)
                    {
                        if (item.SxsAssembly.ProcessorArchitecture.Equals("amd64") == true)
                        {
                            ResultString = ResultString + "x64 ";
                        }
                        else if (item.SxsAssembly.ProcessorArchitecture.Equals("x86") == true)
                        {
                            ResultString = ResultString + "x86 ";
                        }
                        else
                        {
                            ResultString = ResultString + "Unknown=" + item.SxsAssembly.ProcessorArchitecture;
                        }
                    }
                    ResultString = ResultString + item.Version;
                    StackPanel SP_Issue_Fix2;
                    // An enabled runtime passes false and a disabled one passes true in that slot.
                    // The line's look therefore tracks IsEnabled.
                    if (item.IsEnabled == true)
                    {
                        SP_Issue_Fix2 = Create_SP_Hor_IssueContentLine(null, 60, item, false, null, ResultString, false, false, null);
                    }
                    else
                    {
                        SP_Issue_Fix2 = Create_SP_Hor_IssueContentLine(null, 60, item, false, null, ResultString, false, true, null);
                    }
                    SP_Issue_Fix2.Margin = new Thickness(10, 0, 0, 0);
                    SP_Ver.Children.Add(SP_Issue_Fix2);
                }

            }
            else
            {
                // On this path Fix_VCRuntimes is not assigned, so it keeps whatever value it
                // already had.
                StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine(null, 0, null, true, null, "No Issues were detected that would cause external installation of VCRuntimes.", false, But_VCRuntimesAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
            }
            Expander_Fix_VCRuntimes.Content = SP_Ver;

        }

        /// <summary>
        /// Lists detected plugin items and plugin containers as plain text in Display_PluginItems.
        /// There is no expander, icon or _PossibleImprovements flag. The panel is cleared first so
        /// repeated calls do not append duplicates.
        /// </summary>
        private void Display_Tab_Improvement_Plugins()
        {
            Display_PluginItems.Children.Clear();
            // The "none detected" message appears only when both the item list and the container
            // list are empty. If either has entries, only the entries are shown.
            if ((_PackageAnalysis.Analyzed_Plugins.Items.Count == 0) && (_PackageAnalysis.Analyzed_Plugins.Containers.Count == 0))
            {
                TextBlock TB = new TextBlock();
                TB.Text = "No (Microsoft Office) plugins were detected.";
                TB.Margin = new Thickness(15, 0, 0, 0);
                TB.FontSize = ImprovementsFontSize;
                TB.FontFamily = ImprovementsFontFamily;
                TB.Foreground = ImprovementsColor;
                Display_PluginItems.Children.Add(TB);
            }
            else
            {
                foreach (Analyzed_PluginItem item in _PackageAnalysis.Analyzed_Plugins.Items)
                {
                    TextBlock TB = new TextBlock();
                    // Each plugin item appears as Component:SubComponent:Item, for example
                    // "A:B:C".
                    TB.Text = item.Component + ":" + item.SubComponent + ":" + item.Item;
                    TB.Margin = new Thickness(15, 0, 0, 0);
                    TB.FontSize = ImprovementsFontSize;
                    TB.FontFamily = ImprovementsFontFamily;
                    TB.Foreground = ImprovementsColor;
                    Display_PluginItems.Children.Add(TB);
                }
                foreach (Analyzed_PluginContainer item in _PackageAnalysis.Analyzed_Plugins.Containers)
                {
                    // Containers are tagged by IsOverride. Merge entries are added without the
                    // margin, font and colour set on the other lines, so they use the TextBlock
                    // defaults.
                    if (item.IsOverride == true)
                    {
                        TextBlock TB = new TextBlock();
                        TB.Text = "[OVERRIDELCL] " + item.Path;
                        TB.Margin = new Thickness(15, 0, 0, 0);
                        TB.FontSize = ImprovementsFontSize;
                        TB.FontFamily = ImprovementsFontFamily;
                        TB.Foreground = ImprovementsColor;
                        Display_PluginItems.Children.Add(TB);
                    }
                    else
                    {
                        TextBlock TB = new TextBlock();
                        TB.Text = "[MERGE_LOCAL] " + item.Path;
                        Display_PluginItems.Children.Add(TB);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the keys and folders expander. The header reflects CountPotential. The content
        /// comes from four registry key groups: Office, browsers, installers and ODBC. Each group
        /// offers a fix that depends on how the key was captured.
        /// </summary>
        private void Display_Tab_Improvement_KeysAndFolders()
        {
            StackPanel SP_Hor = new StackPanel();
            SP_Hor.Orientation = Orientation.Horizontal;
            Image Img = new Image();
            if (_PackageAnalysis.AnalyzedKeysAndFolders.CountPotential == 0)
            {
                Img.Source = ImageSourceIssueOK;
            }
            else
            {
                Img.Source = ImageSourceIssueCaution;
            }
            SP_Hor.Children.Add(Img);
            TextBlock TB = new TextBlock();
            TB.Text = "Key/Folder: ";
            // CountPotential only changes the grammar here: 1 uses "was" and every other count, 0
            // included, uses "were".
            if (_PackageAnalysis.AnalyzedKeysAndFolders.CountPotential == 0)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedKeysAndFolders.CountPotential.ToString() + " important analyzed Keys or Folders were captured.";
            }
            else if (_PackageAnalysis.AnalyzedKeysAndFolders.CountPotential == 1)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedKeysAndFolders.CountPotential.ToString() + " important analyzed Keys or Folders was captured.";
            }
            else
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedKeysAndFolders.CountPotential.ToString() + " important analyzed Keys or Folders were captured.";
            }
            TB.Margin = new Thickness(2, 0, 0, 0);
            TB.FontSize = ImprovementsFontSize;
            TB.FontFamily = ImprovementsFontFamily;
            TB.Foreground = ImprovementsColor;
            SP_Hor.Children.Add(TB);
            Expander_Fix_KeysAndFolders.Header = SP_Hor;
            StackPanel SP_Ver = Create_Issue_CSP();
            foreach (Analyzed_KAF_RegKey item in _PackageAnalysis.AnalyzedKeysAndFolders.Keys_Office)
            {
                StackPanel SP_Issue_Fix = null;
                // The checks run in a fixed order: deletion marker first, then override, then
                // merge. The first match decides the line. A key with none of the three flags gets
                // no line, so the null check below skips it.
                if (item.Found4Key.Detected_DeletionMarker == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove", 80, item, true, But_KeyIsDeleteIssuesFix, "Office Deletion Marker hides local: Remove marker " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Office_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Override == true)
                {
                    // For an override key the offered fix is changing it to merge. For a merge key
                    // the fix is the reverse, through a separate handler. The action labels name
                    // the target state, not the current one.
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Merge", 80, item, true, But_KeyIsOverrideIssuesFix, "Office Override hides local: Change to Merge " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Office_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Merge == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Override", 80, item, true, But_KeyIsMergeIssuesFix, "Office Merge Key allowing local: Change to Override " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Office_KeyAbout_Click);
                }
                if (SP_Issue_Fix != null)
                {
                    SP_Ver.Children.Add(SP_Issue_Fix);
                }
            }

            // Browser keys use the same three-way choice and the same fix handlers as Office keys.
            // Only the wording and the About handler differ.
            foreach (Analyzed_KAF_RegKey item in _PackageAnalysis.AnalyzedKeysAndFolders.Keys_Browsers)
            {
                StackPanel SP_Issue_Fix = null;
                if (item.Found4Key.Detected_DeletionMarker == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove", 80, item, true, But_KeyIsDeleteIssuesFix, "Browser Deletion Marker hides local: Remove marker " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Browsers_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Override == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Merge", 80, item, true, But_KeyIsOverrideIssuesFix, "Browser Override hides local: Change to Merge " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Browsers_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Merge == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Override", 80, item, true, But_KeyIsMergeIssuesFix, "Browser Merge Key allowing local: Change to Override " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Browsers_KeyAbout_Click);
                }
                if (SP_Issue_Fix != null)
                {
                    SP_Ver.Children.Add(SP_Issue_Fix);
                }
            }

            // Installer keys also reuse the shared fix handlers, with
            // But_Installers_KeyAbout_Click for the explanation.
            foreach (Analyzed_KAF_RegKey item in _PackageAnalysis.AnalyzedKeysAndFolders.Keys_Installers)
            {
                StackPanel SP_Issue_Fix = null;
                if (item.Found4Key.Detected_DeletionMarker == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove", 80, item, true, But_KeyIsDeleteIssuesFix, "Installer Deletion Marker hides local: Remove marker " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Installers_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Override == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Merge", 80, item, true, But_KeyIsOverrideIssuesFix, "Installer Override hides locals: Change to Merge " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Installers_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Merge == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Override", 80, item, true, But_KeyIsMergeIssuesFix, "Installer Merge Key allowing local: Change to Override " + item.Found4Key.DetectedKey.FullKeyPath, false, But_Installers_KeyAbout_Click);
                }
                if (SP_Issue_Fix != null)
                {
                    SP_Ver.Children.Add(SP_Issue_Fix);
                }
            }

            foreach (Analyzed_KAF_RegKey item in _PackageAnalysis.AnalyzedKeysAndFolders.Keys_ODBC)
            {
                StackPanel SP_Issue_Fix = null;
                if (item.Found4Key.Detected_DeletionMarker == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Remove", 80, item, true, But_KeyIsDeleteIssuesFix, "ODBC Deletion Marker hides local: Remove marker " + item.Found4Key.DetectedKey.FullKeyPath, false, But_ODBC_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Override == true)
                {
                    // ODBC keys use the longer overload that puts two buttons on one line. The
                    // first button changes the key's mode and the second removes the key from the
                    // package, each with its own handler. Deletion markers still get the single
                    // Remove button.
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Merge", 80, item, true, But_KeyIsOverrideIssuesFixChange, "Remove", 80, item, true, But_KeyIsOverrideIssuesFixRemove, "ODBC Override hides local: Change to Merge or Remove from package " + item.Found4Key.DetectedKey.FullKeyPath, false, false, But_ODBC_KeyAbout_Click);
                }
                else if (item.Found4Key.Detected_Merge == true)
                {
                    SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Override", 80, item, true, But_KeyIsMergeIssuesFixChange, "Remove", 80, item, true, But_KeyIsMergeIssuesFixRemove, "ODBC Merge Key allowing local: Change to Override or Remove from package " + item.Found4Key.DetectedKey.FullKeyPath, false, false, But_ODBC_KeyAbout_Click);
                }
                if (SP_Issue_Fix != null)
                {
                    SP_Ver.Children.Add(SP_Issue_Fix);
                }
            }

            // The empty state is decided by how many lines the four loops actually added, not by
            // CountPotential. This assumes the panel from Create_Issue_CSP starts with no
            // children. Fix_KeysAndFolders follows the same test.
            if (SP_Ver.Children.Count == 0)
            {
                StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine(null, 0, null, true, null, "No Issues were detected on commonly mis-configured Keys and Folders that could affect isolation from local components.", false, But_KeysAndFoldersAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
                _PossibleImprovements.Fix_KeysAndFolders = false;
            }
            else
            {
                _PossibleImprovements.Fix_KeysAndFolders = true;
            }
            Expander_Fix_KeysAndFolders.Content = SP_Ver;

        }

        /// <summary>
        /// Rebuilds the missing shell extension expander from Keys_ShexContextMenuMissingList. It
        /// shows one Fix line per missing context menu handler, or a no-issues line when the list
        /// is empty.
        /// </summary>
        private void Display_Tab_Improvement_ShexInShellClothing()
        {
            StackPanel SP_Hor = new StackPanel();
            SP_Hor.Orientation = Orientation.Horizontal;
            Image Img = new Image();
            if (_PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count == 0)
            {
                Img.Source = ImageSourceIssueOK;
            }
            else
            {
                Img.Source = ImageSourceIssueCaution;
            }
            SP_Hor.Children.Add(Img);
            TextBlock TB = new TextBlock();
            TB.Text = "Shell Extension Missing: ";
            // The count only selects the grammar. For example, 1 gives "1 missing shell extension
            // was detected." and 0 or 2 use the plural.
            if (_PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count == 0)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count.ToString() + " missing shell extensions were detected.";
            }
            else if (_PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count == 1)
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count.ToString() + " missing shell extension was detected.";
            }
            else
            {
                TB.Text = TB.Text + _PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList.Count.ToString() + " missing shell extensions were detected.";
            }
            TB.Margin = new Thickness(2, 0, 0, 0);
            TB.FontSize = ImprovementsFontSize;
            TB.FontFamily = ImprovementsFontFamily;
            TB.Foreground = ImprovementsColor;
            SP_Hor.Children.Add(TB);
            Expander_Fix_MissingShellExtensions.Header = SP_Hor;
            StackPanel SP_Ver = Create_Issue_CSP();
            foreach (Analyzed_ShexInShellClothing item in _PackageAnalysis.AnalyzedShexInShellClothings.Keys_ShexContextMenuMissingList)
            {
                // Each line names the file type association and the handler's COM CLSID, for
                // example "FTA: x for Context Menu Handler y". The item itself is passed along
                // with the But_MissingShexFix button.
                string AddString = "FTA: " + item.fta + " for Context Menu Handler " + item.ShexComClsid;

                StackPanel SP_Issue_Fix = null;
                SP_Issue_Fix = Create_SP_Hor_IssueContentLine("Fix", 80, item, true, But_MissingShexFix, AddString, false, But_MissingShexAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
            }

            // As in the keys and folders section, the no-issues line and the false flag depend on
            // the panel still being empty after the loop. So Fix_MissingShellExtensions is true
            // exactly when at least one Fix line was added.
            if (SP_Ver.Children.Count == 0)
            {
                StackPanel SP_Issue_Fix = Create_SP_Hor_IssueContentLine(null, 0, null, true, null, "No Issues were detected for missing Shell Extensions.", false, But_MissingShexAbout_Click);
                SP_Ver.Children.Add(SP_Issue_Fix);
                _PossibleImprovements.Fix_MissingShellExtensions = false;
            }
            else
            {
                _PossibleImprovements.Fix_MissingShellExtensions = true;
            }
            Expander_Fix_MissingShellExtensions.Content = SP_Ver;

        }

    }
}
