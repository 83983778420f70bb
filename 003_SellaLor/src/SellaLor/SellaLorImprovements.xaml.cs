/*
 * Builds the expanders on the improvements tab, one for each cleanup category: .Net ngen logs,
 * MSIL files without a native image, NI/Aux files without MSIL, WMI flotsam and registry flotsam.
 * Each method reads counts, flags and item lists from _PackageAnalysis and builds a header panel
 * with a status icon and a count sentence. It then fills a body panel from Create_Issue_CSP with
 * lines from Create_SP_Hor_IssueContentLine, usually a group line followed by per-entry lines
 * wired to fix and About click handlers. Each method finishes by recording in
 * _PossibleImprovements whether its body held any real lines. Every call builds new panels and
 * replaces the expander's Header and Content, so calling a method again redraws it from the
 * current FixApplied state.
 */
using RepackageAppV;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        #region Primary For Tab_Improvements

        //Create/Update Improvements Issues Window.
        private void Display_Tab_Improvement_DotNetLogs()
        {
            // Update Content for Mostly Informational
            StackPanel CaptionPanel = new StackPanel();
            CaptionPanel.Orientation = Orientation.Horizontal;
            Image ImageForCaption = new System.Windows.Controls.Image();
            // The icon starts as cleanup whenever any log was captured. It is switched to OK
            // further down once every log is marked fixed, so an empty list and a fully fixed list
            // both end with the OK icon.
            if(_PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count == 0)
            {
                ImageForCaption.Source = ImageSourceIssueOK;
            }
            else
            {
                ImageForCaption.Source = ImageSourceIssueCleanup;
            }
                
            CaptionPanel.Children.Add(ImageForCaption);

            TextBlock TextStuff = new TextBlock();
            TextStuff.Text = ".Net Log Cleanup: ";
            // Zero and many share the plural sentence. For example, 0 gives "0 entries were
            // captured.", 1 gives "1 entry was captured." and 3 gives "3 entries were captured."
            if (_PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count.ToString() + " entries were captured.";
            }
            else if (_PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count.ToString() + " entry was captured.";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count.ToString() + " entries were captured.";
            }
            TextStuff.Margin = new Thickness(2, 0, 0, 0);
            TextStuff.FontSize = ImprovementsFontSize;
            TextStuff.FontFamily = ImprovementsFontFamily;
            TextStuff.Foreground = ImprovementsColor;
            CaptionPanel.Children.Add(TextStuff);
            // The header is set to a freshly built panel on each call, so old icons and text are
            // not appended to.
            Expander_Fix_DotNetLogs.Header = CaptionPanel;

            // Now the Fix Up Buttons.
            StackPanel AllIssuesPanel = Create_Issue_CSP();

            // Starts true and is cleared at the first log whose FixApplied is false; the break
            // stops the scan there because one unfixed log is enough. With an empty list it stays
            // true, but the Count > 0 check below keeps that case from producing an "All Removed"
            // line.
            bool NoFixesRemain = true;
            foreach (Analyzed_DotNet_Log AnalyzedDotNetLog in _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs)
            {
                if (AnalyzedDotNetLog.FixApplied == false)
                {
                    NoFixesRemain = false;
                    break;
                }
            }
            // The group line goes in first, above the per-log lines. It is enabled as "Remove All"
            // while any log is unfixed and disabled as "All Removed" once none is.
            if(_PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs.Count > 0)
            {
                StackPanel IssueLine = null;
                if(NoFixesRemain == false)
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("Remove All"
                        , 100, null, true, But_DotNetFileRemoveAllLogsIssueFix
                        , "Remove all .Net ngen logs."
                        , false, But_DotNetLogsAbout_Click);
                }
                else
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("All Removed"
                        , 100, null, false, But_DotNetFileRemoveAllLogsIssueFix
                        , "Remove all .Net ngen logs."
                        , false, But_DotNetLogsAbout_Click);
                    // Overrides the cleanup icon chosen at the top. With 3 logs that all have
                    // FixApplied true, the header still reports 3 entries but shows the OK icon.
                    ImageForCaption.Source = ImageSourceIssueOK;
                }
                AllIssuesPanel.Children.Add(IssueLine);
            }

           
            // Every captured log gets its own line whether fixed or not. A fixed log keeps a
            // disabled "Removed" line instead of disappearing, so the number of log lines always
            // equals the captured count.
            foreach (Analyzed_DotNet_Log AnalyzedDotNetLog in _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs)
            {
                StackPanel IssueLine = null;
                if(AnalyzedDotNetLog.FixApplied == false)
                {
                  IssueLine = Create_SP_Hor_IssueContentLine("Remove"
                     , 80, AnalyzedDotNetLog, true, But_DotNetLogDeleteIssuesFix
                     , "Unnecessary .Net ngen log: " + AnalyzedDotNetLog.ing.PackageName
                     , false, But_DotNetLogsAbout_Click);
                }
                else
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("Removed"
                     , 80, AnalyzedDotNetLog, false, But_DotNetLogDeleteIssuesFix
                     , "Unnecessary .Net ngen log: " + AnalyzedDotNetLog.ing.PackageName
                     , false, But_DotNetLogsAbout_Click);
                }
                AllIssuesPanel.Children.Add(IssueLine);
            }
            // The group line is added whenever at least one log exists, so the panel is empty only
            // when no logs were captured. In that case a placeholder with no button and no fix
            // handler is shown and the improvement is flagged false. With one or more logs the
            // flag is true, even if every log is already removed.
            if (AllIssuesPanel.Children.Count == 0)
            {
                StackPanel IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 0, null, true, null
                    , "No ngen logs were found."
                    , false, But_DotNetLogsAbout_Click);
                AllIssuesPanel.Children.Add(IssueLine);
                _PossibleImprovements.Fix_DotNetLogs = false;
            }
            else
            {
                _PossibleImprovements.Fix_DotNetLogs = true;
            }

            Expander_Fix_DotNetLogs.Content = AllIssuesPanel;
        }

        /// <summary>
        /// Builds the expander for MSIL assemblies that lack a native image. The header states how
        /// many MSIL files were captured and how many lack an NI, and the body lists only the files
        /// whose AssociatedNI is null.
        /// </summary>
        private void Display_Tab_Improvement_DotNetFiles4Compile()
        {
            // Improvement Header
            StackPanel CaptionPanel = new StackPanel();
            CaptionPanel.Orientation = Orientation.Horizontal;
            Image ImageForCaption = new System.Windows.Controls.Image();
            // The icon is caution when CountMissingNI is nonzero. Below, it is switched to OK when
            // CountMissingNotFixedNI is zero, so the header icon depends on both counters.
            if (_PackageAnalysis.AnalyzedDotNetFiles.CountMissingNI == 0)
            {
                ImageForCaption.Source = ImageSourceIssueOK;
            }
            else
            {
                ImageForCaption.Source = ImageSourceIssueCaution;
            }

            CaptionPanel.Children.Add(ImageForCaption);

            TextBlock TextStuff = new TextBlock();
            TextStuff.Text = "";
            if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count.ToString() + " DotNet MSIL entries were captured;";
            }
            else if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count.ToString() + " DotNet MSIL entry was captured;";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count.ToString() + " DotNet MSIL entries were captured,";
            }
            // The missing-NI sentence is appended after whichever count wording was chosen. For
            // example, 5 files with 2 missing gives "5 DotNet MSIL entries were captured, 2
            // entries are missing a compiled ni version."
            TextStuff.Text = TextStuff.Text + " " + _PackageAnalysis.AnalyzedDotNetFiles.CountMissingNI.ToString() + " entries are missing a compiled ni version.";
            TextStuff.Margin = new Thickness(2, 0, 0, 0);
            TextStuff.FontSize = ImprovementsFontSize;
            TextStuff.FontFamily = ImprovementsFontFamily;
            TextStuff.Foreground = ImprovementsColor;
            CaptionPanel.Children.Add(TextStuff);
            Expander_Fix_DotNetFiles4Compile.Header = CaptionPanel;

            StackPanel AllIssuesPanel = Create_Issue_CSP();

            // The group line depends only on some MSIL file having been captured, not on an NI
            // being missing. With files present but nothing missing, CountMissingNotFixedNI is
            // zero and a disabled "All Compiled" line appears.
            if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles.Count != 0)
            {
                StackPanel IssueLine = null;
                if(_PackageAnalysis.AnalyzedDotNetFiles.CountMissingNotFixedNI > 0)
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("Compile All"
                        , 100, null, true, But_DotNetFileCompileAllIssueFix
                        , "Compile all MSIL with missing NI companions."
                        , false, But_DotNetCompileAbout_Click);
                }
                else
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("All Compiled"
                        , 100, null, false, But_DotNetFileCompileAllIssueFix
                        , "Compile all MSIL with missing NI companions."
                        , false, But_DotNetCompileAbout_Click);
                    ImageForCaption.Source = ImageSourceIssueOK;
                }
                AllIssuesPanel.Children.Add(IssueLine);
            }


            foreach (Analyze_DotNetFile DotNetFile in _PackageAnalysis.AnalyzedDotNetFiles.DotNetFiles)
            {
                // Files that already have an NI companion are skipped and add no line. Each listed
                // file is indented by 15 so it sits under the group line.
                if (DotNetFile.AssociatedNI == null)
                {
                    StackPanel IssueLine = null;
                    if(DotNetFile.FixApplied== false)
                    {
                        // The caption appends the file's ImageRuntimeVersion directly after the
                        // "missing NI companion." text, with no separator.
                        IssueLine = Create_SP_Hor_IssueContentLine("Compile"
                            , 80, DotNetFile, true, But_DotNetFileCompileIssueFix
                            , DotNetFile.ingredient.PackageName + " missing NI companion." + DotNetFile.ImageRuntimeVersion
                            , false, But_DotNetCompileAbout_Click);
                        
                    }
                    else
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Compiled"
                                            , 80, DotNetFile, false, But_DotNetFileCompileIssueFix
                                            , DotNetFile.ingredient.PackageName + " missing NI companion." + DotNetFile.ImageRuntimeVersion
                                            , false, But_DotNetCompileAbout_Click);
                    }
                    IssueLine.Margin = new Thickness(15, 0, 0, 0);
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }
            // The group line is added for any captured file, so this placeholder appears only when
            // DotNetFiles is empty. Fix_DotNetFiles4Compile is therefore true whenever at least
            // one MSIL file was captured.
            if (AllIssuesPanel.Children.Count == 0)
            {
                StackPanel IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 0, null, true, null
                    , "No .Net MSIL files were found."
                    , false, But_DotNetCompileAbout_Click);
                AllIssuesPanel.Children.Add(IssueLine);
                _PossibleImprovements.Fix_DotNetFiles4Compile = false;
            }
            else
            {
                _PossibleImprovements.Fix_DotNetFiles4Compile = true;
            }

            Expander_Fix_DotNetFiles4Compile.Content = AllIssuesPanel;
        }
        /// <summary>
        /// Builds the expander for NI and Aux files whose AssociatedFile is null. The header
        /// reports NI and Aux counts, and the body offers to remove each such file singly or all at
        /// once.
        /// </summary>
        private void Display_Tab_Improvement_DotNetFiles4Remove()
        {
            //Improvement Header
            StackPanel CaptionPanel = new StackPanel();
            CaptionPanel.Orientation = Orientation.Horizontal;
            Image ImageForCaption = new System.Windows.Controls.Image();
            if (_PackageAnalysis.AnalyzedDotNetFiles.CountExtraNIAux == 0)
            {
                ImageForCaption.Source = ImageSourceIssueOK;
            }
            else
            {
                ImageForCaption.Source = ImageSourceIssueCleanup;
            }

            CaptionPanel.Children.Add(ImageForCaption);

            TextBlock TextStuff = new TextBlock();
            TextStuff.Text = ".Net Native Interface Cleanup: ";
            // The NI wording and the Aux wording are joined into one sentence. For example, 2 NIs
            // and 1 Aux give "2 DotNet Binary(NI) entries and 1 DotNet Aux entry was captured;".
            if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Count == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Count.ToString() + " DotNet Binary(NI) entries were captured; ";
            }
            else if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Count == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Count.ToString() + " DotNet Binary(NI) entry and ";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs.Count.ToString() + " DotNet Binary(NI) entries and ";
            }
            if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Count == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Count.ToString() + " DotNet Aux entries and ";
            }
            else if (_PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Count == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Count.ToString() + " DotNet Aux entry was captured;";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs.Count.ToString() + " DotNet Aux entries were captured;";
            }

            // The total of entries missing MSIL companions is appended only when CountExtraNIAux
            // is positive, so with none the header shows just the NI and Aux counts.
            if (_PackageAnalysis.AnalyzedDotNetFiles.CountExtraNIAux> 0)
            {
                TextStuff.Text = TextStuff.Text + " " + _PackageAnalysis.AnalyzedDotNetFiles.CountExtraNIAux.ToString() + " total entries are missing MSIL companions.";
            }
            TextStuff.Margin = new Thickness(2, 0, 0, 0);
            TextStuff.FontSize = ImprovementsFontSize;
            TextStuff.FontFamily = ImprovementsFontFamily;
            TextStuff.Foreground = ImprovementsColor;
            CaptionPanel.Children.Add(TextStuff);





            Expander_Fix_DotNetFiles4Remove.Header = CaptionPanel;




            // Contents
            StackPanel AllIssuesPanel = Create_Issue_CSP();

            // Inside this block the counts are recomputed from the two lists rather than read from
            // the analysis. The local CountExtraNIAux, despite sharing the property's name, counts
            // NIs and Aux files with no AssociatedFile, and CountExtraNIAuxNotFixed counts those
            // still unfixed. For example, two such NIs (one fixed) plus one unfixed Aux give 3 and
            // 2, so "Remove All" stays enabled.
            if (_PackageAnalysis.AnalyzedDotNetFiles.CountExtraNIAux!= 0)
            {
                StackPanel IssueLine = null;
                int CountExtraNIAux = 0;
                int CountExtraNIAuxNotFixed = 0;
                foreach (Analyze_DotNetNI DotNetNI in _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs)
                {
                    if (DotNetNI.AssociatedFile== null)
                    {
                        CountExtraNIAux++;
                    }
                    if (DotNetNI.AssociatedFile == null && DotNetNI.FixApplied == false)
                    {
                        CountExtraNIAuxNotFixed++;
                    }
                }
                foreach (Analyze_DotNetAUX DotNetAUX in _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs)
                {
                    if (DotNetAUX.AssociatedFile == null)
                    {
                        CountExtraNIAux++;
                    }
                    if (DotNetAUX.AssociatedFile == null && DotNetAUX.FixApplied == false)
                    {
                        CountExtraNIAuxNotFixed++;
                    }
                }

                // A group line is added only when the recount finds at least one entry. If every
                // counted entry is already fixed, the disabled "All Removed" line is shown and the
                // header icon is forced to OK.
                if(CountExtraNIAux > 0)
                {
                    if(CountExtraNIAuxNotFixed > 0)
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Remove All"
                        , 100, null, true, But_DotNetFileRemoveAllNiIssueFix
                        , "Remove all NI companions with missing MSIL."
                        , false, But_DotNetCompileAbout_Click);
                    }
                    else
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("All Removed"
                        , 100, null, false, But_DotNetFileRemoveAllNiIssueFix
                        , "Remove all NI companions with missing MSILs."
                        , false, But_DotNetCompileAbout_Click);
                        ImageForCaption.Source = ImageSourceIssueOK;
                    }
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }

            // NIs are listed first and Aux files after them, each line indented by 15. These calls
            // pass one more boolean argument than the group line does and use the remove About
            // handler, while the group line uses the compile one.
            foreach (Analyze_DotNetNI DotNetNI in _PackageAnalysis.AnalyzedDotNetFiles.DotNetNIs)
            {
                if (DotNetNI.AssociatedFile== null)
                {
                    StackPanel IssueLine = null;
                    if(DotNetNI.FixApplied == false)
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Remove"
                            , 80, DotNetNI, true, But_DotNetFileNIRemoveIssueFix
                            , DotNetNI.ingredient.PackageName
                            , false, false, But_DotNetRemoveAbout_Click);
                    }
                    else
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Removed"
                           , 80, DotNetNI, false, But_DotNetFileNIRemoveIssueFix
                           , DotNetNI.ingredient.PackageName
                           , false, false, But_DotNetRemoveAbout_Click);
                    }
                    IssueLine.Margin = new Thickness(15, 0, 0, 0);
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }
            foreach (Analyze_DotNetAUX DotNetAUX in _PackageAnalysis.AnalyzedDotNetFiles.DotNetAUXs)
            {
                if (DotNetAUX.AssociatedFile == null)
                {
                    StackPanel IssueLine = null;
                    // Same rule as for NIs: an Aux file without an AssociatedFile gets an enabled
                    // Remove button until its FixApplied is set, then a disabled "Removed" line.
                    if (DotNetAUX.FixApplied == false)
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Remove"
                            , 80, DotNetAUX, true, But_DotNetFileAUXRemoveIssueFix
                            , DotNetAUX.ingredient.PackageName
                            , false, false, But_DotNetRemoveAbout_Click);
                    }
                    else
                    {
                        IssueLine = Create_SP_Hor_IssueContentLine("Removed"
                           , 80, DotNetAUX, false, But_DotNetFileAUXRemoveIssueFix
                           , DotNetAUX.ingredient.PackageName
                           , false, false, But_DotNetRemoveAbout_Click);
                    }
                    IssueLine.Margin = new Thickness(15, 0, 0, 0);
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }

            // The placeholder appears only when no NI or Aux file lacks an AssociatedFile. Any
            // such entry, fixed or not, adds a line and keeps the improvement flag true.
            if (AllIssuesPanel.Children.Count == 0)
            {
                StackPanel IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 0, null, true, null
                    , "No .Net NI/Aux files were found that should be removed."
                    , false, But_DotNetRemoveAbout_Click);
                AllIssuesPanel.Children.Add(IssueLine);
                _PossibleImprovements.Fix_DotNetFiles4Remove = false;
            }
            else
            {
                _PossibleImprovements.Fix_DotNetFiles4Remove = true;
            }

            Expander_Fix_DotNetFiles4Remove.Content = AllIssuesPanel;
        }
        /// <summary>
        /// Builds the WMI expander. A single FixApplied flag on the whole analysis drives both the
        /// icon and the group line. The individual entries are display-only lines with no button
        /// and no handlers, so the group "Cleanup All" line is the only control.
        /// </summary>
        private void Display_Tab_Improvement_WmiFlotsam()
        {
            //Improvement Header
            StackPanel CaptionPanel = new StackPanel();
            CaptionPanel.Orientation = Orientation.Horizontal;
            Image ImageForCaption = new System.Windows.Controls.Image();
            // The icon is OK when nothing was captured or when the shared FixApplied flag is set.
            // The override inside the group-line branch below sets the same value in the fixed
            // case.
            if (_PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems == 0 || _PackageAnalysis.AnalyzedWmiFlotsam.FixApplied == true)
            {
                ImageForCaption.Source = ImageSourceIssueOK;
            }
            else
            {
                ImageForCaption.Source = ImageSourceIssueCleanup;
            }

            CaptionPanel.Children.Add(ImageForCaption);

            TextBlock TextStuff = new TextBlock();
            TextStuff.Text = "WMI Related Cleanup: ";
            if (_PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems.ToString() + " entries were captured.";
            }
            else if (_PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems.ToString() + " entry was captured.";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems.ToString() + " entries were captured.";
            }
            TextStuff.Margin = new Thickness(2, 0, 0, 0);
            TextStuff.FontSize = ImprovementsFontSize;
            TextStuff.FontFamily = ImprovementsFontFamily;
            TextStuff.Foreground = ImprovementsColor;
            CaptionPanel.Children.Add(TextStuff);

            Expander_Fix_WmiFlotsam.Header = CaptionPanel;

            // Contents
            StackPanel AllIssuesPanel = Create_Issue_CSP();

            // The group line appears whenever CountTotalItems is nonzero. It is enabled as
            // "Cleanup All" until the shared flag is set, then disabled as "All Cleaned".
            if (_PackageAnalysis.AnalyzedWmiFlotsam.CountTotalItems!= 0)
            {
                StackPanel IssueLine = null;
                if(_PackageAnalysis.AnalyzedWmiFlotsam.FixApplied == false)
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("Cleanup All"
                        , 100, null, true, But_WmiFlotsamCleanupAll
                        , "Cleanup All WMI Flotsam."
                        , false, But_WmiFlotsamAbout_Click);
                }
                else
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("All Cleaned"
                        , 100, null, false, But_WmiFlotsamCleanupAll
                        , "Cleanup All WMI Flotsam."
                        , false, But_WmiFlotsamAbout_Click);
                    ImageForCaption.Source = ImageSourceIssueOK;
                }

                
                AllIssuesPanel.Children.Add(IssueLine);
            }


            // Ingredient lines pass null for the button label, the fix handler and the About
            // handler, and false for enabled, so they show only the ingredient's PackageName.
            foreach (Ingredient FlotsamIngredient in _PackageAnalysis.AnalyzedWmiFlotsam.FlotsamIngredients)
            {
                StackPanel IssueLine = null;
                IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 80, FlotsamIngredient, false, null
                    , FlotsamIngredient.PackageName
                    , false, null);
                AllIssuesPanel.Children.Add(IssueLine);
            }
            foreach (Analyzed_WmiPerfFlotsamMarkedFolder FlotsamFolder in _PackageAnalysis.AnalyzedWmiFlotsam.FlotsamMarkedFolders)
            {
                StackPanel IssueLine = null;
                string ThisCaption;
                // The caption comes from two flags. Empty and override give "Empty/Override
                // folder: X", empty alone gives "Empty folder: X", and any folder not marked empty
                // is labelled "Override" whatever IsMarkedOverride holds.
                if(FlotsamFolder.IsMarkedEmpty == true)
                {
                    if(FlotsamFolder.IsMarkedOverride == true)
                    {
                        ThisCaption = "Empty/Override ";
                    }
                    else
                    {
                        ThisCaption = "Empty ";
                    }
                }
                else
                {
                    ThisCaption = "Override ";
                }
                ThisCaption = ThisCaption + "folder: " + FlotsamFolder.FolderName;

                IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 80, FlotsamFolder, false, null
                    , ThisCaption
                    , false, null);
                AllIssuesPanel.Children.Add(IssueLine);
            }

            // The panel is empty only when CountTotalItems is zero and both flotsam lists are
            // empty; otherwise the improvement flag is true.
            if (AllIssuesPanel.Children.Count == 0)
            {
                StackPanel IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 0, null, true, null
                    , "No Wmi Flotsam was found."
                    , false, But_WmiFlotsamAbout_Click);
                AllIssuesPanel.Children.Add(IssueLine);
                _PossibleImprovements.Fix_WmiFlotsam = false;
            }
            else
            {
                _PossibleImprovements.Fix_WmiFlotsam = true;
            }

            Expander_Fix_WmiFlotsam.Content = AllIssuesPanel;
        }
        /// <summary>
        /// Builds the registry expander from separate item and key removal lists. The header icon
        /// follows CountRemainingItems, while the header text and the group line follow
        /// CountTotalItems. The icon can therefore be OK while the text still reports a nonzero
        /// total.
        /// </summary>
        private void Display_Tab_Improvement_RegistryFlotsam()
        {
            //Improvement Header
            StackPanel CaptionPanel = new StackPanel();
            CaptionPanel.Orientation = Orientation.Horizontal;
            Image ImageForCaption = new System.Windows.Controls.Image();
            if (_PackageAnalysis.AnalyzedRegistryFlotsam.CountRemainingItems == 0 )
            {
                ImageForCaption.Source = ImageSourceIssueOK;
            }
            else
            {
                ImageForCaption.Source = ImageSourceIssueCleanup;
            }

            CaptionPanel.Children.Add(ImageForCaption);

            TextBlock TextStuff = new TextBlock();
            TextStuff.Text = "Registry Intelligent Cleanup: ";
            if (_PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems == 0)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems.ToString() + " analyzed Key/Item cleanups were found in capture.";
            }
            else if (_PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems == 1)
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems.ToString() + " analyzed Key/Item cleanup was found in capture.";
            }
            else
            {
                TextStuff.Text = TextStuff.Text + _PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems.ToString() + " analyzed Key/Item cleanups were found in capture.";
            }
            TextStuff.Margin = new Thickness(2, 0, 0, 0);
            TextStuff.FontSize = ImprovementsFontSize;
            TextStuff.FontFamily = ImprovementsFontFamily;
            TextStuff.Foreground = ImprovementsColor;
            CaptionPanel.Children.Add(TextStuff);

            Expander_Fix_RegistryFlotsam.Header = CaptionPanel;

            // Contents
            StackPanel AllIssuesPanel = Create_Issue_CSP();

            if (_PackageAnalysis.AnalyzedRegistryFlotsam.CountTotalItems != 0)
            {
                StackPanel IssueLine = null;
                // The group line reads the collective FixesApplied flag. Unlike the .Net and WMI
                // sections, nothing here overrides the header icon, which depends only on
                // CountRemainingItems.
                if(_PackageAnalysis.AnalyzedRegistryFlotsam.FixesApplied == false)
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("Remove All"
                        , 100, null, true, But_RegistryFlotsamCleanupAll
                        , "Remove all unnecessary Registry"
                        , false, But_RegistryFlotsamAbout_Click);
                }
                else
                {
                    IssueLine = Create_SP_Hor_IssueContentLine("All Removed"
                        , 100, null, false, But_RegistryFlotsamCleanupAll
                        , "Remove all unnecessary Registry."
                        , false, But_RegistryFlotsamAbout_Click);
                }
                
                AllIssuesPanel.Children.Add(IssueLine);
            }


            foreach (Analyzed_RegistryFlotsamItem RegItem in _PackageAnalysis.AnalyzedRegistryFlotsam.ItemsForRemoval)
            {
                StackPanel IssueLine = null;
                // A per-entry button is enabled only when neither the entry nor the whole group is
                // fixed. Once FixesApplied is set, every item and key button is disabled, even if
                // that entry's own FixApplied is still false.
                bool IsButtonEnabled = RegItem.FixApplied == false && _PackageAnalysis.AnalyzedRegistryFlotsam.FixesApplied == false;
                IssueLine = Create_SP_Hor_IssueContentLine("Remove RegItem"
                    , 130, RegItem, IsButtonEnabled, But_ItemIsRegistryFlotsamIssuesFix
                    , "Registry Item not needed in package. " + RegItem.item.FullValueName
                    , false, But_RegistryFlotsamAbout_Click);
                // Only non-null lines are indented and added to the panel.
                if (IssueLine != null)
                {
                    IssueLine.Margin = new Thickness(15, 0, 0, 0);
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }
            foreach (Analyzed_RegistryFlotsamKey RegKey in _PackageAnalysis.AnalyzedRegistryFlotsam.KeysForRemoval)
            {
                StackPanel IssueLine = null;
                bool IsButtonEnabled = RegKey.FixApplied == false && _PackageAnalysis.AnalyzedRegistryFlotsam.FixesApplied == false;
                // The key caption also reports the count returned by TotalSubKeysAndItems; a count
                // of 4 ends the caption with "(plus 4 total children)."
                int SubChildrenCountTotal = RegKey.key.TotalSubKeysAndItems();
                IssueLine = Create_SP_Hor_IssueContentLine("Remove RegKey"
                    , 130, RegKey, IsButtonEnabled, But_KeyIsRegistryFlotsamIssuesFix
                    , "Registry Key not needed in package. " + RegKey.key.FullKeyPath + " (plus " + SubChildrenCountTotal.ToString() + " total children)."
                    , false, But_RegistryFlotsamAbout_Click);
                if (IssueLine != null)                
                {
                    IssueLine.Margin = new Thickness(15, 0, 0, 0);
                    AllIssuesPanel.Children.Add(IssueLine);
                }
            }

            // The panel is empty only when CountTotalItems is zero and both removal lists are
            // empty. In that case the placeholder is shown and Fix_RegistryFlotsam goes false.
            if (AllIssuesPanel.Children.Count == 0)
            {
                StackPanel IssueLine = Create_SP_Hor_IssueContentLine(null
                    , 0, null, true, null
                    , "No Issues were detected on commonly captured registry flotsam."
                    , false, But_RegistryFlotsamAbout_Click);
                AllIssuesPanel.Children.Add(IssueLine);
                _PossibleImprovements.Fix_RegistryFlotsam = false;
            }
            else
            {
                _PossibleImprovements.Fix_RegistryFlotsam = true;
            }

            Expander_Fix_RegistryFlotsam.Content = AllIssuesPanel;
        }
        #endregion


    }
}
