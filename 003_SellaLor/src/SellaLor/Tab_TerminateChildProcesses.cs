/*
 * Shows the open package's terminate-child-processes list in a user control and writes the user's
 * enable and disable choices back to the in-memory manifest. Display fills the control from
 * Current_RepackageAppV.iapp. CopyFromUI matches the control's items to the manifest's application
 * entries by Path and copies UIEditing_IsEnabled across. A help button opens a modeless About
 * window.
 */
using System;
using System.Windows;
using SellaLor.Constants;
using SellaLor.UserControls;

namespace SellaLor
{
    public partial class MainWindow
    {
        public void OneTimeInitialization_Tab_TerminateChildProcesses()
        {
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageSourceInfo24;
            TerminateChildProcesses_Info.Content = img;
        }

        public void Clearout_PackageUI_Tab_TerminateChildProcesses()
        {
            // Removes the previous control, so Display never stacks two lists in the grid.
            T_TerminateChildProcesses_Grid.Children.Clear();
        }

        public void Display_Tab_TerminateChildProcesses()
        {
            Clearout_PackageUI_Tab_TerminateChildProcesses();

            // A fresh control is created on every display and kept in _ucTerminateChildProcesses
            // so that CopyFromUI can read it later. An open package with a loaded iapp is required
            // here.
            _ucTerminateChildProcesses = new UserControl_TerminateChildProcesses();
            _ucTerminateChildProcesses.SetList(Current_RepackageAppV.iapp.TerminateChildProcesses);
            System.Windows.Controls.Grid.SetRow(_ucTerminateChildProcesses, 0);
            T_TerminateChildProcesses_Grid.Children.Add(_ucTerminateChildProcesses);
        }

        public void CopyFromUI_Tab_TerminateChildProcessess()
        {
            // Does nothing if the tab was never displayed. Otherwise, each UI item updates every
            // manifest application whose Path is equal to its own.
            if (_ucTerminateChildProcesses is not null)
            {
                // transfer UI back to ctTrees
                foreach (var item in _ucTerminateChildProcesses.Items)
                {
                    if (Current_RepackageAppV.appxmanifest.MemoryManifest.TerminateChildProcesses.Application is not null)
                    {
                        foreach (var application in Current_RepackageAppV.appxmanifest.MemoryManifest.TerminateChildProcesses.Application)
                        {
                            // string.Equals compares ordinally, so paths must match exactly,
                            // including case. For example, an item with path "C:\\a.exe" set to
                            // disabled updates a manifest entry "C:\\a.exe" but not "c:\\A.exe".
                            // An item with no matching entry changes nothing.
                            if (item.CtItem.Path.Equals(application.Path))
                            {
                                application.UIEditing_IsEnabled = item.UIEditing_IsEnabled;
                            }
                        }
                    }
                }
            }
        }

        private void TerminateChildProcesses_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_TerminateChildProcesses.xaml");
            Ext_InfoTPC(about_docs, "Regarding Terminate Child Process.");
        }
        /// <summary>
        /// Same read-only help box as Ext_Info, shown modelessly with Show.
        /// </summary>
        internal void Ext_InfoTPC(System.Windows.Documents.FlowDocument about_docs, string line1)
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
            win.Show();
        }

    }
}
