/*
 * Opens and saves the main window's package on background workers. TryUnPack shows the read bar
 * and starts a worker that creates and unpacks the package. Progress reports are scaled to a
 * percentage, and completion either starts Run_Analysis or, after a failure, shows only the
 * general view. TryPack maps the compression choice to a number and bundles all options in a
 * TripplePlay. It then runs pack, optional configuration files and an optional CI policy in one
 * worker, where a step number sent with each step's first report routes the reports after it to
 * that step's bar. The start and end of each job are written as trace events.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Management.Automation;
using System.Windows;
using System.Windows.Input;
using SellaLor.UserControls;
using RepackageAppV;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        // The package being edited and its analysis.
        //
        internal RepackageAppv Current_RepackageAppV = null;
        private PackageAnalysis _PackageAnalysis = null;
        private PossibleImprovements _PossibleImprovements = null;
        private ActiveImprovementPolicies _ActiveImprovementPolicies = new ActiveImprovementPolicies();
        private UserControl_TerminateChildProcesses _ucTerminateChildProcesses = null;

        private BackgroundWorker _BGPkgAnalyzer_BackgroundWorker = null;
        /// <summary>
        /// The start and end times give the duration string sent with the end-of-open event.
        /// </summary>
        private DateTime UnPack_StartTime;
        private DateTime UnPack_EndTime;
        private DateTime _Analyze_StartTime;
        private DateTime _Analyze_EndTime;
        private DateTime _Display_StartTime;
        private DateTime _Display_EndTime;
        private DateTime _Save_StartTime;
        /// <summary>
        /// Remembers the step from the last report that carried one, because later reports carry
        /// only a percentage; each save's first report sets it back to 1.
        /// </summary>
        private int _Save_Step = 0;

        // No licence component exists: nothing sets this.
        private readonly bool IsProductLicensed = false;


        /////////////////////////////////////////////////////////////////////////////// EVENTLOG
        public const int AppEventLog_Errors = 1;
        /// <summary>
        /// The window's single error event reuses the number of TMEventIDs.GeneralError.
        /// </summary>
        public enum AppEventIDs
        {
            EvT_Error = (int)TMEventIDs.GeneralError
        }

        /// <summary>
        /// Forwards to the packager's static logger, so messages from the window and from the
        /// package share one path.
        /// </summary>
        public static void DumpToEventlog(int DebugLevel, string msg, int EventID)
        {
            RepackageAppv.DumpToEventlog(DebugLevel, msg, EventID);
        }

        /// <summary>
        /// An overload that casts the enum to its int event ID.
        /// </summary>
        public static void DumpToEventlog(int DebugLevel, string msg, AppEventIDs EventID)
        {
            DumpToEventlog(DebugLevel, msg, (int)EventID);
        }


        /////////////////////////////////////////////////////////////////////////////// CLEAROUT
        public void Clearout_PackageUI()
        {
            Clearout_PackageUI_General();
            Clearout_PackageUI_Tab_Properties();
            Clearout_PackageUI_Tab_Settings();
            Clearout_PackageUI_Tab_VRegistry();
            Clearout_PackageUI_Tab_VFiles();
            Clearout_PackageUI_Tab_Applications();
            Clearout_PackageUI_Tab_Extensions();
            Clearout_PackageUI_Tab_TerminateChildProcesses();
            Clearout_PackageUI_Tab_Scripts();
            Clearout_PackageUI_Tab_AssetIntel();
            Clearout_PackageUI_Tab_Improvements();
        }


        /////////////////////////////////////////////////////////////////////////////// OPEN
        // UnPack runs in the background, then the analysis (Run_Analysis), whose completion displays the package.
        public void TryUnPack(string filename)
        {
            // On failure, UnPack_RunWorkerCompleted restores the wait cursor and the disabled
            // re-run button; on success they are left for the analysis step.
            Mouse.OverrideCursor = Cursors.Wait;
            Button_ReRunAnalysis.IsEnabled = false;
            State.Text = "Unpacking: \"" + filename + "\"...";

            Label_Progress_Read.Visibility = Visibility.Visible;
            Progress_Read.Value = 0;
            Progress_Read.Visibility = Visibility.Visible;
            Text_Progress_Read.Text = "0%";
            Text_Progress_Read.Visibility = Visibility.Visible;

            UnPack_StartTime = DateTime.Now;
            SELLALOR_PROVIDER.EventWriteStartOpenPackage(filename, UnPack_StartTime);

            BackgroundWorker worker = new BackgroundWorker();
            // Progress reporting must be on, because ReportProgress throws
            // InvalidOperationException on a worker that does not report progress.
            worker.WorkerSupportsCancellation = false;
            worker.WorkerReportsProgress = true;
            worker.DoWork += UnPack_DoWork;
            worker.ProgressChanged += UnPack_ProgressChanged;
            worker.RunWorkerCompleted += UnPack_RunWorkerCompleted;
            // The filename reaches UnPack_DoWork as e.Argument.
            worker.RunWorkerAsync(filename);
        }

        private void UnPack_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread and replaces Current_RepackageAppV there; the UI reads it only
            // in the completion handler. The worker is passed so that UnPack can report progress.
            Current_RepackageAppV = new RepackageAppv(TC_DebugLevel);
            Current_RepackageAppV.UnPack((string)e.Argument, sender as BackgroundWorker);
        }

        private void UnPack_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UnPack reports hundredths of a percent of 160: 100 for the files, 60 for manifest, metadata, registry and IAPP.
            double percent = e.ProgressPercentage / 160.0;
            // Divided by 160 to get a percentage: a report of 8000 gives 50 and one of 16000 gives
            // 100, and anything above is held at 100.
            if (percent > 100)
                percent = 100;
            Progress_Read.Value = percent;
            // The cast truncates, so 159 / 160 = 0.99 shows as "0%".
            Text_Progress_Read.Text = ((int)percent).ToString() + "%";
        }

        private void UnPack_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UnPack_EndTime = DateTime.Now;
            // The bar is set to 100 on completion whether or not the unpack succeeded.
            Progress_Read.Value = 100;
            Text_Progress_Read.Text = "100%";
            // The path logged is the one the package object holds, not the filename the caller
            // passed.
            SELLALOR_PROVIDER.EventWriteEndOpenPackage(Current_RepackageAppV.SourceAppVPackageFilePath, UnPack_EndTime, (UnPack_EndTime - UnPack_StartTime).ToString());

            // Only a successful unpack goes on to the analysis, with the display bar starting at
            // 0. A failed one shows only the general section and gives back the cursor and the
            // re-run button.
            if (Current_RepackageAppV.bIsUnpacked)
            {
                Label_Progress_Display.Visibility = Visibility.Visible;
                Progress_Display.Value = 0;
                Progress_Display.Visibility = Visibility.Visible;
                Text_Progress_Display.Text = "0%";
                Text_Progress_Display.Visibility = Visibility.Visible;

                Run_Analysis();
            }
            else
            {
                Display_General();
                Button_ReRunAnalysis.IsEnabled = true;
                Mouse.OverrideCursor = null;
            }
        }


        /////////////////////////////////////////////////////////////////////////////// SAVE
        // Pack, then the configuration files, then the CI policy, in one background job.
        public void TryPack(string filename, Constants.EnumOpcCompressionOption compression, bool UpdateVersion, bool DoCfgFiles, bool DefaultGenerateCiOnSave)
        {
            // RunWorkerAsync takes a single argument, so every option travels in TripplePlay;
            // Save_DoWork hands the same object back as e.Result for the completion handler.
            TripplePlay tp = new TripplePlay();
            tp.filename = filename;
            tp.UpdateVersion = UpdateVersion;
            tp.DoCfgFiles = DoCfgFiles;
            tp.DefaultGenerateCiOnSave = DefaultGenerateCiOnSave;

            // The packager takes the OPC compression option number.
            switch (compression)
            {
                // The numbers do not follow the enum order: Normal is 0 here although its enum
                // value is 3. Any value not listed, SuperFast included, becomes 3.
                case Constants.EnumOpcCompressionOption.Normal: tp.compressiontype = 0; break;
                case Constants.EnumOpcCompressionOption.Maximum: tp.compressiontype = 1; break;
                case Constants.EnumOpcCompressionOption.Fast: tp.compressiontype = 2; break;
                default: tp.compressiontype = 3; break;       // SuperFast
            }

            Mouse.OverrideCursor = Cursors.Wait;
            ButtonSave.IsEnabled = false;
            State.Text = "Saving: \"" + filename + "\"...";

            Label_Progress_SaveAppV.Visibility = Visibility.Visible;
            Progress_SaveAppV.Visibility = Visibility.Visible;
            Text_Progress_SaveAppV.Visibility = Visibility.Visible;
            // Only the bars of steps that will run are made visible.
            if (DoCfgFiles)
            {
                Progress_SaveCfg.Visibility = Visibility.Visible;
                Text_Progress_SaveCfg.Visibility = Visibility.Visible;
            }
            if (DefaultGenerateCiOnSave)
            {
                Label_Progress_SaveCI.Visibility = Visibility.Visible;
                Progress_SaveCI.Visibility = Visibility.Visible;
                Text_Progress_SaveCI.Visibility = Visibility.Visible;
            }

            _Save_StartTime = DateTime.Now;
            SELLALOR_PROVIDER.EventWriteStartSavePackage(filename, _Save_StartTime);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = false;
            worker.WorkerReportsProgress = true;
            worker.DoWork += Save_DoWork;
            worker.ProgressChanged += Save_ProgressChanged;
            worker.RunWorkerCompleted += Save_RunWorkerCompleted;
            worker.RunWorkerAsync(tp);
        }

        private void Save_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            TripplePlay tp = (TripplePlay)e.Argument;
            // The options are returned as the result first. If a step then throws, reading
            // e.Result would itself throw, which is why the completion handler checks Error before
            // using it.
            e.Result = tp;

            // the step number goes with the first report of each step, so the reports after it land on its progress bar
            worker.ReportProgress(0, 1);
            Current_RepackageAppV.Pack(tp.filename, tp.compressiontype, tp.UpdateVersion, worker, 0, 100);

            if (tp.DoCfgFiles)
            {
                worker.ReportProgress(0, 2);
                Current_RepackageAppV.WriteDummyConfigFiles(Current_RepackageAppV.appxmanifest.MemoryManifest, tp.filename, worker, 0, 100);
            }

            if (tp.DefaultGenerateCiOnSave)
            {
                worker.ReportProgress(0, 3);
                // The CI step reports only its start at 0 and its end at 100, with nothing in
                // between.
                GenerateCIPolicy(tp.filename);
                worker.ReportProgress(100);
            }
        }

        private void Save_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A report without user state keeps the current step; any user state is cast to int.
            if (e.UserState != null)
                _Save_Step = (int)e.UserState;

            switch (_Save_Step)
            {
                case 1:     // Pack reports hundredths of a percent
                    // Step 1 divides by 100: a report of 4550 sets the bar to 45.5 and, through
                    // integer division, the text to "45%".
                    Progress_SaveAppV.Value = e.ProgressPercentage / 100.0;
                    Text_Progress_SaveAppV.Text = (e.ProgressPercentage / 100).ToString() + "%";
                    break;
                case 2:
                    Progress_SaveCfg.Value = e.ProgressPercentage;
                    Text_Progress_SaveCfg.Text = e.ProgressPercentage.ToString() + "%";
                    break;
                case 3:
                    Progress_SaveCI.Value = e.ProgressPercentage;
                    Text_Progress_SaveCI.Text = e.ProgressPercentage.ToString() + "%";
                    break;
            }
        }

        private void Save_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On error the cursor and the save button are restored and no end-of-save event is
            // written.
            if (e.Error != null)
            {
                SELLALOR_PROVIDER.EventWriteOtherError("Save Package", e.Error.Message);
                State.Text = "App-V file failed to save.";
                ButtonSave.IsEnabled = true;
                Mouse.OverrideCursor = null;
                return;
            }

            TripplePlay tp = (TripplePlay)e.Result;
            DateTime saveEndTime = DateTime.Now;
            // The logged size is 0 when no file exists at the path.
            long size = File.Exists(tp.filename) ? new FileInfo(tp.filename).Length : 0;
            SELLALOR_PROVIDER.EventWriteEndSavePackage(tp.filename, saveEndTime, (saveEndTime - _Save_StartTime).ToString(), (int)size);

            // a new version has a new version number and id
            Display_Tab_Properties();

            State.Text = "App-V file saved to: \"" + tp.filename + "\"";
            ClearUI_Button.Visibility = Visibility.Visible;
            ClearUI_Text.Visibility = Visibility.Visible;
            Mouse.OverrideCursor = null;
        }

        // New-CIPolicy over the unpacked package, written beside the package as <name>_CIPolicy.xml.
        private void GenerateCIPolicy(string appvfilename)
        {
            try
            {
                using (PowerShell ps = PowerShell.Create())
                {
                    // FilePath drops the last five characters, the ".appv" extension, so pkg.appv
                    // gives pkg_CIPolicy.xml. ScanPath is the unpacked package's temp folder.
                    ps.AddCommand("New-CIPolicy")
                        .AddParameter("FilePath", appvfilename.Substring(0, appvfilename.Length - 5) + "_CIPolicy.xml")
                        .AddParameter("ScanPath", Current_RepackageAppV.GetTempFolder())
                        .AddParameter("UserPEs")
                        .AddParameter("Level", TC_CIPolicyPrimaryLevel)
                        .AddParameter("Fallback", TC_CIPolicyFallbackLevel);
                    // Any value other than "Deny" or "Audit" adds neither switch.
                    if (TC_CIPolicyDenyAudit == "Deny")
                        ps.AddParameter("Deny");
                    else if (TC_CIPolicyDenyAudit == "Audit")
                        ps.AddParameter("Audit");
                    ps.Invoke();
                    // Errors from the cmdlet do not throw from Invoke; they collect in the error
                    // stream, and each one is logged.
                    foreach (ErrorRecord err in ps.Streams.Error)
                        SELLALOR_PROVIDER.EventWriteOtherError("New-CIPolicy", err.ToString());
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed policy does not fail the
                // save.
                SELLALOR_PROVIDER.EventWriteOtherError("New-CIPolicy", ex.Message);
            }
        }
    }
}
