/*
 * Shows a list of asset intelligence items, or a placeholder text when there are none.
 * SetAssetIntelList keeps the list it is given, binds it as the item source and switches which of
 * the two elements is visible. IaItemList returns that same list instance, so edits made in the
 * control reach whoever holds the list.
 */
using RepackageAppV.IAPP;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_AssetIntels.xaml: the asset intelligence properties, edited in place.
    /// </summary>
    public partial class UserControl_AssetIntels : UserControl
    {
        private List<IAPP_AssetIntel> _IaItemList;

        public List<IAPP_AssetIntel> IaItemList
        {
            get { return _IaItemList; }
        }

        public UserControl_AssetIntels()
        {
            // The placeholder is shown at first, because no list has been set yet.
            InitializeComponent();
            T_NoAssetIntels.Visibility = Visibility.Visible;
            T_AssetIntelList.Visibility = Visibility.Hidden;
        }

        public void SetAssetIntelList(List<IAPP_AssetIntel> iaitems)
        {
            // Clearing ItemsSource first makes the control rebind even when the same list instance
            // is passed again. A null or empty list shows the placeholder.
            T_AssetIntelList.ItemsSource = null;
            _IaItemList = iaitems;
            T_AssetIntelList.ItemsSource = _IaItemList;
            if (_IaItemList == null || _IaItemList.Count == 0)
            {
                T_NoAssetIntels.Visibility = Visibility.Visible;
                T_AssetIntelList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoAssetIntels.Visibility = Visibility.Hidden;
                T_AssetIntelList.Visibility = Visibility.Visible;
            }
        }
    }
}
