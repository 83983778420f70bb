/*
 * Shows a list of environment-variable include items, or a placeholder text when there are none.
 * The constructor starts in the empty state. SetEnvList replaces the bound list and switches which
 * of the two elements is visible, and the size handler keeps the list and its column matched to
 * the control's new size.
 */
using RepackageAppV.IAPP;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_EnvironmentVariableIncludes.xaml
    /// </summary>
    public partial class UserControl_EnvironmentVariableIncludes : UserControl
    {
        public List<IAPP_EnvironmentVariableIncludeItem> Items { get { return _Items; } }
        private List<IAPP_EnvironmentVariableIncludeItem> _Items = new List<IAPP_EnvironmentVariableIncludeItem>();
        public UserControl_EnvironmentVariableIncludes()
        {
            InitializeComponent();
            
            this.T_NoEnvs.Visibility = Visibility.Visible;
            this.T_Envs.Visibility = Visibility.Hidden;
        }

        public void SetEnvList( List<IAPP_EnvironmentVariableIncludeItem> items)
        {
            // Clearing ItemsSource first makes the list rebind even when the same list instance is
            // passed again. Null or empty input shows the placeholder and hides the list.
            this.T_Envs.ItemsSource = null;
            _Items = items;
            this.T_Envs.ItemsSource = this._Items;

            if (items == null || items.Count == 0)
            {
                this.T_NoEnvs.Visibility = Visibility.Visible;
                this.T_Envs.Visibility = Visibility.Hidden;
            }
            else
            {
                this.T_NoEnvs.Visibility = Visibility.Hidden;
                this.T_Envs.Visibility = Visibility.Visible;
            }

            this.T_Envs.InvalidateVisual();
        }

        private void T_Envs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is kept 20 units narrower than the new width, so a 500-wide control
                // gives a 480-wide column.
                this.T_Envs_Column.Width = e.NewSize.Width - 20;
                this.T_Envs.Height = e.NewSize.Height;
            }
            catch (System.Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_Envs_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }

    }
}
