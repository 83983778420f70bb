/*
 * Shows VService entries in T_VServices, or the T_NoVServices placeholder when the list is null or
 * empty. The list overload binds the given list directly, and the single-item overload wraps one
 * service in a new list and takes the same path. The SizeChanged handler sizes the column and list
 * to the new size and logs errors through MainWindow.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for UserControl_VServices.xaml
    /// </summary>
    /// 

    public partial class UserControl_VServices : UserControl
    {
        List<VService> _svclist = new List<VService>();


        public UserControl_VServices()
        {
            InitializeComponent();
            T_NoVServices.Visibility = Visibility.Visible;
            T_VServices.Visibility = Visibility.Hidden;

        }

        public void SetVServiceList(List<VService> svclist)
        {
            // Stores the caller's reference; the view shows that list's items as of binding.
            _svclist = svclist;
            T_VServices.ItemsSource = _svclist;
            T_VServices.InvalidateVisual();
            if (_svclist == null || _svclist.Count == 0)
            {
                T_NoVServices.Visibility = Visibility.Visible;
                T_VServices.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoVServices.Visibility = Visibility.Hidden;
                T_VServices.Visibility = Visibility.Visible;
            }
        }

        public void SetVServiceList(VService svclist)
        {
            // A null argument still gives a one-element list, so the list is shown rather than the
            // placeholder.
            List<VService> tmp = new List<VService>();
            tmp.Add(svclist);
            SetVServiceList(tmp);
        }






        private void T_VServices_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is 20 narrower than the new width, e.g. 300 gives 280.
                T_VServices_Column.Width = (e.NewSize.Width) - 20d;
                T_VServices.Height = (e.NewSize.Height);
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "T_VServices_SizeChanged: " + ex.Message, MainWindow.AppEventIDs.EvT_Error);
            }
        }
    }
}
