/*
 * Builds the Improvements tab of the main window from the results of a package analysis, and runs
 * that analysis on a background worker. Run_Analysis creates a PackageAnalysis, runs its
 * Analyze_DoWork off the UI thread, and moves the analyze progress bar through its 60–100 range.
 * When the worker completes, the package UI is redisplayed, and command-line auto-fix and
 * auto-save run if requested. The display routines turn analyzed items into expander headers and
 * detail rows, using one shared row builder that adds fix buttons, text and an info button. The
 * shortcut handlers edit the in-memory shortcut and ingredient entries, and on success mark their
 * button as done.
 */
#region USINGS
using RepackageAppV;
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.IO;
using System.Windows.Media.Animation;
using System.ComponentModel;
using SellaLor.UserControls;
using Xceed.Wpf.Toolkit;
using System.Runtime.Remoting.Lifetime;
#endregion
namespace SellaLor
{
	public partial class MainWindow : Window
	{
        /// <summary>
        /// Fills the FileSystem cleanup expander. The header icon depends on how many items are
        /// still unfixed, while the header text uses the total found. The detail panel gets an
        /// optional "Remove All" row, then one indented row per ingredient and per marked folder.
        /// Each button's DataContext is the analyzed item, so the shared handler can tell which
        /// entry was clicked.
        /// </summary>
        private void Display_Tab_Improvement_FileSystemFlotsam()
        {
            StackPanel SPI = new StackPanel();
            SPI.Orientation = Orientation.Horizontal;
            Image imagei = new Image();
            // Any unfixed item shows the cleanup icon; zero remaining shows the OK icon, even when
            // items were found.
            if (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountRemainingItems == 0)
                imagei.Source = ImageSourceIssueOK;
            else
                imagei.Source = ImageSourceIssueCleanup;
            SPI.Children.Add(imagei);
            TextBlock textblocki = new TextBlock();
            textblocki.Text = "FileSystem Intelligent Cleanup: ";
            // Picks singular wording only for exactly one item; zero and two or more both use the
            // plural sentence.
            if (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems == 0)
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems).ToString() + " analyzed Folder/File cleanups were found in capture.";
            else if (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems == 1)
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems).ToString() + " analyzed Folder/File cleanup was found in capture.";
            else
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems).ToString() + " analyzed Folder/File cleanups were found in capture.";
            textblocki.Margin = new Thickness(2, 0, 0, 0);
            textblocki.FontSize = ImprovementsFontSize;
            textblocki.FontFamily = ImprovementsFontFamily;
            textblocki.Foreground = ImprovementsColor;
            SPI.Children.Add(textblocki);
            Expander_Fix_FileSystemFlotsam.Header = SPI;
            StackPanel SPIDetail = Create_Issue_CSP();
            // The bulk row appears only when something was found. Once the bulk fix is applied,
            // the row is built disabled with the label "All Removed", which the row builder leaves
            // unchanged because it starts with "All".
            if (_PackageAnalysis.Analyzed_FileSystemFlotsam.CountTotalItems != 0)
            {
                StackPanel csp = null;
                if (_PackageAnalysis.Analyzed_FileSystemFlotsam.FixesApplied == false)
                    csp = Create_SP_Hor_IssueContentLine("Remove All", 100, null, true, But_FileSystemFlotsamCleanupAll, "Remove all commonly unneeded folders/files.", false, But_FileSystemFlotsamAbout_Click);
                else
                    csp = Create_SP_Hor_IssueContentLine("All Removed", 100, null, false, But_FileSystemFlotsamCleanupAll, "Remove all commonly unneeded folders/files.", false, But_FileSystemFlotsamAbout_Click);
                SPIDetail.Children.Add(csp);
            }
            foreach (Analyzed_FileSystemFlotsamIngredient flotsamI in _PackageAnalysis.Analyzed_FileSystemFlotsam.IngredientsForRemoval)
            {
                StackPanel csp = null;
                bool enabled = true;
                // A row is disabled when its own fix was applied or when the bulk fix already ran.
                // A disabled "Remove Ingredient" button is relabelled "Removed" by the row
                // builder.
                if (flotsamI.FixApplied == true || _PackageAnalysis.Analyzed_FileSystemFlotsam.FixesApplied == true)
                    enabled = false;
                // The 140 px button width fits the longer label; the text names the ingredient's
                // PackageName.
                csp = Create_SP_Hor_IssueContentLine("Remove Ingredient", 140, flotsamI, enabled, But_ItemIsFileSystemFlotsamIssuesFix, "FileSystem Item not needed in package. " + flotsamI.FlotsamIngredient.PackageName, false, But_FileSystemFlotsamAbout_Click);
                if (csp != null)
                {
                    csp.Margin = new Thickness(15, 0, 0, 0);
                    SPIDetail.Children.Add(csp);
                }
            }

            foreach (Analyzed_FileSystemFlotsamMarkedFolder flotsamFolder in _PackageAnalysis.Analyzed_FileSystemFlotsam.MarkedFoldersForRemoval)
            {
                StackPanel csp = null;
                bool enabled = true;
                if (flotsamFolder.FixApplied == true || _PackageAnalysis.Analyzed_FileSystemFlotsam.FixesApplied == true)
                    enabled = false;
                string message = "FileSystem ";
                // Builds one of four prefixes from the two marks. For example, empty and override
                // gives "FileSystem Empty/Override ", and neither gives "FileSystem Merge ".
                if (flotsamFolder.IsMarkedEmpty == true)
                {
                    if (flotsamFolder.IsMarkedOverride == true)
                        message += "Empty/Override ";
                    else
                        message += "Empty/Merge ";
                }
                else
                {
                    if (flotsamFolder.IsMarkedOverride == true)
                        message += "Override ";
                    else
                        message += "Merge ";
                }
                message += " folder not needed in package: " + flotsamFolder.FolderIngredient;

                csp = Create_SP_Hor_IssueContentLine("Remove Folder", 130, flotsamFolder, enabled, But_ItemIsFileSystemFlotsamIssuesFix, message, false, But_FileSystemFlotsamAbout_Click);
                if (csp != null)
                {
                    csp.Margin = new Thickness(15, 0, 0, 0);
                    SPIDetail.Children.Add(csp);
                }
            }

            // An empty detail panel means nothing was listed. A button-less message row is shown
            // instead, and the improvement flag is cleared so later bulk fixing can skip this
            // category.
            if (SPIDetail.Children.Count == 0)
            {
                StackPanel csp = Create_SP_Hor_IssueContentLine(null, 0, null, true, null, "No Issues were detected on commonly captured filesystem flotsam.", false, But_FileSystemFlotsamAbout_Click);
                SPIDetail.Children.Add(csp);
                _PossibleImprovements.Fix_FileSystemFlotsam = false;
            }
            else
            {
                _PossibleImprovements.Fix_FileSystemFlotsam = true;
            }
            Expander_Fix_FileSystemFlotsam.Content = SPIDetail;
        }

        /// <summary>
        /// Fills the ShortName cleanup expander. A single "Fix All" row acts on every bad
        /// ShortName, and each bad ShortName is then listed as a bold, button-less line.
        /// _PossibleImprovements.Fix_ShortNames is set true only while unfixed items remain.
        /// </summary>
        private void Display_Tab_Improvement_FileSystemManifestShortNames()
        {
            StackPanel SPI = new StackPanel();
            SPI.Orientation = Orientation.Horizontal;
            Image imagei = new Image();
            // Unlike the flotsam header, remaining ShortName problems show the error icon rather
            // than the cleanup icon.
            if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.GetRemainingItems == 0)
                imagei.Source = ImageSourceIssueOK;
            else
                imagei.Source = ImageSourceIssueError;
            SPI.Children.Add(imagei);
            TextBlock textblocki = new TextBlock();
            textblocki.Text = "FileSystemManifest.xml ShortName Cleanup: ";
            if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems == 0)
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems).ToString() + " analyzed ShortNames needing cleanup were found in capture.";
            else if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems == 1)
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems).ToString() + " analyzed ShortName needing cleanup was found in capture.";
            else
                textblocki.Text += (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems).ToString() + " analyzed ShortNames needing cleanups were found in capture.";
            textblocki.Margin = new Thickness(2, 0, 0, 0);
            textblocki.FontSize = ImprovementsFontSize;
            textblocki.FontFamily = ImprovementsFontFamily;
            textblocki.Foreground = ImprovementsColor;
            SPI.Children.Add(textblocki);
            Expander_Fix_FileSystemManifestShortNames.Header = SPI;
            StackPanel SPIDetail = Create_Issue_CSP();
            if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems != 0)
            {
                StackPanel csp = null;
                // While anything is unfixed the "Fix All" button stays enabled, subject to the
                // licence check. Otherwise it is built disabled, and its "All Fixed" label is kept
                // because it starts with "All".
                if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.GetRemainingItems > 0)
                {
                    csp = Create_SP_Hor_IssueContentLine("Fix All", 100, null, true, But_FileSystemManifestShortNamesCleanupAll, "Fixup all badly formed shortnames in FileSystemMetadata.xml and Registry strings.", false, But_FileSystemManifestShortNamesAbout_Click);
                    _PossibleImprovements.Fix_ShortNames = true;
                }
                else
                {
                    csp = Create_SP_Hor_IssueContentLine("All Fixed", 100, null, false, But_FileSystemManifestShortNamesCleanupAll, "Fixup all badly formed shortnames in FileSystemMetadata.xml and Registry strings.", false, But_FileSystemManifestShortNamesAbout_Click);
                    _PossibleImprovements.Fix_ShortNames = false;
                }
                SPIDetail.Children.Add(csp);
            }
            else
            {
                _PossibleImprovements.Fix_ShortNames = false;
            }
            // Only reachable with an empty panel when the total is zero, because a nonzero total
            // always adds the bulk row above.
            if (SPIDetail.Children.Count == 0)
            {
                StackPanel csp = Create_SP_Hor_IssueContentLine(null, 0, null, true, null, "No Issues were detected on FilesystemMetadata.xml ShortNames.", false, But_FileSystemManifestShortNamesAbout_Click);
                SPIDetail.Children.Add(csp);
            }
            if (_PackageAnalysis.Analyzed_FileSystemManifestShortNames.CountTotalItems > 0)
            {
                foreach (Analyze_FileSystemManifestShortName badItem in _PackageAnalysis.Analyzed_FileSystemManifestShortNames.BadShortNames)
                {

                    StackPanel csp = null;
                    // The embedded newline puts the replacement on a second line of the same
                    // TextBlock; the true argument makes the text bold.
                    csp = Create_SP_Hor_IssueContentLine(null, 0, null, false, null, "ShortName: " + badItem.OriginalShortName + "\nReplace W/  " + badItem.ReplacementShortName, true, But_FileSystemManifestShortNamesAbout_Click);
                    if (csp != null)
                    {
                        csp.Margin = new Thickness(15, 0, 0, 0);
                        SPIDetail.Children.Add(csp);
                    }
                }
            }
            Expander_Fix_FileSystemManifestShortNames.Content = SPIDetail;
        }
        /// <summary>
        /// Hands the analysis list to the T_UC_MSIX_Anal user control and makes it visible.
        /// </summary>
        public void Display_Tab_Improvement_MSIXAnal()
        {
            this.T_UC_MSIX_Anal.SetList(this._PackageAnalysis.Analyzed_4MSIX);
            this.T_UC_MSIX_Anal.Visibility = Visibility.Visible;
        }

        #region FIX LINE CREATION ROUTINES

        /// <summary>
        /// Creates the vertical container for one expander's detail rows, indented 32 px. Callers
        /// add a further 15 px to each per-item row so it sits under the bulk row.
        /// </summary>
        internal StackPanel Create_Issue_CSP()
        {
            StackPanel csp = new StackPanel();
            csp.Orientation = Orientation.Vertical;
            csp.Margin = new Thickness(32, 0, 0, 0);
            return csp;
        }

        /// <summary>
        /// Single-button shorthand. It passes null labels for buttons two and three, which makes
        /// the full builder skip them, and no icon. Text is not styled as processed.
        /// </summary>
        internal StackPanel Create_SP_Hor_IssueContentLine(string buttonLabel, double buttonwidth, object buttonDataContext, bool FixButtonEnabled, RoutedEventHandler buttonEventHandler, string textstring, bool textisBold,
                                                           RoutedEventHandler aboutHandler)
        {
            return Create_SP_Hor_IssueContentLine(buttonLabel, buttonwidth, buttonDataContext, FixButtonEnabled, buttonEventHandler, null, 60, null, false, null, null, 60, null, false, null, null, textstring, textisBold, false, aboutHandler);
        }

        /// <summary>
        /// Same as the shorthand above, but lets the caller render the text as processed (italic,
        /// processed colour).
        /// </summary>
        internal StackPanel Create_SP_Hor_IssueContentLine(string buttonLabel, double buttonwidth, object buttonDataContext, bool FixButtonEnabled, RoutedEventHandler buttonEventHandler, string textstring, bool textisBold,
                                                           bool textisProcessed, RoutedEventHandler aboutHandler)
        {
            return Create_SP_Hor_IssueContentLine(buttonLabel, buttonwidth, buttonDataContext, FixButtonEnabled, buttonEventHandler, null,60, null, false, null, null, 60, null, false, null, null, textstring, textisBold, textisProcessed, aboutHandler);
        }

        /// <summary>
        /// Two-button form. The third button is skipped through a null label, and no icon is added.
        /// </summary>
        internal StackPanel Create_SP_Hor_IssueContentLine(string button1Label, double button1width, object button1DataContext, bool FixButton1Enabled, RoutedEventHandler button1EventHandler, string button2Label, double button2width,
                                                        object button2DataContext, bool FixButton2Enabled, RoutedEventHandler button2EventHandler, string textstring, bool textisBold, bool textisProcessed, RoutedEventHandler aboutHandler)
        {
            return Create_SP_Hor_IssueContentLine(button1Label, button1width, button1DataContext, FixButton1Enabled, button1EventHandler, button2Label, button2width, button2DataContext, FixButton2Enabled, button2EventHandler,
                    null, 60, null, false, null, null, textstring, textisBold, textisProcessed, aboutHandler);
        }

        /// <summary>
        /// Builds one horizontal row in a fixed order: up to three buttons, an optional icon, the
        /// text, then an info button. A button is added only when its label is non-empty. When a
        /// button is disabled, its label is rewritten by prefix, for example "Fix All" becomes
        /// "Fixed" and "Remove Folder" becomes "Removed". Labels starting with "All" are kept, and
        /// any other label becomes "Changed". Enabled buttons still pass through the licence check.
        /// </summary>
        internal StackPanel Create_SP_Hor_IssueContentLine(string button1Label, double button1width, object button1DataContext, bool FixButton1Enabled, RoutedEventHandler button1EventHandler, string button2Label, double button2width,
                                                object button2DataContext, bool FixButton2Enabled, RoutedEventHandler button2EventHandler,
                                                string button3Label, double button3width, object button3DataContext, bool FixButton3Enabled, RoutedEventHandler button3EventHandler,
                                                ImageSource iconsource, string textstring, bool textisBold, bool textisProcessed, RoutedEventHandler aboutHandler)
        {
            StackPanel csp = new StackPanel();
            csp.Orientation = Orientation.Horizontal;
            if (button1Label != null && button1Label.Length > 0)
            {
                Button but = new Button();
                but.Content = button1Label;
                but.Height = 20;
                but.Width = button1width;
                but.Background = new SolidColorBrush(Color.FromRgb(0x78, 0xA6, 0xAD));
                // DataContext is set only when given, so otherwise the button inherits it from the
                // visual tree once added.
                if (button1DataContext != null)
                    but.DataContext = button1DataContext;
                if (button1EventHandler != null)
                    but.Click += button1EventHandler;
                // The prefix rewrite must follow the check on the enabled flag: enabled buttons
                // keep their action label, and only the licence check can then disable them.
                if(FixButton1Enabled == false)
                {
                    but.IsEnabled = FixButton1Enabled;
                    if (button1Label.StartsWith("Fix"))
                        but.Content = "Fixed";
                    else if (button1Label.StartsWith("Remove"))
                        but.Content = "Removed";
                    else if (button1Label.StartsWith("Override"))
                        but.Content = "Overridden";
                    else if (button1Label.StartsWith("Merge"))
                        but.Content = "Merged";
                    else if (button1Label.StartsWith("Compile"))
                        but.Content = "Compiled";
                    else if (button1Label.StartsWith("All"))
                    {
                    }
                    else
                        but.Content = "Changed";
                }
                else
                    DisableButtonIfNotLicensed(but);
                but.Margin = new Thickness(0, 0, 5, 5);
                csp.Children.Add(but);
            }
            // Second button, built with the same rules as the first.
            if (button2Label != null && button2Label.Length > 0)
            {
                Button but = new Button();
                but.Content = button2Label;
                but.Height = 20;
                but.Width = button2width;
                but.Background = new SolidColorBrush(Color.FromRgb(0x78, 0xA6, 0xAD));
                if (button2DataContext != null)
                    but.DataContext = button2DataContext;
                if (button2EventHandler != null)
                    but.Click += button2EventHandler;
                if (FixButton2Enabled == false)
                {
                    but.IsEnabled = FixButton2Enabled;
                    if (button2Label.StartsWith("Fix"))
                        but.Content = "Fixed";
                    else if (button2Label.StartsWith("Remove"))
                        but.Content = "Removed";
                    else if (button2Label.StartsWith("Override"))
                        but.Content = "Overridden";
                    else if (button2Label.StartsWith("Merge"))
                        but.Content = "Merged";
                    else if (button2Label.StartsWith("Compile"))
                        but.Content = "Compiled";
                    else if (button2Label.StartsWith("All"))
                    {
                    }
                    else
                        but.Content = "Changed";
                }
                else
                    DisableButtonIfNotLicensed(but);
                but.Margin = new Thickness(0, 0, 5, 5);
                csp.Children.Add(but);
            }
            // Third button, built with the same rules as the first.
            if (button3Label != null && button3Label.Length > 0)
            {
                Button but = new Button();
                but.Content = button3Label;
                but.Height = 20;
                but.Width = button3width;
                but.Background = new SolidColorBrush(Color.FromRgb(0x78, 0xA6, 0xAD));
                if (button3DataContext != null)
                    but.DataContext = button3DataContext;
                if (button3EventHandler != null)
                    but.Click += button3EventHandler;
                if (FixButton3Enabled == false)
                {
                    but.IsEnabled = FixButton3Enabled;
                    if (button3Label.StartsWith("Fix"))
                        but.Content = "Fixed";
                    else if (button3Label.StartsWith("Remove"))
                        but.Content = "Removed";
                    else if (button3Label.StartsWith("Override"))
                        but.Content = "Overridden";
                    else if (button3Label.StartsWith("Merge"))
                        but.Content = "Merged";
                    else if (button3Label.StartsWith("Compile"))
                        but.Content = "Compiled";
                    else if (button3Label.StartsWith("All"))
                    {
                    }
                    else
                        but.Content = "Changed";
                }
                else
                    DisableButtonIfNotLicensed(but);
                but.Margin = new Thickness(0, 0, 5, 5);
                csp.Children.Add(but);
            }
            if (iconsource != null)
            {
                Image icon = new Image();
                icon.Source = iconsource;
                csp.Children.Add(icon);
            }
            if (textstring != null && textstring.Length > 0)
            {
                TextBlock line = new TextBlock();
                line.Text = textstring;
                if (textisBold == true)
                    line.FontWeight = FontWeights.Bold;
                else
                    line.FontWeight = FontWeights.Normal;
                // Processed text is italic in the processed colour; other text uses the normal
                // improvements colour. The font size and family are shared by both.
                if(textisProcessed == true)
                {
                    line.FontStyle = FontStyles.Italic;
                    line.Foreground = ImprovementsColorProcessed;
                }
                else
                {
                    line.FontStyle = FontStyles.Normal;
                    line.Foreground = ImprovementsColor;
                }
                line.FontSize = ImprovementsFontSize;
                line.FontFamily = ImprovementsFontFamily;
                line.Margin = new Thickness(5, 2, 10, 0);
                csp.Children.Add(line);
            }
            // Every caller in this file passes an about handler, so each row ends with the 14 px
            // info-icon button that opens the category's explanation.
            if (aboutHandler != null)
            {
                Button aboutbut = new Button();
                aboutbut.BorderThickness = new Thickness(0);
                Image aboutIcon = new Image();
                aboutIcon.Source = ImageSourceInfo12;
                aboutbut.Content = aboutIcon;
                aboutbut.Height = 14;
                aboutbut.VerticalAlignment = VerticalAlignment.Top;
                aboutbut.Background = new SolidColorBrush(Colors.White);
                aboutbut.Click += aboutHandler;
                csp.Children.Add(aboutbut);
            }
            return csp;
        }
        /// <summary>
        /// Enables the button only when IsProductLicensed is true and disables it otherwise. Fix
        /// actions therefore stay visible but can't be clicked without a licence.
        /// </summary>
        void DisableButtonIfNotLicensed(Button butt)
        {
            if (this.IsProductLicensed == true)
                butt.IsEnabled = true;
            else
                butt.IsEnabled = false;
        }
        #endregion

        #region TAB Improvement Handling
        public void CopyFromUI_Tab_Improvements()
        {
        }
        #endregion
        /// <summary>
        /// Shows the wait cursor and disables the re-run button before starting. Both are restored
        /// in Analyze_RunWorkerCompleted.
        /// </summary>
        private void Run_Analysis_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Button_ReRunAnalysis.IsEnabled = false;
            Run_Analysis();
        }
        /// <summary>
        /// Starts analysis only when a package is loaded and no worker is in flight.
        /// _BGPkgAnalyzer_BackgroundWorker serves as the busy flag and is nulled by the completion
        /// handler on both the success and error paths. Old improvement UI is cleared first, and a
        /// fresh PackageAnalysis is built with the two exclusion lists.
        /// </summary>
        public void Run_Analysis()
        {
            if (this.Current_RepackageAppV != null && this._BGPkgAnalyzer_BackgroundWorker == null)
            {
                Clearout_PackageUI_Tab_Improvements();
                this._PackageAnalysis = new PackageAnalysis(Current_RepackageAppV, TC_FileSystemAnalExclusions2, TC_RegistryAnalExclusions2, true);
                this._BGPkgAnalyzer_BackgroundWorker = new BackgroundWorker();
                _BGPkgAnalyzer_BackgroundWorker.WorkerSupportsCancellation = false;
                _BGPkgAnalyzer_BackgroundWorker.WorkerReportsProgress = true;
                // Progress events are enabled, so Analyze_DoWork can report percentages that
                // Analyze_ProgressChanged maps onto the shared bar. Cancellation is not supported.
                _BGPkgAnalyzer_BackgroundWorker.DoWork += this._PackageAnalysis.Analyze_DoWork;
                _BGPkgAnalyzer_BackgroundWorker.ProgressChanged += Analyze_ProgressChanged;
                _BGPkgAnalyzer_BackgroundWorker.RunWorkerCompleted += Analyze_RunWorkerCompleted;
                Label_Progress_Analyze.Visibility = Visibility.Visible;
                Progress_Analyze.Visibility = Visibility.Visible;
                Progress_Analyze.Value = 0;
                Progress_Analyze.Visibility = Visibility.Visible;
                Text_Progress_Analyze.Text = "60%";
                Text_Progress_Analyze.Visibility = Visibility.Visible;
                // The start time is stamped just before the worker launches. The completion
                // handler stamps the end time first thing.
                _Analyze_StartTime = DateTime.Now;
                this._BGPkgAnalyzer_BackgroundWorker.RunWorkerAsync();
            }
        }
        private void Analyze_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This function fires on the UI thread so it's safe to edit the UI control directly, no funny business with Control.Invoke :)
            // Update the progressBar with the integer supplied to us from the ProgressChanged event.
            double percent = e.ProgressPercentage / 100.0;
            if (percent > 100)
                percent = 100;
            // Maps 0–100 reported progress onto the 60–100 band of the bar. For example,
            // ProgressPercentage 50 gives percent 0.5, so the value is 60 + 0.5 × 40 = 80 and the
            // text reads "80%".
            Progress_Analyze.Value = 60 + percent*40.0;
            Text_Progress_Analyze.Text = ((int)(60 + (percent * 40.0))).ToString() + "%";
        }
        private void Analyze_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _Analyze_EndTime = DateTime.Now;
            // On failure the error is logged and shown in the status text. The busy flag, button
            // and cursor are reset so analysis can be retried, and any pending command-line
            // auto-fix is dropped. The display step and auto-save are not reached.
            if (e.Error != null)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("Analyze_RunWorkerCompleted", e.Error.Message);
                this.State.Text = "Package analysis failed: " + e.Error.Message;
                _BGPkgAnalyzer_BackgroundWorker = null;
                Button_ReRunAnalysis.IsEnabled = true;
                Mouse.OverrideCursor = null;
                CommandLine_AutoFixRequested = false;
                return;
            }
            Progress_Analyze.Value = 100;
            Text_Progress_Analyze.Text = "100%";
            System.Threading.Thread.Yield();
            // The logged duration runs from the end of unpacking, not from the start of analysis,
            // so it spans everything between the two stamps.
            TimeSpan alltimea = _Analyze_EndTime - UnPack_EndTime;
            SELLALOR_PROVIDER.EventWriteEndOpenPackageAnalyze(this.Current_RepackageAppV.SourceAppVPackageFilePath, _Analyze_EndTime, alltimea.ToString());
            _Display_StartTime = DateTime.Now;
            // The package UI is redrawn only after analysis succeeds, so the Improvements displays
            // read the fresh _PackageAnalysis. The display is timed separately for its own log
            // event.
            Display_PackageUI(null);
            Display_PackageUICompleted();
            _Display_EndTime = DateTime.Now;
            TimeSpan alltimed = _Display_EndTime - _Display_StartTime;
            SELLALOR_PROVIDER.EventWriteEndOpenPackageDisplay(this.Current_RepackageAppV.SourceAppVPackageFilePath, _Display_EndTime, alltimed.ToString());
            _BGPkgAnalyzer_BackgroundWorker = null;
            Button_ReRunAnalysis.IsEnabled = true;
            Mouse.OverrideCursor = null;
            // Command-line auto-fix switches to the Improvements tab and applies every fix, then
            // clears the request so it runs once. Auto-save comes after this, so a saved package
            // includes the fixes.
            if (CommandLine_AutoFixRequested)
            {
                TopLevelMenuTabs.SelectedIndex = 1; // Select Improvements Tab
                Apply_All_Fixes_ClickDetail();
                CommandLine_AutoFixRequested = false;
            }
            if (CommandLine_AutoSave == true)
            {
                But_Save_Click(null, null);
            }
        }

        /// <summary>
        /// Hides the progress label, bar and text for all three phases: read, analyze and display.
        /// It jumps to the Improvements tab only if the user is still on the first tab of both tab
        /// controls. The status bar then shows the temp folder the package was unpacked to.
        /// </summary>
        private void Display_PackageUICompleted()
        {
            Label_Progress_Read.Visibility = Visibility.Hidden;
            Progress_Read.Visibility = Visibility.Hidden;
            Text_Progress_Read.Visibility = Visibility.Hidden;
            Label_Progress_Analyze.Visibility = Visibility.Hidden;
            Progress_Analyze.Visibility = Visibility.Hidden;
            Text_Progress_Analyze.Visibility = Visibility.Hidden;
            Label_Progress_Display.Visibility = Visibility.Hidden;
            Progress_Display.Visibility = Visibility.Hidden;
            Text_Progress_Display.Visibility = Visibility.Hidden;
            if (this.TopLevelMenuTabs.SelectedIndex == 0 && this.File_TabControlLeft.SelectedIndex == 0)
            {
                this.File_TabControlLeft.SelectedIndex = 1; // Select Improvements
                this.TopLevelMenuTabs.SelectedIndex = 1; // Select Improvements Tab
            }
            this.State.Text = "App-V file unpacked to: \"" + this.Current_RepackageAppV.GetTempFolder() + "\"";
        }

        /// <summary>
        /// The button's DataContext holds the shortcut file name being fixed. The button becomes a
        /// disabled "Fixed" only when the detail method reports success, and the cursor is reset in
        /// either case.
        /// </summary>
        private void But_ShortcutIssuesFixSpace(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            string shortcut = but.DataContext as string;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ShortcutIssuesFixSpaceItemDetail(shortcut) == true)
            {
                but.Content = "Fixed";
                but.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Renames a shortcut whose name has spaces before its 4-character extension. For example,
        /// "App  .lnk" loses ".lnk", becomes "App" after trimming, and then "App.lnk". The first
        /// matching shortcut entry and the first ingredient whose PackageName ends with the name
        /// are both updated, and the ingredient's file on disk is moved to match. FixApplied
        /// becomes true whenever both loops finish without an exception, even if nothing matched.
        /// </summary>
        private bool But_ShortcutIssuesFixSpaceItemDetail(string shortcut)
        {
            bool FixApplied = false;
            try
            {
                foreach (IAPP_Shortcut iappShortcut in Current_RepackageAppV.iapp.Shortcuts.Items)
                {
                    if (iappShortcut.File.Equals(shortcut))
                    {
                        iappShortcut.File = iappShortcut.File.Substring(0, iappShortcut.File.Length - 4);
                        iappShortcut.File = iappShortcut.File.TrimEnd(' ') + ".lnk";
                        break;
                    }
                }
                // Now need to go after Ingredient
                foreach (Ingredient ingred in Current_RepackageAppV.ingredients.IngredientList)
                {
                    // The ingredient match uses EndsWith on the full package path, while the
                    // shortcut match above needs the whole File string to be equal.
                    if (ingred.PackageName.EndsWith(shortcut))
                    {
                        ingred.PackageName = ingred.PackageName.Substring(0, ingred.PackageName.Length - 4);
                        ingred.PackageName = ingred.PackageName.TrimEnd(' ') + ".lnk";
                        string newSourceName = ingred.SourceName.Substring(0, ingred.SourceName.Length - 4);
                        newSourceName = newSourceName.TrimEnd(' ') + ".lnk";
                        // The disk file is moved before SourceName is updated. If the move throws,
                        // the ingredient keeps its old SourceName, but its PackageName is already
                        // changed.
                        FileInfo fi = new FileInfo(ingred.SourceName);
                        fi.MoveTo(newSourceName);
                        ingred.SourceName = newSourceName;
                        break;
                    }
                }
                FixApplied = true;
            }
            catch (Exception exc)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_ShortcutIssuesFixSpace", exc.Message);
            }
            return FixApplied;
        }
        /// <summary>
        /// Same pattern as the space fix: DataContext carries the shortcut name, and the button is
        /// marked "Fixed" only on a reported success.
        /// </summary>
        private void But_ShortcutIssuesFixPct(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            string shortcut = but.DataContext as string;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ShortcutIssuesFixPctItemDetail(shortcut) == true)
            {
                but.Content = "Fixed";
                but.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Replaces the first %VAR% in the matching shortcut's target with a value the user
        /// confirms in a dialog. The proposed value is this machine's environment variable, or a
        /// placeholder when the variable is undefined. If there is no complete %...% pair or the
        /// dialog is not confirmed, the loop exits and false is returned.
        /// </summary>
        private bool But_ShortcutIssuesFixPctItemDetail(string shortcut)
        {
            bool FixApplied = false;
            try
            {
                foreach (IAPP_Shortcut iappShortcut in Current_RepackageAppV.iapp.Shortcuts.Items)
                {
                    if (iappShortcut.File.Equals(shortcut))
                    {
                        // Determine what possible environment variable is being used
                        string target = iappShortcut.Target;
                        // get first %
                        int indexpc = target.IndexOf('%');
                        if (indexpc < 0)
                            break;
                        // secondpc is measured from just after the first '%', so it equals the
                        // variable name's length. For "%ProgramFiles%\App\a.exe", indexpc is 0,
                        // secondpc is 12 and varname is "ProgramFiles". The remainder starts at 0
                        // + 12 + 2 = 14, giving "\App\a.exe" after the value.
                        int secondpc = target.Substring(indexpc + 1).IndexOf('%');
                        if (secondpc < 0)
                            break;
                        string varname = target.Substring(indexpc + 1, secondpc);
                        string envvalue = Environment.GetEnvironmentVariable(varname);
                        if (envvalue == null)
                            envvalue = "EnterReplacementValue";
                        string newTarget = "";
                        if (indexpc > 0)
                            newTarget = target.Substring(0, indexpc);
                        newTarget += envvalue;
                        newTarget += target.Substring((indexpc + secondpc + 2));
                        List<char> extraname = new List<char>();
                        extraname.Add('%');
                        // The dialog receives the token, the original target, the proposed value
                        // and the assembled line, plus '%' as an extra character. The target is
                        // set from the dialog's final line, not from newTarget.
                        ReplaceSubValue window1 = new ReplaceSubValue("Replace value for environment variable in shortcut target.", "%" + varname + "%", target, envvalue, newTarget, extraname);
                        window1.ShowDialog();
                        // Request for user to enter actual value to  replace the environment variable
                        if (window1.IsFinalActionIsOK == false)
                            break;
                        iappShortcut.Target = window1.GetReplacementFullLine;
                        FixApplied = true;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_ShortcutIssuesFixPct", exc.Message);
            }
            return FixApplied;
        }
        /// <summary>
        /// Follows the same pattern for cmd/bat shortcuts. It hands the DataContext shortcut name
        /// to But_ShortcutIssuesFixCmdBatItemDetail and flips the button to a disabled "Fixed" only
        /// when that returns true.
        /// </summary>
        private void But_ShortcutIssuesFixCmdBat(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            string shortcut = but.DataContext as string;
            Mouse.OverrideCursor = Cursors.Wait;
            if (But_ShortcutIssuesFixCmdBatItemDetail(shortcut) == true)
            {
                but.Content = "Fixed";
                but.IsEnabled = false;
            }
            Mouse.OverrideCursor = null;
        }
    }
}
