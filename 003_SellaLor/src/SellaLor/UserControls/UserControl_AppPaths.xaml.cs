/*
 * Shows a list of app path entries in a WPF list, with a placeholder text block shown instead
 * whenever the list is empty or null. SetAppPathList replaces the whole list, and AddAppPathToList
 * appends one entry to the same list. Each row's AcceptsUrl value is edited with a ButtonSpinner.
 * The two spinner handlers read the entry from the row, show its text in the spinner's TextBlock,
 * and step the value through three states, 0, 1 and 2, writing the new value straight back to the
 * entry's CtItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using RepackageAppV;
using RepackageAppV.IAPP;



using System.Management.Automation.Runspaces;
using System.Management.Automation;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;


using System.Drawing;

using AppVManifestClasses;

using Xceed.Wpf.Toolkit;


namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_AppPaths.xaml
    /// </summary>
    public partial class UserControl_AppPaths : UserControl
    {
        /// <summary>
        /// Exposes the list object currently bound to the view, which may be null after
        /// SetAppPathList(null).
        /// </summary>
        public List<IAPP_AppPath> Items { get { return _Items; } }
        private List<IAPP_AppPath> _Items = new List<IAPP_AppPath>();

        /// <summary>
        /// The placeholder is shown at start and stays until a non-empty list is set or an item is
        /// added.
        /// </summary>
        public UserControl_AppPaths()
        {
            InitializeComponent();
            T_NoAppPaths.Visibility = Visibility.Visible;
            T_AppPaths.Visibility = Visibility.Collapsed;
        }

        //
        // UI Stuff
        //

        System.Windows.Media.SolidColorBrush SpinnerBrushNotSpecified = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(106, 106, 106));
        /// <summary>
        /// Paired with the grey brush above: grey marks an AcceptsUrl of 0 (not specified), and
        /// dark blue marks 1 or 2.
        /// </summary>
        System.Windows.Media.SolidColorBrush SpinnerBrushSpecified = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkBlue);

        public void SetAppPathList(List<IAPP_AppPath> items)
        {
            // The caller's list is kept by reference, so later adds through AddAppPathToList also
            // grow the caller's list.
            _Items = items;

            T_AppPaths.ItemsSource = _Items;

            if ((items == null) || (items.Count == 0))
            {
                T_NoAppPaths.Visibility = Visibility.Visible;
                T_AppPaths.Visibility = Visibility.Collapsed;
            }
            else
            {
                T_NoAppPaths.Visibility = Visibility.Collapsed;
                T_AppPaths.Visibility = Visibility.Visible;
            }
            T_AppPaths.InvalidateVisual();
        }
        /// <summary>
        /// Appends to the current list, creating a fresh one if SetAppPathList was given null, and
        /// rebinds the view only when the list object has changed.
        /// </summary>
        public void AddAppPathToList(IAPP_AppPath item)
        {
            if(_Items == null)
            {
                _Items =new List<IAPP_AppPath>();
            }
            _Items.Add(item);
            if (T_AppPaths.ItemsSource != _Items)
            {
                T_AppPaths.ItemsSource = _Items;
            }
            // List<T> raises no change notifications, so the view must be refreshed by hand to
            // show the new row.
            T_AppPaths.Items.Refresh();

            // After an Add the count is at least one, so in practice this always shows the list
            // and hides the placeholder.
            if ((_Items == null) || (_Items.Count == 0))
            {
                T_NoAppPaths.Visibility = Visibility.Visible;
                T_AppPaths.Visibility = Visibility.Collapsed;
            }
            else
            {
                T_NoAppPaths.Visibility = Visibility.Collapsed;
                T_AppPaths.Visibility = Visibility.Visible;
            }
        }

        private void AppPath_AcceptsUrl_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The spinner's DataContext is read as the ListViewItem, and that item's DataContext
            // as the app path entry.
            ButtonSpinner bs = sender as ButtonSpinner;

            ListViewItem lvi = bs.DataContext as ListViewItem;
            IAPP_AppPath iaitem = lvi.DataContext as IAPP_AppPath;

            TextBlock tb = bs.Content as TextBlock;

            // Maps 0 to the not-specified text in grey, 1 to the true text and 2 to the false text
            // in dark blue. Any other value leaves the text as it was.
            switch (iaitem.CtItem.AcceptsUrl)
            {
                case 0:
                    tb.Text = iaitem.CtItem.AcceptsUrl_NotSpecified;
                    tb.Foreground = SpinnerBrushNotSpecified;
                    break;

                case 1:
                    tb.Text = iaitem.CtItem.AcceptsUrl_True;
                    tb.Foreground = SpinnerBrushSpecified;
                    break;

                case 2:
                    tb.Text = iaitem.CtItem.AcceptsUrl_False;
                    tb.Foreground = SpinnerBrushSpecified;
                    break;
            }

        }

        private void AppPath_AcceptsUrl_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner bs = sender as ButtonSpinner;

            ListViewItem lvi = bs.DataContext as ListViewItem;
            IAPP_AppPath iaitem = lvi.DataContext as IAPP_AppPath;

            TextBlock tb = bs.Content as TextBlock;

            // Increase cycles 0→1→2→0 and decrease cycles 0→2→1→0. For example, Increase on 2
            // wraps to 0 and shows the not-specified text in grey.
            if (e.Direction == SpinDirection.Increase)
            {
                switch (iaitem.CtItem.AcceptsUrl)
                {
                    case 0:
                        iaitem.CtItem.AcceptsUrl = 1;
                        tb.Text = iaitem.CtItem.AcceptsUrl_True;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 1:
                        iaitem.CtItem.AcceptsUrl = 2;
                        tb.Text = iaitem.CtItem.AcceptsUrl_False;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 2:
                        iaitem.CtItem.AcceptsUrl = 0;
                        tb.Text = iaitem.CtItem.AcceptsUrl_NotSpecified;
                        tb.Foreground = SpinnerBrushNotSpecified;
                        break;
                }
            }
            else
            {
                switch (iaitem.CtItem.AcceptsUrl)
                {
                    case 0:
                        iaitem.CtItem.AcceptsUrl = 2;
                        tb.Text = iaitem.CtItem.AcceptsUrl_False;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 1:
                        iaitem.CtItem.AcceptsUrl = 0;
                        tb.Text = iaitem.CtItem.AcceptsUrl_NotSpecified;
                        tb.Foreground = SpinnerBrushNotSpecified;
                        break;

                    case 2:
                        iaitem.CtItem.AcceptsUrl = 1;
                        tb.Text = iaitem.CtItem.AcceptsUrl_True;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;
                }
            }
        }

        private void T_AppPaths_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Keeps the column 20 pixels narrower than the list, so a list 400 wide gets a
                // 380-wide column.
                T_AppPaths_Column.Width = e.NewSize.Width - 20;
                T_AppPaths.Height = e.NewSize.Height;
            }
            catch (Exception ex)
            {
                // Resize errors are not rethrown. Only the message is logged through
                // MainWindow.DumpToEventlog.
                MainWindow.DumpToEventlog(3, "T_AppPaths_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
                return;
            }
        }
    }
}
