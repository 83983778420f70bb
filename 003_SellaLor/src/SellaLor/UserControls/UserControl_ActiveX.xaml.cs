/*
 * Shows a list of IAPP_ActiveX items in T_ActiveXsList, or the T_NoActiveXs placeholder when there
 * are none. SetActiveXList replaces the whole list and AddActiveXToList appends one item. Both
 * rebind ItemsSource to the shared _Items field and then choose which of the two elements is
 * visible. The SizeChanged handler fits the list's column and height to the new size and logs any
 * failure through MainWindow.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_ActiveXs.xaml
    /// </summary>
    /// 

    public partial class UserControl_ActiveXs : UserControl
    {
        /// <summary>
        /// Returns the same list instance last passed to SetActiveXList, not a copy.
        /// </summary>
        public List<IAPP_ActiveX> Items
        {
            get { return _Items; }
        }
        List<IAPP_ActiveX> _Items = new List<IAPP_ActiveX>();


        /// <summary>
        /// The placeholder starts visible because _Items starts empty.
        /// </summary>
        public UserControl_ActiveXs()
        {
            InitializeComponent();
            T_NoActiveXs.Visibility = Visibility.Visible;
            T_ActiveXsList.Visibility = Visibility.Hidden;

        }

        public void SetActiveXList(List<IAPP_ActiveX> items)
        {
            // Stores the caller's reference as is; null is accepted and shows the placeholder.
            _Items = items;
            T_ActiveXsList.ItemsSource = _Items;
            if (items == null || items.Count == 0)
            {
                T_NoActiveXs.Visibility = Visibility.Visible;
                T_ActiveXsList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoActiveXs.Visibility = Visibility.Hidden;
                T_ActiveXsList.Visibility = Visibility.Visible;
            }
            T_ActiveXsList.InvalidateVisual();

        }

        public void AddActiveXToList(IAPP_ActiveX item)
        {
            // Recreates the list when SetActiveXList was given null, so adding after a null set
            // still works.
            if (_Items == null)
                _Items = new List<IAPP_ActiveX>();
            _Items.Add(item);
            T_ActiveXsList.ItemsSource = _Items;
            // ItemsSource is already this instance and List<T> raises no change events, so Refresh
            // rebuilds the view to show the new entry.
            T_ActiveXsList.Items.Refresh();
            if (_Items == null || _Items.Count == 0)
            {
                T_NoActiveXs.Visibility = Visibility.Visible;
                T_ActiveXsList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoActiveXs.Visibility = Visibility.Hidden;
                T_ActiveXsList.Visibility = Visibility.Visible;
            }

        }


        private void T_ActiveXsList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is 20 narrower than the new width, e.g. 500 gives 480.
                T_ActiveXsList_Column.Width = (e.NewSize.Width) - 20d;
                T_ActiveXsList.Height = (e.NewSize.Height);
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "T_ActiveXsList_SizeChanged: " + ex.Message, MainWindow.AppEventIDs.EvT_Error);
            }
        }
    }
}
