/*
 * Turns the result of an MSIX conversion analysis into a list of detected issues for display.
 * SetList checks a fixed sequence of 33 tests on an Analyzed4MSIX object. It wraps the CommonData
 * of each detected test in an MSIX_Issue and counts the rest as omitted. It then writes a title
 * giving the total number of tests, shows either the issue list or the no-issues text, and rebinds
 * the list. The size handler makes the list fill the control.
 */
using RepackageAppV;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace SellaLor.UserControls
{
    /// <summary>
    /// One row of the issue list, holding copies of the ID, explanation and workaround strings from
    /// a detected test's common data. The properties have public setters, but SetList fills them
    /// only through this constructor.
    /// </summary>
    public class MSIX_Issue
    {
        public string IssueId { get; set; }
        public string IssueDescription { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Maps IssueID to IssueId, Explain to IssueDescription and Workaround to Action; cdata
        /// must not be null, since its members are read directly.
        /// </summary>
        public MSIX_Issue(  MSIX_AnalCommonData cdata )
        {
            IssueId = cdata.IssueID;
            IssueDescription = cdata.Explain;
            Action = cdata.Workaround;
        }
    }

    /// <summary>
    /// Interaction logic for UserControl_MSIX_Anal.xaml
    /// </summary>
    public partial class UserControl_MSIX_Anal : UserControl
    {
        /// <summary>
        /// Public and reused across calls: SetList clears and refills this same instance rather
        /// than making a new list, so anything holding a reference to it sees the new contents.
        /// </summary>
        public List<MSIX_Issue > _Items = new List<MSIX_Issue>();
        /// <summary>
        /// No visibility is set here, so the list and the no-issues text keep whatever state the
        /// markup gives them until SetList runs.
        /// </summary>
        public UserControl_MSIX_Anal()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each test object in analyzed4MSIX must be non-null, as its CommonData is read without
        /// checks. Issues are added in the order the tests are listed here, and the rows appear in
        /// that order.
        /// </summary>
        public void SetList(Analyzed4MSIX analyzed4MSIX)
        {
            // Counts tests that were run but not detected; together with the detected count it
            // gives the total shown in the title.
            int omitted = 0;
            // Clearing first means the item count after the checks equals only the tests detected
            // in this call.
            this._Items.Clear();


            // Each block below follows the same pattern: a detected test adds one issue, and any
            // other adds one to omitted, so every test lands in exactly one of the two counts. A
            // new test needs its own block here to be counted in the title.
            if (analyzed4MSIX.ShortcutsHaveArguments.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutsHaveArguments.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.ShortcutsSetsCWD.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutsSetsCWD.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.ShortcutsDefaultsCWDWithDlls.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutsDefaultsCWDWithDlls.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.ShortcutToNativeExe.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutToNativeExe.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.ShortcutInStartupFolder.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutInStartupFolder.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.ShortcutsHaveSameTarget.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutsHaveSameTarget.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.ShortcutsMissing.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutsMissing.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.ShortcutToFile.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ShortcutToFile.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.FTAHasShellExtension.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.FTAHasShellExtension.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasAppPath4Dlls.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasAppPath4Dlls.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasAppPath4Exes.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasAppPath4Exes.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasAppCapabilitiesRegistration.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasAppCapabilitiesRegistration.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasService.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasService.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasFonts.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasFonts.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasActiveX.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasActiveX.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasBrowserPlugin.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasBrowserPlugin.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasOfficePlugin.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasOfficePlugin.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasEnvVars.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasEnvVars.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasEtwFormatter.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasEtwFormatter.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasWmiProvider.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasWmiProvider.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasScheduledTask.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasScheduledTask.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.HasRunKey.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasRunKey.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasRunOnceKey.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasRunOnceKey.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.HasSoftwareClient.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.HasSoftwareClient.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.ExposesCOM.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.ExposesCOM.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.DeletionMarkersFilesFolders.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.DeletionMarkersFilesFolders.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.DeletionMarkersRegistry.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.DeletionMarkersRegistry.CommonData));
            }
            else
            {
                omitted++;
            }

            if (analyzed4MSIX.Drivers.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.Drivers.CommonData));
            }
            else
            {
                omitted++;
            }


            // The four AppData tests are separate entries, so a package that hits all of them adds
            // four rows.
            if (analyzed4MSIX.AppDataLocal.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.AppDataLocal.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.AppDataRoaming.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.AppDataRoaming.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.AppDataCommon1.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.AppDataCommon1.CommonData));
            }
            else
            {
                omitted++;
            }


            if (analyzed4MSIX.AppDataCommon2.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.AppDataCommon2.CommonData));
            }
            else
            {
                omitted++;
            }


            // VFSWrites is the last of the 33 checks, and the title below is built only after it.
            if (analyzed4MSIX.VFSWrites.CommonData.Detected)
            {
                this._Items.Add(new MSIX_Issue(analyzed4MSIX.VFSWrites.CommonData));
            }
            else
            {
                omitted++;
            }


            // Detected plus omitted always equals the number of checks above, 33: for example, 5
            // detected issues and 28 omitted still give "against 33 tests".
            this.T_MSIX_AnalTItle.Text = $"Analysis of package against " + (_Items.Count + omitted).ToString() + " tests for potential issues in MSIX conversion.";




            // With no detected issue the list is hidden and the no-issues text is shown instead,
            // though the list is still bound below.
            if (this._Items.Count > 0)
            {
                this.T_NoMSIX_Anal.Visibility = Visibility.Hidden;
                this.T_MSIX_Anal_List.Visibility = Visibility.Visible;

            }
            else
            {
                this.T_NoMSIX_Anal.Visibility = Visibility.Visible;
                this.T_MSIX_Anal_List.Visibility = Visibility.Hidden;
            }

            // The same list instance may already be the ItemsSource from an earlier call, in which
            // case assigning it raises no change; Items.Refresh makes the view re-read the
            // refilled list.
            this.T_MSIX_Anal_List.ItemsSource = this._Items;
            this.T_MSIX_Anal_List.Items.Refresh();

        }

        private void T_MSIX_Anal_List_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Unlike the other list controls, this sets the list's own width to the full new
                // width rather than sizing a column 20 units narrower.
                this.T_MSIX_Anal_List.Width = e.NewSize.Width ;
                this.T_MSIX_Anal_List.Height = e.NewSize.Height;
            }
            catch (System.Exception ex)
            {
                // A failure while resizing is written to the event log, with the message and the
                // UI_Resizing event ID, instead of being raised.
                MainWindow.DumpToEventlog(3, "T_MSIX_Anal_List_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }



    }
}
