/*
 * Builds the analysis results area of the main window from the package analysis held in
 * _PackageAnalysis, one section at a time. Display_Tab_NonImprovements fills NonFixAnalysisSP with
 * caution rows for things left for manual handling, using CreateNonIssueSP to lay out each row.
 * The Display_Tab_Improvement_* methods each rebuild one expander: a header with a severity icon
 * and summary, and content with an info line, per-issue lines and fix buttons. Each of them also
 * sets the matching flag on _PossibleImprovements. _PackageAnalysis must be filled before any of
 * them runs, and calling one again replaces its section instead of appending to it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RepackageAppV;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        #region Analysis Display Methods

        /// <summary>
        /// Lists the service and unsupported-component findings that cannot be fixed automatically,
        /// or a single message when there are none.
        /// </summary>
        private void Display_Tab_NonImprovements()
        {
            // cnt counts every row shown in the panel and decides whether the "no issues" text is
            // needed; cnt2 counts only service rows so the service heading is added once, before
            // the first service.
            int cnt = 0;
            int cnt2 = 0;
            
            // Clearing first means repeated calls rebuild the list instead of adding a second copy
            // of every row.
            NonFixAnalysisSP.Children.Clear();
            
            foreach (RepackageAppV.IAPP.VService vService1 in _PackageAnalysis.BadServices)
            {
                // Only the first pass through the loop adds the heading, so it sits above all
                // service names.
                if (cnt2 == 0)
                {
                    string isAre = " is";
                    // Chooses singular or plural wording from the total number of bad services,
                    // e.g. 1 service gives " is" and 3 services give "s are".
                    if (_PackageAnalysis.BadServices.Count > 1)
                    {
                        isAre = "s are";
                    }
                    // The heading row has no details text, so CreateNonIssueSP builds it with
                    // three columns and a wider explanation column.
                    Grid gr1 = this.CreateNonIssueSP("ServiceAccounts:", "The following service" + isAre + "ignored due to invalid service account. Possibly change to LocalSystem manually.");
                    gr1.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                    gr1.HorizontalAlignment = HorizontalAlignment.Left;
                    this.NonFixAnalysisSP.Children.Add(gr1);
                }

                TextBlock textBlock1 = new TextBlock();
                textBlock1.Margin = new System.Windows.Thickness(60.0, 0.0, 0.0, 0.0);
                textBlock1.Width = 600.0;
                // Falls back to the internal service name when the display name is null or empty,
                // so every row shows some text.
                if (vService1.DisplayName != null && vService1.DisplayName.Length > 0)
                {
                    textBlock1.Text = vService1.DisplayName;
                }
                else
                {
                    textBlock1.Text = vService1.Name;
                }
                this.NonFixAnalysisSP.Children.Add(textBlock1);

                // Both counters move together here; only cnt is also raised by the
                // unsupported-component rows further down.
                cnt++;
                cnt2++;
            }
            
            // The heading depends only on the list count, so it is added even if no entry in the
            // list later matches a case in the switch.
            if (_PackageAnalysis.AnalyzedUnsupportedAPIs.UnsupportedAPis.Count > 0)
            {
                Grid gr1 = this.CreateNonIssueSP("Unsupported Components:", "The following is/are ignored by App-V because they are not supported. Possibly deploy these externally via script.");
                gr1.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                gr1.HorizontalAlignment = HorizontalAlignment.Left;
                this.NonFixAnalysisSP.Children.Add(gr1);
            }
            
            // Each unsupported entry becomes one row labelled by its type, with its reference as
            // the explanation and its details in a fourth column.
            foreach (AnalyzedUnsupportedAPI analyzedUnsupportedAPI in this._PackageAnalysis.AnalyzedUnsupportedAPIs.UnsupportedAPis)
            {
                Grid gr1 = null;
                UnsupportedAPITypes unsupportedAPIType = analyzedUnsupportedAPI.UnsupportedAPIType;
                // Maps each known UnsupportedAPITypes value to a display label; a value with no
                // case here leaves gr1 null, so that entry adds no row and is not counted.
                switch (unsupportedAPIType)
                {
                    case UnsupportedAPITypes.Driver_File:
                        gr1 = CreateNonIssueSP("Driver File:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.Driver_Registration:
                        gr1 = CreateNonIssueSP("Driver Registration:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.Driver_Service:
                        gr1 = CreateNonIssueSP("Driver Service:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.EventLog_Formatter:
                        gr1 = CreateNonIssueSP("EventLog Formatter:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.Printer_Instance:
                        gr1 = CreateNonIssueSP("Printer Instance:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.RunOnceTask:
                        gr1 = CreateNonIssueSP("RunOnce Task:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.RunTask:
                        gr1 = CreateNonIssueSP("Run Task:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.Scheduled_Task:
                        gr1 = CreateNonIssueSP("Scheduled Task:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;
                    case UnsupportedAPITypes.WMI_COM:
                        gr1 = CreateNonIssueSP("WMI Provider COM Registration:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;

                    case UnsupportedAPITypes.WMI_MOF:
                        gr1 = CreateNonIssueSP("WMI Provider MOF:", analyzedUnsupportedAPI.Reference, analyzedUnsupportedAPI.Details);
                        break;

                }

                // Skips entries whose type had no case, so the panel only gets rows that were
                // actually built.
                if (gr1 != null)
                {
                    gr1.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                    gr1.HorizontalAlignment = HorizontalAlignment.Left;
                    this.NonFixAnalysisSP.Children.Add(gr1);
                    cnt++;
                }
            }
            
            // cnt is zero only when there are no bad services and no unsupported entry produced a
            // row.
            if (cnt == 0)
            {
                TextBlock textBlock1 = new TextBlock();
                textBlock1.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                textBlock1.Text = "No potential issues found that would need manual intervention.";
                textBlock1.Width = 600.0;
                this.NonFixAnalysisSP.Children.Add(textBlock1);
            }
        }

        /// <summary>
        /// Builds one caution row as a Grid: icon, bold category, wrapped explanation and, when
        /// details is non-empty, a fourth details column.
        /// </summary>
        private Grid CreateNonIssueSP(string category, string explanation, string details = null)
        {
            Grid grid1 = new Grid();
            
            // Column widths are not set, so WPF gives them equal star shares and MaxWidth only
            // caps each one; the icon column is capped at 16 to match the image height.
            ColumnDefinition colDef1 = new ColumnDefinition();
            colDef1.MaxWidth = 16.0;
            ColumnDefinition colDef2 = new ColumnDefinition();
            ColumnDefinition colDef3 = new ColumnDefinition();
            // The explanation column may reach 700 without details, but only 400 when details are
            // present, which leaves room for the 300-wide details column.
            if (details == null || details.Length == 0)
            {
                colDef3.MaxWidth = 700.0;
            }
            else
            {
                colDef3.MaxWidth = 400.0;
            }
            ColumnDefinition colDef4 = new ColumnDefinition();
            colDef4.MaxWidth = 300.0;
            
            grid1.ColumnDefinitions.Add(colDef1);
            grid1.ColumnDefinitions.Add(colDef2);
            grid1.ColumnDefinitions.Add(colDef3);
            // The fourth column exists only when details are present, which matches the condition
            // that adds textBlock3 to column 3 below.
            if (details != null && details.Length > 0)
            {
                grid1.ColumnDefinitions.Add(colDef4);
            }
            
            // The icon is always the caution image, whatever the category.
            Image image1 = new Image();
            image1.Source = ImageSourceIssueCaution;
            image1.MaxHeight = 16.0;
            grid1.Children.Add(image1);
            Grid.SetColumn(image1, 0);
            
            // The category text is bold and takes its font and colour from the shared
            // Improvements* settings used by every section in this file.
            TextBlock textBlock1 = new TextBlock();
            textBlock1.Text = category;
            textBlock1.Margin = new System.Windows.Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.Foreground = ImprovementsColor;
            grid1.Children.Add(textBlock1);
            Grid.SetColumn(textBlock1, 1);
            
            // The explanation wraps and is capped at 700, although its column may be narrower when
            // details are present.
            TextBlock textBlock2 = new TextBlock();
            textBlock2.Text = explanation;
            textBlock2.Margin = new System.Windows.Thickness(5.0, 0.0, 0.0, 0.0);
            textBlock2.FontSize = ImprovementsFontSize;
            textBlock2.FontFamily = ImprovementsFontFamily;
            textBlock2.Foreground = ImprovementsColor;
            textBlock2.TextWrapping = TextWrapping.Wrap;
            textBlock2.MaxWidth = 700.0;
            Grid.SetColumn(textBlock2, 2);
            Grid.SetColumn(textBlock2, 2);
            grid1.Children.Add(textBlock2);
            
            // A null or empty details string adds no element, so rows called with two arguments
            // have three children.
            if (details != null && details.Length > 0)
            {
                TextBlock textBlock3 = new TextBlock();
                textBlock3.Text = details;
                textBlock3.Margin = new System.Windows.Thickness(5.0, 0.0, 0.0, 0.0);
                textBlock3.FontSize = ImprovementsFontSize;
                textBlock3.FontFamily = ImprovementsFontFamily;
                textBlock3.Foreground = ImprovementsColor;
                textBlock3.TextWrapping = TextWrapping.Wrap;
                textBlock3.MaxWidth = 700.0;
                Grid.SetColumn(textBlock3, 3);
                grid1.Children.Add(textBlock3);
            }
            
            return grid1;
        }

        #endregion
        #region Improvement Display Methods

        /// <summary>
        /// Rebuilds the shortcuts expander from five issue lists in Analyzed_shortcuts and sets
        /// _PossibleImprovements.Fix_Shortcuts.
        /// </summary>
        internal void Display_Tab_Improvement_Shortcut()
        {
            StackPanel stackPanel1 = new StackPanel();
            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            
            Image image1 = new Image();
            // Adds the sizes of all five lists, so a shortcut listed under two problems counts
            // twice; e.g. 2 space, 1 batch and 1 registry entries give 4.
            int issueCount = _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space.Count + 
                           _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_CmdBat.Count + 
                           _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Pct.Count + 
                           _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Reg.Count + 
                           _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash.Count;
            
            if (issueCount > 0)
            {
                // Trailing-space and single-slash issues get the error icon; when only the other
                // three lists have entries the icon is caution.
                if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space.Count + 
                    _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash.Count > 0)
                {
                    image1.Source = ImageSourceIssueError;
                }
                else
                {
                    image1.Source = ImageSourceIssueCaution;
                }
                // Any entry in any of the five lists marks shortcut fixes as possible; no entries
                // clears the flag.
                _PossibleImprovements.Fix_Shortcuts = true;
            }
            else
            {
                image1.Source = ImageSourceIssueOK;
                _PossibleImprovements.Fix_Shortcuts = false;
            }
            stackPanel1.Children.Add(image1);
            
            TextBlock textBlock1 = new TextBlock();
            // For example 12 packaged shortcuts with the counts above give "Shortcuts: 12
            // packaged, 4 with issues."
            textBlock1.Text = "Shortcuts: " + _PackageAnalysis.Analyzed_shortcuts.CountShortcuts.ToString() + " packaged, " + issueCount.ToString() + " with issues.";
            textBlock1.Margin = new System.Windows.Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.Foreground = ImprovementsColor;
            stackPanel1.Children.Add(textBlock1);
            
            // Replacing the Header each call discards the previous header panel.
            Expander_Fix_Shortcuts.Header = stackPanel1;
            
            // Create_Issue_CSP supplies the container that collects the info line and every issue
            // line for this expander.
            StackPanel stackPanel2 = this.Create_Issue_CSP();
            
            // The wording depends only on whether issueCount is zero; the info line links to
            // But_ShortcutIssuesAbout_Click for more detail.
            string infoString;
            if (issueCount == 0)
            {
                infoString = "No issues were detected with the Shortcuts.  For more info click: ";
            }
            else
            {
                infoString = "Issues with shortcuts detected.  For more info click: ";
            }
            
            // Passes null for the label and a false flag with no fix handler, and hands the about
            // handler in as the final argument.
            StackPanel stackPanel3 = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                infoString, false, this.But_ShortcutIssuesAbout_Click);
            stackPanel2.Children.Add(stackPanel3);
            
            // One line per shortcut whose name ends in a space, with the error icon and a "Fix"
            // action wired to But_ShortcutIssuesFixSpace.
            if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space.Count > 0)
            {
                foreach (string issue in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Space)
                {
                    StackPanel issuePanel = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, issue, true, this.But_ShortcutIssuesFixSpace, 
                        null, 60.0, null, false, null, null, 60.0, null, false, null, ImageSourceIssueError, 
                        "ERROR: LINK_FILE_HAVE_SPACE_AT_END_OF_NAME: " + issue, false, false, null);
                    stackPanel2.Children.Add(issuePanel);
                }
            }
            
            // One caution line per shortcut pointing at a batch or command file, wired to
            // But_ShortcutIssuesFixCmdBat.
            if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_CmdBat.Count > 0)
            {
                foreach (string issue in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_CmdBat)
                {
                    StackPanel issuePanel = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, issue, true, this.But_ShortcutIssuesFixCmdBat, 
                        null, 60.0, null, false, null, null, 60.0, null, false, null, ImageSourceIssueCaution, 
                        "Caution: TARGET_IS_BAT_OR_CMD: " + issue, false, false, null);
                    stackPanel2.Children.Add(issuePanel);
                }
            }
            
            // One caution line per shortcut whose target uses an environment variable, wired to
            // But_ShortcutIssuesFixPct.
            if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Pct.Count > 0)
            {
                foreach (string issue in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Pct)
                {
                    StackPanel issuePanel = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, issue, true, this.But_ShortcutIssuesFixPct, 
                        null, 60.0, null, false, null, null, 60.0, null, false, null, ImageSourceIssueCaution, 
                        "Caution: TARGET_REFERENCED_BY_ENV_VARIABLE: " + issue, false, false, null);
                    stackPanel2.Children.Add(issuePanel);
                }
            }
            
            // One caution line per shortcut that targets a registry file, wired to
            // But_ShortcutIssuesFixReg.
            if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Reg.Count > 0)
            {
                foreach (string issue in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_Reg)
                {
                    StackPanel issuePanel = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, issue, true, this.But_ShortcutIssuesFixReg, 
                        null, 60.0, null, false, null, null, 60.0, null, false, null, ImageSourceIssueCaution, 
                        "Caution: TARGET_IS_REG: " + issue, false, false, null);
                    stackPanel2.Children.Add(issuePanel);
                }
            }
            
            // One error line per shortcut whose arguments contain a single slash, wired to
            // But_ShortcutIssuesFixSingleSlash.
            if (_PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash.Count > 0)
            {
                foreach (string issue in _PackageAnalysis.Analyzed_shortcuts._ShortcutsIssues_SingleSlash)
                {
                    StackPanel issuePanel = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, issue, true, this.But_ShortcutIssuesFixSingleSlash, 
                        null, 60.0, null, false, null, null, 60.0, null, false, null, ImageSourceIssueError, 
                        "ERROR: ARG_HAS_SINGLE_SLASH: " + issue, false, false, null);
                    stackPanel2.Children.Add(issuePanel);
                }
            }
            
            // Replaces the expander content with the new panel, so lines from any earlier call are
            // gone.
            Expander_Fix_Shortcuts.Content = stackPanel2;
        }

        /// <summary>
        /// Rebuilds the file type association expander from Analyzed_registeredapplications and
        /// sets _PossibleImprovements.Fix_ApplicationCapabilities.
        /// </summary>
        private void Display_Tab_Improvement_ApplicationCapabilities()
        {
            StackPanel stackPanel1 = new StackPanel();
            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            
            Image image1 = new Image();
            // The icon starts as OK and can only be raised by the two checks below.
            int badRegistrationCount = 0;
            image1.Source = ImageSourceIssueOK;
            
            // The AreThere flags, not the list counts, decide whether each list adds to
            // badRegistrationCount.
            if (_PackageAnalysis.Analyzed_registeredapplications.AreThereUnRegisteredFTAs)
            {
                badRegistrationCount += _PackageAnalysis.Analyzed_registeredapplications.UnRegisteredFTAs.Count();
                image1.Source = ImageSourceIssueCaution;
            }
            
            // Runs after the unregistered check, so deletion entries override the caution icon
            // with the error icon.
            if (_PackageAnalysis.Analyzed_registeredapplications.AreThereDeletionFTAs)
            {
                badRegistrationCount += _PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs.Count();
                image1.Source = ImageSourceIssueError;
            }
            stackPanel1.Children.Add(image1);
            
            TextBlock textBlock1 = new TextBlock();
            // The total counts registered plus unregistered entries, while the second number also
            // includes deletion entries. With 10 registered, 2 unregistered and 1 deletion entry
            // (both flags set) the text is "FTAs: 12 FTAs, 3 unregistered. including 1
            // deletionFTAs".
            textBlock1.Text = "FTAs: " + (_PackageAnalysis.Analyzed_registeredapplications.RegisteredFTAs.Count + 
                             _PackageAnalysis.Analyzed_registeredapplications.UnRegisteredFTAs.Count).ToString() + 
                             " FTAs, " + badRegistrationCount.ToString() + " unregistered.";
            // The suffix is keyed on the list count rather than the AreThereDeletionFTAs flag.
            if (_PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs.Count > 0)
            {
                textBlock1.Text += " including " + _PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs.Count.ToString() + " deletionFTAs";
            }
            textBlock1.Margin = new System.Windows.Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.Foreground = ImprovementsColor;
            stackPanel1.Children.Add(textBlock1);
            
            Expander_Fix_ApplicationCapabilities.Header = stackPanel1;
            
            StackPanel stackPanel2 = this.Create_Issue_CSP();
            
            string infoString;
            // A zero count clears the flag and any unregistered or deletion entry sets it, in step
            // with the info wording.
            if (badRegistrationCount == 0)
            {
                infoString = "No issues were detected with the FTAs and/or application capabilities registrations.  For more info click: ";
                _PossibleImprovements.Fix_ApplicationCapabilities = false;
            }
            else
            {
                infoString = "Issues with FTAs and/or application capabilities registrations detected.  For more info click: ";
                _PossibleImprovements.Fix_ApplicationCapabilities = true;
            }
            
            StackPanel stackPanel3 = this.Create_SP_Hor_IssueContentLine(null, 9.0, null, false, null, 
                infoString, false, this.But_ApplciationCapabilitiesRegistrationIssuesAbout_Click);
            stackPanel2.Children.Add(stackPanel3);
            
            // With no bad registrations only the "none found" line follows the info line.
            if (badRegistrationCount > 0)
            {
                if (_PackageAnalysis.Analyzed_registeredapplications.UnRegisteredFTAs.Count > 0)
                {
                    StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                        "The following FTAs are not registered:", false, null);
                    stackPanel2.Children.Add(stackPanel4);
                    
                    foreach (UnregisteredFTA unregisteredFTA in _PackageAnalysis.Analyzed_registeredapplications.UnRegisteredFTAs)
                    {
                        // Entries already marked FixApplied are left out, so the list shrinks as
                        // fixes are applied and the section is rebuilt.
                        if (!unregisteredFTA.FixApplied)
                        {
                            // Passing a null handler makes CreateBadACR_FTASP show only the name,
                            // without a per-item button.
                            StackPanel ftaPanel = this.CreateBadACR_FTASP(unregisteredFTA.Fta, null);
                            ftaPanel.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                            stackPanel2.Children.Add(ftaPanel);
                        }
                    }
                }
                
                if (_PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs.Count > 0)
                {
                    StackPanel stackPanel5 = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                        "The following FTAs are associated with Deleted FTAs:", false, null);
                    stackPanel2.Children.Add(stackPanel5);
                    
                    // Deletion entries are listed the same way under their own heading, again
                    // skipping those marked FixApplied.
                    foreach (DeletionFTA deletionFTA in _PackageAnalysis.Analyzed_registeredapplications.DeletionFTAs)
                    {
                        if (!deletionFTA.FixApplied)
                        {
                            StackPanel ftaPanel = this.CreateBadACR_FTASP(deletionFTA.Fta, null);
                            ftaPanel.Margin = new System.Windows.Thickness(20.0, 0.0, 0.0, 0.0);
                            stackPanel2.Children.Add(ftaPanel);
                        }
                    }
                }
                
                if (stackPanel2.Children.Count > 0)
                {
                    // Adds a "Fix All" line wired to
                    // But_ApplicationCapabilitiesRegistrationIssueAll, with a small top margin to
                    // set it apart from the list.
                    StackPanel fixAllPanel = this.Create_SP_Hor_IssueContentLine("Fix All", 120.0, null, true, 
                        this.But_ApplicationCapabilitiesRegistrationIssueAll, "Fix all FTA/Application Capabilities Issues", false, null);
                    fixAllPanel.Margin = new System.Windows.Thickness(5.0, 5.0, 0.0, 0.0);
                    stackPanel2.Children.Add(fixAllPanel);
                }
                else
                {
                    StackPanel allFixedPanel = this.Create_SP_Hor_IssueContentLine("All Fixed", 120.0, null, false, 
                        this.But_ApplicationCapabilitiesRegistrationIssueAll, "Fix all FTA/Application Capabilities Issues", false, null);
                    allFixedPanel.Margin = new System.Windows.Thickness(5.0, 5.0, 0.0, 0.0);
                    stackPanel2.Children.Add(allFixedPanel);
                }
            }
            else
            {
                // Shown when badRegistrationCount is zero, under the "no issues" info line.
                StackPanel noIssuesPanel = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                    "No unregistered or deletion FTAs found.", false, null);
                stackPanel2.Children.Add(noIssuesPanel);
            }
            
            // Replacing the Content discards the panel from any earlier call.
            Expander_Fix_ApplicationCapabilities.Content = stackPanel2;
        }

        /// <summary>
        /// Builds one horizontal FTA line: an optional "Fix" button followed by the name in the
        /// shared improvements font and colour.
        /// </summary>
        internal StackPanel CreateBadACR_FTASP(string ftaname, RoutedEventHandler handler)
        {
            StackPanel stackPanel1 = new StackPanel();
            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            
            // The button exists only when a handler is given, so callers that pass null get a
            // text-only line.
            if (handler != null)
            {
                Button button1 = new Button();
                button1.Content = "Fix";
                button1.Height = 20.0;
                button1.Width = 60.0;
                button1.Background = new SolidColorBrush(Color.FromRgb(120, 166, 173));
                // The FTA name is stored as the button's DataContext, so the click handler can
                // read from the sender which association to fix.
                button1.DataContext = ftaname;
                button1.Click += handler;
                button1.Margin = new System.Windows.Thickness(0.0, 0.0, 5.0, 10.0);
                stackPanel1.Children.Add(button1);
            }
            
            TextBlock textBlock1 = new TextBlock();
            textBlock1.Text = ftaname;
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.Foreground = ImprovementsColor;
            textBlock1.Margin = new System.Windows.Thickness(0.0, 2.0, 0.0, 0.0);
            stackPanel1.Children.Add(textBlock1);
            
            return stackPanel1;
        }

        /// <summary>
        /// Rebuilds the AppPath expander from AnalyzedAppPaths and sets
        /// _PossibleImprovements.Fix_AppPaths.
        /// </summary>
        private void Display_Tab_Improvement_AppPaths()
        {
            StackPanel stackPanel1 = new StackPanel();
            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            
            Image image1 = new Image();
            // issueCount counts kinds of problem, not entries: at most one each for slash, search
            // and PATH change, so it ranges from 0 to 3.
            int issueCount = 0;
            bool hasSearchIssues = false;
            bool hasPathIssues = false;
            bool hasPathMatches = false;
            bool hasSlashIssues = false;

            // The need for a slash fix comes from AnalyzedAppPaths as a single flag.
            if (_PackageAnalysis.AnalyzedAppPaths.NeedsSlashFix)
            {
                hasSlashIssues = true;
                issueCount += 1;
            }
            // Missing search registration is reported the same way, as one flag for the whole
            // package.
            if (_PackageAnalysis.AnalyzedAppPaths.NeedsSearch)
            {
                hasSearchIssues = true;
                issueCount += 1;
            }
            // The null-conditional means a package without a PathChange, or with no AddedPaths,
            // skips the PATH checks entirely.
            if (_PackageAnalysis.AnalyzedAppPaths.PathChange?.AddedPaths != null)
            {
                if (_PackageAnalysis.AnalyzedAppPaths.AppPathList != null && _PackageAnalysis.AnalyzedAppPaths.AppPathList.Count > 0)
                {
                    // Case-insensitive containment: AddedPaths "C:\Tools" is found in a
                    // PrePendPath of "c:\tools;c:\app", while the first PrePendPath lacking it
                    // marks a PATH issue and stops the loop. Entries with a null PrePendPath are
                    // skipped.
                    foreach (AnalyzedAppPath analyzedAppPath in _PackageAnalysis.AnalyzedAppPaths.AppPathList)
                    {
                        if (analyzedAppPath.PrePendPath != null && !analyzedAppPath.PrePendPath.ToUpper().Contains(_PackageAnalysis.AnalyzedAppPaths.PathChange.AddedPaths.ToUpper()))
                        {
                            hasPathIssues = true;
                            break;
                        }
                    }
                    // A match is reported only when no checked AppPath lacked the added paths,
                    // including the case where every PrePendPath was null.
                    if (!hasPathIssues)
                    {
                        hasPathMatches = true;
                    }
                    issueCount += 1;
                }
                else
                {
                    // With a PATH change but no AppPath entries there is nothing to match against,
                    // so the change counts as an issue.
                    hasPathIssues = true;
                    issueCount += 1;
                }
            }
            
            // Only the slash problem shows the error icon; any other problem shows caution, and OK
            // needs all four flags false.
            if (hasSlashIssues)
            {
                image1.Source = ImageSourceIssueError;
            }
            else if (hasPathMatches)
            {
                image1.Source = ImageSourceIssueCaution;
            }
            else if (hasPathIssues)
            {
                image1.Source = ImageSourceIssueCaution;
            }
            else if (hasSearchIssues)
            {
                image1.Source = ImageSourceIssueCaution;
            }
            else
            {
                image1.Source = ImageSourceIssueOK;
            }
            stackPanel1.Children.Add(image1);
            
            TextBlock textBlock1 = new TextBlock();
            // Each problem appends its own sentence, so several can appear in one header.
            string textString = "AppPath: ";
            if (hasSlashIssues)
            {
                textString += "One or more path elements end in a slash.  ";
            }
            if (hasSearchIssues)
            {
                textString += "One or more applications not registered for search.  ";
            }
            if (hasPathIssues)
            {
                textString += "Package contains a PATH variable change.  ";
            }
            if (hasPathMatches)
            {
                textString += "Package contains a PATH variable change that is duplicated in all AppPaths.  ";
            }
            // The "no issues" sentence appears only when none of the four flags is set.
            if (!hasSlashIssues && !hasSearchIssues && !hasPathIssues && !hasPathMatches)
            {
                textString += "No issues detected.";
            }
            textBlock1.Text = textString;
            textBlock1.Margin = new System.Windows.Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.Foreground = ImprovementsColor;
            stackPanel1.Children.Add(textBlock1);

            Expander_Fix_AppPaths.Header = stackPanel1;

            StackPanel stackPanel2 = Create_Issue_CSP();
            
            string infoString;
            if (issueCount == 0)
            {
                infoString = "No issues were detected with the AppPath Registrations.  For more info click: ";
            }
            else
            {
                infoString = "Issues with AppPath detected. For more info click: ";
            }
            
            StackPanel stackPanel3 = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                infoString, false, this.But_AppPathIssuesAbout_Click);
            stackPanel2.Children.Add(stackPanel3);

            // Starts false so that only the fix lines actually added below can set the flag.
            _PossibleImprovements.Fix_AppPaths = false;
            
            // Each problem gets one "Fix" line with its own handler; here the trailing backslash
            // fix goes to But_AppPathIssueFixEndSlash.
            if (hasSlashIssues)
            {
                StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, null, true, 
                    this.But_AppPathIssueFixEndSlash, "Probable Issue: AppPath path ends in backslash; may harm dll search in App-V.", false, null);
                stackPanel2.Children.Add(stackPanel4);
                _PossibleImprovements.Fix_AppPaths = true;
            }
            
            // Missing search registration is fixed through But_AppPathIssueFixSearch.
            if (hasSearchIssues)
            {
                StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, null, true, 
                    this.But_AppPathIssueFixSearch, "Usability Issue: Registration for Start menu search missing.", false, null);
                stackPanel2.Children.Add(stackPanel4);
                _PossibleImprovements.Fix_AppPaths = true;
            }
            
            // A PATH change not covered by the AppPaths is offered to But_AppPathIssueFixPath to
            // move it into AppPath.
            if (hasPathIssues)
            {
                StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, null, true, 
                    this.But_AppPathIssueFixPath, "Potential Issue: Path variable change should be moved to AppPath.", false, null);
                stackPanel2.Children.Add(stackPanel4);
                _PossibleImprovements.Fix_AppPaths = true;
            }
            
            // A PATH change already present in every AppPath is offered to
            // But_AppPathIssueFixDuplicatedPath for removal.
            if (hasPathMatches)
            {
                StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine("Fix", 60.0, null, true, 
                    this.But_AppPathIssueFixDuplicatedPath, "Potential Issue: Path variable change should be removed; already present in AppPaths.", false, null);
                stackPanel2.Children.Add(stackPanel4);
                _PossibleImprovements.Fix_AppPaths = true;
            }
            
            Expander_Fix_AppPaths.Content = stackPanel2;
        }

        /// <summary>
        /// Rebuilds the group policy expander; FixButtonsEnabled is passed into every remove line,
        /// so a caller can show the policies with the buttons disabled.
        /// </summary>
        private void Display_Tab_Improvement_Policies(bool FixButtonsEnabled = true)
        {
            StackPanel stackPanel1 = new StackPanel();
            stackPanel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
            
            Image image1 = new Image();
            int issueCount = 0;
            
            // issueCount is only 0 or 1 here; the header uses the list size for the actual number
            // of policies.
            if (_PackageAnalysis.AnalyzedPolicies.analyzedpolicies.Count > 0)
            {
                issueCount += 1;
            }
            
            if (issueCount > 0)
            {
                image1.Source = ImageSourceIssueCaution;
            }
            else
            {
                image1.Source = ImageSourceIssueOK;
            }
            stackPanel1.Children.Add(image1);
            
            TextBlock textBlock1 = new TextBlock();
            string textString = "Policies: ";
            if (issueCount > 0)
            {
                // For example 5 policy entries give "Policies: 5 Group Policies are in the
                // package…".
                textString += _PackageAnalysis.AnalyzedPolicies.analyzedpolicies.Count.ToString() + " Group Policies are in the package. These would override policies delivered externally.  ";
            }
            else
            {
                textString += "No Group Policy entries exist in the package.";
            }
            textBlock1.Text = textString;
            textBlock1.Margin = new System.Windows.Thickness(2.0, 0.0, 0.0, 0.0);
            textBlock1.FontSize = ImprovementsFontSize;
            textBlock1.FontFamily = ImprovementsFontFamily;
            textBlock1.Foreground = ImprovementsColor;
            stackPanel1.Children.Add(textBlock1);

            Expander_Fix_GroupPolicies.Header = stackPanel1;

            StackPanel stackPanel2 = this.Create_Issue_CSP();
            
            // When policies exist, the top line carries a "Remove All" button wired to
            // But_PoliciesAllIssuesFix and the about handler; otherwise it is a plain info line.
            if (issueCount > 0)
            {
                StackPanel stackPanel3 = this.Create_SP_Hor_IssueContentLine("Remove All", 100.0, null, FixButtonsEnabled, 
                    this.But_PoliciesAllIssuesFix, "Remove all of the Policy items from the package.", false, 
                    this.But_PoliciesIssuesAbout_Click);
                stackPanel2.Children.Add(stackPanel3);
                _PossibleImprovements.Fix_GroupPolicies = true;
            }
            else
            {
                string infoString = "No issues were detected with the Group Policies.  For more info click: ";
                StackPanel stackPanel3 = this.Create_SP_Hor_IssueContentLine(null, 0.0, null, false, null, 
                    infoString, false, this.But_PoliciesIssuesAbout_Click);
                stackPanel2.Children.Add(stackPanel3);
                _PossibleImprovements.Fix_GroupPolicies = false;
            }
            
            // Lists every policy entry whether or not there are issues; with an empty list the
            // loop adds nothing.
            foreach (AnalyzedPolicy analyzedPolicy in _PackageAnalysis.AnalyzedPolicies.analyzedpolicies)
            {
                string policyString = analyzedPolicy.vRegItem.FullValueName;
                // Only REG_SZ, REG_EXPAND_SZ and type code 7 get their data shown after the value
                // name; other data types show the name alone.
                if (analyzedPolicy.vRegItem.DataType == StaticClass.REG_SZ || analyzedPolicy.vRegItem.DataType == 7U || analyzedPolicy.vRegItem.DataType == StaticClass.REG_EXPAND_SZ)
                {
                    policyString = policyString + " = " + StaticClass.Reg_DataArrayToString(analyzedPolicy.vRegItem.Data);
                }
                
                // Each line passes its AnalyzedPolicy to the "Remove Item" button wired to
                // But_PoliciesAllIssuesOne, and is indented under the top line.
                StackPanel stackPanel4 = this.Create_SP_Hor_IssueContentLine("Remove Item", 100.0, analyzedPolicy, FixButtonsEnabled, 
                    this.But_PoliciesAllIssuesOne, policyString, false, null);
                stackPanel4.Margin = new System.Windows.Thickness(10.0, 0.0, 0.0, 0.0);
                stackPanel2.Children.Add(stackPanel4);
            }
            
            Expander_Fix_GroupPolicies.Content = stackPanel2;
        }

        #endregion
    }
}
