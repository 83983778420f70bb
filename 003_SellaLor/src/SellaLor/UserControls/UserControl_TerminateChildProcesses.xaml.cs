/*
 * Shows the child-process termination entries in a list, or a placeholder text when there are
 * none. SetList swaps the bound list and decides which of the two controls is visible. A resize
 * handler keeps the list's column 90 units narrower than the list itself. Items hands back the
 * very list object SetList last stored, not a copy.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_TerminateChildProcesses.xaml: the applications whose child processes
    /// are ended with them; the check box is copied back to the manifest by CopyFromUI_Tab_TerminateChildProcessess.
    /// </summary>
    public partial class UserControl_TerminateChildProcesses : UserControl
    {
        /// <summary>
        /// Starts as an empty list so Items is not null before SetList runs; afterwards it is null
        /// whenever iaitems.Items was null.
        /// </summary>
        private List<IAPP_TerminateChildProcess> _Items = new List<IAPP_TerminateChildProcess>();

        public List<IAPP_TerminateChildProcess> Items
        {
            get { return _Items; }
        }

        public UserControl_TerminateChildProcesses()
        {
            InitializeComponent();
            // Matches the empty initial list: placeholder shown, list hidden until SetList brings
            // entries.
            T_NoTerminateChildProcesses.Visibility = Visibility.Visible;
            T_TerminateChildProcessesList.Visibility = Visibility.Hidden;
        }

        public void SetList(IAPP_TerminateChildProcesses iaitems)
        {
            // Clearing ItemsSource first makes the list rebind even when SetList gets the same
            // list instance again, which assigning the same value alone would not do.
            T_TerminateChildProcessesList.ItemsSource = null;
            // iaitems itself must not be null; its Items list is kept by reference.
            _Items = iaitems.Items;
            T_TerminateChildProcessesList.ItemsSource = _Items;
            // A null list and an empty list both count as nothing to show.
            if (_Items == null || _Items.Count == 0)
            {
                T_NoTerminateChildProcesses.Visibility = Visibility.Visible;
                T_TerminateChildProcessesList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoTerminateChildProcesses.Visibility = Visibility.Hidden;
                T_TerminateChildProcessesList.Visibility = Visibility.Visible;
            }
        }

        private void T_TerminateChildProcessesList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Example: a list 400 wide gets a 310-wide column, leaving 90 for the rest of the
                // row.
                T_TerminateChildProcessesList_Column.Width = e.NewSize.Width - 90;
            }
            catch (Exception ex)
            {
                // Any failure is logged at level 3 with the resizing event id and swallowed, so
                // resizing never throws out of the handler.
                MainWindow.DumpToEventlog(3, "T_TerminateChildProcessesList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
