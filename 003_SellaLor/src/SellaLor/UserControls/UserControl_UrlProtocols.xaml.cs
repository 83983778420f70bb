/*
 * Shows the package's URL protocol entries in a list, or a placeholder text when there are none.
 * SetUrlList rebinds the list and switches visibility between the two controls, and the resize
 * handler keeps the column 90 units narrower than the list. IaUrlList returns the list object last
 * passed in, not a copy.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_UrlProtocols.xaml
    /// </summary>
    public partial class UserControl_UrlProtocols : UserControl
    {
        /// <summary>
        /// Empty at first so IaUrlList is not null before SetUrlList; it becomes null if null is
        /// passed in.
        /// </summary>
        private List<IAPP_URL> _IaUrlList = new List<IAPP_URL>();

        public List<IAPP_URL> IaUrlList
        {
            get { return _IaUrlList; }
        }

        public UserControl_UrlProtocols()
        {
            InitializeComponent();
            T_NoUrlProtocols.Visibility = Visibility.Visible;
            T_UrlProtocolList.Visibility = Visibility.Hidden;
        }

        public void SetUrlList(List<IAPP_URL> iaurllist)
        {
            // Setting null before the new source forces a rebind even when the same list instance
            // comes back.
            T_UrlProtocolList.ItemsSource = null;
            _IaUrlList = iaurllist;
            T_UrlProtocolList.ItemsSource = _IaUrlList;
            // Null and empty both leave only the placeholder visible.
            if (_IaUrlList == null || _IaUrlList.Count == 0)
            {
                T_NoUrlProtocols.Visibility = Visibility.Visible;
                T_UrlProtocolList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoUrlProtocols.Visibility = Visibility.Hidden;
                T_UrlProtocolList.Visibility = Visibility.Visible;
            }
        }

        private void T_UrlProtocolList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Example: a width of 500 gives a 410-wide column.
                T_UrlProtocolList_Column.Width = e.NewSize.Width - 90;
            }
            catch (Exception ex)
            {
                // Errors are logged with the resizing event id and not rethrown.
                MainWindow.DumpToEventlog(3, "T_UrlProtocolList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
