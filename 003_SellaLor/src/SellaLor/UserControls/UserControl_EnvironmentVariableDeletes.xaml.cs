/*
 * Shows environment variable delete entries in a list, or placeholder text when there are none.
 * The constructor starts in the empty state. SetEnvList binds a new list and chooses the visible
 * element, and Items returns the bound list. A resize handler fits the column and the list to the
 * list's new size.
 */
namespace SellaLor.UserControls
{
    using AppVManifestClasses;
    using RepackageAppV.IAPP;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Xceed.Wpf.Toolkit;
    using SellaLor;
    using SellaLor.UserControls;

    public partial class UserControl_EnvironmentVariableDeletes : System.Windows.Controls.UserControl
    {
        private List<IAPP_EnvironmentVariableDeleteItem> _Items = new List<IAPP_EnvironmentVariableDeleteItem>();
        private SolidColorBrush SpinnerBrushNotSpecified = new SolidColorBrush(Color.FromRgb(106, 106, 106));
        private SolidColorBrush SpinnerBrushSpecified = new SolidColorBrush(Colors.DarkBlue);

        /// <summary>
        /// Returns the bound instance itself, so edits through it affect the displayed rows; it is
        /// null after SetEnvList(null).
        /// </summary>
        public List<IAPP_EnvironmentVariableDeleteItem> Items
        {
            get
            {
                return this._Items;
            }
        }

        public UserControl_EnvironmentVariableDeletes()
        {
            this.InitializeComponent();
            // No list is bound yet, so the control opens on the placeholder.
            this.T_NoEnvs.Visibility = System.Windows.Visibility.Visible;
            this.T_Envs.Visibility = System.Windows.Visibility.Hidden;
        }

        public void SetEnvList(List<IAPP_EnvironmentVariableDeleteItem> items)
        {
            // Clearing ItemsSource first makes WPF rebuild the rows even when the same list
            // instance is passed again, since setting a property to its current value raises no
            // change.
            this.T_Envs.ItemsSource = null;
            this._Items = items;
            this.T_Envs.ItemsSource = this._Items;
            if ((items == null) || (items.Count == 0))
            {
                this.T_NoEnvs.Visibility = System.Windows.Visibility.Visible;
                this.T_Envs.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.T_NoEnvs.Visibility = System.Windows.Visibility.Hidden;
                this.T_Envs.Visibility = System.Windows.Visibility.Visible;
            }
            this.T_Envs.InvalidateVisual();
        }

        private void T_Envs_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // The column is 20 narrower than the list, and the list height follows its new
                // size.
                this.T_Envs_Column.Width = e.NewSize.Width - 20.0;
                this.T_Envs.Height = e.NewSize.Height;
            }
            catch (Exception exception)
            {
                MainWindow.DumpToEventlog(3, "T_Envs_SizeChanged: " + exception.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
