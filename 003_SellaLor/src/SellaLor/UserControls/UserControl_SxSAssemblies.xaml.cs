/*
 * Shows a list of side-by-side assemblies, or a placeholder text in its place when there are none.
 * The two swap through Hidden, which keeps their layout space, and the list stays hidden until
 * SetSxSList gets a non-empty list.
 */
using RepackageAppV.IAPP;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_SxSAssemblies.xaml
    /// </summary>
    public partial class UserControl_SxSAssemblies : UserControl
    {
        private List<IAPP_SxSAssembly> _Items = new List<IAPP_SxSAssembly>();

        public UserControl_SxSAssemblies()
        {
            InitializeComponent();
            T_NoSxSAssemblies.Visibility = Visibility.Visible;
            T_SxSAssemblyList.Visibility = Visibility.Hidden;
        }

        public void SetSxSList(List<IAPP_SxSAssembly> iaitems)
        {
            // Clearing ItemsSource first makes the view rebind even when the same list object is
            // passed again.
            T_SxSAssemblyList.ItemsSource = null;
            _Items = iaitems;
            T_SxSAssemblyList.ItemsSource = _Items;
            if (_Items == null || _Items.Count == 0)
            {
                T_NoSxSAssemblies.Visibility = Visibility.Visible;
                T_SxSAssemblyList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoSxSAssemblies.Visibility = Visibility.Hidden;
                T_SxSAssemblyList.Visibility = Visibility.Visible;
            }
        }
    }
}
